namespace CloudBox.GUI.Menu
{
    partial class MenuMyShareFile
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
            this.btnRefresh = new CCWin.SkinControl.SkinButton();
            this.btnDownload = new CCWin.SkinControl.SkinButton();
            this.btnCancelShare = new CCWin.SkinControl.SkinButton();
            this.filePopmenu = new CCWin.SkinControl.SkinContextMenuStrip();
            this.toolOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.toolShareSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolCancelShare = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            this.filePopmenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.btnRefresh);
            this.flowLayoutPanel1.Controls.Add(this.btnDownload);
            this.flowLayoutPanel1.Controls.Add(this.btnCancelShare);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Font = new System.Drawing.Font("Microsoft YaHei", 10F);
            this.flowLayoutPanel1.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(309, 44);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.BaseColor = System.Drawing.Color.Transparent;
            this.btnRefresh.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnRefresh.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnRefresh.DownBack = null;
            this.btnRefresh.DownBaseColor = System.Drawing.Color.Transparent;
            this.btnRefresh.FadeGlow = false;
            this.btnRefresh.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnRefresh.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnRefresh.IsDrawGlass = false;
            this.btnRefresh.Location = new System.Drawing.Point(6, 2);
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
            // btnDownload
            // 
            this.btnDownload.BackColor = System.Drawing.Color.Transparent;
            this.btnDownload.BaseColor = System.Drawing.Color.Transparent;
            this.btnDownload.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnDownload.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnDownload.DownBack = null;
            this.btnDownload.DownBaseColor = System.Drawing.Color.Transparent;
            this.btnDownload.FadeGlow = false;
            this.btnDownload.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnDownload.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnDownload.IsDrawGlass = false;
            this.btnDownload.Location = new System.Drawing.Point(98, 2);
            this.btnDownload.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.btnDownload.MouseBack = null;
            this.btnDownload.MouseBaseColor = System.Drawing.Color.White;
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.NormlBack = null;
            this.btnDownload.Radius = 4;
            this.btnDownload.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnDownload.Size = new System.Drawing.Size(80, 38);
            this.btnDownload.TabIndex = 3;
            this.btnDownload.TabStop = false;
            this.btnDownload.Text = "下载";
            this.btnDownload.UseVisualStyleBackColor = false;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnCancelShare
            // 
            this.btnCancelShare.BackColor = System.Drawing.Color.Transparent;
            this.btnCancelShare.BaseColor = System.Drawing.Color.Transparent;
            this.btnCancelShare.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnCancelShare.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnCancelShare.DownBack = null;
            this.btnCancelShare.DownBaseColor = System.Drawing.Color.Transparent;
            this.btnCancelShare.FadeGlow = false;
            this.btnCancelShare.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnCancelShare.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnCancelShare.IsDrawGlass = false;
            this.btnCancelShare.Location = new System.Drawing.Point(190, 2);
            this.btnCancelShare.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.btnCancelShare.MouseBack = null;
            this.btnCancelShare.MouseBaseColor = System.Drawing.Color.White;
            this.btnCancelShare.Name = "btnCancelShare";
            this.btnCancelShare.NormlBack = null;
            this.btnCancelShare.Radius = 4;
            this.btnCancelShare.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnCancelShare.Size = new System.Drawing.Size(80, 38);
            this.btnCancelShare.TabIndex = 4;
            this.btnCancelShare.TabStop = false;
            this.btnCancelShare.Text = "取消共享";
            this.btnCancelShare.UseVisualStyleBackColor = false;
            this.btnCancelShare.Click += new System.EventHandler(this.btnCancelShare_Click);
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
            this.toolOpen,
            this.toolDownload,
            this.toolShareSetting,
            this.toolCancelShare});
            this.filePopmenu.ItemSplitter = System.Drawing.Color.FromArgb(60, 148, 212);
            this.filePopmenu.Name = "filePopmenu";
            this.filePopmenu.RadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.filePopmenu.Size = new System.Drawing.Size(140, 132);
            this.filePopmenu.SkinAllColor = true;
            this.filePopmenu.TitleAnamorphosis = false;
            this.filePopmenu.TitleColor = System.Drawing.Color.White;
            this.filePopmenu.TitleRadius = 4;
            this.filePopmenu.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            // 
            // toolOpen
            // 
            this.toolOpen.AutoSize = false;
            this.toolOpen.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.toolOpen.ForeColor = System.Drawing.Color.DimGray;
            this.toolOpen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolOpen.ImageTransparentColor = System.Drawing.Color.White;
            this.toolOpen.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.toolOpen.Name = "toolOpen";
            this.toolOpen.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolOpen.Size = new System.Drawing.Size(152, 26);
            this.toolOpen.Text = "打开";
            this.toolOpen.Click += new System.EventHandler(this.toolOpen_Click);
            // 
            // toolDownload
            // 
            this.toolDownload.AutoSize = false;
            this.toolDownload.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.toolDownload.ForeColor = System.Drawing.Color.DimGray;
            this.toolDownload.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.toolDownload.Name = "toolDownload";
            this.toolDownload.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolDownload.Size = new System.Drawing.Size(152, 26);
            this.toolDownload.Text = "下载文件";
            this.toolDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // toolShareSetting
            // 
            this.toolShareSetting.AutoSize = false;
            this.toolShareSetting.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.toolShareSetting.ForeColor = System.Drawing.Color.DimGray;
            this.toolShareSetting.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.toolShareSetting.Name = "toolShareSetting";
            this.toolShareSetting.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolShareSetting.Size = new System.Drawing.Size(152, 26);
            this.toolShareSetting.Text = "共享管理";
            this.toolShareSetting.Visible = false;
            this.toolShareSetting.Click += new System.EventHandler(this.toolShareSetting_Click);
            // 
            // toolCancelShare
            // 
            this.toolCancelShare.AutoSize = false;
            this.toolCancelShare.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.toolCancelShare.ForeColor = System.Drawing.Color.DimGray;
            this.toolCancelShare.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.toolCancelShare.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolCancelShare.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.toolCancelShare.Name = "toolCancelShare";
            this.toolCancelShare.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolCancelShare.Size = new System.Drawing.Size(152, 26);
            this.toolCancelShare.Text = "取消共享";
            this.toolCancelShare.Click += new System.EventHandler(this.btnCancelShare_Click);
            // 
            // MenuMyShareFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuMyShareFile";
            this.Size = new System.Drawing.Size(309, 44);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.filePopmenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private CCWin.SkinControl.SkinButton btnRefresh;
        private CCWin.SkinControl.SkinButton btnDownload;
        private CCWin.SkinControl.SkinButton btnCancelShare;
        private CCWin.SkinControl.SkinContextMenuStrip filePopmenu;
        private System.Windows.Forms.ToolStripMenuItem toolOpen;
        private System.Windows.Forms.ToolStripMenuItem toolShareSetting;
        private System.Windows.Forms.ToolStripMenuItem toolDownload;
        private System.Windows.Forms.ToolStripMenuItem toolCancelShare;
    }
}
