namespace CloudBox.GUI.Dialog
{
    partial class DlgCreateTeam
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
            this.labelName = new System.Windows.Forms.Label();
            this.txtTeamName = new System.Windows.Forms.TextBox();
            this.labelManager = new System.Windows.Forms.Label();
            this.txtManager = new System.Windows.Forms.TextBox();
            this.btnManager = new System.Windows.Forms.Button();
            this.labelVolume = new System.Windows.Forms.Label();
            this.numVolume = new System.Windows.Forms.NumericUpDown();
            this.labelDept = new System.Windows.Forms.Label();
            this.txtDept = new System.Windows.Forms.TextBox();
            this.btnDept = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelName.Location = new System.Drawing.Point(24, 65);
            this.labelName.Name = "labelName";
            this.labelName.Text = "团队名称";
            // 
            // txtTeamName
            // 
            this.txtTeamName.MaxLength = 50;
            this.txtTeamName.Location = new System.Drawing.Point(140, 62);
            this.txtTeamName.Name = "txtTeamName";
            this.txtTeamName.Size = new System.Drawing.Size(300, 27);
            // 
            // labelManager
            // 
            this.labelManager.AutoSize = true;
            this.labelManager.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelManager.Location = new System.Drawing.Point(24, 105);
            this.labelManager.Name = "labelManager";
            this.labelManager.Text = "管理员";
            // 
            // txtManager
            // 
            this.txtManager.ReadOnly = true;
            this.txtManager.Location = new System.Drawing.Point(140, 102);
            this.txtManager.Name = "txtManager";
            this.txtManager.Size = new System.Drawing.Size(220, 27);
            // 
            // btnManager
            // 
            this.btnManager.Location = new System.Drawing.Point(370, 100);
            this.btnManager.Name = "btnManager";
            this.btnManager.Size = new System.Drawing.Size(70, 30);
            this.btnManager.Text = "选择";
            this.btnManager.Click += new System.EventHandler(this.btnManager_Click);
            // 
            // labelVolume
            // 
            this.labelVolume.AutoSize = true;
            this.labelVolume.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelVolume.Location = new System.Drawing.Point(24, 145);
            this.labelVolume.Name = "labelVolume";
            this.labelVolume.Text = "空间大小(GB)";
            // 
            // numVolume
            // 
            this.numVolume.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numVolume.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numVolume.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.numVolume.Location = new System.Drawing.Point(140, 142);
            this.numVolume.Name = "numVolume";
            this.numVolume.Size = new System.Drawing.Size(120, 27);
            // 
            // labelDept
            // 
            this.labelDept.AutoSize = true;
            this.labelDept.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelDept.Location = new System.Drawing.Point(24, 185);
            this.labelDept.Name = "labelDept";
            this.labelDept.Text = "所属部门";
            // 
            // txtDept
            // 
            this.txtDept.ReadOnly = true;
            this.txtDept.Location = new System.Drawing.Point(140, 182);
            this.txtDept.Name = "txtDept";
            this.txtDept.Size = new System.Drawing.Size(220, 27);
            // 
            // btnDept
            // 
            this.btnDept.Location = new System.Drawing.Point(370, 180);
            this.btnDept.Name = "btnDept";
            this.btnDept.Size = new System.Drawing.Size(70, 30);
            this.btnDept.Text = "选择";
            this.btnDept.Click += new System.EventHandler(this.btnDept_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Visible = false;
            this.btnDelete.ForeColor = System.Drawing.Color.Red;
            this.btnDelete.Location = new System.Drawing.Point(24, 270);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(90, 30);
            this.btnDelete.Text = "删除团队";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // DlgCreateTeam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(545, 330);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.txtTeamName);
            this.Controls.Add(this.labelManager);
            this.Controls.Add(this.txtManager);
            this.Controls.Add(this.btnManager);
            this.Controls.Add(this.labelVolume);
            this.Controls.Add(this.numVolume);
            this.Controls.Add(this.labelDept);
            this.Controls.Add(this.txtDept);
            this.Controls.Add(this.btnDept);
            this.Controls.Add(this.btnDelete);
            this.Name = "DlgCreateTeam";
            this.Text = "团队空间";
            this.Load += new System.EventHandler(this.DlgCreateTeam_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numVolume)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox txtTeamName;
        private System.Windows.Forms.Label labelManager;
        private System.Windows.Forms.TextBox txtManager;
        private System.Windows.Forms.Button btnManager;
        private System.Windows.Forms.Label labelVolume;
        private System.Windows.Forms.NumericUpDown numVolume;
        private System.Windows.Forms.Label labelDept;
        private System.Windows.Forms.TextBox txtDept;
        private System.Windows.Forms.Button btnDept;
        private System.Windows.Forms.Button btnDelete;
    }
}
