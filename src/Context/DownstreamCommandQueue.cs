/*
 * Orders downstream commands across three inner queues under one lock on the instance. Enqueue
 * appends to a plain FIFO queue. Pending and failed commands are pushed to the front of timed
 * queues that release them only 15 seconds later. Dequeue gives priority to due pending commands,
 * then the FIFO queue, then due failed commands, and returns null when none qualifies.
 */
#region Using Directives


#endregion Using Directives

namespace CloudBox.Context
{
    using log4net;

    public class DownstreamCommandQueue
    {
        private static ILog log = LogManager.GetLogger(typeof(DownstreamCommandQueue));
        private readonly PendingQueue<DownstreamCommand> pendingQueue = new PendingQueue<DownstreamCommand>();
        private readonly SimpleQueue<DownstreamCommand> staticQueue = new SimpleQueue<DownstreamCommand>();
        private readonly PendingQueue<DownstreamCommand> failedQueue = new PendingQueue<DownstreamCommand>();
        private long latestEventId;

        public void Clear()
        {
            lock (this)
            {
                failedQueue.Clear();
                staticQueue.Clear();
                pendingQueue.Clear();
            }
        }

        public DownstreamCommand Dequeue()
        {
            lock (this)
            {
                DownstreamCommand cmd;
                // Pending commands come first, but only once due and not blocked by a same-path
                // command ahead of them, so a fresh pending command does not hold up the queue.
                cmd = pendingQueue.RemoveExpiredCommand();
                if (cmd != null)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Info("Dequeue downstream command from pending queue: " + cmd);
                    }
                    return cmd;
                }

                if (!this.staticQueue.IsEmpty)
                {
                    cmd = this.staticQueue.RemoveFirst();
                    if (log.IsDebugEnabled)
                    {
                        log.Info("Dequeue downstream command(static queue): " + cmd);
                    }
                }
                else if (!this.failedQueue.IsEmpty)
                {
                    // Can return null even though the failed queue is not empty, when no entry is
                    // due or every due one is blocked. The caller then sees null, just as for an
                    // empty queue.
                    cmd = this.failedQueue.RemoveExpiredCommand();
                    if (log.IsDebugEnabled)
                    {
                        log.Info("Dequeue downstream command(static queue): " + cmd);
                    }
                }
                else
                {
                    return null;
                }
                return cmd;
            }
        }


        public void Enqueue(DownstreamCommand command)
        {
            lock (this)
            {
                if (log.IsDebugEnabled)
                {
                    log.Info("Enqueue downstream command: " + command);
                }
                InnerEnqueue(command);
            }
        }

        public void EnqueuePendingCommand(DownstreamCommand command)
        {
            lock (this)
            {
                if (log.IsDebugEnabled)
                {
                    log.Info("Add downstream command to pending queue: " + command);
                }
                // Added at the front with a fresh 15-second delay; requeuing the same command
                // object gives it a new delay rather than keeping the old one.
                this.pendingQueue.AddFirst(command);
            }
        }

        public void EnqueueFailedCommand(DownstreamCommand command)
        {
            lock (this)
            {
                if (log.IsDebugEnabled)
                {
                    log.Info("Add downstream command to failedQueue: " + command);
                }
                this.failedQueue.AddFirst(command);
            }
        }

        private void InnerEnqueue(DownstreamCommand newCommand)
        {
            // Static commands are FIFO with no delay, so they run in enqueue order whenever no
            // pending command is due.
            this.staticQueue.AddLast(newCommand);
        }

        /// <summary>
        /// Includes delayed entries that Dequeue will not return yet, so a positive Count does not
        /// mean Dequeue will return a command.
        /// </summary>
        public long Count
        {
            get
            {
                lock (this)
                {
                    return this.staticQueue.Count + this.pendingQueue.Count + this.failedQueue.Count;
                }
            }
        }

        public long PendingCount
        {
            get
            {
                lock (this)
                {
                    return this.pendingQueue.Count;
                }
            }
        }

        public long FailedCount
        {
            get
            {
                lock (this)
                {
                    return this.failedQueue.Count;
                }
            }
        }
    }
}
