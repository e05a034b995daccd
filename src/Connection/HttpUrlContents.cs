/*
 * Holds the server's request paths as string constants, grouped by feature, with the first path
 * segment naming the server area. Each value starts with a slash, so whatever joins it to a base
 * address needs no separator of its own. The class has no state or behavior; its private
 * constructor blocks instances, so members are read through the type name.
 */
namespace CloudBox.Connection
{
    /// <summary>
    /// Being const, every value is copied into calling assemblies at compile time, so changing one
    /// requires rebuilding those callers as well.
    /// </summary>
    public class HttpUrlContents
    {
        /// <summary>
        /// Paths mix upper and lower case, as in upInfo and passWd below; they are sent exactly as
        /// written, so any change of case changes the request path.
        /// </summary>
        public const string CATEGORY_LOGIN = "/user/login";
        public const string CATEGORY_LOGOUT = "/user/logout";
        public const string CATEGORY_SEND_MSG = "/user/send";
        public const string CATEGORY_USER_INFO = "/user/info";
        public const string CATEGORY_USER_SPACE = "/user/space";
        public const string CATEGORY_USER_SPACE_ANALYZE = "/user/analyze";
        public const string CATEGORY_USER_UPDATE_NAME = "/user/upInfo";
        public const string CATEGORY_USER_MODIFY_MOBILE = "/user/mobile";
        public const string CATEGORY_USER_MODIFY_PASSWORD = "/user/passWd";
        public const string DEPARTMENT_TREE = "/user/dTree";
        /// <summary>
        /// The message endpoints sit under /user rather than a segment of their own, so the
        /// CATEGORY_MSG prefix of the names does not match the path.
        /// </summary>
        public const string CATEGORY_MSG_GET_LIST = "/user/msg";
        public const string CATEGORY_MSG_COUNT = "/user/mc";
        public const string CATEGORY_MSG_SET_READ = "/user/mread";
        public const string CATEGORY_MSG_SET_ALL_READ = "/user/maRead";
        public const string CATEGORY_MSG_DELETE = "/user/delMsg";
        public const string CATEGORY_MSG_CLEAR = "/user/clearMsg";
        /// <summary>
        /// The constant name and the path suffix differ here, so look endpoints up by their string
        /// value rather than inferring it from the name.
        /// </summary>
        public const string CATEGORY_USER_IMAGE = "/user/getPorU";

        public const string CATEGORY_LEFT_SPACE = "/dept/space";

        public const string CATEGORY_GET_PERSONAL_FILE_LIST = "/file/get";
        public const string CATEGORY_PERSONAL_MOVE_FILE = "/file/move";
        public const string CATEGORY_PERSONAL_RENAME = "/file/rename";
        public const string CATEGORY_PERSONAL_FAST_UPLOAD = "/file/fUpload";
        /// <summary>
        /// Same value as CATEGORY_GET_POS below. A switch with case labels for both names is a
        /// duplicate-case compile error, and comparing a path against them cannot tell which name
        /// was meant.
        /// </summary>
        public const string CATEGORY_PERSONAL_BREAK_POS = "/file/getPos";
        public const string CATEGORY_PERSONAL_CREATE_FOLD = "/file/create";
        public const string CATEGORY_PERSONAL_COPY_FILE = "/file/copy";
        public const string CATEGORY_PERSONAL_DELETE_FILE = "/file/delete";
        public const string CATEGORY_PERSONAL_SHOW_VERS = "/file/vers";
        public const string CATEGORY_PERSONAL_VERS_RESTORE = "/file/rVer";
        public const string CATEGORY_PERSONAL_CREATE_ASSIGN = "/file/cFile";
        public const string CATEGORY_PERSONAL_FOLD_SIZE = "/file/fSize";

        public const string CATEGORY_PERSONAL_UPLOAD_FILE = "/file/upload";
        public const string CATEGORY_PERSONAL_DOWNLOAD_FILE = "/file/download";
        /// <summary>
        /// Shares its value with CATEGORY_PERSONAL_BREAK_POS, so either name produces the identical
        /// request path.
        /// </summary>
        public const string CATEGORY_GET_POS = "/file/getPos";
        public const string CATEGORY_CHECK_OPEN = "/file/cJump";

        // 回收站相关
        public const string CATEGORY_RECYCLE_DELETE_FILE = "/file/delRF";
        /// <summary>
        /// These recycle paths share the /file prefix with the personal file operations, so
        /// filtering on /file alone matches both groups.
        /// </summary>
        public const string CATEGORY_RECYCLE_CLEAR = "/file/clear";
        public const string CATEGORY_RECYCLE_FILE_LIST = "/file/getR";
        public const string CATEGORY_RECYCLE_RESTOR_FILE = "/file/restor";

        // 标签相关
        public const string CATEGORY_LABEL_USED = "/label/used";               // 获取标签
        public const string CATEGORY_LABEL_ADD = "/label/add";                 // 添加标签

        //最近访问
        public const string LATEST_CLEAR = "/latest/clear";
        public const string LATEST_DELETE = "/latest/del";
        public const string LATEST_CHECK = "/latest/check";
        public const string LATEST_RENAME = "/latest/rename";
        public const string LATEST_DEL_RECYCLE = "/latest/delF";
        public const string LATEST_DATAS = "/latest/get";
        public const string LATEST_DOWNLOAD = "/latest/download";

        // 收藏夹
        public const string COLLECTION_CREATE = "/col/create";
        /// <summary>
        /// Collection paths use the shortened /col segment, and their delete suffix is del, unlike
        /// /file/delete.
        /// </summary>
        public const string COLLECTION_GET_LIST = "/col/get";
        public const string COLLECTION_CANCEL = "/col/cancel";
        public const string COLLECTION_DELETE = "/col/del";
        public const string COLLECTION_CHECK = "/col/check"; 
        public const string COLLECTION_CLEAR = "/col/clear";
        public const string COLLECTION_DOWNLOAD = "/col/download";

