using System.Windows.Forms;

namespace CloudBox.GUI.Controls
{
    public class SyncStatusControl : UserControl
    {
        public void UpdateView(int state, string text) { }
    }
}
