/*
 * Gathers upstream commands into four internal queues plus a set of every command currently held,
 * and hands them out one at a time in a fixed priority. Enqueue routes each command by its
 * Destination and skips a command that is already held. Dequeue prefers an expired pending
 * command, then the execution head, then the delete head, then an expired failed command. Every
 * public member locks on the instance, so the set and the queues always change together.
 */
using System;
using System.Collections.Generic;

namespace CloudBox.Context
{
    public class UpstreamCommandQueue
    {
        private SimpleQueue<UpstreamCommand> deleteQueue = new SimpleQueue<UpstreamCommand>();

        private SimpleQueue<UpstreamCommand> executionQueue = new SimpleQueue<UpstreamCommand>();

        private PendingQueue<UpstreamCommand> pendingQueue = new PendingQueue<UpstreamCommand>();

        /// <summary>
        /// Records every command held in any queue so that Enqueue can reject a repeat. Only the
        /// keys matter, and every value is null.
        /// </summary>
        private Dictionary<UpstreamCommand, object> uniqueCommandsSet = new Dictionary<UpstreamCommand, object>();
        private readonly PendingQueue<UpstreamCommand> failedQueue = new PendingQueue<UpstreamCommand>();

        /// <summary>
        /// clear all the queues
        /// </summary>
        public void Clear()
        {
            lock (this)
            {
                executionQueue.Clear();
                deleteQueue.Clear();
                pendingQueue.Clear();
                uniqueCommandsSet.Clear();
                failedQueue.Clear();
            }
        }
        /// <summary>
        /// peek up the head item, until expire time reaches
        /// if nothing there, return null
        /// </summary>
        /// <returns></returns>
        public UpstreamCommand Dequeue()
        {
            lock (this)
            {
                // A pending command wins over all other queues, but only when the pending queue
                // yields one. A null result falls through to the other queues.
                UpstreamCommand command = pendingQueue.RemoveExpiredCommand();
                if (command != null)
                {
                    uniqueCommandsSet.Remove(command);
                    return command;
                }

                // For example, with A in the execution queue and B in the delete queue, A comes
                // out on this call, and B comes out only after the execution queue is empty.
                if (!executionQueue.IsEmpty)
                {
                    command = executionQueue.RemoveFirst();
                }
                else if (!deleteQueue.IsEmpty)
                {
                    command = deleteQueue.RemoveFirst();
                }
                else if (!failedQueue.IsEmpty)
                {
                    // The failed queue can be non-empty and still give back null. In that case
                    // Dequeue returns null even though Count is above zero.
                    command = failedQueue.RemoveExpiredCommand();
                }
                else
                {
                    return null;
                }

                if (command != null)
                {
                    // Removing the command from the set lets the same command be enqueued again
                    // later.
                    uniqueCommandsSet.Remove(command);
                }
                return command;
            }
        }

        /// <summary>
        /// add the item into the queue given by its destination,
        /// unless it is already queued
        /// </summary>
        public void Enqueue(UpstreamCommand command)
        {
            // A null command is rejected before the lock is taken.
            if (command == null)
            {
                throw new ArgumentNullException();
            }

            lock (this)
            {
                // A command that is already held is ignored without an error and keeps its
                // original place.
                if (!uniqueCommandsSet.ContainsKey(command))
                {
                    InnerCommandEnqueue(command);
                }
            }
        }

        private void InnerCommandEnqueue(UpstreamCommand command)
        {
            switch (command.Destination)
            {
                case Helpers.UpstreamCommandDestination.ExecutionQueueTail:
                    executionQueue.AddLast(command);
                    break;

                case Helpers.UpstreamCommandDestination.ExecutionQueueHead:
                    executionQueue.AddFirst(command);
                    break;

                case Helpers.UpstreamCommandDestination.DeleteQueue:
                    deleteQueue.AddLast(command);
                    break;

                case Helpers.UpstreamCommandDestination.PendingQueueTail:
                    pendingQueue.AddLast(command);
                    break;

                case Helpers.UpstreamCommandDestination.PendingQueueHead:
                    pendingQueue.AddFirst(command);
                    break;
                case Helpers.UpstreamCommandDestination.FailedQueue:
                    failedQueue.AddLast(command);
                    break;
                default:
                    // An unknown destination throws before the set is updated, so the set never
                    // records a command that no queue holds.
                    throw new ArgumentException("unknown destionation " + command.Destination);
            }

            //add new item into the set
            uniqueCommandsSet.Add(command, null);
        }

        public long Count
        {
            get
            {
                lock (this)
                {
                    // Adds up all four queues under one lock, so the total reflects a single
                    // moment.
                    return pendingQueue.Count + executionQueue.Count + deleteQueue.Count + failedQueue.Count;
                }
            }
        }

        public long PendingCount
        {
            get
            {
                lock (this)
                {
                    return pendingQueue.Count;
                }
            }
        }

        public long FailedCount
        {
            get
            {
                lock (this)
                {
                    return failedQueue.Count;
                }
            }
        }
    }
}
