/*
 * Runs the one background thread that drives syncing. After Init and StartSync, MainLoop waits
 * while the runtime context is paused. On the first pass after a start or a pause it registers
 * each sync unit's watch path and asks the unit to sync; on later passes it runs one queued
 * command at a time, taken from the downstream queue before the upstream one and held in
 * RuntimeContext's CurrentCommand. Units whose commands ran are collected in pendIngUpdates and
 * reported finished once no command is left. PauseSync sets the pause state and the setup flag,
 * and StopSync ends the loop.
 */
using System;
using System.Threading;
using System.Collections.Generic;

using CloudBox.Disk;
using CloudBox.NamedPipeServerImpl;
using CloudBox.Helpers;
using CloudBox.Context;
using log4net;
using CloudBox.Disk.Object;

namespace CloudBox.Exe
{

    public class SyncThread
    {
        public const int COMMAND_WAIT_INTERVAL = 3000;

        private const int UPSTREAMCK_SAVE_INTERVAL_SECONDS = 60;
        private const int DLCACHE_KEPT_DAYS = 3;

        public const string THREAD_NAME = "CloudBoxSyncThread";
        private static readonly ILog log = LogManager.GetLogger(typeof(SyncThread));

        private readonly DownstreamCommandProcessor downstreamCommandProcessor;
        public readonly FileSystemListener fsListener;
        private bool isOffLine;
        private readonly IconOverlayServer shellExtServer;
        private readonly Thread syncThread;
        private readonly UpstreamCommandProcessor upstreamCommandProcessor;
        private DateTime whenUpstreamCksSaved = DateTime.UtcNow;
        /// <summary>
        /// Units told they are busy since the queues last ran dry. Only the sync thread touches
        /// this list, through ExecuteCommand and NoCommandsToRun.
        /// </summary>
        private readonly List<SyncFoldUnit> pendIngUpdates = new List<SyncFoldUnit>();
        /// <summary>
        /// True at start and set again by PauseSyncInthread. While it is true, MainLoop runs the
        /// setup pass instead of commands.
        /// </summary>
        private bool isAkeyFlag = true;
        /// <summary>
        /// Volatile because StopSync writes it from another thread while MainLoop reads it on the
        /// sync thread.
        /// </summary>
        private volatile bool stopped;

        public SyncThread()
        {
            log.Debug("Begin initialize all service models...");
            fsListener = new FileSystemListener(); //监听文件系统变化服务

            shellExtServer = new IconOverlayServer(); //监听explorer指令

            // Created here but started only by StartSync. As a background thread it does not keep
            // the process alive on exit.
            syncThread = new Thread(MainLoop);
            downstreamCommandProcessor = new DownstreamCommandProcessor();
            upstreamCommandProcessor = new UpstreamCommandProcessor();
            syncThread.IsBackground = true;
            syncThread.Name = THREAD_NAME;
        }

        public void Init()
        {
            ShellHelper.OpenSyncRootsRefresher();
            shellExtServer.Start();
        }


