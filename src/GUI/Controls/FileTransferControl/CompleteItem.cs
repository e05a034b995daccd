/*
 * Shows one finished transfer as a self-painted row with one embedded link. ResetData stores the
 * task, picks the file icon and shows the link only for downloads. OnPaint lays out the text using
 * the task and the link's current width, and OnSizeChanged keeps the link at the right edge.
 * Clicking the link opens Explorer with the local file selected.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CloudBox.Utils;
using log4net;

namespace CloudBox.GUI.Controls.FileTransferControl
{
    /// <summary>
    /// 传输列表“已完成”中的一行：文件图标、文件名、大小、上传/下载完成时间和说明；下载的文件可打开所在文件夹。
    /// </summary>
    public class CompleteItem : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CompleteItem));
        /// <summary>
        /// This is the only child control; whether it is visible decides how much right-hand space
        /// the painted text gets.
        /// </summary>
        private readonly LinkLabel linkOpen = new LinkLabel();
        private CompleteTask task;
        private Image icon;

        public CompleteItem()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            Font = new Font("Microsoft YaHei", 9F);
            Margin = new Padding(0);
            Size = new Size(600, 60);
            linkOpen.Text = "打开";
            linkOpen.AutoSize = true;
            linkOpen.LinkClicked += new LinkLabelLinkClickedEventHandler(linkOpen_LinkClicked);
            Controls.Add(linkOpen);
        }

        public void ResetData(CompleteTask task, ImageList imageList)
        {
            this.task = task;
            // The icon id is clamped to the last image, and a missing or empty image list leaves
            // the row without an icon.
            icon = imageList != null && imageList.Images.Count > 0
                ? imageList.Images[Math.Min(CommonUtils.GetFileIconId(task.GetFileExt()), imageList.Images.Count - 1)] : null;
            linkOpen.Visible = task.IsDownloadFile();
            Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // On every resize the link is right-aligned with a 12-pixel margin and centred
            // vertically.
            linkOpen.Location = new Point(Width - linkOpen.Width - 12, (Height - linkOpen.Height) / 2);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Nothing is painted until ResetData has supplied a task.
            if (task == null) return;
            Graphics g = e.Graphics;
            if (icon != null) g.DrawImage(icon, new Rectangle(6, (Height - 36) / 2, 36, 36));
            // A non-empty TransferInfo replaces the default completion text, and the transfer time
            // is appended after two spaces.
            string done = (string.IsNullOrEmpty(task.TransferInfo) ? (task.IsDownloadFile() ? "下载完成" : "上传完成") : task.TransferInfo) + "  " + task.TransferTime;
            // This is the right edge for the status text: 20 pixels left of the link when it is
            // visible, otherwise 12 pixels from the border.
            int right = Width - (linkOpen.Visible ? linkOpen.Width + 20 : 12);
            int doneWidth = TextRenderer.MeasureText(g, done, Font).Width;
            TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            // The file name gets the width left between x = 50 and the status text, minus an
            // 8-pixel gap. For example, width 600 with the link hidden and a 150-pixel status
            // gives 600 - 12 - 150 - 58 = 380 pixels.
            TextRenderer.DrawText(g, task.GetFileName(), Font, new Rectangle(50, 8, Math.Max(0, right - doneWidth - 58), 22), Color.FromArgb(81, 81, 81), flags);
            TextRenderer.DrawText(g, CommonUtils.CalculateFileSize(task.FileSize.ToString()), Font, new Rectangle(50, 32, 160, 20), Color.FromArgb(153, 153, 153), flags);
            TextRenderer.DrawText(g, done, Font, new Rectangle(right - doneWidth, 0, doneWidth, Height), Color.FromArgb(102, 102, 102),
                TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            using (Pen line = new Pen(Color.FromArgb(238, 238, 238)))
            {
                g.DrawLine(line, 0, Height - 1, Width, Height - 1);
            }
        }

        private void linkOpen_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // 只在本地文件还在时打开其所在文件夹
                if (task != null && File.Exists(task.FileName))
                {
                    // The /select switch opens the folder with the file highlighted, and the path
                    // is quoted so that spaces in it survive.
                    System.Diagnostics.Process.Start("Explorer.exe", "/select, \"" + task.FileName + "\"");
                }
            }
            catch (Exception ex)
            {
                // A failure to start Explorer is logged at Info level and otherwise ignored.
                log.Info(ex.Message, ex);
            }
        }
    }
}
