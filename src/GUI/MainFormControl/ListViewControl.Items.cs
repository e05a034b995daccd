/*
 * Turns typed file records from the cloud service into rows of fileListView, and handles the
 * clicks, checkbox selection, view switching, uploads and delayed refresh for that list. Each
 * UpdateXxxFileView method reads RuntimeContext's currentWorkSpace and builds rows only for the
 * workspaces it knows, storing the record in each row's Tag. OpenFileOrFolder, the click handlers
 * and ckbAll read those Tags back, either to navigate through DoWorkStart or to raise messages
 * through CloudBoxHelper. The isSelectAll and currentPage fields are shared between these
 * handlers. UpdateView delays a reload on a background worker and then calls DoWorkStart.
 */
using CCWin.SkinControl;
using CloudBox.Context;
using CloudBox.DAO;
using CloudBox.Disk.Object;
using CloudBox.GUI.Controls;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.GUI.Controls.FileTransferControl;
using CloudBox.Helpers;
using CloudBox.Properties;
using CloudBox.Utils;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace CloudBox.GUI.MainFormControl
{
    /// <summary>
    /// 列表ListView工具区域
    /// </summary>
    public partial class ListViewControl : UserControl
    {
        #region 自定义函数

        /// <summary>
        /// Adds one row per non-null search hit, with columns for size and creation time.
        /// SearchInfo keeps fileType as a string, where "0" is a folder and "1" is a file, unlike
        /// the int fileType of the other record types.
        /// </summary>
        private void UpdateComSeaFileView(List<SearchInfo> comList)
        {
            try
            {
                WorkSpaceEnum work = RuntimeContext.GetContext().currentWorkSpace;

                // BeginUpdate stops repainting while rows are added; the matching EndUpdate sits
                // in finally so painting resumes even when a bad record throws and is only logged.
                this.fileListView.BeginUpdate();
                foreach (SearchInfo item in comList)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    var listItem = new ListViewItem();
                    // In LargeIcon view a name longer than 20 characters is cut to its first 20
                    // plus "...", so a 25-character name shows as 23 characters. Other views show
                    // the full name, and the tooltip always keeps it.
                    listItem.Text = (fileListView.View == View.LargeIcon ? (item.fileName.Length > 20 ? item.fileName.Substring(0, 20) + "..." : item.fileName) : item.fileName);
                    listItem.Tag = item;
                    // Folders get an icon chosen from both the record and the current workspace;
                    // files get one chosen from their extension.
                    listItem.ImageIndex = item.fileType.Equals("0") ? CommonUtils.GetFolderIconId(item, work) : CommonUtils.GetFileIconId(item.fileExt);
                    listItem.ToolTipText = item.fileName;

                    var listitemSize = new ListViewItem.ListViewSubItem();
                    // The size cell is still added for folders, just left empty, so the time stays
                    // in the third column for every row.
                    if (item.fileType.Equals("1"))
                    {
                        listitemSize.Text = CommonUtils.CalculateFileSize(item.fileSize);
                    }
                    listItem.SubItems.Add(listitemSize);

                    var listitemTime = new ListViewItem.ListViewSubItem();
                    listitemTime.Text = item.cTime;
                    listItem.SubItems.Add(listitemTime);
                    fileListView.Items.Add(listItem);
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
            finally
            {
                fileListView.EndUpdate();
            }
        }

        /// <summary>
        /// Builds sync-folder rows by matching each passed entry to the locally stored sync records
        /// by Id. The stored record's fields overwrite those of the caller's objects. Unlike its
        /// siblings, it has no BeginUpdate or try block.
        /// </summary>
        private void UpdateSyncFileView(List<SyncFoldInfo> list)
        {
            List<SyncFoldInfo> allSyncList = SyncFileDAO.GetAllSynInfo();
            // The empty check is on the stored records, not on the passed list; with no stored
            // records an empty view is shown and nothing is added.
            if (allSyncList == null || allSyncList.Count == 0)
            {
                this.SetEmptyView(10);
                return;
            }
            // Sent once before any rows are built, whatever the number of matches turns out to be.
            CloudBoxHelper.SendMessage(true, eFrom.MenuChangeBySync);//修改选择同步文件夹状态
            foreach (SyncFoldInfo info in list)
            {
                // An entry with no stored record of the same Id produces no row; when several
                // stored records share an Id, the break below keeps only the first.
                foreach (SyncFoldInfo ToMine in allSyncList)
                {
                    if (info.Id.Equals(ToMine.Id))
                    {
                        // These assignments change the passed objects themselves, so the caller's
                        // list also holds the stored values afterwards.
                        info.FoldName = ToMine.FoldName;
                        info.ParentIds = ToMine.ParentIds;
                        info.LocalFoldPath = ToMine.LocalFoldPath;
                        info.CloudFoldPath = ToMine.CloudFoldPath;
                        info.OwnerType = ToMine.OwnerType;
                        info.SyncType = ToMine.SyncType;

                        var listitem = new ListViewItem();
                        listitem.Text = (fileListView.View == View.LargeIcon ? (info.FoldName.Length > 20 ? info.FoldName.Substring(0, 20) + "..." : info.FoldName) : info.FoldName);
                        listitem.Tag = info;
                        // Every sync folder uses image index 3, whatever the folder holds.
                        listitem.ImageIndex = 3;
                        listitem.ToolTipText = info.FoldName;

                        var listitemLocation = new ListViewItem.ListViewSubItem();
                        listitemLocation.Text = info.CloudFoldPath;
                        listitem.SubItems.Add(listitemLocation);

                        var listitemSync = new ListViewItem.ListViewSubItem();
                        // SyncType 0 shows two-way sync and 1 shows sync to the cloud; any other
                        // value, including unexpected ones, falls to sync to local.
                        if (info.SyncType == 0)
                            listitemSync.Text = "双向同步";
                        else if (info.SyncType == 1)
                            listitemSync.Text = "同步到云端";
                        else
                            listitemSync.Text = "同步到本地";
                        listitem.SubItems.Add(listitemSync);
                        fileListView.Items.Add(listitem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Fills rows for normal file listings. The four listed sub-workspaces share a name, size
        /// and modified-time layout, OTHER_SHARE uses a name, manager and creation-time layout, and
        /// any other workspace adds nothing.
        /// </summary>
        private void UpdateComFileView(List<CommonFileInfo> list)
        {
            try
            {
                WorkSpaceEnum work = RuntimeContext.GetContext().currentWorkSpace;
                this.fileListView.BeginUpdate();
                if (work == WorkSpaceEnum.PERSON_FILE || work == WorkSpaceEnum.COMPANY_SUBSPACE || work == WorkSpaceEnum.OTHERSHARE_SUB || work == WorkSpaceEnum.MYSHARE_SUB)
                {
                    foreach (CommonFileInfo item in list)
                    {
                        if (item == null)
                        {
                            continue;
                        }
                        var listItem = new ListViewItem();
                        listItem.Text = (fileListView.View == View.LargeIcon ? (item.fileName.Length > 20 ? item.fileName.Substring(0, 20) + "..." : item.fileName) : item.fileName);
                        listItem.Tag = item;
                        listItem.ImageIndex = item.fileType == 0 ? CommonUtils.GetFolderIconId(item, work) : CommonUtils.GetFileIconId(item.fileExt);
                        listItem.ToolTipText = item.fileName;
                        var listitemSize = new ListViewItem.ListViewSubItem();
                        if (item.fileType == 1)
                        {
                            // The numeric size is turned into text before formatting; folders
                            // (fileType 0) keep an empty size cell.
                            listitemSize.Text = CommonUtils.CalculateFileSize(item.size.ToString());
                        }
                        listItem.SubItems.Add(listitemSize);

                        var listitemTime = new ListViewItem.ListViewSubItem();
                        listitemTime.Text = item.mtime;
                        listItem.SubItems.Add(listitemTime);
                        fileListView.Items.Add(listItem);
                    }
                }
                else if (work == WorkSpaceEnum.OTHER_SHARE)
                {
                    // The top level of shares from others is laid out differently: the name is
                    // never shortened, even in LargeIcon view, and every folder gets fixed image
                    // index 2.
                    foreach (CommonFileInfo item in list)
                    {
                        if (item == null)
                        {
                            continue;
                        }
                        var listItem = new ListViewItem();
                        listItem.Text = item.fileName;
                        listItem.Tag = item;
                        listItem.ImageIndex = (item.fileType == 0 ? 2 : CommonUtils.GetFileIconId(item.fileExt));
                        listItem.ToolTipText = item.fileName;

                        var listitemUser = new ListViewItem.ListViewSubItem();
                        listitemUser.Text = item.managerName;
                        listItem.SubItems.Add(listitemUser);

                        var listitemTime = new ListViewItem.ListViewSubItem();
                        listitemTime.Text = item.ctime;
                        listItem.SubItems.Add(listitemTime);
                        fileListView.Items.Add(listItem);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
            finally
            {
                fileListView.EndUpdate();
            }
        }

        /// <summary>
        /// Fills rows for recently visited files (LASTERVISIT) and for favourites (COLLECTION);
        /// other workspaces add nothing.
        /// </summary>
        private void UpdateCollectionFileView(List<CollectionFileInfo> list)
        {
            try
            {
                WorkSpaceEnum work = RuntimeContext.GetContext().currentWorkSpace;
                this.fileListView.BeginUpdate();
                if (work == WorkSpaceEnum.LASTERVISIT)
                {
                    foreach (CollectionFileInfo item in list)
                    {
                        if (item == null)
                        {
                            continue;
                        }
                        var listItem = new ListViewItem();
                        listItem.Text = (fileListView.View == View.LargeIcon ? (item.fileName.Length > 20 ? item.fileName.Substring(0, 20) + "..." : item.fileName) : item.fileName);
                        listItem.Tag = item;
                        // Recent-visit rows always take a file icon from the extension and always
                        // fill the size cell, with no folder case.
                        listItem.ImageIndex = CommonUtils.GetFileIconId(item.fileExt);
                        listItem.ToolTipText = item.fileName;
                        var listitemSize = new ListViewItem.ListViewSubItem();
                        listitemSize.Text = CommonUtils.CalculateFileSize(item.fileSize.ToString());
                        listItem.SubItems.Add(listitemSize);

                        var listitemTime = new ListViewItem.ListViewSubItem();
                        listitemTime.Text = item.ctime;
                        listItem.SubItems.Add(listitemTime);
                        fileListView.Items.Add(listItem);
                    }
                }
                else if (work == WorkSpaceEnum.COLLECTION)
                {
                    foreach (CollectionFileInfo item in list)
                    {
                        if (item == null)
                        {
                            continue;
                        }
                        var listItem = new ListViewItem();
                        listItem.Text = (fileListView.View == View.LargeIcon ? (item.fileName.Length > 20 ? item.fileName.Substring(0, 20) + "..." : item.fileName) : item.fileName);
                        listItem.Tag = item;
                        // Favourite folders use the icon index carried on the record (icoType);
                        // files use one chosen from their extension.
                        listItem.ImageIndex = item.fileType == 0 ? item.icoType : CommonUtils.GetFileIconId(item.fileExt);
                        listItem.ToolTipText = item.fileName;

                        // Here the time column comes before the location column, the reverse of
                        // the path-then-time order used for the recycle bin.
                        var listitemTime = new ListViewItem.ListViewSubItem();
                        listitemTime.Text = item.ctime;
                        listItem.SubItems.Add(listitemTime);

                        var listitemLoction = new ListViewItem.ListViewSubItem();
                        listitemLoction.Text = item.path;
                        listItem.SubItems.Add(listitemLoction);
                        fileListView.Items.Add(listItem);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
            finally
            {
                fileListView.EndUpdate();
            }
        }

        /// <summary>
        /// Fills rows for the user's own shares, only while the workspace is MY_SHARE. Every row
        /// uses image index 2. Unlike the other fill methods, null entries are not skipped.
        /// </summary>
        private void UpdateMyShareFileView(List<MyShareFileInfo> list)
        {
            try
            {
                WorkSpaceEnum work = RuntimeContext.GetContext().currentWorkSpace;
                this.fileListView.BeginUpdate();
                if (work == WorkSpaceEnum.MY_SHARE)
                {
                    foreach (MyShareFileInfo item in list)
                    {
                        var listItem = new ListViewItem();
                        listItem.Text = (fileListView.View == View.LargeIcon ? (item.fileName.Length > 20 ? item.fileName.Substring(0, 20) + "..." : item.fileName) : item.fileName);
                        listItem.Tag = item;
                        listItem.ImageIndex = 2;
                        listItem.ToolTipText = item.fileName;
                        // Sub-items are only created when the list is in Details view at fill
                        // time. Rows built in LargeIcon view therefore have the name only, and
                        // switching views later does not add the size and time cells.
                        if (fileListView.View == View.Details)
                        {
                            var listitemSize = new ListViewItem.ListViewSubItem();
                            listitemSize.Text = "";
                            listItem.SubItems.Add(listitemSize);

                            // The size cell above is deliberately blank so that the creation time
                            // lands in the same column as in other listings.
                            var listitemTime = new ListViewItem.ListViewSubItem();
                            listitemTime.Text = item.ctime;
                            listItem.SubItems.Add(listitemTime);
                        }
                        fileListView.Items.Add(listItem);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
            finally
            {
                fileListView.EndUpdate();
            }
        }

        /// <summary>
        /// Fills rows for shared links, only in SHARE_LINK, with visit count, last read date and
        /// creation time. These make a fourth column, which is why orderControl4 is only shown in
        /// this workspace.
        /// </summary>
        private void UpdateShareLinkFileView(List<ShareLinkFileInfo> list)
        {
            try
            {
                WorkSpaceEnum work = RuntimeContext.GetContext().currentWorkSpace;
                this.fileListView.BeginUpdate();
                if (work == WorkSpaceEnum.SHARE_LINK)
                {
                    foreach (ShareLinkFileInfo item in list)
                    {
                        if (item == null)
                        {
                            continue;
                        }
                        var listItem = new ListViewItem();
                        listItem.Text = (fileListView.View == View.LargeIcon ? (item.fileName.Length > 20 ? item.fileName.Substring(0, 20) + "..." : item.fileName) : item.fileName);
                        listItem.Tag = item;
                        // Folders in this list use image index 0; files use an icon chosen from
                        // their extension.
                        listItem.ImageIndex = item.fileType == 0 ? 0 : CommonUtils.GetFileIconId(item.fileExt);
                        listItem.ToolTipText = item.fileName;

                        var listitemVisit = new ListViewItem.ListViewSubItem();
                        listitemVisit.Text = item.visitCount.ToString();
                        listItem.SubItems.Add(listitemVisit);

                        var listitemLastTime = new ListViewItem.ListViewSubItem();
                        listitemLastTime.Text = item.readDate;
                        listItem.SubItems.Add(listitemLastTime);

                        var listitemTime = new ListViewItem.ListViewSubItem();
                        listitemTime.Text = item.ctime;
                        listItem.SubItems.Add(listitemTime);

                        fileListView.Items.Add(listItem);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
            finally
            {
                fileListView.EndUpdate();
            }
        }

        /// <summary>
        /// Fills rows for the personal and company recycle bins, with the original path and the
        /// delete time. Folders use image index 0.
        /// </summary>
        private void UpdateRecycleFileView(List<RecycleFileInfo> list)
        {
            try
            {
                WorkSpaceEnum work = RuntimeContext.GetContext().currentWorkSpace;
                this.fileListView.BeginUpdate();
                if (work == WorkSpaceEnum.RECYCLE || work == WorkSpaceEnum.COMPANY_RECYCLE)
                {
                    foreach (RecycleFileInfo item in list)
                    {
                        if (item == null)
                        {
                            continue;
                        }
                        var listItem = new ListViewItem();
                        listItem.Text = (fileListView.View == View.LargeIcon ? (item.fileName.Length > 20 ? item.fileName.Substring(0, 20) + "..." : item.fileName) : item.fileName);
                        listItem.Tag = item;
                        listItem.ImageIndex = item.fileType == 0 ? 0 : CommonUtils.GetFileIconId(item.fileExt);
                        listItem.ToolTipText = item.fileName;

                        var listitemPath = new ListViewItem.ListViewSubItem();
                        listitemPath.Text = item.path;
                        listItem.SubItems.Add(listitemPath);

                        var listitemTime = new ListViewItem.ListViewSubItem();
                        listitemTime.Text = item.deleteTime;
                        listItem.SubItems.Add(listitemTime);

                        fileListView.Items.Add(listItem);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
            finally
            {
                fileListView.EndUpdate();
            }
        }
        #endregion
        #region 事件函数
        /// <summary>
        /// Toggles between Details and LargeIcon views. The order controls are hidden for the icon
        /// view and shown again for Details.
        /// </summary>
        private void panelViewSwitch_Click(object sender, EventArgs e)
        {
            this.fileListView.Controls.Clear();  //所有控件，释放内存
            if (fileListView.View == View.Details)
            {
                fileListView.View = View.LargeIcon;
                orderControl1.Visible = false;
                orderControl2.Visible = false;
                orderControl3.Visible = false;
                if (orderControl4 != null)
                {
                    orderControl4.Visible = false;
                }
                // Existing names are cut to 20 characters, without adding "...". A 25-character
                // name loaded in Details view becomes its first 20 characters, and it stays
                // shortened after switching back to Details; the tooltip keeps the full name.
                foreach (ListViewItem item in this.fileListView.Items)
                {
                    item.Text = item.Text.Length > 20 ? item.Text.Substring(0, 20) : item.Text;
                }
            }
            else
            {
                fileListView.View = View.Details;
                orderControl1.Visible = true;
                orderControl2.Visible = true;
                orderControl3.Visible = true;
                // orderControl4 may be null, and it only becomes visible again in the share-link
                // workspace, which is the only one with a fourth data column.
                if (orderControl4 != null && RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.SHARE_LINK)
                {
                    orderControl4.Visible = true;
                }
            }
        }

        /// <summary>
        /// Handles single clicks on the list. A right click opens either the search menu or,
        /// through a Pop_Menu message, the main context menu. A left click on an item changes its
        /// checked state, except inside a small area of the item, where this handler changes
        /// nothing.
        /// </summary>
        private void fileListView_MouseClick(object sender, MouseEventArgs e)
        {
            WorkSpaceEnum work = RuntimeContext.GetContext().currentWorkSpace;
            try
            {
                ListView me = (ListView)sender;
                ListViewItem myItem = me.GetItemAt(e.Location.X, e.Location.Y);

                // A click on blank space has no item: the menu still pops up, and no check changes.
                object item = myItem == null ? null : myItem.Tag;
                if (e.Button == MouseButtons.Right)
                {
                    // In search results, inside the listed workspaces, the search menu is used and
                    // only when exactly one row is selected. With none or several selected, a
                    // right click does nothing.
                    if (isSearchView && (work == WorkSpaceEnum.PERSON_FILE || work == WorkSpaceEnum.COMPANY_SUBSPACE || work == WorkSpaceEnum.MY_SHARE
                            || work == WorkSpaceEnum.MYSHARE_SUB || work == WorkSpaceEnum.OTHER_SHARE || work == WorkSpaceEnum.OTHERSHARE_SUB))
                    {
                        if (this.fileListView.SelectedItems.Count == 1) //选中列表有且只有一个文件
                        {
                            SearchInfo fileInfo = fileListView.SelectedItems[0].Tag as SearchInfo;
                            if (fileInfo == null)
                            {
                                return;
                            }
                            // Shows "open" for a folder and "preview" for a file.
                            actionOpen.Text = fileInfo.fileType.Equals("0") ? "打开" : "预览";
                            // Download is offered only for files, and only when the record has no
                            // permission string or when CommonUtils.IsDownloadPermission accepts
                            // it.
                            actionDownload.Visible = !fileInfo.fileType.Equals("0")
                                && (string.IsNullOrEmpty(fileInfo.permission) || fileInfo.permission.Equals("")
                                || CommonUtils.IsDownloadPermission(fileInfo.permission));
                            this.menuSearch.Show(this.fileListView, e.Location);
                        }
                    }
                    else
                    {
                        // The list and the click point are passed on so the receiver can place the
                        // menu.
                        object[] objs = { fileListView, e.Location };
                        isSelectAll = false;
                        // Right-clicking an unchecked item makes it the only checked one, so the
                        // menu acts on that item. Right-clicking an already checked item leaves a
                        // multi-selection as it is.
                        if (myItem != null && myItem.Checked == false)
                        {
                            //多选状态，清除其他选中文件
                            foreach (ListViewItem tmpItem in this.fileListView.CheckedItems)
                            {
                                tmpItem.Checked = false;
                            }
                            myItem.Checked = true;
                        }
                        CloudBoxHelper.SendMessage(objs, eFrom.Pop_Menu);
                    }
                }
                else if (myItem != null)
                {
                    // Any direct click on an item ends select-all mode, which ckbAll_Click set.
                    isSelectAll = false;
                    Point point = e.Location;
                    #region fileListView选中效果
                    if (fileListView.View == View.Details)
                    {
                        // In Details view the excluded area runs from X+7 to X+25 and from Y+22 to
                        // Y+40 relative to the item bounds. For bounds at (0, 40), a click at (10,
                        // 70) falls inside it and is ignored here, while a click at (100, 70)
                        // falls outside it and changes the selection.
                        if (!(point.X > myItem.Bounds.X + 6 && point.X < myItem.Bounds.X + 26 && point.Y > myItem.Bounds.Y + 21 && point.Y < myItem.Bounds.Y + 41))
                        {
                            //是否启用选择框
                            if (myItem.Checked)
                            {
                                // Clicking a checked row clears every row, itself included, so a
                                // second click deselects it.
                                foreach (ListViewItem tmpItem in this.fileListView.Items)
                                {
                                    tmpItem.Checked = false;
                                }
                            }
                            else
                            {
                                //单选状态，清除其他选中文件
                                foreach (ListViewItem tmpItem in this.fileListView.Items)
                                {
                                    // Clicking an unchecked row makes it the only checked row
                                    // (single selection).
                                    tmpItem.Checked = false;
                                }
                                myItem.Checked = true;
                            }
                        }
                    }
                    else
                    {
                        // In LargeIcon view the excluded area is narrower (X+26 to X+29, Y+33 to
                        // Y+43), and outside it a click simply toggles that one item, so several
                        // icons can stay checked.
                        if (!(point.X > myItem.Bounds.X + 25 && point.X < myItem.Bounds.X + 30 && point.Y > myItem.Bounds.Y + 32 && point.Y < myItem.Bounds.Y + 44))
                        {
                            myItem.Checked = !myItem.Checked;
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
        }

        /// <summary>
        /// Select-all checkbox: it checks or clears every row and tells the menu bar what is
        /// selected. isSelectAll stays true until a click on a row resets it.
        /// </summary>
        private void ckbAll_Click(object sender, EventArgs e)
        {
            this.isSelectAll = true;
            if (ckbAll.Checked)
            {
                List<Object> list = new List<Object>();
                foreach (ListViewItem item in fileListView.Items)
                {
                    if (!item.Checked)
                        item.Checked = true;
                    // Only rows with a Tag are reported, so the list sent can be shorter than the
                    // number of rows.
                    if (item.Tag != null)
                        list.Add(item.Tag);
                }
                CloudBoxHelper.SendMessage(list, eFrom.Change_MenuBar);
            }
            else
            {
                foreach (ListViewItem item in fileListView.Items)
                {
                    item.Checked = false;
                }
                // Null is sent in place of an empty list when everything is cleared.
                CloudBoxHelper.SendMessage(null, eFrom.Change_MenuBar);
            }
        }

        /// <summary>
        /// OpenFileOrFolder below takes no arguments; it works from SelectedItems[0], so the
        /// message needs no payload.
        /// </summary>
        private void fileListView_DoubleClick(object sender, EventArgs e)
        {
            // 与菜单的“打开”相同
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.OpenFileOrFolder);
        }

        /// <summary>
        /// Opens the first selected row according to the workspace. Folders are browsed in place,
        /// files are opened locally, and the share roots switch into their sub-workspace. Nothing
        /// happens when no row is selected.
        /// </summary>
        private void OpenFileOrFolder()
        {
            try
            {
                WorkSpaceEnum workspace = RuntimeContext.GetContext().currentWorkSpace;
                if (this.fileListView.SelectedItems.Count > 0)  //双击列表文件
                {
                    // Search hits carry SearchInfo tags, so they are handled before the switch,
                    // which expects the other record types. The return stops them from reaching
                    // it.
                    if (isSearchView)
                    {
                        if (workspace == WorkSpaceEnum.PERSON_FILE || workspace == WorkSpaceEnum.COMPANY_SUBSPACE || workspace == WorkSpaceEnum.MY_SHARE
                            || workspace == WorkSpaceEnum.MYSHARE_SUB || workspace == WorkSpaceEnum.OTHER_SHARE || workspace == WorkSpaceEnum.OTHERSHARE_SUB)
                        {
                            SearchInfo info = fileListView.SelectedItems[0].Tag as SearchInfo;
                            if (info == null)
                            {
                                return;
                            }
                            if (info.fileType.Equals("0"))
                            {
                                CloudBoxHelper.SendMessage(info, eFrom.OpenSearchFolder);
                            }
                            else
                            {
                                OpenFileInLocal();
                            }
                            return;
                        }
                    }

                    // Any workspace not listed here, such as the recycle bins, does nothing on
                    // open.
                    switch (workspace)
                    {
                        case WorkSpaceEnum.PERSON_FILE:
                        case WorkSpaceEnum.COMPANY_SUBSPACE:
                        case WorkSpaceEnum.MYSHARE_SUB:
                            {
                                CommonFileInfo curInfo = fileListView.SelectedItems[0].Tag as CommonFileInfo;
                                if (curInfo == null)
                                {
                                    break;
                                }
                                if (curInfo.fileType == 0)
                                {
                                    // Entering a folder restarts paging at page 1 before loading
                                    // its contents; without this, the new folder would load at the
                                    // page reached in the old one.
                                    currentPage = 1;
                                    DoWorkStart(curInfo.id);
                                    CloudBoxHelper.SendMessage(null, eFrom.Change_MenuBar);
                                }
                                else
                                {
                                    OpenFileInLocal();
                                }
                                break;
                            }
                        case WorkSpaceEnum.OTHERSHARE_SUB:
                            {
                                CommonFileInfo curInfo = fileListView.SelectedItems[0].Tag as CommonFileInfo;
                                if (curInfo == null)
                                {
                                    break;
                                }
                                if (curInfo.fileType == 0)
                                {
                                    currentPage = 1;
                                    DoWorkStart(curInfo.id);
                                    CloudBoxHelper.SendMessage(null, eFrom.Change_MenuBar);
                                }
                                else
                                {
                                    OpenFileInLocal();
                                }
                                break;
                            }
                        case WorkSpaceEnum.COLLECTION:
                            {
                                CollectionFileInfo item = fileListView.SelectedItems[0].Tag as CollectionFileInfo;
                                if (item == null)
                                {
                                    break;
                                }
                                if (item.fileType == 0)
                                {
                                    // Favourite folders are checked on a background worker (action
                                    // Check) rather than opened at once. A double click made while
                                    // that worker is still busy is dropped.
                                    Init_bgWorkerOtherOp();
                                    if (bgWorkerOtherOp.IsBusy)
                                    {
                                        break;
                                    }
                                    action = BackgroundWorkerAction.Check;
                                    this.bgWorkerOtherOp.RunWorkerAsync(item);
                                }
                                else
                                {
                                    OpenFileInLocal();
                                }
                                break;
                            }
                        case WorkSpaceEnum.LASTERVISIT:
                            {
                                CollectionFileInfo item = fileListView.SelectedItems[0].Tag as CollectionFileInfo;
                                if (item == null)
                                {
                                    break;
                                }
                                // Recently visited entries are always treated as files.
                                OpenFileInLocal();

                                break;
                            }
                        case WorkSpaceEnum.OTHER_SHARE:
                            {
                                CommonFileInfo item = fileListView.SelectedItems[0].Tag as CommonFileInfo;
                                if (item == null)
                                {
                                    break;
                                }
                                // The workspace changes before the message is sent.
                                // UpdateComFileView picks its branch from currentWorkSpace, so the
                                // share's contents then get the sub-workspace layout rather than
                                // the OTHER_SHARE one.
                                RuntimeContext.GetContext().currentWorkSpace = WorkSpaceEnum.OTHERSHARE_SUB;
                                CloudBoxHelper.SendMessage(item, eFrom.Update_ListView);
                                break;
                            }
                        case WorkSpaceEnum.MY_SHARE:
                            {
                                MyShareFileInfo item = fileListView.SelectedItems[0].Tag as MyShareFileInfo;
                                if (item == null)
                                {
                                    break;
                                }
                                RuntimeContext.GetContext().currentWorkSpace = WorkSpaceEnum.MYSHARE_SUB;
                                // Unlike OTHER_SHARE, which passes the whole record, only the file
                                // id is passed here.
                                CloudBoxHelper.SendMessage(item.fileId, eFrom.Update_ListView);
                                break;
                            }
                        // Sync folders and share links are opened by their own methods, which only
                        // run when a row is selected.
                        case WorkSpaceEnum.My_SYNC:
                            OpenWebFolder();
                            break;
                        case WorkSpaceEnum.SHARE_LINK:
                            OpenShareLink();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
        }

        /// <summary>
        /// Shows or hides the side panel in column 1 of tlpWhole. A column width of zero means the
        /// panel is hidden.
        /// </summary>
        private void panelSideBarSwitch_Click(object sender, EventArgs e)
        {
            if (tlpWhole.ColumnStyles[1].Width == 0)
            {
                tlpWhole.ColumnStyles[1].Width = dynamicWidth;
                dynamicView.Visible = true;
                // When the panel is shown again, it is put back into cell (1, 0) and given
                // dynamicWidth; isDisplay records the state for other code.
                tlpWhole.Controls.Add(dynamicView, 1, 0);
                isDisplay = true;
                panelSideBarSwitch.BackgroundImage = Resources.openSlideBar;
            }
            else
            {
                tlpWhole.ColumnStyles[1].Width = 0;
                dynamicView.Visible = false;
                isDisplay = false;
                panelSideBarSwitch.BackgroundImage = Resources.closeSlideBar;
            }
        }

        /// <summary>
        /// Queues upload tasks for the given paths into the folder being viewed. Files are queued
        /// directly and folders are walked by GetFile. The transfer queue is started once, and only
        /// when at least one task was queued.
        /// </summary>
        private void DoUploadFiles(string[] fileNames)
        {
            int nSum = 0;
            if (fileNames != null)
            {
                foreach (var fileName in fileNames)
                {
                    // With no parent folder, an empty string is used as the target id.
                    string pId = parent == null ? "" : this.parent.id;
                    if (CommonUtils.isDirectory(fileName))
                    {
                        // An empty parentPath makes the chosen folder's own name the root of the
                        // relative paths inside it.
                        nSum += GetFile(fileName, pId,"", RuntimeContext.GetContext().currentWorkSpace);
                    }
                    else
                    {
                        UploadFileTask cTask = new UploadFileTask(fileName, RuntimeContext.GetContext().currentWorkSpace);
                        // A single file is sent with an empty relative path, so it lands directly
                        // in the target folder.
                        cTask.Execute(pId,"");
                        FileTransferManage.Instance.AddUploadTask(cTask, false, true, false);
                        nSum++;
                    }
                }
                // A null array, or folders with no files anywhere in them, leave nSum at 0, so the
                // queue is not started.
                if (nSum > 0)
                {
                    FileTransferManage.Instance.StartUploadTask();
                }
            }
        }

        /// <summary>
        /// Asks the user for a folder and uploads it. A path that CommonUtils.IsSystemPath rejects
        /// is ignored without any message.
        /// </summary>
        public void UploadFolder()
        {
            if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                string folderPath = this.folderBrowserDialog.SelectedPath;
                if (CommonUtils.IsSystemPath(folderPath))
                {
                    return;
                }
                DoUploadFiles(new[] { folderPath });
            }
        }

        /// <summary>
        /// 遍历文件夹内文件并添加
        /// </summary>
        /// <param name="filePath">文件地址</param>
        /// <param name="parentId">目标文件夹Id</param>
        /// <param name="parentPath">父级文件夹相对路径</param>
        public int GetFile(string filePath, string parentId, string parentPath, WorkSpaceEnum space)
        {
            // Walks the folder tree depth-first and queues one upload task per file. Every file
            // goes to the same parentId, and its folder structure travels in the relative path.
            // Returns the number of files queued across the whole tree, which DoUploadFiles uses
            // to decide whether to start the queue.
            int nsum = 0;
            DirectoryInfo dir = new DirectoryInfo(filePath);
            FileInfo[] dirFiles = dir.GetFiles();
            //搜取当前文件夹下的所有文件夹  
            DirectoryInfo[] dirSubs = dir.GetDirectories();
            // The relative path grows one folder name per level. Uploading C:\A, which holds
            // folder B, gives "A" for files directly in A and "A/B" for files in B.
            parentPath = string.IsNullOrEmpty(parentPath) ? dir.Name : parentPath + "/" + dir.Name;
            foreach (FileInfo subFile in dirFiles)
            {
                // The local path is joined with a backslash, while the relative path above uses
                // forward slashes.
                UploadFileTask cTask = new UploadFileTask(filePath + "\\" + subFile.Name, space);
                cTask.Execute(parentId,parentPath);
                FileTransferManage.Instance.AddUploadTask(cTask, false, true, false);
                nsum++;
            }
            foreach (DirectoryInfo subDir in dirSubs)
            {
                // Each subfolder adds its own file count. Empty subfolders add 0 and produce no
                // task.
                nsum = nsum + GetFile(subDir.FullName, parentId,parentPath, space);
            }
            return nsum;
        }

        #endregion
        /// <summary>
        /// 延时刷新界面
        /// </summary>
        /// <param name="pId">父Id</param>
        public void UpdateView(string pId)
        {
            // The worker is created and its handlers attached only on the first call, so later
            // calls do not attach them again.
            if (this.bgWorkerDelay == null)
            {
                this.bgWorkerDelay = new BackgroundWorker();
                this.bgWorkerDelay.DoWork += new DoWorkEventHandler(bgWorkerDelay_DoWork);
                this.bgWorkerDelay.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorkerDelay_RunWorkerCompleted);
            }
            // While a delayed refresh is pending, further calls are dropped, so the id of a
            // dropped call is never loaded; only the pending call's id is.
            if (!this.bgWorkerDelay.IsBusy)
            {
                this.bgWorkerDelay.RunWorkerAsync(pId);
            }
        }

        private void bgWorkerDelay_DoWork(object sender, DoWorkEventArgs e)
        {
            // The delay runs on the worker thread, so the UI stays responsive; the id is passed
            // through unchanged as the result.
            Thread.Sleep(intervalTime);
            e.Result = e.Argument;
        }

        /// <summary>
        /// RunWorkerCompleted is raised through the synchronization context captured by
        /// RunWorkerAsync, so when UpdateView is called on the UI thread, the reload runs there.
        /// </summary>
        private void bgWorkerDelay_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string curId = "";
            // A null result, or one that is not a string, leaves the id as an empty string.
            if (e.Result != null)
            {
                curId = e.Result as string;
            }
            // A refreshed folder always reloads from page 1.
            this.currentPage = 1;
            this.DoWorkStart(curId);
        }
    }
}
