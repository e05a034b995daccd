/*
 * Tracks one locally edited copy of a cloud file and uploads it back when asked. UploadFile runs
 * RequestHelper.UploadFile on a BackgroundWorker, and the completion handler shows the result to
 * the user through the main form. On success it records the file's size and timestamps from disk,
 * and it may remove the task from FileEditWatcher once the file is closed. IsValid and IsUploading
 * hold the outcome and the in-flight state for callers. OwnerType is derived from the workspace in
 * the constructor and is passed to the upload request.
 */
using CloudBox.Context;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.Helpers;
using CloudBox.Utils;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using MyMessageBoxIcon = CloudBox.GUI.Controls.ExtendedControls.MessageBox.MyMessageBoxIcon;

namespace CloudBox.GUI.FileEditWatcher
{
    public class FileEditTask
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(FileEditTask));
        /// <summary>
        /// Each instance gets its own identifier from CommonUtils.GenerateId when it is created.
        /// </summary>
        public string Id = CommonUtils.GenerateId().ToString();
        private string fileId;
        private string localPath;
        private string fileName;
        private WorkSpaceEnum uploadWorkSpace;
        private string ownerId;
        private int ownerType;
        private string parentId;
        private string parentPath;
        private string parentNodeId;
        private string fileHash;
        private object currentParentFile;
        private bool isValid;
        private long fileSize;
        private string localCreationTime;
        private string localLastWriteTime;
        private bool isReadOnly;
        private BackgroundWorker backgroundWorker;
        private bool occupyedWhenOpen;
        private bool isUploading;

        /// <summary>
        /// OwnerType is chosen from the workspace: COMPANY_SUBSPACE gives 1, OTHERSHARE_SUB gives
        /// 2, and MY_SHARE or MYSHARE_SUB gives 0. Any other workspace leaves the int default of 0,
        /// so it is sent the same way as a personal share.
        /// </summary>
        public FileEditTask(string localPath, string srcName, WorkSpaceEnum sp, string parentId, string parentPath, string fileId)
        {
            this.localPath = localPath;
            this.fileName = srcName;
            this.uploadWorkSpace = sp;
            this.parentId = parentId;
            this.parentPath = parentPath;
            this.fileId = fileId;
            if (sp == WorkSpaceEnum.COMPANY_SUBSPACE)
            {
                this.OwnerType = 1;
            }
            else if (sp == WorkSpaceEnum.OTHERSHARE_SUB)
            {
                this.OwnerType = 2;
            }
            else if (sp == WorkSpaceEnum.MY_SHARE || sp == WorkSpaceEnum.MYSHARE_SUB)
            {
                this.OwnerType = 0;
            }
        }

        public void UnlockFile()
        {
            if (this.uploadWorkSpace == WorkSpaceEnum.OTHERSHARE_SUB && this.currentParentFile != null)
            {
                return;
            }
        }

        /// <summary>
        /// The worker is created and its two handlers are attached only on the first call, so
        /// repeated calls never stack duplicate handlers. A call made while an upload is still
        /// running is ignored rather than queued, so edits saved during that time go up only if
        /// UploadFile is called again later.
        /// </summary>
        public void UploadFile()
        {
            if (backgroundWorker == null)
            {
                this.backgroundWorker = new BackgroundWorker();
                this.backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            }
            if (!this.backgroundWorker.IsBusy)
            {
                // IsUploading is set before the worker starts, so callers see the busy state right
                // away. Only the completion handler clears it.
                this.IsUploading = true;
                this.backgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs after DoWork has finished and turns the ResultResponse into a message for the user
        /// and a new IsValid value. Any exception in this handler is logged and swallowed, so a
        /// failure here never reaches the caller.
        /// </summary>
        void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bool uploadSuccess = false;
            string msg = "";
            this.IsUploading = false;
            try
            {
                if (e.Error != null)
                {
                    log.Info(e.Error.Message, e.Error);
                    // The message box is posted to the main form through SyncBeginInvoke so that
                    // it is shown on that form's UI thread.
                    CommonUtils.SyncBeginInvoke(RuntimeContext.GetContext().MainForm, delegate()
                    {
                        CommonUtils.ShowMessageBox(Path.GetFileName(fileName) + " 更新失败", MyMessageBoxIcon.Error, RuntimeContext.GetContext().MainForm);
                    }
                    );
                    // A worker error sets IsValid to true, the same as a failed upload further
                    // down.
                    this.IsValid = true;
                    return;
                }
                ResultResponse response = (ResultResponse)e.Result;
                // A null result returns early, so IsValid keeps its previous value and no message
                // is shown. IsUploading has already been cleared above.
                if (response == null)
                {
                    return;
                }
                uploadSuccess = response.success;
                msg = response.msg;
                CloudBoxMainForm mainForm = RuntimeContext.GetContext().MainForm;
                CommonUtils.SyncBeginInvoke(mainForm, delegate()
                {
                    CommonUtils.ShowMessageBox(Path.GetFileName(fileName) + (uploadSuccess ? " 更新完成" : " 更新失败"), uploadSuccess ? MyMessageBoxIcon.Information : MyMessageBoxIcon.Error,RuntimeContext.GetContext().MainForm);
                }
                );
                // IsValid is cleared here and then set back to true only in the failure branch, so
                // a successful upload ends with IsValid false.
                this.IsValid = false;
                if (uploadSuccess)
                {
                    if (this.uploadWorkSpace == RuntimeContext.GetContext().currentWorkSpace)
                    {
                        // The file list is refreshed only when the user is still viewing the
                        // workspace the file was uploaded to.
                        CloudBoxHelper.SendFileOptMsg(1, eFileOpt.Refresh);
                    }
                    // Size and timestamps are read again from disk after the upload, so these
                    // fields describe the version that was just sent.
                    FileInfo fileInfo = new FileInfo(localPath);
                    this.fileSize = fileInfo.Length;
                    this.localCreationTime = CommonUtils.DateTimeConvert(fileInfo.CreationTime);
                    this.localLastWriteTime = CommonUtils.DateTimeConvert(fileInfo.LastWriteTime);
                    // A task whose file was already occupied when it was opened is removed from
                    // the watcher once the file is no longer open.
                    if (this.OccupyedWhenOpen && !CommonUtils.FileIsOpened(localPath))
                    {
                        FileEditWatcher.Instance.TryRemoveTask(this);
                    }
                }
                else
                {
                    log.Info("更新文件出错：" + msg);
                    if (response.data != null)
                    {
                        string errCode = CommonUtils.ObjToString(response.data);
                        // A logout message is sent only when both the response message and the
                        // error code in data match these values. Any other failure just logs the
                        // message and marks the task valid.
                        if (response.msg.Equals("未登录") && errCode.Equals("20000006"))
                        {
                            CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
                        }
                    }
                    this.IsValid = true;
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
        }

        /// <summary>
        /// This runs on a worker thread and stores the upload response in e.Result, which the
        /// completion handler casts back to ResultResponse. The uploadWorkSpace field is not passed
        /// here; only OwnerType, the local path, the name and the parent identifiers are sent.
        /// </summary>
        void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            FileInfo fileInfo = new FileInfo(this.localPath);
            if (fileInfo != null)
            {
                e.Result = RequestHelper.UploadFile(this.OwnerType, LocalPath, fileName, this.parentId, this.parentPath, false, null);
            }
        }

        public bool IsUploading
        {
            get { return isUploading; }
            set { isUploading = value; }
        }



        public bool OccupyedWhenOpen
        {
            get { return occupyedWhenOpen; }
            set { occupyedWhenOpen = value; }
        }


        public string FileId
        {
            get { return fileId; }
            set { fileId = value; }
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }

        public string LocalLastWriteTime
        {
            get { return localLastWriteTime; }
            set { localLastWriteTime = value; }
        }

        public string LocalCreationTime
        {
            get { return localCreationTime; }
            set { localCreationTime = value; }
        }

        public long FileSize
        {
            get { return fileSize; }
            set { fileSize = value; }
        }

        public bool IsValid
        {
            get { return isValid; }
            set { isValid = value; }
        }

        public string ParentPath
        {
            get { return parentPath; }
            set { parentPath = value; }
        }

        public string LocalPath
        {
            get { return localPath; }
            set { localPath = value; }
        }

        public string ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }


        public string OwnerId
        {
            get { return ownerId; }
            set { ownerId = value; }
        }

        public WorkSpaceEnum UploadWorkSpace
        {
            get { return uploadWorkSpace; }
            set { uploadWorkSpace = value; }
        }

        public string FileHash
        {
            get { return fileHash; }
            set { fileHash = value; }
        }

        public object CurrentParentFile
        {
            get { return currentParentFile; }
            set { currentParentFile = value; }
        }

        public string ParentNodeId
        {
            get { return parentNodeId; }
            set { parentNodeId = value; }
        }

        public int OwnerType
        {
            get { return ownerType; }
            set { ownerType = value; }
        }
    }
}
