using CloudBox.GUI.Controls.ExtendedControls;

namespace CloudBox.GUI.Dialog
{
    public partial class DlgCreateTeam : BasicDialog
    {
        public CloudBox.Helpers.UserInfo DepInfo { get; set; }
        public int DlyType { get; set; }
        public string TeamId { get; set; }
    }
}
