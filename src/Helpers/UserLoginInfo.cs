using System;

namespace CloudBox.Helpers
{
    /// <summary>
    /// 用户登录信息
    /// </summary>
    public class UserLoginInfo
    {
        public string userId;
        /// <summary>
        /// 用户名
        /// </summary>
        public string userName;
        /// <summary>
        /// 用户昵称
        /// </summary>
        public string userNickName;
        /// <summary>
        /// 密码
        /// </summary>
        public string password;
        /// <summary>
        /// 记住密码
        /// </summary>
        public bool rememberPwd;
        /// <summary>
        /// 自动登录
        /// </summary>
        public bool autoLogin;
        /// <summary>
        /// 登录时间
        /// </summary>
        public DateTime loginTime;

        /// <summary>
        /// Left unset, this stays false, so non-admin is the default.
        /// </summary>
        public bool isAdmin;
        /// <summary>
        /// 容量
        /// </summary>
        public long cSpace;
        /// <summary>
        /// 是否使用readOnlineOwa 
        /// </summary>
        public string readOnlineOwa;
        /// <summary>
        /// 是否使用readOnlinePreview
        /// </summary>
        public string readOnlinePreview;
        /// <summary>
        /// The readOnline fields are all strings, not flags. Test their text values rather than
        /// treating them as booleans.
        /// </summary>
        public string readOnlineServer;
    }
}
