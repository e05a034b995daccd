namespace CloudBox.GUI.Dialog
{
    partial class DlgSyncSetting
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private CCWin.SkinControl.SkinTextBox txtFolder1;
        private CloudBox.GUI.Controls.GlassButton btnSelect1;
        private CloudBox.GUI.Controls.GlassButton btnSelect2;
        private CCWin.SkinControl.SkinTextBox txtFolder2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelAdvancedSetting;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RadioButton radioBtnToWebSync;
        private System.Windows.Forms.RadioButton radioBtnTwoSync;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton radioBtnToLocalSync;
        private System.Windows.Forms.RadioButton radioBtnAutoSync;
        private System.Windows.Forms.RadioButton radioBtnManualSync;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;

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
            this.label1 = new System.Windows.Forms.Label();
            this.txtFolder1 = new CCWin.SkinControl.SkinTextBox();
            this.btnSelect1 = new CloudBox.GUI.Controls.GlassButton();
            this.btnSelect2 = new CloudBox.GUI.Controls.GlassButton();
            this.txtFolder2 = new CCWin.SkinControl.SkinTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelAdvancedSetting = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioBtnManualSync = new System.Windows.Forms.RadioButton();
            this.radioBtnAutoSync = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioBtnToWebSync = new System.Windows.Forms.RadioButton();
            this.radioBtnTwoSync = new System.Windows.Forms.RadioButton();
            this.radioBtnToLocalSync = new System.Windows.Forms.RadioButton();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.btnSelect1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSelect2)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(107, 115, 130);
            this.label1.Location = new System.Drawing.Point(35, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "选择本地文件夹";
            // 
            // txtFolder1
            // 
            this.txtFolder1.BackColor = System.Drawing.Color.White;
            this.txtFolder1.DownBack = null;
            this.txtFolder1.Enabled = false;
            this.txtFolder1.Icon = null;
            this.txtFolder1.IconIsButton = false;
            this.txtFolder1.IconMouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtFolder1.IsPasswordChat = '\0';
            this.txtFolder1.IsSystemPasswordChar = false;
            this.txtFolder1.Lines = new string[0];
            this.txtFolder1.Location = new System.Drawing.Point(40, 101);
            this.txtFolder1.Margin = new System.Windows.Forms.Padding(0);
            this.txtFolder1.MaxLength = 32767;
            this.txtFolder1.MinimumSize = new System.Drawing.Size(28, 28);
            this.txtFolder1.MouseBack = null;
            this.txtFolder1.MouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtFolder1.Multiline = true;
            this.txtFolder1.Name = "txtFolder1";
            this.txtFolder1.NormlBack = null;
            this.txtFolder1.Padding = new System.Windows.Forms.Padding(5);
            this.txtFolder1.ReadOnly = false;
            this.txtFolder1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtFolder1.Size = new System.Drawing.Size(304, 35);
            // 
            // txtFolder1.BaseText
            // 
            this.txtFolder1.SkinTxt.BackColor = System.Drawing.Color.White;
            this.txtFolder1.SkinTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFolder1.SkinTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFolder1.SkinTxt.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.txtFolder1.SkinTxt.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.txtFolder1.SkinTxt.Location = new System.Drawing.Point(5, 5);
            this.txtFolder1.SkinTxt.Multiline = true;
            this.txtFolder1.SkinTxt.Name = "BaseText";
            this.txtFolder1.SkinTxt.Size = new System.Drawing.Size(294, 25);
            this.txtFolder1.SkinTxt.TabIndex = 0;
            this.txtFolder1.SkinTxt.WaterColor = System.Drawing.Color.FromArgb(127, 127, 127);
            this.txtFolder1.SkinTxt.WaterText = "";
            this.txtFolder1.TabIndex = 1;
            this.txtFolder1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtFolder1.WaterColor = System.Drawing.Color.FromArgb(127, 127, 127);
            this.txtFolder1.WaterText = "";
            this.txtFolder1.WordWrap = true;
            // 
            // btnSelect1
            // 
            this.btnSelect1.BackColor = System.Drawing.Color.Transparent;
            this.btnSelect1.BorderColor = System.Drawing.Color.FromArgb(201, 201, 201);
            this.btnSelect1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSelect1.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnSelect1.FontColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.btnSelect1.IsDrawBorder = true;
            this.btnSelect1.Location = new System.Drawing.Point(357, 101);
            this.btnSelect1.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.btnSelect1.Name = "btnSelect1";
            this.btnSelect1.RoundStyle = CloudBox.GUI.Controls.RoundStyle.All;
            this.btnSelect1.Selected = false;
            this.btnSelect1.SelectedBackColor = System.Drawing.Color.CornflowerBlue;
            this.btnSelect1.Size = new System.Drawing.Size(80, 35);
            this.btnSelect1.TabIndex = 11;
            this.btnSelect1.TabStop = false;
            this.btnSelect1.Text = "选择";
            this.btnSelect1.ToolTipText = null;
            this.btnSelect1.Click += new System.EventHandler(this.btnSelect1_Click);
            // 
            // btnSelect2
            // 
            this.btnSelect2.BackColor = System.Drawing.Color.Transparent;
            this.btnSelect2.BorderColor = System.Drawing.Color.FromArgb(201, 201, 201);
            this.btnSelect2.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSelect2.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnSelect2.FontColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.btnSelect2.IsDrawBorder = true;
            this.btnSelect2.Location = new System.Drawing.Point(357, 181);
            this.btnSelect2.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.btnSelect2.Name = "btnSelect2";
            this.btnSelect2.RoundStyle = CloudBox.GUI.Controls.RoundStyle.All;
            this.btnSelect2.Selected = false;
            this.btnSelect2.SelectedBackColor = System.Drawing.Color.CornflowerBlue;
            this.btnSelect2.Size = new System.Drawing.Size(80, 35);
            this.btnSelect2.TabIndex = 12;
            this.btnSelect2.TabStop = false;
            this.btnSelect2.Text = "选择";
            this.btnSelect2.ToolTipText = null;
            this.btnSelect2.Click += new System.EventHandler(this.btnSelect2_Click);
            // 
            // txtFolder2
            // 
            this.txtFolder2.BackColor = System.Drawing.Color.White;
            this.txtFolder2.DownBack = null;
            this.txtFolder2.Enabled = false;
            this.txtFolder2.Icon = null;
            this.txtFolder2.IconIsButton = false;
            this.txtFolder2.IconMouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtFolder2.IsPasswordChat = '\0';
            this.txtFolder2.IsSystemPasswordChar = false;
            this.txtFolder2.Lines = new string[0];
            this.txtFolder2.Location = new System.Drawing.Point(40, 181);
            this.txtFolder2.Margin = new System.Windows.Forms.Padding(0);
            this.txtFolder2.MaxLength = 32767;
            this.txtFolder2.MinimumSize = new System.Drawing.Size(28, 28);
            this.txtFolder2.MouseBack = null;
            this.txtFolder2.MouseState = CCWin.SkinClass.ControlState.Normal;
            this.txtFolder2.Multiline = true;
            this.txtFolder2.Name = "txtFolder2";
            this.txtFolder2.NormlBack = null;
            this.txtFolder2.Padding = new System.Windows.Forms.Padding(5);
            this.txtFolder2.ReadOnly = false;
            this.txtFolder2.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtFolder2.Size = new System.Drawing.Size(304, 35);
            // 
            // txtFolder2.BaseText
            // 
            this.txtFolder2.SkinTxt.BackColor = System.Drawing.Color.White;
            this.txtFolder2.SkinTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFolder2.SkinTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFolder2.SkinTxt.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.txtFolder2.SkinTxt.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.txtFolder2.SkinTxt.Location = new System.Drawing.Point(5, 5);
            this.txtFolder2.SkinTxt.Multiline = true;
            this.txtFolder2.SkinTxt.Name = "BaseText";
            this.txtFolder2.SkinTxt.Size = new System.Drawing.Size(294, 25);
            this.txtFolder2.SkinTxt.TabIndex = 0;
            this.txtFolder2.SkinTxt.WaterColor = System.Drawing.Color.FromArgb(127, 127, 127);
            this.txtFolder2.SkinTxt.WaterText = "";
            this.txtFolder2.TabIndex = 2;
            this.txtFolder2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtFolder2.WaterColor = System.Drawing.Color.FromArgb(127, 127, 127);
            this.txtFolder2.WaterText = "";
            this.txtFolder2.WordWrap = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(107, 115, 130);
            this.label2.Location = new System.Drawing.Point(35, 152);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(159, 20);
            this.label2.TabIndex = 13;
            this.label2.Text = "选择同步至云端的位置";
            // 
            // labelAdvancedSetting
            // 
            this.labelAdvancedSetting.AutoSize = true;
            this.labelAdvancedSetting.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.labelAdvancedSetting.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.labelAdvancedSetting.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelAdvancedSetting.Location = new System.Drawing.Point(35, 222);
            this.labelAdvancedSetting.Name = "labelAdvancedSetting";
            this.labelAdvancedSetting.Size = new System.Drawing.Size(65, 20);
            this.labelAdvancedSetting.TabIndex = 14;
            this.labelAdvancedSetting.Text = "高级设置";
            this.labelAdvancedSetting.Visible = false;
            this.labelAdvancedSetting.Click += new System.EventHandler(this.labelAdvancedSetting_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.tableLayoutPanel1.ForeColor = System.Drawing.Color.FromArgb(107, 115, 130);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(35, 252);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(436, 80);
            this.tableLayoutPanel1.TabIndex = 15;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.ForeColor = System.Drawing.Color.FromArgb(107, 115, 130);
            this.label4.Location = new System.Drawing.Point(0, 40);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(81, 40);
            this.label4.TabIndex = 2;
            this.label4.Text = "同步时间：";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.ForeColor = System.Drawing.Color.FromArgb(107, 115, 130);
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 40);
            this.label3.TabIndex = 1;
            this.label3.Text = "同步类型：";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioBtnManualSync);
            this.panel1.Controls.Add(this.radioBtnAutoSync);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(84, 43);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(349, 34);
            this.panel1.TabIndex = 8;
            // 
            // radioBtnManualSync
            // 
            this.radioBtnManualSync.AutoSize = true;
            this.radioBtnManualSync.Location = new System.Drawing.Point(82, 7);
            this.radioBtnManualSync.Margin = new System.Windows.Forms.Padding(0, 11, 0, 3);
            this.radioBtnManualSync.Name = "radioBtnManualSync";
            this.radioBtnManualSync.Size = new System.Drawing.Size(86, 24);
            this.radioBtnManualSync.TabIndex = 7;
            this.radioBtnManualSync.Text = "手动同步";
            this.radioBtnManualSync.UseVisualStyleBackColor = true;
            this.radioBtnManualSync.CheckedChanged += new System.EventHandler(this.radioBtnManualSync_CheckedChanged);
            // 
            // radioBtnAutoSync
            // 
            this.radioBtnAutoSync.AutoSize = true;
            this.radioBtnAutoSync.Checked = true;
            this.radioBtnAutoSync.Location = new System.Drawing.Point(0, 7);
            this.radioBtnAutoSync.Margin = new System.Windows.Forms.Padding(0, 11, 0, 3);
            this.radioBtnAutoSync.Name = "radioBtnAutoSync";
            this.radioBtnAutoSync.Size = new System.Drawing.Size(86, 24);
            this.radioBtnAutoSync.TabIndex = 6;
            this.radioBtnAutoSync.TabStop = true;
            this.radioBtnAutoSync.Text = "自动同步";
            this.radioBtnAutoSync.UseVisualStyleBackColor = true;
            this.radioBtnAutoSync.CheckedChanged += new System.EventHandler(this.radioBtnAutoSync_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioBtnToWebSync);
            this.panel2.Controls.Add(this.radioBtnTwoSync);
            this.panel2.Controls.Add(this.radioBtnToLocalSync);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(84, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(349, 34);
            this.panel2.TabIndex = 9;
            // 
            // radioBtnToWebSync
            // 
            this.radioBtnToWebSync.AutoSize = true;
            this.radioBtnToWebSync.Location = new System.Drawing.Point(82, 7);
            this.radioBtnToWebSync.Margin = new System.Windows.Forms.Padding(0, 10, 0, 3);
            this.radioBtnToWebSync.Name = "radioBtnToWebSync";
            this.radioBtnToWebSync.Size = new System.Drawing.Size(128, 24);
            this.radioBtnToWebSync.TabIndex = 5;
            this.radioBtnToWebSync.Text = "单项同步到云端";
            this.radioBtnToWebSync.UseVisualStyleBackColor = true;
            this.radioBtnToWebSync.CheckedChanged += new System.EventHandler(this.radioBtnToWebSync_CheckedChanged);
            // 
            // radioBtnTwoSync
            // 
            this.radioBtnTwoSync.AutoSize = true;
            this.radioBtnTwoSync.Checked = true;
            this.radioBtnTwoSync.Location = new System.Drawing.Point(0, 7);
            this.radioBtnTwoSync.Margin = new System.Windows.Forms.Padding(0, 10, 0, 3);
            this.radioBtnTwoSync.Name = "radioBtnTwoSync";
            this.radioBtnTwoSync.Size = new System.Drawing.Size(86, 24);
            this.radioBtnTwoSync.TabIndex = 4;
            this.radioBtnTwoSync.TabStop = true;
            this.radioBtnTwoSync.Text = "双向同步";
            this.radioBtnTwoSync.UseVisualStyleBackColor = true;
            this.radioBtnTwoSync.CheckedChanged += new System.EventHandler(this.radioBtnTwoSync_CheckedChanged);
            // 
            // radioBtnToLocalSync
            // 
            this.radioBtnToLocalSync.AutoSize = true;
            this.radioBtnToLocalSync.Location = new System.Drawing.Point(210, 7);
            this.radioBtnToLocalSync.Margin = new System.Windows.Forms.Padding(0, 10, 0, 3);
            this.radioBtnToLocalSync.Name = "radioBtnToLocalSync";
            this.radioBtnToLocalSync.Size = new System.Drawing.Size(128, 24);
            this.radioBtnToLocalSync.TabIndex = 3;
            this.radioBtnToLocalSync.Text = "单项同步到本地";
            this.radioBtnToLocalSync.UseVisualStyleBackColor = true;
            this.radioBtnToLocalSync.CheckedChanged += new System.EventHandler(this.radioBtnToLocalSync_CheckedChanged);
            // 
            // DlgSyncSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(500, 380);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.labelAdvancedSetting);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtFolder2);
            this.Controls.Add(this.btnSelect2);
            this.Controls.Add(this.btnSelect1);
            this.Controls.Add(this.txtFolder1);
            this.Controls.Add(this.label1);
            this.Name = "DlgSyncSetting";
            this.Text = "同步本地文件夹";
            this.Load += new System.EventHandler(this.DlgSyncSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.btnSelect1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSelect2)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
