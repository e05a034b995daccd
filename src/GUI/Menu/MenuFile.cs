/*
 * Sets which toolbar buttons and context-menu items show for the current workspace and selection,
 * and turns each click into a file-operation message through CloudBoxHelper.SendFileOptMsg.
 * UpdateMenu reads the workspace from RuntimeContext, counts the selected items and checks their
 * permission strings. It keeps the last open folder in parentInfo, whose permission decides upload
 * and new inside team and shared-with-me folders. A button and a menu item with the same action
 * share one handler, so the toolbar and the context menu shown by PopMenu send the same message.
 */
using CloudBox.Context;
using CloudBox.GUI.Dialog;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CloudBox.GUI.Menu
{
    /// <summary>
    /// 文件菜单栏：个人文件、团队空间、共享给我（根目录与子目录）、我的共享子目录、最近访问
    /// </summary>
    public partial class MenuFile : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MenuFile));

        // The open folder, as sent with Change_MenuBarByPar (team and shared-with-me folders).
        private CommonFileInfo parentInfo;

        public MenuFile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// obj is the List&lt;object&gt; of the checked items' Tags, or null for no selection. A
        /// CommonFileInfo is the open folder (Change_MenuBarByPar) and counts as no selection; its
        /// permission decides upload and new in team and shared-with-me folders.
        /// </summary>
        public void UpdateMenu(object obj)
        {
            // Any exception is logged, and the visibility set so far is kept as is.
            try
            {
                WorkSpaceEnum ws = RuntimeContext.GetContext().currentWorkSpace;
                // Kept across later calls: a following selection list leaves parentInfo unchanged,
                // so upload still follows the open folder.
                if (obj is CommonFileInfo)
                {
                    parentInfo = (CommonFileInfo)obj;
                }
                // A folder object or null becomes an empty list, i.e. no selection.
                List<object> list = obj as List<object> ?? new List<object>();
                bool recent = ws == WorkSpaceEnum.LASTERVISIT, root = ws == WorkSpaceEnum.OTHER_SHARE;
                // Personal files and my-share subfolders are the user's own: every right. Recent
                // items carry no permission; their handlers ask the server.
                bool full = ws == WorkSpaceEnum.PERSON_FILE || ws == WorkSpaceEnum.MYSHARE_SUB;
                List<CommonFileInfo> files = list.OfType<CommonFileInfo>().ToList();
                // Recent-visit selections hold CollectionFileInfo, other workspaces hold
                // CommonFileInfo. In the recent view files stays empty, so every files[0] below is
                // reached only after a !recent test, directly or through folder.
                int count = recent ? list.OfType<CollectionFileInfo>().Count() : files.Count;
                // all(check) is true without any check in full or recent workspaces; otherwise
                // every selected file must pass. With nothing selected, All returns true, so each
                // use below also requires !none or one.
                Func<Func<string, bool>, bool> all = right => full || recent || files.All(f => right(f.permission));

                bool none = count == 0, one = count == 1;
                // fileType 0 counts as a folder. Any other single selection, including a single
                // recent item, counts as a file.
                bool folder = one && !recent && files[0].fileType == 0, file = one && !folder;
                bool edit = all(CommonUtils.IsEditPermission), down = all(CommonUtils.IsDownloadPermission);
                // Upload and new need an empty selection. They are granted outright in personal
                // and my-share folders, and in team or shared-with-me subfolders only when the
                // open folder's permission passes IsUploadPermission. Every other workspace hides
                // all six entries.
                bool upload = none && (full || ((ws == WorkSpaceEnum.COMPANY_SUBSPACE || ws == WorkSpaceEnum.OTHERSHARE_SUB)
                    && parentInfo != null && CommonUtils.IsUploadPermission(parentInfo.permission)));

                btnUpload.Visible = btnUploadFolder.Visible = btnNew.Visible = upload;
                toolUpload.Visible = toolUploadFolder.Visible = toolNew.Visible = upload;
                // Refresh appears only when nothing is selected.
                btnRefresh.Visible = toolRefresh.Visible = none;
                btnClearAll.Visible = none && recent;
                toolOpen.Visible = one;
                btnDownload.Visible = toolDownload.Visible = !none && down;
                toolRename.Visible = one && edit && !root;
                // At the shared-with-me root, rename, move, copy, label and favorite are hidden
                // whatever the permission.
                btnMove.Visible = toolMove.Visible = !none && edit && !root;
                btnCopy.Visible = toolCopy.Visible = !none && down && !root;
                // At the shared-with-me root, delete leaves the share.
                btnDelete.Visible = toolDelete.Visible = !none && (edit || root);
                btnDelete.Text = toolDelete.Text = root ? "退出共享" : "删除";
                toolRemoveRecord.Visible = !none && recent;
                // lockType 1 shows Unlock and any other value shows Lock, so a single editable
                // file outside recent gets exactly one of the pair.
                toolLock.Visible = file && !recent && edit && files[0].lockType != 1;
                toolUnlock.Visible = file && !recent && edit && files[0].lockType == 1;
                toolLabel.Visible = one && !recent && !root && edit;
                toolProperty.Visible = folder;
                toolHistory.Visible = file;
                toolShareLink.Visible = one && down;
                // Share settings need admin rights on the one selected item, unless the workspace
                // is personal or my-share.
                toolPermission.Visible = one && !recent && all(CommonUtils.IsAdminPermission);
                btnFavorite.Visible = toolFavorite.Visible = !none && !root;
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
        }

        /// <summary>
        /// Shows the context menu with the visibility left by the last UpdateMenu call.
        /// </summary>
        public void PopMenu(Control control, Point position)
        {
            filePopmenu.Show(control, position);
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            // The file dialog is shown through OpenFileDialogThread. Its handle callback sends the
            // chosen paths as one Upload_File message.
            OpenFileDialogThread thread = new OpenFileDialogThread(this);
            thread.handle += (s, dialog) => CloudBoxHelper.SendFileOptMsg(((OpenFileDialog)dialog).FileNames, eFileOpt.Upload_File);
            thread.Show();
        }

        private void btnUploadFolder_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.Upload_Folder);
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // Opens the new-item submenu just below the button.
            newPopmenu.Show(btnNew, new Point(0, btnNew.Height));
        }

        /// <summary>
        /// The item's Tag is the type: 0 folder, 1 Word, 2 PPT, 3 Excel.
        /// </summary>
        private void toolNewItem_Click(object sender, EventArgs e)
        {
            // The payload is the Tag integer set in InitializeComponent.
            CloudBoxHelper.SendFileOptMsg((int)((ToolStripItem)sender).Tag, eFileOpt.NewFile);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.Refresh);
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.ClearAll);
        }

        private void toolOpen_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.OpenFileOrFolder);
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.DownLoad_File);
        }

        private void toolRename_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.RenameFile);
        }

        private void btnMove_Click(object sender, EventArgs e)
        {
            // Move and copy share RemoveOrCopy; the payload 0 here and 1 in btnCopy_Click tells
            // them apart.
            CloudBoxHelper.SendFileOptMsg(0, eFileOpt.RemoveOrCopy);
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(1, eFileOpt.RemoveOrCopy);
        }

        /// <summary>
        /// Recent items go to the recycle bin through DeleteToRecycle; elsewhere DeleteFile.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            bool recent = RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.LASTERVISIT;
            CloudBoxHelper.SendFileOptMsg(null, recent ? eFileOpt.DeleteToRecycle : eFileOpt.DeleteFile);
        }

        /// <summary>
        /// Removes the recent-visit records only.
        /// </summary>
        private void toolRemoveRecord_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.DeleteFile);
        }

        private void toolLock_Click(object sender, EventArgs e)
        {
            // Lock and Unlock share this handler: 0 when the Lock item was clicked, 1 for Unlock.
            CloudBoxHelper.SendFileOptMsg(sender == toolLock ? 0 : 1, eFileOpt.LockFile);
        }

        private void toolLabel_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.AddLabel);
        }

        private void toolProperty_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.FolderProperty);
        }

        private void toolHistory_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.FileHistoryVersion);
        }

        private void toolShareLink_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(0, eFileOpt.ShareLink);
        }

        private void toolPermission_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.SetPermission);
        }

        private void btnFavorite_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(0, eFileOpt.AddToCollection);
        }
    }
}
