/*
 * Reads and updates the file-sync SQLite database for sync topics, their files, file filters and
 * history rows, and also removes topic files and folders from disk. Most public methods pass a
 * private ...Query method to SqliteDatabaseLocker: LockDatabaseAsync for the async calls,
 * LockDatabase for the two blocking ones. Each query opens its own SQLiteConnection from
 * FileSyncDBInfo, fills a DataTable through SRSQLiteDataAdapter and turns each row into a
 * *_Desktop object with LoadFromDataRow. No connection or transaction is kept between statements,
 * so multi-statement updates commit one statement at a time. Some public methods log errors and
 * return an empty or default result, while the rest let exceptions reach the caller. Larger steps,
 * such as duplicate cleanup, deleting inactive topics and removing a topic, chain these queries
 * with Save, Delete and disk calls made outside the locker delegate.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsClientDB.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsCore;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Farm;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Timing;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB.Models.FileSync
{
    [CropRecordsPCL.SRRepo]
    public class FileSyncTopicRepository_Desktop : IFileSyncTopicRepository
    {
        /// <summary>
        /// Supplies connection info. FileSyncDBInfo is used for every sync table here, UserDBInfo
        /// only when FarmsWithTopics loads farms, and the whole context is handed to each
        /// FileSyncFile_Desktop built here.
        /// </summary>
        private readonly CropRecordsClientDB.CRDataContext _cRDataContext;
        /// <summary>
        /// Every use goes through ?., so when no logger is supplied the error text is simply
        /// dropped.
        /// </summary>
        private readonly Microsoft.Extensions.Logging.ILogger<FileSyncTopicRepository_Desktop> _ilogger;
        /// <summary>
        /// Resolves folder paths to full paths before they are compared or written, and is passed
        /// to the file manager when files are removed from disk.
        /// </summary>
        private readonly CropRecordsPCL.Models.ICRIO _crio;
        /// <summary>
        /// Only PurgeFiles uses this, to remove downloaded files from disk.
        /// </summary>
        private readonly CropRecordsPCL.Models.FileSync.IFileSyncFile_Manager _iFileSyncFileManaer;

        /// <summary>
        /// Only stores the injected collaborators and opens nothing, because each query opens and
        /// disposes its own connection.
        /// </summary>
        public FileSyncTopicRepository_Desktop(
            CRDataContext dataContext,
            Microsoft.Extensions.Logging.ILogger<FileSyncTopicRepository_Desktop> logger,
            ICRIO crio,
            CropRecordsPCL.Models.FileSync.IFileSyncFile_Manager fileSyncFileManager)
        {
            _cRDataContext = dataContext;
            _ilogger = logger;
            _crio = crio;
            _iFileSyncFileManaer = fileSyncFileManager;
        }

        /// <summary>
        /// Builds a topic bound to the file-sync database and lets the topic load its own row for
        /// the id. What the object holds when no row matches depends on FileSyncTopicDesktop.Load.
        /// </summary>
        public async Task<CropRecordsPCL.Models.FileSync.IFileSyncTopic> GetByID(Guid id)
        {
            var fst = new FileSyncTopicDesktop(_cRDataContext.FileSyncDBInfo);
            await fst.Load(id).ConfigureAwait(false);
            return fst;
        }

        /// <summary>
        /// Returns a new FileSyncTopicDesktop bound to FileSyncDBInfo, without going through the
        /// locker. Callers fill it in and pass it to Save.
        /// </summary>
        public IFileSyncTopic CreateNew()
        {
            return (new FileSyncTopicDesktop(_cRDataContext.FileSyncDBInfo));
        }

        /// <summary>
        /// The cast lets only FileSyncTopicDesktop instances reach Save. Any other IFileSyncTopic,
        /// or null, is skipped without error. The method contains no await, so it runs to
        /// completion synchronously.
        /// </summary>
        public async Task Save(IFileSyncTopic fileSyncTopic)
        {
            (fileSyncTopic as FileSyncTopicDesktop)?.Save();
        }

        /// <summary>
        /// Returns the topic's history rows still flagged new, optionally narrowed to one operation
        /// and capped in count. An exception is logged and the initial empty list is returned
        /// instead.
        /// </summary>
        public async Task<List<IFileSyncTopicHistory>> GetUnProcessedFileSyncTopicHistories(IFileSyncTopic fileSyncTopic, string OperationType, long MaxRecords)
        {
            var retval = new List<IFileSyncTopicHistory>();

            // The timer starts before the locker is awaited and stops after the catch. The
            // recorded time therefore includes any wait for the locker and covers failed runs too.
            var timer = TimingAnalyzer.Start("FileSyncTopicRepository GetUnProcessedFileSyncTopicHistories");
            try
            {
                // The delegate assigns retval, so the list read after the await is the one the
                // query built. If the query throws, retval keeps the empty list created above.
                await SqliteDatabaseLocker.LockDatabaseAsync(() =>
                {
                    retval = GetUnProcessedFileSyncTopicHistoriesQuery(fileSyncTopic, OperationType, MaxRecords);
                }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _ilogger?.LogError("FileSyncTopicRepository GetUnProcessedFileSyncTopicHistories Error: " + ex.ToString());
            }

            timer.Stop();
            return retval;
        }
        private List<IFileSyncTopicHistory> GetUnProcessedFileSyncTopicHistoriesQuery(IFileSyncTopic fileSyncTopic, string OperationType, long MaxRecords)
        {
            var retval = new List<IFileSyncTopicHistory>();

            var conn = _cRDataContext.FileSyncDBInfo;

            // newhistory=1 keeps only histories still marked new. PreventDuplicatesInNewHistories
            // clears that flag on older duplicates of the same path.
            var query = @"SELECT * FROM filesynctopichistories WHERE filesynctopicid=@filesynctopicid and newhistory=1";

            // Only an empty OperationType drops the operation filter. For example, "" with
            // MaxRecords 0 returns every new history of the topic.
            if (OperationType != "")
            {
                query += " and operation=@operation";
            }

            // MaxRecords of zero or below adds no LIMIT, and 50 appends LIMIT 50. The query has no
            // ORDER BY, so it does not define which rows a limit keeps.
            if (MaxRecords > 0)
            {
                query += " LIMIT @maxrecords ";
            }
            
            using (var dbcon = new SQLiteConnection(conn.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    // All three parameters are bound every time, even when the text built above
                    // does not mention @operation or @maxrecords.
                    dbcmd.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID);
                    dbcmd.Parameters.AddWithValue("@operation", OperationType);
                    dbcmd.Parameters.AddWithValue("@maxrecords", MaxRecords);

                    using (var dt = new DataTable())
                    {
                        using (var sda = new SRSQLiteDataAdapter(dbcmd))
                        {
                            sda.Fill(dt);

                            // Returning from inside the using blocks still disposes the adapter,
                            // table, command and connection. The Close call below is reached only
                            // when no rows came back.
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    var data = new FileSyncTopicHistory_Desktop(conn);
                                    data.LoadFromDataRow(row);
                                    retval.Add(data);
                                }
                                return retval;
                            };
                        }
                    }
                }
                dbcon.Close();
            }

            return retval;
        }

        /// <summary>
        /// Same shape as the topic-history reader, applied to filesyncarchivehistories. It returns
        /// new rows only, supports an optional LIMIT with no operation filter, and logs errors
        /// while returning an empty list.
        /// </summary>
        public async Task<List<IFileSyncArchiveHistory>> GetUnProcessedFileSyncArchiveHistories(IFileSyncTopic fileSyncTopic, long MaxRecords)
        {
            var retval = new List<IFileSyncArchiveHistory>();

            var timer = TimingAnalyzer.Start("FileSyncTopicRepository GetUnProcessedFileSyncArchiveHistories");
            try
            {
                await SqliteDatabaseLocker.LockDatabaseAsync(() =>
                {
                    retval = GetUnProcessedFileSyncArchiveHistoriesQuery(fileSyncTopic, MaxRecords);
                }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _ilogger?.LogError("FileSyncTopicRepository GetUnProcessedFileSyncArchiveHistories Error: " + ex.ToString());
            }

            timer.Stop();
            return retval;
        }

        private List<IFileSyncArchiveHistory> GetUnProcessedFileSyncArchiveHistoriesQuery(IFileSyncTopic fileSyncTopic, long MaxRecords)
        {
            var retval = new List<IFileSyncArchiveHistory>();

            var conn = _cRDataContext.FileSyncDBInfo;

            // Only rows of this topic still flagged newhistory=1 are read. MaxRecords of zero or
            // below leaves the result uncapped.
            var query = @"SELECT * FROM filesyncarchivehistories WHERE filesynctopicid=@filesynctopicid and newhistory=1";

            if (MaxRecords > 0)
            {
                query += " LIMIT @maxrecords ";
            }

            using (var dbcon = new SQLiteConnection(conn.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    dbcmd.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID);
                    dbcmd.Parameters.AddWithValue("@maxrecords", MaxRecords);

                    using (var dt = new DataTable())
                    {
                        using (var sda = new SRSQLiteDataAdapter(dbcmd))
                        {
                            sda.Fill(dt);

                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    // Each archive row becomes a FileSyncArchiveHistory_Desktop
                                    // bound to the same FileSyncDBInfo the query used.
                                    var data = new FileSyncArchiveHistory_Desktop(conn);
                                    data.LoadFromDataRow(row);
                                    retval.Add(data);
                                }
                                return retval;
                            };
                        }
                    }
                }
                dbcon.Close();
            }

            return retval;
        }

        /// <summary>
        /// Async variant of FileSyncFileFilters. Unlike the history readers it has no catch, so a
        /// database error reaches the caller.
        /// </summary>
        public async Task<List<IFileSyncFileFilter>> FileSyncFileFiltersAsync(IFileSyncTopic fileSyncTopic)
        {
            var retval = new List<IFileSyncFileFilter>();

            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = FileSyncFileFiltersQuery(fileSyncTopic);
            }).ConfigureAwait(false);

            return retval;
        }

        /// <summary>
        /// Blocking variant. It runs the same query through SqliteDatabaseLocker.LockDatabase on
        /// the calling thread instead of awaiting the async locker.
        /// </summary>
        public List<IFileSyncFileFilter> FileSyncFileFilters(IFileSyncTopic fileSyncTopic)
        {
            var retval = new List<IFileSyncFileFilter>();

            SqliteDatabaseLocker.LockDatabase(() =>
            {
                retval = FileSyncFileFiltersQuery(fileSyncTopic);
            });

            return retval;
        }
        private List<IFileSyncFileFilter> FileSyncFileFiltersQuery(IFileSyncTopic fileSyncTopic)
        {
            var FileSyncFileFilters = new List<IFileSyncFileFilter>();
            var conn = _cRDataContext.FileSyncDBInfo;

            var query = "";
            // The topic's scope picks the query: company only, company plus farm, or company plus
            // farm plus field. At each level the topic sets, a filter row matches the topic's own
            // id or FileSyncConstants.MatchAnyGuid. Levels the topic leaves empty must be
            // Guid.Empty in the filter row. Example: a topic with company C, farm F and no field
            // matches filters with company C or any, farm F or any, and an empty field.
            if (fileSyncTopic.CompanyID != Guid.Empty && fileSyncTopic.FarmID == Guid.Empty && fileSyncTopic.FieldID == Guid.Empty)
            {
                query = @"SELECT * FROM filesyncfilefilters WHERE (companyid=@companyid OR companyid=@anyid) AND (farmid=@emptyguid) AND (fieldid=@emptyguid)";
            }
            else if (fileSyncTopic.CompanyID != Guid.Empty && fileSyncTopic.FarmID != Guid.Empty && fileSyncTopic.FieldID == Guid.Empty)
            {
                query = @"SELECT * FROM filesyncfilefilters WHERE (companyid=@companyid OR companyid=@anyid) AND (farmid=@farmid OR farmid=@anyid) AND (fieldid=@emptyguid)";
            }
            else if (fileSyncTopic.CompanyID != Guid.Empty && fileSyncTopic.FarmID != Guid.Empty && fileSyncTopic.FieldID != Guid.Empty)
            {
                query = @"SELECT * FROM filesyncfilefilters WHERE (companyid=@companyid OR companyid=@anyid) AND (farmid=@farmid OR farmid=@anyid) AND (fieldid=@fieldid OR fieldid=@anyid)";
            }

            using (var dbcon = new SQLiteConnection(conn.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    // All five values are bound whichever query text was chosen. The company-only
                    // text, for instance, uses only companyid, anyid and emptyguid.
                    dbcmd.Parameters.AddWithValue("companyid", fileSyncTopic.CompanyID);
                    dbcmd.Parameters.AddWithValue("farmid", fileSyncTopic.FarmID);
                    dbcmd.Parameters.AddWithValue("fieldid", fileSyncTopic.FieldID);
                    // MatchAnyGuid stored in a filter column lets that filter apply to any id at
                    // that level. Guid.Empty is what a filter stores for a level the topic does
                    // not set.
                    dbcmd.Parameters.AddWithValue("anyid", CropRecordsPCL.Models.FileSync.FileSyncConstants.MatchAnyGuid);
                    dbcmd.Parameters.AddWithValue("emptyguid", System.Guid.Empty);

                    using (var dt = new DataTable())
                    {
                        using (var sda = new SRSQLiteDataAdapter(dbcmd))
                        {
                            sda.Fill(dt);

                            // Each row becomes a FileSyncFileFilter_Desktop bound to
                            // FileSyncDBInfo. An empty result returns the empty list created at
                            // the top.
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    var data = new FileSyncFileFilter_Desktop(conn);
                                    data.LoadFromDataRow(row);
                                    FileSyncFileFilters.Add(data);
                                }
                                return FileSyncFileFilters;
                            };
                        }
                    }
                }
                dbcon.Close();
            }

            return FileSyncFileFilters;
        }

        /// <summary>
        /// Returns every topic row, active or not, through the async locker, with no error handling
        /// here.
        /// </summary>
        public async Task<List<IFileSyncTopic>> FileSyncTopics()
        {
            var retval = new List<IFileSyncTopic>();

            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = FileSyncTopicsQuery();
            }).ConfigureAwait(false);

            return retval;
        }

        private List<CropRecordsPCL.Models.FileSync.IFileSyncTopic> FileSyncTopicsQuery()
        {
            var retval = new List<CropRecordsPCL.Models.FileSync.IFileSyncTopic>();

            var conn = _cRDataContext.FileSyncDBInfo;

            // No WHERE clause, so each stored topic becomes a FileSyncTopicDesktop bound to
            // FileSyncDBInfo.
            var query = @"SELECT * FROM filesynctopics";

            using (var dbcon = new SQLiteConnection(conn.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    var sda = new SRSQLiteDataAdapter(dbcmd);
                    {
                        var dt = new DataTable(); {
                            sda.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    var data = new FileSyncTopicDesktop(conn);
                                    data.LoadFromDataRow(row);
                                    retval.Add(data);
                                }
                            };
                        }
                        sda.Dispose();
                    }
                    dbcmd.Dispose();
                }

                dbcon.Close();
                dbcon.Dispose();
            }

            return retval;
        }

        /// <summary>
        /// Returns the topic's files that still have to be fetched. Exceptions from the query reach
        /// the caller.
        /// </summary>
        public async Task<List<IFileSyncFile>> GetFileSyncFilesNotDownloaded(IFileSyncTopic fileSyncTopic)
        {
            var retval = new List<IFileSyncFile>();
            var conn = _cRDataContext.FileSyncDBInfo;

            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetFileSyncFilesNotDownloadedQuery(fileSyncTopic);
            }).ConfigureAwait(false);

            return retval;
        }

        private List<IFileSyncFile> GetFileSyncFilesNotDownloadedQuery(IFileSyncTopic fileSyncTopic)
        {
            var retval = new List<IFileSyncFile>();

            // A row qualifies only when all of these hold: not downloaded, not deleted, sync
            // enabled and not a directory. A downloaded file or a folder row is never returned.
            var query = @"SELECT * FROM filesyncfiles WHERE filesynctopicid=@filesynctopicid and downloaded=0 and deleted=0 and syncenabled=1 and isdirectory=0;";

            using (var dbcon = new SQLiteConnection(_cRDataContext.FileSyncDBInfo.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    dbcmd.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID);

                    using (var dt = new DataTable())
                    {
                        using (var sda = new SRSQLiteDataAdapter(dbcmd))
                        {
                            sda.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    // File objects receive the whole data context, not only
                                    // FileSyncDBInfo as topic and history objects do.
                                    var data = new FileSyncFile_Desktop(_cRDataContext);
                                    data.LoadFromDataRow(row);
                                    retval.Add(data);
                                }
                                return retval;
                            };
                        }
                    }
                }
                dbcon.Close();
            }

            return retval;
        }

        /// <summary>
        /// Returns the topic's file rows, both files and directories. Deleted rows are included
        /// only when IncludeDeleted is true.
        /// </summary>
        public async Task<List<IFileSyncFile>> GetFileSyncFiles(IFileSyncTopic fileSyncTopic, bool IncludeDeleted)
        {
            var retval = new List<IFileSyncFile>();
            
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetFileSyncFilesQuery(fileSyncTopic,IncludeDeleted);
            }).ConfigureAwait(false);

            return retval;
        }

        private List<IFileSyncFile> GetFileSyncFilesQuery(IFileSyncTopic fileSyncTopic, bool IncludeDeleted)
        {
            var retval = new List<IFileSyncFile>();

            var query = @"SELECT * FROM filesyncfiles WHERE filesynctopicid=@filesynctopicid";

            // With IncludeDeleted false the text gains "and deleted=0". With true, every row of
            // the topic is read.
            if (!IncludeDeleted)
            {
                query += " and deleted=0;";
            }

            using (var dbcon = new SQLiteConnection(_cRDataContext.FileSyncDBInfo.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    dbcmd.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID);

                    using (var dt = new DataTable())
                    {
                        using (var sda = new SRSQLiteDataAdapter(dbcmd))
                        {
                            sda.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    var data = new FileSyncFile_Desktop(_cRDataContext);
                                    data.LoadFromDataRow(row);
                                    retval.Add(data);
                                }
                                return retval;
                            };
                        }
                    }
                }
                dbcon.Close();
            }

            return retval;
        }

        /// <summary>
        /// Blocking variant of the folder query. GetFileSyncFilesForFolderAsync awaits the same
        /// query instead of holding the calling thread.
        /// </summary>
        public List<IFileSyncFile> GetFileSyncFilesForFolder(IFileSyncTopic fileSyncTopic, FilePathApp folder, bool includeDeleted)
        {
            var retval = new List<IFileSyncFile>();

            SqliteDatabaseLocker.LockDatabase(() =>
            {
                retval = GetFileSyncFilesForFolderQuery(fileSyncTopic,folder, includeDeleted);
            });

            return retval;
        }
        
        public async Task<List<IFileSyncFile>> GetFileSyncFilesForFolderAsync(IFileSyncTopic fileSyncTopic, FilePathApp folder, bool IncludeDeleted)
        {
            var retval = new List<IFileSyncFile>();

            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetFileSyncFilesForFolderQuery(fileSyncTopic, folder, IncludeDeleted);
            }).ConfigureAwait(false);

            return retval;
        }

        private List<IFileSyncFile> GetFileSyncFilesForFolderQuery(IFileSyncTopic fileSyncTopic, FilePathApp folder, bool IncludeDeleted)
        {
            var retval = new List<IFileSyncFile>();

            // The folder is turned into a full path because the folder column is compared by exact
            // equality. Only files whose folder equals that path come back, not files in deeper
            // subfolders.
            var folderName = _crio.Path.GetFullPath(folder).ToString();

            var query = @"SELECT * FROM filesyncfiles WHERE filesynctopicid=@filesynctopicid and (folder=@foldername)";

            if (!IncludeDeleted)
            {
                query += " and deleted=0;";
            }

            using (var dbcon = new SQLiteConnection(_cRDataContext.FileSyncDBInfo.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    dbcmd.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID);
                    dbcmd.Parameters.AddWithValue("@foldername", folderName);

                    using (var dt = new DataTable())
                    {
                        using (var sda = new SRSQLiteDataAdapter(dbcmd))
                        {
                            sda.Fill(dt);

                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    var data = new FileSyncFile_Desktop(_cRDataContext);
                                    // The id is copied from the row before LoadFromDataRow fills
                                    // the rest of the object.
                                    data.FileSyncFileID = (Guid)row["filesyncfileid"];
                                    data.LoadFromDataRow(row);
                                    retval.Add(data);
                                }
                                return retval;
                            };
                        }
                    }
                }

                dbcon.Close();
            }

            return retval;
        }

        /// <summary>
        /// Returns topics with a non-empty movetofolderpath. Exceptions from the query reach the
        /// caller.
        /// </summary>
        public async Task<List<IFileSyncTopic>> FileSyncTopicsThatNeedMoved()
        {
            var retval = new List<IFileSyncTopic>();

            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = FileSyncTopicsThatNeedMovedQuery();
            }).ConfigureAwait(false);

            return retval;
        }

        private List<CropRecordsPCL.Models.FileSync.IFileSyncTopic> FileSyncTopicsThatNeedMovedQuery()
        {
            var retval = new List<CropRecordsPCL.Models.FileSync.IFileSyncTopic>();

            var conn = _cRDataContext.FileSyncDBInfo;

            // In SQL, NULL != '' is not true, so topics with NULL in movetofolderpath are left out
            // along with those holding ''.
            var query = @"SELECT * FROM filesynctopics where movetofolderpath!=''";

            using (var dbcon = new SQLiteConnection(conn.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    var sda = new SRSQLiteDataAdapter(dbcmd);
                    {
                        var dt = new DataTable(); 
                        {
                            sda.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    var data = new FileSyncTopicDesktop(conn);
                                    data.LoadFromDataRow(row);
                                    retval.Add(data);
                                }
                            };
                        }
                        sda.Dispose();
                    }
                    dbcmd.Dispose();
                }

                dbcon.Close();
                dbcon.Dispose();
            }

            return retval;
        }

        /// <summary>
        /// Returns active topics that have no movetofolderpath and folderpathowner set to 0.
        /// </summary>
        public async Task<List<IFileSyncTopic>> FileSyncTopicsThatAreActiveButNotFolderPathOwner()
        {
            var retval = new List<IFileSyncTopic>();

            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = FileSyncTopicsThatAreActiveButNotFolderPathOwnerQuery();
            }).ConfigureAwait(false);

            return retval;
        }

        private List<CropRecordsPCL.Models.FileSync.IFileSyncTopic> FileSyncTopicsThatAreActiveButNotFolderPathOwnerQuery()
        {
            var retval = new List<CropRecordsPCL.Models.FileSync.IFileSyncTopic>();

            var conn = _cRDataContext.FileSyncDBInfo;

            // All three conditions must hold. An active topic with a pending movetofolderpath
            // value, or with folderpathowner 1, is not returned.
            var query = @"SELECT * FROM filesynctopics where active=1 and movetofolderpath='' and folderpathowner=0 ";

            using (var dbcon = new SQLiteConnection(conn.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    var sda = new SRSQLiteDataAdapter(dbcmd);
                    {
                        var dt = new DataTable();
                        {
                            sda.Fill(dt);

                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    var data = new FileSyncTopicDesktop(conn);
                                    data.LoadFromDataRow(row);
                                    retval.Add(data);
                                }
                            };
                        }
                        sda.Dispose();
                    }
                    dbcmd.Dispose();
                }

                dbcon.Close();
                dbcon.Dispose();
            }

            return retval;
        }
        
        /// <summary>
        /// Rewrites stored paths after a folder rename and reports the outcome in a
        /// FolderRenamedResult. Both names are resolved to full paths, the same form the folder
        /// query compares against. A fresh FolderMoveID is set on the result first. Success stays
        /// false when the update throws, because the error is logged and not rethrown.
        /// </summary>
        public async Task<FolderRenamedResult> FolderRenamedUpdateDatabase(IFileSyncTopic fileSyncTopic, FilePathApp OldFolderName, FilePathApp NewFolderName)
        {
            var retval = new FolderRenamedResult();

            var OldFolderNameFull = _crio.Path.GetFullPath(OldFolderName).ToString();
            // The backslash-suffixed forms limit prefix replacement to paths inside the folder.
            // Renaming C:\A to C:\B turns C:\A\x.txt into C:\B\x.txt but leaves C:\AB untouched.
            var OldFolderNameFullPlusSlash = OldFolderNameFull + "\\";
            var NewFolderNameFull = _crio.Path.GetFullPath(NewFolderName).ToString();
            var NewFolderNameFullPlusSlash = NewFolderNameFull + "\\";

            retval.FolderMoveID = Guid.NewGuid();

            try
            {
                await SqliteDatabaseLocker.LockDatabaseAsync(() =>
                {
                    retval.Success = FolderRenamedUpdateDatabaseQuery(OldFolderNameFull, OldFolderNameFullPlusSlash, NewFolderNameFull, NewFolderNameFullPlusSlash);
                }).ConfigureAwait(false);
            }
            catch(Exception ex)
            {
                _ilogger?.LogError("FileSyncTopicRepository - FolderRenamedUpdateDatabase Error:" + ex.ToString());
            }

            return retval;
        }
        private bool FolderRenamedUpdateDatabaseQuery(string OldFolderNameFull, string OldFolderNameFullPlusSlash, string NewFolderNameFull, string NewFolderNameFullPlusSlash)
        {
            var statementList = new List<string>();

            // The folder, parentfolder and filepath columns each get two updates. The first
            // rewrites values under the old folder (LIKE old\%), the second rewrites values equal
            // to the old folder itself. A value equal to C:\A cannot match C:\A\%, so the two
            // WHERE clauses never select the same row.
            statementList.Add("UPDATE filesyncfiles SET folder = replace(folder,@oldfoldernamefullplusslash,@newfoldernamefullplusslash) WHERE folder like @oldfoldernamelike ");
            statementList.Add("UPDATE filesyncfiles SET folder = replace(folder,@oldfoldername,@newfoldername) WHERE folder = @oldfoldername ");

            statementList.Add("UPDATE filesyncfiles SET parentfolder = replace(parentfolder,@oldfoldernamefullplusslash,@newfoldernamefullplusslash) WHERE parentfolder like @oldfoldernamelike ");
            statementList.Add("UPDATE filesyncfiles SET parentfolder = replace(parentfolder,@oldfoldername,@newfoldername) WHERE parentfolder = @oldfoldername");

            statementList.Add("UPDATE filesyncfiles SET filepath = replace(filepath,@oldfoldernamefullplusslash,@newfoldernamefullplusslash) WHERE filepath like @oldfoldernamelike ");
            statementList.Add("UPDATE filesyncfiles SET filepath = replace(filepath,@oldfoldername,@newfoldername) WHERE filepath = @oldfoldername");
            
            // Example: old folder C:\A gives the pattern C:\A\%. It matches C:\A\sub and
            // C:\A\x.txt but not C:\A or C:\AB.
            var oldfoldernamelike = OldFolderNameFull + @"\%";
            
            foreach (var query in statementList)
            {
                // Each statement runs on its own connection with no transaction. If one throws,
                // the statements before it stay committed and the rest are skipped; the caller
                // then logs the error and leaves Success false.
                using (var dbcon = new SQLiteConnection(_cRDataContext.FileSyncDBInfo.ConnectionString))
                {
                    dbcon.Open();

                    using (var dbcmd = new SQLiteCommand(query, dbcon))
                    {
                        dbcmd.Parameters.AddWithValue("@oldfoldername", OldFolderNameFull);
                        dbcmd.Parameters.AddWithValue("@oldfoldernamefullplusslash", OldFolderNameFullPlusSlash);
                        dbcmd.Parameters.AddWithValue("@newfoldername", NewFolderNameFull);
                        dbcmd.Parameters.AddWithValue("@newfoldernamefullplusslash", NewFolderNameFullPlusSlash);
                        dbcmd.Parameters.AddWithValue("@oldfoldernamelike", oldfoldernamelike);
                        dbcmd.ExecuteNonQuery();                      
                    }
                    dbcon.Close();
                }
            }
            // Returns true once all six statements have run, however many rows each changed.
            return true;
        }
        /// <summary>
        /// Clears the folder-move marker on the topic's files. Errors are logged and reported as
        /// false.
        /// </summary>
        public async Task<bool> FolderMoveComplete(IFileSyncTopic fileSyncTopic, Guid FolderMoveID)
        {
            bool retval = false;
            
            try
            {
                await SqliteDatabaseLocker.LockDatabaseAsync(() =>
                {
                    retval = FolderMoveCompleteQuery(fileSyncTopic, FolderMoveID);
                }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _ilogger?.LogError("FileSyncTopicRepository - FolderMoveComplete - Error :" + ex.ToString());
            }

            return retval;
        }
        private bool FolderMoveCompleteQuery(IFileSyncTopic fileSyncTopic, Guid FolderMoveID)
        {
            var statementList = new List<string>();

            // Resets foldermoveid to Guid.Empty on every file row of the topic.
            statementList.Add("UPDATE filesyncfiles SET foldermoveid=@emptyguid WHERE filesynctopicid=@filesynctopicid");
            
            foreach (var query in statementList)
            {
                using (var dbcon = new SQLiteConnection(_cRDataContext.FileSyncDBInfo.ConnectionString))
                {
                    dbcon.Open();

                    using (var dbcmd = new SQLiteCommand(query, dbcon))
                    {
                        dbcmd.Parameters.AddWithValue("@emptyguid", Guid.Empty);
                        dbcmd.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID);
                        dbcmd.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the topic's full history, oldest optimestamp first. Database errors are not
        /// caught and reach the caller.
        /// </summary>
        public async Task<List<IFileSyncTopicHistory>> GetFileSyncTopicHistories(IFileSyncTopic fileSyncTopic)
        {
            var retval = new List<IFileSyncTopicHistory>();

            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetFileSyncTopicHistoriesQuery(fileSyncTopic);
            }).ConfigureAwait(false);

            return retval;
        }

        private List<IFileSyncTopicHistory> GetFileSyncTopicHistoriesQuery(IFileSyncTopic fileSyncTopic)
        {
            var retval = new List<IFileSyncTopicHistory>();

            var conn = _cRDataContext.FileSyncDBInfo;

            var query = @"SELECT * FROM filesynctopichistories WHERE filesynctopicid=@filesynctopicid ORDER BY optimestamp;";

            using (var dbcon = new SQLiteConnection(_cRDataContext.FileSyncDBInfo.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    dbcmd.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID);

                    using (var dt = new DataTable())
                    {
                        using (var sda = new SRSQLiteDataAdapter(dbcmd))
                        {
                            sda.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    var data = new FileSyncTopicHistory_Desktop(_cRDataContext.FileSyncDBInfo);
                                    data.LoadFromDataRow(row);
                                    retval.Add(data);
                                }
                                return retval;
                            };
                        }
                    }
                }
                dbcon.Close();
            }

            return retval;
        }

        /// <summary>
        /// filePath is converted with ToString and passed to the LIKE query. Exceptions from the
        /// query reach the caller.
        /// </summary>
        public async Task<List<IFileSyncTopicHistory>> GetFileSyncTopicHistories(IFileSyncTopic fileSyncTopic, FilePathApp filePath)
        {
            var retval = new List<IFileSyncTopicHistory>();

            var conn = _cRDataContext.FileSyncDBInfo;

            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetFileSyncTopicHistoriesQuery(fileSyncTopic, filePath.ToString());
            }).ConfigureAwait(false);

            return retval;
        }

        private List<IFileSyncTopicHistory> GetFileSyncTopicHistoriesQuery(IFileSyncTopic fileSyncTopic, string filePath)
        {
            var retval = new List<IFileSyncTopicHistory>();

            var conn = _cRDataContext.FileSyncDBInfo;

            // filePath is used as a LIKE pattern, so % and _ in it act as wildcards. Under
            // SQLite's default LIKE, ASCII letters match regardless of case.
            var query = @"SELECT * FROM filesynctopichistories WHERE filesynctopicid=@filesynctopicid and filepath like @filepath ORDER BY optimestamp;";

            using (var dbcon = new SQLiteConnection(_cRDataContext.FileSyncDBInfo.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    dbcmd.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID);
                    dbcmd.Parameters.AddWithValue("@filepath", filePath);

                    using (var dt = new DataTable())
                    {
                        using (var sda = new SRSQLiteDataAdapter(dbcmd))
                        {
                            sda.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    var data = new FileSyncTopicHistory_Desktop(_cRDataContext.FileSyncDBInfo);
                                    data.LoadFromDataRow(row);
                                    retval.Add(data);
                                }
                                return retval;
                            };
                        }
                    }
                }
                dbcon.Close();
            }

            return retval;
        }

        /// <summary>
        /// Like the path-filtered history query, but limited to rows still flagged new.
        /// </summary>
        public async Task<List<IFileSyncTopicHistory>> GetNewFileSyncTopicHistoriesForFilePath(IFileSyncTopic fileSyncTopic, string filePath)
        {
            var retval = new List<IFileSyncTopicHistory>();
            
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetNewFileSyncTopicHistoriesQuery(fileSyncTopic, filePath);
            }).ConfigureAwait(false);

            return retval;
        }

        private List<IFileSyncTopicHistory> GetNewFileSyncTopicHistoriesQuery(IFileSyncTopic fileSyncTopic, string filePath)
        {
            var retval = new List<IFileSyncTopicHistory>();

            var conn = _cRDataContext.FileSyncDBInfo;

            // Results come oldest optimestamp first. PreventDuplicatesInNewHistories relies on
            // this order when it treats the last entry as the newest.
            var query = @"SELECT * FROM filesynctopichistories WHERE filesynctopicid=@filesynctopicid and filepath like @filepath and newhistory=1 ORDER BY optimestamp;";

            using (var dbcon = new SQLiteConnection(_cRDataContext.FileSyncDBInfo.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    dbcmd.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID);
                    dbcmd.Parameters.AddWithValue("@filepath", filePath);

                    using (var dt = new DataTable())
                    {
                        using (var sda = new SRSQLiteDataAdapter(dbcmd))
                        {
                            sda.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    var data = new FileSyncTopicHistory_Desktop(_cRDataContext.FileSyncDBInfo);
                                    data.LoadFromDataRow(row);
                                    retval.Add(data);
                                }
                                return retval;
                            };
                        }
                    }
                }
                dbcon.Close();
            }

            return retval;
        }

        public async Task<IFileSyncTopicHistory> GetFileSyncTopicHistoryForFilePath(IFileSyncTopic fileSyncTopic, string filePath)
        {
            IFileSyncTopicHistory retval = null;

            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetFileSyncTopicHistoryForFilePathQuery(fileSyncTopic, filePath);
            }).ConfigureAwait(false);

            return retval;
        }

        /// <summary>
        /// Compares the path exactly, not through LIKE. When several rows share the path, the one
        /// with the earliest optimestamp is returned; when none exists, null is returned.
        /// </summary>
        private IFileSyncTopicHistory GetFileSyncTopicHistoryForFilePathQuery(IFileSyncTopic fileSyncTopic, string filePath)
        {
            IFileSyncTopicHistory retval = null;

            var query = @"SELECT * FROM filesynctopichistories WHERE filesynctopicid=@filesynctopicid and filepath = @filepath ORDER BY optimestamp;";

            using (var dbcon = new SQLiteConnection(_cRDataContext.FileSyncDBInfo.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    dbcmd.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID);
                    dbcmd.Parameters.AddWithValue("@filepath", filePath);

                    using (var dt = new DataTable())
                    {
                        using (var sda = new SRSQLiteDataAdapter(dbcmd))
                        {
                            sda.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                var row = dt.Rows[0];
                                var data = new FileSyncTopicHistory_Desktop(_cRDataContext.FileSyncDBInfo);
                                data.LoadFromDataRow(row);
                                retval = data;
                            }
                        }
                    }
                }
                dbcon.Close();
            }

            return retval;
        }

        /// <summary>
        /// Loads the topic's whole history and filters in memory to entries directly inside
        /// folderPath. Trailing backslashes, then trailing spaces, are trimmed, and one backslash
        /// is appended for the comparison: Docs\ becomes Docs and is compared as docs\.
        /// </summary>
        public async Task<List<IFileSyncTopicHistory>> GetFileSyncTopicHistoriesInExactSubFolder(IFileSyncTopic fileSyncTopic, string folderPath)
        {
            var retval = new List<IFileSyncTopicHistory>();

            var trimmedFolderPath = folderPath.TrimEnd('\\').TrimEnd(' ');
            var folderPathWithTrailingBackSlash = trimmedFolderPath + @"\";
            
            // An empty folder means the topic root. Only histories whose FilePath equals their
            // FileName, with no folder part, are kept.
            if (trimmedFolderPath == string.Empty)
            {
                return (await GetFileSyncTopicHistories(fileSyncTopic)).Where(t => t.FileName == t.FilePath).ToList();     
            }

            // For any other folder, a history matches when String_Helper.TrimEnd, called with its
            // FilePath, its FileName and a case-ignoring comparison, gives the folder plus
            // backslash. Both sides are lowercased before comparing.
            return (await GetFileSyncTopicHistories(fileSyncTopic)).Where(t => String_Helper.TrimEnd(t.FilePath, t.FileName, StringComparison.OrdinalIgnoreCase).ToLower() == folderPathWithTrailingBackSlash.ToLower()).ToList();
        }

        /// <summary>
        /// Returns the topics of one field, matched on fieldid alone, whatever their farm or active
        /// state.
        /// </summary>
        public async Task<List<IFileSyncTopic>> FileSyncTopics(IField field)
        {
            var retval = new List<IFileSyncTopic>();

            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = FileSyncTopicsQuery(field);
            }).ConfigureAwait(false);

            return retval;
        }

        private List<CropRecordsPCL.Models.FileSync.IFileSyncTopic> FileSyncTopicsQuery(IField field)
        {
            var retval = new List<CropRecordsPCL.Models.FileSync.IFileSyncTopic>();

            var conn = _cRDataContext.FileSyncDBInfo;

            var query = @"SELECT * FROM filesynctopics where fieldid=@fieldid";

            using (var dbcon = new SQLiteConnection(conn.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    dbcmd.Parameters.AddWithValue("@fieldid", field.FieldID);

                    var sda = new SRSQLiteDataAdapter(dbcmd);
                    {
                        var dt = new DataTable(); {
                            sda.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    var data = new FileSyncTopicDesktop(conn);
                                    data.LoadFromDataRow(row);
                                    retval.Add(data);
                                }
                            };
                        }
                        sda.Dispose();
                    }
                    dbcmd.Dispose();
                }
                dbcon.Close();
                dbcon.Dispose();
            }

            return retval;
        }

        /// <summary>
        /// Returns the topics for a farm and field pair. A field whose FieldID is Guid.Empty
        /// selects the farm's topics stored with an empty fieldid.
        /// </summary>
        public async Task<List<IFileSyncTopic>> FileSyncTopics(IFarm farm, IField field)
        {
            var retval = new List<IFileSyncTopic>();

            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = FileSyncTopicsQuery(farm, field);
            }).ConfigureAwait(false);

            return retval;
        }

        private List<CropRecordsPCL.Models.FileSync.IFileSyncTopic> FileSyncTopicsQuery(IFarm farm, IField field)
        {
            var retval = new List<CropRecordsPCL.Models.FileSync.IFileSyncTopic>();

            var conn = _cRDataContext.FileSyncDBInfo;

            var query = @"SELECT * FROM filesynctopics where fieldid=@fieldid and farmid=@farmid";

            using (var dbcon = new SQLiteConnection(conn.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    dbcmd.Parameters.AddWithValue("@fieldid", field.FieldID);
                    dbcmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                    var sda = new SRSQLiteDataAdapter(dbcmd);
                    {
                        var dt = new DataTable();
                        {
                            sda.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    var data = new FileSyncTopicDesktop(conn);
                                    data.LoadFromDataRow(row);
                                    retval.Add(data);
                                }
                            };
                        }
                        sda.Dispose();
                    }
                    dbcmd.Dispose();
                }
                dbcon.Close();
                dbcon.Dispose();
            }

            return retval;
        }

        /// <summary>
        /// Returns the farm's active topics of type FarmRxFiles. Exceptions from the query reach
        /// the caller.
        /// </summary>
        public async Task<List<IFileSyncTopic>> GetActiveRxFileSyncTopics(IFarm farm)
        {
            var retval = new List<IFileSyncTopic>();

            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = FileSyncTopicsOfTypeQuery(farm, "FarmRxFiles");
            }).ConfigureAwait(false);

            return retval;
        }

        private List<CropRecordsPCL.Models.FileSync.IFileSyncTopic> FileSyncTopicsOfTypeQuery(IFarm farm, string topictype)
        {
            var retval = new List<CropRecordsPCL.Models.FileSync.IFileSyncTopic>();

            var conn = _cRDataContext.FileSyncDBInfo;

            // The bare "and active" keeps rows whose active value SQLite treats as true, i.e.
            // non-zero.
            var query = @"SELECT * FROM filesynctopics where farmid=@farmid AND topictype = @topictype and active";

            using (var dbcon = new SQLiteConnection(conn.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    dbcmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                    dbcmd.Parameters.AddWithValue("@topictype", topictype);

                    var sda = new SRSQLiteDataAdapter(dbcmd);
                    {
                        var dt = new DataTable();
                        {
                            sda.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    var data = new FileSyncTopicDesktop(conn);
                                    data.LoadFromDataRow(row);
                                    retval.Add(data);
                                }
                            };
                        }
                        sda.Dispose();
                    }
                    dbcmd.Dispose();
                }
                dbcon.Close();
                dbcon.Dispose();
            }

            return retval;
        }

        /// <summary>
        /// Returns the farms that own at least one topic with an empty fieldid, loaded from the
        /// user database and sorted. Only the id query runs under the locker. The Farm_Desktop
        /// lookups run after it, and ids with no farm row are dropped.
        /// </summary>
        public async Task<List<IFarm>> FarmsWithTopics()
        {
            var retval = new List<IFarm>();
            var dbinfo = _cRDataContext.UserDBInfo;

            List<Guid> farmIDs = new List<Guid>();
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                farmIDs = FarmsWithTopicsQuery();
            }).ConfigureAwait(false);

            foreach (var farmID in farmIDs)
            {
                var farm = new Farm_Desktop(dbinfo, farmID);
                if (farm.ExistsInDatabase)
                {
                    retval.Add(farm);
                }
            }

            // List.Sort uses the farm objects' default comparer, so the order is whatever that
            // type defines.
            retval.Sort();
            
            return retval;
        }

        private List<Guid> FarmsWithTopicsQuery() {

            var conn = _cRDataContext.FileSyncDBInfo;

            var retval = new List<Guid>();

            // DISTINCT reduces several topics of one farm to a single id. A fieldid of Guid.Empty
            // marks topics not tied to a field.
            var query = @"SELECT distinct farmid FROM filesynctopics where fieldid=@fieldid";

            using (var dbcon = new SQLiteConnection(conn.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    dbcmd.Parameters.AddWithValue("@fieldid",System.Guid.Empty);

                    using (var sda = new SRSQLiteDataAdapter(dbcmd))
                    {
                        var dt = new DataTable();
                        sda.Fill(dt);

                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                // The farmid column is cast straight to Guid, so the stored value
                                // must read back as a Guid.
                                var farmID = (Guid)row["farmid"];
                                retval.Add(farmID);
                            }
                        };
                        sda.Dispose();
                    }
                    dbcmd.Dispose();
                }
                dbcon.Close();
                dbcon.Dispose();
            }

            return retval;
        }
        
        /// <summary>
        /// Purges only inactive topics; an active topic returns without touching the database.
        /// Errors are logged, not rethrown.
        /// </summary>
        public async Task PurgeFileSyncTopic2(IFileSyncTopic fileSyncTopic)
        {
            if (fileSyncTopic.Active == false)
            {
                try
                {
                    await SqliteDatabaseLocker.LockDatabaseAsync(() =>
                    {
                        PurgeFileSyncTopicQuery( fileSyncTopic);
                    }).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    _ilogger?.LogError("FileSyncTopicRepository - PurgeFileSyncTopic Error:" + ex.ToString());
                }
            }
        }

        private void PurgeFileSyncTopicQuery(IFileSyncTopic fileSyncTopic)
        {
            var statementList = new List<string>();

            var conn = _cRDataContext.FileSyncDBInfo;
            
            // The topic's file rows and history rows are deleted. The topic row itself is kept,
            // with lasttopichistoryversion, topicchangedticks and folderpathowner reset.
            statementList.Add("DELETE FROM filesyncfiles WHERE filesynctopicid=@filesynctopicid ");
            statementList.Add("DELETE FROM filesynctopichistories WHERE filesynctopicid=@filesynctopicid ");
            statementList.Add("UPDATE filesynctopics SET lasttopichistoryversion='' , topicchangedticks=0,folderpathowner=0  WHERE filesynctopicid=@filesynctopicid ");
            
            foreach (var query in statementList)
            {
                // Each statement uses its own connection with no transaction. A failure therefore
                // leaves earlier statements applied and skips the later ones.
                using (var dbcon = new SQLiteConnection(_cRDataContext.FileSyncDBInfo.ConnectionString))
                {
                    dbcon.Open();

                    using (var dbcmd = new SQLiteCommand(query, dbcon))
                    {
                        dbcmd.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID);
                        dbcmd.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
            }
        }
        
        /// <summary>
        /// Returns the folder locations claimed by more than one active topic. Exceptions from the
        /// query reach the caller.
        /// </summary>
        public async Task<List<string>> GetConflictingTopicFolderLocations()
        {
            var retval = new List<string>();

            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetConflictingTopicFolderLocationsQuery();
            }).ConfigureAwait(false);

            return retval;
        }

        private List<string> GetConflictingTopicFolderLocationsQuery()
        {
            var retval = new List<string>();

            var conn = _cRDataContext.FileSyncDBInfo;

            // Grouping on folderlocation with HAVING count > 1 returns each shared location once.
            // Two active topics both at location X yield X a single time, and inactive topics are
            // not counted.
            var query = @"select count(filesynctopicid) as topiccount, folderlocation from filesynctopics where active=1 group by folderlocation having count(filesynctopicid) > 1;";

            using (var dbcon = new SQLiteConnection(conn.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    using (var sda = new SRSQLiteDataAdapter(dbcmd))
                    {
                        var dt = new DataTable();
                        sda.Fill(dt);

                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var folderlocation = row["folderlocation"].ToString();
                                retval.Add(folderlocation);
                            }
                        };
                        sda.Dispose();
                    }
                    dbcmd.Dispose();
                }
                dbcon.Close();
                dbcon.Dispose();
            }

            return retval;
        }

        /// <summary>
        /// Returns the paths that have two or more new histories in the topic, lowercased by the
        /// query.
        /// </summary>
        public async Task<List<string>> GetFilePathsWithMultipleNewHistories(IFileSyncTopic fileSyncTopic)
        {
            var retval = new List<string>();

            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetFilePathsWithMultipleNewHistoriesQuery(fileSyncTopic);
            }).ConfigureAwait(false);

            return retval;
        }

        private List<string> GetFilePathsWithMultipleNewHistoriesQuery(IFileSyncTopic fileSyncTopic)
        {
            var retval = new List<string>();

            var conn = _cRDataContext.FileSyncDBInfo;

            // Grouping on lower(filepath) treats Docs\a.txt and docs\A.TXT as one path. The outer
            // SELECT keeps groups with a count above one.
            var query = @"SELECT * from(select count(filesynctopichistoryid) as filesynctopichistorycount, filesynctopicid, lower(filepath) as filepath from filesynctopichistories WHERE newhistory = 1 and filesynctopicid=@filesynctopicid group by filesynctopicid, lower(filepath)) as filepathrows where filesynctopichistorycount > 1;";

            using (var dbcon = new SQLiteConnection(conn.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    dbcmd.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID );

                    using (var dt = new DataTable())
                    {
                        using (var sda = new SRSQLiteDataAdapter(dbcmd))
                        {
                            sda.Fill(dt);

                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    // The path comes from the lower(filepath) column, so callers
                                    // receive it in lower case. The Contains check adds each path
                                    // at most once.
                                    var filepath = row["filepath"].ToString();
                                    if (!retval.Contains(filepath))
                                    {
                                        retval.Add(filepath);
                                    }
                                }
                                return retval;
                            };
                        }
                    }
                }
                dbcon.Close();
            }

            return retval;
        }

        /// <summary>
        /// Keeps only the latest new history for each duplicated path. Every earlier entry has
        /// NewHistory cleared and is saved. Example: three new histories at t1, t2 and t3 for
        /// docs\a.txt leave only t3 marked new.
        /// </summary>
        public async Task PreventDuplicatesInNewHistories(IFileSyncTopic fileSyncTopic)
        {
            var duplicateqFileSyncFilePaths= await GetFilePathsWithMultipleNewHistories(fileSyncTopic).ConfigureAwait(false);

            foreach (var filePath in duplicateqFileSyncFilePaths)
            {
                // The lowercased path still finds rows because SQLite's default LIKE ignores ASCII
                // case. The Where clause then keeps only exact case-insensitive path matches,
                // dropping rows a LIKE wildcard such as _ would also have accepted.
                var newHistories = (await GetNewFileSyncTopicHistoriesForFilePath(fileSyncTopic, filePath).ConfigureAwait(false))
                    .Where(h => string.Equals(h.FilePath?.ToString(), filePath, StringComparison.OrdinalIgnoreCase)).ToList();

                if (newHistories.Count() > 1)
                {
                    // The list is ordered oldest optimestamp first, so the last element is the
                    // newest and is the one left flagged.
                    var lastFileSyncTopicHistoryID = newHistories[newHistories.Count() - 1].FileSyncTopicHistoryID;

                    foreach (var newHistory in newHistories)
                    {
                        if (newHistory.FileSyncTopicHistoryID != lastFileSyncTopicHistoryID)
                        {
                            newHistory.NewHistory = false;
                            // Each save is awaited in turn, outside the locker delegate.
                            await newHistory.Save().ConfigureAwait(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For an active topic, deletes every inactive topic that shares its FolderPath. The first
        /// failure is logged and stops the remaining deletions.
        /// </summary>
        public async Task CheckForInactiveFileSyncTopicsWithFileSyncTopicHistories(IFileSyncTopic fileSyncTopic)
        {
            if (fileSyncTopic.Active)
            {
                try
                {
                    var dbinfo = _cRDataContext.FileSyncDBInfo;

                    List<IFileSyncTopic> fileSyncTopicsWithSamePath = new List<IFileSyncTopic>();
                    
                    await SqliteDatabaseLocker.LockDatabaseAsync(() =>
                    {
                        fileSyncTopicsWithSamePath = FileSyncTopicsByFolderPathQuery(dbinfo, fileSyncTopic);
                    }).ConfigureAwait(false);

                    foreach (var fst in fileSyncTopicsWithSamePath)
                    {
                        // The cast holds because the query builds only FileSyncTopicDesktop
                        // objects. The deletes run one by one after the locker delegate has
                        // finished.
                        await ((FileSyncTopicDesktop)fst).Delete().ConfigureAwait(false);
                    }
                }
                catch (Exception ex)
                {
                    _ilogger?.LogError("FileSyncTopicRepository CheckForInactiveFileSyncTopicsWithFileSyncTopicHistories Error: " + ex.ToString());
                }
            }
        }

        private List<IFileSyncTopic> FileSyncTopicsByFolderPathQuery(DBInfo dbinfo,IFileSyncTopic fileSyncTopic)
        {
            var retval = new List<IFileSyncTopic>();

            // Only the filesynctopicid column is selected, so LoadFromDataRow receives a row
            // holding just that column.
            var query = @"SELECT filesynctopicid FROM filesynctopics WHERE folderpath=@folderpath and active=0";

            using (var dbcon = new SQLiteConnection(dbinfo.ConnectionString))
            {
                dbcon.Open();

                using (var dbcmd = new SQLiteCommand(query, dbcon))
                {
                    dbcmd.Parameters.AddWithValue("@folderpath", fileSyncTopic.FolderPath);

                    using (var dt = new DataTable())
                    {
                        using (var sda = new SRSQLiteDataAdapter(dbcmd))
                        {
                            sda.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    var filteredID = (Guid)row["filesynctopicid"];

                                    // The id comparison keeps the topic passed in out of the list,
                                    // so it is never deleted as its own duplicate.
                                    if (filteredID != fileSyncTopic.FileSyncTopicID)
                                    {
                                        var data = new FileSyncTopicDesktop(dbinfo);
                                        data.LoadFromDataRow(row);
                                        retval.Add(data);
                                    }
                                }
                                return retval;
                            };
                        }
                    }
                }
                dbcon.Close();
            }

            return retval;
        }

        /// <summary>
        /// Removes from disk files that are downloaded but no longer sync-enabled, skipping
        /// directory rows and rows marked deleted. Each removed file's size is added to
        /// removeFilesStatus. Files whose removal reports failure are left uncounted and stay in
        /// the database as they are.
        /// </summary>
        public async Task PurgeFiles(IFileSyncTopic fileSyncTopic, RemoveFiles_Status removeFilesStatus)
        {
            var fileSyncFiles = await GetFileSyncFiles(fileSyncTopic, false).ConfigureAwait(false);
            foreach (var fsf in fileSyncFiles)
            {
                if (fsf.IsDirectory == false)
                {
                    if (fsf.Downloaded == true && fsf.SyncEnabled == false)
                    {
                        var removeSuccess = await _iFileSyncFileManaer.RemoveFromDisk(fsf, _crio).ConfigureAwait(false);
                        if (removeSuccess)
                        {
                            await removeFilesStatus.AddFile(fsf.FileSize).ConfigureAwait(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only topics of type GK-Field are removed; any other type returns false at once. The
        /// purge step clears database rows only for inactive topics, and the folder is then deleted
        /// recursively. A missing folder makes Directory.Delete throw DirectoryNotFoundException to
        /// the caller.
        /// </summary>
        public async Task<bool> RemoveFileSyncTopicCompletely(IFileSyncTopic fileSyncTopic, CropRecordsPCL.Models.IClientDeviceUser clientDeviceUser)
        {
            if(fileSyncTopic.TopicType != "GK-Field")
            {
                return false;
            }
            // The path is read before the purge, so the folder deleted afterwards is the one
            // recorded on the topic at the start.
            var folderPath = fileSyncTopic.FolderPath.ToString();
            await PurgeFileSyncTopic2(fileSyncTopic).ConfigureAwait(false);
            System.IO.Directory.Delete(folderPath, true);
            return true;
        }
    }
}
