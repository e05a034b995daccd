using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CloudBox.Context;
using CloudBox.DAO;
using CloudBox.Disk.Object;
using CloudBox.GUI.Controls;
using CloudBox.GUI.Controls.FileTransferControl;
using CloudBox.GUI.Dialog;
using CloudBox.GUI.MainFormControl;
using CloudBox.Helpers;
using CloudBox.Utils;
using Newtonsoft.Json.Linq;
using Xunit;
using static CloudBox.Tests.Ui;

namespace CloudBox.Tests
{
    /// <summary>
    /// Account, search, sharing, favourite, recent, team and sync jobs in the real main form against the server stand-in:
    /// the user's clicks on the main form, its function menu and the workspace menus, dialogs answered from the test. Signed in
    /// as admin (101) with lisi (103) on the other side, so the user of the sync and transfer tests keeps its own syncs and transfers;
    /// wangwu (104) sees no team.
    /// </summary>
    public class SpaceJobTests : IDisposable
    {
        // Before any of the program's classes: its data folder is fixed on first use (under Mono, as soon as a method using it is compiled).
        static SpaceJobTests()
        {
            // This runs before any instance exists, so the server and its data folder are fixed
            // before the first test method touches a program class.
            TestServer.Ensure();
        }

        /// <summary>
        /// These are the forms open before this test ran. Dispose closes only the forms opened
        /// after that, such as the main form, its dialogs and its toasts, so one test's windows
        /// cannot answer another test's lookups.
        /// </summary>
        private readonly List<Form> before = Application.OpenForms.Cast<Form>().ToList();
        private CloudBoxMainForm form;
        private ListViewControl list;

        public SpaceJobTests()
        {
            // BackgroundWorker and async continuations post back through the current
            // SynchronizationContext. With a Windows Forms context, their completions run on this
            // thread while the test pumps messages, the same way they would run in the program.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose()
        {
            // The list is copied with ToList before the loop, because disposing a form removes it
            // from Application.OpenForms while the loop is still walking it.
            foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToList()) f.Dispose();
        }

        /// <summary>
        /// Six hex characters from a fresh GUID. The server's data is kept between tests, so lists
        /// are checked with Subset or by this key rather than by exact contents.
        /// </summary>
        private static string Tag() { return Guid.NewGuid().ToString("N").Substring(0, 6); }

        /// <summary>
        /// Fails the test with the server's msg when the call did not succeed. Otherwise it returns
        /// the id field of the reply's data object.
        /// </summary>
        private static string Id(ResultResponse r)
        {
            Assert.True(r.success, r.msg);
            return CommonUtils.ObjToString(((JObject)r.data)["id"]);
        }

        private static string Upload(string parentId, string name)
        {
            // The file's content is its own name, so a later download can be checked by reading
            // the file back and comparing it with the name.
            string file = Path.Combine(TestServer.NewLocalFolder("up"), name);
            File.WriteAllText(file, name);
            return Id(RequestHelper.UploadFile(0, file, name, parentId, null));
        }

        private static void Share(string fileId, string userId)
        {
            // Shares one file or folder with one user, given by user id, using the permission
            // string below.
            Assert.True(RequestHelper.ShareCreate(new[] { new PerView { targetId = userId, type = 0, permission = "011110" } }, fileId).success);
        }

        /// <summary>As Program does: the login dialog, then the main form on the personal files.</summary>
        private void Start(string user)
        {
            // Ensure is called here as well, so the server is running before the dialog's login
            // request goes out.
            TestServer.Ensure();
            using (DlgLogin login = new DlgLogin())
            {
                login.Show();
                Field<ComboBox>(login, "comboUserName").Text = user;
                Field<TextBox>(login, "txtPassword").Text = "secret";
                Field<Button>(login, "btnOk").PerformClick();
                // Waits until the dialog reports a successful sign-in. Program opens the main form
                // only after that.
                Until(() => login.DialogResult == DialogResult.OK);
            }
            form = new CloudBoxMainForm();
            form.Show();
            list = Field<ListViewControl>(form, "listViewControl");
            // The personal file list starts loading as soon as the form opens, so nothing is
            // checked until that load ends.
            Loaded();
        }

        /// <summary>Pumps until the list's worker is done.</summary>
        private void Loaded()
        {
            BackgroundWorker worker = Field<BackgroundWorker>(list, "bgWorker");
            // Lets the queued messages run first, so a load that a click has just started is
            // already under way when IsBusy is read.
            Pump(50);
            Until(() => !worker.IsBusy);
            // One more pass of the message loop, so the worker's completion can fill the ListView
            // before the test reads it.
            Application.DoEvents();
        }

        /// <summary>Pumps until the downloads have left the transfer list, as they do a few seconds after they end.</summary>
        private static void Downloaded()
        {
            // A download that is still listed could otherwise be picked up by the next test's
            // transfer checks.
            Until(() => FileTransferManage.Instance.DownloadTaskList.Count == 0);
        }

