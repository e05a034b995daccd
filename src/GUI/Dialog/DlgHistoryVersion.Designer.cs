namespace CloudBox.GUI.Dialog
{
    partial class DlgHistoryVersion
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
            this.listVersions = new System.Windows.Forms.ListView();
            this.columnVersion = new System.Windows.Forms.ColumnHeader();
            this.columnSize = new System.Windows.Forms.ColumnHeader();
            this.columnUser = new System.Windows.Forms.ColumnHeader();
            this.columnTime = new System.Windows.Forms.ColumnHeader();
            this.btnRestore = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listVersions
            // 
            this.listVersions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnVersion,
            this.columnSize,
            this.columnUser,
            this.columnTime});
            this.listVersions.FullRowSelect = true;
            this.listVersions.HideSelection = false;
            this.listVersions.Location = new System.Drawing.Point(24, 60);
            this.listVersions.MultiSelect = false;
            this.listVersions.Name = "listVersions";
            this.listVersions.Size = new System.Drawing.Size(497, 250);
            this.listVersions.UseCompatibleStateImageBehavior = false;
            this.listVersions.View = System.Windows.Forms.View.Details;
            // 
            // columnVersion
            // 
            this.columnVersion.Text = "版本";
            this.columnVersion.Width = 70;
            // 
            // columnSize
            // 
            this.columnSize.Text = "大小";
            this.columnSize.Width = 100;
            // 
            // columnUser
            // 
            this.columnUser.Text = "修改人";
            this.columnUser.Width = 120;
            // 
            // columnTime
            // 
            this.columnTime.Text = "修改时间";
            this.columnTime.Width = 180;
            // 
            // btnRestore
            // 
            this.btnRestore.Location = new System.Drawing.Point(24, 322);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(100, 30);
            this.btnRestore.Text = "还原此版本";
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(134, 322);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(100, 30);
            this.btnDownload.Text = "下载此版本";
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // DlgHistoryVersion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(545, 420);
            this.Controls.Add(this.listVersions);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.btnDownload);
            this.Name = "DlgHistoryVersion";
            this.Text = "历史版本";
            this.Load += new System.EventHandler(this.DlgHistoryVersion_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView listVersions;
        private System.Windows.Forms.ColumnHeader columnVersion;
        private System.Windows.Forms.ColumnHeader columnSize;
        private System.Windows.Forms.ColumnHeader columnUser;
        private System.Windows.Forms.ColumnHeader columnTime;
        private System.Windows.Forms.Button btnRestore;
        private System.Windows.Forms.Button btnDownload;
    }
}
