/*
 * Carries the IDs, paths, SQLite connection string and event source for one user's database, and
 * derives working folders from them. The files folder sits under DBUserDirectory and is created on
 * first read. The temp folders are only computed, never created here. DatabaseExists looks only at
 * FileSyncDBPath.
 */
using System;
using System.IO;
using NLog;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public class DBInfo
    {
        /// <summary>
        /// Cached after the first read, so later changes to DBUserDirectory do not move it. While
        /// DBUserDirectory is still empty, the path is just the relative "Files".
        /// </summary>
        string _DBUserFilesDirectory = null;
        string _TempDirectory;
        public string DBUserFilesDirectory
        {
            get
            {
                if (_DBUserFilesDirectory == null)
                {
                    _DBUserFilesDirectory = Path.Combine(DBUserDirectory, "Files");
                    if (!Directory.Exists(_DBUserFilesDirectory))
                    {
                        Directory.CreateDirectory(_DBUserFilesDirectory);
                    }
                }
                return _DBUserFilesDirectory;
            }
        }
        public Guid UserID { get; set; } = Guid.Empty;
        public Guid ClientDeviceID { get; set; } = Guid.Empty;
        public string DBUserDirectory { get; set; } = "";
        public string UserDBPath { get; set; } = "";
        public string FileSyncDBPath { get; set; } = "";
        public string TempDirectory
        {
            get
            {
                if (_TempDirectory == null)
                {
                    var t_tempPath = System.IO.Path.GetTempPath();
                    _TempDirectory = Path.Combine(t_tempPath, "CropRecords", "TemporaryFiles");

                }
                return _TempDirectory;
            }
        }
        public string TempDirectoryDaily
        {
            get
            {
                // Recomputed on every read from local time, so the yyyyMMdd folder name under
                // TempDirectory changes at local midnight.
                string t_todaysDate = DateTime.Now.ToString("yyyyMMdd");
                var retval =  Path.Combine(TempDirectory, t_todaysDate);
                return retval;
            }
        }
        public string ConnectionString = "";
        public CREventSource CREventSource { get; }
        public DBInfo() { }
        public DBInfo(string sqliteConnectionString, CREventSource crEventSource)
        {
            ConnectionString = sqliteConnectionString;
            CREventSource = crEventSource;
        }

        public bool DatabaseExists()
        {
            return File.Exists(FileSyncDBPath);
        }
    }
}
