/*
 * Gives the two download kinds used by the transfer controls names that map onto matching
 * DownLoadConstant request types.
 */
using CloudBox.Helpers;

namespace CloudBox.GUI.Controls.FileTransferControl
{
    /// <summary>
    /// 下载任务类型，取值与 DownLoadConstant 一致
    /// </summary>
    public static class DownLoadTaskType
    {
        public const int FILE = DownLoadConstant.DOWN_REQTYPE_DOWNANDDEL;
        public const int OPEN = DownLoadConstant.DOWN_REQTYPE_DOWNTOOPEN_DELNOT;
    }
}