        /// <summary>
        /// Runs at most one command per call. On the drop and run paths CurrentCommand is also set
        /// back to null, so the next call fetches a new command.
        /// </summary>
        private void ExecuteCommand()
        {
            log.Debug("ExecuteCommand");
            ICommand result = null;
            try
            {
              // The command is kept in the context and fetched only when none is set. One that
              // throws is logged and cleared, so it does not hold up the others.
              if (RuntimeContext.GetContext().CurrentCommand == null)
              {
                  result = GetNextAvailableCommand();
                  if (result != null)
                  {
                      RuntimeContext.GetContext().CurrentCommand = result;
                  }
              }

              //处理当前同步单元的命令列表
              result = RuntimeContext.GetContext().CurrentCommand;
              if (result == null)
              {
                  NoCommandsToRun();
              }
              else
              {
                  if (result is UpstreamCommand)
                  {

                      UpstreamCommand cmd = result as UpstreamCommand;
                      // An upstream command whose unit lacks a root file or its CloudFileInfo is
                      // discarded without being run.
                      if (cmd != null && cmd.Parent != null && cmd.Parent.rootFile != null && cmd.Parent.rootFile.CloudFileInfo != null)
                      {
                          // SyncType decides the direction: a DOWN_ONLY unit discards upstream
                          // commands here, and an UP_ONLY unit discards downstream ones below.
                          if (cmd.Parent.syncFoldInfo.SyncType == (int)SyncType.DOWN_ONLY)
                          {//只下载文件未开启上传文件--文档里有说明（20160620_12 文件下载下来不要受自动同步上传限制）
                              RuntimeContext.GetContext().CurrentCommand = null;
                              return;
                          }
                          // isInSyncUnit matches the root's own id first, so this holds whenever
                          // the root id is a root, or inside the tree, of a unit in
                          // syncFoldUnitList. Commands for a unit not found there are discarded.
                          if (IsSyncing(cmd.Parent.rootFile.CloudFileInfo.id))
                          {
                              if (!RuntimeContext.GetContext().IsPaused)
                              {
                                  cmd.Parent.NotifySyncStatusChange(false);
                              }

                              // The unit is remembered only once, so NoCommandsToRun reports it
                              // finished a single time.
                              if (!pendIngUpdates.Contains(cmd.Parent))
                              {
                                  pendIngUpdates.Add(cmd.Parent);
                              }
                              upstreamCommandProcessor.ExecuteCommand(result as UpstreamCommand);
                          }
                      }
                  }
                  else if (result is DownstreamCommand)
                  {
                      DownstreamCommand cmd = result as DownstreamCommand;
                      if (cmd != null && cmd.Parent != null && cmd.Parent.rootFile != null && cmd.Parent.rootFile.CloudFileInfo != null)
                      {
                          if (cmd.Parent.syncFoldInfo.SyncType == (int)SyncType.UP_ONLY)
                          {//只上传文档未开启下载文件--文档里有说明（20160620_12 文件下载下来不要受自动同步上传限制）
                              RuntimeContext.GetContext().CurrentCommand = null;
                              return;
                          }
                          if (IsSyncing(cmd.Parent.rootFile.CloudFileInfo.id))
                          {
                              if (!RuntimeContext.GetContext().IsPaused)
                              {
                                  cmd.Parent.NotifySyncStatusChange(false);
                              }

                              if (!pendIngUpdates.Contains(cmd.Parent))
                              {
                                  pendIngUpdates.Add(cmd.Parent);
                              }
                              downstreamCommandProcessor.ExecuteCommand(result as DownstreamCommand);
                          }
                      }
                      else if (cmd != null && cmd.Parent != null && cmd.Parent.rootFile != null && cmd.Parent.rootFile.CloudFileInfo == null)//获取不到rootfile cloudFileInfo,发过来获取一次
                      {
                          // The unit is set up again the same way as in MainLoop's setup pass, and
                          // the command itself is then discarded rather than run.
                          SyncFoldUnit unit = cmd.Parent;
                          unit.thread = this;
                          this.ResetFileSystemWatcherPath(unit);
                          unit.ResetRootFileLocalPath();
                          unit.RequestSync();
                      }
                  }
                  RuntimeContext.GetContext().CurrentCommand = null;
              }

            }catch(Exception e)
            {
                // Nothing is requeued here. DownstreamCommandProcessor has its own catch that
                // requeues downstream commands.
                log.Error("ExecuteCommand failed: " + result, e);
                RuntimeContext.GetContext().CurrentCommand = null;
            }
        }

