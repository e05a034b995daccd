/*
 * Loads a company's flat department list on a BackgroundWorker, turns each JSON entry into a
 * UserInfo, and rebuilds a TreeView by linking nodes through pid. In check mode (DlgType 1),
 * checking a person reports it with MEMBER_TOGGLE, and checking a department cascades to its
 * children. Otherwise, selecting a person reports it with PerOptFlag.PERSONNEL. The isLoading flag
 * mutes both handlers while nodes are changed in code. The needReload flag queues one more fetch
 * when a load is requested while the worker is busy, so the latest members list is the one
 * applied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using Newtonsoft.Json.Linq;

namespace CloudBox.GUI.MainFormControl
{
    /// <summary>
    /// 公司的部门与人员树（RequestHelper.DepartmentTree 的扁平节点：nodeType 2 公司、1 部门、0 人员，用 pid 相连）。
    /// DlgType 1（群组成员）：可勾选，人员的勾选变化以 SendPerOptHandlerMsg(UserInfo, 4) 通知，勾选部门即勾选其下所有人员；
    /// DlgType 2（选择管理员）：单选，选中人员以 SendPerOptHandlerMsg(UserInfo, PerOptFlag.PERSONNEL) 通知，控件加载时自行读取。
    /// </summary>
    public class UserTree : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(UserTree));
        /// <summary>
        /// 群组对话框接收的“成员勾选变化”消息
        /// </summary>
        private const int MEMBER_TOGGLE = 4;

        private readonly BaseTreeView treeView = new BaseTreeView();
        /// <summary>
        /// Runs the server request off the UI thread. It can only run once at a time, so
        /// overlapping requests go through needReload.
        /// </summary>
        private readonly BackgroundWorker bgWorker = new BackgroundWorker();
        /// <summary>
        /// People to show as checked when the tree is built; NewNode matches them by id and
        /// nodeType.
        /// </summary>
        private List<UserInfo> members = new List<UserInfo>();
        /// <summary>
        /// True while code rebuilds the tree or unchecks a node, so AfterCheck and AfterSelect
        /// ignore those changes and send no messages.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Set by the first GetDepartmentTree call, so OnLoad does not start a second load.
        /// </summary>
        private bool isRequested = false;
        /// <summary>
        /// Set when a load is requested while the worker is busy. The completed handler then
        /// discards its result and runs again.
        /// </summary>
        private bool needReload = false;
        private int dlgType;

        public UserTree()
        {
            BackColor = Color.White;
            Size = new Size(338, 358);
            treeView.Dock = DockStyle.Fill;
            treeView.BorderStyle = BorderStyle.None;
            treeView.Font = new Font("Microsoft YaHei", 9F);
            treeView.ItemHeight = 26;
            treeView.IsCheckChildrenNode = false;
            treeView.AfterCheck += new TreeViewEventHandler(treeView_AfterCheck);
            treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
            Controls.Add(treeView);
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// 1 群组成员（可勾选），2 选择一个人员
        /// </summary>
        public int DlgType
        {
            get { return dlgType; }
            // Check boxes appear only in group-member mode; any other value gives a plain
            // single-select tree.
            set { dlgType = value; treeView.CheckBoxes = value == 1; }
        }

        /// <summary>
        /// 读取部门树；members 中的人员（按 id 和 nodeType）显示为已勾选
        /// </summary>
        public void GetDepartmentTree(List<UserInfo> members)
        {
            // Null becomes an empty list, so NewNode leaves every person unchecked.
            this.members = members ?? new List<UserInfo>();
            isRequested = true;
            // A busy worker cannot be restarted, so the request is recorded and replayed from
            // RunWorkerCompleted with the members just stored.
            if (bgWorker.IsBusy)
            {
                needReload = true;
                return;
            }
            bgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// 取消某个节点的勾选（不发通知）
        /// </summary>
        public void SetNodeUnchecked(string id, int nodeType)
        {
            TreeNode node = FindNode(treeView.Nodes, id, nodeType);
            if (node == null) return;
            // Muting AfterCheck means no MEMBER_TOGGLE is sent. For a department node, its
            // children are also not unchecked with it.
            isLoading = true;
            node.Checked = false;
            ((UserInfo)node.Tag).isChecked = false;
            isLoading = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // 选择管理员的对话框不调用 GetDepartmentTree，树在这里读取
            if (dlgType != 1 && !isRequested && !DesignMode) GetDepartmentTree(null);
        }

        /// <summary>
        /// Runs on the worker thread and touches no controls; it only builds the list handed back
        /// through e.Result.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ResultResponse rep = RequestHelper.DepartmentTree(true, "", false, new string[0]);
            List<UserInfo> list = new List<UserInfo>();
            // Anything but a successful array reply leaves the list empty, which clears the tree
            // when the result is applied.
            if (rep != null && rep.success && rep.data is JArray)
            {
                foreach (JToken token in ((JArray)rep.data).Children())
                {
                    JObject jObj = token as JObject;
                    if (jObj == null) continue;
                    list.Add(new UserInfo
                    {
                        id = CommonUtils.ObjToString(jObj["id"]),
                        pid = CommonUtils.ObjToString(jObj["pid"]),
                        name = CommonUtils.ObjToString(jObj["name"]),
                        nodeType = CommonUtils.ObjToInt32(jObj["nodeType"]),
                        isRootOrg = string.IsNullOrEmpty(CommonUtils.ObjToString(jObj["isRootOrg"])) ? 2 : CommonUtils.ObjToInt32(jObj["isRootOrg"]),
                        open = CommonUtils.ObjToBool(jObj["open"]),
                        loginName = CommonUtils.ObjToString(jObj["loginName"]),
                        email = CommonUtils.ObjToString(jObj["email"]),
                        sex = CommonUtils.ObjToString(jObj["sex"]),
                        spell = CommonUtils.ObjToString(jObj["spell"])
                    });
                }
            }
            else if (rep != null && rep.data != null && "未登录".Equals(rep.msg) && "20000006".Equals(CommonUtils.ObjToString(rep.data)))
            {
                // When the reply's msg and data code match the not-logged-in case, the app is told
                // to log out; the empty list is still returned.
                CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
            }
            e.Result = list;
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The worker can finish after the control is closed; then nothing is touched.
            if (IsDisposed) return;
            if (needReload)
            {
                needReload = false;
                // The stale result is dropped and the fetch restarts, so the tree is built once
                // with the latest members.
                bgWorker.RunWorkerAsync();
                return;
            }
            if (e.Error != null)
            {
                log.Info("获取部门树异常::" + e.Error.Message, e.Error);
                // On failure the existing nodes are kept and isLoading is never set.
                return;
            }
            List<UserInfo> list = (List<UserInfo>)e.Result;
            isLoading = true;
            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            // All ids are collected first, so the root test below is a set lookup. For example, a
            // person whose pid names a department missing from the reply becomes a top-level node
            // instead of being lost.
            HashSet<string> ids = new HashSet<string>();
            foreach (UserInfo ui in list) ids.Add(ui.id);
            foreach (UserInfo ui in list)
            {
                // 公司节点和找不到上级的节点作为根
                if (ui.nodeType == 2 || string.IsNullOrEmpty(ui.pid) || !ids.Contains(ui.pid))
                {
                    treeView.Nodes.Add(NewNode(ui, list, 0));
                }
            }
            // Only the first root is opened here; other nodes follow the server's open flag in
            // NewNode.
            if (treeView.Nodes.Count > 0) treeView.Nodes[0].Expand();
            treeView.EndUpdate();
            isLoading = false;
        }

        private TreeNode NewNode(UserInfo ui, List<UserInfo> list, int depth)
        {
            // Only people are pre-checked. Departments and the company always start unchecked,
            // even when all their people are members.
            ui.isChecked = ui.nodeType == 0 && members.Exists(m => m != null && m.id == ui.id && m.nodeType == ui.nodeType);
            TreeNode node = new TreeNode(ui.name) { Tag = ui, Checked = ui.isChecked };
            // People are leaves. The depth cap stops recursion at 32 levels, so pid links that
            // loop, such as two departments naming each other as parent, cannot recurse without
            // end.
            if (ui.nodeType != 0 && depth < 32)
            {
                foreach (UserInfo child in list)
                {
                    // Children are found by scanning the whole list for each node; an entry naming
                    // itself as parent is skipped.
                    if (child != ui && ui.id.Equals(child.pid)) node.Nodes.Add(NewNode(child, list, depth + 1));
                }
            }
            if (ui.open) node.Expand();
            return node;
        }

        private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Changes made in code during loading, and any mode other than check mode, are
            // ignored.
            if (isLoading || dlgType != 1) return;
            UserInfo ui = e.Node.Tag as UserInfo;
            if (ui == null) return;
            if (ui.nodeType == 0)
            {
                // Comparing with the stored flag keeps a person whose node is set to its current
                // state from being reported again.
                if (ui.isChecked != e.Node.Checked)
                {
                    ui.isChecked = e.Node.Checked;
                    CloudBoxHelper.SendPerOptHandlerMsg(ui, MEMBER_TOGGLE);
                }
            }
            else
            {
                // 勾选部门（或公司）等于勾选其下所有人员
                foreach (TreeNode child in e.Node.Nodes)
                {
                    // Setting Checked in code raises AfterCheck for each child, so sub-departments
                    // cascade further down and every person reached sends its own MEMBER_TOGGLE.
                    // Unchanged children are skipped, so they raise no event.
                    if (child.Checked != e.Node.Checked) child.Checked = e.Node.Checked;
                }
            }
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selection only matters in single-pick mode; departments and the company are ignored.
            if (isLoading || dlgType == 1) return;
            UserInfo ui = e.Node.Tag as UserInfo;
            if (ui != null && ui.nodeType == 0)
            {
                CloudBoxHelper.SendPerOptHandlerMsg(ui, PerOptFlag.PERSONNEL);
            }
        }

        private static TreeNode FindNode(TreeNodeCollection nodes, string id, int nodeType)
        {
            // Depth-first search: the first node whose UserInfo matches both id and nodeType is
            // returned, or null if none matches.
            foreach (TreeNode node in nodes)
            {
                UserInfo ui = node.Tag as UserInfo;
                if (ui != null && ui.id == id && ui.nodeType == nodeType) return node;
                TreeNode found = FindNode(node.Nodes, id, nodeType);
                if (found != null) return found;
            }
            return null;
        }
    }
}
