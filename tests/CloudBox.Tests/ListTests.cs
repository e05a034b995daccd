/*
 * Each test hosts a ListViewControl in a shown form, logs in, switches to the personal-file
 * workspace and sets up the header and list before it runs. xUnit builds a new instance for every
 * test, so the constructor and Dispose wrap each one. Load starts an action, then pumps messages
 * until the list's background worker stops, and returns the inner ListView read by name. The tests
 * create folders through RequestHelper, then check rows, pager state, sort fields and the messages
 * CloudBoxHelper sends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CloudBox.Context;
using CloudBox.GUI.Controls;
using CloudBox.GUI.MainFormControl;
using CloudBox.Helpers;
using Newtonsoft.Json.Linq;
using Xunit;
using static CloudBox.Tests.Ui;

namespace CloudBox.Tests
{
    /// <summary>
    /// The file list as the main form joins it: hosted in a form, headers and columns set up, DoWorkStart, then the user's clicks
    /// and the program's messages, against the server stand-in.
    /// </summary>
    public class ListTests : IDisposable
    {
        // Before any of the program's classes: its data folder is fixed on first use (under Mono, as soon as a method using it is compiled).
        static ListTests()
        {
            TestServer.Ensure();
        }

        /// <summary>
        /// Kept so Dispose can put back the runner's context; otherwise the WinForms context set
        /// below would stay on this thread for later tests.
        /// </summary>
        private readonly SynchronizationContext previousContext = SynchronizationContext.Current;
        private readonly Form form = new Form { Width = 1000, Height = 640 };
        private readonly ListViewControl list = new ListViewControl { Dock = DockStyle.Fill };

        public ListTests()
        {
            // The list's workers report back through the WinForms context, pumped below.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            TestServer.Login();
            // Set before InitHeaderBar and InitListView run, so both see the personal-file
            // workspace.
            RuntimeContext.GetContext().currentWorkSpace = WorkSpaceEnum.PERSON_FILE;
            form.Controls.Add(list);
            form.Show();
            list.InitHeaderBar();
            list.InitListView();
        }

        public void Dispose()
        {
            // The list hears CloudBoxHelper's static event for the rest of the run unless it is taken off.
            CloudBoxHelper.fileSend -= (SendOptHandler)Delegate.CreateDelegate(typeof(SendOptHandler), list, "ReceiveParam");
            form.Close();
            SynchronizationContext.SetSynchronizationContext(previousContext);
        }

        /// <summary>
        /// Reads a named member of the list through Ui.Field, for members such as bgWorker and
        /// fileListView.
        /// </summary>
        private T Field<T>(string name)
        {
            return Ui.Field<T>(list, name);
        }

        /// <summary>Lets the list load: pumps messages until its worker is done.</summary>
        private ListView Load(Action start)
        {
            start();
            BackgroundWorker worker = Field<BackgroundWorker>("bgWorker");
            // At most 500 passes of 20 ms, about 10 s. The worker reports completion through the
            // WinForms context, so it is seen as done only while messages are pumped.
            for (int i = 0; i < 500 && worker.IsBusy; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // One more pump, so messages posted as the worker finished are handled before the
            // asserts.
            Application.DoEvents();
            Assert.False(worker.IsBusy);
            return Field<ListView>("fileListView");
        }

        private static string NewFolder(string parentId, string name)
        {
            // These tests pass an empty parentId to create a folder at the top level; the new id
            // comes back in data["id"].
            return (string)((JObject)RequestHelper.PersonCreateFold(parentId, name, false).data)["id"];
        }

        private static string[] Names(ListView view)
        {
            return view.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void ListsAFolderPagesPastAHundredAndShowsTheEmptyViewForAnEmptyFolder()
        {
            // The Guid suffix keeps this folder apart from folders made by other tests or earlier
            // runs.
            string big = NewFolder("", "big-" + Guid.NewGuid().ToString("N"));
            // The names run from f000 to f104. At 100 rows a page, this gives 100 rows on page 1
            // and 5 on page 2.
            for (int i = 0; i < 105; i++) NewFolder(big, "f" + i.ToString("000"));
            string empty = NewFolder("", "empty-" + Guid.NewGuid().ToString("N"));
            TableLayoutPanel whole = Field<TableLayoutPanel>("tlpWhole");
            PagerControl pager = Field<PagerControl>("pagerControl1");

            ListView view = Load(() => list.DoWorkStart(big));
            Assert.Equal(100, view.Items.Count);
            Assert.True(pager.Visible);
            Assert.Equal(105, pager.RecordCount);
            Assert.Equal(2, pager.PageCount);

            // The pager's page button sends the page-turn message, which the list answers by loading that page.
            Button second = pager.Controls[0].Controls.OfType<Button>().Single(b => b.Text == "2");
            // Load again, because the page turn starts the worker just as DoWorkStart does.
            view = Load(() => second.PerformClick());
            Assert.Equal(5, view.Items.Count);
            Assert.Equal(2, list.CurrentPage);
            Assert.Equal(2, pager.PageIndex);

            // The page turn left CurrentPage at 2, so it is reset; the empty folder is then loaded
            // from page 1.
            list.CurrentPage = 1;
            Load(() => list.DoWorkStart(empty));
            Assert.True(whole.Controls.OfType<EmptyView>().Single().Visible);
            // For an empty folder, EmptyView replaces the ListView inside tlpWhole, and the pager
            // is hidden.
            Assert.False(whole.Controls.Contains(view));
            Assert.False(pager.Visible);
        }

        [Fact]
        public void EachHeaderSortsDescendingThenAscending()
        {
            string parent = NewFolder("", "sort-" + Guid.NewGuid().ToString("N"));
            // Created in the order b, c, a, which matches neither sort. Descending by name gives
            // c, b, a and ascending gives a, b, c, so each order can only come from the sort.
            foreach (string name in new[] { "b", "c", "a" }) NewFolder(parent, name);
            Load(() => list.DoWorkStart(parent));

            foreach (string header in new[] { "orderControl1", "orderControl2", "orderControl3" })
            {
                OrderControl order = Field<OrderControl>(header);
                // The first click on a header sets OrderState 1 and DESC, and the second sets 2
                // and ASC.
                ListView view = Load(() => Raise(order, "OnClick", EventArgs.Empty));
                Assert.Equal(1, order.OrderState);
                Assert.Equal(order.SortField, Field<string>("sortField"));
                Assert.Equal("DESC", Field<string>("sortOrder"));
                // Only the first header's rows are checked by name. For the other headers, only
                // the state and the sort fields are checked.
                if (header == "orderControl1") Assert.Equal(new[] { "c", "b", "a" }, Names(view));

                view = Load(() => Raise(order, "OnClick", EventArgs.Empty));
                Assert.Equal(2, order.OrderState);
                Assert.Equal("ASC", Field<string>("sortOrder"));
                if (header == "orderControl1") Assert.Equal(new[] { "a", "b", "c" }, Names(view));
            }
        }

        [Fact]
        public void DoubleClickOpensTheFolderAndRightClickOnBlankSpacePopsTheMenu()
        {
            string parent = NewFolder("", "open-" + Guid.NewGuid().ToString("N"));
            string inner = NewFolder(parent, "inner");
            NewFolder(inner, "deep");
            ListView view = Load(() => list.DoWorkStart(parent));
            Assert.Equal(new[] { "inner" }, Names(view));

            // Double-click acts on the selected row, so the row is selected first.
            view.Items[0].Selected = true;
            view = Load(() => Raise(view, "OnDoubleClick", EventArgs.Empty));
            Assert.Equal(new[] { "deep" }, Names(view));

            var sent = new List<object[]>();
            SendHandler record = (s, m) => sent.Add(new[] { s, m });
            // eventSend is static, so the recorder is removed in finally. It must not outlive the
            // test.
            CloudBoxHelper.eventSend += record;
            try
            {
                // The view shows one row, "deep". A point 5 px above its bottom edge falls on
                // blank space, below any row.
                Raise(view, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 5, view.Height - 5, 0));
            }
            finally
            {
                CloudBoxHelper.eventSend -= record;
            }
            object[] popped = sent.Single(m => eFrom.Pop_Menu.Equals(m[1]));
            // The Pop_Menu message carries an object array as its sender, and its first element is
            // the clicked view.
            Assert.Same(view, ((object[])popped[0])[0]);
        }
    }
}
