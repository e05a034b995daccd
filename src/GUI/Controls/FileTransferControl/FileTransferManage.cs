/*
 * Keeps the upload and download queues of file transfer tasks behind one shared instance, and
 * persists each queued task and each finished transfer through FileTransferDAO. A call to
 * StartOneNewUpTask or StartOneNewDownTask starts at most one NotBegin task on its side, and only
 * while no task on that side is Running. New tasks enter through AddUploadTask or AddDownloadTask,
 * or are rebuilt from stored rows by LoadFileTransferInfo at startup. A task that reports
 * Completed through RemoveTask waits in needRemoveTaskList until a timer takes the whole batch on
 * a worker thread, moves the finished tasks into the capped history, refreshes the view and starts
 * the next queued tasks. The pause flags, the connection flag and the task lists are shared
 * between UI-thread calls and that timer thread, so starting work is marshalled through
 * SynchronizingObject and the lists double as lock objects.
 */
using CloudBox.Context;
using CloudBox.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using CloudBox.DAO;
using CloudBox.Utils;

namespace CloudBox.GUI.Controls.FileTransferControl
{
    /// <summary>
    /// 文件传输任务管理类：记录传输单个文件的任务，管理传输的列表，暂停，开始，完成等状态
    /// </summary>
    public class FileTransferManage
    {
        //所有传输任务
        List<TransferTask> transferTaskList = new List<TransferTask>();
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(FileTransferManage));
        /// <summary>
        /// Upload tasks in the order they were added; StartOneNewUpTask scans from the front, so an
        /// earlier NotBegin task always starts before a later one.
        /// </summary>
        private List<TransferTask> uploadTaskList;//上传列表
        /// <summary>
        /// Rows for tasks added with startNow false, held in memory until StartUploadTask or
        /// StartDownloadTask writes them in one InsertTransferObject call and clears the list.
        /// </summary>
        private List<FileTransferObject> transferList;
        private List<TransferTask> downloadTaskList;//下载列表
        /// <summary>
        /// Finished-transfer history, newest first: new records are inserted at index 0 and the
        /// list is cut back to MAX_COMPLETECOUNT entries.
        /// </summary>
        private List<CompleteTask> completeTaskList = new List<CompleteTask>();
        /// <summary>
        /// Completed tasks handed over by RemoveTask and waiting for the timer tick, which copies
        /// and clears this list under its own lock before removing them as one batch.
        /// </summary>
        private List<TransferTask> needRemoveTaskList = new List<TransferTask>();
        private bool isAnalysisData = false;//正在解析文件
        /// <summary>
        /// While true, StartOneNewUpTask returns at once, so no queued upload can be started while
        /// PauseAllUpTask walks the list.
        /// </summary>
        private bool isUpPausing;//正在暂停上传
        /// <summary>
        /// Same role as isUpPausing for StartOneNewDownTask and PauseAllDownTask.
        /// </summary>
        private bool isDownPausing;//正在暂停下载

        /// <summary>
        /// The shared instance returned by Instance, created once when the type is first used.
        /// </summary>
        private static FileTransferManage instance = new FileTransferManage();

        /// <summary>
        /// Starts true and is changed only by SetConnectedState; while it is false neither
        /// StartOneNewUpTask nor StartOneNewDownTask starts anything.
        /// </summary>
        private bool netConnectedState = true;

        /// <summary>
        /// Set by the timer tick for the length of one batch so another Elapsed event arriving
        /// before the batch ends does nothing; RemoveTask clears it when it enables the timer
        /// again.
        /// </summary>
        private bool isRunning = false;
        /// <summary>
        /// Upper bound of completeTaskList, applied when history records are added and when history
        /// is loaded at startup, where stored rows beyond it are deleted.
        /// </summary>
        private int MAX_COMPLETECOUNT = 500;

        /// <summary>
        /// Drives timerTransferState_Tick; the constructor replaces the 500 ms given here with 3000
        /// ms, and the timer is enabled only by RemoveTask.
        /// </summary>
        private System.Timers.Timer transferTimer = new System.Timers.Timer(500);

        #region get/set

        /// <summary>
        /// 所有传输任务的列表
        /// </summary>
        public List<TransferTask> TransferTaskList
        {
            get { return transferTaskList; }
            set { transferTaskList = value; }
        }

        /// <summary>
        /// 上传列表
        /// </summary>
        public List<TransferTask> UploadTaskList
        {
            // The getter hands out the same list object this class locks on; replacing it through
            // the setter also changes which object later lock statements use.
            get { return uploadTaskList; }
            set { uploadTaskList = value; }
        }

        public List<FileTransferObject> TransferList
        {
            get { return transferList; }
            set { transferList = value; }
        }

        /// <summary>
        /// 下载列表
        /// </summary>
        public List<TransferTask> DownloadTaskList
        {
            get { return downloadTaskList; }
            set { downloadTaskList = value; }
        }

