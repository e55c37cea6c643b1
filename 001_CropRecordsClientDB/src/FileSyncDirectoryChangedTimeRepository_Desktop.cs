/*
 * Tracks a time for each directory path, stored as ticks in filesyncdirectorychangedtimes, with an
 * optional in-memory write-behind cache. Calling Set with delaySaving true only records the time
 * in cachedRows, while delaySaving false writes straight to the table. SaveChanges later writes
 * every cached entry in one transaction and empties the cache. Reads prefer the cache and fall
 * back to the table, returning DateTime.MinValue for a path that was never stored.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsClientDB.Database;
using System.Data;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingletonAsInterfaces]
    /// <summary>
    /// a model which states when a directory has been changed and last checked by a client to see if it has changed
    /// </summary>
    public class FileSyncDirectoryChangedTimeRepository_Desktop : IFileSyncDirectoryChangedTimeRepository
    {
        CRDataContext _dataContext;
        /// <summary>
        /// Pending times keyed by directory path, using the default ordinal, case-sensitive string
        /// comparer. It holds only delayed writes, never rows read from the table.
        /// </summary>
        Dictionary<string, DateTime> cachedRows;
        public FileSyncDirectoryChangedTimeRepository_Desktop(CRDataContext dataContext)
        {
            _dataContext = dataContext;
            cachedRows = new Dictionary<string, DateTime>();
        }

        public async Task<DateTime> GetLastTimeDirectoryChecked(string directoryPath)
        {
            DateTime retval = DateTime.MinValue;
            try
            {
                // A cached path is answered without touching the database; a path read from the
                // table is not added to the cache.
                if (cachedRows.ContainsKey(directoryPath))
                {
                    retval = cachedRows[directoryPath];
                }
                else
                {
                    await SqliteDatabaseLocker.LockDatabaseAsync(() => {  retval = GetLastTimeDirectoryCheckedQuery(directoryPath); }).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return retval;
        }

        DateTime GetLastTimeDirectoryCheckedQuery(string directoryPath)
        {
            DateTime retval = DateTime.MinValue;
            var dbinfo1 = _dataContext.FileSyncDBInfo;
            string sqlstring = "SELECT * FROM filesyncdirectorychangedtimes WHERE directorypath=@directorypath";
            using (var cn = new System.Data.SQLite.SQLiteConnection(dbinfo1.ConnectionString))
            {
                cn.Open();
                using (var cmd = new System.Data.SQLite.SQLiteCommand(sqlstring, cn))
                {
                    cmd.Parameters.AddWithValue("@directorypath", directoryPath);
                    using (var adapter = new SRSQLiteDataAdapter(cmd))
                    {
                        var dt = new DataTable();
                        adapter.Fill(dt);

                        if (dt != null && dt.Rows.Count >0)
                        {
                            long changedTime = (long)dt.Rows[0]["changedtime"];
                            // The stored ticks are read back as UTC, whatever kind the saved
                            // DateTime had, because only Ticks is written.
                            retval = new DateTime(changedTime, DateTimeKind.Utc);
                        }
                    }
                }
                cn.Close();
            }
            return retval;
        }

        public async Task SetLastTimeDirectoryChecked(string directoryPath, DateTime lastCheckedTime, bool delaySaving)
        {
            try
            {
                // Example: Set("A", t1, true) then Set("A", t2, false) writes t2 to the table but
                // leaves t1 in cachedRows. Get("A") then returns t1, and SaveChanges overwrites t2
                // with t1.
                if (delaySaving)
                {
                    if (cachedRows.ContainsKey(directoryPath))
                    {
                        cachedRows[directoryPath] = lastCheckedTime;
                    }
                    else
                    {
                        // Add is reached only when the key is absent, so it cannot throw for a
                        // duplicate.
                        cachedRows.Add (directoryPath, lastCheckedTime);
                    }
                }
                else
                {
                    await SqliteDatabaseLocker.LockDatabaseAsync(() =>  SetLastTimeDirectoryCheckedQuery(directoryPath, lastCheckedTime)).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        void SetLastTimeDirectoryCheckedQuery(string directoryPath, DateTime lastCheckedTime)
        {
            long lastCheckedTicks = lastCheckedTime.Ticks;
            var dbinfo1 = _dataContext.FileSyncDBInfo;
            // INSERT OR REPLACE replaces an existing row only when directorypath is covered by a
            // uniqueness constraint. Otherwise each call adds a row, and the read returns
            // whichever matching row SQLite yields first.
            string sqlstring = "INSERT OR REPLACE INTO filesyncdirectorychangedtimes (directorypath,changedtime) VALUES (@directorypath,@changedtime)";
            using (var cn = new System.Data.SQLite.SQLiteConnection(dbinfo1.ConnectionString))
            {
                cn.Open();
                using (var cmd = new System.Data.SQLite.SQLiteCommand(sqlstring, cn))
                {
                    cmd.Parameters.AddWithValue("@directorypath", directoryPath);
                    cmd.Parameters.AddWithValue("@changedtime", lastCheckedTicks);

                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
        }

        /// <summary>
        /// Must be called to persist delayed entries; until then they exist only in this object.
        /// </summary>
        public async Task SaveChanges()
        {
            var dbinfo1 = _dataContext.FileSyncDBInfo;
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>  SaveChangesQuery()).ConfigureAwait(false);
            // Reached only after the transaction commits. If a write throws, the exception skips
            // this line and the entries stay cached for a later attempt.
            cachedRows.Clear();
        }

        void SaveChangesQuery()
        {
            using (var connection = new System.Data.SQLite.SQLiteConnection(_dataContext.FileSyncDBInfo.ConnectionString))
            {
                connection.Open();
                // All cached entries are written in one transaction. If any INSERT throws, the
                // transaction is disposed without Commit and the earlier inserts of this batch are
                // rolled back.
                using (var transaction = connection.BeginTransaction())
                {
                    foreach (var directoryAndTime in cachedRows.Keys)
                    {
                        DateTime checkedTime = cachedRows[directoryAndTime];

                        using (var cmd = new System.Data.SQLite.SQLiteCommand("INSERT OR REPLACE INTO filesyncdirectorychangedtimes (directorypath,changedtime) VALUES (@directorypath,@changedtime)", connection))
                        {
                            cmd.Parameters.AddWithValue("@directorypath", directoryAndTime);
                            cmd.Parameters.AddWithValue("@changedtime", checkedTime.Ticks);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
        }
    }
}
