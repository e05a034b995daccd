/*
 * Pairs a command with the time it expires; both values are set in the constructor and can only be
 * read after that.
 */
using System;

namespace CloudBox.Context
{
    class TimedCommand<T> where T : ICommand
    {
        private readonly T command;
        private readonly DateTime expireTime;

        public TimedCommand(T command, DateTime expireTime)
        {
            this.command = command;
            this.expireTime = expireTime;
        }

        public T Command
        {
            get { return command; }
        }

        public DateTime ExpireTime
        {
            get { return expireTime; }
        }
    }

}