        /// <summary>
        /// 已完成列表
        /// </summary>
        public List<CompleteTask> CompleteTaskList
        {
            get { return completeTaskList; }
            set { completeTaskList = value; }
        }


        /// <summary>
        /// 是否正在解析文件数据
        /// </summary>
        public bool IsAnalysisData
        {
            set { isAnalysisData = value; }
            get { return isAnalysisData; }
        }
        #endregion

        public FileTransferManage()
        {
            // Overrides the 500 ms from the field initializer, so each Elapsed event comes 3000 ms
            // after the timer is enabled or after the previous event. With no SynchronizingObject
            // set on the timer itself, Elapsed is raised on a thread-pool thread.
            this.transferTimer.Interval = 3000;
            this.uploadTaskList = new List<TransferTask>();
            this.downloadTaskList = new List<TransferTask>();
            this.transferList = new List<FileTransferObject>();
            transferTimer.Elapsed += new System.Timers.ElapsedEventHandler(timerTransferState_Tick);
            // AutoReset keeps the timer firing every interval until the tick disables it or a
            // removal method stops it.
            transferTimer.AutoReset = true;
        }

        /// <summary>
        /// UI-thread object (the transfer view). Tasks are started on its thread, so their
        /// BackgroundWorker progress and completion run there too.
        /// </summary>
        public System.ComponentModel.ISynchronizeInvoke SynchronizingObject { get; set; }

        public static FileTransferManage Instance
        {
            get
            {
                return instance;
            }
        }

        public void StartUploadTask()
        {
            StartOneNewUpTask();
            CloudBoxHelper.SendMessage(true, eFrom.UpdateTransferView);
            // The rows buffered by adds with startNow false are written after the start attempt,
            // as one batch, and the buffer is emptied so they are not inserted again on the next
            // call.
            if (transferList.Count > 0)
            {
                lock (transferList)
                {
                    FileTransferDAO.InsertTransferObject(transferList);
                }
                transferList.Clear();
            }
        }

        public void StartDownloadTask()
        {
            // Same steps as StartUploadTask for the download side, except that any exception is
            // logged and swallowed; if the insert throws, Clear is skipped and the rows stay
            // buffered.
            try
            {
                StartOneNewDownTask();
                CloudBoxHelper.SendMessage(true, eFrom.UpdateTransferView);
                if (transferList.Count > 0)
                {
                    lock (transferList)
                    {
                        FileTransferDAO.InsertTransferObject(transferList);
                    }
                    transferList.Clear();
                }
            }
            catch(Exception ex)
            {
                log.Info(ex.Message, ex);
            }
        }
        /// <summary>
        /// 删除上传和下载已完成的任务
        /// </summary>
        private void RemoveCompleteItem()
        {
            // Walks each list from the last index down because RemoveTransferTask removes the task
            // from this same list, and going backwards keeps the unvisited indexes valid. A C#
            // lock is reentrant, so RemoveTransferTask may lock the same list again on this
            // thread. Completed and Cancelled tasks are both removed; only Completed ones reach
            // the history.
            lock (uploadTaskList)
            {
                for (int i = uploadTaskList.Count - 1; i >= 0; i--)
                {
                    TransferTask transferTask = uploadTaskList[i];
                    if (transferTask != null)
                    {
                        if (transferTask.TransferStatus == TransferStatusEnum.Completed || transferTask.TransferStatus == TransferStatusEnum.Cancelled)
                        {
                            RemoveTransferTask(transferTask, false);
                        }
                    }
                }
            }

            lock (downloadTaskList)
            {
                for (int i = downloadTaskList.Count - 1; i >= 0; i--)
                {
                    TransferTask transferTask = downloadTaskList[i];
                    if (transferTask != null)
                    {
                        if (transferTask.TransferStatus == TransferStatusEnum.Completed || transferTask.TransferStatus == TransferStatusEnum.Cancelled)
                        {
                            RemoveTransferTask(transferTask, false);
                        }
                    }
                }
            }
            //清除完进度条信息后更新上传下载的listview,且设置上传下载的暂停或开始按钮状态
            CloudBoxHelper.SendMessage(null, eFrom.UpdateTransferView);
        }

