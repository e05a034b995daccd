using CloudBox.GUI.Controls.ExtendedControls;

namespace CloudBox.GUI.Dialog
{
    public partial class DlgShareLink : BasicDialog
    {
        public int DlgType { get; set; }
        public DlgShareLink(string[] fileIds, bool upload, bool download) { }
        public DlgShareLink(CloudBox.Helpers.ShareLinkFileInfo info, bool upload, bool download, string[] ids) { }
    }
}
