/*
 * A MenuFile is hosted in a shown form in the personal-file workspace. Its visible toolbar buttons
 * and available popup items are checked for no selection, one file, and a file plus a folder.
 * CloudBoxHelper's static fileSend handlers are swapped for a recorder while the test runs and
 * restored in finally. Two popup items are then clicked, and the arguments each one sent are
 * compared in order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CloudBox.GUI.Menu;
using CloudBox.Helpers;
using Xunit;

namespace CloudBox.Tests
{
    public class MenuTests
    {
        // Before any of the program's classes: its data folder is fixed on first use (under Mono, as soon as a method using it is compiled).
        static MenuTests()
        {
            TestServer.Ensure();
        }

        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
        }

        private static string[] Buttons(MenuFile menu)
        {
            // The first child control holds the toolbar buttons; only visible ones are named.
            return menu.Controls[0].Controls.Cast<Control>().Where(c => c.Visible).Select(c => c.Name).ToArray();
        }

        private static string[] Items(MenuFile menu)
        {
            // Available reflects each item's own setting. Visible also depends on whether the
            // closed popup is shown, so it would read false.
            return ((ToolStrip)Field(menu, "filePopmenu")).Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Name).ToArray();
        }

        [Fact]
        public void PersonalFileMenuFollowsSelectionAndSendsTheHandlersArguments()
        {
            // RuntimeContext is internal to the program.
            object context = typeof(CloudBoxHelper).Assembly.GetType("CloudBox.Context.RuntimeContext").GetMethod("GetContext").Invoke(null, null);
            context.GetType().GetField("currentWorkSpace").SetValue(context, WorkSpaceEnum.PERSON_FILE);
            var sent = new List<object[]>();
            SendOptHandler record = (s, m) => sent.Add(new[] { s, m });
            var form = new Form();
            var menu = new MenuFile();
            form.Controls.Add(menu);
            form.Show();
            // Only this test hears the clicks: a list control left subscribed by another test would open dialogs.
            FieldInfo fileSend = typeof(CloudBoxHelper).GetField("fileSend", BindingFlags.NonPublic | BindingFlags.Static);
            object others = fileSend.GetValue(null);
            // Setting the event's backing field to null drops every handler, so only the recorder
            // added next receives clicks.
            fileSend.SetValue(null, null);
            CloudBoxHelper.fileSend += record;
            try
            {
                menu.UpdateMenu(null);
                Assert.Equal(new[] { "btnUpload", "btnUploadFolder", "btnNew", "btnRefresh" }, Buttons(menu));
                Assert.Equal(new[] { "toolUpload", "toolUploadFolder", "toolNew", "toolRefresh" }, Items(menu));

                // In these objects, fileType 1 marks a file and 0 marks a folder.
                var file = new CommonFileInfo { id = "f1", fileName = "a.docx", fileType = 1, permission = "" };
                var folder = new CommonFileInfo { id = "d1", fileName = "d", fileType = 0, permission = "" };
                string[] several = { "btnDownload", "btnMove", "btnCopy", "btnDelete", "btnFavorite" };
                menu.UpdateMenu(new List<object> { file });
                Assert.Equal(several, Buttons(menu));
                Assert.Equal(new[] { "toolOpen", "toolDownload", "toolRename", "toolMove", "toolCopy", "toolDelete", "toolLock",
                    "toolLabel", "toolHistory", "toolShareLink", "toolPermission", "toolFavorite" }, Items(menu));
                menu.UpdateMenu(new List<object> { file, folder });
                Assert.Equal(several, Buttons(menu));
                // Mixing a file and a folder keeps the five buttons but cuts the popup to the
                // items that apply to both.
                Assert.Equal(new[] { "toolDownload", "toolMove", "toolCopy", "toolDelete", "toolFavorite" }, Items(menu));

                ((ToolStripItem)Field(menu, "toolCopy")).PerformClick();
                // Between the two clicks the selection is cleared, as it would be for a new
                // folder. toolCopy records 1 as its first argument, and toolNewFolder records 0.
                menu.UpdateMenu(null);
                ((ToolStripItem)Field(menu, "toolNewFolder")).PerformClick();
                Assert.Equal(new object[] { 1, eFileOpt.RemoveOrCopy }, sent[0]);
                Assert.Equal(new object[] { 0, eFileOpt.NewFile }, sent[1]);
            }
            finally
            {
                fileSend.SetValue(null, others);
                form.Close();
            }
        }
    }
}
