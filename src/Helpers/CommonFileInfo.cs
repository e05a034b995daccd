/*
 * Plain data holder for one file or folder entry, with only public fields and no logic; nothing in
 * the class keeps related fields consistent.
 */
namespace CloudBox.Helpers
{
    public class CommonFileInfo
    {
        public int collectionType;

        public string ctime;

        /// <summary>
        /// fctime and fmtime are numbers kept beside the ctime and mtime text; neither is derived
        /// from the other here, so each must be set on its own.
        /// </summary>
        public long fctime;

        public string fileExt;

        public string fileName;

        public string filePath;

        public int fileType;

        public long fmtime;

        public int ownerType;

        public string hash;

        public string id;

        public string labelId;

        public string labelName;

        public string lockName;

        public int lockType;

        public string managerName;

        public string managerId;

        public string mtime;

        public string operateUserName;

        public string ownerId;

        public string parentId;

        public string parentIds;

        public string permission;

        public bool selfOpt;
        /// <summary>
        /// 0.否未共享，1.他人共享，2用户共享
        /// </summary>
        public int shareType;

        public long size;

        public string syncType;
        /// <summary>
        /// 本地储存路径
        /// </summary>
        public string localPath;
        /// <summary>
        /// 传输百分比，如文件夹上传下载文件列表传输百分比等
        /// </summary>
        public int transferPercent;

        /// <summary>
        /// tag holds any object; readers must cast it back to whatever type was stored.
        /// </summary>
        public object tag;
    }
}
