/*
 * Downloads one cloud file on a BackgroundWorker, feeds the byte counts and elapsed time it
 * reports into a FileTransferItem view and a file-list percent, and acts on the outcome when the
 * worker ends. Execute must run before Start, because it sets the file ids and sizes and creates
 * the worker that Start, SetPause and DoWork all use. Start and the completion handler share
 * startTime, totalTimeAtStart and restartWhenDone, so a pause followed quickly by Start replays
 * Start once the old run has finished. On success the task may drop itself from the transfer list
 * or open the file, optionally registering it with the edit watcher. Every completion that reaches
 * the end of the handler asks FileTransferManage to start the next queued download.
 */
using System;
using System.Windows.Forms;
using CloudBox.Utils;
using System.IO;
using System.ComponentModel;
using CloudBox.Helpers;
using CloudBox.GUI.FileEditWatcher;
using CloudBox.Context;
using Newtonsoft.Json;
using log4net;
using CloudBox.GUI.Controls.ExtendedControls;

namespace CloudBox.GUI.Controls.FileTransferControl
{
    public class DownloadFileTask : TransferTask
    {
        /// <summary>
        /// Created by Execute; each later Start, pause and DoWork call reuses this one instance.
        /// </summary>
        private BackgroundWorker backgroundWorker;
        private string id;
        private long breakPos;
        /// <summary>
        /// 请求类型
        /// 0:下载(删除文件)，1：下载后打开(不删除文件)，2：下载后打开(删除文件),3:快速下载(不删除文件)
        /// </summary>
        int requestType;
        /// <summary>
        /// Set by InstanceView or SetTaskView; null when the view is not a FileTransferItem, and
        /// every UI update checks for that.
        /// </summary>
        private FileTransferItem transferItem;
        /// <summary>
        /// Elapsed time in ProgressChanged is measured from here; it is reset by Start and after a
        /// paused or cancelled run.
        /// </summary>
        private DateTime startTime = DateTime.Now;
        // TotalTime when this run started.
        private long totalTimeAtStart;
        //实时计算传输速度
        double executeSecond;
        long executeData;
        /// <summary>
        /// Passed unchanged to the download request in DoWork.
        /// </summary>
        int versionType;
        /// <summary>
        /// 云端不存在文件是否需要更新文件大小
        /// </summary>
        bool needUpdateFilesize;
        /// <summary>
        /// 传输文件的fileInfo对象，方便更新当前的百分比
        /// </summary>
        private Object fileInfo;
        public int RequestType
        {
            get { return requestType; }
            set { requestType = value; }
        }
        /// <summary>
        /// 执行时间
        /// </summary>
        public double ExecuteSecond
        {
            get { return executeSecond; }
            set { executeSecond = value; }
        }
        /// <summary>
        /// 执行数据量
        /// </summary>
        public long ExecuteData
        {
            get { return executeData; }
            set { executeData = value; }
        }

        /// <summary>
        /// Bytes received since the last progress message and saved position. With 4096-byte
        /// chunks, the third chunk brings it to 12288, which exceeds 10240, so a message is sent
        /// and it resets to 0.
        /// </summary>
        long returnSize = 0;

        /// <summary>
        /// Set when Start comes while a paused run is still ending; that run's completion starts again.
        /// </summary>
        private bool restartWhenDone;

        public int VersionType
        {
            get { return versionType; }
            set { versionType = value; }
        }

        public Object Tag { get; set; }

        /// <summary>
        /// 所在工作区 0：我的共享空间，1：企业空间 2：他人共享空间，3：快捷访问
        /// </summary>
        private WorkSpaceEnum workSpace { get; set; }

        /// <summary>
        /// The three sub-space values map to DocOwnerType values; any other space is cast straight
        /// to OwnerType.
        /// </summary>
        public DownloadFileTask(string filePath, WorkSpaceEnum space)
        {
            TransferType = 1;
            LocalPath = filePath;
            OwnerType = (int)space;
            this.workSpace = space;
            if (space == WorkSpaceEnum.COMPANY_SUBSPACE)
            {
                OwnerType = (int)DocOwnerType.OWN_COMPANYSPACE;
            }
            if (space == WorkSpaceEnum.OTHERSHARE_SUB)
            {
                OwnerType = (int)DocOwnerType.OWN_OTHERSPACE;
            }
            if (space == WorkSpaceEnum.MYSHARE_SUB)
            {
                OwnerType = (int)DocOwnerType.OWN_CLOUDSPACE;
            }
        }

