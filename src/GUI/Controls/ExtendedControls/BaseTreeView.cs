/*
 * An owner-drawn WinForms TreeView that paints every node itself: a background for the selected,
 * hot or normal state, an expand glyph, an optional checkbox image, a node image and
 * ellipsis-trimmed text. Brushes, the font and the image width are created or measured on first
 * paint and then cached, so later color property changes don't reach brushes that already exist. A
 * click selects the node, tests a checkbox strip to cascade check state down to children and up to
 * parents, and tests a right-edge icon on parent nodes to raise ActionIconItemClick. Mouse
 * movement tracks the hovered node and shows or hides a tooltip over that icon.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CloudBox.Properties;
using System.ComponentModel;

namespace CloudBox.GUI.Controls.ExtendedControls
{
    /// <summary>
    /// 左侧树形菜单
    /// 筛选小图标：显示父节点的内容，鼠标悬停变成透明显示，鼠标移出回复绘制状态
    /// 显示/隐藏处理
    /// </summary>
    public class BaseTreeView : TreeView
    {
        /// <summary>
        /// These are plain field-backed designer properties; setting one doesn't invalidate the
        /// control.
        /// </summary>
        [Description("字体颜色")]
        [Category("BaseTreeView")]
        public System.Drawing.Color DrawTextColor
        {
            get { return this.drawTextColor; }
            set { this.drawTextColor = value; }
        }
        /// <summary>
        /// This hides the inherited Control.BackColor; OnDrawNode fills unselected, non-hot rows
        /// with this value.
        /// </summary>
        [Description("背景颜色")]
        [Category("BaseTreeView")]
        public System.Drawing.Color BackColor
        {
            get { return this.backColor; }
            set { this.backColor = value; }
        }
        [Description("选中颜色")]
        [Category("BaseTreeView")]
        public System.Drawing.Color SelectColor
        {
            get { return this.selectColor; }
            set { this.selectColor = value; }
        }
        [Description("高亮颜色")]
        [Category("BaseTreeView")]
        public System.Drawing.Color HighlightColor
        {
            get { return this.highlightColor; }
            set { this.highlightColor = value; }
        }
        /// <summary>
        /// When true, hovered parent nodes get a search icon at the right edge, their text is
        /// clipped to leave room for it, and mouse moves and clicks are tested against it.
        /// </summary>
        [Description("右侧是否绘制操作图标")]
        [Category("BaseTreeView")]
        public bool DrawActionIcon
        {
            get { return this.drawActionIcon; }
            set { this.drawActionIcon = value; }
        }
       
        /// <summary>
        /// 通知容器优化双缓冲绘制
        /// </summary>
        public ContainerControl ParentView
        {
            // ShowToolTip only starts its delay thread while this is non-null.
            get { return this.parentView; }
            set { this.parentView = value; }
        }
        
        [Description("是否自动勾选子节点")]
        [Category("BaseTreeView")]
        public bool IsCheckChildrenNode
        {
            // When false, OnMouseClick never calls ClickCheckBox, so no cascade to children or
            // parents happens.
            get { return this.isCheckChildrenNode; }
            set { this.isCheckChildrenNode = value; }
        }
        private Color drawTextColor = Color.FromArgb(81,81,81);
        private Color backColor = Color.White;
        private Color selectColor = Color.LightCyan;
        private Color highlightColor = Color.LightBlue;
        private bool isCheckChildrenNode = true;
        private bool drawActionIcon = false;
        /// <summary>
        /// Zero means not yet measured. OnDrawNode sets it once from ImageList.ImageSize.Width, and
        /// it shifts the glyph, checkbox and image to the left of the node bounds.
        /// </summary>
        private int imageWidth = 0;
        //窗体容器
        private ContainerControl parentView;
        /// <summary>
        /// OnDrawNode sets centered alignment, ellipsis trimming and NoWrap on this before drawing
        /// any text.
        /// </summary>
        private StringFormat stringFormat = StringFormat.GenericTypographic;

        private const int TVS_NOTOOLTIPS = 0x0080;  // 禁止 Winform 自动绘制提示框，避免鼠标悬停后绘制默认提示框

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Read when the window handle is created, so the no-tooltips style applies from creation
        /// and leaves tooltips to the custom ToolTip below.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style |= TVS_NOTOOLTIPS;
                
                return cp;
            }
        }   
        
        public BaseTreeView()
        {
            InitializeComponent();
            this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            // OwnerDrawAll hands all node painting to OnDrawNode. HotTracking is what sets
            // TreeNodeStates.Hot, which drives the hover highlight and the action icon.
            DrawMode = TreeViewDrawMode.OwnerDrawAll;
            FullRowSelect = true;
            HotTracking = true;
            ShowLines = true;
            
        }
        
        /// <summary>
        /// 判断是否父节点
        /// </summary>
        /// <param name="tn"></param>
        /// <returns></returns>
        private bool IsParentNode(TreeNode tn)
        {
            // Counts direct children only, so any node with at least one child is a parent.
            return tn.GetNodeCount(false) > 0;
        }
        //条目相关变量
        private Brush selectbrush, highlightbrush, normalbrush;
        private Font foreFont;
        private Brush drawTextBrush;
        //鼠标当前位置条目
        private TreeNode currentNode = null;
        /// <summary>
        /// 编写绘制函数效果图
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            // Nodes that are scrolled or collapsed out of view are skipped.
            if (!e.Node.IsVisible)
            {
                return;
            }
            //构建画笔
            if (selectbrush == null)
            {
                // Created once and reused on every later paint; normalbrush takes this control's
                // own BackColor property.
                selectbrush = new SolidBrush(selectColor);
            }
            if (highlightbrush == null)
            {
                highlightbrush = new SolidBrush(highlightColor);
            }
            if (normalbrush == null)
            {
                normalbrush = new SolidBrush(BackColor);
            }
            if (foreFont == null)
            {
                foreFont = new Font(this.Font, FontStyle.Regular);
            }
            if (drawTextBrush == null)
            {
                drawTextBrush = new SolidBrush(drawTextColor);
            }
            // Measured only while it is still zero, so replacing the ImageList with a different
            // image size later doesn't update it.
            if (imageWidth == 0 && ImageList != null && !ImageList.Images.Empty)
            {
                imageWidth = this.ImageList.ImageSize.Width;
            }
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;//显示省略号
            stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
            
            // Selection wins over hover, so a selected node under the mouse keeps the select
            // color.
            if (e.Node.IsSelected)
            {
                e.Graphics.FillRectangle(selectbrush, e.Bounds);
            }
            else if ((e.State & TreeNodeStates.Hot) != 0)
            {
                e.Graphics.FillRectangle(highlightbrush, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(normalbrush, e.Bounds);
            }
            //绘制节点文本
            Rectangle rect = e.Node.Bounds;
            // Checkbox mode puts the glyph 30 px plus imageWidth left of the text and the checkbox
            // 15 px plus imageWidth left. With imageWidth 16 and rect.X 60, that gives glyph x 14,
            // checkbox x 29 and image x 44.
            if (this.CheckBoxes)
            {
                //绘制节点文本前的折叠按钮 minus
                if (e.Node.IsExpanded)  //展开状态
                {
                    e.Graphics.DrawImage(Resources.tree_NodeExpend, rect.X - 30 - imageWidth, rect.Y + 12);
                }
                else if (!e.Node.IsExpanded && e.Node.Nodes.Count > 0)  //折叠状态
                {
                    // The collapsed glyph is only drawn for nodes with children, so leaves get no
                    // glyph.
                    e.Graphics.DrawImage(Resources.tree_NodeCollaps, rect.X - 30 - imageWidth, rect.Y + 10);
                }

                //绘制checkbox，只有当前节点和根目录节点绘制
                if (e.Node.Checked)
                {
                    e.Graphics.DrawImage(Resources.smallCheck_on, rect.Left - 15 - imageWidth, rect.Top + 9);
                }
                else
                {
                    e.Graphics.DrawImage(Resources.smallCheck, rect.Left - 15 - imageWidth, rect.Top + 9);
                }
                //绘制图片
                if (e.Node.IsVisible)
                {
                    Image img = null;
                    // A non-negative ImageIndex takes precedence, and an out-of-range index gives
                    // no image. ImageKey is only consulted when the index is negative.
                    if (e.Node.ImageIndex >= 0)
                    {
                        if (ImageList != null && ImageList.Images.Count > e.Node.ImageIndex)
                        {
                            img = ImageList.Images[e.Node.ImageIndex];
                        }
                    }
                    else if (!string.IsNullOrEmpty(e.Node.ImageKey) && ImageList != null)
                    {
                        img = ImageList.Images[e.Node.ImageKey];
                    }

                    if (img != null)
                    {
                        e.Graphics.DrawImage(img, rect.Left - imageWidth, rect.Top + 7, imageWidth, imageWidth);
                    }
                }
                
                //绘制文字
                if (rect.Left >= 20 && rect.Width > 0)
                {

                    // Text is only drawn when rect.Left is at least 20 and the width is positive.
                    // With the icon shown and Width 200, right is 159 and the limit is 154, so
                    // text at Left 60 that would reach 180 is drawn 94 px wide.
                    if (DrawActionIcon && (e.State & TreeNodeStates.Hot) != 0 && IsParentNode(e.Node))
                    {
                        //根据图标宽度动态绘制
                        int right = this.Width - 41;
                        if (rect.Right > right - 5)
                        {
                            e.Graphics.DrawString(e.Node.Text, foreFont, drawTextBrush, new System.Drawing.Rectangle(rect.Left, rect.Top, right - 5 - rect.Left, rect.Height), stringFormat);
                        }
                        else
                        {
                            e.Graphics.DrawString(e.Node.Text, foreFont, drawTextBrush, (RectangleF)rect, stringFormat);
                        }
                    }
                    else
                    {
                        e.Graphics.DrawString(e.Node.Text, foreFont, drawTextBrush, (RectangleF)rect,stringFormat);
                    }
                    
                }
                // This tests the control's own ImageIndex, not the node's; when it is 1, a 14×14
                // edit icon is drawn 20 px after each node's text in checkbox mode.
                if (this.ImageIndex == 1)//自定义编辑图片
                {
                    e.Graphics.DrawImage(Resources.edit, rect.X + rect.Width + 20, rect.Y + 8, 14, 14);
                }



            }
            else//筛选控件中的图标和文本
            {
                //绘制节点文本前的折叠按钮 minus
                if (e.Node.IsExpanded)  //展开状态
                {
                    // Filter mode has no checkbox, so the glyph sits only 12 px plus imageWidth
                    // left of the text.
                    e.Graphics.DrawImage(Resources.tree_NodeExpend, rect.X - 12 - imageWidth, rect.Y + 8);
                }
                else if (!e.Node.IsExpanded && e.Node.Nodes.Count > 0)  //折叠状态
                {
                    e.Graphics.DrawImage(Resources.tree_NodeCollaps, rect.X - 12 - imageWidth, rect.Y + 8);
                }

                //绘制图片
                if (e.Node.IsVisible)
                {
                    Image img = null;
                    if (e.Node.ImageIndex >= 0)
                    {
                        if (ImageList != null && ImageList.Images.Count > e.Node.ImageIndex)
                        {
                            img = ImageList.Images[e.Node.ImageIndex];
                        }
                    }
                    else if (!string.IsNullOrEmpty(e.Node.ImageKey) && ImageList != null)
                    {
                        img = ImageList.Images[e.Node.ImageKey];
                    }

                    if (img != null)
                    {
                        e.Graphics.DrawImage(img, rect.Left - imageWidth, rect.Top + 5, imageWidth, imageWidth);
                    }
                }
                //绘制文字
                if (rect.Left >= 20 && rect.Width > 0)
                {

                    if (DrawActionIcon && (e.State & TreeNodeStates.Hot) != 0 && IsParentNode(e.Node))
                    {
                        //根据图标宽度动态绘制
                        int right = this.Width - 41;
                        if (rect.Right > right - 5)
                        {
                            e.Graphics.DrawString(e.Node.Text, foreFont, drawTextBrush, new System.Drawing.Rectangle(rect.Left, rect.Top, right - 5 - rect.Left, rect.Height), stringFormat);
                        }
                        else
                        {
                            e.Graphics.DrawString(e.Node.Text, foreFont, drawTextBrush, (RectangleF)rect, stringFormat);
                        }
                    }
                    else
                    {
                        e.Graphics.DrawString(e.Node.Text, foreFont, drawTextBrush, (RectangleF)rect, stringFormat);
                    }

                }
            }
            
            //鼠标绘制
            if (DrawActionIcon && (e.State & TreeNodeStates.Hot) != 0 && IsParentNode(e.Node))
            {
                // The icon is drawn at Width - iconWidth - 25, square at its own width. The click
                // box is a fixed 16 px at Width - 41, and the two match for a 16 px icon (200 - 16
                // - 25 = 159).
                int iconWidth = Resources.search.Width;
                //绘制图片
                e.Graphics.DrawImage(Resources.search, this.Width - iconWidth - 25, rect.Top + 7, iconWidth, iconWidth);

            }
            
        }

        //侦听鼠标双击
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
        }
        //单击
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // The node is selected on any click in its row, before the checkbox or icon hit tests.
            TreeNode node = this.GetNodeAt(e.Location);
            if (node != null)
            {
                this.SelectedNode = node;
                //选中CheckBox后， 变更节点及上下级节点状态
                if (CheckBoxes)
                {

                    //点击checkbox后，获取绘制当前完整行区域
                    Rectangle rect;
                    // The checkbox strip is 15 px wide and ends imageWidth left of the node
                    // bounds, matching where it is drawn. With Left 60 and imageWidth 16, it
                    // covers x 29 to 43.
                    if (this.ImageList == null || this.ImageList.Images.Empty)
                    {
                        rect = new Rectangle(node.Bounds.Left - 15, node.Bounds.Top, 15, this.ItemHeight);
                    }
                    else
                    {
                        rect = new Rectangle(node.Bounds.Left - 15 - imageWidth, node.Bounds.Top, 15, this.ItemHeight);
                    }
                    if (rect.Contains(e.Location) && isCheckChildrenNode)
                    {
                        ClickCheckBox(node);
                    }
                }
                if (drawActionIcon && IsParentNode(node))
                {
                    //显示父节点的子内容
                    Rectangle star = new Rectangle(this.Width - 41, currentNode.Bounds.Y + 5, 16, 16);
                    if (star.Contains(e.Location))
                    {
                        // The tooltip is hidden before the event is raised, so it doesn't linger
                        // while handlers show or hide child nodes.
                        HideToolTip();

                        //包括隐藏和显示子节点

                        OnActionIconItemClick(EventArgs.Empty);
                    }
                }
                

            }
            base.OnMouseClick(e);
        }

        //鼠标点击后   checkBox选择状态变更处理
        private void ClickCheckBox(TreeNode node)
        {
            // This reads node.Checked as it stands at click time and doesn't toggle it. Unchecking
            // clears all descendants, then every ancestor up to the root, and then clears the
            // descendants again.
            if (node.Checked)
            {
                //所有子节点设置为true
                if (node.Nodes.Count > 0)
                {
                    this.SetCheckAllChildrenNodes(node.Nodes, true);
                }
            }
            else
            {
                //取消选中当前节点下的所有子节点
                if (node.Nodes.Count > 0)
                {
                    this.CheckFalseAllNodes(node.Nodes);
                }

                //判断有无父节点，有则取消所有父节点
                if (node.Parent != null)
                {
                    this.CheckFalsePNode(node.Parent);
                }

                //当前节点未选中，则所有子节点取消选中
                if (node.Nodes.Count > 0)
                {
                    this.SetCheckAllChildrenNodes(node.Nodes, false);
                }
            }
            //当前节点的父节点状态改变，用于改变同级的已选择状态
            //注意：递归调用只沿着存在子子关系的联动，此处的改变状态只有子->父节点的同级之间的影响无法涉及
            //      因此，需要当前点击的节点状态一并影响同级节点
            bool parentChecked = true;
            // The immediate parent is set checked only if all of its children are checked. For
            // example, three checked siblings give true, and one unchecked sibling gives false.
            // Nothing further up is recomputed.
            if (node.Parent != null)
            {
                for (int i = 0; i < node.Parent.Nodes.Count; i++)
                {
                    if (node.Parent.Nodes[i].Checked == false)
                    {
                        parentChecked = false;
                    }
                }
                node.Parent.Checked = parentChecked;

            }

        }

        //设置所有子节点为选中/未选中状态
        private void SetCheckAllChildrenNodes(TreeNodeCollection nodes, bool isCheck)
        {
            // Recurses once per tree level, setting every descendant to the same value.
            foreach (TreeNode node in nodes)
            {
                node.Checked = isCheck;
                if (node.Nodes.Count > 0)
                {
                    this.SetCheckAllChildrenNodes(node.Nodes, isCheck);
                }
            }
        }

        //取消所有子节点选中状态
        private void CheckFalseAllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = false;
                if (node.Nodes.Count > 0)
                {
                    this.CheckFalseAllNodes(node.Nodes);
                }
            }
        }

        //取消父节点状态菜蔬框
        private void CheckFalsePNode(TreeNode node)
        {
            // Clears this node and then each ancestor in turn up to the root.
            node.Checked = false;
            if (node.Parent != null)
            {
                this.CheckFalsePNode(node.Parent);
            }
        }

        //启用鼠标悬停效果
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The base handler runs first, so MouseMove subscribers fire before the hover
            // processing here.
            base.OnMouseMove(e);
            TreeNode hoverNode = this.GetNodeAt(e.Location);
            // This is a reference comparison, so it only updates when the pointer moves onto a
            // different node object or off all nodes.
            if ((object)currentNode != (object)hoverNode)
            {
                currentNode = hoverNode;
            }
            if (drawActionIcon)
            {
                //显示父节点的子内容
                if (drawActionIcon && hoverNode != null)
                {
                    // This uses the same 16×16 box at Width - 41 as the click test. The tooltip
                    // point is 30 px left of the cursor and 3 px below the node.
                    Rectangle rect1 = new Rectangle(this.Width - 41, hoverNode.Bounds.Y + 5, 16, 16);
                    if (rect1.Contains(e.Location))
                    {
                        this.ShowToolTip("筛选该部门已选择人员", new Point(e.Location.X - 30, hoverNode.Bounds.Bottom + 3), 3000);
                    }
                    else
                    {
                        this.HideToolTip();
                    }
                }

            }

            
        }

        //鼠标移出后设置参数
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            
        }

        /// <summary>
        /// A unique key for storing handlers in the Component.Events list.
        /// </summary>
        private static readonly object EventActionIconItemClick = new object();
        public event EventHandler ActionIconItemClick
        {
            add
            {
                this.Events.AddHandler(EventActionIconItemClick, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventActionIconItemClick, value);
            }
        }
        /// <summary>
        /// Public and virtual, so it can be raised from outside or overridden; it does nothing when
        /// no handler is attached.
        /// </summary>
        public virtual void OnActionIconItemClick(EventArgs e)
        {
            EventHandler handler = (EventHandler)this.Events[EventActionIconItemClick];
            if (handler != null)
            {
                handler(this, e);
            }
        }
        //提示信息
        private ToolTip tipInfo;
        //判断是否显示
        private bool isShow = false;
        //鼠标位置
        private Point popPoint;
        //搜索显示信息
        private void ShowToolTip(string text, Point point, int duration)
        {
            System.Threading.ThreadStart ts = null;
            if (this.tipInfo == null)
            {
                tipInfo = new ToolTip();
                tipInfo.IsBalloon = false;
                tipInfo.ToolTipIcon = ToolTipIcon.None;
                
            }
            
            //如果不存在，则显示
            if (!this.isShow && this.parentView != null)
            {
                // isShow is set before the thread starts, so repeated moves over the icon don't
                // start more threads until HideToolTip resets it.
                this.isShow = true;
                this.popPoint = point;
                //使用线程延迟显示
                if (ts == null)
                {
                    ts = delegate()
                    {
                        this.ShowTooltipDaley(text, point, duration);
                    };
                }
                // Each show starts a new thread that runs ShowTooltipDaley.
                Thread t = new Thread(ts);
                t.Start();
            }
        }
        /// <summary>
        /// 线程加载tooltip
        /// </summary>
        /// <param name="text"></param>
        /// <param name="point"></param>
        /// <param name="duration"></param>
        private void ShowTooltipDaley(string text, Point point, int duration)
        {
            // Runs on the worker thread, waits 1500 ms and ignores any exception.
            try
            {
                Thread.Sleep(1500);//等待1500毫秒
            }
            catch (Exception)
            {
            }
        }
        private void HideToolTip()
        {
            // isShow is reset even when no tooltip exists, which lets the next ShowToolTip call
            // start again.
            if (isShow && tipInfo != null)
            {
                this.tipInfo.Hide(this);
            }
            isShow = false;
        }
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container before the base control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        
        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所必需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
