namespace CloudBox.GUI.Menu
{
    partial class MenuShareLink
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnRefresh = new CCWin.SkinControl.SkinButton();
            this.btnCancelShare = new CCWin.SkinControl.SkinButton();
            this.btnEditShare = new CCWin.SkinControl.SkinButton();
            this.filePopmenu = new CCWin.SkinControl.SkinContextMenuStrip();
            this.toolCancelShare = new System.Windows.Forms.ToolStripMenuItem();
            this.toolEditShare = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            this.filePopmenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.btnRefresh);
            this.flowLayoutPanel1.Controls.Add(this.btnCancelShare);
            this.flowLayoutPanel1.Controls.Add(this.btnEditShare);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.flowLayoutPanel1.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(266, 35);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnRefresh.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnRefresh.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnRefresh.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnRefresh.BaseColor = System.Drawing.Color.Transparent;
            this.btnRefresh.DownBack = null;
            this.btnRefresh.DownBaseColor = System.Drawing.Color.Transparent;
            this.btnRefresh.Radius = 4;
            this.btnRefresh.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnRefresh.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnRefresh.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnRefresh.IsDrawBorder = true;
            this.btnRefresh.Location = new System.Drawing.Point(5, 3);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(5, 2, 5, 5);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(64, 30);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.TabStop = false;
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnCancelShare
            // 
            this.btnCancelShare.BackColor = System.Drawing.Color.Transparent;
            this.btnCancelShare.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnCancelShare.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancelShare.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnCancelShare.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnCancelShare.BaseColor = System.Drawing.Color.Transparent;
            this.btnCancelShare.DownBack = null;
            this.btnCancelShare.DownBaseColor = System.Drawing.Color.Transparent;
            this.btnCancelShare.Radius = 4;
            this.btnCancelShare.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnCancelShare.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnCancelShare.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnCancelShare.IsDrawBorder = true;
            this.btnCancelShare.Location = new System.Drawing.Point(79, 3);
            this.btnCancelShare.Margin = new System.Windows.Forms.Padding(5, 2, 5, 5);
            this.btnCancelShare.Name = "btnCancelShare";
            this.btnCancelShare.Size = new System.Drawing.Size(64, 30);
            this.btnCancelShare.TabIndex = 3;
            this.btnCancelShare.TabStop = false;
            this.btnCancelShare.Text = "取消分享";
            this.btnCancelShare.Click += new System.EventHandler(this.btnCancelShare_Click);
            // 
            // btnEditShare
            // 
            this.btnEditShare.BackColor = System.Drawing.Color.Transparent;
            this.btnEditShare.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnEditShare.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnEditShare.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnEditShare.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnEditShare.BaseColor = System.Drawing.Color.Transparent;
            this.btnEditShare.DownBack = null;
            this.btnEditShare.DownBaseColor = System.Drawing.Color.Transparent;
            this.btnEditShare.Radius = 4;
            this.btnEditShare.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnEditShare.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnEditShare.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnEditShare.IsDrawBorder = true;
            this.btnEditShare.Location = new System.Drawing.Point(153, 3);
            this.btnEditShare.Margin = new System.Windows.Forms.Padding(5, 2, 5, 5);
            this.btnEditShare.Name = "btnEditShare";
            this.btnEditShare.Size = new System.Drawing.Size(64, 30);
            this.btnEditShare.TabIndex = 6;
            this.btnEditShare.TabStop = false;
            this.btnEditShare.Text = "编辑分享";
            this.btnEditShare.Click += new System.EventHandler(this.btnEditShare_Click);
            // 
            // filePopmenu
            // 
            this.filePopmenu.Arrow = System.Drawing.Color.Black;
            this.filePopmenu.Back = System.Drawing.Color.White;
            this.filePopmenu.BackColor = System.Drawing.Color.White;
            this.filePopmenu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.filePopmenu.BackRadius = 4;
            this.filePopmenu.Base = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(200)))), ((int)(((byte)(254)))));
            this.filePopmenu.DropDownImageSeparator = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.filePopmenu.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.filePopmenu.Fore = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.filePopmenu.HoverFore = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.filePopmenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.filePopmenu.ItemAnamorphosis = false;
            this.filePopmenu.ItemBorder = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(248)))), ((int)(((byte)(254)))));
            this.filePopmenu.ItemBorderShow = false;
            this.filePopmenu.ItemHover = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(248)))), ((int)(((byte)(254)))));
            this.filePopmenu.ItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(248)))), ((int)(((byte)(254)))));
            this.filePopmenu.ItemRadius = 4;
            this.filePopmenu.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.filePopmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolCancelShare,
            this.toolEditShare});
            this.filePopmenu.ItemSplitter = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.filePopmenu.Name = "filePopmenu";
            this.filePopmenu.RadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.filePopmenu.Size = new System.Drawing.Size(153, 90);
            this.filePopmenu.SkinAllColor = true;
            this.filePopmenu.TitleAnamorphosis = true;
            this.filePopmenu.TitleColor = System.Drawing.Color.White;
            this.filePopmenu.TitleRadius = 4;
            this.filePopmenu.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            // 
            // toolCancelShare
            // 
            this.toolCancelShare.AutoSize = false;
            this.toolCancelShare.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.toolCancelShare.ForeColor = System.Drawing.Color.DimGray;
            this.toolCancelShare.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.toolCancelShare.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolCancelShare.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.toolCancelShare.Name = "toolCancelShare";
            this.toolCancelShare.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolCancelShare.Size = new System.Drawing.Size(152, 26);
            this.toolCancelShare.Text = "取消分享";
            this.toolCancelShare.Click += new System.EventHandler(this.btnCancelShare_Click);
            // 
            // toolEditShare
            // 
            this.toolEditShare.AutoSize = false;
            this.toolEditShare.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.toolEditShare.ForeColor = System.Drawing.Color.DimGray;
            this.toolEditShare.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.toolEditShare.Name = "toolEditShare";
            this.toolEditShare.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolEditShare.Size = new System.Drawing.Size(152, 26);
            this.toolEditShare.Text = "编辑分享";
            this.toolEditShare.Click += new System.EventHandler(this.btnEditShare_Click);
            // 
            // MenuShareLink
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuShareLink";
            this.Size = new System.Drawing.Size(266, 35);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.filePopmenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private CCWin.SkinControl.SkinButton btnCancelShare;
        private CCWin.SkinControl.SkinButton btnEditShare;
        private CCWin.SkinControl.SkinContextMenuStrip filePopmenu;
        private System.Windows.Forms.ToolStripMenuItem toolEditShare;
        private System.Windows.Forms.ToolStripMenuItem toolCancelShare;
        private CCWin.SkinControl.SkinButton btnRefresh;
    }
}
