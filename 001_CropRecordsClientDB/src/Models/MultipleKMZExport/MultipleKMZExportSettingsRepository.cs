/*
 * Reads and writes four export settings (UTM zone, source directory, destination directory and
 * auto-update destination), each stored as a column of the single multiplekmzexportsettings row
 * whose id is 1. Every getter and setter opens its own SQLite connection from the context's
 * current connection string, runs one statement and closes it. Each one holds a lock on
 * typeof(DatabaseLocker) throughout, so it is serialized with any other code that locks the same
 * type. Getters fall back to 0 or "" when the row is absent. Setters only UPDATE, so with no row 1
 * a write changes nothing and raises no error.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using CropRecordsClientDB.Models;


namespace CropRecordsClientDB.Models.MultipleKMZExport
{
    public class MultipleKMZExportSettingsRepository
    {
        /// <summary>
        /// The context is kept instead of a connection string, so each access reads
        /// UserDBInfo.ConnectionString afresh and follows a change of user database.
        /// </summary>
        CRDataContext ControlContext;
        public MultipleKMZExportSettingsRepository(CRDataContext dataContext)
        {
            ControlContext = dataContext;
        }


        public long UTMZone
        {
            get
            {
                long result = 0;
                // The lock is on the shared Type object, so it also excludes other instances of
                // this class and any other code locking typeof(DatabaseLocker).
                lock(typeof(DatabaseLocker))
                {


                    string commandText = "SELECT utmzone FROM multiplekmzexportsettings WHERE multiplekmzexportsettingid=1";


                    // A new connection for each access means none is held between calls; the cost
                    // is an open and a close for every property read or write.
                    using (SQLiteConnection conn = new SQLiteConnection(ControlContext.UserDBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command))
                            {
                                DataTable dtCrops = new DataTable();
                                // Fill loads every matching row into a fresh DataTable; only the
                                // first row is read below.
                                adapter.Fill(dtCrops);

                                if (dtCrops != null && dtCrops.Rows.Count > 0)
                                {
                                    // SQLite returns an INTEGER as a boxed long, so the direct
                                    // unboxing works. A NULL utmzone comes back as DBNull, and
                                    // this cast then throws InvalidCastException.
                                    result = (long)dtCrops.Rows[0]["utmzone"];
                                }
                            }
                        }
                        conn.Close();
                    }
                }
                return result;
            }
            set
            {
                lock (typeof(DatabaseLocker))
                {
                    // Writers take the same lock as readers, so among threads that use it, one
                    // property access finishes before the next begins.
                    string commandText = "UPDATE multiplekmzexportsettings SET utmzone=@utmzone WHERE multiplekmzexportsettingid=1";


                    using (SQLiteConnection conn = new SQLiteConnection(ControlContext.UserDBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                        {
                            command.Parameters.AddWithValue("@utmzone", value);

                            // The affected-row count from ExecuteNonQuery is ignored, so the
                            // caller never learns that row 1 is missing.
                            command.ExecuteNonQuery();
                        }
                        conn.Close();
                    }
                }
            }
        }

        public string SourceDirectory
        {
            get
            {
                string result = "";
                lock (typeof(DatabaseLocker))
                {


                    string commandText = "SELECT sourcedirectory FROM multiplekmzexportsettings WHERE multiplekmzexportsettingid=1";


                    using (SQLiteConnection conn = new SQLiteConnection(ControlContext.UserDBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command))
                            {
                                DataTable dtCrops = new DataTable();
                                adapter.Fill(dtCrops);

                                if (dtCrops != null && dtCrops.Rows.Count > 0)
                                {
                                    // Unlike UTMZone, a NULL column does not throw here:
                                    // DBNull.ToString() yields "", the same result as a missing
                                    // row.
                                    result = dtCrops.Rows[0]["sourcedirectory"].ToString();
                                }
                            }
                        }
                        conn.Close();
                    }
                }
                return result;
            }
            set
            {
                lock (typeof(DatabaseLocker))
                {
                    string commandText = "UPDATE multiplekmzexportsettings SET sourcedirectory=@sourcedirectory WHERE multiplekmzexportsettingid=1";


                    using (SQLiteConnection conn = new SQLiteConnection(ControlContext.UserDBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                        {
                            // Binding the path as a parameter lets it hold quotes or other
                            // characters without changing the SQL text.
                            command.Parameters.AddWithValue("@sourcedirectory", value);

                            command.ExecuteNonQuery();
                        }
                        conn.Close();
                    }
                }
            }
        }

        public string DestinationDirectory
        {
            get
            {
                // Starts as "", which is what callers see when the row is absent or the column is
                // NULL.
                string result = "";
                lock (typeof(DatabaseLocker))
                {


                    string commandText = "SELECT destinationdirectory FROM multiplekmzexportsettings WHERE multiplekmzexportsettingid=1";


                    using (SQLiteConnection conn = new SQLiteConnection(ControlContext.UserDBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command))
                            {
                                DataTable dtCrops = new DataTable();
                                adapter.Fill(dtCrops);

                                if (dtCrops != null && dtCrops.Rows.Count > 0)
                                {
                                    result = dtCrops.Rows[0]["destinationdirectory"].ToString();
                                }
                            }
                        }
                        conn.Close();
                    }
                }
                return result;
            }
            set
            {
                lock (typeof(DatabaseLocker))
                {
                    // Only the destinationdirectory column of row 1 changes; the other settings
                    // stay as stored.
                    string commandText = "UPDATE multiplekmzexportsettings SET destinationdirectory=@destinationdirectory WHERE multiplekmzexportsettingid=1";


                    using (SQLiteConnection conn = new SQLiteConnection(ControlContext.UserDBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                        {
                            command.Parameters.AddWithValue("@destinationdirectory", value);

                            command.ExecuteNonQuery();
                        }
                        conn.Close();
                    }
                }
            }
        }

        public string AutoUpdateDestination
        {
            get
            {
                string result = "";
                lock (typeof(DatabaseLocker))
                {


                    // The value is stored and returned as text, like the directories, and this
                    // class does not interpret it.
                    string commandText = "SELECT autoupdatedestination FROM multiplekmzexportsettings WHERE multiplekmzexportsettingid=1";


                    using (SQLiteConnection conn = new SQLiteConnection(ControlContext.UserDBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command))
                            {
                                DataTable dtCrops = new DataTable();
                                adapter.Fill(dtCrops);

                                if (dtCrops != null && dtCrops.Rows.Count > 0)
                                {
                                    // ToString turns any stored value into text, so a non-text
                                    // value in the column still reads as its string form.
                                    result = dtCrops.Rows[0]["autoupdatedestination"].ToString();
                                }
                            }
                        }
                        conn.Close();
                    }
                }
                return result;
            }
            set
            {
                lock (typeof(DatabaseLocker))
                {
                    string commandText = "UPDATE multiplekmzexportsettings SET autoupdatedestination=@autoupdatedestination WHERE multiplekmzexportsettingid=1";


                    using (SQLiteConnection conn = new SQLiteConnection(ControlContext.UserDBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                        {
                            // Each setter call is its own short connection and statement, so
                            // setting several properties in a row makes separate writes with no
                            // transaction around them.
                            command.Parameters.AddWithValue("@autoupdatedestination", value);

                            command.ExecuteNonQuery();
                        }
                        conn.Close();
                    }
                }
            }
        }




    }
}
