namespace CloudBox.GUI.MainFormControl
{
    partial class TransferView
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloudBox.Helpers.CloudBoxHelper.fileSend -= ReceiveParam;
                if (CloudBox.GUI.Controls.FileTransferControl.FileTransferManage.Instance.SynchronizingObject == this)
                {
                    CloudBox.GUI.Controls.FileTransferControl.FileTransferManage.Instance.SynchronizingObject = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.btnClearRecord = new CCWin.SkinControl.SkinButton();
            this.btnClearAll = new CCWin.SkinControl.SkinButton();
            this.btnAllPause = new CCWin.SkinControl.SkinButton();
            this.btnCompleteList = new System.Windows.Forms.Button();
            this.btnDownloadList = new System.Windows.Forms.Button();
            this.btnUploadList = new System.Windows.Forms.Button();
            this.uploadView = new CloudBox.GUI.MainFormControl.FlowObjectView();
            this.downloadView = new CloudBox.GUI.MainFormControl.FlowObjectView();
            this.completeView = new CloudBox.GUI.MainFormControl.FlowObjectView();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.White;
            this.panelTop.Controls.Add(this.btnClearRecord);
            this.panelTop.Controls.Add(this.btnClearAll);
            this.panelTop.Controls.Add(this.btnAllPause);
            this.panelTop.Controls.Add(this.btnCompleteList);
            this.panelTop.Controls.Add(this.btnDownloadList);
            this.panelTop.Controls.Add(this.btnUploadList);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Padding = new System.Windows.Forms.Padding(10, 8, 10, 8);
            this.panelTop.Size = new System.Drawing.Size(900, 46);
            this.panelTop.TabIndex = 0;
            // 
            // btnUploadList
            // 
            this.btnUploadList.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnUploadList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUploadList.FlatAppearance.BorderSize = 0;
            this.btnUploadList.BackColor = System.Drawing.Color.White;
            this.btnUploadList.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnUploadList.Name = "btnUploadList";
            this.btnUploadList.Size = new System.Drawing.Size(110, 30);
            this.btnUploadList.TabIndex = 0;
            this.btnUploadList.Text = "正在上传";
            this.btnUploadList.Click += new System.EventHandler(this.btnUploadList_Click);
            // 
            // btnDownloadList
            // 
            this.btnDownloadList.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnDownloadList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDownloadList.FlatAppearance.BorderSize = 0;
            this.btnDownloadList.BackColor = System.Drawing.Color.White;
            this.btnDownloadList.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnDownloadList.Name = "btnDownloadList";
            this.btnDownloadList.Size = new System.Drawing.Size(110, 30);
            this.btnDownloadList.TabIndex = 1;
            this.btnDownloadList.Text = "正在下载";
            this.btnDownloadList.Click += new System.EventHandler(this.btnDownloadList_Click);
            // 
            // btnCompleteList
            // 
            this.btnCompleteList.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCompleteList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCompleteList.FlatAppearance.BorderSize = 0;
            this.btnCompleteList.BackColor = System.Drawing.Color.White;
            this.btnCompleteList.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnCompleteList.Name = "btnCompleteList";
            this.btnCompleteList.Size = new System.Drawing.Size(110, 30);
            this.btnCompleteList.TabIndex = 2;
            this.btnCompleteList.Text = "传输完成";
            this.btnCompleteList.Click += new System.EventHandler(this.btnCompleteList_Click);
            // 
            // btnAllPause
            // 
            this.btnAllPause.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnAllPause.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnAllPause.Name = "btnAllPause";
            this.btnAllPause.Size = new System.Drawing.Size(90, 30);
            this.btnAllPause.TabIndex = 3;
            this.btnAllPause.Text = "全部暂停";
            this.btnAllPause.Click += new System.EventHandler(this.btnAllPause_Click);
            // 
            // btnClearAll
            // 
            this.btnClearAll.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnClearAll.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(90, 30);
            this.btnClearAll.TabIndex = 4;
            this.btnClearAll.Text = "全部取消";
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // btnClearRecord
            // 
            this.btnClearRecord.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnClearRecord.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnClearRecord.Name = "btnClearRecord";
            this.btnClearRecord.Size = new System.Drawing.Size(90, 30);
            this.btnClearRecord.TabIndex = 5;
            this.btnClearRecord.Text = "清空记录";
            this.btnClearRecord.Visible = false;
            this.btnClearRecord.Click += new System.EventHandler(this.btnClearRecord_Click);
            // 
            // uploadView
            // 
            this.uploadView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uploadView.Name = "uploadView";
            this.uploadView.TabIndex = 1;
            // 
            // downloadView
            // 
            this.downloadView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.downloadView.Name = "downloadView";
            this.downloadView.TabIndex = 2;
            this.downloadView.Visible = false;
            // 
            // completeView
            // 
            this.completeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.completeView.Name = "completeView";
            this.completeView.TabIndex = 3;
            this.completeView.Visible = false;
            // 
            // TransferView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.uploadView);
            this.Controls.Add(this.downloadView);
            this.Controls.Add(this.completeView);
            this.Controls.Add(this.panelTop);
            this.Name = "TransferView";
            this.Size = new System.Drawing.Size(900, 500);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Button btnUploadList;
        private System.Windows.Forms.Button btnDownloadList;
        private System.Windows.Forms.Button btnCompleteList;
        private CCWin.SkinControl.SkinButton btnAllPause;
        private CCWin.SkinControl.SkinButton btnClearAll;
        private CCWin.SkinControl.SkinButton btnClearRecord;
        private CloudBox.GUI.MainFormControl.FlowObjectView uploadView;
        private CloudBox.GUI.MainFormControl.FlowObjectView downloadView;
        private CloudBox.GUI.MainFormControl.FlowObjectView completeView;
    }
}
