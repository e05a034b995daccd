/*
 * Defines the exception a queue method throws when its wait times out, carrying a fixed message.
 */
using CloudBox.Context;
using CloudBox.Disk;
using System;
using System.Collections.Generic;

namespace CloudBox.DataStructure {
    public class QueueTimeoutException : Exception {
        public QueueTimeoutException() : base("Queue method timed out on wait.") {
        }
    }
}
