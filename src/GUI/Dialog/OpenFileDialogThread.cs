using System.Linq;

using System.Windows.Forms;
using System.Threading;

namespace CloudBox.GUI.Dialog
{
    /// <summary>
    /// Worker class for opening files.
    /// </summary>
    public class OpenFileDialogThread
    {
        // Store a reference to the worker thread.
        private Thread t;
        // Store the control we will access from within the thread.
        private readonly Control sourceControl;
        // Event for passing the confirmed dialog to the parent thread.
        public delegate void OpenFileDialogThreadHandle(object sender, object dialog);
        /// <summary>
        /// Handlers run on sourceControl's thread via BeginInvoke, after this worker returns.
        /// </summary>
        public event OpenFileDialogThreadHandle handle;

        public OpenFileDialogThread(Control sourceControl)
        {
            this.sourceControl = sourceControl;
            t = new Thread(ShowOFD);
            // Common file dialogs need a single-threaded apartment; on an MTA thread ShowDialog
            // throws, so this must be set before Start.
            t.SetApartmentState(ApartmentState.STA);
        }

        /// <summary>
        /// Run the background worker thread.
        /// </summary>
        public void Show()
        {
            // A Thread can start only once, so calling Show a second time throws.
            t.Start(this); // We pass a reference to ourselves
        }

        /// <summary>
        /// Display the OpenFileDialog dialog
        /// </summary>
        private void ShowOFD(object o)
        {
            OpenFileDialog z = new OpenFileDialog();
            z.Multiselect = true;
            // Passing sourceControl as owner parents the dialog to that window even though this
            // thread has no message loop of its own.
            DialogResult result = z.ShowDialog(sourceControl);
            if(result == DialogResult.OK && handle != null)
                sourceControl.BeginInvoke(handle, this, z);
        }
    }
}
