using CloudBox.GUI.Controls.ExtendedControls;

namespace CloudBox.GUI.Dialog
{
    public partial class DlgCreateLabel : BasicDialog
    {
        public DlgCreateLabel(string labelName, string[] ids) { }
    }
}
