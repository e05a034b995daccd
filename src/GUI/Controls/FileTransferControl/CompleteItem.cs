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
        private readonly PictureBox picIcon = new PictureBox();
        private readonly Label labelName = new Label();
        private readonly Label labelSize = new Label();
        private readonly Label labelInfo = new Label();
        private readonly LinkLabel linkOpen = new LinkLabel();
        private CompleteTask task;

        public CompleteItem()
        {
            BackColor = Color.White;
            Font = new Font("Microsoft YaHei", 9F);
            Margin = new Padding(0);
            Size = new Size(926, 60);
            picIcon.Size = new Size(37, 37);
            picIcon.Location = new Point(4, 12);
            picIcon.SizeMode = PictureBoxSizeMode.Zoom;
            labelName.Location = new Point(48, 8);
            labelName.Size = new Size(420, 22);
            labelName.AutoEllipsis = true;
            labelName.ForeColor = Color.FromArgb(81, 81, 81);
            labelName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelSize.Location = new Point(48, 32);
            labelSize.Size = new Size(120, 20);
            labelSize.ForeColor = Color.FromArgb(153, 153, 153);
            labelInfo.Location = new Point(Width - 330, 20);
            labelInfo.Size = new Size(260, 20);
            labelInfo.TextAlign = ContentAlignment.MiddleRight;
            labelInfo.AutoEllipsis = true;
            labelInfo.ForeColor = Color.FromArgb(102, 102, 102);
            labelInfo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            linkOpen.Text = "打开";
            linkOpen.AutoSize = true;
            linkOpen.Location = new Point(Width - 56, 21);
            linkOpen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            linkOpen.LinkClicked += new LinkLabelLinkClickedEventHandler(linkOpen_LinkClicked);
            Controls.AddRange(new Control[] { picIcon, labelName, labelSize, labelInfo, linkOpen });
        }

        public void ResetData(CompleteTask task, ImageList imageList)
        {
            this.task = task;
            if (imageList != null && imageList.Images.Count > 0)
            {
                picIcon.Image = imageList.Images[Math.Min(CommonUtils.GetFileIconId(task.GetFileExt()), imageList.Images.Count - 1)];
            }
            labelName.Text = task.GetFileName();
            labelSize.Text = CommonUtils.CalculateFileSize(task.FileSize.ToString());
            string done = task.IsDownloadFile() ? "下载完成" : "上传完成";
            labelInfo.Text = string.IsNullOrEmpty(task.TransferInfo) ? done + "  " + task.TransferTime : task.TransferInfo + "  " + task.TransferTime;
            linkOpen.Visible = task.IsDownloadFile();
        }

        private void linkOpen_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // 只在本地文件还在时打开其所在文件夹
                if (task != null && File.Exists(task.FileName))
                {
                    System.Diagnostics.Process.Start("Explorer.exe", "/select, \"" + task.FileName + "\"");
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.Message, ex);
            }
        }
    }
}
