/*
 * Fixed-capacity FIFO of objects shared between threads: Enqueue blocks while the count has
 * reached capacity, Dequeue blocks while it is empty, both waiting on the items queue.
 */
using System.Collections.Generic;
using System.Threading;

namespace CloudBox.DataStructure
{
    /// <summary>
    /// 有界阻塞队列：满时 Enqueue 等待，空时 Dequeue 等待
    /// </summary>
    public class BlockingQueue
    {
        private readonly Queue<object> items = new Queue<object>();
        private readonly int capacity;

        public BlockingQueue(int capacity)
        {
            this.capacity = capacity;
        }

        public void Enqueue(object item)
        {
            lock (items)
            {
                // A loop, not an if: PulseAll wakes every waiter, so each one checks the count
                // again.
                while (items.Count >= capacity)
                {
                    Monitor.Wait(items);
                }
                items.Enqueue(item);
                // Wakes both kinds of waiter, since one monitor serves full and empty.
                Monitor.PulseAll(items);
            }
        }

        public object Dequeue()
        {
            lock (items)
            {
                while (items.Count == 0)
                {
                    Monitor.Wait(items);
                }
                object item = items.Dequeue();
                Monitor.PulseAll(items);
                return item;
            }
        }
    }
}
