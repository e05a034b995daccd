/*
 * Draws paging buttons for a list and turns clicks into page requests. Setting PageSize,
 * RecordCount or PageIndex clamps the value and rebuilds every button from scratch inside an
 * auto-sized flow panel. The panel is then centred in the control, and a resize only re-centres
 * it. A click posts the target page through CloudBoxHelper and does not change PageIndex itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CloudBox.Helpers;

namespace CloudBox.GUI.Controls
{
    /// <summary>
    /// 文件列表的分页条：共 N 条、上一页、页码、下一页。RecordCount 和 PageIndex（从 1 开始）由列表设置；
    /// 换页时发 eFileOpt.PageTurnTo 消息（参数为目标页码），列表按该页重新加载后再把页码设回来。
    /// </summary>
    public class PagerControl : UserControl
    {
        private readonly FlowLayoutPanel flow = new FlowLayoutPanel();
        private int recordCount;
        private int pageIndex = 1;
        /// <summary>
        /// PageCount divides by this value, so the setter keeps it at 1 or more.
        /// </summary>
        private int pageSize = 100;

        public PagerControl()
        {
            Font = new Font("Microsoft YaHei", 9F);
            BackColor = Color.White;
            Size = new Size(600, 40);
            flow.AutoSize = true;
            flow.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flow.WrapContents = false;
            flow.Margin = new Padding(0);
            Controls.Add(flow);
            BuildButtons();
        }

        /// <summary>
        /// 每页条数（与列表请求的条数一致）
        /// </summary>
        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = Math.Max(1, value); BuildButtons(); }
        }

        public int RecordCount
        {
            get { return recordCount; }
            set { recordCount = Math.Max(0, value); BuildButtons(); }
        }

        public int PageIndex
        {
            get { return pageIndex; }
            set { pageIndex = Math.Max(1, value); BuildButtons(); }
        }

        public int PageCount
        {
            // Ceiling division with at least one page: 0 records gives 1 page, and 250 records at
            // 100 per page gives 3.
            get { return Math.Max(1, (recordCount + pageSize - 1) / pageSize); }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            CenterButtons();
        }

        private void BuildButtons()
        {
            // PageIndex is not limited by the page count, so the current page is capped here;
            // index 9 with 3 pages renders page 3 as current.
            int count = PageCount, current = Math.Min(pageIndex, count);
            flow.SuspendLayout();
            // Old buttons are disposed before clearing, so each rebuild releases them instead of
            // only detaching them.
            foreach (Control c in flow.Controls) c.Dispose();
            flow.Controls.Clear();
            flow.Controls.Add(new Label { Text = "共" + recordCount + "条", AutoSize = true, Margin = new Padding(0, 8, 10, 0), ForeColor = Color.FromArgb(102, 102, 102) });
            flow.Controls.Add(NewButton("上一页", current - 1, current > 1));
            // 页码最多显示 7 个：首页、末页和当前页前后各两页，中间以省略号隔开
            int from = Math.Max(2, current - 2), to = Math.Min(count - 1, current + 2);
            flow.Controls.Add(NewButton("1", 1, current != 1));
            if (from > 2) flow.Controls.Add(new Label { Text = "…", AutoSize = true, Margin = new Padding(0, 8, 0, 0) });
            for (int i = from; i <= to; i++) flow.Controls.Add(NewButton(i.ToString(), i, i != current));
            if (to < count - 1) flow.Controls.Add(new Label { Text = "…", AutoSize = true, Margin = new Padding(0, 8, 0, 0) });
            // Page 1 is always added, so the last page is added only when there are at least two
            // pages.
            if (count > 1) flow.Controls.Add(NewButton(count.ToString(), count, current != count));
            flow.Controls.Add(NewButton("下一页", current + 1, current < count));
            flow.ResumeLayout(true);
            CenterButtons();
        }

        private Button NewButton(string text, int page, bool enabled)
        {
            // A disabled button whose text is its own page number is the current page. It stays
            // enabled and highlighted, while a disabled previous or next button stays greyed out.
            bool isCurrent = !enabled && text == page.ToString();
            Button btn = new Button
            {
                Text = text,
                Tag = page,
                Enabled = enabled || isCurrent,
                AutoSize = true,
                MinimumSize = new Size(30, 26),
                Height = 26,
                Margin = new Padding(2, 4, 2, 0),
                FlatStyle = FlatStyle.Flat,
                Cursor = Cursors.Hand,
                BackColor = isCurrent ? Color.FromArgb(45, 140, 240) : Color.White,
                ForeColor = isCurrent ? Color.White : Color.FromArgb(81, 81, 81)
            };
            btn.FlatAppearance.BorderColor = Color.FromArgb(220, 220, 220);
            btn.Click += new EventHandler(PageButton_Click);
            return btn;
        }

        private void PageButton_Click(object sender, EventArgs e)
        {
            int page = (int)((Control)sender).Tag;
            // Targets outside 1..PageCount and the current page are ignored, and PageIndex is not
            // changed here.
            if (page >= 1 && page <= PageCount && page != pageIndex)
            {
                CloudBoxHelper.SendFileOptMsg(page, eFileOpt.PageTurnTo);
            }
        }

        private void CenterButtons()
        {
            // The panel is centred, and it is pinned to the top-left when it is larger than the
            // control.
            flow.Location = new Point(Math.Max(0, (Width - flow.Width) / 2), Math.Max(0, (Height - flow.Height) / 2));
        }
    }
}
