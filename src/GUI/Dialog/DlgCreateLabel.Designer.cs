namespace CloudBox.GUI.Dialog
{
    partial class DlgCreateLabel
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
            this.labelDescribe = new System.Windows.Forms.Label();
            this.txtLabelName = new CCWin.SkinControl.SkinTextBox();
            this.labelUsed = new System.Windows.Forms.Label();
            this.listUsed = new System.Windows.Forms.ListBox();
            this.labelError = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelDescribe
            // 
            this.labelDescribe.AutoSize = true;
            this.labelDescribe.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelDescribe.Location = new System.Drawing.Point(22, 65);
            this.labelDescribe.Name = "labelDescribe";
            this.labelDescribe.Text = "请输入标签名称";
            // 
            // txtLabelName
            // 
            this.txtLabelName.BackColor = System.Drawing.Color.White;
            this.txtLabelName.Location = new System.Drawing.Point(24, 93);
            this.txtLabelName.MaxLength = 20;
            this.txtLabelName.Name = "txtLabelName";
            this.txtLabelName.Size = new System.Drawing.Size(310, 35);
            this.txtLabelName.SkinTxt.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.txtLabelName.TabIndex = 1;
            this.txtLabelName.WaterText = "标签名称";
            this.txtLabelName.TextChanged += new System.EventHandler(this.txtLabelName_TextChanged);
            // 
            // labelUsed
            // 
            this.labelUsed.AutoSize = true;
            this.labelUsed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelUsed.Location = new System.Drawing.Point(22, 138);
            this.labelUsed.Name = "labelUsed";
            this.labelUsed.Text = "常用标签";
            // 
            // listUsed
            // 
            this.listUsed.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listUsed.ItemHeight = 20;
            this.listUsed.Location = new System.Drawing.Point(24, 162);
            this.listUsed.Name = "listUsed";
            this.listUsed.Size = new System.Drawing.Size(310, 84);
            this.listUsed.TabIndex = 2;
            this.listUsed.SelectedIndexChanged += new System.EventHandler(this.listUsed_SelectedIndexChanged);
            // 
            // labelError
            // 
            this.labelError.AutoSize = true;
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(22, 252);
            this.labelError.Name = "labelError";
            this.labelError.Visible = false;
            // 
            // DlgCreateLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(360, 330);
            this.Controls.Add(this.labelDescribe);
            this.Controls.Add(this.txtLabelName);
            this.Controls.Add(this.labelUsed);
            this.Controls.Add(this.listUsed);
            this.Controls.Add(this.labelError);
            this.Name = "DlgCreateLabel";
            this.Text = "添加标签";
            this.Load += new System.EventHandler(this.DlgCreateLabel_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelDescribe;
        private CCWin.SkinControl.SkinTextBox txtLabelName;
        private System.Windows.Forms.Label labelUsed;
        private System.Windows.Forms.ListBox listUsed;
        private System.Windows.Forms.Label labelError;
    }
}
