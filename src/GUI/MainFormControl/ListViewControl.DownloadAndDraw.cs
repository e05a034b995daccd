/*
 * Turns the checked or selected entries of the file list into download tasks, and owner-draws the
 * list's large-icon items. DoDownLoadFiles picks a path for each workspace. Plain files become one
 * task each, while folders are expanded through GetFileList and RecuGetFileList, which query the
 * server level by level, create matching local folders and collect only files. Collection and
 * recent-visit entries are first re-resolved through CheckFileExist to learn their current
 * workspace, permission and size. Every server-supplied name must pass IsPlainFileName before it
 * is joined to a local path, and queued tasks are started once at the end. fileListView_DrawItem
 * paints the selection, icon, checkbox, label and a transfer-progress ring, reading and resetting
 * the percent stored on each item's Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CloudBox.Context;
using CloudBox.GUI.Controls;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.GUI.Controls.FileTransferControl;
using CloudBox.Helpers;
using CloudBox.Properties;
using CloudBox.Utils;
using Newtonsoft.Json.Linq;

namespace CloudBox.GUI.MainFormControl
{
    public partial class ListViewControl : UserControl
    {
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="savePath"></param>
        /// <param name="isOpen"></param>
        private void DoDownLoadFiles(string savePath, bool isOpen = false)
        {
            // Counts queued tasks across all branches so the transfer manager is started only when
            // at least one task exists. For example, if only empty folders are checked, no task is
            // queued and nothing is started.
            int fileCount = 0;
            try
            {
                // Read once; the collection branch below later overwrites this local per item with
                // the workspace that CheckFileExist reports.
                WorkSpaceEnum space = RuntimeContext.GetContext().currentWorkSpace;
                // The shared-with-me root lists the shared items themselves; they download as from a shared folder.
                if (space == WorkSpaceEnum.OTHER_SHARE) space = WorkSpaceEnum.OTHERSHARE_SUB;
                //搜索到的文件
                if (isSearchView)
                {
                    // Search results act only on a single selected row, not on checked rows, and
                    // only when its Tag is a SearchInfo. Folders are not expanded here.
                    if (fileListView.SelectedItems.Count == 1)
                    {
                        SearchInfo ser = fileListView.SelectedItems[0].Tag as SearchInfo;
                        if (ser != null && IsPlainFileName(ser.fileName))
                        {
                            string savepath = savePath + "\\" + ser.fileName;
                            // The folder branches below skip this call because RecuGetFileList
                            // adjusts the folder path itself once the folder exists.
                            savepath = CommonUtils.AddCopyToFile(savepath); //设置为已存在重命名文件
                            DownloadFileTask task = new DownloadFileTask(savepath, space);
                            task.RequestType = isOpen ? DownLoadTaskType.OPEN : DownLoadTaskType.FILE;
                            task.ParentIds = ser.parentIds;
                            // The file size arrives as a string-like value on search results, so
                            // it is converted to a long before being passed to the task.
                            task.Execute("", ser.fileId, Convert.ToInt64(ser.fileSize), false);
                            // This branch returns before the StartDownloadTask call at the end,
                            // and it enqueues with a different AddDownloadTask argument set than
                            // the checked-item branches.
                            FileTransferManage.Instance.AddDownloadTask(task, true);
                        }
                    }
                    return;
                }
                switch (space)
                {
                    case WorkSpaceEnum.PERSON_FILE:
                    case WorkSpaceEnum.COMPANY_SUBSPACE:
                    case WorkSpaceEnum.OTHERSHARE_SUB:
                    case WorkSpaceEnum.MYSHARE_SUB:
                        // Personal, company, shared-with-me and my-share subfolder items all carry
                        // a CommonFileInfo Tag. Rows whose Tag is another type are skipped by the
                        // cast check.
                        for (int i = 0; i < fileListView.CheckedItems.Count; i++)
                        {
                            CommonFileInfo cfileTag = fileListView.CheckedItems[i].Tag as CommonFileInfo;
                            // Names containing path separators, "." or ".." are rejected so the
                            // local path always stays one level below savePath.
                            if (cfileTag != null && IsPlainFileName(cfileTag.fileName))
                            {
                                //这是文件夹，文件夹需要获取下级列表
                                if (cfileTag.fileType == 0)
                                {
                                    // This localPath is the root that RecuGetFileList creates on
                                    // disk and prefixes to every child path.
                                    cfileTag.localPath = savePath + "\\" + cfileTag.fileName;
                                    List<object> childFileList = new List<object>();
                                    childFileList = GetFileList(cfileTag, space);
                                    foreach (object o in childFileList)
                                    {
                                        CommonFileInfo item = o as CommonFileInfo;
                                        if (item != null)
                                        {
                                            DownloadFileTask task = new DownloadFileTask(item.localPath, space);
                                            task.RequestType = isOpen ? DownLoadTaskType.OPEN : DownLoadTaskType.FILE;
                                            task.ParentIds = item.parentIds;
                                            task.Execute("", item.id, item.size, false);
                                            FileTransferManage.Instance.AddDownloadTask(task, false, true);
                                            fileCount++;
                                        }
                                    }
                                }
                                else
                                {
                                    // The tag's localPath is overwritten, so the row remembers
                                    // where its latest download was written.
                                    cfileTag.localPath = savePath + "\\" + cfileTag.fileName;
                                    cfileTag.localPath = CommonUtils.AddCopyToFile(cfileTag.localPath); //设置为已存在重命名文件
                                    DownloadFileTask task = new DownloadFileTask(cfileTag.localPath, space);
                                    task.RequestType = isOpen ? DownLoadTaskType.OPEN : DownLoadTaskType.FILE;
                                    task.ParentIds = cfileTag.parentIds;
                                    task.Execute("", cfileTag.id, cfileTag.size, false);
                                    FileTransferManage.Instance.AddDownloadTask(task, false, true);
                                    fileCount++;
                                }
                            }
                        }
                        break;
                    case WorkSpaceEnum.COLLECTION:
                    case WorkSpaceEnum.LASTERVISIT:
                        // Collection and recent-visit rows reference files that may have moved or
                        // lost permission since they were recorded, so each row is re-checked
                        // against the server before anything is queued.
                        for (int i = 0; i < fileListView.CheckedItems.Count; i++)
                        {
                            CollectionFileInfo cfileTag = fileListView.CheckedItems[i].Tag as CollectionFileInfo;
                            if (cfileTag != null && IsPlainFileName(cfileTag.fileName))
                            {
                                string permission = string.Empty;
                                // CheckFileExist returns NONE on any failure or unknown type. It
                                // also refreshes cfileTag.fileSize, which the single-file task
                                // below uses.
                                space = CheckFileExist(cfileTag, ref permission);
                                if (space != WorkSpaceEnum.NONE && CommonUtils.IsDownloadPermission(permission))
                                {
                                    //这是文件夹，文件夹需要获取下级列表
                                    if (cfileTag.fileType == 0)
                                    {
                                        cfileTag.localPath = savePath + "\\" + cfileTag.fileName;
                                        List<object> childFileList = new List<object>();
                                        // RecuGetFileList casts its argument to CommonFileInfo for
                                        // these workspaces, so a CollectionFileInfo is copied into
                                        // a temporary CommonFileInfo carrying the real file id and
                                        // local path.
                                        CommonFileInfo cfinfo = new CommonFileInfo();
                                        cfinfo.localPath = cfileTag.localPath;
                                        cfinfo.id = cfileTag.fileId;
                                        childFileList = GetFileList(cfinfo, space);
                                        foreach (object o in childFileList)
                                        {
                                            CommonFileInfo item = o as CommonFileInfo;
                                            if (item != null)
                                            {
                                                DownloadFileTask task = new DownloadFileTask(item.localPath, space);
                                                task.RequestType = isOpen ? DownLoadTaskType.OPEN : DownLoadTaskType.FILE;
                                                task.ParentIds = item.parentIds;
                                                task.Execute("", item.id, item.size, false);
                                                FileTransferManage.Instance.AddDownloadTask(task, false, true);
                                                fileCount++;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        cfileTag.localPath = savePath + "\\" + cfileTag.fileName;
                                        cfileTag.localPath = CommonUtils.AddCopyToFile(cfileTag.localPath); //设置为已存在重命名文件
                                        DownloadFileTask task = new DownloadFileTask(cfileTag.localPath, space);
                                        task.ParentIds = cfileTag.parentIds;
                                        task.RequestType = isOpen ? DownLoadTaskType.OPEN : DownLoadTaskType.FILE;
                                        // Unlike the other branches, this call passes the
                                        // collection record id as the first argument and uses
                                        // fileId as the file identifier, with the size just
                                        // refreshed by CheckFileExist.
                                        task.Execute(cfileTag.id, cfileTag.fileId, cfileTag.fileSize, false);
                                        FileTransferManage.Instance.AddDownloadTask(task, false, true);
                                        fileCount++;
                                    }
                                }
                            }
                        }
                        break;
                    case WorkSpaceEnum.MY_SHARE:
                        // At the my-share root only folders are handled. Checked plain files at
                        // this level are not queued, because the condition requires fileType 0.
                        for (int i = 0; i < fileListView.CheckedItems.Count; i++)
                        {
                            MyShareFileInfo cfileTag = fileListView.CheckedItems[i].Tag as MyShareFileInfo;
                            if (cfileTag != null && cfileTag.fileType == 0 && IsPlainFileName(cfileTag.fileName))
                            {
                                cfileTag.localPath = savePath + "\\" + cfileTag.fileName;
                                List<object> childFileList = new List<object>();
                                // MY_SHARE is passed so that RecuGetFileList reads the Tag as a
                                // MyShareFileInfo. That method then switches to MYSHARE_SUB for
                                // the listing and all deeper levels.
                                childFileList = GetFileList(cfileTag, WorkSpaceEnum.MY_SHARE);
                                foreach (object o in childFileList)
                                {
                                    CommonFileInfo item = o as CommonFileInfo;
                                    if (item != null)
                                    {
                                        // Tasks use MYSHARE_SUB rather than MY_SHARE because every
                                        // collected file lives below a shared folder.
                                        DownloadFileTask task = new DownloadFileTask(item.localPath, WorkSpaceEnum.MYSHARE_SUB);
                                        task.RequestType = isOpen ? DownLoadTaskType.OPEN : DownLoadTaskType.FILE;
                                        task.ParentIds = item.parentIds;
                                        task.Execute("", item.id, item.size, false);
                                        FileTransferManage.Instance.AddDownloadTask(task, false, true);
                                        fileCount++;
                                    }
                                }
                            }
                        }
                        break;
                }
                if (fileCount > 0)
                {
                    // Starting once after the loops lets all tasks from a multi-selection be
                    // queued before transfers begin.
                    FileTransferManage.Instance.StartDownloadTask();
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from a network request or directory creation, ends
                // the whole batch. Tasks already queued stay queued but are not started here.
                log.Info(e.Message, e);
            }
        }

        /// <summary>
        /// 异步下载左侧列表文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bgWorkderDownload_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // The worker argument is the target folder chosen by the caller. isOpen keeps its
                // default, so background downloads are always queued as plain FILE requests.
                string savePath = e.Argument.ToString();
                DoDownLoadFiles(savePath);
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
        }

        /// <summary>
        /// 通过递归获取文件(不含文件夹)
        /// </summary>
        /// <param name="file">父级文件信息，可以是文件或者文件夹</param>
        /// <param name="space">空间类型</param>
        /// <returns>所有文件</returns>
        private List<object> GetFileList(Object file, WorkSpaceEnum space)
        {
            // A fresh accumulator is filled by the recursion. The result is flat: the folder
            // structure survives only in each file's localPath.
            List<object> fileList = new List<object>();
            RecuGetFileList(file, fileList, space);
            return fileList;
        }

        /// <summary>
        /// 判断名称是否为单级文件名（不含目录分隔符及上级目录）
        /// </summary>
        /// <param name="name">文件名</param>
        /// <returns>是否为单级文件名</returns>
        private static bool IsPlainFileName(string name)
        {
            // Path.GetInvalidFileNameChars includes the directory separators, so for example
            // "a.txt" passes, while "..\\x" or "sub/file" fail. "." and ".." are checked
            // separately because they contain no invalid character.
            return !string.IsNullOrEmpty(name) && name != "." && name != ".."
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// 通过递归获取文件(不含文件夹)
        /// </summary>
        /// <param name="fileInfo">父级文件信息，可以是文件或者文件夹</param>
        /// <param name="fileList">存储文件的结果集</param>
        /// <param name="space">空间类型</param>
        private void RecuGetFileList(Object fileInfo, List<object> fileList, WorkSpaceEnum space)
        {
            //请求服务器数据
            ResultResponse resp = null;
            // Each branch below fills parentPath from the folder's own localPath. A workspace not
            // matched below leaves it empty and resp null.
            string parentPath = string.Empty;
            // 个人文件
            if (space == WorkSpaceEnum.PERSON_FILE)
            {
                CommonFileInfo info = fileInfo as CommonFileInfo;
                parentPath = info.localPath;
                // Both personal and company listings are requested sorted by modification time,
                // descending.
                resp = RequestHelper.PersonGetFileList(info.id, -1, -1, "mtime", "desc", false, false);
            }
            // 企业空间
            else if (space == WorkSpaceEnum.COMPANY_SUBSPACE)
            {
                CommonFileInfo info = fileInfo as CommonFileInfo;
                parentPath = info.localPath;
                resp = RequestHelper.CompanyGetList(info.id, -1, -1, "mtime", "desc", false, false);
            }
            // 共享给我的（次级目录）
            else if (space == WorkSpaceEnum.OTHERSHARE_SUB)
            {
                CommonFileInfo info = fileInfo as CommonFileInfo;
                parentPath = info.localPath;
                resp = RequestHelper.ShareGetOtherList(info.id, "ctime", "desc", -1, -1, false, false);
            }
            //我的共享（次级目录）
            else if (space == WorkSpaceEnum.MYSHARE_SUB)
            {
                CommonFileInfo info = fileInfo as CommonFileInfo;
                parentPath = info.localPath;
                // MYSHARE_SUB and MY_SHARE use the same listing call; they differ only in the Tag
                // type the argument is read as.
                resp = RequestHelper.ShareGetMyList(info.id, "ctime", "desc", -1, -1, false, false);
            }
            //我的共享
            else if (space == WorkSpaceEnum.MY_SHARE)
            {
                MyShareFileInfo info = fileInfo as MyShareFileInfo;
                parentPath = info.localPath;
                resp = RequestHelper.ShareGetMyList(info.id, "ctime", "desc", -1, -1, false, false);
                // Without this reassignment, the switch further down would not match MY_SHARE and
                // no children would be collected or recursed into.
                space = WorkSpaceEnum.MYSHARE_SUB;  //修改为我的共享次级目录
            }
            //没有文件夹创建文件夹
            DirectoryInfo dirInfo = new DirectoryInfo(parentPath);
            // The local folder is created before the response is checked, so an empty folder or a
            // failed listing still yields an empty local directory.
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }
            else //将路径设置重新命名
            {
                // When the folder already exists, children are placed under the path AddCopyToFile
                // returns instead of the original folder path.
                parentPath = CommonUtils.AddCopyToFile(parentPath);
            }
            // Only a successful response whose data is a JSON object is read; anything else
            // contributes no files at this level.
            if (resp != null && resp.success && resp.data != null && resp.data is JObject)
            {
                switch (space)
                {
                    case WorkSpaceEnum.PERSON_FILE:
                    case WorkSpaceEnum.COMPANY_SUBSPACE:
                    case WorkSpaceEnum.OTHERSHARE_SUB:
                    case WorkSpaceEnum.MYSHARE_SUB:
                        //从返回信息中组织一个方便读取的信息列表
                        JToken jdatas = ((JObject)resp.data)["datas"];
                        if (jdatas != null && jdatas is JArray)
                        {
                            JArray arry = ((JArray)jdatas);
                            JEnumerable<JToken> children = arry.Children();
                            foreach (JToken child in children)
                            {
                                // Entries are parsed only when they are JSON objects or properties
                                // whose value is an object.
                                if (child is JObject || ((JProperty)child).Value is JObject)
                                {
                                    CommonFileInfo cfile = CommonUtils.ParseCommonFileInfoObject(child);
                                    // Server names failing the single-segment check are dropped
                                    // with their entire subtree, so no local path can climb out of
                                    // parentPath.
                                    if (!IsPlainFileName(cfile.fileName))
                                    {
                                        continue;
                                    }
                                    cfile.localPath = parentPath + "\\" + cfile.fileName;
                                    //文件夹继续递归
                                    if (cfile.fileType == 0)
                                    {
                                        // Subfolders are entered only with download permission.
                                        // Files at this level are added without a per-file
                                        // permission check here.
                                        if (CommonUtils.IsDownloadPermission(cfile.permission))
                                        {
                                            // The same accumulator and workspace are passed down,
                                            // so depth adds no separate lists. Each level's
                                            // localPath grows by one name segment.
                                            RecuGetFileList(cfile, fileList, space);
                                        }
                                    }
                                    else
                                    {
                                        fileList.Add(cfile);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }


        /// <summary>
        /// 检查文件是否存在  ---- 点击文件时可能会发生变化
        /// </summary>
        /// <param name="file">文件</param>
        /// <param name="permission">权限</param>
        /// <returns>文件目前所在的工作空间</returns>
        private WorkSpaceEnum CheckFileExist(CollectionFileInfo file, ref string permission)
        {
            WorkSpaceEnum space = WorkSpaceEnum.NONE;
            ResultResponse resp;
            // The current workspace decides which endpoint verifies the entry: COLLECTION uses the
            // collection check, and any other workspace (recent visits here) uses the latest-visit
            // check.
            if (RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.COLLECTION)
            {
                resp = RequestHelper.CollectionCheckOpen(file.id, false, false);
            }
            else
            {
                resp = RequestHelper.LatestVisitCheckOpen(file.id, false, false);
            }
            // A null response yields NONE without a message, and the caller then skips the item.
            if (resp != null)
            {
                bool reqSuccess = resp.success;
                string msg = resp.msg;
                if (reqSuccess)
                {
                    if (resp.data != null && resp.data is JObject)
                    {
                        JObject jsonObj = (JObject)resp.data;
                        // permission is written only when the request succeeds with object data;
                        // otherwise the caller's empty string is left unchanged.
                        permission = CommonUtils.ObjToString(jsonObj["permission"]);
                        int type = CommonUtils.ObjToInt32(jsonObj["type"]);
                        file.fileSize = CommonUtils.ObjToInt64(jsonObj["fileSize"]);
                        // The server type maps to where the file now lives: 0 is personal files, 1
                        // the company space, and 2 shared-with-me. Any other value keeps NONE.
                        if (type == 0)
                        {
                            space = WorkSpaceEnum.PERSON_FILE;
                        }
                        else if (type == 1) //共享空间
                        {
                            space = WorkSpaceEnum.COMPANY_SUBSPACE;
                        }
                        else if (type == 2)
                        {
                            space = WorkSpaceEnum.OTHERSHARE_SUB;
                        }
                    }
                }
                else
                {
                    // The server's failure message is shown as a warning over the main form, and
                    // NONE is returned.
                    CommonUtils.ShowMessageBox(msg, CloudBox.GUI.Controls.ExtendedControls.MessageBox.MyMessageBoxIcon.Warning, RuntimeContext.GetContext().MainForm);
                }
            }
            return space;
        }
        private void fileListView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Details view gets no custom drawing from this handler.
            if (fileListView.View == View.Details) return;
            
            Graphics g = e.Graphics;
            ListViewItem item = e.Item;
            ListViewItemStates state = e.State;
            ImageList il = item.ImageList;
            // The default background is painted first so the selection shapes and icon are drawn
            // over it.
            e.DrawBackground();

            //绘制选择背景
            bool hasImage = (il != null && (item.ImageIndex != -1 || !String.IsNullOrEmpty(item.ImageKey)));
            bool isSelected = ((state & ListViewItemStates.Selected) != 0);
            if (isSelected )
            {
                // The selection is a filled rounded rectangle with a darker outer border and a
                // lighter inner border. For bounds of 100x120 at (10,20), the outer border covers
                // (10,20,99,119) and the inner one covers (11,21,97,117), one pixel further in on
                // each side.
                using (SolidBrush BgBrush = new SolidBrush(Color.FromArgb(0xff, 0xd3, 0xe6, 0xfc)))
                {
                    Rectangle r = e.Item.Bounds;

                    CommonUtils.FillRoundRectangle(g, BgBrush, r, 3);
                    Pen p = new Pen(Color.FromArgb(255, 125, 162, 206), 1);
                    CommonUtils.DrawRoundRectangle(g, p, new Rectangle(r.X, r.Y, r.Width - 1, r.Height - 1), 3);
                    Pen p1 = new Pen(Color.FromArgb(255, 234, 243, 253), 1);
                    CommonUtils.DrawRoundRectangle(g, p1, new Rectangle(r.X + 1, r.Y + 1, r.Width - 3, r.Height - 3), 3);
                    p1.Dispose();
                    p.Dispose();
                }
            }

            // Only LargeIcon view draws the icon, label and progress here. Other non-detail views
            // get just the background and selection.
            if (fileListView.View == View.LargeIcon)
            {
                //绘制ImageList上的图象
                if (hasImage)
                {
                    DrawImage(g, item, isSelected);
                }

                //绘制list中的文本
                if (!String.IsNullOrEmpty(item.Text))
                {
                    Rectangle tr = item.GetBounds(ItemBoundsPortion.Label);
                    // The label rectangle is shifted up one pixel before drawing.
                    tr = new Rectangle(tr.X, tr.Y - 1, tr.Width, tr.Height);
                    DrawText(g, item, tr, isSelected);
                }

                //绘制传输百分比
                if (e.Item.Tag != null)
                {
                    // The Tag type read for progress depends on the active workspace, mirroring
                    // the types used by the download code above.
                    WorkSpaceEnum space = RuntimeContext.GetContext().currentWorkSpace;
                    int percent = 0;//看是否已经有传输信息
                    switch (space)
                    {
                        case WorkSpaceEnum.PERSON_FILE:
                        case WorkSpaceEnum.COMPANY_SUBSPACE:
                        case WorkSpaceEnum.OTHERSHARE_SUB:
                        case WorkSpaceEnum.MYSHARE_SUB:
                            CommonFileInfo cfInfo = e.Item.Tag as CommonFileInfo;
                            if (cfInfo != null)
                            {
                                percent = cfInfo.transferPercent;
                                // A value of 100 is read once and then reset to -1, so the
                                // completion ring and badge appear on this paint only and
                                // disappear on the next repaint.
                                if (percent == 100) //打开后隐藏
                                {
                                    cfInfo.transferPercent = -1;
                                }
                            }
                            break;
                        case WorkSpaceEnum.COLLECTION:
                        case WorkSpaceEnum.LASTERVISIT:
                            CollectionFileInfo collFileInfo = e.Item.Tag as CollectionFileInfo;
                            if (collFileInfo != null)
                            {
                                percent = collFileInfo.transferPercent;
                                if (percent==100) //打开后隐藏
                                {
                                    collFileInfo.transferPercent = -1;
                                }
                            }
                            break;
                    }

                    // 0 and the -1 reset value both mean that no progress is shown. 1 to 100 draws
                    // the ring.
                    if (percent > 0 && percent <= 100)
                    {
                        //计算传输进度轨迹
                        Rectangle iconRect = item.GetBounds(ItemBoundsPortion.Icon);
                        // The ring is a fixed 50x50 square centred in the icon area. For an icon
                        // rect of 96x96 at (0,0), it spans (23,23,50,50).
                        Rectangle cirRect = new Rectangle(iconRect.Left + (iconRect.Width - 50) / 2, iconRect.Top + (iconRect.Height - 50) / 2, 50, 50);
                        NewListView.DrawCircle(e.Graphics, percent, cirRect);

                        //如果是100%就绘制已完成状态
                        if (percent == 100)
                        {
                            Image img = Resources.syncComplete;
                            // The completion badge is a 16x16 image at a fixed offset of 69 right
                            // and 32 down from the icon area's top-left corner.
                            Rectangle imgRect = new Rectangle(iconRect.Left +69, iconRect.Top + 32, 16, 16);
                            e.Graphics.DrawImage(img, imgRect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
                        }
                    }
                }
            }
            g.Dispose();
        }

        private void DrawImage(Graphics g, ListViewItem item, bool selected)
        {
            ImageList il = item.ImageList;
            Size size = il.ImageSize;
            Rectangle r = item.GetBounds(ItemBoundsPortion.Icon);
            // The image is drawn 5 pixels smaller in each dimension than the ImageList size,
            // leaving a margin inside the icon area.
            size.Height = size.Height - 5;
            size.Width = size.Width - 5;
            if (r.Width > size.Width)
            {
                // Centring uses integer division. For example, an image size of 64 shrinks to 59,
                // and an icon width of 80 moves X right by (80-59)/2 = 10.
                r.X += (r.Width - size.Width) / 2;
                r.Width = size.Width;
            }
            if (r.Height > size.Height)
            {
                // Vertical centring adds a further 3 pixels, so in the same 80-pixel case Y moves
                // down by 10+3 = 13.
                r.Y += (r.Height - size.Height) / 2 + 3;
                r.Height = size.Height;
            }
            // ImageIndex takes precedence. The key is looked up only when no index is set, which
            // the hasImage check guarantees is non-empty.
            int idx = (item.ImageIndex != -1) ? item.ImageIndex : il.Images.IndexOfKey(item.ImageKey);
            Image img = il.Images[idx];
            g.DrawImage(img, r, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
            //绘制checkbox
            Rectangle checkBoxRect;
            Rectangle bounds = item.Bounds;
            // The checkbox is drawn as a 12x12 image at the item's top-left corner, offset 7 right
            // and 5 down, whatever the view's own checkbox setting.
            checkBoxRect = new Rectangle(bounds.X+7, item.Bounds.Y + 5, 12, 12);
            if (item.Checked)
            {
                // The image is chosen from the item's Checked state, so it stays in sync with
                // CheckedItems, which DoDownLoadFiles reads.
                g.DrawImage(Resources.checkbox_on, checkBoxRect);
            }
            else
            {
                g.DrawImage(Resources.checkbox, checkBoxRect);
            }
        }

        private void DrawText(Graphics g, ListViewItem item, Rectangle textRect, bool selected)
        {
            // Each view sets its own alignment, trimming and wrap flags. Views not listed keep
            // whatever flags the format already holds.
            StringFormat sf = StringFormat.GenericTypographic;
            switch (fileListView.View)
            {
                case View.LargeIcon:
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    // LargeIcon clears LineLimit and NoWrap so long names wrap across lines and
                    // end in an ellipsis instead of being cut off mid-line.
                    sf.FormatFlags &= ~StringFormatFlags.LineLimit;
                    sf.FormatFlags &= ~StringFormatFlags.NoWrap;
                    break;
                case View.SmallIcon:
                case View.List:
                    textRect.Inflate(-1, 0);
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    sf.FormatFlags &= ~StringFormatFlags.LineLimit;
                    break;
                case View.Tile:
                    textRect.Inflate(-2, 0);
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    // Tile forces single-line text so each subitem takes exactly one row in the
                    // loop below.
                    sf.FormatFlags |= StringFormatFlags.NoWrap;
                    break;
            }

            // 绘制标题和副标题
            if (fileListView.View != View.Tile && fileListView.View != View.LargeIcon || item.SubItems.Count == 1)
            {
                using (Brush textBrush = new SolidBrush(item.ForeColor))
                {
                    g.DrawString(item.Text, item.Font, textBrush, textRect, sf);
                }
            }
            else
            {
                if (fileListView.View == View.LargeIcon)
                {
                    string longestTitle = "A";
                    Rectangle titleRect = textRect;

                    if (!String.IsNullOrEmpty(item.Text))
                    {
                        longestTitle = item.Text;
                    }

                    // With extra subitems in LargeIcon, only the main text is drawn, confined to
                    // one measured line height and never extending below textRect.
                    Size sizeTitle = TextRenderer.MeasureText(g, item.Text, item.Font);
                    int titleHeight = sizeTitle.Height;
                    titleRect.Height = titleHeight;
                    if (titleRect.Bottom > textRect.Bottom)
                    {
                        titleRect.Height = textRect.Bottom - titleRect.Y;
                    }

                    using (Brush textBrush = new SolidBrush(item.ForeColor))
                    {
                        g.DrawString(longestTitle, item.Font, textBrush, titleRect, sf);
                    }
                    titleRect.Y += titleHeight;
                }
                else
                {
                    string longestTitle = "A";

                    bool finished = false;
                    Rectangle titleRect = textRect;
                    // Tile stacks subitems one measured row below another, starting at the top of
                    // textRect.
                    foreach (ListViewItem.ListViewSubItem subitem in item.SubItems)
                    {
                        if (!String.IsNullOrEmpty(subitem.Text))
                        {
                            longestTitle = subitem.Text;
                        }

                        Size sizeTitle = TextRenderer.MeasureText(g, subitem.Text, subitem.Font);
                        int titleHeight = sizeTitle.Height;
                        titleRect.Height = titleHeight;
                        // The first row that would overflow is clipped to the space left and then
                        // ends the loop. For example, with a textRect 40 high and 16-pixel rows,
                        // rows fall at 0, 16 and 32, and the third is cut to 8 pixels.
                        if (titleRect.Bottom > textRect.Bottom)
                        {
                            titleRect.Height = textRect.Bottom - titleRect.Y;
                            finished = true;
                        }

                        using (Brush textBrush = new SolidBrush(subitem.ForeColor))
                        {
                            g.DrawString(longestTitle, subitem.Font, textBrush, titleRect, sf);
                        }
                        titleRect.Y += titleHeight;

                        if (finished == true) break;
                    }
                }
            }
        }

    }
}
