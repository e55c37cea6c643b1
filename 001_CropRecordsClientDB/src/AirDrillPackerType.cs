/*
 * Maps one row of the airdrillpackertypes SQLite table to an object that can be loaded by ID,
 * saved and soft-deleted. The ID constructor loads the row, and if no row matches it clears every
 * field, including the ID. SaveObject gives an empty ID a new GUID, queries whether that row
 * exists, and then updates or inserts it. Each write can first record a revision and then raises a
 * change event through DBInfo.CREventSource, and every database step opens its own connection
 * under a lock on typeof(DatabaseLocker).
 */
using System;
using System.IO;
using System.Data;
using System.Data.SQLite;
using JalmeDor.Core;
using System.Collections.Concurrent;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// The private fields mirror the table's columns. The inherited Deleted and ExistsInDatabase
    /// flags are kept in step by Load, the write paths and ClearObject.
    /// </summary>
    public class AirDrillPackerType : BaseRow, CropRecordsPCL.Models.IAirDrillPackerType
    {
        /// <summary>
        /// Guid.Empty means no row has been assigned yet; SaveObject swaps it for a new GUID before
        /// writing.
        /// </summary>
        private Guid _AirDrillPackerTypeID = Guid.Empty;
        private string _PackerType = "";
        private string _Description = "";
        private long _SortOrder;
        private bool _Obsolete;

        /// <summary>
        /// Gives BaseRow the row key, which is Guid.Empty after a failed load or a Delete.
        /// </summary>
        public override Guid RowID() => _AirDrillPackerTypeID;
        #region Properties


        public Guid AirDrillPackerTypeID
        {
            get { return _AirDrillPackerTypeID; }
            set { _AirDrillPackerTypeID = value; }
        }

        public string PackerType
        {
            get { return _PackerType; }
            set { _PackerType = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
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
        /// Creates an unsaved object with no ID; the first Save inserts it under a generated GUID.
        /// </summary>
        public AirDrillPackerType(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }


        /// <summary>
        /// Loads the row with this ID. On an empty ID or a miss the object is cleared, so the ID
        /// reads Guid.Empty afterwards and must be set again by any caller that wants to save under
        /// the requested ID.
        /// </summary>
        public AirDrillPackerType(DBInfo dbinfo, Guid airdrillpackertypeID)
        {
            init();
            DBInfo = dbinfo;
            Load(airdrillpackertypeID);
        }

        /// <summary>
        /// Sets the inherited table and object names before DBInfo is assigned and before any load.
        /// </summary>
        private void init()
        {
            TableName = "airdrillpackertypes";
            ObjectName = "airdrillpackertype";
        }
        #endregion


        /// <summary>
        /// Returns true only if a row was read. On any other path ClearObject leaves the object in
        /// its empty state.
        /// </summary>
        private bool Load(Guid airdrillopenerTypeID)
        {
            var success = false;
            if (airdrillopenerTypeID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    var cmdText = "SELECT * FROM airdrillpackertypes WHERE airdrillpackertypeid=@airdrillpackertypeid";
                    using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (var command = new SQLiteCommand(cmdText, conn))
                        {
                            command.Parameters.AddWithValue("@airdrillpackertypeid", airdrillopenerTypeID);

                            using (var da = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                var dt = new DataTable();
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    _AirDrillPackerTypeID = airdrillopenerTypeID;
                                    // ToString on a NULL column gives an empty string rather than
                                    // throwing. The casts to long below do need INTEGER values and
                                    // throw InvalidCastException on NULL.
                                    _PackerType = row["packertype"].ToString();
                                    _AirDrillPackerTypeID = airdrillopenerTypeID;
                                    _Description = row["description"].ToString();
                                    _AirDrillPackerTypeID = airdrillopenerTypeID;
                                    _SortOrder = (long)row["sortorder"];
                                    // Any nonzero integer counts as true. For example, obsolete =
                                    // 2 still gives Obsolete true.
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

            // Covers both the empty ID and the row-not-found cases.
            if (!success)
            {
                ClearObject();
            }
            return success;
        }

        private void ClearObject()
        {
            _AirDrillPackerTypeID = Guid.Empty;
            _PackerType = "";
            _Description = "";
            _SortOrder = 0;
            _Obsolete = false;
            ExistsInDatabase = false;
            Deleted = false;
        }

        /// <summary>
        /// Saves and records a new revision before writing.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Saves without a new revision; this is the path used when applying a revision received
        /// through sync.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Picks UPDATE or INSERT from a separate existence query on the current ID. The check and
        /// the write each take the lock separately. Example: a loaded row is found, so UpdateSaved
        /// runs; an object whose ID was just generated is not found, so InsertNew runs.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            if (_AirDrillPackerTypeID == Guid.Empty)
            {
                _AirDrillPackerTypeID = Guid.NewGuid();
            }
            var exists = false;


            lock (typeof(DatabaseLocker))
            {
                var cmdText = "Select airdrillpackertypeid From airdrillpackertypes WHERE airdrillpackertypeid = @airdrillpackertypeid";
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var command = new SQLiteCommand(cmdText, conn))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@airdrillpackertypeid", _AirDrillPackerTypeID);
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
        /// Rewrites every column, including deleted from the inherited flag, so saving with Deleted
        /// set to true soft-deletes the row too.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                // The revision is recorded before the UPDATE runs.
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                var cmdText = "UPDATE airdrillpackertypes SET packertype=@packertype,description=@description,sortorder=@sortorder,obsolete=@obsolete,deleted=@deleted " +
            " WHERE airdrillpackertypeid=@airdrillpackertypeid;";

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var command = new SQLiteCommand(cmdText, conn))
                    {
                        command.Parameters.AddWithValue("@packertype", _PackerType);
                        command.Parameters.AddWithValue("@description", _Description);
                        command.Parameters.AddWithValue("@sortorder", _SortOrder);
                        command.Parameters.AddWithValue("@airdrillpackertypeid", _AirDrillPackerTypeID);
                        // Stored as 1 or 0 to match how Load converts them back.
                        var obsolete = _Obsolete == true ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", obsolete);
                        var deleted = Deleted == true ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deleted);

                        command.ExecuteNonQuery();

                    }
                    conn.Close();
                }

                ExistsInDatabase = true;

                // Raised after the statement has run and while the lock is still held; nothing is
                // raised when no event source is configured.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.AirDrillPackerType_Changed(_AirDrillPackerTypeID, CREventTypeVerb.Update);
                }
            }
        }

        /// <summary>
        /// Inserts the same columns as UpdateSaved and raises a Create event instead of Update.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {

                var cmdText = "INSERT INTO airdrillpackertypes (airdrillpackertypeid,obsolete,packertype,description,sortorder,deleted) " +
                "VALUES (@airdrillpackertypeid,@obsolete,@packertype,@description,@sortorder,@deleted);";

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var command = new SQLiteCommand(cmdText, conn))
                    {
                        command.Parameters.AddWithValue("@packertype", _PackerType);
                        command.Parameters.AddWithValue("@description", _Description);
                        command.Parameters.AddWithValue("@sortorder", _SortOrder);
                        command.Parameters.AddWithValue("@airdrillpackertypeid", _AirDrillPackerTypeID);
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
                    DBInfo.CREventSource.AirDrillPackerType_Changed(_AirDrillPackerTypeID, CREventTypeVerb.Create);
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
        /// Sets deleted = 1 and leaves the row in place. Here the Destroy event is raised before
        /// Deleted is set to true, so a handler that reads this object sees the cleared state with
        /// Deleted still false.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            // Copied because ClearObject below resets the ID to Guid.Empty before the event is
            // raised.
            var tempGuid = _AirDrillPackerTypeID;

            lock (typeof(DatabaseLocker))
            {
                var cmdText = "Update airdrillpackertypes set deleted = 1 WHERE airdrillpackertypeid=@airdrillpackertypeid";
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var command = new SQLiteCommand(cmdText, conn))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@airdrillpackertypeid", _AirDrillPackerTypeID);
                        command.ExecuteNonQuery();
                        // After this the object holds default values and no ID.
                        ClearObject();
                    }
                    conn.Close();
                }
            }

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.AirDrillPackerType_Changed(tempGuid, CREventTypeVerb.Destroy);
            }

            Deleted = true;

        }

    }




}
