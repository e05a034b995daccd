/*
 * Keeps sync state in SQLite through SyncInfoDB: a SyncfileInfo table of local/cloud folder pairs,
 * a SyncErrorInfo table of failures, and per-folder file tables whose names callers supply. Each
 * public or internal method builds an SQLOperator.SqlOperation delegate in a private factory and
 * passes it to SyncInfoDB.Instance.ExecuteSQLRequest, which supplies the SQLiteCommand the
 * delegate fills and runs. A file table must be created with CreateTable(tableName) before the row
 * methods use that name. Readers map columns by position from select *, so they depend on the
 * column order fixed in the create statements.
 */
using CloudBox.Disk.Object;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Text;

namespace CloudBox.DAO
{
    /// <summary>
    /// Static data-access helpers; the only shared state is the logger and the SQL constants.
    /// </summary>
    public class SyncFileDAO
    {
        /// <summary>
        /// Logger for this class; each Op factory checks IsDebugEnabled before writing its message.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(SyncFileDAO));

        /// <summary>
        /// Name of the folder-pair table; createTableOp compares against it to pick a schema, while
        /// the query strings below spell the same name out literally.
        /// </summary>
        public const string TABLE_SYNCFILE_INFO = "SyncfileInfo";

        /// <summary>
        /// Folder-pair schema; its column order (id, userId, syncType, cloudFoldPath,
        /// localFoldPath, cloudFoldId, foldName, parentIds, ownerType) is the ordinal order that
        /// GetAllSynInfoOp and GetSynInfoByIdOp read with GetValue(0) to GetValue(8).
        /// </summary>
        private const String CREATE_SYNC_FILE_INFO = "create table if not exists SyncfileInfo(id VARCHAR(64) primary key,userId VARCHAR(64),syncType short,cloudFoldPath text,localFoldPath text,cloudFoldId VARCHAR(64),foldName VARCHAR(64),parentIds VARCHAR(64),ownerType short)";

        /// <summary>
        /// Creates the folder-pair table; the bool result of the operation is discarded.
        /// </summary>
        internal static void CreateTable()
        {
            SyncInfoDB.Instance.ExecuteSQLRequest<bool>(createTableOp(TABLE_SYNCFILE_INFO), false);
        }

