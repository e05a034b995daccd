using log4net;
using System;
using CloudBox.Utils;

namespace CloudBox.DAO
{
    public class UserInfoDB : SQLOperator
    {
        private static readonly UserInfoDB instance = new UserInfoDB();
        private static readonly ILog log = LogManager.GetLogger(typeof(UserInfoDB));

        public UserInfoDB()
        {
            this.dataBaseFilePath = DirectoryUtils.CLOUDBOX_DB_FILE;
            this.Init("");
        }

        public override void CreateTable()
        {
            UserInfoDAO.CreateTable();
            SyncFileDAO.CreateTable();
            SyncFileDAO.CreateTable("SyncErrorInfo");
            try
            {
                FileTransferDAO.CreateVersionTable();
                // Both checks below test this one value read up front, so a version-0 database
                // gets both upgrades. For example, version 0 runs both steps, version 1 runs only
                // the transfer-table step, and version 2 runs neither.
                int dbVersion = FileTransferDAO.GetDBVersion();
                if (dbVersion == 0)
                {
                    AlterLoginTable();
                }
                if (dbVersion < 2)
                {
                    AddStatusToTransTable(dbVersion);
                }
            }
            catch (Exception ex)
            {
                // Upgrade failures are logged and swallowed, so the tables created above still
                // stand.
                log.Info(ex.Message, ex);
            }
        }

        //基础版中文件传输表的创建
        public void CreateFileTransderTable()
        {
            try
            {
                FileTransferDAO.CreateTable(instance);
            }
            catch(Exception ex)
            {
                log.Info(ex.Message, ex);
            }
        }

        //基础版登录表的修改
        private void AlterLoginTable()
        {
            // Adds the ppValue column that UserInfoDAO writes to, and sets the version to 1 only
            // when that succeeds.
            bool ret = FileTransferDAO.AlterTable("LoginInfo", "ppValue", "VARCHAR(64)");
            if(ret)
            {
                FileTransferDAO.UpdateTable("T_Version", "1");
            }
        }

        //基础版文件传输表的修改
        private void AddStatusToTransTable(int appVersion)
        {
            System.Collections.Generic.List<String> tableNameList = new System.Collections.Generic.List<string>();
            // Every table whose name starts with FileTransferInfo gets the new columns.
            tableNameList = FileTransferDAO.GetTableName("SELECT name FROM sqlite_master WHERE name like 'FileTransferInfo%' and type='table'");
            for (int i = 0; i < tableNameList.Count; i++)
            {
                bool ret = FileTransferDAO.AlterTable(tableNameList[i], "transStatus", "BOOLEAN");
                bool ret1 = FileTransferDAO.AlterTable(tableNameList[i], "executeSize", "VARCHAR(64)");
                // Version 2 is recorded only when both columns were added for a table.
                if(ret)
                {
                    if(ret1)
                    {
                        FileTransferDAO.UpdateTable("T_Version", "2");
                    }
                }
            }
        }

        public override void OverwriteDatabase()
        {
            base.OverwriteDatabase();
            instance.SetJournalMode(SQLOperator.JournalMode.Wal);
        }

        public static UserInfoDB Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
