using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using CloudBox.Context;
using CloudBox.Disk;
using CloudBox.Disk.Object;
using log4net;

namespace CloudBox.NamedPipeServerImpl
{
    /// <summary>
    /// 回答 explorer 图标扩展的命名管道服务：客户端每写一行路径，回一行该路径的同步状态
    /// （synced 已同步 / syncing 同步中 / none 不在同步中）。一次只服务一个连接。
    /// </summary>
    public class IconOverlayServer
    {
        public const string PIPE_NAME = "CloudBoxIconOverlay";
        public const string SYNCED = "synced";
        public const string SYNCING = "syncing";
        public const string NONE = "none";
        private static readonly ILog log = LogManager.GetLogger(typeof(IconOverlayServer));
        private static Thread thread;

        /// <summary>
        /// 每次登录的同步线程都会调用；一个进程只起一个服务。建不了管道时（如平台不支持）只记日志并返回
        /// </summary>
        public void Start()
        {
            if (thread != null)
            {
                return;
            }
            NamedPipeServerStream pipe = NewPipe();
            if (pipe == null)
            {
                return;
            }
            thread = new Thread(() => Serve(pipe));
            thread.IsBackground = true;
            thread.Name = "IconOverlayServer";
            thread.Start();
        }

        private static NamedPipeServerStream NewPipe()
        {
            try
            {
                return new NamedPipeServerStream(PIPE_NAME, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
            }
            catch (Exception e)
            {
                log.Warn("icon overlay pipe not started: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// 下一个管道实例在当前连接关闭前建好，客户端随时都能连上
        /// </summary>
        private void Serve(NamedPipeServerStream pipe)
        {
            while (pipe != null)
            {
                NamedPipeServerStream next = null;
                try
                {
                    pipe.WaitForConnection();
                    next = NewPipe();
                    StreamReader reader = new StreamReader(pipe);
                    StreamWriter writer = new StreamWriter(pipe);
                    writer.AutoFlush = true;
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        writer.WriteLine(GetState(line));
                    }
                }
                catch (Exception e)
                {
                    log.Info("icon overlay pipe: " + e.Message);
                    if (next == null)
                    {
                        Thread.Sleep(1000);
                        next = NewPipe();
                    }
                }
                pipe.Dispose();
                pipe = next;
            }
        }

        /// <summary>
        /// 正在处理的命令在该路径上或其下、或该路径还没有同步记录时为同步中
        /// </summary>
        public static string GetState(string path)
        {
            foreach (SyncFoldUnit unit in RuntimeContext.GetContext().syncFoldUnitList.ToArray())
            {
                if (unit == null || !IsUnder(path, unit.syncFoldInfo.LocalFoldPath))
                {
                    continue;
                }
                ICommand current = RuntimeContext.GetContext().CurrentCommand;
                if (current != null && current.SyncFilePath != null && IsUnder(current.SyncFilePath, path))
                {
                    return SYNCING;
                }
                FileObject node = unit.SearchFileObject(path);
                return node != null && node.FileLocationType == CloudConstants.FILE_TYPE_NET_AND_LOCAL ? SYNCED : SYNCING;
            }
            return NONE;
        }

        private static bool IsUnder(string path, string root)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(root))
            {
                return false;
            }
            string p = path.Replace('/', '\\').TrimEnd('\\');
            string r = root.Replace('/', '\\').TrimEnd('\\');
            return string.Equals(p, r, StringComparison.OrdinalIgnoreCase) || p.StartsWith(r + "\\", StringComparison.OrdinalIgnoreCase);
        }
    }
}
