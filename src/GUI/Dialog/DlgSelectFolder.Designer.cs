namespace CloudBox.GUI.Dialog
{
    partial class DlgSelectFolder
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
            this.treeFolders = new CCWin.SkinControl.SkinTreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // treeFolders
            // 
            this.treeFolders.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeFolders.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.treeFolders.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.treeFolders.HideSelection = false;
            this.treeFolders.ImageIndex = 0;
            this.treeFolders.ImageList = this.imageList;
            this.treeFolders.ItemHeight = 30;
            this.treeFolders.Location = new System.Drawing.Point(24, 60);
            this.treeFolders.Name = "treeFolders";
            this.treeFolders.PathSeparator = "/";
            this.treeFolders.SelectedImageIndex = 0;
            this.treeFolders.ShowLines = false;
            this.treeFolders.Size = new System.Drawing.Size(497, 260);
            this.treeFolders.TabIndex = 0;
            this.treeFolders.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeFolders_BeforeExpand);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(20, 20);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // DlgSelectFolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(545, 400);
            this.Controls.Add(this.treeFolders);
            this.Name = "DlgSelectFolder";
            this.Text = "选择云端文件夹";
            this.Load += new System.EventHandler(this.DlgSelectFolder_Load);
            this.ResumeLayout(false);
        }

        private CCWin.SkinControl.SkinTreeView treeFolders;
        private System.Windows.Forms.ImageList imageList;
    }
}
