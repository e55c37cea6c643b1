/*
 * Maps one row of the dbsettings table in the login database, holding its id, EULA flag and server
 * name. Load reads the row by id and resets the object through Clear when the id is empty or no
 * row matches. Save assigns a new id if needed, then checks for the row and either updates or
 * inserts it, and Delete removes the row and clears the object. ExistsInDatabase reflects whether
 * the last load found the row or a save wrote it.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class LoginDatabaseSetting
    {
        /// <summary>
        /// Guid.Empty means the object has no row yet; Save replaces it with a new Guid.
        /// </summary>
        private Guid _LoginDatabaseSettingID = Guid.Empty;
        /// <summary>
        /// Supplies the connection string for every query; the constructors replace this default
        /// with the caller's DBInfo.
        /// </summary>
        private DBInfo _logindbinfo = new DBInfo();
        private bool _ShowedEULA;
        private bool _ExistsInDatabase = false;
        private string _ServerName = "";

        public Guid LoginDatabaseSettingID
        {
            get
            {
                return _LoginDatabaseSettingID;
            }
            set
            {
                _LoginDatabaseSettingID = value;
            }
        }
        public bool ExistsInDatabase
        {
            get
            {
                return _ExistsInDatabase;
            }
            set
            {
                _ExistsInDatabase = value;
            }
        }

        /// <summary>
        /// Reads and writes the ConnectionString of the held DBInfo rather than a separate field.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return _logindbinfo.ConnectionString;
            }
            set
            {
                _logindbinfo.ConnectionString = value;
            }
        }

        public DBInfo LoginDBInfo
        {
            get
            {
                return _logindbinfo;
            }
            set
            {
                _logindbinfo = value;
            }
        }

        public bool ShowedEULA
        {
            get
            {
                return _ShowedEULA;
            }
            set
            {
                _ShowedEULA = value;
            }
        }

        public string ServerName
        {
            get { return _ServerName; }
            set { _ServerName = value; }
        }

        /// <summary>
        /// Creates an unsaved setting without touching the database; the first Save inserts a row
        /// under a new id.
        /// </summary>
        public LoginDatabaseSetting(DBInfo loginDBInfo)
        {
            _logindbinfo = loginDBInfo;
        }

        /// <summary>
        /// Loads at once; if the row is missing, the id is reset to Guid.Empty rather than kept.
        /// </summary>
        public LoginDatabaseSetting(DBInfo loginDBInfo, Guid LoginDatabaseSettingID)
        {
            _logindbinfo = loginDBInfo;
            Load(LoginDatabaseSettingID);
        }

        /// <summary>
        /// Re-reads the current id; after a failed load that id is already Empty, so this returns
        /// false.
        /// </summary>
        public bool Reload()
        {
            return Load(_LoginDatabaseSettingID);
        }

        /// <summary>
        /// Assigns the requested id before querying, and the failure path then clears it again.
        /// Example: Load(g) where no row has id g leaves LoginDatabaseSettingID Empty and
        /// ShowedEULA false, so a later Save inserts a row under a fresh Guid, not g.
        /// </summary>
        public bool Load(Guid LoginDatabaseSettingIDToLoad)
        {
            _LoginDatabaseSettingID = LoginDatabaseSettingIDToLoad;
            _ExistsInDatabase = false;

            bool retVal = false;

            if (LoginDatabaseSettingIDToLoad != Guid.Empty)
            {
                string query = "SELECT * FROM dbsettings WHERE dbsettingid=@dbsettingid";
                using (SQLiteConnection con = new SQLiteConnection(_logindbinfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, con))
                    {
                        cmd.Parameters.AddWithValue("@dbsettingid", LoginDatabaseSettingIDToLoad);
                        using (SQLiteWrapper.SRSQLiteDataAdapter da = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                _ExistsInDatabase = true;
                                DataRow dr = dt.Rows[0];

                                // The column is read as a 64-bit integer and any nonzero value
                                // counts as shown, so 1 and 2 both give true; a NULL or
                                // non-integer value throws InvalidCastException.
                                long showedEula = (long)dr["showedeula"];
                                if (showedEula == 0)
                                {
                                    _ShowedEULA = false;
                                }
                                else
                                {
                                    _ShowedEULA = true;
                                }

                                // ToString turns a NULL column (DBNull) into an empty string.
                                _ServerName = dr["servername"].ToString();

                                retVal = true;
                                _ExistsInDatabase = true;
                            }

                        }
                    }
                    con.Close();
                }
            }

            if (!retVal)
            {
                this.Clear();
            }

            return retVal;

        }

        /// <summary>
        /// Resets the row fields but keeps the DBInfo, so the object can still load or save against
        /// the same database.
        /// </summary>
        private void Clear()
        {
            _LoginDatabaseSettingID = Guid.Empty;
            _ShowedEULA = false;
            _ExistsInDatabase = false;
            _ServerName = "";

        }

        /// <summary>
        /// Upsert in three steps: make sure an id exists, look for a row with it, then update or
        /// insert. The lookup connection stays open while UpdateSaved or InsertNew opens a second
        /// connection of its own.
        /// </summary>
        public void Save()
        {
            if (_LoginDatabaseSettingID == Guid.Empty)
            {
                _LoginDatabaseSettingID = Guid.NewGuid();
            }

            bool update = false;

            string query = "SELECT dbsettingid FROM dbsettings WHERE dbsettingid=@dbsettingid";
            using (SQLiteConnection con = new SQLiteConnection(_logindbinfo.ConnectionString))
            using (SQLiteCommand cmd = new SQLiteCommand(query, con))
            {
                con.Open();
                cmd.Parameters.AddWithValue("@dbsettingid", _LoginDatabaseSettingID);
                using (SQLiteWrapper.SRSQLiteDataAdapter da = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                {
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        update = true;
                    }

                    if (update)
                    {
                        UpdateSaved();
                    }
                    else
                    {
                        InsertNew();
                    }
                }
                con.Close();
            }

        }

        private void UpdateSaved()
        {
            string query = "update dbsettings SET showedeula=@showedeula,servername=@servername  WHERE dbsettingid=@dbsettingid";
            using (SQLiteConnection cn = new SQLiteConnection(_logindbinfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                {
                    long showedeula;
                    // The EULA flag is stored as 0 or 1, which Load reads back as false or true.
                    if (_ShowedEULA)
                    {
                        showedeula = 1;
                    }
                    else
                    {
                        showedeula = 0;
                    }

                    cmd.Parameters.AddWithValue("@showedeula", showedeula);
                    cmd.Parameters.AddWithValue("@servername", _ServerName);

                    cmd.Parameters.AddWithValue("@dbsettingid", _LoginDatabaseSettingID);
                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
            // ExistsInDatabase is set without checking the affected row count.
            _ExistsInDatabase = true;
        }

        private void InsertNew()
        {
            string query = "insert into dbsettings(dbsettingid,showedeula,servername) VALUES(@dbsettingid,@showedeula,@servername)";
            using (SQLiteConnection cn = new SQLiteConnection(_logindbinfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                {
                    long showedeula;
                    if (_ShowedEULA)
                    {
                        showedeula = 1;
                    }
                    else
                    {
                        showedeula = 0;
                    }

                    cmd.Parameters.AddWithValue("@showedeula", showedeula);
                    cmd.Parameters.AddWithValue("@servername", this.ServerName);

                    cmd.Parameters.AddWithValue("@dbsettingid", _LoginDatabaseSettingID);
                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
            _ExistsInDatabase = true;
        }

        /// <summary>
        /// Deletes the row for the current id and then clears the object, so a later Save inserts a
        /// new row under a new id.
        /// </summary>
        public void Delete()
        {
            string query = "DELETE FROM dbsettings WHERE dbsettingid=@dbsettingid";
            using (SQLiteConnection cn = new SQLiteConnection(_logindbinfo.ConnectionString))
            using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
            {
                cn.Open();
                cmd.Parameters.AddWithValue("@dbsettingid", _LoginDatabaseSettingID);
                cmd.ExecuteNonQuery();
                this.Clear();

                cn.Close();
            }
        }


    }
}
