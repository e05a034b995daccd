using CloudBox.GUI.Controls.ExtendedControls;

namespace CloudBox.GUI.Dialog
{
    public partial class DlgHistoryVersion : BasicDialog
    {
        public DlgHistoryVersion(string fileId, string fileName, string permission, string fileExt) { }
    }
}
