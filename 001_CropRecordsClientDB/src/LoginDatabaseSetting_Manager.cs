/*
 * Finds the login database's settings row and returns it loaded as a LoginDatabaseSetting, or null
 * when the dbsettings table has no rows. The id query runs under the DatabaseLocker lock; the full
 * load happens afterwards through the LoginDatabaseSetting constructor, outside the lock.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public static class LoginDatabaseSetting_Manager
    {
        public static LoginDatabaseSetting GetDatabaseSettings(DBInfo LoginDBInfo)
        {
            LoginDatabaseSetting ret = null;
            Guid databasesettingsid = Guid.Empty;

            lock (typeof(DatabaseLocker))
            {
                // No WHERE or ORDER BY: with several rows, the one used is whichever SQLite
                // returns first.
                string query = "SELECT dbsettingid from dbsettings";
                using (SQLiteConnection cn = new SQLiteConnection(LoginDBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                    {
                        using (SQLiteWrapper.SRSQLiteDataAdapter da = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                databasesettingsid = (Guid)dt.Rows[0]["dbsettingid"];
                            }
                        }
                    }
                    cn.Close();
                }
            }

            // databasesettingsid stays Guid.Empty when no row was read, and then null is returned.
            if (databasesettingsid != Guid.Empty)
            {
                ret = new LoginDatabaseSetting(LoginDBInfo, databasesettingsid);
            }

            return ret;

        }
    }
}
