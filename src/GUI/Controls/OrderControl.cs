using System.Windows.Forms;

namespace CloudBox.GUI.Controls
{
    public class OrderControl : UserControl
    {
        public string HeadText { get; set; }
        public string SortField { get; set; }
        public int OrderState { get; set; }
    }
}
