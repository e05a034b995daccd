/*
 * Takes one queued upstream sync command and decides whether to run it, put it back, or drop it,
 * based on the pause state, a time-limit flag and a file limit check. If it runs, it is dispatched
 * first by command type and then by what exists at its path right now. Scan commands rescan a
 * folder, existing files are renamed remotely or uploaded, and existing folders are renamed or
 * rescanned. A path that no longer exists is treated as a possible deletion. All remote work goes
 * through the command's SyncFoldUnit, and retries are cloned commands put back on the shared
 * RuntimeContext UpstreamQ.
 */
using CloudBox.Context;
using CloudBox.Disk;
using System.IO;
using CloudBox.Helpers;
using CloudBox.Disk.Object;
using System;
using CloudBox.Utils;

namespace CloudBox.Exe
{
    class UpstreamCommandProcessor
    {
        /// <summary>
        /// Set from command.Parent in ExecuteCommand, and the private handlers read it rather than
        /// taking it as a parameter, so they rely on ExecuteCommand having set it for the current
        /// command.
        /// </summary>
        SyncFoldUnit parent;
        public UpstreamCommandProcessor()
        {
        }

        /// <summary>
        /// 校验指令合法后，根据指令类型分发执行
        /// </summary>
        /// <param name="command"></param>
        public void ExecuteCommand(UpstreamCommand command)
        {
            bool result = false;//执行结果
            parent = command.Parent;
            /**
             * 同步暂停时，命令保存
             */
            if (RuntimeContext.GetContext().IsPaused)
            {
                // While paused, the command goes back onto the shared queue unchanged, so it runs
                // again after resuming instead of being lost.
                RuntimeContext.GetContext().UpstreamQ.Enqueue(command);
                return;
            }
            if (Program.SYNC_LIMITED_TIME_BOOLEAN)
            {
                // When the global time-limit flag is set, the command is dropped and not put back
                // on the queue.
                return;
            }
            //重命名event 不受文件限制
            if (command.ActionType != WatcherChangeTypes.Renamed && CommonUtils.SyncFileLimited(command.SyncFilePath) == FileLimitedType.SYNC_MYSELF_LIMITE)
            {
                // Only the SYNC_MYSELF_LIMITE result stops the command here; every other limit
                // result falls through to normal handling.
                return;
            }
            if (command == null || command.Parent == null)
            {
                return;
            }
            parent = command.Parent;
            // Scan and Unbind are settled by type alone, and Unbind does nothing here; all other
            // types go on to the path-based dispatch below.
            switch (command.Type)
            {
                case UpstreamCommandType.Scan:
                    parent.SyncScanFold(command.SyncFilePath);
                    return;
                case UpstreamCommandType.Unbind:
                    return;
            }

            //根据路径类型进行处理
            string syncFilePath = command.SyncFilePath;
            // The disk is checked when the command runs, not when the event was raised, so a file
            // created and then removed before this point goes to ObjectNotFound.
            if (File.Exists(syncFilePath))
            {
                result = HandleFile(command);
            }
            else if (Directory.Exists(syncFilePath))
            {
                result = HandleDir(command);
            }
            else
            {
                result = ObjectNotFound(command);
            }
        }

        /// <summary>
        /// A vanished path is only acted on for Deleted events, which become a remote delete; other
        /// action types return true without doing anything.
        /// </summary>
        private bool ObjectNotFound(UpstreamCommand command)
        {
            bool result = true;

            if (command.ActionType == WatcherChangeTypes.Deleted)
            {
                result = parent.SyncDelectFile(command.SyncFilePath);
            }
            return result;
        }

        /// <summary>
        /// 处理文件夹类型的指令
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        private bool HandleDir(UpstreamCommand command)
        {
            // If the new name is rejected or the remote rename fails, both the old and the new
            // folder are rescanned so remote state is rebuilt from disk; Changed and Deleted
            // events on an existing folder are ignored.
            if (command.ActionType == WatcherChangeTypes.Renamed)
            {
                if (!RenameTargetIsvalid(command.SyncFilePath) || !parent.SyncRenameFile(command.SyncOldFilePath, command.SyncFilePath))
                {
                    parent.SyncScanFold(command.SyncOldFilePath);
                    parent.SyncScanFold(command.SyncFilePath);
                }
            }
            else if (command.ActionType == WatcherChangeTypes.Created)
            {
                parent.SyncScanFold(command.SyncFilePath);
            }

            return true;
        }

