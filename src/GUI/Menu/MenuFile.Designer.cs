using CCWin.SkinClass;
using CCWin.SkinControl;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CloudBox.GUI.Menu
{
    partial class MenuFile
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
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.filePopmenu = NewPopmenu("filePopmenu");
            this.newPopmenu = NewPopmenu("newPopmenu");
            this.flowLayoutPanel1.SuspendLayout();
            this.filePopmenu.SuspendLayout();
            this.newPopmenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = Color.Transparent;
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Font = new Font("Microsoft YaHei", 10F);
            this.flowLayoutPanel1.ForeColor = Color.CornflowerBlue;
            this.flowLayoutPanel1.Margin = new Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new Padding(0, 1, 0, 0);
            this.flowLayoutPanel1.Size = new Size(700, 44);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // toolbar
            // 
            this.btnUpload = NewButton("btnUpload", "上传", this.btnUpload_Click);
            this.btnUploadFolder = NewButton("btnUploadFolder", "上传文件夹", this.btnUploadFolder_Click);
            this.btnNew = NewButton("btnNew", "新建", this.btnNew_Click);
            this.btnRefresh = NewButton("btnRefresh", "刷新", this.btnRefresh_Click);
            this.btnClearAll = NewButton("btnClearAll", "清空记录", this.btnClearAll_Click);
            this.btnDownload = NewButton("btnDownload", "下载", this.btnDownload_Click);
            this.btnMove = NewButton("btnMove", "移动到", this.btnMove_Click);
            this.btnCopy = NewButton("btnCopy", "复制到", this.btnCopy_Click);
            this.btnDelete = NewButton("btnDelete", "删除", this.btnDelete_Click);
            this.btnFavorite = NewButton("btnFavorite", "收藏", this.btnFavorite_Click);
            // 
            // newPopmenu: the Tag is the NewFile type
            // 
            this.toolNewFolder = NewItem(this.newPopmenu, "toolNewFolder", "新建文件夹", this.toolNewItem_Click);
            this.toolNewWord = NewItem(this.newPopmenu, "toolNewWord", "Word文档", this.toolNewItem_Click);
            this.toolNewPpt = NewItem(this.newPopmenu, "toolNewPpt", "PPT演示文稿", this.toolNewItem_Click);
            this.toolNewExcel = NewItem(this.newPopmenu, "toolNewExcel", "Excel表格", this.toolNewItem_Click);
            this.toolNewFolder.Tag = 0;
            this.toolNewWord.Tag = 1;
            this.toolNewPpt.Tag = 2;
            this.toolNewExcel.Tag = 3;
            // 
            // filePopmenu
            // 
            this.toolOpen = NewItem(this.filePopmenu, "toolOpen", "打开", this.toolOpen_Click);
            this.toolDownload = NewItem(this.filePopmenu, "toolDownload", "下载", this.btnDownload_Click);
            this.toolRename = NewItem(this.filePopmenu, "toolRename", "重命名", this.toolRename_Click);
            this.toolMove = NewItem(this.filePopmenu, "toolMove", "移动到", this.btnMove_Click);
            this.toolCopy = NewItem(this.filePopmenu, "toolCopy", "复制到", this.btnCopy_Click);
            this.toolDelete = NewItem(this.filePopmenu, "toolDelete", "删除", this.btnDelete_Click);
            this.toolRemoveRecord = NewItem(this.filePopmenu, "toolRemoveRecord", "移除记录", this.toolRemoveRecord_Click);
            this.toolLock = NewItem(this.filePopmenu, "toolLock", "锁定", this.toolLock_Click);
            this.toolUnlock = NewItem(this.filePopmenu, "toolUnlock", "解锁", this.toolLock_Click);
            this.toolLabel = NewItem(this.filePopmenu, "toolLabel", "标签", this.toolLabel_Click);
            this.toolProperty = NewItem(this.filePopmenu, "toolProperty", "属性", this.toolProperty_Click);
            this.toolHistory = NewItem(this.filePopmenu, "toolHistory", "历史版本", this.toolHistory_Click);
            this.toolShareLink = NewItem(this.filePopmenu, "toolShareLink", "分享链接", this.toolShareLink_Click);
            this.toolPermission = NewItem(this.filePopmenu, "toolPermission", "共享设置", this.toolPermission_Click);
            this.toolFavorite = NewItem(this.filePopmenu, "toolFavorite", "收藏", this.btnFavorite_Click);
            this.toolUpload = NewItem(this.filePopmenu, "toolUpload", "上传文件", this.btnUpload_Click);
            this.toolUploadFolder = NewItem(this.filePopmenu, "toolUploadFolder", "上传文件夹", this.btnUploadFolder_Click);
            this.toolNew = NewItem(this.filePopmenu, "toolNew", "新建", null);
            this.toolNew.DropDown = this.newPopmenu;
            this.toolRefresh = NewItem(this.filePopmenu, "toolRefresh", "刷新", this.btnRefresh_Click);
            // 
            // MenuFile
            // 
            this.AutoScaleDimensions = new SizeF(120F, 120F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new Padding(0);
            this.Name = "MenuFile";
            this.Size = new Size(700, 44);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.filePopmenu.ResumeLayout(false);
            this.newPopmenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private SkinButton NewButton(string name, string text, EventHandler click)
        {
            SkinButton button = new SkinButton();
            button.BackColor = Color.Transparent;
            button.BaseColor = Color.Transparent;
            button.BorderColor = Color.CornflowerBlue;
            button.ControlState = ControlState.Normal;
            button.DownBaseColor = Color.Transparent;
            button.FadeGlow = false;
            button.Font = new Font("Microsoft YaHei", 9F);
            button.ForeColor = Color.CornflowerBlue;
            button.IsDrawGlass = false;
            button.Margin = new Padding(6, 2, 6, 2);
            button.MouseBaseColor = Color.Transparent;
            button.Name = name;
            button.Radius = 4;
            button.RoundStyle = RoundStyle.All;
            button.Size = new Size(80, 38);
            button.TabStop = false;
            button.Text = text;
            button.UseVisualStyleBackColor = false;
            button.Click += click;
            this.flowLayoutPanel1.Controls.Add(button);
            return button;
        }

        private SkinContextMenuStrip NewPopmenu(string name)
        {
            SkinContextMenuStrip menu = new SkinContextMenuStrip();
            menu.Arrow = Color.Black;
            menu.Back = Color.White;
            menu.BackColor = Color.White;
            menu.BackRadius = 4;
            menu.Base = Color.FromArgb(105, 200, 254);
            menu.DropDownImageSeparator = Color.FromArgb(197, 197, 197);
            menu.Font = new Font("Microsoft YaHei", 10F);
            menu.Fore = Color.FromArgb(107, 115, 130);
            menu.HoverFore = Color.FromArgb(107, 115, 130);
            menu.ItemBorder = Color.FromArgb(244, 248, 254);
            menu.ItemHover = Color.FromArgb(244, 248, 254);
            menu.ItemPressed = Color.FromArgb(244, 248, 254);
            menu.ItemRadius = 4;
            menu.ItemRadiusStyle = RoundStyle.All;
            menu.ItemSplitter = Color.FromArgb(60, 148, 212);
            menu.Name = name;
            menu.RadiusStyle = RoundStyle.All;
            menu.SkinAllColor = true;
            menu.TitleColor = Color.White;
            menu.TitleRadius = 4;
            menu.TitleRadiusStyle = RoundStyle.All;
            return menu;
        }

        private ToolStripMenuItem NewItem(ToolStrip menu, string name, string text, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.AutoSize = false;
            item.Font = new Font("Microsoft YaHei", 9F);
            item.ForeColor = Color.DimGray;
            item.Margin = new Padding(0, 3, 3, 3);
            item.Name = name;
            item.Padding = new Padding(0, 2, 0, 2);
            item.Size = new Size(152, 26);
            item.Text = text;
            if (click != null)
            {
                item.Click += click;
            }
            menu.Items.Add(item);
            return item;
        }

        private FlowLayoutPanel flowLayoutPanel1;
        private SkinButton btnUpload;
        private SkinButton btnUploadFolder;
        private SkinButton btnNew;
        private SkinButton btnRefresh;
        private SkinButton btnClearAll;
        private SkinButton btnDownload;
        private SkinButton btnMove;
        private SkinButton btnCopy;
        private SkinButton btnDelete;
        private SkinButton btnFavorite;
        private SkinContextMenuStrip newPopmenu;
        private ToolStripMenuItem toolNewFolder;
        private ToolStripMenuItem toolNewWord;
        private ToolStripMenuItem toolNewPpt;
        private ToolStripMenuItem toolNewExcel;
        private SkinContextMenuStrip filePopmenu;
        private ToolStripMenuItem toolOpen;
        private ToolStripMenuItem toolDownload;
        private ToolStripMenuItem toolRename;
        private ToolStripMenuItem toolMove;
        private ToolStripMenuItem toolCopy;
        private ToolStripMenuItem toolDelete;
        private ToolStripMenuItem toolRemoveRecord;
        private ToolStripMenuItem toolLock;
        private ToolStripMenuItem toolUnlock;
        private ToolStripMenuItem toolLabel;
        private ToolStripMenuItem toolProperty;
        private ToolStripMenuItem toolHistory;
        private ToolStripMenuItem toolShareLink;
        private ToolStripMenuItem toolPermission;
        private ToolStripMenuItem toolFavorite;
        private ToolStripMenuItem toolUpload;
        private ToolStripMenuItem toolUploadFolder;
        private ToolStripMenuItem toolNew;
        private ToolStripMenuItem toolRefresh;
    }
}
