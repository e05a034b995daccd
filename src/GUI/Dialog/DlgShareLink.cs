/*
 * Creates a share link for the chosen files, or edits an existing one when the caller sets DlgType
 * to 1 before the form loads. Load fills the boxes, date and password from the allowed rights and,
 * for an edit, from info. The OK click checks the inputs, copies them into fields and runs the
 * request on a BackgroundWorker. On completion an edit closes, while a new link shows its URL;
 * from then on OK only closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CCWin.SkinControl;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.GUI.Controls.ExtendedControls.MessageBox;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using Newtonsoft.Json.Linq;

namespace CloudBox.GUI.Dialog
{
    /// <summary>
    /// 分享链接：DlgType 0 为所选文件创建链接并显示以便复制，1 修改已有链接的设置
    /// </summary>
    public partial class DlgShareLink : BasicDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgShareLink));
        private SkinButton btnOk;
        private SkinButton btnCancel;
        private BackgroundWorker bgWorker;
        private readonly string[] fileIds;
        private readonly ShareLinkFileInfo info;
        /// <summary>
        /// upload and download limit what the checkboxes may grant; Load disables a box whose flag
        /// is false.
        /// </summary>
        private readonly bool upload;
        private readonly bool download;
        // Fixed on the UI thread before each request and read by the worker.
        private string per;
        private string password;
        private string content;
        private DateTime validTime;
        /// <summary>
        /// Set once a new link exists; from then on OK closes the dialog instead of sending another
        /// request.
        /// </summary>
        private bool created;

        public int DlgType { get; set; }

        /// <summary>
        /// upload and download say whether the link may grant that right (every file must allow it).
        /// </summary>
        public DlgShareLink(string[] fileIds, bool upload, bool download) : this(null, upload, download, fileIds)
        {
        }

        public DlgShareLink(ShareLinkFileInfo info, bool upload, bool download, string[] ids)
        {
            InitializeComponent();
            this.info = info;
            this.upload = upload;
            this.download = download;
            this.fileIds = ids;
        }

        private void DlgShareLink_Load(object sender, EventArgs e)
        {
            btnOk = new SkinButton();
            btnOk.Click += BtnOK_Click;
            btnCancel = new SkinButton();
            CreateOKCancelButton(btnOk, btnCancel, this);
            // Download starts checked when allowed and upload starts unchecked; the expiry
            // defaults to seven days from now.
            chkDownload.Enabled = download;
            chkDownload.Checked = download;
            chkUpload.Enabled = upload;
            dtpValid.Value = DateTime.Now.AddDays(7);
            if (DlgType == 1 && info != null)
            {
                Text = "修改分享链接";
                string oldPer = info.tag as string;
                // A right from the old link is kept only if it is still allowed here, so the
                // stored permission string cannot tick a disabled box.
                chkDownload.Checked = download && CommonUtils.IsDownloadPermission(oldPer);
                chkUpload.Checked = upload && CommonUtils.IsUploadPermission(oldPer);
                DateTime date;
                // The stored date is used only when it parses and lies strictly inside the
                // picker's range, because DateTimePicker.Value throws outside MinDate..MaxDate;
                // otherwise the seven-day default stays.
                if (DateTime.TryParse(info.readDate, out date) && date > dtpValid.MinDate && date < dtpValid.MaxDate)
                {
                    dtpValid.Value = date;
                }
                chkPassword.Checked = !string.IsNullOrEmpty(info.readPassWd);
                // Checking the box above may already have filled in a random password through
                // chkPassword_CheckedChanged; this assignment comes after it, so the stored
                // password replaces that value.
                txtPassword.Text = info.readPassWd;
                txtContent.Text = info.outLinkInfo;
                ShowLink(info.url);
            }
        }

        private void chkPassword_CheckedChanged(object sender, EventArgs e)
        {
            txtPassword.Enabled = chkPassword.Checked;
            if (chkPassword.Checked && string.IsNullOrEmpty(txtPassword.Text))
            {
                // Suggests a four-character password only when the box is turned on and the field
                // is empty; unchecking keeps the text but disables the field.
                txtPassword.Text = CommonUtils.GetRand(4);
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            if (created)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            if (fileIds == null || fileIds.Length == 0)
            {
                CommonUtils.ShowMessageBox("请选择要分享的文件", MyMessageBoxIcon.Warning, this);
                return;
            }
            if (dtpValid.Value <= DateTime.Now)
            {
                CommonUtils.ShowMessageBox("有效期必须晚于当前时间", MyMessageBoxIcon.Warning, this);
                return;
            }
            if (chkPassword.Checked && string.IsNullOrEmpty(txtPassword.Text.Trim()))
            {
                CommonUtils.ShowMessageBox("请输入提取密码", MyMessageBoxIcon.Warning, this);
                return;
            }
            // Six rights as everywhere: admin, upload, download, preview, edit, forbid; a link always previews.
            per = "0" + (chkUpload.Checked ? "1" : "0") + (chkDownload.Checked ? "1" : "0") + "100";
            password = chkPassword.Checked ? txtPassword.Text.Trim() : "";
            content = txtContent.Text.Trim();
            validTime = dtpValid.Value;
            // The worker is created on first use and then reused; the IsBusy test makes clicks
            // during a running request do nothing.
            if (bgWorker == null)
            {
                bgWorker = new BackgroundWorker();
                bgWorker.DoWork += bgWorker_DoWork;
                bgWorker.RunWorkerCompleted += bgWorker_RunWorkerCompleted;
            }
            if (!bgWorker.IsBusy)
            {
                bgWorker.RunWorkerAsync();
            }
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // An edit updates the link by info.id; any other DlgType creates a new link for
            // fileIds.
            e.Result = DlgType == 1 ? RequestHelper.LinkUpdate(info.id, per, validTime, password, content)
                : RequestHelper.LinkCreate(per, fileIds, validTime, password, content);
        }

        /// <summary>
        /// An edit closes with OK; a new link is shown with its copy button and the OK button then closes.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When Get returns null the handler stops before setting created, so the dialog stays
            // open and OK can send again.
            ResultResponse result = DialogReply.Get(this, e, log);
            if (result == null)
            {
                return;
            }
            if (DlgType == 1)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            JObject link = result.data as JObject;
            ShowLink(link != null ? CommonUtils.ObjToString(link["url"]) : CommonUtils.ObjToString(result.data));
            created = true;
            btnOk.Text = "完成";
            btnCancel.Visible = false;
        }

        private void ShowLink(string url)
        {
            txtLink.Text = url;
            // The link label, box and copy button appear only for a non-empty URL.
            labelLink.Visible = txtLink.Visible = btnCopy.Visible = !string.IsNullOrEmpty(url);
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            string pwd = txtPassword.Text.Trim();
            // The password is appended only while its box is checked and the trimmed text is
            // non-empty.
            Clipboard.SetText(txtLink.Text + (chkPassword.Checked && pwd.Length > 0 ? " 提取密码：" + pwd : ""));
            CommonUtils.ShowMessageBox("链接已复制", MyMessageBoxIcon.OK, this);
        }
    }
}
