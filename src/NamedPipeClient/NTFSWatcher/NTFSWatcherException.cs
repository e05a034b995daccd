using System;

namespace CloudBox.NamedPipeClient.NTFSWatcher
{
    internal class NTFSWatcherException : Exception
    {
        public enum FailReason
        {
            MalformedResponse
        }

        public NTFSWatcherException(FailReason reason) : base(reason.ToString())
        {
        }
    }
}
