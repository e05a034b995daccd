/*
 * Loads the file list for the control's current workspace in the background and shows either the
 * list or an empty placeholder. bgWorker_DoWork picks one RequestHelper call from the workspace in
 * RuntimeContext, the search flag and the worker argument. It stamps the response with the
 * workspace it was made for. bgWorker_RunWorkerCompleted drops disposed, failed, null or stale
 * responses and parses the JSON data into typed entries in the shared allList. It updates paging
 * state, the current parent and the address bar through CloudBoxHelper messages, then calls
 * SetEmptyView or UpdateView. UpdateView filters allList by entry type and hands it to the drawing
 * method for the workspace, while SetEmptyView and the empty view's drag handler swap the
 * placeholder and fileListView in the same cell of tlpWhole.
 */
#region NameSpaces

using CCWin.SkinControl;
using CloudBox.Context;
using CloudBox.Disk.Object;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.Helpers;
using CloudBox.Utils;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MessageBox = CloudBox.GUI.Controls.ExtendedControls.MessageBox;
using log4net;
#endregion


namespace CloudBox.GUI.MainFormControl
{
    #region class ListViewControl
    public partial class ListViewControl : UserControl
    {

        #region private method
        //线程开始
        //查询文件列表线程
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Any exception from a request or from stamping its result is logged below and
            // swallowed, so e.Result stays null and the completion handler returns without
            // touching the view.
            try
            {
                // allList is emptied before the request is sent; the completion handler clears it
                // again before filling it, so only entries from the reply being shown remain.
                allList.Clear();
                ResultResponse result = null;

                // The workspace is read once here and copied into the response's requestType,
                // which lets the completion handler discard results for a workspace the user has
                // since left.
                WorkSpaceEnum workSpace = RuntimeContext.GetContext().currentWorkSpace;
                //搜索视图
                if (isSearchView)
                {
                    // In search view the worker argument is the search text; a null argument
                    // leaves it empty, and a non-string argument becomes null through the as cast.
                    // Every search request asks for page 1, whatever currentPage holds.
                    string searchValue = string.Empty;
                    if (e.Argument != null)
                    {
                        searchValue = e.Argument as string;
                    }

                    if (workSpace == WorkSpaceEnum.SHARE_LINK)
                    {
                        result = RequestHelper.LinkGetList(PAGESIZE, 1, sortField, sortOrder, searchValue);//搜索分享文件
                        result.requestType = (int)workSpace;
                    }
                    else if (workSpace == WorkSpaceEnum.RECYCLE || workSpace == WorkSpaceEnum.COMPANY_RECYCLE)
                    {
                        // The recycle request takes "0" for RECYCLE and "1" for COMPANY_RECYCLE;
                        // the non-search branch uses the same mapping.
                        string from = workSpace == WorkSpaceEnum.RECYCLE ? "0" : "1";
                        result = RequestHelper.RecycleGetFiles(from, sortField, sortOrder, 1, PAGESIZE, searchValue);
                        result.requestType = (int)workSpace;
                    }
                    else
                    {
                        // Scope defaults to 0, so any workspace not matched below, such as
                        // LASTERVISIT, COLLECTION or My_SYNC, searches with the same scope as
                        // PERSON_FILE.
                        int scope = 0; ;
                        if (workSpace == WorkSpaceEnum.PERSON_FILE)
                        {
                            scope = 0;//个人文件
                        }
                        else if (workSpace == WorkSpaceEnum.COMPANY_SUBSPACE)
                        {
                            scope = 1;//公司文件
                        }
                        else if (workSpace == WorkSpaceEnum.OTHER_SHARE || workSpace == WorkSpaceEnum.OTHERSHARE_SUB)
                        {
                            scope = 2;//他人分享
                        }
                        else if (workSpace == WorkSpaceEnum.MY_SHARE || workSpace == WorkSpaceEnum.MYSHARE_SUB)
                        {
                            scope = 4;//我的分享
                        }
                        // The search is limited to the directory stored in RuntimeContext, and the
                        // field parent is refreshed from it here; with no stored parent the
                        // directory id is empty.
                        parent = RuntimeContext.GetContext().Parent;
                        string currentDirId = parent == null ? string.Empty : parent.id;
                        // Search type and module type come straight from RuntimeContext, and
                        // results are paged by PAGESIZE starting at page 1.
                        result = RequestHelper.SearcherFile(searchValue, sortField, sortOrder, scope.ToString(), RuntimeContext.GetContext().SearchType,
                            RuntimeContext.GetContext().ModuleType, currentDirId, 1, PAGESIZE);//搜索公司文件，个人文件等
                        result.requestType = (int)workSpace;
                    }
                }
                else
                {
                    // Outside search view the worker argument, where it is used, is the id of the
                    // folder to list, and a null argument gives an empty id. Listing requests use
                    // currentPage, which the completion handler last overwrote from the server's
                    // reply.
                    switch (workSpace)
                    {
                        case WorkSpaceEnum.PERSON_FILE:
                          string folderId = string.Empty;
                            if (e.Argument != null)
                            {
                                folderId = e.Argument as string;
                            }
                           // Personal files are listed by folder id; the two trailing false flags
                           // are passed the same way to the share and company list calls.
                           result = RequestHelper.PersonGetFileList(folderId, PAGESIZE, currentPage, sortField, sortOrder, false, false);
                            result.requestType = (int)workSpace;
                            break;
                        case WorkSpaceEnum.MY_SHARE:
                            // MY_SHARE lists with an empty folder id, while MYSHARE_SUB passes the
                            // id from the worker argument to the same call; OTHER_SHARE and
                            // OTHERSHARE_SUB split the same way below.
                            result = RequestHelper.ShareGetMyList("", sortField, sortOrder, currentPage, PAGESIZE, false, false);
                            result.requestType = (int)workSpace;
                            break;
                        case WorkSpaceEnum.MYSHARE_SUB:
                            string myShareFolderId = string.Empty;
                            if (e.Argument != null)
                            {
                                myShareFolderId = e.Argument as string;
                            }
                            result = RequestHelper.ShareGetMyList(myShareFolderId, sortField, sortOrder, currentPage, PAGESIZE, false, false);
                            result.requestType = (int)workSpace;
                            break;
                        case WorkSpaceEnum.OTHER_SHARE:
                            result = RequestHelper.ShareGetOtherList("", sortField, sortOrder, currentPage, PAGESIZE, false, false);
                            result.requestType = (int)workSpace;
                            break;
                        case WorkSpaceEnum.OTHERSHARE_SUB:
                            string otherSharefolderId = string.Empty;
                            if (e.Argument != null)
                            {
                                otherSharefolderId = e.Argument as string;
                            }
                            result = RequestHelper.ShareGetOtherList(otherSharefolderId, sortField, sortOrder, currentPage, PAGESIZE, false, false);
                            result.requestType = (int)workSpace;
                            break;
                        case WorkSpaceEnum.COMPANY_SUBSPACE:
                            string id = string.Empty;
                            if (e.Argument != null)
                            {
                                id = e.Argument as string;
                            }
                            result = RequestHelper.CompanyGetList(id, PAGESIZE, currentPage, sortField, sortOrder, false, false);
                            result.requestType = (int)workSpace;
                            break;
                        case WorkSpaceEnum.LASTERVISIT:
                            result = RequestHelper.LatestVisitGetDatas(PAGESIZE, currentPage, sortField, sortOrder);
                            result.requestType = (int)workSpace;
                            break;
                        case WorkSpaceEnum.COLLECTION:
                            result = RequestHelper.CollectionGetList(PAGESIZE, currentPage, sortField, sortOrder);
                            result.requestType = (int)workSpace;
                            break;
                        case WorkSpaceEnum.SHARE_LINK:
                            // The share link list outside search passes null as the search value,
                            // whereas the search branch passes the typed text.
                            result = RequestHelper.LinkGetList(PAGESIZE, currentPage, sortField, sortOrder, null);
                            result.requestType = (int)workSpace;
                            break;
                        case WorkSpaceEnum.RECYCLE:
                        case WorkSpaceEnum.COMPANY_RECYCLE:
                            string from = workSpace == WorkSpaceEnum.RECYCLE ? "0" : "1";
                            result = RequestHelper.RecycleGetFiles(from, sortField, sortOrder, currentPage, PAGESIZE, "");
                            result.requestType = (int)workSpace;
                            break;
                        case WorkSpaceEnum.My_SYNC:
                            // My_SYNC ignores paging and sorting and lists by the id CommonUtils
                            // derives for this machine.
                            result = RequestHelper.SyncGetList(CommonUtils.GetMachineId());
                            result.requestType = (int)workSpace;
                            break;
                    }
                }
                // A workspace with no case above leaves result null, which the completion handler
                // treats as nothing to show and returns.
                e.Result = result;
            }
            catch (Exception ex)
            {
                log.Info("获取文件列表异常::" + ex.Message, ex);
            }

        }
        //线程结束
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after the worker finishes; each early return before parsing leaves the current
            // view as it was.
            try
            {
                // The control may have been closed while the request was in flight; returning here
                // keeps the handler from touching disposed controls.
                if (this.IsDisposed)
                {
                    return;
                }
                // e.Error is set only for exceptions that leave DoWork; the ones caught there
                // arrive here as a null result instead.
                if (e.Error != null)
                {
                    log.Info("获取文件列表错误::" + e.Error.Message);
                    return;
                }
                ResultResponse response = (ResultResponse)e.Result;
                if (response == null)
                {
                    return;
                }
                bool success = response.success;
                string msg = response.msg;
                WorkSpaceEnum workSpace = RuntimeContext.GetContext().currentWorkSpace;
                //成功
                if (success)
                {
                    // tlpWhole is made visible on any successful reply, even one that is then
                    // dropped as stale just below.
                    tlpWhole.Visible = true;
                    //监测线程任务是否完成
                    if (response.requestType != (int)workSpace)
                    {
                        // A response stamped with a workspace other than the current one belongs
                        // to an earlier selection, so it is ignored and the new workspace is left
                        // to its own request.
                        return;
                    }
                    // Sync folders come back as a bare JSON array without paging fields, so
                    // totalCount and currentPage are left unchanged on this path.
                    if (workSpace == WorkSpaceEnum.My_SYNC)
                    {
                        if (response.data != null && response.data is JArray)
                        {
                            JArray datasNode = (JArray)response.data;//获取情报数组节点
                            IEnumerable<JToken> fileDatasJsonList = ((JToken)datasNode).Children();
                            foreach (JToken tk in fileDatasJsonList)
                            {
                                // Only elements that are JObjects, or JProperties whose value is
                                // one, are parsed into entries.
                                if ((tk is JObject) || (((JProperty)tk).Value is JObject))
                                {
                                    SyncFoldInfo sf = CommonUtils.ParseSyncFoldInfo(tk);
                                    allList.Add(sf);
                                }
                            }
                        }
                        //根目录特殊处理
                        CloudBoxHelper.SendMessage(new ParentObject() { parentIds = "/", parentPath = "/" }, eFrom.Update_AddressBar);
                    }
                    else
                    {
                        // Paged workspaces return an object holding totalRecords, currentPage and
                        // a datas array; a reply whose data is not an object adds nothing, so the
                        // empty view is shown.
                        if (response.data != null && response.data is JObject)
                        {
                            totalCount = CommonUtils.ObjToInt32(((JObject)response.data)["totalRecords"]);
                            // currentPage is taken back from the server, so the next listing
                            // request and the pager use the page the server actually returned.
                            currentPage = CommonUtils.ObjToInt32(((JObject)response.data)["currentPage"]);
                            if (isSearchView)
                            {
                                // Search results are typed by workspace: share links and recycle
                                // entries keep their own types so that UpdateView's type filter
                                // finds them, and every other workspace gets SearchInfo.
                                allList.Clear();
                                JToken datas = ((JObject)response.data)["datas"];
                                if (datas != null && datas is JArray)
                                {
                                    JArray datasNode = (JArray)datas;//获取情报数组节点
                                    IEnumerable<JToken> fileDatasJsonList = ((JToken)datasNode).Children();
                                    if (workSpace == WorkSpaceEnum.SHARE_LINK)
                                    {
                                        foreach (JToken token in fileDatasJsonList)
                                        {
                                            if (token is JObject || ((JProperty)token).Value is JObject)
                                            {
                                                ShareLinkFileInfo fileInfo = CommonUtils.ParseShareLinkFileInfoObject(token);
                                                // Share link search hits are tagged with whatever
                                                // parent the control currently holds; this branch
                                                // does not refresh it.
                                                fileInfo.tag = parent;
                                                allList.Add(fileInfo);
                                            }
                                        }
                                    }
                                    else if (workSpace == WorkSpaceEnum.RECYCLE || workSpace == WorkSpaceEnum.COMPANY_RECYCLE)
                                    {
                                        foreach (JToken token in fileDatasJsonList)
                                        {
                                            if (token is JObject || ((JProperty)token).Value is JObject)
                                            {
                                                RecycleFileInfo fileInfo = CommonUtils.ParseRecycleFileInfoObject(token);
                                                allList.Add(fileInfo);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        foreach (JToken item in fileDatasJsonList)
                                        {
                                            if (item is JObject || ((JProperty)item).Value is JObject)
                                            {
                                                SearchInfo searchFileInfo = CommonUtils.ParseSearchFileInfoObject(item);
                                                allList.Add(searchFileInfo);
                                            }
                                        }
                                    }
                                }

                            }
                            else
                            {
                                // For a folder listing, the reply's parent node describes the
                                // folder being shown. It becomes both the control's parent and the
                                // one in RuntimeContext, which the search request and the drag
                                // handler read later.
                                JToken parentNode = ((JObject)response.data)["parent"];
                                ParentObject parentObj = new ParentObject();
                                if (parentNode != null && parentNode is JObject)
                                {
                                    parent = CommonUtils.ParseCommonFileInfoObject(parentNode);
                                    RuntimeContext.GetContext().Parent = parent;
                                    if (parent != null)
                                    {
                                        if (workSpace == WorkSpaceEnum.COMPANY_SUBSPACE || workSpace == WorkSpaceEnum.OTHERSHARE_SUB)
                                        {
                                            // Only COMPANY_SUBSPACE and OTHERSHARE_SUB send the
                                            // parent with Change_MenuBarByPar; MYSHARE_SUB is left
                                            // out of this message but joins the permission step
                                            // below.
                                            CloudBoxHelper.SendMessage(parent, eFrom.Change_MenuBarByPar);
                                        }
                                    }
                                    if (parent != null && (workSpace == WorkSpaceEnum.COMPANY_SUBSPACE || workSpace == WorkSpaceEnum.OTHERSHARE_SUB
                                        || workSpace == WorkSpaceEnum.MYSHARE_SUB))
                                    {
                                        // Admin rights come from the parent's permission string,
                                        // except in MYSHARE_SUB where they are always granted. The
                                        // result only affects dynamicView, and nothing happens
                                        // when dynamicView is null.
                                        bool isAdmin = CommonUtils.IsAdminPermission(parent.permission);
                                        if (dynamicView != null)
                                        {
                                            if (workSpace == WorkSpaceEnum.MYSHARE_SUB)
                                            {
                                                isAdmin = true;
                                            }
                                            this.dynamicView.SetPermissionBtnVisible(isAdmin);
                                            // dynamicView is started for the new folder id and
                                            // told whether it is currently visible.
                                            this.dynamicView.DoWorkStart(parent.id, this.dynamicView.Visible);
                                        }
                                    }
                                    // The address bar gets the parent's id path and file path;
                                    // without a parent node it falls back to root "/" for both.
                                    parentObj.parentIds = parent.parentIds;
                                    parentObj.parentPath = parent.filePath;
                                }
                                else
                                {
                                    // A reply without a parent node is treated as a root listing,
                                    // so both the field and RuntimeContext drop the previous
                                    // parent.
                                    parent = null;
                                    RuntimeContext.GetContext().Parent = null;
                                    parentObj.parentIds = "/";
                                    parentObj.parentPath = "/";
                                }
                                // The address bar message is sent on every successful folder
                                // listing, root included.
                                CloudBoxHelper.SendMessage(parentObj, eFrom.Update_AddressBar);
                                //管理员启用权限禁用启用 
                                if (action == BackgroundWorkerAction.Check && parent != null)
                                {
                                    // This step runs only for a Check action with a known parent,
                                    // so other actions leave the function controls as they are.
                                    List<string> parentList = parent.parentIds.Split('/').ToList<string>();
                                    // In a team folder the company id is the first segment after the
                                    // split, kept only when the split gives more than two parts. For
                                    // example "/12/34/" splits into "", "12", "34", "" and gives
                                    // "12". "/12/" gives "", "12", "" and also "12". "/12" gives
                                    // "", "12" and so an empty id. Elsewhere that segment is a plain
                                    // folder, so the id is empty and the workspace's own button is checked.
                                    string comId = workSpace == WorkSpaceEnum.COMPANY_SUBSPACE && parentList.Count > 2 ? parentList[1] : string.Empty;
                                    CloudBoxHelper.SendMessage(comId, eFrom.Change_FunctionControlState);
                                }
                                // The list is cleared again right before filling so a reply is
                                // never merged with entries left over from an earlier load.
                                allList.Clear();
                                JToken datas = ((JObject)response.data)["datas"];
                                if (datas != null && datas is JArray)
                                {
                                    JArray datasNode = (JArray)datas;//获取情报数组节点
                                    IEnumerable<JToken> fileDatasJsonList = ((JToken)datasNode).Children();

                                    // These five workspaces share one entry type, CommonFileInfo,
                                    // which UpdateView's switch draws under a single case.
                                    if (workSpace == WorkSpaceEnum.PERSON_FILE || workSpace == WorkSpaceEnum.COMPANY_SUBSPACE
                                        || workSpace == WorkSpaceEnum.OTHER_SHARE
                                        || workSpace == WorkSpaceEnum.OTHERSHARE_SUB || workSpace == WorkSpaceEnum.MYSHARE_SUB)
                                    {
                                        foreach (JToken item in fileDatasJsonList)
                                        {
                                            if ((item is JObject) || (((JProperty)item).Value is JObject))
                                            {
                                                CommonFileInfo commonInfo = CommonUtils.ParseCommonFileInfoObject(item);
                                                // Each entry keeps the folder it was listed in as
                                                // its tag.
                                                commonInfo.tag = parent;
                                                allList.Add(commonInfo);
                                            }
                                        }

                                    }
                                    else if (workSpace == WorkSpaceEnum.COLLECTION || workSpace == WorkSpaceEnum.LASTERVISIT)
                                    {
                                        foreach (JToken item in fileDatasJsonList)
                                        {
                                            if ((item is JObject) || (((JProperty)item).Value is JObject))
                                            {
                                                CollectionFileInfo collectFileInfo = CommonUtils.ParseCollectionFileInfoObject(item);
                                                collectFileInfo.tag = parent;
                                                if (workSpace == WorkSpaceEnum.LASTERVISIT)
                                                {
                                                    // Recent-visit entries share the collection parser,
                                                    // but each one has fileType forced to 1 whatever the
                                                    // server sent.
                                                    collectFileInfo.fileType = 1;
                                                }
                                                allList.Add(collectFileInfo);
                                            }
                                        }

                                    }
                                    else if (workSpace == WorkSpaceEnum.MY_SHARE)
                                    {
                                        foreach (JToken item in fileDatasJsonList)
                                        {
                                            if ((item is JObject) || (((JProperty)item).Value is JObject))
                                            {
                                                MyShareFileInfo myshareFileInfo = CommonUtils.ParseMyShareFileInfoObject(item);
                                                myshareFileInfo.tag = parent;
                                                allList.Add(myshareFileInfo);
                                            }
                                        }
                                    }
                                    else if (workSpace == WorkSpaceEnum.SHARE_LINK)
                                    {
                                        foreach (JToken item in fileDatasJsonList)
                                        {
                                            if ((item is JObject) || (((JProperty)item).Value is JObject))
                                            {
                                                ShareLinkFileInfo shareLinkFileInfo = CommonUtils.ParseShareLinkFileInfoObject(item);
                                                shareLinkFileInfo.tag = parent;
                                                allList.Add(shareLinkFileInfo);
                                            }
                                        }
                                    }
                                    else if (workSpace == WorkSpaceEnum.RECYCLE || workSpace == WorkSpaceEnum.COMPANY_RECYCLE)
                                    {
                                        foreach (JToken item in fileDatasJsonList)
                                        {
                                            if ((item is JObject) || (((JProperty)item).Value is JObject))
                                            {
                                                RecycleFileInfo recycleFileInfo = CommonUtils.ParseRecycleFileInfoObject(item);
                                                // Recycle entries get no tag, unlike the other
                                                // folder-list types.
                                                allList.Add(recycleFileInfo);
                                            }
                                        }
                                    }



                                }
                            }


                        }
                    }
                    // Reaching here with no entries covers an empty folder, a reply without usable
                    // data and a sync list with no folders. For example, MY_SHARE with no shares
                    // ends in SetEmptyView(4), RECYCLE in 6, and PERSON_FILE in the default 3.
                    if (allList.Count == 0)
                    {
                        int emptyType = 3;
                        if (RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.MY_SHARE)
                        {
                            emptyType = 4;
                        }
                        else if (RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.RECYCLE ||
                            RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.COMPANY_RECYCLE)
                        {
                            emptyType = 6;
                        }
                        // This test is separate from the chain above; My_SYNC matches none of
                        // those cases, so it ends with type 10 and also sends false with
                        // MenuChangeBySync.
                        if (RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.My_SYNC)
                        {
                            emptyType = 10;//同步文件夹
                            CloudBoxHelper.SendMessage(false, eFrom.MenuChangeBySync);
                        }
                        // The menu bar is reset with null before the placeholder is shown.
                        CloudBoxHelper.SendMessage(null, eFrom.Change_MenuBar);
                        SetEmptyView(emptyType);
                    }
                    else
                    {
                        // Non-empty results are drawn by UpdateView from allList, using the
                        // totalCount and currentPage set above.
                        UpdateView();
                    }
                }
                else
                {
                    //此种情况，空白目录需要重新刷下文件列表
                    int errorCode = response.errorCode;
                    // For COMPANY_SUBSPACE, an errorCode of -100 shows empty view type 5. Other
                    // failures leave the current view as it is, apart from the check below.
                    if (workSpace == WorkSpaceEnum.COMPANY_SUBSPACE && errorCode == -100)
                    {
                        SetEmptyView(5);
                        //空白目录
                    }
                    // The reply's data is turned into a string and compared with a fixed code,
                    // together with the message text; the LoginOut message is sent only when both
                    // match.
                    if (response.data != null)
                    {
                        string res = CommonUtils.ObjToString(response.data);
                        if (response.msg.Equals("未登录") && res.Equals("20000006"))
                        {
                            //异地登录退出
                            CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors while parsing or updating the view are logged and the handler ends;
                // allList may then hold only the entries parsed before the failure.
                log.Info(ex.Message, ex);
            }
        }
        #endregion

        #region public method

        /// <summary>
        /// Shows the placeholder for the given type in row 2 of tlpWhole in place of fileListView,
        /// and hides the select-all box and the pager. The completion handler passes 3 by default,
        /// or 4, 5, 6 or 10 for particular workspaces.
        /// </summary>
        public void SetEmptyView(int type)
        {
            ckbAll.Visible = false;
            // Both the list's child controls and its items are cleared, so nothing stale remains
            // when fileListView is put back.
            fileListView.Controls.Clear();
            fileListView.Items.Clear();
            //工作区
            if (emptyView == null)
            {
                // The empty view is built once and kept, so its DragEnter handler is attached only
                // once however often this method runs.
                emptyView = new EmptyView();
                emptyView.DragEnter += new DragEventHandler(EmptyView_DrgaEnter);
                emptyView.AllowDrop = true;
            }
            emptyView.Dock = DockStyle.Fill;
            // fileListView is removed only if present, so repeated calls do not fail on the
            // removal.
            if (tlpWhole.Controls.Contains(fileListView))
            {
                tlpWhole.Controls.Remove(fileListView);
            }
            // Column 0, row 2 is the cell fileListView occupies; UpdateView and the drag handler
            // put the list back into the same cell.
            tlpWhole.Controls.Add(emptyView, 0, 2);
            emptyView.SetEmptyView(type);
            // The pager is hidden for every empty state; UpdateView shows it again for every
            // workspace except My_SYNC.
            if (pagerControl1 != null)
            {
                pagerControl1.Visible = false;
            }
        }


        /// <summary>
        /// Fires when a drag enters the placeholder. Where uploading is allowed, it puts
        /// fileListView back into the cell so the list is shown while the drag continues.
        /// </summary>
        private void EmptyView_DrgaEnter(object sender, DragEventArgs e)
        {
            //拖出判断
            WorkSpaceEnum workSpace = RuntimeContext.GetContext().currentWorkSpace;
            // Only PERSON_FILE, MYSHARE_SUB, OTHERSHARE_SUB and COMPANY_SUBSPACE react; in any
            // other workspace the handler sets nothing.
            if (workSpace == WorkSpaceEnum.MYSHARE_SUB || workSpace == WorkSpaceEnum.PERSON_FILE || workSpace == WorkSpaceEnum.OTHERSHARE_SUB
                || workSpace == WorkSpaceEnum.COMPANY_SUBSPACE)
            {
                bool uploadPermission = false;
                // COMPANY_SUBSPACE and OTHERSHARE_SUB check the current parent's permission
                // string; with no parent or an empty string, the upload stays refused and a
                // warning is shown.
                if (workSpace == WorkSpaceEnum.COMPANY_SUBSPACE || workSpace == WorkSpaceEnum.OTHERSHARE_SUB)
                {
                    if (parent != null && !string.IsNullOrEmpty(parent.permission))
                    {
                        uploadPermission = CommonUtils.IsUploadPermission(parent.permission);
                    }
                }
                else
                {
                    uploadPermission = true;//个人文件和分享
                }
                if (uploadPermission)
                {
                    // The swap is skipped when fileListView is already in the table, so repeated
                    // drag-enter events do not add it again.
                    if (!tlpWhole.Controls.Contains(fileListView))
                    {
                        tlpWhole.Controls.Remove(emptyView);
                        tlpWhole.Controls.Add(fileListView, 0, 2);
                    }
                }
                else
                {
                    // The warning is shown on each drag-enter into a folder without upload
                    // permission, and the placeholder stays in place.
                    CommonUtils.ShowMessageBox("该目录没有上传文件的权限！", CloudBox.GUI.Controls.ExtendedControls.MessageBox.MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                }
                // The drag effect is set from the data alone: a file drop gets Move even when the
                // permission check above failed, and any other data gets None.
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
        /// <summary>
        /// 删除所有行
        /// </summary>
        public void RemoveAllCheckBox()
        {
            // Clears the list's child controls as well as its items, without swapping in the empty
            // view or touching the pager as SetEmptyView does.
            fileListView.Controls.Clear();
            fileListView.Items.Clear();
        }

        /// <summary>
        /// Redraws fileListView from allList for the current workspace and search state, first
        /// bringing the list back into the table if the placeholder is showing. The completion
        /// handler calls it when allList has entries.
        /// </summary>
        public void UpdateView()
        {
            try
            {
                //当前控件为空或者数据为空，相应视图已加载 则返回
                if (tlpWhole.Controls.Contains(emptyView) && allList.Count == 0)
                {
                    // With the placeholder showing and no entries there is nothing to draw, so the
                    // placeholder is kept.
                    return;
                }
                if (!tlpWhole.Controls.Contains(fileListView))
                {
                    tlpWhole.Controls.Remove(emptyView);
                    tlpWhole.Controls.Add(fileListView, 0, 2);
                    // After the list is moved back, InitListView(null) runs before anything is
                    // added to it.
                    this.InitListView(null);
                }
                // Items and child controls are cleared on every redraw and select-all is
                // unchecked, so checks from the previous list do not carry over.
                fileListView.Items.Clear();
                fileListView.Controls.Clear();
                ckbAll.Checked = false;
                WorkSpaceEnum workSpace = RuntimeContext.GetContext().currentWorkSpace;
                // My_SYNC has no paging; for every other workspace the pager shows totalCount and
                // currentPage from the last reply. For example, 45 records on page 2 set
                // RecordCount to 45 and PageIndex to 2.
                if (workSpace != WorkSpaceEnum.My_SYNC)
                {
                    pagerControl1.Visible = true;
                    pagerControl1.RecordCount = totalCount;
                    pagerControl1.PageIndex = currentPage;
                }
                //搜索结果
                if (isSearchView)
                {
                    // Search results are shown without checkboxes or select-all.
                    ckbAll.Visible = false;
                    fileListView.CheckBoxes = false;
                    if (workSpace == WorkSpaceEnum.SHARE_LINK)
                    {
                        // allList is filtered by entry type, so each drawing method receives only
                        // entries of the type the completion handler parsed for this workspace;
                        // entries of any other type are skipped.
                        List<ShareLinkFileInfo> shareLinkFileInfoList = allList.OfType<ShareLinkFileInfo>().ToList<ShareLinkFileInfo>();
                        UpdateShareLinkFileView(shareLinkFileInfoList);
                    }
                    else if (workSpace == WorkSpaceEnum.RECYCLE || workSpace == WorkSpaceEnum.COMPANY_RECYCLE)
                    {
                        List<RecycleFileInfo> recycleFileInfoList = allList.OfType<RecycleFileInfo>().ToList<RecycleFileInfo>();
                        UpdateRecycleFileView(recycleFileInfoList);
                    }
                    else
                    {

                        List<SearchInfo> searchFileInfos = allList.OfType<SearchInfo>().ToList<SearchInfo>();
                        UpdateComSeaFileView(searchFileInfos);
                    }
                }
                else
                {
                    // Folder listings get checkboxes and the select-all box back after
                    // SetEmptyView or a search hid them.
                    fileListView.CheckBoxes = true;
                    this.ckbAll.Visible = true;
                    //非搜索结果
                    switch (workSpace)
                    {
                        case WorkSpaceEnum.PERSON_FILE:
                        case WorkSpaceEnum.OTHER_SHARE:
                        case WorkSpaceEnum.COMPANY_SUBSPACE:
                        case WorkSpaceEnum.OTHERSHARE_SUB:
                        case WorkSpaceEnum.MYSHARE_SUB:
                            // These five workspaces all draw CommonFileInfo entries, matching the
                            // type parsed for them in the completion handler.
                            List<CommonFileInfo> commofileInfoList = allList.OfType<CommonFileInfo>().ToList<CommonFileInfo>();
                            UpdateComFileView(commofileInfoList);
                            break;
                        case WorkSpaceEnum.COLLECTION:
                        case WorkSpaceEnum.LASTERVISIT:
                            // Collection and recent-visit entries are both CollectionFileInfo, so
                            // one drawing method serves both.
                            List<CollectionFileInfo> collectionFileInfoList = allList.OfType<CollectionFileInfo>().ToList<CollectionFileInfo>();
                            UpdateCollectionFileView(collectionFileInfoList);
                            break;
                        case WorkSpaceEnum.MY_SHARE:
                            List<MyShareFileInfo> myShareFileInfoList = allList.OfType<MyShareFileInfo>().ToList<MyShareFileInfo>();
                            UpdateMyShareFileView(myShareFileInfoList);

                            break;
                        case WorkSpaceEnum.SHARE_LINK:
                            List<ShareLinkFileInfo> shareLinkFileInfoList = allList.OfType<ShareLinkFileInfo>().ToList<ShareLinkFileInfo>();
                            UpdateShareLinkFileView(shareLinkFileInfoList);
                            break;
                        case WorkSpaceEnum.RECYCLE:
                        case WorkSpaceEnum.COMPANY_RECYCLE:
                            List<RecycleFileInfo> recycleFileInfoList = allList.OfType<RecycleFileInfo>().ToList<RecycleFileInfo>();
                            UpdateRecycleFileView(recycleFileInfoList);
                            break;
                        case WorkSpaceEnum.My_SYNC:
                            // Sync folders are drawn from SyncFoldInfo entries; a workspace with
                            // no case here leaves the list cleared and empty.
                            List<SyncFoldInfo> syncList = allList.OfType<SyncFoldInfo>().ToList<SyncFoldInfo>();
                            UpdateSyncFileView(syncList);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure during drawing is logged and swallowed, leaving whatever rows were
                // added before it.
                log.Info("更新文件列表异常::" + ex.Message, ex);
            }
        }
        #endregion
    }
    #endregion

}
