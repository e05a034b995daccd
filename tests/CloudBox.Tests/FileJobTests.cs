/*
 * Runs file operations end to end through the real list control. Each test hosts a ListViewControl
 * in a form and loads a folder into it as the main form does. It then checks items, sends the
 * menu's operation message and answers the dialogs and confirmations that follow, using WhenOpen
 * handlers and timers. Finally it checks the result on the server through RequestHelper. The first
 * instance creates fixtures kept in static fields: a team made by admin and a folder that another
 * user shares with user 102, as whom every test then acts. Each instance points the static
 * fileSend delegate at its own list only; Dispose restores the earlier handlers, disposes its
 * timers and closes the forms it opened.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CloudBox.Context;
using CloudBox.GUI.Dialog;
using CloudBox.GUI.MainFormControl;
using CloudBox.GUI.FileEditWatcher;
using CloudBox.Helpers;
using CloudBox.Utils;
using Newtonsoft.Json.Linq;
using Xunit;
using static CloudBox.Tests.Ui;

namespace CloudBox.Tests
{
    /// <summary>
    /// The file jobs as a user does them: the list hosted in a form, the menu's message (CloudBoxHelper.SendFileOptMsg), the
    /// dialogs and confirmations answered, against the server stand-in; as zhangsan (102), a member of a team made by admin
    /// (department 研发部) and given a folder by lisi (edit right).
    /// </summary>
    public class FileJobTests : IDisposable
    {
        /// <summary>
        /// Filled by the first instance and reused by later ones: the team's root folder id and
        /// name, and the shared folder's id and name.
        /// </summary>
        private static string teamRoot, teamName, sharedRoot, sharedName;
        // Before any of the program's classes: its data folder is fixed on first use (under Mono, as soon as a method using it is compiled).
        static FileJobTests()
        {
            TestServer.Ensure();
        }

        /// <summary>
        /// The private static delegate behind CloudBoxHelper's messages, reached by reflection so
        /// it can be swapped and restored.
        /// </summary>
        private static readonly FieldInfo fileSend = typeof(CloudBoxHelper).GetField("fileSend", BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// The handlers subscribed before this test; Dispose puts them back.
        /// </summary>
        private readonly object others = fileSend.GetValue(null);
        private readonly List<Form> before = Application.OpenForms.Cast<Form>().ToList();
        private readonly Form form = new Form { Width = 1000, Height = 640 };
        private readonly ListViewControl list = new ListViewControl { Dock = DockStyle.Fill };
        /// <summary>
        /// Timers started by Agree; they are disposed with the test, so none goes on answering
        /// confirmations in later tests.
        /// </summary>
        private readonly List<System.Windows.Forms.Timer> timers = new List<System.Windows.Forms.Timer>();

        public FileJobTests()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // Gives the program's logging a basic console configuration.
            log4net.Config.BasicConfigurator.Configure();
            // Fixtures are made only once per process; a null teamRoot means none exist yet.
            if (teamRoot == null)
            {
                TestServer.Login("admin");
                // Admin creates the team with user 101 as manager and department 11; its fileId is
                // the root folder that team-space folders are later made in.
                JObject team = (JObject)RequestHelper.CompanyCreate(teamName = Unique("团队"), "101", "10", 0, "11").data;
                teamRoot = (string)team["fileId"];
                TestServer.Login("lisi");
                sharedRoot = NewFolder(RequestHelper.PersonCreateFold("", sharedName = Unique("给张三"), false));
                // The sharing user gives user 102 the permission 011110 on the new folder.
                Assert.True(RequestHelper.ShareCreate(new[] { new PerView { targetId = "102", type = 0, permission = "011110" } }, sharedRoot).success);
            }
            // Every test body runs as user 102.
            TestServer.Login("zhangsan");
            // As the main form starts the services: the temp folder exists before the edit watcher is made.
            Directory.CreateDirectory(DirectoryUtils.CLOUDBOX_TEMP);
            // Only this list hears the messages: lists of other tests (or a closed main form) stay subscribed.
            fileSend.SetValue(null, Delegate.CreateDelegate(typeof(SendOptHandler), list, "ReceiveParam"));
            form.Controls.Add(list);
            form.Show();
        }

        public void Dispose()
        {
            // Restores the delegate as it was before the constructor replaced it.
            fileSend.SetValue(null, others);
            timers.ForEach(t => t.Dispose());
            foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToList()) f.Dispose();
            form.Dispose();
        }

        private static string NewFolder(ResultResponse r)
        {
            Assert.True(r.success, r.msg);
            return (string)((JObject)r.data)["id"];
        }

        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        /// <summary>A new folder at the personal root, in the team or in the shared folder.</summary>
        private static string Folder(WorkSpaceEnum ws, string name = null)
        {
            name = name ?? Unique("job");
            // Any workspace other than the team or the shared one falls through to a new folder at
            // the personal root.
            return NewFolder(ws == WorkSpaceEnum.COMPANY_SUBSPACE ? RequestHelper.CompanyCreateFold(teamRoot, name, false)
                : ws == WorkSpaceEnum.OTHERSHARE_SUB ? RequestHelper.ShareCreateFold(sharedRoot, name, false) : RequestHelper.PersonCreateFold("", name, false));
        }

        /// <summary>As the main form loads a folder of a workspace (LoadList) or a search (then folderId is the key), waiting for the list's worker.</summary>
        private ListView Open(WorkSpaceEnum ws, string folderId)
        {
            // The list chooses its columns and server calls from the current workspace, so that
            // has to be set before loading.
            RuntimeContext.GetContext().currentWorkSpace = ws;
            // Back to the first page, so paging left over from an earlier load doesn't carry into
            // this one.
            list.CurrentPage = 1;
            list.InitHeaderBar();
            // A search view is initialised without a folder, while DoWorkStart still gets folderId
            // as the search key.
            list.InitListView(list.IsSearchView ? null : folderId);
            list.DoWorkStart(folderId);
            BackgroundWorker worker = Ui.Field<BackgroundWorker>(list, "bgWorker");
            // The list's worker is private; once it is idle, the load's data has arrived.
            Until(() => !worker.IsBusy);
            // DoEvents handles messages the finished load left queued, so the view is current when
            // it is returned.
            Application.DoEvents();
            return Ui.Field<ListView>(list, "fileListView");
        }

        /// <summary>
        /// Read by reflection on every use, so it always gives the list's current ListView.
        /// </summary>
        private ListView View { get { return Ui.Field<ListView>(list, "fileListView"); } }

        private string[] Names()
        {
            // Sorted, so comparisons don't depend on the list's display order.
            return View.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(s => s).ToArray();
        }

        /// <summary>Checks (and selects) the items of these names, as clicks on their boxes do.</summary>
        private void Pick(params string[] names)
        {
            // Items not named are unchecked and deselected; Pick with no names clears the
            // selection.
            foreach (ListViewItem item in View.Items) item.Checked = item.Selected = names.Contains(item.Text);
        }

        private static void Send(object arg, eFileOpt opt)
        {
            // The same static call the menu makes; only this test's list hears it, because of the
            // delegate set in the constructor.
            CloudBoxHelper.SendFileOptMsg(arg, opt);
        }

        /// <summary>Types the name in DlgNewFile (new or rename) once it runs modal and clicks OK.</summary>
        private static void NameIt(string name)
        {
            // Must be set up before the Send that opens the dialog, because the dialog runs
            // modally and the Send doesn't return until it closes.
            WhenOpen<DlgNewFile>(dlg =>
            {
                Find<Control>(dlg, "txtFileName").Text = name;
                Find<Button>(dlg, "OKBtn").PerformClick();
                return true;
            });
        }

        /// <summary>Types a name already taken in DlgNewFile and cancels it once it shows the server's refusal.</summary>
        private static void NameTaken(string name, List<string> refusals)
        {
            // sent keeps the name from being typed and submitted again on later passes, while the
            // handler waits for the refusal to show.
            bool sent = false;
            WhenOpen<DlgNewFile>(dlg =>
            {
                Label error = Find<Label>(dlg, "labelError");
                if (!sent)
                {
                    Find<Control>(dlg, "txtFileName").Text = name;
                    Find<Button>(dlg, "OKBtn").PerformClick();
                    sent = true;
                }
                if (!error.Visible) return false;
                refusals.Add(error.Text);
                // Cancel closes the dialog, so the item keeps its old name.
                dlg.DialogResult = DialogResult.Cancel;
                return true;
            });
        }

        private static string NewFile(WorkSpaceEnum ws, string parentId, string name)
        {
            // Chooses the creation call by workspace, the same way Folder does, and returns the
            // new file's id.
            return NewFolder(ws == WorkSpaceEnum.COMPANY_SUBSPACE ? RequestHelper.CompanyCreateFile(name, parentId, 0)
                : ws == WorkSpaceEnum.OTHERSHARE_SUB ? RequestHelper.ShareCreateFile(name, parentId, 0) : RequestHelper.PersonCreateFile(name, parentId, 0));
        }

        /// <summary>
        /// In DlgMoveCopyFile: opens the tab, double-clicks down the path of folder names, selects the last and clicks OK. A refusal
        /// (a toast over the dialog) is added to refusals and the dialog cancelled.
        /// </summary>
        private static void Target(string tab, string[] path, List<string> refusals = null)
        {
            bool sent = false;
            WhenOpen<DlgMoveCopyFile>(dlg =>
            {
                // After OK has been clicked, later passes only wait for a toast over this dialog.
                if (sent)
                {
                    string[] toasts = Toasts(dlg);
                    if (toasts.Length == 0) return false;
                    refusals.AddRange(toasts);
                    dlg.DialogResult = DialogResult.Cancel;
                    return true;
                }
                // labelPer is never clicked; any other tab is clicked once, and its Tag records
                // that the click was made on an earlier pass.
                if (tab != "labelPer" && !true.Equals(Find<Control>(dlg, tab).Tag))
                {
                    Raise(Find<Control>(dlg, tab), "OnClick", EventArgs.Empty);
                    Find<Control>(dlg, tab).Tag = true;
                }
                // Exactly one of the three trees is visible: the one for the open tab.
                TreeView tree = new[] { "treeViewPer", "treeViewCom", "treeViewShare" }.Select(n => Find<TreeView>(dlg, n)).Single(t => t.Visible);
                TreeNodeCollection level = tree.Nodes;
                for (int i = 0; i < path.Length; i++)
                {
                    TreeNode node = level.Cast<TreeNode>().FirstOrDefault(n => n.Text == path[i]);
                    if (node == null) return false;
                    tree.SelectedNode = node;
                    if (i == path.Length - 1) break;
                    // A folder whose children haven't loaded gets a double-click to load them;
                    // returning false lets a later pass walk the path again from the top.
                    if (node.Nodes.Count == 0)
                    {
                        Raise(tree, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
                        return false;
                    }
                    level = node.Nodes;
                }
                // With a path such as team name then folder name in the company tab, the walk
                // selects the team, loads it, selects the folder and reaches this click.
                Find<Button>(dlg, "btnOK").PerformClick();
                // Without a refusals list the move is expected to succeed and the handler is done;
                // with one, it stays registered to catch the toast.
                sent = refusals != null;
                return !sent;
            });
        }

        private static string[] Kids(ResultResponse r)
        {
            // The sorted names of the items in a list response, failing with the server's message
            // if the call failed.
            Assert.True(r.success, r.msg);
            return ((JArray)((JObject)r.data)["datas"]).Select(j => (string)j["fileName"]).OrderBy(n => n).ToArray();
        }

        /// <summary>Answers the next confirmation (MyMessageBox "请确认") with OK, or counts and cancels each one.</summary>
        private void Agree(List<string> asked = null)
        {
            // A UI timer keeps ticking inside the modal box's message loop, so it can answer a box
            // that opens while the test is blocked inside Send.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timers.Add(timer);
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "请确认" && f.Modal);
                if (box == null) return;
                // Setting DialogResult closes the modal box with that answer.
                box.DialogResult = asked == null ? DialogResult.OK : DialogResult.Cancel;
                // When answering OK the timer stops after one box; when counting, it keeps
                // cancelling every box until Dispose.
                if (asked == null) timer.Dispose(); else asked.Add(box.Controls.OfType<Label>().Single().Text);
            };
            timer.Start();
        }

        private static string[] Bin(string type)
        {
            // The bin type is passed as a string; the tests read bins "0" and "1".
            return Kids(RequestHelper.RecycleGetFiles(type, null, null, 1, -1, ""));
        }

        /// <summary>The texts of the toasts (CommonUtils.ShowMessageBox) open now, or of those over owner.</summary>
        private static string[] Toasts(Form owner = null)
        {
            // A toast is a form with that title whose labels hold the message; owner narrows the
            // search to toasts shown over one dialog.
            return Application.OpenForms.Cast<Form>().Where(f => f.Text == "八兜提示" && (owner == null || f.Owner == owner)).SelectMany(f => f.Controls.OfType<Label>()).Select(l => l.Text).ToArray();
        }

        [Fact]
        public void NewFolderAndOfficeFilesAreCreatedInPersonalTeamAndSharedFolders()
        {
            foreach (WorkSpaceEnum ws in new[] { WorkSpaceEnum.PERSON_FILE, WorkSpaceEnum.COMPANY_SUBSPACE, WorkSpaceEnum.OTHERSHARE_SUB })
            {
                string folder = Folder(ws);
                Open(ws, folder);
                string[] names = { "夹", "文档", "演示", "表格" };
                // The type goes as the NewFile argument; the expected names show that 0 makes a
                // folder and 1 to 3 make docx, pptx and xlsx files, with the extension added to
                // the typed name.
                for (int type = 0; type < 4; type++)
                {
                    NameIt(names[type]);
                    Send(type, eFileOpt.NewFile);
                    // Waits for each new row before the next dialog is set up.
                    Until(() => View.Items.Count == type + 1);
                }
                Assert.Equal(new[] { "夹", "文档.docx", "演示.pptx", "表格.xlsx" }.OrderBy(s => s), Names());
            }
        }

        [Fact]
        public void RenameInPersonalTeamAndRecentItemsAndANameAlreadyTakenIsRefused()
        {
            var refusals = new List<string>();
            foreach (WorkSpaceEnum ws in new[] { WorkSpaceEnum.PERSON_FILE, WorkSpaceEnum.COMPANY_SUBSPACE })
            {
                string folder = Folder(ws);
                NewFile(ws, folder, "甲.docx");
                NewFile(ws, folder, "乙.docx");
                NewFolder(ws == WorkSpaceEnum.PERSON_FILE ? RequestHelper.PersonCreateFold(folder, "丙", false) : RequestHelper.CompanyCreateFold(folder, "丙", false));
                Open(ws, folder);
                Pick("甲.docx");
                // The new name is typed without its extension, and the file keeps .docx.
                NameIt("丁");
                Send(null, eFileOpt.RenameFile);
                Until(() => Names().Contains("丁.docx"));
                Pick("丙");
                NameIt("戊");
                Send(null, eFileOpt.RenameFile);
                Until(() => Names().Contains("戊"));
                Pick("丁.docx");
                // Typed without its extension, the name would clash with the existing 乙.docx, so
                // the server refuses it.
                NameTaken("乙", refusals);
                Send(null, eFileOpt.RenameFile);
                // No wait is needed: the handler cancels the modal dialog before Send returns, and
                // the names are unchanged.
                Assert.Equal(new[] { "丁.docx", "乙.docx", "戊" }, Names());
            }
            // Recent items: the file just made (a visit) is renamed through its record.
            string unique = "近" + Guid.NewGuid().ToString("N").Substring(0, 6);
            NewFile(WorkSpaceEnum.PERSON_FILE, Folder(WorkSpaceEnum.PERSON_FILE), unique + ".docx");
            // The recent-items list has no folder, so null is passed; the file created above
            // counts as a visit.
            Open(WorkSpaceEnum.LASTERVISIT, null);
            Pick(unique + ".docx");
            NameIt(unique + "改");
            Send(null, eFileOpt.RenameFile);
            Until(() => Names().Contains(unique + "改.docx"));
            // One refusal from each of the two workspaces.
            Assert.Equal(new[] { "已存在同名的文件或文件夹", "已存在同名的文件或文件夹" }, refusals);
        }

        [Fact]
        public void MoveAndCopyToPersonalTeamAndSharedFoldersAndNotIntoItself()
        {
            // All three targets get unique names, since they are found by name in the picker
            // trees.
            string source = Folder(WorkSpaceEnum.PERSON_FILE), personal = Unique("到"), team = Unique("到"), shared = Unique("到");
            string to = Folder(WorkSpaceEnum.PERSON_FILE, personal), teamTo = Folder(WorkSpaceEnum.COMPANY_SUBSPACE, team);
            string sharedTo = Folder(WorkSpaceEnum.OTHERSHARE_SUB, shared);
            NewFile(WorkSpaceEnum.PERSON_FILE, source, "甲.docx");
            NewFile(WorkSpaceEnum.PERSON_FILE, source, "乙.docx");
            string[] both = { "乙.docx", "甲.docx" };
            Open(WorkSpaceEnum.PERSON_FILE, source);
            Pick(both);
            Target("labelPer", new[] { personal });
            // Argument 0 moves and 1 copies, as the emptied source here and the unchanged list
            // below show.
            Send(0, eFileOpt.RemoveOrCopy);
            // A move leaves the source list empty and raises a success toast.
            Until(() => View.Items.Count == 0 && Toasts().Contains("移动成功"));
            Assert.Equal(both, Kids(Personal(to)));

            Open(WorkSpaceEnum.PERSON_FILE, to);
            Pick(both);
            // The company tab's path goes through the team's name to the target folder inside it.
            Target("labelCom", new[] { teamName, team });
            Send(1, eFileOpt.RemoveOrCopy);
            Assert.Equal(both, Kids(RequestHelper.CompanyGetList(teamTo, -1, 1, null, null, false, false)));
            Target("labelShare", new[] { sharedName, shared });
            Send(1, eFileOpt.RemoveOrCopy);
            Assert.Equal(both, Kids(RequestHelper.ShareGetOtherList(sharedTo, null, null, 1, -1, false, false)));
            // After two copies the source list still holds both files.
            Assert.Equal(both, Names());

            var refusals = new List<string>();
            NewFolder(RequestHelper.PersonCreateFold(to, "丙", false));
            Open(WorkSpaceEnum.PERSON_FILE, to);
            Pick("丙");
            // Choosing the moved folder itself as the target must be refused.
            Target("labelPer", new[] { personal, "丙" }, refusals);
            Send(0, eFileOpt.RemoveOrCopy);
            Assert.Equal(new[] { "不能移动或复制到自身或其子文件夹" }, refusals);
        }

        [Fact]
        public void DeleteToTheRecycleBinInPersonalTeamSharedAndRecentItemsButNotWithoutASelection()
        {
            // Separate names for the shared folder, whose deleted files land in its owner's bin;
            // the personal and team deletions reuse the same names.
            string[] mine = { Unique("删") + ".docx", Unique("删") + ".docx" }, theirs = { Unique("删") + ".docx", Unique("删") + ".docx" };
            foreach (WorkSpaceEnum ws in new[] { WorkSpaceEnum.PERSON_FILE, WorkSpaceEnum.COMPANY_SUBSPACE, WorkSpaceEnum.OTHERSHARE_SUB })
            {
                string folder = Folder(ws);
                string[] names = ws == WorkSpaceEnum.OTHERSHARE_SUB ? theirs : mine;
                // Each folder also keeps 留.docx, so exactly one row stays after the delete.
                foreach (string name in names.Concat(new[] { "留.docx" })) NewFile(ws, folder, name);
                Open(ws, folder);
                Pick(names);
                Agree();
                Send(null, eFileOpt.DeleteFile);
                // The deletion is done once only 留.docx is left and the success toast shows.
                Until(() => View.Items.Count == 1 && Toasts().Contains("操作成功！"));
            }
            string recent = Unique("近") + ".docx";
            NewFile(WorkSpaceEnum.PERSON_FILE, Folder(WorkSpaceEnum.PERSON_FILE), recent);
            Open(WorkSpaceEnum.LASTERVISIT, null);
            Pick(recent);
            Agree();
            Send(null, eFileOpt.DeleteToRecycle);
            Until(() => !Names().Contains(recent));
            var asked = new List<string>();
            Agree(asked);
            // With nothing selected, the delete must not even ask for confirmation.
            Pick();
            Send(null, eFileOpt.DeleteFile);
            // Gives a confirmation, if any, 300 ms to appear before asked is checked.
            Pump(300);
            Assert.Empty(asked);

            // Subset allows the bin to hold other tests' files too: the personal and recent
            // deletions are in bin "0", and the team deletions are checked in bin "1".
            Assert.Subset(new HashSet<string>(Bin("0")), new HashSet<string>(mine.Concat(new[] { recent })));
            Assert.Subset(new HashSet<string>(Bin("1")), new HashSet<string>(mine));
            // Files deleted from the shared folder go to its owner's bin, so that bin is read as
            // the owner.
            TestServer.Login("lisi");
            Assert.Subset(new HashSet<string>(Bin("0")), new HashSet<string>(theirs));
        }

        [Fact]
        public void TheRecycleBinRestoresDeletesForeverAndEmptiesThePersonalBin()
        {
            string folder = Folder(WorkSpaceEnum.PERSON_FILE);
            string[] names = { Unique("回") + ".docx", Unique("回") + ".docx", Unique("回") + ".docx", Unique("回") + ".docx" };
            string[] ids = names.Select(n => NewFile(WorkSpaceEnum.PERSON_FILE, folder, n)).ToArray();
            // All four files are put in the bin directly through the server, without the list.
            Assert.True(RequestHelper.PersonDeleteFile(ids, false).success);

            Open(WorkSpaceEnum.RECYCLE, null);
            Pick(names[0], names[1]);
            Agree();
            // Restore returns the files to the folder they were deleted from, which Kids below
            // checks.
            Send(null, eFileOpt.Restore);
            Until(() => !Names().Contains(names[0]));
            Assert.Equal(names.Take(2).OrderBy(n => n), Kids(Personal(folder)));
            Pick(names[2]);
            Agree();
            // Deleting inside the bin removes the file for good; names[3] must stay.
            Send(null, eFileOpt.DeleteFile);
            Until(() => !Names().Contains(names[2]));
            Assert.Contains(names[3], Names());

            Agree();
            // In the bin view this empties the whole personal bin, leaving bin "0" empty.
            Send(null, eFileOpt.DeleteToRecycle);
            Until(() => View.Items.Count == 0);
            Assert.Empty(Bin("0"));
        }

        [Fact]
        public void LockAndUnlockInTheTeamAndTheSharedFolderAndAFileLockedByAnotherIsRefused()
        {
            // Reads the row's CommonFileInfo again each time, so the lock state seen is the
            // current one.
            Func<CommonFileInfo> file = () => (CommonFileInfo)View.Items.Cast<ListViewItem>().Single(i => i.Text == "锁.docx").Tag;
            foreach (WorkSpaceEnum ws in new[] { WorkSpaceEnum.COMPANY_SUBSPACE, WorkSpaceEnum.OTHERSHARE_SUB })
            {
                string folder = Folder(ws), id = NewFile(ws, folder, "锁.docx");
                Open(ws, folder);
                Pick("锁.docx");
                // Argument 0 locks and 1 unlocks, as the lockType changes that follow show.
                Send(0, eFileOpt.LockFile);
                Until(() => file().lockType == 1);
                // Another user with rights on the file tries to rename it and gets the lock
                // refusal.
                TestServer.Login(ws == WorkSpaceEnum.COMPANY_SUBSPACE ? "admin" : "lisi");
                Assert.Equal("文件已被张三锁定", (ws == WorkSpaceEnum.COMPANY_SUBSPACE ? RequestHelper.CompanyReName("改.docx", id, false) : RequestHelper.PersonReName("改.docx", id, false)).msg);
                TestServer.Login("zhangsan");
                Pick("锁.docx");
                Send(1, eFileOpt.LockFile);
                Until(() => file().lockType == 0);
            }
            TestServer.Login("lisi");
            // The owner locks a new file in the shared folder, so user 102's attempt to lock it
            // must be refused.
            Assert.True(RequestHelper.ShareLockFile(NewFile(WorkSpaceEnum.PERSON_FILE, sharedRoot, Unique("锁") + ".docx")).success);
            TestServer.Login("zhangsan");
            Open(WorkSpaceEnum.OTHERSHARE_SUB, sharedRoot);
            Pick(Names().First(n => n.StartsWith("锁")));
            Send(0, eFileOpt.LockFile);
            Until(() => Toasts().Contains("文件已被李四锁定"));
        }

        /// <summary>A local file of size bytes uploaded to a personal folder, as the upload of job 28 sends it.</summary>
        private static string Upload(string parentId, string name, int size)
        {
            string path = Path.Combine(TestServer.NewLocalFolder("up"), name);
            // Bytes 0, 1, 2 and so on, wrapping after 255 because of the byte cast; the content
            // only needs the right length.
            File.WriteAllBytes(path, Enumerable.Range(0, size).Select(i => (byte)i).ToArray());
            // Returns the uploaded file's id from the upload response.
            return NewFolder(RequestHelper.UploadFile(0, path, name, parentId, null));
        }

        /// <summary>Where OpenFileInLocal puts the copy it opens: CLOUDBOX_TEMP\user\folder\name.</summary>
        private static string TempCopy(string folderId, string name)
        {
            // 102 is the logged-in user's id in the temp path.
            return Path.Combine(DirectoryUtils.CLOUDBOX_TEMP, "102", folderId, name);
        }

        [Fact]
        public void OpenDownloadsAPersonalOrSharedFileToTheTempFolderButNotAFileOver20MB()
        {
            foreach (WorkSpaceEnum ws in new[] { WorkSpaceEnum.PERSON_FILE, WorkSpaceEnum.OTHERSHARE_SUB })
            {
                string folder = Folder(ws);
                NewFile(ws, folder, "文.docx");
                Open(ws, folder);
                Pick("文.docx");
                Send(null, eFileOpt.OpenFileOrFolder);
                Until(() => File.Exists(TempCopy(folder, "文.docx")));
            }
            string big = Folder(WorkSpaceEnum.PERSON_FILE);
            // 20 × 1024 × 1024 + 1 = 20,971,521 bytes, one byte over the size that opening allows.
            Upload(big, "大.bin", 20 * 1024 * 1024 + 1);
            Open(WorkSpaceEnum.PERSON_FILE, big);
            Pick("大.bin");
            Send(null, eFileOpt.OpenFileOrFolder);
            Until(() => Toasts().Contains("文件大小超出限制,请下载到本地再打开！"));
        }

        [Fact]
        public void AnOpenedFileEditedAfterTheFirstCheckIsUploadedBack()
        {
            // The edit watcher as the main form starts it (one closed earlier stopped it and dropped its tasks), its 10 s check
            // run every half second here; with no main form the upload's message goes over the open forms.
            FileEditWatcher watcher = FileEditWatcher.Instance;
            // The private timer behind the watcher's periodic check; the test shortens its
            // interval and puts it back in finally.
            System.Timers.Timer check = Ui.Field<System.Timers.Timer>(watcher, "checkTimer");
            bool watching = watcher.fileSystemWatcher.EnableRaisingEvents;
            CloudBoxMainForm mainForm = RuntimeContext.GetContext().MainForm;
            // With MainForm null the upload's completion message goes over the open forms, where
            // Toasts can see it.
            RuntimeContext.GetContext().MainForm = null;
            // The list is locked while cleared, as the watcher's own threads use it too.
            lock (watcher.TaskList) watcher.TaskList.Clear();
            watcher.fileSystemWatcher.EnableRaisingEvents = true;
            check.Interval = 500;
            try
            {
                string folder = Folder(WorkSpaceEnum.PERSON_FILE), name = Unique("编") + ".txt", id = Upload(folder, name, 3);
                Open(WorkSpaceEnum.PERSON_FILE, folder);
                Pick(name);
                Send(null, eFileOpt.OpenFileOrFolder);
                // Saved once a check has found the copy unchanged; the watcher's report of the change marks it for the next.
                Until(() => watcher.TaskList.Any(t => t.FileId == id && !t.IsValid));
                // Three characters, each three bytes in UTF-8 as WriteAllText writes them, give
                // the size of 9 checked below.
                File.WriteAllText(TempCopy(folder, name), "改过了");
                // The server row must show the new size and the completion toast must appear
                // before the list is checked.
                Until(() => (long)Row(folder, name)["size"] == 9 && Toasts().Contains(name + " 更新完成"));
                Until(() => View.Items.Cast<ListViewItem>().Any(i => i.Text == name && ((CommonFileInfo)i.Tag).size == 9));
            }
            finally
            {
                // Restores the watcher's timer, tasks, event switch and main form even when the
                // test fails.
                check.Interval = 10000;
                lock (watcher.TaskList) watcher.TaskList.Clear();
                watcher.fileSystemWatcher.EnableRaisingEvents = watching;
                RuntimeContext.GetContext().MainForm = mainForm;
            }
        }

        private static ResultResponse Personal(string folderId)
        {
            return RequestHelper.PersonGetFileList(folderId, -1, 1, null, null, false, false);
        }

        /// <summary>The server's row of the item called name in a personal folder (null when there is none).</summary>
        private static JToken Row(string folderId, string name)
        {
            // SingleOrDefault also fails if the folder holds two items of that name.
            return ((JObject)Personal(folderId).data)["datas"].SingleOrDefault(j => (string)j["fileName"] == name);
        }

        /// <summary>Picks path in the list's folder browser (a modal CommonDialog form under Mono) and confirms it.</summary>
        private void Browse(string path)
        {
            // The folder is set on the list's dialog before it opens; the handler then only has to
            // accept it.
            Ui.Field<FolderBrowserDialog>(list, "folderBrowserDialog").SelectedPath = path;
            WhenOpen<Form>(f =>
            {
                // Matched by its default title and by having no owner, so other forms are passed
                // over.
                if (!(f.Owner == null && f.Text == "Browse For Folder")) return false;
                f.DialogResult = DialogResult.OK;
                return true;
            });
        }

        [Fact]
        public void RefreshShowsNewItemsAndAnUploadedFolderAppearsAfterTheDelayedReloadButTheDesktopIsRefused()
        {
            // The transfer tables, as the login and the main form make them.
            DirectoryUtils.PrepareEnvironmentForCreatingFile(DirectoryUtils.CLOUDBOX_DB_FILE);
            CloudBox.DAO.UserInfoDB.Instance.CreateTable();
            // The transfer table is created only when its table name is the one checked here.
            if (CloudBox.DAO.FileTransferDAO.TABLE_FILETRANSFER_INFO == "FileTransferInfo") CloudBox.DAO.UserInfoDB.Instance.CreateFileTransderTable();
            string folder = Folder(WorkSpaceEnum.PERSON_FILE);
            Open(WorkSpaceEnum.PERSON_FILE, folder);
            NewFile(WorkSpaceEnum.PERSON_FILE, folder, "别处建的.docx");
            // The file was made directly on the server, so only a refresh shows it in the list.
            Send(null, eFileOpt.Refresh);
            Until(() => Names().SequenceEqual(new[] { "别处建的.docx" }));

            string local = TestServer.NewLocalFolder("传"), desktop = Path.Combine(TestServer.NewLocalFolder("家"), "Desktop");
            Directory.CreateDirectory(Path.Combine(local, "子"));
            Directory.CreateDirectory(desktop);
            File.WriteAllText(Path.Combine(local, "a.txt"), "a");
            File.WriteAllText(Path.Combine(local, "子", "b.txt"), "bb");
            File.WriteAllText(Path.Combine(desktop, "c.txt"), "c");
            // The first upload is of a folder named Desktop, which is refused; the second, of the
            // ordinary folder, goes through.
            Browse(desktop);
            Send(null, eFileOpt.Upload_Folder);
            Browse(local);
            Send(null, eFileOpt.Upload_Folder);
            Until(() => Names().Contains(Path.GetFileName(local)));
            // The server folder holds only the uploaded folder and the earlier file: nothing from
            // the refused Desktop folder arrived.
            Assert.Equal(new[] { "别处建的.docx", Path.GetFileName(local) }.OrderBy(n => n), Kids(Personal(folder)));
            string up = (string)Row(folder, Path.GetFileName(local))["id"];
            // The uploaded folder keeps its tree: a.txt and the subfolder at the top, b.txt inside
            // the subfolder.
            Assert.Equal(new[] { "a.txt", "子" }, Kids(Personal(up)));
            Assert.Equal(new[] { "b.txt" }, Kids(Personal((string)Row(up, "子")["id"])));
        }
    }
}
