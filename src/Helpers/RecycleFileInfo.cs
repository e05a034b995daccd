/*
 * Plain data holder for one item in the recycle bin, with only public fields and no logic.
 */
namespace CloudBox.Helpers
{
    /// <summary>
    /// 回收站文件
    /// </summary>
    public class RecycleFileInfo
    {

        public string delOperatorId;

        public string delOperatorName;

        public string deleteTime;

        public string fileExt;

        public string fileId;

        public string fileName;

        public int fileType;

        public string id;

        public string mainId;
        public string path;

        /// <summary>
        /// The three restore fields are stored apart from path and fileId, and nothing here fills
        /// one set from the other.
        /// </summary>
        public int restoreOwnerType;
        public string restoreParentId;
        public string restorePath;
        public string size;
        public object tag;
    }
}
