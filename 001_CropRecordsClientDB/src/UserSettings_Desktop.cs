/*
 * Keeps one user's settings data and verifier strings as one row of the SQLite usersettings table,
 * keyed by userid. Load always sets UserID, even when no row is found, and records whether a row
 * exists in ExistsInDatabase. That lets Save look for the row and then update it or insert it.
 * Each database call opens its own connection under the shared DatabaseLocker lock. Delete removes
 * the row completely rather than flagging it.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Sync.UserSettings;
using System;
using System.Data;
using System.Data.SQLite;
using System.Net.Http;
using System.Net.Http.Headers;

namespace CropRecordsClientDB
{
    public class UserSettings_Desktop : IUserSettings_Desktop
    {
        private readonly DBInfo _userDbInfo;

        public bool ExistsInDatabase { get; set; }
        public Guid UserID { get; set; } = Guid.Empty;
        public string UserSettingsData { get; set; } = "";
        public string UserSettingsVerifier { get; set; } = "";

        public UserSettings_Desktop(DBInfo userDbInfo)
        {
            _userDbInfo = userDbInfo;
        }
        /// <summary>
        /// Loads right away; afterwards ExistsInDatabase tells the caller whether a row was found.
        /// </summary>
        public UserSettings_Desktop(DBInfo userDbInfo, Guid userID)
        {
            _userDbInfo = userDbInfo;
            Load(userID);
        }

        public bool Load(Guid userID)
        {
            // UserID is set before the query so that a missed load still leaves the object keyed
            // for a later insert.
            UserID = userID;
            ExistsInDatabase = false;

            bool loaded = false;
            if (userID != Guid.Empty)
            {
                string sql = "SELECT * FROM usersettings WHERE userid=@userid";
                lock (typeof(DatabaseLocker))
                {
                    using (var conn = new SQLiteConnection(_userDbInfo.ConnectionString))
                    {
                        conn.Open();
                        using (var comm = new SQLiteCommand(sql, conn))
                        {
                            comm.Parameters.AddWithValue("@userid", userID);
                            using (var da = new SRSQLiteDataAdapter(comm, null))
                            {
                                DataTable recordTable = new DataTable();
                                da.Fill(recordTable);
                                if (recordTable != null && recordTable.Rows.Count > 0)
                                {
                                    DataRow recordRow = recordTable.Rows[0];

                                    // This relies on the GUID column type given in
                                    // UserSettings_Desktop_DB, so the value comes back as a Guid
                                    // and the cast succeeds.
                                    UserID = (Guid)recordRow["userid"];
                                    UserSettingsData = recordRow["usersettingsdata"].ToString();
                                    UserSettingsVerifier = recordRow["usersettingsverifier"].ToString();

                                    ExistsInDatabase = true;
                                    loaded = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }

            if (!loaded)
            {
                // Only the two strings are reset; UserID keeps the requested ID.
                Clear();
            }

            return loaded;
        }
        private void Clear()
        {
            UserSettingsData = "";
            UserSettingsVerifier = "";
        }

        public void Save()
        {
            // An object without an ID is never written, and the call does nothing.
            if (UserID == Guid.Empty) { return; }


            // first search to see if already saved.
            bool alreadyExsits = false;

            string sql = "SELECT userid FROM usersettings WHERE userid=@userid";
            // The existence check and the write take the lock separately, so the row can change
            // between them.
            lock (typeof(DatabaseLocker))
            {

                using (var conn = new SQLiteConnection(_userDbInfo.ConnectionString))
                {
                    using (var comm = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        comm.Parameters.AddWithValue("@userid", UserID);
                        using (var da = new SRSQLiteDataAdapter(comm, null))
                        {
                            DataTable recordTable = new DataTable();
                            da.Fill(recordTable);

                            if (recordTable != null && recordTable.Rows.Count > 0)
                            {
                                alreadyExsits = true;
                            }
                        }
                    }
                    conn.Close();
                }
            }


            // Finding the row means UPDATE; not finding it means INSERT, which would fail on the
            // primary key if another writer had added the row in the meantime.
            if (alreadyExsits)
            {
                UpdateSaved();
            }
            else
            {
                InsertNew();
            }
        }

        private void UpdateSaved()
        {

            string sql = "update usersettings SET usersettingsdata=@usersettingsdata,usersettingsverifier=@usersettingsverifier  WHERE userid=@userid";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(_userDbInfo.ConnectionString))
                {
                    conn.Open();
                    using (var comm = new SQLiteCommand(sql, conn))
                    {
                        comm.Parameters.AddWithValue("@userid", UserID);
                        comm.Parameters.AddWithValue("@usersettingsdata", UserSettingsData);
                        comm.Parameters.AddWithValue("@usersettingsverifier", UserSettingsVerifier);
                        comm.ExecuteNonQuery();
                    }
                    conn.Close();
                }
            }
            // Set after the lock is released and only if ExecuteNonQuery did not throw.
            ExistsInDatabase = true;
        }

        private void InsertNew()
        {
            string sql = "insert into usersettings(userid,usersettingsdata,usersettingsverifier) VALUES(@userid,@usersettingsdata,@usersettingsverifier)";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(_userDbInfo.ConnectionString))
                {
                    conn.Open();
                    using (var comm = new SQLiteCommand(sql, conn))
                    {

                        comm.Parameters.AddWithValue("@userid", UserID);
                        comm.Parameters.AddWithValue("@usersettingsdata", UserSettingsData);
                        comm.Parameters.AddWithValue("@usersettingsverifier", UserSettingsVerifier);
                        comm.ExecuteNonQuery();
                    }
                    conn.Close();
                }
            }
            ExistsInDatabase = true;
        }

        /// <summary>
        /// Deletes by the current UserID; on Guid.Empty no row matches and nothing is removed.
        /// </summary>
        public void Delete()
        {
            string sql = "DELETE FROM usersettings WHERE userid=@userid";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(_userDbInfo.ConnectionString))
                {
                    using (var comm = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        comm.Parameters.AddWithValue("@userid", UserID);
                        comm.ExecuteNonQuery();
                    }
                    conn.Close();
                }
            }
            ExistsInDatabase = false;
        }
    }
}
