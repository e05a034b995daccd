/*
 * Computes growing reconnect delays in milliseconds. Each GetNextTimer call raises a stored base
 * by 20%, capped at maxTime, and adds random jitter; ResetTimer puts the base back to minTime.
 * Both take a lock on the instance.
 */
namespace CloudBox.Connection
{
    using System;

    
    public class ConnectionRetryTimer
    {
        
        public const int MAX_RANDOM_INTERVAL = 8000;
        
        public const int MAX_TIME = 45000;
        
        public const int MIN_TIME = 1000;
        
        private readonly int maxRandomInterval;
        
        private readonly int maxTime;
        
        private readonly int minTime;
        private int prevWaitTime;
        
        private readonly Random random;
        
        public ConnectionRetryTimer()
            : this(45000, 1000, 8000)
        {
        }
        
        public ConnectionRetryTimer(int maxTime, int minTime, int maxRandomInterval)
        {
            this.maxTime = maxTime;
            this.minTime = minTime;
            this.maxRandomInterval = maxRandomInterval;
            this.prevWaitTime = minTime;
            this.random = new Random();
        }
        
        public int GetNextTimer()
        {
            lock (this)
            {
                // Integer growth by 1.2: a base of 1000 becomes 1200 and is stored capped at
                // maxTime. The returned value adds 0 to maxRandomInterval-1 of jitter before the
                // same cap, so 1200 with jitter 5000 returns 6200.
                int num = (this.prevWaitTime * 12) / 10;
                this.prevWaitTime = Math.Min(num, this.maxTime);
                return Math.Min(this.maxTime, num + random.Next(this.maxRandomInterval));
            }
        }
        
        public void ResetTimer()
        {
            lock (this)
            {
                this.prevWaitTime = this.minTime;
            }
        }
    }
}
