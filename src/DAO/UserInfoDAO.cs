/*
 * Builds SQL operations for the login and local-setting tables and runs them on the UserInfoDB
 * executor with autoCommit false, so each call becomes one transaction. Each public method pairs
 * with a private builder, which logs on the calling thread and returns a delegate that runs later
 * on the executor. Login passwords are stored base64-encoded and decoded again when read.
 */
using CloudBox.Helpers;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Text;
using CloudBox.Utils;

namespace CloudBox.DAO
{
    public class UserInfoDAO
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(UserInfoDAO));

        public const string TABLE_LOGIN_INFO = "LoginInfo";
        public const string LOCAL_SETTING_INFO = "LocalSettingInfo";

        /// <summary>
        /// The create statement has no ppValue column, yet the insert writes to one; it is added
        /// later through UserInfoDB's version migration.
        /// </summary>
        private const string CREATE_TBL_LOGININFO = "create table if not exists LoginInfo(userId VARCHAR(32) primary key,username VARCHAR(25),password VARCHAR(25),rememberPwd short,autoLogin short,loginTime DATETIME)";
        private const string CREATE_TBL_LOCAL_SETTING_INFO = "create table if not exists LocalSettingInfo(id VARCHAR(64) primary key,machineId VARCHAR(64))";

        internal static void CreateTable()
        {
            // Both tables are created in the same transaction.
            UserInfoDB.Instance.ExecuteSQLRequest(createTableOp(), false);
        }

        private static SQLOperator.SqlOperation<object> createTableOp()
        {
            if (log.IsDebugEnabled)
            { log.Info("Create Login Information table: LoginInfo"); }
            return (cmd) =>
                {
                    cmd.CommandText = CREATE_TBL_LOGININFO;
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = CREATE_TBL_LOCAL_SETTING_INFO;
                    cmd.ExecuteNonQuery();
                    return null;
                };
        }
        public static void InsertUserInfo(UserLoginInfo userLoginInfo)
        {
            // The bool result of the operation is discarded.
            UserInfoDB.Instance.ExecuteSQLRequest(insertTableOp(userLoginInfo), false);
        }

        private static SQLOperator.SqlOperation<bool> insertTableOp(UserLoginInfo ulInfo)
        {
            int ret = 0;
            if (log.IsDebugEnabled)
            { log.InfoFormat("insert table, userId: {0}, username: {1}, rememberPwd:{2},autoLogin:{3},loginTime:{4}", ulInfo.userId, ulInfo.userName, ulInfo.rememberPwd ? 1 : 0, ulInfo.autoLogin ? 1 : 0, ulInfo.loginTime); }
            return (cmd) =>
            {
                // Delete then insert inside one transaction, so each userId keeps only its newest
                // row.
                cmd.CommandText = "delete from LoginInfo where userId=@userId";
                cmd.Parameters.AddWithValue("@userId", ulInfo.userId);

                ret = cmd.ExecuteNonQuery();

                cmd.CommandText = "insert into LoginInfo (userId,username,ppValue,rememberPwd,autoLogin,loginTime)values(@userId,@username,@ppValue,@rememberPwd,@autoLogin,@loginTime)";
                cmd.Parameters.AddWithValue("@userId", ulInfo.userId);
                cmd.Parameters.AddWithValue("@username", ulInfo.userName);
                // The password is turned into bytes with the system default encoding and then into
                // base64; GetAllLoginUserOp reverses both steps.
                byte[] encbuff = System.Text.Encoding.Default.GetBytes(ulInfo.password);
                cmd.Parameters.AddWithValue("@ppValue", Convert.ToBase64String(encbuff));
                cmd.Parameters.AddWithValue("@rememberPwd", ulInfo.rememberPwd ? 1 : 0);
                cmd.Parameters.AddWithValue("@autoLogin", ulInfo.autoLogin ? 1 : 0);
                cmd.Parameters.AddWithValue("@loginTime", ulInfo.loginTime);

                ret = cmd.ExecuteNonQuery();
                // True only when the insert affected exactly one row.
                return ret == 1;
            };
        }

        public static List<UserLoginInfo> GetAllLoginUser()
        {
            return UserInfoDB.Instance.ExecuteSQLRequest(GetAllLoginUserOp(), false);
        }

        private static SQLOperator.SqlOperation<List<UserLoginInfo>> GetAllLoginUserOp()
        {
            if (log.IsDebugEnabled)
            { log.InfoFormat("Get all login user."); }
            return (cmd) =>
            {
                List<UserLoginInfo> lst = new List<UserLoginInfo>();
                // Newest login first.
                cmd.CommandText = "select * from LoginInfo order by loginTime desc";
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        UserLoginInfo info = new UserLoginInfo();
                        info.userId = reader.IsDBNull(0) ? "" : reader.GetString(0);
                        info.userName = reader.IsDBNull(1) ? "" : reader.GetString(1);
                        // Index 6 lies past the six columns of the create statement, so it reads
                        // the appended column; an empty value decodes to an empty password.
                        info.password = reader.IsDBNull(6) ? "" : reader.GetString(6);
                        byte[] outputb = Convert.FromBase64String(info.password);
                        info.password = Encoding.Default.GetString(outputb);
                        // Only a stored 1 counts as true; null or any other value gives false.
                        info.rememberPwd = (!reader.IsDBNull(3)) && reader.GetInt16(3) == 1;
                        info.autoLogin = (!reader.IsDBNull(4)) && reader.GetInt16(4) == 1;
                        // A missing login time falls back to the current time.
                        info.loginTime = reader.IsDBNull(5) ? DateTime.Now : reader.GetDateTime(5);
                        lst.Add(info);
                    }
                }
                return lst;
            };
        }





        #region 本地设置信息操作

        public static void InsertLocalSettingInfo(string machineId)
        {
            UserInfoDB.Instance.ExecuteSQLRequest(InsertLocalSettingInfoOp(machineId), false);
        }

        private static SQLOperator.SqlOperation<bool> InsertLocalSettingInfoOp(string machineId)
        {
            int ret = 0;

            if (log.IsDebugEnabled)
            { log.InfoFormat("insert InsertLocalSettingInfoOp"); }
            return (cmd) =>
            {

                // Clearing every row first keeps at most one machine id in the table.
                cmd.CommandText = "delete from LocalSettingInfo";

                ret = cmd.ExecuteNonQuery();

                cmd.CommandText = "insert into LocalSettingInfo (machineId)values(@machineId)";
                cmd.Parameters.AddWithValue("@machineId", machineId);
                

                ret = cmd.ExecuteNonQuery();
                return ret == 1;
            };
        }

        public static string GetSettingInfo()
        {
            return UserInfoDB.Instance.ExecuteSQLRequest(GetSettingInfoOp(), false);
        }

        private static SQLOperator.SqlOperation<string> GetSettingInfoOp()
        {
            if (log.IsDebugEnabled)
            { log.InfoFormat("Get SettingInfo."); }
            // Stays empty when the table has no rows; if there are several rows, the last one read
            // wins.
            string machineId = string.Empty;
            return (cmd) =>
            {
                cmd.CommandText = "select machineId from LocalSettingInfo";
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        machineId = reader.IsDBNull(0) ? "" : reader.GetString(0);

                    }
                }
                return machineId;
            };
        }

        #endregion


        #region 成加查询

        public static bool IsExistUser(string username)
        {
            return UserInfoDB.Instance.ExecuteSQLRequest(isExistOp(username), false);
        }

        private static SQLOperator.SqlOperation<bool> isExistOp(string username)
        {
            if (log.IsDebugEnabled)
            { log.InfoFormat("Get is login user."); }
            return (cmd) =>
            {
                // Returns true as soon as one matching row is read.
                cmd.CommandText = "select * from LoginInfo where username = @username";
                cmd.Parameters.AddWithValue("@username",username);
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        return true ;
                    }
                    return false ;
                }
            };
        }

        #endregion
    }
}
