/*
 * Draws one message row entirely in OnPaint: a red dot when the message is unread, the wrapped
 * content, the time on the bottom line and a light separator. ResetData swaps the MessageInfo and
 * repaints, so the same row can be reused for another message. After RemoveAll the row paints only
 * its background.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CloudBox.Helpers;
using CloudBox.Properties;

namespace CloudBox.GUI.MainFormControl
{
    /// <summary>
    /// 消息列表（FlowObjectView）中的一条消息：未读圆点（readType 0 为未读）、内容和时间。
    /// </summary>
    public class MessageItem : UserControl
    {
        private static readonly Image UnreadImage = Resources.circle_red;
        private MessageInfo info;

        public MessageItem(MessageInfo info)
        {
            // With UserPaint and double buffering, OnPaint does all the drawing, and ResizeRedraw
            // repaints the row whenever its size changes.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            Font = new Font("Microsoft YaHei", 9F);
            Margin = new Padding(0);
            Size = new Size(400, 60);
            ResetData(info);
        }

        public void ResetData(MessageInfo info)
        {
            this.info = info;
            Invalidate();
        }

        /// <summary>
        /// 列表清空时释放本行持有的数据
        /// </summary>
        public void RemoveAll()
        {
            info = null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A row cleared by RemoveAll, or built with a null info, shows only the white
            // background.
            if (info == null) return;
            Graphics g = e.Graphics;
            if (info.readType == 0) g.DrawImage(UnreadImage, new Rectangle(8, 10, 8, 8));
            // Text starts at x 22, to the right of the 8-pixel dot at x 8. At the default 400x60
            // size, the content box is 370 by 34 and the time box sits at y 38, 20 high. The width
            // is clamped at 0 for very narrow rows.
            TextRenderer.DrawText(g, info.content, Font, new Rectangle(22, 4, Math.Max(0, Width - 30), Height - 26), Color.FromArgb(81, 81, 81),
                TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            TextRenderer.DrawText(g, info.ctime, Font, new Rectangle(22, Height - 22, Math.Max(0, Width - 30), 20), Color.FromArgb(153, 153, 153),
                TextFormatFlags.Left | TextFormatFlags.SingleLine);
            using (Pen line = new Pen(Color.FromArgb(238, 238, 238)))
            {
                g.DrawLine(line, 0, Height - 1, Width, Height - 1);
            }
        }
    }
}
