/*
 * Lists a file's versions and restores or downloads the selected one. The worker lists the
 * versions when it is started without an argument and restores a version when given its id. It
 * calls the company, share or personal requests according to the workspace captured when the
 * dialog was built. After a restore it reports success, asks the file list to refresh and lists
 * the versions again. Downloading does not use the worker: it asks for a folder and queues a
 * version download in the transfer manager.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using CCWin.SkinControl;
using CloudBox.Context;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.GUI.Controls.ExtendedControls.MessageBox;
using CloudBox.GUI.Controls.FileTransferControl;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;

namespace CloudBox.GUI.Dialog
{
    /// <summary>
    /// 历史版本：列出文件的各版本，可还原某一版本或下载它
    /// </summary>
    public partial class DlgHistoryVersion : BasicDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgHistoryVersion));
        private SkinButton btnOk;
        private BackgroundWorker bgWorker;
        private readonly string fileId;
        private readonly string fileName;
        private readonly string permission;
        /// <summary>
        /// Read once, when the dialog is constructed; a later change of workspace does not affect a
        /// dialog that is already open.
        /// </summary>
        private readonly WorkSpaceEnum ws = RuntimeContext.GetContext().currentWorkSpace;

        public DlgHistoryVersion(string fileId, string fileName, string permission, string fileExt)
        {
            InitializeComponent();
            this.fileId = fileId;
            this.fileName = fileName;
            this.permission = permission;
        }

        private void DlgHistoryVersion_Load(object sender, EventArgs e)
        {
            Text = "历史版本 - " + fileName;
            btnOk = new SkinButton();
            // The single button just closes the dialog with OK.
            btnOk.Click += (s, a) => DialogResult = DialogResult.OK;
            CreateOKButton(btnOk, this);
            // An unknown permission leaves the decision to the server.
            btnRestore.Enabled = string.IsNullOrEmpty(permission) || CommonUtils.IsEditPermission(permission);
            // The same rule applies to downloading: an empty permission leaves it enabled.
            btnDownload.Enabled = string.IsNullOrEmpty(permission) || CommonUtils.IsDownloadPermission(permission);
            bgWorker = new BackgroundWorker();
            bgWorker.DoWork += bgWorker_DoWork;
            bgWorker.RunWorkerCompleted += bgWorker_RunWorkerCompleted;
            bgWorker.RunWorkerAsync();
        }

        private HistoryVersionInfo SelectedVersion()
        {
            // The designer turns off MultiSelect, so at most one item is selected; with none
            // selected the user is warned and null is returned.
            if (listVersions.SelectedItems.Count == 1)
            {
                // Tag holds the HistoryVersionInfo that was stored when the list was filled.
                return listVersions.SelectedItems[0].Tag as HistoryVersionInfo;
            }
            CommonUtils.ShowMessageBox("请选择一个版本", MyMessageBoxIcon.Warning, this);
            return null;
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            HistoryVersionInfo version = SelectedVersion();
            // A click while the list is still loading, or while a restore is running, is ignored.
            if (version != null && !bgWorker.IsBusy)
            {
                bgWorker.RunWorkerAsync(version.id);
            }
        }

        /// <summary>
        /// Without an argument the versions are listed; with a version id that version is restored (it becomes the newest).
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string versionId = e.Argument as string;
            ResultResponse result;
            // COMPANY_SUBSPACE uses the company requests, the two share workspaces use the share
            // requests, and every other workspace uses the personal ones.
            if (ws == WorkSpaceEnum.COMPANY_SUBSPACE)
            {
                result = versionId == null ? RequestHelper.CompanyShowVersions(fileId) : RequestHelper.CompanyRestoreVersion(fileId, versionId);
            }
            else if (ws == WorkSpaceEnum.OTHER_SHARE || ws == WorkSpaceEnum.OTHERSHARE_SUB)
            {
                result = versionId == null ? RequestHelper.ShareShowVersions(fileId) : RequestHelper.ShowRestoreVersion(fileId, versionId);
            }
            else
            {
                result = versionId == null ? RequestHelper.PersonShowVersions(fileId) : RequestHelper.PersonRestoreVersion(fileId, versionId);
            }
            // 0 marks a listing and 1 marks a restore for the completion handler.
            result.requestType = versionId == null ? 0 : 1;
            e.Result = result;
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ResultResponse result = DialogReply.Get(this, e, log);
            if (result == null)
            {
                return;
            }
            if (result.requestType == 1)
            {
                CommonUtils.ShowMessageBox("还原成功", MyMessageBoxIcon.OK, this);
                CloudBoxHelper.SendFileOptMsg(null, eFileOpt.Refresh);
                // The list is reloaded because a restore adds a new newest version; the worker is
                // no longer busy inside its completion handler, so it can be restarted here.
                bgWorker.RunWorkerAsync();
                return;
            }
            // BeginUpdate and EndUpdate hold off repainting until every row has been added.
            listVersions.BeginUpdate();
            listVersions.Items.Clear();
            foreach (var row in DialogReply.Rows(result))
            {
                HistoryVersionInfo version = row.ToObject<HistoryVersionInfo>();
                // Columns are version, size, user and time; versionNum 3 shows as "V3", and the
                // size is formatted from the byte count.
                ListViewItem item = new ListViewItem(new[] { "V" + version.versionNum, CommonUtils.CalculateFileSize(version.versionFileSize.ToString()),
                    version.operateUserName, version.mtime });
                item.Tag = version;
                listVersions.Items.Add(item);
            }
            listVersions.EndUpdate();
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            HistoryVersionInfo version = SelectedVersion();
            if (version == null)
            {
                return;
            }
            var thread = new FolderBrowserDialogThread(this, "请选择文件保存路径：");
            // The chosen folder path is passed on to DownloadVersion.
            thread.handle += (s, path) => DownloadVersion(version, path);
            thread.Show();
        }

        /// <summary>
        /// Queues the version in the transfer list as the file list queues a download: saved as "name(V2).ext" beside
        /// existing files, in the space the version reports.
        /// </summary>
        private void DownloadVersion(HistoryVersionInfo version, string folder)
        {
            // Example: fileName "report.docx" with versionNum 2 gives "report(V2).docx".
            string name = Path.GetFileNameWithoutExtension(fileName) + "(V" + version.versionNum + ")" + Path.GetExtension(fileName);
            // The file is saved in the chosen folder, and the task's workspace comes from the
            // version's ownerType, not from the current workspace.
            DownloadFileTask task = new DownloadFileTask(CommonUtils.AddCopyToFile(Path.Combine(folder, name)), (WorkSpaceEnum)version.ownerType);
            task.RequestType = DownLoadTaskType.FILE;
            task.VersionType = 1;
            task.ParentIds = version.parentIds;
            // The version's own id and size are passed, so that version's content is fetched.
            task.Execute("", version.id, version.versionFileSize, false);
            FileTransferManage.Instance.AddDownloadTask(task, true);
            // The download runs later in the transfer list; this message only confirms that it was
            // queued.
            CommonUtils.ShowMessageBox("已添加到传输列表", MyMessageBoxIcon.OK, this);
        }
    }
}
