/*
 * Wraps Windows shell and process calls: telling Explorer that an item changed, opening mail,
 * files and folders, and starting a timed shutdown. A named, system-wide wait handle signals a
 * refresh of sync roots to any process that opens the same name. OpenSyncRootsRefresher must run
 * before NotifySyncRootsRefreshment, because it creates the handle that the second method sets.
 * Both take the same lock on the type, so the handle is not set while it is being created.
 */
using log4net;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace CloudBox.Helpers
{
    [SuppressMessage("Microsoft.Security", "CA2118:ReviewSuppressUnmanagedCodeSecurityUsage")]

    internal class ShellHelper
    {
        private const String ERASE_CACHEDROOTS_EVENT_NAME = "EraseCloudBoxCacheRoot";
        /// <summary>
        /// Stays null until OpenSyncRootsRefresher assigns it.
        /// </summary>
        private static EventWaitHandle eventHandle = null;

        [Flags]
        public enum ShellChangeNotificationEvents : uint
        {
            SHCNE_ALLEVENTS = 0x7FFFFFFF,
            SHCNE_ASSOCCHANGED = 0x08000000,
            SHCNE_ATTRIBUTES = 0x00000800,
            SHCNE_CREATE = 0x00000002,
            SHCNE_DELETE = 0x00000004,
            SHCNE_DISKEVENTS = 0x0002381F,
            SHCNE_DRIVEADD = 0x00000100,
            SHCNE_DRIVEADDGUI = 0x00010000,
            SHCNE_DRIVEREMOVED = 0x00000080,
            SHCNE_EXTENDED_EVENT = 0x04000000,
            SHCNE_FREESPACE = 0x00040000,
            SHCNE_GLOBALEVENTS = 0x0C0581E0,
            SHCNE_INTERRUPT = 0x80000000,
            SHCNE_MEDIAINSERTED = 0x00000020,
            SHCNE_MEDIAREMOVED = 0x00000040,
            SHCNE_MKDIR = 0x00000008,
            SHCNE_NETSHARE = 0x00000200,
            SHCNE_NETUNSHARE = 0x00000400,
            SHCNE_RENAMEFOLDER = 0x00020000,
            SHCNE_RENAMEITEM = 0x00000001,
            SHCNE_RMDIR = 0x00000010,
            SHCNE_SERVERDISCONNECT = 0x00004000,
            SHCNE_UPDATEDIR = 0x00001000,
            SHCNE_UPDATEIMAGE = 0x00008000,
            SHCNE_UPDATEITEM = 0x00002000
        }

        [Flags]
        public enum ShellChangeNotificationFlags : uint
        {
            SHCNF_DWORD = 0x0003,
            SHCNF_FLUSH = 0x1000,
            SHCNF_FLUSHNOWAIT = 0x2000,
            SHCNF_IDLIST = 0x0000,
            SHCNF_PATHA = 0x0001,
            SHCNF_PATHW = 0x0005,
            SHCNF_PRINTERA = 0x0002,
            SHCNF_PRINTERW = 0x0006
        }

        private static ILog log = LogManager.GetLogger(typeof(ShellHelper));

        //shell is what you think it is - the shell of Windows.. which updates when files change.. Cool.
        [System.Runtime.InteropServices.DllImport("shell32.dll", EntryPoint = "SHChangeNotify")]
        private static extern void SHChangeNotify(uint wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);

        /// <summary>
        /// Does nothing when the path is neither an existing file nor an existing directory.
        /// </summary>
        internal static void NotifyItemChange(String absolutePath)
        {
            IntPtr pathPtr = IntPtr.Zero;

            if (System.IO.File.Exists(absolutePath) || System.IO.Directory.Exists(absolutePath))
            {
                try
                {
                    // StringToHGlobalUni writes UTF-16 to unmanaged memory, which matches the
                    // SHCNF_PATHW flag. SHCNF_FLUSHNOWAIT lets the shell flush the notification
                    // without making this call wait.
                    pathPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(absolutePath);
                    SHChangeNotify((uint)ShellChangeNotificationEvents.SHCNE_UPDATEITEM,
                                   (uint)ShellChangeNotificationFlags.SHCNF_PATHW | (uint)ShellChangeNotificationFlags.SHCNF_FLUSHNOWAIT,
                                   pathPtr, IntPtr.Zero);
                }
                finally
                {
                    // The finally block frees the buffer even if SHChangeNotify throws, so the
                    // memory is never left behind.
                    if (pathPtr != IntPtr.Zero)
                    {
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(pathPtr);
                    }
                }
            }
        }

        public static void NotifySyncRootsRefreshment()
        {
            if (log.IsDebugEnabled)
            {
                log.Info("Notify sync root refresh");
            }

            lock (typeof(ShellHelper))
            {
                // With an auto-reset event, each Set releases one waiter and the event then resets
                // itself.
                eventHandle.Set();
            }
        }

        public static void OpenEmailClient(String body)
        {
            // EscapeDataString turns spaces into %20 rather than "+", which a mail client could show
            // literally.
            String path = string.Format("mailto:?body={0}", Uri.EscapeDataString(body));

            try
            {
                // Process.Start hands the mailto URI to the shell, which opens the default mail
                // client. A Win32Exception, such as when no client is registered, is logged and
                // not rethrown.
                System.Diagnostics.Process.Start(path);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                log.WarnFormat("can't open email client, {0}, native error code: {1}", ex.Message, ex.NativeErrorCode);
            }
        }

        public static void OpenFileInExplorer(String path)
        {
            OpenPathInExplorer(path, true);
        }

        /// <summary>
        /// Returns null when starting the process fails. Process.Start can also return null when
        /// the shell reuses an existing process, so callers must check for null.
        /// </summary>
        public static System.Diagnostics.Process OpenFileWithApp(String path)
        {
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(path);
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;

            System.Diagnostics.Process process = null;

            try
            {
                process = System.Diagnostics.Process.Start(startInfo);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                log.WarnFormat("can't open file with app: {0}, msg: {1}, native error code: {2}", path, ex.Message, ex.NativeErrorCode);
            }
            catch (Exception ex)
            {
                log.Warn("can't open file with app: " + path, ex);
            }

            return process;
        }

        public static void OpenFolderInExplorer(String path)
        {
            OpenPathInExplorer(path, false);
        }

        public static void OpenPathInExplorer(String path, bool select)
        {
            String param = String.Format(select ? "/select, \"{0}\"" : "\"{0}\"", path);

            System.Diagnostics.Process.Start("explorer.exe", param);
        }

        public static void OpenSyncRootsRefresher()
        {
            lock (typeof(ShellHelper))
            {
                // The event starts signalled. Because it is named, other processes that open
                // ERASE_CACHEDROOTS_EVENT_NAME share it. Calling this method again replaces the
                // stored handle.
                eventHandle = new EventWaitHandle(true, EventResetMode.AutoReset, ERASE_CACHEDROOTS_EVENT_NAME);
            }
        }

        public static void Shutdown()
        {
            try
            {
                // The -s -t 30 arguments ask Windows to shut down after a 30-second delay, with
                // the console window hidden.
                System.Diagnostics.ProcessStartInfo processInfo = new System.Diagnostics.ProcessStartInfo("shutdown.exe", "-s -t 30");
                processInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                // The Process object is disposed at once, because only the launch is needed;
                // shutdown.exe keeps running on its own.
                System.Diagnostics.Process.Start(processInfo).Dispose();
            }
            catch (Exception e)
            {
                log.Warn("can't shutdown", e);
            }
        }
    }
}
