/*
 * Runs the file list's side operations and builds its columns and sort header for the current
 * workspace. The caller sets the `action` field before starting the worker: bgWorkerOtherOp_DoWork
 * picks a RequestHelper call by that field and stamps the result with it as requestType.
 * bgWorkerOtherOp_RunWorkerCompleted then branches on requestType to open a dialog, switch
 * workspace, refresh or report. InitListView and InitHeaderBar both read currentWorkSpace, so the
 * workspace must be set before either runs. Sort clicks write sortField and sortOrder, then
 * restart bgWorker with the parent id.
 */
using CloudBox.Context;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.GUI.Controls.ExtendedControls.MessageBox;
using CloudBox.Helpers;
using CloudBox.Utils;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace CloudBox.GUI.MainFormControl
{
    // 文件列表容器
    public partial class ListViewControl : UserControl
    {
        #region Event-oriented
        /// <summary>
        /// Runs on the UI thread after bgWorkerOtherOp_DoWork. It branches on the requestType that
        /// DoWork stored in the result, not on the `action` field. Any exception inside is logged
        /// and swallowed, so a malformed reply never reaches the user as an error.
        /// </summary>
        void bgWorkerOtherOp_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Skips all work once the control is disposed, because every branch below touches
                // controls, dialogs or the main form.
                if (!IsDisposed)
                {
                    // A worker exception is only logged; the user sees no message box for it.
                    if (e.Error != null)
                    { log.Info(e.Error.Message); return; }

                    ResultResponse result = (ResultResponse)e.Result;
                    // DoWork leaves the result null when the action matched no branch or the
                    // argument it needed was missing, so those runs end here silently.
                    if (result == null) return;
                    bool success = result.success; string msg = result.msg;
                    WorkSpaceEnum workSpace = RuntimeContext.GetContext().currentWorkSpace;
                    if (success)
                    {
                        // The link-config reply is a JObject holding a "file" array, one entry per
                        // shared file, and an "info" object describing the link itself.
                        if (result.requestType == (int)BackgroundWorkerAction.LinkGetConf)
                        {
                            if (result.data != null && result.data is JObject)
                            {
                                JToken rf =
                                ((JObject)result.data)["file"];
                                // Both flags start true and can only be cleared. If one of two
                                // files allows upload and the other does not, isUpLoad ends false
                                // for the whole link.
                                bool isDownLoad = true, isUpLoad = true;
                                List<string> listId = new List<string>();

                                if (rf != null && rf is JArray)
                                {
                                    JArray arr = (JArray)rf;
                                    foreach (var item in arr.Children())
                                    {
                                        // Each child is treated as a file entry, and its id is
                                        // collected even when its permission is empty.
                                        if (item is JObject || ((JProperty)item).Value is JObject)
                                        {
                                            JObject subItem = (JObject)item;
                                            string permission = CommonUtils.ObjToString(subItem["permission"]);
                                            listId.Add(CommonUtils.ObjToString(subItem["id"]));

                                            // An empty permission, or one equal to the literal
                                            // "000000", leaves both flags as they are.
                                            if (!string.IsNullOrEmpty(permission) && !permission.Equals("000000"))
                                            {
                                                if (!CommonUtils.IsUploadPermission(permission)) isUpLoad = false;
                                                if (!CommonUtils.IsDownloadPermission(permission)) isDownLoad = false;
                                            }
                                        }
                                    }
                                }

                                // The "info" fields are copied into ShareLinkFileInfo under their
                                // server key names, including "floadName" as it stands.
                                JObject jbRoot = (JObject)((JObject)result.data)["info"];
                                CloudBox.Helpers.ShareLinkFileInfo info = new Helpers.ShareLinkFileInfo();
                                info.tag = CommonUtils.ObjToString(jbRoot["permission"]);
                                info.id = CommonUtils.ObjToString(jbRoot["id"]);
                                info.fileName = CommonUtils.ObjToString(jbRoot["floadName"]);
                                info.readPassWd = CommonUtils.ObjToString(jbRoot["readPassword"]);
                                info.readDate = CommonUtils.ObjToString(jbRoot["readValidDate"]);
                                info.url = CommonUtils.ObjToString(jbRoot["url"]);
                                string outLink = CommonUtils.ObjToString(jbRoot["content"]);
                                
                                // A fileType of "1" turns upload off, whatever the per-file
                                // permissions allowed.
                                string fileType=CommonUtils.ObjToString(jbRoot["fileType"]);
                                if(!string.IsNullOrEmpty(fileType)&&fileType.Equals("1")){
                                   isUpLoad=false;
                                }

                                // The "content" string is handed to the dialog unparsed.
                                info.outLinkInfo = outLink;
                                // Shown modally, so this completion handler blocks until the
                                // dialog closes; the list is reloaded when the edit was saved.
                                if (DialogResult.OK == new Dialog.DlgShareLink(info, isUpLoad, isDownLoad, listId.ToArray()) { DlgType = 1, StartPosition = FormStartPosition.CenterParent }.ShowDialog())
                                {
                                    // The list reloads only when the dialog returns OK, so a
                                    // cancelled edit leaves the current view untouched.
                                    RefreshView();
                                }
                            }
                        }
                        else if (result.requestType == (int)BackgroundWorkerAction.Check)
                        {
                            // The check reply gives the file id and a type. Type 0 selects the
                            // personal drive, 1 the company subspace and 2 the other-share
                            // subspace. Any other value leaves the workspace unchanged but still
                            // sends both messages.
                            if (result.data != null && result.data is JObject)
                            {
                                JObject item = (JObject)result.data;
                                string id = CommonUtils.ObjToString(item["fileId"]);
                                int type = CommonUtils.ObjToInt32(item["type"]);

                                if(type==0)RuntimeContext.GetContext().currentWorkSpace=WorkSpaceEnum.PERSON_FILE;
                                else if(type==1)RuntimeContext.GetContext().currentWorkSpace=WorkSpaceEnum.COMPANY_SUBSPACE;
                                else if(type==2)RuntimeContext.GetContext().currentWorkSpace=WorkSpaceEnum.OTHERSHARE_SUB;
                                // The workspace is switched before these two messages go out:
                                // first the function controls, then a list load for the returned
                                // fileId.
                                CloudBoxHelper.SendMessage(null, eFrom.Change_FunctionControlState);
                                CloudBoxHelper.SendMessage(id,eFrom.Update_ListView);
                           }
                        } 
                        else if (result.requestType == (int)BackgroundWorkerAction.AddToCollection ||
                            result.requestType == (int)BackgroundWorkerAction.LockFile ||
                            result.requestType == (int)BackgroundWorkerAction.ClearAll ||
                            result.requestType == (int)BackgroundWorkerAction.Delete ||
                            result.requestType == (int)BackgroundWorkerAction.Restore)
                        {
                            // These five actions share one outcome: reload the list, then show the
                            // success box. A successful reply with any other requestType does
                            // nothing here.
                            RefreshView();
                            CommonUtils.ShowMessageBox("操作成功！", MyMessageBoxIcon.OK, RuntimeContext.GetContext().MainForm); 
                        }
                    }
                    else
                    {
                        int errorCode = result.errorCode;
                        // A failed action shows the server message (a lock held by another user, say).
                        CommonUtils.ShowMessageBox(msg, MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                        // Only data whose string form equals the specific code, together with msg
                        // equal to the not-logged-in text, triggers logout. Both must match, and
                        // otherwise the warning box is the only effect.
                        if (result.data != null)
                        {
                            string resultInfo = CommonUtils.ObjToString(result.data);
                            if (result.msg.Equals("未登录") && resultInfo.Equals("20000006"))
                            {
                                CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { log.Info(ex.Message, ex); return; }

        }

        /// <summary>
        /// Runs on the worker thread and returns its ResultResponse through e.Result. The type of
        /// e.Argument depends on `action`: a CollectionFileInfo for Check, an int op type for
        /// AddToCollection and LockFile, a link id string for LinkGetConf, and a string[] of ids
        /// for Delete and Restore. ClearAll takes no argument. Each branch that makes a call stamps
        /// requestType from `action` for the completion handler.
        /// </summary>
        void bgWorkerOtherOp_DoWork(object sender, DoWorkEventArgs e)
        {
            ResultResponse result = null;
            if (action == BackgroundWorkerAction.Check)
            {
                CollectionFileInfo fileInfo = new CollectionFileInfo();
                if (e.Argument != null)
                {
                    fileInfo = e.Argument as CollectionFileInfo;
                    // A fileType of 0 sends the flag pair (true, false) and any other value sends
                    // (false, true). An argument that is not a CollectionFileInfo leaves the
                    // result null.
                    if (fileInfo != null) { result = RequestHelper.CollectionCheckOpen(fileInfo.id, fileInfo.fileType == 0, !(fileInfo.fileType == 0)); result.requestType = (int)action; }
                }
            }
            else if (action == BackgroundWorkerAction.AddToCollection)
            {
                if (e.Argument != null)
                { 
                    // An opType of 0 adds the checked items to the collection; any other value
                    // cancels them.
                    int opType = (int)e.Argument;
                    // The array is sized to the checked count. Any slot whose Tag is not the
                    // expected info type stays null, and in workspaces outside both case groups
                    // every slot stays null.
                    string[] items = new string[fileListView.CheckedItems.Count];

                    // The id source depends on the view: recent-visit and collection rows carry
                    // CollectionFileInfo and use fileId, while drive rows carry CommonFileInfo and
                    // use id.
                    switch (RuntimeContext.GetContext().currentWorkSpace)
                    {
                        // 最近访问、我的收藏界面
                        case WorkSpaceEnum.LASTERVISIT:
                        case WorkSpaceEnum.COLLECTION:
                            for (int i = 0; i < fileListView.CheckedItems.Count; i++)
                            {
                                CollectionFileInfo info = fileListView.CheckedItems[i].Tag as CollectionFileInfo;
                                if (info != null) items[i] = info.fileId; 
                            }
                            break;

                        // 个人网盘、企业网盘，其他界面
                        case WorkSpaceEnum.PERSON_FILE:
                        case WorkSpaceEnum.COMPANY_SUBSPACE:
                        case WorkSpaceEnum.OTHERSHARE_SUB:
                        case WorkSpaceEnum.MYSHARE_SUB:
                            for (int i = 0; i < fileListView.CheckedItems.Count; i++)
                            {
                                CommonFileInfo info = fileListView.CheckedItems[i].Tag as CommonFileInfo;
                                if (info != null) items[i] = info.id;
                            }
                            break;
                        default:
                            break;
                    }

                    // 收藏
                    if (opType == 0) 
                    { result = RequestHelper.CollectionCreate(items); result.requestType = (int)action; }
                    // 取消收藏
                    else 
                    { result = RequestHelper.CollectionCancel(items); result.requestType = (int)action; }
                }
            }
            else if (action == BackgroundWorkerAction.LinkGetConf)
            {
                if (e.Argument != null)
                {
                    string linkId = e.Argument as string;
                    result = RequestHelper.LinkGetConfig(linkId);
                    result.requestType = (int)action;
                }
            }
            else if (action == BackgroundWorkerAction.Delete)
            {
                // In either recycle workspace, Delete empties the whole bin and ignores the
                // argument, sending "0" for the personal bin and "1" for the company bin.
                // Elsewhere the argument's ids go to LatestVisitDelToRecycle.
                if (RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.RECYCLE||RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.COMPANY_RECYCLE)
                {
                    string type = RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.RECYCLE?"0":"1";
                    result = RequestHelper.RecycleClear(type);
                    result.requestType = (int)action;
                }
                else if (e.Argument != null)
                {
                    string[] items = e.Argument as string[];
                    result = RequestHelper.LatestVisitDelToRecycle(items);
                    result.requestType = (int)action;
                }
            }
            else if (action == BackgroundWorkerAction.Restore)
            {
                if (e.Argument != null)
                {
                    // The argument must be a string[] of ids for restore.
                    string[] items = e.Argument as string[];
                    result = RequestHelper.RestoreFromRecycle(items);
                    result.requestType = (int)action;
                }
            }
            else if (action == BackgroundWorkerAction.LockFile)
            {
                if (e.Argument != null)
                {
                    // Zero or 0 locks and any other value unlocks. The request is made only when
                    // exactly one row is selected; with none or several, the result stays null and
                    // the completion handler does nothing.
                    int opType = (int)e.Argument;

                    if (fileListView.SelectedItems.Count == 1)
                    {
                        CommonFileInfo info = fileListView.SelectedItems[0].Tag as CommonFileInfo;
                        if (info != null)
                        {
                            string id = info.id;

                            WorkSpaceEnum type = RuntimeContext.GetContext().currentWorkSpace;
                            // Only the company subspace uses the company endpoints; every other
                            // workspace uses the share endpoints.
                            if (type == WorkSpaceEnum.COMPANY_SUBSPACE)
                            {
                                // 企业锁定文件
                                if (opType == 0) result = RequestHelper.CompanyLockFile(id);
                                // 企业解锁文件
                                else result = RequestHelper.CompanyUnLockFile(id);
                            }
                            else
                            {
                                // 个人锁定文件
                                if (opType == 0) result = RequestHelper.ShareLockFile(id);
                                // 个人解锁文件
                                else result = RequestHelper.ShareUnLockFile(id);
                            }
                            result.requestType = (int)action;
                        }
                    }
                }
            }
            else if (action == BackgroundWorkerAction.ClearAll)
            {
                // Clears the whole recent-visit list, with no argument or selection needed.
                result = RequestHelper.LatestVisitClear();
                result.requestType = (int)action;
            }
            // A null result is allowed and makes the completion handler return early.
            e.Result = result;
        }
        #endregion

        /// <summary>
        /// Rebuilds the list's columns for the current workspace, search mode or not, and shows or
        /// hides the dynamics panel. The name column takes whatever width the fixed columns leave,
        /// minus a further 52. In the recycle layout with a width of 900, that gives 900 - 170 -
        /// 250 - 52 = 428. The obj argument is used only in the subspace workspaces, as the parent
        /// id.
        /// </summary>
        public void InitListView(object obj = null)
        {
            int nameWidth = 0;
            // Clear drops existing items as well as columns, so the caller must reload rows after
            // this call.
            fileListView.Clear();
            fileListView.FullRowSelect = true;
            WorkSpaceEnum workSpace = RuntimeContext.GetContext().currentWorkSpace;

            // 搜索界面
            if (isSearchView)
            {
                // Search mode hides the dynamics panel in every workspace.
                DispDynamicsBar(false);
                if (workSpace == WorkSpaceEnum.SHARE_LINK)
                {
                    // With a width of 1000 this gives 1000 - 90 - 170 - 150 - 52 = 538. The four
                    // columns have empty titles; the labels for this workspace are set on the
                    // order controls in InitHeaderBar.
                    nameWidth = fileListView.Width - 90 - 170 - 150 - 52;
                    fileListView.Columns.Add("", nameWidth, HorizontalAlignment.Center);
                    fileListView.Columns.Add("", 90, HorizontalAlignment.Center);
                    fileListView.Columns.Add("", 170, HorizontalAlignment.Center);
                    fileListView.Columns.Add("", 150, HorizontalAlignment.Center);
                }
                else if (workSpace == WorkSpaceEnum.RECYCLE || workSpace == WorkSpaceEnum.COMPANY_RECYCLE)
                {
                    nameWidth = fileListView.Width - 170 - 250 - 52;
                    fileListView.Columns.Add("文件名称", nameWidth, HorizontalAlignment.Center);
                    fileListView.Columns.Add("收藏时间", 170, HorizontalAlignment.Center);
                    fileListView.Columns.Add("收藏路径", 250, HorizontalAlignment.Center);
                }
                else
                {
                    // PAGESIZE serves here as the pixel width of the size column.
                    nameWidth = fileListView.Width - PAGESIZE - 150 - 52;
                    fileListView.Columns.Add("文件名称", nameWidth, HorizontalAlignment.Center);
                    fileListView.Columns.Add("文件大小", PAGESIZE, HorizontalAlignment.Center);
                    fileListView.Columns.Add("修改时间", 150, HorizontalAlignment.Center);
                }
            }
            else
            {
                switch (workSpace)
                {
                    // 个人网盘、外发共享
                    case WorkSpaceEnum.PERSON_FILE:
                    case WorkSpaceEnum.OTHER_SHARE:
                    case WorkSpaceEnum.LASTERVISIT:
                    case WorkSpaceEnum.MY_SHARE:
                        DispDynamicsBar(false);
                        nameWidth = fileListView.Width - PAGESIZE - 150 - 52;
                        fileListView.Columns.Add("文件名称", nameWidth, HorizontalAlignment.Center);
                        fileListView.Columns.Add("文件大小", PAGESIZE, HorizontalAlignment.Center);
                        fileListView.Columns.Add("修改时间", 150, HorizontalAlignment.Center);
                        break;

                    case WorkSpaceEnum.COMPANY_SUBSPACE:
                    case WorkSpaceEnum.OTHERSHARE_SUB:
                    case WorkSpaceEnum.MYSHARE_SUB:
                        // A non-string obj gives a null pId, which makes DispDynamicsBar skip
                        // loading the panel. The isDisplay field alone decides whether the panel
                        // is shown.
                        string pId = obj as string;
                        DispDynamicsBar(isDisplay, pId);
                        
                        // With a width of 900 this gives 900 - 120 - 150 - 52 = 578 for the name
                        // column.
                        nameWidth = fileListView.Width - 120 - 150 - 52;
                        fileListView.Columns.Add("文件名称", nameWidth, HorizontalAlignment.Center);
                        fileListView.Columns.Add("文件大小", 120, HorizontalAlignment.Center);
                        fileListView.Columns.Add("修改时间", 150, HorizontalAlignment.Center);
                        break;

                    case WorkSpaceEnum.SHARE_LINK:
                        DispDynamicsBar(false);
                        nameWidth = fileListView.Width - 90 - 170 - 150 - 52;
                        fileListView.Columns.Add("", nameWidth, HorizontalAlignment.Center);
                        fileListView.Columns.Add("", 90, HorizontalAlignment.Center);
                        fileListView.Columns.Add("", 170, HorizontalAlignment.Center);
                        fileListView.Columns.Add("", 150, HorizontalAlignment.Center);
                        break;

                    case WorkSpaceEnum.RECYCLE:
                    case WorkSpaceEnum.COLLECTION:
                    case WorkSpaceEnum.COMPANY_RECYCLE:
                        DispDynamicsBar(false);
                        nameWidth = fileListView.Width - 170 - 250 - 52;
                        fileListView.Columns.Add("文件名称", nameWidth, HorizontalAlignment.Center);
                        fileListView.Columns.Add("收藏时间", 170, HorizontalAlignment.Center);
                        fileListView.Columns.Add("收藏路径", 250, HorizontalAlignment.Center);
                        break;


                    case WorkSpaceEnum.My_SYNC:
                        DispDynamicsBar(false);
                        // The widths 240 and 160 match the cloud-location and sync-type columns
                        // that InitHeaderBar sets for this workspace.
                        nameWidth = fileListView.Width - 240 - 160 - 52;
                        fileListView.Columns.Add("文件名称", nameWidth, HorizontalAlignment.Center);
                        fileListView.Columns.Add("收藏时间", 240, HorizontalAlignment.Center);
                        fileListView.Columns.Add("收藏路径", 160, HorizontalAlignment.Center);
                        break;
                    // Any other workspace is left with no columns after the Clear above.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Resets all four order controls to state 0 and sortOrder to DESC. It then sets each
        /// header's text, its SortField and the tlpHeadBar column widths, and chooses the default
        /// sortField for the workspace. A column width of 0 hides that slot. Column 6 is otherwise
        /// sized by DispDynamicsBar, and the subspace case leaves it untouched.
        /// </summary>
        public void InitHeaderBar()
        {
            WorkSpaceEnum workSpace = RuntimeContext.GetContext().currentWorkSpace;
            orderControl1.HeadText = "文件名称";
            orderControl1.SortField = "fileName";

            orderControl1.OrderState = 0;
            orderControl2.OrderState = 0;
            orderControl3.OrderState = 0;
            orderControl4.OrderState = 0;
            sortOrder = "DESC";

            // 搜索模式控制
            if (isSearchView)
            {
                if (workSpace == WorkSpaceEnum.SHARE_LINK)
                {
                    orderControl1.HeadText = "分享名称";
                    orderControl2.HeadText = "访问次数"; orderControl2.SortField = "visitCount";
                    tlpHeadBar.ColumnStyles[2].Width = 140;
                    orderControl3.HeadText = "有效期"; orderControl3.SortField = "readDate";
                    tlpHeadBar.ColumnStyles[3].Width = 160;
                    orderControl4.HeadText = "创建时间"; orderControl4.SortField = "ctime";
                    orderControl4.Margin = new Padding(0, 5, 0, 0);
                    // orderControl4 is moved into column 4 only for share links; other layouts
                    // hide that column by zeroing its width rather than removing the control.
                    tlpHeadBar.Controls.Add(orderControl4, 4, 0);
                    tlpHeadBar.ColumnStyles[4].Width = 140;
                    tlpHeadBar.ColumnStyles[6].Width = 0; sortField = "ctime";
                }
                else if (workSpace == WorkSpaceEnum.RECYCLE || workSpace == WorkSpaceEnum.COMPANY_RECYCLE)
                {
                    orderControl2.HeadText = "原路径"; orderControl2.SortField = "path"; tlpHeadBar.ColumnStyles[2].Width = 160;
                    orderControl3.HeadText = "删除时间"; orderControl3.SortField = "deletetime"; tlpHeadBar.ColumnStyles[3].Width = 240;
                    tlpHeadBar.ColumnStyles[4].Width = 0; tlpHeadBar.ColumnStyles[6].Width = 0; sortField = "deletetime";
                }
                else
                {
                    orderControl2.HeadText = "文件大小"; orderControl2.SortField = "size";
                    tlpHeadBar.ColumnStyles[2].Width = 140;
                    orderControl3.HeadText = "修改时间"; orderControl3.SortField = "ctime";
                    tlpHeadBar.ColumnStyles[3].Width = 140;
                    tlpHeadBar.ColumnStyles[4].Width = 0; tlpHeadBar.ColumnStyles[6].Width = 0;
                    sortField = "ctime";
                }
                // Returns early so the browse-mode switch below cannot overwrite the search
                // layout.
                return;
            }

            // 正常浏览模式控制
            switch (workSpace)
            {
                // 个人网盘、我的分享
                case WorkSpaceEnum.PERSON_FILE:
                case WorkSpaceEnum.MY_SHARE:
                    orderControl2.HeadText = "文件大小";
                    orderControl2.SortField = "size";
                    tlpHeadBar.ColumnStyles[2].Width = 140;
                    // My-share lists label and sort by creation time, while the personal drive
                    // uses modification time.
                    orderControl3.HeadText = workSpace == WorkSpaceEnum.MY_SHARE ? "创建时间" : "修改时间";
                    orderControl3.SortField = workSpace == WorkSpaceEnum.MY_SHARE ? "ctime" : "mtime";
                    tlpHeadBar.ColumnStyles[3].Width = 140;
                    tlpHeadBar.ColumnStyles[4].Width = 0;
                    tlpHeadBar.ColumnStyles[6].Width = 0;
                    sortField = workSpace == WorkSpaceEnum.MY_SHARE ? "ctime" : "mtime";
                    break;

                case WorkSpaceEnum.COMPANY_SUBSPACE:
                case WorkSpaceEnum.OTHERSHARE_SUB:
                case WorkSpaceEnum.MYSHARE_SUB:
                    orderControl2.HeadText = "文件大小";
                    orderControl2.SortField = "size";
                    tlpHeadBar.ColumnStyles[2].Width = 150;
                    orderControl3.HeadText = "修改时间";
                    // The company subspace sorts by mtime, while the two share subspaces sort by
                    // ctime under the same label.
                    orderControl3.SortField = workSpace == WorkSpaceEnum.COMPANY_SUBSPACE ? "mtime" : "ctime";
                    tlpHeadBar.ColumnStyles[3].Width = 110;
                    tlpHeadBar.ColumnStyles[4].Width = 0;
                    sortField = workSpace == WorkSpaceEnum.COMPANY_SUBSPACE ? "mtime" : "ctime";
                    break;

                case WorkSpaceEnum.LASTERVISIT:
                    // An empty SortField makes orderControl_Click ignore that header, so none of
                    // the three recent-visit headers re-sorts the list. The default sortField is
                    // still set to ctime.
                    orderControl1.SortField = "";
                    orderControl2.HeadText = "文件大小";
                    orderControl2.SortField = "";
                    tlpHeadBar.ColumnStyles[2].Width = 140;
                    orderControl3.HeadText = "访问时间";
                    orderControl3.SortField = "";
                    tlpHeadBar.ColumnStyles[3].Width = 140;
                    tlpHeadBar.ColumnStyles[4].Width = 0;
                    tlpHeadBar.ColumnStyles[6].Width = 0; sortField = "ctime";
                    break;

                case WorkSpaceEnum.COLLECTION:
                    orderControl2.HeadText = "收藏时间"; orderControl2.SortField = "ctime";
                    tlpHeadBar.ColumnStyles[2].Width = 160;
                    orderControl3.HeadText = "收藏路径"; orderControl3.SortField = "path";
                    tlpHeadBar.ColumnStyles[3].Width = 240;
                    tlpHeadBar.ColumnStyles[4].Width = 0;
                    tlpHeadBar.ColumnStyles[6].Width = 0;
                    sortField = "ctime";
                    break;

                case WorkSpaceEnum.OTHER_SHARE:
                    // The sharer column gets an empty SortField, so it cannot be sorted.
                    orderControl2.HeadText = "共享者"; orderControl2.SortField = "";
                    tlpHeadBar.ColumnStyles[2].Width = 140;
                    orderControl3.HeadText = "共享时间"; orderControl3.SortField = "ctime";
                    tlpHeadBar.ColumnStyles[3].Width = 130;
                    tlpHeadBar.ColumnStyles[4].Width = 0;
                    tlpHeadBar.ColumnStyles[6].Width = 0;
                    sortField = "ctime";
                    break;


                case WorkSpaceEnum.SHARE_LINK:
                    orderControl1.HeadText = "分享名称";
                    orderControl2.HeadText = "访问次数"; orderControl2.SortField = "visitCount";
                    tlpHeadBar.ColumnStyles[2].Width = 140;
                    orderControl3.HeadText = "有效期"; orderControl3.SortField = "readDate";
                    tlpHeadBar.ColumnStyles[3].Width = 160;
                    orderControl4.HeadText = "创建时间"; orderControl4.SortField = "ctime";
                    orderControl4.Margin = new Padding(0, 5, 0, 0);
                    tlpHeadBar.Controls.Add(orderControl4, 4, 0);
                    tlpHeadBar.ColumnStyles[4].Width = 140;
                    tlpHeadBar.ColumnStyles[6].Width = 0;
                    sortField = "ctime";
                    break;

                case WorkSpaceEnum.RECYCLE:
                case WorkSpaceEnum.COMPANY_RECYCLE:
                    orderControl2.HeadText = "原路径"; orderControl2.SortField = "path"; tlpHeadBar.ColumnStyles[2].Width = 160;
                    orderControl3.HeadText = "删除时间"; orderControl3.SortField = "deletetime"; tlpHeadBar.ColumnStyles[3].Width = 240;
                    tlpHeadBar.ColumnStyles[4].Width = 0; tlpHeadBar.ColumnStyles[6].Width = 0; sortField = "deletetime";
                    break;
                // No sortField is set here, so the value left by the previous workspace carries
                // over.
                case WorkSpaceEnum.My_SYNC:
                    orderControl1.SortField = "";
                    orderControl2.HeadText = "云端位置";
                    orderControl2.SortField = "";
                    tlpHeadBar.ColumnStyles[2].Width = 240;
                    orderControl3.HeadText = "同步类型";
                    orderControl3.SortField = "";
                    tlpHeadBar.ColumnStyles[3].Width = 160;
                    tlpHeadBar.ColumnStyles[4].Width = 0;
                    tlpHeadBar.ColumnStyles[6].Width = 0;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Ignored while bgWorker is running. The clicked header toggles between states 1 and 2:
        /// from the reset state 0, a first click gives 1, which means DESC, and a second click
        /// gives 2, which means ASC. Other headers keep their states until InitHeaderBar resets
        /// them.
        /// </summary>
        private void orderControl_Click(object sender, EventArgs e)
        {
            if (!bgWorker.IsBusy)
            {
                CloudBox.GUI.Controls.OrderControl control = sender as CloudBox.GUI.Controls.OrderControl;
                // Headers with an empty SortField stop here, so their clicks change nothing.
                if (string.IsNullOrEmpty(control.SortField)) return;
                sortField = control.SortField;
                control.OrderState = control.OrderState == 1 ? 2 : 1;
                sortOrder = control.OrderState == 2 ? "ASC" : "DESC";
                // The reload uses the current parent's id, or "" at the top level.
                string pId = (parent == null) ? "" : parent.id;
                // The menu bar is notified before the reload starts.
                CloudBoxHelper.SendMessage(null, eFrom.Change_MenuBar);
                bgWorker.RunWorkerAsync(pId);
            }
        }

        /// <summary>
        /// Sizes header-bar column 6 to 42 in the three subspace workspaces and to 0 elsewhere,
        /// whatever ifDisplay says. It then opens or closes the 258-wide panel column of tlpWhole.
        /// When showing, it creates dynamicView on first use and reuses it afterwards, adds it to
        /// that column spanning three rows, and loads it only for a non-empty pId.
        /// </summary>
        private void DispDynamicsBar(bool ifDisplay, string pId = "")
        {
            WorkSpaceEnum workSpace = RuntimeContext.GetContext().currentWorkSpace;
            switch (workSpace)
            {
                case WorkSpaceEnum.COMPANY_SUBSPACE:
                case WorkSpaceEnum.MYSHARE_SUB:
                case WorkSpaceEnum.OTHERSHARE_SUB: tlpHeadBar.ColumnStyles[6].Width = 42; break;
                default: tlpHeadBar.ColumnStyles[6].Width = 0; break;
            }

            tlpWhole.ColumnStyles[1].Width = ifDisplay ? 258 : 0;
            
            if (ifDisplay)
            {
                if (dynamicView == null) dynamicView = new CloudBox.GUI.MainFormControl.DynamicView();
                tlpWhole.Controls.Add(dynamicView, 1, 0); tlpWhole.SetRowSpan(dynamicView, 3);
                dynamicView.Dock = DockStyle.Fill;
                // dynamicWidth records the panel width just applied, which is 258.
                dynamicWidth = (int)tlpWhole.ColumnStyles[1].Width;

                dynamicView.Top = 0;

                if (!string.IsNullOrEmpty(pId))
                    dynamicView.DoWorkStart(pId, dynamicView.Visible);
            }
            else tlpWhole.Controls.Remove(dynamicView);
        }

        /// <summary>
        /// Starts the main list worker, not the side-operation worker. A call made while it is busy
        /// is dropped without notice.
        /// </summary>
        public void DoWorkStart(object obj = null)
        {
            if (!bgWorker.IsBusy) bgWorker.RunWorkerAsync(obj);
        }
    }
}
