using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CloudBox.Tests
{
    /// <summary>
    /// What the tests do as a user would: find controls, raise their events, pump messages while workers run, answer modal dialogs.
    /// </summary>
    internal static class Ui
    {
        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>Pumps messages until done holds (workers report back on this thread).</summary>
        public static void Until(Func<bool> done)
        {
            for (var clock = Stopwatch.StartNew(); !done(); Thread.Sleep(20))
            {
                Assert.True(clock.ElapsedMilliseconds < 15000, "timed out; open: " + string.Join(" | ", Application.OpenForms.Cast<Form>()
                    .Select(f => f.Text + " " + string.Join(",", f.Controls.OfType<Label>().Select(l => l.Text)))));
                Application.DoEvents();
            }
        }

        public static void Pump(int milliseconds)
        {
            var clock = Stopwatch.StartNew();
            Until(() => clock.ElapsedMilliseconds > milliseconds);
        }

        /// <summary>For a modal dialog: runs step on a timer once the dialog runs modal, until step returns true.</summary>
        public static void WhenOpen<T>(Func<T, bool> step) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                if (Application.OpenForms.OfType<T>().Where(f => f.Visible && f.Modal).ToList().Any(step)) timer.Dispose();
            };
            timer.Start();
        }

        /// <summary>Answers the next folder browser (FolderBrowserDialogThread shows it on a thread of its own) with path.</summary>
        public static void WhenFolderAsked(string path)
        {
            WhenOpen<Form>(box =>
            {
                // Mono's dialog form knows its FolderBrowserDialog as "owner".
                var dialog = box.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) as FolderBrowserDialog;
                if (dialog == null) return false;
                box.BeginInvoke((Action)(() =>
                {
                    typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, path);
                    box.DialogResult = DialogResult.OK;
                }));
                return true;
            });
        }
    }
}
