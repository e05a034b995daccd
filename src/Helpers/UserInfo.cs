/*
 * Plain data holder for one user entry, with only public fields and no logic.
 */
namespace CloudBox.Helpers
{
    public class UserInfo
    {
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool isChecked;

        public string email;

        public string id;

        public int isRootOrg;

        public string loginName;

        public string name;

        public int nodeType;

        /// <summary>
        /// open, like isChecked and searched, is a bool that starts false until set.
        /// </summary>
        public bool open;

        public string pid;

        public string sex;

        public string spell;

        public bool searched;
    }
}
