/*
 * A concrete upstream command whose clones stay UpstreamScanCommand instances. Each clone copies
 * the action type, along with either the paths or the destination, from this command.
 */
using CloudBox.Disk;
using CloudBox.Helpers;
using System.IO;

namespace CloudBox.Context
{
    public class UpstreamScanCommand : UpstreamCommand
    {
        private readonly bool forceScanAll;

        public UpstreamScanCommand(
            string oldPath,
            string path,
            UpstreamCommandDestination dest,
            WatcherChangeTypes actionType)
            : base(oldPath, path, UpstreamCommandType.FileChange, dest, actionType)
        { }

        public override UpstreamCommand CloneWithNewDest(UpstreamCommandDestination dest)
        {
            // The clone starts with a retry count of zero and no Parent, because neither value is
            // passed to the constructor.
            return new UpstreamScanCommand(SyncOldFilePath,
                                              SyncFilePath,
                                              dest,
                                              this.ActionType);
        }

        public override UpstreamCommand CloneWithNewPath(string oldPath, string newPath)
        {
            return new UpstreamScanCommand(oldPath, newPath, this.Destination, this.ActionType);
        }
    }
}
