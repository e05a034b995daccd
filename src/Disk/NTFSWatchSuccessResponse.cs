/*
 * Reads the body of a successful NTFS watch response: a journal ID followed by the next USN, both
 * 64-bit integers. The two values are kept as read-only values for the caller.
 */
using CloudBox.NamedPipeClient.NTFSWatcher;
using System;
using System.IO;

namespace CloudBox.Disk {
    internal class NTFSWatchSuccessResponse {
        /// <summary>
        /// Response code that identifies this message type; it is not checked inside FromStream.
        /// </summary>
        public const Int32 RESPONSE_CODE_WATCH_SUCCESS = 4097;
        private readonly long journalID;
        private readonly long latestUSN;
        public long JournalID { get { return journalID; } }
        public long LatestUSN { get { return latestUSN; } }

        public NTFSWatchSuccessResponse(long journalID, long nextUSN) {
            this.journalID = journalID;
            this.latestUSN = nextUSN;
        }

        public static NTFSWatchSuccessResponse FromStream(Int32 bodyLength, BinaryReader reader) {
            // The body must be exactly two Int64 values (16 bytes). Any other length throws
            // MalformedResponse before anything is read from the stream.
            if (bodyLength != 16)  // 8 + 8
                throw new NTFSWatcherException(NTFSWatcherException.FailReason.MalformedResponse);
            // Read order matters: journal ID first, then next USN, each little-endian as
            // BinaryReader reads them.
            long journalID = reader.ReadInt64();
            long nextUSN = reader.ReadInt64();
            return new NTFSWatchSuccessResponse(journalID, nextUSN);
        }
        public override string ToString() {
            return String.Format("NTFSWatchSuccessResponse: [JournalID: {0}], [NextUSN: {1}]", this.journalID, this.latestUSN);
        }
    }
}
