/*
 * Shows a sync-state icon and a line of text, centred together in a strip with a thin grey line
 * along its top. UpdateView picks the icon from the state number and sets the text, re-posting
 * itself onto the UI thread when called from another thread. Each text change and each resize
 * re-centres the pair through LayoutParts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CloudBox.Properties;

namespace CloudBox.GUI.Controls
{
    /// <summary>
    /// 同步列表底部的同步状态栏：状态图标和说明文字。
    /// state 与 eFileOpt.UpdateSyncStatus 消息的第一个参数一致：0 同步中（分析、传输），1 已暂停，2 同步完成。
    /// </summary>
    public class SyncStatusControl : UserControl
    {
        /// <summary>
        /// The three images are static, so every instance of the control shares them.
        /// </summary>
        private static readonly Image SyncingImage = Resources.transferdoing, PausedImage = Resources.TransPause, DoneImage = Resources.syncComplete;
        private readonly PictureBox picState = new PictureBox();
        private readonly Label labelText = new Label();

        public SyncStatusControl()
        {
            BackColor = Color.FromArgb(247, 250, 253);
            Size = new Size(600, 72);
            picState.Size = new Size(16, 16);
            picState.SizeMode = PictureBoxSizeMode.CenterImage;
            labelText.AutoSize = true;
            labelText.Font = new Font("Microsoft YaHei", 9F);
            labelText.ForeColor = Color.FromArgb(81, 81, 81);
            Controls.Add(picState);
            Controls.Add(labelText);
            LayoutParts();
        }

        /// <summary>
        /// 更新状态；可在同步线程中调用
        /// </summary>
        public void UpdateView(int state, string text)
        {
            // Updates that arrive after the control has been disposed are dropped.
            if (IsDisposed) return;
            // BeginInvoke needs a window handle, so the call is re-posted only once the handle
            // exists; it queues the same call on the UI thread and returns without waiting.
            if (InvokeRequired && IsHandleCreated)
            {
                BeginInvoke(new Action<int, string>(UpdateView), state, text);
                return;
            }
            // Any state other than 1 or 2, including 0, shows the syncing image.
            picState.Image = state == 1 ? PausedImage : (state == 2 ? DoneImage : SyncingImage);
            labelText.Text = text ?? "";
            // labelText is AutoSize, so its width follows the text and the pair has to be
            // re-centred.
            LayoutParts();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutParts();
        }

        private void LayoutParts()
        {
            // Example: Width 600, icon 16, gap 6 and label 100 give total 122 and left (600 - 122)
            // / 2 = 239, with the label at 261. When the pair is wider than the control, left
            // stays at 4.
            int total = picState.Width + 6 + labelText.Width;
            int left = Math.Max(4, (Width - total) / 2);
            picState.Location = new Point(left, (Height - picState.Height) / 2);
            labelText.Location = new Point(left + picState.Width + 6, (Height - labelText.Height) / 2);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen line = new Pen(Color.FromArgb(230, 230, 230)))
            {
                e.Graphics.DrawLine(line, 0, 0, Width, 0);
            }
        }
    }
}
