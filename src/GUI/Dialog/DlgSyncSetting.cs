/*
 * Runs a modal dialog that pairs a local folder with a cloud folder and registers the pairing as a
 * sync job, with dlgType choosing the direction of setup: type 0 starts from a local folder, type
 * 1 from a cloud folder, and other types disable both pickers. The two select handlers fill the
 * shared syncFoldInfo and the text boxes, and the radio buttons set its SyncType (0 two-way, 1 to
 * cloud, 2 to local). On OK, type 0 runs the background worker with 0 to create a cloud folder and
 * then, from the completion handler, with 1 to create the sync record. Type 1 creates the local
 * folder and starts directly at step 1. A successful step 1 rebuilds the local sync table, stores
 * the record, registers a SyncFoldUnit in the runtime context and closes the dialog with OK.
 */
using CCWin;
using CCWin.SkinControl;
using CloudBox.Context;
using CloudBox.DAO;
using CloudBox.Disk;
using CloudBox.Disk.Object;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.Helpers;
using CloudBox.Utils;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using log4net;
using MessageBox = CloudBox.GUI.Controls.ExtendedControls.MessageBox;

namespace CloudBox.GUI.Dialog
{
    public partial class DlgSyncSetting : BasicDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgSyncSetting));
        /// <summary>
        /// OK and Cancel are created in Load rather than in the designer and placed by
        /// CreateOKCancelButton, so btnOk and btnCancel are null until Load has run.
        /// </summary>
        private SkinButton btnOk;
        private SkinButton btnCancel;
        /// <summary>
        /// Created lazily by InitBgWorker on the first OK and reused for both steps; its IsBusy
        /// state blocks a second submit while a request is pending.
        /// </summary>
        private BackgroundWorker bgWorker;
        private int dlgType;
        /// <summary>
        /// Last path accepted by SelectLocalFolder; it is only written on success, so a cancelled
        /// or rejected pick keeps the previous value.
        /// </summary>
        private string localPath;
        /// <summary>
        /// Cloud parent chosen in type 0, used by NewCloudFolder as the parent of the new cloud
        /// folder.
        /// </summary>
        private string parentId;
        /// <summary>
        /// Collects every choice made in the dialog and later the server ids; it is created in
        /// Load, so the select and radio handlers rely on Load having run.
        /// </summary>
        private SyncFoldInfo syncFoldInfo;

        public DlgSyncSetting(int dlgType)
        {
            InitializeComponent();
            this.dlgType = dlgType;
        }

        private void DlgSyncSetting_Load(object sender, EventArgs e)
        {
            syncFoldInfo = new SyncFoldInfo();
            // The null checks keep the buttons and their Click handlers from being created twice.
            if (btnOk == null)
            {
                btnOk = new SkinButton();
                btnOk.Click += BtnOK_Click;
            }
            if (btnCancel == null)
            {
                btnCancel = new SkinButton();
                btnCancel.Click += BtnCancel_Click;
            }
            CreateOKCancelButton(btnOk, btnCancel, this);
            // Must follow CreateOKCancelButton, because UpdateViewByType ends in
            // DisplayAdvancedSetting, which moves btnOk and btnCancel.
            UpdateViewByType();
        }

        private void labelAdvancedSetting_Click(object sender, EventArgs e)
        {
            DisplayAdvancedSetting(!tableLayoutPanel1.Visible);
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Ignores clicks while a create request is running, so the cloud folder or sync record
            // is not created twice.
            if (bgWorker != null && bgWorker.IsBusy)
            {
                return;
            }
            // The select handlers clear their box before picking, so a cancelled or rejected pick
            // leaves it empty and stops the submit here.
            if (string.IsNullOrEmpty(txtFolder1.Text) || string.IsNullOrEmpty(txtFolder2.Text))
            {
                CommonUtils.ShowMessageBox("同步目录不能为空！", MessageBox.MyMessageBoxIcon.Warning, this);
                return;
            }
            if (dlgType == 0)
            {
                InitBgWorker();
                bgWorker.RunWorkerAsync(0);
                return;
            }
            if (dlgType == 1)
            {
                // In type 1, LocalFoldPath is the chosen parent plus the cloud folder name, and
                // the dialog insists on creating that folder itself.
                if (Directory.Exists(syncFoldInfo.LocalFoldPath))
                {
                    CommonUtils.ShowMessageBox("本地存在同名文件夹，请重新选择！", MessageBox.MyMessageBoxIcon.Warning, this);
                    return;
                }
                try
                {
                    Directory.CreateDirectory(syncFoldInfo.LocalFoldPath);
                }
                catch (Exception)
                {
                    CommonUtils.ShowMessageBox("本地文件夹创建失败，无法创建同步！", MessageBox.MyMessageBoxIcon.Warning, this);
                    return;
                }
                InitBgWorker();
                bgWorker.RunWorkerAsync(1);
                return;
            }
            //加上对路径的判定
            string strLocalPath = syncFoldInfo.LocalFoldPath;
            DirectoryInfo info = new DirectoryInfo(strLocalPath);
            DirectoryInfo parentDirectory = info.Parent;
            if((parentDirectory != null)&&(parentDirectory.Exists)&&(strLocalPath.IndexOf(parentDirectory.FullName)>=0))
            {
                //如果父目录存在则更大可能路径是有效的
            }
            else
            {
                CommonUtils.ShowMessageBox("请选择有效的同步路径！", MessageBox.MyMessageBoxIcon.Warning, this);
                return;
            }
            if (!info.Exists)
            {
                try
                {
                    Directory.CreateDirectory(strLocalPath);
                }
                catch (Exception)
                {
                    CommonUtils.ShowMessageBox("本地文件夹创建失败，无法创建同步！", MessageBox.MyMessageBoxIcon.Warning, this);
                    return;
                }
            }
        }

        private void btnSelect1_Click(object sender, EventArgs e)
        {
            // Clearing first means a cancelled dialog leaves the box empty, which BtnOK_Click
            // rejects.
            txtFolder1.Text = string.Empty;
            if (dlgType == 0)
            {
                if (SelectLocalFolder(0))
                {
                    txtFolder1.Text = TransferPath(true, localPath);
                    DirectoryInfo directInfo = new DirectoryInfo(localPath);
                    syncFoldInfo.LocalFoldPath = localPath;
                    // In type 0 the folder name is the local folder's last segment; NewCloudFolder
                    // later uses it for the new cloud folder.
                    syncFoldInfo.FoldName = directInfo.Name;
                }
                return;
            }
            // Type 1 and other types: box 1 holds a cloud folder picked with DlgSelectFolder in
            // mode 0.
            DlgSelectFolder dlgFolder = new DlgSelectFolder(0);
            dlgFolder.StartPosition = FormStartPosition.CenterParent;
            if (DialogResult.OK == dlgFolder.ShowDialog())
            {
                //当选择的是自己/权限具备的共享/企业是节点时
                if (string.IsNullOrEmpty(dlgFolder.CloudPath))
                {
                    CommonUtils.ShowMessageBox("请选择一个云端节点！", MessageBox.MyMessageBoxIcon.Warning, this);
                    return;
                }
                syncFoldInfo.OwnerType = dlgFolder.SelectType;
                syncFoldInfo.CloudFoldId = dlgFolder.SelectFileId;
                txtFolder1.Text = TransferPath(false, dlgFolder.CloudPath);
                syncFoldInfo.CloudFoldPath = dlgFolder.CloudPath;
                // Takes the text after the last '/', e.g. /team/docs/Report gives Report; with no
                // '/' LastIndexOf returns -1, so the whole path is used. In type 1, box 2 appends
                // this name to the local parent, so box 1 must be chosen first.
                syncFoldInfo.FoldName = dlgFolder.CloudPath.Substring(dlgFolder.CloudPath.LastIndexOf('/') + 1);
                string permission = dlgFolder.Permission;
                // Without upload permission only cloud-to-local sync is allowed, so the two other
                // directions are disabled and SyncType is forced to 2.
                if (CommonUtils.IsUploadPermission(permission))
                {
                    return;
                }
                radioBtnToWebSync.Enabled = false;
                radioBtnTwoSync.Enabled = false;
                syncFoldInfo.SyncType = 2;
                radioBtnToLocalSync.Checked = true;
            }
        }

        private void btnSelect2_Click(object sender, EventArgs e)
        {
            txtFolder2.Text = string.Empty;
            if (dlgType == 0)
            {
                DlgSelectFolder dlgFolder = new DlgSelectFolder(1);
                dlgFolder.StartPosition = FormStartPosition.CenterParent;
                if (DialogResult.OK == dlgFolder.ShowDialog())
                {
                    //当选择的是自己/权限具备的共享/企业是节点时
                    if ((string.IsNullOrEmpty(dlgFolder.CloudPath)) && (dlgFolder.SelectType != 0))
                    {
                        CommonUtils.ShowMessageBox("请选择一个云端节点！", MessageBox.MyMessageBoxIcon.Warning, this);
                        return;
                    }
                    syncFoldInfo.OwnerType = dlgFolder.SelectType;
                    parentId = dlgFolder.SelectFileId;
                    syncFoldInfo.CloudFoldPath = dlgFolder.CloudPath;
                    txtFolder2.Text = TransferPath(false, dlgFolder.CloudPath);
                    string permission = dlgFolder.Permission;
                    // Without download permission only local-to-cloud sync is allowed, so SyncType
                    // is forced to 1 and the radio set to match.
                    if (!CommonUtils.IsDownloadPermission(permission))
                    {
                        radioBtnToLocalSync.Enabled = false;
                        radioBtnTwoSync.Enabled = false;
                        syncFoldInfo.SyncType = 1;
                        radioBtnToWebSync.Checked = true;
                    }
                }
                return;
            }
            // Non-zero types: box 2 is a local parent; SelectLocalFolder(1) appends
            // syncFoldInfo.FoldName, giving the final local folder path.
            if (!SelectLocalFolder(1))
            {
                return;
            }
            txtFolder2.Text = TransferPath(true, localPath);
            syncFoldInfo.LocalFoldPath = localPath;
        }

        /// <summary>
        /// Each direction handler writes SyncType only when its button becomes checked, so
        /// unchecking the previous button cannot overwrite the new value.
        /// </summary>
        private void radioBtnTwoSync_CheckedChanged(object sender, EventArgs e)
        {
            if (radioBtnTwoSync.Checked)
            {
                syncFoldInfo.SyncType = 0;
            }
        }

        private void radioBtnToWebSync_CheckedChanged(object sender, EventArgs e)
        {
            if (radioBtnToWebSync.Checked)
            {
                syncFoldInfo.SyncType = 1;
            }
        }

        private void radioBtnToLocalSync_CheckedChanged(object sender, EventArgs e)
        {
            if (radioBtnToLocalSync.Checked)
            {
                syncFoldInfo.SyncType = 2;
            }
        }

        private void radioBtnAutoSync_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void radioBtnManualSync_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void UpdateViewByType()
        {
            // Types 2 and 3 leave both pickers disabled, so the folders cannot be changed in the
            // dialog.
            if ((dlgType == 2) || (dlgType == 3))
            {
                btnSelect1.Enabled = false;
                btnSelect2.Enabled = false;
            }
            if ((dlgType == 0) || (dlgType == 2))
            {
                Text = "同步本地文件夹";
                label1.Text = "选择本地文件夹";
                label2.Text = "选择同步至云端的位置";
                tableLayoutPanel1.Visible = false;
            }
            else
            {
                Text = "同步云端文件夹";
                label1.Text = "选择云端文件夹";
                label2.Text = "选择同步至本地的位置";
            }
            // The final call makes the table visible for every type and positions the OK and
            // Cancel buttons.
            DisplayAdvancedSetting(true);
        }

        private void DisplayAdvancedSetting(bool ifDisplay = false)
        {
            // Collapses the second row (sync time) to zero height and shrinks the table to 40
            // pixels, so only the sync type row is shown.
            tableLayoutPanel1.RowStyles[1].Height = 0f;
            tableLayoutPanel1.Height = 40;
            if (ifDisplay)
            {
                tableLayoutPanel1.Visible = true;
            }
            else
            {
                tableLayoutPanel1.Visible = false;
            }
            // Buttons are anchored to the bottom-right of the dialog, Cancel 100 pixels left of
            // OK; this needs btnOk and btnCancel to exist.
            btnOk.Location = new Point(Width - 110, Height - 50);
            btnCancel.Location = new Point(Width - 210, Height - 50);
        }

        private void InitBgWorker()
        {
            // Handlers are attached only once, since the same worker is restarted for each step.
            if (bgWorker == null)
            {
                bgWorker = new BackgroundWorker();
                bgWorker.DoWork += bgWorker_DoWork;
                bgWorker.RunWorkerCompleted += bgWorker_RunWorkerCompleted;
            }
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and only issues requests; the UI is touched in the
            // completion handler. A null response from RequestHelper throws at requestType and
            // reaches the completion handler as e.Error.
            ResultResponse result = null;
            if (e.Argument != null)
            {
                int argument = (int)e.Argument;
                if (argument == 0)
                {
                    result = NewCloudFolder();
                    result.requestType = argument;
                }
                else if (argument == 1)
                {
                    // Step 1: registers the sync of CloudFoldId on this machine with the local
                    // path; in type 0 CloudFoldId was filled from the step 0 response.
                    result = RequestHelper.SyncCreate(this.syncFoldInfo.CloudFoldId, this.syncFoldInfo.OwnerType.ToString(), CommonUtils.GetMachineId(), this.syncFoldInfo.LocalFoldPath);
                    result.requestType = argument;
                }
                e.Result = result;
            }
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                ResultResponse response = null;
                // The dialog can be closed while the request runs, so a disposed form is not
                // updated.
                if (!IsDisposed)
                {
                    if (e.Error != null)
                    {
                        // Setting DialogResult on the modal dialog closes it, so a failed request
                        // or a null result ends the dialog as cancelled.
                        DialogResult = DialogResult.Cancel;
                        log.Info(e.Error.Message);
                        return;
                    }
                    response = (ResultResponse)e.Result;
                    if (response == null)
                    {
                        DialogResult = DialogResult.Cancel;
                        return;
                    }
                    bool flag = response.success;
                    string str = response.msg;
                    if (!flag)
                    {
                        // A failure carrying data is checked for a not-logged-in message with one
                        // specific code, which triggers a logout message; any failure with data
                        // returns without a message.
                        if (response.data != null)
                        {
                            string str2 = CommonUtils.ObjToString(response.data);
                            if ((response.msg.Equals("未登录")) && str2.Equals("20000006"))
                            {
                                CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
                            }
                            return;
                        }
                        // A failure without data shows the server message and re-enables both
                        // pickers so the user can choose again.
                        CommonUtils.ShowMessageBox(str, MessageBox.MyMessageBoxIcon.Warning, this);
                        btnSelect1.Enabled = true;
                        btnSelect2.Enabled = true;
                        return;
                    }
                    if (response.requestType == 0)
                    {

                        if ((response.data != null) && (response.data is JObject))
                        {
                            JObject obj2 = (JObject)response.data;
                            this.syncFoldInfo.CloudFoldId = CommonUtils.ObjToString(obj2["id"]);
                            // The worker is no longer busy once its completed event is raised, so
                            // it can be restarted here to chain step 1 after the cloud folder
                            // exists.
                            bgWorker.RunWorkerAsync(1);
                            return;
                        }
                    }
                    else
                    {
                        if ((response.data != null) && (response.data is JObject))
                        {
                            JObject syncJObject = (JObject)response.data;
                            this.syncFoldInfo.Id = CommonUtils.ObjToString(syncJObject["id"]); //对应服务器数据库表s_sync_info.id
                            this.syncFoldInfo.UserId = CommonUtils.ObjToString(syncJObject["userId"]);
                            this.syncFoldInfo.ParentIds = CommonUtils.ObjToString(syncJObject["cloudFoldPath"]);
                            this.syncFoldInfo.CloudFoldId = CommonUtils.ObjToString(syncJObject["cloudFoldId"]); //云端同步文件夹节点id

                            //先依据userid的md5编码的后6位来作为本地sql文件名的后缀
                            //再重新根据最新的本地路径，更新本地sql文件且insert新建同步记录
                            //故先去掉身份md5+云端同步文件夹节点id的sql，而后插入同步记录
                            string userIdMd5 = CommonUtils.GetMd5Hash(this.syncFoldInfo.UserId);       //先取userIdMd5，再截取后6位
                            if (string.IsNullOrEmpty(userIdMd5))
                            {
                                userIdMd5 = this.syncFoldInfo.UserId;
                            }
                            else if (userIdMd5.Length > 6)
                            {
                                userIdMd5 = userIdMd5.Substring(userIdMd5.Length - 6, 6);
                            }
                            //根据云端节点和当前账户作为id，并选择列class=id的数据库表进行修改
                            string syncFoldDbName = "s" + this.syncFoldInfo.CloudFoldId + userIdMd5;
                            SyncFoldUnit.SqlDeleteTable(syncFoldDbName);
                            // Only an insert count of exactly 1 registers the unit and closes with
                            // OK; otherwise the dialog stays open.
                            if (SyncFileDAO.InsertSynInfo(this.syncFoldInfo) == 1)                      //插入表
                            {
                                SyncFoldUnit sfu = new SyncFoldUnit(this.syncFoldInfo);
                                RuntimeContext.GetContext().MainForm.getSyncInstance().fsListener.PushToDownPreamble(sfu, "[created]", null, new object[] { this.syncFoldInfo.CloudFoldId });
                                RuntimeContext.GetContext().syncFoldUnitList.Add(sfu);
                                // The sync status update message is sent only when the first sync
                                // job appears.
                                if (!RuntimeContext.GetContext().IsHasSync)
                                {
                                    RuntimeContext.GetContext().IsHasSync = true;
                                    CloudBoxHelper.SendFileOptMsg(null, eFileOpt.UpdateSyncStatus);
                                }
                                DialogResult = DialogResult.OK;
                            }
                        }
                    }

                }
            }
            catch (Exception exception)
            {
                DialogResult = DialogResult.Cancel;
                log.Info(exception.Message, exception);
            }
        }

        private string TransferPath(bool ifLocalPah, string path)
        {
            // Converts a path to display form by turning its separators into '>', e.g.
            // C:\Users\Docs becomes C:>Users>Docs and /a/b becomes >a>b; null or empty gives an
            // empty string.
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }
            if (ifLocalPah)
            {
                return path.Replace('\\', '>');
            }
            return path.Replace('/', '>');
        }

        //本地选择文件夹
        public bool SelectLocalFolder(int type)
        {
            // Type 0 returns the picked folder itself; any other type appends
            // syncFoldInfo.FoldName to the picked folder as the location of a new local folder.
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                string path = (type == 0 ? folderBrowserDialog.SelectedPath : folderBrowserDialog.SelectedPath + "\\" + syncFoldInfo.FoldName);
                if (CommonUtils.IsSystemPath(path))//暂不支持同步系统目录
                {
                    CommonUtils.ShowMessageBox("抱歉，目前不支持系统文件夹同步！", MessageBox.MyMessageBoxIcon.Warning, this);
                    return false;
                }
                // A true result from CheckPathValidForSync rejects the path with the nested-sync
                // message.
                if (CommonUtils.CheckPathValidForSync(path))//暂不支持父子目录嵌套同步
                {
                    CommonUtils.ShowMessageBox("父目录已创建过同步，暂不支持同步嵌套！", MessageBox.MyMessageBoxIcon.Warning, this);
                    return false;
                }
                localPath = path;
                return true;
            }
            return false;
        }

        private ResultResponse NewCloudFolder()
        {
            ResultResponse response = null;
            // OwnerType 0 creates the folder in the personal space, 1 in the company space, and
            // any other value in the share space, each under parentId and named FoldName.
            if (syncFoldInfo.OwnerType == 0)
            {
                response = RequestHelper.PersonCreateFold(parentId, syncFoldInfo.FoldName, false);
            }
            else if (syncFoldInfo.OwnerType == 1)
            {
                response = RequestHelper.CompanyCreateFold(parentId, syncFoldInfo.FoldName, false);
            }
            else
            {
                response = RequestHelper.ShareCreateFold(parentId, syncFoldInfo.FoldName, false);
            }
            return response;
        }
    }
}
