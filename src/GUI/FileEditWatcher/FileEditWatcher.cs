/*
 * Tracks local copies of cloud files opened for editing and decides, on a 10-second timer, whether
 * each one should be uploaded, unlocked or dropped. A FileSystemWatcher on
 * DirectoryUtils.CLOUDBOX_TEMP marks the matching task IsValid when a file changes, and
 * timerCheck_Tick hands every IsValid task to DealwithTask. DealwithTask compares the file's size
 * and timestamps with those stored on the task and passes code 0 (changed) or 1 (unchanged but
 * locked) to CloudBoxHelper.SendFileWatchMsg. ReceiveParam, subscribed to
 * CloudBoxHelper.fileWatchSend, turns the same two codes into UploadFile or UnlockFile. Tasks live
 * in the shared taskList, guarded by lock(taskList) in the add, remove and find methods; the timer
 * stops when the list empties and AddFileEditTask restarts it.
 */
#region Using Derivatives
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Web;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using CloudBox.Utils;
using CloudBox.GUI;
using log4net;
using CloudBox.GUI.FileEditWatcher;
using CloudBox.Helpers;
#endregion

namespace CloudBox.GUI.FileEditWatcher
{
    public class FileEditWatcher
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(FileEditWatcher));
        private bool isChecking = false;
        private static FileEditWatcher instance = null;
        public static FileEditWatcher Instance
        {
            get 
            {
                // Built on first read; constructing it starts the timer and the temp-folder
                // watcher.
                if (instance == null)
                {
                    instance = new FileEditWatcher();
                }
                return instance; 
            }
            set { instance = value; }
        }
        /// <summary>
        /// CreateTask never adds to this list; in the shown code only AddFileEditTask puts tasks
        /// here.
        /// </summary>
        private List<FileEditTask> taskList = new List<FileEditTask>();
       
        public List<FileEditTask> TaskList
        {
            get { return taskList; }
            set { taskList = value; }
        }
        /// <summary>
        /// Interval is in milliseconds, so 10000 is 10 seconds; with no SynchronizingObject,
        /// Elapsed runs on a thread-pool thread, not the UI thread.
        /// </summary>
        private System.Timers.Timer checkTimer = new System.Timers.Timer(10000);
        public FileSystemWatcher fileSystemWatcher = new FileSystemWatcher();
        public FileEditWatcher()
        {
            // All steps share one try, so an exception from SetupFileSystemWatcher also skips the
            // fileWatchSend subscription, and nothing is logged.
            try
            {
                this.checkTimer.Interval = 10000;
                checkTimer.Elapsed += new ElapsedEventHandler(timerCheck_Tick);
                checkTimer.AutoReset = true;
                checkTimer.Enabled = true;
                SetupFileSystemWatcher(DirectoryUtils.CLOUDBOX_TEMP, "*.*");
                CloudBoxHelper.fileWatchSend += new SendFileWatcher(ReceiveParam);
            }
            catch (Exception)
            {
            }
        }
        #region CheckTask
        /// <summary>
        /// Raising is switched off while the watcher is configured and switched back on at the end.
        /// Each call adds another Changed handler, so a second call would run OnChanged twice per
        /// event. Only Changed is subscribed, so creations, renames and deletions do not reach
        /// OnChanged.
        /// </summary>
        public  void SetupFileSystemWatcher(string watchPath, string filter)
        {
            fileSystemWatcher.Path = watchPath;
            fileSystemWatcher.Filter = filter;
            fileSystemWatcher.Changed += new FileSystemEventHandler(OnChanged);
            fileSystemWatcher.EnableRaisingEvents = false;
            fileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes
                                | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime
                                | NotifyFilters.Security;
            fileSystemWatcher.IncludeSubdirectories = true;
            fileSystemWatcher.EnableRaisingEvents = true;
        }
        private void OnChanged(object source, FileSystemEventArgs e)
        {
            string path = e.FullPath;

            // A change event can arrive after the path is already gone, so only paths that still
            // exist are looked up.
            if (File.Exists(path)||Directory.Exists(path))
            {
                // If file is adding by cloudbox,ignore,else check it  
                if (!CommonUtils.isHidden(path))
                {
                    // Matches by exact string, so a task's LocalPath must be the same full path
                    // form that the watcher reports.
                    FileEditTask task = FindTask(path);
                    if (task != null)
                    {
                        // Only flags the task; the upload or unlock decision waits for the next
                        // timer tick.
                        task.IsValid = true;
                    }
                }
            }
        }
        
        public FileEditTask CreateTask(string localPath, string srcName, WorkSpaceEnum sp, string parentId, string parentPath, string fileId)
        {
            FileEditTask task = null;
            task = FindTask(localPath,  fileId);
            if (task != null)
            {
                // A task that is waiting to be checked, uploading, or whose file is still open
                // gives null, which tells the caller not to start a new edit.
                if (task.IsValid || task.IsUploading||CommonUtils.FileIsOpened(task.LocalPath))
                {
                    return null;
                }
                else
                {
                    // localPath and fileId already equal the stored values because FindTask
                    // matched on them; the remaining fields are refreshed.
                    task.LocalPath = localPath;
                    task.UploadWorkSpace = sp;
                    task.ParentId = parentId;
                    task.ParentPath = parentPath;
                    task.FileId = fileId;
                }
            }
            
            if (task == null)
            {
                task = new FileEditTask(localPath, srcName, sp, parentId, parentPath, fileId);
            }
            return task;
        }

        private void ReceiveParam(object sender, object msg)
        {
            // msg must be a boxed int; codes other than 0 and 1 are ignored.
            int msgType = (int)msg;
            switch (msgType)
            {
                
                case 0://文件改变
                    FileEditTask task1 = sender as FileEditTask;
                    // Skips a second upload while one is already running for this task.
                    if (!task1.IsUploading)
                    {
                        task1.UploadFile();
                    }
                    break;
                case 1://文件未改变，在本地缓存中释放文件锁
                    FileEditTask task2 = sender as FileEditTask;
                    task2.UnlockFile();
                    break;
            }
        }
        #endregion
        #region FileSystemWatcher

        private void timerCheck_Tick(Object sender, EventArgs e)
        {
            try
            {
                // With AutoReset on, ticks can overlap, because RemoveFileEditTask waits 5 seconds
                // per deleted file; the flag makes an overlapping tick do nothing.
                if (!isChecking)
                {
                    isChecking = true;
                    // Runs from the end because DealwithTask can remove the current task, and
                    // removing index i leaves the indices below it unchanged.
                    for (int i = taskList.Count - 1; i >= 0; i--)
                    {
                        FileEditTask task = taskList[i];
                        if (task == null)
                        {
                            taskList.RemoveAt(i);
                        }
                        else
                        {
                            if (task.IsValid)
                            {
                                DealwithTask(task);
                            }
                        }
                    }
                    isChecking = false;
                }
            }
            catch (Exception)
            {
                // Clears the flag so a failed tick does not block every later one.
                isChecking = false;
            }
            
        }

        

        private void DealwithTask(FileEditTask task)
        {
            if (task.IsReadOnly)
            {
              RemoveFileEditTask(task);
              return;
            }
            if (File.Exists(task.LocalPath))
            {
                // IsValid stays true, so the open file is checked again on each tick until it is
                // closed.
                if (CommonUtils.FileIsOpened(task.LocalPath))
                {
                    task.OccupyedWhenOpen = true;
                    return;
                }
                // 文件发生变化
                if (FileChanged(task))
                {
                    CloudBoxHelper.SendFileWatchMsg(task, 0);
                }//文件未发生改变，本地释放文件
                else
                {
                    // An unchanged file without a lock stays in the list with IsValid false until
                    // another change event.
                    if (CommonUtils.IsLockFile(task.LocalPath))
                    {
                        CloudBoxHelper.SendFileWatchMsg(task, 1);
                        RemoveFileEditTask(task);
                    }
                }
                // Reached for changed and unchanged files; a changed file is checked again only
                // after the watcher reports a new change.
                task.IsValid = false;
            }
            else
            {//文件已被删除
                RemoveFileEditTask(task);
            }
        }
        /// <summary>
        /// 判断本地文件是否发生变化
        /// 先判断文件的修改时间，
        /// 再判断文件的大小
        /// </summary>
        /// <returns></returns>
        bool FileChanged(FileEditTask task)
        {
            // If the file disappears after DealwithTask's File.Exists check, Length throws and
            // timerCheck_Tick's catch ends the tick.
            FileInfo fileInfo = new FileInfo(task.LocalPath);
            long currentFileSize = fileInfo.Length;
            string currentLocalCreationTime = CommonUtils.DateTimeConvert(fileInfo.CreationTime);
            string currentLocalLastWriteTime = CommonUtils.DateTimeConvert(fileInfo.LastWriteTime);

            // Any one difference counts as a change: 1024 bytes before and after, with the same
            // creation time but a new last-write string, returns true. The timestamps are compared
            // as CommonUtils.DateTimeConvert strings, so the stored task values must use that same
            // format.
            if (currentFileSize.Equals(task.FileSize) 
                && string.Equals(currentLocalCreationTime, task.LocalCreationTime)
                && string.Equals(currentLocalLastWriteTime, task.LocalLastWriteTime))
            {
                return false;
            }
            return true;
        }

        #endregion

        #region taskList 操作
        public void AddFileEditTask(FileEditTask fileEditTask)
        {
            lock (taskList)
            {
                bool isExist = false;
                foreach (FileEditTask task in taskList)
                {
                    // Tasks are unique by Id; a duplicate is not added, but the timer is still
                    // restarted if it was stopped.
                    if (task.Id.Equals(fileEditTask.Id))
                    {
                        isExist = true;
                    }
                }
                if (!isExist)
                {
                    taskList.Add(fileEditTask);
                }
                if (taskList.Count > 0)
                {
                    if (!checkTimer.Enabled)
                    {
                        checkTimer.Start();
                    }
                }
            }
        }
        public void RemoveFileEditTask(FileEditTask fileEditTask)
        {
            try
            {
                lock (taskList)
                {
                    taskList.Remove(fileEditTask);
                    // A copy that is still open stays on disk. The 5-second wait happens inside
                    // the lock, so FindTask and AddFileEditTask calls block until it ends.
                    if (File.Exists(fileEditTask.LocalPath)&&!CommonUtils.FileIsOpened(fileEditTask.LocalPath))
                    {
                        Thread.Sleep(5000);
                        File.Delete(fileEditTask.LocalPath);
                    }
                    if (taskList.Count == 0)
                    {
                        taskList.Clear();
                        checkTimer.Stop();
                    }
                }

            }
            catch (Exception ex)
            {
                // Failures are logged at Info and not rethrown, so callers cannot tell whether the
                // removal or delete happened.
                log.Info(ex.Message,ex);
            }
        }
        
        public FileEditTask FindTask(string taskPath)
        {
            lock (taskList)
            {
                foreach (FileEditTask fileEditTask in taskList)
                {
                    // Case-sensitive match that returns the first task with this path.
                    if (string.Equals(taskPath, fileEditTask.LocalPath))
                    {
                        return fileEditTask;
                    }
                }
            }
            return null;
        }
        public FileEditTask FindTask(string taskPath,string fileId)
        {
            lock (taskList)
            {
                foreach (FileEditTask fileEditTask in taskList)
                {
                    // Needs both path and file id to match, so two tasks for the same local path
                    // stay separate.
                    if (string.Equals(taskPath, fileEditTask.LocalPath)
                        &&string.Equals(fileId,fileEditTask.FileId))
                    {
                        return fileEditTask;
                    }
                }
            }
            return null;
        }

        public void TryRemoveTask(FileEditTask task)
        {
            string taskPath = task.LocalPath;
            // EndsWith here is case-sensitive, so a path ending in ".TXT" is still removed.
            if (taskPath.EndsWith(".txt") || taskPath.EndsWith(".rar"))
            {//不处理打开方式或解压的文件
                return;
            }
            RemoveFileEditTask(task);
            task = null;
        }
        #endregion
    }
}
