/*
 * These tests drive uploads and downloads through the shared FileTransferManage singleton while a
 * TransferView sits on a shown form. A handler on CloudBoxHelper.eventSend stands in for the main
 * form and refreshes the view on eFrom.UpdateTransferView. Each test instance installs a WinForms
 * synchronization context, logs in, creates the database tables and gets a fresh local folder, and
 * Dispose unhooks the handler and disposes the form. Wait pumps messages so that reports posted to
 * this thread reach the view while transfers run.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CloudBox.DAO;
using CloudBox.GUI.Controls.FileTransferControl;
using CloudBox.GUI.MainFormControl;
using CloudBox.Helpers;
using CloudBox.Utils;
using Xunit;

namespace CloudBox.Tests
{
    /// <summary>
    /// Transfers through FileTransferManage with the transfer view on a form, as the main form joins them.
    /// </summary>
    public class TransferTests : IDisposable
    {
        // Before any of the program's classes: its data folder is fixed on first use (under Mono, as soon as a method using it is compiled).
        static TransferTests()
        {
            TestServer.Ensure();
        }

        private readonly Form form = new Form { Width = 1000, Height = 500 };
        private readonly TransferView view = new TransferView { Dock = DockStyle.Fill };
        private readonly SendHandler mainForm;
        private readonly FileTransferManage ftm = FileTransferManage.Instance;
        private readonly string dir;

        public TransferTests()
        {
            // Callbacks posted through the current context run on this thread when Wait calls
            // DoEvents, so the view can update while the test waits.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            TestServer.Login();
            DirectoryUtils.PrepareEnvironmentForCreatingFile(DirectoryUtils.CLOUDBOX_DB_FILE);
            UserInfoDB.Instance.CreateTable();
            if (FileTransferDAO.TABLE_FILETRANSFER_INFO == "FileTransferInfo")
            {
                UserInfoDB.Instance.CreateFileTransderTable();   // once per process (it appends the user id)
            }
            dir = TestServer.NewLocalFolder("transfer");
            // The main form's part: eFrom.UpdateTransferView refreshes the view.
            mainForm = (s, m) => { if (m is eFrom && (eFrom)m == eFrom.UpdateTransferView) view.UpdateTransferView(); };
            CloudBoxHelper.eventSend += mainForm;
            form.Controls.Add(view);
            form.Show();
        }

        public void Dispose()
        {
            CloudBoxHelper.eventSend -= mainForm;
            form.Dispose();
        }

        private static void Wait(Func<bool> done, int seconds = 30)
        {
            // Wait polls every 10 ms until done holds or the deadline passes, pumping messages
            // between polls. With the default 30 seconds, that is roughly 3000 polls.
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !done() && DateTime.Now < end; Thread.Sleep(10))
            {
                Application.DoEvents();
            }
            // The condition is checked once more, so a test fails here at the deadline rather than
            // running on with a false condition.
            Assert.True(done());
        }

        private string NewFile(string name, int size)
        {
            byte[] data = new byte[size];
            // The generator is seeded with the size, so a file of a given size always gets the
            // same bytes.
            new Random(size).NextBytes(data);
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        private int Rows(string list)
        {
            // Single throws if no control, or more than one, carries that name.
            return ((FlowObjectView)view.Controls.Find(list, true).Single()).DataCount();
        }

        /// <summary>Clicks a button of the row that shows the task.</summary>
        private static void ClickRow(TransferTask task, string button)
        {
            Control btn = ((FileTransferItem)task.TaskView).Controls.Find(button, true).Single();
            // Control has no public click method, so the protected OnClick is invoked by
            // reflection, raising Click as a user's click would.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(btn, new object[] { EventArgs.Empty });
        }

        private DownloadFileTask Download(string fileId, string path, long size)
        {
            var task = new DownloadFileTask(path, WorkSpaceEnum.PERSON_FILE) { RequestType = DownLoadTaskType.FILE };
            task.Execute("", fileId, size, false);
            // As ListViewControl.DoDownLoadFiles: queued and started on its download worker.
            Task.Run(() => { ftm.AddDownloadTask(task, false, true); ftm.StartDownloadTask(); }).Wait();
            return task;
        }

        [Fact]
        public void UploadThenDownloadGiveTheSameBytesAndEndInTheFinishedList()
        {
            int counted = -1;
            view.TransferCountChanged += (active, count) => counted = count;
            view.ShowList(ObjectType.Upload);
            // The file is 6,291,461 bytes, which the row later shows as 6.0MB.
            string source = NewFile("same.bin", 6 * 1024 * 1024 + 5);
            var up = new UploadFileTask(source, WorkSpaceEnum.PERSON_FILE);
            up.Execute("", "");
            ftm.AddUploadTask(up, false, true, false);
            ftm.StartUploadTask();
            Assert.Equal(1, Rows("uploadView"));
            // Right after starting, the upload list holds one row, and TransferCountChanged has
            // reported a count of 1.
            Assert.Equal(1, counted);
            Wait(() => ftm.CompleteTaskList.Any(c => c.FileId == up.FileId && c.IsUploadFile()));
            // Once the upload has completed, its row leaves the upload list and the reported count
            // falls to 0.
            Wait(() => Rows("uploadView") == 0 && counted == 0);

            view.ShowList(ObjectType.Download);
            string copy = Path.Combine(dir, "copy.bin");
            DownloadFileTask down = Download(up.FileId, copy, up.TotalSize);
            Control row = null;
            // The row is captured on the first poll that finds TaskView set and is kept after
            // that, so its size label can still be read once the download is finished.
            Wait(() => (row = row ?? down.TaskView) != null && ftm.CompleteTaskList.Any(c => c.FileName == copy && c.IsDownloadFile()));
            Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(copy));
            // Its row counted every block, each faster than the one-second report.
            Assert.Equal(up.TotalSize, down.ExecuteSize);
            Assert.Equal("6.0MB/6.0MB", row.Controls.Find("labelSize", true).Single().Text);

            view.ShowList(ObjectType.Complete);
            Assert.Equal(ftm.GetCompleteTaskCount(), Rows("completeView"));
            ((Button)view.Controls.Find("btnClearRecord", true).Single()).PerformClick();
            Assert.Equal(0, Rows("completeView"));
            Assert.Empty(FileTransferDAO.SearchAllCompleteTask());
        }

        [Fact]
        public void AnUploadWhoseWorkerThrowsIsPausedAndTheNextQueuedOneStillGoesUp()
        {
            view.ShowList(ObjectType.Upload);
            string gone = NewFile("gone.bin", 1000);
            var failing = new UploadFileTask(gone, WorkSpaceEnum.PERSON_FILE);
            failing.Execute("", "");
            File.Delete(gone);   // its worker's RequestHelper.UploadFile throws
            var next = new UploadFileTask(NewFile("next.bin", 2000), WorkSpaceEnum.PERSON_FILE);
            next.Execute("", "");
            ftm.AddUploadTask(failing, false, true, false);
            ftm.AddUploadTask(next, false, true, false);
            ftm.StartUploadTask();
            Wait(() => next.TransferStatus == TransferStatusEnum.Completed);
            // The second upload completes even though the first one, whose file is gone, ends
            // paused rather than stopping the queue.
            Assert.Equal(TransferStatusEnum.Pause, failing.TransferStatus);
            // The manager instance is shared by every test in the process, so the paused task is
            // deleted through its own row.
            ClickRow(failing, "btnDelete");
        }

        [Fact]
        public void PauseAndResumeFromTheRowFinishTheTransfer()
        {
            view.ShowList(ObjectType.Upload);
            // The file is 24 MiB so that the upload is still running when the pause click comes
            // after the first bytes are counted.
            string source = NewFile("paused.bin", 24 * 1024 * 1024);
            var up = new UploadFileTask(source, WorkSpaceEnum.PERSON_FILE);
            up.Execute("", "");
            ftm.AddUploadTask(up, false, true, false);
            ftm.StartUploadTask();
            Wait(() => up.ExecuteSize > 0);
            ClickRow(up, "btnStatus");
            Assert.Equal(TransferStatusEnum.Pause, up.TransferStatus);
            // The task's private worker is read by reflection so the test can wait until the
            // paused run has actually stopped.
            var worker = (System.ComponentModel.BackgroundWorker)typeof(UploadFileTask).GetField("backgroundWorker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(up);
            Wait(() => !worker.IsBusy);
            // The status must still be Pause after the worker ends, so a run that ends must not
            // overwrite a user's pause.
            Assert.Equal(TransferStatusEnum.Pause, up.TransferStatus);
            ClickRow(up, "btnStatus");
            Wait(() => up.TransferStatus == TransferStatusEnum.Completed);
            Assert.True(up.LastExecuteSize > 0);   // the second run went on from the server's breakpoint

            view.ShowList(ObjectType.Download);
            string copy = Path.Combine(dir, "paused-copy.bin");
            DownloadFileTask down = Download(up.FileId, copy, up.TotalSize);
            Wait(() => down.TaskView != null && down.TransferStatus == TransferStatusEnum.Running);
            ClickRow(down, "btnStatus");
            // The two clicks run back to back without pumping messages, so the resume arrives
            // while the paused download run may still be busy.
            ClickRow(down, "btnStatus");   // resumed before the paused run has ended
            Wait(() => down.TransferStatus == TransferStatusEnum.Completed);
            Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(copy));
        }
    }
}
