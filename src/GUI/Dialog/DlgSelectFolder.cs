using CloudBox.GUI.Controls.ExtendedControls;

namespace CloudBox.GUI.Dialog
{
    public partial class DlgSelectFolder : BasicDialog
    {
        public string CloudPath { get; set; }
        public string Permission { get; set; }
        public string SelectFileId { get; set; }
        public int SelectType { get; set; }
        public DlgSelectFolder(int selectType) { }
    }
}
