/*
 * A dialog that shows a user tree and remembers which user was picked in it. The pick does not
 * come from the tree directly: the constructor subscribes to the static CloudBoxHelper.perOptSend
 * event, and each PERSONNEL notification whose sender is a UserInfo replaces the stored user. OK
 * and Cancel set the dialog result and then dispose the form. Disposal removes the handler from
 * the static event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using CloudBox.Helpers;
using CloudBox.GUI.MainFormControl;
using CloudBox.GUI.Controls.ExtendedControls;

namespace CloudBox.GUI.Dialog
{
    public class DlgAddManager : BasicDialog
    {
        /// <summary>
        /// 选中的用户
        /// </summary>
        public UserInfo SelectUserInfo
        {
            get { return selectUserInfo; }
            set { selectUserInfo = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DlgAddManager()
        {
            InitializeComponent();

            // The handler stays attached to the static event until the dialog is disposed.
            CloudBoxHelper.perOptSend += ReceiveParam;

        }

        #region private method
        /// <summary>
        /// 接收参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="msg"></param>
        private void ReceiveParam(object sender, object msg)
        {
            try
            {
                // Unboxing throws when msg is null or not a PerOptFlag; the catch below logs this
                // and leaves the current selection unchanged.
                PerOptFlag perOptMsg = (PerOptFlag)msg;

                switch (perOptMsg)
                {
                    case PerOptFlag.PERSONNEL:
                        if (null != sender)
                        {
                            UserInfo sUser = sender as UserInfo;
                            // A sender that is not a UserInfo is ignored, so the last valid pick
                            // is kept.
                            if (null != sUser)
                            {
                                selectUserInfo = sUser;
                            }

                        }
                        break;
                    default:
                        break;
                }

            }
            catch (System.Exception e)
            {
               log.Info(e.Message, e);
            }            
        }

        private void DlgAddManager_Load(object sender, EventArgs e)
		{
            // Each button is created and wired to its click handler only if it is still null,
            // before the shared helper lays them out.
            if (this.btnOk == null)
            {
                this.btnOk = new CCWin.SkinControl.SkinButton();
                this.btnOk.Click += new System.EventHandler(this.BtnOK_Click);
            }

            if (this.btnCancel == null)
            {
                this.btnCancel = new CCWin.SkinControl.SkinButton();
                this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            }


            CreateOKCancelButton(btnOk, btnCancel, this);

            //位置需要重置一下
            btnOk.Top = this.Height - 50;
            // With a Top of Height - 50 and a height of 35, each button's bottom edge sits 15
            // pixels above the form's outer bottom edge.
            btnOk.Height = 35;
            btnCancel.Top = this.Height - 50;
            btnCancel.Height = 35;

        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {           
            // The result is set before Dispose, and Dispose also detaches the event handler.
            this.DialogResult = DialogResult.Cancel;
            this.Dispose();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;            
            this.Dispose();
        }


        #endregion private method

        #region designer
        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Without this, the static event would keep calling ReceiveParam on a disposed
                // dialog.
                CloudBoxHelper.perOptSend -= ReceiveParam;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.userTree1 = new CloudBox.GUI.MainFormControl.UserTree();
            this.SuspendLayout();
            // 
            // userTree1
            // 
            this.userTree1.DlgType = 2;
            this.userTree1.Location = new System.Drawing.Point(31, 45);
            this.userTree1.Margin = new System.Windows.Forms.Padding(0);
            this.userTree1.Name = "userTree1";
            this.userTree1.Size = new System.Drawing.Size(338, 358);
            this.userTree1.TabIndex = 1;
            // 
            // DlgAddManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(400, 480);
            this.Controls.Add(this.userTree1);
            this.Name = "DlgAddManager";
            this.Text = "添加管理员";
            this.Load += new System.EventHandler(this.DlgAddManager_Load);
            this.ResumeLayout(false);
        }
        #endregion designer

        #region private fiedls
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgCreateTeam));

        private CCWin.SkinControl.SkinButton btnOk;
        private CCWin.SkinControl.SkinButton btnCancel;
        /// <summary>
        /// Stays null until a matching notification arrives or the SelectUserInfo setter assigns
        /// it.
        /// </summary>
        private UserInfo selectUserInfo = null;
        private System.ComponentModel.IContainer components = null;
        private CloudBox.GUI.MainFormControl.UserTree userTree1;
        #endregion  private fiedls
    }
}
