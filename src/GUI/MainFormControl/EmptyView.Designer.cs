namespace CloudBox.GUI.MainFormControl
{
    partial class EmptyView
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
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.emptyPic = new System.Windows.Forms.PictureBox();
            this.labelTips = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emptyPic)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.emptyPic, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelTips, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 290F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(641, 442);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // emptyPic
            // 
            this.emptyPic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emptyPic.Location = new System.Drawing.Point(173, 63);
            this.emptyPic.Name = "emptyPic";
            this.emptyPic.Size = new System.Drawing.Size(294, 284);
            this.emptyPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.emptyPic.TabIndex = 0;
            this.emptyPic.TabStop = false;
            // 
            // labelTips
            // 
            this.labelTips.AutoSize = true;
            this.labelTips.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTips.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTips.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(112)))), ((int)(((byte)(122)))));
            this.labelTips.Location = new System.Drawing.Point(173, 350);
            this.labelTips.Name = "labelTips";
            this.labelTips.Size = new System.Drawing.Size(294, 92);
            this.labelTips.TabIndex = 1;
            this.labelTips.Text = "label1";
            this.labelTips.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(200, 200);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // EmptyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(112)))), ((int)(((byte)(122)))));
            this.Name = "EmptyView";
            this.Size = new System.Drawing.Size(641, 442);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emptyPic)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox emptyPic;
        private System.Windows.Forms.Label labelTips;
        private System.Windows.Forms.ImageList imageList;
    }
}
