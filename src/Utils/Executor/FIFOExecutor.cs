using System;
using System.Collections.Generic;
using System.Threading;
using log4net;

namespace CloudBox.Utils.Executor
{
    /// <summary>
    /// 在一个后台线程上按提交顺序逐个执行任务
    /// </summary>
    public class FIFOExecutor
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(FIFOExecutor));
        private readonly Queue<IRunnable> tasks = new Queue<IRunnable>();
        private Thread worker;

        public void Execute(IRunnable task)
        {
            lock (tasks)
            {
                tasks.Enqueue(task);
                if (worker == null)
                {
                    worker = new Thread(RunAll);
                    worker.IsBackground = true;
                    worker.Name = "FIFOExecutor";
                    worker.Start();
                }
            }
        }

        private void RunAll()
        {
            while (true)
            {
                IRunnable task;
                lock (tasks)
                {
                    if (tasks.Count == 0)
                    {
                        worker = null;
                        return;
                    }
                    task = tasks.Dequeue();
                }
                try
                {
                    task.Run();
                }
                catch (Exception e)
                {
                    log.Error("Task failed", e);
                }
            }
        }
    }
}
