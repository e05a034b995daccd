/*
 * Internal exception type whose three constructors hand an optional message and cause straight to
 * Exception.
 */
using System;

namespace CloudBox.NamedPipeClient
{
    /// <summary>
    /// Denotes an exception regarding NamedPipes
    /// </summary>
    internal class NamedPipeException : Exception
    {

        public NamedPipeException() { }

        public NamedPipeException(string msg) :
            base(msg) { }

        /// <summary>
        /// Passes e on as InnerException, so callers can still reach the underlying failure.
        /// </summary>
        public NamedPipeException(string msg ,Exception e) :
            base(msg,e) { }

    }
}