        public void RemoveTransferTask(TransferTask task, bool tryclose = true)
        {
            if (task == null) return;
            // Decided once before any state changes; any task that is not an upload is treated as
            // a download and cast to DownloadFileTask below, which throws if it is some other
            // type.
            bool isUpload = task.IsUploadFile();
            if (task.TransferStatus == TransferStatusEnum.Running)
            {
                task.SetPause(true);//通知进度条线程，取消传输
            }
            if (isUpload)
            {
                uploadTaskList.Remove(task);
            }
            else
            {
                downloadTaskList.Remove(task);
                DownloadFileTask downtask = (DownloadFileTask)task;
                // The file at LocalPath with this machine's id appended is deleted along with the
                // task; a failed delete is ignored so the removal still completes.
                string sourcePath = downtask.LocalPath + CommonUtils.GetMachineId();
                if (File.Exists(sourcePath))
                {
                    try
                    {
                        File.Delete(sourcePath);
                    }
                    catch 
                    {
                    }
                }

            }
            // The stored queue row is deleted for every removed task, whatever its status, so
            // LoadFileTransferInfo will not restore it on the next start.
            FileTransferDAO.DeleteFileTransferObject(task.Id);
            // Cancelled or unfinished tasks leave no history. IsValid is set to false once the
            // record is written, so removing the same task again does not produce a second history
            // entry.
            if (task.TransferStatus == TransferStatusEnum.Completed && task.IsValid)
            {
                CompleteTask finishTransfer = new CompleteTask();
                finishTransfer.FileId = task.FileId;
                finishTransfer.TransferType = task.TransferType;
                finishTransfer.FileSize = task.TotalSize;
                finishTransfer.TransferTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                finishTransfer.FileName = task.LocalPath;
                finishTransfer.TotalTime = task.TotalTime;
                finishTransfer.ParentIds = task.ParentIds;
                finishTransfer.ParentPaths = task.ParentPaths;
                finishTransfer.OwnerType = task.OwnerType;

                completeTaskList.Insert(0, finishTransfer);
                int count = completeTaskList.Count;
                // Example: with 500 records, the insert at index 0 makes 501 and RemoveAt(500)
                // drops the oldest, leaving 500. Only memory is trimmed here; the stored row stays
                // until LoadFileTransferInfo prunes it.
                if (count > this.MAX_COMPLETECOUNT)
                {
                    completeTaskList.RemoveAt(MAX_COMPLETECOUNT);
                }
                FileTransferDAO.InsertHisFileObject(finishTransfer);
                task.IsValid = false;
            }
            CloudBoxHelper.SendMessage(null, eFrom.UpdateTransferView);

            //上传下载都完成时停止定时器检测
            if (uploadTaskList.Count <= 0 && downloadTaskList.Count <= 0)
            {
                transferTimer.Stop();
            }
            else
            {
                // With tasks left on either side, both queues are asked to start their next
                // NotBegin task, so removing the running task lets the following one begin.
                StartOneNewUpTask();
                StartOneNewDownTask();
            }
        }

        /// <summary>
        /// Batch form of RemoveTransferTask used by the timer tick. It removes each task under its
        /// list's lock, deletes its stored row and writes a history record for completed valid
        /// tasks, but it neither deletes download files nor starts the next tasks; the tick does
        /// the starting afterwards.
        /// </summary>
        public void RemoveTransferTasks(List<TransferTask> tasks)
        {
            List<TransferTask> updata = new List<TransferTask>();
            List<TransferTask> downdata = new List<TransferTask>();
            List<CompleteTask> completeResult = new List<CompleteTask>();
            // Read once before the loop; it decides which one of the three collected lists is sent
            // to the view at the end.
            WorkSpaceEnum workspace = RuntimeContext.GetContext().currentWorkSpace;
            CompleteTask finishTransfer;
            foreach (TransferTask task in tasks) 
            {
                if (task.TransferStatus == TransferStatusEnum.Running)
                {
                    task.SetPause(true);
                }
                if (task.IsUploadFile())
                {
                    lock (uploadTaskList)
                    {
                        uploadTaskList.Remove(task);
                    }
                    updata.Add(task);
                }
                else
                {
                    lock (downloadTaskList)
                    {
                        downloadTaskList.Remove(task);
                    }
                    downdata.Add(task);
                }
                FileTransferDAO.DeleteFileTransferObject(task.Id);
                if (task.TransferStatus == TransferStatusEnum.Completed && task.IsValid)
                {
                    finishTransfer = new CompleteTask();
                    finishTransfer.FileId = task.FileId;
                    finishTransfer.TransferType = task.TransferType;
                    // A task whose ResultType is SecondTransfer is recorded with TransferType 2
                    // instead of the task's own value; RemoveTransferTask does not make this
                    // change.
                    if (task.ResultType == ResultTypeEnum.SecondTransfer)
                    {
                        finishTransfer.TransferType = 2;
                    }
                    finishTransfer.FileSize = task.TotalSize;
                    finishTransfer.TransferTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    finishTransfer.FileName = task.LocalPath;
                    finishTransfer.TotalTime = task.TotalTime;
                    finishTransfer.ParentIds = task.ParentIds;
                    finishTransfer.ParentPaths = task.ParentPaths;
                    finishTransfer.OwnerType = task.OwnerType;
                    completeTaskList.Insert(0, finishTransfer);                
                    int count = completeTaskList.Count;
                    if (count > this.MAX_COMPLETECOUNT)
                    {
                        completeTaskList.RemoveAt(MAX_COMPLETECOUNT);
                       
                    }
                    completeResult.Add(finishTransfer);
                    FileTransferDAO.InsertHisFileObject(finishTransfer);
                    task.IsValid = false;
                }
            }
            // Only the list that belongs to the workspace on screen is sent; in any other
            // workspace no UpdateTransferList message goes out, only the general view refresh
            // below.
            if (workspace == WorkSpaceEnum.FILE_UPLOAD)
            {
                CloudBoxHelper.SendFileOptMsg(updata.OfType<object>().ToList(), eFileOpt.UpdateTransferList);
            }
            else if (workspace == WorkSpaceEnum.FILE_DOWNLOAD)
            {
                CloudBoxHelper.SendFileOptMsg(downdata.OfType<object>().ToList(), eFileOpt.UpdateTransferList);
            }
            else if (workspace == WorkSpaceEnum.FILE_COMPLETE)
            {
                CloudBoxHelper.SendFileOptMsg(completeResult.OfType<object>().ToList(), eFileOpt.UpdateTransferList);
            }
            CloudBoxHelper.SendMessage(null, eFrom.UpdateTransferView);
            //上传下载都完成时停止定时器检测
            if (uploadTaskList.Count <= 0 && downloadTaskList.Count <= 0)
            {
                transferTimer.Stop();
            }
        }

