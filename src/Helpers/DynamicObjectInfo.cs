namespace CloudBox.Helpers
{
    /// <summary>
    /// 动态对象
    /// </summary>
    public class DynamicObjectInfo
    {
        /// <summary>
        /// 动态发生时间
        /// </summary>

        public string cTime;
        /// <summary>
        /// 动态内容
        /// </summary>
        public string content;
        /// <summary>
        /// 文件后缀
        /// </summary>
        public string fileExt;
        /// <summary>
        /// 文件id
        /// </summary>
        public string fileId;
        /// <summary>
        /// 文件名
        /// </summary>
        public string fileName;
        /// <summary>
        /// 文件类型
        /// </summary>
        public int fileType;
        public string id;

        /// <summary>
        /// This is separate from fileName. Nothing here requires it, so readers must allow null.
        /// </summary>
        public string oldName;

        /// <summary>
        /// 所有者类型
        /// </summary>

        public int ownerType;
        /// <summary>
        /// 父类文件
        /// </summary>
        public string parentIds;
        /// <summary>
        /// 文件路径
        /// </summary>
        public string path;
        /// <summary>
        /// 完成操作动态的用户id
        /// </summary>
        public string sendId;

        /// <summary>
        /// This is kept separately from sendId, and nothing in this class keeps the name and id in
        /// step.
        /// </summary>
        public string sendName;
        /// <summary>
        /// 类型
        /// </summary>
        public int type;

        /// <summary>
        /// Untyped slot for the caller; this class never reads it.
        /// </summary>
        public object tag;
    }
}
