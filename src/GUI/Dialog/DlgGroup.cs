/*
 * Runs the add/edit group dialog. The caller sets DlgType, GroupId and GroupName before showing
 * it. On load, an edit dialog fetches the group's members on a BackgroundWorker, while an add
 * dialog starts from an empty list. memberList is the shared state: messages from the user tree
 * arriving through CloudBoxHelper.perOptSend add, remove or re-check its entries, the select-all
 * button flips them, and GenerateMemberTree redraws flowViewSelect from it after each change. OK
 * sends the checked member ids to create or update the group on the same worker, and typing in the
 * search box starts a delay worker whose completion filters memberList by login name.
 */
using CCWin.SkinControl;
using CloudBox.Context;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.Helpers;
using CloudBox.Properties;
using CloudBox.Utils;
using log4net;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace CloudBox.GUI.Dialog
{
    public partial class DlgGroup : BasicDialog
    {
        /// <summary>
        /// Caught exceptions are logged here at debug level, and worker errors at info level.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgGroup));

        /// <summary>
        /// Built in DlgGroup_Load and handed to CreateOKCancelButton; the null checks there keep
        /// the Click handlers from being attached twice.
        /// </summary>
        private SkinButton btnOk;
        private SkinButton btnCancel;

        /// <summary>
        /// Runs one request at a time, chosen by its integer argument: 0 fetches members, 1 creates
        /// the group, 2 updates it.
        /// </summary>
        private BackgroundWorker bgWorker;

        public string ParentPer
        {
            get
            {
                return parentPer;
            }

            set
            {
                this.parentPer = value;
            }
        }
        /// <summary>
        /// Load fetches existing members only when this is 1, while OK creates when it is 0 and
        /// updates for any other value.
        /// </summary>
        private int dlgType; //0add 1edit
        private string groupId;

        private string groupName;

        public int DlgType
        {
            get
            {
                return this.dlgType;
            }
            set
            {
                this.dlgType = value;
            }
        }

        public string GroupId
        {
            get
            {
                return this.groupId;
            }
            set
            {
                this.groupId = value;
            }
        }

        public string GroupName
        {
            get
            {
                return this.groupName;
            }

            set
            {
                this.groupName = value;
                // Writes straight into the text box, which exists once the constructor has called
                // InitializeComponent.
                txtGroupName.Text = groupName;
            }
        }

        /// <summary>
        /// Entries are identified by id together with nodeType; only entries with isChecked set are
        /// sent to the server. Null until load creates or fetches the list.
        /// </summary>
        List<UserInfo> memberList;
        /// <summary>
        /// Set by KeyDown so TextChanged can tell typed edits, which start a search, from changes
        /// made in code, which only refresh the search icon.
        /// </summary>
        private bool isEnterText;
        private BackgroundWorker bgWorkerSearch;
        /// <summary>
        /// True while the box holds typed text; btnSearch_Click reads it to decide whether clearing
        /// the box should redraw the list.
        /// </summary>
        private bool isSearchView = false;//是否搜索视图
        private string parentPer;

        /// <summary>
        /// Starts true to match the checked icon set by the designer and the all-checked list an
        /// edit load builds.
        /// </summary>
        bool isAllCheck = true; //是否全选群成员
        /// <summary>
        /// Reused for every search and cleared at the start of each one.
        /// </summary>
        List<UserInfo> searchList;

        public DlgGroup()
        {
            InitializeComponent();
            // The handler stays attached to the static event until the dialog is disposed.
            CloudBoxHelper.perOptSend += new SendPerOptHandler(ReceiveParam);
        }

        /// <summary>
        /// Handles codes from the static perOptSend event: 4 toggles a user in or out of
        /// memberList, 5 removes one and unchecks it in userTree, 6 copies a checked state onto the
        /// matching entry, and other codes are ignored. Entries match when both id and nodeType
        /// agree, and any exception is logged and swallowed so the dialog stays open.
        /// </summary>
        private void ReceiveParam(object sender, object msg)
        {
            try
            {
                switch ((int)msg)
                {
                    case 4:
                        {
                            if (sender != null)
                            {
                                UserInfo user = sender as UserInfo;
                                if (user != null)
                                {
                                    UserInfo oneInfo = new UserInfo();
                                    oneInfo.id = user.id;
                                    oneInfo.loginName = user.name;
                                    oneInfo.isChecked = user.isChecked;
                                    oneInfo.nodeType = user.nodeType;
                                    // The count is read back from the label, which this class
                                    // always writes as 共N项: for 共12项 the length is 4, so
                                    // Substring(1, 2) yields "12".
                                    int memberCount = Convert.ToInt16(labelSettingCount.Text.Substring(1, labelSettingCount.Text.Length - 2));

                                    if (this.memberList == null)
                                    {
                                        this.memberList = new List<UserInfo>();
                                        this.memberList.Add(oneInfo);
                                    }
                                    else
                                    {
                                        //找到对象 替换原对象 非选中为移除集合 选中添加进集合
                                        bool isDel = false;
                                        foreach (UserInfo item in memberList)
                                        {
                                            if (item.id.Equals(user.id) && item.nodeType == user.nodeType)
                                            {
                                                // Removing inside foreach works here only because
                                                // the loop breaks immediately; continuing to
                                                // enumerate the changed list would throw.
                                                memberList.Remove(item);
                                                memberCount--;
                                                isDel = true;
                                                break;
                                            }
                                        }

                                        // No matching entry means the user was not in the list, so
                                        // the toggle adds the copy built above and raises the
                                        // count by one.
                                        if (!isDel)
                                        {
                                            memberList.Add(oneInfo);
                                            memberCount++;
                                        }
                                    }

                                    labelSettingCount.Text = "共" + memberCount + "项";
                                    // Redraws the right-hand list so it shows the toggled entry.
                                    GenerateMemberTree(memberList);
                                }
                            }
                        }
                        break;
                    case 5:
                        {
                            if (sender != null)
                            {
                                UserInfo user = sender as UserInfo;
                                if (user != null)
                                {
                                    //移除当前对象
                                    foreach (UserInfo item in memberList)
                                    {
                                        if (item.id.Equals(user.id) && item.nodeType == user.nodeType)
                                        {
                                            memberList.Remove(item);
                                            // Keeps the tree's check box in step with the entry
                                            // just removed from the list.
                                            userTree.SetNodeUnchecked(item.id, item.nodeType);
                                            break;
                                        }
                                    }
                                    GenerateMemberTree(memberList);
                                }
                            }
                        }
                        break;
                    case 6:
                        {
                            if (sender != null)
                            {
                                UserInfo user = sender as UserInfo;
                                if (user != null)
                                {
                                    // Recomputed from scratch: any unchecked entry clears the
                                    // flag, and checked entries are counted. With three entries
                                    // and one unchecked, the icon becomes smallCheck and the label
                                    // reads 共2项; an empty list gives the checked icon and 共0项.
                                    isAllCheck = true;
                                    //查找当前选中的用户并修改开关状态
                                    int selectCountRevice = 0;
                                    foreach (UserInfo item in memberList)
                                    {
                                        if (item.id.Equals(user.id) && item.nodeType == user.nodeType)
                                        {
                                            item.isChecked = user.isChecked;

                                        }

                                        if (!item.isChecked)
                                        {
                                            isAllCheck = false;
                                        }
                                        else
                                        {
                                            selectCountRevice++;
                                        }

                                    }

                                    btnAllCheck.Image = isAllCheck ? Resources.smallCheck_on : Resources.smallCheck;
                                    labelSettingCount.Text = "共" + selectCountRevice + "项";
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                log.Debug(e.Message, e);
            }
        }

        private void DlgGroup_Load(object sender, EventArgs e)
        {
            // Also set in the designer; repeated here before the tree is filled.
            userTree.DlgType = 1;
            if (btnOk == null)
            {
                btnOk = new SkinButton();
                btnOk.Click += new EventHandler(this.BtnOK_Click);
            }

            if (btnCancel == null)
            {
                btnCancel = new SkinButton();
                btnCancel.Click += new EventHandler(this.BtnCancel_Click);
            }
            CreateOKCancelButton(btnOk, btnCancel, this);

            // Set after CreateOKCancelButton, 60 pixels above the form's bottom edge, at a fixed
            // 90×34 size.
            btnOk.Top = this.Height - 60;
            btnOk.Size = new System.Drawing.Size(90, 34);

            btnCancel.Top = this.Height - 60;
            btnCancel.Size = new System.Drawing.Size(90, 34);
            if (bgWorker == null)
            {
                bgWorker = new BackgroundWorker();
                bgWorker.DoWork += new DoWorkEventHandler(this.bgWorker_DoWork);
                bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            }
            //根据类型选择，初始化数据
            if (dlgType == 1)
            {
                // In edit mode the tree and list are filled later, in bgWorker_RunWorkerCompleted,
                // once the member request returns.
                bgWorker.RunWorkerAsync(0);
                this.txtGroupName.Text = this.groupName;
            }
            else
            {
                // In add mode the tree starts from an empty selection.
                memberList = new List<UserInfo>();
                userTree.GetDepartmentTree(memberList);
            }

        }

        /// <summary>
        /// Runs on the worker thread and reads memberList and txtGroupName.Text. The request type
        /// is copied onto the response so the completion handler knows which branch produced it. A
        /// null argument leaves the result null, which the completion handler ignores.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ResultResponse resultRe = null;
            if (e.Argument != null)
            {
                int requestType = (int)e.Argument;//0.获取成员信息。 1.添加、 2编辑
                if (requestType == 0)
                {
                    resultRe = RequestHelper.GroupGetAllUser(this.groupId);
                    resultRe.requestType = requestType;
                }
                else if (requestType == 1)
                {
                    // Collects ids of non-null, checked entries only, in memberList order.
                    List<string> memList = new List<string>();
                    for (int i = 0; i < memberList.Count; i++)
                    {
                        if (memberList[i] != null && memberList[i].isChecked)
                        {
                            memList.Add(memberList[i].id);
                        }
                    }

                    resultRe = RequestHelper.GroupCreate(txtGroupName.Text, memList.ToArray());
                    resultRe.requestType = requestType;
                }
                else
                {
                    List<string> memList = new List<string>();
                    for (int i = 0; i < memberList.Count; i++)
                    {
                        if (memberList[i] != null && memberList[i].isChecked)
                        {
                            memList.Add(memberList[i].id);
                        }
                    }
                    resultRe = RequestHelper.GroupUpdate(this.groupId, txtGroupName.Text, memList.ToArray());
                    resultRe.requestType = requestType;
                }
            }

            e.Result = resultRe;
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The dialog may already be closed when a request finishes, so the UI is left
                // untouched in that case.
                if (!this.IsDisposed)
                {
                    if (e.Error != null)
                    {
                        log.Info(e.Error.Message);
                    }
                    else
                    {
                        ResultResponse result = (ResultResponse)e.Result;
                        if (result == null)
                        {
                            return;
                        }
                        bool success = result.success;
                        string msg = result.msg;

                        if (success)
                        {
                            if (result.requestType == 0)
                            {
                                // Members arrive as a JArray. Each JObject element becomes an
                                // entry with nodeType 0 and isChecked true, which matches the
                                // initial true value of isAllCheck.
                                if (result.data != null && result.data is JArray)
                                {
                                    JArray jArr = (JArray)result.data;
                                    JEnumerable<JToken> jEnum = jArr.Children();

                                    IEnumerator enumerator = jEnum.GetEnumerator();
                                    memberList = new List<UserInfo>();
                                    while (enumerator.MoveNext())
                                    {
                                        JToken jobj = (JToken)enumerator.Current;
                                        if (jobj is JObject || ((JProperty)jobj).Value is JObject)
                                        {
                                            JObject item = (JObject)jobj;
                                            UserInfo dep = new UserInfo();
                                            dep.id = CommonUtils.ObjToString(item["id"]);
                                            dep.loginName = CommonUtils.ObjToString(item["userName"]);
                                            dep.nodeType = 0;
                                            dep.spell = CommonUtils.ObjToString(item["spell"]);
                                            dep.isChecked = true;
                                            memberList.Add(dep);
                                        }
                                    }

                                    labelSettingCount.Text = "共" + memberList.Count + "项";
                                    // The tree receives the list before the flow view is drawn
                                    // from the same list.
                                    userTree.GetDepartmentTree(memberList);
                                    GenerateMemberTree(memberList);
                                }
                            }
                            else
                            {
                                // A successful create or update closes the modal dialog with OK.
                                this.DialogResult = DialogResult.OK;
                            }
                        }
                        else
                        {
                            // When a failure carries data, only the 未登录 message paired with the
                            // code compared here triggers logout; other failures with data show
                            // nothing. Failures without data show their message.
                            if (result.data != null)
                            {
                                string rae = CommonUtils.ObjToString(result.data);
                                if (result.msg.Equals("未登录") && rae.Equals("20000006"))
                                {
                                    CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
                                }
                            }
                            else
                            {
                                CommonUtils.ShowMessageBox(result.msg, CloudBox.GUI.Controls.ExtendedControls.MessageBox.MyMessageBoxIcon.Error, this);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
            }
        }

        /// <summary>
        /// Copies the list into an object array for AddRange, and clears the view first so it shows
        /// exactly this list. The list object itself is not copied, so entries stay shared with
        /// memberList.
        /// </summary>
        private void GenerateMemberTree(List<UserInfo> memList)
        {
            object[] members = new object[memList.Count];
            for (int i = 0; i < memList.Count; i++)
            {
                members[i] = memList[i];
            }
            flowViewSelect.ClearData();
            flowViewSelect.ObjectType = ObjectType.GroupSelect;
            flowViewSelect.AddRange(members);
            flowViewSelect.ContentViewInvalidate();

        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog.
            this.DialogResult = DialogResult.Cancel;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // An empty name shows a warning and sends no request.
            if (string.IsNullOrEmpty(txtGroupName.Text))
            {
                CommonUtils.ShowMessageBox("请输入群组名称", CloudBox.GUI.Controls.ExtendedControls.MessageBox.MyMessageBoxIcon.Warning, this);
                return;
            }
            // A click while a request is still running is ignored.
            if (!bgWorker.IsBusy)
            {
                if (dlgType == 0)
                    bgWorker.RunWorkerAsync(1);
                else
                    bgWorker.RunWorkerAsync(2);
            }

        }

        private void txtSearchContent_KeyDown(object sender, KeyEventArgs e)
        {
            isEnterText = true;
        }

        /// <summary>
        /// A typed edit starts a delayed filter and records whether the box holds text. Any other
        /// change only swaps the icon between search and delete.
        /// </summary>
        private void txtSearchContent_TextChanged(object sender, EventArgs e)
        {
            if (isEnterText)
            {
                isEnterText = false;
                string content = txtSearchContent.Text;
                isSearchView = string.IsNullOrEmpty(content)?false:true;
                btnSearch.Image = string.IsNullOrEmpty(content) ? Resources.search : Resources.delete;
                Dosearch(1000);
            }
            else
            {
                btnSearch.Image = string.IsNullOrEmpty(txtSearchContent.Text) ? Resources.search : Resources.delete;
            }

        }

        /// <summary>
        /// Acts as the clear button. In search view it marks the clearing as typed, so TextChanged
        /// takes the search path; with empty text, that path redraws the full memberList and leaves
        /// search view.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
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

        /// <summary>
        /// If a search delay is already running, the call is dropped. Completion reads the box's
        /// current text, so the latest input still applies: typing "a" and then "ab" within 1000 ms
        /// filters by "ab".
        /// </summary>
        public void Dosearch(int intervalTime)
        {
            if (searchList == null)
            {
                searchList = new List<UserInfo>();
            }
            if (bgWorkerSearch == null)
            {
                bgWorkerSearch = new BackgroundWorker();
                bgWorkerSearch.DoWork += new DoWorkEventHandler(bgWorkerSearch_DoWork);
                bgWorkerSearch.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorkerSearch_RunWorkerCompleted);
            }

            if (!bgWorkerSearch.IsBusy)
            {
                bgWorkerSearch.RunWorkerAsync(intervalTime);
            }
        }

        private void bgWorkerSearch_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument != null)
            {
                int intevalTime = (int)e.Argument;
                // The delay runs on the worker thread, so the UI stays responsive while typing
                // continues.
                Thread.Sleep(intevalTime);
            }
        }

        /// <summary>
        /// Runs on the UI thread. Matching uses String.Contains on loginName, which is a
        /// case-sensitive ordinal check. An empty box or an empty list shows all of memberList.
        /// </summary>
        private void bgWorkerSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            searchList.Clear();
            if (memberList != null && memberList.Count > 0 && !string.IsNullOrEmpty(txtSearchContent.Text))
            {
                string input = txtSearchContent.Text;
                foreach (UserInfo item in memberList)
                {
                    //匹配
                    if (item.loginName.Contains(input))
                    {
                        searchList.Add(item);
                    }
                }

                GenerateMemberTree(searchList);
            }
            else
            {
                GenerateMemberTree(memberList);
            }
        }

        /// <summary>
        /// Flips every entry except the current user's own user node (nodeType 0 with the logged-in
        /// userId), which keeps its state. With five entries including that user, unchecking leaves
        /// 共1项 and checking shows 共5项, counting every entry.
        /// </summary>
        private void btnAllCheck_Click(object sender, EventArgs e)
        {
            isAllCheck = !isAllCheck;
            bool isSelectOne = false; //是否选中自己

            btnAllCheck.Image = isAllCheck ? Resources.smallCheck_on : Resources.smallCheck;
            foreach (UserInfo item in memberList)
            {
                if (item.nodeType == 0 && item.id.Equals(RuntimeContext.GetContext().UserInfo.userId))
                {
                    isSelectOne = true;
                    continue;
                }

                item.isChecked = isAllCheck;
            }
            GenerateMemberTree(memberList);
            if (isAllCheck)
            {
                labelSettingCount.Text = "共" + memberList.Count + "项";
            }
            else
            {
                labelSettingCount.Text = isSelectOne ? "共1项" : "共0项";
            }
        }
    }
}
