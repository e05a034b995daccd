using CloudBox.GUI.Controls.ExtendedControls;

namespace CloudBox.GUI.Dialog
{
    public partial class DlgProperty : BasicDialog
    {
        public DlgProperty(string fileId) { }
    }
}
