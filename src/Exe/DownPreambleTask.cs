/*
 * Holds the details of one remote change and, when run, turns them into a DownstreamCommand on the
 * runtime context's shared DownstreamQ, which SyncThread reads before the upstream queue. The
 * constructor fixes the sync unit, event type and parent id. File id, new name and target parent
 * id are set through the properties before Run.
 */
using CloudBox.Context;
using CloudBox.Disk;
using CloudBox.Disk.Object;
using CloudBox.Utils.Executor;

namespace CloudBox.Exe
{
    class DownPreambleTask : IRunnable
    {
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

        public string FileObjString
        {
            get { return fileObjString; }
            set { fileObjString = value; }
        }

        public DownEventType DownEventType
        {
            get { return downEventType; }
            set { downEventType = value; }
        }

        public SyncFoldUnit Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        private string parentId = null;
        private string fileId = null;
        private string newName = null;
        private string targetParentId = null;
        private string fileObjString = null;
        private DownEventType downEventType = DownEventType.Null;
        private SyncFoldUnit parent = null;


        public DownPreambleTask(SyncFoldUnit parent, DownEventType downEventType, string parentId)
        {
            this.parent = parent;
            this.downEventType = downEventType;
            this.parentId = parentId;
        }

        /// <summary>
        /// Copies the field values at the moment of the call, so a property set after Run does not
        /// reach the queued command. Each call enqueues a new command.
        /// </summary>
        public void Run()
        {

            DownstreamCommand command = new DownstreamCommand(downEventType, parentId);
            command.FileId = fileId;
            command.NewName = newName;
            command.TargetParentId = targetParentId;
            command.Parent = parent;
            if (command != null)
            {
                RuntimeContext.GetContext().DownstreamQ.Enqueue(command);
            }
        }
    }
}