        /// <summary>
        /// Builds the view lazily once; later calls return the same control.
        /// </summary>
        public override Control InstanceView()
        {
            if (TaskView == null)
            {
                transferItem = new FileTransferItem();
                transferItem.SavePath = LocalPath;
                transferItem.TaskViewUpdateUI();
                TaskView = transferItem;
            }
            return TaskView;
        }

        /// <summary>
        /// An as-cast is used, so a control that is not a FileTransferItem leaves transferItem null
        /// and the UI updates are skipped.
        /// </summary>
        public override void SetTaskView(Control taskView)
        {
            TaskView = taskView;
            transferItem = taskView as FileTransferItem;
        }

        /// <summary>
        /// OtherId is kept only for the recent-visit and collection spaces. A totalSize of zero or
        /// less sets needUpdateFilesize. Calling this again creates a new worker with fresh
        /// handlers.
        /// </summary>
        public void Execute(string id, string fileId,long totalSize, bool ifBreakTransfer = false)
        {
            if (workSpace == WorkSpaceEnum.LASTERVISIT || workSpace == WorkSpaceEnum.COLLECTION)
            {
                this.OtherId = id;
            }
            else
            {
                this.OtherId = "";
            }
            this.FileId = fileId;
            this.TotalSize = totalSize;
            this.needUpdateFilesize = totalSize <= 0;

            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
        }

