/*
 * Defines a small family of messages describing a file download's life cycle. The base carries the
 * destination file name, empty by default, and the subclasses add a UTC start time, error text or
 * progress figures.
 */
using System;
using Newtonsoft.Json;

using NLog;
namespace CropRecordsClientDB.Sync
{
    public class DownloadFileStatusUpdate
    {
        public DownloadFileStatusUpdate()
        {

        }

        public string DestinationFileName = "";
    }

    public class FileDownloadStarted : DownloadFileStatusUpdate
    {
        public DateTime StartTime = DateTime.UtcNow;
    }
    public class FileDownloadError : DownloadFileStatusUpdate
    {
        public string ErrorMessage;
    }
    public class FileDownloadComplete : DownloadFileStatusUpdate
    {
        public FileDownloadComplete()
        {

        }
    }

    public class FileDownloadProgress : DownloadFileStatusUpdate
    {
        public int TotalBytes;
        public double PercentComplete;
        public double TransferRate;

    }

   
}