        /// <summary>
        /// Searches every unit's tree depth-first and stops at the first id match, using ordinal,
        /// case-sensitive equality.
        /// </summary>
        public bool IsSyncing(string parentId)
        {
            foreach (var syncFoldUnit in RuntimeContext.GetContext().syncFoldUnitList)
            {
                FileObject fileObj = syncFoldUnit.rootFile;
                if (isInSyncUnit(parentId, fileObj))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the node's own id, then each child's id, and recurses only into children that
        /// have children. Example: for root R with child folder F holding file x, isInSyncUnit("x",
        /// R) checks R and F, then recurses into F and matches x.
        /// </summary>
        private bool isInSyncUnit(string fileId, FileObject fileObject)
        {
            if (fileId.Equals(fileObject.Id))
                return true;
            for (var i = 0; i < fileObject.Children.Count; i++)
            {
                FileObject temp = fileObject.Children[i];
                if (fileId.Equals(temp.Id))
                    return true;
                if (temp.Children.Count > 0 && isInSyncUnit(fileId, temp))
                    return true;
            }
            return false;
        }
        private ICommand GetNextAvailableCommand()
        {
            // Downstream commands always come first: the upstream queue is read only when the
            // downstream Dequeue returns null.
            ICommand result = RuntimeContext.GetContext().DownstreamQ.Dequeue();
            if (result == null)
            {
                result = RuntimeContext.GetContext().UpstreamQ.Dequeue();
            }
            if (result != null)
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// While not paused, each remembered unit is told it finished and the list is cleared;
        /// while paused, the list is kept for a later idle pass. The 3000 ms sleep happens either
        /// way, and any exception is ignored.
        /// </summary>
        private void NoCommandsToRun()
        {
            try
            {
                if (!RuntimeContext.GetContext().IsPaused)
                {
                    foreach (var iUnit in pendIngUpdates)
                    {
                        if (iUnit != null)
                        {
                            iUnit.NotifySyncStatusChange(true);
                        }
                    }
                    pendIngUpdates.Clear();
                }
                Thread.Sleep(COMMAND_WAIT_INTERVAL);
            }
            catch (Exception e)
            {

            }
        }

        private void MainLoop()
        {
            // Before the first pass, the loop waits in 1 s steps for the pause to lift, unless it
            // is stopped first.
            while (RuntimeContext.GetContext().IsPaused && !stopped)
            {
                Thread.Sleep(1000);
            }
            while (!stopped)
            {
                if (RuntimeContext.GetContext().IsPaused)
                {
                    Thread.Sleep(1000);
                    continue;
                }
                try
                {
                    // The continue still runs the finally block, so its 1 s sleep applies when
                    // both queues are empty.
                    if (RuntimeContext.GetContext().IsPaused || Program.SYNC_LIMITED_TIME_BOOLEAN)
                    {
                        continue;
                    }
                    // On the first pass after a start or a pause, every unit gets its watcher and
                    // a sync request. An exception from one unit is ignored, so the other units
                    // still get theirs. The flag is cleared first, so a pause raised meanwhile
                    // sets it again.
                    if (isAkeyFlag)
                    {
                        isAkeyFlag = false;
                        for (int i = 0; i < RuntimeContext.GetContext().syncFoldUnitList.Count; i++)
                        {
                            SyncFoldUnit unit = RuntimeContext.GetContext().syncFoldUnitList[i];
                            if (unit != null && !RuntimeContext.GetContext().IsPaused)
                            {
                                try
                                {
                                    unit.thread = this;
                                    this.ResetFileSystemWatcherPath(unit);
                                    unit.ResetRootFileLocalPath();
                                    unit.RequestSync();
                                }
                                catch (Exception ex) { }
                            }
                        }
                        //保留选中根文件夹显示绿色勾
                        CloudBoxHelper.SendFileOptMsg("true", eFileOpt.UpdateLocalIcon);
                    }
                    else
                    {
                        ExecuteCommand();
                    }
                }
                catch (Exception e)
                {

                }
                finally
                {
                    // Sleeps 1 s only when both queues are empty. Example of an idle pass: with no
                    // command, NoCommandsToRun sleeps 3000 ms and this adds 1000 ms, about 4 s per
                    // pass.
                    long count = RuntimeContext.GetContext().DownstreamQ.Count;
                    if (count == 0)
                    {
                        count = RuntimeContext.GetContext().UpstreamQ.Count;
                    }
                    if (count == 0) //双队列全部清空
                    {
                        Thread.Sleep(1000);
                    }
                }

            }
        }


        public void StartSync()
        {
            syncThread.Start();
        }

        /// <summary>
        /// Ends the loop after the current pass (on logout); the thread is not started again.
        /// </summary>
        public void StopSync()
        {
            stopped = true;
        }

        /// <summary>
        /// 如果设置同步根路径发生改变,重新设置watchPath
        /// </summary>
        public void ResetFileSystemWatcherPath(SyncFoldUnit unit)
        {
            // Any exception while registering the unit's folder pauses syncing. The pause also
            // sets isAkeyFlag, so the whole setup pass is repeated after resuming.
            try
            {
                string watchPath = unit.syncFoldInfo.LocalFoldPath;
                SetWatchPath(watchPath);
            }
            catch (Exception e)
            {
                PauseSync();
            }
        }
        public void RemoveWatchRoot(string watchPath)
        {
            fsListener.RemoveWatchRoot(watchPath);
        }

        public void SetWatchPath(string watchPath)
        {
            fsListener.RootReadyToWatch(watchPath);
        }

        public void PauseSync()
        {
            // Runs the pause on a new thread, so the caller, which may be the sync thread in its
            // setup pass, returns at once.
            Thread t = new Thread(() =>
            {
                PauseSyncInthread();
            });
            t.Start();
        }

        private void PauseSyncInthread()
        {
            // isAkeyFlag is set before IsPaused, so once the pause lifts, MainLoop redoes the
            // setup pass. The three messages then update icons and send a paused status.
            isAkeyFlag = true;
            RuntimeContext.GetContext().IsPaused = true;

            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.UpdateLocalIcon);
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.AddUpdateIconPaths);
            CloudBoxHelper.SendFileOptMsg(new string[] { "1", "同步已暂停" }, eFileOpt.UpdateSyncStatus);
        }


    }
}
