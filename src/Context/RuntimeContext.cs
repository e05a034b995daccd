/*
 * Holds the client's shared runtime state in a single instance: the private constructor and the
 * static readonly field mean every caller of GetContext gets the same object. It carries session
 * data (cookies, login info, online and pause flags), the upstream and downstream command queues,
 * the main form, upload limits and browsing state. Setting CurrentCommand keeps a list of sync
 * paths matched to the command being run. Only IsPaused and the CurrentCommand setter lock; the
 * other members are plain fields and properties.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CloudBox.Disk;
using log4net;
using CloudBox.Helpers;

namespace CloudBox.Context
{
    internal class RuntimeContext
    {
        public bool isOnline;
        private static readonly ILog log = LogManager.GetLogger(typeof(RuntimeContext));
        /// <summary>
        /// Built eagerly when the class is first used, so the constructor runs once per process.
        /// </summary>
        private static readonly RuntimeContext instance = new RuntimeContext();

        private string cookies = null;         

        private RuntimeContext()
        {
            if (log.IsDebugEnabled)
            {
                log.Info("Construct new runtime context"); 
            }
        }

        private bool debug = true;


        public static RuntimeContext GetContext()
        {
            return instance;
        }

        public string Cookies
        {
            get { return cookies; }
            set { this.cookies = value; }
        }

        public bool Debug
        {
            get { return debug; }
            set { debug = value; }
        }

        private bool isPaused = false;

       

        /// <summary>
        /// Both accessors lock on this, the same monitor the CurrentCommand setter uses, so a pause
        /// change and a command swap never interleave.
        /// </summary>
        public bool IsPaused
        {
            get
            {
                lock (this)
                {
                    return isPaused;
                }
            }
            set
            {
                lock (this)
                {
                    isPaused = value;
                }
            }
        }

        private UserLoginInfo userInfo = new UserLoginInfo();
      

        public UserLoginInfo UserInfo
        {
            get { return userInfo; }
            set { this.userInfo = value; }
        }

        public bool IsHasSync = false;
        public List<CloudBox.Disk.SyncFoldUnit> syncFoldUnitList = new List<CloudBox.Disk.SyncFoldUnit>();
      
        // COMMAND EXECUTION TRACKING - begin

        private readonly CurrentCommandMetering currentCommand = new CurrentCommandMetering();

        /// <summary>
        /// Private and changed only by the CurrentCommand setter, which removes the old path before
        /// adding the new one, so the list holds at most one entry.
        /// </summary>
        private readonly List<string> syncingPathList = new List<string>();
       
        
        internal ICommand CurrentCommand
        {
            get { return currentCommand.Command; }
            set
            {
                // Example: with the list holding "a" and a new command whose path is "b", "a" is
                // removed, "b" is added, then the command is stored; setting null only empties the
                // list.
                lock (this)
                {
                    ICommand previous = currentCommand.Command;
                    if (null != previous)
                    {
                        syncingPathList.Remove(previous.SyncFilePath);
                    }
                    if (null != value)
                    {
                        syncingPathList.Add(value.SyncFilePath);
                    }
                    currentCommand.Command = value;
                }
            }
        }

        // COMMAND EXECUTION TRACKING - end

        private CloudBoxMainForm mainForm = null;

        private readonly UpstreamCommandQueue upstreamQ = new UpstreamCommandQueue();

        public CloudBox.Helpers.WorkSpaceEnum currentWorkSpace;

        private readonly DownstreamCommandQueue downstreamQ = new DownstreamCommandQueue();

        public UpstreamCommandQueue UpstreamQ
        {
            get { return upstreamQ; }
        }

        public CloudBoxMainForm MainForm
        {
            set
            {
                mainForm = value;
            }
            get
            {
                return mainForm;
            }
        }

        public DownstreamCommandQueue DownstreamQ
        {
            get { return downstreamQ; }
        }

        /// <summary>
        /// Static, unlike most members, so it is shared without going through GetContext; it stays
        /// 0 until set, and the flag below stays false.
        /// </summary>
        public static int uploadFileLimitSize { get; set; }


        public static bool uploadFileLimitSizeFlag { get; set; }


        //文档类型黑名单功能用使用

        public string uploadLimitDocType = string.Empty;


        public bool uploadLimitDocTypeFlag;

        private int moduleType;

        public int ModuleType
        {
            get { return moduleType; }
            set { this.moduleType = value; }
        }

        private int searchType;

        public int SearchType
        {
            get { return searchType; }
            set { this.searchType = value; }
        }

        private CommonFileInfo parent;

        public CommonFileInfo Parent
        {
            get { return parent; }
            set { this.parent = value; }
        }
    }
}
