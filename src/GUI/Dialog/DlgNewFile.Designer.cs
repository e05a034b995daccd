namespace CloudBox.GUI.Dialog
{
    partial class DlgNewFile : Controls.ExtendedControls.BasicDialog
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
            this.labelDescribe = new System.Windows.Forms.Label();
            this.txtFileName = new CCWin.SkinControl.SkinTextBox();
            this.labelSuffix = new System.Windows.Forms.Label();
            this.labelError = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelDescribe
            // 
            this.labelDescribe.AutoSize = true;
            this.labelDescribe.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelDescribe.Location = new System.Drawing.Point(22, 65);
            this.labelDescribe.Name = "labelDescribe";
            this.labelDescribe.Size = new System.Drawing.Size(53, 20);
            this.labelDescribe.TabIndex = 0;
            this.labelDescribe.Text = "label1";
            // 
            // txtFileName
            // 
            this.txtFileName.BackColor = System.Drawing.Color.White;
            this.txtFileName.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.txtFileName.DownBack = null;
            this.txtFileName.Icon = null;
            this.txtFileName.IconIsButton = false;
            this.txtFileName.IconMouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtFileName.IsPasswordChat = '\0';
            this.txtFileName.IsSystemPasswordChar = false;
            this.txtFileName.Lines = new string[] {
        "skintextbox1"};
            this.txtFileName.Location = new System.Drawing.Point(24, 93);
            this.txtFileName.Margin = new System.Windows.Forms.Padding(0);
            this.txtFileName.MaxLength = 32767;
            this.txtFileName.MinimumSize = new System.Drawing.Size(28, 35);
            this.txtFileName.MouseBack = null;
            this.txtFileName.MouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtFileName.Multiline = true;
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.NormlBack = null;
            this.txtFileName.Padding = new System.Windows.Forms.Padding(5);
            this.txtFileName.ReadOnly = false;
            this.txtFileName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtFileName.Size = new System.Drawing.Size(268, 35);
            // 
            // 
            // 
            this.txtFileName.SkinTxt.BackColor = System.Drawing.Color.White;
            this.txtFileName.SkinTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFileName.SkinTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFileName.SkinTxt.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.txtFileName.SkinTxt.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.txtFileName.SkinTxt.Location = new System.Drawing.Point(5, 5);
            this.txtFileName.SkinTxt.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.txtFileName.SkinTxt.Multiline = true;
            this.txtFileName.SkinTxt.Name = "BaseText";
            this.txtFileName.SkinTxt.Size = new System.Drawing.Size(258, 25);
            this.txtFileName.SkinTxt.TabIndex = 0;
            this.txtFileName.SkinTxt.Text = "skintextbox1";
            this.txtFileName.SkinTxt.WaterColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.txtFileName.SkinTxt.WaterText = "";
            this.txtFileName.TabIndex = 1;
            this.txtFileName.Text = "skintextbox1";
            this.txtFileName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtFileName.WaterColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.txtFileName.WaterText = "";
            this.txtFileName.WordWrap = true;
            this.txtFileName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtFileName_MouseClick);
            // 
            // labelSuffix
            // 
            this.labelSuffix.AutoSize = true;
            this.labelSuffix.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelSuffix.Location = new System.Drawing.Point(295, 102);
            this.labelSuffix.Name = "labelSuffix";
            this.labelSuffix.Size = new System.Drawing.Size(53, 20);
            this.labelSuffix.TabIndex = 2;
            this.labelSuffix.Text = "label1";
            // 
            // labelError
            // 
            this.labelError.AutoSize = true;
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(22, 142);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(53, 20);
            this.labelError.TabIndex = 3;
            this.labelError.Text = "label1";
            this.labelError.Visible = false;
            // 
            // DlgNewFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(360, 211);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.labelSuffix);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.labelDescribe);
            this.Name = "DlgNewFile";
            this.Text = "新建文件夹";
            this.Load += new System.EventHandler(this.DlgNewFile_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private CCWin.SkinControl.SkinButton btnOk;
        private CCWin.SkinControl.SkinButton btnCancel;
        private System.ComponentModel.BackgroundWorker bgWorker;
        private System.Windows.Forms.Label labelDescribe;
        private CCWin.SkinControl.SkinTextBox txtFileName;
        private System.Windows.Forms.Label labelSuffix;
        private System.Windows.Forms.Label labelError;
    }
}
