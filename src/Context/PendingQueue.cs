/*
 * Keeps commands in a linked list, each stamped with an expiry 15 seconds after insertion. It
 * hands out only due commands whose sync path is shared by no command nearer the front. It has no
 * lock of its own; DownstreamCommandQueue calls it only while holding its lock.
 */
using System;
using System.Collections.Generic;

namespace CloudBox.Context
{
    /// <summary>
    /// 队列中的任务对象，有一个过期时间，用于自动重传
    /// </summary>
    class PendingQueue<T> where T : ICommand
    {
        /// <summary>
        /// Hours, minutes, seconds gives 15 seconds, measured against local DateTime.Now, so a
        /// clock change shifts when entries become due.
        /// </summary>
        private readonly TimeSpan EXPIRE_DURATION = new TimeSpan(0, 0, 15);
        private readonly LinkedList<TimedCommand<T>> queue;

        public PendingQueue()
        {
            queue = new LinkedList<TimedCommand<T>>();
        }

        public void AddFirst(T command)
        {
            TimedCommand<T> cmd = new TimedCommand<T>(command, DateTime.Now.Add(EXPIRE_DURATION));
            queue.AddFirst(cmd);
        }

        public void AddLast(T command)
        {
            TimedCommand<T> timedCmd = new TimedCommand<T>(command, DateTime.Now.Add(EXPIRE_DURATION));
            queue.AddLast(timedCmd);
        }

        public void Clear()
        {
            queue.Clear();
        }

        public void CopyToList(List<T> list)
        {
            foreach (TimedCommand<T> command in queue)
            {
                list.Add(command.Command);
            }
        }

        private bool isExpired(DateTime now, TimedCommand<T> command)
        {
            // An entry is due from its expiry time itself, not only after it.
            return DateTime.Compare(now, command.ExpireTime) >= 0;
        }

        /// <summary>
        /// Throws on a null command, then reports whether any queued command has the same
        /// SyncFilePath.
        /// </summary>
        public bool IsPathOverlapped(T command)
        {
            if (command == null)
            {
                throw new ArgumentNullException();
            }

            foreach (TimedCommand<T> queueCommand in queue)
            {
                bool isOverLapped = IsPathOverlapped(command, queueCommand.Command);
                if (isOverLapped)
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsPathOverlapped(T c1, T c2)
        {
            // Plain string equality, so a folder path and a file path inside it do not count as
            // overlapping.
            return (c1.SyncFilePath.Equals(c2.SyncFilePath) || c2.SyncFilePath.Equals(c1.SyncFilePath));
        }

        /// <summary>
        /// 移除过期的命令，返回移除的命令
        /// </summary>
        public T RemoveExpiredCommand()
        {
            // One timestamp serves the whole scan, so every entry is judged against the same
            // moment.
            DateTime now = DateTime.Now;
            for (LinkedListNode<TimedCommand<T>> iter = queue.First; iter != null; iter = iter.Next)
            {
                if (isExpired(now, iter.Value))
                {
                    //只有当前任务和它前面的所有任务中没有任何路径交迭，这个任务才能被执行
                    bool overlapped = false;
                    // Example: A on path X is added at 0s and B on X at 5s, so B is at the front.
                    // At 16s A is due but blocked by B, so nothing is returned. From 20s, B comes
                    // out first and A follows on the next call.
                    LinkedListNode<TimedCommand<T>> p = queue.First;
                    while (!object.ReferenceEquals(p, iter))
                    {
                        if (IsPathOverlapped(p.Value.Command, iter.Value.Command))
                        {
                            overlapped = true;
                            break;
                        }
                        p = p.Next;
                    }

                    if (!overlapped)
                    {
                        queue.Remove(iter);
                        return iter.Value.Command;
                    }
                }
            }
            // For reference command types this is null, which DownstreamCommandQueue reads as
            // nothing due.
            return default(T);
        }

        public int Count
        {
            get
            {
                return queue.Count;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return queue.Count == 0;
            }
        }
    }
}
