/*
 * Extension methods on FileSyncDB that read the single settings row and the single saved-status
 * row from the file-sync database. Each public method runs a private query under
 * SqliteDatabaseLocker.LockDatabaseAsync. That query opens a connection from the DBInfo, fills a
 * DataTable and passes the first row to the matching _Desktop object's LoadFromDataRow. Either
 * method returns null when the table is empty or its first row has an empty ID.
 */
using System;
using System.Threading.Tasks;
using CropRecordsClientDB.Database;
using System.Data;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public static class FileSyncDB_Manager
    {
        /// <summary>
        /// Called as fileSyncDB.FileSyncSettings(); the result can be null, so callers must check
        /// it before use.
        /// </summary>
        public static async Task<FileSyncSetting_Desktop> FileSyncSettings(this FileSyncDB fileSyncDB)
        {
            FileSyncSetting_Desktop retval = null;
            await SqliteDatabaseLocker.LockDatabaseAsync(() => { retval = FileSyncSettingsQuery(fileSyncDB.dbinfo); }).ConfigureAwait(false);
            return retval;
        }

        private static FileSyncSetting_Desktop FileSyncSettingsQuery(DBInfo dbinfo)
        {

            FileSyncSetting_Desktop retval = null;
            // Only the first returned row is used. There is no ORDER BY, so when the table holds
            // several rows SQLite decides which comes first.
            string sqlstring = "SELECT * from filesyncsettings";
            using (var cn = new System.Data.SQLite.SQLiteConnection(dbinfo.ConnectionString))
            {
                cn.Open();
                using (var cmd = new System.Data.SQLite.SQLiteCommand(sqlstring, cn))
                {
                    using (var dt = new System.Data.DataTable())
                    {
                        using (var adapter = new SRSQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                System.Data.DataRow dr1 = dt.Rows[0];
                                // An empty ID makes the row count as absent. A DBNull or non-Guid
                                // value here makes the cast throw InvalidCastException.
                                if ((Guid)dr1["filesyncsettingid"] != System.Guid.Empty)
                                {
                                    FileSyncSetting_Desktop newfilesyncsetting = new FileSyncSetting_Desktop(dbinfo);
                                    newfilesyncsetting.LoadFromDataRow(dr1);
                                    retval = newfilesyncsetting;
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            return (retval);
        }

        public static async Task<FileSyncSavedStatus_Desktop> FileSyncStatus(this FileSyncDB fileSyncDB)
        {
            FileSyncSavedStatus_Desktop retval = null;
            // The lambda calls the private FileSyncStatus(DBInfo) overload, which is chosen
            // because fileSyncDB.dbinfo is passed as the argument, not a FileSyncDB.
            await SqliteDatabaseLocker.LockDatabaseAsync(() => { retval = FileSyncStatus(fileSyncDB.dbinfo); }).ConfigureAwait(false);
            return retval;
        }

        private static FileSyncSavedStatus_Desktop FileSyncStatus(DBInfo dbinfo)
        {

            FileSyncSavedStatus_Desktop retval = null;
            string sqlstring = "SELECT * FROM filesyncsavedstatus";
            using (var cn = new System.Data.SQLite.SQLiteConnection(dbinfo.ConnectionString))
            {
                cn.Open();
                using (var cmd = new System.Data.SQLite.SQLiteCommand(sqlstring, cn))
                {
                    using (var dt = new System.Data.DataTable())
                    {
                        using (var adapter = new SRSQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                DataRow dr1 = dt.Rows[0];
                                // The same rule as the settings query applies: a first row with an
                                // empty filesyncsavedstatusid yields null, not an object.
                                if ((Guid)dr1["filesyncsavedstatusid"] != System.Guid.Empty)
                                {
                                    FileSyncSavedStatus_Desktop newSavedStatus = new FileSyncSavedStatus_Desktop(dbinfo);
                                    newSavedStatus.LoadFromDataRow(dr1);
                                    retval = newSavedStatus;
                                }
                            }
                        }
                    }

                    cn.Close();
                }
            }
            return (retval);
        }




    }
}