        /// <summary>
        /// Builds the delegate that picks one of three schemas by name: the folder-pair table, the
        /// error table, or, for any other name, a per-folder file table. The debug message is
        /// written when the delegate is built, not when it runs, and the same holds for every
        /// factory below.
        /// </summary>
        private static SQLOperator.SqlOperation<bool> createTableOp(String tableName)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Create Sync Information table: SyncfileInfo");
            }
            return delegate(SQLiteCommand cmd)
            {
                // "if not exists" in each branch lets a repeated call against an existing table
                // succeed without error and without touching its rows.
                if (tableName.Equals(TABLE_SYNCFILE_INFO))
                {
                    cmd.CommandText = CREATE_SYNC_FILE_INFO;
                }
                else if (tableName.Equals("SyncErrorInfo"))
                {
                    // Every column except id has a default, so an insert may leave columns out and
                    // get empty text or zero.
                    cmd.CommandText = "create table if not exists " + tableName + "(id VARCHAR(64) primary key,parentId VARCHAR(64) default '',fileId VARCHAR(64) default '',syncType short default 0,fileName text default '',cloudPath text default '',localPath text default '', errorTime long default 0, failMsg text default '')";
                }
                else
                {
                    // File-table schema; the three FileObject readers below take columns 0 to 8 in
                    // exactly this order, so reordering or adding columns here shifts every
                    // reader.
                    cmd.CommandText = "create table if not exists " + tableName + "(id VARCHAR(64) primary key,parentId VARCHAR(64) default '',fileType short default 1,fileName text default '',fileSize long default 0,hash VARCHAR(64) default '',localPath text default '', localCreationTime long default 0, localWriteTime long default 0)";
                }
                cmd.ExecuteNonQuery();
                // The delegate returns true whenever ExecuteNonQuery does not throw; the row count
                // of a DDL statement is not used.
                return true;
            };
        }

        /// <summary>
        /// Public form for any table name; call it for a per-folder file table before inserting,
        /// searching, updating or deleting rows under that name.
        /// </summary>
        public static bool CreateTable(String tableName)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<bool>(createTableOp(tableName), false);
        }

        /// <summary>
        /// Drops the named table and all its rows; IF EXISTS makes a missing table a no-op rather
        /// than an error, and the delegate returns true in both cases.
        /// </summary>
        public static bool DeleteTable(String tableName)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<bool>(DeleteTableOp(tableName), false);
        }

        private static SQLOperator.SqlOperation<bool> DeleteTableOp(String tableName)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                // SQLite cannot bind a table name as a parameter, so the name is placed into the
                // statement text.
                cmd.CommandText = String.Format("DROP TABLE IF EXISTS {0}", tableName);
                cmd.ExecuteNonQuery();
                return true;
            };
        }

        /// <summary>
        /// Returns the id of every row in the named file table; an empty table yields an empty
        /// list.
        /// </summary>
        public static List<String> SqlSearchFileObjectId(String tableName)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<List<String>>(SearchFileObjectIdOp(tableName), false);
        }

        private static SQLOperator.SqlOperation<List<String>> SearchFileObjectIdOp(String talbeName)
        {

            // The list is created when the operation is built and filled when it runs; each
            // SqlSearchFileObjectId call builds a new operation and so gets a new list.
            List<String> fileIds = new List<String>();
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "select id from " + talbeName;
                cmd.Parameters.AddWithValue("@id", "");
                // The using block disposes the reader before the list is returned, freeing the
                // command for the next statement.
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        fileIds.Add(rdr.GetString(0));
                    }
                }
                return fileIds;
            };
        }

        /// <summary>
        /// Deletes the rows of the named table whose id is in deleteIds and returns the number
        /// removed, or -1 when the list is empty.
        /// </summary>
        public static int SqlDeleteUnvalidData(String talbeName, List<String> deleteIds)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<int>(DeleteUnvalidDataOp(talbeName, deleteIds), false);
        }

        private static SQLOperator.SqlOperation<int> DeleteUnvalidDataOp(String talbeName, List<String> deleteIds)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                // With no ids the text would end in an unclosed "in (", so the delegate returns -1
                // without running any SQL.
                if (deleteIds.Count < 1)
                {
                    return -1;
                }
                String ids = "(";
                // Each id gets its own numbered parameter and placeholder; for three ids the text
                // becomes (@delId0,@delId1,@delId2), the last placeholder closing the parenthesis
                // instead of adding a comma.
                for (int i = 0; i < deleteIds.Count; i++)
                {
                    cmd.Parameters.AddWithValue("@delId" + i, deleteIds[i]);
                    if (i == deleteIds.Count - 1)
                    {
                        ids = ids + "@delId" + i + ")";
                        continue;
                    }
                    ids = ids + "@delId" + i + ",";
                }
                cmd.CommandText = "delete from " + talbeName + " where id in " + ids;
                cmd.Parameters.AddWithValue("@deleteIds", "");
                return cmd.ExecuteNonQuery();
            };
        }

        /// <summary>
        /// Writes one file record into the named table, replacing any row with the same id; returns
        /// the affected-row count of the insert.
        /// </summary>
        public static int SqlInsertFileObject(String talbeName, FileObject file)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<int>(InsertFileObjectOp(talbeName, file), false);
        }

        private static SQLOperator.SqlOperation<int> InsertFileObjectOp(String talbeName, FileObject file)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                // Deleting the id first turns the insert into a replace, so writing the same id
                // twice does not hit the primary-key constraint.
                cmd.CommandText = "delete from " + talbeName + " where id=@id";
                cmd.Parameters.AddWithValue("@id", file.Id);
                cmd.ExecuteNonQuery();
                // The column list follows the file-table schema; LocalLastWriteTime is stored in
                // the localWriteTime column.
                cmd.CommandText = "insert into " + talbeName + " (id,parentId,fileType,fileName,fileSize,hash,localPath, localCreationTime, localWriteTime)values(@id,@parentId,@fileType,@fileName,@fileSize,@hash,@localPath, @localCreationTime, @localWriteTime)";
                cmd.Parameters.AddWithValue("@id", file.Id);
                cmd.Parameters.AddWithValue("@parentId", file.ParentId);
                cmd.Parameters.AddWithValue("@fileType", file.FileType);
                cmd.Parameters.AddWithValue("@fileName", file.FileName);
                cmd.Parameters.AddWithValue("@fileSize", file.FileSize);
                cmd.Parameters.AddWithValue("@hash", file.Hash);
                cmd.Parameters.AddWithValue("@localPath", file.LocalPath);
                cmd.Parameters.AddWithValue("@localCreationTime", file.LocalCreationTime);
                cmd.Parameters.AddWithValue("@localWriteTime", file.LocalLastWriteTime);
                return cmd.ExecuteNonQuery();
            };
        }

        /// <summary>
        /// Looks up one file record by id; returns null when no row matches.
        /// </summary>
        internal static FileObject SqlSearchFileObject(string tableName, string fileId)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<FileObject>(SearchFileObjectOp(tableName, fileId), false);
        }

        private static SQLOperator.SqlOperation<FileObject> SearchFileObjectOp(String talbeName, String fileId)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search Sync Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "select * from " + talbeName + " where id=@fileId";
                cmd.Parameters.AddWithValue("@fileId", fileId);
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    // The loop body returns on the first row; id is the file table's primary key,
                    // so no more than one row can match.
                    while (rdr.Read())
                    {
                        FileObject fileObject = new FileObject();
                        fileObject.Id = rdr.GetString(0);
                        fileObject.ParentId = rdr.GetString(1);
                        fileObject.FileType = rdr.GetInt16(2);
                        fileObject.FileName = rdr.GetString(3);
                        // FileSize and LocalPath are read as untyped values and converted, while
                        // the other columns use typed getters that expect the stored type to
                        // match.
                        fileObject.FileSize = Convert.ToInt64(rdr.GetValue(4));
                        fileObject.Hash = rdr.GetString(5);
                        fileObject.LocalPath = Convert.ToString(rdr.GetValue(6));
                        fileObject.LocalCreationTime = rdr.GetInt64(7);
                        fileObject.LocalLastWriteTime = rdr.GetInt64(8);
                        return fileObject;
                    }
                }
                return null;
            };
        }

        /// <summary>
        /// Finds a file record by its local path; returns null when none matches.
        /// </summary>
        public static FileObject SqlSearchFileObjectByPath(string tableName, string localPath)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<FileObject>(SearchFileObjectByPathOp(tableName, localPath), false);
        }

        private static SQLOperator.SqlOperation<FileObject> SearchFileObjectByPathOp(String talbeName, String localPath)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search Sync Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "select * from " + talbeName + " where localPath=@localPath";
                cmd.Parameters.AddWithValue("@localPath", localPath);
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    // localPath is not a key, so several rows may match; only the first row SQLite
                    // returns is mapped, and without ORDER BY which row that is is not fixed.
                    while (rdr.Read())
                    {
                        FileObject fileObject = new FileObject();
                        fileObject.Id = rdr.GetString(0);
                        fileObject.ParentId = rdr.GetString(1);
                        fileObject.FileType = rdr.GetInt16(2);
                        fileObject.FileName = rdr.GetString(3);
                        fileObject.FileSize = Convert.ToInt64(rdr.GetValue(4));
                        fileObject.Hash = rdr.GetString(5);
                        fileObject.LocalPath = Convert.ToString(rdr.GetValue(6));
                        fileObject.LocalCreationTime = rdr.GetInt64(7);
                        fileObject.LocalLastWriteTime = rdr.GetInt64(8);
                        return fileObject;
                    }
                }
                return null;
            };
        }

        /// <summary>
        /// Finds a file record under one parent by size plus creation and last-write times,
        /// ignoring id, name, path and hash; returns null when none matches.
        /// </summary>
        internal static FileObject SqlSearchFileObject(string tableName, string parentId, long creationTime, long lastWriteTime, long fileSize)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<FileObject>(SearchFileObjectOp(tableName, parentId, creationTime, lastWriteTime, fileSize), false);
        }
        private static SQLOperator.SqlOperation<FileObject> SearchFileObjectOp(String talbeName, String parentId, long creationTime, long lastWriteTime, long fileSize)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search Sync Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                // All four values must be equal; a row with parentId P, fileSize 1024 and the same
                // two time values is returned even if its fileName and localPath differ from the
                // caller's file.
                cmd.CommandText = "select * from " + talbeName + " where parentId=@parentId and fileSize =@fileSize and localCreationTime =@localCreationTime and localWriteTime=@localWriteTime";
                cmd.Parameters.AddWithValue("@parentId", parentId);
                cmd.Parameters.AddWithValue("@fileSize", fileSize);
                cmd.Parameters.AddWithValue("@localCreationTime", creationTime);
                cmd.Parameters.AddWithValue("@localWriteTime", lastWriteTime);
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    // When several rows share these four values only the first one returned is
                    // mapped.
                    while (rdr.Read())
                    {
                        FileObject fileObject = new FileObject();
                        fileObject.Id = rdr.GetString(0);
                        fileObject.ParentId = rdr.GetString(1);
                        fileObject.FileType = rdr.GetInt16(2);
                        fileObject.FileName = rdr.GetString(3);
                        fileObject.FileSize = Convert.ToInt64(rdr.GetValue(4));
                        fileObject.Hash = rdr.GetString(5);
                        fileObject.LocalPath = Convert.ToString(rdr.GetValue(6));
                        fileObject.LocalCreationTime = rdr.GetInt64(7);
                        fileObject.LocalLastWriteTime = rdr.GetInt64(8);
                        return fileObject;
                    }
                }
                return null;
            };
        }

        /// <summary>
        /// Overwrites every column except id in the row whose id equals file.Id; the affected-row
        /// count is discarded, so a missing row goes unnoticed and nothing is inserted.
        /// </summary>
        internal static void SqlUpdateFileObject(string tableName, FileObject file)
        {
            SyncInfoDB.Instance.ExecuteSQLRequest<int>(UpdateFileObjectOp(tableName, file), false);
        }
        private static SQLOperator.SqlOperation<int> UpdateFileObjectOp(String talbeName, FileObject file)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "update " + talbeName + " set parentId=@parentId,fileType=@fileType,fileName=@fileName,fileSize=@fileSize,hash=@hash,localPath=@localPath, localCreationTime=@localCreationTime, localWriteTime=@localWriteTime where id=@id";
                cmd.Parameters.AddWithValue("@parentId", file.ParentId);
                cmd.Parameters.AddWithValue("@fileType", file.FileType);
                cmd.Parameters.AddWithValue("@fileName", file.FileName);
                cmd.Parameters.AddWithValue("@fileSize", file.FileSize);
                cmd.Parameters.AddWithValue("@hash", file.Hash);
                cmd.Parameters.AddWithValue("@localPath", file.LocalPath);
                cmd.Parameters.AddWithValue("@localCreationTime", file.LocalCreationTime);
                cmd.Parameters.AddWithValue("@localWriteTime", file.LocalLastWriteTime);
                cmd.Parameters.AddWithValue("@id", file.Id);
                return cmd.ExecuteNonQuery();
            };
        }

        /// <summary>
        /// Deletes the row with the given id; true only when exactly one row was removed, false
        /// when none matched.
        /// </summary>
        public static bool SqlDeleteFileObject(string tableName, string fileId)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<bool>(DeleteFileObjectOp(tableName, fileId), false);
        }

        /// <summary>
        /// Deletes every row whose localPath equals filePath; true only when exactly one row went,
        /// so both no match and several matches give false.
        /// </summary>
        public static bool SqlDeleteFileObjectByPath(string tableName, string filePath)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<bool>(DeleteFileObjectOpByPath(tableName, filePath), false);
        }

        private static SQLOperator.SqlOperation<bool> DeleteFileObjectOp(String tableName, String fileId)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "delete from " + tableName + " where id=@fileId";
                cmd.Parameters.AddWithValue("@fileId", fileId);
                return cmd.ExecuteNonQuery() == 1;
            };
        }

        private static SQLOperator.SqlOperation<bool> DeleteFileObjectOpByPath(String tableName, String filePath)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Delete Sync Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "delete from " + tableName + " where localPath=@filePath";
                cmd.Parameters.AddWithValue("@filePath", filePath);
                return cmd.ExecuteNonQuery() == 1;
            };
        }

        /// <summary>
        /// Returns every file record whose parentId matches, in no fixed order; an empty list when
        /// there are none.
        /// </summary>
        public static List<FileObject> SqlSearchFileObjectByParentId(string tableName, string parentId)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<List<FileObject>>(SearchFileObjectByParentIdOp(tableName, parentId), false);
        }

        private static SQLOperator.SqlOperation<List<FileObject>> SearchFileObjectByParentIdOp(String talbeName, String parentId)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search Sync Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                // The list is created inside the delegate, so each run starts with an empty list.
                List<FileObject> files = new List<FileObject>();
                cmd.CommandText = "select * from " + talbeName + " where parentId=@parentId";
                cmd.Parameters.AddWithValue("@parentId", parentId);
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        FileObject fileObject = new FileObject();
                        fileObject.Id = rdr.GetString(0);
                        fileObject.ParentId = rdr.GetString(1);
                        fileObject.FileType = rdr.GetInt16(2);
                        fileObject.FileName = rdr.GetString(3);
                        fileObject.FileSize = Convert.ToInt64(rdr.GetValue(4));
                        fileObject.Hash = rdr.GetString(5);
                        fileObject.LocalPath = Convert.ToString(rdr.GetValue(6));
                        fileObject.LocalCreationTime = rdr.GetInt64(7);
                        fileObject.LocalLastWriteTime = rdr.GetInt64(8);
                        files.Add(fileObject);
                    }
                }
                return files;
            };
        }

        /// <summary>
        /// Reads every folder-pair row from SyncfileInfo into SyncFoldInfo objects; an empty list
        /// when the table has no rows.
        /// </summary>
        public static List<SyncFoldInfo> GetAllSynInfo()
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<List<SyncFoldInfo>>(GetAllSynInfoOp(), false);
        }

        private static SQLOperator.SqlOperation<List<SyncFoldInfo>> GetAllSynInfoOp()
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search Sync Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                List<SyncFoldInfo> files = new List<SyncFoldInfo>();
                cmd.CommandText = "select * from SyncfileInfo";
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        SyncFoldInfo info = new SyncFoldInfo();
                        // Each column goes through CommonUtils.ObjToString or ObjToInt32 instead
                        // of a typed getter, read by position in the column order of
                        // CREATE_SYNC_FILE_INFO.
                        info.Id = CommonUtils.ObjToString(rdr.GetValue(0));
                        info.UserId = CommonUtils.ObjToString(rdr.GetValue(1));
                        info.SyncType = CommonUtils.ObjToInt32(rdr.GetValue(2));
                        info.CloudFoldPath = CommonUtils.ObjToString(rdr.GetValue(3));
                        info.LocalFoldPath = CommonUtils.ObjToString(rdr.GetValue(4));
                        info.CloudFoldId = CommonUtils.ObjToString(rdr.GetValue(5));
                        info.FoldName = CommonUtils.ObjToString(rdr.GetValue(6));
                        info.ParentIds = CommonUtils.ObjToString(rdr.GetValue(7));
                        info.OwnerType = CommonUtils.ObjToInt32(rdr.GetValue(8));
                        files.Add(info);
                    }
                }
                return files;
            };
        }

        /// <summary>
        /// Looks up one folder pair by id; returns null when none matches.
        /// </summary>
        public static SyncFoldInfo GetSynInfoById(string id)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<SyncFoldInfo>(GetSynInfoByIdOp(id), false);
        }

        private static SQLOperator.SqlOperation<SyncFoldInfo> GetSynInfoByIdOp(string id)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search Sync Information By id");
            }
            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "select * from SyncfileInfo where id=@id";
                cmd.Parameters.AddWithValue("@id", id);
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    // Returns on the first row; id is the primary key of SyncfileInfo, so no more
                    // than one row can match.
                    while (rdr.Read())
                    {
                        SyncFoldInfo info = new SyncFoldInfo();
                        info.Id = CommonUtils.ObjToString(rdr.GetValue(0));
                        info.UserId = CommonUtils.ObjToString(rdr.GetValue(1));
                        info.SyncType = CommonUtils.ObjToInt32(rdr.GetValue(2));
                        info.CloudFoldPath = CommonUtils.ObjToString(rdr.GetValue(3));
                        info.LocalFoldPath = CommonUtils.ObjToString(rdr.GetValue(4));
                        info.CloudFoldId = CommonUtils.ObjToString(rdr.GetValue(5));
                        info.FoldName = CommonUtils.ObjToString(rdr.GetValue(6));
                        info.ParentIds = CommonUtils.ObjToString(rdr.GetValue(7));
                        info.OwnerType = CommonUtils.ObjToInt32(rdr.GetValue(8));
                        return info;
                    }
                }
                return null;
            };
        }

        /// <summary>
        /// Stores a folder pair, replacing any row with the same id; returns the affected-row count
        /// of the insert.
        /// </summary>
        public static int InsertSynInfo(SyncFoldInfo info)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<int>(InsertSynInfoOp(info), false);
        }

        private static SQLOperator.SqlOperation<int> InsertSynInfoOp(SyncFoldInfo file)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("InsertSynInfo table");
            }
            return delegate(SQLiteCommand cmd)
            {
                // As in InsertFileObjectOp, deleting first lets the insert replace an existing id
                // without a primary-key conflict.
                cmd.CommandText = "delete from SyncfileInfo where id=@id";
                cmd.Parameters.AddWithValue("@id", file.Id);
                cmd.ExecuteNonQuery();
                cmd.CommandText = "insert into SyncfileInfo (id,userId,syncType,cloudFoldPath,localFoldPath,cloudFoldId,foldName,parentIds,ownerType)values(@id,@userId,@syncType,@cloudFoldPath,@localFoldPath,@cloudFoldId,@foldName,@parentIds,@ownerType)";
                cmd.Parameters.AddWithValue("@id", file.Id);
                cmd.Parameters.AddWithValue("@userId", file.UserId);
                cmd.Parameters.AddWithValue("@syncType", file.SyncType);
                cmd.Parameters.AddWithValue("@cloudFoldPath", file.CloudFoldPath);
                cmd.Parameters.AddWithValue("@localFoldPath", file.LocalFoldPath);
                cmd.Parameters.AddWithValue("@cloudFoldId", file.CloudFoldId);
                cmd.Parameters.AddWithValue("@foldName", file.FoldName);
                cmd.Parameters.AddWithValue("@parentIds", file.ParentIds);
                cmd.Parameters.AddWithValue("@ownerType", file.OwnerType);
                return cmd.ExecuteNonQuery();
            };
        }

        /// <summary>
        /// Removes the folder pair whose id equals info.Id; only the id is used, no other table is
        /// touched, and true means exactly one row was removed.
        /// </summary>
        public static bool DeleteSynInfo(SyncFoldInfo info)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<bool>(DeleteSynInfoOp(info), false);
        }

        private static SQLOperator.SqlOperation<bool> DeleteSynInfoOp(SyncFoldInfo file)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("InsertSynInfo table");
            }
            return delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = "delete from SyncfileInfo where id=@id";
                cmd.Parameters.AddWithValue("@id", file.Id);
                return cmd.ExecuteNonQuery() == 1;
            };
        }

        /// <summary>
        /// Returns the error records whose parentId equals id, newest errorTime first; an empty
        /// list when there are none.
        /// </summary>
        public static List<SyncErrorInfo> GetAllSynErrorInfo(string id)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<List<SyncErrorInfo>>(GetAllSynErrorInfoOp(id), false);
        }

        private static SQLOperator.SqlOperation<List<SyncErrorInfo>> GetAllSynErrorInfoOp(string id)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Search SyncError Information table");
            }
            return delegate(SQLiteCommand cmd)
            {
                List<SyncErrorInfo> files = new List<SyncErrorInfo>();
                cmd.CommandText = "select * from SyncErrorInfo where parentId=@id order by errorTime desc";
                cmd.Parameters.AddWithValue("@id", id);
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // Column 0, the row id, is not copied; columns 1 to 8 map by position to
                        // the SyncErrorInfo schema in createTableOp.
                        SyncErrorInfo info = new SyncErrorInfo();
                        info.parentId = CommonUtils.ObjToString(rdr.GetValue(1));
                        info.fileId = CommonUtils.ObjToString(rdr.GetValue(2));
                        info.syncType = CommonUtils.ObjToInt32(rdr.GetValue(3));
                        info.fileName = CommonUtils.ObjToString(rdr.GetValue(4));
                        info.cloudPath = CommonUtils.ObjToString(rdr.GetValue(5));
                        info.localPath = CommonUtils.ObjToString(rdr.GetValue(6));
                        // errorTime is read with GetDateTime and then turned into text for the
                        // info object.
                        info.errorTime = CommonUtils.ObjToString(rdr.GetDateTime(7));
                        info.failMsg = CommonUtils.ObjToString(rdr.GetValue(8));
                        files.Add(info);
                    }
                }
                return files;
            };
        }

        /// <summary>
        /// Adds one error record; returns the affected-row count of the insert.
        /// </summary>
        public static int InsertSynErrorInfo(SyncErrorInfo info)
        {
            return SyncInfoDB.Instance.ExecuteSQLRequest<int>(InsertSynErrorInfoOp(info), false);
        }

        private static SQLOperator.SqlOperation<int> InsertSynErrorInfoOp(SyncErrorInfo file)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("InsertSynErrorInfo table");
            }
            return delegate(SQLiteCommand cmd)
            {
                // The statement only inserts; unlike the other insert methods, no existing row is
                // deleted first.
                cmd.CommandText = "insert into SyncErrorInfo (fileId,parentId,syncType,fileName,cloudPath,localPath,errorTime,failMsg)values(@fileId,@parentId,@syncType,@fileName,@cloudPath,@localPath,@errorTime,@failMsg)";

                cmd.Parameters.AddWithValue("@fileId", file.fileId);
                cmd.Parameters.AddWithValue("@parentId", file.parentId);
                cmd.Parameters.AddWithValue("@syncType", file.syncType);
                cmd.Parameters.AddWithValue("@fileName", file.fileName);
                cmd.Parameters.AddWithValue("@cloudPath", file.cloudPath);
                cmd.Parameters.AddWithValue("@localPath", file.localPath);
                cmd.Parameters.AddWithValue("@errorTime", file.errorTime);
                cmd.Parameters.AddWithValue("@failMsg", file.failMsg);
                return cmd.ExecuteNonQuery();
            };
        }
    }
}
