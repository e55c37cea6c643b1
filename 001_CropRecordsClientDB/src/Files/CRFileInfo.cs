/*
 * Adapts a FileInfo to ICRFileInfo so that callers get values instead of exceptions when no file
 * is wrapped: reads fall back to zero, empty strings, an empty path or DateTime.MinValue, and
 * setters do nothing.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB.Files
{
    public class CRFileInfo : ICRFileInfo
    {
        private FileInfo? fileInfo;
        public long Length
        {
            get
            {
                if(fileInfo == null)
                {
                    return 0;
                }

                // FileInfo.Length throws FileNotFoundException for a missing file, so a file that
                // does not exist reports a length of 0 instead.
                if(!fileInfo.Exists)
                {
                    return 0;
                }

                return fileInfo.Length;
            }
        }
        public FilePathApp FullName => fileInfo == null ? new FilePathApp("") : new FilePathApp(fileInfo.FullName);
        public string Name => fileInfo?.Name ?? "";
        public string Extension => fileInfo?.Extension ?? "";

        public DateTime LastWriteTimeUtc
        {
            get
            {
                return fileInfo == null ? DateTime.MinValue : fileInfo.LastWriteTimeUtc;
            }
            // With no wrapped file the assigned time is dropped without an error, so the caller
            // cannot tell that the write did not happen.
            set
            {
                if(fileInfo != null)
                {
                    fileInfo.LastWriteTimeUtc = value;
                }
            }
        }
        public DateTime CreationTimeUtc
        {
            get
            {
                return fileInfo == null ? DateTime.MinValue : fileInfo.CreationTimeUtc;
            }
            set
            {
                if(fileInfo != null)
                {
                    fileInfo.CreationTimeUtc = value;
                }
            }
        }
        public bool Exists
        {
            get { return fileInfo != null && fileInfo.Exists; }
        }


        public CRFileInfo(FileInfo fileInfo)
        {
            this.fileInfo = fileInfo;
        }

        /// <summary>
        /// FileInfo_Helper does the checksum work; this method only passes along the wrapped
        /// FileInfo.
        /// </summary>
        public string ComputeSHA1Checksum()
        {
            return FileInfo_Helper.ComputeSHA1Checksum(this.fileInfo);
        }

    }
}
