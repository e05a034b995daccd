/*
 * Lets the user pick users, departments, the company and groups, and the permission each gets on
 * one file, then saves that list. On load the worker first reads the file's entries into
 * listPermission and checks the same members in userTree, then reads the user's groups into
 * listGroups. Rows enter and leave listPermission from three places: UserTree messages, group
 * check boxes and the remove button. Each row's Tag is a PerView that is saved as it stands. A
 * single BackgroundWorker runs every request, one at a time, and the filling flag stops handlers
 * from reacting to changes made in code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CCWin.SkinControl;
using CloudBox.Context;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.GUI.Controls.ExtendedControls.MessageBox;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;

namespace CloudBox.GUI.Dialog
{
    /// <summary>
    /// 共享设置：文件共享给哪些用户、部门、公司和群组及各自的权限；在团队空间中是团队文件夹的权限。
    /// 成员从 UserTree 勾选（勾选部门即勾选其下人员），群组从我的群组勾选，也可在此新建或编辑群组
    /// </summary>
    public partial class DlgPermission : BasicDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgPermission));
        /// <summary>
        /// PerView.type: 0 user, 1 department, 2 whole company (as UserInfo.nodeType in the tree), 3 group.
        /// </summary>
        private static readonly string[] typeNames = { "用户", "部门", "公司", "群组" };
        private SkinButton btnOk;
        private SkinButton btnCancel;
        private BackgroundWorker bgWorker;
        /// <summary>
        /// Read once at construction; it picks the title and whether the company or the share
        /// requests are used to read and save.
        /// </summary>
        private readonly bool company = RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.COMPANY_SUBSPACE;
        // The permission codes offered, in the order of cmbPermission.
        private readonly List<string> codes = new List<string>();
        // The file had entries when it was loaded, so an empty list may be saved (it ends the share).
        private bool shared;
        // Set while controls are changed from code, so their handlers do nothing.
        private bool filling;
        /// <summary>
        /// A snapshot of the rows, taken on the UI thread in BtnOK_Click, that the worker sends
        /// when saving.
        /// </summary>
        private PerView[] views;

        /// <summary>
        /// Must be set before the dialog opens; the read and save requests both send it.
        /// </summary>
        public string FileId { get; set; }

        /// <summary>
        /// 当前用户对该文件的权限，只能授予不超过它的权限
        /// </summary>
        public string ParentPer { get; set; }

        public DlgPermission()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the permission choices, hooks the static tree message and starts the first read;
        /// the group read follows once that read completes.
        /// </summary>
        private void DlgPermission_Load(object sender, EventArgs e)
        {
            Text = company ? "权限设置" : "共享设置";
            btnOk = new SkinButton();
            btnOk.Click += BtnOK_Click;
            btnCancel = new SkinButton();
            CreateOKCancelButton(btnOk, btnCancel, this);
            foreach (MemberType type in Enum.GetValues(typeof(MemberType)))
            {
                // Only codes within ParentPer are offered, so the combo and codes keep the same
                // order and indexes.
                string code = CommonUtils.ParseTypeToPerminssion((int)type);
                if (Grantable(code))
                {
                    codes.Add(code);
                    cmbPermission.Items.Add(PermissionName(code));
                }
            }
            // Prefers "001100" when it is offered; otherwise IndexOf gives -1 and Math.Max falls
            // back to the first choice.
            cmbPermission.SelectedIndex = Math.Max(0, codes.IndexOf("001100"));
            bgWorker = new BackgroundWorker();
            bgWorker.DoWork += bgWorker_DoWork;
            bgWorker.RunWorkerCompleted += bgWorker_RunWorkerCompleted;
            // The event is static, so it keeps a reference to this dialog until FormClosed removes
            // the handler again.
            CloudBoxHelper.perOptSend += ReceiveParam;
            bgWorker.RunWorkerAsync(0);
        }

        private void DlgPermission_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloudBoxHelper.perOptSend -= ReceiveParam;
        }

        /// <summary>
        /// A code is grantable when each '1' in it is also '1' in ParentPer. For example, with
        /// ParentPer "001100", "000100" passes, but "010000" fails at position 1. "000001" is
        /// always offered, and so is every code when ParentPer is missing or not six characters
        /// long.
        /// </summary>
        private bool Grantable(string code)
        {
            if (string.IsNullOrEmpty(ParentPer) || ParentPer.Length != 6 || code == "000001")
            {
                return true;
            }
            for (int i = 0; i < 6; i++)
            {
                if (code[i] == '1' && ParentPer[i] != '1')
                {
                    return false;
                }
            }
            return true;
        }

        private static string PermissionName(string code)
        {
            string name = CommonUtils.ParsePerminssionToName(code);
            // Falls back to a fixed label for "000001" and to the raw code for any other unnamed
            // code.
            return name.Length > 0 ? name : code == "000001" ? "禁止访问" : code;
        }

        private string SelectedCode()
        {
            // Used when nothing is selected in the combo.
            return cmbPermission.SelectedIndex >= 0 ? codes[cmbPermission.SelectedIndex] : "000100";
        }

        /// <summary>
        /// Keyed by type and id, so one id can appear once as a user and once as a department; a
        /// second add with the same key is ignored and keeps the first row's permission.
        /// </summary>
        private void AddRow(string id, int type, string name, string permission)
        {
            string key = type + ":" + id;
            if (!listPermission.Items.ContainsKey(key))
            {
                // An unknown type leaves the type column empty.
                listPermission.Items.Add(new ListViewItem(new[] { name, type >= 0 && type < typeNames.Length ? typeNames[type] : "", PermissionName(permission) })
                {
                    Name = key,
                    Tag = new PerView { targetId = id, type = type, permission = permission }
                });
            }
        }

        /// <summary>
        /// UserTree's message 4 (as DlgGroup reads it): a user was checked or unchecked.
        /// </summary>
        private void ReceiveParam(object sender, object msg)
        {
            UserInfo user = sender as UserInfo;
            if (!(msg is int) || (int)msg != 4 || user == null || IsDisposed)
            {
                return;
            }
            if (user.isChecked)
            {
                // A node without a display name is listed by its login name.
                AddRow(user.id, user.nodeType, string.IsNullOrEmpty(user.name) ? user.loginName : user.name, SelectedCode());
            }
            else
            {
                listPermission.Items.RemoveByKey(user.nodeType + ":" + user.id);
            }
        }

        private void listGroups_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            GroupInfo group = e.Item.Tag as GroupInfo;
            // Rows are only added or removed for checks the user makes; code-driven checks while
            // loading or removing set filling.
            if (filling || group == null)
            {
                return;
            }
            if (e.Item.Checked)
            {
                AddRow(group.id, 3, group.name, SelectedCode());
            }
            else
            {
                listPermission.Items.RemoveByKey("3:" + group.id);
            }
        }

        private void listPermission_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listPermission.SelectedItems.Count > 0)
            {
                filling = true;
                // The row's code may not be offered, in which case IndexOf gives -1 and clears the
                // combo; filling keeps this from being written back to the selected rows.
                cmbPermission.SelectedIndex = codes.IndexOf(((PerView)listPermission.SelectedItems[0].Tag).permission);
                filling = false;
            }
        }

        /// <summary>
        /// The chosen permission goes to the selected rows, and to the rows added after.
        /// </summary>
        private void cmbPermission_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (filling || cmbPermission.SelectedIndex < 0)
            {
                return;
            }
            // Both the Tag, which is what gets saved, and the shown text are updated.
            foreach (ListViewItem item in listPermission.SelectedItems)
            {
                ((PerView)item.Tag).permission = SelectedCode();
                item.SubItems[2].Text = PermissionName(SelectedCode());
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (listPermission.SelectedItems.Count == 0)
            {
                CommonUtils.ShowMessageBox("请选择要移除的对象", MyMessageBoxIcon.Warning, this);
                return;
            }
            // The selection is copied first because removing items changes SelectedItems during
            // the loop.
            foreach (ListViewItem item in listPermission.SelectedItems.Cast<ListViewItem>().ToList())
            {
                PerView view = (PerView)item.Tag;
                listPermission.Items.Remove(item);
                if (view.type != 3)
                {
                    // Non-group rows are unchecked in the tree by id and type, matching how they
                    // were added.
                    userTree.SetNodeUnchecked(view.targetId, view.type);
                    continue;
                }
                // filling stops listGroups_ItemChecked from acting on a row that is already gone.
                filling = true;
                foreach (ListViewItem groupItem in listGroups.Items)
                {
                    if (((GroupInfo)groupItem.Tag).id == view.targetId)
                    {
                        groupItem.Checked = false;
                    }
                }
                filling = false;
            }
        }

        private void btnNewGroup_Click(object sender, EventArgs e)
        {
            ShowGroup(new DlgGroup { DlgType = 0 });
        }

        private void btnEditGroup_Click(object sender, EventArgs e)
        {
            GroupInfo group = listGroups.SelectedItems.Count == 1 ? listGroups.SelectedItems[0].Tag as GroupInfo : null;
            if (group == null)
            {
                CommonUtils.ShowMessageBox("请选择一个群组", MyMessageBoxIcon.Warning, this);
                return;
            }
            ShowGroup(new DlgGroup { DlgType = 1, GroupId = group.id, GroupName = group.name });
        }

        /// <summary>
        /// The group dialog's own member tree speaks through the same static message, so this dialog stops listening meanwhile; the
        /// groups are fetched again after a change.
        /// </summary>
        private void ShowGroup(DlgGroup dlgGroup)
        {
            dlgGroup.ParentPer = ParentPer;
            dlgGroup.StartPosition = FormStartPosition.CenterParent;
            CloudBoxHelper.perOptSend -= ReceiveParam;
            try
            {
                // The group list is reloaded only when the dialog returns OK and no other request
                // is running; otherwise it is skipped.
                if (dlgGroup.ShowDialog(this) == DialogResult.OK && !bgWorker.IsBusy)
                {
                    bgWorker.RunWorkerAsync(1);
                }
            }
            finally
            {
                // The finally block disposes the group dialog and listens to the tree again, even
                // if ShowDialog throws.
                dlgGroup.Dispose();
                CloudBoxHelper.perOptSend += ReceiveParam;
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            views = listPermission.Items.Cast<ListViewItem>().Select(item => (PerView)item.Tag).ToArray();
            // An empty list can be saved only for a file that was already shared, which ends the
            // share.
            if (views.Length == 0 && !shared)
            {
                CommonUtils.ShowMessageBox("请选择共享的成员或群组", MyMessageBoxIcon.Warning, this);
                return;
            }
            // A click while a request is running does nothing.
            if (!bgWorker.IsBusy)
            {
                bgWorker.RunWorkerAsync(2);
            }
        }

        /// <summary>
        /// 0 reads the file's entries, 1 the user's groups, 2 saves the entries (a first share is created).
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            int requestType = (int)e.Argument;
            ResultResponse result;
            if (requestType == 0)
            {
                result = company ? RequestHelper.CompanyGetFilePermissions(FileId) : RequestHelper.ShareGetFilePermissions(FileId);
            }
            else if (requestType == 1)
            {
                // The group request uses fixed arguments that are passed through as they stand.
                result = RequestHelper.GroupGetList(-1, 1, null, null, null);
            }
            else if (company)
            {
                result = RequestHelper.CompanySetPermission(views, FileId);
            }
            else
            {
                // A file with no entries at load time gets a new share created; otherwise the
                // existing entries are replaced.
                result = shared ? RequestHelper.ShareSetPermission(views, FileId) : RequestHelper.ShareCreate(views, FileId);
            }
            // The type is stamped on the result so the completed handler knows which branch to
            // run.
            result.requestType = requestType;
            e.Result = result;
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ResultResponse result = DialogReply.Get(this, e, log);
            if (result == null)
            {
                return;
            }
            if (result.requestType == 0)
            {
                List<UserInfo> members = new List<UserInfo>();
                foreach (var row in DialogReply.Rows(result))
                {
                    PermissionObjectInfo info = CommonUtils.ParsePermissionInfoObject(row);
                    AddRow(info.targetId, info.type, info.name, info.permission);
                    // Groups go only to the list; their check marks are set later from the "3:"
                    // keys when the groups arrive.
                    if (info.type != 3)
                    {
                        members.Add(new UserInfo { id = info.targetId, name = info.name, nodeType = info.type, isChecked = true });
                    }
                }
                // shared is set from the loaded rows; this decides between create and update and
                // whether an empty save is allowed.
                shared = listPermission.Items.Count > 0;
                userTree.GetDepartmentTree(members);
                // The read of the groups is chained here, because the worker is free again once
                // this handler runs.
                bgWorker.RunWorkerAsync(1);
            }
            else if (result.requestType == 1)
            {
                // Checks set while rebuilding the list must not add or remove rows.
                filling = true;
                listGroups.Items.Clear();
                foreach (var row in DialogReply.Rows(result))
                {
                    GroupInfo group = row.ToObject<GroupInfo>();
                    listGroups.Items.Add(new ListViewItem(group.name) { Tag = group, Checked = listPermission.Items.ContainsKey("3:" + group.id) });
                }
                filling = false;
            }
            else
            {
                // Reached only after a successful save, and closes the dialog.
                DialogResult = DialogResult.OK;
            }
        }
    }
}
