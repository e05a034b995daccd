/*
 * Drives the sync-folder view's toolbar and right-click menu. UpdateMenu(object) stores the
 * selected SyncFoldInfo items in selectList and switches buttons between the no-selection set
 * (create, refresh, start) and the selection set (delete, open-folder items). UpdateMenu(bool)
 * records isHasSync, which the other overload also reads, so the start button shows correctly only
 * once both have run. Click handlers open sync dialogs or send eFileOpt messages through
 * CloudBoxHelper; the start button toggles the shared RuntimeContext pause flag.
 */
using CloudBox.Context;
using CloudBox.Disk.Object;
using CloudBox.Helpers;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CloudBox.GUI.Menu
{
    public partial class MenuSyncFile : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MenuSyncFile));

        /// <summary>
        /// Set only by UpdateMenu(bool); also gates btnStart in UpdateMenu(object).
        /// </summary>
        bool isHasSync = false; //是否有同步目录

        /// <summary>
        /// Replaced or cleared on each UpdateMenu(object) call; the record and open-local-folder
        /// handlers read its first item.
        /// </summary>
        List<SyncFoldInfo> selectList = new List<SyncFoldInfo>();

        public MenuSyncFile()
        {
            InitializeComponent();
        }

        public void UpdateMenu(Object obj)
        {
            WorkSpaceEnum workSpace = RuntimeContext.GetContext().currentWorkSpace;
            bool isSelectFile = false;
            try
            {
                // Null or the empty-string literal means no selection; any object other than a
                // List<object> throws in the cast and is caught below, leaving the controls as
                // they were.
                if (obj != null && obj != (object)"")
                {
                    List<object> objList = (List<object>)obj;
                    // Non-SyncFoldInfo entries are dropped, so a list with none of them counts as
                    // no selection.
                    selectList = objList.OfType<SyncFoldInfo>().ToList();
                    isSelectFile = selectList.Count > 0;
                }
                else
                {
                    if (selectList != null)
                    {
                        selectList.Clear();
                    }
                    isSelectFile = false;
                }
                this.btnCreateLocalSync.Visible = !isSelectFile;
                this.btnCreateWebSync.Visible = !isSelectFile;
                this.btnRefresh.Visible = !isSelectFile;
                // Start/pause shows only with nothing selected and at least one sync folder
                // present.
                this.btnStart.Visible = !isSelectFile && isHasSync;
                this.btnDelete.Visible = isSelectFile;
                // Already true only when one item is selected; e.g. two selected gives false and
                // hides both open-folder items.
                bool single = isSelectFile && selectList.Count <= 1;
                toolOpenLocalFolder.Visible = single;
                toolOpenWebFolder.Visible = single;
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
        }

        /// <summary>
        /// Shows btnStart without checking the selection; the next UpdateMenu(object) call also
        /// applies that condition.
        /// </summary>
        public void UpdateMenu(bool isHasSync)
        {
            this.isHasSync = isHasSync;
            this.btnStart.Visible = isHasSync;
        }


        public void PopMenu(Control control, System.Drawing.Point position)
        {
            filePopmenu.Show(control, position);
        }

        private void toolSetting_Click(object sender, EventArgs e)
        {
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.Refresh);
        }

        private void btnCreateLocalSync_Click(object sender, EventArgs e)
        {
            // Argument 0 from this button, 1 from the cloud-folder button; the list refreshes only
            // if the dialog returns OK.
            Dialog.DlgSyncSetting dlgSyncSetting = new Dialog.DlgSyncSetting(0);
            dlgSyncSetting.StartPosition = FormStartPosition.CenterScreen;

            if (DialogResult.OK == dlgSyncSetting.ShowDialog())
            {
                CloudBoxHelper.SendFileOptMsg(null, eFileOpt.Refresh);
            }
        }

        private void btnCreateWebSync_Click(object sender, EventArgs e)
        {
            Dialog.DlgSyncSetting dlgSyncSetting = new Dialog.DlgSyncSetting(1);
            dlgSyncSetting.StartPosition = FormStartPosition.CenterScreen;
           

            if (DialogResult.OK == dlgSyncSetting.ShowDialog())
            {
                CloudBoxHelper.SendFileOptMsg(null, eFileOpt.Refresh);
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Flips the pause flag; the status message carries "0" on resume and "1" on pause, and
            // the button text then names the next action.
            if (RuntimeContext.GetContext().IsPaused)
            {
                RuntimeContext.GetContext().IsPaused = false;
                CloudBoxHelper.SendFileOptMsg(new string[] { "0", "同步分析中" }, eFileOpt.UpdateSyncStatus);
                this.btnStart.Text = "暂停";
            }
            else
            {
                RuntimeContext.GetContext().IsPaused = true;
                CloudBoxHelper.SendFileOptMsg(new string[] { "1", "同步已暂停" }, eFileOpt.UpdateSyncStatus);
                this.btnStart.Text = "开始";
            }
            // Sent in both branches so icons reflect the new pause state.
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.UpdateLocalIcon);
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.AddUpdateIconPaths);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
           // Sends no payload; the selection is not passed with the message.
           CloudBoxHelper.SendFileOptMsg(null, eFileOpt.DeleteFile);
        }

        private void btnSyncRecord_Click(object sender, EventArgs e)
        {
            if (selectList!= null && selectList.Count > 0)
            {
                // Only the first selected folder's errors are shown; an empty selection does
                // nothing.
                Dialog.DlgSyncErrorView dlgSyncErrorView = new Dialog.DlgSyncErrorView(selectList[0].CloudFoldId);
                dlgSyncErrorView.StartPosition = FormStartPosition.CenterParent;

                dlgSyncErrorView.ShowDialog();
            }
        }

        private void toolOpenWebFolder_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.OpenWebFold);
        }

        private void toolOpenLocalFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // Throws on an empty selection, which is caught and logged; the menu item is
                // visible only when exactly one folder is selected.
                string localPath = selectList[0].LocalFoldPath;
                if (!string.IsNullOrEmpty(localPath))
                {
                    System.Diagnostics.Process.Start(localPath);
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            
        }

    }
}
