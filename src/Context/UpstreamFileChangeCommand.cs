using CloudBox.Disk;
using CloudBox.Helpers;
using System;
using System.IO;
using System.Linq;

namespace CloudBox.Context
{
    /// <summary>
    /// when receive file change local notification( from file watcher)
    /// call UpstreamFileChangeCommand(DateTime.Now(), FileChange, filepath, WatcherChangeTypes);
    /// 
    /// when receive file sync event from remote xmpp server.
    /// call UpstreamFileChangeCommand(notificationTime, FileChange, filepath, WatcherChangeTypes.Changed)
    /// </summary>
    public class UpstreamFileChangeCommand : UpstreamCommand
    {
        /// <summary>
        /// oldPath is kept for rename changes; the command type is always FileChange.
        /// </summary>
        public UpstreamFileChangeCommand(
            string oldPath,
            string path,
            UpstreamCommandDestination dest,
            WatcherChangeTypes actionType)
            : base(oldPath, path, UpstreamCommandType.FileChange, dest, actionType)
        { }

        /// <summary>
        /// Returns a new instance, so the queue's reference-based deduplication treats the clone as
        /// a separate command even though the paths match.
        /// </summary>
        public override UpstreamCommand CloneWithNewDest(UpstreamCommandDestination dest)
        {
            return new UpstreamFileChangeCommand(SyncOldFilePath,
                                                  SyncFilePath,
                                                  dest,
                                                  this.ActionType);
        }

        /// <summary>
        /// Keeps this command's destination and action type, replacing only the paths.
        /// </summary>
        public override UpstreamCommand CloneWithNewPath(string oldPath, string newPath)
        {
            return new UpstreamFileChangeCommand(oldPath, newPath, this.Destination, this.ActionType);
        }
    }
}
