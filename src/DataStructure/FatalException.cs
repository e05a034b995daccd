/*
 * Exception type carrying only a message; it adds nothing to Exception.
 */
using System;

namespace CloudBox.DataStructure
{
    public class FatalException : Exception
    {
        public FatalException(string message) : base(message)
        {
        }
    }
}
