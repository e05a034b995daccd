using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CloudBox.GUI.Menu
{
    partial class MenuRecycle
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnRefresh = new CCWin.SkinControl.SkinButton();
            this.btnClearAll = new CCWin.SkinControl.SkinButton();
            this.btnCompletelyDelete = new CCWin.SkinControl.SkinButton();
            this.btnRecoveryFile = new CCWin.SkinControl.SkinButton();
            this.filePopmenu = new CCWin.SkinControl.SkinContextMenuStrip();
            this.toolCompletelyDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolRecoveryFile = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            this.filePopmenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.btnRefresh);
            this.flowLayoutPanel1.Controls.Add(this.btnClearAll);
            this.flowLayoutPanel1.Controls.Add(this.btnCompletelyDelete);
            this.flowLayoutPanel1.Controls.Add(this.btnRecoveryFile);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Font = new System.Drawing.Font("Microsoft YaHei", 10F);
            this.flowLayoutPanel1.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(1);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(411, 44);
            this.flowLayoutPanel1.TabIndex = 1;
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
            this.btnRefresh.Location = new System.Drawing.Point(6, 1);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(6, 0, 6, 2);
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
            // btnClearAll
            // 
            this.btnClearAll.BackColor = System.Drawing.Color.Transparent;
            this.btnClearAll.BaseColor = System.Drawing.Color.Transparent;
            this.btnClearAll.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnClearAll.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnClearAll.DownBack = null;
            this.btnClearAll.DownBaseColor = System.Drawing.Color.Transparent;
            this.btnClearAll.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnClearAll.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnClearAll.Location = new System.Drawing.Point(98, 1);
            this.btnClearAll.Margin = new System.Windows.Forms.Padding(6, 0, 6, 2);
            this.btnClearAll.MouseBack = null;
            this.btnClearAll.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.NormlBack = null;
            this.btnClearAll.Radius = 4;
            this.btnClearAll.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnClearAll.Size = new System.Drawing.Size(99, 38);
            this.btnClearAll.TabIndex = 3;
            this.btnClearAll.TabStop = false;
            this.btnClearAll.Text = "清空回收站";
            this.btnClearAll.UseVisualStyleBackColor = false;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // btnCompletelyDelete
            // 
            this.btnCompletelyDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnCompletelyDelete.BaseColor = System.Drawing.Color.Transparent;
            this.btnCompletelyDelete.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnCompletelyDelete.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnCompletelyDelete.DownBack = null;
            this.btnCompletelyDelete.DownBaseColor = System.Drawing.Color.Transparent;
            this.btnCompletelyDelete.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnCompletelyDelete.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnCompletelyDelete.Location = new System.Drawing.Point(209, 1);
            this.btnCompletelyDelete.Margin = new System.Windows.Forms.Padding(6, 0, 6, 2);
            this.btnCompletelyDelete.MouseBack = null;
            this.btnCompletelyDelete.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnCompletelyDelete.Name = "btnCompletelyDelete";
            this.btnCompletelyDelete.NormlBack = null;
            this.btnCompletelyDelete.Radius = 4;
            this.btnCompletelyDelete.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnCompletelyDelete.Size = new System.Drawing.Size(80, 38);
            this.btnCompletelyDelete.TabIndex = 6;
            this.btnCompletelyDelete.TabStop = false;
            this.btnCompletelyDelete.Text = "彻底删除";
            this.btnCompletelyDelete.UseVisualStyleBackColor = false;
            this.btnCompletelyDelete.Click += new System.EventHandler(this.btnCompletelyDelete_Click);
            // 
            // btnRecoveryFile
            // 
            this.btnRecoveryFile.BackColor = System.Drawing.Color.Transparent;
            this.btnRecoveryFile.BaseColor = System.Drawing.Color.Transparent;
            this.btnRecoveryFile.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnRecoveryFile.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnRecoveryFile.DownBack = null;
            this.btnRecoveryFile.DownBaseColor = System.Drawing.Color.Transparent;
            this.btnRecoveryFile.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnRecoveryFile.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnRecoveryFile.Location = new System.Drawing.Point(301, 1);
            this.btnRecoveryFile.Margin = new System.Windows.Forms.Padding(6, 0, 6, 2);
            this.btnRecoveryFile.MouseBack = null;
            this.btnRecoveryFile.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnRecoveryFile.Name = "btnRecoveryFile";
            this.btnRecoveryFile.NormlBack = null;
            this.btnRecoveryFile.Radius = 4;
            this.btnRecoveryFile.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnRecoveryFile.Size = new System.Drawing.Size(80, 38);
            this.btnRecoveryFile.TabIndex = 7;
            this.btnRecoveryFile.TabStop = false;
            this.btnRecoveryFile.Text = "恢复文件";
            this.btnRecoveryFile.UseVisualStyleBackColor = false;
            this.btnRecoveryFile.Click += new System.EventHandler(this.btnRecoveryFile_Click);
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
            this.filePopmenu.Font = new System.Drawing.Font("Microsoft YaHei", 10F);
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
            this.toolCompletelyDelete,
            this.toolRecoveryFile});
            this.filePopmenu.ItemSplitter = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.filePopmenu.Name = "filePopmenu";
            this.filePopmenu.RadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.filePopmenu.Size = new System.Drawing.Size(140, 68);
            this.filePopmenu.SkinAllColor = true;
            this.filePopmenu.TitleAnamorphosis = true;
            this.filePopmenu.TitleColor = System.Drawing.Color.White;
            this.filePopmenu.TitleRadius = 4;
            this.filePopmenu.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            // 
            // toolCompletelyDelete
            // 
            this.toolCompletelyDelete.AutoSize = false;
            this.toolCompletelyDelete.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.toolCompletelyDelete.ForeColor = System.Drawing.Color.DimGray;
            this.toolCompletelyDelete.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.toolCompletelyDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolCompletelyDelete.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.toolCompletelyDelete.Name = "toolCompletelyDelete";
            this.toolCompletelyDelete.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolCompletelyDelete.Size = new System.Drawing.Size(152, 26);
            this.toolCompletelyDelete.Text = "彻底删除";
            this.toolCompletelyDelete.Click += new System.EventHandler(this.btnCompletelyDelete_Click);
            // 
            // toolRecoveryFile
            // 
            this.toolRecoveryFile.AutoSize = false;
            this.toolRecoveryFile.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.toolRecoveryFile.ForeColor = System.Drawing.Color.DimGray;
            this.toolRecoveryFile.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.toolRecoveryFile.Name = "toolRecoveryFile";
            this.toolRecoveryFile.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolRecoveryFile.Size = new System.Drawing.Size(152, 26);
            this.toolRecoveryFile.Text = "恢复文件";
            this.toolRecoveryFile.Click += new System.EventHandler(this.btnRecoveryFile_Click);
            // 
            // MenuRecycle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuRecycle";
            this.Size = new System.Drawing.Size(411, 44);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.filePopmenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private FlowLayoutPanel flowLayoutPanel1;
        private CCWin.SkinControl.SkinButton btnClearAll;
        private CCWin.SkinControl.SkinButton btnCompletelyDelete;
        private CCWin.SkinControl.SkinContextMenuStrip filePopmenu;
        private ToolStripMenuItem toolRecoveryFile;
        private ToolStripMenuItem toolCompletelyDelete;
        private CCWin.SkinControl.SkinButton btnRefresh;
        private CCWin.SkinControl.SkinButton btnRecoveryFile;
    }
}
