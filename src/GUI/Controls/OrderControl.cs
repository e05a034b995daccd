/*
 * Draws a sortable column heading: the title and, when sorted, a small triangle, centred together
 * in the control. Setting any of the three properties repaints. SortField only switches the cursor
 * between hand and default, and clicks are left to the owning list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CloudBox.GUI.Controls
{
    /// <summary>
    /// 列表的排序表头：显示标题和排序箭头。OrderState 0 未排序、1 降序、2 升序；
    /// 单击只引发 Click，由列表切换状态并重新加载。SortField 为空时不可排序。
    /// </summary>
    public class OrderControl : UserControl
    {
        private string headText = "";
        private string sortField = "";
        private int orderState;

        public OrderControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Font = new Font("Microsoft YaHei", 9F);
            ForeColor = Color.FromArgb(102, 102, 102);
            Size = new Size(100, 26);
        }

        public string HeadText
        {
            get { return headText; }
            // Null becomes empty, so measuring and drawing never receive null.
            set { headText = value ?? ""; Invalidate(); }
        }

        public string SortField
        {
            get { return sortField; }
            set { sortField = value ?? ""; Cursor = string.IsNullOrEmpty(sortField) ? Cursors.Default : Cursors.Hand; Invalidate(); }
        }

        public int OrderState
        {
            get { return orderState; }
            set { orderState = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Size textSize = TextRenderer.MeasureText(e.Graphics, headText, Font);
            // Twelve pixels are reserved for the arrow only when sorted, so an unsorted title is
            // centred on its own.
            int arrowSpace = orderState == 0 ? 0 : 12;
            // With width 100, text 40 and an arrow, the pair starts at (100 - 40 - 12) / 2 = 24;
            // text wider than the control starts at 0.
            int left = Math.Max(0, (Width - textSize.Width - arrowSpace) / 2);
            TextRenderer.DrawText(e.Graphics, headText, Font, new Rectangle(left, 0, Width - left, Height), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            if (orderState == 0) return;
            // The arrow sits 3 pixels after the text but is pulled back so its 8-pixel width stays
            // inside the control. y is the vertical middle, and any state other than 0 or 1 draws
            // the upward triangle.
            int x = Math.Min(Width - 9, left + textSize.Width + 3), y = Height / 2;
            // 1 降序画向下的三角，2 升序画向上的三角
            Point[] arrow = orderState == 1
                ? new[] { new Point(x, y - 2), new Point(x + 8, y - 2), new Point(x + 4, y + 3) }
                : new[] { new Point(x, y + 2), new Point(x + 8, y + 2), new Point(x + 4, y - 3) };
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(45, 140, 240)))
            {
                e.Graphics.FillPolygon(brush, arrow);
            }
        }
    }
}
