/*
 * Holds global constants: the server base address, binary size units and transfer block sizes, the
 * names of the top-level directories, sort field and order keywords, and chat server settings.
 */
#region Using Directives


#endregion

namespace CloudBox.Constants
{
    /// <summary>
    /// Declared with no access modifier, so it is internal to its assembly.
    /// </summary>
    class CommonConstant
    {
        // 发布时注意服务器的地址

        public const string BASE_URL = "http://storage.example/cloudbox";
        #region 文件大小换算

        /// <summary>
        /// Units are powers of 1024: SIZE_MB is 1048576 and SIZE_PB is 1125899906842624, which
        /// still fits in a long. SIZE_BLOCK is 67108864 bytes and SIZE_BREAK_BLOCK is 4194304.
        /// </summary>
        public const long SIZE_KB = 1024;

        /// <summary>
        /// 1M 文件大小
        /// </summary>
        public const long SIZE_MB = SIZE_KB * 1024;

        /// <summary>
        /// 1G文件大小
        /// </summary>
        public const long SIZE_GB = SIZE_MB * 1024;

        public const long SIZE_TB = SIZE_GB * 1024;

        public const long SIZE_PB = SIZE_TB * 1024;

        /// <summary>
        /// 每次传输64M数据
        /// </summary>
        public const long SIZE_BLOCK = SIZE_MB * 64;

        /// <summary>
        /// 每次断点上传4M
        /// </summary>
        public const long SIZE_BREAK_BLOCK = SIZE_MB * 4;

        /// <summary>
        /// 文件下载到本地的大小
        /// </summary>
        public const long MAX_LOCAL_OPEN_SIZE = SIZE_MB * 20;

        #endregion

        #region 目录结构常量

        /// <summary>
        /// Being const, these names are compiled into callers, so renaming one needs a rebuild of
        /// every assembly that uses it.
        /// </summary>
        public const string PERSON_FILE = "个人文件";
        public const string COMPANY = "团队空间";
        public const string OTHER_SHARE = "我收到的";
        public const string LASTERVISIT = "最近访问";
        public const string COLLECTION = "我的收藏";
        public const string MY_SHARE = "我共享的";
        public const string SHARE_LINK = "分享链接";
        public const string RECYCLE = "个人回收站";
        public const string COMPANY_RECYCLE = "企业回收站";
        public const string My_SYNC = "同步文件夹";

        /// <summary>
        /// 排序缓存的静态字符
        /// </summary>
        public const string SORT_TYPE_FILENAME = "fileName";
        public const string SORT_TYPE_SIZE = "size";
        public const string SORT_TYPE_FILE_SIZE = "fileSize";
        public const string SORT_TYPE_CTIME = "ctime";
        public const string SORT_TYPE_MTIME = "mtime";
        public const string SORT_TYPE_DETIME = "deletetime";
        public const string SORT_TYRE_READ_DATE = "readDate";
        public const string SORT_TYPE_FILETYPE = "fileExt";
        public const string SORT_TYPE_PATH = "path";
        public const string SORT_TYPE_VISIT_COUNT = "visitCount";

        public const string SORT_ASC = "ASC";
        public const string SORT_DESC = "DESC";

        /// <summary>
        /// Unlike the const members, these are mutable static fields. They can be reassigned at run
        /// time and are read from the class rather than compiled into callers.
        /// </summary>
        public static string XMPP_SERVER = "chat.example";
        public static string XMPP_RESOURCE = "cloudboxPC";
        public static int XMPP_CLIENT_PORT = 5222;

        #endregion
    }
}
