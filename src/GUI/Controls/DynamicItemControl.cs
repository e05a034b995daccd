/*
 * Paints one row of a flow list, either as a timeline entry or as a member permission line, chosen
 * by the runtime type of the stored data object. ResetData stores the data and row index, picks
 * the file icon and sets the row height. OnPaint then reads only those fields, so a row shows
 * nothing until ResetData has been called. The same control can be reused for other data by
 * calling ResetData again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CloudBox.Helpers;
using CloudBox.Properties;
using CloudBox.Utils;

namespace CloudBox.GUI.Controls
{
    /// <summary>
    /// 动态栏（FlowObjectView）中的一行。ObjectType.Dynamics：时间轴圆点、文件图标、“谁 做了什么”、文件名和时间（DynamicObjectInfo）；
    /// ObjectType.Permission：成员名称、所属部门和权限名称（PermissionObjectInfo）。
    /// </summary>
    public class DynamicItemControl : UserControl
    {
        /// <summary>
        /// Timeline dot images, chosen in turn by row index so that neighbouring rows get different
        /// dots.
        /// </summary>
        private static readonly Image[] Dots = { Resources.circle_blue, Resources.circle_green, Resources.circle_orange, Resources.circle_purple, Resources.circle_red };
        private static readonly Color TextColor = Color.FromArgb(81, 81, 81), GreyColor = Color.FromArgb(153, 153, 153);
        private object data;
        private Image icon;
        /// <summary>
        /// Row position in the list; it is used only to choose the dot image.
        /// </summary>
        private int index;

        public DynamicItemControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Font = new Font("Microsoft YaHei", 9F);
            BackColor = Color.White;
            Margin = new Padding(0);
            Size = new Size(240, 64);
        }

        /// <summary>
        /// The icon is looked up only for dynamic records with a non-empty image list. Records with
        /// fileType 0 use image 0, and any larger id is clamped to the last image, so id 40 with 30
        /// images shows image 29.
        /// </summary>
        public void ResetData(object data, ObjectType type, ImageList imageList, int index)
        {
            this.data = data;
            this.index = index;
            // Cleared first so that a reused row never keeps the icon from its previous data.
            icon = null;
            DynamicObjectInfo dynamic = data as DynamicObjectInfo;
            if (dynamic != null && imageList != null && imageList.Images.Count > 0)
            {
                int iconId = dynamic.fileType == 0 ? 0 : CommonUtils.GetFileIconId(dynamic.fileExt);
                icon = imageList.Images[Math.Min(iconId, imageList.Images.Count - 1)];
            }
            // The height comes from the type argument, not from the data: permission rows draw two
            // short text lines and no timeline.
            Height = type == ObjectType.Permission ? 40 : 64;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            DynamicObjectInfo dynamic = data as DynamicObjectInfo;
            PermissionObjectInfo permission = data as PermissionObjectInfo;
            if (dynamic != null)
            {
                // 时间轴：竖线贯穿整行，圆点颜色按行号轮换
                using (Pen line = new Pen(Color.FromArgb(225, 225, 225)))
                {
                    g.DrawLine(line, 14, 0, 14, Height);
                }
                // With five dots, row 7 uses Dots[2].
                g.DrawImage(Dots[index % Dots.Length], new Rectangle(8, 8, 12, 12));
                int left = 28;
                if (icon != null)
                {
                    g.DrawImage(icon, new Rectangle(left, 8, 24, 24));
                    left += 30;
                }
                // 动态内容可能已是整句（含操作人和文件名），缺什么补什么
                string text = dynamic.content ?? "";
                // For example, content "uploaded", sendName "A" and fileName "b.txt" give "A
                // uploaded b.txt". Content that already starts with the sender or already contains
                // the file name is not extended again.
                if (!string.IsNullOrEmpty(dynamic.sendName) && !text.StartsWith(dynamic.sendName)) text = dynamic.sendName + " " + text;
                if (!string.IsNullOrEmpty(dynamic.fileName) && !text.Contains(dynamic.fileName))
                {
                    // A rename shows the old and new names joined by an arrow; an empty or
                    // unchanged oldName shows only fileName.
                    text += " " + (string.IsNullOrEmpty(dynamic.oldName) || dynamic.oldName == dynamic.fileName ? dynamic.fileName : dynamic.oldName + " → " + dynamic.fileName);
                }
                // Up to two wrapped lines fit in the 38-pixel box above the time line. The width
                // is floored at 0 so that a narrow row never produces a negative rectangle.
                TextRenderer.DrawText(g, text, Font, new Rectangle(left, 4, Math.Max(0, Width - left - 4), 38), TextColor,
                    TextFormatFlags.Left | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                TextRenderer.DrawText(g, dynamic.cTime, Font, new Rectangle(left, 42, Math.Max(0, Width - left - 4), 20), GreyColor, flags);
            }
            else if (permission != null)
            {
                string perName = CommonUtils.ParsePerminssionToName(permission.permission);
                // The permission name is measured first so the member and department text stop
                // before the right-aligned permission column and do not run under it.
                int perWidth = TextRenderer.MeasureText(g, perName, Font).Width + 8;
                TextRenderer.DrawText(g, permission.name, Font, new Rectangle(8, 0, Math.Max(0, Width - perWidth - 12), 22), TextColor, flags | TextFormatFlags.Bottom);
                TextRenderer.DrawText(g, permission.departmentName, Font, new Rectangle(8, 20, Math.Max(0, Width - perWidth - 12), 20), GreyColor, flags);
                TextRenderer.DrawText(g, perName, Font, new Rectangle(Width - perWidth, 0, perWidth, Height), TextColor, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                using (Pen line = new Pen(Color.FromArgb(238, 238, 238)))
                {
                    g.DrawLine(line, 0, Height - 1, Width, Height - 1);
                }
            }
        }
    }
}
