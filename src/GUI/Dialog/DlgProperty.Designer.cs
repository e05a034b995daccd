namespace CloudBox.GUI.Dialog
{
    partial class DlgProperty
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
            this.labelCapName = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.labelCapPath = new System.Windows.Forms.Label();
            this.labelPath = new System.Windows.Forms.Label();
            this.labelCapSize = new System.Windows.Forms.Label();
            this.labelSize = new System.Windows.Forms.Label();
            this.labelCapCount = new System.Windows.Forms.Label();
            this.labelCount = new System.Windows.Forms.Label();
            this.labelCapCtime = new System.Windows.Forms.Label();
            this.labelCtime = new System.Windows.Forms.Label();
            this.labelCapMtime = new System.Windows.Forms.Label();
            this.labelMtime = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelCapName
            // 
            this.labelCapName.AutoSize = true;
            this.labelCapName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelCapName.Location = new System.Drawing.Point(24, 65);
            this.labelCapName.Name = "labelCapName";
            this.labelCapName.Text = "名称：";
            // 
            // labelName
            // 
            this.labelName.AutoEllipsis = true;
            this.labelName.Location = new System.Drawing.Point(120, 65);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(400, 24);
            this.labelName.Text = "";
            // 
            // labelCapPath
            // 
            this.labelCapPath.AutoSize = true;
            this.labelCapPath.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelCapPath.Location = new System.Drawing.Point(24, 101);
            this.labelCapPath.Name = "labelCapPath";
            this.labelCapPath.Text = "位置：";
            // 
            // labelPath
            // 
            this.labelPath.AutoEllipsis = true;
            this.labelPath.Location = new System.Drawing.Point(120, 101);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(400, 24);
            this.labelPath.Text = "";
            // 
            // labelCapSize
            // 
            this.labelCapSize.AutoSize = true;
            this.labelCapSize.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelCapSize.Location = new System.Drawing.Point(24, 137);
            this.labelCapSize.Name = "labelCapSize";
            this.labelCapSize.Text = "大小：";
            // 
            // labelSize
            // 
            this.labelSize.AutoEllipsis = true;
            this.labelSize.Location = new System.Drawing.Point(120, 137);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new System.Drawing.Size(400, 24);
            this.labelSize.Text = "";
            // 
            // labelCapCount
            // 
            this.labelCapCount.AutoSize = true;
            this.labelCapCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelCapCount.Location = new System.Drawing.Point(24, 173);
            this.labelCapCount.Name = "labelCapCount";
            this.labelCapCount.Text = "包含：";
            // 
            // labelCount
            // 
            this.labelCount.AutoEllipsis = true;
            this.labelCount.Location = new System.Drawing.Point(120, 173);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new System.Drawing.Size(400, 24);
            this.labelCount.Text = "";
            // 
            // labelCapCtime
            // 
            this.labelCapCtime.AutoSize = true;
            this.labelCapCtime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelCapCtime.Location = new System.Drawing.Point(24, 209);
            this.labelCapCtime.Name = "labelCapCtime";
            this.labelCapCtime.Text = "创建时间：";
            // 
            // labelCtime
            // 
            this.labelCtime.AutoEllipsis = true;
            this.labelCtime.Location = new System.Drawing.Point(120, 209);
            this.labelCtime.Name = "labelCtime";
            this.labelCtime.Size = new System.Drawing.Size(400, 24);
            this.labelCtime.Text = "";
            // 
            // labelCapMtime
            // 
            this.labelCapMtime.AutoSize = true;
            this.labelCapMtime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelCapMtime.Location = new System.Drawing.Point(24, 245);
            this.labelCapMtime.Name = "labelCapMtime";
            this.labelCapMtime.Text = "修改时间：";
            // 
            // labelMtime
            // 
            this.labelMtime.AutoEllipsis = true;
            this.labelMtime.Location = new System.Drawing.Point(120, 245);
            this.labelMtime.Name = "labelMtime";
            this.labelMtime.Size = new System.Drawing.Size(400, 24);
            this.labelMtime.Text = "";
            // 
            // DlgProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(545, 340);
            this.Controls.Add(this.labelCapName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelCapPath);
            this.Controls.Add(this.labelPath);
            this.Controls.Add(this.labelCapSize);
            this.Controls.Add(this.labelSize);
            this.Controls.Add(this.labelCapCount);
            this.Controls.Add(this.labelCount);
            this.Controls.Add(this.labelCapCtime);
            this.Controls.Add(this.labelCtime);
            this.Controls.Add(this.labelCapMtime);
            this.Controls.Add(this.labelMtime);
            this.Name = "DlgProperty";
            this.Text = "属性";
            this.Load += new System.EventHandler(this.DlgProperty_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelCapName;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelCapPath;
        private System.Windows.Forms.Label labelPath;
        private System.Windows.Forms.Label labelCapSize;
        private System.Windows.Forms.Label labelSize;
        private System.Windows.Forms.Label labelCapCount;
        private System.Windows.Forms.Label labelCount;
        private System.Windows.Forms.Label labelCapCtime;
        private System.Windows.Forms.Label labelCtime;
        private System.Windows.Forms.Label labelCapMtime;
        private System.Windows.Forms.Label labelMtime;
    }
}
