/*
 * Groups five small data holders, all with public fields and no logic. They are a parent id and
 * path pair, a sync-path record, a search result, the fields sent with a preview request, and a
 * sync error record.
 */
using System.Collections.Generic;

namespace CloudBox.Helpers
{
    public class ParentObject
    {
        public string parentIds;
        public string parentPath;

    }

    public class OutSyncPathObj
    {
        public string id;

        public string syncId;

        public string localPath;
    }

    /// <summary>
    /// 搜索信息
    /// </summary>
    public class SearchInfo
    {
        public string cTime;

        /// <summary>
        /// contentList starts null, so code reading it must check before iterating.
        /// </summary>
        public List<string> contentList;

        public string fileExt;

        public string fileId;

        public string fileName;

        /// <summary>
        /// In search results every size, type and owner type is text, including fileType, which is
        /// an int in the other holders.
        /// </summary>
        public string fileSize;

        public string fileType;

        public string hash;

        public string labelName;

        public string operateUserName;

        public string ownerId;

        public string ownerType;

        public string parentIds;

        public string parentPath;

        public string permission;

        public string versionFileId;

    }

    /// <summary>
    /// 预览post发送参数
    /// </summary>
    public class PreviewParam
    {
        public string u;

        public string v;

        public string id;

        public string fileName;
    }

    public class SyncErrorInfo
    {
        public string fileId;

        public string parentId;

        public int syncType;

        public string fileName;

        public string cloudPath;

        public string localPath;

        /// <summary>
        /// errorTime is text, so ordering errors by time needs parsing first.
        /// </summary>
        public string errorTime;

        public string failMsg;
    }
}