        /// <summary>
        /// For example, renaming to "a.tmp" or "~$a.docx" returns false, and so does a target that
        /// has already disappeared from disk.
        /// </summary>
        private bool RenameTargetIsvalid(string filePath)
        {
            FileInfo f = new FileInfo(filePath);
            if (f.Name.EndsWith(".tmp") || f.Name.StartsWith("~$"))
            {
                return false;
            }
            if (!File.Exists(filePath) && !Directory.Exists(filePath))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 处理文件类型的指令
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        private bool HandleFile(UpstreamCommand command)
        {
            // When the rename can't be done remotely, the old and new paths are each uploaded as
            // separate files.
            if (command.ActionType == WatcherChangeTypes.Renamed)
            {
                if (!RenameTargetIsvalid(command.SyncFilePath) || !parent.SyncRenameFile(command.SyncOldFilePath, command.SyncFilePath))
                {
                    SyncResult uploadResult = parent.SyncFile_Up(command.SyncOldFilePath);
                    if (uploadResult == SyncResult.FileOccupied)//FileOccupied 抛回队尾重试，重试更换后的文件
                    {
                        // The retry for the old path overwrites SyncFilePath with the old path, so
                        // it comes back as a Changed upload of the old file.
                        UpstreamCommand newCommand = command.CloneWithNewDest(UpstreamCommandDestination.PendingQueueTail);
                        newCommand.SyncFilePath = newCommand.SyncOldFilePath;
                        newCommand.ActionType = WatcherChangeTypes.Changed;
                        newCommand.Parent = command.Parent;
                        RuntimeContext.GetContext().UpstreamQ.Enqueue(newCommand);
                    }
                    uploadResult = parent.SyncFile_Up(command.SyncFilePath);
                    if (uploadResult == SyncResult.FileOccupied)//FileOccupied 抛回队尾重试，重试更换后的文件
                    {
                        // The retry for the new path copies the new path into SyncOldFilePath, so
                        // both fields point at the renamed file.
                        UpstreamCommand newCommand = command.CloneWithNewDest(UpstreamCommandDestination.PendingQueueTail);
                        newCommand.SyncOldFilePath = newCommand.SyncFilePath;
                        newCommand.ActionType = WatcherChangeTypes.Changed;
                        newCommand.Parent = command.Parent;
                        RuntimeContext.GetContext().UpstreamQ.Enqueue(newCommand);
                    }
                }
            }
            else
            {
                SyncResult uploadResult = parent.SyncFile_Up(command.SyncFilePath);
                if (uploadResult == SyncResult.FileOccupied)//FileOccupied 抛回队尾重试，重试更换后的文件
                {
                    UpstreamCommand newCommand = command.CloneWithNewDest(UpstreamCommandDestination.PendingQueueTail);
                    newCommand.SyncOldFilePath = newCommand.SyncFilePath;
                    newCommand.ActionType = WatcherChangeTypes.Changed;
                    newCommand.Parent = command.Parent;
                    // Only this non-rename branch counts FileOccupied retries in FailedRetryCount;
                    // the rename fallbacks above queue retries without incrementing it.
                    newCommand.FailedRetryCount++;
                    RuntimeContext.GetContext().UpstreamQ.Enqueue(newCommand);
                }
                else if (uploadResult == SyncResult.Failed && command.CanRedo())
                {
                    UpstreamCommand newCommand = command.CloneWithNewDest(UpstreamCommandDestination.FailedQueue);
                    newCommand.Parent = command.Parent;
                    newCommand.FailedRetryCount++;
                    RuntimeContext.GetContext().UpstreamQ.Enqueue(newCommand);
                }
                else if (uploadResult == SyncResult.Failed_WebChanged && command.CanRedo()) //服务器变更后重试，清空ID,强制获取新ID
                {
                    // The remote object for the path is looked up and its stored info refreshed by
                    // parent id and id; the retry is queued even when no remote object is found.
                    FileObject remote_file = parent.SearchFileObject(command.SyncFilePath);
                    if (remote_file != null)
                    {
                        parent.UpdateFileObjInfo(remote_file.ParentId, remote_file.Id);
                    }

                    UpstreamCommand newCommand = command.CloneWithNewDest(UpstreamCommandDestination.FailedQueue);
                    newCommand.Parent = command.Parent;
                    newCommand.FailedRetryCount++;
                    RuntimeContext.GetContext().UpstreamQ.Enqueue(newCommand);
                }

            }


            // Every path in this method returns true, so the result never reports an upload
            // failure.
            return true;
        }
    }
}
