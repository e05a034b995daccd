/*
 * Shows a folder picker on a separate STA thread and hands the chosen path back on the source
 * control's thread. The constructor prepares the thread. Show starts it with the control's window
 * handle wrapped as the dialog owner. ShowOFD raises handle through BeginInvoke only when the user
 * clicks OK.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace CloudBox.GUI.Dialog
{
    public class FolderBrowserDialogThread
    {
        public delegate void FolderBrowserDialogThreadHandle(object sender, string path);
        private Thread t;
        public event FolderBrowserDialogThreadHandle handle;
        private readonly Control sourceControl;
        private String title;

        public FolderBrowserDialogThread(Control sourceControl, String title = "请选择文件保存路径：")
        {
            this.sourceControl = sourceControl;
            this.title = title;
            t = new Thread(ShowOFD);
            // Folder dialogs need a single-threaded apartment, and a thread can start only once,
            // so each instance shows one dialog.
            t.SetApartmentState(ApartmentState.STA);
        }

        public void Show()
        {
            // The handle is read here, on the caller's thread, so the worker thread never touches
            // the control to get its owner.
            t.Start(new OwnerWindow(sourceControl.Handle));
        }

        private sealed class OwnerWindow : IWin32Window
        {
            private readonly IntPtr handle;

            public OwnerWindow(IntPtr handle)
            {
                this.handle = handle;
            }

            public IntPtr Handle
            {
                get { return handle; }
            }
        }


        private void ShowOFD(Object o)
        {
            var folderBrowserDialog = new FolderBrowserDialog { Description = title };
            var result = folderBrowserDialog.ShowDialog((IWin32Window)o);
            if (result == DialogResult.OK)
            {
                if (handle != null)
                {
                    var path = folderBrowserDialog.SelectedPath;
                    sourceControl.BeginInvoke(handle, this, path);
                }
            }
        }
    }
}
