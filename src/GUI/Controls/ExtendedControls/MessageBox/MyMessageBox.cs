/*
 * Builds a small dialog in code and shows it either modally with a result or modelessly with
 * automatic closing. Both entry points first find a control that can marshal onto the UI thread
 * and re-enter themselves there when called from another thread. They then build the form with
 * CreateBox and optionally arm a close timer with CloseAfter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CloudBox.Helpers;

namespace CloudBox.GUI.Controls.ExtendedControls.MessageBox
{
    public enum MyMessageBoxIcon
    {
        OK,
        Information,
        Question,
        Warning,
        Error
    }

    /// <summary>
    /// 程序的消息框：Show 模态显示并返回所按按钮的结果，Toast 显示后自行关闭
    /// </summary>
    public static class MyMessageBox
    {
        /// <summary>
        /// How long a toast stays up, in milliseconds, counted from the moment it is first shown.
        /// </summary>
        private const int TOAST_MILLISECONDS = 3000;

        public static DialogResult Show(Form owner, string text, string caption, MyMessageBoxIcon icon, MyMessageBoxButtons buttons, object tag = null, int timeout = -1)
        {
            Control invoker = GetInvoker(owner);
            if (invoker != null && invoker.InvokeRequired)
            {
                // Invoke blocks the calling thread until the user answers on the UI thread, so the
                // button result can be returned across threads.
                return (DialogResult)invoker.Invoke(new Func<DialogResult>(() => Show(owner, text, caption, icon, buttons, tag, timeout)));
            }
            using (Form box = CreateBox(text, caption, icon, buttons))
            {
                box.StartPosition = owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
                // A timeout of 0 or less, such as the default -1, leaves the dialog open until a
                // button is pressed. A timed-out dialog is closed with Close, and ShowDialog then
                // returns Cancel.
                if (timeout > 0)
                {
                    CloseAfter(box, timeout);
                }
                // A disposed owner cannot parent the dialog, so in that case the dialog is shown
                // without an owner.
                return owner != null && !owner.IsDisposed ? box.ShowDialog(owner) : box.ShowDialog();
            }
        }

        public static void Toast(Form owner, string text, string caption, MyMessageBoxIcon icon, MyMessageBoxButtons buttons)
        {
            Control invoker = GetInvoker(owner);
            if (invoker != null && invoker.InvokeRequired)
            {
                // BeginInvoke queues the toast and returns at once, because a toast has no result
                // to wait for.
                invoker.BeginInvoke(new Action(() => Toast(owner, text, caption, icon, buttons)));
                return;
            }
            // The toast is not wrapped in using. Closing a modeless form disposes it, and that
            // happens when the timer fires.
            Form box = CreateBox(text, caption, icon, buttons);
            box.StartPosition = owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            CloseAfter(box, TOAST_MILLISECONDS);
            box.Show(owner != null && !owner.IsDisposed ? owner : null);
        }

        private static Control GetInvoker(Form owner)
        {
            // The owner is used only once its handle exists. Otherwise the first open form serves
            // for InvokeRequired and Invoke, and with no open forms null is returned and the call
            // runs on the current thread.
            if (owner != null && !owner.IsDisposed && owner.IsHandleCreated)
            {
                return owner;
            }
            return Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
        }

        private static void CloseAfter(Form box, int milliseconds)
        {
            // A WinForms timer raises Tick on the UI thread, so the handler can close the form
            // directly.
            Timer timer = new Timer { Interval = milliseconds };
            timer.Tick += delegate
            {
                // Disposing the timer on its first tick makes it fire only once.
                timer.Dispose();
                box.Close();
            };
            // Counting starts on Shown, so the time spent creating and positioning the box is not
            // included.
            box.Shown += delegate { timer.Start(); };
        }

        private static Form CreateBox(string text, string caption, MyMessageBoxIcon icon, MyMessageBoxButtons buttons)
        {
            Form box = new Form
            {
                Text = caption,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                MinimizeBox = false,
                MaximizeBox = false,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.CenterParent,
                ClientSize = new Size(340, 130),
                BackColor = Color.White
            };
            Label label = new Label
            {
                Text = text,
                Location = new Point(16, 16),
                Size = new Size(308, 64),
                TextAlign = ContentAlignment.MiddleLeft
            };
            box.Controls.Add(label);
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Size = new Size(75, 26) };
            box.Controls.Add(ok);
            // OK is always present, and setting it as AcceptButton makes Enter press it.
            box.AcceptButton = ok;
            if (buttons == MyMessageBoxButtons.OKCancel)
            {
                Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Size = new Size(75, 26), Location = new Point(249, 92) };
                box.Controls.Add(cancel);
                box.CancelButton = cancel;
                // OK moves left to make room for Cancel at the right edge.
                ok.Location = new Point(166, 92);
            }
            else
            {
                ok.Location = new Point(249, 92);
                // With only one button, Esc also maps to OK.
                box.CancelButton = ok;
            }
            return box;
        }
    }
}
