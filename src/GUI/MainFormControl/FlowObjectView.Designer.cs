using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
namespace CloudBox.GUI.MainFormControl
{
    public class FlowObjectView : UserControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlowObjectView));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.outpanel = new System.Windows.Forms.Panel();
            this.flowLayoutContent = new System.Windows.Forms.FlowLayoutPanel();
            this.skinVScrollBar = new CCWin.SkinControl.SkinVScrollBar();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.skinPanel1 = new CCWin.SkinControl.SkinPanel();
            this.btnNextPage = new System.Windows.Forms.Label();
            this.btnPrePage = new System.Windows.Forms.Label();
            this.pageText = new System.Windows.Forms.TextBox();
            this.labelCount = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.outpanel.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.skinPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(474, 258);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel2.Controls.Add(this.outpanel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.skinVScrollBar, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(474, 210);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // outpanel
            // 
            this.outpanel.Controls.Add(this.flowLayoutContent);
            this.outpanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outpanel.Location = new System.Drawing.Point(0, 0);
            this.outpanel.Margin = new System.Windows.Forms.Padding(0);
            this.outpanel.Name = "outpanel";
            this.outpanel.Size = new System.Drawing.Size(458, 210);
            this.outpanel.TabIndex = 0;
            // 
            // flowLayoutContent
            // 
            this.flowLayoutContent.AutoScroll = true;
            this.flowLayoutContent.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.flowLayoutContent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.flowLayoutContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutContent.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutContent.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutContent.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutContent.Name = "flowLayoutContent";
            this.flowLayoutContent.Size = new System.Drawing.Size(458, 210);
            this.flowLayoutContent.TabIndex = 0;
            this.flowLayoutContent.WrapContents = false;
            this.flowLayoutContent.SizeChanged += new System.EventHandler(this.flowLayoutContent_SizeChanged);
            // 
            // skinVScrollBar
            // 
            this.skinVScrollBar.BorderColor = System.Drawing.Color.White;
            this.skinVScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skinVScrollBar.Location = new System.Drawing.Point(460, 2);
            this.skinVScrollBar.Margin = new System.Windows.Forms.Padding(2, 2, 5, 2);
            this.skinVScrollBar.Name = "skinVScrollBar";
            this.skinVScrollBar.Size = new System.Drawing.Size(9, 206);
            this.skinVScrollBar.SkinBackColor = System.Drawing.Color.White;
            this.skinVScrollBar.TabIndex = 1;
            this.skinVScrollBar.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 212F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.skinPanel1, 1, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(4, 214);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(466, 40);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // skinPanel1
            // 
            this.skinPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.skinPanel1.BackColor = System.Drawing.Color.Transparent;
            this.skinPanel1.Controls.Add(this.btnNextPage);
            this.skinPanel1.Controls.Add(this.btnPrePage);
            this.skinPanel1.Controls.Add(this.pageText);
            this.skinPanel1.Controls.Add(this.labelCount);
            this.skinPanel1.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanel1.DownBack = null;
            this.skinPanel1.Location = new System.Drawing.Point(131, 4);
            this.skinPanel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.skinPanel1.MouseBack = null;
            this.skinPanel1.Name = "skinPanel1";
            this.skinPanel1.NormlBack = null;
            this.skinPanel1.Size = new System.Drawing.Size(204, 32);
            this.skinPanel1.TabIndex = 1;
            // 
            // btnNextPage
            // 
            this.btnNextPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.btnNextPage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNextPage.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnNextPage.Image = ((System.Drawing.Image)(resources.GetObject("btnNextPage.Image")));
            this.btnNextPage.Location = new System.Drawing.Point(163, 6);
            this.btnNextPage.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnNextPage.Size = new System.Drawing.Size(38, 21);
            this.btnNextPage.TabIndex = 0;
            this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
            // 
            // btnPrePage
            // 
            this.btnPrePage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrePage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPrePage.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.btnPrePage.Image = ((System.Drawing.Image)(resources.GetObject("btnPrePage.Image")));
            this.btnPrePage.Location = new System.Drawing.Point(14, 6);
            this.btnPrePage.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnPrePage.Name = "btnPrePage";
            this.btnPrePage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnPrePage.Size = new System.Drawing.Size(38, 21);
            this.btnPrePage.TabIndex = 2;
            this.btnPrePage.Click += new System.EventHandler(this.btnPrePage_Click);
            // 
            // pageText
            // 
            this.pageText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.pageText.BackColor = System.Drawing.SystemColors.Window;
            this.pageText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pageText.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.pageText.Location = new System.Drawing.Point(60, 1);
            this.pageText.Margin = new System.Windows.Forms.Padding(4, 5, 0, 4);
            this.pageText.Name = "pageText";
            this.pageText.Size = new System.Drawing.Size(93, 27);
            this.pageText.TabIndex = 1;
            this.pageText.Text = "999/1000";
            this.pageText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.pageText.Enter += new System.EventHandler(this.pageText_Enter);
            this.pageText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.pageText_KeyPress);
            this.pageText.Leave += new System.EventHandler(this.pageText_Leave);
            // 
            // labelCount
            // 
            this.labelCount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelCount.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.labelCount.Location = new System.Drawing.Point(208, 5);
            this.labelCount.Margin = new System.Windows.Forms.Padding(12, 1, 12, 1);
            this.labelCount.Name = "labelCount";
            this.labelCount.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelCount.Size = new System.Drawing.Size(132, 21);
            this.labelCount.TabIndex = 3;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(31, 31);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // FlowObjectView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FlowObjectView";
            this.Size = new System.Drawing.Size(474, 258);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.outpanel.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.skinPanel1.ResumeLayout(false);
            this.skinPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Collections.Generic.List<object> datalist = new System.Collections.Generic.List<object>();
        private System.Collections.Generic.List<object> datalist_Search = new System.Collections.Generic.List<object>();
        private int PageNo;
        private int PageNo_Search;
        int pageSize = 100;

        public FlowObjectView()
        {
            InitializeComponent();
            flowLayoutContent.MouseWheel += new MouseEventHandler(flowLayoutContent_MouseWheel);
            flowLayoutContent.Width = outpanel.Width + 35;
            flowLayoutContent.Height = outpanel.Height;
            SetScrollbarVisible(false);
            SetPageViewVisible(false);
            flowLayoutContent.HorizontalScroll.Visible = false;
            CloudBox.Utils.CommonUtils.AddImageList(imageList);
        }

        /// <summary>
        /// 每页显示数量
        /// </summary>
        [Category("FlowPanel"), Description("每页显示数量")]
        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }
        private bool matchSize=true;
        /// <summary>
        /// 自动适应大小
        /// </summary>
        [Category("FlowPanel"), Description("自动适应大小")]
        public bool MatchSize
        {
            get { return matchSize; }
            set { matchSize = value; }
        }
        private int controlCount;
        bool drawBorder = false;
        /// <summary>
        /// 是否绘制边框
        /// </summary>
        [Category("FlowPanel"), Description("是否绘制边框")]
        public bool DrawBorder
        {
            get { return drawBorder; }
            set { 
                drawBorder = value;
                if (drawBorder)
                {
                    this.Padding = new Padding(1);
                }
            }
        }
        private CloudBox.Helpers.ObjectType objectType;
        public CloudBox.Helpers.ObjectType ObjectType
        {
            get { return objectType; }
            set 
            { 
                objectType = value; 
            }
        }

        bool isSearchView = false;
        /// <summary>
        /// 搜索界面
        /// </summary>
        public bool IsSearchView
        {
            get { return isSearchView; }
            set { isSearchView = value; }
        }
        public List<object> Datalist
        {
            get
            {
                if (isSearchView)
                    return datalist_Search;
                else
                    return datalist;
            }
        }
        public List<object> AllDataList()
        {
            return datalist;
        }
        public int AllDataCount()
        {
            return datalist.Count;
        }
        public int DataCount()
        {
            if (isSearchView)
                return datalist_Search.Count;
            else
                return datalist.Count;
        }
        private int PageCount()
        {
            if (isSearchView)
            {
                return (int)Math.Ceiling((decimal)datalist_Search.Count / PageSize);
            }
            else
                return (int)Math.Ceiling((decimal)datalist.Count / PageSize);
        }

        //消除闪屏
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }

        public int ControlCount
        {
            get { return controlCount; }
            set { controlCount = value; }
        }

        /// <summary>
        /// 鼠标滚动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void flowLayoutContent_MouseWheel(object sender, MouseEventArgs e)
        {
            skinVScrollBar.Value = Math.Abs(flowLayoutContent.AutoScrollPosition.Y);
            skinVScrollBar.Invalidate();
            System.Windows.Forms.Application.DoEvents();

        }

        /// <summary>
        /// 清除显示内容
        /// </summary>
        public void ClearData()
        {
            if (isSearchView)
            {
                datalist_Search.Clear();
                PageNo_Search = 0;
            }
            else
            {
                datalist.Clear();
                PageNo = 0;
            }
            UpdateView();
        }

        /// <summary>
        /// 移除一条
        /// </summary>
        /// <param name="value"></param>
        public void Remove(object value,bool needUpdateview=false)
        {
            datalist.Remove(value);
            if (isSearchView)
            {
                if (datalist_Search.Contains(value))
                {
                    datalist_Search.Remove(value);
                }
            }
            if (needUpdateview)
                UpdateView();
        }
        /// <summary>
        /// 移除多条
        /// </summary>
        /// <param name="value"></param>
        public void RemoveRanage(List<object> list,bool needUpdateview=false)
        {
            foreach (var item in list)
            {
                datalist.Remove(item);
                if (isSearchView)
                {
                    if (datalist_Search.Contains(item))
                    {
                        datalist_Search.Remove(item);
                    }
                }
            }
            if (needUpdateview)
                UpdateView();
        }
        /// <summary>
        /// 添加列表
        /// </summary>
        /// <param name="controls"></param>
        public void AddRange(object[] controls)
        {
            datalist.Clear();
            datalist.AddRange(controls);
            UpdateView();
        }
        /// <summary>
        /// 添加一个
        /// </summary>
        /// <param name="value"></param>
        public void Insert(object value,int index,bool needUpdateview=true)
        {
            if (index >= 0 && index <= datalist.Count)
            {
                datalist.Insert(index, value);
                if (needUpdateview)
                    UpdateView();
            }
        }
        /// <summary>
        /// 更新列表
        /// </summary>
        public void UpdateView()
        {
            //请选择类型
            if (ObjectType == CloudBox.Helpers.ObjectType.None)
                return;
            controlCount = flowLayoutContent.Controls.Count;
            //实际显示的数据列表
            List<object> showList = new System.Collections.Generic.List<object>();
            if (isSearchView)
            {
                //确保页面是有数据
                while (PageNo_Search > 0)
                {
                    if (PageNo_Search * pageSize < datalist_Search.Count)
                        break;
                    PageNo_Search--;
                }
                //当前显示的**条数据
                for (int i = 0; i < PageSize; i++)
                {
                    if (PageNo_Search * PageSize + i >= datalist_Search.Count)
                    {
                        break;
                    }
                    else
                    {
                        showList.Add(datalist_Search[PageNo_Search * PageSize + i]);
                    }
                }
            }
            else
            {
                //确保页面是有数据
                while (PageNo > 0)
                {
                    if (PageNo * pageSize < datalist.Count)
                        break;
                    PageNo--;
                }
                //当前显示的**条数据
                for (int i = 0; i < PageSize; i++)
                {
                    if (PageNo * PageSize + i >= datalist.Count)
                    {
                        break;
                    }
                    else
                    {
                        showList.Add(datalist[PageNo * PageSize + i]);
                    }
                }
            }

            flowLayoutContent.SuspendLayout();

            #region 删除多余的ITEM
            for (int i = (flowLayoutContent.Controls.Count - 1 ); i >= 0; i--)
            {
                var ucItem = flowLayoutContent.Controls[i];
                if (ucItem != null)
                {
                    if (i >= showList.Count)
                    {
                        flowLayoutContent.Controls.RemoveAt(i);
                        ucItem = null;
                    }
                }
                else
                {
                    flowLayoutContent.Controls.RemoveAt(i);
                }
                controlCount--;
            }
            #endregion

            #region 取出来
              System.Windows.Forms.Control[] controls = new System.Windows.Forms.Control[showList.Count]; //临时添加区域
            for (int i = 0; i < showList.Count; i++)
            {
                object item = showList[i];
                System.Windows.Forms.Control control = null;
                if (flowLayoutContent.Controls.Count > i)
                {
                    control = flowLayoutContent.Controls[i];
                    if (ObjectType == Helpers.ObjectType.Upload || ObjectType == Helpers.ObjectType.Download)
                    {
                        var transfe = item as CloudBox.GUI.Controls.FileTransferControl.TransferTask;

                        var fItem = control as CloudBox.GUI.Controls.FileTransferControl.FileTransferItem;
                        if (fItem == null)
                        {
                            fItem = new CloudBox.GUI.Controls.FileTransferControl.FileTransferItem();
                            if (matchSize)
                            {
                                fItem.Width = this.Width - fItem.Padding.Left - fItem.Padding.Right - 18;
                            }
                            flowLayoutContent.Controls.Remove(control);
                            flowLayoutContent.Controls.Add(fItem);
                            flowLayoutContent.Controls.SetChildIndex(fItem, i);
                        }
                        fItem.ResetData(transfe, imageList);
                    }
                    else if (ObjectType == Helpers.ObjectType.Complete)
                    {
                        var complete = item as CloudBox.GUI.Controls.FileTransferControl.CompleteTask;

                        var fItem = control as CloudBox.GUI.Controls.FileTransferControl.CompleteItem;
                        fItem.ResetData(complete, imageList);
                    }
                    else if (ObjectType == Helpers.ObjectType.Message)
                    {
                        var messageInfo = item as CloudBox.Helpers.MessageInfo;
                        var fItem = control as MessageItem;
                        fItem.ResetData(messageInfo);
                    }
                    else if (ObjectType == Helpers.ObjectType.Dynamics || ObjectType == Helpers.ObjectType.Permission)
                    {
                        var fItem = control as CloudBox.GUI.Controls.DynamicItemControl;
                        fItem.ResetData(item, ObjectType, imageList, i);
                    }
                    else if (ObjectType == Helpers.ObjectType.PermissionSelect || ObjectType == Helpers.ObjectType.GroupSelect)
                    {
                        UserPermissionItem newItem = null;
                        if (item is CloudBox.Helpers.PermissionObjectInfo)
                            newItem = new UserPermissionItem((CloudBox.Helpers.PermissionObjectInfo)item);
                        else if (item is CloudBox.Helpers.UserInfo)
                            newItem = new UserPermissionItem((CloudBox.Helpers.UserInfo)item);
                        if (newItem != null)
                        {
                            if (matchSize)
                            {
                                newItem.Width = this.Width - newItem.Padding.Left - newItem.Padding.Right - 3;
                            }
                            flowLayoutContent.Controls.Remove(control);
                            control.Dispose();
                            flowLayoutContent.Controls.Add(newItem);
                            flowLayoutContent.Controls.SetChildIndex(newItem, i);
                        }
                    }
                }
                else
                {
                    if (ObjectType == Helpers.ObjectType.Upload || ObjectType == Helpers.ObjectType.Download)
                    {
                        var transfe = item as CloudBox.GUI.Controls.FileTransferControl.TransferTask;
                        var fItem = new CloudBox.GUI.Controls.FileTransferControl.FileTransferItem();
                        if (matchSize)
                        {
                            fItem.Width = this.Width - fItem.Padding.Left - fItem.Padding.Right - 18;
                        }
                        fItem.ResetData(transfe, imageList);
                        flowLayoutContent.Controls.Add(fItem);
                        controls[i] = fItem;
                        controlCount++;
                    }
                    else if (ObjectType == Helpers.ObjectType.Complete)
                    {
                        var complete = item as CloudBox.GUI.Controls.FileTransferControl.CompleteTask;
                        var fItem = new CloudBox.GUI.Controls.FileTransferControl.CompleteItem();
                        if (matchSize)
                        {
                            fItem.Width = this.Width - fItem.Padding.Left - fItem.Padding.Right - 30;
                        }
                        fItem.ResetData(complete, imageList);
                        flowLayoutContent.Controls.Add(fItem);
                        controls[i] = fItem;
                        controlCount++;
                    }
                    else if (ObjectType == Helpers.ObjectType.Dynamics || ObjectType == Helpers.ObjectType.Permission)
                    {
                        var messageInfo = new CloudBox.GUI.Controls.DynamicItemControl();
                        if (matchSize)
                        {
                            messageInfo.Width = this.Width - messageInfo.Padding.Left - messageInfo.Padding.Right - 30;
                        }
                        messageInfo.ResetData(item, ObjectType, imageList, i);
                        flowLayoutContent.Controls.Add(messageInfo);

                        controls[i] = messageInfo;
                        controlCount++;
                    }
                    else if (ObjectType == Helpers.ObjectType.PermissionSelect)
                    {
                        var permissionObject = item as CloudBox.Helpers.PermissionObjectInfo;
                        if (permissionObject != null)
                        {
                            var newItem = new UserPermissionItem(permissionObject);
                            if (matchSize)
                            {
                                newItem.Width = this.Width - newItem.Padding.Left - newItem.Padding.Right - 3;
                            }
                            flowLayoutContent.Controls.Add(newItem);
                            controls[i] = newItem;
                            controlCount++;
                        }
                    }
                    else if (ObjectType == Helpers.ObjectType.GroupSelect)
                    {
                        var permissionObject = item as CloudBox.Helpers.UserInfo;
                        if (permissionObject != null)
                        {
                            var newItem = new UserPermissionItem(permissionObject);
                            if (matchSize)
                            {
                                newItem.Width = this.Width - newItem.Padding.Left - newItem.Padding.Right - 3;
                            }
                            flowLayoutContent.Controls.Add(newItem);
                            controls[i] = newItem;
                            controlCount++;
                        }
                    }
                    else if (ObjectType == Helpers.ObjectType.Message)
                    {
                        var messageInfo = item as CloudBox.Helpers.MessageInfo;
                        if (messageInfo != null)
                        {
                            var newItem = new MessageItem(messageInfo);
                            if (matchSize)
                            {
                                newItem.Width = this.Width - newItem.Padding.Left - newItem.Padding.Right - 10;
                            }
                            flowLayoutContent.Controls.Add(newItem);
                            controls[i] = newItem;
                            controlCount++;
                        }
                    }
                }
            }
            #endregion

            flowLayoutContent.ResumeLayout();//恢复布局
            SetPageViewVisible(PageCount() > 1);
            SetPreviousNextPage();

            if (isSearchView == false)  //搜索界面的时候INDEX乱掉，不能进行按键导航
            {
                flowLayoutContent.Focus(); //获取焦点
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void ContentViewInvalidate()
        {
            flowLayoutContent.Invalidate();
        }
        /// <summary>
        /// 隐藏Scorllbar
        /// </summary>
        /// <param name="v"></param>
        public void SetScrollbarVisible(bool v)
        {
            tableLayoutPanel2.ColumnStyles[1].Width = v ? 12 : 0;
        }
        /// <summary>
        /// 更新PageView
        /// </summary>
        public void SetPageViewVisible(bool v)
        {
            tableLayoutPanel1.RowStyles[1].Height = v ? 38 : 0;
        }
        /// <summary>
        /// 上一页，下一页
        /// </summary>
        private void SetPreviousNextPage()
        { 
            skinVScrollBar.Minimum = 0;
            skinVScrollBar.Maximum = flowLayoutContent.DisplayRectangle.Height;
            skinVScrollBar.LargeChange = flowLayoutContent.Height;
            skinVScrollBar.SmallChange = 15;
            skinVScrollBar.Value = Math.Abs(flowLayoutContent.AutoScrollPosition.Y);
            if (isSearchView)
            {
                string txt = (PageNo_Search + 1).ToString() + "/" + PageCount().ToString();
                if (!string.Equals(pageText.Text, txt) && !pageText.Focused)
                {
                    pageText.Text = txt;
                }

                btnPrePage.Enabled = PageNo_Search > 0;
                btnNextPage.Enabled = PageNo_Search < (PageCount() - 1);
            }
            else
            {
                string txt = (PageNo+1).ToString() + "/" + PageCount().ToString();
                if (!string.Equals(pageText.Text, txt)&&!pageText.Focused)
                {
                    pageText.Text = txt;
                }

                btnPrePage.Enabled = PageNo > 0;
                btnNextPage.Enabled = PageNo < (PageCount() - 1);
            }
        }

        private void flowLayoutContent_SizeChanged(object sender, EventArgs e)
        {
            if (matchSize)
            {
                foreach (Control c in flowLayoutContent.Controls)
                {
                    c.Width = this.Width - c.Padding.Left - c.Padding.Right - 30;
                }
                flowLayoutContent.WrapContents = false;
            }
        }
        /// <summary>
        /// 删除所有
        /// </summary>
        public void RemoveAll()
        {
            foreach (var item in new System.Collections.ArrayList(this.flowLayoutContent.Controls))
            {
                var control = item as Control;
                if (control != null)
                {
                    if (this.ObjectType == Helpers.ObjectType.Message)
                    {
                        var messageControl=control as MessageItem;
                        messageControl.RemoveAll();
                        control.Dispose();
                    }
                }
            }
        }
        private void btnNextPage_Click(object sender, EventArgs e)
        {
            if (isSearchView)
                PageNo_Search++;
            else
                PageNo++;
            flowLayoutContent.AutoScrollPosition = new System.Drawing.Point(flowLayoutContent.AutoScrollPosition.X, 0);
            UpdateView();
        }

        private void btnPrePage_Click(object sender, EventArgs e)
        {
            if (isSearchView)
                PageNo_Search--;
            else
                PageNo--;
            flowLayoutContent.AutoScrollPosition = new System.Drawing.Point(flowLayoutContent.AutoScrollPosition.X, 0);
            UpdateView();
        }

        private void pageText_Leave(object sender, EventArgs e)
        {
           pageText.Text = (PageNo+1).ToString() + "/" + PageCount().ToString();
        }

        private void pageText_Enter(object sender, EventArgs e)
        {
            pageText.Text = "";
        }

        private void pageText_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(e.KeyChar.ToString(), "^[0-9]*$"))//只能输入数字
            {
                e.Handled = true;
            }
            if (e.KeyChar == 13)
            {
                try
                {
                    int pageCount = Convert.ToInt32(pageText.Text);
                    if (pageCount <= 1)
                        pageCount = 1;
                    if (pageCount > PageCount())
                        pageCount = PageCount();
                    if (isSearchView)
                        this.PageNo_Search = pageCount - 1;
                    else
                        this.PageNo = pageCount - 1;
                    UpdateView();
                }
                catch (Exception)
                {
                }
            }
            else if (e.KeyChar == '\b')
            {
                int value = CloudBox.Utils.CommonUtils.ObjToInt32(pageText.Text);
                if (value < 10)
                {
                    pageText.Text = "";
                }
                else
                {
                    pageText.Text = (value / 10).ToString();
                }
            }
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel outpanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutContent;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private CCWin.SkinControl.SkinPanel skinPanel1;
        private System.Windows.Forms.Label btnNextPage;
        private System.Windows.Forms.Label btnPrePage;
        private System.Windows.Forms.TextBox pageText;
        private System.Windows.Forms.Label labelCount;
        private CCWin.SkinControl.SkinVScrollBar skinVScrollBar;
        private System.Windows.Forms.ImageList imageList;

    }
}
