using System.Windows.Forms;

namespace CloudBox.GUI.MainFormControl
{
    public class UserTree : UserControl
    {
        public int DlgType { get; set; }
        public void GetDepartmentTree(System.Collections.Generic.List<CloudBox.Helpers.UserInfo> users) { }
        public void SetNodeUnchecked(string id, int nodeType) { }
    }
}
