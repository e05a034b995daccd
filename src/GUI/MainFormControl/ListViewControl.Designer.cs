using System.Collections;
using log4net;

namespace CloudBox.GUI.MainFormControl
{
    partial class ListViewControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ListViewControl));

        /// <summary>
        /// 拖拽下载时各磁盘上的文件监控
        /// </summary>
        private static Hashtable watchers = null;

        public enum BackgroundWorkerAction { CONTINE, Check, AddToCollection, LockFile, ClearAll, Delete, Restore, LinkGetConf }

        public enum DisplayEmptyType { NetEmplty = 11 }

        public delegate void DelRefreshView();

        public delegate void DisplayEmptyview(int type);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // TODO(skeleton): issue 8
        private void UpdateLocalIcon(bool upLoad) { }
        private void AddUpdateIconPaths(string path) { }
        private void DoClearFile() { }

        private void InitializeComponent()
        {
        }
    }
}
