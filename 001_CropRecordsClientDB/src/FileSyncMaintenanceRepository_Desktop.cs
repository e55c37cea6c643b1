/*
 * Keeps named string maintenance flags in the filesyncmaintenanceflags table of the file-sync
 * database. A caller can check whether a flag is present, add one, remove one, or remove them all.
 * Each public async method wraps a private synchronous query in
 * SqliteDatabaseLocker.LockDatabaseAsync. Each query opens a fresh connection from
 * DataContext.FileSyncDBInfo on every call, and no state beyond the data context is kept between
 * calls.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB.Database;
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
	/// <summary>
	/// FileSyncMaintenanceRepository
	/// </summary>
	[SRDISingletonAsInterfaces]
	public class FileSyncMaintenanceRepository_Desktop : IFileSyncMaintenanceRepository
	{
        /// <summary>
        /// Each query reads its FileSyncDBInfo anew rather than caching it here.
        /// </summary>
        private CRDataContext DataContext;

        public FileSyncMaintenanceRepository_Desktop(CRDataContext dataContext)
        {
            DataContext = dataContext;
        }

        /// <summary>
        /// Check if a flag exists
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<bool> MaintenanceFlagExists(string flag)
        {
            // Stays false unless the locked query sets it, so a flag is reported only when at
            // least one row matches.
            bool retval = false;
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                retval = MaintenanceFlagExistsQuery(flag);
            }).ConfigureAwait(false);
            return retval;
        }

        private bool MaintenanceFlagExistsQuery(string flag)
        {
            bool retval = false;
            DBInfo fileSyncDBInfo = DataContext.FileSyncDBInfo;
            
            // The flag is bound as a parameter, so quotes or other SQL characters in it are
            // compared as plain text. Any number of matching rows gives the same true result.
            string sql = "SELECT * from filesyncmaintenanceflags where filesyncmaintenanceflag=@filesyncmaintenanceflag";
            using (SQLiteConnection cn = new SQLiteConnection(fileSyncDBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    cmd.Parameters.AddWithValue("@filesyncmaintenanceflag", flag);
                    using (DataTable dt = new DataTable())
                    {
                        using (SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(cmd))
                        {
                            dataAdapter.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                retval = true;
                            }
                        }
                    }
                }

                cn.Close();
            }


            return retval;
        }

        /// <summary>
        /// Add a flag
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task AddMaintenanceFlag(string flag)
        {
            // Returns once the locked insert finishes; nothing tells the caller whether a row was
            // actually added.
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                AddMaintenanceFlagQuery(flag);
            }).ConfigureAwait(false);
        }

        private void AddMaintenanceFlagQuery(string flag)
        {
            DBInfo fileSyncDBInfo = DataContext.FileSyncDBInfo;
            // OR IGNORE makes SQLite skip the row instead of raising an error when the row would
            // break a constraint, such as a unique key on the flag column. In that case adding an
            // existing flag does nothing and reports nothing.
            string sql = "INSERT OR IGNORE INTO filesyncmaintenanceflags(filesyncmaintenanceflag) VALUES (@filesyncmaintenanceflag);";
            using (SQLiteConnection cn = new SQLiteConnection(fileSyncDBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    cmd.Parameters.AddWithValue("@filesyncmaintenanceflag", flag);
                    cmd.ExecuteNonQuery();
                }

                cn.Close();
            }
        }

        /// <summary>
        /// Remove a flag
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task RemoveMaintenanceFlag(string flag)
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                RemoveMaintenanceFlagQuery(flag);
            }).ConfigureAwait(false);
        }

        private void RemoveMaintenanceFlagQuery(string flag)
        {
            DBInfo fileSyncDBInfo = DataContext.FileSyncDBInfo;
            // Removes every row with this flag; a flag that is not present deletes nothing and
            // raises no error.
            string sql = "DELETE FROM filesyncmaintenanceflags WHERE filesyncmaintenanceflag=@filesyncmaintenanceflag;";
            using (SQLiteConnection cn = new SQLiteConnection(fileSyncDBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    cmd.Parameters.AddWithValue("@filesyncmaintenanceflag", flag);
                    cmd.ExecuteNonQuery();
                }

                cn.Close();
            }
        }

        /// <summary>
        /// Remove all flags
        /// </summary>
        /// <returns></returns>
        public async System.Threading.Tasks.Task RemoveAllMaintenanceFlags()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                RemoveAllMaintenanceFlagsQuery();
            }).ConfigureAwait(false);
        }

        private void RemoveAllMaintenanceFlagsQuery()
        {
            DBInfo fileSyncDBInfo = DataContext.FileSyncDBInfo;
            // With no WHERE clause, every flag row is deleted; callers that want one flag gone use
            // RemoveMaintenanceFlag.
            string sql = "DELETE FROM filesyncmaintenanceflags;";
            using (SQLiteConnection cn = new SQLiteConnection(fileSyncDBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    cmd.ExecuteNonQuery();

                }

                cn.Close();
            }
        }
    }
}
