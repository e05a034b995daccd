/*
 * Shows a popup for picking a department. On load, a background worker fetches the department tree
 * for the current user and parses the JSON array into a flat UserInfo list. GenerateDepartTree
 * turns that list into tree nodes, starting from the company entry and linking each child to its
 * parent by pid. Typing in the search box starts a delayed background wait, then marks matching
 * entries and rebuilds the tree in search mode. Double-clicking a node writes its UserInfo into
 * the owning DlgCreateTeam and disposes the dialog. SetPos must be called before the dialog loads,
 * because Load applies the stored position.
 */
namespace CloudBox.GUI.Dialog
{
    using CCWin.SkinControl;
    using CloudBox.Context;
    using CloudBox.GUI.Controls;
    using CloudBox.GUI.Controls.ExtendedControls;
    using CloudBox.Helpers;
    using CloudBox.Properties;
    using CloudBox.Utils;
    using log4net;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    public class DlgSelectDep : BasicDialog
    {
        /// <summary>
        /// Load and search failures are only written to this logger at Info level; nothing is shown
        /// to the user.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(CloudBoxMainForm));
        /// <summary>
        /// Backs the DepInfo property; the double-click path writes the selection to
        /// dlgCreateTeam.DepInfo, not to this field.
        /// </summary>
        private UserInfo depInfo;
        private DlgCreateTeam dlgCreateTeam;
        /// <summary>
        /// Set by SetPos and applied in Load; stays at (0,0) if SetPos was never called.
        /// </summary>
        private Point startP;
        private BackgroundWorker bgWorker;
        private BackgroundWorker bgWorkerSearch;
        /// <summary>
        /// Flat list of every parsed entry. GenerateDepartTree moves the company entry to index 0,
        /// and each search overwrites the searched flags.
        /// </summary>
        private List<UserInfo> userList;
        /// <summary>
        /// Set by KeyDown so that the next TextChanged counts as user input and starts a search.
        /// Text changes made in code only refresh the button icon.
        /// </summary>
        private bool isEnterText;
        /// <summary>
        /// True while a non-empty filter is shown; btnSearch_Click reads it to decide whether
        /// clearing the box should rerun the search.
        /// </summary>
        private bool isSearchView;
        /// <summary>
        /// Cached by the first full build; later non-search builds reattach this node instead of
        /// rebuilding from userList.
        /// </summary>
        private System.Windows.Forms.TreeNode root;
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel panelSearch;
        private Panel panel6;
        private GlassButton btnSearch;
        private SkinWaterTextBox txtSearchContent;
        private BaseTreeView treeView_User;
        public UserInfo DepInfo
        {
            get { return depInfo; }
            set { depInfo = value; }
        }
        public DlgSelectDep(DlgCreateTeam dlgCreateTeam)
        {
            InitializeComponent();
            this.dlgCreateTeam = dlgCreateTeam;

        }
        private void DlgSelectDep_Load(object sender, EventArgs e)
        {
            Location = startP;
            // The worker is created and wired once, then reused on each Load.
            if (bgWorker == null)
            {
                bgWorker = new BackgroundWorker();
                bgWorker.DoWork += bgWorker_DoWork;
                bgWorker.RunWorkerCompleted += bgWorker_RunWorkerCompleted;
            }
            bgWorker.RunWorkerAsync();
        }
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ResultResponse rep = null;
            // Runs on the worker thread, and the response reaches the completion handler through
            // e.Result.
            rep = RequestHelper.DepartmentTree(false, "", true, new string[] { RuntimeContext.GetContext().UserInfo.userId });
            e.Result = rep;
        }
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Completion runs on the UI thread; the response is dropped if the dialog was
                // disposed before it arrived.
                if (!IsDisposed)
                {
                    if (e.Error != null)
                    {
                        log.Info(e.Error.Message);
                        return;
                    }
                    ResultResponse rep = e.Result as ResultResponse;
                    if (rep == null) return;

                    if (rep.success)
                    {
                        if (rep.data != null && rep.data is JArray)
                        {
                            JArray userArray = (JArray)rep.data;
                            var children = userArray.Children();

                            var en = children.GetEnumerator();
                            userList = new List<UserInfo>();
                            while (en.MoveNext())
                            {
                                JToken token = en.Current;
                                // Tokens that are neither objects nor properties holding objects
                                // are skipped.
                                if (!(token is JObject) && !(((JProperty)token).Value is JObject)) continue;
                                JObject jObj = (JObject)token;
                                {
                                    UserInfo curUserInfo = new UserInfo();

                                    curUserInfo.email = CommonUtils.ObjToString(jObj["email"]);
                                    curUserInfo.id = CommonUtils.ObjToString(jObj["id"]);
                                    // An empty isRootOrg maps to 2, so only an explicit "0" marks
                                    // the company entry used as the tree root; for example, ""
                                    // gives 2 and "0" gives 0.
                                    curUserInfo.isRootOrg = string.IsNullOrEmpty(jObj["isRootOrg"].ToString()) ? 2 : CommonUtils.ObjToInt32(jObj["isRootOrg"]);


                                    curUserInfo.loginName = CommonUtils.ObjToString(jObj["loginName"]);
                                    curUserInfo.name = CommonUtils.ObjToString(jObj["name"]);
                                    curUserInfo.nodeType = CommonUtils.ObjToInt32(jObj["nodeType"]);
                                    curUserInfo.open = CommonUtils.ObjToBool(jObj["open"]);
                                    curUserInfo.pid = CommonUtils.ObjToString(jObj["pid"]);
                                    curUserInfo.sex = CommonUtils.ObjToString(jObj["sex"]);
                                    curUserInfo.spell = CommonUtils.ObjToString(jObj["spell"]);
                                    userList.Add(curUserInfo);


                                }
                            }
                            GenerateDepartTree(userList);
                        }
                    }
                    else
                    {
                        if (rep.data != null)
                        {
                            string obj = CommonUtils.ObjToString(rep.data);
                            // Only this exact message and data code pair broadcasts a LoginOut
                            // message; every other failure is ignored.
                            if ("未登录".Equals(rep.msg) && "20000006".Equals(obj))
                            {
                                CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
        }

        /// <summary>
        /// 生成树
        /// </summary>
        private void GenerateDepartTree(List<UserInfo> _list, bool search = false)
        {
            TreeNodeCollection tree = treeView_User.Nodes;
            tree.Clear();
            // Any non-search rebuild after the first one reattaches the cached root with its
            // original subtree and returns. Clearing a search therefore restores the first tree
            // unchanged.
            if (!search && root != null)
            {
                tree.Add(root);
                return;
            }
            treeView_User.BeginUpdate();
            UserInfo userInfo = null;

            foreach (UserInfo ui in _list)
            {
                // The company entry is the one with nodeType 2 and isRootOrg 0.
                if (ui.nodeType == 2 && ui.isRootOrg == 0)//获取到公司的节点
                {
                    if (search)
                    {
                        if (ui.searched)
                        {
                            userInfo = ui;
                            System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode();
                            node.Tag = ui;
                            node.Text = ui.name;
                            node.ImageIndex = ui.nodeType;
                            node.Checked = ui.isChecked;
                            tree.Add(node);
                        }
                    }
                    else
                    {
                        userInfo = ui;
                        root = new System.Windows.Forms.TreeNode();
                        root.Tag = ui;
                        root.Text = ui.name;
                        root.ImageIndex = ui.nodeType;
                        root.Checked = ui.isChecked;
                        tree.Add(root);
                    }
                    // Only the first company entry is considered. In search mode it is added only
                    // if it matched.
                    break;
                }
            }
            if (search)
            {
                // In search mode, every matched non-company entry becomes a top-level node with
                // its full subtree.
                BindSonForSearch(_list, tree);
            }
            else if (tree.Count > 0 && userInfo != null)
            {
                // Moves the company entry to the front of the shared list, which also reorders
                // userList.
                _list.Remove(userInfo);
                _list.Insert(0, userInfo);
                BindSon(userInfo, _list, tree[0].Nodes, search);
            }


            if (tree.Count > 0)
            {
                if (!search)
                    treeView_User.Nodes[0].Expand();//展开第0个子节点
                treeView_User.AutoScrollOffset = new Point(0, 0);//让滚动条的位置设为最顶端 
            }
            treeView_User.EndUpdate();
        }

        /// <summary>
        /// Recursively adds every entry whose pid equals the parent's id, so nesting follows the
        /// pid chain. It scans the whole list once per node.
        /// </summary>
        private void BindSon(UserInfo parentNode, List<UserInfo> _list, TreeNodeCollection tree, bool search = false)
        {

            // Entries with nodeType 0 are leaves, so the recursion stops at them.
            if (parentNode.nodeType == 0)
            {
                return;
            }

            foreach (UserInfo ui in _list)
            {
                if (parentNode.id.Equals(ui.pid))
                {
                    System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode();
                    node.Tag = ui;
                    node.Text = ui.name;
                    node.Checked = ui.isChecked;
                    node.ImageIndex = ui.nodeType;
                    tree.Add(node);
                    BindSon(ui, _list, node.Nodes);
                }
            }
        }

        /// <summary>
        /// 绑定搜索的节点
        /// </summary>
        private void BindSonForSearch(List<UserInfo> _list, TreeNodeCollection tree)
        {
            foreach (UserInfo ui in _list)
            {
                // isRootOrg != 0 keeps the company entry from being added twice. For example, a
                // key that matches both the company and one department adds both as top-level
                // siblings.
                if (ui.searched && ui.isRootOrg != 0)
                {
                    System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode();
                    node.Tag = ui;
                    node.Text = ui.name;
                    node.Checked = ui.isChecked;
                    node.ImageIndex = ui.nodeType;
                    // Adds to the view's root collection directly; in the shown caller this is the
                    // same collection as tree.
                    treeView_User.Nodes.Add(node);
                    BindSon(ui, _list, node.Nodes);
                }

            }
        }

        public void SetPos(Point p)
        {
            startP = p;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Clicking while a filter is active makes the clearing below start a search, and that
            // search then restores the full tree. Otherwise the clear only updates the icon.
            if (isSearchView)
            {
                isEnterText = true;
            }
            else
            {
                isEnterText = false;
            }
            txtSearchContent.Text = "";
        }

        private void txtSearchContent_KeyDown(object sender, KeyEventArgs e)
        {
            isEnterText = true;
        }

        private void txtSearchContent_TextChanged(object sender, EventArgs e)
        {
            if (isEnterText)
            {
                isEnterText = false;
                string content = txtSearchContent.Text;
                isSearchView = !String.IsNullOrEmpty(content);
                btnSearch.Image = String.IsNullOrEmpty(content) ? Resources.search : Resources.delete;
                // Waits 1000 ms before filtering, so quick typing leads to a single rebuild.
                Dosearch(1000);
            }
            else
            {
                btnSearch.Image = String.IsNullOrEmpty(txtSearchContent.Text) ? Resources.search : Resources.delete;
            }
        }


        public void Dosearch(int intervalTime)
        {
            if (bgWorkerSearch == null)
            {
                bgWorkerSearch = new BackgroundWorker();
                bgWorkerSearch.DoWork += bgWorkerSearch_DoWork;
                bgWorkerSearch.RunWorkerCompleted += bgWorkerSearch_RunWorkerCompleted;
            }

            // Calls made while the worker is busy are dropped. The completion handler reads the
            // current text, so keystrokes during the wait still count. For example, typing "a"
            // then "b" quickly starts one wait and then searches "ab".
            if (!bgWorkerSearch.IsBusy)
                bgWorkerSearch.RunWorkerAsync(intervalTime);
        }

        private void bgWorkerSearch_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument != null)
            {
                // Sleeping on the worker thread keeps the UI responsive during the delay.
                int sleep = (int)e.Argument;
                Thread.Sleep(sleep);
            }
        }

        private void bgWorkerSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // With an empty loaded list or with empty text, the full tree is shown again.
            if (userList != null && userList.Count > 0 && !String.IsNullOrEmpty(txtSearchContent.Text))
            {
                string searchKey = txtSearchContent.Text;
                foreach (UserInfo ui in userList)
                {
                    // Uses a case-sensitive substring test on name or spell; for example, the key
                    // "zh" matches the spell "zhangsan".
                    ui.searched = ui.name.Contains(searchKey) || ui.spell.Contains(searchKey);
                }
                GenerateDepartTree(userList, true);
            }
            else if (userList != null)
            {
                // No usable text, so this is a non-search build, which reattaches the cached root.
                GenerateDepartTree(userList);
            }
        }

