/*
 * Holds one transfer task's display data for the file transfer control, filled from either an
 * upload or a download task. The constructor gives every field except ExecuteSize and TransStatus
 * a neutral value, and SetUploadFileData or SetDownloadFileData then overwrites all fields except
 * ExecuteSize. IsDownloadFile and IsUploadFile read TransferType.
 */
using CloudBox.Helpers;
using System;

namespace CloudBox.GUI.Controls.FileTransferControl
{
    public class FileTransferObject
    {
        public string Id { get; set; }

        public string FileId { get; set; }

        public int TransferType { get; set; }

        public string SavePath { get; set; }

        public long TotalSize { get; set; }

        public string OtherId { get; set; }


        public int OwnerType { get; set; }


        public string ParentId { get; set; }


        public string LocalPath { get; set; }


        public string ParentPath { get; set; }

        public WorkSpaceEnum WorkSpace { get; set; }

        //任务状态,true是开始状态，false是暂停状态
        public bool TransStatus { get; set; }

        /// <summary>
        /// Neither the constructor nor either setter assigns ExecuteSize, so it stays null until
        /// set directly.
        /// </summary>
        public string ExecuteSize { get; set; }

        public long TotalTime { get; set; }

        public FileTransferObject()
        {
            this.Id = "";
            this.FileId = "";
            // With -1, both IsDownloadFile and IsUploadFile return false until a setter copies the
            // task's type.
            this.TransferType = -1;
            this.SavePath = "";
            this.TotalSize = 0;
            this.OtherId = "";
            this.OwnerType = 0;
            this.ParentId = "";
            this.LocalPath = "";
            this.ParentPath = "";
            this.TotalTime = 0;
            this.WorkSpace = WorkSpaceEnum.NONE;
        }

        public bool IsDownloadFile()
        {
            // TransferType 1 marks a download and 0 an upload; any other value, such as the
            // constructor's -1, is neither.
            return this.TransferType == 1;
        }

        public bool IsUploadFile()
        {
            return this.TransferType == 0;
        }

        public void SetUploadFileData(UploadFileTask task)
        {
            this.Id = task.Id;
            this.FileId = task.FileId;
            this.TransferType = task.TransferType;
            this.SavePath = "";
            this.TotalSize = task.TotalSize;
            this.OtherId = "";
            this.OwnerType = task.OwnerType;
            // Null or empty task paths become empty strings, keeping these fields non-null as the
            // constructor left them.
            this.ParentId = String.IsNullOrEmpty(task.ParentId) ? "" : task.ParentId;
            this.LocalPath = String.IsNullOrEmpty(task.LocalPath) ? "" : task.LocalPath;
            this.ParentPath = String.IsNullOrEmpty(task.ParentPath) ? "" : task.ParentPath;
            this.TransStatus = task.TransferStatus == TransferStatusEnum.Pause ? false : true;
            this.TotalTime = task.TotalTime;
            // OwnerType is cast straight to the enum, so its numbers must match WorkSpaceEnum
            // values.
            this.WorkSpace = (WorkSpaceEnum)task.OwnerType;
        }

        public void SetDownloadFileData(DownloadFileTask task)
        {
            this.Id = task.Id;
            this.FileId = task.FileId;
            this.TransferType = task.TransferType;
            // Downloads copy the task's LocalPath into both SavePath and LocalPath.
            this.SavePath = task.LocalPath;
            this.TotalSize = task.TotalSize;
            // OtherId is taken from the task only for downloads; uploads clear it to an empty
            // string.
            this.OtherId = task.OtherId;
            this.OwnerType = 0;
            this.ParentId = "";
            this.LocalPath = task.LocalPath;
            this.ParentPath = "";
            // WorkSpace comes from the task's OwnerType even though OwnerType itself was just set
            // to 0, so for downloads the two fields can disagree. As for uploads, every status
            // except Pause counts as running.
            this.WorkSpace = (WorkSpaceEnum)task.OwnerType;
            this.TransStatus = task.TransferStatus != TransferStatusEnum.Pause;
            this.TotalTime = task.TotalTime;
        }
    }
}
