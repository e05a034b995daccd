/*
 * Plain data holder for one shared link and its file, with only public fields and no logic.
 */
namespace CloudBox.Helpers
{
    public class ShareLinkFileInfo
    {
        public string creator; 

        public string ctime; 

        public string fileExt; 

        public string fileId; 

        public string fileName; 

        public int fileType; 

        /// <summary>
        /// fileSize and readDate are text, so comparing or sorting them needs parsing first.
        /// </summary>
        public string fileSize; 

        public string id;

        public string outerLinkFiles; 

        public string outLinkInfo;

        public string readDate; 

        public string readPassWd; 

        public int status; 

        public string url; 

        public string useName;

        public int visitCount;


        public object tag;
    }
}
