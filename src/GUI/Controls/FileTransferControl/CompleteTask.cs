/*
 * Holds the record of one finished upload or download. On construction it gets a fresh id, is
 * marked completed and has empty transfer info. It lazily builds a single CompleteItem view and
 * keeps it. It derives the bare file name and the dot-less extension from FileName.
 */
using System;

namespace CloudBox.GUI.Controls.FileTransferControl
{
    public class CompleteTask
    {
        private string parentIds;
        private string parentPaths;
        private long totalTime;
        private int ownerType;
        /// <summary>
        /// Stays null until the first InstanceView call creates it; after that every call returns
        /// this same CompleteItem.
        /// </summary>
        private CompleteItem view;

        public string Id { get; set; }
        public int TransferType { get; set; }
        /// <summary>
        /// A TransferType of 1 means download and 0 means upload; any other value makes both checks
        /// false.
        /// </summary>
        public bool IsDownloadFile()
        {
            return TransferType == 1;
        }
        public bool IsUploadFile()
        {
            return TransferType == 0;
        }
        public bool IsCompleted { get; set; }
        public string TransferTime { get; set; }
        public long FileSize { get; set; }
        public string FileName { get; set; }
        public string TransferInfo { get; set; }
        public string FileId { get; set; }
        public string ParentIds { get { return parentIds; } set { parentIds = value; } }
        public string ParentPaths { get { return parentPaths; } set { parentPaths = value; } }
        public long TotalTime { get { return totalTime; } set { totalTime = value; } }
        public int OwnerType { get { return ownerType; } set { ownerType = value; } }

        public CompleteTask()
        {
            // The generated id is stored as text, so each new record starts with its own Id, and
            // the setter can still replace it.
            this.Id = Utils.CommonUtils.GenerateId().ToString();
            this.IsCompleted = true;
            this.TransferInfo = "";
        }
        /// <summary>
        /// 界面实例化
        /// </summary>
        /// <returns></returns>
        public CompleteItem InstanceView()
        {
            if (this.view == null)
            {
                this.view = new CompleteItem();
            }
            return this.view;
        }
        /// <summary>
        /// 得到文件名
        /// </summary>
        /// <returns></returns>
        public string GetFileName()
        {
            // Path.GetFileName drops any directory part, so "C:\docs\a.txt" gives "a.txt".
            return System.IO.Path.GetFileName(this.FileName);
        }
        /// <summary>
        /// 得到不带.的后缀名
        /// </summary>
        /// <returns></returns>
        public string GetFileExt()
        {
            // Returns the text after the last dot, so "report.tar.gz" gives "gz". With no dot,
            // LastIndexOf returns -1, the start becomes 0 and the whole name comes back; a null
            // FileName throws.
            return this.FileName.Substring(this.FileName.LastIndexOf('.') + 1);
        }
    }
}
