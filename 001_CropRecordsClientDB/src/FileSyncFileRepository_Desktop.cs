/*
 * Reads and deletes rows of the filesyncfiles table in the SQLite database whose connection string
 * comes from the data context's FileSyncDBInfo, turning each row into a FileSyncFile_Desktop
 * through LoadFromDataRow. Most public methods hand a private query method to
 * SqliteDatabaseLocker, either the awaitable or the blocking form, and pass the result out through
 * a local variable that the lambda assigns. Each private query method opens its own connection,
 * binds any caller-supplied values as parameters, fills a DataTable through SRSQLiteDataAdapter
 * and builds one object per row. The single-path lookup returns the first match or null and logs
 * when several rows share a path, while the other lookups return lists. Deletions run
 * ExecuteNonQuery and read nothing back.
 */
using CropRecordsClientDB.Database;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Threading.Tasks;

namespace CropRecordsClientDB;

/// <summary>
/// Repository over the filesyncfiles table. Apart from the data context and logger passed to the
/// constructor it keeps no state between calls, because every query opens and closes its own
/// connection.
/// </summary>
[CropRecordsPCL.SRDISingletonAsInterfaces]
public class FileSyncFileRepository_Desktop(CRDataContext dataContext, Microsoft.Extensions.Logging.ILogger<CropRecordsPCL.Models.FileSync.IFileSyncFileRepository> logger) : CropRecordsPCL.Models.FileSync.IFileSyncFileRepository
{
    /// <summary>
    /// Source of FileSyncDBInfo, whose ConnectionString every query method reads. It is also passed
    /// into each FileSyncFile_Desktop this class creates.
    /// </summary>
    private readonly CRDataContext _dataContext = dataContext;

    /// <summary>
    /// Used only by GetFileSyncFileQuery, to report a path that matches more than one row.
    /// </summary>
    private readonly Microsoft.Extensions.Logging.ILogger<CropRecordsPCL.Models.FileSync.IFileSyncFileRepository> _logger = logger;

    /// <summary>
    /// Builds an object on the shared data context and awaits its own Load for the given id before
    /// returning it. No query in this class runs, and the locker is not taken here.
    /// </summary>
    public async Task<CropRecordsPCL.Models.FileSync.IFileSyncFile> GetByID(Guid id)
    {
        FileSyncFile_Desktop fsf = new(_dataContext);
        await fsf.Load(id).ConfigureAwait(false);
        return fsf;
    }

    /// <summary>
    /// Returns a fresh instance bound to the same data context without reading anything from the
    /// database.
    /// </summary>
    public CropRecordsPCL.Models.FileSync.IFileSyncFile CreateNew()
    {
        return new FileSyncFile_Desktop(_dataContext);
    }

