/*
 * Shows one upload or download task as a row with an icon, name, size, remaining time, progress
 * bar, speed and three buttons, and lets the user pause, resume or delete the task or open its
 * folder. ResetData binds a TransferTask, registers this control with it through SetTaskView,
 * copies its counters and redraws. After that, SetProgressChanged and TaskViewUpdateUI refresh the
 * row. Progress is kept in thousandths (0–1000) and shown on the bar in percent. Button clicks
 * change the task's status, then hand the task back to FileTransferManage and ask it to start one
 * more upload and one more download.
 */
using CCWin.SkinClass;
using CCWin.SkinControl;
using CloudBox.Context;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CloudBox.GUI.Controls.FileTransferControl
{
    /// <summary>
    /// 单条传输记录
    /// </summary>
	public class FileTransferItem : UserControl
	{
        private static readonly ILog log = LogManager.GetLogger(typeof(FileTransferItem));
        private TransferTask transferTask;
        private string savePath;
        private long totalSize;
        /// <summary>
        /// Progress in thousandths of TotalSize; the bar shows this value divided by 10.
        /// </summary>
        private int progressBarValue;
        /// <summary>
        /// Bytes counted from an earlier run: loaded from the task in ResetData, set to executeSize
        /// when a running task is paused, and reset to zero on each status click.
        /// </summary>
        private long lastExecuteSize;
        /// <summary>
        /// Elapsed seconds of the current run, used as the divisor for speed and remaining time;
        /// the speed methods replace a non-positive value with 1.
        /// </summary>
        private double executeSecond;
        private long executeSize;
        private IContainer components;
        private SkinLabel labelFailReason;
        private SkinPanel skinPanel2;
        private SkinLabel labelTime;
        private SkinLabel labelName;
        private ImageList imageList2;
        private SkinLabel labelSize;
        private SkinProgressBar skinProgressBar1;
        private Panel panel2;
        private TableLayoutPanel tableLayoutPanel2;
        private Label labelFileIcon;
        private SkinLabel labelSpeed;
        private GlassButton btnOpen;
        private GlassButton btnDelete;
        private GlassButton btnStatus;

        public long LastExecuteSize
        {
            get
            {
                return this.lastExecuteSize;
            }
            set
            {
                this.lastExecuteSize = value;
            }
        }

        public double ExecuteSecond
        {
            get
            {
                return this.executeSecond;
            }
            set
            {
                this.executeSecond = value;
            }
        }

        public long ExecuteSize
        {
            get
            {
                return this.executeSize;
            }
            set
            {
                this.executeSize = value;
            }
        }

        public long TotalSize
        {
            get
            {
                return this.totalSize;
            }
            set
            {
                // Stored as at least 1 so the thousandths division in SetProgressChanged never
                // divides by zero; a 0-byte file is kept as 1.
                this.totalSize = value > 0L ? value : 1L;
            }
        }

        public string SavePath
        {
            get
            {
                return this.savePath;
            }
            set
            {
                this.savePath = value;
            }
        }

        private string totalSizeStr = "";

        /// <summary>
        /// Last computed speed text, returned unchanged by SpeedText when no new sample is given.
        /// </summary>
        private string speed = "";

        public FileTransferItem()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Binds the control to a task and fills every label from the task's counters, then applies
        /// the status-specific button state; call it before any progress update.
        /// </summary>
        public void ResetData(TransferTask task, ImageList imagelist)
        {
            this.transferTask = task;
            if (string.IsNullOrEmpty(transferTask.failReason))
                this.labelFailReason.Visible = false;
            else
            {
                this.labelFailReason.Visible = true;
                this.labelFailReason.Text = transferTask.failReason;
            }
            // Gives the task a reference to this row so progress and status changes can be pushed
            // back to it.
            task.SetTaskView(this);
            this.labelFileIcon.Image = imagelist.Images[CommonUtils.GetFileIconId(this.transferTask.GetFileExt())];
            this.labelName.Text = Path.GetFileName(this.transferTask.LocalPath);
            this.totalSizeStr = CommonUtils.CalculateFileSize(this.transferTask.TotalSize.ToString());
            this.labelSize.Text = CommonUtils.CalculateFileSize(this.transferTask.ExecuteSize.ToString()) + "/" + this.totalSizeStr;
            this.labelTime.Text = "--";
            this.SavePath = this.transferTask.LocalPath;
            // Must run before SetProgressChanged below, which divides by the clamped total.
            this.TotalSize = task.TotalSize;
            this.lastExecuteSize = task.LastExecuteSize;
            if (task.IsDownloadFile())
            {
                labelSpeed.Text = transferTask.TransferStatus == TransferStatusEnum.Running ? "正在下载中…" : "等待下载中…";
                // Downloads and uploads expose elapsed time and bytes under different members,
                // hence one cast per task type.
                this.executeSecond = ((DownloadFileTask)task).ExecuteSecond;
                this.executeSize = ((DownloadFileTask)task).ExecuteData;
                // A zero value recomputes the bar and size from the task's counters and shows
                // running or waiting text instead of speed and time.
                this.SetProgressChanged(0L, this.transferTask.ResultType);
            }
            else if (task.IsUploadFile())
            {
                labelSpeed.Text = transferTask.TransferStatus == TransferStatusEnum.Running ? "正在上传中…" : "等待上传中…";
                this.executeSecond = ((UploadFileTask)task).UploadedSecond;
                this.executeSize = ((UploadFileTask)task).ExecuteSize;
                this.SetProgressChanged(0L, this.transferTask.ResultType);
            }
            this.TaskViewUpdateUI();
        }

        /// <summary>
        /// Sets the status button to the action the user can take next: pause for NotBegin, Running
        /// and Cancelled, continue for Pause. Pause also shows the failure reason label, even when
        /// the reason is empty, plus placeholder time and speed.
        /// </summary>
        public void TaskViewUpdateUI()
        {
            switch (transferTask.TransferStatus)
            {
                case TransferStatusEnum.NotBegin:
                    this.btnStatus.Image = Properties.Resources.TransPause;
                    this.btnStatus.ToolTipText = "暂停";
                    this.labelFailReason.Visible = false;
                    this.transferTask.failReason = "";
                    this.SetProgressBarValue(0);
                    break;
                case TransferStatusEnum.Running:
                    this.btnStatus.Image = Properties.Resources.TransPause;
                    this.btnStatus.ToolTipText = "暂停";
                    break;
                case TransferStatusEnum.Pause:
                    this.btnStatus.Image = Properties.Resources.TransStart;
                    this.btnStatus.ToolTipText = "继续";
                    this.labelTime.Text = "     --";
                    labelSpeed.Text = "暂停中…";
                    this.labelFailReason.Visible = true;
                    this.labelFailReason.Text = transferTask.failReason;
                    break;
                case TransferStatusEnum.Cancelled:
                    this.btnStatus.Image = Properties.Resources.TransPause;
                    this.btnStatus.ToolTipText = "暂停";
                    break;

            }
        }

        /// <summary>
        /// Takes progress in thousandths, for example 455 gives a bar of 45. Values of zero or less
        /// are ignored, leaving the stored value and the bar unchanged.
        /// </summary>
        public void SetProgressBarValue(int value)
        {
            if (value > 0)
            {
                this.progressBarValue = value;
                this.skinProgressBar1.Value = value / 10;
            }
        }

        /// <summary>
        /// Average speed of the current run is executeSize divided by executeSecond, with the
        /// divisor forced to at least 1. For example, 4096 bytes over 2 s gives 2048, formatted by
        /// CalculateFileSize plus "/S". When value is 0 or less, the previous text is returned.
        /// </summary>
        public string SpeedText(long value)
        {
            if (this.progressBarValue <= 1000 && value > 0L)
            {
                this.executeSecond = this.executeSecond > 0.0 ? this.executeSecond : 1.0;
                this.speed = CommonUtils.CalculateFileSize(((int)((double)this.executeSize / this.executeSecond)).ToString()) + "/S";
            }
            return this.speed;
        }

        /// <summary>
        /// Divides the larger of total and executed bytes by the elapsed seconds; the clamp to at
        /// least 1 second is written back to executeSecond.
        /// </summary>
        private string averageSpeedText()
        {
            this.executeSecond = this.executeSecond > 0.0 ? this.executeSecond : 1.0;
            return CommonUtils.CalculateFileSize(((double)Math.Max(this.TotalSize, this.ExecuteSize) / this.executeSecond).ToString()) + "/S";
        }

        /// <summary>
        /// Remaining bytes are total minus the task's executed bytes minus lastExecuteSize, divided
        /// by the rate of task bytes per executeSecond. For example, with total 10000, executed
        /// 2000, earlier 3000 and 4 s elapsed, 5000 bytes remain at 500 B/s, giving 10 s. Returns
        /// "--" when nothing remains, no time has elapsed or the rate is zero.
        /// </summary>
        public string LeftTime(long value)
        {
            long num = this.TotalSize - this.transferTask.ExecuteSize - this.lastExecuteSize;
            double d2 = (double)this.transferTask.ExecuteSize / this.executeSecond;
            if (num > 0L && this.executeSecond > 0.0 && d2 > 0.0)
            {
                int num2 = (int)((double)num / d2);
                return CommonUtils.TransTimeSecondIntToString(num2);
            }
            return "--";
        }

        /// <summary>
        /// Recomputes the row from the task's earlier plus current bytes. A positive value also
        /// refreshes speed and remaining time; otherwise the speed label shows running or waiting
        /// text. Any exception is logged at debug level and leaves the row partly updated.
        /// </summary>
        public void SetProgressChanged(long value, ResultTypeEnum result = ResultTypeEnum.Unknow)
        {
            try
            {
                long num = this.transferTask.LastExecuteSize + this.transferTask.ExecuteSize;
                if (value > 0)
                {
                    // Thousandths of the total: 512 of 2048 bytes gives 250, shown as a bar of 25.
                    // At or above the total, a download shows 1000 but an upload is held at 990;
                    // only the SecondTransfer result below raises it to 1000 here.
                    this.progressBarValue = (num * 1000L / totalSize) >= 1000L ? (transferTask.IsUploadFile() ? 990 : 1000) : (int)((num * 1000L / totalSize));
                    labelSpeed.Text = SpeedText(value);
                    this.labelTime.Text = LeftTime(value);
                }
                else
                {
                    this.progressBarValue = (num * 1000L / totalSize) >= 1000L ? (transferTask.IsUploadFile() ? 990 : 1000) : (int)((num * 1000L / totalSize));
                    labelSpeed.Text = transferTask.TransferStatus == TransferStatusEnum.Running ? (transferTask.IsUploadFile() ? "正在上传中…" : "正在下载中…") : (transferTask.IsUploadFile() ? "等待上传中…" : "等待下载中…");
                    this.labelTime.Text = "  --";
                }

                // A byte count above the total shows "0B" instead of a done/total ratio.
                this.labelSize.Text = num > this.totalSize ? "0B" : CommonUtils.CalculateFileSize(num.ToString()) + "/" + CommonUtils.CalculateFileSize(this.totalSize.ToString());
                // The SecondTransfer result overrides the computed values with full progress and a
                // fixed label.
                if (result == ResultTypeEnum.SecondTransfer)
                {
                    this.progressBarValue = 1000;
                    this.labelSpeed.Text = "极速秒传";
                    this.labelTime.Text = "--";
                }
                this.skinProgressBar1.Value = this.progressBarValue / 10;
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
            }
        }

        /// <summary>
        /// Cycles the status: Pause becomes NotBegin, Running becomes Pause (keeping executeSize as
        /// lastExecuteSize), and NotBegin becomes Pause; any other status is left as it is. A
        /// visible failure reason is cleared first.
        /// </summary>
        private void btnStatus_Click(object sender, EventArgs e)
        {
            this.lastExecuteSize = 0L;
            if (this.labelFailReason.Visible)
            {
                this.labelFailReason.Visible = false;
                this.transferTask.failReason = "";
                this.SetProgressBarValue(0);
            }
            if (this.transferTask.TransferStatus == TransferStatusEnum.Pause)
                this.transferTask.TransferStatus = TransferStatusEnum.NotBegin;
            else if (this.transferTask.TransferStatus == TransferStatusEnum.Running)
            {
                this.transferTask.TransferStatus = TransferStatusEnum.Pause;
                this.lastExecuteSize = this.executeSize;
            }
            else if (this.transferTask.TransferStatus == TransferStatusEnum.NotBegin)
                this.transferTask.TransferStatus = TransferStatusEnum.Pause;
            // The task is paused exactly when the new status is Pause. The manager then records
            // the status and is asked to start one more upload and one more download before the
            // button is redrawn.
            this.transferTask.SetPause(this.transferTask.TransferStatus == TransferStatusEnum.Pause);
            FileTransferManage.Instance.UpdateTaskStaus(this.transferTask);
            FileTransferManage.Instance.StartOneNewUpTask();
            FileTransferManage.Instance.StartOneNewDownTask();
            this.TaskViewUpdateUI();
        }

        /// <summary>
        /// Pauses the task through its concrete type, removes it from the manager and sends
        /// UpdateTransferList with the task. Errors are only logged at debug level.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.transferTask.IsUploadFile())
                {
                    UploadFileTask uploadFileTask = this.transferTask as UploadFileTask;
                    uploadFileTask.SetPause(true);
                }
                else
                {
                    DownloadFileTask downloadFileTask = this.transferTask as DownloadFileTask;
                    downloadFileTask.SetPause(true);
                }
                FileTransferManage.Instance.RemoveTransferTask(this.transferTask, true);
                CloudBoxHelper.SendFileOptMsg(new List<object>
				{
					this.transferTask
				}, eFileOpt.UpdateTransferList);
            }
            catch (Exception e2)
            {
                log.Debug(e2.Message, e2);
            }
        }

        /// <summary>
        /// Opens Explorer on the folder that holds the local file, only if that file exists. A
        /// failure is shown in a warning box over the main form and logged.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(this.transferTask.LocalPath))
                {
                    System.Diagnostics.Process.Start("Explorer.exe", Path.GetDirectoryName(this.transferTask.LocalPath));
                }
            }
            catch (Exception e2)
            {
                CommonUtils.ShowMessageBox(e2.Message, ExtendedControls.MessageBox.MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                log.Info(e2.Message, e2);
            }
        }

        /// <summary>
        /// Disposes the designer-created components, which hold the image list, when managed
        /// resources are being released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 926×60 row from a one-row, eight-column table: icon (45 px), a stretching
        /// name/size panel, time, a panel with the progress bar and failure reason, speed, then the
        /// status, delete and open buttons. Only the three buttons are wired to click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CloudBox.GUI.Controls.FileTransferControl.FileTransferItem));
            this.labelFailReason = new CCWin.SkinControl.SkinLabel();
            this.skinPanel2 = new CCWin.SkinControl.SkinPanel();
            this.skinProgressBar1 = new CCWin.SkinControl.SkinProgressBar();
            this.labelTime = new CCWin.SkinControl.SkinLabel();
            this.labelName = new CCWin.SkinControl.SkinLabel();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.labelSize = new CCWin.SkinControl.SkinLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.labelFileIcon = new System.Windows.Forms.Label();
            this.labelSpeed = new CCWin.SkinControl.SkinLabel();
            this.btnOpen = new CloudBox.GUI.Controls.GlassButton();
            this.btnDelete = new CloudBox.GUI.Controls.GlassButton();
            this.btnStatus = new CloudBox.GUI.Controls.GlassButton();
            this.skinPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnOpen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // labelFailReason
            // 
            this.labelFailReason.AutoSize = true;
            this.labelFailReason.BackColor = System.Drawing.Color.Transparent;
            this.labelFailReason.BorderColor = System.Drawing.Color.White;
            this.labelFailReason.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.labelFailReason.ForeColor = System.Drawing.Color.Red;
            this.labelFailReason.Location = new System.Drawing.Point(3, 36);
            this.labelFailReason.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelFailReason.Name = "labelFailReason";
            this.labelFailReason.Size = new System.Drawing.Size(80, 20);
            this.labelFailReason.TabIndex = 6;
            this.labelFailReason.Text = "skinLabel1";
            this.labelFailReason.Visible = false;
            // 
            // skinPanel2
            // 
            this.skinPanel2.BackColor = System.Drawing.Color.Transparent;
            this.skinPanel2.Controls.Add(this.skinProgressBar1);
            this.skinPanel2.Controls.Add(this.labelFailReason);
            this.skinPanel2.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanel2.DownBack = null;
            this.skinPanel2.Location = new System.Drawing.Point(516, 0);
            this.skinPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.skinPanel2.MouseBack = null;
            this.skinPanel2.Name = "skinPanel2";
            this.skinPanel2.NormlBack = null;
            this.skinPanel2.Size = new System.Drawing.Size(130, 60);
            this.skinPanel2.TabIndex = 16;
            // 
            // skinProgressBar1
            // 
            this.skinProgressBar1.Back = null;
            this.skinProgressBar1.BackColor = System.Drawing.Color.Transparent;
            this.skinProgressBar1.BarBack = null;
            this.skinProgressBar1.BarGlass = false;
            this.skinProgressBar1.BarRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.skinProgressBar1.Border = System.Drawing.Color.FromArgb(229, 230, 234);
            this.skinProgressBar1.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.skinProgressBar1.ForeColor = System.Drawing.Color.FromArgb(137, 178, 250);
            this.skinProgressBar1.Glass = false;
            this.skinProgressBar1.InnerBorder = System.Drawing.Color.FromArgb(229, 230, 234);
            this.skinProgressBar1.Location = new System.Drawing.Point(0, 25);
            this.skinProgressBar1.Name = "skinProgressBar1";
            this.skinProgressBar1.RadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.skinProgressBar1.Size = new System.Drawing.Size(130, 10);
            this.skinProgressBar1.TabIndex = 7;
            this.skinProgressBar1.TextFormat = CCWin.SkinControl.SkinProgressBar.TxtFormat.None;
            this.skinProgressBar1.TrackBack = System.Drawing.Color.FromArgb(229, 230, 234);
            this.skinProgressBar1.TrackFore = System.Drawing.Color.CornflowerBlue;
            // 
            // labelTime
            // 
            this.labelTime.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelTime.AutoSize = true;
            this.labelTime.BackColor = System.Drawing.Color.Transparent;
            this.labelTime.BorderColor = System.Drawing.Color.White;
            this.labelTime.Font = new System.Drawing.Font("Microsoft YaHei", 8.5F);
            this.labelTime.ForeColor = System.Drawing.Color.FromArgb(107, 115, 130);
            this.labelTime.Location = new System.Drawing.Point(432, 20);
            this.labelTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(80, 20);
            this.labelTime.TabIndex = 15;
            this.labelTime.Text = "labelTime";
            this.labelTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelName
            // 
            this.labelName.AutoEllipsis = true;
            this.labelName.AutoSize = true;
            this.labelName.BackColor = System.Drawing.Color.Transparent;
            this.labelName.BorderColor = System.Drawing.Color.White;
            this.labelName.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.labelName.Location = new System.Drawing.Point(3, 10);
            this.labelName.Margin = new System.Windows.Forms.Padding(4, 10, 4, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(85, 20);
            this.labelName.TabIndex = 13;
            this.labelName.Text = "skinLabel1";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "pause-16.png");
            this.imageList2.Images.SetKeyName(1, "start-16.png");
            // 
            // labelSize
            // 
            this.labelSize.AutoSize = true;
            this.labelSize.BackColor = System.Drawing.Color.Transparent;
            this.labelSize.BorderColor = System.Drawing.Color.White;
            this.labelSize.Font = new System.Drawing.Font("Microsoft YaHei", 8.5F);
            this.labelSize.Location = new System.Drawing.Point(4, 33);
            this.labelSize.Margin = new System.Windows.Forms.Padding(5, 1, 4, 10);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new System.Drawing.Size(85, 20);
            this.labelSize.TabIndex = 14;
            this.labelSize.Text = "skinLabel1";
            this.labelSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.labelName);
            this.panel2.Controls.Add(this.labelSize);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel2.ForeColor = System.Drawing.Color.FromArgb(107, 115, 130);
            this.panel2.Location = new System.Drawing.Point(45, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(381, 60);
            this.panel2.TabIndex = 21;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 8;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel2.Controls.Add(this.btnOpen, 7, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnDelete, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this.skinPanel2, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelTime, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelFileIcon, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelSpeed, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnStatus, 5, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(926, 60);
            this.tableLayoutPanel2.TabIndex = 20;
            // 
            // labelFileIcon
            // 
            this.labelFileIcon.ImageIndex = 0;
            this.labelFileIcon.Location = new System.Drawing.Point(4, 12);
            this.labelFileIcon.Margin = new System.Windows.Forms.Padding(4, 12, 4, 6);
            this.labelFileIcon.Name = "labelFileIcon";
            this.labelFileIcon.Size = new System.Drawing.Size(37, 37);
            this.labelFileIcon.TabIndex = 12;
            // 
            // labelSpeed
            // 
            this.labelSpeed.BackColor = System.Drawing.Color.Transparent;
            this.labelSpeed.BorderColor = System.Drawing.Color.White;
            this.labelSpeed.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelSpeed.Font = new System.Drawing.Font("Microsoft YaHei", 8.5F);
            this.labelSpeed.ForeColor = System.Drawing.Color.FromArgb(107, 115, 130);
            this.labelSpeed.Location = new System.Drawing.Point(669, 0);
            this.labelSpeed.Name = "labelSpeed";
            this.labelSpeed.Size = new System.Drawing.Size(84, 60);
            this.labelSpeed.TabIndex = 22;
            this.labelSpeed.Text = "label1";
            this.labelSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOpen
            // 
            this.btnOpen.BackColor = System.Drawing.Color.Transparent;
            this.btnOpen.BorderColor = System.Drawing.Color.Transparent;
            this.btnOpen.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOpen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnOpen.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnOpen.Image = ((System.Drawing.Image)(resources.GetObject("btnOpen.Image")));
            this.btnOpen.Location = new System.Drawing.Point(859, 3);
            this.btnOpen.Margin = new System.Windows.Forms.Padding(3, 3, 33, 3);
            this.btnOpen.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Selected = false;
            this.btnOpen.SelectedBackColor = System.Drawing.Color.Transparent;
            this.btnOpen.Size = new System.Drawing.Size(34, 54);
            this.btnOpen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnOpen.TabIndex = 25;
            this.btnOpen.TabStop = false;
            this.btnOpen.ToolTipText = "打开本地文件夹";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.BorderColor = System.Drawing.Color.Transparent;
            this.btnDelete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnDelete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDelete.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.Location = new System.Drawing.Point(809, 3);
            this.btnDelete.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Selected = false;
            this.btnDelete.SelectedBackColor = System.Drawing.Color.Transparent;
            this.btnDelete.Size = new System.Drawing.Size(44, 54);
            this.btnDelete.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnDelete.TabIndex = 24;
            this.btnDelete.TabStop = false;
            this.btnDelete.ToolTipText = "删除";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnStatus
            // 
            this.btnStatus.BackColor = System.Drawing.Color.Transparent;
            this.btnStatus.BorderColor = System.Drawing.Color.Transparent;
            this.btnStatus.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnStatus.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnStatus.Image = ((System.Drawing.Image)(resources.GetObject("btnStatus.Image")));
            this.btnStatus.Location = new System.Drawing.Point(759, 3);
            this.btnStatus.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnStatus.Name = "btnStatus";
            this.btnStatus.Selected = false;
            this.btnStatus.SelectedBackColor = System.Drawing.Color.Transparent;
            this.btnStatus.Size = new System.Drawing.Size(44, 54);
            this.btnStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnStatus.TabIndex = 23;
            this.btnStatus.TabStop = false;
            this.btnStatus.ToolTipText = null;
            this.btnStatus.Click += new System.EventHandler(this.btnStatus_Click);
            // 
            // FileTransferItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "FileTransferItem";
            this.Size = new System.Drawing.Size(926, 60);
            this.skinPanel2.ResumeLayout(false);
            this.skinPanel2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnOpen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnStatus)).EndInit();
            this.ResumeLayout(false);

        }
	}
}
