using CloudBox.GUI.Controls.ExtendedControls;

namespace CloudBox.GUI.Dialog
{
    public partial class DlgSyncErrorView : BasicDialog
    {
        public DlgSyncErrorView(string cloudFoldId) { }
    }
}
