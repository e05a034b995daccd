namespace CloudBox.GUI.Dialog
{
    partial class UserInfoDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserInfoDlg));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.splitPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.userCompany = new CCWin.SkinControl.SkinLabel();
            this.userName = new CCWin.SkinControl.SkinLabel();
            this.userRatioLabel = new CCWin.SkinControl.SkinLabel();
            this.userspaceBar = new CCWin.SkinControl.SkinProgressBar();
            this.skinToolStripFuntionMenu = new CCWin.SkinControl.SkinToolStrip();
            this.tsbSetting = new System.Windows.Forms.ToolStripButton();
            this.tsbOpenWeb = new System.Windows.Forms.ToolStripButton();
            this.tsbManage = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.tsbChangeUser = new System.Windows.Forms.ToolStripButton();
            this.tsbExit = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.skinToolStripFuntionMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.splitPanel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.skinToolStripFuntionMenu, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 8);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 111F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(260, 338);
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // splitPanel
            // 
            this.splitPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.splitPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitPanel.Location = new System.Drawing.Point(0, 111);
            this.splitPanel.Margin = new System.Windows.Forms.Padding(0);
            this.splitPanel.Name = "splitPanel";
            this.splitPanel.Size = new System.Drawing.Size(260, 1);
            this.splitPanel.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.userCompany);
            this.panel1.Controls.Add(this.userName);
            this.panel1.Controls.Add(this.userRatioLabel);
            this.panel1.Controls.Add(this.userspaceBar);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Margin = new System.Windows.Forms.Padding(12, 12, 12, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(236, 99);
            this.panel1.TabIndex = 6;
            // 
            // userCompany
            // 
            this.userCompany.ArtTextStyle = CCWin.SkinControl.ArtTextStyle.None;
            this.userCompany.AutoEllipsis = true;
            this.userCompany.AutoSize = true;
            this.userCompany.BackColor = System.Drawing.Color.Transparent;
            this.userCompany.BorderColor = System.Drawing.Color.White;
            this.userCompany.Font = new System.Drawing.Font("Microsoft YaHei", 8.5F);
            this.userCompany.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.userCompany.Location = new System.Drawing.Point(15, 24);
            this.userCompany.Margin = new System.Windows.Forms.Padding(0);
            this.userCompany.MaximumSize = new System.Drawing.Size(172, 25);
            this.userCompany.Name = "userCompany";
            this.userCompany.Size = new System.Drawing.Size(0, 20);
            this.userCompany.TabIndex = 7;
            this.userCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userName
            // 
            this.userName.ArtTextStyle = CCWin.SkinControl.ArtTextStyle.None;
            this.userName.AutoEllipsis = true;
            this.userName.AutoSize = true;
            this.userName.BackColor = System.Drawing.Color.Transparent;
            this.userName.BorderColor = System.Drawing.Color.White;
            this.userName.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.userName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.userName.Location = new System.Drawing.Point(15, 10);
            this.userName.Margin = new System.Windows.Forms.Padding(0);
            this.userName.MaximumSize = new System.Drawing.Size(172, 25);
            this.userName.Name = "userName";
            this.userName.Size = new System.Drawing.Size(0, 20);
            this.userName.TabIndex = 1;
            this.userName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userRatioLabel
            // 
            this.userRatioLabel.ArtTextStyle = CCWin.SkinControl.ArtTextStyle.None;
            this.userRatioLabel.AutoEllipsis = true;
            this.userRatioLabel.AutoSize = true;
            this.userRatioLabel.BackColor = System.Drawing.Color.Transparent;
            this.userRatioLabel.BorderColor = System.Drawing.Color.White;
            this.userRatioLabel.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.userRatioLabel.ForeColor = System.Drawing.Color.Gray;
            this.userRatioLabel.Location = new System.Drawing.Point(10, 66);
            this.userRatioLabel.Margin = new System.Windows.Forms.Padding(15, 0, 8, 0);
            this.userRatioLabel.MaximumSize = new System.Drawing.Size(188, 25);
            this.userRatioLabel.Name = "userRatioLabel";
            this.userRatioLabel.Size = new System.Drawing.Size(51, 20);
            this.userRatioLabel.TabIndex = 6;
            this.userRatioLabel.Text = "GB|GB";
            this.userRatioLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userspaceBar
            // 
            this.userspaceBar.Back = null;
            this.userspaceBar.BackColor = System.Drawing.Color.CornflowerBlue;
            this.userspaceBar.BarBack = null;
            this.userspaceBar.BarGlass = false;
            this.userspaceBar.BarRadius = 1;
            this.userspaceBar.BarRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.userspaceBar.Border = System.Drawing.Color.Transparent;
            this.userspaceBar.ForeColor = System.Drawing.Color.White;
            this.userspaceBar.FormatString = "";
            this.userspaceBar.Glass = false;
            this.userspaceBar.InnerBorder = System.Drawing.Color.Transparent;
            this.userspaceBar.Location = new System.Drawing.Point(14, 44);
            this.userspaceBar.Margin = new System.Windows.Forms.Padding(0);
            this.userspaceBar.Name = "userspaceBar";
            this.userspaceBar.Radius = 6;
            this.userspaceBar.RadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.userspaceBar.Size = new System.Drawing.Size(208, 12);
            this.userspaceBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.userspaceBar.TabIndex = 2;
            this.userspaceBar.TrackBack = System.Drawing.Color.White;
            this.userspaceBar.TrackFore = System.Drawing.Color.CornflowerBlue;
            // 
            // skinToolStripFuntionMenu
            // 
            this.skinToolStripFuntionMenu.Arrow = System.Drawing.Color.Black;
            this.skinToolStripFuntionMenu.Back = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.BackColor = System.Drawing.Color.White;
            this.skinToolStripFuntionMenu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.skinToolStripFuntionMenu.BackRadius = 4;
            this.skinToolStripFuntionMenu.BackRectangle = new System.Drawing.Rectangle(10, 10, 10, 10);
            this.skinToolStripFuntionMenu.Base = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.BaseFore = System.Drawing.Color.Gray;
            this.skinToolStripFuntionMenu.BaseForeAnamorphosis = false;
            this.skinToolStripFuntionMenu.BaseForeAnamorphosisBorder = 4;
            this.skinToolStripFuntionMenu.BaseForeAnamorphosisColor = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.BaseForeOffset = new System.Drawing.Point(0, 0);
            this.skinToolStripFuntionMenu.BaseHoverFore = System.Drawing.Color.Gray;
            this.skinToolStripFuntionMenu.BaseItemAnamorphosis = false;
            this.skinToolStripFuntionMenu.BaseItemBorder = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.BaseItemBorderShow = false;
            this.skinToolStripFuntionMenu.BaseItemDown = ((System.Drawing.Image)(resources.GetObject("skinToolStripFuntionMenu.BaseItemDown")));
            this.skinToolStripFuntionMenu.BaseItemHover = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.BaseItemMouse = ((System.Drawing.Image)(resources.GetObject("skinToolStripFuntionMenu.BaseItemMouse")));
            this.skinToolStripFuntionMenu.BaseItemNorml = null;
            this.skinToolStripFuntionMenu.BaseItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.skinToolStripFuntionMenu.BaseItemRadius = 4;
            this.skinToolStripFuntionMenu.BaseItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.skinToolStripFuntionMenu.BaseItemSplitter = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.BindTabControl = null;
            this.skinToolStripFuntionMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skinToolStripFuntionMenu.DropDownImageSeparator = System.Drawing.Color.Black;
            this.skinToolStripFuntionMenu.Fore = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.skinToolStripFuntionMenu.GripMargin = new System.Windows.Forms.Padding(2, 2, 4, 2);
            this.skinToolStripFuntionMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.skinToolStripFuntionMenu.HoverFore = System.Drawing.Color.White;
            this.skinToolStripFuntionMenu.ImageScalingSize = new System.Drawing.Size(28, 28);
            this.skinToolStripFuntionMenu.ItemAnamorphosis = false;
            this.skinToolStripFuntionMenu.ItemBorder = System.Drawing.Color.Transparent;
            this.skinToolStripFuntionMenu.ItemBorderShow = false;
            this.skinToolStripFuntionMenu.ItemHover = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.skinToolStripFuntionMenu.ItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.skinToolStripFuntionMenu.ItemRadius = 4;
            this.skinToolStripFuntionMenu.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.skinToolStripFuntionMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSetting,
            this.tsbOpenWeb,
            this.tsbManage,
            this.tsbHelp,
            this.tsbChangeUser,
            this.tsbExit});
            this.skinToolStripFuntionMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.skinToolStripFuntionMenu.Location = new System.Drawing.Point(12, 113);
            this.skinToolStripFuntionMenu.Margin = new System.Windows.Forms.Padding(12, 1, 12, 12);
            this.skinToolStripFuntionMenu.Name = "skinToolStripFuntionMenu";
            this.skinToolStripFuntionMenu.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.skinToolStripFuntionMenu.Size = new System.Drawing.Size(236, 213);
            this.skinToolStripFuntionMenu.SkinAllColor = true;
            this.skinToolStripFuntionMenu.TabIndex = 8;
            this.skinToolStripFuntionMenu.TitleAnamorphosis = false;
            this.skinToolStripFuntionMenu.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(228)))), ((int)(((byte)(236)))));
            this.skinToolStripFuntionMenu.TitleRadius = 4;
            this.skinToolStripFuntionMenu.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            // 
            // tsbSetting
            // 
            this.tsbSetting.AutoSize = false;
            this.tsbSetting.Font = new System.Drawing.Font("Microsoft YaHei", 8.5F);
            this.tsbSetting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.tsbSetting.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSetting.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSetting.Margin = new System.Windows.Forms.Padding(0);
            this.tsbSetting.Name = "tsbSetting";
            this.tsbSetting.Size = new System.Drawing.Size(190, 35);
            this.tsbSetting.Text = "  设置            ";
            this.tsbSetting.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbSetting.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tsbSetting.Visible = false;
            // 
            // tsbOpenWeb
            // 
            this.tsbOpenWeb.AutoSize = false;
            this.tsbOpenWeb.Font = new System.Drawing.Font("Microsoft YaHei", 8.5F);
            this.tsbOpenWeb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.tsbOpenWeb.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbOpenWeb.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOpenWeb.Margin = new System.Windows.Forms.Padding(0);
            this.tsbOpenWeb.Name = "tsbOpenWeb";
            this.tsbOpenWeb.Size = new System.Drawing.Size(190, 35);
            this.tsbOpenWeb.Text = "  打开网页端";
            this.tsbOpenWeb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbOpenWeb.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tsbOpenWeb.Click += new System.EventHandler(this.tsbOpenWeb_Click);
            // 
            // tsbManage
            // 
            this.tsbManage.AutoSize = false;
            this.tsbManage.Font = new System.Drawing.Font("Microsoft YaHei", 8.5F);
            this.tsbManage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.tsbManage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbManage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbManage.Margin = new System.Windows.Forms.Padding(0);
            this.tsbManage.Name = "tsbManage";
            this.tsbManage.Size = new System.Drawing.Size(190, 35);
            this.tsbManage.Text = "  后台管理";
            this.tsbManage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbManage.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tsbManage.Visible = false;
            // 
            // tsbHelp
            // 
            this.tsbHelp.AutoSize = false;
            this.tsbHelp.Font = new System.Drawing.Font("Microsoft YaHei", 8.5F);
            this.tsbHelp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.tsbHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbHelp.Margin = new System.Windows.Forms.Padding(0);
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Size = new System.Drawing.Size(190, 35);
            this.tsbHelp.Text = "  帮助中心";
            this.tsbHelp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbHelp.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // tsbChangeUser
            // 
            this.tsbChangeUser.AutoSize = false;
            this.tsbChangeUser.Font = new System.Drawing.Font("Microsoft YaHei", 8.5F);
            this.tsbChangeUser.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.tsbChangeUser.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbChangeUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbChangeUser.Margin = new System.Windows.Forms.Padding(0);
            this.tsbChangeUser.Name = "tsbChangeUser";
            this.tsbChangeUser.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.tsbChangeUser.Size = new System.Drawing.Size(190, 35);
            this.tsbChangeUser.Text = "  切换用户         ";
            this.tsbChangeUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbChangeUser.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tsbChangeUser.Click += new System.EventHandler(this.tsbChangeUser_Click);
            // 
            // tsbExit
            // 
            this.tsbExit.AutoSize = false;
            this.tsbExit.Font = new System.Drawing.Font("Microsoft YaHei", 8.5F);
            this.tsbExit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.tsbExit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExit.Margin = new System.Windows.Forms.Padding(0);
            this.tsbExit.Name = "tsbExit";
            this.tsbExit.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.tsbExit.Size = new System.Drawing.Size(190, 35);
            this.tsbExit.Text = "  退出登录           ";
            this.tsbExit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbExit.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.tsbExit.Click += new System.EventHandler(this.tsbExit_Click);
            // 
            // UserInfoDlg
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CaptionHeight = 4;
            this.ClientSize = new System.Drawing.Size(268, 350);
            this.CloseBoxSize = new System.Drawing.Size(1, 1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "UserInfoDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "UserInfoDlg";
            this.Deactivate += new System.EventHandler(this.UserInfoDlg_Deactivate);
            this.Load += new System.EventHandler(this.UserInfoDlg_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.skinToolStripFuntionMenu.ResumeLayout(false);
            this.skinToolStripFuntionMenu.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel splitPanel;
        private System.Windows.Forms.Panel panel1;
        private CCWin.SkinControl.SkinLabel userName;
        private CCWin.SkinControl.SkinLabel userRatioLabel;
        private CCWin.SkinControl.SkinProgressBar userspaceBar;
        private CCWin.SkinControl.SkinToolStrip skinToolStripFuntionMenu;
        private System.Windows.Forms.ToolStripButton tsbOpenWeb;
        private System.Windows.Forms.ToolStripButton tsbSetting;
        private System.Windows.Forms.ToolStripButton tsbHelp;
        private System.Windows.Forms.ToolStripButton tsbExit;
        private CCWin.SkinControl.SkinLabel userCompany;
        private System.Windows.Forms.ToolStripButton tsbManage;
        private System.Windows.Forms.ToolStripButton tsbChangeUser;



    }
}
