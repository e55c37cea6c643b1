/*
 * Tracks the progress of one file download. The source URL, destination name and a random id are
 * fixed when the object is built. Total bytes, percent complete, transfer rate and the completion
 * flag can be changed afterwards, with every setter taking the same lock. Getters read the fields
 * directly without that lock, so a reader on another thread gets whichever value was last written.
 */
using System;

namespace CropRecordsClientDB
{
    public class FileDownloadStatus
    {
        //Request that the file is downloaded
        //Properties to Report

        private volatile string _destinationFileName;
        private volatile string _sourceUrl;
        private volatile int _totalBytes = 0;  //0 for unknown
        private double _percentComplete = 0.0; // 0 = not started
        private double _transferRate = 0.0;

        private volatile bool _RequestComplete = false;

        public Guid FileDownloadID => _fileDownloadId;


        public string DestinationFileName => _destinationFileName;

        public string SourceURL => _sourceUrl;



        //Lock these only when setting them
        private object _lock = new object();
        /// <summary>
        /// A new Guid for each instance, so two statuses for the same URL and destination still
        /// have different ids.
        /// </summary>
        private Guid _fileDownloadId = Guid.NewGuid();










        public int TotalBytes
        {
            get
            {
                return _totalBytes;
            }

            set
            {
                // The lock serialises writers against each other only; reads of _totalBytes do not
                // take it.
                lock (_lock)
                {
                    _totalBytes = value;
                }
            }
        }

        public double PercentComplete
        {
            get
            {
                return _percentComplete;
            }

            set
            {
                lock (_lock)
                {
                    _percentComplete = value;
                }
            }
        }

        public double TransferRate
        {
            get
            {
                return _transferRate;
            }

            set
            {
                lock (_lock)
                {
                    _transferRate = value;
                }
            }
        }

        public bool RequestComplete
        {
            get
            {
                return _RequestComplete;
            }

            set
            {
                lock (_lock)
                {
                    _RequestComplete = value;
                }
            }
        }

        /// <summary>
        /// Only the URL and destination are set here; the progress values start at 0, 0.0, 0.0 and
        /// false.
        /// </summary>
        public FileDownloadStatus(string sourceUrl, string destinationFileName)
        {
            _sourceUrl = sourceUrl;
            _destinationFileName = destinationFileName;
        }
    }
}
