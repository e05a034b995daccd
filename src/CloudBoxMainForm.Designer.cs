namespace CloudBox
{
    partial class CloudBoxMainForm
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
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelAddress = new System.Windows.Forms.Label();
            this.labelNetState = new System.Windows.Forms.Label();
            this.labelUser = new System.Windows.Forms.Label();
            this.functionMenuControl = new CloudBox.GUI.Controls.FunctionMenuControl();
            this.panelMain = new System.Windows.Forms.Panel();
            this.listViewControl = new CloudBox.GUI.MainFormControl.ListViewControl();
            this.panelMenu = new System.Windows.Forms.Panel();
            this.toolSpaceSwitch = new System.Windows.Forms.ToolStrip();
            this.tsbSpaceFirst = new System.Windows.Forms.ToolStripButton();
            this.tsbSpaceSecond = new System.Windows.Forms.ToolStripButton();
            this.menuFile = new CloudBox.GUI.Menu.MenuFile();
            this.menuMyFavorities = new CloudBox.GUI.Menu.MenuMyFavorities();
            this.menuMyShareFile = new CloudBox.GUI.Menu.MenuMyShareFile();
            this.menuRecycle = new CloudBox.GUI.Menu.MenuRecycle();
            this.menuShareLink = new CloudBox.GUI.Menu.MenuShareLink();
            this.menuSyncFile = new CloudBox.GUI.Menu.MenuSyncFile();
            this.textSearch = new CCWin.SkinControl.SkinWaterTextBox();
            this.pictureUser = new System.Windows.Forms.PictureBox();
            this.panelTop.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(139)))), ((int)(((byte)(236)))));
            this.panelTop.Controls.Add(this.labelAddress);
            this.panelTop.Controls.Add(this.labelNetState);
            this.panelTop.Controls.Add(this.textSearch);
            this.panelTop.Controls.Add(this.labelUser);
            this.panelTop.Controls.Add(this.pictureUser);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this.panelTop.Size = new System.Drawing.Size(1100, 48);
            this.panelTop.TabIndex = 0;
            // 
            // labelAddress
            // 
            this.labelAddress.AutoEllipsis = true;
            this.labelAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAddress.Font = new System.Drawing.Font("Microsoft YaHei", 10F);
            this.labelAddress.ForeColor = System.Drawing.Color.White;
            this.labelAddress.Name = "labelAddress";
            this.labelAddress.Text = "/";
            this.labelAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelNetState
            // 
            this.labelNetState.AutoSize = true;
            this.labelNetState.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelNetState.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.labelNetState.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(220)))), ((int)(((byte)(120)))));
            this.labelNetState.Name = "labelNetState";
            this.labelNetState.Padding = new System.Windows.Forms.Padding(0, 15, 12, 0);
            this.labelNetState.Text = "网络连接已断开";
            this.labelNetState.Visible = false;
            // 
            // labelUser
            // 
            this.labelUser.AutoSize = true;
            this.labelUser.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelUser.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelUser.Font = new System.Drawing.Font("Microsoft YaHei", 10F);
            this.labelUser.ForeColor = System.Drawing.Color.White;
            this.labelUser.Name = "labelUser";
            this.labelUser.Padding = new System.Windows.Forms.Padding(0, 13, 0, 0);
            this.labelUser.Click += new System.EventHandler(this.labelUser_Click);
            // 
            // textSearch
            this.textSearch.Dock = System.Windows.Forms.DockStyle.Right;
            this.textSearch.Margin = new System.Windows.Forms.Padding(0, 12, 12, 12);
            this.textSearch.Name = "textSearch";
            this.textSearch.Size = new System.Drawing.Size(200, 24);
            this.textSearch.WaterColor = System.Drawing.Color.Gray;
            this.textSearch.WaterText = "搜索文件";
            this.textSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textSearch_KeyDown);
            // pictureUser
            this.pictureUser.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureUser.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureUser.Name = "pictureUser";
            this.pictureUser.Size = new System.Drawing.Size(40, 48);
            this.pictureUser.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureUser.Click += new System.EventHandler(this.labelUser_Click);
            // panelMenu: the menu of the current workspace, one at a time
            this.panelMenu.Controls.Add(this.menuFile);
            this.panelMenu.Controls.Add(this.menuMyFavorities);
            this.panelMenu.Controls.Add(this.menuMyShareFile);
            this.panelMenu.Controls.Add(this.menuRecycle);
            this.panelMenu.Controls.Add(this.menuShareLink);
            this.panelMenu.Controls.Add(this.menuSyncFile);
            this.panelMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Size = new System.Drawing.Size(916, 44);
            foreach (System.Windows.Forms.Control menu in this.panelMenu.Controls)
            {
                menu.Dock = System.Windows.Forms.DockStyle.Fill;
                menu.Visible = false;
            }
            // toolSpaceSwitch: the two lists of the shared space or of the recycle bin, shown by LoadList
            this.toolSpaceSwitch.BackColor = System.Drawing.Color.White;
            this.toolSpaceSwitch.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolSpaceSwitch.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolSpaceSwitch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsbSpaceFirst, this.tsbSpaceSecond });
            this.toolSpaceSwitch.Name = "toolSpaceSwitch";
            this.toolSpaceSwitch.Visible = false;
            this.tsbSpaceFirst.Name = "tsbSpaceFirst";
            this.tsbSpaceFirst.Click += new System.EventHandler(this.tsbSpace_Click);
            this.tsbSpaceSecond.Name = "tsbSpaceSecond";
            this.tsbSpaceSecond.Click += new System.EventHandler(this.tsbSpace_Click);
            // functionMenuControl
            // 
            this.functionMenuControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(247)))), ((int)(((byte)(250)))));
            this.functionMenuControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.functionMenuControl.Name = "functionMenuControl";
            this.functionMenuControl.Size = new System.Drawing.Size(240, 612);
            this.functionMenuControl.TabIndex = 1;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.listViewControl);
            this.panelMain.Controls.Add(this.panelMenu);
            this.panelMain.Controls.Add(this.toolSpaceSwitch);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Name = "panelMain";
            this.panelMain.TabIndex = 2;
            // 
            // listViewControl
            // 
            this.listViewControl.BackColor = System.Drawing.Color.White;
            this.listViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewControl.Name = "listViewControl";
            this.listViewControl.TabIndex = 0;
            // 
            // CloudBoxMainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1100, 660);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.functionMenuControl);
            this.Controls.Add(this.panelTop);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MinimumSize = new System.Drawing.Size(900, 560);
            this.Name = "CloudBoxMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "八兜";
            this.Shown += new System.EventHandler(this.CloudBoxMainForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CloudBoxMainForm_FormClosed);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label labelAddress;
        private System.Windows.Forms.Label labelNetState;
        private System.Windows.Forms.Label labelUser;
        private CloudBox.GUI.Controls.FunctionMenuControl functionMenuControl;
        private System.Windows.Forms.Panel panelMain;
        private CloudBox.GUI.MainFormControl.ListViewControl listViewControl;
        private System.Windows.Forms.Panel panelMenu;
        private System.Windows.Forms.ToolStrip toolSpaceSwitch;
        private System.Windows.Forms.ToolStripButton tsbSpaceFirst;
        private System.Windows.Forms.ToolStripButton tsbSpaceSecond;
        private CloudBox.GUI.Menu.MenuFile menuFile;
        private CloudBox.GUI.Menu.MenuMyFavorities menuMyFavorities;
        private CloudBox.GUI.Menu.MenuMyShareFile menuMyShareFile;
        private CloudBox.GUI.Menu.MenuRecycle menuRecycle;
        private CloudBox.GUI.Menu.MenuShareLink menuShareLink;
        private CloudBox.GUI.Menu.MenuSyncFile menuSyncFile;
        private CCWin.SkinControl.SkinWaterTextBox textSearch;
        private System.Windows.Forms.PictureBox pictureUser;
    }
}