        private ListView View { get { return Field<ListView>(list, "fileListView"); } }

        private string[] Names() { return View.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); }

        /// <summary>The sync status bar, in the pager's place below the list.</summary>
        private bool SyncBar()
        {
            Control bar = Field<SyncStatusControl>(list, "syncStatusControl");
            // The bar only counts when it is visible and sits inside the list's layout, because it
            // takes the pager's place there.
            return bar != null && bar.Visible && Field<TableLayoutPanel>(list, "tlpWhole").Contains(bar);
        }

        /// <summary>Checks (and selects) the rows of these names, as clicks on their boxes do.</summary>
        private void Pick(params string[] names)
        {
            // Rows not named are unchecked and deselected, so the selection is exactly these
            // names. Names that match no row are simply skipped.
            foreach (ListViewItem item in View.Items) item.Checked = item.Selected = names.Contains(item.Text);
            Application.DoEvents();
        }

        /// <summary>A button of the function menu on the left.</summary>
        private void Menu(string button)
        {
            // Clicks the button the way a user would, and then waits for the workspace list that
            // the click loads.
            Field<ToolStripButton>(Field<FunctionMenuControl>(form, "functionMenuControl"), button).PerformClick();
            Loaded();
        }

        /// <summary>An item of the switch above the list (我收到的/我共享的, 个人回收站/企业回收站); it shows checked then.</summary>
        private void Switch(string name)
        {
            ToolStrip strip = Field<ToolStrip>(form, "toolSpaceSwitch");
            Assert.True(strip.Visible);
            // Single fails the test if the strip has no button with this text or more than one.
            ToolStripButton item = strip.Items.OfType<ToolStripButton>().Single(i => i.Text == name);
            item.PerformClick();
            Loaded();
            // The switch marks the space it now shows as checked, so this confirms that the view
            // really changed.
            Assert.True(item.Checked);
        }

        /// <summary>A button or item of the workspace menu shown above the list.</summary>
        private void Click(string menu, string item)
        {
            object o = Field<object>(Field<Control>(form, menu), item);
            // Some workspace menus hold buttons and others hold tool-strip items. Both kinds are
            // clicked through PerformClick.
            if (o is ToolStripItem) ((ToolStripItem)o).PerformClick(); else ((Button)o).PerformClick();
        }

        /// <summary>Answers the next confirmation (MyMessageBox "请确认").</summary>
        private static void Confirm(DialogResult answer)
        {
            WhenOpen<Form>(box =>
            {
                // Returning false for any other form leaves the handler waiting for the
                // confirmation box, so an unrelated window is never answered.
                if (box.Text != "请确认") return false;
                box.DialogResult = answer;
                return true;
            });
        }

        private static string[] Toasts()
        {
            // Collects the label texts of every open tip window titled 八兜提示. The tests wait for a
            // given message to show up in them.
            return Application.OpenForms.Cast<Form>().Where(f => f.Text == "八兜提示").SelectMany(f => f.Controls.OfType<Label>()).Select(l => l.Text).ToArray();
        }

        [Fact]
        public void TheUserNameShowsTheSpaceAndChangeUserGoesBackToTheLoginForAnother()
        {
            TestServer.Login("admin");
            // An empty file is created first, and the used space is read back from the server. The
            // ratio in the user dialog must then show that amount formatted as the program formats
            // it.
            Id(RequestHelper.PersonCreateFile("space" + Tag(), "", 0));
            long used = CommonUtils.ObjToInt64(((JObject)RequestHelper.UserSpace().data)["personalUsedSpace"]);
            Start("admin");
            Raise(Field<Label>(form, "labelUser"), "OnClick", EventArgs.Empty);
            UserInfoDlg info = Application.OpenForms.OfType<UserInfoDlg>().Single();
            Label ratio = Find<Label>(info, "userRatioLabel");
            // The label reads GB|GB until the user dialog's space request has come back.
            Until(() => ratio.Text != "GB|GB");
            Assert.Equal(CommonUtils.CalculateFileSize(used.ToString()) + "|20GB", ratio.Text);
            Assert.Equal("管理员", Find<Control>(info, "userName").Text);

            Field<ToolStripButton>(info, "tsbChangeUser").PerformClick();
            Until(() => form.IsDisposed);
            // Relogin is what tells Program to show the login dialog again instead of exiting.
            Assert.True(form.Relogin);
            // Program shows the login again; another user signs in and gets a main form, and transfer tables, of their own.
            Start("lisi");
            Assert.Equal("李四", Field<Label>(form, "labelUser").Text);
            // Transfer records go into a table named after the signed-in user's id, here lisi's
            // 103.
            Assert.Equal("FileTransferInfo103", FileTransferDAO.TABLE_FILETRANSFER_INFO);
            form.Close();
        }

