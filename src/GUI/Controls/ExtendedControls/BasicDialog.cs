/*
 * A fixed-size skinned dialog window that can be shown centered on the primary screen and fitted
 * with styled button pairs. Each Create helper takes button instances from the caller, styles
 * them, places them relative to the dialog's current Width and Height, wires their click handlers,
 * adds them to the given form's Controls and makes the first button this dialog's AcceptButton.
 * The Cancel and Retry handlers close a modal showing by setting DialogResult. Button positions
 * are computed once when a helper runs, so the dialog's size should be final before any helper is
 * called.
 */
using CCWin.SkinControl;
using CCWin.SkinClass;
using CloudBox.Helpers;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CloudBox.GUI.Controls.ExtendedControls
{
    using RoundStyle = CCWin.SkinClass.RoundStyle;

    public partial class BasicDialog : CCWin.CCSkinMain
    {
        /// <summary>
        /// Set by callers and read in BasicDialog_Load, which runs when the window is first shown,
        /// so it must be set before showing to have any effect there.
        /// </summary>
        private MyMessageBoxButtons msgBoxType;

        /// <summary>
        /// Holds the owner passed to ShowOnScreenCenter, or whatever a caller assigns through
        /// Win32Window.
        /// </summary>
        private IWin32Window win32Window;
        private IContainer components;

        public MyMessageBoxButtons MsgBoxType
        {
            get
            {
                return this.msgBoxType;
            }
            set
            {
                this.msgBoxType = value;
            }
        }

        public IWin32Window Win32Window
        {
            get
            {
                return this.win32Window;
            }
            set
            {
                this.win32Window = value;
            }
        }

        public BasicDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog modelessly, centered on the primary screen's working area, and owned by
        /// owner when one is given.
        /// </summary>
        public void ShowOnScreenCenter(IWin32Window owner = null)
        {
            this.win32Window = owner;
            // Integer division centers within the working area: with a working area 1920 wide and
            // a dialog 545 wide, Left is (1920 - 545) / 2 = 687. A dialog larger than the area
            // gets a negative offset.
            base.Left = (Screen.PrimaryScreen.WorkingArea.Width - base.Width) / 2;
            base.Top = (Screen.PrimaryScreen.WorkingArea.Height - base.Height) / 2;
            // With an owner, the dialog stays above that window and is hidden when it is
            // minimized; without one, it is a plain top-level window.
            if (owner != null)
            {
                base.Show(owner);
                return;
            }
            base.Show();
        }

        /// <summary>
        /// Styles a single OK button and puts its top-left corner 110 pixels from the right edge
        /// and 58 from the bottom, so an 80x30 button leaves 30 pixels to the right and 28 below.
        /// </summary>
        public void CreateOKButton(SkinButton okBtn, Form form)
        {
            base.SuspendLayout();
            okBtn.Font = new Font("微软雅黑", 9f);
            okBtn.Location = new Point(base.Width - 110, base.Height - 58);
            okBtn.Name = "OKBtn";
            okBtn.Size = new Size(80, 30);
            okBtn.TabIndex = 0;
            okBtn.Text = "确定";
            okBtn.ForeColor = Color.White;
            okBtn.UseVisualStyleBackColor = true;
            okBtn.BackColor = Color.Transparent;
            okBtn.BaseColor = Color.CornflowerBlue;
            okBtn.BorderColor = Color.CornflowerBlue;
            okBtn.InnerBorderColor = Color.CornflowerBlue;
            okBtn.ControlState = ControlState.Normal;
            okBtn.FadeGlow = false;
            okBtn.DownBack = null;
            okBtn.DownBaseColor = Color.CornflowerBlue;
            okBtn.MouseBaseColor = Color.CornflowerBlue;
            okBtn.IsDrawGlass = false;
            okBtn.Radius = 4;
            okBtn.RoundStyle = RoundStyle.All;
            // Each call adds another handler, so reusing the same button in a second call makes
            // its handler run twice per click.
            okBtn.Click += this.OKBtn_Click;
            form.Controls.Add(okBtn);
            // Enter triggers this button even though it was added to form's Controls, which need
            // not be this dialog.
            base.AcceptButton = okBtn;
            base.ResumeLayout();
        }

        /// <summary>
        /// Styles an OK and Cancel pair, both 80x34, with OK on the right as the default button and
        /// Cancel second in tab order.
        /// </summary>
        public void CreateOKCancelButton(SkinButton btnOk, SkinButton btnCancel, Form form)
        {
            base.SuspendLayout();
            btnOk.Font = new Font("微软雅黑", 9f);
            btnOk.Location = new Point(base.Width - 110, base.Height - 50);
            btnOk.Name = "OKBtn";
            btnOk.Size = new Size(80, 34);
            btnOk.TabIndex = 0;
            btnOk.Text = "确定";
            btnOk.ForeColor = Color.White;
            btnOk.UseVisualStyleBackColor = true;
            btnOk.BackColor = Color.Transparent;
            btnOk.BaseColor = Color.CornflowerBlue;
            btnOk.BorderColor = Color.CornflowerBlue;
            btnOk.InnerBorderColor = Color.CornflowerBlue;
            btnOk.FadeGlow = false;
            btnOk.ControlState = ControlState.Normal;
            btnOk.DownBack = null;
            btnOk.DownBaseColor = Color.CornflowerBlue;
            btnOk.MouseBaseColor = Color.CornflowerBlue;
            btnOk.IsDrawGlass = false;
            btnOk.Radius = 4;
            btnOk.RoundStyle = RoundStyle.All;
            btnOk.Click += this.OKBtn_Click;
            btnCancel.Font = new Font("微软雅黑", 9f);
            // With a width of 545, OK starts at x 435 and Cancel at 335, so Cancel ends at 415 and
            // leaves a 20 pixel gap before OK.
            btnCancel.Location = new Point(base.Width - 210, base.Height - 50);
            btnCancel.Name = "cancleBtn";
            btnCancel.Size = new Size(80, 34);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "取消";
            btnCancel.ForeColor = Color.FromArgb(153, 153, 153);
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.BackColor = Color.White;
            btnCancel.BaseColor = Color.White;
            btnCancel.BorderColor = Color.FromArgb(227, 240, 243);
            btnCancel.InnerBorderColor = Color.FromArgb(153, 153, 153);
            btnCancel.ControlState = ControlState.Normal;
            btnCancel.DownBack = null;
            btnCancel.DownBaseColor = Color.White;
            btnCancel.MouseBaseColor = Color.Transparent;
            btnCancel.IsDrawGlass = false;
            btnCancel.Radius = 4;
            btnCancel.RoundStyle = RoundStyle.All;
            btnCancel.Click += this.CancelBtn_Click;
            form.Controls.Add(btnOk);
            form.Controls.Add(btnCancel);
            // Only OK is made the AcceptButton; pressing Enter chooses OK, while Cancel acts only
            // when clicked.
            base.AcceptButton = btnOk;
            base.ResumeLayout();
        }

        /// <summary>
        /// Same layout idea as CreateOKCancelButton, with smaller 66x30 buttons, Retry as the
        /// default button on the right and Cancel to its left.
        /// </summary>
        private void CreateRetryCancleButton(SkinButton retryBtn, SkinButton cancelBtn, Form form)
        {
            base.SuspendLayout();
            retryBtn.Font = new Font("微软雅黑", 9f);
            retryBtn.Location = new Point(base.Width - 90, base.Height - 54);
            retryBtn.Name = "retryBtn";
            retryBtn.Size = new Size(66, 30);
            retryBtn.TabIndex = 0;
            retryBtn.Text = "重试";
            retryBtn.ForeColor = Color.White;
            retryBtn.UseVisualStyleBackColor = true;
            retryBtn.BackColor = Color.Transparent;
            retryBtn.BaseColor = Color.CornflowerBlue;
            retryBtn.BorderColor = Color.CornflowerBlue;
            retryBtn.InnerBorderColor = Color.CornflowerBlue;
            retryBtn.FadeGlow = false;
            retryBtn.ControlState = ControlState.Normal;
            retryBtn.MouseBaseColor = Color.CornflowerBlue;
            retryBtn.IsDrawGlass = false;
            retryBtn.DownBack = null;
            retryBtn.Radius = 4;
            retryBtn.RoundStyle = RoundStyle.All;
            retryBtn.Click += this.RetryBtn_Click;
            cancelBtn.Font = new Font("微软雅黑", 9f);
            // Cancel ends at Width - 104 and Retry starts at Width - 90, leaving a 14 pixel gap
            // between them.
            cancelBtn.Location = new Point(base.Width - 170, base.Height - 54);
            cancelBtn.Name = "cancleBtn";
            cancelBtn.Size = new Size(66, 30);
            cancelBtn.TabIndex = 1;
            cancelBtn.Text = "取消";
            cancelBtn.ForeColor = Color.FromArgb(153, 153, 153);
            cancelBtn.UseVisualStyleBackColor = true;
            cancelBtn.BackColor = Color.Transparent;
            cancelBtn.BaseColor = Color.CornflowerBlue;
            cancelBtn.BorderColor = Color.FromArgb(227, 240, 243);
            cancelBtn.InnerBorderColor = Color.FromArgb(153, 153, 153);
            cancelBtn.ControlState = ControlState.Normal;
            cancelBtn.DownBack = null;
            cancelBtn.DownBaseColor = Color.White;
            cancelBtn.DrawType = DrawStyle.None;
            cancelBtn.MouseBaseColor = Color.Transparent;
            cancelBtn.IsDrawGlass = false;
            cancelBtn.Radius = 4;
            cancelBtn.RoundStyle = RoundStyle.All;
            cancelBtn.Click += this.CancelBtn_Click;
            form.Controls.Add(retryBtn);
            form.Controls.Add(cancelBtn);
            base.AcceptButton = retryBtn;
            base.ResumeLayout();
        }

        private void OKBtn_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Setting DialogResult on a dialog shown with ShowDialog closes it and returns Cancel to
        /// the caller.
        /// </summary>
        private void CancelBtn_Click(object sender, System.EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Closes a modal showing with Retry as the result, so the caller can run the failed step
        /// again.
        /// </summary>
        private void RetryBtn_Click(object sender, System.EventArgs e)
        {
            base.DialogResult = DialogResult.Retry;
        }

        /// <summary>
        /// Runs once, when the window is first shown, and reads msgBoxType as it was set before
        /// then.
        /// </summary>
        private void BasicDialog_Load(object sender, System.EventArgs e)
        {
            if (this.msgBoxType == MyMessageBoxButtons.OK)
            {
                return;
            }
            if (this.msgBoxType == MyMessageBoxButtons.OKCancel)
            {
                return;
            }
        }
    }
}
