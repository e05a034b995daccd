/*
 * Side panel that shows the recent activity of one folder under a title bar whose permission
 * button sends a set-permission message for it. DoWorkStart records the folder and a pending-load
 * flag, and it starts the BackgroundWorker only while the panel is visible and the worker idle.
 * OnVisibleChanged and the completion handler pick up a load left pending. The worker returns its
 * folder id along with the parsed list, so the completion handler can drop a result for a folder
 * that is no longer current and load the current one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using Newtonsoft.Json.Linq;

namespace CloudBox.GUI.MainFormControl
{
    /// <summary>
    /// 文件列表右侧的动态栏（团队、他人共享和我的共享的子文件夹）：标题、权限设置按钮和该文件夹的动态列表。
    /// 动态在后台线程中用 RequestHelper.DynamicGetList 读取；栏隐藏时只记下文件夹，显示时再读取。
    /// </summary>
    public class DynamicView : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DynamicView));
        /// <summary>
        /// Size of the single page requested (page 1), so at most 100 entries are shown.
        /// </summary>
        private const int DYNAMIC_COUNT = 100;

        private readonly BackgroundWorker bgWorker = new BackgroundWorker();
        private readonly Panel panelTitle = new Panel();
        private readonly Label labelTitle = new Label();
        private readonly Button btnPermission = new Button();
        private readonly FlowObjectView flowView = new FlowObjectView();
        private readonly EmptyView emptyView = new EmptyView();
        private string fileId = "";
        /// <summary>
        /// True while a load for fileId is still owed; it is cleared only when a worker actually
        /// starts.
        /// </summary>
        private bool needLoad = false;

        public DynamicView()
        {
            BackColor = Color.White;
            Font = new Font("Microsoft YaHei", 9F);
            Size = new Size(258, 500);

            labelTitle.Text = "动态";
            labelTitle.Font = new Font("Microsoft YaHei", 10F, FontStyle.Bold);
            labelTitle.ForeColor = Color.FromArgb(81, 81, 81);
            labelTitle.AutoSize = true;
            labelTitle.Location = new Point(10, 10);

            btnPermission.Text = "权限设置";
            btnPermission.FlatStyle = FlatStyle.Flat;
            btnPermission.FlatAppearance.BorderColor = Color.FromArgb(45, 140, 240);
            btnPermission.ForeColor = Color.FromArgb(45, 140, 240);
            btnPermission.Cursor = Cursors.Hand;
            btnPermission.Size = new Size(76, 26);
            btnPermission.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnPermission.Visible = false;
            btnPermission.Click += new EventHandler(btnPermission_Click);

            panelTitle.Dock = DockStyle.Top;
            panelTitle.Height = 40;
            panelTitle.Controls.Add(labelTitle);
            panelTitle.Controls.Add(btnPermission);
            panelTitle.Paint += new PaintEventHandler(panelTitle_Paint);
            // Anchored right, the button keeps its 84 px offset from the title's right edge as the
            // panel resizes.
            btnPermission.Location = new Point(panelTitle.Width - 84, 7);

            flowView.Dock = DockStyle.Fill;
            flowView.ObjectType = ObjectType.Dynamics;
            flowView.MatchSize = true;
            flowView.BackColor = Color.White;
            emptyView.Dock = DockStyle.Fill;
            emptyView.SetEmptyView(2);
            emptyView.Visible = false;

            Controls.Add(flowView);
            Controls.Add(emptyView);
            // Added last, the title panel is docked first, so the Fill views take only the space
            // below it.
            Controls.Add(panelTitle);

            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// 读取文件夹 fileId 的动态；visible 为 false（栏未显示）时只记下，等栏显示时再读取
        /// </summary>
        public void DoWorkStart(string fileId, bool visible)
        {
            this.fileId = fileId ?? "";
            // The flag is set before the checks, so a hidden panel, an empty id or a busy worker
            // leaves the load pending. A call for the same folder while the worker is busy makes
            // the completion handler load that folder once more.
            needLoad = true;
            if (!visible || string.IsNullOrEmpty(this.fileId) || bgWorker.IsBusy) return;
            needLoad = false;
            bgWorker.RunWorkerAsync(this.fileId);
        }

        /// <summary>
        /// 有管理权限时显示“权限设置”按钮
        /// </summary>
        public void SetPermissionBtnVisible(bool visible)
        {
            btnPermission.Visible = visible;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Showing the panel runs the load that DoWorkStart put off while the panel was hidden.
            if (Visible && needLoad) DoWorkStart(fileId, true);
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string id = (string)e.Argument;
            ResultResponse result = RequestHelper.DynamicGetList(id, 1, DYNAMIC_COUNT);
            List<object> list = new List<object>();
            if (result != null && result.success)
            {
                // data may be an object holding the array under "datas", or the array itself;
                // anything else yields an empty list, and entries that ParseDynamicInfoObject
                // rejects are skipped.
                JToken datas = result.data is JObject ? ((JObject)result.data)["datas"] : result.data as JToken;
                if (datas is JArray)
                {
                    foreach (JToken item in ((JArray)datas).Children())
                    {
                        DynamicObjectInfo info = CommonUtils.ParseDynamicInfoObject(item);
                        if (info != null) list.Add(info);
                    }
                }
            }
            else if (result != null && result.data != null && "未登录".Equals(result.msg) && "20000006".Equals(CommonUtils.ObjToString(result.data)))
            {
                // A not-logged-in reply carrying this code sends a log-out message; the list still
                // comes back empty.
                CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
            }
            // The requested id travels with the list because fileId may change before completion.
            e.Result = new object[] { id, list };
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Returning here also skips the reload check at the end.
                if (IsDisposed) return;
                if (e.Error != null)
                {
                    log.Info("获取动态列表异常::" + e.Error.Message, e.Error);
                }
                else
                {
                    object[] res = (object[])e.Result;
                    // 读取期间换了文件夹：丢弃这次结果，下面重新读取
                    if (((string)res[0]).Equals(fileId))
                    {
                        List<object> list = (List<object>)res[1];
                        flowView.ClearData();
                        flowView.AddRange(list.ToArray());
                        // An empty list swaps the flow view for the empty view and brings it to
                        // the front.
                        emptyView.Visible = list.Count == 0;
                        flowView.Visible = list.Count > 0;
                        if (list.Count == 0) emptyView.BringToFront();
                    }
                    else needLoad = true;
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
            // This runs after errors too, so a load left pending during a failed request is still
            // started.
            if (needLoad && Visible) DoWorkStart(fileId, true);
        }

        private void btnPermission_Click(object sender, EventArgs e)
        {
            // 非空的参数让列表为当前文件夹（其父对象）设置权限
            CloudBoxHelper.SendFileOptMsg(fileId, eFileOpt.SetPermission);
        }

        private void panelTitle_Paint(object sender, PaintEventArgs e)
        {
            using (Pen line = new Pen(Color.FromArgb(230, 230, 230)))
            {
                // One-pixel separator along the title's bottom row, at y = 40 - 1 = 39.
                e.Graphics.DrawLine(line, 0, panelTitle.Height - 1, panelTitle.Width, panelTitle.Height - 1);
            }
        }
    }
}
