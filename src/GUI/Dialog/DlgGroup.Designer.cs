namespace CloudBox.GUI.Dialog
{
    partial class DlgGroup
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
            if (disposing)
            {
                CloudBox.Helpers.CloudBoxHelper.perOptSend -= ReceiveParam;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgGroup));
            this.labelSettingCount = new System.Windows.Forms.Label();
            this.btnAllCheck = new CloudBox.GUI.Controls.GlassButton();
            this.userTree = new CloudBox.GUI.MainFormControl.UserTree();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnSearch = new CloudBox.GUI.Controls.GlassButton();
            this.txtSearchContent = new CCWin.SkinControl.SkinWaterTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowViewSelect = new CloudBox.GUI.MainFormControl.FlowObjectView();
            this.glassButton1 = new CloudBox.GUI.Controls.GlassButton();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtGroupName = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnAllCheck)).BeginInit();
            this.panelSearch.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSearch)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.glassButton1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSettingCount
            // 
            this.labelSettingCount.AutoSize = true;
            this.labelSettingCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelSettingCount.Location = new System.Drawing.Point(465, 68);
            this.labelSettingCount.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSettingCount.Name = "labelSettingCount";
            this.labelSettingCount.Size = new System.Drawing.Size(48, 20);
            this.labelSettingCount.TabIndex = 28;
            this.labelSettingCount.Text = "共0项";
            // 
            // btnAllCheck
            // 
            this.btnAllCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAllCheck.BackColor = System.Drawing.Color.Transparent;
            this.btnAllCheck.BorderColor = System.Drawing.Color.Transparent;
            this.btnAllCheck.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAllCheck.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnAllCheck.FontColor = System.Drawing.Color.Transparent;
            this.btnAllCheck.Image = global::CloudBox.Properties.Resources.smallCheck_on;
            this.btnAllCheck.Location = new System.Drawing.Point(434, 71);
            this.btnAllCheck.Margin = new System.Windows.Forms.Padding(0);
            this.btnAllCheck.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnAllCheck.Name = "btnAllCheck";
            this.btnAllCheck.Selected = false;
            this.btnAllCheck.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btnAllCheck.Size = new System.Drawing.Size(15, 15);
            this.btnAllCheck.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnAllCheck.TabIndex = 27;
            this.btnAllCheck.TabStop = false;
            this.btnAllCheck.ToolTipText = null;
            this.btnAllCheck.Click += new System.EventHandler(this.btnAllCheck_Click);
            // 
            // userTree
            // 
            this.userTree.DlgType = 1;
            this.userTree.Location = new System.Drawing.Point(28, 102);
            this.userTree.Margin = new System.Windows.Forms.Padding(0);
            this.userTree.Name = "userTree";
            this.userTree.Size = new System.Drawing.Size(338, 435);
            this.userTree.TabIndex = 26;
            // 
            // panelSearch
            // 
            this.panelSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(247)))), ((int)(((byte)(250)))));
            this.panelSearch.Controls.Add(this.panel4);
            this.panelSearch.Location = new System.Drawing.Point(1, 1);
            this.panelSearch.Margin = new System.Windows.Forms.Padding(1, 1, 1, 0);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Padding = new System.Windows.Forms.Padding(1);
            this.panelSearch.Size = new System.Drawing.Size(428, 35);
            this.panelSearch.TabIndex = 23;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.btnSearch);
            this.panel4.Controls.Add(this.txtSearchContent);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(1, 1);
            this.panel4.Margin = new System.Windows.Forms.Padding(1, 1, 1, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(426, 33);
            this.panel4.TabIndex = 24;
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnSearch.BorderColor = System.Drawing.Color.Transparent;
            this.btnSearch.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSearch.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnSearch.FontColor = System.Drawing.Color.Transparent;
            this.btnSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnSearch.Image")));
            this.btnSearch.Location = new System.Drawing.Point(382, 1);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(0);
            this.btnSearch.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Selected = false;
            this.btnSearch.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.btnSearch.Size = new System.Drawing.Size(42, 32);
            this.btnSearch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnSearch.TabIndex = 19;
            this.btnSearch.TabStop = false;
            this.btnSearch.ToolTipText = null;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtSearchContent
            // 
            this.txtSearchContent.BackColor = System.Drawing.Color.White;
            this.txtSearchContent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSearchContent.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSearchContent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.txtSearchContent.Location = new System.Drawing.Point(0, 6);
            this.txtSearchContent.Margin = new System.Windows.Forms.Padding(0);
            this.txtSearchContent.MinimumSize = new System.Drawing.Size(32, 20);
            this.txtSearchContent.Name = "txtSearchContent";
            this.txtSearchContent.Size = new System.Drawing.Size(382, 20);
            this.txtSearchContent.TabIndex = 20;
            this.txtSearchContent.WaterColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(201)))), ((int)(((byte)(201)))));
            this.txtSearchContent.WaterText = "请输入团队或成员";
            this.txtSearchContent.TextChanged += new System.EventHandler(this.txtSearchContent_TextChanged);
            this.txtSearchContent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearchContent_KeyDown);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.panel1.Controls.Add(this.flowViewSelect);
            this.panel1.Controls.Add(this.panelSearch);
            this.panel1.Location = new System.Drawing.Point(424, 102);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(431, 435);
            this.panel1.TabIndex = 29;
            // 
            // flowViewSelect
            // 
            this.flowViewSelect.BackColor = System.Drawing.Color.White;
            this.flowViewSelect.ControlCount = 0;
            this.flowViewSelect.DrawBorder = false;
            this.flowViewSelect.IsSearchView = false;
            this.flowViewSelect.Location = new System.Drawing.Point(1, 38);
            this.flowViewSelect.Margin = new System.Windows.Forms.Padding(2);
            this.flowViewSelect.MatchSize = true;
            this.flowViewSelect.Name = "flowViewSelect";
            this.flowViewSelect.ObjectType = CloudBox.Helpers.ObjectType.Unknow;
            this.flowViewSelect.PageSize = 100;
            this.flowViewSelect.Size = new System.Drawing.Size(428, 395);
            this.flowViewSelect.TabIndex = 0;
            // 
            // glassButton1
            // 
            this.glassButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.glassButton1.BackColor = System.Drawing.Color.Transparent;
            this.glassButton1.BorderColor = System.Drawing.Color.Transparent;
            this.glassButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.glassButton1.Enabled = false;
            this.glassButton1.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.glassButton1.FontColor = System.Drawing.Color.Transparent;
            this.glassButton1.Image = ((System.Drawing.Image)(resources.GetObject("glassButton1.Image")));
            this.glassButton1.Location = new System.Drawing.Point(379, 279);
            this.glassButton1.Margin = new System.Windows.Forms.Padding(0);
            this.glassButton1.MouseBaseColor = System.Drawing.Color.Transparent;
            this.glassButton1.Name = "glassButton1";
            this.glassButton1.Selected = false;
            this.glassButton1.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(222)))), ((int)(((byte)(255)))));
            this.glassButton1.Size = new System.Drawing.Size(25, 45);
            this.glassButton1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.glassButton1.TabIndex = 30;
            this.glassButton1.TabStop = false;
            this.glassButton1.ToolTipText = null;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.label1.Location = new System.Drawing.Point(26, 56);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 21);
            this.label1.TabIndex = 31;
            this.label1.Text = "群组名称:";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.textBox1);
            this.panel2.Location = new System.Drawing.Point(109, 50);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(1);
            this.panel2.Size = new System.Drawing.Size(256, 38);
            this.panel2.TabIndex = 32;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.txtGroupName);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(1, 1);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(254, 36);
            this.panel3.TabIndex = 34;
            // 
            // txtGroupName
            // 
            this.txtGroupName.BackColor = System.Drawing.Color.White;
            this.txtGroupName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtGroupName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.txtGroupName.Location = new System.Drawing.Point(0, 8);
            this.txtGroupName.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new System.Drawing.Size(255, 20);
            this.txtGroupName.TabIndex = 33;
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(1, 1);
            this.textBox1.Margin = new System.Windows.Forms.Padding(0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(254, 27);
            this.textBox1.TabIndex = 33;
            // 
            // DlgGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(875, 625);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelSettingCount);
            this.Controls.Add(this.btnAllCheck);
            this.Controls.Add(this.userTree);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.glassButton1);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "DlgGroup";
            this.Text = "添加/编辑群组";
            this.Load += new System.EventHandler(this.DlgGroup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.btnAllCheck)).EndInit();
            this.panelSearch.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSearch)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.glassButton1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label labelSettingCount;
        private Controls.GlassButton btnAllCheck;
        private CloudBox.GUI.MainFormControl.UserTree userTree;
        private System.Windows.Forms.Panel panelSearch;
        private System.Windows.Forms.Panel panel4;
        private CCWin.SkinControl.SkinWaterTextBox txtSearchContent;
        private Controls.GlassButton btnSearch;
        private System.Windows.Forms.Panel panel1;
        private MainFormControl.FlowObjectView flowViewSelect;
        private Controls.GlassButton glassButton1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox txtGroupName;
        private System.Windows.Forms.TextBox textBox1;
    }
}