    /// <summary>
    /// Awaitable form of the single-path lookup. The path is converted with ToString and matched
    /// exactly against the filepath column while the database lock is held. If no row matches,
    /// retval keeps its null value.
    /// </summary>
    public async Task<CropRecordsPCL.Models.FileSync.IFileSyncFile> GetFileSyncFileAsync(CropRecordsPCL.Models.FilePathApp FilePath)
    {
        CropRecordsPCL.Models.FileSync.IFileSyncFile retval = null;
        await SqliteDatabaseLocker.LockDatabaseAsync(() =>
        {
            retval = GetFileSyncFileQuery(FilePath.ToString());
        }).ConfigureAwait(false);
        return retval;
    }
    /// <summary>
    /// Blocking counterpart of GetFileSyncFileAsync. It runs the same query under
    /// SqliteDatabaseLocker.LockDatabase and returns null when no row matches.
    /// </summary>
    public CropRecordsPCL.Models.FileSync.IFileSyncFile GetFileSyncFile(CropRecordsPCL.Models.FilePathApp FilePath)
    {
        CropRecordsPCL.Models.FileSync.IFileSyncFile retval = null;
        SqliteDatabaseLocker.LockDatabase(() =>
        {
            retval = GetFileSyncFileQuery(FilePath.ToString());
        });
        return retval;
    }
    /// <summary>
    /// Shared body of both single-path lookups, so it must be called while the locker is held. Zero
    /// rows give null. One or more rows give an object loaded from the first row.
    /// </summary>
    private CropRecordsPCL.Models.FileSync.IFileSyncFile GetFileSyncFileQuery(string filePath)
    {
        CropRecordsPCL.Models.FileSync.IFileSyncFile retval = null;

        var ConnectionString = _dataContext.FileSyncDBInfo;
        const string query = "SELECT * FROM filesyncfiles WHERE filepath=@filepath";
        using (SQLiteConnection con = new(ConnectionString.ConnectionString))
        {
            con.Open();
            using (var cmd = new SQLiteCommand(query, con))
            {
                _ = cmd.Parameters.AddWithValue("@filepath", filePath);
                // The DataTable is filled completely before the adapter is disposed, so the rows
                // stay readable after the inner using block ends.
                using (DataTable DT = new())
                {
                    using (var adapt = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                    {
                        adapt.Fill(DT);
                    }
                    if (DT != null)
                    {
                        if (DT.Rows.Count > 0)
                        {
                            // The query has no ORDER BY, so when several rows share a path, which
                            // of them comes first is not fixed.
                            var row = DT.Rows[0];
                            // Parsing the id and discarding the result makes a row whose
                            // filesyncfileid is not a GUID string throw a FormatException here,
                            // before any object is built.
                            _ = new Guid(row["filesyncfileid"].ToString());
                            {
                                var f = new FileSyncFile_Desktop(_dataContext);
                                f.LoadFromDataRow(row);
                                retval = f;
                            }
                        }
                        // This check runs after retval is set, so a duplicated path still returns
                        // the first row. The error log is the only sign of the duplicates, and
                        // GetDuplicateFileSyncFilePaths lists such paths.
                        if (DT.Rows.Count > 1)
                        {
                            //multiple records returned, notify maintainers via Logger
                            var logger = _logger;
                            if (logger != null) logger.LogError(string.Format("WARNING5555 at FileSyncFileRepository.GetFileSyncFile returned multiple for FilePath={0}", filePath));
                        }
                    }
                }
            }
            con.Close();
        }
        return retval;
    }

    /// <summary>
    /// Same exact-path query as the single lookup, but it returns every matching row. An empty list
    /// means the path is unknown.
    /// </summary>
    public async Task<List<CropRecordsPCL.Models.FileSync.IFileSyncFile>> GetFileSyncFiles(CropRecordsPCL.Models.FilePathApp FilePath)
    {
        List<CropRecordsPCL.Models.FileSync.IFileSyncFile> retval = [];
        await SqliteDatabaseLocker.LockDatabaseAsync(() =>
        {
            retval = GetFileSyncFilesQuery(FilePath.ToString());
        }).ConfigureAwait(false);
        return retval;
    }
    private List<CropRecordsPCL.Models.FileSync.IFileSyncFile> GetFileSyncFilesQuery(string FilePath)
    {
        List<CropRecordsPCL.Models.FileSync.IFileSyncFile> retval = [];

        var ConnectionString = _dataContext.FileSyncDBInfo;

        const string query = "SELECT * FROM filesyncfiles WHERE filepath=@filepath";
        using (SQLiteConnection con = new(ConnectionString.ConnectionString))
        {
            con.Open();
            using (var cmd = new SQLiteCommand(query, con))
            {
                _ = cmd.Parameters.AddWithValue("@filepath", FilePath);
                using (DataTable DT = new DataTable())
                {
                    using (var adapt = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                    {
                        adapt.Fill(DT);
                    }
                    if (DT != null)
                    {
                        if (DT.Rows.Count > 0)
                        {
                            foreach (DataRow row in DT.Rows)
                            {
                                var f = new FileSyncFile_Desktop(_dataContext);
                                f.LoadFromDataRow(row);
                                retval.Add(f);
                            }
                        }
                    }
                }
            }
            con.Close();
        }
        return retval;
    }


    /// <summary>
    /// Returns every row whose changed flag is 1, read under the database lock. The list is empty
    /// when nothing is flagged.
    /// </summary>
    public async Task<List<CropRecordsPCL.Models.FileSync.IFileSyncFile>> ChangedLocalFiles()
    {
        List<CropRecordsPCL.Models.FileSync.IFileSyncFile> retval = [];
        await SqliteDatabaseLocker.LockDatabaseAsync(() =>
        {
            retval = ChangedLocalFilesQuery();
        }).ConfigureAwait(false);
        return retval;
    }
    private List<CropRecordsPCL.Models.FileSync.IFileSyncFile> ChangedLocalFilesQuery()
    {
        List<CropRecordsPCL.Models.FileSync.IFileSyncFile> retval = [];

        var ConnectionString = _dataContext.FileSyncDBInfo;

        const string query = "SELECT * FROM filesyncfiles where changed = 1";
        using (var con = new SQLiteConnection(ConnectionString.ConnectionString))
        {
            con.Open();
            using (var cmd = new SQLiteCommand(query, con))
            {
                using (var adapt = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                {
                    DataTable DT = new DataTable();
                    adapt.Fill(DT);
                    if (DT != null)
                    {
                        if (DT.Rows.Count > 0)
                        {
                            foreach (DataRow row in DT.Rows)
                            {
                                var f = new FileSyncFile_Desktop(_dataContext);
                                f.LoadFromDataRow(row);
                                retval.Add(f);
                            }
                        }
                    }
                    adapt.Dispose();
                }
                cmd.Dispose();
            }
            con.Close();
            con.Dispose();
        }
        return retval;
    }

    public List<CropRecordsPCL.Models.FileSync.IFileSyncFile> GetFileSyncFilesForField(Guid farmID, Guid fieldID, bool downloadedOnly, string extension)
    {
        List<CropRecordsPCL.Models.FileSync.IFileSyncFile> retval = [];

        return retval;
    }

    public List<CropRecordsPCL.Models.FileSync.IFileSyncFile> GetFileSyncFilesForFarm(Guid FarmID, bool DownloadedOnly, string Extension)
    {
        List<CropRecordsPCL.Models.FileSync.IFileSyncFile> retval = [];

        return retval;
    }


    /// <summary>
    /// Returns all rows, optionally narrowed to downloaded entries, to non-directories, or to both.
    /// </summary>
    public async Task<List<CropRecordsPCL.Models.FileSync.IFileSyncFile>> GetAllFileSyncFiles(bool DownloadedOnly, bool ExcludeDirectories)
    {
        List<CropRecordsPCL.Models.FileSync.IFileSyncFile> retval = [];
        await SqliteDatabaseLocker.LockDatabaseAsync(() =>
        {
            retval = GetAllFileSyncFilesQuery(DownloadedOnly, ExcludeDirectories);
        }).ConfigureAwait(false);
        return retval;
    }
    private List<CropRecordsPCL.Models.FileSync.IFileSyncFile> GetAllFileSyncFilesQuery(bool DownloadedOnly, bool ExcludeDirectories)
    {
        List<CropRecordsPCL.Models.FileSync.IFileSyncFile> retval = [];

        var ConnectionString = _dataContext.FileSyncDBInfo;

        // The WHERE clause is assembled from fixed text only. Both flags true gives "SELECT * FROM
        // filesyncfiles WHERE downloaded=1 AND isdirectory=0". ExcludeDirectories alone gives "...
        // WHERE isdirectory=0". Neither flag leaves the query unfiltered.
        string query = "SELECT * FROM filesyncfiles";
        if (DownloadedOnly | ExcludeDirectories)
        {
            query += " WHERE ";
        }
        if (DownloadedOnly)
        {
            query += "downloaded=1";
        }
        if (DownloadedOnly & ExcludeDirectories)
        {
            query += " AND ";
        }
        if (ExcludeDirectories)
        {
            query += "isdirectory=0";
        }

        using (var con = new SQLiteConnection(ConnectionString.ConnectionString))
        {
            con.Open();
            using (var cmd = new SQLiteCommand(query, con))
            {
                using (DataTable dt = new DataTable())
                {
                    using (var stAdapt = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                    {
                        stAdapt.Fill(dt);
                        if (dt != null)
                        {

                            // This loop has no row-count guard. An empty table simply yields an
                            // empty list.
                            foreach (DataRow row in dt.Rows)
                            {
                                var f = new FileSyncFile_Desktop(_dataContext);
                                f.LoadFromDataRow(row);
                                retval.Add(f);
                            }
                        }
                    }
                }
            }
            con.Close();
        }
        return retval;
    }

    /// <summary>
    /// Sums the filesize column over downloaded rows while the lock is held.
    /// </summary>
    public async Task<long> GetTotalBytesDownloaded()
    {
        long retval = 0;
        await SqliteDatabaseLocker.LockDatabaseAsync(() =>
        {
            retval = GetTotalBytesDownloadedQuery();
        }).ConfigureAwait(false);
        return retval;
    }
    private long GetTotalBytesDownloadedQuery()
    {
        long retval = 0;

        var ConnectionString = _dataContext.FileSyncDBInfo;

        // SQLite's total() always returns one row holding a floating-point value, and that value
        // is 0.0 when no row matches. The result therefore never needs a null check before the
        // cast below.
        const string query = "SELECT total(filesize) as totalfilesize FROM filesyncfiles where downloaded = 1";
        using (var con = new SQLiteConnection(ConnectionString.ConnectionString))
        {
            con.Open();
            using (var cmd = new SQLiteCommand(query, con))
            {
                using (var adapt = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                {
                    DataTable DT = new DataTable();
                    adapt.Fill(DT);
                    if (DT != null)
                    {
                        if (DT.Rows.Count > 0)
                        {
                            // The value is unboxed as a double and rounded to a long. For example,
                            // sizes 1000 and 536 give 1536.0, and then 1536.
                            retval = Convert.ToInt64((double)DT.Rows[0]["totalfilesize"]);
                        }
                    }
                    adapt.Dispose();
                }
                cmd.Dispose();
            }
            con.Close();
            con.Dispose();
        }
        return retval;
    }



    /// <summary>
    /// Directories only. For any other entry the empty list is returned without opening a
    /// connection or taking the lock.
    /// </summary>
    public async Task<List<CropRecordsPCL.Models.FileSync.IFileSyncFile>> GetSubFiles(CropRecordsPCL.Models.FileSync.IFileSyncFile fileSyncFile)
    {
        List<CropRecordsPCL.Models.FileSync.IFileSyncFile> retval = [];
        if (fileSyncFile.IsDirectory)
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetSubFilesQuery(fileSyncFile);
            }).ConfigureAwait(false);
        }

        return retval;
    }

    private List<CropRecordsPCL.Models.FileSync.IFileSyncFile> GetSubFilesQuery(CropRecordsPCL.Models.FileSync.IFileSyncFile fileSyncFile)
    {
        List<CropRecordsPCL.Models.FileSync.IFileSyncFile> retval = [];

        var ConnectionString = _dataContext.FileSyncDBInfo;

        const string query = "SELECT * FROM filesyncfiles where filesynctopicid=@filesynctopicid and filepath like @foldernamelike";
        // LIKE pattern matching every descendant at any depth within the same topic. For example,
        // "Farm\Maps" becomes "Farm\Maps\%", which matches "Farm\Maps\a.kmz" and
        // "Farm\Maps\Sub\b.kmz" but not the directory row itself. SQLite's LIKE ignores ASCII case
        // by default.
        string foldernamelike = fileSyncFile.FilePath + @"\%";
        using (var con = new SQLiteConnection(ConnectionString.ConnectionString))
        {
            con.Open();
            using (var cmd = new SQLiteCommand(query, con))
            {
                _ = cmd.Parameters.AddWithValue("@filesynctopicid", fileSyncFile.FileSyncTopicID);
                _ = cmd.Parameters.AddWithValue("@foldernamelike", foldernamelike);
                using (var adapt = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                {
                    DataTable DT = new DataTable();
                    adapt.Fill(DT);
                    if (DT != null)
                    {
                        if (DT.Rows.Count > 0)
                        {
                            foreach (DataRow row in DT.Rows)
                            {
                                var f = new FileSyncFile_Desktop(_dataContext);
                                f.LoadFromDataRow(row);
                                retval.Add(f);
                            }
                        }
                    }
                    adapt.Dispose();
                }
                cmd.Dispose();
            }
            con.Close();
            con.Dispose();
        }
        return retval;
    }
    /// <summary>
    /// Removes every row of filesyncfiles under the database lock. Topic and flags are not checked.
    /// </summary>
    public async Task DeleteAll()
    {
        await SqliteDatabaseLocker.LockDatabaseAsync(() =>
        {
            DeleteAllQuery();
        }).ConfigureAwait(false);
    }
    private void DeleteAllQuery()
    {
        var ConnectionString = _dataContext.FileSyncDBInfo;
        const string deleteTopicsSQL = "DELETE FROM filesyncfiles; ";
        using (var con = new SQLiteConnection(ConnectionString.ConnectionString))
        {
            con.Open();
            using (var cmd = new SQLiteCommand(deleteTopicsSQL, con))
            {
                cmd.ExecuteNonQuery();
            }
            con.Close();
        }
    }





    /// <summary>
    /// Returns the rows whose folder column matches the directory path. Unlike GetSubFiles, it does
    /// not reach deeper levels, because the pattern has no wildcard.
    /// </summary>
    public async Task<List<CropRecordsPCL.Models.FileSync.IFileSyncFile>> GetImmediateSubFilesOfDirectory(CropRecordsPCL.Models.FilePathApp DirectoryPath)
    {
        List<CropRecordsPCL.Models.FileSync.IFileSyncFile> retval = [];

        await SqliteDatabaseLocker.LockDatabaseAsync(() =>
        {
            retval = GetImmediateSubFilesOfDirectoryQuery(DirectoryPath.ToString());
        }).ConfigureAwait(false);
        return retval;
    }
    private List<CropRecordsPCL.Models.FileSync.IFileSyncFile> GetImmediateSubFilesOfDirectoryQuery(string DirectoryPath)
    {
        List<CropRecordsPCL.Models.FileSync.IFileSyncFile> retval = [];

        var ConnectionString = _dataContext.FileSyncDBInfo;

        const string query = "SELECT * FROM filesyncfiles where folder like @foldernamelike";
        // Trailing separators are stripped so the value compares against the folder column.
        // "Farm\Maps\" becomes "Farm\Maps". All trailing backslashes are removed first, then all
        // trailing forward slashes. With no % or _ in the value, LIKE behaves as an equality test
        // that ignores ASCII case.
        string foldernamelike = DirectoryPath.TrimEnd('\\').TrimEnd('/');

        using (var con = new SQLiteConnection(ConnectionString.ConnectionString))
        {
            con.Open();
            using (var cmd = new SQLiteCommand(query, con))
            {
                _ = cmd.Parameters.AddWithValue("@foldernamelike", foldernamelike);
                using (var adapt = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                {
                    DataTable DT = new DataTable();
                    adapt.Fill(DT);
                    if (DT != null)
                    {
                        if (DT.Rows.Count > 0)
                        {
                            foreach (DataRow row in DT.Rows)
                            {
                                var f = new FileSyncFile_Desktop(_dataContext);
                                f.LoadFromDataRow(row);
                                retval.Add(f);
                            }
                        }
                    }
                    adapt.Dispose();
                }
                cmd.Dispose();
            }
            con.Close();
            con.Dispose();
        }
        return retval;
    }

    /// <summary>
    /// Lists the paths that appear on more than one row, which are the cases GetFileSyncFileQuery
    /// logs when it meets them.
    /// </summary>
    public async Task<List<CropRecordsPCL.Models.FilePathApp>> GetDuplicateFileSyncFilePaths()
    {
        List<CropRecordsPCL.Models.FilePathApp> retval = [];

        await SqliteDatabaseLocker.LockDatabaseAsync(() =>
        {
            retval = GetDuplicateFileSyncFilePathsQuery();
        }).ConfigureAwait(false);
        return retval;
    }
    private List<CropRecordsPCL.Models.FilePathApp> GetDuplicateFileSyncFilePathsQuery()
    {
        List<CropRecordsPCL.Models.FilePathApp> retval = [];

        var ConnectionString = _dataContext.FileSyncDBInfo;

        // Grouping by filepath returns each duplicated path once, however many rows share it.
        // Three rows with the same path produce one entry.
        const string query = "select filepath from filesyncfiles group by filepath having count(filesyncfileid) > 1";
        using (var con = new SQLiteConnection(ConnectionString.ConnectionString))
        {
            con.Open();
            using (var cmd = new SQLiteCommand(query, con))
            {
                using (var adapt = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                {
                    DataTable DT = new DataTable();
                    adapt.Fill(DT);
                    if (DT != null)
                    {
                        if (DT.Rows.Count > 0)
                        {
                            foreach (DataRow row in DT.Rows)
                            {
                                string filePath = row["filepath"].ToString();
                                retval.Add(new CropRecordsPCL.Models.FilePathApp(filePath));
                            }
                        }
                    }
                    adapt.Dispose();
                }
                cmd.Dispose();
            }
            con.Close();
            con.Dispose();
        }
        return retval;
    }

    /// <summary>
    /// Removes every row belonging to the given topic, under the database lock.
    /// </summary>
    public async Task DeleteFileSyncFilesForTopic(Guid FileSyncTopicID)
    {
        await SqliteDatabaseLocker.LockDatabaseAsync(() =>
        {
            DeleteFileSyncFilesForTopicQuery(FileSyncTopicID);
        }).ConfigureAwait(false);
    }
    private void DeleteFileSyncFilesForTopicQuery(Guid FileSyncTopicID)
    {
        var ConnectionString = _dataContext.FileSyncDBInfo;
        const string deleteTopicsSQL = "DELETE FROM filesyncfiles where filesynctopicid=@filesynctopicid; ";
        using (var con = new SQLiteConnection(ConnectionString.ConnectionString))
        {
            con.Open();
            using (var cmd = new SQLiteCommand(deleteTopicsSQL, con))
            {
                _ = cmd.Parameters.AddWithValue("@filesynctopicid", FileSyncTopicID);
                cmd.ExecuteNonQuery();
            }
            con.Close();
        }
    }

    /// <summary>
    /// Reads its rows directly on the calling thread and returns at most 500 objects.
    /// </summary>
    public List<CropRecordsPCL.Models.FileSync.IFileSyncFile> GetAllSwatMaps()
    {
        List<CropRecordsPCL.Models.FileSync.IFileSyncFile> retval = [];

        var ConnectionString = _dataContext.FileSyncDBInfo;

        // A row qualifies only if it is not deleted, is not a directory, is downloaded, and has a
        // relativepath exactly equal to one of the three listed names, with the backslash kept
        // literally by the verbatim string.
        const string query = @"SELECT * FROM filesyncfiles where deleted=0 and isdirectory=0 and downloaded=1 and (relativepath='MobileApp\SWAT MAP.kmz' or relativepath='MobileApp\SWAT MAPS.kmz' or relativepath='MobileApp\SWAT.kmz') limit 500";
        using (var con = new SQLiteConnection(ConnectionString.ConnectionString))
        {
            con.Open();
            using (var cmd = new SQLiteCommand(query, con))
            {
                using (var adapt = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                {
                    DataTable DT = new DataTable();
                    adapt.Fill(DT);
                    if (DT != null)
                    {
                        if (DT.Rows.Count > 0)
                        {
                            foreach (DataRow row in DT.Rows)
                            {
                                var f = new FileSyncFile_Desktop(_dataContext);
                                f.LoadFromDataRow(row);
                                retval.Add(f);
                            }
                        }
                    }
                    adapt.Dispose();
                }
                cmd.Dispose();
            }
            con.Close();
            con.Dispose();
        }
        return retval;
    }

    /// <summary>
    /// Deletes the rows flagged as deleted on its own connection. It returns a task that is already
    /// complete, because the body contains no await.
    /// </summary>
    public async Task PurgeAllDeletedFileSyncFiles()
    {
        var ConnectionString = _dataContext.FileSyncDBInfo;
        // Rows still marked changed or replacing survive the purge even when flagged deleted, so
        // entries with pending work are kept.
        const string query = "DELETE FROM filesyncfiles where deleted=1 and changed=0 and replacing=0;";
        using (var con = new SQLiteConnection(ConnectionString.ConnectionString))
        {
            con.Open();
            using (var cmd = new SQLiteCommand(query, con))
            {
                _ = cmd.ExecuteNonQuery();
            }
            con.Close();
        }
    }

    /// <summary>
    /// Takes the lock with the blocking LockDatabase call, so the caller's thread waits for the
    /// query to finish before the task is returned.
    /// </summary>
    public async Task<List<CropRecordsPCL.Models.FileSync.IFileSyncFile>> GetByFileSyncTopicHistoryID(Guid fileSyncTopicHistoryID)
    {
        List<CropRecordsPCL.Models.FileSync.IFileSyncFile> retval = [];
        SqliteDatabaseLocker.LockDatabase(() =>
        {
            retval = GetFileSyncFilesByFileSyncTopicHistoryID(fileSyncTopicHistoryID);
        });
        return retval;
    }
    private List<CropRecordsPCL.Models.FileSync.IFileSyncFile> GetFileSyncFilesByFileSyncTopicHistoryID(Guid fileSyncTopicHistoryID)
    {
        List<CropRecordsPCL.Models.FileSync.IFileSyncFile> retval = [];

        var ConnectionString = _dataContext.FileSyncDBInfo;
        // Matches rows on the history id, so any number of rows can come back. An empty list means
        // no file belongs to that history entry.
        const string query = "SELECT * FROM filesyncfiles WHERE filesynctopichistoryid=@filesynctopichistoryid";
        using (SQLiteConnection con = new(ConnectionString.ConnectionString))
        {
            con.Open();
            using (var cmd = new SQLiteCommand(query, con))
            {
                _ = cmd.Parameters.AddWithValue("@filesynctopichistoryid", fileSyncTopicHistoryID);
                using (DataTable DT = new())
                {
                    using (var adapt = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                    {
                        adapt.Fill(DT);
                    }
                    if (DT != null)
                    {
                        if (DT.Rows.Count > 0)
                        {
                            foreach (DataRow row in DT.Rows)
                            {
                                // As in the single-path lookup, every row's filesyncfileid must
                                // parse as a GUID. One bad row throws, and the whole call fails
                                // with no partial list.
                                _ = new Guid(row["filesyncfileid"].ToString());
                                {
                                    var f = new FileSyncFile_Desktop(_dataContext);
                                    f.LoadFromDataRow(row);
                                    retval.Add(f);
                                }
                            }
                        }
                    }
                }
            }
            con.Close();
        }
        return retval;
    }
}
