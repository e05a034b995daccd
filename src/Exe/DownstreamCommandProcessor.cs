/*
 * Applies one downstream command to the local copy of a sync folder through the command's
 * SyncFoldUnit, then decides from the result what to requeue. The event type picks the unit call:
 * a download for Null, Created and Changed, or a local delete, move or rename, or a resync of one
 * path. In most branches FileOccupied puts an unchanged clone on the pending queue, so waiting on
 * a busy file never uses up retries. Failed puts a clone with FailedRetryCount raised by one on
 * the failed queue while CanRedo allows it, and other results queue nothing.
 */
using System;
using System.IO;

using CloudBox.Disk;
using CloudBox.Context;
using CloudBox.Disk.Object;
using CloudBox.Helpers;
using log4net;
using Newtonsoft.Json;

namespace CloudBox.Exe
{

internal class DownstreamCommandProcessor
{
    private static ILog log = LogManager.GetLogger(typeof(DownstreamCommandProcessor));
    /// <summary>
    /// Overwritten by every command that passes the null checks and never cleared, so between calls
    /// it still refers to the previous command's unit.
    /// </summary>
    private SyncFoldUnit parent = null;
    public class Builder {
        public Builder(FileSystemListener generator) {
        }
    }


    public DownstreamCommandProcessor()
    {
    }

