/*
 * Plain data holder for a collected file entry, with only public fields and no logic.
 */
namespace CloudBox.Helpers
{
    public class CollectionFileInfo
    {
        public string id;

        public string ctime;

        public string fileExt;

        public string fileId;

        public string fileName;

        public long fileSize;

        public int fileType;

        public int icoType;

        public int ownerType;

        public string parentIds;

        public string path;

        public string userId;

        public int collectionType;

        public string localPath;

        public int transferPercent;

        /// <summary>
        /// tag is typed object, so any value can be attached; readers must cast it back to the
        /// stored type.
        /// </summary>
        public object tag;
    }
}
