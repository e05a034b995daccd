namespace CloudBox.GUI.Dialog
{
    partial class DlgShareLink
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
            this.labelPer = new System.Windows.Forms.Label();
            this.chkPreview = new System.Windows.Forms.CheckBox();
            this.chkDownload = new System.Windows.Forms.CheckBox();
            this.chkUpload = new System.Windows.Forms.CheckBox();
            this.labelDate = new System.Windows.Forms.Label();
            this.dtpValid = new System.Windows.Forms.DateTimePicker();
            this.chkPassword = new System.Windows.Forms.CheckBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.labelContent = new System.Windows.Forms.Label();
            this.txtContent = new System.Windows.Forms.TextBox();
            this.labelLink = new System.Windows.Forms.Label();
            this.txtLink = new System.Windows.Forms.TextBox();
            this.btnCopy = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelPer
            // 
            this.labelPer.AutoSize = true;
            this.labelPer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelPer.Location = new System.Drawing.Point(22, 65);
            this.labelPer.Name = "labelPer";
            this.labelPer.Text = "访问权限";
            // 
            // chkPreview
            // 
            this.chkPreview.AutoSize = true;
            this.chkPreview.Checked = true;
            this.chkPreview.Enabled = false;
            this.chkPreview.Location = new System.Drawing.Point(110, 63);
            this.chkPreview.Name = "chkPreview";
            this.chkPreview.Text = "预览";
            // 
            // chkDownload
            // 
            this.chkDownload.AutoSize = true;
            this.chkDownload.Location = new System.Drawing.Point(190, 63);
            this.chkDownload.Name = "chkDownload";
            this.chkDownload.Text = "下载";
            // 
            // chkUpload
            // 
            this.chkUpload.AutoSize = true;
            this.chkUpload.Location = new System.Drawing.Point(270, 63);
            this.chkUpload.Name = "chkUpload";
            this.chkUpload.Text = "上传";
            // 
            // labelDate
            // 
            this.labelDate.AutoSize = true;
            this.labelDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelDate.Location = new System.Drawing.Point(22, 105);
            this.labelDate.Name = "labelDate";
            this.labelDate.Text = "有效期至";
            // 
            // dtpValid
            // 
            this.dtpValid.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtpValid.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpValid.Location = new System.Drawing.Point(110, 101);
            this.dtpValid.Name = "dtpValid";
            this.dtpValid.Size = new System.Drawing.Size(200, 27);
            // 
            // chkPassword
            // 
            this.chkPassword.AutoSize = true;
            this.chkPassword.Location = new System.Drawing.Point(24, 143);
            this.chkPassword.Name = "chkPassword";
            this.chkPassword.Text = "提取密码";
            this.chkPassword.CheckedChanged += new System.EventHandler(this.chkPassword_CheckedChanged);
            // 
            // txtPassword
            // 
            this.txtPassword.Enabled = false;
            this.txtPassword.Location = new System.Drawing.Point(110, 141);
            this.txtPassword.MaxLength = 8;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(200, 27);
            // 
            // labelContent
            // 
            this.labelContent.AutoSize = true;
            this.labelContent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelContent.Location = new System.Drawing.Point(22, 183);
            this.labelContent.Name = "labelContent";
            this.labelContent.Text = "分享说明";
            // 
            // txtContent
            // 
            this.txtContent.Location = new System.Drawing.Point(110, 181);
            this.txtContent.MaxLength = 200;
            this.txtContent.Multiline = true;
            this.txtContent.Name = "txtContent";
            this.txtContent.Size = new System.Drawing.Size(410, 60);
            // 
            // labelLink
            // 
            this.labelLink.AutoSize = true;
            this.labelLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelLink.Location = new System.Drawing.Point(22, 262);
            this.labelLink.Name = "labelLink";
            this.labelLink.Text = "分享链接";
            this.labelLink.Visible = false;
            // 
            // txtLink
            // 
            this.txtLink.Location = new System.Drawing.Point(110, 259);
            this.txtLink.Name = "txtLink";
            this.txtLink.ReadOnly = true;
            this.txtLink.Size = new System.Drawing.Size(320, 27);
            this.txtLink.Visible = false;
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(440, 257);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(80, 30);
            this.btnCopy.Text = "复制链接";
            this.btnCopy.Visible = false;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // DlgShareLink
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(545, 360);
            this.Controls.Add(this.labelPer);
            this.Controls.Add(this.chkPreview);
            this.Controls.Add(this.chkDownload);
            this.Controls.Add(this.chkUpload);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.dtpValid);
            this.Controls.Add(this.chkPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.labelContent);
            this.Controls.Add(this.txtContent);
            this.Controls.Add(this.labelLink);
            this.Controls.Add(this.txtLink);
            this.Controls.Add(this.btnCopy);
            this.Name = "DlgShareLink";
            this.Text = "创建分享链接";
            this.Load += new System.EventHandler(this.DlgShareLink_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelPer;
        private System.Windows.Forms.CheckBox chkPreview;
        private System.Windows.Forms.CheckBox chkDownload;
        private System.Windows.Forms.CheckBox chkUpload;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.DateTimePicker dtpValid;
        private System.Windows.Forms.CheckBox chkPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label labelContent;
        private System.Windows.Forms.TextBox txtContent;
        private System.Windows.Forms.Label labelLink;
        private System.Windows.Forms.TextBox txtLink;
        private System.Windows.Forms.Button btnCopy;
    }
}
