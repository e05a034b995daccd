using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CloudBox.Context;
using CloudBox.DAO;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using Newtonsoft.Json.Linq;

namespace CloudBox.GUI.Dialog
{
    /// <summary>
    /// 登录：用户名和密码，记住密码与自动登录。成功后 RuntimeContext.UserInfo 已填好，DialogResult 为 OK。
    /// </summary>
    public partial class DlgLogin : BasicDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgLogin));
        private List<UserLoginInfo> loginUsers = new List<UserLoginInfo>();

        /// <summary>
        /// When set, a saved login marked auto-login signs in as soon as the dialog opens.
        /// </summary>
        public bool AutoLogin { get; set; }

        public DlgLogin()
        {
            InitializeComponent();
        }

        private void DlgLogin_Load(object sender, EventArgs e)
        {
            CreateOKCancelButton(btnOk, btnCancel, this);
            btnOk.Text = "登录";
            // Placed from the client area, so a window border does not push them off the bottom.
            btnOk.Top = btnCancel.Top = ClientSize.Height - 50;
            try
            {
                // The login is the first user of the local database: its tables are made (or upgraded) here.
                DirectoryUtils.PrepareEnvironmentForCreatingFile(DirectoryUtils.CLOUDBOX_DB_FILE);
                UserInfoDB.Instance.CreateTable();
                loginUsers = UserInfoDAO.GetAllLoginUser();
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
            // Newest login first; it is the one shown.
            foreach (UserLoginInfo info in loginUsers)
            {
                comboUserName.Items.Add(info.userName);
            }
            if (loginUsers.Count > 0)
            {
                comboUserName.SelectedIndex = 0;
                if (AutoLogin && loginUsers[0].autoLogin && !string.IsNullOrEmpty(txtPassword.Text))
                {
                    BeginInvoke(new MethodInvoker(btnOk.PerformClick));
                }
            }
        }

        /// <summary>
        /// A name picked from the names used before brings back its saved password and flags.
        /// </summary>
        private void comboUserName_SelectedIndexChanged(object sender, EventArgs e)
        {
            UserLoginInfo info = loginUsers[comboUserName.SelectedIndex];
            txtPassword.Text = info.rememberPwd ? info.password : "";
            ckbRemember.Checked = info.rememberPwd;
            ckbAutoLogin.Checked = info.autoLogin;
        }

        private void comboUserName_TextChanged(object sender, EventArgs e)
        {
            labelError.Visible = false;
        }

        private void ckbAutoLogin_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbAutoLogin.Checked) ckbRemember.Checked = true;
        }

        private void ckbRemember_CheckedChanged(object sender, EventArgs e)
        {
            if (!ckbRemember.Checked) ckbAutoLogin.Checked = false;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            string name = comboUserName.Text.Trim();
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(txtPassword.Text))
            {
                labelError.Text = "用户名和密码不能为空";
                labelError.Visible = true;
                return;
            }
            if (!bgWorker.IsBusy)
            {
                labelError.Visible = false;
                btnOk.Enabled = false;
                bgWorker.RunWorkerAsync(new string[] { name, txtPassword.Text });
            }
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string[] login = (string[])e.Argument;
            e.Result = RequestHelper.UserLogin(login[0], login[1], false, "");
        }

        /// <summary>
        /// A refused login shows the server's msg; a success fills UserInfo, saves the login and closes with OK.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (IsDisposed) return;
            btnOk.Enabled = true;
            ResultResponse result = e.Error == null ? (ResultResponse)e.Result : null;
            if (result == null || !result.success)
            {
                if (e.Error != null) log.Info(e.Error.Message, e.Error);
                labelError.Text = result != null ? result.msg : "无法连接服务器，请检查网络";
                labelError.Visible = true;
                return;
            }
            // The reply's fields carry the names UserLoginInfo holds (userId, userName, userNickName, isAdmin, cSpace,
            // readOnline*); the password is kept for the XMPP login.
            UserLoginInfo info = result.data is JObject ? ((JObject)result.data).ToObject<UserLoginInfo>() : new UserLoginInfo();
            if (string.IsNullOrEmpty(info.userName)) info.userName = comboUserName.Text.Trim();
            info.password = txtPassword.Text;
            info.rememberPwd = ckbRemember.Checked;
            info.autoLogin = ckbAutoLogin.Checked;
            info.loginTime = DateTime.Now;
            RuntimeContext.GetContext().UserInfo = info;
            try
            {
                UserInfoDAO.InsertUserInfo(new UserLoginInfo()
                {
                    userId = info.userId, userName = info.userName, password = info.rememberPwd ? info.password : "",
                    rememberPwd = info.rememberPwd, autoLogin = info.autoLogin, loginTime = info.loginTime
                });
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
