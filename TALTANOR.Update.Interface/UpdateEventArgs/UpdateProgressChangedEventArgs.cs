/*
 * Progress snapshot for checks and downloads: total and received byte counts plus a percentage,
 * all set once at construction.
 */
using System;

namespace TALTANOR.Update.Interface.UpdateEventArgs
{
    public class UpdateProgressChangedEventArgs : EventArgs
    {
        private long _totalBytes;
        private long _bytesRecieved;
        private int _percentComplete;

        /// <summary>
        /// The percentage is passed in, not derived from the byte counts, so the caller keeps them
        /// consistent, e.g. 512 of 2048 bytes gives 25.
        /// </summary>
        public UpdateProgressChangedEventArgs(long totalBytes, long bytesRecieved, int percentComplete)
        {
            _totalBytes = totalBytes;
            _bytesRecieved = bytesRecieved;
            _percentComplete = percentComplete;
        }

        public long TotalBytes
        {
            get { return _totalBytes; }
        }

        public long BytesRecieved
        {
            get { return _bytesRecieved; }
        }

        public int PercentComplete
        {
            get { return _percentComplete; }
        }
    }
}
