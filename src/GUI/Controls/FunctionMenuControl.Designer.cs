namespace CloudBox.GUI.Controls
{
    partial class FunctionMenuControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FunctionMenuControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.skinToolStripQuickVisit = new CCWin.SkinControl.SkinToolStrip();
            this.tsbTransfer = new System.Windows.Forms.ToolStripButton();
            this.tsbMysync = new System.Windows.Forms.ToolStripButton();
            this.skinToolStripFuntionMenu = new CCWin.SkinControl.SkinToolStrip();
            this.tsbRecentVisit = new System.Windows.Forms.ToolStripButton();
            this.tsbEnterpriseSpace = new System.Windows.Forms.ToolStripButton();
            this.tsbPersonalFile = new System.Windows.Forms.ToolStripButton();
            this.tsbMyFavorities = new System.Windows.Forms.ToolStripButton();
            this.tsbShareFile = new System.Windows.Forms.ToolStripButton();
            this.tsbShareLink = new System.Windows.Forms.ToolStripButton();
            this.tsbRecycleBin = new System.Windows.Forms.ToolStripButton();
            this.skinVScrollBar = new CCWin.SkinControl.SkinVScrollBar();
            this.tableLayoutPanel1.SuspendLayout();
            this.skinToolStripQuickVisit.SuspendLayout();
            this.skinToolStripFuntionMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Controls.Add(this.skinToolStripQuickVisit, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.skinToolStripFuntionMenu, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.skinVScrollBar, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(184, 480);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // skinToolStripQuickVisit
            // 
            this.skinToolStripQuickVisit.Arrow = System.Drawing.Color.Black;
            this.skinToolStripQuickVisit.Back = System.Drawing.Color.Transparent;
            this.skinToolStripQuickVisit.BackColor = System.Drawing.Color.Transparent;
            this.skinToolStripQuickVisit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.skinToolStripQuickVisit.BackRadius = 4;
            this.skinToolStripQuickVisit.BackRectangle = new System.Drawing.Rectangle(10, 10, 10, 10);
            this.skinToolStripQuickVisit.Base = System.Drawing.Color.Transparent;
            this.skinToolStripQuickVisit.BaseFore = System.Drawing.Color.Gray;
            this.skinToolStripQuickVisit.BaseForeAnamorphosis = false;
            this.skinToolStripQuickVisit.BaseForeAnamorphosisBorder = 4;
            this.skinToolStripQuickVisit.BaseForeAnamorphosisColor = System.Drawing.Color.Transparent;
            this.skinToolStripQuickVisit.BaseForeOffset = new System.Drawing.Point(0, 0);
            this.skinToolStripQuickVisit.BaseHoverFore = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(139)))), ((int)(((byte)(236)))));
            this.skinToolStripQuickVisit.BaseItemAnamorphosis = false;
            this.skinToolStripQuickVisit.BaseItemBorder = System.Drawing.Color.Transparent;
            this.skinToolStripQuickVisit.BaseItemBorderShow = false;
            this.skinToolStripQuickVisit.BaseItemDown = ((System.Drawing.Image)(resources.GetObject("skinToolStripQuickVisit.BaseItemDown")));
            this.skinToolStripQuickVisit.BaseItemHover = System.Drawing.Color.Transparent;
            this.skinToolStripQuickVisit.BaseItemMouse = ((System.Drawing.Image)(resources.GetObject("skinToolStripQuickVisit.BaseItemMouse")));
            this.skinToolStripQuickVisit.BaseItemNorml = null;
            this.skinToolStripQuickVisit.BaseItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(240)))), ((int)(((byte)(252)))));
            this.skinToolStripQuickVisit.BaseItemRadius = 4;
            this.skinToolStripQuickVisit.BaseItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.skinToolStripQuickVisit.BaseItemSplitter = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.skinToolStripQuickVisit.BindTabControl = null;
            this.skinToolStripQuickVisit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skinToolStripQuickVisit.DropDownImageSeparator = System.Drawing.Color.Black;
            this.skinToolStripQuickVisit.Fore = System.Drawing.Color.Gray;
            this.skinToolStripQuickVisit.GripMargin = new System.Windows.Forms.Padding(2, 2, 4, 2);
            this.skinToolStripQuickVisit.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.skinToolStripQuickVisit.HoverFore = System.Drawing.Color.White;
            this.skinToolStripQuickVisit.ImageScalingSize = new System.Drawing.Size(28, 28);
            this.skinToolStripQuickVisit.ItemAnamorphosis = false;
            this.skinToolStripQuickVisit.ItemBorder = System.Drawing.Color.Transparent;
            this.skinToolStripQuickVisit.ItemBorderShow = false;
            this.skinToolStripQuickVisit.ItemHover = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.skinToolStripQuickVisit.ItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.skinToolStripQuickVisit.ItemRadius = 4;
            this.skinToolStripQuickVisit.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.skinToolStripQuickVisit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbTransfer,
            this.tsbMysync});
            this.skinToolStripQuickVisit.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.skinToolStripQuickVisit.Location = new System.Drawing.Point(0, 288);
            this.skinToolStripQuickVisit.Name = "skinToolStripQuickVisit";
            this.skinToolStripQuickVisit.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.skinToolStripQuickVisit.Size = new System.Drawing.Size(174, 192);
            this.skinToolStripQuickVisit.SkinAllColor = true;
            this.skinToolStripQuickVisit.TabIndex = 3;
            this.skinToolStripQuickVisit.TitleAnamorphosis = false;
            this.skinToolStripQuickVisit.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(228)))), ((int)(((byte)(236)))));
            this.skinToolStripQuickVisit.TitleRadius = 4;
            this.skinToolStripQuickVisit.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            // 
            // tsbTransfer
            // 
            this.tsbTransfer.AutoSize = false;
            this.tsbTransfer.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.tsbTransfer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.tsbTransfer.Image = global::CloudBox.Properties.Resources.transfer_grey;
            this.tsbTransfer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbTransfer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTransfer.Name = "tsbTransfer";
            this.tsbTransfer.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.tsbTransfer.Size = new System.Drawing.Size(230, 40);
            this.tsbTransfer.Text = "  传输列表";
            this.tsbTransfer.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tsbTransfer.Click += new System.EventHandler(this.tsbTransfer_Click);
            this.tsbTransfer.Paint += new System.Windows.Forms.PaintEventHandler(this.tsbTransfer_Paint);
            // 
            // tsbMysync
            // 
            this.tsbMysync.AutoSize = false;
            this.tsbMysync.Font = new System.Drawing.Font("Microsoft YaHei UI", 9.5F);
            this.tsbMysync.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.tsbMysync.Image = global::CloudBox.Properties.Resources.mySync_grey;
            this.tsbMysync.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbMysync.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMysync.Name = "tsbMysync";
            this.tsbMysync.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.tsbMysync.Size = new System.Drawing.Size(230, 40);
            this.tsbMysync.Text = "  我的同步";
            this.tsbMysync.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tsbMysync.Click += new System.EventHandler(this.tsbMysync_Click);
            // 
            // skinToolStripFuntionMenu
            // 
            this.skinToolStripFuntionMenu.Arrow = System.Drawing.Color.Black;
            this.skinToolStripFuntionMenu.AutoSize = false;
            this.skinToolStripFuntionMenu.Back = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.BackColor = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.skinToolStripFuntionMenu.BackRadius = 4;
            this.skinToolStripFuntionMenu.BackRectangle = new System.Drawing.Rectangle(10, 10, 10, 10);
            this.skinToolStripFuntionMenu.Base = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.BaseFore = System.Drawing.Color.Gray;
            this.skinToolStripFuntionMenu.BaseForeAnamorphosis = false;
            this.skinToolStripFuntionMenu.BaseForeAnamorphosisBorder = 4;
            this.skinToolStripFuntionMenu.BaseForeAnamorphosisColor = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.BaseForeOffset = new System.Drawing.Point(0, 0);
            this.skinToolStripFuntionMenu.BaseHoverFore = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(139)))), ((int)(((byte)(236)))));
            this.skinToolStripFuntionMenu.BaseItemAnamorphosis = false;
            this.skinToolStripFuntionMenu.BaseItemBorder = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.BaseItemBorderShow = false;
            this.skinToolStripFuntionMenu.BaseItemDown = ((System.Drawing.Image)(resources.GetObject("skinToolStripFuntionMenu.BaseItemDown")));
            this.skinToolStripFuntionMenu.BaseItemHover = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.BaseItemMouse = ((System.Drawing.Image)(resources.GetObject("skinToolStripFuntionMenu.BaseItemMouse")));
            this.skinToolStripFuntionMenu.BaseItemNorml = null;
            this.skinToolStripFuntionMenu.BaseItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(240)))), ((int)(((byte)(252)))));
            this.skinToolStripFuntionMenu.BaseItemRadius = 4;
            this.skinToolStripFuntionMenu.BaseItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.skinToolStripFuntionMenu.BaseItemSplitter = System.Drawing.SystemColors.Control;
            this.skinToolStripFuntionMenu.BindTabControl = null;
            this.skinToolStripFuntionMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skinToolStripFuntionMenu.DropDownImageSeparator = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.Fore = System.Drawing.Color.Gray;
            this.skinToolStripFuntionMenu.GripMargin = new System.Windows.Forms.Padding(2, 2, 4, 2);
            this.skinToolStripFuntionMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.skinToolStripFuntionMenu.HoverFore = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(139)))), ((int)(((byte)(236)))));
            this.skinToolStripFuntionMenu.ImageScalingSize = new System.Drawing.Size(28, 28);
            this.skinToolStripFuntionMenu.ItemAnamorphosis = false;
            this.skinToolStripFuntionMenu.ItemBorder = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.ItemBorderShow = false;
            this.skinToolStripFuntionMenu.ItemHover = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.ItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(240)))), ((int)(((byte)(252)))));
            this.skinToolStripFuntionMenu.ItemRadius = 4;
            this.skinToolStripFuntionMenu.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.skinToolStripFuntionMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRecentVisit,
            this.tsbEnterpriseSpace,
            this.tsbPersonalFile,
            this.tsbMyFavorities,
            this.tsbShareFile,
            this.tsbShareLink,
            this.tsbRecycleBin});
            this.skinToolStripFuntionMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.skinToolStripFuntionMenu.Location = new System.Drawing.Point(0, 0);
            this.skinToolStripFuntionMenu.Name = "skinToolStripFuntionMenu";
            this.skinToolStripFuntionMenu.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.skinToolStripFuntionMenu.Size = new System.Drawing.Size(174, 288);
            this.skinToolStripFuntionMenu.SkinAllColor = true;
            this.skinToolStripFuntionMenu.TabIndex = 2;
            this.skinToolStripFuntionMenu.TitleAnamorphosis = false;
            this.skinToolStripFuntionMenu.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(228)))), ((int)(((byte)(236)))));
            this.skinToolStripFuntionMenu.TitleRadius = 4;
            this.skinToolStripFuntionMenu.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            // 
            // tsbRecentVisit
            // 
            this.tsbRecentVisit.AutoSize = false;
            this.tsbRecentVisit.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.tsbRecentVisit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.tsbRecentVisit.Image = ((System.Drawing.Image)(resources.GetObject("tsbRecentVisit.Image")));
            this.tsbRecentVisit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbRecentVisit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRecentVisit.Name = "tsbRecentVisit";
            this.tsbRecentVisit.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.tsbRecentVisit.Size = new System.Drawing.Size(230, 40);
            this.tsbRecentVisit.Text = "  最近访问";
            this.tsbRecentVisit.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tsbRecentVisit.Click += new System.EventHandler(this.tsbRecentVisit_Click);
            // 
            // tsbEnterpriseSpace
            // 
            this.tsbEnterpriseSpace.AutoSize = false;
            this.tsbEnterpriseSpace.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.tsbEnterpriseSpace.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.tsbEnterpriseSpace.Image = global::CloudBox.Properties.Resources.team_grey;
            this.tsbEnterpriseSpace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbEnterpriseSpace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEnterpriseSpace.Name = "tsbEnterpriseSpace";
            this.tsbEnterpriseSpace.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.tsbEnterpriseSpace.Size = new System.Drawing.Size(230, 40);
            this.tsbEnterpriseSpace.Text = "  团队空间";
            this.tsbEnterpriseSpace.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tsbEnterpriseSpace.Click += new System.EventHandler(this.tsbEnterpriseSpace_Click);
            this.tsbEnterpriseSpace.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsbEnterpriseSpace_MouseDown);
            this.tsbEnterpriseSpace.Paint += new System.Windows.Forms.PaintEventHandler(this.tsbEnterpriseSpace_Paint);
            // 
            // tsbPersonalFile
            // 
            this.tsbPersonalFile.AutoSize = false;
            this.tsbPersonalFile.Checked = true;
            this.tsbPersonalFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbPersonalFile.Font = new System.Drawing.Font("Microsoft YaHei UI", 9.5F);
            this.tsbPersonalFile.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.tsbPersonalFile.Image = global::CloudBox.Properties.Resources.person_grey;
            this.tsbPersonalFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbPersonalFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPersonalFile.Name = "tsbPersonalFile";
            this.tsbPersonalFile.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.tsbPersonalFile.Size = new System.Drawing.Size(230, 40);
            this.tsbPersonalFile.Text = "  个人文件";
            this.tsbPersonalFile.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tsbPersonalFile.CheckStateChanged += new System.EventHandler(this.tsbPersonalFile_CheckStateChanged);
            this.tsbPersonalFile.Click += new System.EventHandler(this.tsbPersonalFile_Click);
            // 
            // tsbMyFavorities
            // 
            this.tsbMyFavorities.AutoSize = false;
            this.tsbMyFavorities.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.tsbMyFavorities.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.tsbMyFavorities.Image = global::CloudBox.Properties.Resources.favority_grey;
            this.tsbMyFavorities.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbMyFavorities.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMyFavorities.Name = "tsbMyFavorities";
            this.tsbMyFavorities.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.tsbMyFavorities.Size = new System.Drawing.Size(230, 40);
            this.tsbMyFavorities.Text = "  我的收藏";
            this.tsbMyFavorities.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tsbMyFavorities.Click += new System.EventHandler(this.tsbMyFavorities_Click);
            // 
            // tsbShareFile
            // 
            this.tsbShareFile.AutoSize = false;
            this.tsbShareFile.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.tsbShareFile.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.tsbShareFile.Image = global::CloudBox.Properties.Resources.share_grey;
            this.tsbShareFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbShareFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShareFile.Name = "tsbShareFile";
            this.tsbShareFile.Size = new System.Drawing.Size(230, 40);
            this.tsbShareFile.Text = "   共享     ";
            this.tsbShareFile.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tsbShareFile.Click += new System.EventHandler(this.tsbShareFile_Click);
            // 
            // tsbShareLink
            // 
            this.tsbShareLink.AutoSize = false;
            this.tsbShareLink.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.tsbShareLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.tsbShareLink.Image = global::CloudBox.Properties.Resources.transferlink_grey;
            this.tsbShareLink.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbShareLink.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShareLink.Name = "tsbShareLink";
            this.tsbShareLink.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.tsbShareLink.Size = new System.Drawing.Size(230, 40);
            this.tsbShareLink.Text = "  分享链接";
            this.tsbShareLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbShareLink.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tsbShareLink.Click += new System.EventHandler(this.tsbShareLink_Click);
            // 
            // tsbRecycleBin
            // 
            this.tsbRecycleBin.AutoSize = false;
            this.tsbRecycleBin.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.tsbRecycleBin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.tsbRecycleBin.Image = global::CloudBox.Properties.Resources.recyle_grey;
            this.tsbRecycleBin.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbRecycleBin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRecycleBin.Name = "tsbRecycleBin";
            this.tsbRecycleBin.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.tsbRecycleBin.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.tsbRecycleBin.Size = new System.Drawing.Size(230, 40);
            this.tsbRecycleBin.Text = "  回收站   ";
            this.tsbRecycleBin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbRecycleBin.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tsbRecycleBin.Click += new System.EventHandler(this.tsbRecycleBin_Click);
            // 
            // skinVScrollBar
            // 
            this.skinVScrollBar.Cursor = System.Windows.Forms.Cursors.Default;
            this.skinVScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skinVScrollBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.skinVScrollBar.Location = new System.Drawing.Point(177, 3);
            this.skinVScrollBar.Name = "skinVScrollBar";
            this.skinVScrollBar.Size = new System.Drawing.Size(4, 282);
            this.skinVScrollBar.SmallChange = 10;
            this.skinVScrollBar.TabIndex = 4;
            this.skinVScrollBar.TabStop = false;
            this.skinVScrollBar.Visible = false;
            this.skinVScrollBar.ValueChanged += new System.EventHandler(this.skinVScrollBar_ValueChanged);
            this.skinVScrollBar.SizeChanged += new System.EventHandler(this.skinVScrollBar_SizeChanged);
            // 
            // FunctionMenuControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FunctionMenuControl";
            this.Size = new System.Drawing.Size(184, 480);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.skinToolStripQuickVisit.ResumeLayout(false);
            this.skinToolStripQuickVisit.PerformLayout();
            this.skinToolStripFuntionMenu.ResumeLayout(false);
            this.skinToolStripFuntionMenu.PerformLayout();
            this.ResumeLayout(false);

        }

        private CCWin.SkinControl.SkinToolStrip skinToolStripFuntionMenu;
        private System.Windows.Forms.ToolStripButton tsbEnterpriseSpace;
        private System.Windows.Forms.ToolStripButton tsbPersonalFile;
        private System.Windows.Forms.ToolStripButton tsbMyFavorities;
        private System.Windows.Forms.ToolStripButton tsbShareFile;
        private System.Windows.Forms.ToolStripButton tsbShareLink;
        private System.Windows.Forms.ToolStripButton tsbRecycleBin;
        private System.Windows.Forms.ToolStripButton tsbRecentVisit;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private CCWin.SkinControl.SkinToolStrip skinToolStripQuickVisit;
        private System.Windows.Forms.ToolStripButton tsbTransfer;
        private System.Windows.Forms.ToolStripButton tsbMysync;
        private CCWin.SkinControl.SkinVScrollBar skinVScrollBar;
    }
}
