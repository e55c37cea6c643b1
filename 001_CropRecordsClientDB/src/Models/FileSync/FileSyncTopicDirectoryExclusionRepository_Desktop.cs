/*
 * Stores per-topic directory exclusions in SQLite and keeps an in-memory copy of every row for
 * lookups. Paths are lowercased before any write or compare, so matching is case-insensitive as
 * long as callers go through these methods. Each write first runs its SQL inside
 * SqliteDatabaseLocker on its own connection, then brings the cache into line. The cache is loaded
 * lazily on first use and never reloaded afterwards. Changes made to the table by other code are
 * not seen once the cache is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsPCL.Models.FileSync;
using CropRecordsClientDB.Models.FileSync;
using CropRecordsClientDB.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB.Models.FileSync
{
    [CropRecordsPCL.SRDISingletonAsInterfaces]
    public class FileSyncTopicDirectoryExclusionRepository_Desktop : CropRecordsPCL.Models.FileSync.IFileSyncTopicDirectoryExclusionRepository
    {
        CRDataContext _dataContext;
        /// <summary>
        /// Null means "not yet loaded". A non-null list, even an empty one, is treated as the full
        /// table from then on.
        /// </summary>
        List<FileSyncTopicDirectoryExclusion> cachedExclusions = null;

        public FileSyncTopicDirectoryExclusionRepository_Desktop(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        /// <summary>
        /// Only the first call reads the database. Later calls keep whatever list is already
        /// cached.
        /// </summary>
        private async Task LoadCachedExclusions()
        {
            if (cachedExclusions == null)
            {
                var dbExclusions = await GetAllExclusions().ConfigureAwait(false);
                cachedExclusions = dbExclusions;
            }
        }

        /// <summary>
        /// The query is run inside the lock callback and the list it builds is captured into
        /// retval.
        /// </summary>
        private async Task<List<FileSyncTopicDirectoryExclusion>> GetAllExclusions()
        {
            var retval = new List<FileSyncTopicDirectoryExclusion>();
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = GetAllExclusionsQuery();
            }).ConfigureAwait(false);
            return retval;
        }

        private List<FileSyncTopicDirectoryExclusion> GetAllExclusionsQuery()
        {
            var retval = new List<FileSyncTopicDirectoryExclusion>();
            var dbinfo = _dataContext.FileSyncDBInfo;
            var SQLCommand = "SELECT filesynctopicid,filepath from filesynctopicdirectoryexclusions";
            using (System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(dbinfo.ConnectionString))
            {
                con.Open();
                using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(SQLCommand, con))
                {
                    using (System.Data.DataTable dt = new System.Data.DataTable())
                    {
                        using (var adapter = new SRSQLiteDataAdapter(command, null))
                        {
                            adapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (System.Data.DataRow row in dt.Rows)
                                {
                                    var filepath = row["filepath"].ToString();
                                    // The direct cast needs the provider to return filesynctopicid
                                    // as a Guid. Any other type throws and fails the whole load.
                                    var filesynctopicid = (Guid)row["filesynctopicid"];
                                    retval.Add(new FileSyncTopicDirectoryExclusion(filesynctopicid, filepath));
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
        /// Filters the cached rows by topic ID and returns a new list, so changes to the result do
        /// not touch the cache.
        /// </summary>
        public async Task<List<FileSyncTopicDirectoryExclusion>> GetExclusions(IFileSyncTopic fileSyncTopic)
        {
            await LoadCachedExclusions().ConfigureAwait(false);
            return cachedExclusions.Where(t => t.FileSyncTopicID == fileSyncTopic.FileSyncTopicID).ToList();
        }

        public async Task AddDirectoryExclusion(IFileSyncTopic fileSyncTopic, string filePath)
        {
            // Lowercasing uses the current culture, and the stored path, cache entry and later
            // comparisons all use this lowercased form.
            var filePathLower = filePath.ToLower();

            try
            {
                var dbinfo = _dataContext.FileSyncDBInfo;
                await SqliteDatabaseLocker.LockDatabaseAsync(() =>
                {
                    AddDirectoryExclusionQuery(fileSyncTopic, filePathLower);
                }).ConfigureAwait(false);
                // If the cache was still null, this load already includes the row just inserted,
                // which is why the check below is needed to avoid a second entry.
                await LoadCachedExclusions().ConfigureAwait(false);

                // only add it to the cache if it doesn't exist
                if (cachedExclusions.Where(t => t.FileSyncTopicID == fileSyncTopic.FileSyncTopicID && t.FilePath == filePathLower).ToList().Count == 0)
                {
                    cachedExclusions.Add(new FileSyncTopicDirectoryExclusion(fileSyncTopic.FileSyncTopicID, filePathLower));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        private void AddDirectoryExclusionQuery(IFileSyncTopic fileSyncTopic, string filePathLower)
        {
            var dbinfo = _dataContext.FileSyncDBInfo;
            // The composite primary key on (filesynctopicid, filepath) makes a repeated add a
            // silent no-op instead of an error.
            var SQLCommand = "INSERT OR IGNORE INTO filesynctopicdirectoryexclusions (filesynctopicid,filepath) VALUES (@filesynctopicid,@filepath);";
            using (System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(dbinfo.ConnectionString))
            {
                con.Open();
                using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(SQLCommand, con))
                {
                    command.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID);
                    command.Parameters.AddWithValue("@filepath", filePathLower);
                    command.ExecuteNonQuery();
                }
                con.Close();
            }

        }

        /// <summary>
        /// A path that was never excluded removes nothing from the table and nothing from the
        /// cache.
        /// </summary>
        public async Task RemoveDirectoryExclusion(IFileSyncTopic fileSyncTopic, string filePath)
        {
            var filePathLower = filePath.ToLower();

            try
            {
                await SqliteDatabaseLocker.LockDatabaseAsync(() =>
                {
                    RemoveDirectoryExclusionQuery(fileSyncTopic, filePathLower);
                }).ConfigureAwait(false);


                // If the cache was still null, the load reads the table after the DELETE, so the
                // loop below finds nothing to remove.
                await LoadCachedExclusions().ConfigureAwait(false);
                // ToList() copies the matches first, so Remove does not change the sequence being
                // enumerated.
                foreach (var t in cachedExclusions.Where(t => t.FileSyncTopicID == fileSyncTopic.FileSyncTopicID && t.FilePath == filePathLower).ToList())
                {
                    cachedExclusions.Remove(t);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        private void RemoveDirectoryExclusionQuery(IFileSyncTopic fileSyncTopic, string filePathLower)
        {
            var dbinfo = _dataContext.FileSyncDBInfo;
            var SQLCommand = "DELETE FROM filesynctopicdirectoryexclusions WHERE filesynctopicid=@filesynctopicid AND filepath=@filepath";
            using (System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(dbinfo.ConnectionString))
            {
                con.Open();
                using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(SQLCommand, con))
                {
                    command.Parameters.AddWithValue("@filesynctopicid", fileSyncTopic.FileSyncTopicID);
                    command.Parameters.AddWithValue("@filepath", filePathLower);
                    command.ExecuteNonQuery();
                }
                con.Close();
            }

        }

        /// <summary>
        /// Lowercases the path the same way as the add, so "C:\Data" and "c:\data" match the same
        /// stored row.
        /// </summary>
        public async Task<bool> IsExcluded(IFileSyncTopic fileSyncTopic, string filePath)
        {
            var filePathLower = filePath.ToLower();
            await LoadCachedExclusions().ConfigureAwait(false);
            return cachedExclusions.Any(t => t.FileSyncTopicID == fileSyncTopic.FileSyncTopicID && t.FilePath == filePathLower);
        }

        public async Task ClearAllDirectoryExclusions()
        {
            try
            {
                var dbinfo = _dataContext.FileSyncDBInfo;
                await SqliteDatabaseLocker.LockDatabaseAsync(() =>
                {
                    ClearAllDirectoryExclusionsQuery();
                }).ConfigureAwait(false);
                // The null check covers a cache that was never loaded. In that case the next read
                // loads the now-empty table.
                cachedExclusions?.Clear();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        private void ClearAllDirectoryExclusionsQuery()
        {
            var dbinfo = _dataContext.FileSyncDBInfo;
            var SQLCommand = "DELETE FROM filesynctopicdirectoryexclusions";
            using (System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(dbinfo.ConnectionString))
            {
                con.Open();
                using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(SQLCommand, con))
                {
                    command.ExecuteNonQuery();
                }
                con.Close();
            }

        }
    }

}
