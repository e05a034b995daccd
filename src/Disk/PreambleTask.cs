/*
 * Runnable job for one local file-system action, queued by FileSystemListener on its executor.
 * When run, it expands both paths from Windows short (8.3) names into long form, and ignores NOOP
 * events after that expansion. Directory changes become an UpstreamScanCommand and everything else
 * an UpstreamFileChangeCommand. The sync unit whose root contains the new path is attached, and
 * the command goes to the tail of the runtime context's upstream queue.
 */
using CloudBox.Context;
using CloudBox.Exe;
using CloudBox.Helpers;
using CloudBox.Utils.Executor;
using log4net;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace CloudBox.Disk {
    public class PreambleTask : IRunnable {
        private readonly EventType eventType;
        private readonly string path;
        private readonly string oldPath;
        private static log4net.ILog log;
        /// <summary>
        /// Starting buffer size in characters, equal to the Windows MAX_PATH limit.
        /// </summary>
        private static int MAXPATH = 260;
        private WatcherChangeTypes actionType;

        public PreambleTask(string oldPath, string path, EventType eventType, WatcherChangeTypes actionType) {
            this.oldPath = oldPath;
            this.path = path;
            this.eventType = eventType;
            this.actionType = actionType;
        }
        static PreambleTask() {
            log = LogManager.GetLogger(typeof(PreambleTask));
        }

        #region short path to cover the existing files that has the short names
        /// <summary>
        /// Win32 call: it returns the long path's length when the buffer is big enough, the
        /// required size including the terminator when it is too small, and 0 on failure.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern int GetLongPathName(
        [MarshalAs(UnmanagedType.LPTStr)]
        string lpszShortPath,
        [MarshalAs(UnmanagedType.LPTStr)]
        StringBuilder lpszLongPath,
        [MarshalAs(UnmanagedType.U4)]
        int cchBuffer);

        /// <summary>
        /// Grows the buffer until the result fits. A return smaller than Capacity means the path
        /// was written; a larger one gives the size to allocate before retrying. The new capacity
        /// is at least the required size, so the retry normally fits. A 0 return, e.g. for a path
        /// that no longer exists such as the old name of a renamed file, falls back to the input
        /// unchanged. Null or empty input is returned as is.
        /// </summary>
        static String GetLongPathName(String path) {
            if (String.IsNullOrEmpty(path)) {
                return path;
            }
            int length = 0;
            int openBufferSize = MAXPATH;
            StringBuilder longPathBuffer = new StringBuilder(openBufferSize);

            do {
                try {
                    length = GetLongPathName(path, longPathBuffer, longPathBuffer.Capacity);
                } catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException) {
                    // Where kernel32 isn't had (Mono), the call fails like a 0 return.
                    length = 0;
                }
                if (length == 0) {
                    break;
                } else if (length < longPathBuffer.Capacity) {
                    return longPathBuffer.ToString(0, length);
                } else {
                    longPathBuffer = new StringBuilder(length);
                }

            } while (true);
            return path;
        }
        #endregion

        public void Run() {
            string fileAbsoluteFullPath = null;
            string oldFileAbsoluteFullPath = null;
            try {
                oldFileAbsoluteFullPath = PreambleTask.GetLongPathName(oldPath); //返回长文件路径
                fileAbsoluteFullPath = PreambleTask.GetLongPathName(path);
            } catch (System.ArgumentOutOfRangeException e) {
                throw e;
            } 

            // Checked only after both paths were expanded, so NOOP events still pay for the native
            // calls.
            if (eventType == EventType.NOOP) {
                return;
            }

            UpstreamCommand upstreamRequest;
            // DIR_CHANGE triggers a scan of the folder. Every other event type is treated as a
            // single-file change.
            if (eventType == EventType.DIR_CHANGE) {
                upstreamRequest = new UpstreamScanCommand(oldFileAbsoluteFullPath, fileAbsoluteFullPath,
                    UpstreamCommandDestination.ExecutionQueueTail, this.actionType);
            } else {
                upstreamRequest = new UpstreamFileChangeCommand(oldFileAbsoluteFullPath, fileAbsoluteFullPath,
                    UpstreamCommandDestination.ExecutionQueueTail, this.actionType);
            }

            if (upstreamRequest != null) {
                // Can be null when no sync unit's root contains the path; the command is still
                // enqueued with a null Parent.
                upstreamRequest.Parent = GetSyncUnitFromPath(fileAbsoluteFullPath);
                RuntimeContext.GetContext().UpstreamQ.Enqueue(upstreamRequest);
            }
        }

        /// <summary>
        /// Returns the first unit, in list order, whose root LocalPath is path itself or a folder
        /// containing path. Returns null when none does.
        /// </summary>
        public SyncFoldUnit GetSyncUnitFromPath(String path) {
            foreach (SyncFoldUnit syncFold in RuntimeContext.GetContext().syncFoldUnitList) {
                // Skips null units, units without a root, and units whose root path is null or
                // empty, so IsUnderRoot never sees a null root.
                if (syncFold != null && syncFold.rootFile != null && !String.IsNullOrEmpty(syncFold.rootFile.LocalPath) && IsUnderRoot(path, syncFold.rootFile.LocalPath)) {
                    return syncFold;
                }
            }
            return null;
        }

        /// <summary>
        /// Strips trailing separators from root, then requires an ordinal, case-sensitive prefix
        /// followed by either the end of path or a separator. "C:\Sync" matches "C:\Sync" and
        /// "C:\Sync\a.txt" but not "C:\Sync2\a.txt" or "c:\sync\a.txt". A root "C:\" trims to "C:",
        /// so "C:\x" still matches.
        /// </summary>
        private static bool IsUnderRoot(String path, String root) {
            string trimmed = root.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (!path.StartsWith(trimmed, StringComparison.Ordinal)) {
                return false;
            }
            return path.Length == trimmed.Length
                || path[trimmed.Length] == Path.DirectorySeparatorChar
                || path[trimmed.Length] == Path.AltDirectorySeparatorChar;
        }
    }
}
