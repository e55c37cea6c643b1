/*
 * Keeps one row of the SQLite table tabledatarequests in memory and reads or writes it by its
 * Guid, with columns for client device, object type, queue sequence and an error flag. Load fills
 * the fields from the row or clears them when none is found. Save decides between UPDATE and
 * INSERT by querying for the ID first, and Delete removes the row and clears the object.
 * SetQueueSeq and GetQueueSeq touch only the queueseq column, and each method opens its own
 * connection from the DBInfo's connection string. A static helper deletes every row for one object
 * type and device.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Every database call uses the connection string of the DBInfo in _logindbinfo, so it must
    /// hold a usable connection string before Load, Save, Delete or the queue-sequence methods run.
    /// </summary>
    public class TableDataRequest
    {
        private Guid _TableDataRequestID = Guid.Empty;
        private Guid _ClientDeviceID = Guid.Empty;
        private string _ObjectType = "";
        /// <summary>
        /// A new object starts with queue sequence "0", but Clear sets it to an empty string, so a
        /// failed Load does not restore this default.
        /// </summary>
        private string _QueueSeq = "0";
        private bool _Errors = false;
        /// <summary>
        /// Set true by a successful Load or by any Save and false by Clear; Save itself does not
        /// read it.
        /// </summary>
        private bool _ExistsInDatabase = false;

        /// <summary>
        /// Both constructors replace this default instance with the one passed in.
        /// </summary>
        DBInfo _logindbinfo = new DBInfo();

        #region "Public Properties"

        public Guid TableDataRequestID
        {
            get { return _TableDataRequestID; }
            set { _TableDataRequestID = value; }
        }

        public string ObjectType
        {
            get { return _ObjectType; }
            set { _ObjectType = value; }
        }

        public bool ExistsInDatabase
        {
            get { return _ExistsInDatabase; }
            set { _ExistsInDatabase = value; }
        }

        /// <summary>
        /// Reads and writes through to the held DBInfo, so setting it changes where every later
        /// query goes.
        /// </summary>
        public string ConnectionString
        {
            get { return _logindbinfo.ConnectionString; }
            set { _logindbinfo.ConnectionString = value; }
        }

        public DBInfo LoginDBInfo
        {
            get { return _logindbinfo; }
            set { _logindbinfo = value; }
        }

        public Guid ClientDeviceID
        {
            get { return _ClientDeviceID; }
            set { _ClientDeviceID = value; }
        }

        public bool Errors
        {
            get { return _Errors; }
            set { _Errors = value; }
        }

        public string QueueSeq
        {
            get { return _QueueSeq; }
            set { _QueueSeq = value; }
        }

        /// <summary>
        /// Stores the value in memory first, then writes it to the row with this object's ID. It
        /// returns true whenever no exception is thrown, even if the UPDATE matched no row, for
        /// example when the object was never saved.
        /// </summary>
        public bool SetQueueSeq(string QueueSeq)
        {
            _QueueSeq = QueueSeq;

            string commandtext = "UPDATE tabledatarequests SET queueseq=@queueseq WHERE tabledatarequestid=@tabledatarequestid";
            using (SQLiteConnection conn = new SQLiteConnection(_logindbinfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(commandtext, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@queueseq", _QueueSeq);
                    cmd.Parameters.AddWithValue("@tabledatarequestid", _TableDataRequestID);
                    cmd.ExecuteNonQuery();
                }

                conn.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads queueseq for this ID into the cached field and returns it; if no row matches, the
        /// cached value is returned unchanged.
        /// </summary>
        public string GetQueueSeq()
        {
            string commandtext = "SELECT queueseq FROM tabledatarequests WHERE tabledatarequestid=@tabledatarequestid";
            using (SQLiteConnection conn = new SQLiteConnection(_logindbinfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(commandtext, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@tabledatarequestid", _TableDataRequestID);

                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd))
                    {
                        System.Data.DataTable dt = new System.Data.DataTable();
                        da.Fill(dt);

                        if (dt != null && dt.Rows.Count > 0)
                        {
                            System.Data.DataRow dr = dt.Rows[0];

                            // ToString turns a database NULL into an empty string.
                            _QueueSeq = dr["queueseq"].ToString();
                        }
                    }
                }

                conn.Close();
            }

            return _QueueSeq;
        }
        #endregion

        #region "Constructors"

        /// <summary>
        /// Builds an empty object; Save then inserts it with a newly generated ID.
        /// </summary>
        public TableDataRequest(DBInfo loginDBInfo)
        {
            _logindbinfo = loginDBInfo;
        }

        /// <summary>
        /// Loads immediately; if no row has this ID, Load clears the object, so TableDataRequestID
        /// reads back as Guid.Empty, not the ID passed in.
        /// </summary>
        public TableDataRequest(DBInfo loginDBInfo, Guid TableDataRequestID)
        {
            _logindbinfo = loginDBInfo;
            Load(TableDataRequestID);
        }

        #endregion




        /// <summary>
        /// Reloads the object
        /// </summary>
        public bool Reload()
        {
            return Load(_TableDataRequestID);
        }


        /// <summary>
        /// Loads a TableDataRequest based on TableDataRequestID.
        /// </summary>
        public bool Load(Guid TableDataRequestIDToLoad)
        {
            // The ID is kept only if a row is found; otherwise Clear below resets it.
            _TableDataRequestID = TableDataRequestIDToLoad;
            _ExistsInDatabase = false;

            bool Found = false;

            // Guid.Empty skips the query and goes straight to Clear, returning false.
            if (TableDataRequestIDToLoad != Guid.Empty)
            {
                string commandtext = "SELECT * FROM tabledatarequests WHERE tabledatarequestid=@tabledatarequestid";
                using (SQLiteConnection conn = new SQLiteConnection(_logindbinfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(commandtext, conn))
                    {
                        cmd.Parameters.AddWithValue("@tabledatarequestid", TableDataRequestIDToLoad);

                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                _ExistsInDatabase = true;

                                DataRow dr = dt.Rows[0];
                                // The direct cast needs the provider to return clientdeviceid as a
                                // Guid; a value of another type throws InvalidCastException.
                                _ClientDeviceID = (Guid)dr["clientdeviceid"];
                                _ObjectType = dr["objecttype"].ToString();
                                _QueueSeq = dr["queueseq"].ToString();

                                // The unboxing cast needs errors to come back as a 64-bit integer;
                                // any nonzero value, for example 2, reads as true.
                                long lerrors = (long)dr["errors"];
                                _Errors = (lerrors != 0);


                                _ExistsInDatabase = true;
                                Found = true;
                            }
                        }
                    }

                    conn.Close();
                }
            }

            if (!Found)
            {
                Clear();
            }

            return Found;
        }

        /// <summary>
        /// Resets every field, including the ID, so a following Save inserts a new row under a
        /// fresh ID.
        /// </summary>
        private void Clear()
        {
            _TableDataRequestID = System.Guid.Empty;
            _ClientDeviceID = System.Guid.Empty;
            _ObjectType = "";
            _QueueSeq = "";
            _Errors = false;

            _ExistsInDatabase = false;
        }

        /// <summary>
        /// Saves the object
        /// </summary>
        public void Save()
        {
            // Example: a new object with an empty ID gets a fresh Guid here, the query below finds
            // no row, and InsertNew runs.
            if (_TableDataRequestID == System.Guid.Empty)
            {
                //This is a new record. Generate a new ID
                _TableDataRequestID = System.Guid.NewGuid();
            }

            bool DoesRecordExist = false;

            // Existence is decided by this query, not by ExistsInDatabase, so an object whose
            // fields were set by hand still updates the row with its ID.
            string commandtext = "SELECT tabledatarequestid FROM tabledatarequests WHERE tabledatarequestid=@tabledatarequestid";
            using (SQLiteConnection conn = new SQLiteConnection(_logindbinfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(commandtext, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@tabledatarequestid", _TableDataRequestID);

                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd))
                    {
                        System.Data.DataTable dt = new System.Data.DataTable();
                        da.Fill(dt);

                        if (dt != null && dt.Rows.Count > 0)
                        {
                            DoesRecordExist = true;
                        }

                        if (DoesRecordExist)
                        {
                            // UpdateSaved and InsertNew open their own connections while this one
                            // is still open.
                            UpdateSaved();
                        }
                        else
                        {
                            InsertNew();
                        }
                    }
                }

                conn.Close();
            }
        }

        /// <summary>
        /// Overwrites every non-key column for this ID and marks the object as stored.
        /// </summary>
        private void UpdateSaved()
        {
            string commandtext = "update tabledatarequests SET clientdeviceid=@clientdeviceid,objecttype=@objecttype,queueseq=@queueseq,errors=@errors  WHERE tabledatarequestid=@tabledatarequestid";

            using (SQLiteConnection conn = new SQLiteConnection(_logindbinfo.ConnectionString))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(commandtext, conn))
                {
                    cmd.Parameters.AddWithValue("@clientdeviceid", _ClientDeviceID);
                    cmd.Parameters.AddWithValue("@objecttype", _ObjectType);
                    cmd.Parameters.AddWithValue("@queueseq", _QueueSeq);

                    // The bool is written as 1 or 0, matching how Load reads it back.
                    long lerrors = (_Errors ? 1 : 0);
                    cmd.Parameters.AddWithValue("@errors", lerrors);

                    cmd.Parameters.AddWithValue("@tabledatarequestid", _TableDataRequestID);
                    cmd.ExecuteNonQuery();
                }

                conn.Close();
            }

            _ExistsInDatabase = true;
        }


        /// <summary>
        /// Inserts all five columns as one row; Save calls it only when its lookup found no row
        /// with this ID.
        /// </summary>
        private void InsertNew()
        {
            string commandtext = "insert into tabledatarequests(tabledatarequestid,clientdeviceid,objecttype,queueseq,errors) VALUES(@tabledatarequestid,@clientdeviceid,@objecttype,@queueseq,@errors)";
            using (SQLiteConnection conn = new SQLiteConnection(_logindbinfo.ConnectionString))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(commandtext, conn))
                {

                    cmd.Parameters.AddWithValue("@tabledatarequestid", _TableDataRequestID);
                    cmd.Parameters.AddWithValue("@clientdeviceid", _ClientDeviceID);
                    cmd.Parameters.AddWithValue("@objecttype", _ObjectType);
                    cmd.Parameters.AddWithValue("@queueseq", _QueueSeq);

                    long lerrors = (_Errors ? 1 : 0);
                    cmd.Parameters.AddWithValue("@errors", lerrors);

                    cmd.ExecuteNonQuery();
                }

                conn.Close();
            }

            _ExistsInDatabase = true;
        }

        /// <summary>
        /// Deletes the object from the database
        /// </summary>
        public void Delete()
        {
            // Deletes by the current ID, then Clear resets the object, even when no row matched.
            string commandtext = "DELETE FROM tabledatarequests WHERE tabledatarequestid=@tabledatarequestid";
            using (SQLiteConnection conn = new SQLiteConnection(_logindbinfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(commandtext, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@tabledatarequestid", _TableDataRequestID);
                    cmd.ExecuteNonQuery();

                    Clear();
                }

                conn.Close();
            }
        }
    } //end of root class TableDataRequest

    public static class TableDataRequest_Manager
    {
        /// <summary>
        /// Removes every row where both objecttype and clientdeviceid match; nothing happens when
        /// none match, and TableDataRequest objects already in memory for those rows are not
        /// changed.
        /// </summary>
        public static void DeleteAllRequestsOfType(DBInfo loginDBInfo, string objectType, Guid clientDeviceID)
        {
            string commandtext = "DELETE FROM tabledatarequests where objecttype=@objecttype and clientdeviceid=@clientdeviceid";

            using (SQLiteConnection conn = new SQLiteConnection(loginDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(commandtext, conn))
                {
                    cmd.Parameters.AddWithValue("@objecttype", objectType);
                    cmd.Parameters.AddWithValue("@clientdeviceid", clientDeviceID);
                    conn.Open();

                    cmd.ExecuteNonQuery();
                }

                conn.Close();
            }
        }
    }
}
