namespace CloudBox.GUI.Dialog
{
    partial class DlgPermission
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
            this.labelMembers = new System.Windows.Forms.Label();
            this.userTree = new CloudBox.GUI.MainFormControl.UserTree();
            this.labelGroups = new System.Windows.Forms.Label();
            this.listGroups = new System.Windows.Forms.ListView();
            this.btnNewGroup = new System.Windows.Forms.Button();
            this.btnEditGroup = new System.Windows.Forms.Button();
            this.labelShared = new System.Windows.Forms.Label();
            this.listPermission = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnType = new System.Windows.Forms.ColumnHeader();
            this.columnPermission = new System.Windows.Forms.ColumnHeader();
            this.labelPer = new System.Windows.Forms.Label();
            this.cmbPermission = new System.Windows.Forms.ComboBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelMembers
            // 
            this.labelMembers.AutoSize = true;
            this.labelMembers.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelMembers.Location = new System.Drawing.Point(24, 60);
            this.labelMembers.Name = "labelMembers";
            this.labelMembers.Text = "选择成员";
            // 
            // userTree
            // 
            this.userTree.DlgType = 1;
            this.userTree.Location = new System.Drawing.Point(24, 85);
            this.userTree.Name = "userTree";
            this.userTree.Size = new System.Drawing.Size(300, 250);
            // 
            // labelGroups
            // 
            this.labelGroups.AutoSize = true;
            this.labelGroups.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelGroups.Location = new System.Drawing.Point(24, 345);
            this.labelGroups.Name = "labelGroups";
            this.labelGroups.Text = "我的群组";
            // 
            // listGroups
            // 
            this.listGroups.HideSelection = false;
            this.listGroups.UseCompatibleStateImageBehavior = false;
            this.listGroups.View = System.Windows.Forms.View.List;
            this.listGroups.CheckBoxes = true;
            this.listGroups.Location = new System.Drawing.Point(24, 370);
            this.listGroups.Name = "listGroups";
            this.listGroups.Size = new System.Drawing.Size(300, 110);
            this.listGroups.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listGroups_ItemChecked);
            // 
            // btnNewGroup
            // 
            this.btnNewGroup.Location = new System.Drawing.Point(24, 488);
            this.btnNewGroup.Name = "btnNewGroup";
            this.btnNewGroup.Size = new System.Drawing.Size(96, 30);
            this.btnNewGroup.Text = "新建群组";
            this.btnNewGroup.Click += new System.EventHandler(this.btnNewGroup_Click);
            // 
            // btnEditGroup
            // 
            this.btnEditGroup.Location = new System.Drawing.Point(130, 488);
            this.btnEditGroup.Name = "btnEditGroup";
            this.btnEditGroup.Size = new System.Drawing.Size(96, 30);
            this.btnEditGroup.Text = "编辑群组";
            this.btnEditGroup.Click += new System.EventHandler(this.btnEditGroup_Click);
            // 
            // labelShared
            // 
            this.labelShared.AutoSize = true;
            this.labelShared.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelShared.Location = new System.Drawing.Point(350, 60);
            this.labelShared.Name = "labelShared";
            this.labelShared.Text = "共享对象及权限";
            // 
            // listPermission
            // 
            this.listPermission.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnType,
            this.columnPermission});
            this.listPermission.FullRowSelect = true;
            this.listPermission.HideSelection = false;
            this.listPermission.UseCompatibleStateImageBehavior = false;
            this.listPermission.View = System.Windows.Forms.View.Details;
            this.listPermission.Location = new System.Drawing.Point(350, 85);
            this.listPermission.Name = "listPermission";
            this.listPermission.Size = new System.Drawing.Size(480, 330);
            this.listPermission.SelectedIndexChanged += new System.EventHandler(this.listPermission_SelectedIndexChanged);
            // 
            // columnName
            // 
            this.columnName.Text = "名称";
            this.columnName.Width = 200;
            // 
            // columnType
            // 
            this.columnType.Text = "类型";
            this.columnType.Width = 90;
            // 
            // columnPermission
            // 
            this.columnPermission.Text = "权限";
            this.columnPermission.Width = 150;
            // 
            // labelPer
            // 
            this.labelPer.AutoSize = true;
            this.labelPer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelPer.Location = new System.Drawing.Point(350, 430);
            this.labelPer.Name = "labelPer";
            this.labelPer.Text = "权限";
            // 
            // cmbPermission
            // 
            this.cmbPermission.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPermission.Location = new System.Drawing.Point(400, 426);
            this.cmbPermission.Name = "cmbPermission";
            this.cmbPermission.Size = new System.Drawing.Size(160, 28);
            this.cmbPermission.SelectedIndexChanged += new System.EventHandler(this.cmbPermission_SelectedIndexChanged);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(580, 424);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(80, 30);
            this.btnRemove.Text = "移除";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // DlgPermission
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(860, 580);
            this.Controls.Add(this.labelMembers);
            this.Controls.Add(this.userTree);
            this.Controls.Add(this.labelGroups);
            this.Controls.Add(this.listGroups);
            this.Controls.Add(this.btnNewGroup);
            this.Controls.Add(this.btnEditGroup);
            this.Controls.Add(this.labelShared);
            this.Controls.Add(this.listPermission);
            this.Controls.Add(this.labelPer);
            this.Controls.Add(this.cmbPermission);
            this.Controls.Add(this.btnRemove);
            this.Name = "DlgPermission";
            this.Text = "共享设置";
            this.Load += new System.EventHandler(this.DlgPermission_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgPermission_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelMembers;
        private CloudBox.GUI.MainFormControl.UserTree userTree;
        private System.Windows.Forms.Label labelGroups;
        private System.Windows.Forms.ListView listGroups;
        private System.Windows.Forms.Button btnNewGroup;
        private System.Windows.Forms.Button btnEditGroup;
        private System.Windows.Forms.Label labelShared;
        private System.Windows.Forms.ListView listPermission;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnType;
        private System.Windows.Forms.ColumnHeader columnPermission;
        private System.Windows.Forms.Label labelPer;
        private System.Windows.Forms.ComboBox cmbPermission;
        private System.Windows.Forms.Button btnRemove;
    }
}
