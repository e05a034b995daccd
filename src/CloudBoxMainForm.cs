using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CloudBox.Constants;
using CloudBox.Context;
using CloudBox.DAO;
using CloudBox.Disk;
using CloudBox.Exe;
using CloudBox.GUI.Controls.FileTransferControl;
using CloudBox.GUI.Dialog;
using CloudBox.GUI.MainFormControl;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;

namespace CloudBox
{
    /// <summary>
    /// 主窗体：左侧功能菜单，中间当前工作区的文件列表，顶部地址栏。处理各部分经 CloudBoxHelper.SendMessage 发来的 eFrom 消息，
    /// 登录后启动后台服务，登出时停止。
    /// </summary>
    public partial class CloudBoxMainForm : Form
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CloudBoxMainForm));
        private SyncThread syncThread;
        private XmppThread xmppThread;
        private TransferView transferView;
        private bool netConnectedState = true;

        /// <summary>
        /// Set when the form closes for a logout or a change of user: Main then shows the login again.
        /// </summary>
        public bool Relogin { get; private set; }

        public CloudBoxMainForm()
        {
            InitializeComponent();
            // Shown behind the list rather than hidden: under Mono, showing a hidden view later fails on its text boxes.
            transferView = new TransferView { Dock = DockStyle.Fill };
            panelMain.Controls.Add(transferView);
            transferView.TransferCountChanged += functionMenuControl.ChangeTransferImage;
            RuntimeContext.GetContext().MainForm = this;
            CloudBoxHelper.eventSend += new SendHandler(ReceiveMessage);
            UserLoginInfo user = RuntimeContext.GetContext().UserInfo;
            labelUser.Text = string.IsNullOrEmpty(user.userNickName) ? user.userName : user.userNickName;
            pictureUser.LoadAsync(RequestHelper.GetUserImageUrl());
        }

        public SyncThread getSyncInstance()
        {
            return syncThread;
        }

        /// <summary>
        /// Set false by ConnectionException, true again when a list reply arrives; shown in the top bar and told to the transfers.
        /// </summary>
        public bool NetConnectedState
        {
            get { return netConnectedState; }
            set
            {
                netConnectedState = value;
                FileTransferManage.Instance.SetConnectedState(value);
                OnUI(() => labelNetState.Visible = !value);
            }
        }

        private void CloudBoxMainForm_Shown(object sender, EventArgs e)
        {
            // The list control has loaded by now (its worker is made in its Load), so the first list can be asked for.
            functionMenuControl.SetTsbPersonFileChecked();
            StartServices();
        }

        private void CloudBoxMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloudBoxHelper.eventSend -= new SendHandler(ReceiveMessage);
            StopServices();
            try
            {
                RequestHelper.UserLoginOut();
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
        }

        /// <summary>
        /// The senders run on workers as well as on the UI thread.
        /// </summary>
        private void OnUI(MethodInvoker action)
        {
            if (IsDisposed) return;
            if (InvokeRequired) BeginInvoke(action);
            else action();
        }

        private void ReceiveMessage(object sender, object msg)
        {
            if (msg is eFrom)
            {
                OnUI(() => HandleMessage(sender, (eFrom)msg));
            }
        }

        private void HandleMessage(object sender, eFrom msg)
        {
            try
            {
                switch (msg)
                {
                    case eFrom.Update_ListView:
                        // The folder to load: its id, or the item itself (a shared folder), or null for the workspace root.
                        CommonFileInfo folder = sender as CommonFileInfo;
                        LoadList(folder != null ? folder.id : sender as string);
                        break;
                    case eFrom.Change_FunctionControlState:
                        functionMenuControl.SetTsbControlChecked(sender);
                        break;
                    case eFrom.Update_AddressBar:
                        ParentObject parentObj = sender as ParentObject;
                        labelAddress.Text = parentObj == null || string.IsNullOrEmpty(parentObj.parentPath) ? "/" : parentObj.parentPath;
                        if (!netConnectedState) NetConnectedState = true;
                        break;
                    case eFrom.OpenSearchFolder:
                        OpenSearchItemFolder(sender as SearchInfo, false);
                        break;
                    case eFrom.TurnToSrc:
                        OpenSearchItemFolder(sender as SearchInfo, true);
                        break;
                    case eFrom.Change_MenuBar:
                        ChangeMenuBar(sender);
                        break;
                    case eFrom.Change_MenuBarByPar:
                        ChangeMenuBarByPar(sender as CommonFileInfo);
                        break;
                    case eFrom.Pop_Menu:
                        PopMenu(sender);
                        break;
                    case eFrom.MenuChangeBySync:
                        MenuChangeBySync(sender);
                        break;
                    case eFrom.UpdateTransferView:
                        UpdateTransferView(sender);
                        break;
                    case eFrom.DoFileTransfer:
                        DoFileTransfer(sender);
                        break;
                    case eFrom.LoginOut:
                    case eFrom.ChangeUser:
                        Relogin = true;
                        Close();
                        break;
                    case eFrom.Exit_Program:
                        Relogin = false;
                        Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                log.Info(msg + "::" + ex.Message, ex);
            }
        }

        /// <summary>
        /// Loads a folder (or the root when id is null or empty) of the current workspace into the one list.
        /// </summary>
        private void LoadList(string id)
        {
            panelMenu.Visible = true;
            listViewControl.BringToFront();
            listViewControl.IsSearchView = false;
            listViewControl.CurrentPage = 1;
            listViewControl.InitHeaderBar();
            listViewControl.InitListView(id);
            listViewControl.UpdateSyncStatusVisible(RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.My_SYNC);
            ChangeMenuBar(null);
            ShowSpaceSwitch();
            listViewControl.DoWorkStart(id);
        }

        /// <summary>
        /// Over the shared space and the recycle bins: the switch between the two lists of each, the current one checked.
        /// </summary>
        private void ShowSpaceSwitch()
        {
            WorkSpaceEnum ws = RuntimeContext.GetContext().currentWorkSpace;
            bool share = ws == WorkSpaceEnum.OTHER_SHARE || ws == WorkSpaceEnum.OTHERSHARE_SUB || ws == WorkSpaceEnum.MY_SHARE || ws == WorkSpaceEnum.MYSHARE_SUB;
            toolSpaceSwitch.Visible = share || ws == WorkSpaceEnum.RECYCLE || ws == WorkSpaceEnum.COMPANY_RECYCLE;
            tsbSpaceFirst.Text = share ? CommonConstant.OTHER_SHARE : CommonConstant.RECYCLE;
            tsbSpaceFirst.Tag = share ? WorkSpaceEnum.OTHER_SHARE : WorkSpaceEnum.RECYCLE;
            tsbSpaceSecond.Text = share ? CommonConstant.MY_SHARE : CommonConstant.COMPANY_RECYCLE;
            tsbSpaceSecond.Tag = share ? WorkSpaceEnum.MY_SHARE : WorkSpaceEnum.COMPANY_RECYCLE;
            tsbSpaceFirst.Checked = ws == WorkSpaceEnum.OTHER_SHARE || ws == WorkSpaceEnum.OTHERSHARE_SUB || ws == WorkSpaceEnum.RECYCLE;
            tsbSpaceSecond.Checked = !tsbSpaceFirst.Checked;
        }

        private void tsbSpace_Click(object sender, EventArgs e)
        {
            RuntimeContext.GetContext().currentWorkSpace = (WorkSpaceEnum)((ToolStripItem)sender).Tag;
            CloudBoxHelper.SendMessage(null, eFrom.Update_ListView);
        }

        /// <summary>
        /// A search result's own folder (a folder result) or the folder holding it (TurnToSrc), in the workspace of its owner.
        /// </summary>
        private void OpenSearchItemFolder(SearchInfo info, bool holdingFolder)
        {
            if (info == null) return;
            WorkSpaceEnum workSpace = info.ownerType == "1" ? WorkSpaceEnum.COMPANY_SUBSPACE : info.ownerType == "2" ? WorkSpaceEnum.OTHERSHARE_SUB
                : info.ownerType == "3" ? WorkSpaceEnum.MYSHARE_SUB : WorkSpaceEnum.PERSON_FILE;
            // parentIds is "/a/b/": a team's root folder first, the holding folder last.
            string[] ids = (info.parentIds ?? "").Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            RuntimeContext.GetContext().currentWorkSpace = workSpace;
            functionMenuControl.SetTsbControlChecked(workSpace == WorkSpaceEnum.COMPANY_SUBSPACE && ids.Length > 0 ? ids[0] : null);
            LoadList(holdingFolder ? (ids.Length > 0 ? ids[ids.Length - 1] : "") : info.fileId);
        }

        /// <summary>
        /// Shows the menu of the current workspace and hides the others: personal, team, shared and recent files share one.
        /// </summary>
        private Control ShowMenu()
        {
            Control current;
            switch (RuntimeContext.GetContext().currentWorkSpace)
            {
                case WorkSpaceEnum.MY_SHARE: current = menuMyShareFile; break;
                case WorkSpaceEnum.COLLECTION: current = menuMyFavorities; break;
                case WorkSpaceEnum.SHARE_LINK: current = menuShareLink; break;
                case WorkSpaceEnum.RECYCLE:
                case WorkSpaceEnum.COMPANY_RECYCLE: current = menuRecycle; break;
                case WorkSpaceEnum.My_SYNC: current = menuSyncFile; break;
                default: current = menuFile; break;
            }
            foreach (Control menu in panelMenu.Controls)
            {
                menu.Visible = menu == current;
            }
            return current;
        }

        /// <summary>
        /// The selection changed (the checked items' tags, or null): the current menu shows what they allow.
        /// </summary>
        private void ChangeMenuBar(object checkedItems)
        {
            Control menu = ShowMenu();
            if (menu == menuFile) menuFile.UpdateMenu(checkedItems);
            else if (menu == menuMyFavorities) menuMyFavorities.UpdateMenu(checkedItems);
            else if (menu == menuMyShareFile) menuMyShareFile.UpdateMenu(checkedItems);
            else if (menu == menuRecycle) menuRecycle.UpdateMenu(checkedItems);
            else if (menu == menuShareLink) menuShareLink.UpdateMenu(checkedItems);
            else menuSyncFile.UpdateMenu(checkedItems);
        }

        /// <summary>
        /// A folder was opened: its permission decides what the file menu offers with nothing selected.
        /// </summary>
        private void ChangeMenuBarByPar(CommonFileInfo parent)
        {
            if (ShowMenu() == menuFile) menuFile.UpdateMenu(parent);
        }

        /// <summary>
        /// A right click on an item: the list and the point in it.
        /// </summary>
        private void PopMenu(object args)
        {
            object[] objs = (object[])args;
            Control control = (Control)objs[0];
            System.Drawing.Point point = (System.Drawing.Point)objs[1];
            Control menu = ShowMenu();
            if (menu == menuFile) menuFile.PopMenu(control, point);
            else if (menu == menuMyFavorities) menuMyFavorities.PopMenu(control, point);
            else if (menu == menuMyShareFile) menuMyShareFile.PopMenu(control, point);
            else if (menu == menuRecycle) menuRecycle.PopMenu(control, point);
            else if (menu == menuShareLink) menuShareLink.PopMenu(control, point);
            else menuSyncFile.PopMenu(control, point);
        }

        private void MenuChangeBySync(object isHasSync)
        {
            menuSyncFile.UpdateMenu((bool)isHasSync);
        }

        /// <summary>
        /// Enter in the search box: the list shows what matches the key in the current workspace.
        /// </summary>
        private void textSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter || string.IsNullOrEmpty(textSearch.Text.Trim()))
            {
                return;
            }
            panelMenu.Visible = true;
            listViewControl.BringToFront();
            listViewControl.IsSearchView = true;
            listViewControl.CurrentPage = 1;
            listViewControl.InitHeaderBar();
            listViewControl.InitListView();
            listViewControl.DoWorkStart(textSearch.Text.Trim());
        }

        private void UpdateTransferView(object arg)
        {
            transferView.UpdateTransferView();
        }

        /// <summary>
        /// The transfer view in place of the list, on the list of the given kind.
        /// </summary>
        private void DoFileTransfer(object objectType)
        {
            transferView.ShowList((ObjectType)objectType);
            panelMenu.Visible = toolSpaceSwitch.Visible = false;
            transferView.BringToFront();
        }

        /// <summary>
        /// After login, once each: transfers left unfinished, the edit watcher, the sync folders, the sync thread and XMPP.
        /// </summary>
        private void StartServices()
        {
            // The transfers may still hold the offline state of the last session.
            NetConnectedState = true;
            UserInfoDB.Instance.CreateFileTransderTable();
            FileTransferManage.Instance.LoadFileTransferInfo();
            transferView.UpdateTransferView();
            Directory.CreateDirectory(DirectoryUtils.CLOUDBOX_TEMP);
            GUI.FileEditWatcher.FileEditWatcher.Instance.fileSystemWatcher.EnableRaisingEvents = true;
            syncThread = new SyncThread();
            xmppThread = new XmppThread(syncThread);
            SyncThread sync = syncThread;
            XmppThread xmpp = xmppThread;
            // The sync list asks the server and may ask the user, so it runs off the UI thread, before the sync thread starts.
            new Thread(() =>
            {
                try
                {
                    SyncFileModel.LoadSyncListData();
                }
                catch (Exception ex)
                {
                    log.Info(ex.Message, ex);
                }
                try
                {
                    sync.Init();
                }
                catch (Exception ex)
                {
                    log.Info(ex.Message, ex);
                }
                sync.StartSync();
                xmpp.Start();
            }) { IsBackground = true, Name = "CloudBoxStart" }.Start();
        }

        /// <summary>
        /// On logout: XMPP, the sync thread and its watchers, the sync state, the transfers and the edit watcher of this user.
        /// </summary>
        private void StopServices()
        {
            RuntimeContext context = RuntimeContext.GetContext();
            if (xmppThread != null) xmppThread.Stop();
            if (syncThread != null)
            {
                syncThread.StopSync();
                foreach (SyncFoldUnit unit in context.syncFoldUnitList)
                {
                    if (unit != null && unit.syncFoldInfo != null) syncThread.RemoveWatchRoot(unit.syncFoldInfo.LocalFoldPath);
                }
            }
            context.syncFoldUnitList = new List<SyncFoldUnit>();
            context.UpstreamQ.Clear();
            context.DownstreamQ.Clear();
            context.CurrentCommand = null;
            FileTransferManage transfers = FileTransferManage.Instance;
            transfers.PauseAllTask(true);
            transfers.PauseAllTask(false);
            transfers.UploadTaskList.Clear();
            transfers.DownloadTaskList.Clear();
            transfers.TransferTaskList.Clear();
            transfers.CompleteTaskList.Clear();
            transferView.UpdateTransferView();
            GUI.FileEditWatcher.FileEditWatcher.Instance.fileSystemWatcher.EnableRaisingEvents = false;
            GUI.FileEditWatcher.FileEditWatcher.Instance.TaskList.Clear();
        }

        private void labelUser_Click(object sender, EventArgs e)
        {
            new UserInfoDlg(this).Show(this);
        }
    }
}
