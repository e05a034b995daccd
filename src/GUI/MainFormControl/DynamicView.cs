using System.Windows.Forms;

namespace CloudBox.GUI.MainFormControl
{
    public class DynamicView : UserControl
    {
        public void DoWorkStart(string fileId, bool visible) { }
        public void SetPermissionBtnVisible(bool visible) { }
    }
}