        public void AddUploadTask(UploadFileTask task, bool startNow = true, bool saveTask = true, bool transferFirst = false)
        {
            task.SetPause(true);
            // Unlike AddDownloadTask there is no Contains check here, so adding the same upload
            // twice puts it in the list twice.
            uploadTaskList.Add(task);
            // With saveTask false nothing is written, which LoadFileTransferInfo relies on because
            // the row already exists. With startNow true the row is inserted at once; otherwise it
            // waits in transferList for StartUploadTask.
            if (saveTask)
            {
                FileTransferObject fileObject = new FileTransferObject();
                fileObject.SetUploadFileData(task);
                if (startNow)
                {
                    FileTransferDAO.InsertFileTransferObject(fileObject);
                }
                else
                {
                    this.transferList.Add(fileObject);
                }
            }
            if (transferFirst)
            {
                TransferFirst(task);
            }
            // With startNow false the task just waits in the queue until a later StartOneNewUpTask
            // or StartUploadTask call picks it up.
            if (startNow)
            {
                StartOneNewUpTask();
            }
        }

        public void AddDownloadTask(DownloadFileTask task, bool startNow = true, bool saveTask = true, bool transferFirst = false)
        {
            // Returns without any change when the list already holds the task by the task type's
            // equality, so no second row is stored either.
            if (downloadTaskList.Contains(task))
            {
                return;
            }
            downloadTaskList.Add(task);

            // Same storage rules as AddUploadTask: immediate insert with startNow, buffering in
            // transferList without it, and nothing at all when saveTask is false.
            if (saveTask)
            {
                FileTransferObject fileObject = new FileTransferObject();
                fileObject.SetDownloadFileData(task);
                if (startNow)
                {
                    FileTransferDAO.InsertFileTransferObject(fileObject);
                }
                else
                {
                    this.transferList.Add(fileObject);
                }
            }

            if (transferFirst)
            {
                TransferFirst(task, true);
            }
            if (startNow)
            {
                StartOneNewDownTask();
            }
        }

        public void UpdateTransferTask(string id,string executeSize,long totalTime)
        {
            // Does no lookup in the task lists; only the stored row for id is changed.
            FileTransferDAO.UpdateFileTransferObject(id, executeSize, totalTime);
        }

        /// <summary>
        /// 暂停所有的传输任务
        /// </summary>
        /// <param name="isUpload">是上传还是下载 true:上传，false:下载</param>
        public void PauseAllTask(bool isUpload)
        {
            // Dispatches to the upload or download variant; true means uploads.
            if (isUpload)
            {
                PauseAllUpTask();
                return;
            }
            PauseAllDownTask();
        }

        /// <summary>
        /// 开始所有的传输任务
        /// </summary>
        /// <param name="isUpload">是上传还是下载 true:上传，false:下载</param>
        public void StartAllTask(bool isUpload)
        {
            if (isUpload)
            {
                StartAllUpTask();
                return;
            }
            StartAllDownTask();
        }

