/*
 * Turns local file-system actions reported by a UserActionWatcher into PreambleTask jobs, and
 * remote change notices into DownPreambleTask jobs. Both kinds go to one shared FIFOExecutor. For
 * local actions, Changed and Created events are first filtered: temporary, Office lock, hidden or
 * vanished paths are dropped. Every other action type is forwarded without that check.
 * RootReadyToWatch and RemoveWatchRoot only pass roots through to the watcher, so which folders
 * produce events is decided there.
 */
using CloudBox.Context;
using CloudBox.Exe;
using CloudBox.Helpers;
using CloudBox.Utils.Executor;
using log4net;
using System;
using System.IO;

namespace CloudBox.Disk {
    public class FileSystemListener {
        private static readonly ILog log =
            LogManager.GetLogger(typeof(FileSystemListener));
        private readonly UserActionWatcher backupWatcher = new UserActionWatcher();
        /// <summary>
        /// The single executor that receives both local PreambleTask and remote DownPreambleTask
        /// work.
        /// </summary>
        private readonly FIFOExecutor preambleWorker = new FIFOExecutor();

        public FileSystemListener() {
            // Subscribes once per instance, so every action the watcher reports reaches
            // OnUserAction.
            backupWatcher.OnUserAction += OnUserAction;
        }

        private void OnUserAction(string oldPath, string path, WatcherChangeTypes actionType, EventType eventType) {
            if (log.IsDebugEnabled) {
                log.Info("Get user action: oldpath = " + oldPath + ", path = " + path + ", actionType = " + actionType + ", eventType = " + eventType);
            }
            // Only Changed and Created pass through the hidden/missing filter. Renames and every
            // other type, such as deletions whose path no longer exists, are pushed unchanged.
            if (actionType.Equals(WatcherChangeTypes.Renamed)) {
                PushToPreamble(oldPath, path, eventType, actionType);
            } else if (actionType == WatcherChangeTypes.Changed || actionType == WatcherChangeTypes.Created) {
                // Returning here drops the event entirely; no task is queued for it.
                if (FileIsHiddenOrNotExists(path)) {
                    return;
                }
                PushToPreamble(oldPath, path, eventType, actionType);
            } else {
                PushToPreamble(oldPath, path, eventType, actionType);
            }
        }

        /// <summary>
        /// Returns true for names ending ".tmp" or starting "~$", for paths that are neither an
        /// existing file nor a directory, and for entries with the Hidden attribute. Any exception,
        /// such as a malformed path, returns false, so the event is kept rather than lost.
        /// </summary>
        private bool FileIsHiddenOrNotExists(string filePath) {
            try {
                var f = new FileInfo(filePath);
                if (f.Name.EndsWith(".tmp") || f.Name.StartsWith("~$")) {
                    return true;
                }
                if (!File.Exists(filePath) && !Directory.Exists(filePath)) {
                    return true;
                }
                // Masks out every bit except Hidden. For example, Hidden|Archive leaves Hidden and
                // gives true, while Archive alone leaves 0 and gives false.
                FileAttributes att = f.Attributes & FileAttributes.Hidden;
                return att == FileAttributes.Hidden;
            } catch (Exception) {
                return false;
            }
        }

        private void PushToPreamble(string oldPath, string path, EventType eventType, WatcherChangeTypes actionType) {
            preambleWorker.Execute(new PreambleTask(oldPath, path, eventType, actionType));
        }

        public void RootReadyToWatch(String root) {
            backupWatcher.RootReadyToWatch(root);
        }

        public void RemoveWatchRoot(string root) {
            backupWatcher.RemoveWatchedRoot(root);
        }

        /// <summary>
        /// Maps a bracketed action string to a DownEventType and fills the task from param.
        /// Changed, deleted and created expect exactly one element (the file id). Renamed and moved
        /// expect exactly two: the file id, then the new name or the target parent id. Any other
        /// count gives "" for each value, e.g. param {"a","b"} for "[changed]" yields FileId "". An
        /// element that is not a string becomes null through the as-cast.
        /// </summary>
        public void PushToDownPreamble(SyncFoldUnit parent, String actionType, String parentId, params object[] param) {
            DownPreambleTask action = null;
            if ("[changed]".Equals(actionType)) {
                string fileId = param != null && param.Length == 1 ? param[0] as string : "";
                action = new DownPreambleTask(parent, DownEventType.Changed, parentId);
                action.FileId = fileId;
                action.Parent = parent;
            } else if ("[deleted]".Equals(actionType)) {
                string fileId = param != null && param.Length == 1 ? param[0] as string : "";
                action = new DownPreambleTask(parent, DownEventType.Deleted, parentId);
                action.FileId = fileId;
                action.Parent = parent;
            } else if ("[renamed]".Equals(actionType)) {
                string fileId = param != null && param.Length == 2 ? param[0] as string : "";
                string newName = param != null && param.Length == 2 ? param[1] as string : "";
                action = new DownPreambleTask(parent, DownEventType.Renamed, parentId);
                action.FileId = fileId;
                action.NewName = newName;
                action.Parent = parent;
            } else if ("[moved]".Equals(actionType)) {
                string fileId = param != null && param.Length == 2 ? param[0] as string : "";
                string targetParentId = param != null && param.Length == 2 ? param[1] as string : "";
                action = new DownPreambleTask(parent, DownEventType.Moved, parentId);
                action.FileId = fileId;
                action.TargetParentId = targetParentId;
                action.Parent = parent;
            } else if ("[created]".Equals(actionType)) {
                string fileId = param != null && param.Length == 1 ? param[0] as string : "";
                action = new DownPreambleTask(parent, DownEventType.Created, parentId);
                action.FileId = fileId;
                action.Parent = parent;
            }
            // An unrecognised action string leaves action null, and nothing is queued.
            if (action != null) {
                preambleWorker.Execute(action);
            }
        }
    }
}
