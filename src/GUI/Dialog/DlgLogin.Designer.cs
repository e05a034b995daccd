namespace CloudBox.GUI.Dialog
{
    partial class DlgLogin : Controls.ExtendedControls.BasicDialog
    {
        System.ComponentModel.IContainer components = null;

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
            this.labelName = new System.Windows.Forms.Label();
            this.comboUserName = new System.Windows.Forms.ComboBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.txtPassword = new CCWin.SkinControl.SkinWaterTextBox();
            this.ckbRemember = new System.Windows.Forms.CheckBox();
            this.ckbAutoLogin = new System.Windows.Forms.CheckBox();
            this.labelError = new System.Windows.Forms.Label();
            this.btnOk = new CCWin.SkinControl.SkinButton();
            this.btnCancel = new CCWin.SkinControl.SkinButton();
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelName.Location = new System.Drawing.Point(40, 62);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(53, 20);
            this.labelName.TabIndex = 10;
            this.labelName.Text = "用户名";
            // 
            // comboUserName
            // 
            this.comboUserName.Font = new System.Drawing.Font("Microsoft YaHei", 10F);
            this.comboUserName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.comboUserName.Location = new System.Drawing.Point(40, 86);
            this.comboUserName.Name = "comboUserName";
            this.comboUserName.Size = new System.Drawing.Size(320, 30);
            this.comboUserName.TabIndex = 2;
            this.comboUserName.SelectedIndexChanged += new System.EventHandler(this.comboUserName_SelectedIndexChanged);
            this.comboUserName.TextChanged += new System.EventHandler(this.comboUserName_TextChanged);
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelPassword.Location = new System.Drawing.Point(40, 126);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(39, 20);
            this.labelPassword.TabIndex = 11;
            this.labelPassword.Text = "密码";
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new System.Drawing.Font("Microsoft YaHei", 10F);
            this.txtPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.txtPassword.Location = new System.Drawing.Point(40, 150);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(320, 30);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // ckbRemember
            // 
            this.ckbRemember.AutoSize = true;
            this.ckbRemember.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.ckbRemember.Location = new System.Drawing.Point(40, 198);
            this.ckbRemember.Name = "ckbRemember";
            this.ckbRemember.Size = new System.Drawing.Size(90, 24);
            this.ckbRemember.TabIndex = 4;
            this.ckbRemember.Text = "记住密码";
            this.ckbRemember.CheckedChanged += new System.EventHandler(this.ckbRemember_CheckedChanged);
            // 
            // ckbAutoLogin
            // 
            this.ckbAutoLogin.AutoSize = true;
            this.ckbAutoLogin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.ckbAutoLogin.Location = new System.Drawing.Point(200, 198);
            this.ckbAutoLogin.Name = "ckbAutoLogin";
            this.ckbAutoLogin.Size = new System.Drawing.Size(90, 24);
            this.ckbAutoLogin.TabIndex = 5;
            this.ckbAutoLogin.Text = "自动登录";
            this.ckbAutoLogin.CheckedChanged += new System.EventHandler(this.ckbAutoLogin_CheckedChanged);
            // 
            // labelError
            // 
            this.labelError.AutoSize = true;
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(40, 230);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(53, 20);
            this.labelError.TabIndex = 12;
            this.labelError.Visible = false;
            // 
            // btnOk
            // 
            this.btnOk.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // bgWorker
            // 
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            // 
            // DlgLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(400, 310);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.ckbAutoLogin);
            this.Controls.Add(this.ckbRemember);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.comboUserName);
            this.Controls.Add(this.labelName);
            this.Name = "DlgLogin";
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登录";
            this.Load += new System.EventHandler(this.DlgLogin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.ComboBox comboUserName;
        private System.Windows.Forms.Label labelPassword;
        private CCWin.SkinControl.SkinWaterTextBox txtPassword;
        private System.Windows.Forms.CheckBox ckbRemember;
        private System.Windows.Forms.CheckBox ckbAutoLogin;
        private System.Windows.Forms.Label labelError;
        private CCWin.SkinControl.SkinButton btnOk;
        private CCWin.SkinControl.SkinButton btnCancel;
        private System.ComponentModel.BackgroundWorker bgWorker;
    }
}