        private void treeView_User_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }

        private void treeView_User_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        private void treeView_User_DoubleClick(object sender, EventArgs e)
        {
            BaseTreeView tree = sender as BaseTreeView;
            if (tree != null && tree.SelectedNode != null)
            {
                UserInfo ui = tree.SelectedNode.Tag as UserInfo;
                // A node without a UserInfo tag is ignored.
                if (ui == null) return;
                dlgCreateTeam.DepInfo = ui;
                // Returns Cancel; the caller receives the choice through dlgCreateTeam.DepInfo,
                // not through the dialog result.
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Dispose();
            }
        }

        #region

        /// <summary>
        /// Disposes designer components, then lets the base dialog release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 35-pixel search bar above a tree that fills the rest of the dialog, and wires
        /// the text, button, tree and Load events.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSelectDep));
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnSearch = new CloudBox.GUI.Controls.GlassButton();
            this.txtSearchContent = new CCWin.SkinControl.SkinWaterTextBox();
            this.treeView_User = new CloudBox.GUI.Controls.ExtendedControls.BaseTreeView();
            this.tableLayoutPanel2.SuspendLayout();
            this.panelSearch.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSearch)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.panelSearch, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.treeView_User, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(5, 9);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(220, 286);
            this.tableLayoutPanel2.TabIndex = 6;
            // 
            // panelSearch
            // 
            this.panelSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(201)))), ((int)(((byte)(201)))));
            this.panelSearch.Controls.Add(this.panel6);
            this.panelSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSearch.Location = new System.Drawing.Point(0, 0);
            this.panelSearch.Margin = new System.Windows.Forms.Padding(0);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Padding = new System.Windows.Forms.Padding(1);
            this.panelSearch.Size = new System.Drawing.Size(220, 35);
            this.panelSearch.TabIndex = 0;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.White;
            this.panel6.Controls.Add(this.btnSearch);
            this.panel6.Controls.Add(this.txtSearchContent);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(1, 1);
            this.panel6.Margin = new System.Windows.Forms.Padding(0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(218, 33);
            this.panel6.TabIndex = 21;
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnSearch.BorderColor = System.Drawing.Color.Transparent;
            this.btnSearch.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSearch.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSearch.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnSearch.FontColor = System.Drawing.Color.Transparent;
            this.btnSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnSearch.Image")));
            this.btnSearch.Location = new System.Drawing.Point(189, 0);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(0);
            this.btnSearch.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnSearch.Selected = false;
            this.btnSearch.SelectedBackColor = System.Drawing.Color.White;
            this.btnSearch.Size = new System.Drawing.Size(29, 33);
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
            this.txtSearchContent.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSearchContent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.txtSearchContent.Location = new System.Drawing.Point(4, 6);
            this.txtSearchContent.Margin = new System.Windows.Forms.Padding(0);
            this.txtSearchContent.MinimumSize = new System.Drawing.Size(32, 20);
            this.txtSearchContent.Name = "txtSearchContent";
            this.txtSearchContent.Size = new System.Drawing.Size(145, 20);
            this.txtSearchContent.TabIndex = 20;
            this.txtSearchContent.WaterColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(201)))), ((int)(((byte)(201)))));
            this.txtSearchContent.WaterText = "请输入关键字筛选";
            this.txtSearchContent.TextChanged += new System.EventHandler(this.txtSearchContent_TextChanged);
            this.txtSearchContent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearchContent_KeyDown);
            // 
            // treeView_User
            // 
            this.treeView_User.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView_User.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_User.DrawActionIcon = false;
            this.treeView_User.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.treeView_User.DrawTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(81)))), ((int)(((byte)(81)))));
            this.treeView_User.FullRowSelect = true;
            this.treeView_User.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(248)))), ((int)(((byte)(254)))));
            this.treeView_User.HotTracking = true;
            this.treeView_User.IsCheckChildrenNode = true;
            this.treeView_User.ItemHeight = 30;
            this.treeView_User.Location = new System.Drawing.Point(0, 35);
            this.treeView_User.Margin = new System.Windows.Forms.Padding(0);
            this.treeView_User.Name = "treeView_User";
            this.treeView_User.ParentView = null;
            this.treeView_User.SelectColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(248)))), ((int)(((byte)(254)))));
            this.treeView_User.ShowLines = false;
            this.treeView_User.Size = new System.Drawing.Size(220, 251);
            this.treeView_User.TabIndex = 1;
            this.treeView_User.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_User_AfterSelect);
            this.treeView_User.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_User_NodeMouseClick);
            this.treeView_User.DoubleClick += new System.EventHandler(this.treeView_User_DoubleClick);
            // 
            // DlgSelectDep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CaptionHeight = 4;
            this.ClientSize = new System.Drawing.Size(230, 300);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "DlgSelectDep";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "DlgSelectDep";
            this.Load += new System.EventHandler(this.DlgSelectDep_Load);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panelSearch.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSearch)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