        /// <summary>
        /// 暂停所有的上传任务
        /// </summary>
        public void PauseAllUpTask()
        {
            // The flag is raised only for the length of this loop, during which StartOneNewUpTask
            // returns at once.
            isUpPausing = true;
            lock (uploadTaskList)
            {
                foreach (TransferTask task in uploadTaskList)
                {
                    if (task != null)
                    {
                        // Running tasks are only asked to pause and keep their status here.
                        // NotBegin tasks move straight to Pause, so StartOneNewUpTask, which picks
                        // only NotBegin tasks, skips them. Tasks already paused or finished are
                        // left as they are.
                        if (task.TransferStatus == TransferStatusEnum.Running)
                        {
                            task.SetPause(true);
                            continue;
                        }
                        if (task.TransferStatus == TransferStatusEnum.NotBegin)
                        {
                            task.TransferStatus = TransferStatusEnum.Pause;
                            task.TaskViewUpdateUI();
                        }
                    }
                }
            }
            isUpPausing = false;
        }

        /// <summary>
        /// 开始所有的上传任务
        /// </summary>
        public void StartAllUpTask()
        {
            // Every paused task goes back to NotBegin, but the StartOneNewUpTask call below starts
            // only the first of them; each later one starts when a removal triggers the next
            // start.
            isUpPausing = false;
            lock (uploadTaskList)
            {
                foreach (TransferTask task in uploadTaskList)
                {
                    if (task != null && task.TransferStatus == TransferStatusEnum.Pause)
                    {
                        task.TransferStatus = TransferStatusEnum.NotBegin;
                        task.TaskViewUpdateUI();
                    }
                }
            }
            StartOneNewUpTask();
        }

