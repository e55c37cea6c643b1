/*
 * Keeps a list of file paths in the filesyncdetectedchanges table. One method records a path, one
 * deletes it, and one returns every stored path. Each public method wraps a private query in
 * SqliteDatabaseLocker.LockDatabaseAsync and opens a new connection from the DBInfo it is given,
 * so the class holds no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsClientDB.Database;
using System.Data;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public static class FileSyncDetectedChanges_Manager
    {

        public static async Task AddDetectedChange(DBInfo fileSyncDBInfo, string filePath)
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() => AddDetectedChangeQuery(fileSyncDBInfo, filePath)).ConfigureAwait(false);
        }
        static void AddDetectedChangeQuery(DBInfo filesyncdbinfo, string filePath)
        {
            // INSERT OR REPLACE only replaces a row when the new row would break a uniqueness
            // constraint on the table; otherwise it adds a row. Whether a repeated path gives one
            // row or two therefore depends on the table's schema.
            string sqlstring = "INSERT OR REPLACE INTO filesyncdetectedchanges(filepath) VALUES(@filepath)";
            using (var cn = new System.Data.SQLite.SQLiteConnection(filesyncdbinfo.ConnectionString))
            {
                cn.Open();
                using (var cmd = new System.Data.SQLite.SQLiteCommand(sqlstring, cn))
                {
                    cmd.Parameters.AddWithValue("@filepath", filePath);

                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
        }

        public static async Task RemoveDetectedChange(DBInfo fileSyncDBInfo, string filePath)
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() => RemoveDetectedChangeQuery(fileSyncDBInfo, filePath)).ConfigureAwait(false);
        }
        static void RemoveDetectedChangeQuery(DBInfo fileSyncDBInfo, string filePath)
        {
            // Removes every row with exactly this path; a path that is not stored matches zero
            // rows and raises no error.
            string sqlcommand = "DELETE FROM filesyncdetectedchanges WHERE filepath=@filepath";
            using (var cn = new System.Data.SQLite.SQLiteConnection(fileSyncDBInfo.ConnectionString))
            {
                using (var cmd = new System.Data.SQLite.SQLiteCommand(sqlcommand, cn))
                {
                    cn.Open();
                    cmd.Parameters.AddWithValue("@filepath", filePath);
                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
        }

        /// <summary>
        /// Returns an empty list, not null, when the table has no rows.
        /// </summary>
        public static async Task<List<string>> GetDetectedChanges(DBInfo filesyncdbinfo)
        {
            List<string> retval = new List<string>();
            await SqliteDatabaseLocker.LockDatabaseAsync(() => { retval = GetDetectedChangesQuery(filesyncdbinfo); }).ConfigureAwait(false);
            return retval;
        }
        private  static List<string> GetDetectedChangesQuery(DBInfo filesyncdbinfo)
        {
            List<string> retval = new List<string>();
            // There is no ORDER BY, so the paths come back in whatever order SQLite returns them.
            string sqlstring = "SELECT filepath FROM filesyncdetectedchanges";
            using (var cn = new System.Data.SQLite.SQLiteConnection(filesyncdbinfo.ConnectionString))
            {
                cn.Open();
                using (var cmd = new System.Data.SQLite.SQLiteCommand(sqlstring, cn))
                {
                    using (var adapter = new SRSQLiteDataAdapter(cmd))
                    {
                        var dt = new DataTable();
                        adapter.Fill(dt);

                        // Each row's value is passed through ToString, so a non-text column value
                        // is returned in its string form.
                        if (dt != null)
                        {
                            foreach (DataRow dr1 in dt.Rows)
                            {
                                var filepath = dr1["filepath"].ToString();
                                retval.Add(filepath);
                            }
                        }
                    }
                }
                cn.Close();
            }
            return (retval);
        }

    }
}
