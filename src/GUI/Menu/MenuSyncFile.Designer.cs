namespace CloudBox.GUI.Menu
{
    partial class MenuSyncFile
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCreateLocalSync = new CCWin.SkinControl.SkinButton();
            this.btnCreateWebSync = new CCWin.SkinControl.SkinButton();
            this.btnRefresh = new CCWin.SkinControl.SkinButton();
            this.btnSyncRecord = new CCWin.SkinControl.SkinButton();
            this.btnStart = new CCWin.SkinControl.SkinButton();
            this.btnDelete = new CCWin.SkinControl.SkinButton();
            this.filePopmenu = new CCWin.SkinControl.SkinContextMenuStrip();
            this.toolStart = new System.Windows.Forms.ToolStripMenuItem();
            this.toolPause = new System.Windows.Forms.ToolStripMenuItem();
            this.tooDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSyncRecord = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolOpenWebFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolOpenLocalFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            this.filePopmenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.btnCreateLocalSync);
            this.flowLayoutPanel1.Controls.Add(this.btnCreateWebSync);
            this.flowLayoutPanel1.Controls.Add(this.btnRefresh);
            this.flowLayoutPanel1.Controls.Add(this.btnSyncRecord);
            this.flowLayoutPanel1.Controls.Add(this.btnStart);
            this.flowLayoutPanel1.Controls.Add(this.btnDelete);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.flowLayoutPanel1.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(696, 44);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // btnCreateLocalSync
            // 
            this.btnCreateLocalSync.BackColor = System.Drawing.Color.Transparent;
            this.btnCreateLocalSync.BaseColor = System.Drawing.Color.CornflowerBlue;
            this.btnCreateLocalSync.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnCreateLocalSync.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnCreateLocalSync.DownBack = null;
            this.btnCreateLocalSync.DownBaseColor = System.Drawing.Color.CornflowerBlue;
            this.btnCreateLocalSync.FadeGlow = false;
            this.btnCreateLocalSync.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnCreateLocalSync.ForeColor = System.Drawing.Color.White;
            this.btnCreateLocalSync.InnerBorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnCreateLocalSync.IsDrawGlass = false;
            this.btnCreateLocalSync.Location = new System.Drawing.Point(6, 2);
            this.btnCreateLocalSync.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.btnCreateLocalSync.MouseBack = null;
            this.btnCreateLocalSync.MouseBaseColor = System.Drawing.Color.CornflowerBlue;
            this.btnCreateLocalSync.Name = "btnCreateLocalSync";
            this.btnCreateLocalSync.NormlBack = null;
            this.btnCreateLocalSync.Radius = 4;
            this.btnCreateLocalSync.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnCreateLocalSync.Size = new System.Drawing.Size(130, 38);
            this.btnCreateLocalSync.TabIndex = 1;
            this.btnCreateLocalSync.TabStop = false;
            this.btnCreateLocalSync.Text = "同步本地文件夹";
            this.btnCreateLocalSync.UseVisualStyleBackColor = false;
            this.btnCreateLocalSync.Click += new System.EventHandler(this.btnCreateLocalSync_Click);
            // 
            // btnCreateWebSync
            // 
            this.btnCreateWebSync.BackColor = System.Drawing.Color.Transparent;
            this.btnCreateWebSync.BaseColor = System.Drawing.Color.CornflowerBlue;
            this.btnCreateWebSync.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnCreateWebSync.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnCreateWebSync.DownBack = null;
            this.btnCreateWebSync.DownBaseColor = System.Drawing.Color.CornflowerBlue;
            this.btnCreateWebSync.FadeGlow = false;
            this.btnCreateWebSync.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnCreateWebSync.ForeColor = System.Drawing.Color.White;
            this.btnCreateWebSync.InnerBorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnCreateWebSync.IsDrawGlass = false;
            this.btnCreateWebSync.Location = new System.Drawing.Point(148, 2);
            this.btnCreateWebSync.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.btnCreateWebSync.MouseBack = null;
            this.btnCreateWebSync.MouseBaseColor = System.Drawing.Color.CornflowerBlue;
            this.btnCreateWebSync.Name = "btnCreateWebSync";
            this.btnCreateWebSync.NormlBack = null;
            this.btnCreateWebSync.Radius = 4;
            this.btnCreateWebSync.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnCreateWebSync.Size = new System.Drawing.Size(130, 38);
            this.btnCreateWebSync.TabIndex = 8;
            this.btnCreateWebSync.TabStop = false;
            this.btnCreateWebSync.Text = "同步云端文件夹";
            this.btnCreateWebSync.UseVisualStyleBackColor = false;
            this.btnCreateWebSync.Click += new System.EventHandler(this.btnCreateWebSync_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.BaseColor = System.Drawing.Color.Transparent;
            this.btnRefresh.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnRefresh.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnRefresh.DownBack = null;
            this.btnRefresh.DownBaseColor = System.Drawing.Color.Transparent;
            this.btnRefresh.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnRefresh.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnRefresh.Location = new System.Drawing.Point(290, 2);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.btnRefresh.MouseBack = null;
            this.btnRefresh.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.NormlBack = null;
            this.btnRefresh.Radius = 4;
            this.btnRefresh.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnRefresh.Size = new System.Drawing.Size(80, 38);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.TabStop = false;
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnSyncRecord
            // 
            this.btnSyncRecord.BackColor = System.Drawing.Color.Transparent;
            this.btnSyncRecord.BaseColor = System.Drawing.Color.Transparent;
            this.btnSyncRecord.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnSyncRecord.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnSyncRecord.DownBack = null;
            this.btnSyncRecord.DownBaseColor = System.Drawing.Color.Transparent;
            this.btnSyncRecord.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnSyncRecord.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnSyncRecord.Location = new System.Drawing.Point(382, 2);
            this.btnSyncRecord.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.btnSyncRecord.MouseBack = null;
            this.btnSyncRecord.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnSyncRecord.Name = "btnSyncRecord";
            this.btnSyncRecord.NormlBack = null;
            this.btnSyncRecord.Radius = 4;
            this.btnSyncRecord.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnSyncRecord.Size = new System.Drawing.Size(95, 38);
            this.btnSyncRecord.TabIndex = 5;
            this.btnSyncRecord.TabStop = false;
            this.btnSyncRecord.Text = "同步记录";
            this.btnSyncRecord.UseVisualStyleBackColor = false;
            this.btnSyncRecord.Visible = false;
            this.btnSyncRecord.Click += new System.EventHandler(this.btnSyncRecord_Click);
            // 
            // btnStart
            // 
            this.btnStart.BackColor = System.Drawing.Color.Transparent;
            this.btnStart.BaseColor = System.Drawing.Color.Transparent;
            this.btnStart.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnStart.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnStart.DownBack = null;
            this.btnStart.DownBaseColor = System.Drawing.Color.Transparent;
            this.btnStart.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnStart.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnStart.Location = new System.Drawing.Point(489, 2);
            this.btnStart.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.btnStart.MouseBack = null;
            this.btnStart.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnStart.Name = "btnStart";
            this.btnStart.NormlBack = null;
            this.btnStart.Radius = 4;
            this.btnStart.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnStart.Size = new System.Drawing.Size(80, 38);
            this.btnStart.TabIndex = 9;
            this.btnStart.TabStop = false;
            this.btnStart.Text = "暂停";
            this.btnStart.UseVisualStyleBackColor = false;
            this.btnStart.Visible = false;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.BaseColor = System.Drawing.Color.Transparent;
            this.btnDelete.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnDelete.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnDelete.DownBack = null;
            this.btnDelete.DownBaseColor = System.Drawing.Color.Transparent;
            this.btnDelete.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnDelete.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnDelete.Location = new System.Drawing.Point(581, 2);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.btnDelete.MouseBack = null;
            this.btnDelete.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.NormlBack = null;
            this.btnDelete.Radius = 4;
            this.btnDelete.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnDelete.Size = new System.Drawing.Size(80, 38);
            this.btnDelete.TabIndex = 11;
            this.btnDelete.TabStop = false;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // filePopmenu
            // 
            this.filePopmenu.Arrow = System.Drawing.Color.Black;
            this.filePopmenu.Back = System.Drawing.Color.White;
            this.filePopmenu.BackColor = System.Drawing.Color.White;
            this.filePopmenu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.filePopmenu.BackRadius = 4;
            this.filePopmenu.Base = System.Drawing.Color.FromArgb(105, 200, 254);
            this.filePopmenu.DropDownImageSeparator = System.Drawing.Color.FromArgb(197, 197, 197);
            this.filePopmenu.Font = new System.Drawing.Font("Microsoft YaHei", 10F);
            this.filePopmenu.Fore = System.Drawing.Color.FromArgb(107, 115, 130);
            this.filePopmenu.HoverFore = System.Drawing.Color.FromArgb(107, 115, 130);
            this.filePopmenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.filePopmenu.ItemAnamorphosis = false;
            this.filePopmenu.ItemBorder = System.Drawing.Color.FromArgb(244, 248, 254);
            this.filePopmenu.ItemBorderShow = false;
            this.filePopmenu.ItemHover = System.Drawing.Color.FromArgb(244, 248, 254);
            this.filePopmenu.ItemPressed = System.Drawing.Color.FromArgb(244, 248, 254);
            this.filePopmenu.ItemRadius = 4;
            this.filePopmenu.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.filePopmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStart,
            this.toolPause,
            this.tooDelete,
            this.toolSetting,
            this.toolSyncRecord,
            this.toolStripSeparator1,
            this.toolOpenWebFolder,
            this.toolOpenLocalFolder});
            this.filePopmenu.ItemSplitter = System.Drawing.Color.FromArgb(238, 238, 238);
            this.filePopmenu.Name = "filePopmenu";
            this.filePopmenu.RadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.filePopmenu.Size = new System.Drawing.Size(162, 252);
            this.filePopmenu.SkinAllColor = true;
            this.filePopmenu.TitleAnamorphosis = true;
            this.filePopmenu.TitleColor = System.Drawing.Color.White;
            this.filePopmenu.TitleRadius = 4;
            this.filePopmenu.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            // 
            // toolStart
            // 
            this.toolStart.AutoSize = false;
            this.toolStart.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.toolStart.ForeColor = System.Drawing.Color.DimGray;
            this.toolStart.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolStart.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStart.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStart.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.toolStart.Name = "toolStart";
            this.toolStart.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolStart.Size = new System.Drawing.Size(152, 26);
            this.toolStart.Text = "开始";
            this.toolStart.Visible = false;
            this.toolStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // toolPause
            // 
            this.toolPause.AutoSize = false;
            this.toolPause.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.toolPause.ForeColor = System.Drawing.Color.DimGray;
            this.toolPause.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.toolPause.Name = "toolPause";
            this.toolPause.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolPause.Size = new System.Drawing.Size(152, 26);
            this.toolPause.Text = "暂停";
            this.toolPause.Visible = false;
            // 
            // tooDelete
            // 
            this.tooDelete.AutoSize = false;
            this.tooDelete.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.tooDelete.ForeColor = System.Drawing.Color.DimGray;
            this.tooDelete.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.tooDelete.Name = "tooDelete";
            this.tooDelete.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.tooDelete.Size = new System.Drawing.Size(152, 26);
            this.tooDelete.Text = "删除";
            this.tooDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolSetting
            // 
            this.toolSetting.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.toolSetting.ForeColor = System.Drawing.Color.DimGray;
            this.toolSetting.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.toolSetting.Name = "toolSetting";
            this.toolSetting.Size = new System.Drawing.Size(161, 22);
            this.toolSetting.Text = "设置";
            this.toolSetting.Visible = false;
            this.toolSetting.Click += new System.EventHandler(this.toolSetting_Click);
            // 
            // toolSyncRecord
            // 
            this.toolSyncRecord.AutoSize = false;
            this.toolSyncRecord.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.toolSyncRecord.ForeColor = System.Drawing.Color.DimGray;
            this.toolSyncRecord.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.toolSyncRecord.Name = "toolSyncRecord";
            this.toolSyncRecord.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolSyncRecord.Size = new System.Drawing.Size(152, 26);
            this.toolSyncRecord.Text = "同步异常记录";
            this.toolSyncRecord.Click += new System.EventHandler(this.btnSyncRecord_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(158, 6);
            // 
            // toolOpenWebFolder
            // 
            this.toolOpenWebFolder.AutoSize = false;
            this.toolOpenWebFolder.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.toolOpenWebFolder.ForeColor = System.Drawing.Color.DimGray;
            this.toolOpenWebFolder.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.toolOpenWebFolder.Name = "toolOpenWebFolder";
            this.toolOpenWebFolder.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolOpenWebFolder.Size = new System.Drawing.Size(152, 26);
            this.toolOpenWebFolder.Text = "查看云端文件夹";
            this.toolOpenWebFolder.Click += new System.EventHandler(this.toolOpenWebFolder_Click);
            // 
            // toolOpenLocalFolder
            // 
            this.toolOpenLocalFolder.AutoSize = false;
            this.toolOpenLocalFolder.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.toolOpenLocalFolder.ForeColor = System.Drawing.Color.DimGray;
            this.toolOpenLocalFolder.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.toolOpenLocalFolder.Name = "toolOpenLocalFolder";
            this.toolOpenLocalFolder.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolOpenLocalFolder.Size = new System.Drawing.Size(152, 26);
            this.toolOpenLocalFolder.Text = "查看本地文件夹";
            this.toolOpenLocalFolder.Click += new System.EventHandler(this.toolOpenLocalFolder_Click);
            // 
            // MenuSyncFile
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuSyncFile";
            this.Size = new System.Drawing.Size(696, 44);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.filePopmenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private CCWin.SkinControl.SkinButton btnCreateLocalSync;
        private CCWin.SkinControl.SkinButton btnRefresh;
        private CCWin.SkinControl.SkinButton btnSyncRecord;
        private CCWin.SkinControl.SkinContextMenuStrip filePopmenu;
        private System.Windows.Forms.ToolStripMenuItem toolOpenWebFolder;
        private System.Windows.Forms.ToolStripMenuItem toolOpenLocalFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private CCWin.SkinControl.SkinButton btnCreateWebSync;
        private System.Windows.Forms.ToolStripMenuItem toolStart;
        private System.Windows.Forms.ToolStripMenuItem toolPause;
        private System.Windows.Forms.ToolStripMenuItem tooDelete;
        private System.Windows.Forms.ToolStripMenuItem toolSetting;
        private System.Windows.Forms.ToolStripMenuItem toolSyncRecord;
        private CCWin.SkinControl.SkinButton btnStart;
        private CCWin.SkinControl.SkinButton btnDelete;
    }
}