        /// <summary>
        /// 暂停所有的下载任务
        /// </summary>
        public void PauseAllDownTask()
        {
            try
            {
                // Same rules as PauseAllUpTask. Here an exception is logged and swallowed, and
                // because the reset below sits inside the try, isDownPausing then stays true until
                // StartAllDownTask clears it.
                isDownPausing = true;
                lock (downloadTaskList)
                {
                    foreach (TransferTask task in downloadTaskList)
                    {
                        if (task != null)
                        {
                            if (task.TransferStatus == TransferStatusEnum.Running)
                            {
                                task.SetPause(true);
                                continue;
                            }
                            if (task.TransferStatus == TransferStatusEnum.NotBegin)
                            {
                                task.TransferStatus = TransferStatusEnum.Pause;
                                task.TaskViewUpdateUI();
                            }
                        }
                    }
                }
                isDownPausing = false;
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
        }

        /// <summary>
        /// 开始所有的下载任务
        /// </summary>
        public void StartAllDownTask()
        {
            // Same as StartAllUpTask for the download list and isDownPausing.
            isDownPausing = false;
            lock (downloadTaskList)
            {
                foreach (TransferTask task in downloadTaskList)
                {
                    if (task != null && task.TransferStatus == TransferStatusEnum.Pause)
                    {
                        task.TransferStatus = TransferStatusEnum.NotBegin;
                        task.TaskViewUpdateUI();
                    }
                }
            }
            StartOneNewDownTask();
        }

        /// <summary>
        /// 清除所有的任务记录
        /// </summary>
        public void ClearAllTask()
        {
            // Only the list of the workspace on screen is cleared: the upload list in FILE_UPLOAD
            // and the download list in every other workspace. The other list and its stored rows
            // stay untouched.
            if (RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.FILE_UPLOAD)
            {
                // As in RemoveTransferTask, the running task is told to stop before it leaves the list.
                uploadTaskList.ForEach(t => t.SetPause(true));
                uploadTaskList.Clear();
                FileTransferDAO.DeleteFileTransferList(true);
            }
            else
            {
                DownloadFileTask task;
                string sourcePath;
                foreach (TransferTask dTask in downloadTaskList)
                {
                    task = (DownloadFileTask)dTask;
                    task.SetPause(true);
                    // As in RemoveTransferTask, each download's file at LocalPath plus the machine
                    // id is deleted and delete failures are ignored. No cleared task leaves a
                    // history record.
                    sourcePath = task.LocalPath + CommonUtils.GetMachineId();
                    if (File.Exists(sourcePath))
                    {
                        try
                        {
                            File.Delete(sourcePath);
                        }
                        catch
                        {                            
                        }
                    }
                    FileTransferDAO.DeleteFileTransferList(false);
                }
                downloadTaskList.Clear();
            }
            //清除完进度条信息后更新上传下载的listview,且设置上传下载的暂停或开始按钮状态
            CloudBoxHelper.SendMessage(null, eFrom.UpdateTransferView);

            //上传下载都完成时停止定时器检测
            if (uploadTaskList.Count <= 0 && downloadTaskList.Count <= 0)
            {
                transferTimer.Stop();
            }
        }

        public void TransferFirst(TransferTask task, bool isUpload = true)
        {
        }

        /// <summary>
        /// 当上传开始暂停按钮点击后设置一下上传暂停按钮的状态同步
        /// </summary>
        private void SetBtnAllUppauseStatus()
        {
            // Sends true only when every non-null upload task is Pause, which includes an empty
            // list. Example: statuses Pause, Pause give true; Pause, Running stops at the second
            // task with false. Nothing is sent outside the upload workspace.
            if (RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.FILE_UPLOAD)
            {
                bool btnStartBalPause = true;
                foreach (TransferTask task in uploadTaskList)
                {
                    if (task != null)
                    {
                        if (task.TransferStatus != TransferStatusEnum.Pause)
                        {
                            btnStartBalPause = false;
                            break;
                        }
                    }
                }
                CloudBoxHelper.SendFileOptMsg(btnStartBalPause, eFileOpt.UpdateAllPauseBtn);
            }
        }

        /// <summary>
        /// Download counterpart of SetBtnAllUppauseStatus, sending only while the download
        /// workspace is on screen.
        /// </summary>
        private void SetBtnAllDownpauseStatus()
        {
            if (RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.FILE_DOWNLOAD)
            {
                bool btnStartBalPause = true;
                foreach (TransferTask task in downloadTaskList)
                {
                    if (task != null)
                    {
                        if (task.TransferStatus != TransferStatusEnum.Pause)
                        {
                            btnStartBalPause = false;
                            break;
                        }
                    }
                }
                CloudBoxHelper.SendFileOptMsg(btnStartBalPause, eFileOpt.UpdateAllPauseBtn);
            }
        }

        /// <summary>
        /// 开始一个新的上传任务
        /// </summary>
        public void StartOneNewUpTask()
        {
            // Calls from another thread are posted to the UI thread with BeginInvoke and return at
            // once, so the task is started on the thread that owns the view. Without a
            // SynchronizingObject the method runs on the calling thread, including the timer's
            // worker thread.
            if (SynchronizingObject != null && SynchronizingObject.InvokeRequired)
            {
                SynchronizingObject.BeginInvoke(new Action(StartOneNewUpTask), null);
                return;
            }
            if (!netConnectedState)
            {
                return;
            }
            if (isUpPausing)
            {
                return;
            }
            // tranningNum ends as 0 or 1 because the scan breaks at the first Running task; any
            // Running upload blocks a new start.
            int tranningNum = 0;
            if (!isUpPausing)
            {
                lock (uploadTaskList)
                {
                    foreach (TransferTask task in uploadTaskList)
                    {
                        if (task != null && task.TransferStatus == TransferStatusEnum.Running)
                        {
                            tranningNum++;
                            break;
                        }
                    }
                }
            }

            if (tranningNum == 0)
            {
                // Starts the first NotBegin task in list order and resets its ResultType after
                // Start returns; if no task is NotBegin, nothing starts.
                lock (uploadTaskList)
                {
                    foreach (TransferTask task in uploadTaskList)
                    {
                        if (task != null && task.TransferStatus == TransferStatusEnum.NotBegin)
                        {
                            task.Start();
                            task.ResultType = ResultTypeEnum.Unknow;
                            break;//如果开始一个传输任务，则跳出循环，否则一下子都开始传输了
                        }
                    }
                }

            }
            // The pause-all button state is refreshed even when nothing was started.
            SetBtnAllUppauseStatus();
        }

        /// <summary>
        /// 开始一个新的下载任务
        /// </summary>
        public void StartOneNewDownTask()
        {
            // Mirror of StartOneNewUpTask for the download list, using isDownPausing and
            // SetBtnAllDownpauseStatus.
            if (SynchronizingObject != null && SynchronizingObject.InvokeRequired)
            {
                SynchronizingObject.BeginInvoke(new Action(StartOneNewDownTask), null);
                return;
            }
            if (!netConnectedState)
            {
                return;
            }
            if (isDownPausing)
            {
                return;
            }
            int tranningNum = 0;
            if (!isDownPausing)
            {
                lock (downloadTaskList)
                {
                    foreach (TransferTask task in downloadTaskList)
                    {
                        if (task != null && task.TransferStatus == TransferStatusEnum.Running)
                        {
                            tranningNum++;
                            break;
                        }
                    }
                }
            }
            if (tranningNum == 0)
            {
                lock (downloadTaskList)
                {
                    foreach (TransferTask task in downloadTaskList)
                    {
                        if (task != null && task.TransferStatus == TransferStatusEnum.NotBegin)
                        {
                            task.Start();
                            task.ResultType = ResultTypeEnum.Unknow;
                            break;
                        }
                    }
                }

            }
            SetBtnAllDownpauseStatus();
        }

        public void SetConnectedState(bool connected)
        {
            // Going offline only blocks new starts; running tasks are not paused here. Coming back
            // online tries to start one task on each side.
            this.netConnectedState = connected;
            if (connected)
            {
                this.StartOneNewUpTask();
                this.StartOneNewDownTask();
            }
        }

        public int GetTaskCount()
        {
            // Counts transferTaskList, not the upload or download lists.
            return this.transferTaskList.Count;
        }

        public int GetCompleteTaskCount()
        {
            return this.completeTaskList.Count;
        }

        /// <summary>
        /// 清空已完成列表
        /// </summary>
        public void ClearCompleteRecord()
        {
            // Empties the history both in memory and in its stored table.
            this.completeTaskList.Clear();
            FileTransferDAO.DeleteAllData(FileTransferDAO.TABLE_FILETRANSFERHIS_INFO);
       }

        /// <summary>
        /// Removes the first in-memory record with the same Id and breaks right away, because
        /// continuing the foreach after Remove would throw on the changed list. The stored row is
        /// deleted by Id even when no in-memory record matched.
        /// </summary>
        private void ClearCompleteRecord(CompleteTask completeTask)
        {
            if (completeTask != null)
            {
                foreach (CompleteTask task in completeTaskList)
                {
                    if (task.Id.Equals(completeTask.Id))
                    {
                        completeTaskList.Remove(task);
                        break;
                    }
                }
                FileTransferDAO.DeleteHisFileObject(completeTask.Id);
            }
        }

        /// <summary>
        /// app启动初始化传输列表
        /// </summary>
        public bool LoadFileTransferInfo()
        {
            try
            {
                // At most MAX_COMPLETECOUNT records are kept, in the order the DAO returns them,
                // and every stored record past that index is deleted. Example: 520 rows keep
                // indexes 0 to 499 and delete the 20 at 500 to 519.
                List<CompleteTask> hisList = FileTransferDAO.SearchAllCompleteTask();
                int dataCount = hisList.Count;
                int hisDataSize = Math.Min(this.MAX_COMPLETECOUNT, dataCount);
                for (int c = 0; c < hisDataSize; c++)
                {
                    this.CompleteTaskList.Add(hisList[c]);
                }
                if (hisList.Count > this.MAX_COMPLETECOUNT)
                {
                    for (int d = this.MAX_COMPLETECOUNT; d < hisList.Count; d++)
                    {
                        FileTransferDAO.DeleteHisFileObject(hisList[d].Id);
                    }
                }
                //add filetransfer
                List<FileTransferObject> dataList = FileTransferDAO.SearchAllFileObject();
                // Stored queue rows become live tasks again, unless a task with the same Id is
                // already in either list.
                foreach (FileTransferObject task in dataList)
                {
                    if (!IsContainTask(task.Id))
                    {
                        if (task.IsUploadFile())
                        {
                            UploadFileTask tmpTask = new UploadFileTask(task.LocalPath,task.WorkSpace);
                            tmpTask.Id = task.Id;
                            tmpTask.FileId = task.FileId;
                            // A stored TransStatus of true comes back as NotBegin and false as
                            // Pause; UpdateTaskStaus writes true for every status except Pause, so
                            // paused tasks stay paused across a restart.
                            tmpTask.TransferStatus = task.TransStatus ? TransferStatusEnum.NotBegin : TransferStatusEnum.Pause;
                            // The stored executed size is restored as LastExecuteSize, which
                            // UpdateTaskStaus combines with the task's ExecuteSize when it saves
                            // progress.
                            tmpTask.LastExecuteSize = Convert.ToInt64(task.ExecuteSize);
                            tmpTask.Execute(task.ParentId, task.ParentPath);
                            tmpTask.TotalTime = task.TotalTime;
                            // Added with startNow and saveTask false: the row already exists, so
                            // nothing is written or buffered, and starting waits until every row
                            // is loaded.
                            this.AddUploadTask(tmpTask, false, false);
                        }
                        else if (task.IsDownloadFile())
                        {
                            DownloadFileTask tmpTask = new DownloadFileTask(task.LocalPath,task.WorkSpace);
                            tmpTask.Id = task.Id;
                            tmpTask.OtherId = task.OtherId;
                            tmpTask.FileId = task.FileId;
                            tmpTask.TotalSize = task.TotalSize;
                            tmpTask.TransferStatus = task.TransStatus ? TransferStatusEnum.NotBegin : TransferStatusEnum.Pause;
                            tmpTask.LastExecuteSize = Convert.ToInt64(task.ExecuteSize);
                            tmpTask.Execute(task.OtherId, task.FileId, task.TotalSize, false);
                            this.AddDownloadTask(tmpTask, false, false);
                        }
                    }
                }
                Thread.Sleep(500);
                // Returns true when any restored task exists. Both sides are started from here.
                if (uploadTaskList.Count > 0)
                {
                    this.StartOneNewUpTask();
                }
                if (this.downloadTaskList.Count > 0)
                {
                    this.StartOneNewDownTask();
                    // Once any download task exists the method returns true without looking at
                    // uploads; otherwise the result is whether the upload list is non-empty.
                    return true;
                }
                return uploadTaskList.Count > 0;
            }
            catch (Exception ex)
            {
                // Any failure is logged at Debug level and reported as false; tasks added before
                // the failure stay in the lists.
                log.Debug(ex.Message,ex);
                return false;
            }
        }

        /// <summary>
        /// Linear search by Id over both lists; the static String.Equals compares ordinally and
        /// accepts null on either side.
        /// </summary>
        private bool IsContainTask(string taskId)
        {
            lock (uploadTaskList)
            {
                foreach (TransferTask task in uploadTaskList)
                {
                    if (String.Equals(task.Id, taskId))
                    {
                        return true;        
                    }
                }
            }
            lock (downloadTaskList)
            {
                foreach (TransferTask task in downloadTaskList)
                {
                    if (String.Equals(task.Id, taskId))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs on the timer's thread-pool thread and handles one batch at a time. Completions
        /// queued during the 500 ms wait become part of the same batch, because the copy is taken
        /// only after the wait.
        /// </summary>
        private void timerTransferState_Tick(object sender, EventArgs e)
        {
            // isRunning keeps overlapping Elapsed events from processing together; a tick that
            // finds the list empty does nothing and leaves the timer enabled.
            if (!isRunning && needRemoveTaskList.Count > 0)
            {
                isRunning = true;
                System.Threading.Thread.Sleep(500);
                //使用线程保证该值可执行完后发送任务列表给客户端代码
                List<TransferTask> tasks;
                lock (needRemoveTaskList)
                {
                    //移交副本数据到otherlist，并清空needRemoveTaskList
                    tasks = new List<TransferTask>(needRemoveTaskList);
                    needRemoveTaskList.Clear();
                }
                try
                {
                    // Any exception from removing or restarting is swallowed, so the finally block
                    // still clears isRunning and checks the queue.
                    RemoveTransferTasks(tasks);
                    SetBtnAllUppauseStatus();
                    SetBtnAllDownpauseStatus();
                    //判断是否处于联网
                    if (netConnectedState)
                    {
                        this.StartOneNewUpTask();
                        this.StartOneNewDownTask();
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    isRunning = false;
                    // Turning the timer off after a batch when nothing else is queued makes it
                    // fire once per batch even though AutoReset is true. RemoveTask enables it
                    // again when the next completed task arrives.
                    lock (needRemoveTaskList)
                    {
                        if (needRemoveTaskList.Count == 0)
                        {
                            transferTimer.Enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only tasks reporting Completed are queued for removal; a task in any other status stays
        /// where it is. Either way the queues are then asked to start their next task.
        /// </summary>
        public void RemoveTask(TransferTask task)
        {
            try
            {
                if (task != null)
                {
                    if (task.TransferStatus == TransferStatusEnum.Completed)
                    {
                        lock (needRemoveTaskList)
                        {
                            needRemoveTaskList.Add(task);
                            // The timer is enabled under the same lock the tick holds when it
                            // disables it, so a task added here is either seen by that check or
                            // turns the timer back on.
                            if (!transferTimer.Enabled)
                            {
                                isRunning = false;
                                transferTimer.Enabled = true;
                            }
                        }
                    }
                }

                //判断是否处于联网
                if (netConnectedState)
                {
                    // A Completed task stays in its list until the tick removes it, but it no
                    // longer counts as Running, so the next NotBegin task can start right away.
                    this.StartOneNewUpTask();
                    this.StartOneNewDownTask();
                }
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
            }
        }


        /// <summary>
        /// 更新任务 状态
        /// </summary>
        /// <param name="task"></param>
        public void UpdateTaskStaus(TransferTask task)
        {
            // The queued instance is found by Id in the list for the task's direction and takes
            // the passed task's status; nothing changes if no Id matches.
            if (task.IsUploadFile())
            {
                foreach (TransferTask tmpTask in uploadTaskList)
                {
                    if (tmpTask.Id.Equals(task.Id))
                    {
                        tmpTask.TransferStatus = task.TransferStatus;
                        // isPause is true for every status except Pause; this is the TransStatus
                        // flag that LoadFileTransferInfo reads back as NotBegin.
                        bool isPause = task.TransferStatus == TransferStatusEnum.Pause ? false : true;
                        FileTransferDAO.UpdateFileTransStatus(task.Id, isPause, (task.ExecuteSize+task.LastExecuteSize).ToString(), task.TotalTime);
                        break;
                    }
                }
            }
            else
            {
                foreach (TransferTask tmpTask in downloadTaskList)
                {
                    if (tmpTask.Id.Equals(task.Id))
                    {
                        tmpTask.TransferStatus = task.TransferStatus;
                        bool isPause = task.TransferStatus == TransferStatusEnum.Pause ? false : true;
                        FileTransferDAO.UpdateFileTransStatus(task.Id, isPause, (task.ExecuteSize + task.LastExecuteSize).ToString(), task.TotalTime);
                        break;
                    }
                }
            }
        }
    }

}
