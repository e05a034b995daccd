/*
 * Abstract base for upstream commands. It carries the old and new paths, a command type, the
 * watcher change kind, a failure retry count, a parent folder unit, and the destination that
 * UpstreamCommandQueue reads to choose which internal queue receives the command. Every field can
 * be changed through its property, and subclasses supply clones that differ only in destination or
 * in paths.
 */
using CloudBox.Disk;
using CloudBox.Helpers;
using System.IO;

namespace CloudBox.Context
{
    abstract public class UpstreamCommand : ICommand
    {
        private UpstreamCommandDestination destination;
        private string oldPath;
        private string path;
        private UpstreamCommandType type;
        private WatcherChangeTypes actionType;
        private int failedRetryCount;
        private SyncFoldUnit parent;

        protected UpstreamCommand(
            string oldPath,
            string path,
            UpstreamCommandType type,
            UpstreamCommandDestination dest,
            WatcherChangeTypes actionType)
        {
            this.oldPath = oldPath;
            this.path = path;
            this.type = type;
            this.destination = dest;
            this.actionType = actionType;
        }
        /// <summary>
        /// Subclasses build and return a new command instead of changing this one.
        /// </summary>
        abstract public UpstreamCommand CloneWithNewDest(UpstreamCommandDestination dest);
        abstract public UpstreamCommand CloneWithNewPath(string oldPath, string newPath);

        public UpstreamCommandDestination Destination
        {
            get { return destination; }
            set { destination = value; }
        }

        public string SyncOldFilePath
        {
            get { return oldPath; }
            set { oldPath = value; }
        }

        public string SyncFilePath
        {
            get { return path; }
            set { path = value; }
        }

        public UpstreamCommandType Type
        {
            get { return type; }
            set { type = value; }
        }

        public WatcherChangeTypes ActionType
        {
            get { return actionType; }
            set { actionType = value; }
        }

        public int FailedRetryCount
        {
            get { return failedRetryCount; }
            set { failedRetryCount = value; }
        }

        public bool CanRedo()
        {
            // Allows a single retry: a count of 0 gives true, and 1 or more gives false. Nothing
            // here raises the count, so callers must set FailedRetryCount themselves after a
            // failure.
            return failedRetryCount < 1;
        }

        public SyncFoldUnit Parent
        {
            get { return parent; }
            set { parent = value; }
        }
    }
}
