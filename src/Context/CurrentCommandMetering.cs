/*
 * Holds the command currently being worked on behind a private lock taken by both getter and
 * setter. A reader therefore sees the reference from one completed set, and setting null clears
 * it.
 */
namespace CloudBox.Context
{
    internal class CurrentCommandMetering
    {
        private readonly object innerLock = new object();
        private ICommand command;

        public ICommand Command
        {
            get
            {
                ICommand result;
                lock (innerLock)
                {
                    result = command;
                }
                return result;
            }

            set
            {
                lock (innerLock)
                {
                    ResetCommand(value);
                }
            }
        }

        private void ResetCommand(ICommand command)
        {
            this.command = command;
        }
    }
}