    public void ExecuteCommand(DownstreamCommand command)
    {
      try
      {
          if(log.IsDebugEnabled)
              log.Info("Begin to execute downstream command: " + command);

          // When the limited-time flag is set, the command is dropped: it is neither run nor
          // requeued, and SyncThread clears it as current after this call returns.
          if (Program.SYNC_LIMITED_TIME_BOOLEAN)
          {
              return;
          }

          if (command == null || command.Parent == null)
              return;

          parent = command.Parent;


          if (command.DownEventType == DownEventType.Null || command.DownEventType == DownEventType.Created || command.DownEventType == DownEventType.Changed)
          {
              parent.UpdateFileObjInfo(command.ParentId,command.FileId);
              SyncResult result = parent.SyncFile_Down(command.ParentId, command.FileId);
              // Example: a download that fails with FailedRetryCount 0 is requeued as a clone with
              // count 1, while a clone made on FileOccupied keeps count 0.
              if (result == SyncResult.FileOccupied)
              {
                  DownstreamCommand toRedo = command.Clone();
                  RuntimeContext.GetContext().DownstreamQ.EnqueuePendingCommand(toRedo);
              }
              else if (result == SyncResult.Failed && command.CanRedo())
              {
                  DownstreamCommand toRedo = command.Clone();
                  toRedo.FailedRetryCount += 1;
                  RuntimeContext.GetContext().DownstreamQ.EnqueueFailedCommand(toRedo);
              }
          }
          else if (command.DownEventType == DownEventType.Deleted)
          {
              SyncResult result = parent.DeleteLocalFile(command.ParentId, command.FileId);
              if (result == SyncResult.FileOccupied)
              {
                  DownstreamCommand toRedo = command.Clone();
                  RuntimeContext.GetContext().DownstreamQ.EnqueuePendingCommand(toRedo);
              }
              else if (result == SyncResult.Failed && command.CanRedo())
              {
                  DownstreamCommand toRedo = command.Clone();
                  toRedo.FailedRetryCount += 1;
                  RuntimeContext.GetContext().DownstreamQ.EnqueueFailedCommand(toRedo);
              }
          }
          else if (command.DownEventType == DownEventType.Moved)
          {
              parent.UpdateFileObjInfo(command.ParentId, command.FileId);
              SyncResult result = parent.MoveLocalFile(command.ParentId,
                                                       command.FileId,
                                                       command.TargetParentId);
              if (result == SyncResult.FileOccupied)
              {
                  DownstreamCommand toRedo = command.Clone();
                  RuntimeContext.GetContext().DownstreamQ.EnqueuePendingCommand(toRedo);
              }
              else if (result == SyncResult.Failed && command.CanRedo())
              {
                  // A failed move is not retried as a move. Instead, the source and target folders
                  // are each resynced by local path as SyncAnAbsPath commands. Both clones keep
                  // the command's retry count, and if either folder record is missing, neither is
                  // queued.
                  FileObject sourceFold = parent.SearchFoldObject(command.ParentId);
                  FileObject targetFold = parent.SearchFoldObject(command.TargetParentId);
                  if (sourceFold != null && targetFold != null)
                  {
                      DownstreamCommand toRedo = command.Clone();
                      toRedo.DownEventType = DownEventType.SyncAnAbsPath;
                      toRedo.SyncFilePath = sourceFold.LocalPath;
                      RuntimeContext.GetContext().DownstreamQ.EnqueueFailedCommand(toRedo);

                      DownstreamCommand toRedo2 = command.Clone();
                      toRedo2.DownEventType = DownEventType.SyncAnAbsPath;
                      toRedo2.SyncFilePath = targetFold.LocalPath;
                      RuntimeContext.GetContext().DownstreamQ.EnqueueFailedCommand(toRedo2);
                  }
              }
          }
          else if (command.DownEventType == DownEventType.Renamed)
          {
              FileObject fileObject = parent.SearchFileObject(command.ParentId,command.FileId);
              if (fileObject != null)
              {
                  // OldName is filled from the record on the command itself, before
                  // UpdateFileObjInfo runs, so every clone below carries it.
                  if (string.IsNullOrEmpty(command.OldName))
                  {
                      command.OldName = fileObject.FileName;
                  }
                  parent.UpdateFileObjInfo(command.ParentId, command.FileId);
                  SyncResult result = parent.RenameLocalFile(command.ParentId,
                                                             command.FileId,
                                                             command.OldName,
                                                             command.NewName);
                  if (result == SyncResult.FileOccupied)
                  {
                      DownstreamCommand toRedo = command.Clone();
                      RuntimeContext.GetContext().DownstreamQ.EnqueuePendingCommand(toRedo);
                  }
                  else if (result == SyncResult.FileNotExists && command.CanRedo())
                  {
                      DownstreamCommand toRedo = command.Clone();
                      toRedo.FailedRetryCount += 1;
                      toRedo.DownEventType = DownEventType.Changed;
                      RuntimeContext.GetContext().DownstreamQ.EnqueueFailedCommand(toRedo);
                  }
                  else if(result == SyncResult.Failed && command.CanRedo())
                  {
                      // A failed rename resyncs both names under the parent folder's local path.
                      // Example: LocalPath D:\Box\Docs, OldName a.txt and FileName b.txt give
                      // D:\Box\Docs\a.txt and D:\Box\Docs\b.txt. The retry count is left
                      // unchanged, and FileName is read after UpdateFileObjInfo and
                      // RenameLocalFile have run.
                      FileObject parentFileObj = parent.SearchFoldObject(command.ParentId);
                      if (parentFileObj != null)
                      {
                          //同步后，即同步源文件
                          DownstreamCommand toRedo = command.Clone();
                          toRedo.DownEventType = DownEventType.SyncAnAbsPath;
                          toRedo.SyncFilePath = parentFileObj.LocalPath+ "\\" + command.OldName;
                          RuntimeContext.GetContext().DownstreamQ.EnqueueFailedCommand(toRedo);

                          //同要求文件，即同步新文件
                          DownstreamCommand toRedo2 = command.Clone();
                          toRedo2.DownEventType = DownEventType.SyncAnAbsPath;
                          toRedo2.SyncFilePath = parentFileObj.LocalPath + "\\" + fileObject.FileName;
                          RuntimeContext.GetContext().DownstreamQ.EnqueueFailedCommand(toRedo2);
                      }

                  }
              }
              else
              {
                  // With no record of the file, the rename becomes a plain download: a Changed
                  // clone with its retry count reset to 0 goes on the main queue through Enqueue,
                  // not on the failed queue.
                  parent.UpdateFileObjInfo(command.ParentId, command.FileId);
                  DownstreamCommand toRedo = command.Clone();
                  toRedo.FailedRetryCount = 0;
                  toRedo.DownEventType = DownEventType.Changed;
                  RuntimeContext.GetContext().DownstreamQ.Enqueue(toRedo);
              }
          }
          else if (command.DownEventType == DownEventType.SyncAnAbsPath)
          {
              string filepath = command.SyncFilePath;

              // The path is classed as a file or a folder by what is on disk first, else by the
              // unit's record. A path found neither way queues nothing.
              FileObject fileObject = parent.SearchFileObject(filepath);
              if (File.Exists(filepath) || (fileObject != null && fileObject.IsFile()))
              {
                  // This branch goes through SyncFile_Up for a file and SyncScanFold for a folder,
                  // with the usual requeue rules.
                  SyncResult result = parent.SyncFile_Up(filepath);
                  if (result == SyncResult.FileOccupied)
                  {
                      DownstreamCommand toRedo = command.Clone();
                      RuntimeContext.GetContext().DownstreamQ.EnqueuePendingCommand(toRedo);
                  }
                  else if (result == SyncResult.Failed && command.CanRedo())
                  {
                      DownstreamCommand toRedo = command.Clone();
                      toRedo.FailedRetryCount += 1;
                      RuntimeContext.GetContext().DownstreamQ.EnqueueFailedCommand(toRedo);
                  }
              }
              else if (Directory.Exists(filepath) || (fileObject != null && fileObject.IsFold()))
              {
                  SyncResult result = parent.SyncScanFold(filepath);
                  if (result == SyncResult.FileOccupied)
                  {
                      DownstreamCommand toRedo = command.Clone();
                      RuntimeContext.GetContext().DownstreamQ.EnqueuePendingCommand(toRedo);
                  }
                  else if (result == SyncResult.Failed && command.CanRedo())
                  {
                      DownstreamCommand toRedo = command.Clone();
                      toRedo.FailedRetryCount += 1;
                      RuntimeContext.GetContext().DownstreamQ.EnqueueFailedCommand(toRedo);
                  }
              }
          }

      }catch(Exception e)
      {
          // A command that throws is logged and, like a failed one, retried while CanRedo allows it.
          log.Error("Downstream command failed: " + command, e);
          if (command != null && command.CanRedo())
          {
              DownstreamCommand toRedo = command.Clone();
              toRedo.FailedRetryCount += 1;
              RuntimeContext.GetContext().DownstreamQ.EnqueueFailedCommand(toRedo);
          }
      }

    }

}

}
