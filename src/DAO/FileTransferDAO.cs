/*
 * Stores and reads a signed-in user's file transfer queue and transfer history in SQLite, and
 * carries a few helpers for table creation, schema changes and a version table. Each public method
 * builds a SQLOperator.SqlOperation delegate and passes it to a SQL operator, which runs it
 * against a command; the private "Op" builders only set CommandText and parameters and read the
 * result. The two static table-name fields are shared by every method, and CreateTable rewrites
 * them with the user id, so it must run before the queue and history methods if those should reach
 * the per-user tables. Most public wrappers catch exceptions and turn them into -1, false or an
 * empty list, while a few (CreateTable, the version helpers, DeleteTable, DeleteTransByTypeTable,
 * DeleteAllData) let them reach the caller.
 */
using System;
using log4net;
using System.Data.SQLite;
using CloudBox.GUI.Controls.FileTransferControl;
using System.Collections.Generic;
using System.Text;
using CloudBox.Helpers;
using CloudBox.Context;

namespace CloudBox.DAO
{
    /// <summary>
    /// Static-only data access class: it has no instance state, and everything it does goes through
    /// the static table-name fields and UserInfoDB.Instance, except CreateTable, which uses the
    /// operator passed in.
    /// </summary>
    class FileTransferDAO
    {
        /// <summary>
        /// Name of the active-transfer table, read by every queue query. It starts as the bare name
        /// and gets the user id appended by CreateTable, so calls made before CreateTable use the
        /// unsuffixed table.
        /// </summary>
        public static string TABLE_FILETRANSFER_INFO = "FileTransferInfo";
        /// <summary>
        /// Name of the completed-transfer history table; it follows the same rule as
        /// TABLE_FILETRANSFER_INFO and is read by the history insert, delete and search methods.
        /// </summary>
        public static string TABLE_FILETRANSFERHIS_INFO = "FileTransferHisInfo";

        private static readonly ILog log = LogManager.GetLogger(typeof(FileTransferDAO));

        #region "操作委托"
        private static SQLOperator.SqlOperation<bool> InsertFileTransferOpt;
        private static SQLOperator.SqlOperation<List<FileTransferObject>> FileTransferByTypeOpt;
        private static SQLOperator.SqlOperation<List<CompleteTask>> CompleteTasksOpt;
        #endregion

        /// <summary>
        /// Runs on the operator passed in rather than UserInfoDB.Instance, so the caller decides
        /// which database gets the per-user tables.
        /// </summary>
        internal static void CreateTable(SQLOperator instance)
        {
            // Each call names the tables after the signed-in user: with id "42", "FileTransferInfo42"
            // and "FileTransferHisInfo42", also after a change of user in the same process.
            string userId = RuntimeContext.GetContext().UserInfo.userId;
            TABLE_FILETRANSFER_INFO = "FileTransferInfo" + userId;
            TABLE_FILETRANSFERHIS_INFO = "FileTransferHisInfo" + userId;

            // Both statements use "if not exists", so calling CreateTable again for the same user
            // leaves existing tables and rows untouched.
            instance.ExecuteSQLRequest<bool>(createTableOp(TABLE_FILETRANSFER_INFO), false);
            instance.ExecuteSQLRequest<bool>(createTableOp(TABLE_FILETRANSFERHIS_INFO), false);
        }

