/*
 * Runs file actions on the list view's entries: opening a file locally or in a browser preview,
 * creating, renaming, moving, copying, deleting and adding to the collection. Each action reads
 * the selected or checked items' Tag, and the current workspace from RuntimeContext decides which
 * info type that Tag holds and which id field is used. Opening downloads the file into a per-user
 * temp folder through a DownloadFileTask, with a FileEditTask attached for editable files.
 * Deleting gathers ids on the UI thread, bgWorkerDelete_DoWork sends the workspace's request on a
 * worker thread, and bgWorkerDelete_RunWorkerCompleted reports the result and refreshes the view.
 */
using System;
using System.Data;
using System.Web;
using System.Windows.Forms;
using CloudBox.Context;
using CloudBox.Helpers;
using CloudBox.Utils;
using System.IO;
using CloudBox.GUI.Dialog;
using CloudBox.GUI.Controls.ExtendedControls.MessageBox;
using CloudBox.GUI.FileEditWatcher;
using CloudBox.GUI.Controls.FileTransferControl;
using CloudBox.Disk;
using CloudBox.Disk.Object;
using System.Management;
using Newtonsoft.Json.Linq;
using CloudBox.GUI.Controls.ExtendedControls;

namespace CloudBox.GUI.MainFormControl
{
    public partial class ListViewControl : UserControl
    {
        /// <summary>
        /// Opens the one selected file. The branch for the current view first fills fileName,
        /// parentIds, id, fileId, fileSize, fileSaveFolder and isWritable, and the shared download
        /// code below then uses them. A branch that returns early has already shown its reason,
        /// except for a Tag of the wrong type, which returns silently, as does a selection of zero
        /// or several items.
        /// </summary>
        private void OpenFileInLocal()
        {
            // Read once, so the download task and the edit watcher get the workspace that was
            // current when the open began.
            WorkSpaceEnum workSpace = RuntimeContext.GetContext().currentWorkSpace;
            bool isWritable = false;
            string fileName = string.Empty, parentIds = string.Empty, id = string.Empty, fileId = string.Empty;
            long fileSize = 0;
            string fileSaveFolder = string.Empty;
            try
            {
                if (this.fileListView.SelectedItems.Count == 1)
                {
                    if (isSearchView)
                    {
                        SearchInfo info = this.fileListView.SelectedItems[0].Tag as SearchInfo;
                        if (info == null)
                        {
                            return;
                        }
                        // Search results carry the size as a string. Above 20971520 bytes (20 ×
                        // 1024 × 1024) the file is refused with a warning. A non-numeric size
                        // throws, and the catch at the end logs it.
                        if (Convert.ToInt64(info.fileSize) <= 20971520)
                        {
                            string p = info.permission;
                            // A null or empty permission counts as download permission here, so
                            // search hits without permission data still download. Edit permission
                            // then decides whether the local copy is writable.
                            if (string.IsNullOrEmpty(p) || p.Equals("") || CommonUtils.IsDownloadPermission(p))
                            {
                                isWritable = CommonUtils.IsEditPermission(p);
                                fileName = info.fileName;
                                parentIds = info.parentIds;
                                // id stays empty here; only the recent-visit and collection branch
                                // passes a record id to Execute.
                                id = "";
                                fileId = info.fileId;
                                fileSize = Convert.ToInt64(info.fileSize);
                                // The save folder is the parent's id, the last segment of the parent
                                // id path: for "/a/b/c/" it is "c" (the personal root "/" gives "").
                                fileSaveFolder = info.parentIds == null ? "" : info.parentIds.TrimEnd('/').Substring(info.parentIds.TrimEnd('/').LastIndexOf('/') + 1);
                            }
                            else
                            {
                                // Without download permission, icon ids above 8 are refused. Lower
                                // ids go to a browser preview: OpenByWebbrowser maps 5, 6 and 7 to
                                // their own viewer pages and the rest to the PDF-mode path.
                                if (CommonUtils.GetFileIconId(info.fileExt) > 8)
                                {
                                    CommonUtils.ShowMessageBox("没有下载权限不能下载到本地预览！", MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                                    return;
                                }
                                OpenByWebbrowser(info.fileExt, info.fileName, info.fileId);
                                return;
                            }

                        }
                        else
                        {
                            CommonUtils.ShowMessageBox("文件大小超出限制,请下载到本地再打开！", MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                            return;
                        }
                    }
                    else
                    {


                        // Entries in the user's own space open writable without a permission
                        // check. The save folder is the parentId field as given, not parsed from
                        // parentIds.
                        if (workSpace == WorkSpaceEnum.MYSHARE || workSpace == WorkSpaceEnum.MYSHARE_SUB)//根目录或子文件下是同一个返回格式
                        {
                            CommonFileInfo info = this.fileListView.SelectedItems[0].Tag as CommonFileInfo;
                            if (info == null)
                            {
                                return;
                            }
                            if (info.size <= 20971520)
                            {
                                isWritable = true;
                                fileName = info.fileName;
                                parentIds = info.parentIds;
                                id = "";
                                fileId = info.id;
                                fileSize = info.size;
                                fileSaveFolder = info.parentId;
                            }
                            else
                            {
                                CommonUtils.ShowMessageBox("文件大小超出限制,请下载到本地再打开！", MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                                return;
                            }
                        }
                        else if (workSpace == WorkSpaceEnum.OTHERSHARE_SUB || workSpace == WorkSpaceEnum.COMPANY_SUBSPACE)//根目录或子文件下是同一个返回格式
                        {
                            // The listed permission goes straight to IsDownloadPermission, with no
                            // special case for an empty value as in the search branch.
                            CommonFileInfo info = this.fileListView.SelectedItems[0].Tag as CommonFileInfo;
                            if (info == null)
                            {
                                return;
                            }
                            if (info.size <= 20971520)
                            {

                                string p = info.permission;
                                if (CommonUtils.IsDownloadPermission(p))
                                {
                                    isWritable = CommonUtils.IsEditPermission(p);
                                    fileName = info.fileName;
                                    parentIds = info.parentIds;
                                    id = "";
                                    fileId = info.id;
                                    fileSize = info.size;
                                    fileSaveFolder = info.parentId;
                                }
                                else
                                {
                                    if (CommonUtils.GetFileIconId(info.fileExt) > 8)
                                    {
                                        CommonUtils.ShowMessageBox("没有下载权限不能下载到本地预览！", MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                                        return;
                                    }
                                    OpenByWebbrowser(info.fileExt, info.fileName, info.id);
                                    return;
                                }

                            }
                            else
                            {
                                CommonUtils.ShowMessageBox("文件大小超出限制,请下载到本地再打开！", MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                                return;
                            }
                        }
                        else if (workSpace == WorkSpaceEnum.LASTERVISIT || workSpace == WorkSpaceEnum.COLLECTION)
                        {
                            // Recent-visit and collection entries start read-only and save
                            // directly under the user's temp folder, because fileSaveFolder is
                            // empty. Their permission is checked again with the server before
                            // downloading.
                            CollectionFileInfo info = this.fileListView.SelectedItems[0].Tag as CollectionFileInfo;
                            if (info == null)
                            {
                                return;
                            }
                            if (info.fileSize <= 20971520)
                            {
                                isWritable = false;
                                fileName = info.fileName;
                                parentIds = info.parentIds;
                                id = info.id;
                                fileId = info.fileId;
                                fileSize = info.fileSize;
                                fileSaveFolder = "";
                                ResultResponse resultResponse = null;
                                if (workSpace == WorkSpaceEnum.COLLECTION)
                                {
                                    // The second argument is true only for entries whose fileType
                                    // is 0.
                                    resultResponse = RequestHelper.CollectionCheckOpen(info.id, info.fileType == 0, true);
                                }
                                else
                                {
                                    resultResponse = RequestHelper.LatestVisitCheckOpen(info.id, info.fileType == 0, true);
                                }

                                // A null response, or a successful one whose data is not a
                                // JObject, lets the file open with the listed values. A failed
                                // response shows its msg and stops.
                                if (resultResponse != null)
                                {
                                    if (resultResponse.success)
                                    {
                                        if (resultResponse.data != null && resultResponse.data is JObject)
                                        {
                                            JObject data = (JObject)resultResponse.data;
                                            string permissionNow = CommonUtils.ObjToString(data["permission"]);
                                            // The server's size replaces the listed one, so
                                            // Execute gets the current size. The 20971520-byte
                                            // check above has already used the listed size.
                                            fileSize = CommonUtils.ObjToInt64(data["fileSize"]);
                                            if (!CommonUtils.IsDownloadPermission(permissionNow))
                                            {
                                                if (CommonUtils.GetFileIconId(info.fileExt) > 8)
                                                {
                                                    CommonUtils.ShowMessageBox("没有下载权限不能下载到本地预览！", MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                                                    return;
                                                }
                                                OpenByWebbrowser(info.fileExt, info.fileName, info.fileId);
                                                return;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        CommonUtils.ShowMessageBox(resultResponse.msg, MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                CommonUtils.ShowMessageBox("文件大小超出限制,请下载到本地再打开！", MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                                return;
                            }
                        }
                    }
                }
                else
                {
                    return;
                }
                // Starts as the plain server name and is later overwritten with the result of
                // AddCopyToFile.
                string fileName_noCopy = fileName;
                string downloadFolder = Path.Combine(DirectoryUtils.CLOUDBOX_TEMP, RuntimeContext.GetContext().UserInfo.userId, fileSaveFolder) + Path.DirectorySeparatorChar;
                //如果本地存在这个文件
                FileInfo f = new FileInfo(downloadFolder + fileName_noCopy);
                if (f.Exists)
                {
                    // An existing copy is probed with _lopen. HFILE_ERROR is taken to mean another
                    // program holds the file.
                    IntPtr vHandle = _lopen(downloadFolder + fileName_noCopy, 0x42);
                    if (vHandle == HFILE_ERROR)
                    {
                        // OK goes on to download again beside the held copy, and Cancel stops.
                        // Both paths close the handle first.
                        if (DialogResult.OK == MyMessageBox.Show(RuntimeContext.GetContext().MainForm, "文件已经被占用，是否需要重复打开？", "文件被占用", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel))
                        {
                            CloseHandle(vHandle);
                        }
                        else
                        {
                            CloseHandle(vHandle);
                            return;
                        }
                    }
                    else
                    {
                        // The probe handle is closed before the delete so the file is no longer
                        // held. The stale copy then goes to the Recycle Bin, and only errors raise
                        // a dialog.
                        CloseHandle(vHandle);
                        Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(downloadFolder + fileName_noCopy, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                    }
                }
                // AddCopyToFile gets the full local path. Its result, not the bare name, becomes
                // the download target and the edit task's local path, while fileName keeps the
                // server name.
                fileName_noCopy = CommonUtils.AddCopyToFile(downloadFolder + fileName);
                DownloadFileTask task = new DownloadFileTask(fileName_noCopy, workSpace);
                task.RequestType = 1;
                task.ParentIds = parentIds;
                // FileInfo receives the Tag object itself: the SearchInfo, CommonFileInfo or
                // CollectionFileInfo the branch read.
                task.FileInfo = this.fileListView.SelectedItems[0].Tag;
                if (CommonUtils.IsEditableFile(fileName_noCopy))
                {
                    // Editable files get a FileEditTask that ties the local path to the server
                    // name, workspace, save folder and fileId. A null task stops the open before
                    // any download starts.
                    FileEditTask edittask = FileEditWatcher.FileEditWatcher.Instance.CreateTask(fileName_noCopy, fileName, workSpace, fileSaveFolder, "", fileId);
                    if (edittask == null)
                    {
                        CommonUtils.ShowMessageBox("该文件已被打开或占用！", MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                        return;
                    }
                    // Read-only unless isWritable was set: in the user's own space, or by edit
                    // permission in search and shared views.
                    edittask.IsReadOnly = !isWritable;
                    task.Tag = edittask;
                }
                // Execute receives the record id, the fileId and the possibly refreshed size
                // before Start runs the task.
                task.Execute(id, fileId, fileSize, false);
                task.Start();

            }
            catch (Exception ex)
            {
                // Every exception in the open path, including size parse errors, is logged at Info
                // level only; no message reaches the user.
                log.Info(ex.Message, ex);
            }

        }


        /// <summary>
        /// Builds a preview URL for a file the user may view but not download, and hands it to
        /// Process.Start. The icon id picks a view code and a viewer path, and any id not listed
        /// gets view "101" with the PdfMode=1 word-viewer path.
        /// </summary>
        private void OpenByWebbrowser(string fileExt, string fileName, string fileId)
        {


            string url = string.Empty;
            string powerpoint = string.Empty;
            string view = string.Empty;
            UserLoginInfo info = RuntimeContext.GetContext().UserInfo;

            try
            {
                // Example: icon id 6 gives view "111" and "/x/_layouts/xlviewerinternal.aspx?".
                // Each path ends in '?' or '&' so "WOPISrc=" can be appended directly.
                int fileType = CommonUtils.GetFileIconId(fileExt);
                if (fileType == 5)
                {
                    view = "121";
                    powerpoint = "/wv/wordviewerframe.aspx?";
                }
                else if (fileType == 6)
                {
                    view = "111";
                    powerpoint = "/x/_layouts/xlviewerinternal.aspx?";

                }
                else if (fileType == 7)
                {
                    view = "131";
                    powerpoint = "/p/PowerPointFrame.aspx?";
                }
                else if (fileType == 9)
                {
                    view = "3";
                }
                else
                {
                    view = "101";
                    powerpoint = "/wv/wordviewerframe.aspx?PdfMode=1&";
                }


                // For icon id 9 the no-download warning is shown and the method returns without
                // starting a browser.
                if (fileType == 9)
                {
                    string urlbase64 = CommonUtils.GetMd5Hash("system" + fileId + "system");
                    url = "http://files.example/cloudbox/common/txt/" + urlbase64 + "?fId=" + fileId + "&vType=0";

                    CommonUtils.ShowMessageBox("没有下载权限不能下载到本地预览！", MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);

                    return;

                }
                else
                {
                    // The preview parameters carry the userId, v "0", the fileId and a name made
                    // from "a" plus the real extension, e.g. "a.docx" for "docx".
                    PreviewParam pp = new PreviewParam();
                    pp.u = info.userId;
                    pp.v = "0";
                    pp.id = fileId;
                    pp.fileName = "a." + fileExt;
                    string ps = JsonUtils.SerializeObject(pp);
                    // The JSON is UTF-8 encoded, turned into Base64 and appended as the last path
                    // segment of readOnlinePreview. That whole address is URL-encoded as the
                    // WOPISrc value, so Base64 '+', '/' and '=' are escaped, and access_token is
                    // fixed at 0.
                    string base64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(ps));
                    url = info.readOnlineOwa + powerpoint + "WOPISrc=" + HttpUtility.UrlEncode(info.readOnlinePreview + "/" + base64, System.Text.Encoding.UTF8) + "&access_token=0";
                }



                // The inner url is encoded a second time as the f parameter, so a "%2F" already
                // inside WOPISrc becomes "%252F". The display name is encoded as n.
                string finalurl = "http://files.example/cloudbox/view/preview.html?t=" + view + "&f=" + HttpUtility.UrlEncode(url, System.Text.Encoding.UTF8) + "&n=" + HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8);
                // Process.Start with a URL leaves it to the shell's default handler. Any failure
                // reaches the catch, which shows an error box and logs.
                System.Diagnostics.Process.Start(finalurl);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowMessageBox("浏览器打开异常！", MyMessageBoxIcon.Error, RuntimeContext.GetContext().MainForm);
                log.Info(ex.Message, ex);
            }
        }


        private void NewFile(int type)
        {
            // With no parent folder the dialog gets "" as the folder id. The type argument becomes
            // the dialog's DlgType.
            string currentfolderId = parent == null ? "" : parent.id;
            DlgNewFile dlgNewFile = new DlgNewFile("", currentfolderId, RuntimeContext.GetContext().currentWorkSpace);
            dlgNewFile.DlgType = type;
            dlgNewFile.StartPosition = FormStartPosition.CenterParent;

            // Only a confirmed dialog reloads the view, so a cancelled create leaves the list
            // untouched.
            if (DialogResult.OK == dlgNewFile.ShowDialog(this))
            {

                RefreshView();
            }

        }

        /// <summary>
        /// Renames the one selected item by reusing DlgNewFile with the current name and the item's
        /// id. fileType 0 selects DlgType 4, and any other value selects 5.
        /// </summary>
        private void RenameFile()
        {
            string id = string.Empty;
            string fileName = string.Empty;
            WorkSpaceEnum workspce = RuntimeContext.GetContext().currentWorkSpace;
            if (this.fileListView.SelectedItems.Count == 1)
            {
                string permission = string.Empty;
                int fileType = 0;
                // Recent-visit entries fix fileType to 1, so they always get DlgType 5. Their edit
                // permission is fetched from the server, with both flags false.
                if (workspce == WorkSpaceEnum.LASTERVISIT)
                {
                    CollectionFileInfo info = this.fileListView.SelectedItems[0].Tag as CollectionFileInfo;
                    if (info == null)
                    {
                        return;
                    }
                    fileName = info.fileName;
                    id = info.id;
                    fileType = 1;
                    //最近访问里面更名需要查看权限
                    ResultResponse resultResponse = RequestHelper.LatestVisitCheckOpen(info.id, false, false);
                    // A null response leaves permission empty, and IsEditPermission then decides.
                    // A failed response shows its msg and stops.
                    if (resultResponse != null)
                    {
                        if (resultResponse.success)
                        {
                            if (resultResponse.data != null && resultResponse.data is JObject)
                            {
                                JObject data = (JObject)resultResponse.data;
                                permission = CommonUtils.ObjToString(data["permission"]);
                            }
                        }
                        else
                        {
                            CommonUtils.ShowMessageBox(resultResponse.msg, MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                            return;
                        }
                    }

                    // Only recent-visit entries are permission-checked here; other workspaces go
                    // straight to the dialog.
                    if (!CommonUtils.IsEditPermission(permission))
                    {
                        CommonUtils.ShowMessageBox("没有权限！", MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                        return;
                    }
                }
                else
                {
                    CommonFileInfo info = this.fileListView.SelectedItems[0].Tag as CommonFileInfo;
                    if (info == null)
                    {

                        return;
                    }
                    fileName = info.fileName;
                    id = info.id;
                    fileType = info.fileType;
                }
                DlgNewFile dlgNewFile = new DlgNewFile(fileName, id, RuntimeContext.GetContext().currentWorkSpace);
                dlgNewFile.DlgType = fileType == 0 ? 4 : 5;
                dlgNewFile.StartPosition = FormStartPosition.CenterParent;
                if (DialogResult.OK == dlgNewFile.ShowDialog(this))
                {
                    RefreshView();
                }

            }
        }


        /// <summary>
        /// Moves or copies all checked items, not the selected one, through DlgMoveCopyFile. type 0
        /// is reported as a move and any other value as a copy.
        /// </summary>
        private void RemoveOrCopyFile(int type)
        {
            string[] checkedIds = new string[this.fileListView.CheckedItems.Count];
            // Recent-visit entries pass their fileId here, while DeleteFile passes their record
            // id.
            if (RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.LASTERVISIT)
            {
                for (int i = 0; i < this.fileListView.CheckedItems.Count; i++)
                {
                    CollectionFileInfo info = this.fileListView.CheckedItems[i].Tag as CollectionFileInfo;
                    if (info != null)
                    {
                        checkedIds[i] = info.fileId;
                    }
                }

            }
            else
            {
                for (int i = 0; i < this.fileListView.CheckedItems.Count; i++)
                {

                    CommonFileInfo info = this.fileListView.CheckedItems[i].Tag as CommonFileInfo;
                    if (info != null)
                    {
                        checkedIds[i] = info.id;
                    }
                }

            }

            DlgMoveCopyFile dlgMoveCopyFile = new DlgMoveCopyFile(checkedIds);
            dlgMoveCopyFile.DlgType = type;
            dlgMoveCopyFile.StartPosition = FormStartPosition.CenterParent;
            if (DialogResult.OK == dlgMoveCopyFile.ShowDialog(this))
            {
                // Only a move reloads the view; a copy shows its message without reloading.
                if (type == 0)
                {
                    this.RefreshView();
                    CommonUtils.ShowMessageBox("移动成功", MyMessageBoxIcon.OK, RuntimeContext.GetContext().MainForm);
                }
                else
                {
                    CommonUtils.ShowMessageBox("复制成功", MyMessageBoxIcon.OK, RuntimeContext.GetContext().MainForm);
                }
            }


        }


        //删出选择的文件吧
        private void DeleteFile(object sender)
        {
            // The array length equals the number of checked items, so the zero-length checks below
            // return when nothing is checked.
            string[] checkedIds = new string[this.fileListView.CheckedItems.Count];
            WorkSpaceEnum workSpace = RuntimeContext.GetContext().currentWorkSpace;
            // The worker is created on first use and its two handlers are attached only then, so
            // repeated deletes don't add duplicate handlers.
            if (this.bgWorkerDelete == null)
            {
                this.bgWorkerDelete = new System.ComponentModel.BackgroundWorker();
                this.bgWorkerDelete.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerDelete_DoWork);
                this.bgWorkerDelete.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerDelete_RunWorkerCompleted);

            }
            // Leaving shares and removing the user's own shares start without a confirmation and
            // without the empty check.
            if (workSpace == WorkSpaceEnum.OTHER_SHARE)
            {
                for (int i = 0; i < this.fileListView.CheckedItems.Count; i++)
                {
                    CommonFileInfo info = this.fileListView.CheckedItems[i].Tag as CommonFileInfo;
                    if (info != null)
                    {
                        checkedIds[i] = info.id;
                    }
                }
                // RunWorkerAsync throws when the worker is busy, so a delete asked for during a
                // running one is ignored without notice.
                if (!bgWorkerDelete.IsBusy)
                {

                    bgWorkerDelete.RunWorkerAsync(checkedIds);
                }
            }
            else if (workSpace == WorkSpaceEnum.MY_SHARE)
            {
                for (int i = 0; i < this.fileListView.CheckedItems.Count; i++)
                {
                    MyShareFileInfo info = this.fileListView.CheckedItems[i].Tag as MyShareFileInfo;
                    if (info != null)
                    {
                        checkedIds[i] = info.fileId;
                    }
                }
                if (!bgWorkerDelete.IsBusy)
                {

                    bgWorkerDelete.RunWorkerAsync(checkedIds);
                }
            }
            else if (workSpace == WorkSpaceEnum.SHARE_LINK)
            {
                for (int i = 0; i < this.fileListView.CheckedItems.Count; i++)
                {
                    ShareLinkFileInfo info = this.fileListView.CheckedItems[i].Tag as ShareLinkFileInfo;
                    if (info != null)
                    {
                        checkedIds[i] = info.id;
                    }
                }
                if (checkedIds.Length == 0)
                {
                    return;
                }
                //确定删除选中
                if (MyMessageBox.Show(null, "确定要取消选中所有分享吗？", "请确认", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, null) == DialogResult.OK)
                {
                    if (!bgWorkerDelete.IsBusy)
                    {
                        bgWorkerDelete.RunWorkerAsync(checkedIds);
                    }
                }
            }
            else if (workSpace == WorkSpaceEnum.RECYCLE || workSpace == WorkSpaceEnum.COMPANY_RECYCLE)
            {
                for (int i = 0; i < this.fileListView.CheckedItems.Count; i++)
                {
                    RecycleFileInfo info = this.fileListView.CheckedItems[i].Tag as RecycleFileInfo;
                    if (info != null)
                    {
                        checkedIds[i] = info.id;
                    }
                }
                if (checkedIds.Length == 0)
                {
                    return;
                }
                //确定删除选中
                if (MyMessageBox.Show(null, "确定要彻底删除选中的文件吗？删除后将不可再恢复", "请确认", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, null) == DialogResult.OK)
                {
                    if (!bgWorkerDelete.IsBusy)
                    {
                        bgWorkerDelete.RunWorkerAsync(checkedIds);
                    }
                }
            }
            else if (workSpace == WorkSpaceEnum.My_SYNC)
            {
                for (int i = 0; i < this.fileListView.CheckedItems.Count; i++)
                {
                    SyncFoldInfo info = this.fileListView.CheckedItems[i].Tag as SyncFoldInfo;
                    if (info != null)
                    {
                        checkedIds[i] = info.Id;
                    }

                }
                if (checkedIds.Length == 0)
                {

                    return;
                }
                //确定删除选中
                if (MyMessageBox.Show(null, "确定要彻底删除选中的同步吗？删除后将不可再恢复", "请确认", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, null) == DialogResult.OK)
                {
                    if (!bgWorkerDelete.IsBusy)
                    {
                        bgWorkerDelete.RunWorkerAsync(checkedIds);
                    }
                }
            }
            else
            {
                // All other workspaces use CommonFileInfo.id, except recent-visit entries, which
                // use their record id.
                if (workSpace == WorkSpaceEnum.LASTERVISIT)
                {
                    for (int i = 0; i < this.fileListView.CheckedItems.Count; i++)
                    {
                        CollectionFileInfo info = this.fileListView.CheckedItems[i].Tag as CollectionFileInfo;
                        if (info != null)
                        {
                            checkedIds[i] = info.id;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < this.fileListView.CheckedItems.Count; i++)
                    {
                        CommonFileInfo info = this.fileListView.CheckedItems[i].Tag as CommonFileInfo;
                        if (info != null)
                        {
                            checkedIds[i] = info.id;
                        }
                    }

                }
                if (checkedIds.Length == 0)
                {
                    return;
                }
                //确定删除选中
                if (MyMessageBox.Show(null, "确定要删除选中所有文件吗？", "请确认", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel, null) == DialogResult.OK)
                {
                    if (!bgWorkerDelete.IsBusy)
                    {
                        bgWorkerDelete.RunWorkerAsync(checkedIds);
                    }
                }
            }



        }


        //删出操作
        private void bgWorkerDelete_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread and must not touch the list view. It reads the
            // workspace when it runs, picks the matching request, and stores the response in
            // e.Result for the completion handler. A workspace with no branch leaves e.Result
            // null, and the completion handler then shows nothing.
            string[] checkedIds = e.Argument as string[];
            WorkSpaceEnum workSpace = RuntimeContext.GetContext().currentWorkSpace;
            if (workSpace == WorkSpaceEnum.MYSHARE)
            {
                // MYSHARE and MYSHARE_SUB make the same personal delete call; all three file
                // deletes pass false.
                e.Result = RequestHelper.PersonDeleteFile(checkedIds, false);
            }
            else if (workSpace == WorkSpaceEnum.MYSHARE_SUB)
            {
                e.Result = RequestHelper.PersonDeleteFile(checkedIds, false);
            }
            else if (workSpace == WorkSpaceEnum.COMPANY_SUBSPACE)
            {
                e.Result = RequestHelper.CompanyDeleteFile(checkedIds, false);
            }
            else if (workSpace == WorkSpaceEnum.OTHERSHARE_SUB)
            {
                e.Result = RequestHelper.ShareDeleteFile(checkedIds, false);
            }
            else if (workSpace == WorkSpaceEnum.LASTERVISIT)
            {
                e.Result = RequestHelper.LatestVisitDelete(checkedIds);
            }
            else if (workSpace == WorkSpaceEnum.MY_SHARE)
            {
                e.Result = RequestHelper.ShareDeleteShare(checkedIds);
            }
            else if (workSpace == WorkSpaceEnum.OTHER_SHARE)
            {
                // ShareExit takes one id, so the checked shares are left one by one until one fails.
                foreach (string id in checkedIds)
                {
                    ResultResponse exit = RequestHelper.ShareExit(id);
                    e.Result = exit;
                    if (exit == null || !exit.success) break;
                }
            }
            else if (workSpace == WorkSpaceEnum.SHARE_LINK)
            {
                e.Result = RequestHelper.LinkDelete(checkedIds);
            }
            else if (workSpace == WorkSpaceEnum.My_SYNC)
            {
                e.Result = RequestHelper.SyncDeleteForIds(checkedIds);
            }
          
            else if (workSpace == WorkSpaceEnum.COMPANY_RECYCLE || workSpace == WorkSpaceEnum.RECYCLE )
            {
                e.Result = RequestHelper.RecycleDeleteFile(checkedIds);
            }

        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, here the UI thread. The
        /// IsDisposed check skips any UI work when the control has closed while the request ran.
        /// </summary>
        private void bgWorkerDelete_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (!this.IsDisposed)
                {

                    if (e.Error != null)
                    {
                        // A worker exception is logged only; the user sees nothing.
                        log.Info(e.Error.Message);
                    }
                    else
                    {
                        // e.Result holds either a ResultResponse or null. Null returns with no
                        // message.
                        ResultResponse resultResponse = (ResultResponse)e.Result;
                        if (resultResponse == null)
                        {
                            return;
                        }

                        string msg = resultResponse.msg;
                        bool isSuccess = resultResponse.success;


                        if (isSuccess)
                        {

                            //需要把同步记录里面删除
                            if (RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.My_SYNC)
                            {
                                foreach (ListViewItem item in this.fileListView.CheckedItems)
                                {
                                    SyncFoldInfo info = item.Tag as SyncFoldInfo;
                                    if (info != null)
                                    {
                                        SyncFileModel.DeleteSyncFold(info);
                                    }
                                }
                            }



                            this.RefreshView();
                            CommonUtils.ShowMessageBox("操作成功！", MyMessageBoxIcon.OK, RuntimeContext.GetContext().MainForm);
                        }
                        else
                        {
                            if (resultResponse.data != null)
                            {
                                string data = CommonUtils.ObjToString(resultResponse.data);
                                // A failure whose msg is "未登录" and whose data reads "20000006"
                                // also sends LoginOut. Every failure then shows the server's msg.
                                if (resultResponse.msg.Equals("未登录") && data.Equals("20000006"))
                                {
                                    CloudBoxHelper.SendMessage(null, eFrom.LoginOut);

                                }
                            }
                            CommonUtils.ShowMessageBox(msg, MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
        }

        //从访问转成收藏
        private void AddToCollection(int type)
        {
            this.Init_bgWorkerOtherOp();
            if (!bgWorkerOtherOp.IsBusy)
            {
                action = BackgroundWorkerAction.AddToCollection;
                bgWorkerOtherOp.RunWorkerAsync(type);
            }
        }
    }
}
