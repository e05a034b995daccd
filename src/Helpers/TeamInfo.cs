/*
 * Plain data holder for one team library, with only public fields and no logic.
 */
namespace CloudBox.Helpers
{
    public class TeamInfo
    {
        public string createDate;
        public int createType;
        public string departId;
        public string departName;
        public string fileId;
        public string id;
        public string libName;
        public int libStatus;
        public string managerId;
        public string managerName;
        public string orgId;
        public string permission;
        /// <summary>
        /// residueSpace, totalSpace and usedSpace are text, and nothing here checks that they
        /// agree.
        /// </summary>
        public string residueSpace;
        public string totalSpace;
        public string usedSpace;
    }
}
