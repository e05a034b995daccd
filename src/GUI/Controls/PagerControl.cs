using System.Windows.Forms;

namespace CloudBox.GUI.Controls
{
    public class PagerControl : UserControl
    {
        public int PageIndex { get; set; }
        public int RecordCount { get; set; }
    }
}
