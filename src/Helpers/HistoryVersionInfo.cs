/*
 * Plain data holder for one stored version of a file, with only public fields and no logic.
 */
namespace CloudBox.Helpers
{
    public class HistoryVersionInfo
    {
        public string  ctime;

        public string  dataPath;

        public int delHistory;

        public long  fctime;

        public string  fileExt;

        public string  fileName;

        public string  filePath;

        public int fileType;

        public long  fmtime;

        public string  hash;

        public string  historyNum;

        public string  id;

        public string  mtime;

        public string operateUserId;

        public string  operateUserName;

        /// <summary>
        /// originalOwnerType is text while ownerType is an int, so comparing the two needs a
        /// conversion.
        /// </summary>
        public string  originalOwnerType;

        public string  ownerId;

        public int  ownerType;

        public string  parentId;

        public string  parentIds;

        public string  pdfFileSourceId;

        public long size;

        public long versionFileSize;

        /// <summary>
        /// versionNum is numeric but historyNum is text, and no link between them is kept here.
        /// </summary>
        public int  versionNum;

        public string versionSourceId;

        public object tag;

    }
}
