/*
 * Uploads one local file to a chosen parent folder on a background worker and mirrors the upload's
 * progress and outcome onto a transfer-list view. Execute records the target and the file size and
 * wires the worker. Start launches the worker, whose DoWork hands the whole upload to
 * RequestHelper.UploadFile. Progress reports then update byte counts, elapsed time and the view,
 * and the completion handler maps the server result to a task status. Start, SetPause and the
 * completion handler share the restartWhenDone flag, so a Start that arrives while a paused run
 * winds down is replayed once that run ends. After a success, a failure or an exception,
 * completion asks the transfer manager to start another upload.
 */
using CloudBox.Context;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace CloudBox.GUI.Controls.FileTransferControl
{
    /// <summary>
    /// 上传文件任务
    /// </summary>
    public class UploadFileTask : TransferTask
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(UploadFileTask));

        /// <summary>
        /// Created in Execute and used by Start and SetPause, so Execute must run first.
        /// </summary>
        private BackgroundWorker backgroundWorker;

        /// <summary>
        /// Name sent with the upload; empty when the local file did not exist at Execute time.
        /// </summary>
        private string fileName;

        /// <summary>
        /// The view cast to FileTransferItem; null when SetTaskView got another kind of control or
        /// was never called, and then the progress and UI updates skip the view.
        /// </summary>
        private FileTransferItem transferItem;

        private string parentId;

        /// <summary>
        /// 父节点所有父节点id
        /// </summary>
        private string parentPath;

        public string ParentId
        {
            get
            {
                return this.parentId;
            }
            set
            {
                this.parentId = value;
            }
        }

        public string ParentPath
        {
            get
            {
                return this.parentPath;
            }
            set
            {
                this.parentPath = value;
            }
        }

        /// <summary>
        /// 已上传耗时
        /// </summary>
        private double uploadedSecond;

        private long uploadedData;

        /// <summary>
        /// Moment the current run began; every progress report measures its elapsed seconds from
        /// here.
        /// </summary>
        private DateTime startTime = DateTime.Now;
        /// <summary>
        /// TotalTime when this run started.
        /// </summary>
        private long totalTimeAtStart;

        /// <summary>
        /// Bytes sent since the last 10 MB checkpoint; it goes back to zero each time that
        /// checkpoint refreshes the list and saves the task record.
        /// </summary>
        private long returnSize;

        /// <summary>
        /// Set when Start comes while a paused run is still ending; that run's completion starts again.
        /// </summary>
        private bool restartWhenDone;

        public double UploadedSecond
        {
            get
            {
                return this.uploadedSecond;
            }
            set
            {
                this.uploadedSecond = value;
            }
        }

        public long UploadedData
        {
            get
            {
                return this.uploadedData;
            }
            set
            {
                this.uploadedData = value;
            }
        }

        public UploadFileTask(string filePath, WorkSpaceEnum space)
        {
            this.TransferType = 0;
            this.LocalPath = filePath;
            this.OwnerType = (int)space;
            if (space == WorkSpaceEnum.COMPANY_SUBSPACE)
            {
                this.OwnerType = 1;
            }
            else if (space == WorkSpaceEnum.OTHERSHARE_SUB)
            {
                //其他共享子目录传输类型
                this.OwnerType = 2;
            }
            else if (space == WorkSpaceEnum.MY_SHARE || space == WorkSpaceEnum.MYSHARE_SUB)
            {
                this.OwnerType = 0;
            }
        }

        public override void SetTaskView(Control taskView)
        {
            this.TaskView = taskView;
            this.transferItem = taskView as FileTransferItem;
        }

        /// <summary>
        /// Stores the target folder and builds and wires the worker. A missing local file gives
        /// TotalSize 0 and an empty name instead of an exception.
        /// </summary>
        public void Execute(string parentId, string parentPath = "")
        {
            this.parentId = parentId;
            this.parentPath = parentPath;
            FileInfo fileInfo = new FileInfo(LocalPath);
            this.TotalSize = fileInfo.Exists ? fileInfo.Length : 0;
            this.fileName = fileInfo.Exists ? fileInfo.Name : "";

            this.backgroundWorker = new BackgroundWorker();
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
        }

        /// <summary>
        /// Called before Execute, reading IsBusy on the null worker throws, and the catch below
        /// marks the task Cancelled.
        /// </summary>
        public override void Start()
        {
            try
            {
                this.startTime = DateTime.Now;
                // Snapshot, so that each progress report can add this run's elapsed time to the
                // time spent in earlier runs.
                this.totalTimeAtStart = this.TotalTime;
                // A new run counts its bytes afresh; the worker reports the resume offset as LastExecuteSize.
                ExecuteSize = LastExecuteSize = 0;
                this.TransferStatus = TransferStatusEnum.Running;
                this.TaskViewUpdateUI();
                // RunWorkerAsync throws if the worker is already running, so a second Start only
                // refreshes the status and the view, and the run starts again when the old one ends.
                restartWhenDone = this.backgroundWorker.IsBusy;
                if (!this.backgroundWorker.IsBusy)
                {
                    this.backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception)
            {
                this.TransferStatus = TransferStatusEnum.Cancelled;
                this.TaskViewUpdateUI();
            }
        }

        /// <summary>
        /// 任务进度改变
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // With code 2 the state is an absolute resume offset; with any other code it is a
                // byte count added to the running totals.
                long executeSize = CommonUtils.ObjToInt64(e.UserState);
                int percent = e.ProgressPercentage;//0-传输数值，1-完成传输, 2-更新传输字段

                //更新已传输数据量
                if (percent == 2)
                {
                    this.LastExecuteSize = executeSize;
                    CloudBoxHelper.SendFileOptMsg(null, eFileOpt.UpdateLastSize);
                }
                else
                {
                    this.ExecuteSize += executeSize;
                }

                TimeSpan timeSpan = DateTime.Now - this.startTime;
                // Example: 30 s from earlier runs and 12.7 s since Start give a TotalTime of 30 +
                // 12 = 42, because the cast drops the fraction.
                this.uploadedSecond = timeSpan.TotalSeconds;
                // TotalTime is the time of the earlier runs plus the time elapsed since Start.
                this.TotalTime = this.totalTimeAtStart + (long)uploadedSecond;
                if (this.transferItem != null)
                {
                    if (percent != 2)
                    {
                        // Offset updates are left out, so only freshly sent bytes count toward the
                        // 10 MB checkpoint.
                        returnSize += executeSize;
                    }
                    // Truncates to two decimals: 12.3456 s becomes 1234 / 100.0 = 12.34.
                    transferItem.ExecuteSecond = (int)(this.uploadedSecond * 100) / 100.0;

                    transferItem.ExecuteSize = this.ExecuteSize;

                    transferItem.LastExecuteSize = this.LastExecuteSize;

                    //判断任务栏类型，仅更新进度条
                    if (RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.FILE_UPLOAD)
                    {
                        // The bar moves and the checkpoint is checked only while the upload list
                        // is the current workspace, although returnSize keeps growing elsewhere.
                        // With 4 MB reports, the third brings returnSize to 12 MB, which is over
                        // 10,485,760 bytes. The list is then refreshed, the task record is saved
                        // with the sent bytes plus the offset, and the counter is reset. This does
                        // not happen when the result type is SecondTransfer.
                        transferItem.SetProgressChanged(executeSize, this.ResultType);
                        //更新返回值大于10MB时再更新一次进度值
                        if (returnSize > 10 * 1024 * 1024 && this.ResultType != ResultTypeEnum.SecondTransfer)
                        {
                            CloudBoxHelper.SendFileOptMsg(new Object[] { this.uploadedSecond, this }, eFileOpt.UpdateProgressValue);
                            returnSize = 0;
                            //每10MB数据更新一次任务栏表
                            FileTransferManage.Instance.UpdateTransferTask(this.Id, (this.ExecuteSize + this.LastExecuteSize).ToString(), this.TotalTime);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Only a pause does anything, and SetPause(false) is ignored. CancelAsync only requests
        /// cancellation, so the run ends later; clearing restartWhenDone stops an earlier Start
        /// from relaunching it.
        /// </summary>
        public override void SetPause(bool isPause)
        {

            if (isPause)
            {
                this.backgroundWorker.CancelAsync();
                restartWhenDone = false;
            }
        }

        /// <summary>
        /// 更新任务UI
        /// </summary>
        public override void TaskViewUpdateUI()
        {
            if (transferItem != null)
            {
                transferItem.TaskViewUpdateUI();
            }
        }


        /// <summary>
        /// 任务完成后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A Start that arrived while this run was still ending is replayed here. That skips
            // the result handling below and the start of another queued upload.
            if (restartWhenDone)
            {
                Start();
                return;
            }
            bool success = false;
            string msg = "";
            WorkSpaceEnum space = RuntimeContext.GetContext().currentWorkSpace;
            try
            {
                // If DoWork threw, reading Result throws, and the catch below pauses the task with
                // that message.
                ResultResponse result = (ResultResponse)e.Result;
                if (result == null)
                {
                    // A null result leaves the status unchanged and does not start another queued
                    // upload.
                    return;
                }
                success = result.success;
                msg = result.msg;
                //第二次秒传
                this.ResultType = result.resultType;

                // A cancelled run becomes Cancelled unless it was paused. Like the pause case just
                // below, it returns before another upload is started.
                if (e.Cancelled)
                {
                    if (this.TransferStatus == TransferStatusEnum.Pause)
                    {
                        this.TransferStatus = TransferStatusEnum.Pause;
                    }
                    else
                    {
                        this.TransferStatus = TransferStatusEnum.Cancelled;
                    }
                    TaskViewUpdateUI();
                    return;
                }

                //暂停终止
                if (this.TransferStatus == TransferStatusEnum.Pause)
                {
                    //只显示UI，不处理业务层任务
                    TaskViewUpdateUI();
                    return;
                }

                if (success)
                {
                    TransferStatus = TransferStatusEnum.Completed;
                    //success send Msg
                    if (result.data != null && result.data is JObject)
                    {
                        //刷新文件列表
                        JObject jObject = (JObject)result.data;
                        //true表示秒传成功,data数据与usedFileId生成的数据相同
                        //取出该添加的文件ID（父Id），刷新其在全路径已打开的文件
                        int versionNum = CommonUtils.ObjToInt32(jObject["versionNum"]);
                        // A version number above 1 means an existing file got new content, so the
                        // task takes the source version's id; otherwise it takes the new file's
                        // id.
                        if (versionNum > 1)
                        {
                            //文件内容更新(需要特殊显示，考虑文件名变化情况)
                            this.FileId = CommonUtils.ObjToString(jObject["versionSourceId"]);
                        }
                        else
                        {
                            //新增加文件
                            this.FileId = CommonUtils.ObjToString(jObject["id"]);
                        }
                        this.ParentIds = CommonUtils.ObjToString(jObject["parentIds"]);
                        this.ParentPaths = CommonUtils.ObjToString(jObject["filePath"]);
                        this.OwnerType = CommonUtils.ObjToInt32(jObject["ownerType"]);
                        // The file list is refreshed only when the upload's owner type matches the
                        // current workspace, or when a company upload (owner type 1) is viewed
                        // from the company subspace.
                        if (this.OwnerType == (int)space || (this.OwnerType == 1 && space == WorkSpaceEnum.COMPANY_SUBSPACE))
                        {
                            CloudBoxHelper.SendFileOptMsg(parentId, eFileOpt.UpdateList_Delay);
                        }
                        // The task leaves the transfer list only when the success result carries a
                        // JSON object.
                        FileTransferManage.Instance.RemoveTask(this);
                    }
                }
                else
                {
                    if (result.data != null)
                    {
                        string resultCode = CommonUtils.ObjToString(result.data);
                        // When the not-logged-in message comes with this result code, a logout
                        // message is broadcast.
                        if (result.msg.Equals("未登录") && resultCode.Equals("20000006"))
                        {
                            CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
                        }
                    }

                    this.failReason = msg;
                    // A failure is kept as Pause rather than a separate failed state, with the
                    // server message as the reason, so Start can run it again. The view is
                    // refreshed only when the upload workspace is current.
                    this.TransferStatus = TransferStatusEnum.Pause;
                    if (space == WorkSpaceEnum.FILE_UPLOAD)
                    {
                        this.TaskViewUpdateUI();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception while handling the result becomes Cancelled if the run was
                // cancelled and Pause otherwise. Its message becomes the fail reason and is
                // logged.
                this.TransferStatus = e.Cancelled ? TransferStatusEnum.Cancelled : TransferStatusEnum.Pause;
                this.failReason = ex.Message;
                this.TaskViewUpdateUI();
                log.Info(ex.Message, ex);
            }
            //完成后自动开始其他任务，无论成败
            FileTransferManage.Instance.StartOneNewUpTask();
        }

        /// <summary>
        /// Runs on a thread-pool thread, and its return value becomes the completion handler's
        /// e.Result. The worker is passed along, and that is the only route by which the progress
        /// handler above can receive its reports.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            //多线程断点上传
            e.Result = RequestHelper.UploadFile(this.OwnerType, this.LocalPath, this.fileName, this.parentId, this.parentPath, false, backgroundWorker);
        }
    }
}
