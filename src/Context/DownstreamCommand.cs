/*
 * Describes one downstream change to a sync folder. The event type and parent id are fixed at
 * construction; the file id, names, target parent, local path, owning sync unit and retry count
 * are set through properties. Clone produces a separate command object, and CanRedo answers from
 * the retry count.
 */
namespace CloudBox.Context
{
    using CloudBox.Disk;
    public class DownstreamCommand : ICommand
    {
        /// <summary>
        /// Protected and assigned nowhere in this class, so Size reads 0 unless a subclass sets it;
        /// Clone does not copy it.
        /// </summary>
        protected long size;

        private string parentId;

        private string fileId;

        private string oldName;

        private string newName;

        private string targetParentId;

        private DownEventType downEventType;

        private string path;

        private int failedRetryCount;

        private SyncFoldUnit parent;


        public string ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }
        public string FileId
        {
            get { return fileId; }
            set { fileId = value; }
        }
        public string OldName
        {
            get { return oldName; }
            set { oldName = value; }
        }
        public string NewName
        {
            get { return newName; }
            set { newName = value; }
        }
        public string TargetParentId
        {
            get { return targetParentId; }
            set { targetParentId = value; }
        }
        public DownEventType DownEventType
        {
            get { return downEventType; }
            set { downEventType = value; }
        }
        /// <summary>
        /// PendingQueue compares this path by exact equality to decide overlap, and a null path
        /// makes that comparison throw.
        /// </summary>
        public string SyncFilePath
        {
            get { return path; }
            set { path = value; }
        }
        public int FailedRetryCount
        {
            get { return failedRetryCount; }
            set { failedRetryCount = value; }
        }
        public SyncFoldUnit Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public DownstreamCommand(DownEventType eventType, string parentId)
        {
            this.downEventType = eventType;
            this.parentId = parentId;
        }

        /// <summary>
        /// Copies fields one by one. Parent is copied by reference, so the clone and the original
        /// share the same SyncFoldUnit.
        /// </summary>
        public  DownstreamCommand Clone()
        {
            DownstreamCommand cmd = new   DownstreamCommand(downEventType, parentId);
            cmd.failedRetryCount = this.failedRetryCount;
            cmd.fileId = this.fileId;
            cmd.oldName = this.oldName;
            cmd.newName = this.newName;
            cmd.targetParentId = this.targetParentId;
            cmd.path = this.path;
            cmd.targetParentId = this.targetParentId;
            cmd.Parent = this.parent;
            return cmd;
        }

        /// <summary>
        /// True only while failedRetryCount is below 1, so after one recorded failure the command
        /// is no longer redone.
        /// </summary>
        public bool CanRedo()
        {
            return this.failedRetryCount < 1;
        }

        public long Size
        {
            get
            {
                return size;
            }
        }

    }
}
