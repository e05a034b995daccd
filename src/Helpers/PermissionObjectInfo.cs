/*
 * Plain data holder for one entry in a file's permission list, with no logic.
 */
namespace CloudBox.Helpers
{
    /// <summary>
    /// 获取文件权限列表
    /// </summary>
    public class PermissionObjectInfo
    {
        public string departmentName;

        public string fileId;

        public string id;

        public string name;

        public string permission;

        public string targetId;

        public int type;

        public object tag;

        /// <summary>
        /// isChecked starts false and holds selection state.
        /// </summary>
        public bool isChecked;
    }
}
