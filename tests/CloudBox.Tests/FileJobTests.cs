using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CloudBox.Context;
using CloudBox.GUI.Dialog;
using CloudBox.GUI.MainFormControl;
using CloudBox.Helpers;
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
        private static string teamRoot, teamName, sharedRoot, sharedName;
        private static readonly FieldInfo fileSend = typeof(CloudBoxHelper).GetField("fileSend", BindingFlags.NonPublic | BindingFlags.Static);
        private readonly object others = fileSend.GetValue(null);
        private readonly List<Form> before = Application.OpenForms.Cast<Form>().ToList();
        private readonly Form form = new Form { Width = 1000, Height = 640 };
        private readonly ListViewControl list = new ListViewControl { Dock = DockStyle.Fill };

        public FileJobTests()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            log4net.Config.BasicConfigurator.Configure();
            if (teamRoot == null)
            {
                TestServer.Login("admin");
                JObject team = (JObject)RequestHelper.CompanyCreate(teamName = Unique("团队"), "101", "10", 0, "11").data;
                teamRoot = (string)team["fileId"];
                TestServer.Login("lisi");
                sharedRoot = NewFolder(RequestHelper.PersonCreateFold("", sharedName = Unique("给张三"), false));
                Assert.True(RequestHelper.ShareCreate(new[] { new PerView { targetId = "102", type = 0, permission = "011110" } }, sharedRoot).success);
            }
            TestServer.Login("zhangsan");
            // Only this list hears the messages: lists of other tests (or a closed main form) stay subscribed.
            fileSend.SetValue(null, Delegate.CreateDelegate(typeof(SendOptHandler), list, "ReceiveParam"));
            form.Controls.Add(list);
            form.Show();
        }

        public void Dispose()
        {
            fileSend.SetValue(null, others);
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
            return NewFolder(ws == WorkSpaceEnum.COMPANY_SUBSPACE ? RequestHelper.CompanyCreateFold(teamRoot, name, false)
                : ws == WorkSpaceEnum.OTHERSHARE_SUB ? RequestHelper.ShareCreateFold(sharedRoot, name, false) : RequestHelper.PersonCreateFold("", name, false));
        }

        /// <summary>As the main form loads a folder of a workspace (LoadList), waiting for the list's worker.</summary>
        private ListView Open(WorkSpaceEnum ws, string folderId)
        {
            RuntimeContext.GetContext().currentWorkSpace = ws;
            list.CurrentPage = 1;
            list.InitHeaderBar();
            list.InitListView(folderId);
            list.DoWorkStart(folderId);
            BackgroundWorker worker = Ui.Field<BackgroundWorker>(list, "bgWorker");
            Until(() => !worker.IsBusy);
            Application.DoEvents();
            return Ui.Field<ListView>(list, "fileListView");
        }

        private ListView View { get { return Ui.Field<ListView>(list, "fileListView"); } }

        private string[] Names()
        {
            return View.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(s => s).ToArray();
        }

        /// <summary>Checks (and selects) the items of these names, as clicks on their boxes do.</summary>
        private void Pick(params string[] names)
        {
            foreach (ListViewItem item in View.Items) item.Checked = item.Selected = names.Contains(item.Text);
        }

        private static void Send(object arg, eFileOpt opt)
        {
            CloudBoxHelper.SendFileOptMsg(arg, opt);
        }

        /// <summary>Types the name in DlgNewFile (new or rename) once it runs modal and clicks OK.</summary>
        private static void NameIt(string name)
        {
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
                dlg.DialogResult = DialogResult.Cancel;
                return true;
            });
        }

        private static string NewFile(WorkSpaceEnum ws, string parentId, string name)
        {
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
                if (sent)
                {
                    string[] toasts = Toasts(dlg);
                    if (toasts.Length == 0) return false;
                    refusals.AddRange(toasts);
                    dlg.DialogResult = DialogResult.Cancel;
                    return true;
                }
                if (tab != "labelPer" && !true.Equals(Find<Control>(dlg, tab).Tag))
                {
                    Raise(Find<Control>(dlg, tab), "OnClick", EventArgs.Empty);
                    Find<Control>(dlg, tab).Tag = true;
                }
                TreeView tree = new[] { "treeViewPer", "treeViewCom", "treeViewShare" }.Select(n => Find<TreeView>(dlg, n)).Single(t => t.Visible);
                TreeNodeCollection level = tree.Nodes;
                for (int i = 0; i < path.Length; i++)
                {
                    TreeNode node = level.Cast<TreeNode>().FirstOrDefault(n => n.Text == path[i]);
                    if (node == null) return false;
                    tree.SelectedNode = node;
                    if (i == path.Length - 1) break;
                    if (node.Nodes.Count == 0)
                    {
                        Raise(tree, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
                        return false;
                    }
                    level = node.Nodes;
                }
                Find<Button>(dlg, "btnOK").PerformClick();
                sent = refusals != null;
                return !sent;
            });
        }

        private static string[] Kids(ResultResponse r)
        {
            Assert.True(r.success, r.msg);
            return ((JArray)((JObject)r.data)["datas"]).Select(j => (string)j["fileName"]).OrderBy(n => n).ToArray();
        }

        /// <summary>Answers the next confirmation (MyMessageBox "请确认") with OK.</summary>
        private static void Agree()
        {
            WhenOpen<Form>(box =>
            {
                if (box.Text != "请确认") return false;
                box.DialogResult = DialogResult.OK;
                return true;
            });
        }

        /// <summary>The texts of the toasts (CommonUtils.ShowMessageBox) open now, or of those over owner.</summary>
        private static string[] Toasts(Form owner = null)
        {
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
                for (int type = 0; type < 4; type++)
                {
                    NameIt(names[type]);
                    Send(type, eFileOpt.NewFile);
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
                NameIt("丁");
                Send(null, eFileOpt.RenameFile);
                Until(() => Names().Contains("丁.docx"));
                Pick("丙");
                NameIt("戊");
                Send(null, eFileOpt.RenameFile);
                Until(() => Names().Contains("戊"));
                Pick("丁.docx");
                NameTaken("乙", refusals);
                Send(null, eFileOpt.RenameFile);
                Assert.Equal(new[] { "丁.docx", "乙.docx", "戊" }, Names());
            }
            // Recent items: the file just made (a visit) is renamed through its record.
            string unique = "近" + Guid.NewGuid().ToString("N").Substring(0, 6);
            NewFile(WorkSpaceEnum.PERSON_FILE, Folder(WorkSpaceEnum.PERSON_FILE), unique + ".docx");
            Open(WorkSpaceEnum.LASTERVISIT, null);
            Pick(unique + ".docx");
            NameIt(unique + "改");
            Send(null, eFileOpt.RenameFile);
            Until(() => Names().Contains(unique + "改.docx"));
            Assert.Equal(new[] { "已存在同名的文件或文件夹", "已存在同名的文件或文件夹" }, refusals);
        }

        [Fact]
        public void MoveAndCopyToPersonalTeamAndSharedFoldersAndNotIntoItself()
        {
            string source = Folder(WorkSpaceEnum.PERSON_FILE), personal = Unique("到"), team = Unique("到"), shared = Unique("到");
            string to = Folder(WorkSpaceEnum.PERSON_FILE, personal), teamTo = Folder(WorkSpaceEnum.COMPANY_SUBSPACE, team);
            string sharedTo = Folder(WorkSpaceEnum.OTHERSHARE_SUB, shared);
            NewFile(WorkSpaceEnum.PERSON_FILE, source, "甲.docx");
            NewFile(WorkSpaceEnum.PERSON_FILE, source, "乙.docx");
            string[] both = { "乙.docx", "甲.docx" };
            Open(WorkSpaceEnum.PERSON_FILE, source);
            Pick(both);
            Target("labelPer", new[] { personal });
            Send(0, eFileOpt.RemoveOrCopy);
            Until(() => View.Items.Count == 0 && Toasts().Contains("移动成功"));
            Assert.Equal(both, Kids(RequestHelper.PersonGetFileList(to, -1, 1, null, null, false, false)));

            Open(WorkSpaceEnum.PERSON_FILE, to);
            Pick(both);
            Target("labelCom", new[] { teamName, team });
            Send(1, eFileOpt.RemoveOrCopy);
            Assert.Equal(both, Kids(RequestHelper.CompanyGetList(teamTo, -1, 1, null, null, false, false)));
            Target("labelShare", new[] { sharedName, shared });
            Send(1, eFileOpt.RemoveOrCopy);
            Assert.Equal(both, Kids(RequestHelper.ShareGetOtherList(sharedTo, null, null, 1, -1, false, false)));
            Assert.Equal(both, Names());

            var refusals = new List<string>();
            NewFolder(RequestHelper.PersonCreateFold(to, "丙", false));
            Open(WorkSpaceEnum.PERSON_FILE, to);
            Pick("丙");
            Target("labelPer", new[] { personal, "丙" }, refusals);
            Send(0, eFileOpt.RemoveOrCopy);
            Assert.Equal(new[] { "不能移动或复制到自身或其子文件夹" }, refusals);
        }
    }
}
