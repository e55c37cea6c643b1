/*
 * Reads and updates the file-sync cache tables in a SQLite database, using the connection string
 * from db.FileSyncDBInfo for every query. Each public async method runs a private synchronous
 * method inside SqliteDatabaseLocker.LockDatabaseAsync, and each of those opens its own
 * connection, runs its statements and closes it again. Single lookups create a
 * FileSyncCachedFile_Desktop and let it load itself, while list queries fill a DataTable through
 * SRSQLiteDataAdapter and turn each row into an object with LoadFromDataRow. The update methods
 * set or clear the in-progress and error columns of filesynccachedfiles, and those columns decide
 * which rows GetFilesToDownload and GetFilesToUpload pick next.
 */
using System;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.Models.FileSync;
using System.Collections.Generic;
using CropRecordsClientDB.Database;
using System.Data.SQLite;
using System.Data;
using Microsoft.Extensions.Logging;
using Scrutor;
using System.Data.Common;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Repository over the filesynccachedfiles table, with helper queries on filesyncfiles that are
    /// matched by SHA-1 checksum.
    /// </summary>
    [SRDISingletonAsInterfaces]
    public class FileSyncCachedFileRepository_Desktop : IFileSyncCachedFileRepository
    {
        /// <summary>
        /// Data context that supplies FileSyncDBInfo for the connection string; the whole context
        /// is passed to each FileSyncFile_Desktop built here.
        /// </summary>
        CRDataContext db;
        /// <summary>
        /// Used only by the two queue methods to log exceptions they swallow; the null-conditional
        /// calls let a null logger pass without failing.
        /// </summary>
        ILogger<FileSyncCachedFileRepository_Desktop> _logger;

        public FileSyncCachedFileRepository_Desktop(CRDataContext dataContext, ILogger<FileSyncCachedFileRepository_Desktop> logger)
        {
             db = dataContext;
            _logger = logger;
        }

        /// <summary>
        /// The loaded object is returned whether or not a row was found, unlike GetByFileName, so
        /// the caller must check ExistsInDatabase itself.
        /// </summary>
        public async Task<IFileSyncCachedFile> GetBySha1Checksum(string sha1Checksum)
        {
            FileSyncCachedFile_Desktop fsfc = new FileSyncCachedFile_Desktop(db.FileSyncDBInfo);
            await fsfc.Load(sha1Checksum).ConfigureAwait(false);
            return fsfc;
        }

        /// <summary>
        /// Returns an object bound to the cache database that has not been loaded from any row.
        /// </summary>
        public IFileSyncCachedFile CreateNew()
        {
            return new FileSyncCachedFile_Desktop(db.FileSyncDBInfo);
        }

        public async Task<IFileSyncCachedFile> GetByFileName(string FileName)
        {
            IFileSyncCachedFile retval = null;
            DBInfo diCachedFiles = db.FileSyncDBInfo;
            // An empty file name skips the query and yields null. The same Load method that takes
            // a checksum in GetBySha1Checksum receives the file name here.
            if (FileName != "")
            {
                FileSyncCachedFile_Desktop fsfc = new FileSyncCachedFile_Desktop(diCachedFiles);
                await fsfc.Load(FileName).ConfigureAwait(false);
                retval = fsfc;
                // A lookup that finds no row becomes null, so a non-null result always refers to
                // an existing row.
                if (retval.ExistsInDatabase == false)
                {
                    retval = null;
                }
            }
            return retval;
        }




        /// <summary>
        /// retval is a captured variable and is replaced inside the locked lambda. Any exception
        /// from the lock or the query is logged and swallowed, so the caller gets an empty list and
        /// cannot tell a failure from an empty queue.
        /// </summary>
        public async Task<List<IFileSyncCachedFile>> GetFilesToDownload(int MaxFiles)
        {
            List<IFileSyncCachedFile> retval = new List<IFileSyncCachedFile>();

            try
            {
                await CropRecordsClientDB.Database.SqliteDatabaseLocker.LockDatabaseAsync(() => {
                    retval = GetFilesToDownloadQuery(MaxFiles);
                }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger?.LogError("FileSyncCachedFileRepository - GetFilesToDownload - " + ex.ToString());
            }
            return retval;
        }

        private List<IFileSyncCachedFile> GetFilesToDownloadQuery(int MaxFiles)
        {
            List<IFileSyncCachedFile> retval = new List<IFileSyncCachedFile>();
            SQLiteConnection conn;
            DBInfo diCachedFiles = db.FileSyncDBInfo;
            // A row qualifies when it is neither downloading nor copying to directories, still
            // needs a download or a copy, and has neither error flag. For example, a row with
            // downloaded=1, needscopiedtodirectories=1 and both errors at 0 is picked, but the
            // same row with downloaderror=1 is skipped until ResetDownloadErrors clears it. With
            // LIMIT 0 SQLite returns no rows, and with a negative limit it returns them all.
            string q = "SELECT * FROM filesynccachedfiles WHERE downloading=0 and copyingtodirectories=0 and (downloaded=0 or needscopiedtodirectories=1) and downloaderror=0 and copytodirectorieserror=0 LIMIT @maxfiles";

            using (conn = new SQLiteConnection(diCachedFiles.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(q, conn))
                {
                    cmd.Parameters.AddWithValue("@maxfiles", MaxFiles);
                    using (DataTable tablecache = new DataTable())
                    {
                        using (var reader = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                        {
                            // Fill loads every matching row into tablecache before any object is
                            // built, so no reader stays open while LoadFromDataRow runs.
                            reader.Fill(tablecache);

                            // No matching rows leave retval as an empty list, never null.
                            if (tablecache != null && tablecache.Rows.Count > 0)
                            {
                                foreach (System.Data.DataRow dr in tablecache.Rows)
                                {
                                    // Each row gets its own object bound to the same DBInfo,
                                    // filled from the row without a second query.
                                    FileSyncCachedFile_Desktop fsfc = new FileSyncCachedFile_Desktop(diCachedFiles);
                                    fsfc.LoadFromDataRow(dr);
                                    retval.Add(fsfc);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }


            return retval;
        }

        /// <summary>
        /// Same pattern as GetFilesToDownload: exceptions are logged and swallowed and an empty
        /// list comes back.
        /// </summary>
        public async Task<List<IFileSyncCachedFile>> GetFilesToUpload(int maxFiles)
        {
            List<IFileSyncCachedFile> retval = new List<IFileSyncCachedFile>();

            try
            {
                await CropRecordsClientDB.Database.SqliteDatabaseLocker.LockDatabaseAsync(() => {
                    retval = GetFilesToUploadQuery(maxFiles);
                }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger?.LogError("FileSyncCachedFileRepository - GetFilesToUpload - " + ex.ToString());
            }
            return retval;
        }

        private List<IFileSyncCachedFile> GetFilesToUploadQuery(int MaxFiles)
        {


            List<IFileSyncCachedFile> retval = new List<IFileSyncCachedFile>();
            // A row qualifies when it is neither uploading nor copying from directories and still
            // needs an upload or a copy from directories. Unlike the download query, no error
            // column is tested here.
            string q = "SELECT * FROM filesynccachedfiles WHERE uploading=0 and copyingfromdirectories=0 and (needsuploaded=1 or needscopiedfromdirectories=1) LIMIT @maxfiles";
            SQLiteConnection conn;
            DBInfo diCachedFiles = db.FileSyncDBInfo;

            using (conn = new SQLiteConnection(diCachedFiles.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(q, conn))
                {
                    cmd.Parameters.AddWithValue("@maxfiles", MaxFiles);
                    using (DataTable tablecache = new DataTable())
                    {
                        using (var reader = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                        {
                            reader.Fill(tablecache);

                            if (tablecache != null && tablecache.Rows.Count > 0)
                            {
                                foreach (System.Data.DataRow dr in tablecache.Rows)
                                {
                                    FileSyncCachedFile_Desktop fsfc = new FileSyncCachedFile_Desktop(diCachedFiles);
                                    fsfc.LoadFromDataRow(dr);
                                    retval.Add(fsfc);
                                }
                            }
                        }
                    }

                }
                conn.Close();
            }

            return retval;
        }

        /// <summary>
        /// Unlike the queue methods there is no try/catch, so database errors reach the caller.
        /// </summary>
        public async Task SetAllUploadingFilesToErrored2()
        {
            await CropRecordsClientDB.Database.SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                SetAllUploadingFilesToErroredQuery();
            }).ConfigureAwait(false);
        }

        private void SetAllUploadingFilesToErroredQuery()
        {
            DBInfo diCachedFiles = db.FileSyncDBInfo;
            // Every row still flagged uploading or copyingfromdirectories gets the matching error
            // flag, and its in-progress flag is cleared. The two statements run one after the
            // other on one connection without a transaction, so if the second fails the first
            // stays applied.
            string q = "UPDATE filesynccachedfiles SET uploaderror=1,uploading=0  WHERE uploading=1;";
            string q2 = "UPDATE filesynccachedfiles SET copyfromdirectorieserror=1,copyingfromdirectories=0  WHERE copyingfromdirectories=1;";

            using (SQLiteConnection conn = new SQLiteConnection(diCachedFiles.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(q, conn))
                {
                    cmd.ExecuteNonQuery();
                }
                using (var cmd = new SQLiteCommand(q2, conn))
                {
                    cmd.ExecuteNonQuery();
                }

                conn.Close();
            }
        }

        /// <summary>
        /// Download counterpart of SetAllUploadingFilesToErrored2; exceptions likewise reach the
        /// caller.
        /// </summary>
        public async Task SetAllDownloadingFilesToErrored2()
        {
            await CropRecordsClientDB.Database.SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                SetAllDownloadingFilesToErroredQuery();
            }).ConfigureAwait(false);
        }

        private void SetAllDownloadingFilesToErroredQuery()
        {
            DBInfo diCachedFiles = db.FileSyncDBInfo;
            // Setting downloaderror or copytodirectorieserror takes the row out of
            // GetFilesToDownload, because that query requires both to be 0.
            string q = "UPDATE filesynccachedfiles SET downloaderror=1,downloading=0  WHERE downloading=1;";
            string q2 = "UPDATE filesynccachedfiles SET copytodirectorieserror=1,copyingtodirectories=0  WHERE copyingtodirectories=1;";

            using (SQLiteConnection conn = new SQLiteConnection(diCachedFiles.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(q, conn))
                {
                    cmd.ExecuteNonQuery();
                }
                using (var cmd = new SQLiteCommand(q2, conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }


        /// <summary>
        /// Makes rows that failed a download or a copy to directories eligible for
        /// GetFilesToDownload again.
        /// </summary>
        public async Task ResetDownloadErrors()
        {
            await CropRecordsClientDB.Database.SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                ResetDownloadErrorsQuery();
            }).ConfigureAwait(false);
        }

        private void ResetDownloadErrorsQuery()
        {
            DBInfo diCachedFiles = db.FileSyncDBInfo;
            // Only the error columns are cleared here. The downloading and copyingtodirectories
            // flags are left as they are; SetAllDownloadingFilesToErrored2 has already reset them
            // for the rows it marked.
            string q = "UPDATE filesynccachedfiles SET downloaderror=0  WHERE downloaderror=1;";
            string q2 = "UPDATE filesynccachedfiles SET copytodirectorieserror=0  WHERE copytodirectorieserror=1;";

            using (SQLiteConnection conn = new SQLiteConnection(diCachedFiles.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(q, conn))
                {
                    cmd.ExecuteNonQuery();
                }
                using (var cmd = new SQLiteCommand(q2, conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        public async Task ResetUploadErrors()
        {
            await CropRecordsClientDB.Database.SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                ResetUploadErrorsQuery();
            }).ConfigureAwait(false);
        }

        private void ResetUploadErrorsQuery()
        {
            DBInfo diCachedFiles = db.FileSyncDBInfo;
            // Clears uploaderror and also resets uploading on the same rows.
            // copyfromdirectorieserror is not touched by this method.
            string q = "UPDATE filesynccachedfiles SET uploaderror=0, uploading=0  WHERE uploaderror=1;";

            using (SQLiteConnection conn = new SQLiteConnection(diCachedFiles.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(q, conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// The checksum is read before the lock is taken, so a null argument throws before any
        /// locking. There is no try/catch, so query errors reach the caller.
        /// </summary>
        public async Task<List<IFileSyncFile>> GetFileSyncFilesNotDownloaded(IFileSyncCachedFile fileSyncCachedFile)
        {
            List<IFileSyncFile> retval = new List<IFileSyncFile>();
            var sha1checksum = fileSyncCachedFile.SHA1Checksum;

            await CropRecordsClientDB.Database.SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetFileSyncFilesNotDownloadedQuery(sha1checksum);
            }).ConfigureAwait(false);

            return retval;
        }

        private List<IFileSyncFile> GetFileSyncFilesNotDownloadedQuery(string sha1checksum)
        {
            List<IFileSyncFile> retval = new List<IFileSyncFile>();
            DBInfo diCachedFiles = db.FileSyncDBInfo;

            // An empty checksum returns an empty list without opening a connection.
            if (sha1checksum != "")
            {
                // Selects filesyncfiles rows that share the cached file's checksum, are not yet
                // downloaded, have sync enabled, and are set for automatic or manual download. The
                // last test relies on SQLite treating any non-zero value as true.
                string q = "SELECT * FROM filesyncfiles WHERE sha1checksum=@sha1checksum and downloaded = 0 and syncenabled=1 and (autodownload or manualdownload)";
                SQLiteConnection conn;

                using (conn = new SQLiteConnection(diCachedFiles.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(q, conn))
                    {
                        cmd.Parameters.AddWithValue("@sha1checksum", sha1checksum);
                        using (DataTable tablecache = new DataTable())
                        {
                            using (var reader = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                            {
                                reader.Fill(tablecache);

                                if (tablecache != null && tablecache.Rows.Count > 0)
                                {
                                    foreach (System.Data.DataRow dr in tablecache.Rows)
                                    {
                                        // FileSyncFile_Desktop is built from the whole data
                                        // context rather than from the DBInfo alone.
                                        FileSyncFile_Desktop fsf = new FileSyncFile_Desktop(db);
                                        fsf.LoadFromDataRow(dr);
                                        retval.Add(fsf);
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }
            return retval;
        }

        /// <summary>
        /// Same flow as GetFileSyncFilesNotDownloaded, but it returns the rows already marked
        /// downloaded.
        /// </summary>
        public async Task<List<IFileSyncFile>> GetFileSyncFilesDownloaded(IFileSyncCachedFile fileSyncCachedFile)
        {
            List<IFileSyncFile> retval = new List<IFileSyncFile>();
            var sha1checksum = fileSyncCachedFile.SHA1Checksum;

            await CropRecordsClientDB.Database.SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetFileSyncFilesDownloadedQuery(sha1checksum);
            }).ConfigureAwait(false);

            return retval;
        }

        private List<IFileSyncFile> GetFileSyncFilesDownloadedQuery(string sha1checksum)
        {
            List<IFileSyncFile> retval = new List<IFileSyncFile>();
            if (sha1checksum != "")
            {
                DBInfo diCachedFiles = db.FileSyncDBInfo;
                // Only the checksum and downloaded=1 are tested; sync and download-mode settings
                // do not affect the result.
                string q = "SELECT * FROM filesyncfiles WHERE sha1checksum=@sha1checksum and downloaded = 1";
                SQLiteConnection conn;

                using (conn = new SQLiteConnection(diCachedFiles.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(q, conn))
                    {
                        cmd.Parameters.AddWithValue("@sha1checksum", sha1checksum);
                        using (DataTable tablecache = new DataTable())
                        {
                            using (var reader = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                            {
                                reader.Fill(tablecache);

                                if (tablecache != null && tablecache.Rows.Count > 0)
                                {
                                    foreach (System.Data.DataRow dr in tablecache.Rows)
                                    {
                                        FileSyncFile_Desktop fsf = new FileSyncFile_Desktop(db);
                                        fsf.LoadFromDataRow(dr);
                                        retval.Add(fsf);
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }

            }
            
            return retval;
        }


        /// <summary>
        /// Empties filesynccachedfiles only; rows in filesyncfiles are left in place. Exceptions
        /// reach the caller.
        /// </summary>
        public async Task DeleteAll()
        {
            await CropRecordsClientDB.Database.SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                DeleteAllQuery();
            }).ConfigureAwait(false);
        }

        private void DeleteAllQuery()
        {
            DBInfo diCachedFiles = db.FileSyncDBInfo;
            string q = "DELETE FROM filesynccachedfiles; ";
            SQLiteConnection conn;
            using (conn = new SQLiteConnection(diCachedFiles.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(q, conn))
                {
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }
    }
}
