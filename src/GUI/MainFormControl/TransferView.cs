/*
 * Shows three FlowObjectView lists fed from FileTransferManage's upload, download and completed
 * task lists, with one visible at a time. ShowList picks the list and sets the RuntimeContext
 * workspace. UpdateTransferView then copies the matching list under its lock into the view, and
 * UpdateButtons refreshes the tab counts and the pause button. CloudBoxHelper.fileSend messages
 * from other threads trigger refreshes. Each entry point marshals to the UI thread with
 * BeginInvoke, which relies on the handle created in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CloudBox.Context;
using CloudBox.GUI.Controls.FileTransferControl;
using CloudBox.Helpers;
using log4net;

namespace CloudBox.GUI.MainFormControl
{
    /// <summary>
    /// 传输列表：上传、下载、已完成三个列表，以及全部暂停/开始、全部取消、清空记录
    /// </summary>
    public partial class TransferView : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(TransferView));
        /// <summary>
        /// Starts on Upload, matching the designer, where only uploadView is visible.
        /// </summary>
        private ObjectType showType = ObjectType.Upload;
        /// <summary>
        /// 当前运行列表是否全部暂停（全部暂停按钮显示“全部开始”）
        /// </summary>
        private bool allPaused;
        private bool lastActive;
        /// <summary>
        /// Starts at -1 so the first UpdateButtons call with a subscriber always raises
        /// TransferCountChanged, since the real count is never negative.
        /// </summary>
        private int lastCount = -1;

        /// <summary>
        /// 传输状态变化：是否有未暂停的传输，未完成的上传和下载数（给 FunctionMenuControl.ChangeTransferImage）
        /// </summary>
        public event Action<bool, int> TransferCountChanged;

        public TransferView()
        {
            InitializeComponent();
            uploadView.ObjectType = ObjectType.Upload;
            downloadView.ObjectType = ObjectType.Download;
            completeView.ObjectType = ObjectType.Complete;
            // The handle lets messages from worker and timer threads be marshalled here before the view is shown.
            CreateHandle();
            // Dispose clears this again, but only if it still points at this view.
            FileTransferManage.Instance.SynchronizingObject = this;
            // Unsubscribed in Dispose, so a disposed view stops receiving messages.
            CloudBoxHelper.fileSend += ReceiveParam;
        }

        /// <summary>
        /// 当前显示的列表
        /// </summary>
        public ObjectType ShowType
        {
            get { return showType; }
        }

        /// <summary>
        /// 未完成（未开始、传输中、暂停）的上传和下载数
        /// </summary>
        public int TransferCount
        {
            // Each list is copied under its own lock in turn, so the sum is not taken atomically
            // across both lists.
            get { return Unfinished(FileTransferManage.Instance.UploadTaskList).Length + Unfinished(FileTransferManage.Instance.DownloadTaskList).Length; }
        }

        private static TransferTask[] Unfinished(List<TransferTask> list)
        {
            lock (list)
            {
                // Null entries are skipped, and only Completed and Cancelled tasks count as
                // finished.
                return list.Where(t => t != null && t.TransferStatus != TransferStatusEnum.Completed && t.TransferStatus != TransferStatusEnum.Cancelled).ToArray();
            }
        }

        private FlowObjectView CurrentView()
        {
            return showType == ObjectType.Download ? downloadView : showType == ObjectType.Complete ? completeView : uploadView;
        }

        /// <summary>
        /// 显示一个列表（eFrom.DoFileTransfer 的 ObjectType）
        /// </summary>
        public void ShowList(ObjectType type)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<ObjectType>(ShowList), type);
                return;
            }
            // Any type other than Download or Complete falls back to Upload, as CurrentView and
            // TabOf also do.
            showType = type == ObjectType.Download || type == ObjectType.Complete ? type : ObjectType.Upload;
            // The tasks update their rows, and FileTransferManage its lists and buttons, only for the workspace shown.
            RuntimeContext.GetContext().currentWorkSpace = showType == ObjectType.Download ? WorkSpaceEnum.FILE_DOWNLOAD
                : showType == ObjectType.Complete ? WorkSpaceEnum.FILE_COMPLETE : WorkSpaceEnum.FILE_UPLOAD;
            uploadView.Visible = showType == ObjectType.Upload;
            downloadView.Visible = showType == ObjectType.Download;
            completeView.Visible = showType == ObjectType.Complete;
            // The completed list has no pause or cancel actions; it only offers clearing the
            // record.
            btnAllPause.Visible = btnClearAll.Visible = showType != ObjectType.Complete;
            btnClearRecord.Visible = showType == ObjectType.Complete;
            foreach (Button tab in new[] { btnUploadList, btnDownloadList, btnCompleteList })
            {
                tab.ForeColor = tab == TabOf(showType) ? System.Drawing.Color.FromArgb(51, 153, 255) : System.Drawing.Color.FromArgb(107, 115, 130);
            }
            UpdateTransferView();
        }

        private Button TabOf(ObjectType type)
        {
            return type == ObjectType.Download ? btnDownloadList : type == ObjectType.Complete ? btnCompleteList : btnUploadList;
        }

        /// <summary>
        /// 刷新显示的列表、按钮和传输数（eFrom.UpdateTransferView）
        /// </summary>
        public void UpdateTransferView()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(UpdateTransferView));
                return;
            }
            try
            {
                FileTransferManage ftm = FileTransferManage.Instance;
                object[] data;
                if (showType == ObjectType.Complete)
                {
                    lock (ftm.CompleteTaskList)
                    {
                        data = ftm.CompleteTaskList.ToArray();
                    }
                }
                else
                {
                    List<TransferTask> list = showType == ObjectType.Download ? ftm.DownloadTaskList : ftm.UploadTaskList;
                    // The copy is made under the list's lock. On an empty list, data.All below
                    // returns true, so the button reads 全部开始.
                    lock (list)
                    {
                        data = list.Where(t => t != null).ToArray();
                    }
                    // Same rule as FileTransferManage.SetBtnAll*pauseStatus: all paused, or none.
                    allPaused = data.All(t => ((TransferTask)t).TransferStatus == TransferStatusEnum.Pause);
                }
                // The whole snapshot is passed each time, not just the changes.
                CurrentView().AddRange(data);
                UpdateButtons();
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failed refresh leaves the previous rows
                // and buttons in place.
                log.Info(ex.Message, ex);
            }
        }

        /// <summary>
        /// 标签上的数目、全部暂停按钮和传输图标
        /// </summary>
        private void UpdateButtons()
        {
            FileTransferManage ftm = FileTransferManage.Instance;
            TransferTask[] up = Unfinished(ftm.UploadTaskList), down = Unfinished(ftm.DownloadTaskList);
            btnUploadList.Text = "正在上传(" + up.Length + ")";
            btnDownloadList.Text = "正在下载(" + down.Length + ")";
            btnCompleteList.Text = "传输完成(" + ftm.GetCompleteTaskCount() + ")";
            btnAllPause.Text = allPaused ? "全部开始" : "全部暂停";
            // Active means at least one unfinished task is not paused. For example, one paused
            // upload and one running download give active true and a count of 2.
            bool active = up.Concat(down).Any(t => t.TransferStatus != TransferStatusEnum.Pause);
            int count = up.Length + down.Length;
            // The last values are stored only when the event is actually raised. With no
            // subscriber, the next call compares against the old values again.
            if ((active != lastActive || count != lastCount) && TransferCountChanged != null)
            {
                lastActive = active;
                lastCount = count;
                TransferCountChanged(active, count);
            }
        }

        private void ReceiveParam(object sender, object msg)
        {
            // Ignores messages that are not eFileOpt values, as well as messages arriving after
            // disposal.
            if (!(msg is eFileOpt) || IsDisposed)
            {
                return;
            }
            switch ((eFileOpt)msg)
            {
                // The sender is read as the list of removed tasks; a sender of any other type is
                // treated as an empty list.
                case eFileOpt.UpdateTransferList:
                    // Removed tasks no longer update the row that now shows another task.
                    foreach (TransferTask task in (sender as List<object> ?? new List<object>()).OfType<TransferTask>())
                    {
                        task.SetTaskView(null);
                    }
                    UpdateTransferView();
                    break;
                case eFileOpt.UpdateLastSize:
                    UpdateTransferView();
                    break;
                case eFileOpt.UpdateProgressValue:
                    // Progress only changes counts and the active state, so the rows are not
                    // reloaded.
                    OnUI(UpdateButtons);
                    break;
                case eFileOpt.UpdateAllPauseBtn:
                    // The flag is read before marshalling; a sender that is not a bool counts as
                    // not paused.
                    bool paused = sender is bool && (bool)sender;
                    OnUI(() => { allPaused = paused; UpdateButtons(); });
                    break;
            }
        }

        /// <summary>
        /// Runs the action at once on the UI thread; otherwise it is queued and this method returns
        /// without waiting.
        /// </summary>
        private void OnUI(Action action)
        {
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        private void btnUploadList_Click(object sender, EventArgs e)
        {
            ShowList(ObjectType.Upload);
        }

        private void btnDownloadList_Click(object sender, EventArgs e)
        {
            ShowList(ObjectType.Download);
        }

        private void btnCompleteList_Click(object sender, EventArgs e)
        {
            ShowList(ObjectType.Complete);
        }

        /// <summary>
        /// 全部暂停 / 全部开始
        /// </summary>
        private void btnAllPause_Click(object sender, EventArgs e)
        {
            // False also covers Download, because the button is hidden on the Complete list.
            bool isUpload = showType == ObjectType.Upload;
            // The choice depends on allPaused from the last refresh or UpdateAllPauseBtn message.
            if (allPaused)
            {
                FileTransferManage.Instance.StartAllTask(isUpload);
            }
            else
            {
                FileTransferManage.Instance.PauseAllTask(isUpload);
            }
            UpdateTransferView();
        }

        /// <summary>
        /// 全部取消（当前工作区的上传或下载列表）
        /// </summary>
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            // No list is passed here; which tasks are cancelled is left to FileTransferManage.
            FileTransferManage.Instance.ClearAllTask();
            UpdateTransferView();
        }

        /// <summary>
        /// 清空传输记录
        /// </summary>
        private void btnClearRecord_Click(object sender, EventArgs e)
        {
            FileTransferManage.Instance.ClearCompleteRecord();
            // Refreshes so the completed list and its tab count reflect the cleared record.
            UpdateTransferView();
        }
    }
}
