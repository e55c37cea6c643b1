/*
 * Reads and writes two tick counters, getconversationsticks and getpoststicks, stored in row 1 of
 * the messagingsettings table in the user database. Each accessor opens its own SQLiteConnection
 * and runs one statement while holding a lock on typeof(DatabaseLocker). It therefore waits on any
 * code in the process that locks the same Type object. Row 1 must already exist, which the seed
 * insert in MessagingSettings_DB provides; without it, reads return 0 and writes change nothing.
 */
using CropRecordsClientDB.Database;
using CropRecordsClientDB.Models.Login;
using CropRecordsClientDB.Models.Messaging;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Messaging;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB.Models.Messaging
{
    public class MessagingSettingsRepository : IMessagingSettingsRepository
    {
        /// <summary>
        /// Every accessor opens its UserDBInfo connection string.
        /// </summary>
        CRDataContext dataContext;
        public MessagingSettingsRepository(CRDataContext dataContext)
        {
            this.dataContext = dataContext;
        }

        public long ConversationsTicks
        {
            get
            {
                long retval = 0;
                lock (typeof(DatabaseLocker))
                {
                    string query = @"SELECT getconversationsticks FROM messagingsettings WHERE messagingsettingid=1";
                    using (SQLiteConnection cn = new SQLiteConnection(dataContext.UserDBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                        {
                            using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd))
                            {
                                DataTable dt = new DataTable();
                                dataAdapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    // The unboxing cast succeeds only if the adapter yields a
                                    // boxed long; a NULL in the column would arrive as DBNull and
                                    // throw InvalidCastException.
                                    retval = (long)dr["getconversationsticks"];
                                }
                            }
                        }
                        cn.Close();
                    }
                }
                return retval;
            }
            set
            {
                // This is a synchronous Monitor lock, so the calling thread blocks rather than
                // awaiting as the file-sync repositories do with SqliteDatabaseLocker.
                lock (typeof(DatabaseLocker))
                {
                    // If row 1 is missing, the UPDATE affects zero rows and raises no error, so
                    // the value is lost without notice.
                    string query = @"UPDATE messagingsettings SET getconversationsticks=@getconversationsticks WHERE messagingsettingid=1";
                    using (SQLiteConnection cn = new SQLiteConnection(dataContext.UserDBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                        {
                            cmd.Parameters.AddWithValue("@getconversationsticks", value);
                            cmd.ExecuteNonQuery();
                        }
                        cn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Works like ConversationsTicks against the getpoststicks column of the same row.
        /// </summary>
        public long PostsTicks
        {
            get
            {
                long retval = 0;
                lock (typeof(DatabaseLocker))
                {
                    string query = @"SELECT getpoststicks FROM messagingsettings WHERE messagingsettingid=1";
                    using (SQLiteConnection cn = new SQLiteConnection(dataContext.UserDBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                        {
                            using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd))
                            {
                                DataTable dt = new DataTable();
                                dataAdapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    // Same unboxing rule as the conversations read: the column
                                    // must come back as a long.
                                    retval = (long)dr["getpoststicks"];
                                }
                            }
                        }
                        cn.Close();
                    }
                }
                return retval;
            }
            set
            {
                lock (typeof(DatabaseLocker))
                {
                    string query = @"UPDATE messagingsettings SET getpoststicks=@getpoststicks WHERE messagingsettingid=1";
                    using (SQLiteConnection cn = new SQLiteConnection(dataContext.UserDBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                        {
                            // AddWithValue with a long binds the tick count as a 64-bit integer
                            // parameter.
                            cmd.Parameters.AddWithValue("@getpoststicks", value);
                            cmd.ExecuteNonQuery();
                        }
                        cn.Close();
                    }
                }
            }
        }
    }
}
