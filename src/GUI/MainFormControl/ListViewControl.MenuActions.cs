/*
 * Carries out the file list's menu and list-view actions: share links, labels, properties, history
 * versions, delete, restore, lock, permissions and jumping to a web folder, plus drag and drop
 * into and out of the list. Most actions read the current workspace from RuntimeContext and the
 * Tag objects of the checked or selected ListView items. They then either open a modal dialog
 * centred on the parent, or queue work on bgWorkerOtherOp by setting the shared action field just
 * before RunWorkerAsync. Dragging out drops a marker temp file and watches every drive to find
 * where it lands; the static fields objDragItem, dropPath and watchers carry that state between
 * the UI thread and the watcher callbacks. Other parts of the UI learn of results through
 * CloudBoxHelper.SendMessage.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using CloudBox.Context;
using CloudBox.Disk.Object;
using CloudBox.GUI.Controls;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.GUI.Controls.ExtendedControls.MessageBox;
using CloudBox.GUI.Dialog;
using CloudBox.Helpers;
using CloudBox.Utils;
using Newtonsoft.Json.Linq;
using System.Drawing;
using System.Threading;
using System.Diagnostics;

#endregion

namespace CloudBox.GUI.MainFormControl
{
    public partial class ListViewControl : UserControl
    {
        #region 功能菜单按钮触发的事件

        /// <summary>
        /// 分享链接
        /// </summary>
        private void ShareLink(int type) {
            // type 0 opens the create-share dialog for the current items; any other type loads an
            // existing link's settings in the background. Both permission flags start true and can
            // only be turned off below.
            WorkSpaceEnum eWorkSpace = RuntimeContext.GetContext().currentWorkSpace;
            //文件夹上传下载权限
            bool isUploadPermission = true;
            bool isDownloadPermission = true;
            // In the favourites and recent-visit workspaces only a single selected item is used,
            // and the server is asked whether it may be opened. In every other workspace all
            // checked items are shared together.
            if (0 == type) {
                string[] fileIds = new string[1];
                // With no item or several items selected in these two workspaces, the method
                // returns at the else below without showing a dialog.
                if (eWorkSpace == WorkSpaceEnum.COLLECTION || eWorkSpace == WorkSpaceEnum.LASTERVISIT) {
                    if (fileListView.SelectedItems.Count == 1) {
                        ResultResponse response = null;
                        //列表视图中的最近访问和我的收藏直接获取页面数据
                        CollectionFileInfo Cfileinfo = fileListView.SelectedItems[0].Tag as CollectionFileInfo;
                        if (Cfileinfo == null) {
                            return;
                        }
                        // The dialog gets the item's fileId, while the open check below uses the
                        // entry's own id.
                        fileIds[0] = Cfileinfo.fileId;
                        if (eWorkSpace == WorkSpaceEnum.LASTERVISIT) {
                            response = RequestHelper.LatestVisitCheckOpen(Cfileinfo.id, false, false);
                        } else {
                            // A fileType of 1 always turns off upload permission here, before any
                            // server answer. The same rule is applied again once the answer
                            // arrives.
                            if (Cfileinfo.fileType == 1) {
                                isUploadPermission = false;
                            }
                            response = RequestHelper.CollectionCheckOpen(Cfileinfo.id, false, false);
                        }
                        // If the request returns null, no message is shown and the dialog still
                        // opens with the flags as they stand: download allowed, and upload allowed
                        // unless fileType was 1.
                        if (response != null) {
                            bool issuccess = response.success;
                            string message = response.msg;
                            if (issuccess) {
                                if (response.data != null && response.data is JObject) {
                                    JObject obj = (JObject)response.data;
                                    //文件夹权限
                                    string permission = CommonUtils.ObjToString(obj["permission"]);
                                    // Recent-visit entries never get upload permission. Favourites
                                    // take it from the returned permission string unless fileType
                                    // is 1.
                                    if (eWorkSpace == WorkSpaceEnum.LASTERVISIT) {
                                        isUploadPermission = false;
                                    } else {
                                        if (Cfileinfo.fileType == 1) {
                                            isUploadPermission = false;
                                        } else {
                                            isUploadPermission = CommonUtils.IsUploadPermission(permission);
                                        }
                                    }
                                    isDownloadPermission = CommonUtils.IsDownloadPermission(permission);
                                }
                            } else {
                                // The server refused the open, so its message is shown and no
                                // dialog follows.
                                CommonUtils.ShowMessageBox(message, MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                                return;
                            }
                        }
                    } else {
                        return;
                    }
                } else {
                    // The flags act as an AND over all checked items. Example: if one of two
                    // checked items lacks download rights, isDownloadPermission ends false for
                    // both.
                    fileIds = new string[fileListView.CheckedItems.Count];
                    for (int i = 0; i < fileListView.CheckedItems.Count; i++) {
                        CommonFileInfo commFileinfo = fileListView.CheckedItems[i].Tag as CommonFileInfo;
                        // A checked item whose Tag is not a CommonFileInfo stops the whole share,
                        // even if earlier items were valid.
                        if (commFileinfo == null) {
                            return;
                        }
                        if (commFileinfo.fileType == 1) {
                            isUploadPermission = false;
                        }
                        fileIds[i] = commFileinfo.id;
                        // An empty permission string or "000000" is not checked at all, so such
                        // items leave both flags unchanged.
                        if (!string.IsNullOrEmpty(commFileinfo.permission) && !commFileinfo.permission.Equals("000000")) {
                            if (!CommonUtils.IsUploadPermission(commFileinfo.permission)) {
                                isUploadPermission = false;
                            }
                            if (!CommonUtils.IsDownloadPermission(commFileinfo.permission)) {
                                isDownloadPermission = false;
                            }
                        }
                    }
                }
                // DlgType 0 marks a new share. ShowDialog blocks until the user closes the dialog.
                DlgShareLink dlgShareLink = new DlgShareLink(fileIds, isUploadPermission, isDownloadPermission) {
                    DlgType = 0,
                    StartPosition = FormStartPosition.CenterParent
                };
                dlgShareLink.ShowDialog();
            } else {
                if (fileListView.SelectedItems.Count == 1) {
                    // Only a single selected ShareLinkFileInfo is handled; anything else returns
                    // without a message.
                    ShareLinkFileInfo slinkFileinfo = fileListView.SelectedItems[0].Tag as ShareLinkFileInfo;
                    if (slinkFileinfo == null) {
                        return;
                    }
                    // The worker is initialised before IsBusy is read. If an operation is already
                    // running, the request is dropped silently and action is not overwritten.
                    Init_bgWorkerOtherOp();
                    if (!bgWorkerOtherOp.IsBusy) {
                        action = BackgroundWorkerAction.LinkGetConf;
                        bgWorkerOtherOp.RunWorkerAsync(slinkFileinfo.id);
                    }
                }
            }
        }



        /// <summary>
        /// 创建标签
        /// </summary>
        private void AddLabel() {
            // idlist has one slot per checked item, in checked order, and is passed to the label
            // dialog.
            string[] idlist = new string[fileListView.CheckedItems.Count];
            string labelName = string.Empty;
            for (var i = 0; i < fileListView.CheckedItems.Count; i++) {
                CommonFileInfo commFileinfo = fileListView.CheckedItems[i].Tag as CommonFileInfo;
                // Any checked item whose Tag is not a CommonFileInfo cancels label creation
                // entirely.
                if (commFileinfo == null) {
                    return;
                }
                idlist[i] = commFileinfo.id;
            }
            // The existing label name is prefilled only when exactly one item is selected.
            // Otherwise the dialog starts with an empty name.
            if (fileListView.SelectedItems.Count == 1) {
                CommonFileInfo commFileinfo = fileListView.SelectedItems[0].Tag as CommonFileInfo;
                if (commFileinfo == null) {
                    return;
                }
                labelName = commFileinfo.labelName;
            }
            DlgCreateLabel createLabelDialog = new DlgCreateLabel(labelName, idlist) {
                StartPosition = FormStartPosition.CenterParent
            };
            // The list is reloaded only when the dialog returns OK, so a cancel leaves the view as
            // it was.
            if (DialogResult.OK == createLabelDialog.ShowDialog()) {
                //刷新视图
                RefreshView();
            }
        }

        /// <summary>
        /// 获取属性
        /// </summary>
        private void GetFolderProperty() {
            // When the selection count is not exactly one, fileId stays empty and the property
            // dialog still opens with it.
            string fileId = string.Empty;
            if (fileListView.SelectedItems.Count == 1) {
                CommonFileInfo commFileinfo = fileListView.SelectedItems[0].Tag as CommonFileInfo;
                if (commFileinfo == null) {
                    return;
                }
                fileId = commFileinfo.id;
            }
            DlgProperty dlgPorperty = new DlgProperty(fileId) {
                StartPosition = FormStartPosition.CenterParent
            };
            dlgPorperty.ShowDialog();
        }

        /// <summary>
        /// 获取历史版本
        /// </summary>
        private void GetFileHistoryVersion() {
            // The history dialog needs id, name, permission and extension. All four start empty
            // and are filled from whichever Tag type the workspace uses.
            string fileId = string.Empty;
            string fileName = string.Empty;
            string permission = string.Empty;
            string fileExt = string.Empty;
            WorkSpaceEnum eWorkSpace = RuntimeContext.GetContext().currentWorkSpace;
            // The dialog opens only for a single selection; otherwise the method does nothing.
            if (fileListView.SelectedItems.Count == 1) {
                // Recent-visit entries carry no permission, so it is fetched from the server with
                // the same open check that ShareLink uses.
                if (eWorkSpace == WorkSpaceEnum.LASTERVISIT) {
                    CollectionFileInfo Cfileinfo = fileListView.SelectedItems[0].Tag as CollectionFileInfo;
                    if (Cfileinfo == null) {
                        return;
                    }
                    fileId = Cfileinfo.fileId;
                    fileName = Cfileinfo.fileName;
                    fileExt = Cfileinfo.fileExt;
                    ResultResponse response = RequestHelper.LatestVisitCheckOpen(Cfileinfo.id, false, false);
                    // If the response is null, permission stays empty and the dialog still opens.
                    if (response != null) {
                        bool issuccess = response.success;
                        string message = response.msg;
                        if (issuccess) {
                            if (response.data != null && response.data is JObject) {
                                JObject obj = (JObject)response.data;
                                //文件夹权限
                                permission = CommonUtils.ObjToString(obj["permission"]);
                            }
                        } else {
                            CommonUtils.ShowMessageBox(message, MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                            return;
                        }
                    }
                } else {
                    // In other workspaces the permission comes straight from the item's own
                    // CommonFileInfo, with no server call.
                    CommonFileInfo commFileinfo = fileListView.SelectedItems[0].Tag as CommonFileInfo;
                    if (commFileinfo == null) {
                        return;
                    }
                    fileId = commFileinfo.id;
                    fileName = commFileinfo.fileName;
                    permission = commFileinfo.permission;
                    fileExt = commFileinfo.fileExt;
                }
                DlgHistoryVersion dlgHistoryVersion = new DlgHistoryVersion(fileId, fileName, permission, fileExt) {
                    StartPosition = FormStartPosition.CenterParent
                };
                dlgHistoryVersion.ShowDialog();
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void DeleteToRecycle() {
            // Works only in the recent-visit and recycle workspaces; in every other workspace the
            // method does nothing.
            WorkSpaceEnum eWorkSpace = RuntimeContext.GetContext().currentWorkSpace;
            string[] idlist = new string[fileListView.CheckedItems.Count];
            if (eWorkSpace == WorkSpaceEnum.LASTERVISIT) {
                for (int i = 0; i < fileListView.CheckedItems.Count; i++) {
                    // A checked item whose Tag is not a CollectionFileInfo leaves a null slot in
                    // idlist instead of stopping the delete.
                    CollectionFileInfo Cfileinfo = fileListView.CheckedItems[i].Tag as CollectionFileInfo;
                    if (Cfileinfo != null) {
                        idlist[i] = Cfileinfo.id;
                    }
                }
                // Nothing is queued unless the user confirms with OK.
                DialogResult result = MyMessageBox.Show(null, "确定要删除选中所有文件吗？", "请确认", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, null, -1);
                if (result == DialogResult.OK) {
                    Init_bgWorkerOtherOp();
                    if (!bgWorkerOtherOp.IsBusy) {
                        action = BackgroundWorkerAction.Delete;
                        bgWorkerOtherOp.RunWorkerAsync(idlist);
                    }
                }
            } else if (eWorkSpace == WorkSpaceEnum.RECYCLE || eWorkSpace == WorkSpaceEnum.COMPANY_RECYCLE) {
                // In a recycle workspace the whole bin is emptied, whatever is checked.
                DialogResult result = MyMessageBox.Show(null, "确定要清空回收站吗？清空后不可恢复", "请确认", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, null, -1);
                if (result == DialogResult.OK) {
                    Init_bgWorkerOtherOp();
                    if (!bgWorkerOtherOp.IsBusy) {
                        action = BackgroundWorkerAction.Delete;
                        // No argument is passed here, unlike the recent-visit delete, which passes
                        // idlist.
                        bgWorkerOtherOp.RunWorkerAsync();
                    }
                }
            }
        }

        /// <summary>
        /// 恢复回收站文件
        /// </summary>
        private void RestoreFile() {
            // Checked items whose Tag is not a RecycleFileInfo leave null slots, so idlist keeps
            // one entry per checked item.
            string[] idlist = new string[fileListView.CheckedItems.Count];
            for (int i = 0; i < fileListView.CheckedItems.Count; i++) {
                RecycleFileInfo Rfileinfo = fileListView.CheckedItems[i].Tag as RecycleFileInfo;
                if (Rfileinfo != null) {
                    idlist[i] = Rfileinfo.id;
                }
            }
            // The restore is queued only after the user confirms with OK, and only if the worker
            // is idle.
            DialogResult result = MyMessageBox.Show(null, "确定要将选中的文件恢复吗？", "请确认", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, null, -1);
            if (result == DialogResult.OK) {
                Init_bgWorkerOtherOp();
                if (!bgWorkerOtherOp.IsBusy) {
                    action = BackgroundWorkerAction.Restore;
                    bgWorkerOtherOp.RunWorkerAsync(idlist);
                }
            }
        }

        /// <summary>
        ///     刷新视图
        /// </summary>
        private void RefreshView() {
            //刷新视图
            string fileId = parent == null ? "" : parent.id;
            // Reloads the current folder; an empty id is used when parent is null. The message
            // that follows lets the menu bar update its state.
            DoWorkStart(fileId);
            CloudBoxHelper.SendMessage(null, eFrom.Change_MenuBar);
        }

        /// <summary>
        /// obj is unboxed to an int lock flag and passed to the worker. A null argument returns at
        /// once, and a boxed value that is not an int throws InvalidCastException.
        /// </summary>
        private void DoLockFile(object obj) {
            if (obj == null) {
                return;
            }
            int isLocked = (int)obj;
            Init_bgWorkerOtherOp();
            if (!bgWorkerOtherOp.IsBusy) {
                action = BackgroundWorkerAction.LockFile;
                bgWorkerOtherOp.RunWorkerAsync(isLocked);
            }
        }

        #region 跳转WEB端文件夹
        /// <summary>
        ///     跳转WEB端文件夹
        /// </summary>
        private void OpenWebFolder() {
            // Acts only on a single selected SyncFoldInfo; any other selection or Tag type returns
            // without a message.
            if (fileListView.SelectedItems.Count == 1) {
                SyncFoldInfo syncFile = fileListView.SelectedItems[0].Tag as SyncFoldInfo;
                if (syncFile == null) {
                    return;
                }
                // Maps OwnerType to the workspace to switch to: 0 gives PERSON_FILE, 2 gives
                // OTHERSHARE_SUB and 1 gives COMPANY_SUBSPACE. Any other value keeps NONE and is
                // sent to the server unchanged.
                WorkSpaceEnum eWorkSpace = WorkSpaceEnum.NONE;
                int ownerType = syncFile.OwnerType;
                // OwnerType 2 is sent to the server as 0 after being mapped to OTHERSHARE_SUB.
                if (syncFile.OwnerType == 0 || syncFile.OwnerType == 2) {
                    //1.个人文件夹
                    if (syncFile.OwnerType == 0) {
                        eWorkSpace = WorkSpaceEnum.PERSON_FILE;
                    } else if (syncFile.OwnerType == 2) {
                        eWorkSpace = WorkSpaceEnum.OTHERSHARE_SUB;
                    }
                    // Example: OwnerType 2 picks OTHERSHARE_SUB, but "0" is what reaches
                    // CheckOpenFile.
                    ownerType = 0;
                } else if (syncFile.OwnerType == 1) {
                    eWorkSpace = WorkSpaceEnum.COMPANY_SUBSPACE;
                }
                try {
                    // A null response and an unsuccessful one both show the same warning. Only a
                    // successful check changes the workspace.
                    ResultResponse response = RequestHelper.CheckOpenFile(syncFile.CloudFoldId, syncFile.ParentIds, ownerType.ToString());
                    if (response == null) {
                        CommonUtils.ShowMessageBox("同步文件夹不存在！", MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                        return;
                    }
                    if (response.success) {
                        // The workspace is switched before the messages are sent, so their
                        // handlers see the new workspace.
                        RuntimeContext.GetContext().currentWorkSpace = eWorkSpace;
                        switch (eWorkSpace) {
                            case WorkSpaceEnum.COMPANY_SUBSPACE:
                                // In a company subspace the parent id string is sent without its
                                // first character; every other workspace sends null.
                                CloudBoxHelper.SendMessage(syncFile.ParentIds.Substring(1), eFrom.Change_FunctionControlState);
                                break;
                            default:
                                CloudBoxHelper.SendMessage(null, eFrom.Change_FunctionControlState);
                                break;
                        }
                        // The list view is then told to load the cloud folder itself.
                        CloudBoxHelper.SendMessage(syncFile.CloudFoldId, eFrom.Update_ListView);
                    } else {
                        CommonUtils.ShowMessageBox("同步文件夹不存在！", MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                    }
                } catch (Exception ex) {
                    // Any exception in the check or the messaging is logged and shown as a generic
                    // error, and the workspace stays unchanged if the failure came before the
                    // switch.
                    log.Info(ex.Message, ex);
                    CommonUtils.ShowMessageBox("跳转到云端文件夹出错！", MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                }
            }
        }
        #endregion

        #region 设置权限

        /// <summary>
        ///     设置权限
        /// </summary>
        private void SetPermission() {
            // Acts only on a single selection. The Tag type expected depends on whether the
            // workspace is MY_SHARE.
            if (fileListView.SelectedItems.Count == 1) {
                if (RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.MY_SHARE) {
                    MyShareFileInfo myShareFileinfo = fileListView.SelectedItems[0].Tag as MyShareFileInfo;
                    if (myShareFileinfo != null) {
                        // Items in My Share pass their fileId and no parent permission to the
                        // dialog.
                        DlgPermission dlgPermission = new DlgPermission() {
                            FileId = myShareFileinfo.fileId,
                            StartPosition = FormStartPosition.CenterParent
                        };
                        dlgPermission.ShowDialog();
                    }
                } else {
                    CommonFileInfo commFileinfo = fileListView.SelectedItems[0].Tag as CommonFileInfo;
                    if (commFileinfo != null) {
                        // Other items pass their own id and permission; the permission goes in as
                        // ParentPer.
                        DlgPermission dlgPermission = new DlgPermission() {
                            ParentPer = commFileinfo.permission,
                            FileId = commFileinfo.id,
                            StartPosition = FormStartPosition.CenterParent
                        };
                        dlgPermission.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        ///     设置父目录权限
        /// </summary>
        private void SetPermissionByParent() {
            // Edits permissions of the folder currently shown, taken from parent. With no parent
            // the method returns without a dialog.
            CommonFileInfo parentInfo = parent;
            if (parentInfo == null) {
                return;
            }
            DlgPermission dlgPermission = new DlgPermission() {
                ParentPer = parentInfo.permission,
                FileId = parentInfo.id,
                StartPosition = FormStartPosition.CenterParent
            };

            DialogResult ret = dlgPermission.ShowDialog();
            // After OK, dynamicView reloads the same folder and keeps its current visibility. A
            // cancel, or a null dynamicView, skips the reload.
            if (ret == DialogResult.OK && null != dynamicView)
                dynamicView.DoWorkStart(this.parent.id, dynamicView.Visible);
        }
        #endregion
        #endregion

        #region listview各事件方法

        /// <summary>
        /// 显示隐藏同步状态
        /// </summary>
        /// <param name="visible"></param>
        public void UpdateSyncStatusVisible(bool visible) {
            // Row 3 of tlpWhole holds either the sync status panel (72 high) or the pager (40
            // high). This method swaps which one sits there.
            if (visible) {
                // The status panel is shown only when the context reports sync is present.
                // Otherwise nothing in the layout changes.
                bool possyncstatus = visible && RuntimeContext.GetContext().IsHasSync;
                if (possyncstatus) {
                    // The panel is created once and reused on later calls. Its fixed Location is
                    // set before Dock fills the row.
                    if (syncStatusControl == null) {
                        syncStatusControl = new SyncStatusControl();
                        syncStatusControl.Height = 72;
                        syncStatusControl.Location = new Point((this.Width - syncStatusControl.Width) / 2, 526);
                    }
                    // Contains guards against adding the panel twice. The pager is removed first
                    // so the cell is free.
                    if (!tlpWhole.Contains(syncStatusControl)) {
                        //移除分页控件
                        tlpWhole.Controls.Remove(pagerControl1);
                        tlpWhole.Controls.Add(syncStatusControl, 0, 3);
                        tlpWhole.RowStyles[3].Height = 72;
                        syncStatusControl.Dock = DockStyle.Fill;
                    }
                    syncStatusControl.Visible = true;
                } else {
                    if (!tlpWhole.Contains(syncStatusControl)) {
                        return;
                    }
                }
            } else {
                // The pager is put back only when it is not already in the layout. Either way it
                // ends up hidden.
                if (!tlpWhole.Contains(pagerControl1)) {
                    if (tlpWhole.Contains(syncStatusControl)) {
                        tlpWhole.Controls.Remove(syncStatusControl);
                    }
                    tlpWhole.Controls.Add(pagerControl1, 0, 3);
                    // The pager's own row height again (the status panel set it to 72).
                    tlpWhole.RowStyles[3].Height = 40;
                }
                pagerControl1.Visible = false;
            }
        }

        private void fileListView_SizeChanged(object sender, EventArgs e) {
            // Only in Details view does column 0 take the width that the other columns leave free,
            // minus 52. Example: with a list 800 wide and other columns totalling 500, column 0
            // becomes 248.
            if (this.fileListView.View == View.Details) {
                int columnwidth = 0;
                for (int i = 1; i < this.fileListView.Columns.Count; i++) {
                    columnwidth += this.fileListView.Columns[i].Width;
                }
                // The Count check avoids indexing a view with no columns.
                if (this.fileListView.Columns.Count > 0) {
                    this.fileListView.Columns[0].Width = this.fileListView.Width - columnwidth - 52;
                }
            }
        }
        private void fileListView_ItemChecked(object sender, ItemCheckedEventArgs e) {
            // isSelectAll suppresses this handler while many items are checked at once. Otherwise
            // the menu bar would get one message for every item.
            if (!isSelectAll) {
                // The message carries the Tags of all checked items, skipping null Tags, so the
                // menu bar can enable actions for the current checked set.
                List<Object> checkitems = new List<object>();
                for (int i = 0; i < fileListView.CheckedItems.Count; i++) {
                    Object tag = fileListView.CheckedItems[i].Tag;
                    if (tag != null) {
                        checkitems.Add(tag);
                    }
                }
                CloudBoxHelper.SendMessage(checkitems, eFrom.Change_MenuBar);
            }
        }

        private void ListViewControl_Paint(object sender, PaintEventArgs e) {

        }

        #region Drag and Drop

        /// <summary>
        /// Resets all drag-out state: it disposes the drive watchers and clears the drag item, temp
        /// file name and start flag. Exceptions are swallowed so a reset never interrupts a mouse
        /// or drag handler.
        /// </summary>
        private void ClearDragData()
        {
            try
            {
                ClearFileWatchers();
                objDragItem = null;
                dragItemTempFileName = string.Empty;
                itemDragStart = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds, once per drag, one FileSystemWatcher for each existing logical drive. Each
        /// watches the whole drive, subdirectories included, for new files named like the marker
        /// temp file.
        /// </summary>
        public static void CreateFileWatchers()
        {
            try
            {
                // Watchers already present are reused; the field is set back to null only in
                // ClearFileWatchers.
                if (watchers == null)
                {
                    // Keys run "file_watcher0", "file_watcher1" and so on without gaps, because
                    // counter rises only when a watcher is added. ClearFileWatchers depends on
                    // this to find them by index.
                    int counter = 0;
                    var hashtable = new Hashtable();
                    string[] strArray2 = Directory.GetLogicalDrives();
                    for (int i = 0; i < strArray2.Length; i++)
                    {
                        string drive = strArray2[i];
                        // Drives that do not exist at the moment, such as an empty removable
                        // drive, get no watcher.
                        if (Directory.Exists(drive))
                        {
                            FileSystemWatcher watcher = new FileSystemWatcher
                            {
                                Filter = string.Format("{0}*.tmp", DRAG_SOURCE_PREFIX),
                                NotifyFilter = NotifyFilters.FileName
                            };
                            // The handler is attached before EnableRaisingEvents is set, so no
                            // creation event is missed once watching starts.
                            watcher.Created += FileWatcherCreated;
                            watcher.IncludeSubdirectories = true;
                            watcher.Path = drive.ToString();
                            watcher.EnableRaisingEvents = true;
                            hashtable.Add("file_watcher" + counter, watcher);
                            counter++;
                        }
                    }
                    // watchers is assigned only after the loop finishes, so the shared field never
                    // holds a half-built table.
                    watchers = hashtable;
                    hashtable = null;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on a watcher thread rather than the UI thread. It forwards the new file's full
        /// path, and exceptions are swallowed so they cannot escape on that thread.
        /// </summary>
        private static void FileWatcherCreated(object sender, FileSystemEventArgs e)
        {
            try
            {
                OnFileDropPathFound(e.FullPath);
            }
            catch (Exception)
            {
            }
        }

        private static void OnFileDropPathFound(string dropedFilePath)
        {
            try
            {
                // Only the first creation seen while a drag is active records a path, because
                // objDragItem is cleared at the end of every call. An empty or blank path records
                // nothing.
                if ((dropedFilePath.Trim() != string.Empty) && (objDragItem != null))
                {
                    // dropPath becomes the folder that received the marker file, which is the
                    // folder where the user dropped the item.
                    dropPath = dropedFilePath.Substring(0, dropedFilePath.LastIndexOf('\\'));
                    // The marker file is deleted from the drop folder. Copies seen inside the
                    // user's temp folder are neither deleted nor counted as a drop target by the
                    // caller.
                    if ((dropPath.IndexOf("AppData\\Local\\Temp") < 0) && File.Exists(dropedFilePath))
                    {
                        File.Delete(dropedFilePath);
                    }
                }
                objDragItem = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Tears down all drive watchers. It may be called with no watchers, and then returns at
        /// once.
        /// </summary>
        public static void ClearFileWatchers()
        {
            if (watchers == null)
            {
                return;
            }
            Hashtable obj2 = null;
            try
            {
                bool lockTaken = false;
                try
                {
                    // The lock is taken on the table object itself. obj2 keeps a reference to it
                    // so Monitor.Exit releases the same object after watchers is set to null.
                    Monitor.Enter(obj2 = watchers, ref lockTaken);
                    if ((watchers != null) && (watchers.Count > 0))
                    {
                        // Relies on the gapless "file_watcher" + i keys that CreateFileWatchers
                        // writes.
                        for (int i = 0; i < watchers.Count; i++)
                        {
                            ((FileSystemWatcher)watchers["file_watcher" + i]).Dispose();
                        }
                        watchers.Clear();
                        watchers = null;
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(obj2);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Drag-out is simulated with a marker temp file. Its drop folder is found by the watchers,
        /// and the real files are then downloaded there when the workspace allows download.
        /// </summary>
        private void fileListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            bool isdownload = false;
            //先置成空
            dropPath = "";
            WorkSpaceEnum eWorkSpace = RuntimeContext.GetContext().currentWorkSpace;
            // In company subspaces and others' shares, download depends on the parent folder's
            // permission string. A null parent or empty permission leaves download off.
            if (eWorkSpace == WorkSpaceEnum.COMPANY_SUBSPACE || eWorkSpace == WorkSpaceEnum.OTHERSHARE_SUB)
            {
                if (parent != null && !string.IsNullOrEmpty(parent.permission))
                {
                    isdownload = CommonUtils.IsDownloadPermission(parent.permission);
                }
            }
            else if (eWorkSpace == WorkSpaceEnum.PERSON_FILE ||
              eWorkSpace == WorkSpaceEnum.MY_SHARE ||
              eWorkSpace == WorkSpaceEnum.MYSHARE_SUB ||
              eWorkSpace == WorkSpaceEnum.LASTERVISIT ||
              eWorkSpace == WorkSpaceEnum.COLLECTION)
            {
                //只要进入个人空间、我的共享、我的共享子文件夹、最近访问、我的收藏都支持下载
                isdownload = true;
            }
            // Both branches start the same drag. They differ only in what happens once a drop
            // folder is found: a download, or a warning.
            if (isdownload)
            {
                // A drag runs only after a left-button mouse-down on a selected item.
                // fileListView_MouseDown sets both itemDragStart and objDragItem.
                if (itemDragStart && (objDragItem != null))
                {
                    // The marker file sits in the temp folder and is named from
                    // DRAG_SOURCE_PREFIX, the first selected item's text and ".tmp". This matches
                    // the watchers' filter.
                    dragItemTempFileName = string.Format("{0}{1}{2}.tmp", Path.GetTempPath(), DRAG_SOURCE_PREFIX, fileListView.SelectedItems[0].Text);
                    try
                    {
                        CommonUtils.CreateDragItemTempFile(dragItemTempFileName);
                        string[] filePath = {dragItemTempFileName};
                        DataObject dragData = new DataObject(DataFormats.FileDrop, filePath);
                        // Watchers are started after the marker file exists, so creating it in the
                        // temp folder is not taken as a drop.
                        CreateFileWatchers();
                        // DoDragDrop blocks until the drop or cancel. Any watcher event fires on
                        // another thread during or shortly after it.
                        DoDragDrop(dragData, DragDropEffects.Move);
                        // Waiting PAGESIZE milliseconds gives the watcher callback time to set
                        // dropPath before it is read.
                        System.Threading.Thread.Sleep(PAGESIZE);
                        // The watchers are disposed before dropPath is used, so later file
                        // creations cannot change it.
                        ClearDragData();
                        // A drop that resolved to the temp folder is ignored; any other folder
                        // receives the selected files.
                        if (dropPath != "" && (dropPath.IndexOf("AppData\\Local\\Temp") < 0))
                        {
                            DoDownLoadFiles(dropPath,false);
                        }
                        // The same shell notification is sent on success and failure, so both
                        // paths leave the shell in the same state.
                        SHChangeNotify(0x08000000, 0x1000, IntPtr.Zero, IntPtr.Zero);
                    }
                    catch (Exception)
                    {
                        SHChangeNotify(0x08000000, 0x1000, IntPtr.Zero, IntPtr.Zero);
                    }
                }
            }
            else
            {
                if (itemDragStart && (objDragItem != null))
                {
                    try
                    {
                        dragItemTempFileName = string.Format("{0}{1}{2}.tmp", Path.GetTempPath(), DRAG_SOURCE_PREFIX, fileListView.SelectedItems[0].Text);
                        CommonUtils.CreateDragItemTempFile(dragItemTempFileName);

                        string[] filePath = { dragItemTempFileName };
                        DataObject dragData = new DataObject(DataFormats.FileDrop, filePath);
                        CreateFileWatchers();
                        DoDragDrop(dragData, DragDropEffects.Move);

                        Thread.Sleep(PAGESIZE);
                        ClearDragData();
                        // Without download rights the drag still runs so the drop target can be
                        // detected. A warning is shown only if the user actually dropped
                        // somewhere.
                        if (eWorkSpace == WorkSpaceEnum.COMPANY_SUBSPACE || eWorkSpace == WorkSpaceEnum.OTHERSHARE_SUB)
                        { 
                            if (dropPath != "")
                            {
                                CommonUtils.ShowMessageBox("您选择的一个或者多个文件没有下载权限！", MyMessageBoxIcon.Warning,
                                        RuntimeContext.GetContext().MainForm);
                            }                        
                        }
                        else
                        {
                            if (dropPath != "")
                            {
                                CommonUtils.ShowMessageBox("该目录不支持下载文件！", MyMessageBoxIcon.Warning,
                                        RuntimeContext.GetContext().MainForm);
                            }
                        }
                        SHChangeNotify(0x08000000, 0x1000, IntPtr.Zero, IntPtr.Zero);
                    }
                    catch (Exception)
                    {
                        SHChangeNotify(0x08000000, 0x1000, IntPtr.Zero, IntPtr.Zero);
                    }
                }
            }
        }

        private void fileListView_MouseDown(object sender, MouseEventArgs e)
        {
            ClearDragData();
            if ((e.Button == MouseButtons.Left) && (fileListView.SelectedItems.Count > 0))
            {
                objDragItem = fileListView.SelectedItems[0].Text;
                itemDragStart = true;
            }
        }

        /// <summary>
        /// Handles files dropped onto the list from outside. Upload is allowed in the same four
        /// workspaces that DragEnter accepts, and for company and shared subfolders it also needs
        /// the parent folder's upload permission.
        /// </summary>
        private void fileListView_DragDrop(object sender, DragEventArgs e)
        {
            bool isupload = false;
            // dragItemTempFileName is set during a drag started from this list and cleared after
            // it. The marker test decides which branch runs; outside such a drag the field is
            // empty and the upload branch is taken.
            if (dragItemTempFileName.IndexOf("__DragNDrop__Temp") < 0)
            {
            WorkSpaceEnum eWorkSpace = RuntimeContext.GetContext().currentWorkSpace;
            if (eWorkSpace == WorkSpaceEnum.COMPANY_SUBSPACE || eWorkSpace == WorkSpaceEnum.OTHERSHARE_SUB)
            {
                if (parent != null && !string.IsNullOrEmpty(parent.permission))
                {
                    // A null parent or an empty permission string leaves upload off, which leads
                    // to the permission warning below.
                    isupload = CommonUtils.IsUploadPermission(parent.permission);
                }
            }
            else if (eWorkSpace == WorkSpaceEnum.PERSON_FILE || eWorkSpace == WorkSpaceEnum.MYSHARE_SUB)
            {
                //只要进入个人空间、我的共享子文件夹 支持上传
                isupload = true;
            }
               if (isupload) {
                    // Passing true lets GetData convert the data to the file-drop format, and the
                    // resulting paths go to DoUploadFiles.
                    string[] arrFiles = (string[])e.Data.GetData(DataFormats.FileDrop, true);
                    DoUploadFiles(arrFiles);
                } else {
                    // The warning differs: folders that have permissions report missing upload
                    // rights, and other workspaces report that drag upload is not supported.
                    if (eWorkSpace == WorkSpaceEnum.COMPANY_SUBSPACE || eWorkSpace == WorkSpaceEnum.OTHERSHARE_SUB) {
                        CommonUtils.ShowMessageBox("该目录没有上传文件的权限！", MyMessageBoxIcon.Warning,
                RuntimeContext.GetContext().MainForm);
                    } else {
                        CommonUtils.ShowMessageBox("该目录不支持文件拖拽上传！", MyMessageBoxIcon.Warning,
                RuntimeContext.GetContext().MainForm);
                    }
                }
            }
            else
            {
                if (dragItemTempFileName.IndexOf("__DragNDrop__Temp") < 0)
                {
                    CommonUtils.ShowMessageBox("该目录不支持文件拖拽上传！", MyMessageBoxIcon.Warning,
        RuntimeContext.GetContext().MainForm);
                }
            }
        }

        /// <summary>
        /// The Move cursor is offered only for file drops in the four workspaces that can upload.
        /// In other workspaces Effect is not assigned here.
        /// </summary>
        private void fileListView_DragEnter(object sender, DragEventArgs e)
        {
            WorkSpaceEnum eWorkSpace = RuntimeContext.GetContext().currentWorkSpace;
            if (eWorkSpace == WorkSpaceEnum.MYSHARE_SUB || eWorkSpace == WorkSpaceEnum.PERSON_FILE ||
                eWorkSpace == WorkSpaceEnum.OTHERSHARE_SUB || eWorkSpace == WorkSpaceEnum.COMPANY_SUBSPACE)
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }
        #endregion


        /// <summary>
        /// Opens the selected share link's url through Process.Start, which hands it to the
        /// system's default handler.
        /// </summary>
        private void OpenShareLink()
        {
            //获取外链地址
            if (fileListView.SelectedItems.Count == 1)
            {
                ShareLinkFileInfo slinkFileinfo = fileListView.SelectedItems[0].Tag as ShareLinkFileInfo;
                if (slinkFileinfo == null) {
                    return;
                }
                try {
                    // An empty url does nothing. A failure to start the handler is shown to the
                    // user and logged.
                    if (!string.IsNullOrEmpty(slinkFileinfo.url)) {
                        Process.Start(slinkFileinfo.url);
                    }
                } catch (Exception ex) {
                    CommonUtils.ShowMessageBox("浏览器打开异常！", MyMessageBoxIcon.Error, RuntimeContext.GetContext().MainForm);
                    log.Info(ex.Message, ex);
                }
            }
        }



        #endregion

        #region 事件
        /// <summary>
        /// For a search result, fileType "0" asks the main view to open the folder; any other
        /// fileType opens the file locally. Tags that are not SearchInfo are ignored.
        /// </summary>
        private void actionOpen_Click(object sender, EventArgs e)
        {
            SearchInfo si = this.fileListView.SelectedItems[0].Tag as SearchInfo;
            if (si != null) {
                if (si.fileType.Equals("0")) {
                    CloudBoxHelper.SendMessage(si, eFrom.OpenSearchFolder);
                } else {
                    this.OpenFileInLocal();
                }
            }
        }

        private void actionDownload_Click(object sender, EventArgs e)
        {
            this.DoDownLoad();
        }

        /// <summary>
        /// 转到原始目录
        /// </summary>
        private void actionToSource_Click(object sender, EventArgs e)
        {
            // Asks the main view to move to the folder that holds the single selected search
            // result. Any other selection count or Tag type does nothing.
            if (this.fileListView.SelectedItems.Count == 1)
            {
                SearchInfo si = this.fileListView.SelectedItems[0].Tag as SearchInfo;
                if (si != null)
                {
                    CloudBoxHelper.SendMessage(si, eFrom.TurnToSrc);
                }
            }
        }
        #endregion    
    }
}
