/*
 * A navigation menu that switches the main view between workspaces and can expand a list of team
 * entries under the team item. Each fixed button unchecks every button in both strips, checks
 * itself, stores a WorkSpaceEnum in RuntimeContext.currentWorkSpace and posts a message through
 * CloudBoxHelper.SendMessage. The team item toggles per-team buttons inserted at index 2 of the
 * main strip; the list comes from RequestHelper.CompanyGetRoot on a BackgroundWorker and is cached
 * in teamInfoList. ifTeamListDisplay and isUpdatelist decide whether a toggle fetches, reuses the
 * cache or removes the buttons. A custom scroll bar pages the strip by hiding items, and Paint
 * handlers draw icons, team names and a transfer badge.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CloudBox.GUI.MainFormControl;
using CloudBox.Properties;
using CloudBox.Helpers;

using log4net;
using System.Net.NetworkInformation;
using CloudBox.Context;
using CloudBox.Utils;
using System.Drawing;
using Newtonsoft.Json.Linq;
using CloudBox.GUI.Dialog;
using CCWin.Win32.Const;
using System.ComponentModel;
using CCWin.SkinControl;

namespace CloudBox.GUI.Controls
{
    public partial class FunctionMenuControl : UserControl
    {
        /// <summary>
        /// Logger shared by every instance; failures here are logged at Info level rather than
        /// shown to the user.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(FunctionMenuControl));
        private ListViewControl listViewControl;
        /// <summary>
        /// Cached team list; UpdateTeamView(false) removes exactly teamInfoList.Count items from
        /// index 2, so the number of inserted team buttons must equal this count when the list
        /// collapses.
        /// </summary>
        private List<TeamInfo> teamInfoList = new List<TeamInfo>();
        /// <summary>
        /// Replaced by a new worker on every GetTeamList call; only the latest one is referenced.
        /// </summary>
        private BackgroundWorker bgWorker;
        /// <summary>
        /// True means the team list is collapsed and the next toggle expands it; OpenTeamSpace
        /// flips it after every toggle, and the team item's Paint handler picks the arrow image
        /// from it.
        /// </summary>
        private bool ifTeamListDisplay = true;
        /// <summary>
        /// The arrow's draw position and the origin of rectOpen; both must move together or the hit
        /// test drifts from the icon.
        /// </summary>
        private static int pointX1 = 136;
        private static int pointY1 = 13;
        /// <summary>
        /// The admin icon's draw position on the team item and on each team button, and the origin
        /// of rectSetting.
        /// </summary>
        private static int pointX2 = 185;
        private static int pointY2 = 13;
        private Rectangle rectOpen;
        private Rectangle rectSetting;
        /// <summary>
        /// True forces the next expansion to fetch from the server instead of reusing teamInfoList;
        /// starts true so the first expansion always fetches.
        /// </summary>
        private bool isUpdatelist = true;
        /// <summary>
        /// Pending transfer count shown as a badge by tsbTransfer_Paint; zero or less hides the
        /// badge.
        /// </summary>
        private int transferCount = 0;
        public FunctionMenuControl()
        {
            InitializeComponent();
            // These hit rectangles must stay on the same coordinates the Paint handlers use for
            // the arrow and the admin icon. MouseDown compares the press, taken relative to the
            // item, against them.
            rectOpen = new Rectangle(new Point(pointX1, pointY1), new Size(14, 14));
            rectSetting = new Rectangle(new Point(pointX2, pointY2), new Size(14, 14));
        }

        /// <summary>
        /// 团队空间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbEnterpriseSpace_Click(object sender, EventArgs e)
        {
            OpenTeamSpace();
        }

        /// <summary>
        /// Paints over the designer-drawn team item: the arrow shows the collapse state, and admins
        /// get an extra icon at the spot rectSetting tests in tsbEnterpriseSpace_MouseDown.
        /// </summary>
        private void tsbEnterpriseSpace_Paint(object sender, PaintEventArgs e)
        {
            if (ifTeamListDisplay)
            {
                e.Graphics.DrawImage(Resources.open_grey, pointX1, pointY1, 13, 13);
            }
            else
            {
                e.Graphics.DrawImage(Resources.Close_grey, pointX1, pointY1, 13, 13);
            }
            if (RuntimeContext.GetContext().UserInfo.isAdmin)
            {
                e.Graphics.DrawImage(Resources.create, pointX2, pointY2);
            }

        }

        /// <summary>
        /// Click handler attached to every generated team button; the button's Tag carries its
        /// TeamInfo, and that team's fileId is posted so the list view opens that team's root.
        /// </summary>
        private void toolstripTeam_Click(object sender, EventArgs e)
        {
            ToolStripButton toolstrip = (ToolStripButton)sender;
            SetAllItemUnChecked();
            toolstrip.Checked = true;
            // The workspace is switched even when the Tag is not a TeamInfo, in which case no
            // update message is sent.
            RuntimeContext.GetContext().currentWorkSpace = WorkSpaceEnum.COMPANY_SUBSPACE;
            TeamInfo companyInfo = toolstrip.Tag as TeamInfo;
            if (companyInfo != null)
            {
                CloudBoxHelper.SendMessage(companyInfo.fileId, eFrom.Update_ListView);
            }
        }

        /// <summary>
        /// 设置所有工具栏不为check状态
        /// </summary>
        private void SetAllItemUnChecked()
        {
            // Both strips are cleared because the selection is exclusive across them; items that
            // are not ToolStripButton are skipped.
            foreach (var item in skinToolStripFuntionMenu.Items)
            {
                var toolstrip = item as ToolStripButton;
                if (toolstrip != null)
                {
                    toolstrip.Checked = false;
                }
            }
            foreach (var item in skinToolStripQuickVisit.Items)
            {
                var toolstrip = item as ToolStripButton;
                if (toolstrip != null)
                {
                    toolstrip.Checked = false;
                }
            }
        }

        /// <summary>
        /// 编辑团队名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolstripTeam_MouseDown(object sender, MouseEventArgs e)
        {
            ToolStripButton toolstrip = (ToolStripButton)sender;
            if (toolstrip.Tag != null)
            {
                TeamInfo companyInfo = toolstrip.Tag as TeamInfo;
                if (companyInfo == null)
                {
                    return;
                }
                // Converts the cursor into coordinates relative to this button so it can be
                // compared with rectSetting; e.g. a press at (190,140) in the strip on a button at
                // (0,120) gives (190,20), inside rectSetting (185..198, 13..26).
                Point point = skinToolStripFuntionMenu.PointToClient(Control.MousePosition) - (Size)toolstrip.Bounds.Location;
                // The dialog opens only when CommonUtils.WindowExists returns false for that
                // title, so a second copy is not opened while one exists.
                if (rectSetting.Contains(point)&&!CommonUtils.WindowExists("团队空间"))
                {
                    if (RuntimeContext.GetContext().UserInfo.isAdmin)
                    {
                        DlgCreateTeam creteTeam = new DlgCreateTeam();
                        creteTeam.StartPosition = FormStartPosition.CenterParent;
                        creteTeam.TeamId = companyInfo.id;
                        creteTeam.DlyType = 1;
                        if (creteTeam.ShowDialog() == DialogResult.OK)
                        {
                            // After an edit the list is collapsed, the cache is marked stale, and
                            // OpenTeamSpace then refetches and re-expands, so renamed teams show
                            // up.
                            UpdateTeamView(false);
                            ifTeamListDisplay = true;
                            isUpdatelist = true;
                            OpenTeamSpace();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generated team buttons have empty Text, so this handler draws the team name itself,
        /// starting at x 75 and centred vertically.
        /// </summary>
        private void toolstripTeam_Paint(object sender, PaintEventArgs e)
        {
            ToolStripButton toolstrip = (ToolStripButton)sender;
            using (Brush brush = new SolidBrush(toolstrip.ForeColor))
            {
                if (toolstrip.Tag != null)
                {
                    TeamInfo companyInfo = toolstrip.Tag as TeamInfo;
                    if(companyInfo == null)
                    {
                        return;
                    }

                    string str = companyInfo.libName;
                    Size size = TextRenderer.MeasureText(e.Graphics,companyInfo.libName, this.Font);

                    // Names wider than 100 px are cut in proportion to their width; e.g. a
                    // 20-character name measuring 160 px keeps 100*20/160 = 12 characters plus
                    // "...".
                    if (size.Width > 100)
                    {
                        str = companyInfo.libName.Substring(0, 100 * companyInfo.libName.Length / size.Width)+"...";
                    }

                    Point point = new Point(75,(toolstrip.Height - size.Height) / 2);
                    e.Graphics.DrawString(str, toolstrip.Font, brush, point);
                }
            }
            // Admins see a settings icon at pointX2/pointY2, the area toolstripTeam_MouseDown
            // tests with rectSetting.
            if (RuntimeContext.GetContext().UserInfo.isAdmin)
            {
                e.Graphics.DrawImage(Resources.setting, pointX2, pointY2);
            }
        }

        /// <summary>
        /// 新建团队
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbEnterpriseSpace_MouseDown(object sender, MouseEventArgs e)
        {
            Point point = skinToolStripFuntionMenu.PointToClient(Control.MousePosition) - (Size)tsbEnterpriseSpace.Bounds.Location;
            // A press on the arrow returns at once and leaves the toggling to the Click handler.
            if (rectOpen.Contains(point))
            {
                return;
            }
            if (rectSetting.Contains(point) && !CommonUtils.WindowExists("团队空间"))
            {
                if (RuntimeContext.GetContext().UserInfo.isAdmin)
                {
                    DlgCreateTeam creteTeam = new DlgCreateTeam();
                    creteTeam.StartPosition = FormStartPosition.CenterParent;
                    creteTeam.DlyType = 0;
                    if (creteTeam.ShowDialog() == DialogResult.OK)
                    {
                        // The cache is always marked stale; an expanded list is closed and
                        // refetched at once, while a collapsed one refetches on its next
                        // expansion.
                        isUpdatelist = true;
                        if (!ifTeamListDisplay)
                        {
                            UpdateTeamView(false);
                            ifTeamListDisplay = true;
                            OpenTeamSpace();
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Toggles the team list: when collapsed it fetches if the cache is stale, otherwise
        /// inserts buttons from the cache; when expanded it removes them. The flag flips right
        /// away, before any fetch completes.
        /// </summary>
        private void OpenTeamSpace()
        {
            if (ifTeamListDisplay)
            {
                if (isUpdatelist)
                {
                    isUpdatelist = false;
                    GetTeamList();
                }
                else
                {
                    UpdateTeamView(true);
                }

            }
            else
            {
                UpdateTeamView(false);
            }
            ifTeamListDisplay=!ifTeamListDisplay;
        }

        /// <summary>
        /// 更新团队列表
        /// </summary>
        /// <param name="isDisplay"></param>
        private void UpdateTeamView(bool isDisplay)
        {
            if(isDisplay)
            {
                if (teamInfoList.Count > 0)
                {
                    foreach (TeamInfo teamInfo in teamInfoList)
                    {
                        ToolStripButton tsb = new ToolStripButton();
                        tsb.AutoSize = false;
                        tsb.Font = new System.Drawing.Font("微软雅黑", 9F);
                        tsb.ForeColor = Color.Gray;
                        tsb.ImageScaling = ToolStripItemImageScaling.None;
                        tsb.ImageTransparentColor = System.Drawing.Color.Magenta;
                        tsb.ImageAlign = ContentAlignment.MiddleLeft;
                        tsb.Size = new System.Drawing.Size(230, 40);
                        tsb.Text = "";
                        tsb.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
                        tsb.Click += new System.EventHandler(toolstripTeam_Click);
                        tsb.MouseDown += new System.Windows.Forms.MouseEventHandler(toolstripTeam_MouseDown);
                        tsb.Paint += new System.Windows.Forms.PaintEventHandler(toolstripTeam_Paint);
                        tsb.Tag = teamInfo;
                        // Each insert goes to index 2, after the recent-visit and team items, so
                        // the order reverses: teams A, B, C end up as C, B, A directly above the
                        // personal-file item.
                        skinToolStripFuntionMenu.Items.Insert(2, tsb);
                    }
                }
                else
                {
                    // With an empty cache a fetch is started instead; the completion handler
                    // inserts buttons only when it gets at least one team.
                    GetTeamList();
                }
                // The scroll bar appears only when items exceed the whole rows that fit; e.g. a
                // 288 px strip with 40 px items fits 7, so 7 fixed plus 3 teams (10) shows it.
                skinVScrollBar.Visible = skinToolStripFuntionMenu.Items.Count > skinToolStripFuntionMenu.Height / skinToolStripFuntionMenu.Items[0].Height;
            }
            else
            {
                skinVScrollBar.Visible = false;
                for (int i = 0; i < teamInfoList.Count; i++)
                {
                    // Removing at index 2 repeatedly takes out the contiguous block of team
                    // buttons from its start.
                    skinToolStripFuntionMenu.Items.RemoveAt(2);
                }
                for (int j = 0; j < skinToolStripFuntionMenu.Items.Count; j++)
                {
                    // Paging may have hidden items, so all of them are shown again once the strip
                    // no longer needs scrolling.
                    skinToolStripFuntionMenu.Items[j].Visible = true;
                }
            }
        }

        /// <summary>
        /// 获取团队数据
        /// </summary>
        private void GetTeamList()
        {
            // The worker is created and wired on the UI thread, so RunWorkerCompleted returns to
            // it and may touch the controls directly.
            bgWorker = new BackgroundWorker();
            bgWorker.WorkerReportsProgress = false;
            bgWorker.WorkerSupportsCancellation = true;
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
            bgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread after the fetch; it returns early if the control was disposed
        /// meanwhile, because the handler then touches its controls.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (this.IsDisposed)
                {
                    return;
                }
                if (e.Error != null)
                {
                    log.Info("获取团队空间::" + e.Error.Message);
                }
                else
                {
                    // DoWork leaves Result null when the request threw, so a null response ends
                    // processing here.
                    ResultResponse rspObj = ((ResultResponse)e.Result);
                    if (rspObj == null)
                    {
                        return;
                    }
                    bool success = rspObj.success;
                    string msg = rspObj.msg;
                    //把数据加载到列表中
                    if (success)
                    {
                        JToken jdata = (JToken)rspObj.data;
                        if (jdata != null)
                        {
                            if (jdata is JArray)
                            {
                                JArray js = (JArray)jdata;
                                JEnumerable<JToken> jtokens = js.Children();
                                IEnumerator<JToken> enumerator = jtokens.GetEnumerator();
                                // The cache is cleared only when the data is an array, so any
                                // other shape keeps the previous teams.
                                teamInfoList.Clear();
                                while (enumerator.MoveNext())
                                {
                                    JToken jtoken = enumerator.Current;
                                    // Children that are objects, or properties whose value is an
                                    // object, are parsed into TeamInfo; anything else is skipped,
                                    // and an exception ends up in the outer catch and log.
                                    if (jtoken is JObject || ((JProperty)jtoken).Value is JObject)
                                    {
                                        TeamInfo companyInfo = CommonUtils.ParseTeamInfoObject(jtoken);
                                        teamInfoList.Add(companyInfo);

                                    }

                                }
                            }
                        }
                        // Shown only while the list is still expanded, and only when there are teams:
                        // UpdateTeamView(true) fetches an empty list anew, which came back here without end.
                        if (!ifTeamListDisplay && teamInfoList.Count > 0) UpdateTeamView(true);
                    }
                    else
                    {
                        if (rspObj.data != null)
                        {
                            // A failed response whose msg and error code both match the literal
                            // values here posts LoginOut; any other failure is dropped.
                            string errorCode = CommonUtils.ObjToString(rspObj.data);
                            if ("未登录".Equals(msg) && "20000006".Equals(errorCode))
                            {
                                CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
                            }
                        }
                    }
                }

            }
            catch (Exception xe)
            {
                log.Info("获取团队空间::" + xe.Message, xe);
            }
        }

        /// <summary>
        /// Runs off the UI thread, so it only performs the request and hands the response back
        /// through e.Result without touching controls.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                ResultResponse rspObj = RequestHelper.CompanyGetRoot(false);
                e.Result = rspObj;
            }
            catch (Exception xe)
            {
                log.Info("获取团队空间::" + xe.Message, xe);
            }
        }
        /// <summary>
        ///个人文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbPersonalFile_Click(object sender, EventArgs e)
        {
            SetAllItemUnChecked();
            tsbPersonalFile.Checked = true;
            RuntimeContext.GetContext().currentWorkSpace = WorkSpaceEnum.PERSON_FILE;
            CloudBoxHelper.SendMessage(null, eFrom.Update_ListView);
     
        }
        /// <summary>
        /// 最近访问
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbRecentVisit_Click(object sender, EventArgs e)
        {
            // The guard means a second click on the already-selected entry sends nothing; the
            // handlers that follow for favorites, share link, recycle bin, transfer and sync work
            // the same way.
            if (!tsbRecentVisit.Checked)
            {
                SetAllItemUnChecked();
                tsbRecentVisit.Checked = true;
                RuntimeContext.GetContext().currentWorkSpace = WorkSpaceEnum.LASTERVISIT;
                CloudBoxHelper.SendMessage(null, eFrom.Update_ListView);
            }
        }

        /// <summary>
        /// 我的收藏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbMyFavorities_Click(object sender, EventArgs e)
        {
            if (!tsbMyFavorities.Checked)
            {
                SetAllItemUnChecked();
                tsbMyFavorities.Checked = true;
                RuntimeContext.GetContext().currentWorkSpace = WorkSpaceEnum.COLLECTION;
                CloudBoxHelper.SendMessage(null, eFrom.Update_ListView);
            }
        }

        /// <summary>
        /// 共享文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbShareFile_Click(object sender, EventArgs e)
        {
            // Like the personal-file button, it has no Checked guard, so every click refreshes.
            SetAllItemUnChecked();
            tsbShareFile.Checked = true;
            RuntimeContext.GetContext().currentWorkSpace = WorkSpaceEnum.OTHER_SHARE;
            CloudBoxHelper.SendMessage(null, eFrom.Update_ListView);
        }
        /// <summary>
        /// 链接共享
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbShareLink_Click(object sender, EventArgs e)
        {
            if (!tsbShareLink.Checked)
            {
                SetAllItemUnChecked();
                tsbShareLink.Checked = true;
                RuntimeContext.GetContext().currentWorkSpace = WorkSpaceEnum.SHARE_LINK;
                CloudBoxHelper.SendMessage(null, eFrom.Update_ListView);
            }
        }

        /// <summary>
        /// 回收站
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbRecycleBin_Click(object sender, EventArgs e)
        {
            if (!tsbRecycleBin.Checked)
            {
                SetAllItemUnChecked();
                tsbRecycleBin.Checked = true;
                RuntimeContext.GetContext().currentWorkSpace = WorkSpaceEnum.RECYCLE;
                CloudBoxHelper.SendMessage(null, eFrom.Update_ListView);
            }
        }
        /// <summary>
        /// 传输列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbTransfer_Click(object sender, EventArgs e)
        {
            if (!tsbTransfer.Checked)
            {
                SetAllItemUnChecked();
                tsbTransfer.Checked = true;
                RuntimeContext.GetContext().currentWorkSpace = WorkSpaceEnum.FILE_UPLOAD;
                // Unlike the other entries, this posts ObjectType.Upload with DoFileTransfer
                // instead of an Update_ListView message.
                CloudBoxHelper.SendMessage(ObjectType.Upload, eFrom.DoFileTransfer);
            }
        }
        /// <summary>
        /// 我的同步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbMysync_Click(object sender, EventArgs e)
        {
            if (!tsbMysync.Checked)
            {
                SetAllItemUnChecked();
                tsbMysync.Checked = true;
                RuntimeContext.GetContext().currentWorkSpace = WorkSpaceEnum.My_SYNC;
                CloudBoxHelper.SendMessage(null, eFrom.Update_ListView);
            }
        }

        /// <summary>
        /// 设置个人文件checked属性
        /// </summary>
        public void SetTsbPersonFileChecked()
        {
            // PerformClick runs the full click handler, so the workspace is also set to
            // PERSON_FILE and the list view is reloaded, not just the check mark.
            tsbPersonalFile.PerformClick();
        }

        /// <summary>
        /// 设置checked属性
        /// </summary>
        /// <param name="str"></param>
        public void SetTsbControlChecked(object str)
        {
            SetAllItemUnChecked();
            WorkSpaceEnum workSpace = RuntimeContext.GetContext().currentWorkSpace;
            string fileId = CommonUtils.ObjToString(str);
            if (string.IsNullOrEmpty(fileId))
            {
                switch (workSpace)
                {
                    // COMPANY and MY_SHARE leave every button unchecked.
                    case WorkSpaceEnum.COMPANY:
                        break;
                    case WorkSpaceEnum.MY_SHARE:
                        break;
                    case WorkSpaceEnum.PERSON_FILE:
                        tsbPersonalFile.Checked = true;
                        break;
                    case WorkSpaceEnum.COMPANY_SUBSPACE:
                        // A team workspace with a collapsed list expands it by clicking the team
                        // item.
                        if (ifTeamListDisplay)
                        {
                            tsbEnterpriseSpace.PerformClick();
                        }
                        break;
                    case WorkSpaceEnum.OTHER_SHARE:
                    case WorkSpaceEnum.OTHERSHARE_SUB:
                        tsbShareFile.Checked = true;
                        break;
                }
            }
            else
            {
                // Only generated team buttons carry a Tag, so fixed buttons are skipped; the loop
                // stops at the first fileId match.
                foreach (var item in skinToolStripFuntionMenu.Items)
                {
                    var toolstrip = item as ToolStripButton;
                    if (toolstrip != null)
                    {
                        if (toolstrip.Tag != null)
                        {
                            TeamInfo companyInfo = toolstrip.Tag as TeamInfo;
                            if (companyInfo.fileId.Equals(fileId))
                            {
                                toolstrip.Checked = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 更改传输列表图标
        /// </summary>
        /// <param name="ifDisplay"></param>
        public void ChangeTransferImage(bool ifDisplay, int count = 0)
        {
            // The count is stored for tsbTransfer_Paint; the image swap alone picks the busy or
            // idle icon.
            transferCount = count;
            tsbTransfer.Image = ifDisplay ? Resources.transferdoing : Resources.transfer_grey;
        }

        private void tsbPersonalFile_CheckStateChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Draws a red badge at a fixed offset inside the transfer button; e.g. a count of 7 is
        /// drawn in 7 pt, and 250 is shown as "99+" in 6 pt, shifted 3 px right and 1 px down.
        /// </summary>
        private void tsbTransfer_Paint(object sender, PaintEventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            if (transferCount > 0)
            {
                e.Graphics.DrawImage(Resources.circle_red, tsb.Bounds.X + 150, tsb.Bounds.Y +10,20,20);
                Brush bush = new SolidBrush(Color.White);
                using (bush)
                {
                    // The size is measured from the real number even when "99+" is drawn, so the
                    // centring offsets use that measurement.
                    Size size = TextRenderer.MeasureText(e.Graphics, transferCount.ToString(), this.Font);
                    string text = transferCount.ToString();
                    Point point;
                    System.Drawing.Font myFont;
                    if (transferCount < 10)
                    {
                        point = new Point(tsb.Bounds.X + 152 + (20 - size.Width) / 2 + 1, tsb.Bounds.Y + 11 + (20 - size.Height) / 2);
                        myFont = new System.Drawing.Font("Microsoft YaHei", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                    }
                    else if (transferCount < 100)
                    {
                        point = new Point(tsb.Bounds.X + 152 + (20 - size.Width) / 2 + 1, tsb.Bounds.Y + 11 + (20 - size.Height) / 2);
                        myFont = new System.Drawing.Font("Microsoft YaHei", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                    }
                    else
                    {
                        text = "99+";
                        point = new Point(tsb.Bounds.X + 155 + (20 - size.Width) / 2 + 1, tsb.Bounds.Y + 12 + (20 - size.Height) / 2);
                        myFont = new System.Drawing.Font("Microsoft YaHei", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                    }

                    e.Graphics.DrawString(text, myFont, bush, point);
                }
            }
            else
            {
                // With no pending transfers nothing visible is drawn, because the fill uses a
                // transparent brush.
                e.Graphics.FillEllipse(Brushes.Transparent, tsb.Bounds.X + 150, tsb.Bounds.Y + 10, 20, 20);
            }
        }


        /// <summary>
        /// Forwards every scroll position change to the paging logic.
        /// </summary>
        private void skinVScrollBar_ValueChanged(object sender, EventArgs e)
        {
            WLScrollBar scrollBar = sender as WLScrollBar;
            ChangeMenuByValue(scrollBar.Value);
        }

        /// <summary>
        /// Pages the main strip by making only the items that fit visible, starting at an index
        /// scaled from the scroll value; also sizes the thumb by how many screens the items span.
        /// </summary>
        private void ChangeMenuByValue(int value)
        {
            try
            {
                int all_count = skinToolStripFuntionMenu.Items.Count;
                int show_count = skinToolStripFuntionMenu.Height / skinToolStripFuntionMenu.Items[0].Height;
                // Thumb size by ratio of items to visible rows: 1 up to under 2 screens gives 50,
                // 2 or more gives 30, and anything else (including zero rows) gives 10.
                if (show_count > 0 && all_count / show_count >= 1 && all_count / show_count < 2)
                {
                    skinVScrollBar.MiddleButtonLengthPercentage = 50;
                }
                else if (show_count > 0 && all_count / show_count >= 2)
                {
                    skinVScrollBar.MiddleButtonLengthPercentage = 30;
                }
                else
                {
                    skinVScrollBar.MiddleButtonLengthPercentage = 10;
                }
                // Scales the value from the 0-100 range onto the hidden items; e.g. value 50, 10
                // items, 7 visible gives start 50*3/100 = 1, so items 1 to 7 show.
                int startIndex = value * (all_count - show_count) / 100;
                for (int i = 0; i < skinToolStripFuntionMenu.Items.Count; i++)
                {

                    if (i < startIndex || i >= startIndex + show_count)
                    {
                        skinToolStripFuntionMenu.Items[i].Visible = false;

                    }
                    else
                    {
                        skinToolStripFuntionMenu.Items[i].Visible = true;

                    }
                }
            }
            catch (Exception e)
            {
                // Errors such as an empty strip (Items[0]) are logged and the visibility is left
                // as it was.
                log.Info(e.Message, e);
            }

        }

        /// <summary>
        /// A resize changes how many rows fit, so the same scroll value is applied again to
        /// recompute the visible window.
        /// </summary>
        private void skinVScrollBar_SizeChanged(object sender, EventArgs e)
        {
            ChangeMenuByValue(skinVScrollBar.Value);
        }

        private void skinToolStripFuntionMenu_Scroll(object sender, ScrollEventArgs e)
        {
            MessageBox.Show("a");
        }
    }
}
