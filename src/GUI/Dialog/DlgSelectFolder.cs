/*
 * Lets the user pick a cloud folder from a tree with three space roots, loading one level of
 * children each time an unloaded node is expanded. A single BackgroundWorker does every request,
 * and loadingNode carries the expanded node from BeforeExpand to the completion handler, so only
 * one load may run at a time. Every unloaded node holds one Tag-less placeholder child, which
 * marks it as loadable. On OK, the selected node is resolved to its space, id, permission and
 * path, which the caller reads from the public properties. The worker is created in Load, so
 * expansion depends on Load having run.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CCWin.SkinControl;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.GUI.Controls.ExtendedControls.MessageBox;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;

namespace CloudBox.GUI.Dialog
{
    /// <summary>
    /// 选择云端文件夹：个人文件、团队空间和我收到的共享三棵目录树，展开时逐级加载。selectType 0 选要同步到本地的文件夹，
    /// 1 选同步到云端的位置（可选个人文件根目录）
    /// </summary>
    public partial class DlgSelectFolder : BasicDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgSelectFolder));
        private SkinButton btnOk;
        private SkinButton btnCancel;
        private BackgroundWorker bgWorker;
        /// <summary>
        /// Dialog mode from the constructor. The SelectType property is separate: it receives the
        /// chosen space.
        /// </summary>
        private readonly int selectType;
        /// <summary>
        /// The node whose children are being fetched. There is only one because BeforeExpand
        /// refuses to start a load while the worker is busy.
        /// </summary>
        private TreeNode loadingNode;

        /// <summary>
        /// 选中文件夹的路径（不含空间名），如 "/a/b"；个人文件根目录为 "/"
        /// </summary>
        public string CloudPath { get; set; }
        /// <summary>
        /// Permission string of the chosen folder or team, or a fixed value for the personal root.
        /// </summary>
        public string Permission { get; set; }
        /// <summary>
        /// Id of the chosen folder or team; it is empty for the personal root.
        /// </summary>
        public string SelectFileId { get; set; }
        /// <summary>
        /// 0 个人文件 1 团队空间 2 他人共享
        /// </summary>
        public int SelectType { get; set; }

        public DlgSelectFolder(int selectType)
        {
            InitializeComponent();
            CommonUtils.AddImageList(imageList);
            this.selectType = selectType;
        }

        private void DlgSelectFolder_Load(object sender, EventArgs e)
        {
            // Mode 0 keeps the designer title; any other mode gets the title for choosing a place
            // to sync to.
            Text = selectType == 0 ? "选择云端文件夹" : "选择同步至云端的位置";
            btnOk = new SkinButton();
            btnOk.Click += BtnOK_Click;
            btnCancel = new SkinButton();
            CreateOKCancelButton(btnOk, btnCancel, this);
            bgWorker = new BackgroundWorker();
            bgWorker.DoWork += bgWorker_DoWork;
            bgWorker.RunWorkerCompleted += bgWorker_RunWorkerCompleted;
            // A root's Tag is its space type; the empty child gives it an expand mark until it is loaded.
            string[] roots = { "个人文件", "团队空间", "我收到的" };
            for (int i = 0; i < roots.Length; i++)
            {
                TreeNode root = new TreeNode(roots[i], i, i) { Tag = i };
                root.Nodes.Add(new TreeNode());
                treeFolders.Nodes.Add(root);
            }
        }

        /// <summary>
        /// Walks up to the root and casts its Tag to int, so it relies on each root's Tag being its
        /// index. For example, a folder two levels below 团队空间 gives 1.
        /// </summary>
        private static int SpaceOf(TreeNode node)
        {
            while (node.Parent != null)
            {
                node = node.Parent;
            }
            return (int)node.Tag;
        }

        private void treeFolders_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Only a node whose single child has a null Tag (the placeholder) is loaded. A loaded
            // node has children with Tags, or no children at all, so it is skipped.
            if (e.Node.Nodes.Count != 1 || e.Node.Nodes[0].Tag != null)
            {
                return;
            }
            // One level loads at a time; the node stays closed and can be opened again.
            if (bgWorker.IsBusy)
            {
                e.Cancel = true;
                return;
            }
            e.Node.Nodes[0].Text = "加载中...";
            loadingNode = e.Node;
            // The node's own Tag is passed along: an int for a root, or the TeamInfo or
            // CommonFileInfo that was stored when the node was created.
            bgWorker.RunWorkerAsync(new object[] { SpaceOf(e.Node), e.Node.Tag });
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] args = (object[])e.Argument;
            int space = (int)args[0];
            CommonFileInfo folder = args[1] as CommonFileInfo;
            TeamInfo team = args[1] as TeamInfo;
            // For a root, the Tag is an int, so both casts give null and folderId is "", which
            // asks for that space's top level.
            string folderId = folder != null ? folder.id : team != null ? team.fileId : "";
            ResultResponse result;
            if (space == 0)
            {
                result = RequestHelper.PersonGetFileList(folderId, -1, -1, null, null, false, true);
            }
            else if (space == 1)
            {
                // The team space's top level is the list of teams, fetched by CompanyGetRoot;
                // deeper levels list the contents of a folder. Any space other than 0 or 1 uses
                // the share list.
                result = folderId == "" ? RequestHelper.CompanyGetRoot(true) : RequestHelper.CompanyGetList(folderId, -1, -1, null, null, false, true);
            }
            else
            {
                result = RequestHelper.ShareGetOtherList(folderId, null, null, -1, -1, false, true);
            }
            e.Result = result;
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The node is taken from loadingNode first, so both branches below work on the node
            // that started this load.
            TreeNode node = loadingNode;
            ResultResponse result = DialogReply.Get(this, e, log);
            if (result == null)
            {
                // Closed again, so that opening it retries.
                if (!IsDisposed)
                {
                    // The placeholder keeps its null Tag, so the check in BeforeExpand will start
                    // a new load on the next expand.
                    node.Nodes[0].Text = "";
                    node.Collapse();
                }
                return;
            }
            // Clearing removes the placeholder before the real children are added.
            node.Nodes.Clear();
            foreach (var row in DialogReply.Rows(result))
            {
                TreeNode child;
                // Only direct children of the team-space root are parsed as teams, with icon 1;
                // every other row is parsed as file info.
                if (node.Parent == null && SpaceOf(node) == 1)
                {
                    TeamInfo team = CommonUtils.ParseTeamInfoObject(row);
                    child = new TreeNode(team.libName, 1, 1) { Tag = team };
                }
                else
                {
                    CommonFileInfo info = CommonUtils.ParseCommonFileInfoObject(row);
                    // Only rows with fileType 0 become nodes.
                    if (info.fileType != 0)
                    {
                        continue;
                    }
                    // First-level entries under 我收到的 use icon 2; all other folders use icon 0.
                    int icon = SpaceOf(node) == 2 && node.Parent == null ? 2 : 0;
                    child = new TreeNode(info.fileName, icon, icon) { Tag = info };
                }
                // Each new child gets a placeholder so it can be expanded. If it turns out to have
                // no matching rows, it is left with no children.
                child.Nodes.Add(new TreeNode());
                node.Nodes.Add(child);
            }
        }

        /// <summary>
        /// A space root can't be picked, except the personal root as the place for a new cloud folder (selectType 1).
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            TreeNode node = treeFolders.SelectedNode;
            // A selected placeholder, such as "加载中...", stands for its parent.
            if (node != null && node.Tag == null)
            {
                node = node.Parent;
            }
            // Rejected: no selection; any root in mode 0; and in other modes, any root except
            // 个人文件. For example, the personal root passes in mode 1, but the 团队空间 root does not.
            if (node == null || node.Parent == null && (selectType == 0 || SpaceOf(node) != 0))
            {
                CommonUtils.ShowMessageBox("请选择一个云端文件夹", MyMessageBoxIcon.Warning, this);
                return;
            }
            CommonFileInfo folder = node.Tag as CommonFileInfo;
            TeamInfo team = node.Tag as TeamInfo;
            SelectType = SpaceOf(node);
            SelectFileId = folder != null ? folder.id : team != null ? team.fileId : "";
            // The personal root belongs to the user.
            Permission = folder != null ? folder.permission : team != null ? team.permission : "111110";
            // FullPath joins the node texts with "/", so removing everything before the first '/'
            // drops the space name. For example, "个人文件/a/b" becomes "/a/b".
            CloudPath = node.Parent == null ? "/" : node.FullPath.Substring(node.FullPath.IndexOf('/'));
            DialogResult = DialogResult.OK;
        }
    }
}
