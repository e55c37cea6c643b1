/*
 * Maps one row of the plantstandreportobservations table onto an object that loads, saves and
 * soft-deletes itself; the row links a plant stand report to a field, a crop planting and a plant
 * stand observation. Load reads the row by its ID into the Guid fields. SaveObject checks whether
 * the ID is already stored and then calls UpdateSaved or InsertNew. Delete sets the deleted flag
 * to 1 in place instead of removing the row. Every database step opens its own SQLite connection
 * inside a lock on typeof(DatabaseLocker), and each successful write raises a change event through
 * DBInfo.CREventSource with the verb Update, Create or Destroy when an event source is attached.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;
using System;
using System.Data;
using System.Diagnostics;

namespace CropRecordsClientDB
{
    /// <summary>
    /// DBInfo, TableName, ObjectName, Deleted, ExistsInDatabase, TimingLogger and the revision
    /// helpers are used here without being declared, so they come from the base classes.
    /// </summary>
    public class PlantStandReportObservation : ReportFieldBaseRow, IPlantStandReportObservation
    {
        /// <summary>
        /// Primary key. Guid.Empty means the object has no row yet, and SaveObject assigns a new
        /// Guid in that case.
        /// </summary>
        public Guid PlantStandReportObservationID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        private Guid _PlantStandReportID = Guid.Empty;
        private Guid _CropPlantingID = Guid.Empty;
        private Guid _PlantStandObservationID = Guid.Empty;
        /// <summary>
        /// NLog logger that receives the text of save and delete failures.
        /// </summary>
        Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Gives the base class this row's key.
        /// </summary>
        public override Guid RowID()
        {
            return PlantStandReportObservationID;
        }
        /// <summary>
        /// Each read builds a new Field from DBInfo and FieldID, so the row itself stores only
        /// FieldID; assigning null leaves FieldID unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Field Field
        {
            get
            {
                return new Field(DBInfo, FieldID);
            }
            set
            {
                if (value != null)
                {
                    FieldID = value.FieldID;
                }
            }
        }
        /// <summary>
        /// Interface view of Field; each read also builds a new Field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IField IField { get { return Field; } }
        public Guid PlantStandReportID
        {
            get
            {
                return _PlantStandReportID;
            }
            set
            {
                _PlantStandReportID = value; 
            }
        }
        public Guid CropPlantingID
        {
            get
            {
                return _CropPlantingID;
            }
            set
            {
                _CropPlantingID = value;
            }
        }
        /// <summary>
        /// Same pattern as Field: a fresh CropPlanting on each read, and a null assignment is
        /// ignored.
        /// </summary>
        public CropPlanting CropPlanting
        {
            get
            {
                return new CropPlanting(DBInfo, _CropPlantingID);
            }
            set
            {
                if (value != null)
                {
                    _CropPlantingID = value.CropPlantingID;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ICropPlanting ICropPlanting { get { return CropPlanting; } }
        public Guid PlantStandObservationID
        {
            get
            {
                return _PlantStandObservationID;
            }
            set
            {
                _PlantStandObservationID = value;
            }
        }
        /// <summary>
        /// A fresh PlantStandObservation is built on each read; a null assignment keeps the current
        /// ID.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public PlantStandObservation PlantStandObservation
        {
            get
            {
                return new PlantStandObservation(DBInfo, _PlantStandObservationID);
            }
            set
            {
                if (value != null)
                {
                    _PlantStandObservationID = value.PlantStandObservationID;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IPlantStandObservation IPlantStandObservation { get { return PlantStandObservation; } }

        #region Constructors

        /// <summary>
        /// Creates an unsaved object bound to dbinfo with every ID at Guid.Empty; nothing is read
        /// from the database.
        /// </summary>
        public PlantStandReportObservation(DBInfo dbinfo)
        {
            init();  
            DBInfo = dbinfo;  
        }
        /// <summary>
        /// Creates the object and loads the row at once. If the ID is not found, the object is left
        /// cleared, including its ID, and ExistsInDatabase is false.
        /// </summary>
        public PlantStandReportObservation(DBInfo dbinfo, Guid PlantStandReportObservationID)
        {
            init();
            DBInfo = dbinfo;
            Load(PlantStandReportObservationID);
        }

        /// <summary>
        /// Sets the table and object names that the base class uses for this row type.
        /// </summary>
        private void init()
        {
            TableName = "plantstandreportobservations";
            ObjectName = "plantstandreportobservation";
        }
        #endregion
        #region Load
        /// <summary>
        /// Reads one row by ID and returns true when it is found. The ID is stored first, but a
        /// miss or Guid.Empty ends in ClearObject, which resets the ID to Guid.Empty; after a
        /// failed load, Reload therefore also returns false.
        /// </summary>
        public bool Load(Guid PlantStandReportObservationIDToLoad)
        {
            PlantStandReportObservationID = PlantStandReportObservationIDToLoad;

            bool FoundIt = false;

            // Guid.Empty skips the query and counts as not found.
            if (PlantStandReportObservationIDToLoad != Guid.Empty)
            {
                // Every database call in this class locks on the DatabaseLocker type, so this read
                // never overlaps work done by other code under the same lock.
                lock (typeof(DatabaseLocker))
                {
                    string SelectCommand = "SELECT * FROM plantstandreportobservations WHERE plantstandreportobservationid=@plantstandreportobservationid";
                    using (var cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (var cmd = new System.Data.SQLite.SQLiteCommand(SelectCommand, cn))
                        {
                            cmd.Parameters.AddWithValue("@plantstandreportobservationid", PlantStandReportObservationIDToLoad);
                            using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                // Only the first returned row is read.
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    DataRow dr = dt.Rows[0];
                                    // These are direct casts, so a NULL or non-Guid value in these
                                    // columns throws InvalidCastException out of Load and out of
                                    // the loading constructor.
                                    FieldID = (Guid)dr["fieldid"];

                                    _PlantStandReportID = (Guid)dr["plantstandreportid"];
                                    _CropPlantingID = (Guid)dr["cropplantingid"];
                                    _PlantStandObservationID = (Guid)dr["plantstandobservationid"];
                                    // The deleted flag is stored as an integer. Any nonzero value
                                    // reads as deleted: 1 gives true and 0 gives false.
                                    long templong = (long)dr["deleted"];
                                    Deleted = (templong == 0) ? false : true;
                                    FoundIt = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        cn.Close();
                    }
                }
            }
            // A miss resets every field so that values from an earlier successful load do not
            // linger.
            if (!FoundIt)
                ClearObject();

            return FoundIt;
        }
        /// <summary>
        /// Re-reads the row for the current ID. After a failed load that ID is Guid.Empty, so this
        /// returns false.
        /// </summary>
        public bool Reload()
        {
            return Load(PlantStandReportObservationID);
        }
        /// <summary>
        /// Returns the object to its unsaved state: all IDs empty, not deleted, and not in the
        /// database.
        /// </summary>
        private void ClearObject()
        {
            PlantStandReportObservationID = Guid.Empty;
            FieldID = Guid.Empty;
            _PlantStandReportID = Guid.Empty;
            _CropPlantingID = Guid.Empty;
            _PlantStandObservationID = Guid.Empty;
            Deleted = false;
            ExistsInDatabase = false;
        }
        #endregion
        #region Save

        /// <summary>
        /// Save path for revisions that arrive through sync. The revision argument is not used and
        /// no new revision is created; only the row is written.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// Local save: writes the row and calls NewRevision first.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Checks under the lock whether the ID is already stored, then leaves the lock before
        /// calling UpdateSaved or InsertNew, each of which takes the lock again on its own.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool result = false;

            try
            {
                // A new object gets its key here, so the check below finds nothing and InsertNew
                // runs. For example, after new PlantStandReportObservation(db).Save() the object
                // holds a fresh Guid.
                if (PlantStandReportObservationID == Guid.Empty)
                    PlantStandReportObservationID = Guid.NewGuid();

                bool AlreadyExists = false;
                lock (typeof(DatabaseLocker))
                {
                    string SelectCommand = "Select plantstandreportobservationid From plantstandreportobservations WHERE plantstandreportobservationid=@plantstandreportobservationid";
                    using (var cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (var cmd = new System.Data.SQLite.SQLiteCommand(SelectCommand, cn))
                        {
                            cn.Open();
                            cmd.Parameters.AddWithValue("@plantstandreportobservationid", PlantStandReportObservationID);
                            using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    AlreadyExists = true;
                                }
                            }
                        }
                        cn.Close();
                    }
                }
                // Only this database check chooses the branch; the ExistsInDatabase flag is not
                // consulted.
                if (AlreadyExists)
                    result = UpdateSaved(AddRevision);
                else
                    result = InsertNew(AddRevision);
            }
            catch (Exception exc)
            {
                // Errors from the existence check are logged and rethrown. UpdateSaved and
                // InsertNew catch their own errors and return false instead, so callers can see
                // either an exception or false.
                this.logger.Error("PlantStandReportObservation SaveObject Failed: " + exc.ToString());
                result = false;
                throw;
            }
            return result;
        }
        /// <summary>
        /// Writes every column of an existing row. When AddRevision is true, NewRevision has
        /// already run by the time the UPDATE executes, even if the UPDATE then fails.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool result = false;

            try
            {
                if (AddRevision)
                    NewRevision();

                lock (typeof(DatabaseLocker))
                {
                    string UpdateCommand = "UPDATE plantstandreportobservations SET fieldid=@fieldid,plantstandobservationid=@plantstandobservationid,plantstandreportid=@plantstandreportid,cropplantingid=@cropplantingid,deleted=@deleted  WHERE plantstandreportobservationid=@plantstandreportobservationid;";
                    using (var cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (var cmd = new System.Data.SQLite.SQLiteCommand(UpdateCommand, cn))
                        {
                            cmd.Parameters.AddWithValue("@fieldid", FieldID);
                            cmd.Parameters.AddWithValue("@plantstandreportid", _PlantStandReportID);
                            cmd.Parameters.AddWithValue("@cropplantingid", _CropPlantingID);
                            cmd.Parameters.AddWithValue("@plantstandobservationid", _PlantStandObservationID);

                            // The boolean is stored as a long 0 or 1, matching how Load reads it
                            // back.
                            long templong = Deleted ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", templong);

                            cmd.Parameters.AddWithValue("@plantstandreportobservationid", PlantStandReportObservationID);

                            cmd.ExecuteNonQuery();
                        }
                        cn.Close();
                    }

                    // The Update event fires only after the UPDATE succeeded and only when DBInfo
                    // has an event source; the lock is still held at this point.
                    if (DBInfo.CREventSource != null)
                    {
                        DBInfo.CREventSource.PlantStandReportObservation_Changed(PlantStandReportObservationID, _PlantStandReportID, _PlantStandObservationID, FieldID, _CropPlantingID, CREventTypeVerb.Update);
                    }
                    // ExistsInDatabase is set only on success, because an exception jumps straight
                    // to the catch.
                    ExistsInDatabase = true;
                }
                result = true;
            }
            catch (Exception exc)
            {
                this.logger.Error("PlantStandReportObservation UpdateSaved Failed: " + exc.ToString());
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Inserts a new row with all six columns. As in UpdateSaved, NewRevision runs before the
        /// write when AddRevision is true.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool result = false;

            try
            {
                if (AddRevision)
                    NewRevision();

                lock (typeof(DatabaseLocker))
                {
                    string InsertCommand = "INSERT INTO plantstandreportobservations (plantstandreportobservationid,deleted,fieldid,plantstandreportid,cropplantingid,plantstandobservationid) VALUES (@plantstandreportobservationid,@deleted,@fieldid,@plantstandreportid,@cropplantingid,@plantstandobservationid);";
                    using (var cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (var cmd = new System.Data.SQLite.SQLiteCommand(InsertCommand, cn))
                        {
                            cmd.Parameters.AddWithValue("@fieldid", FieldID);

                            cmd.Parameters.AddWithValue("@plantstandreportid", _PlantStandReportID);
                            cmd.Parameters.AddWithValue("@cropplantingid", _CropPlantingID);
                            cmd.Parameters.AddWithValue("@plantstandobservationid", _PlantStandObservationID);

                            long templong = Deleted ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", templong);
                            cmd.Parameters.AddWithValue("@plantstandreportobservationid", PlantStandReportObservationID);

                            cmd.ExecuteNonQuery();
                        }
                        cn.Close();

                        // The Create event is raised after the INSERT. An exception during the
                        // insert skips the event and the method returns false.
                        if (DBInfo.CREventSource != null)
                        {
                            DBInfo.CREventSource.PlantStandReportObservation_Changed(PlantStandReportObservationID, _PlantStandReportID, _PlantStandObservationID, FieldID, _CropPlantingID, CREventTypeVerb.Create);
                        }
                        ExistsInDatabase = true;
                    }
                    result = true;
                }
            }
            catch (Exception exc)
            {
                this.logger.Error("PlantStandReportObservation InsertNew Failed:" + exc.ToString());
                result = false;
            }
            return result;
        }
        #endregion
        #region Delete
        /// <summary>
        /// The parameterless Delete always records a deleted revision.
        /// </summary>
        public override bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Soft delete: the row stays in the table with deleted=1, and queries that filter on
        /// deleted=0 no longer return it.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool result = false;

            try
            {
                if (AddRevision)
                    NewDeletedRevision();

                // The IDs are copied first because ClearObject below wipes them, and the Destroy
                // event still needs the old values.
                Guid plantstandreportobservationid = PlantStandReportObservationID;
                Guid plantstandreportid = _PlantStandReportID;
                Guid plantstandobservationid = _PlantStandObservationID;
                Guid fieldid = FieldID;
                Guid cropplantingid = _CropPlantingID;
                lock (typeof(DatabaseLocker))
                {
                    string DeleteCommand = "Update plantstandreportobservations set deleted=1 WHERE plantstandreportobservationid=@plantstandreportobservationid";

                    using (var cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (var cmd = new System.Data.SQLite.SQLiteCommand(DeleteCommand, cn))
                        {
                            cn.Open();
                            cmd.Parameters.AddWithValue("@plantstandreportobservationid", PlantStandReportObservationID);
                            cmd.ExecuteNonQuery();
                            // ClearObject also sets Deleted to false and ExistsInDatabase to
                            // false. Deleted is set back to true once the lock is released.
                            ClearObject();
                        }
                        cn.Close();
                    }
                }

                Deleted = true;
                if (DBInfo.CREventSource != null)
                {
                    // The event receives the saved copies; for example, the report ID passed here
                    // is the one the object held before ClearObject.
                    DBInfo.CREventSource.PlantStandReportObservation_Changed(plantstandreportobservationid, plantstandreportid, plantstandobservationid, fieldid, cropplantingid, CREventTypeVerb.Destroy);
                }
                result = true;
            }
            catch (Exception exc)
            {
                this.logger.Error("PlantStandReportObservation Delete Failed: " + exc.ToString());
                // Failures are logged and reported as false, without rethrowing.
                result = false;
            }
            return result;
        }
        #endregion
    }
}
