/*
 * Keeps one local folder in step with one cloud folder. It holds a tree of FileObject nodes under
 * rootFile, rebuilt at construction from its own table, and each node found equal on both sides is
 * written to that table by Record and removed with its subtree by Forget. The upstream methods
 * (SyncFile_Up, SyncScanFold, SyncDelectFile, SyncRenameFile) push local changes through
 * RequestHelper, and the downstream ones (SyncFile_Down, DeleteLocalFile, MoveLocalFile,
 * RenameLocalFile) apply cloud changes to disk. The sync type gates each direction through Up and
 * Down. The public operations catch their own exceptions and report a SyncResult or a bool;
 * RequestSync queues the first full scan.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CloudBox.Context;
using CloudBox.DAO;
using CloudBox.Disk.Object;
using CloudBox.Exe;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using Newtonsoft.Json.Linq;

namespace CloudBox.Disk
{
    /// <summary>
    /// 一个同步文件夹对（本地文件夹 ↔ 云端文件夹）的运行时对象。rootFile 是文件夹树，已同步的节点
    /// (FILE_TYPE_NET_AND_LOCAL) 同时记录在本单元自己的表 "s"+cloudFoldId+md5(userId)后6位 中，重启后由此重建。
    /// 所有同步操作都在同步线程上依次执行，不抛异常。
    /// </summary>
    public class SyncFoldUnit
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SyncFoldUnit));
        /// <summary>
        /// Both separators, so paths from the tree and paths reported by watchers can be trimmed
        /// and split the same way.
        /// </summary>
        private static readonly char[] SEPS = { '\\', '/' };

        public SyncFoldInfo syncFoldInfo { get; private set; }
        public FileObject rootFile;
        /// <summary>
        /// May be left null: DeleteSync then falls back to the main form's sync thread.
        /// </summary>
        public SyncThread thread;
        /// <summary>
        /// Fixed at construction by TableName, so every read and write of rows goes to this unit's
        /// own table.
        /// </summary>
        private readonly string tableName;

        /// <summary>
        /// The root node comes from the settings and counts as present on both sides; its children
        /// come from the table. If creating or reading the table throws, the error is only logged
        /// and the tree stays empty, so nothing below the root counts as synced on the first scan.
        /// </summary>
        public SyncFoldUnit(SyncFoldInfo info)
        {
            syncFoldInfo = info;
            tableName = TableName(info);
            rootFile = new FileObject { Id = info.CloudFoldId, FileName = info.FoldName, FileType = 0, OwnerType = info.OwnerType, LocalPath = info.LocalFoldPath };
            rootFile.FileLocationType = CloudConstants.FILE_TYPE_NET_AND_LOCAL;
            try
            {
                SyncFileDAO.CreateTable(tableName);
                LoadChildren(rootFile);
            }
            catch (Exception e)
            {
                log.Info("load sync table " + tableName + ": " + e.Message);
            }
        }

        /// <summary>
        /// Up is true for every sync type except DOWN_ONLY and Down for every type except UP_ONLY,
        /// so a two-way unit has both.
        /// </summary>
        private bool Up { get { return syncFoldInfo.SyncType != (int)SyncType.DOWN_ONLY; } }
        private bool Down { get { return syncFoldInfo.SyncType != (int)SyncType.UP_ONLY; } }

        /// <summary>
        /// 与 DlgSyncSetting 相同的表名："s" + 云端文件夹id + userId 的 md5 后6位
        /// </summary>
        public static string TableName(SyncFoldInfo info)
        {
            // A null user id is hashed as the empty string. When the hash is empty the raw user id
            // is used, and a hash of six characters or fewer is kept whole. Example: cloud folder
            // id "12" and a hash ending in "a1b2c3" give the table "s12a1b2c3".
            string userId = info.UserId ?? "";
            string md5 = CommonUtils.GetMd5Hash(userId);
            if (string.IsNullOrEmpty(md5))
            {
                md5 = userId;
            }
            else if (md5.Length > 6)
            {
                md5 = md5.Substring(md5.Length - 6, 6);
            }
            return "s" + info.CloudFoldId + md5;
        }

        /// <summary>
        /// A failed drop is only logged, so DeleteSync still goes on to remove the sync info
        /// record.
        /// </summary>
        public static void SqlDeleteTable(string tableName)
        {
            try
            {
                SyncFileDAO.DeleteTable(tableName);
            }
            catch (Exception e)
            {
                log.Info("drop " + tableName + ": " + e.Message);
            }
        }

        /// <summary>
        /// Depth first: each row whose parent id is fold.Id becomes a child marked as synced, and
        /// folders recurse. A row whose parent row is never reached from the root is not loaded.
        /// </summary>
        private void LoadChildren(FileObject fold)
        {
            foreach (FileObject child in SyncFileDAO.SqlSearchFileObjectByParentId(tableName, fold.Id))
            {
                Attach(fold, child);
                child.FileLocationType = CloudConstants.FILE_TYPE_NET_AND_LOCAL;
                if (child.IsFold())
                {
                    LoadChildren(child);
                }
            }
        }

        #region 同步请求与状态

        /// <summary>
        /// Takes the root's local path again from syncFoldInfo; no other node is touched.
        /// </summary>
        public void ResetRootFileLocalPath()
        {
            rootFile.LocalPath = syncFoldInfo.LocalFoldPath;
        }

        /// <summary>
        /// 取云端根文件夹信息，再排入首次全量扫描：双向和上传单元排 UpstreamScanCommand；只下载单元的上行命令
        /// 不会执行，故排一个对根路径的 SyncAnAbsPath 下行命令。取不到根信息时不排，下一个下行命令会再请求。
        /// </summary>
        public void RequestSync()
        {
            // LoadRootInfo keeps the old root info when the request fails, so root info from an
            // earlier call still lets the scan be queued.
            LoadRootInfo();
            if (rootFile.CloudFileInfo == null)
            {
                return;
            }
            string root = rootFile.LocalPath;
            if (Up)
            {
                // Source and target are both the root path, the command goes to the tail of the
                // execution queue, and it is queued as a Created change.
                UpstreamCommand scan = new UpstreamScanCommand(root, root, UpstreamCommandDestination.ExecutionQueueTail, WatcherChangeTypes.Created);
                scan.Parent = this;
                RuntimeContext.GetContext().UpstreamQ.Enqueue(scan);
            }
            else
            {
                DownstreamCommand scan = new DownstreamCommand(DownEventType.SyncAnAbsPath, rootFile.Id);
                scan.SyncFilePath = root;
                scan.Parent = this;
                RuntimeContext.GetContext().DownstreamQ.Enqueue(scan);
            }
        }

        private void LoadRootInfo()
        {
            try
            {
                ResultResponse r = RequestHelper.SyncGetRootFile(syncFoldInfo.CloudFoldId);
                // Only an object reply that parses to a non-empty id replaces the root info; other
                // replies and exceptions leave it as it was.
                if (Ok(r) && r.data is JObject)
                {
                    CommonFileInfo info = CommonUtils.ParseCommonFileInfoObject(r.data);
                    if (info != null && !string.IsNullOrEmpty(info.id))
                    {
                        rootFile.CloudFileInfo = info;
                    }
                }
            }
            catch (Exception e)
            {
                log.Info("SyncGetRootFile " + syncFoldInfo.CloudFoldId + ": " + e.Message);
            }
        }

        /// <summary>
        /// 停止并忘掉本单元：去掉监控根、删除本单元的表和 SyncfileInfo 记录、移出 syncFoldUnitList
        /// </summary>
        public void DeleteSync()
        {
            try
            {
                SyncThread t = thread;
                // The unit's own thread is preferred; the main form's sync instance is used only
                // when none was set.
                if (t == null && RuntimeContext.GetContext().MainForm != null)
                {
                    t = RuntimeContext.GetContext().MainForm.getSyncInstance();
                }
                if (t != null)
                {
                    t.RemoveWatchRoot(syncFoldInfo.LocalFoldPath);
                }
            }
            catch (Exception e)
            {
                log.Info("remove watch root: " + e.Message);
            }
            // The unit leaves the list before its table is dropped, and a failed drop or a failed
            // info delete is only logged, so the unit is gone from the list in every case.
            RuntimeContext.GetContext().syncFoldUnitList.Remove(this);
            SqlDeleteTable(tableName);
            try
            {
                SyncFileDAO.DeleteSynInfo(syncFoldInfo);
            }
            catch (Exception e)
            {
                log.Info("delete sync info: " + e.Message);
            }
        }

        /// <summary>
        /// false：开始处理本单元的命令（同步中）；true：队列已空（同步完成）
        /// </summary>
        public void NotifySyncStatusChange(bool isSynced)
        {
            // The pair sent is a status code and its text: "2" when synced, "0" while syncing.
            CloudBoxHelper.SendFileOptMsg(isSynced ? new string[] { "2", "同步完成" } : new string[] { "0", "正在同步" }, eFileOpt.UpdateSyncStatus);
        }

        #endregion

        #region 查找

        public FileObject SearchFileObject(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            // An ordinal, case-sensitive comparison that ignores trailing separators: "D:\\Box\\"
            // and "D:\\Box" both give rootFile.
            if (string.Equals(path.TrimEnd(SEPS), rootFile.LocalPath.TrimEnd(SEPS)))
            {
                return rootFile;
            }
            FileObject node = rootFile.FindChildByPath(path);
            // The retry only runs for paths that start with the root's path as it is stored.
            if (node == null && path.StartsWith(rootFile.LocalPath))
            {
                // Mono's watchers report "/" below the root, where the tree holds "\\".
                node = rootFile.FindChildByPath(rootFile.LocalPath + path.Substring(rootFile.LocalPath.Length).Replace('/', '\\'));
            }
            return node;
        }

        public FileObject SearchFileObject(string parentId, string fileId)
        {
            // The parent's children are searched first; if the parent is unknown or does not hold
            // the id, the whole tree is walked, so a node still found under an old parent id is
            // returned.
            FileObject fold = SearchFoldObject(parentId);
            FileObject node = fold == null ? null : fold.FindChildById(fileId);
            return node ?? FindById(rootFile, fileId);
        }

        /// <summary>
        /// 按云端 id 查找文件夹节点（含根）
        /// </summary>
        public FileObject SearchFoldObject(string foldId)
        {
            // An empty id gives null without a search.
            return string.IsNullOrEmpty(foldId) ? null : rootFile.FindFoldChildById(foldId);
        }

        private static FileObject FindById(FileObject fold, string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            // The folder's own id is checked before its children, and the first match found depth
            // first is returned.
            if (id == fold.Id)
            {
                return fold;
            }
            foreach (FileObject child in fold.CopyChild())
            {
                FileObject found = child.IsFold() ? FindById(child, id) : (child.Id == id ? child : null);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Only direct children, with an exact case-sensitive name; the first match wins.
        /// </summary>
        private static FileObject FindByName(FileObject fold, string name)
        {
            foreach (FileObject child in fold.CopyChild())
            {
                if (child.FileName == name)
                {
                    return child;
                }
            }
            return null;
        }

        #endregion

        #region 上行：本地 → 云端

        /// <summary>
        /// 上传一个本地文件（新建或内容有变）。与记录相同（大小和修改时间，或 hash）时什么都不做。
        /// </summary>
        public SyncResult SyncFile_Up(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    return SyncResult.FileNotExists;
                }
                // Download-only units, ".tmp" and "~$" names, and files that SyncFileLimited marks
                // SYNC_MYSELF_LIMITE report Success, so the caller does not try them again.
                if (!Up || SkipName(NameOf(path)) || CommonUtils.SyncFileLimited(path) == FileLimitedType.SYNC_MYSELF_LIMITE)
                {
                    return SyncResult.Success;
                }
                FileInfo fi = new FileInfo(path);
                FileObject node = SearchFileObject(path);
                // The path names a folder node in the tree, so it is not uploaded as a file.
                if (node != null && node.IsFold())
                {
                    return SyncResult.Failed;
                }
                bool synced = node != null && node.FileLocationType == CloudConstants.FILE_TYPE_NET_AND_LOCAL;
                // Fast path: same size and same last write time as recorded means nothing to
                // upload, and no hash is computed.
                if (synced && node.FileSize == fi.Length && node.LocalLastWriteTime == CommonUtils.ConvertDateTimeToLong(fi.LastWriteTime))
                {
                    return SyncResult.Success;
                }
                // A file that is open reports FileOccupied before hashing, and nothing is
                // recorded.
                if (CommonUtils.FileIsOpened(path))
                {
                    return SyncResult.FileOccupied;
                }
                string hash = CommonUtils.GetMD5HashFromFile(path);
                // Same size and same content but a new write time: Record stores the new time, so
                // the next check takes the fast path.
                if (synced && node.FileSize == fi.Length && node.Hash == hash)
                {
                    Record(node, hash);
                    return SyncResult.Success;
                }
                // EnsureFold creates or adopts the cloud folders up to this file's parent, parents
                // first.
                FileObject fold = EnsureFold(DirOf(path));
                if (fold == null)
                {
                    return SyncResult.Failed;
                }
                string name = NameOf(path);
                ResultResponse r = RequestHelper.UploadFile(syncFoldInfo.OwnerType, path, name, fold.Id, null, true);
                if (!Ok(r))
                {
                    log.Info("sync upload " + path + " failed: " + (r == null ? "" : r.msg));
                    // RecordError stores at most one row per cloud path and message.
                    RecordError(path, r == null ? "" : r.msg);
                    return SyncResult.Failed;
                }
                CommonFileInfo info = r.data is JObject ? CommonUtils.ParseCommonFileInfoObject(r.data) : null;
                // When the reply carries no file info, the parent's listing is searched for a
                // non-folder entry with the same name.
                if (info == null || string.IsNullOrEmpty(info.id))
                {
                    List<CommonFileInfo> list = ListCloud(fold.Id);
                    info = list == null ? null : list.Find(c => c.fileName == name && c.fileType != 0);
                }
                if (info == null)
                {
                    return SyncResult.Failed;
                }
                // Name and type come from the local side, so the node is bound as a file with the
                // name it has on disk.
                info.fileName = name;
                info.fileType = 1;
                // The existing node, or a child of the same name, is reused so the parent gets no
                // duplicate; if the server returned a new id, Bind deletes the old id's row, and
                // Record writes the new one with size, time and hash.
                Record(Bind(fold, node ?? FindByName(fold, name), info), hash);
                return SyncResult.Success;
            }
            catch (Exception e)
            {
                log.Info("SyncFile_Up " + path + ": " + e.Message);
                return SyncResult.Failed;
            }
        }

        /// <summary>
        /// 对一个文件夹做一次双向比对（按同步方式只上传、只下载或两者）。文件夹在本地已不存在而曾同步过时，
        /// 在可上传的单元里从云端删除。
        /// </summary>
        public SyncResult SyncScanFold(string path)
        {
            try
            {
                FileObject fold = SearchFileObject(path);
                // In a downloading unit the root folder is created again if it was removed, so it
                // is refilled from the cloud.
                if (fold == rootFile && Down)
                {
                    Directory.CreateDirectory(path);
                }
                if (!Directory.Exists(path))
                {
                    // Only a synced folder below the root, in a unit that uploads, is deleted in
                    // the cloud; any other missing folder reports Success.
                    if (fold != null && fold != rootFile && fold.IsFold() && Up && fold.FileLocationType == CloudConstants.FILE_TYPE_NET_AND_LOCAL)
                    {
                        return DeleteCloud(fold) ? SyncResult.Success : SyncResult.Failed;
                    }
                    return SyncResult.Success;
                }
                // Unknown folder, or a file node at this path: EnsureFold adopts or creates it. In
                // a download-only unit it returns null for a folder not yet in the tree, and the
                // scan ends with Success.
                if (fold == null || fold.IsFile())
                {
                    fold = EnsureFold(path);
                    if (fold == null)
                    {
                        return Up ? SyncResult.Failed : SyncResult.Success;
                    }
                }
                // A failed listing ends the scan with Failed before any change is made at this
                // level.
                List<CommonFileInfo> cloud = ListCloud(fold.Id);
                if (cloud == null)
                {
                    return SyncResult.Failed;
                }
                // The scan goes on through every child; result keeps the last result that was not
                // Success.
                SyncResult result = SyncResult.Success;
                // Names handled in the cloud pass; the local pass skips them.
                HashSet<string> seen = new HashSet<string>();
                foreach (CommonFileInfo c in cloud)
                {
                    bool isDir = c.fileType == 0;
                    string childPath = fold.LocalPath + "\\" + c.fileName;
                    // Matching by id before name is what lets a cloud rename show up below: the
                    // same id with a different name.
                    FileObject node = fold.FindChildById(c.id) ?? FindByName(fold, c.fileName);
                    bool synced = node != null && node.FileLocationType == CloudConstants.FILE_TYPE_NET_AND_LOCAL;
                    SyncResult r = SyncResult.Success;
                    // The local rename happens only if the old local entry exists and the new name
                    // is still free; otherwise the entry falls through to the checks below.
                    if (synced && Down && node.FileName != c.fileName && Exists(node.LocalPath) && !Exists(childPath))
                    {
                        // 云端改了名：本地跟着改
                        if (isDir)
                        {
                            Directory.Move(node.LocalPath, childPath);
                        }
                        else
                        {
                            File.Move(node.LocalPath, childPath);
                        }
                        node.FileName = c.fileName;
                        SaveTree(node);
                    }
                    // Present locally under the cloud name: folders are recorded and scanned
                    // recursively, and files are compared in SyncFilePair.
                    if (isDir ? Directory.Exists(childPath) : File.Exists(childPath))
                    {
                        seen.Add(c.fileName);
                        node = Bind(fold, node, c);
                        if (isDir)
                        {
                            Record(node, null);
                            r = SyncScanFold(childPath);
                        }
                        else
                        {
                            r = SyncFilePair(node, synced);
                        }
                    }
                    else if (synced && Up)
                    {
                        // Synced before but gone locally: a local deletion, carried to the cloud.
                        r = DeleteCloud(node) ? SyncResult.Success : SyncResult.Failed;
                    }
                    else if (Down)
                    {
                        // Never synced, or a download-only unit: fetched from the cloud. A folder
                        // is created and recorded before its contents are scanned.
                        seen.Add(c.fileName);
                        node = Bind(fold, node, c);
                        if (isDir)
                        {
                            Directory.CreateDirectory(childPath);
                            Record(node, null);
                            r = SyncScanFold(childPath);
                        }
                        else
                        {
                            r = Download(node);
                        }
                    }
                    if (r != SyncResult.Success)
                    {
                        result = r;
                    }
                }
                // Second pass: local entries that the cloud listing did not name.
                foreach (FileSystemInfo local in new DirectoryInfo(path).GetFileSystemInfos())
                {
                    // Hidden entries, ".tmp" and "~$" names, and limited paths are neither
                    // uploaded nor deleted.
                    if (seen.Contains(local.Name) || SkipLocal(local))
                    {
                        continue;
                    }
                    bool isDir = (local.Attributes & FileAttributes.Directory) != 0;
                    string childPath = fold.LocalPath + "\\" + local.Name;
                    FileObject node = FindByName(fold, local.Name);
                    SyncResult r = SyncResult.Success;
                    // In an upload-only unit this condition is false, so a synced entry that is
                    // gone from the cloud is uploaded again by the branch below.
                    if (node != null && node.FileLocationType == CloudConstants.FILE_TYPE_NET_AND_LOCAL && Down)
                    {
                        // 曾同步过、云端已没有：云端删除了它
                        r = DeleteLocal(node);
                    }
                    else if (Up)
                    {
                        if (node != null)
                        {
                            // The stale node and its rows are dropped first, so SyncFile_Up finds
                            // no node at this path and uploads the file.
                            Forget(node);
                        }
                        r = isDir ? SyncScanFold(childPath) : SyncFile_Up(childPath);
                    }
                    if (r != SyncResult.Success)
                    {
                        result = r;
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                log.Info("SyncScanFold " + path + ": " + e.Message);
                return SyncResult.Failed;
            }
        }

        /// <summary>
        /// 两端都有的文件：内容相同只记录；本地改过（或不能下载）就上传，否则下载
        /// </summary>
        private SyncResult SyncFilePair(FileObject node, bool synced)
        {
            CommonFileInfo c = node.CloudFileInfo;
            FileInfo fi = new FileInfo(node.LocalPath);
            // The local side counts as unchanged only when the node was synced, the size matches
            // the record, and either the write time or the content hash matches too.
            bool localChanged = !(synced && node.FileSize == fi.Length
                && (node.LocalLastWriteTime == CommonUtils.ConvertDateTimeToLong(fi.LastWriteTime) || SameHash(node.LocalPath, node.Hash)));
            // The cloud side counts as unchanged only when it was synced and the cloud size and
            // hash equal the recorded ones; a null cloud hash compares as "".
            bool cloudChanged = !(synced && node.FileSize == c.size && node.Hash == (c.hash ?? ""));
            if (!localChanged && !cloudChanged)
            {
                return SyncResult.Success;
            }
            // Both sides may have changed to the same content, for example the same edit made on
            // both: the file is only recorded.
            if (fi.Length == c.size && SameHash(node.LocalPath, c.hash))
            {
                Record(node, c.hash);
                return SyncResult.Success;
            }
            // Uploads when the local file changed, or always when the unit cannot download, so in
            // a two-way conflict with different contents the local copy is uploaded. Setting
            // FILE_TYPE_NET first makes SyncFile_Up skip its size-and-time and hash shortcuts.
            if (Up && (localChanged || !Down))
            {
                node.FileLocationType = CloudConstants.FILE_TYPE_NET;
                return SyncFile_Up(node.LocalPath);
            }
            // Only the cloud side changed: download, unless the unit is upload-only.
            return Down ? Download(node) : SyncResult.Success;
        }

        /// <summary>
        /// 本地已删除的文件或文件夹，从云端删除。树中没有的路径视为已处理。
        /// </summary>
        public bool SyncDelectFile(string path)
        {
            try
            {
                FileObject node = SearchFileObject(path);
                // True without a request when the path is unknown, is the root, the unit cannot
                // upload, or the path exists again by the time the command runs.
                if (node == null || node == rootFile || !Up || File.Exists(path) || Directory.Exists(path))
                {
                    return true;
                }
                return DeleteCloud(node);
            }
            catch (Exception e)
            {
                log.Info("SyncDelectFile " + path + ": " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// 本地改名，在云端改名；文件移到另一文件夹时先在云端移过去。文件夹跨文件夹的移动返回 false（由调用者改为扫描）。
        /// </summary>
        public bool SyncRenameFile(string oldPath, string newPath)
        {
            try
            {
                FileObject node = SearchFileObject(oldPath);
                if (node == null)
                {
                    // The old path is unknown: true if the new path is already in the tree,
                    // otherwise false.
                    return SearchFileObject(newPath) != null;
                }
                // The parent directories are compared as text.
                bool moved = DirOf(oldPath) != DirOf(newPath);
                if (node == rootFile || !Up || moved && node.IsFold())
                {
                    return false;
                }
                string newName = NameOf(newPath);
                int type = syncFoldInfo.OwnerType;
                if (moved)
                {
                    FileObject fold = EnsureFold(DirOf(newPath));
                    string[] ids = new string[] { node.Id };
                    // Owner type 0 uses the Person call, 1 the Company call, and any other value
                    // the Share call; the same choice is made for rename, create and delete below.
                    ResultResponse m = fold == null ? null : type == 0 ? RequestHelper.PersonMoveFile(ids, fold.Id)
                        : type == 1 ? RequestHelper.CompanyMoveFile(ids, fold.Id)
                        : RequestHelper.ShareMoveFile(ids, fold.Id);
                    if (!Ok(m))
                    {
                        return false;
                    }
                    // The tree and rows change only after the server accepts the move; if the name
                    // also changed, the rename below still runs.
                    Attach(fold, node);
                    SaveTree(node);
                    if (newName == node.FileName)
                    {
                        return true;
                    }
                }
                ResultResponse r = type == 0 ? RequestHelper.PersonReName(newName, node.Id, true)
                    : type == 1 ? RequestHelper.CompanyReName(newName, node.Id, true)
                    : RequestHelper.ShareReName(newName, node.Id, true);
                if (!Ok(r))
                {
                    return false;
                }
                // The cloud info's name is updated too, so a later SyncScanFold does not see a
                // cloud rename for this node.
                node.FileName = newName;
                if (node.CloudFileInfo != null)
                {
                    node.CloudFileInfo.fileName = newName;
                }
                SaveTree(node);
                return true;
            }
            catch (Exception e)
            {
                log.Info("SyncRenameFile " + oldPath + ": " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// 确保本地文件夹在树中并在云端存在（云端已有同名文件夹则沿用，否则创建）。不能上传时只返回已有的节点。
        /// </summary>
        private FileObject EnsureFold(string path)
        {
            FileObject node = SearchFileObject(path);
            // A folder node that already has an id is returned without a request.
            if (node != null && node.IsFold() && !string.IsNullOrEmpty(node.Id))
            {
                return node;
            }
            // Ends the recursion: a path no longer than the root's gives null. The root itself is
            // found by the check above.
            if (!Up || path.TrimEnd(SEPS).Length <= rootFile.LocalPath.TrimEnd(SEPS).Length)
            {
                return null;
            }
            // Parents first: for "D:\\Box\\a\\b" with root "D:\\Box", "a" is ensured before "b".
            FileObject parent = EnsureFold(DirOf(path));
            if (parent == null)
            {
                return null;
            }
            string name = NameOf(path);
            List<CommonFileInfo> list = ListCloud(parent.Id);
            // A cloud folder of the same name is adopted, so no second folder is created beside
            // it.
            CommonFileInfo info = list == null ? null : list.Find(c => c.fileName == name && c.fileType == 0);
            if (info == null)
            {
                int type = syncFoldInfo.OwnerType;
                ResultResponse r = type == 0 ? RequestHelper.PersonCreateFold(parent.Id, name, true)
                    : type == 1 ? RequestHelper.CompanyCreateFold(parent.Id, name, true)
                    : RequestHelper.ShareCreateFold(parent.Id, name, true);
                if (!Ok(r) || !(r.data is JObject))
                {
                    return null;
                }
                info = CommonUtils.ParseCommonFileInfoObject(r.data);
                if (info == null || string.IsNullOrEmpty(info.id))
                {
                    return null;
                }
                info.fileName = name;
                info.fileType = 0;
            }
            // Bind reuses a node found at this path and sets it to folder type before it is
            // recorded.
            node = Bind(parent, node, info);
            Record(node, null);
            return node;
        }

        private bool DeleteCloud(FileObject node)
        {
            string[] ids = new string[] { node.Id };
            int type = syncFoldInfo.OwnerType;
            ResultResponse r = type == 0 ? RequestHelper.PersonDeleteFile(ids, true)
                : type == 1 ? RequestHelper.CompanyDeleteFile(ids, true)
                : RequestHelper.ShareDeleteFile(ids, true);
            if (!Ok(r))
            {
                return false;
            }
            // The node and its subtree leave the tree and the table only after the server accepts
            // the delete.
            Forget(node);
            return true;
        }

        #endregion

        #region 下行：云端 → 本地

        /// <summary>
        /// 按云端列表刷新一个节点的云端信息（parentId 为空时用树中记录的父id）。树中没有而云端有时，
        /// 加一个仅云端(FILE_TYPE_NET)的节点；云端没有时清掉节点的云端信息。
        /// </summary>
        public void UpdateFileObjInfo(string parentId, string fileId)
        {
            try
            {
                // An empty id or the root's id only refreshes the root info.
                if (string.IsNullOrEmpty(fileId) || fileId == rootFile.Id)
                {
                    LoadRootInfo();
                    return;
                }
                FileObject node = FindById(rootFile, fileId);
                if (string.IsNullOrEmpty(parentId) && node != null)
                {
                    parentId = node.ParentId;
                }
                FileObject fold = SearchFoldObject(parentId);
                List<CommonFileInfo> list = fold == null ? null : ListCloud(fold.Id);
                // An unknown parent or a failed listing leaves the tree as it is.
                if (list == null)
                {
                    return;
                }
                CommonFileInfo info = list.Find(c => c.id == fileId);
                if (info == null)
                {
                    if (node != null)
                    {
                        // The id is no longer in the parent's listing: clearing the cloud info
                        // makes SyncFile_Down skip the node.
                        node.CloudFileInfo = null;
                    }
                }
                else if (node == null)
                {
                    // A new node only in the cloud: it gets no table row until Record runs after
                    // its download.
                    Bind(fold, null, info).FileLocationType = CloudConstants.FILE_TYPE_NET;
                }
                else
                {
                    node.CloudFileInfo = info;
                }
            }
            catch (Exception e)
            {
                log.Info("UpdateFileObjInfo " + fileId + ": " + e.Message);
            }
        }

        /// <summary>
        /// 下载云端新建或改动的文件；文件夹则建本地文件夹并比对其内容。fileId 为根（新建同步时的 [created]）时比对整个文件夹。
        /// </summary>
        public SyncResult SyncFile_Down(string parentId, string fileId)
        {
            try
            {
                if (string.IsNullOrEmpty(fileId) || fileId == rootFile.Id)
                {
                    if (Down)
                    {
                        Directory.CreateDirectory(rootFile.LocalPath);
                    }
                    return SyncScanFold(rootFile.LocalPath);
                }
                FileObject node = SearchFileObject(parentId, fileId);
                if (node == null)
                {
                    // Not found: Failed only when the parent is unknown too; a known parent
                    // without this item reports Success.
                    return SearchFoldObject(parentId) == null ? SyncResult.Failed : SyncResult.Success;
                }
                // No cloud info means the item is gone from the listing; an upload-only unit never
                // writes locally.
                if (node.CloudFileInfo == null || !Down)
                {
                    return SyncResult.Success;
                }
                if (node.IsFold())
                {
                    Directory.CreateDirectory(node.LocalPath);
                    Record(node, null);
                    return SyncScanFold(node.LocalPath);
                }
                if (Up && !File.Exists(node.LocalPath) && node.FileLocationType == CloudConstants.FILE_TYPE_NET_AND_LOCAL
                    && !string.IsNullOrEmpty(node.Hash) && string.Equals(node.Hash, node.CloudFileInfo.hash, StringComparison.OrdinalIgnoreCase))
                {
                    // 云端仍是已同步的这一版（如服务器推回本机刚上传的文件），本地已删除或移走：由本地的改动上行，不再下载
                    return SyncResult.Success;
                }
                return Download(node);
            }
            catch (Exception e)
            {
                log.Info("SyncFile_Down " + fileId + ": " + e.Message);
                return SyncResult.Failed;
            }
        }

        private SyncResult Download(FileObject node)
        {
            CommonFileInfo c = node.CloudFileInfo;
            string path = node.LocalPath;
            // Names with separators or ":" and dot names are refused, so the path stays a direct
            // child of its folder.
            if (c == null || !IsPlainName(node.FileName))
            {
                return SyncResult.Failed;
            }
            if (File.Exists(path))
            {
                FileInfo fi = new FileInfo(path);
                // The local file already matches the cloud: it is recorded without a transfer.
                if (fi.Length == c.size && SameHash(path, c.hash))
                {
                    Record(node, c.hash);
                    return SyncResult.Success;
                }
                if (CommonUtils.FileIsOpened(path))
                {
                    return SyncResult.FileOccupied;
                }
                // The read-only flag is cleared so the download can overwrite the file.
                fi.IsReadOnly = false;
            }
            // An empty machine id is replaced by a fixed token.
            string token = CommonUtils.GetMachineId();
            ResultResponse r = RequestHelper.DownLoadFile(c.id, c.id, syncFoldInfo.OwnerType, path, string.IsNullOrEmpty(token) ? "cloudbox" : token, c.size, 0, false, true);
            if (Ok(r))
            {
                Record(node, c.hash);
                return SyncResult.Success;
            }
            log.Info("sync download " + path + " failed: " + (r == null ? "" : r.msg));
            // The message for a file open locally maps to FileOccupied; every other failure is
            // Failed.
            return r != null && r.msg == "本地有同一文件被打开" ? SyncResult.FileOccupied : SyncResult.Failed;
        }

        public SyncResult DeleteLocalFile(string parentId, string fileId)
        {
            try
            {
                FileObject node = SearchFileObject(parentId, fileId);
                return node == null || node == rootFile ? SyncResult.Success : DeleteLocal(node);
            }
            catch (Exception e)
            {
                log.Info("DeleteLocalFile " + fileId + ": " + e.Message);
                return SyncResult.Failed;
            }
        }

        /// <summary>
        /// An open file reports FileOccupied and nothing is forgotten. A folder is deleted with
        /// everything in it. The node and its rows are forgotten even when nothing was on disk.
        /// </summary>
        private SyncResult DeleteLocal(FileObject node)
        {
            string path = node.LocalPath;
            if (node.IsFile() && File.Exists(path))
            {
                if (CommonUtils.FileIsOpened(path))
                {
                    return SyncResult.FileOccupied;
                }
                new FileInfo(path).IsReadOnly = false;
                File.Delete(path);
            }
            else if (node.IsFold() && Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
            Forget(node);
            return SyncResult.Success;
        }

        /// <summary>
        /// 云端把 fileId 从 parentId 移到 targetParentId：本地跟着移动。目标不在本同步中时删除本地副本，
        /// 来源不在树中时按新建下载。
        /// </summary>
        public SyncResult MoveLocalFile(string parentId, string fileId, string targetParentId)
        {
            try
            {
                FileObject node = SearchFileObject(parentId, fileId);
                FileObject target = SearchFoldObject(targetParentId);
                if (target == null)
                {
                    // The target folder is not in this sync, so the local copy is removed instead
                    // of moved.
                    return node == null || node == rootFile ? SyncResult.Success : DeleteLocal(node);
                }
                string from = node == null ? null : node.LocalPath;
                // The source is unknown or missing on disk: any stale node is forgotten, the item
                // is looked up in the target's listing and downloaded as new.
                if (node == null || !(File.Exists(from) || Directory.Exists(from)))
                {
                    if (node != null)
                    {
                        Forget(node);
                    }
                    UpdateFileObjInfo(targetParentId, fileId);
                    return SyncFile_Down(targetParentId, fileId);
                }
                // The node keeps its current name in the target folder.
                string to = target.LocalPath + "\\" + node.FileName;
                if (node.IsFile())
                {
                    if (CommonUtils.FileIsOpened(from))
                    {
                        return SyncResult.FileOccupied;
                    }
                    File.Move(from, to);
                }
                else
                {
                    Directory.Move(from, to);
                }
                // The whole subtree's rows are rewritten, since every local path below the node
                // has changed.
                Attach(target, node);
                SaveTree(node);
                return SyncResult.Success;
            }
            catch (Exception e)
            {
                log.Info("MoveLocalFile " + fileId + ": " + e.Message);
                return SyncResult.Failed;
            }
        }

        /// <summary>
        /// 云端改名：本地 oldName 改为 newName（newName 为空时取云端信息里的名字）。本地没有旧文件也没有新文件时返回 FileNotExists。
        /// </summary>
        public SyncResult RenameLocalFile(string parentId, string fileId, string oldName, string newName)
        {
            try
            {
                FileObject node = SearchFileObject(parentId, fileId);
                if (node == null || node == rootFile)
                {
                    return SyncResult.FileNotExists;
                }
                // Missing names come from the cloud info (new) and from the node (old).
                if (string.IsNullOrEmpty(newName) && node.CloudFileInfo != null)
                {
                    newName = node.CloudFileInfo.fileName;
                }
                if (string.IsNullOrEmpty(oldName))
                {
                    oldName = node.FileName;
                }
                if (!IsPlainName(newName))
                {
                    return SyncResult.Failed;
                }
                string dir = node.Parent.LocalPath;
                string from = dir + "\\" + oldName;
                string to = dir + "\\" + newName;
                // When the names are equal, nothing on disk changes but the node is still saved.
                if (from != to)
                {
                    if (File.Exists(from))
                    {
                        if (CommonUtils.FileIsOpened(from))
                        {
                            return SyncResult.FileOccupied;
                        }
                        File.Move(from, to);
                    }
                    else if (Directory.Exists(from))
                    {
                        Directory.Move(from, to);
                    }
                    else if (!File.Exists(to) && !Directory.Exists(to))
                    {
                        // Neither name exists on disk: FileNotExists. If only the new name exists,
                        // the rename is taken as done and the node is updated.
                        return SyncResult.FileNotExists;
                    }
                }
                node.FileName = newName;
                SaveTree(node);
                return SyncResult.Success;
            }
            catch (Exception e)
            {
                log.Info("RenameLocalFile " + fileId + ": " + e.Message);
                return SyncResult.Failed;
            }
        }

        #endregion

        #region 树、表与云端列表

        /// <summary>
        /// 把云端信息绑到节点上（没有节点时新建），并挂到 fold 下
        /// </summary>
        private FileObject Bind(FileObject fold, FileObject node, CommonFileInfo info)
        {
            if (node == null)
            {
                node = new FileObject();
            }
            else if (!string.IsNullOrEmpty(node.Id) && node.Id != info.id)
            {
                // The server gave the node a different id: the old id's row is deleted now, and
                // the new one is written by a later Record or SaveTree.
                SyncFileDAO.SqlDeleteFileObject(tableName, node.Id);
            }
            node.Id = info.id;
            node.FileName = info.fileName;
            // Any nonzero cloud file type becomes 1, a file.
            node.FileType = info.fileType == 0 ? 0 : 1;
            node.OwnerType = syncFoldInfo.OwnerType;
            node.CloudFileInfo = info;
            // A node already under fold keeps its place in the children list.
            if (node.Parent != fold)
            {
                Attach(fold, node);
            }
            return node;
        }

        private static void Attach(FileObject fold, FileObject node)
        {
            // Detaching first keeps a node in only one Children list; each list is changed under
            // its own lock.
            Detach(node);
            node.ParentId = fold.Id;
            node.Parent = fold;
            lock (fold.Children)
            {
                fold.Children.Add(node);
            }
        }

        private static void Detach(FileObject node)
        {
            FileObject parent = node.Parent;
            if (parent != null)
            {
                lock (parent.Children)
                {
                    parent.Children.Remove(node);
                }
            }
        }

        /// <summary>
        /// 节点已两端一致：记下本地大小、时间和 hash，写入本单元的表
        /// </summary>
        private void Record(FileObject node, string hash)
        {
            string path = node.LocalPath;
            // For a file on disk, size and times are measured now, and a null hash is stored as
            // "".
            if (node.IsFile() && File.Exists(path))
            {
                FileInfo fi = new FileInfo(path);
                node.FileSize = fi.Length;
                node.LocalCreationTime = CommonUtils.ConvertDateTimeToLong(fi.CreationTime);
                node.LocalLastWriteTime = CommonUtils.ConvertDateTimeToLong(fi.LastWriteTime);
                node.Hash = hash ?? "";
            }
            else if (node.IsFile() && hash != null)
            {
                // 刚上传的这一版，本地已移走或删除：仍记下它的 hash
                node.Hash = hash;
            }
            // Folders get only the synced mark and their row.
            node.FileLocationType = CloudConstants.FILE_TYPE_NET_AND_LOCAL;
            SyncFileDAO.SqlInsertFileObject(tableName, node);
        }

        /// <summary>
        /// 同步失败记入 SyncErrorInfo；同步记录（DlgSyncErrorView）按本同步的云端文件夹id列出
        /// </summary>
        private void RecordError(string path, string msg)
        {
            // 重试与每次启动都会再失败：同一文件同一原因只记一条（按云端路径比，扫描与监视给出的本地路径分隔符不同）
            string cloudPath = rootFile.CloudFileInfo.filePath + path.Substring(rootFile.LocalPath.Length).Replace('\\', '/');
            // Example: root "D:\\Box" with cloud path "/docs" and the failed file
            // "D:\\Box\\a\\b.txt" give "/docs/a/b.txt", compared with the rows of this cloud
            // folder.
            if (SyncFileDAO.GetAllSynErrorInfo(syncFoldInfo.CloudFoldId).Exists(e => e.cloudPath == cloudPath && e.failMsg == msg))
            {
                return;
            }
            // The time is stored as local time text, with the file name and both paths.
            SyncFileDAO.InsertSynErrorInfo(new SyncErrorInfo { parentId = syncFoldInfo.CloudFoldId, fileName = NameOf(path), localPath = path,
                cloudPath = cloudPath, errorTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), failMsg = msg });
        }

        /// <summary>
        /// 改名或移动后重写节点及其下所有节点的行（localPath 随之改变）
        /// </summary>
        private void SaveTree(FileObject node)
        {
            // The node is written first, then each descendant, depth first.
            SyncFileDAO.SqlInsertFileObject(tableName, node);
            foreach (FileObject child in node.CopyChild())
            {
                SaveTree(child);
            }
        }

        private void Forget(FileObject node)
        {
            // The subtree's rows are deleted, while its nodes stay attached to the detached node.
            Detach(node);
            DeleteRows(node);
        }

        private void DeleteRows(FileObject node)
        {
            SyncFileDAO.SqlDeleteFileObject(tableName, node.Id);
            foreach (FileObject child in node.CopyChild())
            {
                DeleteRows(child);
            }
        }

        /// <summary>
        /// 云端文件夹的全部子项（按同步所属类型调用个人/团队/共享列表）；请求失败时返回 null
        /// </summary>
        private List<CommonFileInfo> ListCloud(string foldId)
        {
            int type = syncFoldInfo.OwnerType;
            // Passes -1 for both paging arguments. Personal and team lists are sorted by mtime and
            // shared lists by ctime, and every entry under data.datas is read.
            ResultResponse r = type == 0 ? RequestHelper.PersonGetFileList(foldId, -1, -1, "mtime", "desc", true, false)
                : type == 1 ? RequestHelper.CompanyGetList(foldId, -1, -1, "mtime", "desc", true, false)
                : RequestHelper.ShareGetOtherList(foldId, "ctime", "desc", -1, -1, true, false);
            if (!Ok(r) || !(r.data is JObject))
            {
                return null;
            }
            List<CommonFileInfo> list = new List<CommonFileInfo>();
            JArray datas = ((JObject)r.data)["datas"] as JArray;
            if (datas != null)
            {
                foreach (JToken token in datas)
                {
                    CommonFileInfo info = token is JObject ? CommonUtils.ParseCommonFileInfoObject(token) : null;
                    // Entries without an id or with a name IsPlainName refuses are dropped, so
                    // they are never synced. A reply with no datas array gives an empty list, not
                    // null.
                    if (info != null && !string.IsNullOrEmpty(info.id) && IsPlainName(info.fileName))
                    {
                        list.Add(info);
                    }
                }
            }
            return list;
        }

        private static bool Ok(ResultResponse r)
        {
            // A not-logged-in reply with that data code sends LoginOut, on which the main form
            // closes so the login can be shown again; the call still counts as failed.
            if (r != null && !r.success && r.msg == "未登录" && CommonUtils.ObjToString(r.data) == "20000006")
            {
                CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
            }
            return r != null && r.success;
        }

        private static bool SameHash(string path, string hash)
        {
            // An empty expected hash never matches, so a missing cloud hash forces a transfer;
            // letter case is ignored.
            return !string.IsNullOrEmpty(hash) && string.Equals(CommonUtils.GetMD5HashFromFile(path), hash, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsPlainName(string name)
        {
            return !string.IsNullOrEmpty(name) && name != "." && name != ".." && name.IndexOfAny(new char[] { '\\', '/', ':' }) < 0;
        }

        private static bool SkipName(string name)
        {
            // Both checks are case-sensitive: "a.TMP" is synced, "a.tmp" is not.
            return name.EndsWith(".tmp") || name.StartsWith("~$");
        }

        private static bool SkipLocal(FileSystemInfo info)
        {
            return SkipName(info.Name) || (info.Attributes & FileAttributes.Hidden) != 0
                || CommonUtils.SyncFileLimited(info.FullName) == FileLimitedType.SYNC_MYSELF_LIMITE;
        }

        private static bool Exists(string path)
        {
            return File.Exists(path) || Directory.Exists(path);
        }

        private static string NameOf(string path)
        {
            // Trailing separators are trimmed first: "D:\\Box\\a\\" gives "a", and a path with no
            // separator is returned whole.
            string p = path.TrimEnd(SEPS);
            return p.Substring(p.LastIndexOfAny(SEPS) + 1);
        }

        private static string DirOf(string path)
        {
            // "D:\\Box\\a\\b.txt" gives "D:\\Box\\a"; a path with no separator gives "".
            string p = path.TrimEnd(SEPS);
            int i = p.LastIndexOfAny(SEPS);
            return i < 0 ? "" : p.Substring(0, i);
        }

        #endregion
    }
}
