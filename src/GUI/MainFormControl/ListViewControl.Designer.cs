using System.Collections;
using CloudBox.Helpers;
using log4net;

namespace CloudBox.GUI.MainFormControl
{
    partial class ListViewControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ListViewControl));

        /// <summary>
        /// 拖拽下载时各磁盘上的文件监控
        /// </summary>
        private static Hashtable watchers = null;

        public enum BackgroundWorkerAction { CONTINE, Check, AddToCollection, LockFile, ClearAll, Delete, Restore, LinkGetConf }

        public enum DisplayEmptyType { NetEmplty = 11 }

        public delegate void DelRefreshView();

        public delegate void DisplayEmptyview(int type);

        protected override void Dispose(bool disposing)
        {
            // The message event is static: a disposed list must not go on taking file jobs.
            CloudBox.Helpers.CloudBoxHelper.fileSend -= new CloudBox.Helpers.SendOptHandler(ReceiveParam);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// 布局：tlpWhole 第 0 列放列表，第 1 列（宽 0，显示动态栏时 258）放动态栏（第 0~2 行）；
        /// 第 0 行表头 tlpHeadBar，第 1 行分隔线，第 2 行文件列表（或空白页），第 3 行分页（同步列表时换成同步状态栏）。
        /// tlpHeadBar 的列：0 全选、1~4 排序表头（4 由代码放入 orderControl4）、5 视图切换、6 动态栏开关。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tlpWhole = new System.Windows.Forms.TableLayoutPanel();
            this.tlpHeadBar = new System.Windows.Forms.TableLayoutPanel();
            this.ckbAll = new CCWin.SkinControl.SkinCheckBox();
            this.orderControl1 = new CloudBox.GUI.Controls.OrderControl();
            this.orderControl2 = new CloudBox.GUI.Controls.OrderControl();
            this.orderControl3 = new CloudBox.GUI.Controls.OrderControl();
            this.panelViewSwitch = new System.Windows.Forms.Panel();
            this.panelSideBarSwitch = new System.Windows.Forms.Panel();
            this.skinPanel1 = new CCWin.SkinControl.SkinPanel();
            this.fileListView = new CloudBox.GUI.Controls.ExtendedControls.NewListView();
            this.pagerControl1 = new CloudBox.GUI.Controls.PagerControl();
            this.smallImageList = new System.Windows.Forms.ImageList(this.components);
            this.largeImageList = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.menuSearch = new CCWin.SkinControl.SkinContextMenuStrip();
            this.actionOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.actionDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.actionToSource = new System.Windows.Forms.ToolStripMenuItem();
            this.tlpWhole.SuspendLayout();
            this.tlpHeadBar.SuspendLayout();
            this.menuSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpWhole
            // 
            this.tlpWhole.BackColor = System.Drawing.Color.White;
            this.tlpWhole.ColumnCount = 2;
            this.tlpWhole.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpWhole.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tlpWhole.Controls.Add(this.tlpHeadBar, 0, 0);
            this.tlpWhole.Controls.Add(this.skinPanel1, 0, 1);
            this.tlpWhole.Controls.Add(this.fileListView, 0, 2);
            this.tlpWhole.Controls.Add(this.pagerControl1, 0, 3);
            this.tlpWhole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpWhole.Location = new System.Drawing.Point(0, 0);
            this.tlpWhole.Margin = new System.Windows.Forms.Padding(0);
            this.tlpWhole.Name = "tlpWhole";
            this.tlpWhole.RowCount = 4;
            this.tlpWhole.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpWhole.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tlpWhole.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpWhole.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpWhole.Size = new System.Drawing.Size(900, 560);
            this.tlpWhole.TabIndex = 0;
            // 
            // tlpHeadBar
            // 
            this.tlpHeadBar.BackColor = System.Drawing.Color.White;
            this.tlpHeadBar.ColumnCount = 7;
            this.tlpHeadBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpHeadBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpHeadBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tlpHeadBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tlpHeadBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tlpHeadBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpHeadBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tlpHeadBar.Controls.Add(this.ckbAll, 0, 0);
            this.tlpHeadBar.Controls.Add(this.orderControl1, 1, 0);
            this.tlpHeadBar.Controls.Add(this.orderControl2, 2, 0);
            this.tlpHeadBar.Controls.Add(this.orderControl3, 3, 0);
            this.tlpHeadBar.Controls.Add(this.panelViewSwitch, 5, 0);
            this.tlpHeadBar.Controls.Add(this.panelSideBarSwitch, 6, 0);
            this.tlpHeadBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpHeadBar.Location = new System.Drawing.Point(0, 0);
            this.tlpHeadBar.Margin = new System.Windows.Forms.Padding(0);
            this.tlpHeadBar.Name = "tlpHeadBar";
            this.tlpHeadBar.RowCount = 1;
            this.tlpHeadBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpHeadBar.Size = new System.Drawing.Size(900, 36);
            this.tlpHeadBar.TabIndex = 0;
            // 
            // ckbAll
            // 
            this.ckbAll.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ckbAll.AutoSize = true;
            this.ckbAll.BackColor = System.Drawing.Color.Transparent;
            this.ckbAll.Location = new System.Drawing.Point(8, 11);
            this.ckbAll.Margin = new System.Windows.Forms.Padding(0);
            this.ckbAll.Name = "ckbAll";
            this.ckbAll.Size = new System.Drawing.Size(15, 14);
            this.ckbAll.TabIndex = 0;
            this.ckbAll.UseVisualStyleBackColor = false;
            this.ckbAll.Click += new System.EventHandler(this.ckbAll_Click);
            // 
            // orderControl1
            // 
            this.orderControl1.BackColor = System.Drawing.Color.White;
            this.orderControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.orderControl1.HeadText = "文件名称";
            this.orderControl1.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.orderControl1.Name = "orderControl1";
            this.orderControl1.OrderState = 0;
            this.orderControl1.SortField = "fileName";
            this.orderControl1.TabIndex = 1;
            this.orderControl1.Click += new System.EventHandler(this.orderControl_Click);
            // 
            // orderControl2
            // 
            this.orderControl2.BackColor = System.Drawing.Color.White;
            this.orderControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.orderControl2.HeadText = "文件大小";
            this.orderControl2.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.orderControl2.Name = "orderControl2";
            this.orderControl2.OrderState = 0;
            this.orderControl2.SortField = "size";
            this.orderControl2.TabIndex = 2;
            this.orderControl2.Click += new System.EventHandler(this.orderControl_Click);
            // 
            // orderControl3
            // 
            this.orderControl3.BackColor = System.Drawing.Color.White;
            this.orderControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.orderControl3.HeadText = "修改时间";
            this.orderControl3.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.orderControl3.Name = "orderControl3";
            this.orderControl3.OrderState = 0;
            this.orderControl3.SortField = "mtime";
            this.orderControl3.TabIndex = 3;
            this.orderControl3.Click += new System.EventHandler(this.orderControl_Click);
            // 
            // panelViewSwitch
            // 
            this.panelViewSwitch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelViewSwitch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelViewSwitch.Margin = new System.Windows.Forms.Padding(0);
            this.panelViewSwitch.Name = "panelViewSwitch";
            this.panelViewSwitch.TabIndex = 4;
            this.panelViewSwitch.Click += new System.EventHandler(this.panelViewSwitch_Click);
            this.panelViewSwitch.Paint += new System.Windows.Forms.PaintEventHandler(this.panelViewSwitch_Paint);
            // 
            // panelSideBarSwitch
            // 
            this.panelSideBarSwitch.BackgroundImage = global::CloudBox.Properties.Resources.openSlideBar;
            this.panelSideBarSwitch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelSideBarSwitch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelSideBarSwitch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSideBarSwitch.Margin = new System.Windows.Forms.Padding(0);
            this.panelSideBarSwitch.Name = "panelSideBarSwitch";
            this.panelSideBarSwitch.TabIndex = 5;
            this.panelSideBarSwitch.Click += new System.EventHandler(this.panelSideBarSwitch_Click);
            // 
            // skinPanel1
            // 
            this.skinPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.skinPanel1.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skinPanel1.DownBack = null;
            this.skinPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.skinPanel1.MouseBack = null;
            this.skinPanel1.Name = "skinPanel1";
            this.skinPanel1.NormlBack = null;
            this.skinPanel1.TabIndex = 1;
            // 
            // fileListView
            // 
            this.fileListView.AllowDrop = true;
            this.fileListView.BackColor = System.Drawing.Color.White;
            this.fileListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.fileListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            new System.Windows.Forms.ColumnHeader() { Text = "文件名称", Width = 598, TextAlign = System.Windows.Forms.HorizontalAlignment.Center },
            new System.Windows.Forms.ColumnHeader() { Text = "文件大小", Width = 100, TextAlign = System.Windows.Forms.HorizontalAlignment.Center },
            new System.Windows.Forms.ColumnHeader() { Text = "修改时间", Width = 150, TextAlign = System.Windows.Forms.HorizontalAlignment.Center }});
            this.fileListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileListView.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.fileListView.FullRowSelect = true;
            this.fileListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.fileListView.HideSelection = false;
            this.fileListView.Margin = new System.Windows.Forms.Padding(0);
            this.fileListView.Name = "fileListView";
            this.fileListView.ShowItemToolTips = true;
            this.fileListView.TabIndex = 2;
            this.fileListView.UseCompatibleStateImageBehavior = false;
            this.fileListView.View = System.Windows.Forms.View.Details;
            this.fileListView.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.fileListView_DrawItem);
            this.fileListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.fileListView_ItemChecked);
            this.fileListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.fileListView_ItemDrag);
            this.fileListView.SizeChanged += new System.EventHandler(this.fileListView_SizeChanged);
            this.fileListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.fileListView_DragDrop);
            this.fileListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.fileListView_DragEnter);
            this.fileListView.DoubleClick += new System.EventHandler(this.fileListView_DoubleClick);
            this.fileListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.fileListView_MouseClick);
            this.fileListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fileListView_MouseDown);
            this.fileListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.fileListView_MouseMove);
            // 
            // pagerControl1
            // 
            this.pagerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pagerControl1.Margin = new System.Windows.Forms.Padding(0);
            this.pagerControl1.Name = "pagerControl1";
            this.pagerControl1.PageSize = PAGESIZE;
            this.pagerControl1.TabIndex = 3;
            this.pagerControl1.Visible = false;
            // 
            // smallImageList
            // 
            this.smallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.smallImageList.ImageSize = new System.Drawing.Size(32, 32);
            this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // largeImageList
            // 
            this.largeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.largeImageList.ImageSize = new System.Drawing.Size(64, 64);
            this.largeImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // menuSearch
            // 
            this.menuSearch.Arrow = System.Drawing.Color.Black;
            this.menuSearch.Back = System.Drawing.Color.White;
            this.menuSearch.BackRadius = 4;
            this.menuSearch.Base = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(200)))), ((int)(((byte)(254)))));
            this.menuSearch.DropDownImageSeparator = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.menuSearch.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.menuSearch.Fore = System.Drawing.Color.Black;
            this.menuSearch.HoverFore = System.Drawing.Color.White;
            this.menuSearch.ItemAnamorphosis = true;
            this.menuSearch.ItemBorder = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(140)))), ((int)(((byte)(240)))));
            this.menuSearch.ItemBorderShow = true;
            this.menuSearch.ItemHover = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(140)))), ((int)(((byte)(240)))));
            this.menuSearch.ItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(140)))), ((int)(((byte)(240)))));
            this.menuSearch.ItemRadius = 4;
            this.menuSearch.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.menuSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.actionOpen,
            this.actionDownload,
            this.actionToSource});
            this.menuSearch.ItemSplitter = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.menuSearch.Name = "menuSearch";
            this.menuSearch.RadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.menuSearch.Size = new System.Drawing.Size(161, 76);
            this.menuSearch.SkinAllColor = true;
            this.menuSearch.TitleAnamorphosis = true;
            this.menuSearch.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(228)))), ((int)(((byte)(236)))));
            this.menuSearch.TitleRadius = 4;
            this.menuSearch.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            // 
            // actionOpen
            // 
            this.actionOpen.Name = "actionOpen";
            this.actionOpen.Size = new System.Drawing.Size(160, 24);
            this.actionOpen.Text = "打开";
            this.actionOpen.Click += new System.EventHandler(this.actionOpen_Click);
            // 
            // actionDownload
            // 
            this.actionDownload.Name = "actionDownload";
            this.actionDownload.Size = new System.Drawing.Size(160, 24);
            this.actionDownload.Text = "下载";
            this.actionDownload.Click += new System.EventHandler(this.actionDownload_Click);
            // 
            // actionToSource
            // 
            this.actionToSource.Name = "actionToSource";
            this.actionToSource.Size = new System.Drawing.Size(160, 24);
            this.actionToSource.Text = "打开所在位置";
            this.actionToSource.Click += new System.EventHandler(this.actionToSource_Click);
            // 
            // ListViewControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpWhole);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ListViewControl";
            this.Size = new System.Drawing.Size(900, 560);
            this.Load += new System.EventHandler(this.ListViewControl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ListViewControl_Paint);
            this.tlpWhole.ResumeLayout(false);
            this.tlpHeadBar.ResumeLayout(false);
            this.tlpHeadBar.PerformLayout();
            this.menuSearch.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// 视图切换按钮上的四宫格图标
        /// </summary>
        private void panelViewSwitch_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            int x = (panelViewSwitch.Width - 14) / 2, y = (panelViewSwitch.Height - 14) / 2;
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(140, 140, 140)))
            {
                for (int i = 0; i < 4; i++) e.Graphics.FillRectangle(brush, x + (i % 2) * 8, y + (i / 2) * 8, 6, 6);
            }
        }

        #region 同步状态图标、清空最近访问

        /// <summary>
        /// 同步进行中（未暂停）时本机同步文件夹显示同步图标
        /// </summary>
        private bool syncIconActive = true;
        /// <summary>
        /// 按本机同步状态改过图标的文件夹 id，同步删除后据此改回普通图标
        /// </summary>
        private readonly System.Collections.Generic.HashSet<string> syncIconIds = new System.Collections.Generic.HashSet<string>();

        /// <summary>
        /// 刷新列表中同步文件夹的图标。upLoad 为 true（同步线程完成首轮同步）或同步未暂停时显示同步图标，
        /// 否则（暂停、删除同步后）显示普通图标。可在同步线程中调用。
        /// </summary>
        private void UpdateLocalIcon(bool upLoad)
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated) BeginInvoke(new System.Action<bool>(UpdateLocalIcon), upLoad);
                return;
            }
            syncIconActive = upLoad || !CloudBox.Context.RuntimeContext.GetContext().IsPaused;
            RefreshSyncIcons();
        }

        /// <summary>
        /// 本地路径 path（同步根目录或其中的文件）的同步状态有变化：通知资源管理器刷新该路径的图标，并刷新列表中的同步图标。
        /// </summary>
        private void AddUpdateIconPaths(string path)
        {
            if (string.IsNullOrEmpty(path)) return;
            if (InvokeRequired)
            {
                if (IsHandleCreated) BeginInvoke(new System.Action<string>(AddUpdateIconPaths), path);
                return;
            }
            try
            {
                CloudBox.Helpers.ShellHelper.NotifyItemChange(path);
            }
            catch (System.Exception ex)
            {
                log.Info("刷新本地图标失败::" + ex.Message);
            }
            RefreshSyncIcons();
        }

        /// <summary>
        /// 列表中属于本机某个同步单元的文件夹（同步根目录的云端 id，或在其 rootFile 记录的文件树中）按 syncIconActive 设置 syncType 并重算图标；
        /// 之前改过、现在已不属于任何同步单元的文件夹改回普通图标。
        /// </summary>
        private void RefreshSyncIcons()
        {
            WorkSpaceEnum workSpace = CloudBox.Context.RuntimeContext.GetContext().currentWorkSpace;
            System.Collections.Generic.List<CloudBox.Disk.SyncFoldUnit> units = new System.Collections.Generic.List<CloudBox.Disk.SyncFoldUnit>(CloudBox.Context.RuntimeContext.GetContext().syncFoldUnitList);
            foreach (System.Windows.Forms.ListViewItem item in fileListView.Items)
            {
                CommonFileInfo info = item.Tag as CommonFileInfo;
                if (info == null || info.fileType != 0 || string.IsNullOrEmpty(info.id)) continue;
                bool inUnit = units.Exists(u => u != null && u.syncFoldInfo != null
                    && (info.id.Equals(u.syncFoldInfo.CloudFoldId) || (u.rootFile != null && u.rootFile.FindFoldChildById(info.id) != null)));
                if (inUnit) syncIconIds.Add(info.id);
                else if (!syncIconIds.Remove(info.id)) continue;
                info.syncType = inUnit && syncIconActive ? "1" : "0";
                item.ImageIndex = CloudBox.Utils.CommonUtils.GetFolderIconId(info, workSpace);
            }
        }

        /// <summary>
        /// 清空最近访问（确认后在 bgWorkerOtherOp 中请求，完成后刷新列表）
        /// </summary>
        private void DoClearFile()
        {
            System.Windows.Forms.DialogResult result = CloudBox.GUI.Controls.ExtendedControls.MessageBox.MyMessageBox.Show(null, "确定要清空最近访问记录吗？", "请确认",
                CloudBox.GUI.Controls.ExtendedControls.MessageBox.MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, null, -1);
            if (result != System.Windows.Forms.DialogResult.OK) return;
            Init_bgWorkerOtherOp();
            if (!bgWorkerOtherOp.IsBusy)
            {
                action = BackgroundWorkerAction.ClearAll;
                bgWorkerOtherOp.RunWorkerAsync();
            }
        }

        #endregion
    }
}