        // 快捷方式
        public const string QUICK_CREATE = "/quick/add";
        public const string QUICK_DELETE = "/quick/del";
        public const string QUICK_GET_LIST = "/quick/get";

        // 分享链接
        public const string LINK_CREATE = "/link/create";
        public const string LINK_DELETE = "/link/del";
        public const string LINK_GET_CONFIG = "/link/getConf";
        public const string LINK_GET_LIST = "/link/get";
        public const string LINK_UPDATE = "/link/update";
        public const string LINK_COPY = "/link/copy";

        /// <summary>
        /// The only /search path here; it is a single index endpoint with no companion operations.
        /// </summary>
        public const string SEARCH_INDEX = "/search/index";

        // 共享空间
        public const string SHARE_CREATE = "/share/create";
        public const string SHARE_SET_PERMISSION = "/share/set";           // 修改权限
        public const string SHARE_EXIT = "/share/exit";
        public const string SHARE_GET_FILE_PERMISSION = "/share/getFP";
        public const string SHARE_GET_MY_LIST = "/share/gets";             // 我共享的
        public const string SHARE_GET_OTHER_LIST = "/share/enter";         // 别人共享的
        public const string SHARE_DELETE_SHARE = "/share/del";             // 取消共享

        // 文件夹操作
        public const string SHARE_CREATE_FILE = "/share/cFile";
        /// <summary>
        /// Shared-space operations mirror the /file ones but not suffix for suffix. Deleting is
        /// delF here, delete under /file and delFile under /company; downloading is down here and
        /// download elsewhere. A path for one area therefore cannot be made by swapping the prefix
        /// of another.
        /// </summary>
        public const string SHARE_CREATE_FOLD = "/share/cFold";
        public const string SHARE_FAST_UPLOAD = "/share/fUpload";
        public const string SHARE_COPY_FILE = "/share/copy";
        public const string SHARE_MOVE_FILE = "/share/move";
        public const string SHARE_DELETE_FILE = "/share/delF";
        public const string SHARE_RENAME = "/share/rename";
        public const string SHARE_SHOW_VERS = "/share/vers";
        public const string SHARE_VERS_RESTORE = "/share/rVer";
        public const string SHARE_FOLD_SIZE = "/share/fSize";
        public const string SHARE_LOCK_FILE = "/share/lock";    //  锁定共享文件
        public const string SHARE_UNLOCK_FILE = "/share/unLock";   //   解锁      
        public const string SHARE_UPLOAD_FILE = "/share/upload";    //  上传文件
        public const string SHARE_DOWNLOAD_FILE = "/share/down";    //  下载文件


        // 用户组
        public const string GROUP_GET_LIST = "/group/get";
        public const string GROUP_CREATE = "/group/create";
        public const string GROUP_ALL_USER = "/group/users";
        public const string GROUP_UPDATE = "/group/set";
        public const string GROUP_DELETE = "/group/del";

        // 企业文库
        public const string COMPANY_CREATE = "/company/create";
        public const string COMPANY_SINGLE_LIB = "/company/single";
        public const string COMPANY_SET_PERMISSION = "/company/conf";     // 修改权限
        public const string COMPANY_UPDATE = "/company/update";
        public const string COMPANY_DELETE = "/company/delete";
        public const string COMPANY_GET_ROOT = "/company/get";            // 获取企业文库根文件（换句话说，获取企业文库列表
        public const string COMPANY_GET_FILE_PERMISSION = "/company/getPer";
        // 企业操作
        public const string COMPANY_FAST_UPLOAD = "/company/fUpload";
        /// <summary>
        /// Company folder creation uses cFold as /share does, whereas the personal tree uses
        /// /file/create.
        /// </summary>
        public const string COMPANY_CREATE_FOLD = "/company/cFold";
        public const string COMPANY_CREATE_FILE = "/company/cFile";
        public const string COMPANY_RENAME = "/company/rename";
        public const string COMPANY_SHOW_VERS = "/company/vers";
        public const string COMPANY_VERS_RESTORE = "/company/rVer";
        public const string COMPANY_FOLD_SIZE = "/company/fSize";
        public const string COMPANY_LOCK_FILE = "/company/lock";      // 锁定文件
        public const string COMPANY_UNLOCK_FILE = "/company/unLock";  // 文件解锁
        public const string COMPANY_COPY_FILE = "/company/copy";
        public const string COMPANY_MOVE_FILE = "/company/move";
        public const string COMPANY_DELETE_FILE = "/company/delFile";
        /// <summary>
        /// Listing company content uses enter, the same suffix as SHARE_GET_OTHER_LIST, not the get
        /// used by the personal file listing.
        /// </summary>
        public const string COMPANY_GET_LIST = "/company/enter"; 
        public const string COMPANY_UPLOAD_FILE = "/company/upload";
        public const string COMPANY_DOWNLOAD_FILE = "/company/download";

        // 动态
        public const string DYNAMIC_GET_LIST = "/dynamic/get";

        // 同步文件夹
        public const string SYNC_GET_LIST = "/sync/get";   // 同步文件夹列表
        public const string SYNC_ROOT_FILE = "/sync/rFile"; // 获取同步文件夹根文件信息
        public const string SYNC_DELETE_INFO = "/sync/del"; // 同步文件夹删除信息
        public const string SYNC_CREATE = "/sync/create";   // 创建同步文件夹
    
        /// <summary>
        /// Private, so no instance can be created; every member is const and reached through the
        /// type.
        /// </summary>
        private HttpUrlContents()
        {
        }
    }
}
