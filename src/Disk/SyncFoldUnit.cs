using CloudBox.Disk.Object;
using CloudBox.Exe;

namespace CloudBox.Disk
{
    public class SyncFoldUnit
    {
        public SyncFoldInfo syncFoldInfo { get; private set; }
        public FileObject rootFile;
        public SyncThread thread;

        public SyncFoldUnit(SyncFoldInfo info) { syncFoldInfo = info; }

        public static void SqlDeleteTable(string tableName) { }
        public void RequestSync() { }
        public void ResetRootFileLocalPath() { }
        public void DeleteSync() { }
        public void NotifySyncStatusChange(bool isSyncing) { }
        public FileObject SearchFileObject(string path) { return null; }
        public FileObject SearchFileObject(string path, string fileId) { return null; }
        public FileObject SearchFoldObject(string path) { return null; }
        public SyncResult SyncFile_Up(string path) { return SyncResult.Failed; }
        public SyncResult SyncScanFold(string path) { return SyncResult.Failed; }
        public bool SyncDelectFile(string path) { return false; }
        public bool SyncRenameFile(string oldPath, string newPath) { return false; }
        public void UpdateFileObjInfo(string fileId, string parentId) { }
        public SyncResult SyncFile_Down(string fileId, string parentId) { return SyncResult.Failed; }
        public SyncResult DeleteLocalFile(string fileId, string parentId) { return SyncResult.Failed; }
        public SyncResult MoveLocalFile(string fileId, string parentId, string targetParentId) { return SyncResult.Failed; }
        public SyncResult RenameLocalFile(string fileId, string parentId, string newName, string oldName) { return SyncResult.Failed; }
    }
}
