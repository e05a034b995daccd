/*
 * Lets the user pick a destination folder in one of three workspaces (personal files, team space,
 * received shares) and then moves or copies the files whose ids were given to the constructor into
 * that folder. The active workspace is whichever underline panel is visible: the label click
 * handlers switch panels and trees, and every IsXTab check reads that panel. Each tree has its own
 * BackgroundWorker that lists one folder level, taking the folder from the matching selected-node
 * field. Its completion handler passes the response through GetUpdateResult into fileList, and
 * UpdateTreeView turns fileList into nodes. A fourth worker sends the move or copy request, and
 * its outcome closes the dialog with OK or Cancel or keeps it open with a message.
 */
using CCWin;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.GUI.Controls.ExtendedControls.MessageBox;

namespace CloudBox.GUI.Dialog
{
    /// <summary>
    /// 选择目录文件夹对话框
    /// </summary>
    public class DlgMoveCopyFile : BasicDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgMoveCopyFile)); // log4net日志类

        /// <summary>
        /// Scratch list shared by GetUpdateResult and UpdateTreeView: it is cleared and refilled on
        /// each successful listing and holds CommonFileInfo items, or TeamInfo items for the team
        /// root list (type 3), which is why UpdateTreeView casts by type.
        /// </summary>
        private List<object> fileList = new List<object>();
        /// <summary>
        /// Workers 1 to 3 list folders for the personal, team and share trees; worker 4 sends the
        /// move or copy request. Each is created on first use and reused after that, so IsBusy
        /// checks stop a second run from overlapping the first.
        /// </summary>
        private BackgroundWorker bgWorker1 = null;
        private BackgroundWorker bgWorker2 = null;
        private BackgroundWorker bgWorker3 = null;
        private BackgroundWorker bgWorker4 = null;

        /// <summary>
        /// Folder each listing worker expands. DoWork reads these fields on the worker thread, so
        /// the AfterSelect and double-click handlers change them only while that tree's worker is
        /// idle, and the completion handlers catch up afterwards.
        /// </summary>
        private TreeNode selectPerNode = null;
        private TreeNode selectComNode = null;
        private TreeNode selectShareNode = null;

        /// <summary>
        /// Ids of the files to move or copy, sent unchanged with every request bgWorker4 makes.
        /// </summary>
        string[] fileIds;
        /// <summary>
        /// Id of a folder just made through DlgNewFile; UpdateTreeView selects the node with this
        /// id once it shows up in a refreshed listing and then resets it to empty so it is selected
        /// only once.
        /// </summary>
        String newFoldId = "";
        /// <summary>
        /// 0 means move; bgWorker4_DoWork runs the copy requests for any other value.
        /// </summary>
        int dlgType = 0;


        /// <summary>
        /// Also written by btnNew_Click from DlgNewFile.NewFolderId, so after a new folder is
        /// created it holds that id until the tree has shown and selected it.
        /// </summary>
        public string NewFoldId
        {
            get { return newFoldId; }
            set { newFoldId = value; }
        }

        /// <summary>
        ///  0 移动到指定位置 1 复制到指定位置
        /// </summary>
        public int DlgType
        {
            // Must be set before the dialog is shown, because Load reads it to switch the caption
            // and OK button to the copy text when it is 1.
            get
            {
                return dlgType;
            }

            set
            {
                dlgType = value;
            }
        }

        /// <summary>
        /// fileIds is kept as given and only sent to the server when OK is pressed; no folder
        /// listing uses it.
        /// </summary>
        public DlgMoveCopyFile(string[] fileIds)
        {
            InitializeComponent();
            // Runs after InitializeComponent because imageList is created there.
            CommonUtils.AddImageList(imageList);

            this.fileIds = fileIds;
        }

        /// <summary>
        /// Makes the personal tab active: panel1 visible is the state IsPersonFileTab reads, so the
        /// panel switch must come before any worker result is checked.
        /// </summary>
        private void labelPer_Click(object sender, EventArgs e)
        {
            this.panel1.Visible = true;
            this.panel2.Visible = false;
            this.panel3.Visible = false;
            this.treeViewPer.Visible = true;
            this.treeViewCom.Visible = false;
            this.treeViewShare.Visible = false;

            // Each worker is made once and started on the first visit only; later visits just
            // switch the view and keep the tree as loaded. Load has already made bgWorker1 by the
            // time this label can be clicked.
            if (bgWorker1 == null)
            {
                this.bgWorker1 = new BackgroundWorker();
                this.bgWorker1.DoWork += new DoWorkEventHandler(this.bgWorker1_DoWork);
                this.bgWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgWorker1_RunWorkerCompleted);
                bgWorker1.RunWorkerAsync();
            }
        }

        private void labelCom_Click(object sender, EventArgs e)
        {
            this.panel1.Visible = false;
            this.panel2.Visible = true;
            this.panel3.Visible = false;
            this.treeViewPer.Visible = false;
            this.treeViewCom.Visible = true;
            this.treeViewShare.Visible = false;

            // The first visit to the team tab runs with selectComNode null, so bgWorker2_DoWork
            // asks for the team root list.
            if (bgWorker2 == null)
            {
                this.bgWorker2 = new BackgroundWorker();
                this.bgWorker2.DoWork += new DoWorkEventHandler(this.bgWorker2_DoWork);
                this.bgWorker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgWorker2_RunWorkerCompleted);
                bgWorker2.RunWorkerAsync();
            }
        }

        private void labelShare_Click(object sender, EventArgs e)
        {
            this.panel1.Visible = false;
            this.panel2.Visible = false;
            this.panel3.Visible = true;

            this.treeViewPer.Visible = false;
            this.treeViewCom.Visible = false;
            this.treeViewShare.Visible = true;

            if (bgWorker3 == null)
            {
                this.bgWorker3 = new BackgroundWorker();
                this.bgWorker3.DoWork += new DoWorkEventHandler(this.bgWorker3_DoWork);
                this.bgWorker3.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgWorker3_RunWorkerCompleted);
                bgWorker3.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Creates a folder under the selected node of the active tree through DlgNewFile, then
        /// reloads that node so the new folder appears and gets selected.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            string folderId = string.Empty;

            TreeNode node;

            // The selected node comes from whichever tree belongs to the visible underline panel.
            if (IsPersonFileTab())
            {
                node = treeViewPer.SelectedNode;
            }
            else if (IsComanyFileTab())
            {
                node = treeViewCom.SelectedNode;
            }
            else
            {
                node = treeViewShare.SelectedNode;
            }

            // A tag of CommonFileInfo gives its id and a TeamInfo tag gives its fileId. A tag of
            // any other type leaves folderId empty and passes without a permission check.
            if (node != null && node.Tag != null)
            {
                if (node.Tag as CommonFileInfo != null)
                {
                    CommonFileInfo tag = node.Tag as CommonFileInfo;
                    folderId = tag.id;

                    // An empty permission on a CommonFileInfo is allowed through; only a non-empty
                    // one is checked with IsUploadPermission.
                    if (!string.IsNullOrEmpty(tag.permission) && !CommonUtils.IsUploadPermission(tag.permission))
                    {
                        CommonUtils.ShowMessageBox("您没有在此节点创建目录的权限", MyMessageBoxIcon.Warning, this);
                        return;
                    }
                }
                else if (node.Tag as TeamInfo != null)
                {
                    TeamInfo tag = node.Tag as TeamInfo;
                    folderId = tag.fileId;

                    // For TeamInfo only null skips the check, so an empty permission string is
                    // still passed to IsUploadPermission.
                    if (tag.permission != null && !CommonUtils.IsUploadPermission(tag.permission))
                    {
                        CommonUtils.ShowMessageBox("您没有在此节点创建目录的权限", MyMessageBoxIcon.Warning, this);
                        return;
                    }
                }
            }
            else if (IsPersonFileTab())
            {
                // With nothing selected only the personal tab goes on, with folderId empty,
                // meaning the personal root; the team and share tabs stop here.
                CommonUtils.ShowMessageBox("您将在个人文件根目录创建", MyMessageBoxIcon.Warning, this);
            }
            else
            {
                CommonUtils.ShowMessageBox("请选择一个节点", MyMessageBoxIcon.Warning, this);
                return;
            }

            // The workspace passed to DlgNewFile follows the active tab: personal, team subspace,
            // or the other-share space for the third tab.
            WorkSpaceEnum workSpaceEnum = IsPersonFileTab() ? WorkSpaceEnum.PERSON_FILE : (IsComanyFileTab() ? WorkSpaceEnum.COMPANY_SUBSPACE : WorkSpaceEnum.SHARE_OTHER_SPACE);
            DlgNewFile newFileDialog = new DlgNewFile("", folderId, workSpaceEnum);
            newFileDialog.StartPosition = FormStartPosition.CenterParent;
            newFileDialog.DlgType = 0;
            // Nothing is reloaded unless the new folder dialog closes with OK.
            if (System.Windows.Forms.DialogResult.OK == newFileDialog.ShowDialog(this))
            {
                this.newFoldId = newFileDialog.NewFolderId;

                if (IsPersonFileTab())
                {
                    // An empty folderId means the folder was made at the personal root, so the
                    // whole tree is cleared; UpdateTreeView then sees zero nodes and rebuilds the
                    // roots.
                    if (string.IsNullOrEmpty(folderId))
                    {
                        this.treeViewPer.Nodes.Clear();
                    }
                    else
                    {
                        // Clearing the children lets the reload refill them, since UpdateTreeView
                        // adds nodes without checking for existing ones.
                        this.treeViewPer.SelectedNode.Nodes.Clear();
                    }


                    // The folderId argument is not read by bgWorker1_DoWork, which lists the
                    // folder of selectPerNode instead. If the worker is busy the reload is skipped
                    // and the new folder shows only on a later listing.
                    if (!bgWorker1.IsBusy)
                    {
                        bgWorker1.RunWorkerAsync(folderId);
                    }
                }
                else if (IsComanyFileTab())
                {
                    this.treeViewCom.SelectedNode.Nodes.Clear();

                    if (!bgWorker2.IsBusy)
                    {
                        bgWorker2.RunWorkerAsync(folderId);
                    }
                }
                else
                {
                    this.treeViewShare.SelectedNode.Nodes.Clear();
                    if (!bgWorker3.IsBusy)
                    {
                        bgWorker3.RunWorkerAsync(folderId);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the destination folder in the same way as btnNew_Click, with messages worded
        /// for move or copy by dlgType, then hands the id to bgWorker4.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string folderId = string.Empty;

            TreeNode node;

            if (IsPersonFileTab())
            {
                node = treeViewPer.SelectedNode;
            }
            else if (IsComanyFileTab())
            {
                node = treeViewCom.SelectedNode;
            }
            else
            {
                node = treeViewShare.SelectedNode;
            }

            // Permission rules match btnNew_Click: an empty CommonFileInfo permission and a null
            // TeamInfo permission both skip the check.
            if (node != null && node.Tag != null)
            {
                if (node.Tag as CommonFileInfo != null)
                {
                    CommonFileInfo tag = node.Tag as CommonFileInfo;
                    folderId = tag.id;

                    if (!string.IsNullOrEmpty(tag.permission) && !CommonUtils.IsUploadPermission(tag.permission))
                    {
                        string msg = (dlgType == 0 ? "您没有移动到此目录的权限" : "您没有复制到此目录的权限");
                        CommonUtils.ShowMessageBox(msg, MyMessageBoxIcon.Warning, this);
                        return;
                    }
                }
                else if (node.Tag as TeamInfo != null)
                {
                    TeamInfo tag = node.Tag as TeamInfo;
                    folderId = tag.fileId;
                    if (tag.permission != null && !CommonUtils.IsUploadPermission(tag.permission))
                    {
                        string msg = (dlgType == 0 ? "您没有移动到此目录的权限" : "您没有复制到此目录的权限");
                        CommonUtils.ShowMessageBox(msg, MyMessageBoxIcon.Warning, this);
                        return;
                    }
                }
            }
            else if (IsPersonFileTab())
            {
                // With no selection on the personal tab the user is warned and the request still
                // goes ahead with an empty folderId, which targets the personal root.
                string msg = (dlgType == 0 ? "文件将移动到个人文件根目录" : "文件将复制到个人文件根目录");
                CommonUtils.ShowMessageBox(msg, MyMessageBoxIcon.Warning, this);
            }
            else
            {
                CommonUtils.ShowMessageBox("请选择一个节点！", MyMessageBoxIcon.Warning, this);
                return;
            }

            // The request worker is made on the first OK click only.
            if (bgWorker4 == null)
            {
                StartBgWorker();
            }

            // A click while a request is still running is ignored, so the same files are not sent
            // twice.
            if (!bgWorker4.IsBusy)
            {
                bgWorker4.RunWorkerAsync(folderId);
            }
        }

        /// <summary>
        /// Only hooks the handlers; the caller starts the worker with the target folder id as its
        /// argument.
        /// </summary>
        private void StartBgWorker()
        {
            bgWorker4 = new BackgroundWorker();
            bgWorker4.DoWork += new DoWorkEventHandler(this.bgWorker4_DoWork);
            bgWorker4.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgWorker4_RunWorkerCompleted);
        }

        /// <summary>
        /// Personal is the starting tab (panel1 is the only panel left visible by the designer), so
        /// loading starts with the personal root, where selectPerNode is still null.
        /// </summary>
        private void DlgMoveCopyFile_Load(object sender, EventArgs e)
        {
            if (dlgType == 1)
            {
                this.Text = "复制到指定位置";
                btnOK.Text = "复制";
            }

            if (bgWorker1 == null)
            {
                this.bgWorker1 = new BackgroundWorker();
                this.bgWorker1.DoWork += new DoWorkEventHandler(this.bgWorker1_DoWork);
                this.bgWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgWorker1_RunWorkerCompleted);
                bgWorker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Results are applied only if the personal tab is still active, so a listing that finishes
        /// after the user has switched tabs is dropped.
        /// </summary>
        private void bgWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (IsPersonFileTab())
                {
                    GetUpdateResult(e, 0);
                }
            }
            catch (Exception ex)
            {
                // Any exception while building the tree sets Cancel, which closes the modal
                // dialog.
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                log.Debug(ex.Message, ex);
            }
            // A node selected while the listing ran is taken up now.
            this.selectPerNode = this.treeViewPer.SelectedNode;
        }

        /// <summary>
        /// Runs on the worker thread: with no selected node, or a tag that is not CommonFileInfo,
        /// folderId stays empty and the personal root is listed.
        /// </summary>
        private void bgWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            string folderId = string.Empty;
            if (this.selectPerNode != null && this.selectPerNode.Tag != null
                && this.selectPerNode.Tag as CommonFileInfo != null)
            {
                CommonFileInfo fileInfo = this.selectPerNode.Tag as CommonFileInfo;
                folderId = fileInfo.id;
            }

            // The response object is read back in bgWorker1_RunWorkerCompleted through e.Result.
            e.Result = RequestHelper.PersonGetFileList(folderId, -1, -1, null, null, false, true);
        }

        /// <summary>
        /// A team tree with no nodes yet means this response is the team root list (type 3);
        /// otherwise it is the children of selectComNode (type 1).
        /// </summary>
        private void bgWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (IsComanyFileTab())
                {
                    if (this.treeViewCom.Nodes.Count == 0)
                    {
                        GetUpdateResult(e, 3);
                    }
                    else
                    {
                        GetUpdateResult(e, 1);
                    }
                }
            }
            catch (Exception ex)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                log.Debug(ex.Message, ex);
            }
            // A node selected while the listing ran is taken up now.
            this.selectComNode = this.treeViewCom.SelectedNode;
        }

        /// <summary>
        /// Lists the children of the selected team node, or the team roots when nothing is
        /// selected. A TeamInfo node is opened through its fileId, the same way btnNew_Click and
        /// btnOK_Click resolve it.
        /// </summary>
        private void bgWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            string folderId = string.Empty;
            if (this.selectComNode != null && this.selectComNode.Tag != null)
            {
                if (this.selectComNode.Tag as CommonFileInfo != null)
                {
                    CommonFileInfo fileInfo = this.selectComNode.Tag as CommonFileInfo;
                    folderId = fileInfo.id;
                }
                else if (this.selectComNode.Tag as TeamInfo != null)
                {
                    TeamInfo fileInfo = this.selectComNode.Tag as TeamInfo;
                    folderId = fileInfo.fileId;
                }
                else
                {
                    // A tag of any other type leaves e.Result null, which GetUpdateResult treats
                    // as a failed call and answers with Cancel.
                    return;
                }
                e.Result = RequestHelper.CompanyGetList(folderId, -1, -1, null, null, false, true);
            }
            else
            {
                // The root call gives a JArray of team entries, which is why the completion
                // handler parses it as type 3.
                e.Result = RequestHelper.CompanyGetRoot(true);
            }
        }

        private void bgWorker3_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (IsShareFileTab())
                {
                    GetUpdateResult(e, 2);
                }
            }
            catch (Exception ex)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                log.Debug(ex.Message, ex);
            }
            // A node selected while the listing ran is taken up now.
            this.selectShareNode = this.treeViewShare.SelectedNode;
        }

        /// <summary>
        /// Same pattern as the personal worker: with no usable CommonFileInfo selection, folderId
        /// stays empty and the root of the received shares is listed.
        /// </summary>
        private void bgWorker3_DoWork(object sender, DoWorkEventArgs e)
        {
            string folderId = string.Empty;
            if (this.selectShareNode != null && this.selectShareNode.Tag != null
                && this.selectShareNode.Tag as CommonFileInfo != null)
            {
                CommonFileInfo fileInfo = this.selectShareNode.Tag as CommonFileInfo;
                folderId = fileInfo.id;
            }
            e.Result = RequestHelper.ShareGetOtherList(folderId, null, null, -1, -1, false, true);

        }

        /// <summary>
        /// Turns the move or copy response into the dialog's result: OK on success, Cancel on a
        /// thrown error, a null result or an exception; the dialog stays open when the server sends
        /// a message without data.
        /// </summary>
        private void bgWorker4_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The dialog may have been closed while the request ran; touching it after
                // disposal would throw.
                if (this.IsDisposed)
                {
                    return;
                }

                if (e.Error != null)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    log.Info(e.Error.Message);
                    return;
                }

                ResultResponse result = (ResultResponse)e.Result;
                if (result == null)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    return;
                }

                bool success = result.success;
                string msg = result.msg;

                // Setting DialogResult on the modal dialog closes it, so the caller sees OK only
                // after the server reports success.
                if (success)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    return;
                }
                else if (result.data != null)
                {
                    // The login-out message is sent only when the message text and the code in
                    // data both match exactly; any other failure that carries data is neither
                    // shown nor closes the dialog.
                    string errorCodeMsg = CommonUtils.ObjToString(result.data);
                    if (result.msg.Equals("未登录") && errorCodeMsg.Equals("20000006"))
                    {
                        CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
                    }
                }
                else
                {
                    // A failure with no data shows the server message and leaves the dialog open
                    // so another folder can be picked.
                    CommonUtils.ShowMessageBox(result.msg, MyMessageBoxIcon.Error, this);
                    return;
                }
            }
            catch (Exception ex)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                log.Debug(ex.Message, ex);
            }
        }

        /// <summary>
        /// Picks one of six requests from the active tab and dlgType; for example the team tab with
        /// dlgType 1 runs CompanyCopyFile. The folder id is the argument passed by btnOK_Click.
        /// </summary>
        private void bgWorker4_DoWork(object sender, DoWorkEventArgs e)
        {
            ResultResponse result = null;

            string folderId = e.Argument as String;
            if (IsPersonFileTab())
            {
                if (dlgType == 0)
                {
                    result = RequestHelper.PersonMoveFile(fileIds, folderId);
                }
                else
                {
                    result = RequestHelper.PersonCopyFile(fileIds, folderId);
                }

            }
            else if (IsComanyFileTab())
            {
                if (dlgType == 0)
                {
                    result = RequestHelper.CompanyMoveFile(fileIds, folderId);
                }
                else
                {
                    result = RequestHelper.CompanyCopyFile(fileIds, folderId);
                }
            }
            else
            {
                if (dlgType == 0)
                {
                    result = RequestHelper.ShareMoveFile(fileIds, folderId);
                }
                else
                {
                    result = RequestHelper.ShareCopyFile(fileIds, folderId);
                }
            }

            e.Result = result;
        }

        /// <summary>
        /// The tab checks return false on any exception, so when none of the first two reports true
        /// the callers fall through to their share-tab branch.
        /// </summary>
        private bool IsPersonFileTab()
        {
            try
            {
                return this.panel1.Visible;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool IsComanyFileTab()
        {
            try
            {
                return this.panel2.Visible;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool IsShareFileTab()
        {
            try
            {
                return this.panel3.Visible;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Shared by the three listing completion handlers. type selects the parser and the tree: 0
        /// personal, 1 team subfolder, 2 share, 3 team root list. An error or null result sets
        /// Cancel and closes the dialog.
        /// </summary>
        private void GetUpdateResult(RunWorkerCompletedEventArgs e, int type)
        {
            if (this.IsDisposed)
            {
                return;
            }

            if (e.Error != null)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                log.Info(e.Error.Message);
                return;
            }

            ResultResponse result = (ResultResponse)e.Result;
            if (result == null)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                return;
            }

            bool success = result.success;
            string msg = result.msg;

            if (success)
            {
                // fileList is cleared only on success; it is refilled before UpdateTreeView, so
                // the tree never mixes two listings.
                fileList.Clear();
                // The team root response is itself a JArray and is parsed into TeamInfo; every
                // other type expects a JObject whose datas entry is the array, parsed into
                // CommonFileInfo.
                if (type == 3)
                {
                    if (result.data != null && result.data is JArray)
                    {
                        JArray jarray = (JArray)result.data;
                        JEnumerable<JToken> jens = jarray.Children();

                        foreach (var jb in jens)
                        {
                            // Array children are JObjects; the JProperty cast covers tokens that
                            // wrap an object value. When data does not match the expected shape,
                            // nothing is added and the tree is left as it was.
                            if (jb is JObject || ((JProperty)jb).Value is JObject)
                            {
                                var temp = CommonUtils.ParseTeamInfoObject(jb);
                                fileList.Add(temp);
                            }
                        }

                        this.UpdateTreeView(3);
                        return;
                    }
                }
                else
                {
                    if (result.data != null && result.data is JObject)
                    {
                        JToken jToken = ((JObject)result.data)["datas"];
                        if (jToken != null && jToken is JArray)
                        {
                            JArray jarray = (JArray)jToken;
                            JEnumerable<JToken> jens = jarray.Children();

                            foreach (var jb in jens)
                            {
                                if (jb is JObject || ((JProperty)jb).Value is JObject)
                                {
                                    var temp = CommonUtils.ParseCommonFileInfoObject(jb);
                                    fileList.Add(temp);
                                }
                            }

                            // Each successful branch returns here right after filling the tree; a
                            // response of the wrong shape reaches the end with the tree unchanged.
                            this.UpdateTreeView(type);
                            return;
                        }
                    }

                }
            }
            else if (result.data != null)
            {
                // The same not-logged-in test as bgWorker4_RunWorkerCompleted: both the message
                // and the code in data must match before the login-out message is sent.
                string errorCodeMsg = CommonUtils.ObjToString(result.data);
                if (result.msg.Equals("未登录") && errorCodeMsg.Equals("20000006"))
                {
                    CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
                }
            }
        }

        /// <summary>
        /// Builds nodes from fileList into the tree named by type. Only entries with fileType 0 get
        /// a node, and each node keeps its info object in Tag for later permission checks and
        /// folder ids.
        /// </summary>
        private void UpdateTreeView(int type)
        {
            if (type == 0)
            {
                bool hasNewAdd = false;
                // Entries go in as root nodes when the tree is empty or nothing is selected;
                // otherwise they replace the children of the selected node. For example, the first
                // load has zero nodes, so every returned folder becomes a root.
                if (this.treeViewPer.Nodes.Count == 0 || this.selectPerNode == null)
                {
                    hasNewAdd = true;
                }
                else
                {
                    this.selectPerNode.Nodes.Clear();
                }
                foreach (CommonFileInfo info in fileList)
                {
                    if (info.fileType == 0)
                    {
                        TreeNode newNode = new TreeNode(info.fileName);
                        newNode.Tag = info;

                        newNode.ImageIndex = CommonUtils.GetFolderIconId(info, WorkSpaceEnum.PERSON_FILE);
                        newNode.SelectedImageIndex = CommonUtils.GetFolderIconId(info, WorkSpaceEnum.PERSON_FILE);

                        if (hasNewAdd)
                        {
                            this.treeViewPer.Nodes.Add(newNode);
                            this.treeViewPer.TabStop = false;
                        }
                        else
                        {
                            this.selectPerNode.Nodes.Add(newNode);
                        }
                    }
                }

                // Only the nodes just added are searched for newFoldId, roots in this branch and
                // children of the selected node in the other, so a matching folder found elsewhere
                // is not selected.
                if (hasNewAdd)
                {
                    if (!string.IsNullOrEmpty(newFoldId))
                    {
                        foreach (TreeNode node in this.treeViewPer.Nodes)
                        {

                            CommonFileInfo child = node.Tag as CommonFileInfo;
                            if (child != null)
                            {
                                if (String.Equals(newFoldId, child.id))
                                {
                                    this.treeViewPer.SelectedNode = node;
                                    // Clearing the id means only the first refresh that finds the
                                    // folder selects it.
                                    newFoldId = "";
                                }
                            }
                        }
                    }
                    this.treeViewPer.ExpandAll();
                }
                else
                {
                    if (!string.IsNullOrEmpty(newFoldId))
                    {
                        foreach (TreeNode node in this.selectPerNode.Nodes)
                        {

                            CommonFileInfo child = node.Tag as CommonFileInfo;
                            if (child != null)
                            {
                                if (String.Equals(newFoldId, child.id))
                                {
                                    this.treeViewPer.SelectedNode = node;
                                    newFoldId = "";
                                }
                            }
                        }
                    }
                    // Expanding just the refreshed node keeps the rest of the tree as it was.
                    this.selectPerNode.Expand();
                }
            }
            else if (type == 1)
            {
                // Type 1 always fills the selected team node; bgWorker2_RunWorkerCompleted sends
                // it only when the tree already has nodes, and bgWorker2_DoWork only asks for a
                // child list when a node is selected.
                this.selectComNode.Nodes.Clear();
                foreach (CommonFileInfo info in fileList)
                {
                    if (info.fileType == 0)
                    {
                        TreeNode newNode = new TreeNode(info.fileName);
                        newNode.Tag = info;

                        newNode.ImageIndex = CommonUtils.GetFolderIconId(info, WorkSpaceEnum.COMPANY_SUBSPACE);
                        newNode.SelectedImageIndex = CommonUtils.GetFolderIconId(info, WorkSpaceEnum.COMPANY_SUBSPACE);

                        this.selectComNode.Nodes.Add(newNode);
                    }
                }

                if (!string.IsNullOrEmpty(newFoldId))
                {
                    foreach (TreeNode node in this.selectComNode.Nodes)
                    {

                        CommonFileInfo child = node.Tag as CommonFileInfo;
                        if (child != null)
                        {
                            if (String.Equals(newFoldId, child.id))
                            {
                                this.treeViewCom.SelectedNode = node;
                                newFoldId = "";
                            }
                        }
                    }
                }
                this.selectComNode.Expand();
            }
            else if (type == 2)
            {
                bool hasNewAdd = false;
                if (this.treeViewShare.Nodes.Count == 0 || this.selectShareNode == null)
                {
                    hasNewAdd = true;
                }
                else
                {
                    this.selectShareNode.Nodes.Clear();
                }

                foreach (CommonFileInfo info in fileList)
                {
                    if (info.fileType == 0)
                    {
                        TreeNode newNode = new TreeNode(info.fileName);
                        newNode.Tag = info;

                        // Share roots use image 2 and deeper folders image 0, unlike the other
                        // trees, which take the icon from GetFolderIconId.
                        int image = hasNewAdd ? 2 : 0;
                        newNode.ImageIndex = image;
                        newNode.SelectedImageIndex = image;

                        if (hasNewAdd)
                        {
                            this.treeViewShare.Nodes.Add(newNode);
                        }
                        else
                        {
                            this.selectShareNode.Nodes.Add(newNode);
                        }


                        // The share tree checks newFoldId while adding each node, so a match among
                        // the roots is selected here; the later loop handles the children case and
                        // finds nothing once the id has been cleared.
                        if (!string.IsNullOrEmpty(newFoldId) && String.Equals(newFoldId, info.id))
                        {
                            this.treeViewShare.SelectedNode = newNode;
                            newFoldId = "";
                        }
                    }
                }

                if (hasNewAdd)
                {
                    this.treeViewShare.ExpandAll();
                }
                else
                {
                    if (!string.IsNullOrEmpty(newFoldId))
                    {
                        foreach (TreeNode node in this.selectShareNode.Nodes)
                        {

                            CommonFileInfo child = node.Tag as CommonFileInfo;
                            if (child != null)
                            {
                                if (String.Equals(newFoldId, child.id))
                                {
                                    this.treeViewShare.SelectedNode = node;
                                    newFoldId = "";
                                }
                            }
                        }
                    }
                    this.selectShareNode.Expand();
                }
            }
            else
            {
                // Type 3 adds every TeamInfo as a root without filtering, labelled by libName and
                // using image 1.
                foreach (TeamInfo info in fileList)
                {
                    TreeNode newNode = new TreeNode(info.libName);
                    newNode.Tag = info;
                    newNode.ImageIndex = 1;
                    newNode.SelectedImageIndex = 1;

                    this.treeViewCom.Nodes.Add(newNode);
                }

                this.treeViewCom.ExpandAll();

            }
        }

        /// <summary>
        /// A double-click on a node with no children at all starts a listing for it; nodes that
        /// already have children are not fetched again, while an empty folder is fetched on every
        /// double-click.
        /// </summary>
        private void treeViewPer_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (!bgWorker1.IsBusy) this.selectPerNode = this.treeViewPer.SelectedNode;

            // selectPerNode is read again here because, while the worker is busy, the previous
            // line leaves it pointing at the node being listed.
            if (this.selectPerNode != null && this.selectPerNode.GetNodeCount(true) == 0 && !bgWorker1.IsBusy)
            {
                bgWorker1.RunWorkerAsync();
            }
        }


        private void treeViewCom_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (!bgWorker2.IsBusy) this.selectComNode = this.treeViewCom.SelectedNode;

            if (this.selectComNode != null && this.selectComNode.GetNodeCount(true) == 0 && !bgWorker2.IsBusy)
            {
                bgWorker2.RunWorkerAsync();
            }
        }

        private void treeViewShare_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (!bgWorker3.IsBusy) this.selectShareNode = this.treeViewShare.SelectedNode;

            if (this.selectShareNode != null && this.selectShareNode.GetNodeCount(true) == 0 && !bgWorker3.IsBusy)
            {
                bgWorker3.RunWorkerAsync();
            }
        }

        /// <summary>
        /// These three handlers keep the selected-node fields in step with the trees; changes made
        /// during a listing are taken up by the completion handlers instead.
        /// </summary>
        private void treeViewPer_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!bgWorker1.IsBusy) this.selectPerNode = this.treeViewPer.SelectedNode;
        }

        private void treeViewCom_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!bgWorker2.IsBusy) this.selectComNode = this.treeViewCom.SelectedNode;
        }

        private void treeViewShare_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!bgWorker3.IsBusy) this.selectShareNode = this.treeViewShare.SelectedNode;
        }

        #region designer生成的代码

        /// <summary>
        /// Releases the designer container, which owns imageList because imageList was created with
        /// this.components.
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
        /// All three trees share one location and size and lie on top of each other; the label
        /// handlers show only one at a time. panel1 is the only panel left visible, which makes
        /// personal the starting tab.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeViewPer = new CCWin.SkinControl.SkinTreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelShare = new System.Windows.Forms.Label();
            this.labelCom = new System.Windows.Forms.Label();
            this.labelPer = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.treeViewCom = new CCWin.SkinControl.SkinTreeView();
            this.treeViewShare = new CCWin.SkinControl.SkinTreeView();
            this.btnNew = new CCWin.SkinControl.SkinButton();
            this.btnOK = new CCWin.SkinControl.SkinButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewPer
            // 
            this.treeViewPer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewPer.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.treeViewPer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.treeViewPer.HideSelection = false;
            this.treeViewPer.ImageIndex = 0;
            this.treeViewPer.ImageList = this.imageList;
            this.treeViewPer.Indent = 30;
            this.treeViewPer.ItemHeight = 40;
            this.treeViewPer.Location = new System.Drawing.Point(30, 125);
            this.treeViewPer.Margin = new System.Windows.Forms.Padding(2);
            this.treeViewPer.Name = "treeViewPer";
            this.treeViewPer.SelectedImageIndex = 0;
            this.treeViewPer.ShowLines = false;
            this.treeViewPer.ShowNodeToolTips = true;
            this.treeViewPer.ShowRootLines = false;
            this.treeViewPer.Size = new System.Drawing.Size(512, 375);
            this.treeViewPer.StateImageList = this.imageList;
            this.treeViewPer.TabIndex = 0;
            this.treeViewPer.TabStop = false;
            this.treeViewPer.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewPer_NodeMouseDoubleClick);
            this.treeViewPer.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPer_AfterSelect);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(20, 20);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel1.Controls.Add(this.labelShare, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelCom, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelPer, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(18, 60);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(310, 50);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // labelShare
            // 
            this.labelShare.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelShare.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.labelShare.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelShare.Location = new System.Drawing.Point(202, 0);
            this.labelShare.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelShare.Name = "labelShare";
            this.labelShare.Size = new System.Drawing.Size(106, 48);
            this.labelShare.TabIndex = 4;
            this.labelShare.Text = "收到的共享";
            this.labelShare.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelShare.Click += new System.EventHandler(this.labelShare_Click);
            // 
            // labelCom
            // 
            this.labelCom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCom.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.labelCom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelCom.Location = new System.Drawing.Point(102, 0);
            this.labelCom.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCom.Name = "labelCom";
            this.labelCom.Size = new System.Drawing.Size(96, 48);
            this.labelCom.TabIndex = 3;
            this.labelCom.Text = "团队空间";
            this.labelCom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelCom.Click += new System.EventHandler(this.labelCom_Click);
            // 
            // labelPer
            // 
            this.labelPer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPer.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.labelPer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.labelPer.Location = new System.Drawing.Point(2, 0);
            this.labelPer.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPer.Name = "labelPer";
            this.labelPer.Size = new System.Drawing.Size(96, 48);
            this.labelPer.TabIndex = 2;
            this.labelPer.Text = "个人文件";
            this.labelPer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPer.Click += new System.EventHandler(this.labelPer_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.CornflowerBlue;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(200, 48);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(110, 2);
            this.panel3.TabIndex = 3;
            this.panel3.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.CornflowerBlue;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(100, 48);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(100, 2);
            this.panel2.TabIndex = 3;
            this.panel2.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.CornflowerBlue;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 48);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(100, 2);
            this.panel1.TabIndex = 2;
            // 
            // treeViewCom
            // 
            this.treeViewCom.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewCom.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.treeViewCom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.treeViewCom.HideSelection = false;
            this.treeViewCom.ImageIndex = 0;
            this.treeViewCom.ImageList = this.imageList;
            this.treeViewCom.Indent = 30;
            this.treeViewCom.ItemHeight = 40;
            this.treeViewCom.Location = new System.Drawing.Point(30, 125);
            this.treeViewCom.Margin = new System.Windows.Forms.Padding(2);
            this.treeViewCom.Name = "treeViewCom";
            this.treeViewCom.SelectedImageIndex = 0;
            this.treeViewCom.ShowLines = false;
            this.treeViewCom.ShowRootLines = false;
            this.treeViewCom.Size = new System.Drawing.Size(512, 375);
            this.treeViewCom.StateImageList = this.imageList;
            this.treeViewCom.TabIndex = 2;
            this.treeViewCom.TabStop = false;
            this.treeViewCom.Visible = false;
            this.treeViewCom.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewCom_NodeMouseDoubleClick);
            this.treeViewCom.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewCom_AfterSelect);
            // 
            // treeViewShare
            // 
            this.treeViewShare.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewShare.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.treeViewShare.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.treeViewShare.HideSelection = false;
            this.treeViewShare.ImageIndex = 0;
            this.treeViewShare.ImageList = this.imageList;
            this.treeViewShare.Indent = 30;
            this.treeViewShare.ItemHeight = 40;
            this.treeViewShare.Location = new System.Drawing.Point(30, 125);
            this.treeViewShare.Margin = new System.Windows.Forms.Padding(2);
            this.treeViewShare.Name = "treeViewShare";
            this.treeViewShare.SelectedImageIndex = 0;
            this.treeViewShare.ShowLines = false;
            this.treeViewShare.ShowRootLines = false;
            this.treeViewShare.Size = new System.Drawing.Size(512, 375);
            this.treeViewShare.StateImageList = this.imageList;
            this.treeViewShare.TabIndex = 3;
            this.treeViewShare.TabStop = false;
            this.treeViewShare.Visible = false;
            this.treeViewShare.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewShare_NodeMouseDoubleClick);
            this.treeViewShare.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewShare_AfterSelect);
            // 
            // btnNew
            // 
            this.btnNew.BackColor = System.Drawing.Color.Transparent;
            this.btnNew.BaseColor = System.Drawing.Color.White;
            this.btnNew.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnNew.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnNew.DownBack = null;
            this.btnNew.DownBaseColor = System.Drawing.Color.White;
            this.btnNew.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.btnNew.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnNew.IsDrawGlass = false;
            this.btnNew.Location = new System.Drawing.Point(28, 525);
            this.btnNew.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.btnNew.MouseBack = null;
            this.btnNew.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnNew.Name = "btnNew";
            this.btnNew.NormlBack = null;
            this.btnNew.Radius = 4;
            this.btnNew.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnNew.Size = new System.Drawing.Size(110, 34);
            this.btnNew.TabIndex = 4;
            this.btnNew.TabStop = false;
            this.btnNew.Text = "新建文件夹";
            this.btnNew.UseVisualStyleBackColor = false;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BaseColor = System.Drawing.Color.CornflowerBlue;
            this.btnOK.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnOK.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnOK.DownBack = null;
            this.btnOK.DownBaseColor = System.Drawing.Color.CornflowerBlue;
            this.btnOK.FadeGlow = false;
            this.btnOK.Font = new System.Drawing.Font("Microsoft YaHei", 9.5F);
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.InnerBorderColor = System.Drawing.Color.CornflowerBlue;
            this.btnOK.IsDrawGlass = false;
            this.btnOK.Location = new System.Drawing.Point(421, 525);
            this.btnOK.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.btnOK.MouseBack = null;
            this.btnOK.MouseBaseColor = System.Drawing.Color.CornflowerBlue;
            this.btnOK.Name = "btnOK";
            this.btnOK.NormlBack = null;
            this.btnOK.Radius = 4;
            this.btnOK.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btnOK.Size = new System.Drawing.Size(90, 34);
            this.btnOK.TabIndex = 5;
            this.btnOK.TabStop = false;
            this.btnOK.Text = "移动";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // DlgMoveCopyFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CaptionFont = new System.Drawing.Font("Microsoft YaHei UI", 12F);
            this.CaptionHeight = 60;
            this.ClientSize = new System.Drawing.Size(575, 588);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.treeViewPer);
            this.Controls.Add(this.treeViewCom);
            this.Controls.Add(this.treeViewShare);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "DlgMoveCopyFile";
            this.Text = "移动到指定位置";
            this.TitleOffset = new System.Drawing.Point(15, 10);
            this.Load += new System.EventHandler(this.DlgMoveCopyFile_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region designer变量
        private IContainer components;
        private CCWin.SkinControl.SkinTreeView treeViewPer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label labelShare;
        private System.Windows.Forms.Label labelCom;
        private System.Windows.Forms.Label labelPer;
        /// <summary>
        /// The three panels are the 2-pixel underline strips in the second row of
        /// tableLayoutPanel1; their visibility doubles as the active-tab state read by
        /// IsPersonFileTab, IsComanyFileTab and IsShareFileTab.
        /// </summary>
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private CCWin.SkinControl.SkinTreeView treeViewCom;
        private CCWin.SkinControl.SkinTreeView treeViewShare;
        private CCWin.SkinControl.SkinButton btnNew;
        private CCWin.SkinControl.SkinButton btnOK;
        private ImageList imageList;
        #endregion
    }
}
