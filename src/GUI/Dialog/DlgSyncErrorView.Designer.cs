namespace CloudBox.GUI.Dialog
{
    partial class DlgSyncErrorView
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
            this.listErrors = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnReason = new System.Windows.Forms.ColumnHeader();
            this.columnTime = new System.Windows.Forms.ColumnHeader();
            this.columnPath = new System.Windows.Forms.ColumnHeader();
            this.labelCount = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // listErrors
            // 
            this.listErrors.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnReason,
            this.columnTime,
            this.columnPath});
            this.listErrors.FullRowSelect = true;
            this.listErrors.Location = new System.Drawing.Point(24, 60);
            this.listErrors.Name = "listErrors";
            this.listErrors.Size = new System.Drawing.Size(600, 300);
            this.listErrors.UseCompatibleStateImageBehavior = false;
            this.listErrors.View = System.Windows.Forms.View.Details;
            // 
            // columnName
            // 
            this.columnName.Text = "文件名";
            this.columnName.Width = 140;
            // 
            // columnReason
            // 
            this.columnReason.Text = "失败原因";
            this.columnReason.Width = 160;
            // 
            // columnTime
            // 
            this.columnTime.Text = "时间";
            this.columnTime.Width = 140;
            // 
            // columnPath
            // 
            this.columnPath.Text = "本地路径";
            this.columnPath.Width = 200;
            // 
            // labelCount
            // 
            this.labelCount.AutoSize = true;
            this.labelCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelCount.Location = new System.Drawing.Point(22, 372);
            this.labelCount.Name = "labelCount";
            // 
            // DlgSyncErrorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(650, 450);
            this.Controls.Add(this.listErrors);
            this.Controls.Add(this.labelCount);
            this.Name = "DlgSyncErrorView";
            this.Text = "同步记录";
            this.Load += new System.EventHandler(this.DlgSyncErrorView_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView listErrors;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnReason;
        private System.Windows.Forms.ColumnHeader columnTime;
        private System.Windows.Forms.ColumnHeader columnPath;
        private System.Windows.Forms.Label labelCount;
    }
}