        public override void Start()
        {
            try
            {
                startTime = DateTime.Now;
                // Snapshot of the time already spent, so ProgressChanged can add this run's
                // seconds to it rather than to a running total.
                totalTimeAtStart = TotalTime;
                // A new run counts its bytes afresh; the worker reports the resume offset as LastExecuteSize.
                ExecuteSize = LastExecuteSize = 0;
                TransferStatus = TransferStatusEnum.Running;
                TaskViewUpdateUI();
                // If the paused run has not reached RunWorkerCompleted yet, RunWorkerAsync would
                // throw InvalidOperationException on the busy worker, so the completion handler
                // calls Start again instead.
                restartWhenDone = backgroundWorker.IsBusy;
                if (!backgroundWorker.IsBusy)
                {
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception)
            {
                // A failure here, such as Start before Execute leaving the worker null, marks the
                // task Cancelled.
                TransferStatus = TransferStatusEnum.Cancelled;
                TaskViewUpdateUI();
            }
        }

        /// <summary>
        /// Raised through the synchronization context captured by RunWorkerAsync, so the view can
        /// be touched directly.
        /// </summary>
        void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                long i = CommonUtils.ObjToInt64(e.UserState);
                int flag = e.ProgressPercentage;
                // Progress value 2 means UserState is the resume offset, which replaces
                // LastExecuteSize; any other value means UserState is a byte count added to
                // ExecuteSize.
                if (flag == 2)
                {
                    this.LastExecuteSize = i;
                    CloudBoxHelper.SendFileOptMsg(null, eFileOpt.UpdateLastSize);
                }
                else
                {
                    this.ExecuteSize += i;
                }
                TimeSpan sp = DateTime.Now - startTime;
                executeSecond = sp.TotalSeconds;
                // The time of the earlier runs plus the time since startTime.
                TotalTime = totalTimeAtStart + (long)executeSecond;
                if (transferItem != null)
                {

                    // The resume offset is not new data, so it does not count toward the 10240
                    // threshold.
                    if (flag != 2)
                    {
                        returnSize += i;
                    }
                    transferItem.ExecuteSecond = (int)executeSecond;
                    transferItem.ExecuteSize = ExecuteSize;
                    transferItem.LastExecuteSize = LastExecuteSize;
                    // The bar and the saved position are updated only while the download list
                    // workspace is shown.
                    if (RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.FILE_DOWNLOAD)
                    {
                        transferItem.SetProgressChanged(i, ResultTypeEnum.Unknow);

                        if ((returnSize > 10240))
                        {
                            CloudBoxHelper.SendFileOptMsg(new object[] { executeSecond, this }, eFileOpt.UpdateProgressValue);
                            returnSize = 0;
                            // The saved position is offset plus this run's bytes: resuming at
                            // 1000000 after receiving 20000 stores "1020000".
                            FileTransferManage.Instance.UpdateTransferTask(Id, (ExecuteSize + LastExecuteSize).ToString(), TotalTime);
                        }
                    }
                }
                // Uses ExecuteSize only; the multiply happens first in long arithmetic, so 512 of
                // 2048 gives 25.
                UpdateListViewIconProgress((int)(this.ExecuteSize * 100 / this.TotalSize));
            }
            catch (Exception e1)
            {
                // Progress errors are only logged; the transfer continues.
                log.Debug(e1.Message, e1);
            }
        }
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Set by Start while this run was ending: the finished run is discarded and a new one
            // starts, skipping the outcome handling below.
            if (restartWhenDone)
            {
                Start();
                return;
            }
            bool success = false;
            string msg = "";
            // This local is the workspace shown now and hides the task's own workSpace field
            // within this method.
            WorkSpaceEnum workSpace = RuntimeContext.GetContext().currentWorkSpace;
            try
            {
                // If DoWork threw, reading Result throws and control goes to the outer catch. A
                // null result returns at once, skipping the status changes and the
                // StartOneNewDownTask call at the end.
                ResultResponse result = (ResultResponse)e.Result;
                if (result == null)
                {
                    return;
                }
                success = result.success;
                msg = result.msg;
                if (e.Cancelled)
                {
                    if (TransferStatus == TransferStatusEnum.Pause)
                    {
                        TransferStatus = TransferStatusEnum.Pause;
                    }
                    else
                    {
                        TransferStatus = TransferStatusEnum.Cancelled;
                    }

                    // failReason keeps the worker's message even for a pause or cancel.
                    failReason = msg;
                    TaskViewUpdateUI();
                    startTime = DateTime.Now;
                    // -1 tells UpdateListViewIconProgress to clear the file's percent.
                    UpdateListViewIconProgress(-1);
                }
                else if (TransferStatus == TransferStatusEnum.Pause)
                {
                    failReason = msg;
                    TaskViewUpdateUI();
                    startTime = DateTime.Now;
                    UpdateListViewIconProgress(-1);
                }
                else
                {
                    if (success)
                    {
                        TransferStatus = TransferStatusEnum.Completed;
                        if (transferItem != null && workSpace == WorkSpaceEnum.FILE_DOWNLOAD)
                        {
                            // The bar is set to 1000 only when the download list is the current
                            // workspace.
                            transferItem.SetProgressBarValue(1000);
                        }
                        TaskViewUpdateUI();
                        UpdateListViewIconProgress(100);
                        // Download-and-delete requests remove the task from the transfer list once
                        // they complete.
                        if (requestType == (int)DownLoadConstant.DOWN_REQTYPE_DOWNANDDEL)
                        {
                            FileTransferManage.Instance.RemoveTask(this);
                        }
                        if (result.data != null)
                        {
                            // A non-empty path in data replaces LocalPath, so the file opened
                            // below is the one actually written.
                            var localPath = result.data as string;
                            if (!String.IsNullOrEmpty(localPath))
                            {
                                this.LocalPath = localPath;
                            }
                        }
                        if (requestType == (int)DownLoadConstant.DOWN_REQTYPE_DOWNTOOPEN_DELNOT)
                        {
                            try
                            {
                                // For a read-only edit task the file is only marked read-only;
                                // otherwise its size and timestamps are recorded and the task is
                                // handed to the watcher, which needs these values to detect later
                                // edits.
                                if (Tag != null && Tag is FileEditTask)
                                {
                                    var fileEditTask = Tag as FileEditTask;
                                    if (fileEditTask != null
                                        && CommonUtils.FileEditedLocally(fileEditTask.UploadWorkSpace))
                                    {
                                        var fileInfo = new FileInfo(this.LocalPath);
                                        if (fileEditTask.IsReadOnly)
                                        {
                                            fileInfo.IsReadOnly = true;
                                        }
                                        else
                                        {
                                            fileEditTask.FileSize = fileInfo.Length;
                                            fileEditTask.LocalCreationTime = CommonUtils.DateTimeConvert(fileInfo.CreationTime);
                                            fileEditTask.LocalLastWriteTime = CommonUtils.DateTimeConvert(fileInfo.LastWriteTime);
                                            fileEditTask.IsValid = true;
                                            fileEditTask.IsUploading = false;
                                            FileEditWatcher.FileEditWatcher.Instance.AddFileEditTask(fileEditTask);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure while registering the edit task is logged and the file
                                // is still opened.
                                log.Debug("打开本地编辑器异常：" + ex.Message, ex);
                            }
                            // Opens the file with its associated program; a failure here goes to
                            // the outer catch.
                            System.Diagnostics.Process.Start(this.LocalPath);
                        }
                    }
                    else
                    {
                        UpdateListViewIconProgress(-1);
                        // A failed download is left paused, not cancelled, so Start can resume it.
                        TransferStatus = TransferStatusEnum.Pause;
                        ResultType = ResultTypeEnum.FailedUnknowReason;
                        failReason = result.msg;
                        TaskViewUpdateUI();
                        if (result.data != null)
                        {
                            // data holds an error code here; this message and code pair triggers
                            // the logout message.
                            var errorCode = CommonUtils.ObjToString(result.data);
                            //被踢下线
                            if (result.msg.Equals("未登录") && errorCode.Equals("20000006"))
                            {
                                CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the outcome handling also leaves the task paused with an
                // unknown failure reason.
                TransferStatus = TransferStatusEnum.Pause;
                ResultType = ResultTypeEnum.FailedUnknowReason;
                String msgError = ex.Message;
                if (ex.Message.Contains("InnerException"))
                {
                    msgError = ex.InnerException.Message;
                }
                failReason = msgError;
                TaskViewUpdateUI();
                UpdateListViewIconProgress(-1);
                log.Debug(ex.Message, ex);
                // When the exception message is exactly this text, a warning box is shown over the
                // main form as well as logging.
                if (ex.Message.Equals("没有应用程序与此操作的指定文件有关联。"))
                {
                    CommonUtils.ShowMessageBox("没有应用程序与此操作的指定文件有关联", ExtendedControls.MessageBox.MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                }
            }
            // Whatever the outcome, the next queued download may start.
            FileTransferManage.Instance.StartOneNewDownTask();
        }

        /// <summary>
        /// Acts only when this task's workspace is the one shown and a file object has been given.
        /// A percent outside 0 to 100, such as -1 or 150, is stored as -1 and no update message is
        /// sent.
        /// </summary>
        private void UpdateListViewIconProgress(int transferPercent)
        {
            if (workSpace == RuntimeContext.GetContext().currentWorkSpace && fileInfo != null)
            {
                // These spaces hold CommonFileInfo objects, the collection and recent spaces hold
                // CollectionFileInfo; any other space or a failed cast does nothing.
                if ((workSpace == WorkSpaceEnum.MYSPACE)
                    || workSpace == WorkSpaceEnum.OTHERSHARE_SUB
                    || workSpace == WorkSpaceEnum.MYSHARE_SUB
                    || workSpace == WorkSpaceEnum.COMPANY_SUBSPACE
                    )
                {
                    var doc = fileInfo as CommonFileInfo;
                    if (doc != null)
                    {
                        doc.transferPercent = transferPercent;
                        if (transferPercent >= 0 && transferPercent <= 100)
                        {
                            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.UpdateDownPercent);
                        }
                        else
                        {
                            doc.transferPercent = -1;
                        }
                    }
                }
                else if (workSpace == WorkSpaceEnum.COLLECTION ||
                    workSpace == WorkSpaceEnum.LASTERVISIT)
                {
                    var collectionFileInfo = fileInfo as CollectionFileInfo;
                    if (collectionFileInfo != null)
                    {
                        collectionFileInfo.transferPercent = transferPercent;
                        if (transferPercent >= 0 && transferPercent <= 100)
                        {
                            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.UpdateDownPercent);
                        }
                        else
                        {
                            collectionFileInfo.transferPercent = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. The flag argument is true only for
        /// download-to-open-without-delete requests, and the worker itself is passed as the last
        /// argument; the returned value becomes e.Result for the completion handler.
        /// </summary>
        void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = RequestHelper.DownLoadFile(FileId, OtherId, OwnerType, this.LocalPath, CommonUtils.GetMachineId(), this.TotalSize, this.versionType, requestType == DownLoadConstant.DOWN_REQTYPE_DOWNTOOPEN_DELNOT, false, this.backgroundWorker);
        }

        /// <summary>
        /// Only pausing is handled; resuming goes through Start. Clearing restartWhenDone cancels a
        /// pending restart. TransferStatus is not changed here, and the completion handler reads it
        /// to tell a pause from a cancel.
        /// </summary>
        public override void SetPause(bool isPause)
        {
            if (isPause)
            {
                backgroundWorker.CancelAsync();
                restartWhenDone = false;
            }
        }

        public override void TaskViewUpdateUI()
        {
            if (transferItem != null)
            {
                transferItem.TaskViewUpdateUI();
            }
        }

        /// <summary>
        /// 传输文件的fileInfo对象，方便更新当前的百分比
        /// </summary>
        public object FileInfo
        {
            get
            {
                return fileInfo;
            }
            set
            {
                fileInfo = value;
            }
        }
        private static readonly ILog log = LogManager.GetLogger(typeof(DownloadFileTask));
    }
}
