/*
 * A toolbar and right-click menu for a favorites list. Each button or menu click forwards a file
 * operation through CloudBoxHelper.SendFileOptMsg. UpdateMenu stores the current selection in
 * selectList and shows or hides controls by how many items are selected. Call it before PopMenu so
 * the popup matches the selection.
 */
using CCWin;
using CCWin.SkinClass;
using CCWin.SkinControl;
using CloudBox.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CloudBox.GUI.Menu
{
    public class MenuMyFavorities : UserControl
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MenuMyFavorities));

        private System.ComponentModel.IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;
        private SkinButton btnDownload;
        private SkinButton btnCancel;
        private SkinContextMenuStrip filePopmenu;
        private ToolStripMenuItem toolReadOnly;
        private ToolStripMenuItem toolSharelink;
        private ToolStripMenuItem toolDownload;
        private ToolStripMenuItem toolCancel;
        private SkinButton btnRefresh;
        private ToolStripMenuItem toolEdit;

        private List<CollectionFileInfo> selectList = new List<CollectionFileInfo>();

        public MenuMyFavorities()
        {
            InitializeComponent();
        }

        public void UpdateMenu(object obj)
        {
            try
            {
                if (obj != null)
                {
                    // A non-null argument that is not a List<object> throws here; the catch logs
                    // it, and selectList and all visibilities stay as they were.
                    var collection = (List<object>)obj;
                    // OfType drops entries that are not CollectionFileInfo, so a list holding only
                    // other objects gives the no-selection layout.
                    selectList = collection.OfType<CollectionFileInfo>().ToList();
                }
                else if (selectList != null)
                {
                    selectList.Clear();
                }


                // With nothing selected only Refresh shows. toolReadOnly is not touched here, but
                // the designer starts it hidden and the other branches hide it too, so it stays
                // hidden.
                if (selectList == null || selectList.Count == 0)
                {
                    btnRefresh.Visible = true;
                    btnDownload.Visible = false;
                    btnCancel.Visible = false;

                    toolEdit.Visible = true;
                    toolDownload.Visible = true;
                    toolSharelink.Visible = true;
                }
                else if (selectList.Count == 1)
                {
                    btnRefresh.Visible = false;
                    btnDownload.Visible = true;
                    btnCancel.Visible = true;

                    toolReadOnly.Visible = false;
                    // fileType 0 gets one label and any other value gets the other; the click
                    // handler sends the same operation either way.
                    toolEdit.Text = selectList[0].fileType == 0 ? "打开" : "预览";
                    toolEdit.Visible = true;
                    toolDownload.Visible = true;
                    // An item with ownerType 5 hides the share-link entry; every other value shows
                    // it.
                    toolSharelink.Visible = selectList[0].ownerType != 5;
                }
                else
                {
                    // With two or more items selected only unfavoriting is offered, through
                    // btnCancel and toolCancel; toolCancel is never hidden.
                    btnRefresh.Visible = false;
                    btnDownload.Visible = false;
                    btnCancel.Visible = true;

                    toolReadOnly.Visible = false;
                    toolEdit.Visible = false;
                    toolDownload.Visible = false;
                    toolSharelink.Visible = false;
                }

            }
            catch (Exception ex)
            {
                // Failures are logged at Info level and not rethrown, so callers never see them.
                log.Info(ex.Message, ex);
            }
        }

        public void PopMenu(Control control, System.Drawing.Point position)
        {
            filePopmenu.Show(control, position);
        }


        private void btnDownload_Click(object sender, EventArgs e)
        {
            // toolDownload's Click also runs this handler.
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.DownLoad_File);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // toolCancel's Click is wired to this handler too, so both send AddToCollection with
            // argument 1.
            CloudBoxHelper.SendFileOptMsg(1, eFileOpt.AddToCollection);
        }

        private void toolSharelink_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(0, eFileOpt.ShareLink);
        }

        private void toolEdit_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.OpenFileOrFolder);
        }

        private void toolReadOnly_Click(object sender, EventArgs e)
        {

        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.Refresh);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// filePopmenu is not added to Controls; it appears only when PopMenu calls Show.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.btnRefresh = new SkinButton();
            this.btnDownload = new SkinButton();
            this.btnCancel = new SkinButton();
            this.filePopmenu = new SkinContextMenuStrip();
            this.toolReadOnly = new ToolStripMenuItem();
            this.toolEdit = new ToolStripMenuItem();
            this.toolCancel = new ToolStripMenuItem();
            this.toolSharelink = new ToolStripMenuItem();
            this.toolDownload = new ToolStripMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            this.filePopmenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.btnRefresh);
            this.flowLayoutPanel1.Controls.Add(this.btnDownload);
            this.flowLayoutPanel1.Controls.Add(this.btnCancel);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Font = new Font("Microsoft YaHei", 10F);
            this.flowLayoutPanel1.ForeColor = Color.CornflowerBlue;
            this.flowLayoutPanel1.Location = new Point(0, 0);
            this.flowLayoutPanel1.Margin = new Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new Padding(0, 1, 0, 0);
            this.flowLayoutPanel1.Size = new Size(378, 44);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = Color.Transparent;
            this.btnRefresh.BaseColor = Color.Transparent;
            this.btnRefresh.BorderColor = Color.CornflowerBlue;
            this.btnRefresh.ControlState = ControlState.Normal;
            this.btnRefresh.DownBack = null;
            this.btnRefresh.DownBaseColor = Color.Transparent;
            this.btnRefresh.Font = new Font("Microsoft YaHei", 9F);
            this.btnRefresh.ForeColor = Color.CornflowerBlue;
            this.btnRefresh.IsDrawGlass = false;
            this.btnRefresh.Location = new Point(6, 3);
            this.btnRefresh.Margin = new Padding(6, 2, 6, 2);
            this.btnRefresh.MouseBack = null;
            this.btnRefresh.MouseBaseColor = Color.Transparent;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.NormlBack = null;
            this.btnRefresh.Radius = 4;
            this.btnRefresh.RoundStyle = RoundStyle.All;
            this.btnRefresh.Size = new Size(80, 38);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.TabStop = false;
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.BackColor = Color.Transparent;
            this.btnDownload.BaseColor = Color.Transparent;
            this.btnDownload.BorderColor = Color.CornflowerBlue;
            this.btnDownload.ControlState = ControlState.Normal;
            this.btnDownload.DownBack = null;
            this.btnDownload.DownBaseColor = Color.Transparent;
            this.btnDownload.Font = new Font("Microsoft YaHei", 9F);
            this.btnDownload.ForeColor = Color.CornflowerBlue;
            this.btnDownload.IsDrawGlass = false;
            this.btnDownload.Location = new Point(98, 3);
            this.btnDownload.Margin = new Padding(6, 2, 6, 2);
            this.btnDownload.MouseBack = null;
            this.btnDownload.MouseBaseColor = Color.Transparent;
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.NormlBack = null;
            this.btnDownload.Radius = 4;
            this.btnDownload.RoundStyle = RoundStyle.All;
            this.btnDownload.Size = new Size(80, 38);
            this.btnDownload.TabIndex = 3;
            this.btnDownload.TabStop = false;
            this.btnDownload.Text = "下载";
            this.btnDownload.UseVisualStyleBackColor = false;
            this.btnDownload.Click += new EventHandler(this.btnDownload_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.BaseColor = Color.Transparent;
            this.btnCancel.BorderColor = Color.CornflowerBlue;
            this.btnCancel.ControlState = ControlState.Normal;
            this.btnCancel.DownBack = null;
            this.btnCancel.DownBaseColor = Color.Transparent;
            this.btnCancel.Font = new Font("Microsoft YaHei", 9F);
            this.btnCancel.ForeColor = Color.CornflowerBlue;
            this.btnCancel.IsDrawGlass = false;
            this.btnCancel.Location = new Point(190, 3);
            this.btnCancel.Margin = new Padding(6, 2, 6, 2);
            this.btnCancel.MouseBack = null;
            this.btnCancel.MouseBaseColor = Color.Transparent;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NormlBack = null;
            this.btnCancel.Radius = 4;
            this.btnCancel.RoundStyle = RoundStyle.All;
            this.btnCancel.Size = new Size(80, 38);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "取消收藏";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // filePopmenu
            // 
            this.filePopmenu.Arrow = Color.Black;
            this.filePopmenu.Back = Color.White;
            this.filePopmenu.BackColor = Color.White;
            this.filePopmenu.BackgroundImageLayout = ImageLayout.None;
            this.filePopmenu.BackRadius = 4;
            this.filePopmenu.Base = Color.FromArgb(105, 200, 254);
            this.filePopmenu.DropDownImageSeparator = Color.FromArgb(197, 197, 197);
            this.filePopmenu.Font = new Font("Microsoft YaHei", 10F);
            this.filePopmenu.Fore = Color.FromArgb(107, 115, 130);
            this.filePopmenu.HoverFore = Color.FromArgb(107, 115, 130);
            this.filePopmenu.ImageScalingSize = new Size(20, 20);
            this.filePopmenu.ItemAnamorphosis = false;
            this.filePopmenu.ItemBorder = Color.FromArgb(244, 248, 254);
            this.filePopmenu.ItemBorderShow = false;
            this.filePopmenu.ItemHover = Color.FromArgb(244, 248, 254);
            this.filePopmenu.ItemPressed = Color.FromArgb(244, 248, 254);
            this.filePopmenu.ItemRadius = 4;
            this.filePopmenu.ItemRadiusStyle = RoundStyle.All;
            this.filePopmenu.Items.AddRange(new ToolStripItem[] {
                this.toolReadOnly,
                this.toolEdit,
                this.toolCancel,
                this.toolSharelink,
                this.toolDownload});
            this.filePopmenu.ItemSplitter = Color.FromArgb(60, 148, 212);
            this.filePopmenu.Name = "filePopmenu";
            this.filePopmenu.RadiusStyle = RoundStyle.All;
            this.filePopmenu.Size = new Size(140, 164);
            this.filePopmenu.SkinAllColor = true;
            this.filePopmenu.TitleAnamorphosis = false;
            this.filePopmenu.TitleColor = Color.White;
            this.filePopmenu.TitleRadius = 4;
            this.filePopmenu.TitleRadiusStyle = RoundStyle.All;
            // 
            // toolReadOnly
            // 
            this.toolReadOnly.AutoSize = false;
            this.toolReadOnly.Font = new Font("Microsoft YaHei", 9F);
            this.toolReadOnly.ForeColor = Color.DimGray;
            this.toolReadOnly.Margin = new Padding(0, 3, 3, 3);
            this.toolReadOnly.Name = "toolReadOnly";
            this.toolReadOnly.Padding = new Padding(0, 2, 0, 2);
            this.toolReadOnly.Size = new Size(152, 26);
            this.toolReadOnly.Text = "预览";
            this.toolReadOnly.Visible = false;
            this.toolReadOnly.Click += new EventHandler(this.toolReadOnly_Click);
            // 
            // toolEdit
            // 
            this.toolEdit.AutoSize = false;
            this.toolEdit.Font = new Font("Microsoft YaHei", 9F);
            this.toolEdit.ForeColor = Color.DimGray;
            this.toolEdit.Margin = new Padding(0, 3, 3, 3);
            this.toolEdit.Name = "toolEdit";
            this.toolEdit.Padding = new Padding(0, 2, 0, 2);
            this.toolEdit.Size = new Size(152, 26);
            this.toolEdit.Text = "编辑";
            this.toolEdit.Click += new EventHandler(this.toolEdit_Click);
            // 
            // toolCancel
            // 
            this.toolCancel.AutoSize = false;
            this.toolCancel.Font = new Font("Microsoft YaHei", 9F);
            this.toolCancel.ForeColor = Color.DimGray;
            this.toolCancel.ImageAlign = ContentAlignment.TopRight;
            this.toolCancel.ImageScaling = ToolStripItemImageScaling.None;
            this.toolCancel.Margin = new Padding(0, 3, 3, 3);
            this.toolCancel.Name = "toolCancel";
            this.toolCancel.Padding = new Padding(0, 2, 0, 2);
            this.toolCancel.Size = new Size(152, 26);
            this.toolCancel.Text = "取消收藏";
            this.toolCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // toolSharelink
            // 
            this.toolSharelink.AutoSize = false;
            this.toolSharelink.Font = new Font("Microsoft YaHei", 9F);
            this.toolSharelink.ForeColor = Color.DimGray;
            this.toolSharelink.Margin = new Padding(0, 3, 3, 3);
            this.toolSharelink.Name = "toolSharelink";
            this.toolSharelink.Padding = new Padding(0, 2, 0, 2);
            this.toolSharelink.Size = new Size(152, 26);
            this.toolSharelink.Text = "分享链接";
            this.toolSharelink.Click += new EventHandler(this.toolSharelink_Click);
            // 
            // toolDownload
            // 
            this.toolDownload.AutoSize = false;
            this.toolDownload.Font = new Font("Microsoft YaHei", 9F);
            this.toolDownload.ForeColor = Color.DimGray;
            this.toolDownload.Margin = new Padding(0, 3, 3, 3);
            this.toolDownload.Name = "toolDownload";
            this.toolDownload.Padding = new Padding(0, 2, 0, 2);
            this.toolDownload.Size = new Size(152, 26);
            this.toolDownload.Text = "下载文件";
            this.toolDownload.Click += new EventHandler(this.btnDownload_Click);
            // 
            // MenuMyFavorities
            // 
            this.AutoScaleDimensions = new SizeF(120F, 120F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new Padding(0);
            this.Name = "MenuMyFavorities";
            this.Size = new Size(378, 44);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.filePopmenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
