using System.Windows.Forms;

namespace CloudBox.GUI.Controls
{
    public class DynamicItemControl : UserControl
    {
        public void ResetData(object data, CloudBox.Helpers.ObjectType type, ImageList imageList, int index) { }
    }
}
