/*
 * Drives the program's dialogs as a user would. Each test builds a dialog and shows it without
 * blocking. It then fills the dialog's controls, found by name, clicks its buttons, and reads the
 * outcome back through RequestHelper's server calls or from the dialog's own lists. The static
 * constructor starts the test server before any program class is touched. Each instance logs in as
 * admin, installs a Windows Forms synchronization context and selects the personal workspace.
 * Dispose closes only the forms opened during that test. Folder and group names get a random
 * suffix so repeated runs against the same server don't clash.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CloudBox.Context;
using CloudBox.DAO;
using CloudBox.Disk.Object;
using CloudBox.GUI.Dialog;
using CloudBox.GUI.Menu;
using CloudBox.Helpers;
using CloudBox.Utils;
using Newtonsoft.Json.Linq;
using Xunit;
using static CloudBox.Tests.Ui;

namespace CloudBox.Tests
{
    /// <summary>
    /// The dialogs against the server stand-in, logged in as the seeded admin (101); 102 and 103 are other users, 11 a department.
    /// </summary>
    public class DialogTests : IDisposable
    {
        // Before any of the program's classes: its data folder is fixed on first use (under Mono, as soon as a method using it is compiled).
        static DialogTests()
        {
            TestServer.Ensure();
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this snapshot holds the forms
        /// that were already open; Dispose closes only those added since.
        /// </summary>
        private readonly List<Form> before = Application.OpenForms.Cast<Form>().ToList();

        public DialogTests()
        {
            // xUnit makes a new instance for each test, so every test starts logged in as admin
            // whatever an earlier test switched to.
            TestServer.Login("admin");
            // BackgroundWorker and other async callbacks post to the current context; without this
            // one their completions would run on pool threads instead of the thread that owns the
            // dialogs.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            RuntimeContext.GetContext().currentWorkSpace = WorkSpaceEnum.PERSON_FILE;
        }

        public void Dispose()
        {
            // ToList copies the set first, because disposing a form removes it from
            // Application.OpenForms while that collection would still be enumerated.
            foreach (Form form in Application.OpenForms.Cast<Form>().Except(before).ToList())
            {
                form.Dispose();
            }
        }

        /// <summary>Clicks OK until the dialog closes with OK (a click while its worker is busy is ignored).</summary>
        private static void Confirm(Form dlg)
        {
            // Until keeps calling the lambda, so each pass clicks once more and the loop ends at
            // the first pass where the dialog reports OK.
            Until(() => { Find<Button>(dlg, "OKBtn").PerformClick(); return dlg.DialogResult == DialogResult.OK; });
        }

        private static T Show<T>(T dlg) where T : Form
        {
            // Show returns at once, unlike ShowDialog, so the test keeps control to click, type
            // and poll while the dialog is open.
            dlg.Show();
            return dlg;
        }

        private static string NewFolder(string name)
        {
            // The empty parent id puts the folder at the personal root; six hex characters of a
            // GUID make the name unique per run, and the new id is read from the response data.
            return (string)((JObject)RequestHelper.PersonCreateFold("", name + Guid.NewGuid().ToString("N").Substring(0, 6), false).data)["id"];
        }

        private static string NewFile(string parentId)
        {
            // Every file gets the same name; each caller creates it in a fresh folder, so no name
            // clash arises.
            return (string)((JObject)RequestHelper.PersonCreateFile("文档.docx", parentId, 0).data)["id"];
        }

        private static JObject LinkConfig(string id)
        {
            // The link's stored settings sit under info in the response; the tests compare its
            // fields with what the dialog was given.
            return (JObject)((JObject)RequestHelper.LinkGetConfig(id).data)["info"];
        }

        [Fact]
        public void ShareLinkIsCreatedThenEdited()
        {
            string folder = NewFolder("链接");
            var create = Show(new DlgShareLink(new[] { folder }, true, true) { DlgType = 0 });
            Find<CheckBox>(create, "chkPassword").Checked = true;
            Find<TextBox>(create, "txtContent").Text = "说明";
            // One click is enough here, unlike Confirm: the dialog stays open to show the created
            // link, so the test waits for txtLink to appear instead of for a dialog result.
            Find<Button>(create, "OKBtn").PerformClick();
            TextBox link = Find<TextBox>(create, "txtLink");
            Until(() => link.Visible);
            // The id is the last path segment of the shown URL: a text ending in /abc gives abc.
            string linkId = link.Text.Substring(link.Text.LastIndexOf('/') + 1);
            JObject conf = LinkConfig(linkId);
            Assert.Equal("001100", (string)conf["permission"]);
            // Only the password box was checked and no password was typed, yet the stored link
            // carries a four-character read password.
            Assert.Equal(4, ((string)conf["readPassword"]).Length);

            // As the list opens it for a link row (ListViewControl1, LinkGetConf).
            var info = new ShareLinkFileInfo { id = linkId, tag = (string)conf["permission"], readPassWd = (string)conf["readPassword"],
                readDate = (string)conf["readValidDate"], url = (string)conf["url"], outLinkInfo = (string)conf["content"] };
            // DlgType 1 opens the existing link for editing, seeded with its stored fields and the
            // shared folder ids.
            var edit = Show(new DlgShareLink(info, true, true, new[] { folder }) { DlgType = 1 });
            Assert.Equal("说明", Find<TextBox>(edit, "txtContent").Text);
            Find<TextBox>(edit, "txtContent").Text = "新说明";
            // Ticking upload turns the stored permission from 001100 into 011100, as asserted
            // below.
            Find<CheckBox>(edit, "chkUpload").Checked = true;
            // Confirm retries because the edit dialog may still be busy when the first click
            // lands.
            Confirm(edit);
            conf = LinkConfig(linkId);
            Assert.Equal("新说明", (string)conf["content"]);
            Assert.Equal("011100", (string)conf["permission"]);
        }

        [Fact]
        public void ShareToUserIsSavedAndReadBack()
        {
            string folder = NewFolder("共享");
            var dlg = Show(new DlgPermission { FileId = folder, ParentPer = "111110" });
            // The role is chosen by its display text; the stored 011110 and the text read back
            // below check that this choice survives a save.
            Find<ComboBox>(dlg, "cmbPermission").SelectedItem = "编辑者";
            // UserTree's message when a user is checked.
            CloudBoxHelper.SendPerOptHandlerMsg(new UserInfo { id = "102", name = "张三", nodeType = 0, isChecked = true }, 4);
            Confirm(dlg);
            // Single also checks that the new folder has exactly one share entry, the user added
            // through the message.
            JObject entry = ((JArray)RequestHelper.ShareGetFilePermissions(folder).data).Cast<JObject>().Single();
            Assert.Equal("102", (string)entry["targetId"]);
            Assert.Equal("011110", (string)entry["permission"]);

            // A second dialog on the same folder must rebuild its rows from the server, not from
            // the first dialog.
            var again = Show(new DlgPermission { FileId = folder, ParentPer = "111110" });
            ListView rows = Find<ListView>(again, "listPermission");
            // The rows load in the background; the row for user 102 is keyed 0:102, and column 2
            // holds its role text.
            Until(() => rows.Items.ContainsKey("0:102"));
            Assert.Equal("编辑者", rows.Items["0:102"].SubItems[2].Text);
        }

        [Fact]
        public void GroupIsCreatedFromThePermissionDialog()
        {
            var dlg = Show(new DlgPermission { FileId = NewFolder("群组") });
            string name = "群组" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Registered before the click, because the group dialog runs modally and the click
            // below doesn't return until it closes.
            WhenOpen<DlgGroup>(group =>
            {
                Find<TextBox>(group, "txtGroupName").Text = name;
                // Same message and flag value as the share test, now adding user 103 to the group
                // being made.
                CloudBoxHelper.SendPerOptHandlerMsg(new UserInfo { id = "103", name = "李四", nodeType = 0, isChecked = true }, 4);
                Find<Button>(group, "OKBtn").PerformClick();
                return true;
            });
            Pump(500);   // the groups load first
            Find<Button>(dlg, "btnNewGroup").PerformClick();
            ListView groups = Find<ListView>(dlg, "listGroups");
            // The group's row text is its name; its Tag carries the GroupInfo whose id the server
            // call below needs.
            Until(() => groups.Items.Cast<ListViewItem>().Any(i => i.Text == name));
            string id = ((GroupInfo)groups.Items.Cast<ListViewItem>().First(i => i.Text == name).Tag).id;
            // The member list of the new group must begin with user 103, added while the group
            // dialog was open.
            Assert.Equal("103", (string)((JArray)RequestHelper.GroupGetAllUser(id).data)[0]["id"]);
        }

        [Fact]
        public void PropertyShowsAFoldersSize()
        {
            string folder = NewFolder("属性");
            // One file and no subfolders, so the count label is expected to report one file and
            // zero folders.
            NewFile(folder);
            var dlg = Show(new DlgProperty(folder));
            Label count = Find<Label>(dlg, "labelCount");
            // The label stays empty until the dialog's background load fills it.
            Until(() => count.Text.Length > 0);
            Assert.Equal("1 个文件，0 个文件夹", count.Text);
            Assert.DoesNotContain("（0 字节）", Find<Label>(dlg, "labelSize").Text);
        }

        [Fact]
        public void VersionIsRestored()
        {
            string file = NewFile(NewFolder("版本"));
            // The constructor takes the file id, its name, a permission string and the extension.
            var dlg = Show(new DlgHistoryVersion(file, "文档.docx", "111110", "docx"));
            ListView versions = Find<ListView>(dlg, "listVersions");
            // A newly created file has exactly one version.
            Until(() => versions.Items.Count == 1);
            versions.Items[0].Selected = true;
            Find<Button>(dlg, "btnRestore").PerformClick();
            // Restoring adds a version instead of replacing one: two rows, with the newest, V2,
            // first.
            Until(() => versions.Items.Count == 2);
            Assert.Equal("V2", versions.Items[0].Text);
        }

        [Fact]
        public void LabelIsAddedAndAnEmptyNameRefused()
        {
            string folder = NewFolder("标签");
            string file = NewFile(folder);
            var dlg = Show(new DlgCreateLabel("", new[] { file }));
            // OK with an empty name is refused in place, so the dialog stays open for the name to
            // be typed and confirmed.
            Find<Button>(dlg, "OKBtn").PerformClick();
            Assert.True(Find<Label>(dlg, "labelError").Visible);
            // The true argument makes Controls.Find search nested containers too.
            dlg.Controls.Find("txtLabelName", true)[0].Text = "重要";
            Confirm(dlg);
            // The folder holds only this file, so row 0 of its listing is the labelled file.
            JObject row = (JObject)((JObject)RequestHelper.PersonGetFileList(folder, -1, 1, null, null, false, false).data)["datas"][0];
            Assert.Equal("重要", (string)row["labelName"]);
        }

        [Fact]
        public void TeamIsCreatedEditedAndDeleted()
        {
            string name = "团队" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // DlyType 0 creates a team; DlyType 1 below opens an existing one by TeamId for
            // editing or deleting.
            var create = Show(new DlgCreateTeam { DlyType = 0 });
            Find<TextBox>(create, "txtTeamName").Text = name;
            // Registered before btnManager is clicked, since the picker is modal and blocks that
            // click until it closes.
            WhenOpen<DlgAddManager>(picker =>
            {
                // UserTree's message when a manager is picked.
                CloudBoxHelper.SendPerOptHandlerMsg(new UserInfo { id = "102", name = "张三", nodeType = 0 }, PerOptFlag.PERSONNEL);
                Find<Button>(picker, "OKBtn").PerformClick();
                return true;
            });
            Find<Button>(create, "btnManager").PerformClick();
            // The picker's choice is copied into the create dialog once the picker closes.
            Assert.Equal("张三", Find<TextBox>(create, "txtManager").Text);
            create.DepInfo = new UserInfo { id = "11", name = "研发部", nodeType = 1 };   // as DlgSelectDep sets it
            Confirm(create);
            // The team is found among the company roots by its unique name; Single fails on none
            // or on two.
            JObject team = ((JArray)RequestHelper.CompanyGetRoot(true).data).Cast<JObject>().Single(t => (string)t["libName"] == name);
            Assert.Equal("102", (string)team["managerId"]);
            Assert.Equal("11", (string)team["departId"]);

            var edit = Show(new DlgCreateTeam { DlyType = 1, TeamId = (string)team["id"] });
            TextBox teamName = Find<TextBox>(edit, "txtTeamName");
            // The edit dialog loads the team in the background; waiting for the name keeps the
            // typing below from being overwritten by that load.
            Until(() => teamName.Text == name);
            teamName.Text = name + "改";
            // The volume is stored as the totalSpace string, so 20 in the box reads back as "20".
            Find<NumericUpDown>(edit, "numVolume").Value = 20;
            Confirm(edit);
            team = (JObject)RequestHelper.CompanySingleLib((string)team["id"]).data;
            Assert.Equal(name + "改", (string)team["libName"]);
            Assert.Equal("20", (string)team["totalSpace"]);

            object deleted = null;
            // Captures who sends the DeleteTeam message on the static event; the sender is
            // compared below with the team's root folder id.
            SendOptHandler listen = (sender, msg) => { if ((eFileOpt)msg == eFileOpt.DeleteTeam) deleted = sender; };
            CloudBoxHelper.fileSend += listen;
            var delete = Show(new DlgCreateTeam { DlyType = 1, TeamId = (string)team["id"] });
            Until(() => Find<TextBox>(delete, "txtTeamName").Text.Length > 0);
            // The confirmation is found by its title; returning false leaves any other form that
            // opens alone.
            WhenOpen<Form>(box =>
            {
                if (box.Text != "八兜提示") return false;
                // Setting DialogResult on a modal form closes it as if OK had been clicked, so the
                // deletion goes on.
                box.DialogResult = DialogResult.OK;
                return true;
            });
            Find<Button>(delete, "btnDelete").PerformClick();
            Until(() => delete.DialogResult == DialogResult.OK);
            // Removed before the asserts, so a failure leaves no handler on the static event for
            // later tests.
            CloudBoxHelper.fileSend -= listen;
            Assert.Equal((string)team["fileId"], deleted);
            Assert.DoesNotContain(((JArray)RequestHelper.CompanyGetRoot(true).data).Cast<JObject>(), t => (string)t["id"] == (string)team["id"]);
        }

        [Fact]
        public void CloudFolderIsPickedForASync()
        {
            string folder = NewFolder("同步");
            // The picker tree shows names, so the folder's generated name is looked up in the root
            // listing to find its node.
            string name = (string)((JObject)RequestHelper.PersonGetFileList("", -1, 1, null, null, false, true).data)["datas"]
                .Single(f => (string)f["id"] == folder)["fileName"];
            // The constructor argument sets the direction: 1 fills txtFolder1 from the cloud tree,
            // and 0 below fills txtFolder2.
            var setting = Show(new DlgSyncSetting(1));
            // stage makes the handler expand the root only on its first pass; later passes just
            // look for the child once the expansion has loaded it.
            int stage = 0;
            WhenOpen<DlgSelectFolder>(picker =>
            {
                TreeView tree = Find<TreeView>(picker, "treeFolders");
                if (stage++ == 0) tree.Nodes[0].Expand();
                TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == name);
                if (node == null) return false;
                tree.SelectedNode = node;
                Find<Button>(picker, "OKBtn").PerformClick();
                return true;
            });
            // btnSelect1 is a GlassButton (a picture box): raise its Click as a mouse click does.
            Action<Control> click = button => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
            click(Find<Control>(setting, "btnSelect1"));
            // The cloud path shows as > followed by the folder name; the root alone therefore
            // shows just >.
            Assert.Equal(">" + name, setting.Controls.Find("txtFolder1", true)[0].Text);

            // A local folder can sync into the personal root: the root's path shows, so OK doesn't find it empty.
            var toCloud = Show(new DlgSyncSetting(0));
            WhenOpen<DlgSelectFolder>(picker =>
            {
                TreeView tree = Find<TreeView>(picker, "treeFolders");
                tree.SelectedNode = tree.Nodes[0];
                Find<Button>(picker, "OKBtn").PerformClick();
                return true;
            });
            click(Find<Control>(toCloud, "btnSelect2"));
            Assert.Equal(">", toCloud.Controls.Find("txtFolder2", true)[0].Text);
        }

        [Fact]
        public void SyncErrorsAreListed()
        {
            // A random id represents the cloud folder; parentId ties the errors to it, and the
            // menu is pointed at the same id.
            string cloudFoldId = Guid.NewGuid().ToString("N");
            // The local database as the login dialog prepares it.
            DirectoryUtils.PrepareEnvironmentForCreatingFile(DirectoryUtils.CLOUDBOX_DB_FILE);
            // CreateTable builds the local tables that SyncFileDAO writes into.
            UserInfoDB.Instance.CreateTable();
            foreach (string file in new[] { "a.txt", "b.txt" })
            {
                SyncFileDAO.InsertSynErrorInfo(new SyncErrorInfo { parentId = cloudFoldId, fileId = file, fileName = file, cloudPath = "/同步/" + file,
                    localPath = "/tmp/同步/" + file, errorTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), failMsg = "空间不足" });
            }
            var menu = new MenuSyncFile();
            // The list passed in is the row the menu opens on; the error view shows errors for
            // that row's CloudFoldId.
            menu.UpdateMenu(new List<object> { new SyncFoldInfo { CloudFoldId = cloudFoldId } });
            int rows = -1;
            // The view fills in the background; the handler waits for rows, counts them and closes
            // the view.
            WhenOpen<DlgSyncErrorView>(view =>
            {
                ListView list = Find<ListView>(view, "listErrors");
                if (list.Items.Count == 0) return false;
                rows = list.Items.Count;
                view.Close();
                return true;
            });
            // The sync row's right-click entry "同步异常记录".
            ((ToolStripItem)typeof(MenuSyncFile).GetField("toolSyncRecord", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu)).PerformClick();
            // One row for each inserted error.
            Assert.Equal(2, rows);
        }
    }
}
