/*
 * Maps one row of vrzonereportobservations to an object and back, and also gives a bulk-insert
 * form. The row links a report to a field, a crop planting and a zone observation.
 * VRZoneReportObservation loads by id, saves by checking whether the id exists and then updating
 * or inserting, and deletes by setting deleted=1; each step opens its own SQLite connection under
 * the shared lock on typeof(DatabaseLocker). After each successful write it reports the change,
 * tagged Create, Update or Destroy, to DBInfo.CREventSource when one is set.
 * VRZoneReportObservation_FastUpdate writes the same six columns with INSERT OR REPLACE through a
 * reusable wrapper command.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{


    /// <summary>
    /// All four links are stored only as guids; the object properties build new instances from
    /// DBInfo on every read.
    /// </summary>
    public class VRZoneReportObservation : BaseRow, IVRZoneReportObservation
    {

        #region Fields


        /// <summary>
        /// Gives BaseRow this row's key, which is Guid.Empty until set, loaded or generated by
        /// Save.
        /// </summary>
        public override Guid RowID()
        {
            return _VRZoneReportObservationID;
        }


        /// <summary>
        /// Primary key; an empty value makes SaveObject generate a new Guid and insert.
        /// </summary>
        private Guid _VRZoneReportObservationID = Guid.Empty;
        public Guid VRZoneReportObservationID
        {
            get { return _VRZoneReportObservationID; }
            set { _VRZoneReportObservationID = value; }
        }



        private Guid _FieldID = Guid.Empty;
        public Guid FieldID
        {
            get { return _FieldID; }
            set { _FieldID = value; }
        }
        /// <summary>
        /// Each get constructs a new Field from DBInfo and _FieldID; set copies only the id, and
        /// null is ignored.
        /// </summary>
        public Field Field
        {
            get
            {
                return new Field(DBInfo, _FieldID);
            }
            set
            {
                if (value != null)
                {
                    _FieldID = value.FieldID;
                }
            }
        }
        /// <summary>
        /// Interface view sharing _FieldID with Field, so setting either changes both.
        /// </summary>
        public IField IField
        {
            get
            {
                return new Field(DBInfo, _FieldID);
            }
            set
            {
                if (value != null)
                {
                    _FieldID = value.FieldID;
                }
            }
        }


        /// <summary>
        /// Parent report id; it has no object property here and is passed with every change event
        /// so listeners know which report the observation belongs to.
        /// </summary>
        private Guid _VRZoneReportID = Guid.Empty;
        public Guid VRZoneReportID
        {
            get { return _VRZoneReportID; }
            set { _VRZoneReportID = value; }
        }



        private Guid _CropPlantingID = Guid.Empty;
        public Guid CropPlantingID
        {
            get { return _CropPlantingID; }
            set { _CropPlantingID = value; }
        }
        /// <summary>
        /// Each get builds a new CropPlanting from the stored id; assigning null keeps the old id.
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
        /// <summary>
        /// Interface view sharing _CropPlantingID with CropPlanting.
        /// </summary>
        public ICropPlanting ICropPlanting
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


        private Guid _VRZoneObservationID = Guid.Empty;
        public Guid VRZoneObservationID
        {
            get { return _VRZoneObservationID; }
            set { _VRZoneObservationID = value; }
        }
        /// <summary>
        /// Only an interface property is offered for this link; get builds a new VRZoneObservation
        /// from the id, and set copies its id and ignores null.
        /// </summary>
        public IVRZoneObservation IVRZoneObservation
        {
            get
            {
                return new VRZoneObservation(DBInfo, _VRZoneObservationID);
            }
            set
            {
                if (value != null)
                {
                    _VRZoneObservationID = value.VRZoneObservationID;
                }
            }
        }

        /// <summary>
        /// NLog logger named after this class, used by the save and delete paths.
        /// </summary>
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        #endregion

        #region   Constructors

        /// <summary>
        /// Creates an unsaved observation bound to a database, with all ids empty.
        /// </summary>
        public VRZoneReportObservation(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads the given id at once; a miss leaves the object cleared rather than throwing.
        /// </summary>
        public VRZoneReportObservation(DBInfo dbinfo, Guid VRZoneReportObservationID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(VRZoneReportObservationID);
        }

        /// <summary>
        /// Sets the table and object names BaseRow works with; both constructors call it first.
        /// </summary>
        private void init()
        {
            TableName = "vrzonereportobservations";
            ObjectName = "vrzonereportobservation";
        }


        #endregion


        #region Database Access Methods


        /// <summary>
        /// Returns true only when the row exists. On a miss the object is cleared, including the id
        /// set just below, so VRZoneReportObservationID ends up empty.
        /// </summary>
        public bool Load(System.Guid VRZoneReportObservationIDToLoad)
        {
            VRZoneReportObservationID = VRZoneReportObservationIDToLoad;
            bool returnvalue = false;
            if (VRZoneReportObservationIDToLoad != System.Guid.Empty)
            {
                // Same process-wide lock as every other database step in these classes, so reads
                // and writes from different threads run one at a time.
                lock (typeof(DatabaseLocker))
                {

                    string Statement = "SELECT * FROM vrzonereportobservations WHERE vrzonereportobservationid=@vrzonereportobservationid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(Statement, conn))
                        {
                            command.Parameters.AddWithValue("@vrzonereportobservationid", VRZoneReportObservationIDToLoad);
                            using (SRSQLiteDataAdapter DataAdapter = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                DataAdapter.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        DataRow Row = dt.Rows[0];
                                        // Direct casts mean a NULL in any of these guid columns,
                                        // or in deleted, throws InvalidCastException; any nonzero
                                        // deleted value counts as deleted.
                                        _FieldID = (Guid)Row["fieldid"];
                                        _VRZoneReportID = (Guid)Row["vrzonereportid"];
                                        _CropPlantingID = (Guid)Row["cropplantingid"];
                                        _VRZoneObservationID = (Guid)Row["vrzoneobservationid"];
                                        long Deleted1 = (long)Row["deleted"];
                                        Deleted = (Deleted1 != 0);
                                        returnvalue = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            if (!returnvalue)
            {
                ClearObject();
            }
            return returnvalue;
        }

        /// <summary>
        /// Resets all ids and flags and marks the object as not stored; Load uses it on a miss and
        /// Delete after its update.
        /// </summary>
        private void ClearObject()
        {

            _VRZoneReportObservationID = Guid.Empty;
            _FieldID = Guid.Empty;
            _VRZoneReportID = Guid.Empty;
            _CropPlantingID = Guid.Empty;
            _VRZoneObservationID = Guid.Empty;
            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Saves without calling NewRevision, whereas the parameterless Save adds a revision first.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false);
        }
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Chooses UPDATE or INSERT by first querying for the id. Exceptions raised here, such as
        /// from the existence query, are logged and rethrown, while UpdateSaved and InsertNew catch
        /// their own and return false.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool returnvalue = false;

            try
            {
                // A fresh Guid cannot match an existing row, so a new object always takes the
                // insert path.
                if (_VRZoneReportObservationID == System.Guid.Empty)
                {
                    _VRZoneReportObservationID = Guid.NewGuid();
                }
                bool Found = false;
                lock (typeof(DatabaseLocker))
                {
                    string sql = "Select vrzonereportobservationid From vrzonereportobservations WHERE vrzonereportobservationid=@vrzonereportobservationid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand command = new SQLiteCommand(sql, conn))
                        {
                            conn.Open();
                            command.Parameters.AddWithValue("@vrzonereportobservationid", _VRZoneReportObservationID);
                            using (SRSQLiteDataAdapter DataAdapter = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                DataAdapter.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        Found = true;
                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }
                if (Found)
                {
                    returnvalue = UpdateSaved(AddRevision);
                }
                else
                {
                    returnvalue = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                logger.Error("VRZoneReportObservation SaveObject Failed: " + ex.ToString());
                returnvalue = false;
                throw;
            }
            return returnvalue;
        }

        /// <summary>
        /// Writes every column for the current id and then raises an Update event; NewRevision runs
        /// first when asked.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool returnvalue = false;

            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                lock (typeof(DatabaseLocker))
                {
                    // Parameters are bound by name, so the order they are added below need not
                    // match the SET list.
                    string Statement = "UPDATE vrzonereportobservations SET fieldid=@fieldid,vrzoneobservationid=@vrzoneobservationid,vrzonereportid=@vrzonereportid,cropplantingid=@cropplantingid,deleted=@deleted "
                                       + " WHERE vrzonereportobservationid=@vrzonereportobservationid;";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(Statement, conn))
                        {
                            cmd.Parameters.AddWithValue("@fieldid", _FieldID);
                            cmd.Parameters.AddWithValue("@vrzonereportid", _VRZoneReportID);
                            cmd.Parameters.AddWithValue("@cropplantingid", _CropPlantingID);
                            cmd.Parameters.AddWithValue("@vrzoneobservationid", _VRZoneObservationID);
                            long Deleted1 = Deleted ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", Deleted1);
                            cmd.Parameters.AddWithValue("@vrzonereportobservationid", _VRZoneReportObservationID);
                            cmd.ExecuteNonQuery();
                        }
                        conn.Close();
                    }
                    ExistsInDatabase = true;
                }
                returnvalue = true;
                // The event fires only after the write succeeded, because an exception skips to
                // the catch. An exception thrown by the listener is caught as well and makes the
                // method return false, although the row is already written.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.VRZoneReportObservation_Changed(_VRZoneReportID, _VRZoneReportObservationID, CREventTypeVerb.Update);
                }

            }
            catch (Exception ex)
            {
                logger.Error("VRZoneReportObservation UpdateSaved Failed: " + ex.ToString());
                returnvalue = false;
            }
            return returnvalue;
        }


        /// <summary>
        /// Adds a new row under the current id and then raises a Create event; errors are logged
        /// and returned as false.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool returnvalue = false;

            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                lock (typeof(DatabaseLocker))
                {
                    string Statement = "INSERT INTO vrzonereportobservations (vrzonereportobservationid,deleted,fieldid,vrzonereportid,cropplantingid,vrzoneobservationid) " +
                                        "VALUES (@vrzonereportobservationid,@deleted,@fieldid,@vrzonereportid,@cropplantingid,@vrzoneobservationid);";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(Statement, conn))
                        {
                            cmd.Parameters.AddWithValue("@fieldid", _FieldID);
                            cmd.Parameters.AddWithValue("@vrzonereportid", _VRZoneReportID);
                            cmd.Parameters.AddWithValue("@cropplantingid", _CropPlantingID);
                            cmd.Parameters.AddWithValue("@vrzoneobservationid", _VRZoneObservationID);
                            long Deleted1 = Deleted ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", Deleted1);
                            cmd.Parameters.AddWithValue("@vrzonereportobservationid", _VRZoneReportObservationID);
                            cmd.ExecuteNonQuery();
                        }
                        conn.Close();
                    }
                    ExistsInDatabase = true;
                }
                returnvalue = true;
                // Listeners get the parent report id and the new row's id with the Create verb.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.VRZoneReportObservation_Changed(_VRZoneReportID, _VRZoneReportObservationID, CREventTypeVerb.Create);
                }
            }
            catch (Exception ex)
            {
                logger.Error("VRZoneReportObservation InsertNew Failed:" + ex.ToString());
                returnvalue = false;
            }
            return returnvalue;
        }



        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Soft delete that sets deleted=1 and then sends a Destroy event.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool returnvalue = false;

            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                // The ids are copied first because ClearObject below wipes the fields; without
                // these copies the Destroy event would carry two empty guids.
                var vrzrid = _VRZoneReportID;
                var vrzroid = _VRZoneReportObservationID;
                lock (typeof(DatabaseLocker))
                {
                    string Statement = "Update vrzonereportobservations set deleted=1 WHERE vrzonereportobservationid=@vrzonereportobservationid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(Statement, conn))
                        {
                            conn.Open();
                            cmd.Parameters.AddWithValue("@vrzonereportobservationid", _VRZoneReportObservationID);
                            cmd.ExecuteNonQuery();
                            // Clearing here, before Deleted is set below, leaves the object with
                            // empty fields and ExistsInDatabase false.
                            ClearObject();
                        }
                        conn.Close();
                    }
                }
                // Deleted is set after clearing, so the object ends with empty ids but Deleted
                // true; saving it again generates a new Guid and inserts a new row.
                Deleted = true;

                returnvalue = true;
                if (DBInfo.CREventSource != null)
                {
                    // Uses the copied ids, so listeners learn which report and observation were
                    // deleted.
                    DBInfo.CREventSource.VRZoneReportObservation_Changed(vrzrid, vrzroid, CREventTypeVerb.Destroy);
                }
            }
            catch (Exception ex)
            {
                logger.Error("VRZoneReportObservation Delete Failed: " + ex.ToString());
                returnvalue = false;
            }
            return returnvalue;
        }

        #endregion




    }



    /// <summary>
    /// Plain-field copy of an observation row for bulk writes; this path holds no DBInfo and raises
    /// no change events.
    /// </summary>
    public class VRZoneReportObservation_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate
    {
        public Guid VRZoneReportObservationID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public string TableName { get; set; } = "vrzonereportobservations";
        public Guid VRZoneReportID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public Guid VRZoneObservationID = Guid.Empty;
        /// <summary>
        /// Key the bulk writer uses to identify this row.
        /// </summary>
        public Guid UniqueRowID { get { return VRZoneReportObservationID; } }
        public bool Deleted;

        /// <summary>
        /// Writes the row with INSERT OR REPLACE, so a conflict on a unique key replaces the old
        /// row. With ReuseCommand false it rebuilds Cmd1 and its six parameters; with true it only
        /// sets new values, so the first call in a run must pass false.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException for any other ICommandWrapper implementation.
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = wrapper.Cmd1;
            if (!ReuseCommand)
            {
                if (wrapper.Cmd1 == null)
                {
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before a new one replaces it on the
                    // wrapper.
                    wrapper.Cmd1.Dispose();
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                }
                cmd = wrapper.Cmd1;
                cmd.Parameters.Clear();
                string Statement = "INSERT OR REPLACE INTO vrzonereportobservations (vrzonereportobservationid,deleted,fieldid,vrzonereportid,cropplantingid,vrzoneobservationid) " +
                                           "VALUES (@vrzonereportobservationid,@deleted,@fieldid,@vrzonereportid,@cropplantingid,@vrzoneobservationid);";
                cmd.CommandText = Statement;
                SQLiteParameter srp1 = cmd.CreateParameter();
                SQLiteParameter srp2 = cmd.CreateParameter();
                SQLiteParameter srp3 = cmd.CreateParameter();
                SQLiteParameter srp4 = cmd.CreateParameter();
                SQLiteParameter srp5 = cmd.CreateParameter();
                SQLiteParameter srp6 = cmd.CreateParameter();

                srp1.ParameterName = "@vrzonereportobservationid";
                srp2.ParameterName = "@deleted";
                srp3.ParameterName = "@fieldid";
                srp4.ParameterName = "@vrzonereportid";
                srp5.ParameterName = "@cropplantingid";
                srp6.ParameterName = "@vrzoneobservationid";


                cmd.Parameters.Add(srp1);
                cmd.Parameters.Add(srp2);
                cmd.Parameters.Add(srp3);
                cmd.Parameters.Add(srp4);
                cmd.Parameters.Add(srp5);
                cmd.Parameters.Add(srp6);
            }
            // Indexes must follow the order the parameters were added above: id, deleted, fieldid,
            // vrzonereportid, cropplantingid, vrzoneobservationid.
            cmd.Parameters[0].Value = VRZoneReportObservationID;
            long longDeleted = Deleted ? 1 : 0;
            cmd.Parameters[1].Value = longDeleted;
            cmd.Parameters[2].Value = FieldID;
            cmd.Parameters[3].Value = VRZoneReportID;
            cmd.Parameters[4].Value = CropPlantingID;
            cmd.Parameters[5].Value = VRZoneObservationID;
            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Compares only table names, so every observation row compares equal to another and
        /// sorting groups rows by table.
        /// </summary>
        public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

    }
}
