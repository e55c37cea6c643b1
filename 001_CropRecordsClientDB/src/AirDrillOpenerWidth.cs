/*
 * Maps one row of the airdrillopenerwidths SQLite table to an object that can be loaded by ID,
 * saved and soft-deleted. The ID constructor loads the row, and if no row matches it clears every
 * field, including the ID. SaveObject gives an empty ID a new GUID, checks whether a row with that
 * ID exists, and then updates or inserts it. Each write can first record a revision and then
 * raises a change event through DBInfo.CREventSource. Every database step runs under a lock on
 * typeof(DatabaseLocker) and opens its own connection, and the file also declares an event-args
 * class that carries an opener width ID.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Concurrent;

namespace CropRecordsClientDB
{
    /// <summary>
    /// The private fields are the in-memory copy of one row. Deleted and ExistsInDatabase are
    /// inherited and are kept in step by Load, the two write paths and ClearObject.
    /// </summary>
    public class AirDrillOpenerWidth : BaseRow, CropRecordsPCL.Models.IAirDrillOpenerWidth
    {
        /// <summary>
        /// Guid.Empty marks an object that has no row yet; SaveObject replaces it with a new GUID
        /// before anything is written.
        /// </summary>
        private Guid _AirDrillOpenerWidthID = Guid.Empty;
        private double _OpenerWidth;
        private string _OpenerWidthUnit = "";
        private long _SortOrder;
        private bool _Obsolete;

        /// <summary>
        /// Gives BaseRow the row key. After a failed load or a Delete this is Guid.Empty.
        /// </summary>
        public override Guid RowID() => _AirDrillOpenerWidthID;
        #region Properties


        public Guid AirDrillOpenerWidthID
        {
            get { return _AirDrillOpenerWidthID; }
            set { _AirDrillOpenerWidthID = value; }
        }

        public double OpenerWidth
        {
            get { return _OpenerWidth; }
            set { _OpenerWidth = value; }
        }

        public string OpenerWidthUnit
        {
            get { return _OpenerWidthUnit; }
            set { _OpenerWidthUnit = value; }
        }

        public long SortOrder
        {
            get { return _SortOrder; }
            set { _SortOrder = value; }
        }

        public bool Obsolete
        {
            get { return _Obsolete; }
            set { _Obsolete = value; }
        }


        #endregion
        #region Constructors

        /// <summary>
        /// Builds an empty object with no ID and reads nothing. A later Save inserts it under a
        /// freshly generated GUID.
        /// </summary>
        public AirDrillOpenerWidth(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }


        /// <summary>
        /// Loads the row for the given ID. If the ID is empty or no row matches, all fields are
        /// cleared, so AirDrillOpenerWidthID reads Guid.Empty rather than the value passed in. A
        /// caller that wants to save under that ID must set it again afterwards, as the sync code
        /// does.
        /// </summary>
        public AirDrillOpenerWidth(DBInfo dbinfo, Guid airdrillopenerwidthID)
        {
            init();
            DBInfo = dbinfo;
            Load(airdrillopenerwidthID);
        }

        /// <summary>
        /// TableName and ObjectName are inherited members, set here before DBInfo is assigned and
        /// before any load.
        /// </summary>
        private void init()
        {
            TableName = "airdrillopenerwidths";
            ObjectName = "airdrillopenerwidth";
        }
        #endregion


        /// <summary>
        /// Returns true only when a row was found. Either way the object ends up fully filled from
        /// the row or fully cleared, never half-loaded.
        /// </summary>
        private bool Load(Guid airdrillopenerTypeID)
        {
            var success = false;
            if (airdrillopenerTypeID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    var cmdText = "SELECT * FROM airdrillopenerwidths WHERE airdrillopenerwidthid=@airdrillopenerwidthid";
                    using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (var command = new SQLiteCommand(cmdText, conn))
                        {
                            command.Parameters.AddWithValue("@airdrillopenerwidthid", airdrillopenerTypeID);

                            using (var da = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                var dt = new DataTable();
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    _AirDrillOpenerWidthID = airdrillopenerTypeID;
                                    // The direct casts expect openerwidth stored as REAL and
                                    // sortorder, obsolete and deleted as INTEGER, which SQLite
                                    // hands back as Int64. A NULL or a differently stored value
                                    // makes the cast throw InvalidCastException.
                                    _OpenerWidth = (double)row["openerwidth"];
                                    _AirDrillOpenerWidthID = airdrillopenerTypeID;
                                    _OpenerWidthUnit = row["openerwidthunit"].ToString();
                                    _AirDrillOpenerWidthID = airdrillopenerTypeID;
                                    _SortOrder = (long)row["sortorder"];
                                    // Flags are stored as integers: 0 reads as false and any other
                                    // value as true. For example, obsolete = 1 gives Obsolete
                                    // true.
                                    var obs = (long)row["obsolete"];
                                    _Obsolete = obs != 0;
                                    var del = (long)row["deleted"];
                                    var deleted = del != 0;
                                    success = true;
                                    Deleted = deleted;
                                    ExistsInDatabase = true;
                                }
                            }

                        }
                        conn.Close();
                    }
                }
            }

            // Reached both for an empty ID and for an ID with no matching row.
            if (!success)
            {
                ClearObject();
            }
            return success;
        }

        private void ClearObject()
        {
            _AirDrillOpenerWidthID = Guid.Empty;
            _OpenerWidth = 0;
            _OpenerWidthUnit = "";
            _SortOrder = 0;
            _Obsolete = false;
            ExistsInDatabase = false;
            Deleted = false;
        }

        /// <summary>
        /// Saves and lets the update or insert path record a new revision first.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Saves without creating a revision; the sync factory calls this when applying a received
        /// revision.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Chooses UPDATE or INSERT by querying for the current ID, and the existence check and the
        /// write take the lock in separate sections. Example: a new object with an empty ID gets a
        /// fresh GUID here, the SELECT finds no row, and InsertNew runs.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            if (_AirDrillOpenerWidthID == Guid.Empty)
            {
                _AirDrillOpenerWidthID = Guid.NewGuid();
            }
            var exists = false;


            lock (typeof(DatabaseLocker))
            {
                var cmdText = "Select airdrillopenerwidthid From airdrillopenerwidths WHERE airdrillopenerwidthid = @airdrillopenerwidthid";
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var command = new SQLiteCommand(cmdText, conn))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@airdrillopenerwidthid", _AirDrillOpenerWidthID);
                        using (var da = new SRSQLiteDataAdapter(command, TimingLogger))
                        {
                            var dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                exists = true;
                            }
                        }
                       
                    }
                    conn.Close();
                }
            }

            if (exists)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }

        }

        /// <summary>
        /// Writes every column, including deleted taken from the inherited Deleted flag, so setting
        /// Deleted to true and saving also soft-deletes the row.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            // NewRevision runs before the UPDATE, so it has already happened even if the statement
            // then throws.
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                var cmdText = "UPDATE airdrillopenerwidths SET openerwidth=@openerwidth,openerwidthunit=@openerwidthunit,sortorder=@sortorder,obsolete=@obsolete,deleted=@deleted " +
            " WHERE airdrillopenerwidthid=@airdrillopenerwidthid;";

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var command = new SQLiteCommand(cmdText, conn))
                    {
                        command.Parameters.AddWithValue("@openerwidth", _OpenerWidth);
                        command.Parameters.AddWithValue("@openerwidthunit", _OpenerWidthUnit);
                        command.Parameters.AddWithValue("@sortorder", _SortOrder);
                        command.Parameters.AddWithValue("@airdrillopenerwidthid", _AirDrillOpenerWidthID);
                        // Booleans are sent as 1 or 0, matching how Load reads them back.
                        var obsolete = _Obsolete == true ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", obsolete);
                        var deleted = Deleted == true ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deleted);

                        command.ExecuteNonQuery();

                    }
                    conn.Close();
                }

                ExistsInDatabase = true;

                // Listeners are notified after the statement has run and while the lock is still
                // held. Without an event source the save raises nothing.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.AirDrillOpenerWidth_Changed(_AirDrillOpenerWidthID, CREventTypeVerb.Update);
                }
            }
        }

        /// <summary>
        /// Uses the same columns and values as UpdateSaved, but inserts a new row and raises a
        /// Create event instead of Update.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {

                var cmdText = "INSERT INTO airdrillopenerwidths (airdrillopenerwidthid,obsolete,openerwidth,openerwidthunit,sortorder,deleted) " +
                "VALUES (@airdrillopenerwidthid,@obsolete,@openerwidth,@openerwidthunit,@sortorder,@deleted);";

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var command = new SQLiteCommand(cmdText, conn))
                    {
                        command.Parameters.AddWithValue("@openerwidth", _OpenerWidth);
                        command.Parameters.AddWithValue("@openerwidthunit", _OpenerWidthUnit);
                        command.Parameters.AddWithValue("@sortorder", _SortOrder);
                        command.Parameters.AddWithValue("@airdrillopenerwidthid", _AirDrillOpenerWidthID);
                        var obsolete = _Obsolete == true ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", obsolete);
                        var deleted = Deleted == true ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deleted);

                        command.ExecuteNonQuery();

                    }
                    conn.Close();
                }

                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.AirDrillOpenerWidth_Changed(_AirDrillOpenerWidthID, CREventTypeVerb.Create);
                }
            }
        }

        /// <summary>
        /// Soft-deletes the row and records a deletion revision.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Sets deleted = 1 instead of removing the row, so the manager's queries, which filter on
        /// deleted = 0, stop returning it. The row itself stays in the table.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            // ClearObject below empties the ID, so the ID is copied here for the Destroy event.
            var tempID = _AirDrillOpenerWidthID;

            lock (typeof(DatabaseLocker))
            {
                var cmdText = "Update airdrillopenerwidths set deleted = 1 WHERE airdrillopenerwidthid=@airdrillopenerwidthid";
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var command = new SQLiteCommand(cmdText, conn))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@airdrillopenerwidthid", _AirDrillOpenerWidthID);
                        command.ExecuteNonQuery();
                        // After this the object holds no ID and default values. Deleted is then
                        // set to true after the lock is released.
                        ClearObject();
                    }
                    conn.Close();
                }
            }
            Deleted = true;
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.AirDrillOpenerWidth_Changed(tempID, CREventTypeVerb.Destroy);
            }
           
        }

    }

    /// <summary>
    /// Event arguments that carry the ID of the changed opener width; the ID is Guid.Empty until
    /// set.
    /// </summary>
    public class AirDrillOpenerWidth_EventArgs : CR_EventArgs
    {
        public Guid AirDrillOpenerWidthID = Guid.Empty;
    }




}
