/*
 * Checks that BlockingQueue keeps first-in-first-out order. With two items, a third Enqueue blocks
 * until a Dequeue frees a slot, and a Dequeue on an empty queue blocks until an item arrives.
 * FIFOExecutor runs submitted IRunnable steps in submission order, on a thread other than the
 * caller's.
 */
using System.Collections.Generic;
using System.Threading;
using CloudBox.DataStructure;
using CloudBox.Utils.Executor;
using Xunit;

namespace CloudBox.Tests
{
    public class QueueTests
    {
        [Fact]
        public void BlockingQueueKeepsOrderAndBlocksWhenEmptyOrFull()
        {
            var queue = new BlockingQueue(2);
            queue.Enqueue(1);
            queue.Enqueue(2);
            var third = new Thread(() => queue.Enqueue(3));
            third.Start();
            // A 200 ms Join that times out shows the thread is still blocked.
            Assert.False(third.Join(200));
            Assert.Equal(1, queue.Dequeue());
            Assert.True(third.Join(2000));
            Assert.Equal(2, queue.Dequeue());
            Assert.Equal(3, queue.Dequeue());
            object taken = null;
            var reader = new Thread(() => taken = queue.Dequeue());
            reader.Start();
            Assert.False(reader.Join(200));
            queue.Enqueue("late");
            Assert.True(reader.Join(2000));
            Assert.Equal("late", taken);
        }

        private class Step : IRunnable
        {
            public List<int> Log; public int Value; public int RanOn;
            /// <summary>
            /// Step 0 sleeps 100 ms. If steps ran at the same time, later steps would log before
            /// it.
            /// </summary>
            public void Run() { Thread.Sleep(Value == 0 ? 100 : 0); lock (Log) Log.Add(Value); RanOn = Thread.CurrentThread.ManagedThreadId; }
        }

        [Fact]
        public void FIFOExecutorRunsTasksInOrderOffTheCallersThread()
        {
            var executor = new FIFOExecutor();
            var log = new List<int>();
            var steps = new List<Step>();
            for (int i = 0; i < 5; i++)
            {
                var step = new Step { Log = log, Value = i };
                steps.Add(step);
                executor.Execute(step);
            }
            // Waits up to 50 × 50 ms, 2.5 s, for all five steps.
            for (int i = 0; i < 50 && log.Count < 5; i++) Thread.Sleep(50);
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, log);
            Assert.All(steps, s => Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, s.RanOn));
        }
    }
}
