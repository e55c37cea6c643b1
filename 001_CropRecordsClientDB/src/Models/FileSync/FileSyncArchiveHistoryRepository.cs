/*
 * Reads and clears archive history rows in the filesyncarchivehistories table and returns them as
 * FileSyncArchiveHistory_Desktop objects. Each public async method wraps a private synchronous
 * query in SqliteDatabaseLocker.LockDatabaseAsync. The lambda stores its result in a captured
 * local, and the method returns that local after the await. Each query opens its own
 * SQLiteConnection from dataContext.FileSyncDBInfo and fills a DataTable through
 * SRSQLiteDataAdapter. It then turns each row into an object through LoadFromDataRow.
 */
using CropRecordsClientDB.Database;
using CropRecordsClientDB.Models.FileSync;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models.FileSync;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Threading.Tasks;

namespace CropRecordsClientDB.Models.FileSync
{
    [CropRecordsPCL.SRDISingletonAsInterfaces]
    public class FileSyncArchiveHistoryRepository : IFileSyncArchiveHistoryRepository
    {
        /// <summary>
        /// Supplies FileSyncDBInfo. Every query here opens its connection string, and every history
        /// object created here is bound to it.
        /// </summary>
        CRDataContext dataContext;
        public FileSyncArchiveHistoryRepository(CRDataContext dataContext)
        {
            this.dataContext = dataContext;
        }

        /// <summary>
        /// Builds an empty history object and awaits its own Load for the given id; this repository
        /// runs no SQL on this path.
        /// </summary>
        public async Task<IFileSyncArchiveHistory> GetByID(Guid id)
        {
            var fsth = new FileSyncArchiveHistory_Desktop(dataContext.FileSyncDBInfo);
            await fsth.Load(id).ConfigureAwait(false);
            return fsth;
        }


        /// <summary>
        /// Returns an object bound to the file-sync database but not loaded from any row.
        /// </summary>
        public IFileSyncArchiveHistory CreateNew()
        {
            return new FileSyncArchiveHistory_Desktop(dataContext.FileSyncDBInfo);
        }

        /// <summary>
        /// Runs the lookup under the database lock and yields null when no active row matches.
        /// </summary>
        public async Task<IFileSyncArchiveHistory> GetMostRecentFileSyncArchiveHistory(IFileSyncTopic fileSyncTopic, IFileSyncFile fileSyncFile)
        {
            IFileSyncArchiveHistory retval = null;
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetMostRecentFileSyncArchiveHistoryQuery(fileSyncTopic, fileSyncFile);
            }).ConfigureAwait(false);
            return retval;
        }
        private IFileSyncArchiveHistory GetMostRecentFileSyncArchiveHistoryQuery(IFileSyncTopic fileSyncTopic, IFileSyncFile fileSyncFile)
        {
            IFileSyncArchiveHistory retval = null;

            // Only rows with active=1 count, and descending optimestamp with limit 1 keeps the
            // newest: stamps 5, 9 and 7 give the row stamped 9. The filepath column has no nocase
            // collation, so the path match is case-sensitive.
            string query = @"SELECT * FROM filesyncarchivehistories WHERE filesynctopicid=@filesynctopicid and filepath=@filepath and active=1 ORDER BY optimestamp desc limit 1;";
            using (SQLiteConnection cn = new SQLiteConnection(dataContext.FileSyncDBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                {
                    cmd.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID);
                    cmd.Parameters.AddWithValue("@filepath", fileSyncFile.FilePath);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd))
                        {
                            dataAdapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                // With limit 1 the table holds at most one row, so the first row
                                // is the whole result.
                                DataRow dr = dt.Rows[0];
                                FileSyncArchiveHistory_Desktop h = new FileSyncArchiveHistory_Desktop(dataContext.FileSyncDBInfo);
                                h.LoadFromDataRow(dr);
                                retval = h;
                            }
                        }
                    }
                }
                cn.Close();
            }
            return retval;
        }

        public async Task<List<IFileSyncArchiveHistory>> FileSyncArchiveHistories(IFileSyncTopic fileSyncTopic, IFileSyncFile fileSyncFile)
        {
            // The query replaces this list with its own, which is never null, so callers get a
            // list even when nothing matches.
            List<IFileSyncArchiveHistory> retval = new List<IFileSyncArchiveHistory>();
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetFileSyncArchiveHistoriesQuery(fileSyncTopic, fileSyncFile);
            }).ConfigureAwait(false);
            return retval;
        }
        /// <summary>
        /// Unlike the most-recent lookup, this one does not filter on active and sorts oldest
        /// first; no match leaves the list empty rather than null.
        /// </summary>
        private List<IFileSyncArchiveHistory> GetFileSyncArchiveHistoriesQuery(IFileSyncTopic fileSyncTopic, IFileSyncFile fileSyncFile)
        {
            List<IFileSyncArchiveHistory> retval = new List<IFileSyncArchiveHistory>();

            string query = @"SELECT * FROM filesyncarchivehistories WHERE filesynctopicid=@filesynctopicid and filepath=@filepath ORDER BY optimestamp;";
            using (SQLiteConnection cn = new SQLiteConnection(dataContext.FileSyncDBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                {
                    cmd.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID);
                    cmd.Parameters.AddWithValue("@filepath", fileSyncFile.FilePath);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd))
                        {
                            dataAdapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    FileSyncArchiveHistory_Desktop h = new FileSyncArchiveHistory_Desktop(dataContext.FileSyncDBInfo);
                                    h.LoadFromDataRow(dr);
                                    retval.Add(h);
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            return retval;
        }

        /// <summary>
        /// Removes the rows for every topic and file, under the same database lock as the reads.
        /// </summary>
        public async Task DeleteAllFileSyncArchiveHistories()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                DeleteAllFileSyncArchiveHistoriesQuery();
            }).ConfigureAwait(false);
        }
        private void DeleteAllFileSyncArchiveHistoriesQuery()
        {
            var dbi = dataContext.FileSyncDBInfo;
            // The statement has no WHERE clause, so the table is emptied but kept.
            string query = @"DELETE FROM filesyncarchivehistories";
            using (SQLiteConnection cn = new SQLiteConnection(dbi.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                {
                    cn.Open();
                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
        }
    }
}
