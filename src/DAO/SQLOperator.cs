using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using CloudBox.DataStructure;
using CloudBox.Utils;
using log4net;

namespace CloudBox.DAO
{
    public abstract class SQLOperator
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SQLOperator));

        /// <summary>
        /// A queued work item; each one reports its own outcome through the future created by the
        /// method that queued it.
        /// </summary>
        public delegate void Runnable();

        /// <summary>
        /// Receives a new command on the executor's connection, and whatever it returns becomes the
        /// return value of ExecuteSQLRequest.
        /// </summary>
        public delegate T SqlOperation<T>(SQLiteCommand cmd);

        public static class JournalMode
        {
            public const string Delete = "DELETE";
            public const string Memory = "MEMORY";
            public const string Off = "OFF";
            public const string Persist = "PERSIST";
            public const string SQL_KEY = "journal_mode";
            public const string Truncate = "TRUNCATE";
            public const string Wal = "WAL";
        }

        public static class SynchronousMode
        {
            public const string Full = "full";
            public const string Normal = "normal";
            public const string Off = "off";
            public const string SQL_KEY = "synchronous";
        }

        /// <summary>
        /// One-shot handoff from the executor thread to the waiting caller, guarded by the future's
        /// own monitor.
        /// </summary>
        private class DBFuture<T>
        {
            private bool done;
            private Exception exception;
            private T value;

            public T Get()
            {
                lock (this)
                {
                    // The loop re-checks done after each wakeup, so Get returns only once Set or
                    // SetException has actually run.
                    while (!done)
                    {
                        Preconditions.CheckState(Monitor.Wait(this), "Why ret is not true");
                    }
                    if (exception != null)
                    {
                        // The original failure becomes the inner exception, so callers always see
                        // a SQLiteException.
                        throw new SQLiteException("Get exception while executing db task", exception);
                    }
                    return this.value;
                }
            }

            public void Set(T value)
            {
                lock (this)
                {
                    // A second Set or SetException on the same future fails this check, because
                    // each future carries exactly one outcome.
                    Preconditions.CheckState(!done, "The future has been set some value");
                    this.value = value;
                    this.done = true;
                    // Wakes the caller that is blocked in Get.
                    Monitor.PulseAll(this);
                }
            }

            public void SetException(Exception exception)
            {
                Preconditions.CheckNotNull<Exception>(exception);
                lock (this)
                {
                    Preconditions.CheckState(!done, "The future has been set some value");
                    this.done = true;

                    this.exception = exception;
                    Monitor.PulseAll(this);
                }
            }
        }

        /// <summary>
        /// 10485760 bytes is 10 MiB; ShouldVacuum uses it both as the file-size gate and as the
        /// free-list size limit.
        /// </summary>
        private const long DB_VACUUM_FREELIST_SIZE_THRESHOLD = 10485760L;
        /// <summary>
        /// Building blocks for LIKE patterns that use '|' as the escape character: a literal '|',
        /// '_' or '%' is written as the paired two-character form.
        /// </summary>
        public const string ESCAPE_REPLACE_ESCAPE_VALUE = "||";
        public const string ESCAPE_REPLACE_WILDCARD_ONE = "|_";
        public const string ESCAPE_REPLACE_WILDCARD_ZERO_OR_MORE = "|%";
        public const string ESCAPE_VALUE = "|";
        private readonly BlockingQueue executeQueue = new BlockingQueue(0x1000);
        protected string connectionString;

        protected string dataBaseFilePath;
        protected Thread executor;
        public const string PARAM_ESCAPE = "@escape";
        private const int SQLITE_VERSION = 3;
        private string synchronousMode;
        [ThreadStatic]
        protected SQLiteConnection threadLocalConn;
        public const string WILDCARD_ONE = "_";
        public const string WILDCARD_ZERO_OR_MORE = "%";

        protected SQLOperator()
        {
        }

        private void AddTaskToQ(Runnable task)
        {
            // If the executor queued a task, it would then wait on a future that only it can
            // complete, and it would block forever.
            if (Thread.CurrentThread.ManagedThreadId == executor.ManagedThreadId)
            {
                throw new FatalException("The db executor is pushing another task to the queue. This may cause deadlock when the exeuctor enters into block wait. Please fix it");
            }
            executeQueue.Enqueue(task);
        }

        /// <summary>
        /// Disposes the connection on the executor thread that owns it; the executor keeps running,
        /// and the next request opens a new connection.
        /// </summary>
        public void Close()
        {
            DBFuture<object> future = new DBFuture<object>();
            this.AddTaskToQ(delegate
            {
                this.CloseThreadLocalConn();
                future.Set(null);
            });
            future.Get();
        }

        private void CloseThreadLocalConn()
        {
            SQLiteConnection conn = threadLocalConn;
            if (conn != null)
            {
                conn.Dispose();
            }
            // Clearing the field makes the next ExecuteSQLRequest open a fresh connection.
            threadLocalConn = null;
        }

        public abstract void CreateTable();

        public void DeleteDatabase()
        {
            DBFuture<object> future = new DBFuture<object>();
            this.AddTaskToQ(delegate
            {
                try
                {
                    // The open connection is closed first, so the file is not held while it is
                    // deleted.
                    this.CloseThreadLocalConn();
                    if (File.Exists(dataBaseFilePath))
                    {
                        File.Delete(dataBaseFilePath);
                    }

                    future.Set(null);
                }
                catch (Exception exception)
                {
                    future.SetException(exception);
                }
            });
            future.Get();
        }

        /// <summary>
        /// Runs the operation on the executor and blocks the calling thread until the executor
        /// finishes; failures are rethrown from future.Get as SQLiteException.
        /// </summary>
        public T ExecuteSQLRequest<T>(SqlOperation<T> operation, bool autoCommit)
        {
            DBFuture<T> future = new DBFuture<T>();
            this.AddTaskToQ(delegate
            {
                try
                {
                    // First request after Init, Close, DeleteDatabase or an overwrite: opens and
                    // caches the connection.
                    if (threadLocalConn == null)
                    {
                        SQLiteConnection conn = new SQLiteConnection(connectionString);
                        conn.Open();
                        if (!string.IsNullOrEmpty(synchronousMode))
                        {
                            using (SQLiteCommand pragma = conn.CreateCommand())
                            {
                                pragma.CommandText = string.Format("PRAGMA synchronous = {0};", synchronousMode);
                                pragma.ExecuteNonQuery();
                            }
                        }
                        threadLocalConn = conn;
                    }

                    using (SQLiteCommand command = threadLocalConn.CreateCommand())
                    {
                        T local;
                        // No explicit transaction here, so each statement in the operation commits
                        // on its own.
                        if (autoCommit)
                        {
                            local = operation(command);
                        }
                        else
                        {
                            // All statements the operation runs commit or roll back together.
                            using (SQLiteTransaction transaction = threadLocalConn.BeginTransaction())
                            {
                                // flag becomes true only if the operation returns normally; if it
                                // throws, the transaction is rolled back and the exception reaches
                                // the catch below.
                                bool flag = false;
                                try
                                {
                                    local = operation(command);
                                    flag = true;
                                }
                                finally
                                {
                                    if (flag)
                                    {
                                        transaction.Commit();
                                    }
                                    else
                                    {
                                        transaction.Rollback();
                                    }
                                }
                            }
                        }
                        // Runs after Commit, so a failed commit ends in SetException instead.
                        future.Set(local);
                    }
                }
                catch (Exception exception)
                {
                    future.SetException(exception);
                }
            });
            return future.Get();
        }

        public int GetDBFreelistCount()
        {
            int value = 0;
            this.ExecuteSQLRequest<object>(delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = string.Format("PRAGMA freelist_count", new object[0]);
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        value = reader.GetInt32(0);
                    }
                }
                return null;
            }, true);
            return value;
        }

        public int GetDBPageCount()
        {
            int value = 0;
            this.ExecuteSQLRequest<object>(delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = string.Format("PRAGMA page_count", new object[0]);
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        value = reader.GetInt32(0);
                    }
                }
                return null;
            }, true);
            return value;
        }

        public int GetDBPageSize()
        {
            return this.ExecuteSQLRequest<int>(delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = string.Format("PRAGMA page_size", new object[0]);
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        // Surfaces to the caller wrapped in a SQLiteException.
                        throw new ApplicationException("Can not read page size");
                    }
                    return reader.GetInt32(0);
                }
            }, true);
        }

        protected void Init()
        {
            this.Init(null);
        }

        protected void Init(string synchronousMode)
        {
            // Guards against a second Init, which would start a second executor on the same queue.
            Preconditions.CheckState(executor == null, "can't init twice");
            Preconditions.CheckState(!string.IsNullOrEmpty(dataBaseFilePath), "don't have database file path!");
            this.synchronousMode = synchronousMode;
            // For a path C:\data\cb.db this gives "Data Source=C:\data\cb.db;Version=3".
            connectionString = "Data Source=" + dataBaseFilePath + ";Version=" + 3;
            executor = new Thread(new ThreadStart(taskLoop));
            // As a background thread, the executor does not keep the process alive at exit.
            executor.IsBackground = true;
            executor.Priority = ThreadPriority.AboveNormal;
            executor.Name = String.Format("SQLOperator<{0}>", Path.GetFileName(dataBaseFilePath));
            executor.Start();
            if (log.IsDebugEnabled)
            {
                log.Info("DB executor started");
            }
        }

        /// <summary>
        /// The file is replaced first, and then the subclass recreates its tables on a new
        /// connection to the empty file.
        /// </summary>
        public virtual void OverwriteDatabase()
        {
            OverwriteDBFile();
            CreateTable();
        }

        private void OverwriteDBFile()
        {
            DBFuture<object> future = new DBFuture<object>();
            this.AddTaskToQ(delegate
            {
                try
                {
                    // Releases the old connection before the file is recreated under it.
                    this.CloseThreadLocalConn();
                    DirectoryUtils.PrepareEnvironmentForCreatingFile(dataBaseFilePath);
                    // Creates an empty database file at the path.
                    SQLiteConnection.CreateFile(dataBaseFilePath);
                    future.Set(null);
                }
                catch (Exception exception)
                {
                    future.SetException(exception);
                }
            });
            // This log line can run while the task is already executing, because only Get waits
            // for it.
            if (log.IsDebugEnabled)
            {
                log.Info("Overwrite DB file");
            }
            future.Get();
        }

        public void SetJournalMode(string mode)
        {
            this.ExecuteSQLRequest<object>(delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = string.Format("PRAGMA {0}={1}", "journal_mode", mode);
                cmd.ExecuteNonQuery();
                return null;
            }, true);
        }

        public void SetSyncMode(string mode)
        {
            synchronousMode = mode;
            this.ExecuteSQLRequest<object>(delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = string.Format("PRAGMA {0}={1}", "synchronous", mode);
                cmd.ExecuteNonQuery();
                return null;
            }, true);
        }

        public bool ShouldVacuum()
        {
            FileInfo dataBase = new FileInfo(DataBaseFilePath);
            if (dataBase.Length >= DB_VACUUM_FREELIST_SIZE_THRESHOLD)
            {
                int pageSize = GetDBPageSize();
                int pageFreeListCount = GetDBFreelistCount();
                // For example, 4096-byte pages with 3000 free pages give 12,288,000 bytes, which
                // is over the threshold and returns true; 2000 free pages give 8,192,000 bytes and
                // return false.
                long freeListSize = pageSize * pageFreeListCount;
                if (freeListSize >= DB_VACUUM_FREELIST_SIZE_THRESHOLD)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.InfoFormat("There are {0} free list pages, and the page size is {1}.", pageFreeListCount, pageSize);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Executor body: takes queued tasks one at a time in order, so only one database operation
        /// runs at any moment.
        /// </summary>
        protected void taskLoop()
        {
            while (true)
            {
                Runnable runnable = null;
                try
                {
                    runnable = executeQueue.Dequeue() as Runnable;
                }
                catch (ThreadAbortException)
                {
                    break;
                }
                runnable();
            }
            CloseThreadLocalConn();
        }

        public void VacuumDBFile()
        {
            // Runs with autoCommit true, because SQLite refuses VACUUM inside a transaction;
            // VACUUM rewrites the file without its free pages.
            this.ExecuteSQLRequest<object>(delegate(SQLiteCommand cmd)
            {
                cmd.CommandText = string.Format("VACUUM", new object[0]);
                cmd.ExecuteNonQuery();
                return null;
            }, true);
        }

        public string ConnectionString
        {
            get
            {
                return connectionString;
            }
        }

        public string DataBaseFilePath
        {
            get
            {
                return dataBaseFilePath;
            }
        }
    }
}
