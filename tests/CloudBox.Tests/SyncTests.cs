using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CloudBox.Context;
using CloudBox.DAO;
using CloudBox.Disk;
using CloudBox.Disk.Object;
using CloudBox.Exe;
using CloudBox.GUI.MainFormControl;
using CloudBox.Helpers;
using CloudBox.NamedPipeServerImpl;
using CloudBox.Utils;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CloudBox.Tests
{
    /// <summary>
    /// The sync engine as the main form starts it: one SyncThread (Init, StartSync) and an XmppThread after login. A sync is
    /// set up as DlgSyncSetting completes it; local changes are queued as PreambleTask queues them (its kernel32 path lookup
    /// is not had under Mono).
    /// </summary>
    public class SyncTests
    {
        // Before any of the program's classes: its data folder is fixed on first use (under Mono, as soon as a method using it is compiled).
        static SyncTests()
        {
            TestServer.Ensure();
        }

        private static SyncThread engine;

        private static SyncThread Engine()
        {
            lock (typeof(SyncTests))
            {
                TestServer.Login();
                if (engine == null)
                {
                    DirectoryUtils.PrepareEnvironmentForCreatingFile(DirectoryUtils.CLOUDBOX_DB_FILE);
                    UserInfoDB.Instance.CreateTable();   // as the login dialog prepares the database (SyncErrorInfo too)
                    engine = new SyncThread();
                    engine.Init();
                    engine.StartSync();
                    new XmppThread(engine).Start();
                }
                return engine;
            }
        }

        private static string NewCloudFolder(string parentId, string name)
        {
            ResultResponse r = RequestHelper.PersonCreateFold(parentId, name, false);
            Assert.True(r.success, r.msg);
            return CommonUtils.ObjToString(((JObject)r.data)["id"]);
        }

        private static string Upload(string parentId, string name, string text)
        {
            string file = Path.Combine(TestServer.NewLocalFolder("src"), name);
            File.WriteAllText(file, text);
            ResultResponse r = RequestHelper.UploadFile(0, file, name, parentId, null);
            Assert.True(r.success, r.msg);
            return CommonUtils.ObjToString(((JObject)r.data)["id"]);
        }

        private static Dictionary<string, string> CloudNames(string foldId)
        {
            ResultResponse r = RequestHelper.PersonGetFileList(foldId, -1, -1, "mtime", "desc", false, false);
            return ((JArray)((JObject)r.data)["datas"]).ToDictionary(j => (string)j["fileName"], j => (string)j["id"]);
        }

        private static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 120 && !done(); i++)
            {
                Thread.Sleep(500);
            }
            Assert.True(done());
        }

        /// <summary>What DlgSyncSetting does once /sync/create has answered.</summary>
        private static SyncFoldUnit CreateSync(string cloudFoldId, string localPath, SyncType type)
        {
            ResultResponse r = RequestHelper.SyncCreate(cloudFoldId, "0", CommonUtils.GetMachineId(), localPath);
            Assert.True(r.success, r.msg);
            JObject j = (JObject)r.data;
            SyncFoldInfo info = new SyncFoldInfo { Id = CommonUtils.ObjToString(j["id"]), UserId = CommonUtils.ObjToString(j["userId"]),
                ParentIds = CommonUtils.ObjToString(j["cloudFoldPath"]), CloudFoldId = CommonUtils.ObjToString(j["cloudFoldId"]),
                LocalFoldPath = localPath, FoldName = Path.GetFileName(localPath), OwnerType = 0, SyncType = (int)type };
            SyncFoldUnit.SqlDeleteTable(SyncFoldUnit.TableName(info));
            Assert.Equal(1, SyncFileDAO.InsertSynInfo(info));
            SyncFoldUnit unit = new SyncFoldUnit(info);
            Engine().fsListener.PushToDownPreamble(unit, "[created]", null, new object[] { info.CloudFoldId });
            RuntimeContext.GetContext().syncFoldUnitList.Add(unit);
            return unit;
        }

        private static void LocalChange(string oldPath, string path, WatcherChangeTypes type)
        {
            UpstreamCommand command = new UpstreamFileChangeCommand(oldPath, path, UpstreamCommandDestination.ExecutionQueueTail, type);
            command.Parent = new PreambleTask(oldPath, path, EventType.FILE_CHANGE, type).GetSyncUnitFromPath(path);
            RuntimeContext.GetContext().UpstreamQ.Enqueue(command);
        }

        [DllImport("libc")]
        private static extern int rename(string oldPath, string newPath);

        private static string AskOverlay(string path)
        {
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", IconOverlayServer.PIPE_NAME, PipeDirection.InOut))
            {
                pipe.Connect(5000);
                StreamWriter writer = new StreamWriter(pipe) { AutoFlush = true };
                writer.WriteLine(path);
                return new StreamReader(pipe).ReadLine();
            }
        }

        [Fact]
        public void LocalFolderGoesUpAndLocalChangesFollow()
        {
            SyncThread sync = Engine();
            string local = TestServer.NewLocalFolder("up");
            File.WriteAllText(local + "\\a.txt", "alpha");
            File.WriteAllText(local + "\\b.txt", "beta");
            File.WriteAllText(local + "\\b?.txt", "refused");
            string foldId = NewCloudFolder("", Path.GetFileName(local));
            SyncFoldUnit unit = CreateSync(foldId, local, SyncType.BOTH);
            WaitFor(() => CloudNames(foldId).Keys.OrderBy(n => n).SequenceEqual(new[] { "a.txt", "b.txt" }));
            // the upload the server refused is in the sync's error log, as 同步失败记录 lists it
            WaitFor(() => SyncFileDAO.GetAllSynErrorInfo(foldId).Any(e => e.fileName == "b?.txt" && e.failMsg == "文件名不合法"));
            WaitFor(() => AskOverlay(local + "\\a.txt") == IconOverlayServer.SYNCED);
            Assert.Equal(IconOverlayServer.NONE, AskOverlay(TestServer.Root));

            // From here on the folder's watchers turn each local change into sync work (a refused one is logged as well).
            File.WriteAllText(local + "\\e?.txt", "refused");
            WaitFor(() => SyncFileDAO.GetAllSynErrorInfo(foldId).Any(e => e.fileName == "e?.txt"));
            File.WriteAllText(local + "\\c.txt", "gamma");
            WaitFor(() => CloudNames(foldId).ContainsKey("c.txt"));

            File.Move(local + "\\c.txt", local + "\\d.txt");
            WaitFor(() => CloudNames(foldId).ContainsKey("d.txt") && !CloudNames(foldId).ContainsKey("c.txt"));

            File.Delete(local + "\\d.txt");
            WaitFor(() => !CloudNames(foldId).ContainsKey("d.txt"));

            // a file moved into another folder as a file manager or mv moves it (rename(2), one Renamed event across folders;
            // File.Move here links and unlinks) is moved on the server too
            Directory.CreateDirectory(local + "\\sub");
            WaitFor(() => CloudNames(foldId).ContainsKey("sub"));
            string subId = CloudNames(foldId)["sub"], aId = CloudNames(foldId)["a.txt"];
            Assert.Equal(0, rename(local + "/a.txt", local + "/sub/a.txt"));
            WaitFor(() => !CloudNames(foldId).ContainsKey("a.txt") && CloudNames(subId).ContainsKey("a.txt"));
            Assert.Equal(aId, CloudNames(subId)["a.txt"]);
            // a synced folder beside this one, whose name begins with this one's, keeps its own changes
            string beside = local + "2";
            Directory.CreateDirectory(beside);
            File.WriteAllText(beside + "\\f.txt", "phi");
            string besideId = NewCloudFolder("", Path.GetFileName(beside));
            CreateSync(besideId, beside, SyncType.BOTH);
            WaitFor(() => AskOverlay(beside + "\\f.txt") == IconOverlayServer.SYNCED);
            File.WriteAllText(beside + "\\g.txt", "gamma");
            WaitFor(() => CloudNames(besideId).ContainsKey("g.txt"));
            // each refused file, tried again and again and scanned again (the scan a start queues, run here while the engine is
            // paused), stays one record
            RuntimeContext context = RuntimeContext.GetContext();
            sync.PauseSync();
            WaitFor(() => context.IsPaused && context.CurrentCommand == null);
            unit.SyncScanFold(local);
            context.IsPaused = false;
            Assert.Single(SyncFileDAO.GetAllSynErrorInfo(foldId), e => e.fileName == "b?.txt");
            Assert.Single(SyncFileDAO.GetAllSynErrorInfo(foldId), e => e.fileName == "e?.txt");
        }

        [Fact]
        public void CloudFolderComesDownAndPushedChangesFollow()
        {
            Engine();
            string foldName = "down" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string foldId = NewCloudFolder("", foldName);
            string xId = Upload(foldId, "x.txt", "x1");
            string yId = Upload(NewCloudFolder(foldId, "sub"), "y.txt", "y1");
            string qId = Upload(NewCloudFolder(foldId, "sub2"), "q.txt", "q1");
            string local = TestServer.NewLocalFolder("downparent") + "\\" + foldName;
            Directory.CreateDirectory(local);
            SyncFoldUnit unit = CreateSync(foldId, local, SyncType.DOWN_ONLY);
            WaitFor(() => File.Exists(local + "\\x.txt") && File.Exists(local + "\\sub\\y.txt") && File.Exists(local + "\\sub2\\q.txt"));
            Assert.Equal("y1", File.ReadAllText(local + "\\sub\\y.txt"));
            // an id is found under either sub-folder, whichever comes first
            Assert.True(Engine().IsSyncing(yId) && Engine().IsSyncing(qId));

            // the watcher's echo of the download: an up-command in a download-only unit must not hold up the queue
            LocalChange(local + "\\x.txt", local + "\\x.txt", WatcherChangeTypes.Changed);
            Upload(foldId, "z.txt", "z1");
            WaitFor(() => File.Exists(local + "\\z.txt"));
            Upload(foldId, "x.txt", "x2");
            WaitFor(() => File.ReadAllText(local + "\\x.txt") == "x2");
            Assert.True(RequestHelper.PersonReName("w.txt", xId, false).success);
            WaitFor(() => File.Exists(local + "\\w.txt") && !File.Exists(local + "\\x.txt"));
            Assert.Equal("w.txt", unit.SearchFileObject(foldId, xId).FileName);

            // another user's lock makes the synced copy read-only, the unlock writable again
            Assert.True(RequestHelper.ShareCreate(new[] { new PerView { targetId = "103", permission = "011110", type = 0 } }, foldId).success);
            TestServer.Login("lisi");
            string lisi = RuntimeContext.GetContext().Cookies;
            TestServer.Login();
            string mine = RuntimeContext.GetContext().Cookies;
            RuntimeContext.GetContext().Cookies = lisi;
            Assert.True(RequestHelper.ShareLockFile(xId).success);
            WaitFor(() => new FileInfo(local + "\\w.txt").IsReadOnly);
            Assert.True(RequestHelper.ShareUnLockFile(xId).success);
            RuntimeContext.GetContext().Cookies = mine;
            WaitFor(() => !new FileInfo(local + "\\w.txt").IsReadOnly);

            // the server drops the push connection: it is opened again and the pushes go on
            CloudBoxServer.XmppServer xmpp = (CloudBoxServer.XmppServer)typeof(CloudBoxServer.Server).GetField("xmpp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TestServer.Ensure());
            IList connections = (IList)typeof(CloudBoxServer.XmppServer).GetField("connections", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(xmpp);
            List<object> open;
            lock (connections) open = connections.Cast<object>().ToList();
            open.ForEach(c => typeof(CloudBoxServer.XmppServer).GetMethod("Close", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { c }));
            WaitFor(() => xmpp.IsOnline(RuntimeContext.GetContext().UserInfo.userId));
            Upload(foldId, "v.txt", "v1");
            WaitFor(() => File.Exists(local + "\\v.txt"));
        }

        [Fact]
        public void RemovingSeveralSyncsFromTheListStopsEachUnit()
        {
            Engine();
            var units = new List<SyncFoldUnit>();
            for (int i = 0; i < 2; i++)
            {
                string local = TestServer.NewLocalFolder("remove");
                units.Add(CreateSync(NewCloudFolder("", Path.GetFileName(local)), local, SyncType.BOTH));
            }
            RuntimeContext.GetContext().currentWorkSpace = WorkSpaceEnum.My_SYNC;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (var form = new Form())
            {
                var list = new ListViewControl { Dock = DockStyle.Fill };
                form.Controls.Add(list);
                form.Show();
                list.InitHeaderBar();
                list.InitListView();
                list.DoWorkStart();
                ListView view = Ui.Field<ListView>(list, "fileListView");
                Ui.Until(() => !Ui.Field<System.ComponentModel.BackgroundWorker>(list, "bgWorker").IsBusy && view.Items.Count >= 2);
                foreach (ListViewItem item in view.Items)
                {
                    item.Checked = units.Any(u => ((SyncFoldInfo)item.Tag).Id == u.syncFoldInfo.Id);
                }
                Ui.WhenOpen<Form>(box => { ((Button)box.AcceptButton).PerformClick(); return true; });
                CloudBoxHelper.SendFileOptMsg(null, eFileOpt.DeleteFile);
                Ui.Until(() => !units.Any(RuntimeContext.GetContext().syncFoldUnitList.Contains));
            }
            Assert.All(units, u => Assert.Null(SyncFileDAO.GetSynInfoById(u.syncFoldInfo.Id)));
        }

        [Fact]
        public void SyncSurvivesARestart()
        {
            SyncThread sync = Engine();
            string local = TestServer.NewLocalFolder("restart");
            File.WriteAllText(local + "\\keep.txt", "keep");
            File.WriteAllText(local + "\\gone.txt", "gone");
            string foldId = NewCloudFolder("", Path.GetFileName(local));
            CreateSync(foldId, local, SyncType.BOTH);
            RuntimeContext context = RuntimeContext.GetContext();
            // synced: both files up and the server's echoes of the uploads handled
            WaitFor(() => CloudNames(foldId).Count == 2 && context.DownstreamQ.Count == 0 && context.UpstreamQ.Count == 0 && context.CurrentCommand == null);
            string goneId = CloudNames(foldId)["gone.txt"];

            // stop: pause the engine and forget the units and their queues, as a logout does; change the folder while nothing runs
            sync.PauseSync();
            WaitFor(() => context.IsPaused && context.CurrentCommand == null);
            context.syncFoldUnitList = new List<SyncFoldUnit>();
            context.UpstreamQ.Clear();
            context.DownstreamQ.Clear();
            File.Delete(local + "\\gone.txt");
            File.WriteAllText(local + "\\new.txt", "new");

            // start: units rebuilt from SyncfileInfo and their own tables, then the first pass syncs them; a late push of the
            // synced version of the file deleted here (as the server echoes an upload) doesn't bring it back
            Assert.True(SyncFileModel.LoadSyncListData());
            SyncFoldUnit unit = context.syncFoldUnitList.Single(u => u.syncFoldInfo.CloudFoldId == foldId);
            Assert.NotNull(unit.SearchFileObject(local + "\\gone.txt"));
            sync.fsListener.PushToDownPreamble(unit, "[changed]", foldId, new object[] { goneId });
            WaitFor(() => context.DownstreamQ.Count == 1);
            context.IsPaused = false;
            WaitFor(() => CloudNames(foldId).Keys.OrderBy(n => n).SequenceEqual(new[] { "keep.txt", "new.txt" }));
        }
    }
}
