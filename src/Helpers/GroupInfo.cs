/*
 * Plain data holder for one group, with public fields and no logic.
 */
namespace CloudBox.Helpers
{
    public class GroupInfo
    {
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool isChecked;
        /// <summary>
        /// isChecked and searched hold selection state and start false until set.
        /// </summary>
        public string cTime;
        public string disGroupId;
        public string id;
        public string mTime;
        public string name;
        public string userId;
        /// <summary>
        /// 是否搜索反显
        /// </summary>
        public bool searched;
    }
}
