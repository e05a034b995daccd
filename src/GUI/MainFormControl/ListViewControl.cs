/*
 * Shows one folder's listing in a Windows Forms list view, with icon lists, a pager, sort
 * controls, hover highlighting and drag-and-drop state, and carries out file operations sent to it
 * as messages. The constructor subscribes ReceiveParam to the static CloudBoxHelper.fileSend
 * event, and that method switches on the eFileOpt value to pick a handler. Handlers share the
 * current folder in parent, the page number and the sort fields. BackgroundWorker instances are
 * created on demand (the list loader in the Load handler, the others lazily), so the listing is
 * loaded and downloads are run away from the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.SkinControl;
using CloudBox.Context;
using CloudBox.Disk;
using CloudBox.GUI;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.GUI.Dialog;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using Newtonsoft.Json.Linq;
using System.Drawing;
using CloudBox.GUI.Controls;

namespace CloudBox.GUI.MainFormControl
{
    public partial class ListViewControl : UserControl
    {
        /// <summary>
        /// Page size for the pager, kept as a compile-time constant.
        /// </summary>
        private const int PAGESIZE = 100;
        private int totalCount;
        /// <summary>
        /// Plain wrapper over currentPage with no range check; setting it does not reload the list,
        /// which is why the PageTurnTo branch also calls DoWorkStart after setting the field.
        /// </summary>
        public int CurrentPage
        {
            get { return currentPage; }
            set { currentPage = value; }
        }
        private BackgroundWorkerAction action = BackgroundWorkerAction.CONTINE;
        // 宽图
        private DynamicView dynamicView = null;
        /// <summary>
        /// Created lazily the first time a sync status message arrives, then reused; it takes the
        /// pager's place in row 3 of tlpWhole.
        /// </summary>
        private SyncStatusControl syncStatusControl = null;
        private BackgroundWorker bgWorker;
        /// <summary>
        /// Pointer position inside the list view, overwritten on every MouseMove.
        /// </summary>
        private int xpos, ypos;
        // 当前宽模式的宽度
        private int dynamicWidth;
        // 空白页面
        private EmptyView emptyView = null;
        // 是否是 按下ctrl+a 全选
        private bool isSelectAll = false;
        /// <summary>
        /// Starts as an empty instance rather than null, so reading parent.id and parent.parentIds
        /// before any folder is loaded does not dereference null.
        /// </summary>
        private CommonFileInfo parent = new CommonFileInfo();
        // 缺省按照最后修改时间降序排列
        private string sortField = "mtime";
        private string sortOrder = "DESC";
        // 排序控件
        OrderControl orderControl4 = new OrderControl();
        // 缓存所有记录
        private List<object> allList = new List<object>();
        /// <summary>
        /// Pages are numbered from 1.
        /// </summary>
        private int currentPage = 1;
        // 拖动
        internal const string Copy_FromListView = "_ListViewPaste_Temp";
        private bool itemDragStart = false;
        internal const string DRAG_SOURCE_PREFIX = "__DragNDrop__Temp__"; //从非文件系统拖拽时，文件名关键字
        /// <summary>
        /// Static, so every instance of the control sees the same value.
        /// </summary>
        public static string dropPath;
        internal static object objDragItem;
        private BackgroundWorker bgWorkerOtherOp;
        /// <summary>
        /// Read only in ListViewControl_Load, so it must be set before the control loads for the
        /// header columns to be hidden.
        /// </summary>
        private bool isSearchView;
        /// <summary>
        /// 是否搜索状态
        /// </summary>
        public bool IsSearchView
        {
            get { return isSearchView; }
            set { isSearchView = value; }
        }
        private List<SkinCheckBox> ckbList = new List<SkinCheckBox>();
        private ListViewItem _OldItem;
        private bool isLockUpdate = false;
        private bool isNeedUpdate = false;
        private bool isDisplay = true;
        private BackgroundWorker bgWorkerDelay;
        // 获取某文件夹下所有文件: 用于下载
        private BackgroundWorker bgWorkerDownload;
        // 获取待删除的文件： 2016-04-25 后台继续运行
        private BackgroundWorker bgWorkerDelete;
        private BackgroundWorker bgWorkerSync;

        /// <summary>
        /// Designer fields, all assigned in InitializeComponent.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel tlpWhole;
        private NewListView fileListView;
        private TableLayoutPanel tlpHeadBar;
        private OrderControl orderControl3;
        private Panel panelViewSwitch;
        private Panel panelSideBarSwitch;
        private OrderControl orderControl2;
        private OrderControl orderControl1;
        private ImageList smallImageList;
        private ImageList largeImageList;
        private SkinPanel skinPanel1;
        private SkinCheckBox ckbAll;
        private FolderBrowserDialog folderBrowserDialog;
        private SkinContextMenuStrip menuSearch;
        private ToolStripMenuItem actionOpen;
        private ToolStripMenuItem actionDownload;
        private ToolStripMenuItem actionToSource;
        private PagerControl pagerControl1;

        /// <summary>
        /// Win32 shell call that tells Explorer an item has changed, so it can redraw icons or
        /// folder contents.
        /// </summary>
        [DllImport("Shell32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern void SHChangeNotify(uint wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);

        /// <summary>
        /// Legacy Win32 file open; returns HFILE_ERROR (-1) when the file cannot be opened with the
        /// requested access and sharing mode.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr _lopen(string lpPathName, int iReadWrite);

        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Mode flags for _lopen: 2 asks for read/write access and 0x40 allows other processes to
        /// share the file.
        /// </summary>
        public const int OF_READWRITE = 2;
        public const int OF_SHARE_DENY_NONE = 0x40;
        /// <summary>
        /// Value _lopen returns on failure; compare its result against this before passing the
        /// handle to CloseHandle.
        /// </summary>
        public readonly IntPtr HFILE_ERROR = new IntPtr(-1);
        /// <summary>
        /// Background color painted under the item the pointer is hovering over.
        /// </summary>
        private Color hcolor = Color.FromArgb(244, 250, 254);

        private string dragItemTempFileName = string.Empty;
        // 文件变化时 进行 多长时间内的 延时自动更新 2016-04-21
        private int intervalTime = 5000;

        /// <summary>
        /// InitializeComponent must run first because the image lists and the list view filled in
        /// below are created there.
        /// </summary>
        public ListViewControl()
        {
            InitializeComponent();

            // UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer together make the control
            // paint through an off-screen buffer to cut flicker; ResizeRedraw repaints the whole
            // control on resize. UpdateStyles applies the new flags.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.UpdateStyles();

            // 收件箱、搜索使用 2015/06/29
            CloudBoxHelper.fileSend += new SendOptHandler(ReceiveParam);

            AddImageList();
        }
        /// <summary>
        /// 加载图片到ImageList
        /// </summary>
        private void AddImageList()
        {
            // Clearing first keeps a repeated call from appending duplicates. An icon's index is
            // its position, and both lists add 31 images in the same order, so one ImageIndex
            // shows the matching icon in both large and details views; a new icon must go in the
            // same position in both lists or every later index shifts.
            largeImageList.Images.Clear();
            // Changing ColorDepth on an ImageList discards the images it holds, so the depth is
            // set before any Add.
            largeImageList.ColorDepth = ColorDepth.Depth32Bit;
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.foldBig.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.foldCompany.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.foldShare.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.foldSync.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.foldSyncAndShare.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.word.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.excel.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.ppt.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.pdf.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.txt.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.zip.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.jpg.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.mp3.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.movie.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.unknow.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.adobebridge.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.ae.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.ai.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.cad.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.cdr.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.dw.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.fireworks.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.flash.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.html.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.incopy.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.indesign.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.outlook.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.pr.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.ps.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.stockPhotos.png"));
            largeImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.xmind.png"));

            smallImageList.Images.Clear();
            smallImageList.ColorDepth = ColorDepth.Depth32Bit;
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.foldBig.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.foldCompany.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.foldShare.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.foldSync.png"));
            // The only entry that differs between the lists: index 4 uses a separate small image
            // instead of the large one.
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.small_foldsyncandshare.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.word.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.excel.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.ppt.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.pdf.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.txt.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.zip.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.jpg.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.mp3.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.movie.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.unknow.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.adobebridge.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.ae.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.ai.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.cad.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.cdr.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.dw.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.fireworks.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.flash.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.html.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.incopy.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.indesign.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.outlook.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.pr.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.ps.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.stockPhotos.png"));
            smallImageList.Images.Add(CommonUtils.GetImage("Image.FileIcon.xmind.png"));
        }


        #region 消息处理

        /// <summary>
        /// 各个操作流程整理：操作后 》》》》 进行UI的刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="msg"></param>
        private void ReceiveParam(object sender, object msg)
        {
            // A message that is not an enum passes through the whole method with nothing done.
            Type msgType = msg.GetType();
            try
            {
                // Unboxing needs the exact enum type, so an enum of any other type throws
                // InvalidCastException here, which the catch below logs.
                if (msgType.IsEnum)
                {
                    eFileOpt opt = (eFileOpt)msg;
                    switch (opt)
                    {
                        case eFileOpt.Upload_File:
                            if (sender != null)
                            {
                                // With as, a sender of any type other than string[] becomes null
                                // rather than throwing.
                                string[] files = sender as string[];
                                DoUploadFiles(files);
                            }
                            break;
                        case eFileOpt.Upload_Folder:
                            UploadFolder();
                            break;
                        case eFileOpt.UpdateList_Delay:
                            // 如果任务队列中的父目录与当前显示目录一样，则刷新
                            if (sender != null)
                            {
                                string reF = sender as string;
                                // && binds tighter than ||, so this means: the id matches the
                                // current folder, or the id is empty and the personal workspace is
                                // showing. Example: sender "" in PERSON_FILE calls UpdateView("");
                                // a null sender never reaches this test.
                                if ((!string.IsNullOrEmpty(reF) && reF.Equals(parent.id)) || string.IsNullOrEmpty(reF) && RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.PERSON_FILE)
                                {
                                    UpdateView(reF);
                                }
                            }

                            break;
                        case eFileOpt.DownLoad_File:
                            DoDownLoad();
                            break;
                        case eFileOpt.UpdateDownPercent:
                            //刷新整个listview
                            fileListView.Invalidate();
                            break;
                        case eFileOpt.NewFile:
                            if (sender != null)
                            {
                                // The sender has to be a boxed int; any other type throws
                                // InvalidCastException and ends in the catch block.
                                int fileType = (int)sender;
                                NewFile(fileType);
                            }
                            break;
                        case eFileOpt.RenameFile:
                            RenameFile();
                            break;
                        case eFileOpt.RemoveOrCopy:
                            RemoveOrCopyFile((int)sender);
                            break;
                        case eFileOpt.DeleteFile:
                            DeleteFile(sender);
                            break;
                        case eFileOpt.AddToCollection:
                            if (sender != null)
                            {
                                int fileId = (int)sender;
                                AddToCollection(fileId);
                            }
                            break;
                        case eFileOpt.ShareLink:
                            if (sender != null)
                            {
                                int fileId = (int)sender;
                                ShareLink(fileId);
                            }
                            break;
                        case eFileOpt.AddLabel:
                            AddLabel();
                            break;
                        case eFileOpt.FolderProperty:
                            GetFolderProperty();
                            break;
                        case eFileOpt.FileHistoryVersion:
                            GetFileHistoryVersion();
                            break;
                        case eFileOpt.DeleteToRecycle:
                            DeleteToRecycle();
                            break;
                        case eFileOpt.OpenFileOrFolder:
                            OpenFileOrFolder();
                            break;
                        case eFileOpt.Restore:
                            RestoreFile();
                            break;
                        case eFileOpt.Refresh:
                            if (sender != null)
                                this.BeginInvoke(new DelRefreshView(RefreshView));
                            else
                                RefreshView();
                            break;
                        case eFileOpt.LockFile:
                            DoLockFile(sender);
                            break;
                        case eFileOpt.OpenWebFold:

                            OpenWebFolder();


                            break;
                        case eFileOpt.UpdateSyncStatus:
                            if (sender != null)
                            {
                                // Any status update with data marks that a sync exists; the
                                // null-sender branch below uses this flag to show or hide the
                                // panel.
                                RuntimeContext.GetContext().IsHasSync = true;
                                string[] param = sender as string[];
                                if (param.Length == 2)
                                {
                                    // param[0] is the percentage and param[1] the status text,
                                    // e.g. { "45", "Syncing" } gives percent 45 and shows
                                    // "Syncing".
                                    int percent = CommonUtils.ObjToInt32(param[0]);
                                    if (syncStatusControl == null)
                                    {
                                        syncStatusControl = new SyncStatusControl();
                                        syncStatusControl.Height = 72;
                                    }
                                    // The pager is swapped out only while the sync workspace is
                                    // active, and only once thanks to the Contains check; in other
                                    // workspaces the status control is still updated but not
                                    // placed.
                                    if (RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.My_SYNC && !tlpWhole.Contains(syncStatusControl))
                                    {
                                        tlpWhole.Controls.Remove(pagerControl1);
                                        tlpWhole.Controls.Add(syncStatusControl, 0, 3);
                                        syncStatusControl.Dock = DockStyle.Fill;
                                    }
                                    syncStatusControl.UpdateView(percent, param[1].ToString());
                                }
                            }
                            else
                            {
                                if (syncStatusControl == null)
                                {
                                    syncStatusControl = new SyncStatusControl();
                                    syncStatusControl.Height = 72;
                                }

                                if (RuntimeContext.GetContext().currentWorkSpace == WorkSpaceEnum.My_SYNC && !tlpWhole.Contains(syncStatusControl))
                                {
                                    tlpWhole.Controls.Remove(pagerControl1);
                                    tlpWhole.Controls.Add(syncStatusControl, 0, 3);
                                    syncStatusControl.Dock = DockStyle.Fill;
                                }
                                syncStatusControl.Visible = RuntimeContext.GetContext().IsHasSync;
                            }
                            break;

                        case eFileOpt.SetPermission:
                            if (sender != null)
                            {
                                // Only whether sender is null matters: any non-null value chooses
                                // the parent-based permission dialog.
                                SetPermissionByParent();
                            }
                            else
                                SetPermission();
                            break;
                        case eFileOpt.DeleteTeam:
                            if (sender != null)
                            {
                                string parentId = CommonUtils.ObjToString(sender);
                                // Matches when the removed item is the shown folder itself or one
                                // of its ancestors in parent.parentIds; the view then falls back
                                // to the personal workspace and two messages are sent, first to
                                // reset the function controls and then to reload the list.
                                if (!string.IsNullOrEmpty(parentId) && (parent.id.Equals(parentId) || parent.parentIds.Contains(parentId)))
                                {
                                    RuntimeContext.GetContext().currentWorkSpace = WorkSpaceEnum.PERSON_FILE;
                                    CloudBoxHelper.SendMessage(null, eFrom.Change_FunctionControlState);
                                    CloudBoxHelper.SendMessage(null, eFrom.Update_ListView);
                                }
                            }

                            break;
                        case eFileOpt.NetError:
                            // Posted to the UI thread with BeginInvoke so the empty view can be
                            // shown even when the error is reported from another thread.
                            this.BeginInvoke(new DisplayEmptyview(SetEmptyView), new object[] { (int)DisplayEmptyType.NetEmplty });
                            break;
                        case eFileOpt.UpdateLocalIcon:
                            // The sender's value is ignored; only whether it is null picks the
                            // flag passed on.
                            bool upLoad = false;
                            if (sender != null)
                            {
                                upLoad = true;
                            }
                            UpdateLocalIcon(upLoad);
                            break;
                        case eFileOpt.AddUpdateIconPaths:
                            if (sender != null)
                            {
                                // The path is taken from the first element of an object[]; an
                                // empty array or a first element that is not a string queues
                                // nothing.
                                object[] objs = sender as object[];
                                if (objs != null && objs.Length > 0)
                                {
                                    AddUpdateIconPaths(objs[0] as string);
                                }
                            }
                            else
                            {
                                // 首次登录文件变更 2019-4-15
                                foreach (SyncFoldUnit syncUnit in RuntimeContext.GetContext().syncFoldUnitList)
                                {
                                    if (syncUnit != null && syncUnit.rootFile != null && !string.IsNullOrEmpty(syncUnit.rootFile.LocalPath))
                                    {
                                        AddUpdateIconPaths(syncUnit.rootFile.LocalPath);
                                    }
                                }
                            }
                            break;
                        case eFileOpt.ClearAll:
                            DoClearFile();
                            break;
                        case eFileOpt.PageTurnTo:
                            if (sender != null)
                            {
                                this.currentPage = CommonUtils.ObjToInt32(sender);
                                // The page number is stored first because DoWorkStart reloads the
                                // current folder for that page; a null parent is passed as an
                                // empty id.
                                string tmpId = parent == null ? "" : parent.id;
                                DoWorkStart(tmpId);
                            }
                            break;
                    }
                }
            }
            catch (Exception exp)
            {
                // Every failure in a handler is logged at Info level and swallowed, so the code
                // that sent the message never sees it.
                log.Info(exp.Message, exp);
            }
        }

        /// <summary>
        /// 显示文件夹选择框,点击确定后进行下载
        /// </summary>
        private void DoDownLoad()
        {
            WorkSpaceEnum workSpace = RuntimeContext.GetContext().currentWorkSpace;
            // The existence and permission check runs only in these two workspaces and only when
            // exactly one item is checked; otherwise the folder dialog opens with no check.
            if (workSpace == WorkSpaceEnum.COLLECTION ||
                workSpace == WorkSpaceEnum.LASTERVISIT)
            {
                if (fileListView.CheckedItems.Count == 1)
                {
                    CollectionFileInfo collectionFile = fileListView.CheckedItems[0].Tag as CollectionFileInfo;
                    if (collectionFile != null)
                    {
                        string parentId = string.Empty;
                        // CheckFileExist returns the workspace where the file was found and fills
                        // parentId through ref; NONE or a parent without download rights stops the
                        // download before any dialog appears.
                        workSpace = CheckFileExist(collectionFile, ref parentId);
                        if (workSpace == WorkSpaceEnum.NONE || !CommonUtils.IsDownloadPermission(parentId))
                        {
                            return;
                        }
                    }
                }
            }

            //选择文件保存路径
            var thread = new CloudBox.GUI.Dialog.FolderBrowserDialogThread(this,"请选择文件保存路径：");
            // The handler is attached before Show so that the path the user picks reaches
            // FolderBrowserForDownloadFiles.
            thread.handle += new CloudBox.GUI.Dialog.FolderBrowserDialogThread.FolderBrowserDialogThreadHandle(FolderBrowserForDownloadFiles);
            thread.Show();
        }

        /// <summary>
        /// 接收下载路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="path"></param>
        private void FolderBrowserForDownloadFiles(object sender, string path)
        {
            // The worker is built once and reused; the chosen path goes to DoWork as its argument.
            if (bgWorkerDownload == null)
            {
                bgWorkerDownload = new BackgroundWorker();
                bgWorkerDownload.DoWork += new DoWorkEventHandler(bgWorkderDownload_DoWork);
            }
            // While a download is running, a new request is dropped, not queued.
            if (!bgWorkerDownload.IsBusy)
            {
                bgWorkerDownload.RunWorkerAsync(path);
            }
        }
        #endregion

        #region 界面加载

        /// <summary>
        /// 控件加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListViewControl_Load(object sender, EventArgs e)
        {
            // 隐藏说明单元
            if (isSearchView)
            {
                // A width of 0 hides header columns 5 and 6 in the search view.
                tlpHeadBar.ColumnStyles[5].Width = 0f;
                tlpHeadBar.ColumnStyles[6].Width = 0f;
            }

            //关联图标库
            fileListView.SmallImageList = smallImageList;
            // Icon indexes set on items refer to these lists, which AddImageList filled in the
            // same order.
            fileListView.LargeImageList = largeImageList;
            fileListView.View = View.Details;
            // Check boxes drive selection here: DoDownLoad reads CheckedItems, not SelectedItems.
            fileListView.CheckBoxes = true;

            // The list-loading worker exists only from this point on; it runs without progress
            // reports and without cancellation.
            bgWorker = new BackgroundWorker();
            bgWorker.WorkerReportsProgress = false;
            bgWorker.WorkerSupportsCancellation = false;
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);

            // orderControl4 is created in a field initializer rather than by the designer, so its
            // click handler is wired here by hand.
            orderControl4.Click += new EventHandler(orderControl_Click);
        }

        /// <summary>
        /// Creates the worker only once, so it can be called before every use without adding
        /// duplicate handlers.
        /// </summary>
        private void Init_bgWorkerOtherOp()
        {
            if (bgWorkerOtherOp == null)
            {
                bgWorkerOtherOp = new BackgroundWorker();
                bgWorkerOtherOp.WorkerReportsProgress = false;
                bgWorkerOtherOp.WorkerSupportsCancellation = false;
                bgWorkerOtherOp.DoWork += new DoWorkEventHandler(bgWorkerOtherOp_DoWork);
                bgWorkerOtherOp.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorkerOtherOp_RunWorkerCompleted);
            }
        }
        #endregion

        #region ListView事件

        /// <summary>
        /// 鼠标悬停时高亮对应的项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fileListView_MouseMove(object sender, MouseEventArgs e)
        {
            //鼠标当前位置，窗体的值  
            xpos = e.X;
            ypos = e.Y;
            ListView lv = (ListView)sender;

            // _OldItem holds the highlighted row. Moving from row A to row B paints B with hcolor,
            // resets A to the list's background and stores B; moving onto empty space resets B and
            // clears _OldItem.
            ListViewItem item = lv.GetItemAt(xpos, ypos);
            if (item != null)
            {
                // Only rows still on the plain list background are highlighted, so a row given
                // another color elsewhere is not repainted with the hover color.
                if (item.BackColor.Equals(lv.BackColor))
                    item.BackColor = hcolor;
                if (_OldItem == null)
                {
                    _OldItem = item;
                }
                else
                {
                    if (_OldItem != null && !_OldItem.Equals(item))
                    {
                        _OldItem.BackColor = lv.BackColor;
                        _OldItem = item;
                    }
                }
            }
            else
            {
                if (_OldItem != null)
                {
                    _OldItem.BackColor = lv.BackColor;
                    _OldItem = null;
                }
            }
        }

        #endregion

    }
}
