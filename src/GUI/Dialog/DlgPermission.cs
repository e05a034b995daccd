using CloudBox.GUI.Controls.ExtendedControls;

namespace CloudBox.GUI.Dialog
{
    public partial class DlgPermission : BasicDialog
    {
        public string FileId { get; set; }
        public string ParentPer { get; set; }
    }
}
