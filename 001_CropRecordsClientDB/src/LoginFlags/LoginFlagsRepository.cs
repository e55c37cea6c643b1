/*
 * Stores named login flags as rows in the loginflags table of the login database, and lets callers
 * check for a flag, add one or remove one. A flag counts as set only when its row is present. Each
 * call opens and closes its own SQLite connection from the DBInfo passed to the constructor. Each
 * call also runs inside a lock on the DatabaseLocker type, so within the process these calls wait
 * on any other code that takes that same lock.
 */
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using Newtonsoft.Json;

namespace CropRecordsClientDB.LoginFlags
{
    public class LoginFlagsRepository : CropRecordsPCL.Models.ILoginFlagsRepository
    {
        /// <summary>
        /// Flag names meant to be passed as the flag argument of the methods below.
        /// </summary>
        public const string UseEntraLoginFlag = "UseEntraLogin";
        public const string UseJalmeDorLoginFlag = "UseJalmeDorLogin";
        
        /// <summary>
        /// Connection target for every call. A null DBInfo only fails when a method first reads its
        /// ConnectionString.
        /// </summary>
        private DBInfo _loginDBInfo = null;
        /// <summary>
        /// JsonIgnore keeps the timing logger out of any JSON serialization of this repository.
        /// </summary>
        [JsonIgnore]
        public ISRSQLiteTimingLogger TimingLogger = SQLLiteTimingLoggerFactory.GetTimingLogger();

        public LoginFlagsRepository(DBInfo loginDBInfo)
        {
            this._loginDBInfo = loginDBInfo;
        }

        /// <summary>
        /// Fills a DataTable through the timing adapter and returns true when at least one row
        /// matches. An unknown flag gives false.
        /// </summary>
        public bool FlagExists(string flag)
        {
            bool result = false;
            lock (typeof(DatabaseLocker))
            {
                string strSQL = "SELECT * FROM loginflags WHERE flag=@flag";

                using (SQLiteConnection DBConnection = new SQLiteConnection(_loginDBInfo.ConnectionString))
                {
                    DBConnection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(strSQL, DBConnection))
                    {
                        cmd.Parameters.AddWithValue("@flag", flag);

                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                        {
                            DataTable dt = new DataTable();

                            da.Fill(dt);

                            result = dt.Rows.Count > 0;
                        }
                    }
                    DBConnection.Close();
                }
            }
            return result;
        }

        public void AddFlag(string flag)
        {
            lock (typeof(DatabaseLocker))
            {
                // The upsert clause makes a repeated add a no-op. SQLite accepts ON CONFLICT(flag)
                // only when flag has a primary key or unique constraint.
                string strSQL = "INSERT INTO loginflags (flag) VALUES (@flag) " +
                    "ON CONFLICT(flag) DO NOTHING;";

                using (SQLiteConnection DBConnection = new SQLiteConnection(_loginDBInfo.ConnectionString))
                {
                    DBConnection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(strSQL, DBConnection))
                    {
                        cmd.Parameters.AddWithValue("@flag", flag);
                        cmd.ExecuteNonQuery();
                    }
                    DBConnection.Close();
                }                
            }
        }

        public void RemoveFlag(string flag)
        {
            lock (typeof(DatabaseLocker))
            {
                // Removing a flag that is absent deletes no rows and raises no error.
                string strSQL = "delete from loginflags WHERE flag=@flag";

                using (SQLiteConnection DBConnection = new SQLiteConnection(_loginDBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(strSQL, DBConnection))
                    {
                        DBConnection.Open();
                        cmd.Parameters.AddWithValue("@flag", flag);
                        cmd.ExecuteNonQuery();
                    }
                    DBConnection.Close();
                }                
            }
        }
    }
}
