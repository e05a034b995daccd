namespace CloudBox.Helpers
{
    /// <summary>
    /// 工作区。前六个值同时是文件的所属类型（0个人,1团队,2他人共享,4最近访问,5收藏），与服务器的 ownerType 一致。
    /// </summary>
    public enum WorkSpaceEnum
    {
        PERSON_FILE = 0,
        MYSPACE = PERSON_FILE,
        MYSHARE = PERSON_FILE,
        COMPANY = 1,
        OTHER_SHARE = 2,
        MY_SHARE = 3,
        LASTERVISIT = 4,
        COLLECTION = 5,
        SHARE_LINK = 6,
        RECYCLE = 7,
        COMPANY_RECYCLE = 8,
        My_SYNC = 9,
        COMPANY_SUBSPACE = 10,
        OTHERSHARE_SUB = 11,
        MYSHARE_SUB = 12,
        SHARE_OTHER_SPACE = 13,
        FILE_UPLOAD = 14,
        FILE_DOWNLOAD = 15,
        FILE_COMPLETE = 16,
        NONE = 17,
        UNKNOWN = 18
    }

    /// <summary>
    /// 文件列表的操作消息
    /// </summary>
    public enum eFileOpt
    {
        OpenFileOrFolder, OpenWebFold, DownLoad_File, Upload_File, Upload_Folder, NewFile, RenameFile, RemoveOrCopy, DeleteFile,
        DeleteToRecycle, Restore, LockFile, AddLabel, FolderProperty, FileHistoryVersion, ShareLink, SetPermission, AddToCollection,
        ClearAll, Refresh, PageTurnTo, DeleteTeam, NetError, UpdateList_Delay, UpdateSyncStatus, UpdateLocalIcon, AddUpdateIconPaths,
        UpdateTransferList, UpdateProgressValue, UpdateLastSize, UpdateAllPauseBtn, UpdateDownPercent
    }

    /// <summary>
    /// 主窗体消息
    /// </summary>
    public enum eFrom
    {
        Update_ListView, Change_FunctionControlState, Update_AddressBar, Change_MenuBar, Change_MenuBarByPar, Pop_Menu, TurnToSrc,
        OpenSearchFolder, MenuChangeBySync, UpdateTransferView, DoFileTransfer, LoginOut, ChangeUser, Exit_Program
    }

    public enum ObjectType { None, Unknow, Upload, Download, Complete, Dynamics, Message, Permission, PermissionSelect, GroupSelect }

    public enum PerOptFlag { PERSONNEL }

    public enum ResultTypeEnum { Unknow, SecondTransfer, Failed, FailedOutSize, FailedOutType, FailedOutNameLength, FailedUnknowReason }

    public enum TransferStatusEnum { NotBegin, Running, Pause, Completed, Cancelled }

    public enum UpstreamCommandDestination { ExecutionQueueHead, ExecutionQueueTail, PendingQueueHead, PendingQueueTail, FailedQueue, DeleteQueue }

    public enum UpstreamCommandType { FileChange, Scan, Unbind }

    public enum FileLimitedType { OK, UNVALIDFORMAT, SYNC_MYSELF_LIMITE }

    /// <summary>
    /// 成员权限类型，0 表示未知权限码
    /// </summary>
    public enum MemberType { PREVIEW = 1, UPLOAD, PREVIEW_UPLOAD, SEE, SEE_UPLOAD, EDIT, ADMIN, FORBIDDEN }

    /// <summary>
    /// 同步方式，与 SyncFoldInfo.SyncType 一致：0 双向，1 同步到云端，2 同步到本地
    /// </summary>
    public enum SyncType { BOTH = 0, UP_ONLY = 1, DOWN_ONLY = 2 }

    public enum DocOwnerType { OWN_CLOUDSPACE = 0, OWN_COMPANYSPACE = 1, OWN_OTHERSPACE = 2 }

    public enum MyMessageBoxButtons { OK, OKCancel }

    /// <summary>
    /// 下载请求类型，与 DownLoadTaskType 取值一致
    /// </summary>
    public static class DownLoadConstant
    {
        public const int DOWN_REQTYPE_DOWNANDDEL = 0;
        public const int DOWN_REQTYPE_DOWNTOOPEN_DELNOT = 1;
    }

    public delegate void SendHandler(object sender, object msg);
    public delegate void SendOptHandler(object sender, object msg);
    public delegate void SendFileWatcher(object sender, object msg);
    public delegate void SendPerOptHandler(object sender, object msg);
}
