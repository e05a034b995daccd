/*
 * Plain data holder for one shared file entry, with only public fields and no logic.
 */
namespace CloudBox.Helpers
{
    public class MyShareFileInfo
    {
        public string id;

        public int collectionType;

        public string creator;

        public string ctime;

        public string fileExt;

        public string fileId;

        public string fileName;

        public int fileType;

        /// <summary>
        /// size is kept as text, so arithmetic or sorting needs parsing first.
        /// </summary>
        public string size;

        public int status;

        public string localPath;

        public object tag;
    }
}
