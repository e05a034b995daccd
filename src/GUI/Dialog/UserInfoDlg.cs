/*
 * Shows the signed-in user's nickname and storage usage in a borderless popup and offers account
 * and browser actions. On load it trims its height, places itself near the parent form's top-right
 * corner, and starts a BackgroundWorker that calls RequestHelper.UserSpace off the UI thread. The
 * completion handler fills the usage label and progress bar, or sends a logout message when the
 * server rejects the session. Menu buttons either send messages through CloudBoxHelper or open
 * pages in the browser. Losing focus or deactivating starts a five-second timer that closes the
 * dialog.
 */
using CCWin.SkinClass;
using CCWin.SkinControl;
using CloudBox.Context;
using CloudBox.GUI.Controls;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Web;
using System.Text;
using System.Drawing;

namespace CloudBox.GUI.Dialog
{
    public partial class UserInfoDlg : BasicDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(UserInfoDlg));
        /// <summary>
        /// Used only to compute the dialog's screen position on load.
        /// </summary>
        private CloudBoxMainForm parent;
        /// <summary>
        /// Created on the first load and reused, so its handlers are attached only once.
        /// </summary>
        private BackgroundWorker bgWorker;

        public UserInfoDlg(CloudBoxMainForm parent)
        {
            InitializeComponent();
            this.parent = parent;
        }

        private void UserInfoDlg_Load(object sender, EventArgs e)
        {
            userName.Text = RuntimeContext.GetContext().UserInfo.userNickName;
            // The designer hides tsbSetting and tsbManage, which are 35 pixels tall each. A form
            // 350 or more tall gives up both rows, so 350 becomes 280; a shorter form gives up
            // only one row.
            if (this.Height >= 350)
            {                
                this.Height = this.Height - tsbManage.Height * 2;
            }
            else
            {              
                this.Height = this.Height - tsbManage.Height;
            }
            // The right edge sits 20 pixels inside the parent's right edge, 80 pixels below its
            // top. For example, a parent with Left 100 and Width 800 and a dialog 268 wide gives X
            // = 100 + 800 - 268 - 20 = 612.
            Point p = new Point(parent.Left + parent.Width - this.Width - 20, parent.Top + 80);
            this.PointToScreen(p);
            this.Location = p;
            if (bgWorker == null)
            {
                bgWorker = new BackgroundWorker();
                bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
                bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
            }
            bgWorker.RunWorkerAsync();
        }


        void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a pool thread. The returned response reaches the completion handler as
            // e.Result, and a thrown exception arrives as e.Error.
            e.Result = RequestHelper.UserSpace();
        }

        void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The close timer can dispose the dialog before the request returns, so no control
                // is touched after that.
                if (!IsDisposed)
                {
                    if (e.Error != null)
                    {
                        log.Info(e.Error.Message);
                    }
                    else
                    {
                        ResultResponse response = (ResultResponse)e.Result;
                        if (response == null) return;
                        bool success = response.success;
                        string msg = response.msg;
                        if (success)
                        {
                            if (response.data != null && response.data is JObject)
                            {
                                JObject dataObj = (JObject)response.data;
                                string percentStr = CommonUtils.ObjToString(dataObj["personalRate"]);
                                int capacityI = CommonUtils.ObjToInt32(dataObj["personalTotalSpace"]);
                                long personalUsedSpaceL = CommonUtils.ObjToInt64(dataObj["personalUsedSpace"]);
                                // Used space arrives in bytes and is formatted by
                                // CalculateFileSize; the total is shown as whole gigabytes.
                                this.userRatioLabel.Text = CommonUtils.CalculateFileSize(personalUsedSpaceL.ToString()) + "|" + capacityI + "GB";
                                string per;
                                // The rate is cut at its last '.' or, failing that, its last '%',
                                // so "42.7%" and "42%" both give 42; the value is truncated, not
                                // rounded. A string with neither character makes Substring throw,
                                // which the outer catch logs.
                                if (percentStr.Contains('.'))
                                {
                                    per = percentStr.Substring(0, percentStr.LastIndexOf('.'));
                                }
                                else
                                {
                                    per = percentStr.Substring(0, percentStr.LastIndexOf('%'));
                                }
                                this.userspaceBar.Value = CommonUtils.ObjToInt32(per);
                            }

                        }
                        else
                        {
                            if (response.data != null)
                            {
                                string errorCode = CommonUtils.ObjToString(response.data);
                                // A logout is sent only when both the message text and code
                                // 20000006 match. Any other failure leaves the label and bar
                                // unchanged.
                                if (response.msg.Equals("未登录") && errorCode.Equals("20000006"))
                                {
                                    //需要重新登录
                                    CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged at Info level and swallowed, so the dialog stays open with its
                // default text.
                log.Info(ex.Message, ex);
            }
        }

        private void tsbExit_Click(object sender, EventArgs e)
        {
            //退出登录
            CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
        }

        private void tsbOpenWeb_Click(object sender, EventArgs e)
        {
            try
            {
                // The password is RSA-encrypted and then UTF-8 URL-encoded into P; the user name
                // goes into U unencoded.
                string param = "P=" + System.Web.HttpUtility.UrlEncode(CommonUtils.RSAEncrypt(RuntimeContext.GetContext().UserInfo.password), Encoding.UTF8) + "&U=" + RuntimeContext.GetContext().UserInfo.userName;
                string url = "";
                url = "http://box.example/cloudbox/index.html#!/personal?"+ param;
                // Starting a URL opens it in the default browser. If that throws, an error box
                // owned by the main form is shown.
                Process.Start(url);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowMessageBox("浏览器打开异常！", CloudBox.GUI.Controls.ExtendedControls.MessageBox.MyMessageBoxIcon.Error, RuntimeContext.GetContext().MainForm);
                log.Info(ex.Message, ex);
            }
        }

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            string url = "http://box.example/cloudbox/view/help.html";
            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowMessageBox("浏览器打开异常！", CloudBox.GUI.Controls.ExtendedControls.MessageBox.MyMessageBoxIcon.Error, RuntimeContext.GetContext().MainForm);
                log.Info(ex.Message, ex);
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            //弹框消失
            Timer timer = new Timer();
            timer.Enabled = true;
            timer.Interval = 5000;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        void timer_Tick(object sender, EventArgs e)
        {
            // Runs for every tick of every timer started by either handler.
            this.Close();
        }

        private void tsbChangeUser_Click(object sender, EventArgs e)
        {
            // The main form handles the change through the ChangeUser message; the dialog itself
            // does nothing more.
            CloudBoxHelper.SendMessage(null, eFrom.ChangeUser);
        }

        private void UserInfoDlg_Deactivate(object sender, EventArgs e)
        {
            //弹框消失
            Timer timer = new Timer();
            timer.Enabled = true;
            timer.Interval = 5000;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }
    }
}