        /// <summary>
        /// Picks the schema from the table name's prefix, not from an argument, so any name passed
        /// in must start with one of the two base names.
        /// </summary>
        private static SQLOperator.SqlOperation<bool> createTableOp(string tableName)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Create FileTransfer Information table: FileTransferInfo");
            }
            return new SQLOperator.SqlOperation<bool>(
                cmd =>
                {
                    // The prefix test tells the two tables apart: "FileTransferHisInfo42" does not
                    // start with "FileTransferInfo" because the ninth character is 'H' and not
                    // 'I', so it falls through to the history branch.
                    if (tableName.StartsWith("FileTransferInfo"))
                    {
                        // The column order here is the order SearchAllFileObjectOp reads by index
                        // (id at 0 up to totalTime at 13), so adding or moving a column means
                        // updating that reader too.
                        string sql = "create table if not exists " + tableName + "(id VARCHAR(64) primary key,fileType short,savePath text,totalSize long,otherId text,ownerType text,parentId VARCHAR(64),localPath text,parentPath text,workSpace short,fileId varchar(64),transStatus BOOLEAN,executeSize VARCHAR(64),totalTime long)";
                        cmd.CommandText = sql;
                    }
                    else if (tableName.StartsWith("FileTransferHisInfo"))
                    {
                        // Column positions 0 to 10 here match the indexes read in
                        // SearchAllCompleteTaskOp; ownerType is int here but text in the queue
                        // table.
                        string sql = "create table if not exists " + tableName + "(id varchar(64) primary key,fileName text,fileSize long,transferTime text,fileType short,transferInfo text,totalTime long,parentIds text,parentPaths text,ownerType int,fileId text)";
                        cmd.CommandText = sql;
                    }
                    // The result is true only when the engine reports exactly one affected row.
                    return cmd.ExecuteNonQuery() == 1;
                });
        }

        /// <summary>
        /// 为了兼容旧数据库，在生成旧表，该过程为模拟旧数据库
        /// </summary>
        public static void CreateVersionTable()
        {
            // Runs against UserInfoDB.Instance; the "if not exists" clause makes repeated calls
            // harmless.
            UserInfoDB.Instance.ExecuteSQLRequest<bool>(CreateVersionTableOp(), false);
        }
        /// <summary>
        /// 为了兼容旧数据库，在生成旧表，该过程为模拟旧数据库
        /// </summary>
        private static SQLOperator.SqlOperation<bool> CreateVersionTableOp()
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Create Version table: T_Version");
            }
            return new SQLOperator.SqlOperation<bool>(
                cmd =>
                {
                    // The table has three columns; UpdateTableOp later writes only DBVersion, so
                    // id and APPVersion stay null on rows it inserts.
                    string sql = "create table if not exists T_Version(id VARCHAR(64) primary key,DBVersion short,APPVersion short)";
                    cmd.CommandText = sql;
                    return cmd.ExecuteNonQuery() == 1;
                });
        }

        /// <summary>
        /// 检查该表中的DBVersion字段得最大值大于0肯定是老版本
        /// </summary>
        public static int GetDBVersion()
        {
            // Returns 0 when T_Version has no rows or when the query throws, so a caller cannot
            // tell a missing table from an empty one.
            return UserInfoDB.Instance.ExecuteSQLRequest<int>(GetDBVersionOp(), false);
        }
        /// <summary>
        /// 检查该表中的DBVersion字段得最大值大于0肯定是老版本
        /// </summary>
        private static SQLOperator.SqlOperation<int> GetDBVersionOp()
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Get DBVersion Information");
            }
            // The result variable lives outside the lambda and is captured by it; each
            // GetDBVersion call builds a new operation, so a value never carries over between
            // calls.
            int dbVersion = 0;

            return new SQLOperator.SqlOperation<int>(
                cmd =>
                {
                    // max() always yields one row; on an empty table that row holds NULL, which
                    // the null check below maps to 0.
                    cmd.CommandText = "select max(DBVersion) from T_Version";
                    try
                    {
                        // The reader is disposed before the lambda returns, even when reading
                        // throws.
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // With DBVersion rows holding 1 and 3, max gives 3 and that is
                                // returned; the value is read as a 16-bit integer to match the
                                // "short" column type.
                                dbVersion = reader.IsDBNull(0) ? 0 : reader.GetInt16(0);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure, such as T_Version not existing yet, is swallowed and the
                        // value read so far (normally 0) is returned.
                        return dbVersion;
                    }
                    return dbVersion;
                });
        }

        /// <summary>
        /// 为表增加字段
        /// </summary>
        public static bool AlterTable(string tableName, string colName, string colType)
        {
            // Wraps the operation without a try, but the operation itself catches every error, so
            // the result is a plain true or false.
            return UserInfoDB.Instance.ExecuteSQLRequest<bool>(AlterTableOp(tableName, colName, colType), false);
        }
        /// <summary>
        /// 为表增加字段
        /// </summary>
        private static SQLOperator.SqlOperation<bool> AlterTableOp(string tableName, string colName, string colType)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Alter table:" + tableName);
            }

            return new SQLOperator.SqlOperation<bool>(
                cmd =>
                {
                    try
                    {
                        // Name and type are pasted into the SQL text, since identifiers cannot be
                        // bound as parameters; for ("T_Version", "APPVersion", "short") the text
                        // is "ALTER TABLE T_Version add  APPVersion short".
                        cmd.CommandText = "ALTER TABLE " + tableName + " add  " + colName + " " + colType;
                        cmd.ExecuteNonQuery();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // SQLite reports an existing column with a message containing "duplicate
                        // column name", so re-running a migration that adds the same column still
                        // counts as success.
                        if (ex.Message.Contains("duplicate"))
                        {//如果已存在相同字段，则不需要插入值
                            return true;
                        }
                        return false;
                    }
                });
        }

        /// <summary>
        /// 为了兼容旧数据库，数据库升级完成后，试用该过程生成该实体
        /// </summary>
        public static void UpdateTable(string tableName, string value)
        {
            // Writes the given version into the single-value table named by tableName, inserting a
            // row when none exist and updating otherwise.
            UserInfoDB.Instance.ExecuteSQLRequest<bool>(UpdateTableOp(tableName, value), false);
        }
        /// <summary>
        /// 为了兼容旧数据库，数据库升级完成后，试用该过程生成该实体
        /// </summary>
        private static SQLOperator.SqlOperation<bool> UpdateTableOp(string tableName, string value)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("update table:" + tableName);
            }

            return new SQLOperator.SqlOperation<bool>(
                cmd =>
                {
                    string sql = "";
                    // Counts rows whose DBVersion is not null to choose between insert and update.
                    cmd.CommandText = "select count(DBVersion) from " + tableName;
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // A count of 0 means no version row exists yet: a first run inserts
                            // one row, and later runs update every row's DBVersion to the new
                            // value.
                            if (reader.GetInt16(0) <= 0)
                            {//插入
                                sql = "insert into " + tableName + " (DBVersion ) values(@DBVersion)";
                            }
                            else
                            {
                                // This update has no where clause, so every row in the table
                                // receives the same version.
                                sql = "update " + tableName + " set DBVersion=@DBVersion";//更新
                            }
                        }
                    }
                    // sql is still empty if the reader returned no row; count() always returns one
                    // row, so in practice one of the two branches sets it.
                    cmd.CommandText = sql;
                    // The version is passed as a string; SQLite stores it according to the
                    // column's declared affinity.
                    cmd.Parameters.AddWithValue("@DBVersion", value);
                    // True only when exactly one row was inserted or updated; an update over two
                    // rows gives false.
                    return cmd.ExecuteNonQuery() == 1;
                });
        }

        /// <summary>
        /// Runs any caller-supplied query and returns the first column of each row as a string; any
        /// exception, including a non-text first column, yields an empty list.
        /// </summary>
        public static List<string> GetTableName(string sqlStr)
        {
            try
            {
                return UserInfoDB.Instance.ExecuteSQLRequest<List<string>>(GetTableNameOp(sqlStr), false);
            }
            catch
            {
                return new List<string>();
            }
        }
        private static SQLOperator.SqlOperation<System.Collections.Generic.List<string>> GetTableNameOp(string sqlStr)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Get table name");
            }
            return new SQLOperator.SqlOperation<List<string>>(
                cmd =>
                {
                    List<string> list = new List<string>();
                    // The text is used as given, so the caller is responsible for a query whose
                    // first column is text, such as a select of name from sqlite_master.
                    cmd.CommandText = sqlStr;
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // GetString throws on a NULL or non-text value; the wrapper's catch
                            // then replaces the whole result with an empty list.
                            string tableName = reader.GetString(0);
                            list.Add(tableName);
                        }
                    }
                    return list;
                });
        }


        /// <summary>
        /// Drops the named table; no try here, so errors reach the caller.
        /// </summary>
        public static bool DeleteTable(string tableName)
        {
            return UserInfoDB.Instance.ExecuteSQLRequest<bool>(DeleteTableOp(tableName), false);
        }

        private static SQLOperator.SqlOperation<bool> DeleteTableOp(string tableName)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete FileTransfer Information table");
            }
            return new SQLOperator.SqlOperation<bool>(
                cmd =>
                {
                    // The name is formatted straight into the statement; "IF EXISTS" makes
                    // dropping a missing table a no-op rather than an error.
                    cmd.CommandText = string.Format("DROP TABLE IF EXISTS {0}", tableName);
                    // DROP TABLE affects no rows, so this normally yields false even after a
                    // successful drop.
                    return cmd.ExecuteNonQuery() == 1;
                });
        }
        /// <param name="fileType">类型：上传[0]/下载[1]</param>
        public static bool DeleteTransByTypeTable(int fileType)
        {
            // No try block, so a database error reaches the caller.
            return UserInfoDB.Instance.ExecuteSQLRequest<bool>(DeleteTransByTypeTableOp(fileType), false);
        }

        /// <param name="fileType">类型：上传[0]/下载[1]</param>
        private static SQLOperator.SqlOperation<bool> DeleteTransByTypeTableOp(int fileType)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete FileTransfer Information table by fileType");
            }
            return new SQLOperator.SqlOperation<bool>(
                cmd =>
                {
                    // Removes every queued transfer of one direction from the current user's queue
                    // table.
                    cmd.CommandText = "delete from " + TABLE_FILETRANSFER_INFO + " where fileType=@fileType";
                    cmd.Parameters.AddWithValue("@fileType", fileType);
                    // True only when exactly one row was removed; deleting three uploads gives
                    // false.
                    return cmd.ExecuteNonQuery() == 1;
                });
        }

        /// <summary>
        /// Loads the whole active-transfer queue for the current table name; a thrown exception
        /// yields an empty list.
        /// </summary>
        public static List<FileTransferObject> SearchAllFileObject()
        {
            try
            {
                return UserInfoDB.Instance.ExecuteSQLRequest<List<FileTransferObject>>(SearchAllFileObjectOp(), false);
            }
            catch (Exception)
            {
                return new List<FileTransferObject>();
            }
        }

        private static SQLOperator.SqlOperation<List<FileTransferObject>> SearchAllFileObjectOp()
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search FileTransfer Information table");
            }
            return new SQLOperator.SqlOperation<List<FileTransferObject>>(
                cmd =>
                {
                    // "select *" makes the reader below depend on the column order created in
                    // createTableOp.
                    cmd.CommandText = "select * from " + TABLE_FILETRANSFER_INFO;
                    List<FileTransferObject> objList = new List<FileTransferObject>();

                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                // Each NULL column becomes a default: empty string for text, 0 for
                                // numbers, UNKNOWN for workSpace, false for transStatus and "0"
                                // for executeSize.
                                FileTransferObject file = new FileTransferObject
                                {
                                    Id = reader.IsDBNull(0) ? "" : reader.GetString(0),
                                    TransferType = reader.IsDBNull(1) ? 0 : reader.GetInt16(1),
                                    SavePath = reader.IsDBNull(2) ? "" : reader.GetString(2),
                                    TotalSize = reader.IsDBNull(3) ? 0 : reader.GetInt64(3),
                                    OtherId = reader.IsDBNull(4) ? "" : reader.GetString(4),
                                    OwnerType = reader.IsDBNull(5) ? 0 : Convert.ToInt16(reader.GetString(5)),
                                    ParentId = reader.IsDBNull(6) ? "" : reader.GetString(6),
                                    LocalPath = reader.IsDBNull(7) ? "" : reader.GetString(7),
                                    ParentPath = reader.IsDBNull(8) ? "" : reader.GetString(8),
                                    WorkSpace = reader.IsDBNull(9) ? (WorkSpaceEnum)WorkSpaceEnum.UNKNOWN : (WorkSpaceEnum)reader.GetInt16(9),
                                    FileId = reader.IsDBNull(10) ? "" : reader.GetString(10),
                                    TransStatus = (!reader.IsDBNull(11)) && reader.GetBoolean(11),
                                    ExecuteSize = reader.IsDBNull(12) ? "0" : reader.GetString(12),
                                    TotalTime = reader.IsDBNull(13) ? 0 : reader.GetInt64(13)
                                };
                                // Rows are added one by one, so if reading fails midway the rows
                                // read before the failure are still returned.
                                objList.Add(file);
                            }
                        }
                        catch (Exception e)
                        {
                            // A bad row, such as a non-numeric ownerType text for Convert.ToInt16,
                            // ends the loop here; the error is only logged at debug level.
                            log.Debug(e.Message, e);
                        }
                    }
                    // Returns an empty list when the table has no rows.
                    return objList;
                });
        }

        /// <summary>
        /// Returns the affected-row count from the operation, normally 1, or -1 when the call
        /// throws, for instance when the id already exists as primary key.
        /// </summary>
        public static int InsertFileTransferObject(FileTransferObject file)
        {
            try
            {
                // Runs against UserInfoDB.Instance and the current TABLE_FILETRANSFER_INFO name,
                // so it targets the per-user table only after CreateTable has run.
                return UserInfoDB.Instance.ExecuteSQLRequest<int>(InsertFileTransferObjectOp(file), false);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        private static SQLOperator.SqlOperation<int> InsertFileTransferObjectOp(FileTransferObject file)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Inser File Transfer Information table");
            }
            return new SQLOperator.SqlOperation<int>(
                cmd =>
                {

                    // Fourteen columns in the same order as the table; all values are bound as
                    // parameters, only the table name is concatenated.
                    cmd.CommandText = "insert into " + TABLE_FILETRANSFER_INFO + " (id,fileType,savePath,totalSize,otherId,ownerType,parentId,localPath,parentPath,workSpace,fileId,transStatus,executeSize,totalTime)values(@id,@fileType,@savePath,@totalSize,@otherId,@ownerType,@parentId,@localPath,@parentPath,@workSpace,@fileId,@transStatus,@executeSize,@totalTime)";
                    cmd.Parameters.AddWithValue("@id", file.Id);
                    cmd.Parameters.AddWithValue("@fileType", file.TransferType);
                    cmd.Parameters.AddWithValue("@savePath", file.SavePath);
                    cmd.Parameters.AddWithValue("@totalSize", file.TotalSize);
                    cmd.Parameters.AddWithValue("@otherId", file.OtherId);
                    cmd.Parameters.AddWithValue("@ownerType", file.OwnerType);
                    cmd.Parameters.AddWithValue("@parentId", file.ParentId);
                    cmd.Parameters.AddWithValue("@localPath", file.LocalPath);
                    cmd.Parameters.AddWithValue("@parentPath", file.ParentPath);
                    // The enum is cast to short to match the integer stored and later read back
                    // with GetInt16.
                    cmd.Parameters.AddWithValue("@workSpace", (short)file.WorkSpace);
                    cmd.Parameters.AddWithValue("@fileId", file.FileId);
                    cmd.Parameters.AddWithValue("@transStatus", file.TransStatus);
                    cmd.Parameters.AddWithValue("@executeSize", file.ExecuteSize);
                    cmd.Parameters.AddWithValue("@totalTime", file.TotalTime);
                    // Returns the engine's affected-row count, 1 for a successful single insert.
                    return cmd.ExecuteNonQuery();
                });
        }
        /// <summary>
        /// Inserts a batch of queue rows through one operation; -1 if the call throws.
        /// </summary>
        public static int InsertTransferObject(List<FileTransferObject> fileList)
        {
            try
            {
                return UserInfoDB.Instance.ExecuteSQLRequest<int>(InsertTransferObjectOp(fileList), false);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Reuses one command for every row, setting the same statement text each pass before
        /// executing.
        /// </summary>
        private static SQLOperator.SqlOperation<int> InsertTransferObjectOp(List<FileTransferObject> fileList)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Inser File Transfer Information table");
            }
            return new SQLOperator.SqlOperation<int>(
                cmd =>
                {
                    // The rows are executed in list order; a failure stops the loop with earlier
                    // rows already executed.
                    foreach (var file in fileList)
                    {
                        // The text is identical on every pass; only the parameter values change
                        // from row to row.
                        cmd.CommandText = "insert into " + TABLE_FILETRANSFER_INFO + " (id,fileType,savePath,totalSize,otherId,ownerType,parentId,localPath,parentPath,workSpace,fileId,transStatus,executeSize,totalTime)values(@id,@fileType,@savePath,@totalSize,@otherId,@ownerType,@parentId,@localPath,@parentPath,@workSpace,@fileId,@transStatus,@executeSize,@totalTime)";
                        cmd.Parameters.AddRange(new SQLiteParameter[]
                        {
                            new SQLiteParameter("@id",file.Id),
                            new SQLiteParameter("@fileType",file.TransferType),
                            new SQLiteParameter("@savePath",file.SavePath),
                            new SQLiteParameter("@totalSize",file.TotalSize),
                            new SQLiteParameter("@otherId",file.OtherId),
                            new SQLiteParameter("@ownerType",file.OwnerType),
                            new SQLiteParameter("@parentId",file.ParentId),
                            new SQLiteParameter("@localPath",file.LocalPath),
                            new SQLiteParameter("@parentPath",file.ParentPath),
                            new SQLiteParameter("@workSpace",(short)file.WorkSpace),
                            new SQLiteParameter("@fileId",file.FileId),
                            new SQLiteParameter("@transStatus",file.TransStatus),
                            new SQLiteParameter("@executeSize",file.ExecuteSize),
                            new SQLiteParameter("@totalTime",file.TotalTime)
                        });
                        // The per-row count is not summed, so the caller gets no count of inserted
                        // rows.
                        cmd.ExecuteNonQuery();
                    }
                    // Returns 1 whenever the loop finishes, including for an empty list where
                    // nothing is executed.
                    return 1;
                });
        }

        /// <summary>
        /// Removes one queue row by id; false when the call throws or when no row matched.
        /// </summary>
        public static bool DeleteFileTransferObject(string id)
        {
            try
            {
                return UserInfoDB.Instance.ExecuteSQLRequest<bool>(DeleteFileTransferObjectOp(id), false);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static SQLOperator.SqlOperation<bool> DeleteFileTransferObjectOp(string id)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return new SQLOperator.SqlOperation<bool>(
                cmd =>
                {
                    // The id is bound as a parameter, so ids containing quotes need no escaping.
                    cmd.CommandText = "delete from " + TABLE_FILETRANSFER_INFO + " where id=@id";
                    cmd.Parameters.AddWithValue("@id", id);
                    // True only when exactly one row was removed; an unknown id gives false.
                    return cmd.ExecuteNonQuery() == 1;
                });
        }

        /// <summary>
        /// Clears all uploads (isUpload true) or all downloads (false) from the queue; exceptions
        /// become false.
        /// </summary>
        public static bool DeleteFileTransferList(bool isUpload)
        {
            try
            {
                return UserInfoDB.Instance.ExecuteSQLRequest<bool>(DeleteFileTransferListOp(isUpload), false);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static SQLOperator.SqlOperation<bool> DeleteFileTransferListOp(bool isUpload)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return new SQLOperator.SqlOperation<bool>(
                cmd =>
                {
                    cmd.CommandText = "delete from " + TABLE_FILETRANSFER_INFO + " where fileType=@fileType";
                    // Maps the flag to the stored fileType code: true gives 0, false gives 1.
                    cmd.Parameters.AddWithValue("@fileType", isUpload == true ? 0 : 1);
                    // True only when exactly one row was removed, so clearing two queued uploads
                    // returns false.
                    return cmd.ExecuteNonQuery() == 1;
                });
        }
        /// <summary>
        /// Saves progress for one queued transfer, the executed size as text and the elapsed time;
        /// exceptions become false.
        /// </summary>
        public static bool UpdateFileTransferObject(string id, string executeSize, long totalTime)
        {
            try
            {
                return UserInfoDB.Instance.ExecuteSQLRequest<bool>(UpdateFileTransferObjectOp(id, executeSize, totalTime), false);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static SQLOperator.SqlOperation<bool> UpdateFileTransferObjectOp(string id, string executeSize, long totalTime)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Update Transfer table");
            }
            return new SQLOperator.SqlOperation<bool>(
                cmd =>
                {
                    // Only executeSize and totalTime change; transStatus keeps its stored value,
                    // unlike UpdateFileTransStatusOp.
                    cmd.CommandText = "update " + TABLE_FILETRANSFER_INFO + " set executeSize=@executeSize,totalTime=@totalTime where id=@id";
                    cmd.Parameters.AddWithValue("@executeSize", executeSize);
                    cmd.Parameters.AddWithValue("@totalTime", totalTime);
                    cmd.Parameters.AddWithValue("@id", id);
                    // False when no row has the given id.
                    return cmd.ExecuteNonQuery() == 1;
                });
        }

        /// <summary>
        /// Saves progress and the running flag together for one queued transfer; exceptions become
        /// false.
        /// </summary>
        public static bool UpdateFileTransStatus(string id, bool isRunning, string executeSize, long totalTime)
        {
            try
            {
                return UserInfoDB.Instance.ExecuteSQLRequest<bool>(UpdateFileTransStatusOp(id, isRunning, executeSize, totalTime), false);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static SQLOperator.SqlOperation<bool> UpdateFileTransStatusOp(string id, bool isRunning, string executeSize, long totalTime)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Update TransferStatus table");
            }
            return new SQLOperator.SqlOperation<bool>(
                cmd =>
                {
                    // Writes all three progress columns in one statement, so status and progress
                    // cannot be stored in different calls half done.
                    cmd.CommandText = "update " + TABLE_FILETRANSFER_INFO + " set transStatus=@transStatus,executeSize=@executeSize,totalTime=@totalTime where id=@id";
                    cmd.Parameters.AddWithValue("@transStatus", isRunning);
                    cmd.Parameters.AddWithValue("@executeSize", executeSize);
                    cmd.Parameters.AddWithValue("@totalTime", totalTime);
                    cmd.Parameters.AddWithValue("@id", id);
                    return cmd.ExecuteNonQuery() == 1;
                });
        }

        /// <summary>
        /// Removes one history row by id; exceptions become false.
        /// </summary>
        public static bool DeleteHisFileObject(string id)
        {
            try
            {
                return UserInfoDB.Instance.ExecuteSQLRequest<bool>(DeleteHisFileObjectOp(id), false);
            }
            catch (Exception)
            {
                return false;
            }
        }
        private static SQLOperator.SqlOperation<bool> DeleteHisFileObjectOp(string id)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return new SQLOperator.SqlOperation<bool>(
                cmd =>
                {
                    // Targets the history table, so rows in the active queue with the same id are
                    // untouched.
                    cmd.CommandText = "delete from " + TABLE_FILETRANSFERHIS_INFO + " where id=@id";
                    cmd.Parameters.AddWithValue("@id", id);
                    return cmd.ExecuteNonQuery() == 1;
                });
        }

        /// <summary>
        /// 插入完成任务数据
        /// </summary>
        public static int InsertHisFileObject(CompleteTask completeTask)
        {
            try
            {
                // Returns the affected-row count, normally 1, or -1 when the call throws, such as
                // on a repeated id.
                return UserInfoDB.Instance.ExecuteSQLRequest<int>(InsertHisFileObjectOp(completeTask), false);
            }
            catch (Exception)
            {
                // Any exception, including the primary-key conflict on a repeated id, becomes -1.
                return -1;
            }
        }

        private static SQLOperator.SqlOperation<int> InsertHisFileObjectOp(CompleteTask completeTask)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return new SQLOperator.SqlOperation<int>(
                cmd =>
                {
                    // All eleven history columns are written, unlike the batch overload below,
                    // which fills only six.
                    cmd.CommandText = "insert into " + TABLE_FILETRANSFERHIS_INFO + " (id,fileName,fileSize,transferTime,fileType,transferInfo,totalTime,parentIds,parentPaths,ownerType,fileId)values(@id,@fileName,@fileSize,@transferTime,@fileType,@transferInfo,@totalTime,@parentIds,@parentPaths,@ownerType,@fileId)";
                    cmd.Parameters.AddWithValue("@id", completeTask.Id);
                    cmd.Parameters.AddWithValue("@fileName", completeTask.FileName);
                    cmd.Parameters.AddWithValue("@fileSize", completeTask.FileSize);
                    cmd.Parameters.AddWithValue("@transferTime", completeTask.TransferTime);
                    cmd.Parameters.AddWithValue("@fileType", completeTask.TransferType);
                    cmd.Parameters.AddWithValue("@transferInfo", completeTask.TransferInfo);
                    cmd.Parameters.AddWithValue("@totalTime", completeTask.TotalTime);
                    cmd.Parameters.AddWithValue("@parentIds", completeTask.ParentIds);
                    cmd.Parameters.AddWithValue("@parentPaths", completeTask.ParentPaths);
                    cmd.Parameters.AddWithValue("@ownerType", completeTask.OwnerType);
                    cmd.Parameters.AddWithValue("@fileId", completeTask.FileId);
                    // Returns the engine's affected-row count.
                    return cmd.ExecuteNonQuery();
                });
        }
        /// <summary>
        /// 插入完成任务数据
        /// </summary>
        public static int InsertHisFileObject(List<CompleteTask> completeTaskList)
        {
            try
            {
                // Returns the number of rows inserted by the single multi-row statement, or -1
                // when the call throws.
                return UserInfoDB.Instance.ExecuteSQLRequest<int>(InsertHisFileObjectOp(completeTaskList), false);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        private static SQLOperator.SqlOperation<int> InsertHisFileObjectOp(List<CompleteTask> completeTaskList)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return new SQLOperator.SqlOperation<int>(
                cmd =>
                {
                    // Builds one statement with a values tuple per task so the whole batch runs in
                    // a single ExecuteNonQuery.
                    StringBuilder sb = new StringBuilder();
                    // Only six columns are listed; totalTime, parentIds, parentPaths, ownerType
                    // and fileId stay NULL for batch rows, which SearchAllCompleteTaskOp reads
                    // back as 0 or "".
                    sb.Append("insert into " + TABLE_FILETRANSFERHIS_INFO + " (id,fileName,fileSize,transferTime,fileType,transferInfo)values");
                    int index = 0;
                    foreach (CompleteTask completeTask in completeTaskList)
                    {
                        // Parameter names carry the row index so each tuple binds its own values:
                        // with two tasks the text ends
                        // "values(@id0,...,@transferInfo0),(@id1,...,@transferInfo1)".
                        sb.AppendFormat("(@id{0},@fileName{0},@fileSize{0},@transferTime{0},@fileType{0},@transferInfo{0})", index);
                        cmd.Parameters.AddWithValue("@id" + index, completeTask.Id);
                        cmd.Parameters.AddWithValue("@fileName" + index, completeTask.FileName);
                        cmd.Parameters.AddWithValue("@fileSize" + index, completeTask.FileSize);
                        cmd.Parameters.AddWithValue("@transferTime" + index, completeTask.TransferTime);
                        cmd.Parameters.AddWithValue("@fileType" + index, completeTask.TransferType);
                        cmd.Parameters.AddWithValue("@transferInfo" + index, completeTask.TransferInfo);
                        index++;
                        // A comma is added only while more tasks remain, so the last tuple has no
                        // trailing comma; with two tasks, index 1 adds one and index 2 does not.
                        if (index < completeTaskList.Count)
                        {
                            sb.Append(",");
                        }
                    }
                    // The text is assigned after the loop because the tuple list is only complete
                    // then; the parameters were added to the command along the way.
                    cmd.CommandText = sb.ToString();
                    // One statement means one id clash makes the whole batch fail with nothing
                    // inserted; the wrapper then returns -1.
                    return cmd.ExecuteNonQuery();
                });
        }


        /// <summary>
        /// Loads the whole completion history, newest first; any exception yields an empty list.
        /// </summary>
        public static List<CompleteTask> SearchAllCompleteTask()
        {
            try
            {
                return UserInfoDB.Instance.ExecuteSQLRequest<List<CompleteTask>>(SearchAllCompleteTaskOp(), false);
            }
            catch (Exception)
            {
                // Errors inside the operation are not caught there, so a bad row empties the whole
                // result here instead of returning a partial list.
                return new List<CompleteTask>();
            }
        }

        private static SQLOperator.SqlOperation<List<CompleteTask>> SearchAllCompleteTaskOp()
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search FileTransfer Information table");
            }
            return new SQLOperator.SqlOperation<List<CompleteTask>>(
                cmd =>
                {
                    // transferTime is a text column, so "newest first" holds only as far as the
                    // stored strings sort the same way as the times they hold.
                    cmd.CommandText = "select * from " + TABLE_FILETRANSFERHIS_INFO + " order by transferTime desc";
                    List<CompleteTask> objList = new List<CompleteTask>();

                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Indexes follow the history table's column order; NULLs become "" for
                            // text and 0 for numbers, which also covers the columns the batch
                            // insert leaves empty.
                            CompleteTask temp = new CompleteTask
                            {
                                Id = reader.IsDBNull(0) ? "" : reader.GetString(0),
                                FileName = reader.IsDBNull(1) ? "" : reader.GetString(1),
                                FileSize = reader.IsDBNull(2) ? 0 : reader.GetInt64(2),
                                TransferTime = reader.IsDBNull(3) ? "" : reader.GetString(3),
                                TransferType = reader.IsDBNull(4) ? 0 : reader.GetInt16(4),
                                TransferInfo = reader.IsDBNull(5) ? "" : reader.GetString(5),
                                TotalTime = reader.IsDBNull(6) ? 0 : reader.GetInt64(6),
                                ParentIds = reader.IsDBNull(7) ? "" : reader.GetString(7),
                                ParentPaths = reader.IsDBNull(8) ? "" : reader.GetString(8),
                                OwnerType = reader.IsDBNull(9) ? 0 : reader.GetInt32(9),
                                FileId = reader.IsDBNull(10) ? "" : reader.GetString(10)
                            };
                            // Rows keep the order from the query, so the list is already sorted
                            // for display.
                            objList.Add(temp);
                        }
                    }
                    // An empty table gives an empty list.
                    return objList;
                });
        }

        /// <summary>
        /// Deletes every row from the named table and returns the count; there is no try, so errors
        /// reach the caller.
        /// </summary>
        public static int DeleteAllData(string talbeName)
        {
            return UserInfoDB.Instance.ExecuteSQLRequest<int>(DeleteAllDataOp(talbeName), false);
        }
        private static SQLOperator.SqlOperation<int> DeleteAllDataOp(string talbeName)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync DeleteAllDataOp");
            }
            return new SQLOperator.SqlOperation<int>(
                cmd =>
                {
                    // The name is concatenated into the statement, so it must be a real table name
                    // such as one returned by GetTableName.
                    cmd.CommandText = "delete from " + talbeName;
                    // With no where clause the count is the table's former row count; an empty
                    // table gives 0.
                    return cmd.ExecuteNonQuery();
                });
        }
    }
}
