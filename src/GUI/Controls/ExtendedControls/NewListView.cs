/*
 * Draws a file list itself instead of using the default ListView rendering. In Details view the
 * column headers keep default drawing, OnDrawItem passes through, and OnDrawSubItem paints each
 * cell. In other views OnDrawItem redirects drawing into an off-screen bitmap and then copies it
 * to the screen. DrawCircle is a static helper that paints a progress ring onto any Graphics.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CloudBox.Properties;

namespace CloudBox.GUI.Controls.ExtendedControls
{
    /// <summary>
    /// 文件列表：自绘的 ListView。详细视图的行（勾选框、图标、各列文字）由本控件绘制；
    /// 图标视图交给 DrawItem 事件处理，事件拿到的是一块缓冲画布（处理者会释放它），画完后再贴回列表。
    /// </summary>
    public class NewListView : ListView
    {
        private static readonly Color SelectedColor = Color.FromArgb(0xd3, 0xe6, 0xfc);
        private static readonly Color TextColor = Color.FromArgb(81, 81, 81);
        private static readonly Image CheckOn = Resources.checkbox_on, CheckOff = Resources.checkbox;

        public NewListView()
        {
            OwnerDraw = true;
            DoubleBuffered = true;
            FullRowSelect = true;
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            // Column headers keep the standard system look.
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            if (View == View.Details)
            {
                // 详细视图的内容在 OnDrawSubItem 中绘制
                base.OnDrawItem(e);
                return;
            }
            Rectangle r = e.Bounds;
            // A Bitmap cannot be created with an empty size, so such items are skipped.
            if (r.Width <= 0 || r.Height <= 0) return;
            using (Bitmap buffer = new Bitmap(r.Width, r.Height))
            {
                Graphics g = Graphics.FromImage(buffer);
                // Shifting the origin lets handlers keep drawing at e.Bounds coordinates while
                // landing at the bitmap's top-left. For example, an item at (120, 80) draws at (0,
                // 0) of the buffer.
                g.TranslateTransform(-r.X, -r.Y);
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                // New event args wrap the buffer graphics, so DrawItem handlers draw on the bitmap
                // and never on the list's own Graphics.
                base.OnDrawItem(new DrawListViewItemEventArgs(g, e.Item, r, e.ItemIndex, e.State));
                g.Dispose();
                // The buffer is copied pixel for pixel to the item's on-screen position.
                e.Graphics.DrawImageUnscaled(buffer, r.Location);
            }
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
            ListViewItem item = e.Item;
            Rectangle r = e.Bounds;
            // 第 0 列的 Bounds 可能是整行，只画到该列的宽度
            if (e.ColumnIndex == 0 && Columns.Count > 0) r.Width = Columns[0].Width;
            Graphics g = e.Graphics;
            // 勾选即选中（列表单击时改的是勾选），勾选或选中的行用选中底色
            Color back = item.Selected || item.Checked ? SelectedColor : item.BackColor;
            using (SolidBrush brush = new SolidBrush(back)) g.FillRectangle(brush, r);
            int textLeft = r.X + 4;
            if (e.ColumnIndex == 0)
            {
                Rectangle icon = item.GetBounds(ItemBoundsPortion.Icon);
                if (CheckBoxes)
                {
                    // The 12-pixel box is centred in the space to the left of the icon. With the
                    // icon at r.X + 40 it starts at r.X + 14, and with no room it starts at r.X.
                    int boxLeft = r.X + Math.Max(0, (icon.X - r.X - 12) / 2);
                    g.DrawImage(item.Checked ? CheckOn : CheckOff, new Rectangle(boxLeft, r.Y + (r.Height - 12) / 2, 12, 12));
                }
                ImageList il = SmallImageList;
                // ImageIndex takes priority. Otherwise ImageKey is looked up in the small image
                // list, and a failed lookup gives -1, so no icon is drawn.
                int idx = item.ImageIndex >= 0 ? item.ImageIndex : (il == null ? -1 : il.Images.IndexOfKey(item.ImageKey));
                if (il != null && idx >= 0 && idx < il.Images.Count)
                {
                    // The icon is shrunk to leave 2 pixels above and below the icon area and never
                    // exceeds the list's image size. It is then centred in that area.
                    int size = Math.Min(icon.Height - 4, il.ImageSize.Height);
                    g.DrawImage(il.Images[idx], new Rectangle(icon.X + (icon.Width - size) / 2, icon.Y + (icon.Height - size) / 2, size, size));
                }
                // In column 0 the text starts after the icon; other columns keep the 4-pixel
                // inset.
                textLeft = icon.Right + 4;
            }
            Rectangle textRect = new Rectangle(textLeft, r.Y, Math.Max(0, r.Right - textLeft - 4), r.Height);
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix
                | (e.ColumnIndex == 0 ? TextFormatFlags.Left : TextFormatFlags.HorizontalCenter);
            TextRenderer.DrawText(g, e.SubItem.Text, Font, textRect, TextColor, flags);
            using (Pen line = new Pen(Color.FromArgb(238, 238, 238)))
            {
                // Each cell draws its own bottom line, and together these form the row separator.
                g.DrawLine(line, r.X, r.Bottom - 1, r.Right, r.Bottom - 1);
            }
        }

        /// <summary>
        /// 在 rect 中画一个传输进度环：灰色底环，蓝色弧线按 percent（0~100）从顶部顺时针走，中间写百分比
        /// </summary>
        public static void DrawCircle(Graphics g, int percent, Rectangle rect)
        {
            // Out-of-range values are clamped, so 130 draws a full ring and -5 draws none.
            percent = Math.Max(0, Math.Min(100, percent));
            // The caller's smoothing mode is saved here and restored at the end.
            SmoothingMode mode = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The ring is inset by 3 pixels so the 4-pixel pens are not clipped at the rectangle
            // edge.
            Rectangle ring = new Rectangle(rect.X + 3, rect.Y + 3, rect.Width - 6, rect.Height - 6);
            using (SolidBrush back = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
            using (Pen track = new Pen(Color.FromArgb(220, 220, 220), 4))
            using (Pen bar = new Pen(Color.FromArgb(45, 140, 240), 4))
            using (Font font = new Font("Microsoft YaHei", 8F))
            {
                g.FillEllipse(back, ring);
                g.DrawEllipse(track, ring);
                // An angle of -90 degrees is the top, so 25 percent sweeps 90 degrees to the
                // right-hand side. A zero sweep is skipped.
                if (percent > 0) g.DrawArc(bar, ring, -90, percent * 360f / 100);
                TextRenderer.DrawText(g, percent + "%", font, rect, Color.FromArgb(45, 140, 240),
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
            g.SmoothingMode = mode;
        }
    }
}
