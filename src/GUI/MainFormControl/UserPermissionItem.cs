using System.Windows.Forms;

namespace CloudBox.GUI.MainFormControl
{
    public class UserPermissionItem : UserControl
    {
        public UserPermissionItem(CloudBox.Helpers.PermissionObjectInfo info) { }
        public UserPermissionItem(CloudBox.Helpers.UserInfo info) { }
    }
}
