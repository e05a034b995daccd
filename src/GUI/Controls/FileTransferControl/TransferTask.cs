/*
 * Describes one upload or download task: ids, owner, sizes, timing, local path, parent ids and
 * paths, status and result. It exposes virtual hooks for attaching a view, starting, pausing and
 * refreshing the display. In this class every hook has an empty body, and InstanceView only hands
 * back TaskView, so any real behaviour has to come from overrides. A new instance starts with a
 * generated id, an empty failure reason and IsValid set to true.
 */
using System;
using System.Windows.Forms;
using CloudBox.Helpers;

namespace CloudBox.GUI.Controls.FileTransferControl
{
    public class TransferTask
    {
        /// <summary>
        /// Initialized with the field, so every instance has an id before any constructor body
        /// runs; the Id setter can overwrite it.
        /// </summary>
        private string id = Utils.CommonUtils.GenerateId().ToString();
        private string fileId;
        /// <summary>
        /// Public field that starts as an empty string rather than null, so it can be read or
        /// appended to without a null check.
        /// </summary>
        public string failReason = "";
        private bool isValid = true;
        private string otherId;
        private int ownerType;
        /// <summary>
        /// Remains null unless something assigns it directly, because the base SetTaskView ignores
        /// its argument.
        /// </summary>
        public Control TaskView;

        private TransferStatusEnum transferStatus;
        /// <summary>
        /// The sizes and the total time are only stored as given; nothing in this class computes or
        /// updates them.
        /// </summary>
        private long executeSize;
        private long lastExecuteSize;
        private long totalTime;

        private string parentIds;
        private string parentPaths;
        private ResultTypeEnum resultType;

        /// <summary>
        /// ID
        /// </summary>
        public string Id { get { return id; } set { id = value; } }
        /// <summary>
        /// 文件ID
        /// </summary>
        public string FileId { get { return fileId; } set { fileId = value; } }
        /// <summary>
        /// 另一ID
        /// </summary>
        public string OtherId { get { return otherId; } set { otherId = value; } }
        /// <summary>
        /// 拥有者类型
        /// </summary>
        public int OwnerType { get { return ownerType; } set { ownerType = value; } }
        /// <summary>
        /// 传输任务类型
        /// </summary>
        public int TransferType { get; set; }

        public bool IsDownloadFile()
        {
            // A TransferType of 1 means download and 0 means upload; any other value makes both
            // methods return false.
            return this.TransferType == 1;
        }
        public bool IsUploadFile()
        {
            return this.TransferType == 0;
        }

        /// <summary>
        /// 设置UI控件
        /// </summary>
        public virtual void SetTaskView(Control taskView) { }

        /// <summary>
        /// 开始
        /// </summary>
        public virtual void Start() { }

        /// <summary>
        /// 暂停
        /// </summary>
        public virtual void SetPause(bool isPause) { }

        /// <summary>
        /// 更新UI显示
        /// </summary>
        public virtual void TaskViewUpdateUI() { }

        /// <summary>
        /// 初始化界面对象
        /// </summary>
        /// <returns></returns>
        public virtual Control InstanceView()
        {
            // Creates nothing and returns TaskView as it stands, which is null if it was never
            // assigned.
            return this.TaskView;
        }

        /// <summary>
        /// 传输状态
        /// </summary>
        public TransferStatusEnum TransferStatus { get { return transferStatus; } set { transferStatus = value; } }

        /// <summary>
        /// 已完成大小
        /// </summary>
        public long ExecuteSize { get { return executeSize; } set { executeSize = value; } }

        /// <summary>
        /// 上次完成的大小
        /// </summary>
        public long LastExecuteSize { get { return lastExecuteSize; } set { lastExecuteSize = value; } }

        /// <summary>
        /// 所需总时长
        /// </summary>
        public long TotalTime { get { return totalTime; } set { totalTime = value; } }
        /// <summary>
        /// 总大小
        /// </summary>
        public long TotalSize { get; set; }
        /// <summary>
        /// 本地保存路径
        /// </summary>
        public string LocalPath { get; set; }
        /// <summary>
        /// 文件是否有效
        /// </summary>
        public bool IsValid { get { return isValid; } set { isValid = value; } }

        /// <summary>
        /// 父ID集合
        /// </summary>
        public string ParentIds { get { return parentIds; } set { parentIds = value; } }
        /// <summary>
        /// 父路径
        /// </summary>
        public string ParentPaths { get { return parentPaths; } set { parentPaths = value; } }
        /// <summary>
        /// 结果
        /// </summary>
        public ResultTypeEnum ResultType { get { return resultType; } set { resultType = value; } }

        /// <summary>
        /// 任务是否失败
        /// </summary>
        public bool IsTaskFailed()
        {
            // Exactly these five result kinds count as failure; any other ResultType value returns
            // false.
            return this.resultType == ResultTypeEnum.Failed ||
                    this.resultType == ResultTypeEnum.FailedOutSize ||
                    this.resultType == ResultTypeEnum.FailedOutType ||
                    this.resultType == ResultTypeEnum.FailedUnknowReason ||
                    this.resultType == ResultTypeEnum.FailedOutNameLength;
        }
        /// <summary>
        /// 得到文件后缀名
        /// </summary>
        public string GetFileExt()
        {
            // Works like the CompleteTask version but on LocalPath: "D:\x\a.b.txt" gives "txt", a
            // path with no dot comes back whole, and a null LocalPath throws.
            return this.LocalPath.Substring(this.LocalPath.LastIndexOf('.') + 1);
        }
    }
}
