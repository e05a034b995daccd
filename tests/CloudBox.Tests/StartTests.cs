/*
 * Drives the login dialog and the main form against the test server, reading their private
 * controls by reflection and pumping the message loop until background work reports back. The
 * first test seeds lisi's folders through direct requests, then logs in through the dialog, checks
 * the stored user, switches workspaces from the function menu and logs out. The second test checks
 * the server's refusal text and the dialog's own check for an empty password.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CloudBox.Connection;
using CloudBox.Context;
using CloudBox.DAO;
using CloudBox.GUI.Controls;
using CloudBox.GUI.Dialog;
using CloudBox.GUI.MainFormControl;
using CloudBox.Helpers;
using CloudBox.Utils;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CloudBox.Tests
{
    /// <summary>
    /// The start path against the server stand-in: the login dialog, then the main form with its list.
    /// </summary>
    public class StartTests
    {
        // Before any of the program's classes: its data folder is fixed on first use (under Mono, as soon as a method using it is compiled).
        static StartTests()
        {
            TestServer.Ensure();
        }

        public StartTests()
        {
            TestServer.Ensure();
            // BackgroundWorker completions are posted to the current synchronization context, so
            // installing a WinForms one here lets the DoEvents calls in Until run them on the test
            // thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        private static T Get<T>(object o, string field)
        {
            // GetField returns null for an unknown name, so a misspelt field fails here with a
            // NullReferenceException; a wrong T fails the cast.
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Pumps messages until done holds (the workers report back on this thread).</summary>
        private static void Until(Func<bool> done)
        {
            // Polls every 20 ms and fails the test after 20 seconds, so a worker that never
            // finishes cannot hang the run.
            for (Stopwatch clock = Stopwatch.StartNew(); !done(); Thread.Sleep(20))
            {
                Assert.True(clock.ElapsedMilliseconds < 20000, "timed out");
                Application.DoEvents();
            }
        }

        private static DlgLogin Login(string name, string password)
        {
            DlgLogin login = new DlgLogin();
            login.Show();
            // Fills the controls directly and clicks OK; the login runs asynchronously, so callers
            // must wait on the result themselves.
            Get<ComboBox>(login, "comboUserName").Text = name;
            Get<TextBox>(login, "txtPassword").Text = password;
            Get<Button>(login, "btnOk").PerformClick();
            return login;
        }

        private static string[] Names(ListViewControl list)
        {
            // One entry per row, taken from the row's Text, in list order.
            return Get<ListView>(list, "fileListView").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void LoginOpensTheMainFormWithThePersonalFilesAndLogoutComesBack()
        {
            // lisi's files: one folder kept and one in the recycle bin.
            string kept = "start-" + Guid.NewGuid().ToString("N").Substring(0, 6), trashed = kept + "-bin";
            // The seeding goes straight through RequestHelper with its own login, so it does not
            // depend on the dialog under test.
            Assert.True(RequestHelper.UserLogin("lisi", "secret", false, "").success);
            Assert.True(RequestHelper.PersonCreateFold("", kept, false).success);
            // The folder id is read from the create response so that folder can be moved to the
            // recycle bin next.
            string trashedId = CommonUtils.ObjToString(((JObject)RequestHelper.PersonCreateFold("", trashed, false).data)["id"]);
            Assert.True(RequestHelper.PersonDeleteFile(new[] { trashedId }, false).success);
            // Clears the user left by the seeding login, so the values checked below can only come
            // from the dialog.
            RuntimeContext.GetContext().UserInfo = new UserLoginInfo();

            using (DlgLogin login = Login("lisi", "secret"))
            {
                Until(() => login.DialogResult == DialogResult.OK);
            }
            UserLoginInfo user = RuntimeContext.GetContext().UserInfo;
            Assert.Equal(new[] { "103", "lisi", "李四", "secret" }, new[] { user.userId, user.userName, user.userNickName, user.password });
            Assert.Contains(UserInfoDAO.GetAllLoginUser(), u => u.userName == "lisi");
            // The password goes in the body of a POST, not in the URL.
            CloudBoxRequest request = CloudBoxRequest.MakeLoginRequest("lisi", "secret", false, null);
            Assert.Equal("POST", request.Method);
            Assert.DoesNotContain("passwd", request.URL);

            CloudBoxMainForm form = new CloudBoxMainForm();
            form.Show();
            Assert.Same(form, RuntimeContext.GetContext().MainForm);
            ListViewControl list = Get<ListViewControl>(form, "listViewControl");
            // The list fills in the background, so the test waits for the kept folder to appear
            // rather than checking right after Show.
            Until(() => Names(list).Contains(kept));
            Assert.Equal(WorkSpaceEnum.PERSON_FILE, RuntimeContext.GetContext().currentWorkSpace);

            // A button of the function menu sends its workspace and the form loads it.
            FunctionMenuControl menu = Get<FunctionMenuControl>(form, "functionMenuControl");
            Get<ToolStripButton>(menu, "tsbRecycleBin").PerformClick();
            Until(() => Names(list).Contains(trashed));
            Assert.Equal(WorkSpaceEnum.RECYCLE, RuntimeContext.GetContext().currentWorkSpace);
            Get<ToolStripButton>(menu, "tsbPersonalFile").PerformClick();
            Until(() => Names(list).Contains(kept));

            // A null sender with LoginOut closes the form; Relogin set and an empty sync unit list
            // show the logout path ran to the end.
            CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
            Until(() => form.IsDisposed);
            Assert.True(form.Relogin);
            Assert.Empty(RuntimeContext.GetContext().syncFoldUnitList);
        }

        [Fact]
        public void AWrongUserNameShowsTheServersRefusalAndAnEmptyPasswordIsRefusedFirst()
        {
            using (DlgLogin login = Login("nobody", "secret"))
            {
                Label error = Get<Label>(login, "labelError");
                // Waits for the text the server sent back; DialogResult stays None, so the dialog
                // remains open.
                Until(() => error.Text == "用户名或密码错误");
                Assert.Equal(DialogResult.None, login.DialogResult);

                // An empty password is rejected before any request is made: the label changes
                // synchronously and the worker never starts.
                Get<TextBox>(login, "txtPassword").Text = "";
                Get<Button>(login, "btnOk").PerformClick();
                Assert.Equal("用户名和密码不能为空", error.Text);
                Assert.False(Get<System.ComponentModel.BackgroundWorker>(login, "bgWorker").IsBusy);
            }
        }
    }
}
