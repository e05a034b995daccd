/*
 * Watches sync root folders on disk and turns file-system changes into a single OnUserAction event
 * carrying old path, new path, change type and whether a file or a folder changed. For each root,
 * RootReadyToWatch creates three FileSystemWatcher objects. One watches files below the root, one
 * watches folders below it, and one sits on the parent folder and sees the root itself being
 * deleted or renamed. The three are kept together per root in a dictionary: RemoveWatchedRoot
 * disposes them and drops the entry, while Stop only turns their events off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using log4net;

namespace CloudBox.Disk
{
    public class UserActionWatcher : DiskWatcher
    {
        private static ILog log = LogManager.GetLogger(typeof(UserActionWatcher));
        /// <summary>
        /// Keyed by the root string as passed in. RootReadyToWatch compares keys ignoring case,
        /// while RemoveWatchedRoot's TryGetValue uses the dictionary's default case-sensitive
        /// comparer.
        /// </summary>
        private readonly Dictionary<string, WatcherTriple> rootToWatcherDic = new Dictionary<string, WatcherTriple>();

        public delegate void ModifyActionHander(string oldPath, string path, WatcherChangeTypes actionType, EventType eventType);

        public event ModifyActionHander OnUserAction;

        private void FileHandler(object source, FileSystemEventArgs e)
        {
            if (log.IsDebugEnabled)
                log.Info("File event: " + e.FullPath + " " + e.ChangeType);
            // The delegate is copied to a local first, so a handler removed on another thread
            // between the null check and the call cannot leave a null delegate to invoke.
            // FileSystemWatcher raises these events on thread-pool threads.
            ModifyActionHander myevent = OnUserAction;
            if (myevent != null)
                myevent(e.FullPath, e.FullPath, e.ChangeType, EventType.FILE_CHANGE);
        }

        private void FolderHandler(object source, FileSystemEventArgs e)
        {
            if (log.IsDebugEnabled)
                log.Info("Folder event: " + e.FullPath + " " + e.ChangeType);
            ModifyActionHander myevent = OnUserAction;
            if (myevent != null)
                myevent(e.FullPath, e.FullPath, e.ChangeType, EventType.DIR_CHANGE);
        }

        /// <summary>
        /// Turns events off on each watcher before disposing it, then drops the entry. Returns
        /// false and does nothing when no root was added under this exact string.
        /// </summary>
        public bool RemoveWatchedRoot(string root)
        {
            WatcherTriple triple;
            var containsKey = rootToWatcherDic.TryGetValue(root, out triple);
            if (containsKey)
            {
                triple.fileWatcher.EnableRaisingEvents = false;
                triple.fileWatcher.Dispose();
                triple.dirWatcher.EnableRaisingEvents = false;
                triple.dirWatcher.Dispose();
                triple.rootWatcher.EnableRaisingEvents = false;
                triple.rootWatcher.Dispose();
                rootToWatcherDic.Remove(root);
            }
            return containsKey;
        }

        private void RenameFileHandler(object source, RenamedEventArgs e)
        {
            if (log.IsDebugEnabled)
                log.Info("File event: rename from " + e.OldFullPath + " to " + e.FullPath);
            ModifyActionHander myevent = OnUserAction;
            if (myevent != null)
                myevent(e.OldFullPath, e.FullPath, e.ChangeType, EventType.FILE_CHANGE);
        }

        private void RenameFolderHandler(object source, RenamedEventArgs e)
        {
            if (log.IsDebugEnabled)
                log.Info("Folder event: rename from " + e.OldFullPath + " to " + e.FullPath);
            ModifyActionHander myevent = OnUserAction;
            if (myevent != null)
                myevent(e.OldFullPath, e.FullPath, e.ChangeType, EventType.DIR_CHANGE);
        }

        public bool RootReadyToWatch(string root)
        {
            foreach (var i in rootToWatcherDic)
            {
                if (i.Key.Equals(root, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }

            // Splits the root into its last segment and its parent, so the root must name a folder
            // under a parent and must not end in a separator. Example: C:\Sync\Box gives rootName
            // Box, and rootPath is the first 11 - 3 - 1 = 7 characters, C:\Sync.
            string rootName = Path.GetFileName(root);
            string rootPath = root.Substring(0, root.Length - rootName.Length - 1);
            // A FileSystemWatcher constructor throws ArgumentException when its folder does not
            // exist. This happens before the dictionary entry is added, so a failed call leaves no
            // entry.
            var fileWatcher = new FileSystemWatcher(root);
            var dirWatcher = new FileSystemWatcher(root);
            // Filtering the parent folder by the root's own name, without subdirectories, makes
            // this watcher report only the root folder itself. Only its Deleted and Renamed events
            // are wired, both as folder changes.
            var rootWatcher = new FileSystemWatcher(rootPath, rootName);
            fileWatcher.IncludeSubdirectories = true;
            dirWatcher.IncludeSubdirectories = true;
            rootWatcher.IncludeSubdirectories = false;
            fileWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
            fileWatcher.Created += FileHandler;
            fileWatcher.Deleted += FileHandler;
            fileWatcher.Changed += FileHandler;
            fileWatcher.Renamed += RenameFileHandler;
            dirWatcher.NotifyFilter = NotifyFilters.DirectoryName;
            dirWatcher.Created += FolderHandler;
            dirWatcher.Deleted += FolderHandler;
            dirWatcher.Renamed += RenameFolderHandler;
            rootWatcher.Deleted += FolderHandler;
            rootWatcher.Renamed += RenameFolderHandler;
            fileWatcher.EnableRaisingEvents = true;
            dirWatcher.EnableRaisingEvents = true;
            rootWatcher.EnableRaisingEvents = true;
            rootToWatcherDic.Add(root, new WatcherTriple(fileWatcher, dirWatcher, rootWatcher));
            return true;
        }

        /// <summary>
        /// Only disables events. The watchers stay in the dictionary undisposed, so
        /// RootReadyToWatch still finds these roots and returns true for them.
        /// </summary>
        public void Stop()
        {
            foreach (var i in rootToWatcherDic)
            {
                i.Value.fileWatcher.EnableRaisingEvents = false;
                i.Value.dirWatcher.EnableRaisingEvents = false;
                i.Value.rootWatcher.EnableRaisingEvents = false;
            }
        }

        private class WatcherTriple
        {
            public readonly FileSystemWatcher dirWatcher;
            public readonly FileSystemWatcher fileWatcher;
            public readonly FileSystemWatcher rootWatcher;

            public WatcherTriple(FileSystemWatcher fileWatcher, FileSystemWatcher dirWatcher, FileSystemWatcher rootWatcher)
            {
                this.fileWatcher = fileWatcher;
                this.dirWatcher = dirWatcher;
                this.rootWatcher = rootWatcher;
            }
        }
    }
}