        [Fact]
        public void SearchFindsByPartOfTheNameAndItsMenuOpensDownloadsAndGoesToTheSource()
        {
            string key = Tag(), outer = "搜" + key, file = "报告" + key + ".txt";
            TestServer.Login("admin");
            string folder = Id(RequestHelper.PersonCreateFold("", outer, false));
            Upload(Id(RequestHelper.PersonCreateFold(folder, "内", false)), file);
            Start("admin");
            Control box = Field<Control>(form, "textSearch");
            Action search = () => { Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Enter)); Loaded(); };
            // A search text made only of spaces starts no search, so the list stays in its
            // ordinary view.
            box.Text = " ";
            search();
            Assert.False(list.IsSearchView);

            box.Text = key;
            search();
            Assert.True(list.IsSearchView);
            // The key appears in both the outer folder's name and the name of the file two levels
            // down. Search finds both, which shows that it matches part of a name at any depth.
            Assert.Equal(new[] { file, outer }, Names().OrderBy(n => n));

            // The result menu: download the file, then go to the folder holding it.
            ListViewItem row = View.Items.Cast<ListViewItem>().Single(i => i.Text == file);
            row.Selected = true;
            // The right-click lands inside the row's bounds, which is what brings up the search
            // result menu.
            Raise(View, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, row.Bounds.X + 30, row.Bounds.Y + 5, 0));
            ContextMenuStrip menu = Field<ContextMenuStrip>(list, "menuSearch");
            Assert.True(menu.Visible);
            Assert.Equal("预览", Field<ToolStripMenuItem>(list, "actionOpen").Text);
            Assert.True(Field<ToolStripMenuItem>(list, "actionDownload").Available);
            menu.Close();
            string dir = TestServer.NewLocalFolder("search");
            // The folder answer is registered before the click that asks for it.
            WhenFolderAsked(dir);
            Field<ToolStripMenuItem>(list, "actionDownload").PerformClick();
            Until(() => File.Exists(Path.Combine(dir, file)));
            Downloaded();
            Field<ToolStripMenuItem>(list, "actionToSource").PerformClick();
            Loaded();
            Assert.False(list.IsSearchView);
            // Going to the source opens the folder 内 that holds the file, so only the file is
            // listed there.
            Assert.Equal(new[] { file }, Names());

            // Opening a folder found lists it.
            search();
            View.Items.Cast<ListViewItem>().Single(i => i.Text == outer).Selected = true;
            Field<ToolStripMenuItem>(list, "actionOpen").PerformClick();
            Loaded();
            Assert.Equal(new[] { "内" }, Names());
            Assert.Equal(WorkSpaceEnum.PERSON_FILE, RuntimeContext.GetContext().currentWorkSpace);
        }

        [Fact]
        public void MySharesAreDownloadedAndStoppedAndSharesWithMeAreLeft()
        {
            string key = Tag();
            string[] mine = { "我的甲" + key, "我的乙" + key }, theirs = { "他的甲" + key, "他的乙" + key };
            TestServer.Login("admin");
            string[] mineIds = mine.Select(name => Id(RequestHelper.PersonCreateFold("", name, false))).ToArray();
            Upload(mineIds[0], "a.txt");
            // Both of admin's folders are shared with lisi (103). After that, lisi shares two
            // folders of its own with admin (101).
            foreach (string id in mineIds) Share(id, "103");
            TestServer.Login("lisi");
            foreach (string name in theirs) Share(Id(RequestHelper.PersonCreateFold("", name, false)), "101");
            Start("admin");

            Menu("tsbShareFile");
            Switch("我共享的");
            Assert.Subset(new HashSet<string>(Names()), new HashSet<string>(mine));
            string dir = TestServer.NewLocalFolder("down");
            Pick(mine[0]);
            WhenFolderAsked(dir);
            Click("menuMyShareFile", "btnDownload");
            // Downloading a folder recreates it under the chosen folder, together with the file
            // inside it.
            Until(() => File.Exists(Path.Combine(dir, mine[0], "a.txt")));
            Downloaded();
            Pick(mine);
            Click("menuMyShareFile", "btnCancelShare");
            Loaded();
            // Cancelling reloads the list, so the test waits until none of the cancelled shares
            // are shown any more.
            Until(() => !Names().Intersect(mine).Any());

            Switch("我收到的");
            Assert.Subset(new HashSet<string>(Names()), new HashSet<string>(theirs));
            Pick(theirs);
            // In the received view the delete button reads 退出共享, because there it leaves the share
            // instead of deleting the folder.
            Assert.Equal("退出共享", Field<Control>(Field<Control>(form, "menuFile"), "btnDelete").Text);
            Click("menuFile", "btnDelete");
            Until(() => !Names().Intersect(theirs).Any());
        }

        [Fact]
        public void TheTeamBinIsOpenedByTheSwitchRestoresAndIsEmptiedAlone()
        {
            string key = Tag(), mine = "个回" + key + ".docx";
            string[] names = { "团回甲" + key + ".docx", "团回乙" + key + ".docx" };
            TestServer.Login("admin");
            // The team's data includes fileId, which is the team's root folder. The two files are
            // created there and then deleted into the team bin.
            string root = (string)((JObject)RequestHelper.CompanyCreate("回收团" + key, "101", "10", 0, "11").data)["fileId"];
            Assert.True(RequestHelper.CompanyDeleteFile(names.Select(n => Id(RequestHelper.CompanyCreateFile(n, root, 0))).ToArray(), false).success);
            Assert.True(RequestHelper.PersonDeleteFile(new[] { Id(RequestHelper.PersonCreateFile(mine, "", 0)) }, false).success);
            Start("admin");
            Menu("tsbRecycleBin");
            Switch("企业回收站");
            Assert.Subset(new HashSet<string>(Names()), new HashSet<string>(names));
            Pick(names[0]);
            Confirm(DialogResult.OK);
            Click("menuRecycle", "btnRecoveryFile");
            Until(() => !Names().Contains(names[0]));
            // After the restore, the team root lists exactly the restored file and not the one
            // still in the bin.
            JToken restored = ((JObject)RequestHelper.CompanyGetList(root, -1, 1, null, null, false, false).data)["datas"];
            Assert.Equal(new[] { names[0] }, restored.Select(j => (string)j["fileName"]));

            Confirm(DialogResult.OK);
            Click("menuRecycle", "btnClearAll");
            // Emptying the team bin must leave the personal bin alone, and the switch back to
            // 个人回收站 checks that.
            Until(() => View.Items.Count == 0);
            Switch("个人回收站");
            Assert.Contains(mine, Names());
        }

        [Fact]
        public void LinksAreEditedAndCancelledAfterTheConfirmation()
        {
            string key = Tag();
            string[] names = { "链甲" + key, "链乙" + key };
            TestServer.Login("admin");
            foreach (string name in names)
            {
                string id = Id(RequestHelper.PersonCreateFold("", name, false));
                // Each folder gets a link that expires in seven days. The edit below then moves it
                // to noon, thirty days from today.
                Assert.True(RequestHelper.LinkCreate("000100", new[] { id }, DateTime.Now.AddDays(7), "", "").success);
            }
            Start("admin");
            Menu("tsbShareLink");
            // An edited link's row shows its new expiry and note at once.
            DateTime expiry = DateTime.Today.AddDays(30).AddHours(12);
            Pick(names[0]);
            WhenOpen<DlgShareLink>(dlg =>
            {
                Find<DateTimePicker>(dlg, "dtpValid").Value = expiry;
                Find<TextBox>(dlg, "txtContent").Text = "note" + key;
                Find<Button>(dlg, "OKBtn").PerformClick();
                return true;
            });
            Click("menuShareLink", "btnEditShare");
            // The third column shows the expiry as yyyy-MM-dd HH:mm:ss. The new note is read from
            // the ShareLinkFileInfo held in the row's Tag.
            Until(() => View.Items.Cast<ListViewItem>().Any(i => i.Text == names[0] && i.SubItems[2].Text == expiry.ToString("yyyy-MM-dd HH:mm:ss")
                && ((ShareLinkFileInfo)i.Tag).outLinkInfo == "note" + key));
            Pick(names);
            Confirm(DialogResult.Cancel);
            Click("menuShareLink", "btnCancelShare");
            // If the cancellation were not refused, the list would have this long to drop the
            // rows. The rows must still be listed after it.
            Pump(500);
            Assert.Subset(new HashSet<string>(Names()), new HashSet<string>(names));
            Confirm(DialogResult.OK);
            Click("menuShareLink", "btnCancelShare");
            Until(() => !Names().Intersect(names).Any());
        }

        [Fact]
        public void FavouritesAreAddedOpenedAndCancelled()
        {
            string key = Tag(), folder = "收藏夹" + key, file = "收藏" + key + ".docx", gone = "已删夹" + key;
            TestServer.Login("admin");
            // The favourite folder sits inside another folder and holds 里面. Opening it must show
            // those contents in the personal workspace, not in the favourites list.
            string folderId = Id(RequestHelper.PersonCreateFold(Id(RequestHelper.PersonCreateFold("", "上层" + key, false)), folder, false));
            Id(RequestHelper.PersonCreateFold(folderId, "里面", false));
            Assert.True(RequestHelper.CollectionCreate(new[] { folderId }).success);
            Id(RequestHelper.PersonCreateFile(file, "", 0));
            string goneId = Id(RequestHelper.PersonCreateFold("", gone, false));
            Start("admin");
            Pick(file, gone);
            Click("menuFile", "btnFavorite");
            // Adding favourites shows 操作成功！ in a tip window, and the test waits for that message.
            Until(() => Toasts().Contains("操作成功！"));
            Menu("tsbMyFavorities");
            Assert.Subset(new HashSet<string>(Names()), new HashSet<string> { folder, file, gone });

            // Opening a favourite folder jumps to it in its own workspace; one deleted meanwhile is refused.
            Assert.True(RequestHelper.PersonDeleteFile(new[] { goneId }, false).success);
            Pick(gone);
            Raise(View, "OnDoubleClick", EventArgs.Empty);
            Until(() => Toasts().Contains("文件不存在或已被删除"));
            Pick(folder);
            Raise(View, "OnDoubleClick", EventArgs.Empty);
            Until(() => RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.PERSON_FILE);
            Loaded();
            Assert.Equal(new[] { "里面" }, Names());
            Assert.True(Field<ToolStripButton>(Field<FunctionMenuControl>(form, "functionMenuControl"), "tsbPersonalFile").Checked);

            Menu("tsbMyFavorities");
            // Once it has been deleted, the folder no longer appears in the reloaded favourites
            // list.
            Assert.DoesNotContain(gone, Names());
            // 分享链接 from a favourite's menu takes the selected row: a row that is checked only asks for no link.
            bool asked = false;
            WhenOpen<DlgShareLink>(d => { asked = true; d.Close(); return true; });
            Pick(file);
            // The row stays checked but is no longer selected, so 分享链接 finds no row to act on and
            // opens no link dialog.
            View.SelectedItems.Clear();
            Click("menuMyFavorities", "toolSharelink");
            Pump(300);
            Assert.False(asked);
            Pick(file);
            Click("menuMyFavorities", "toolSharelink");
            Until(() => asked);
            Pick(folder, file);
            // Several favourites are cancelled at once, and both rows must leave the list.
            Click("menuMyFavorities", "btnCancel");
            Until(() => !Names().Contains(folder) && !Names().Contains(file));
        }

        [Fact]
        public void RecentItemsAreRemovedOneByOneAndClearedAll()
        {
            string key = Tag();
            string[] names = { "近甲" + key + ".docx", "近乙" + key + ".docx" };
            TestServer.Login("admin");
            foreach (string name in names) Id(RequestHelper.PersonCreateFile(name, "", 0));
            Start("admin");
            Menu("tsbRecentVisit");
            Assert.Subset(new HashSet<string>(Names()), new HashSet<string>(names));
            Pick(names[0]);
            Confirm(DialogResult.OK);
            Click("menuFile", "toolRemoveRecord");
            Until(() => !Names().Contains(names[0]));
            Assert.Contains(names[1], Names());

            // The cancelled confirmation must leave the remaining record in place. The Pump gives
            // the list time to change if it were going to.
            Confirm(DialogResult.Cancel);
            Click("menuFile", "btnClearAll");
            Pump(500);
            Assert.Contains(names[1], Names());
            Confirm(DialogResult.OK);
            Click("menuFile", "btnClearAll");
            Until(() => View.Items.Count == 0);
            // The server's own recent list, up to 100 records, must no longer mention this run's
            // files either.
            Assert.DoesNotContain(key, RequestHelper.LatestVisitGetDatas(100, 1, "ctime", "DESC").data.ToString());
        }

        [Fact]
        public void TeamsAreListedEnteredAndShowTheirActivity()
        {
            string key = Tag();
            string[] teams = { "团甲" + key, "团乙" + key };
            TestServer.Login("admin");
            string root = (string)((JObject)RequestHelper.CompanyCreate(teams[0], "101", "10", 0, "12").data)["fileId"];
            Assert.True(RequestHelper.CompanyCreate(teams[1], "101", "10", 0, "12").success);
            Id(RequestHelper.CompanyCreateFold(root, "资料", false));
            // Signed in as lisi, who sees the teams admin created, so team visibility is checked
            // from another user.
            Start("lisi");
            ToolStrip strip = Field<ToolStrip>(Field<FunctionMenuControl>(form, "functionMenuControl"), "skinToolStripFuntionMenu");
            // Team buttons are told apart from the fixed menu buttons by the TeamInfo held in
            // their Tag.
            Func<ToolStripItem[]> buttons = () => strip.Items.Cast<ToolStripItem>().Where(i => i.Tag is TeamInfo).ToArray();
            Menu("tsbEnterpriseSpace");
            Until(() => buttons().Length > 0);
            Assert.Subset(new HashSet<string>(buttons().Select(b => ((TeamInfo)b.Tag).libName)), new HashSet<string>(teams));

            buttons().Single(b => ((TeamInfo)b.Tag).libName == teams[0]).PerformClick();
            Loaded();
            Assert.Equal(WorkSpaceEnum.COMPANY_SUBSPACE, RuntimeContext.GetContext().currentWorkSpace);
            Assert.Equal(new[] { "资料" }, Names());

            // The activity panel beside a team folder, shown and hidden by its switch.
            DynamicView dynamics = Field<DynamicView>(list, "dynamicView");
            FlowObjectView flow = dynamics.Controls.OfType<FlowObjectView>().Single();
            // Creating 资料 is recorded as activity, which the panel beside the team folder loads
            // after the list does.
            Until(() => flow.DataCount() > 0);
            Assert.Contains(flow.AllDataList().OfType<DynamicObjectInfo>(), d => d.content.Contains("新建了文件夹“资料”"));
            TableLayoutPanel whole = Field<TableLayoutPanel>(list, "tlpWhole");
            Raise(Field<Panel>(list, "panelSideBarSwitch"), "OnClick", EventArgs.Empty);
            // The switch collapses the panel's column to width 0, and a second click brings it
            // back to 258.
            Assert.Equal(0, whole.ColumnStyles[1].Width);
            Raise(Field<Panel>(list, "panelSideBarSwitch"), "OnClick", EventArgs.Empty);
            Assert.Equal(258, whole.ColumnStyles[1].Width);

            Menu("tsbEnterpriseSpace");
            // A second click on the enterprise space button collapses its list of team buttons.
            Assert.Empty(buttons());
        }

        [Fact]
        public void TheAdminIconAndATeamsGearOpenTheTeamDialog()
        {
            string name = "齿轮团" + Tag();
            TestServer.Login("admin");
            string id = (string)((JObject)RequestHelper.CompanyCreate(name, "101", "10", 0, "11").data)["id"];
            Start("admin");
            FunctionMenuControl menu = Field<FunctionMenuControl>(form, "functionMenuControl");
            ToolStrip strip = Field<ToolStrip>(menu, "skinToolStripFuntionMenu");
            Menu("tsbEnterpriseSpace");
            Until(() => strip.Items.Cast<ToolStripItem>().Any(i => i.Tag is TeamInfo && ((TeamInfo)i.Tag).id == id));
            // A press on the icon drawn at the right of a button: the pointer there on the screen, the press raised on the strip.
            Func<ToolStripItem, DlgCreateTeam> press = item =>
            {
                DlgCreateTeam opened = null;
                WhenOpen<DlgCreateTeam>(dlg =>
                {
                    // An edit dialog (DlyType 1) whose name box is still empty is passed over, and
                    // the handler keeps waiting. The one it answers is cancelled, so nothing is
                    // changed.
                    if (dlg.DlyType == 1 && Find<TextBox>(dlg, "txtTeamName").Text == "") return false;
                    opened = dlg;
                    dlg.DialogResult = DialogResult.Cancel;
                    return true;
                });
                // The icon is drawn at the right of the button, 190 to the right of and 20 below
                // its top-left corner in strip coordinates. The assert stops the test if the
                // button is too narrow for that point to lie on the strip.
                System.Drawing.Point at = item.Bounds.Location + new System.Drawing.Size(190, 20);
                Assert.True(strip.ClientRectangle.Contains(at), "the icon lies outside the menu");
                // Both the real cursor and the raised mouse events are placed on the icon, so
                // whichever one the strip reads points to the same spot.
                Cursor.Position = strip.PointToScreen(at);
                Pump(100);
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0);
                Raise(strip, "OnMouseMove", e);
                Raise(strip, "OnMouseDown", e);
                Assert.NotNull(opened);
                return opened;
            };
            using (DlgCreateTeam create = press(Field<ToolStripItem>(menu, "tsbEnterpriseSpace")))
            {
                // The icon on the enterprise space button opens the dialog in create mode (0). The
                // gear of a team opens it for that team, with its id and name filled in.
                Assert.Equal(0, create.DlyType);
            }
            using (DlgCreateTeam edit = press(strip.Items.Cast<ToolStripItem>().Single(i => i.Tag is TeamInfo && ((TeamInfo)i.Tag).id == id)))
            {
                Assert.Equal(id, edit.TeamId);
                Assert.Equal(name, Find<TextBox>(edit, "txtTeamName").Text);
            }
        }

        [Fact]
        public void AnEmptyTeamListIsFetchedOnce()
        {
            CloudBoxServer.Server server = TestServer.Ensure();
            int gets = 0;
            // Called is raised on the server's thread-pool threads, so the count is kept with
            // Interlocked.
            Action<string> count = path => { if (path == "/company/get") Interlocked.Increment(ref gets); };
            // 王五's department has no team.
            Start("wangwu");
            // Subscribing only after Start means the team fetches made during sign-in and the
            // first load are not counted. Only the request from the menu click is.
            server.Called += count;
            try
            {
                Menu("tsbEnterpriseSpace");
                Pump(1000);
            }
            finally
            {
                server.Called -= count;
            }
            // With no teams to show, the list is fetched once and not requested again while the
            // test pumps.
            Assert.Equal(1, gets);
        }

        [Fact]
        public void MySyncsListTheLocalRecordsAndGoToTheirCloudFolders()
        {
            string key = Tag();
            TestServer.Login("lisi");
            // Keeps lisi's session, so requests can be sent as lisi later without signing in
            // through the form again.
            string lisi = RuntimeContext.GetContext().Cookies;
            string theirs = Id(RequestHelper.PersonCreateFold("", "同步他的" + key, false));
            Id(RequestHelper.PersonCreateFold(theirs, "他的里", false));
            Share(theirs, "101");
            TestServer.Login("admin");
            string root = (string)((JObject)RequestHelper.CompanyCreate("同步团" + key, "101", "10", 0, "11").data)["fileId"];
            Start("admin");
            string personal = Id(RequestHelper.PersonCreateFold("", "同步个人" + key, false));
            Id(RequestHelper.PersonCreateFold(personal, "个人里", false));
            string team = Id(RequestHelper.CompanyCreateFold(root, "同步团队" + key, false));
            Id(RequestHelper.CompanyCreateFold(team, "团队里", false));
            string gone = Id(RequestHelper.PersonCreateFold("", "同步已删" + key, false));
            var syncs = new List<SyncFoldInfo>();
            // Each tuple is (cloud folder, OwnerType, SyncType). Owners 0, 1 and 2 open the
            // personal space, a team space and the space shared with me. SyncType 0 is shown as
            // 双向同步 and 2 as 同步到本地.
            foreach (var s in new[] { Tuple.Create(personal, 0, 0), Tuple.Create(team, 1, 2), Tuple.Create(gone, 0, 1), Tuple.Create(theirs, 2, 0) })
            {
                string local = TestServer.NewLocalFolder("sync");
                JObject j = (JObject)RequestHelper.SyncCreate(s.Item1, s.Item2.ToString(), CommonUtils.GetMachineId(), local).data;
                var info = new SyncFoldInfo { Id = (string)j["id"], UserId = "101", ParentIds = (string)j["cloudFoldPath"], CloudFoldId = s.Item1,
                    CloudFoldPath = "/" + key + syncs.Count, LocalFoldPath = local, FoldName = "夹" + key + syncs.Count, OwnerType = s.Item2, SyncType = s.Item3 };
                // Exactly one local sync record must be written for each folder, because 我的同步
                // lists the records held on this machine.
                Assert.Equal(1, SyncFileDAO.InsertSynInfo(info));
                syncs.Add(info);
            }
            // A sync the server has but this machine has no record of is not listed.
            string serverOnly = (string)((JObject)RequestHelper.SyncCreate(personal, "0", CommonUtils.GetMachineId(), "/nowhere").data)["id"];
            Assert.True(RequestHelper.PersonDeleteFile(new[] { gone }, false).success);
            // IsHasSync is saved and restored in the finally block, so this test's sync state does
            // not carry over to the tests after it.
            bool hadSync = RuntimeContext.GetContext().IsHasSync;
            try
            {
                // After a start the sync engine's first report (SyncFoldUnit.NotifySyncStatusChange) comes while the personal
                // files show: the status bar shows in 我的同步 only.
                CloudBoxHelper.SendFileOptMsg(new string[] { "2", "同步完成" }, eFileOpt.UpdateSyncStatus);
                Assert.False(SyncBar());
                Menu("tsbMysync");
                Assert.True(SyncBar());
                Assert.Equal(syncs.Select(s => s.FoldName), Names().Where(n => n.Contains(key)));
                // After the name, the row shows the recorded cloud path and the sync type's text.
                Assert.Equal(new[] { "/" + key + "0", "双向同步" }, View.Items[Array.IndexOf(Names(), syncs[0].FoldName)].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(c => c.Text));
                Assert.Equal("同步到本地", View.Items[Array.IndexOf(Names(), syncs[1].FoldName)].SubItems[2].Text);

                Pick(syncs[0].FoldName);
                Click("menuSyncFile", "toolOpenWebFolder");
                Loaded();
                Assert.Equal(WorkSpaceEnum.PERSON_FILE, RuntimeContext.GetContext().currentWorkSpace);
                Assert.Equal(new[] { "个人里" }, Names());
                Assert.False(SyncBar());
                // Leaving 我的同步 gives the layout's fourth row back to the pager at a height of 40.
                Assert.Equal(40, Field<TableLayoutPanel>(list, "tlpWhole").RowStyles[3].Height);   // the pager's row again

                Menu("tsbMysync");
                Pick(syncs[1].FoldName);
                Click("menuSyncFile", "toolOpenWebFolder");
                Loaded();
                Assert.Equal(WorkSpaceEnum.COMPANY_SUBSPACE, RuntimeContext.GetContext().currentWorkSpace);
                Assert.Equal(new[] { "团队里" }, Names());

                Menu("tsbMysync");
                Pick(syncs[2].FoldName);
                Click("menuSyncFile", "toolOpenWebFolder");
                Until(() => Toasts().Contains("同步文件夹不存在！"));
                // When the folder is refused, the view stays in 我的同步 instead of moving to another
                // workspace.
                Assert.Equal(WorkSpaceEnum.My_SYNC, RuntimeContext.GetContext().currentWorkSpace);

                // A folder shared with me is refused while its share is off, and opened in the shared space once it is back.
                string mine = RuntimeContext.GetContext().Cookies;
                // The share is removed as lisi, its owner. Admin's session is put back right
                // after, so the form keeps acting as admin.
                RuntimeContext.GetContext().Cookies = lisi;
                Assert.True(RequestHelper.ShareDeleteShare(new[] { theirs }).success);
                RuntimeContext.GetContext().Cookies = mine;
                // Earlier tip windows are closed first, so the wait below can only be satisfied by
                // the new refusal.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Text == "八兜提示").ToList()) box.Dispose();
                Pick(syncs[3].FoldName);
                Click("menuSyncFile", "toolOpenWebFolder");
                Until(() => Toasts().Contains("同步文件夹不存在！"));
                RuntimeContext.GetContext().Cookies = lisi;
                Share(theirs, "101");
                RuntimeContext.GetContext().Cookies = mine;
                // The row is still picked from the refused attempt, so the same click is repeated
                // now that the share is back.
                Click("menuSyncFile", "toolOpenWebFolder");
                Loaded();
                Assert.Equal(WorkSpaceEnum.OTHERSHARE_SUB, RuntimeContext.GetContext().currentWorkSpace);
                Assert.Equal(new[] { "他的里" }, Names());
            }
            finally
            {
                RuntimeContext.GetContext().IsHasSync = hadSync;
                // The records are removed on both sides, including the sync known only to the
                // server, so later runs list none of them.
                RequestHelper.SyncDeleteForIds(syncs.Select(s => s.Id).Concat(new[] { serverOnly }).ToArray());
                syncs.ForEach(s => SyncFileDAO.DeleteSynInfo(s));
            }
        }

        [Fact]
        public void FavouriteRecentAndSharedFoldersAreDownloaded()
        {
            string key = Tag(), shared = "共享下" + key, fav = "收下" + key + ".txt";
            TestServer.Login("lisi");
            string sharedId = Id(RequestHelper.PersonCreateFold("", shared, false));
            Upload(sharedId, "a.txt");
            Upload(Id(RequestHelper.PersonCreateFold(sharedId, "sub", false)), "b.txt");
            Share(sharedId, "101");
            TestServer.Login("admin");
            string favFileId = Upload("", fav);
            Assert.True(RequestHelper.CollectionCreate(new[] { favFileId, sharedId }).success);
            Start("admin");
            Func<string, string, string> download = (menu, name) =>
            {
                string dir = TestServer.NewLocalFolder("down");
                Pick(name);
                WhenFolderAsked(dir);
                Click(menu, "btnDownload");
                return dir;
            };

            // A favourite is checked where it is now; a folder shared with me is walked down.
            Menu("tsbMyFavorities");
            string one = download("menuMyFavorities", fav);
            Until(() => File.Exists(Path.Combine(one, fav)));
            // The content equals the name, as Upload wrote it, which shows this is the uploaded
            // file and not an empty one.
            Assert.Equal(fav, File.ReadAllText(Path.Combine(one, fav)));
            string folder = download("menuMyFavorities", shared);
            // A shared folder is downloaded with its whole tree, including the file in its
            // subfolder.
            Until(() => File.Exists(Path.Combine(folder, shared, "sub", "b.txt")) && File.Exists(Path.Combine(folder, shared, "a.txt")));

            Menu("tsbRecentVisit");
            string recent = download("menuFile", fav);
            Until(() => File.Exists(Path.Combine(recent, fav)));
            // A recent file deleted meanwhile is refused before the folder is asked for.
            Assert.True(RequestHelper.PersonDeleteFile(new[] { favFileId }, false).success);
            Pick(fav);
            Click("menuFile", "btnDownload");
            Until(() => Toasts().Contains("文件不存在或已被删除"));
            Pump(300);
            // The refusal happens before any folder is asked for, so no folder browser window ever
            // opens.
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Text == "Browse For Folder");

            Menu("tsbShareFile");
            string whole = download("menuFile", shared);
            Until(() => File.Exists(Path.Combine(whole, shared, "sub", "b.txt")) && File.Exists(Path.Combine(whole, shared, "a.txt")));
            // The content shows that lisi's uploaded file arrived, and not only an empty file with
            // its name.
            Assert.Equal("a.txt", File.ReadAllText(Path.Combine(whole, shared, "a.txt")));
            Downloaded();
        }
    }
}
