/*
 * Shows a message box on its own STA thread so the calling thread keeps running. The constructor
 * stores the text, caption, icon and buttons and prepares the thread, and Show starts it.
 */
using System.Threading;
using System.Windows.Forms;

namespace CloudBox.GUI.Dialog
{
    public class MessageBoxThread
    {
        private Thread t;
        private readonly Control owner;
        private string msgText;
        private string caption;
        private MessageBoxIcon msgBoxIcon;
        private MessageBoxButtons msgBoxButtons;

        public MessageBoxThread(Control owner, string msgText, string caption, MessageBoxIcon msgBoxIcon = MessageBoxIcon.Asterisk, MessageBoxButtons msgBoxButtons = MessageBoxButtons.OK)
        {
            this.owner = owner;
            this.msgText = msgText;
            this.caption = caption;
            this.msgBoxIcon = msgBoxIcon;
            this.msgBoxButtons = msgBoxButtons;
            t = new Thread(ShowOFD);
            // Message boxes run on an STA thread, and a thread can start only once, so Show works
            // once per instance.
            t.SetApartmentState(ApartmentState.STA);
        }

        public void Show()
        {
            t.Start(this);
        }

        private void ShowOFD(object o)
        {
            MessageBox.Show(owner, msgText, caption, msgBoxButtons, msgBoxIcon);
        }
    }
}
