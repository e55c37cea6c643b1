/*
 * Stores one row of a SQLite table that ties a field scouting report to a field, a crop planting
 * and a weed observation by their IDs. The constructors set the table names and can load a row by
 * key. Save checks whether the key is already in the table and then updates or inserts the four
 * link columns plus the deleted flag; Delete only sets the flag and then empties the object. Each
 * database step opens its own connection from DBInfo.ConnectionString under the lock on the
 * DatabaseLocker type. Each successful write raises a change event on DBInfo.CREventSource
 * carrying all five IDs, when that source is set.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

using System;

using System.Data;

using System.Data.SQLite;

//These objects are read-write.

namespace CropRecordsClientDB
{
    public class FieldScoutingReportField : ReportFieldBaseRow, IFieldScoutingReportField
    {
        /// <summary>
        /// Row key. Guid.Empty marks an object with no row yet, and SaveObject fills it with a new
        /// GUID on the first save.
        /// </summary>
        Guid _FieldScoutingReportFieldID = Guid.Empty;
        Guid _FieldID = Guid.Empty;
        /// <summary>
        /// Parent report's ID. This ties rows of this table to a FieldScoutingReport, and it is
        /// written on every insert and update.
        /// </summary>
        Guid _FieldScoutingReportID = Guid.Empty;
        Guid _CropPlantingID = Guid.Empty;
        /// <summary>
        /// Only IDs are held for the linked records; the properties below build objects from them
        /// on demand.
        /// </summary>
        Guid _WeedObservationID = Guid.Empty;
        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        //Property that returns the standard RowID, by returning the FieldScoutingReportFieldID
        public override Guid RowID()
        {
            // Returns the key through the property, whose getter just returns the field, so both
            // give the same value.
            return FieldScoutingReportFieldID;
        }

        public Guid FieldScoutingReportFieldID
        {
            get { return _FieldScoutingReportFieldID; }
            set
            {
                _FieldScoutingReportFieldID = value;
            }
        }

        public Guid FieldID
        {
            get
            {
                return _FieldID;
            }
            set
            {
                _FieldID = value;
            }
        }

        public Field Field
        {
            // A new Field is built from DBInfo and the stored ID on each read, so repeated reads
            // return separate objects.
            get { return new Field(DBInfo, _FieldID); }
            set
            {
                // Null is ignored, so the link can only be cleared by setting FieldID to
                // Guid.Empty.
                if (value != null) _FieldID = value.FieldID;
            }
        }

        public IField IField
        {
            // Gives the same field as Field, typed as the interface; both setters write the same
            // _FieldID.
            get { return new Field(DBInfo, _FieldID); }
            set
            {
                if (value != null) _FieldID = value.FieldID;
            }
        }

        public Guid FieldScoutingReportID
        {
            get { return _FieldScoutingReportID; }
            set
            {
                // Changing this moves the row to another report on the next Save, because
                // UpdateSaved writes fieldscoutingreportid along with the other links.
                _FieldScoutingReportID = value;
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

        public CropPlanting CropPlanting
        {
            // Built fresh from _CropPlantingID on every read, in the same way as Field.
            get { return new CropPlanting(DBInfo, _CropPlantingID); }
            set
            {
                if (value != null) _CropPlantingID = value.CropPlantingID;
            }
        }

        public ICropPlanting ICropPlanting
        {
            get { return new CropPlanting(DBInfo, _CropPlantingID); }
            set
            {
                if (value != null) _CropPlantingID = value.CropPlantingID;
            }
        }

        public Guid WeedObservationID
        {
            get
            {
                return _WeedObservationID;
            }
            set
            {
                _WeedObservationID = value;
            }
        }

        public IWeedObservation IWeedObservation
        {
            // The weed observation has only an interface-typed accessor; a fresh WeedObservation
            // is built from the stored ID on every read.
            get { return new WeedObservation(DBInfo, _WeedObservationID); }
            set
            {
                if (value != null) _WeedObservationID = value.WeedObservationID;
            }
        }

        public FieldScoutingReportField(DBInfo dbinfo)
        {
            // Leaves every ID empty, so the first Save generates a key and inserts a row.
            init();

            //Save the reference to the database info, so we can read/write 
            DBInfo = dbinfo;
        }


        /// <summary>
        /// FieldScoutingReportField(dbinfo object, fieldscoutingreportfieldid) used for reading a field scouting report field from a particular database, and putting it in this object.
        /// This is typically used when the settings for connecting to the database need to come in as a parameter. 
        /// In this case, the calling class must create a DBInfo object, and populate it with the needed settings.
        /// </summary>
        /// <param name="dbinfo">DBInfo</param>
        /// <param name="FieldScoutingReportFieldID"></param>
        public FieldScoutingReportField(DBInfo dbinfo, Guid FieldScoutingReportFieldID)
        {
            init();
            // DBInfo has to be set before Load, which builds its connection from it.
            DBInfo = dbinfo;
            // A miss isn't reported to the caller here. The object then holds Guid.Empty for every
            // ID, and ExistsInDatabase is false.
            Load(FieldScoutingReportFieldID);
        }



        private void init()
        {
            // Matches the table named in each SQL statement below.
            TableName = "fieldscoutingreportfields";
            ObjectName = "fieldscoutingreportfield";
        }





        /// <summary>
        /// Load an object from the database.
        /// </summary>
        /// <param name="FieldScoutingReportFieldIDToLoad"></param>
        /// <returns>true if the object was found.</returns>
        public bool Load(Guid FieldScoutingReportFieldIDToLoad)
        {
            // The key is set first so that a found row keeps it; ClearObject sets it back to
            // Guid.Empty when nothing is found. Example: a key with no row runs the query, gets
            // zero rows, and ends with every ID empty and Deleted false.
            this.FieldScoutingReportFieldID = FieldScoutingReportFieldIDToLoad;
            bool success = false;
            if (FieldScoutingReportFieldIDToLoad != Guid.Empty)
            {
                // All database work in this class takes this same lock on the DatabaseLocker type,
                // so these reads and writes run one at a time with any other code that locks that
                // type.
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT * FROM fieldscoutingreportfields WHERE fieldscoutingreportfieldid=@fieldscoutingreportfieldid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cmd.Parameters.AddWithValue("@fieldscoutingreportfieldid", FieldScoutingReportFieldIDToLoad);
                            using (SRSQLiteDataAdapter SQA = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dtRows = new DataTable();
                                SQA.Fill(dtRows);
                                if (dtRows != null && dtRows.Rows.Count > 0)
                                {
                                    DataRow dr = dtRows.Rows[0];
                                    // Each column is cast straight to Guid, so a NULL or non-GUID
                                    // value throws InvalidCastException. Load doesn't catch it, so
                                    // when called from the loading constructor it escapes the
                                    // constructor.
                                    _FieldID = (Guid)dr["fieldid"];
                                    _FieldScoutingReportID = (Guid)dr["fieldscoutingreportid"];
                                    _CropPlantingID = (Guid)dr["cropplantingid"];
                                    _WeedObservationID = (Guid)dr["weedobservationid"];
                                    long deletedLongAsBoolean = (long)dr["deleted"];
                                    // Nonzero means deleted; the writers in this class store only
                                    // 0 or 1.
                                    Deleted = (deletedLongAsBoolean != 0);
                                    success = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        cn.Close();
                    }
                }
            }
            if (!success)
            {
                ClearObject();
            }
            return success;
        }


        /// <summary>
        /// Every link ID goes back to Guid.Empty, and both flags are reset, so the object looks
        /// newly built apart from DBInfo.
        /// </summary>
        private void ClearObject()
        {
            _FieldScoutingReportFieldID = Guid.Empty;
            _FieldID = Guid.Empty;
            _FieldScoutingReportID = Guid.Empty;
            _CropPlantingID = Guid.Empty;
            _WeedObservationID = Guid.Empty;
            Deleted = false;
            ExistsInDatabase = false;
        }



        /// <summary>
        /// Save this object to the database without adding a new revision.
        /// </summary>
        public bool Save(Revision revision)
        {
            // AddRevision is false, so the row is written without calling NewRevision.
            return SaveObject(AddRevision: false);
        }


        /// <summary>
        /// Save this object to the database
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            // The revisioned path: NewRevision runs before the INSERT or UPDATE.
            return SaveObject(AddRevision: true);
        }

        private bool SaveObject(bool AddRevision)
        {
            bool success = false;
            try
            {
                // The key is generated before the existence check, so a new object's key never
                // matches and the row goes through InsertNew.
                if (_FieldScoutingReportFieldID == Guid.Empty)
                {
                    _FieldScoutingReportFieldID = Guid.NewGuid();
                }



                bool fieldExistsInDatabase = false;
                // The table itself decides between update and insert, not ExistsInDatabase, so an
                // object given a known key by hand updates that row.
                lock (typeof(DatabaseLocker))
                {
                    string sql = "Select fieldscoutingreportfieldid From fieldscoutingreportfields WHERE fieldscoutingreportfieldid=@fieldscoutingreportfieldid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cn.Open();
                            cmd.Parameters.AddWithValue("@fieldscoutingreportfieldid", _FieldScoutingReportFieldID);
                            using (SRSQLiteDataAdapter SQA = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dtBooks = new DataTable();
                                SQA.Fill(dtBooks);
                                if (dtBooks != null && dtBooks.Rows.Count > 0)
                                {
                                    fieldExistsInDatabase = true;
                                }
                            }
                        }
                        cn.Close();
                    }
                }
                // Failures inside UpdateSaved and InsertNew are caught there and come back as
                // false. Only an exception from the existence query reaches the catch below, which
                // logs it and rethrows it.
                if (fieldExistsInDatabase == true)
                {
                    success = UpdateSaved(AddRevision);
                }
                else
                {
                    success = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                logger.Error("Field SaveObject Failed: " + ex.ToString());
                success = false;
                throw;
            }
            return success;
        }

        private bool UpdateSaved(bool AddRevision)
        {
            bool success = false;

            try
            {

                // NewRevision is inside the try, so a throw from it skips the UPDATE and returns
                // false.
                if (AddRevision == true)
                {
                    NewRevision();
                }



                lock (typeof(DatabaseLocker))
                {
                    // Parameters are matched by name, so the order in which they are added below
                    // need not follow the column order here.
                    string sql = "UPDATE fieldscoutingreportfields SET fieldid=@fieldid" +
                       ",weedobservationid=@weedobservationid" +
                       ",fieldscoutingreportid=@fieldscoutingreportid" +
                       ",cropplantingid=@cropplantingid,deleted=@deleted " +
                        " WHERE fieldscoutingreportfieldid=@fieldscoutingreportfieldid;";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cmd.Parameters.AddWithValue("@fieldid", _FieldID);
                            cmd.Parameters.AddWithValue("@fieldscoutingreportid", _FieldScoutingReportID);
                            cmd.Parameters.AddWithValue("@cropplantingid", _CropPlantingID);
                            cmd.Parameters.AddWithValue("@weedobservationid", _WeedObservationID);
                            long l;
                            // Stored as an integer flag: 1 for deleted, 0 otherwise.
                            if (Deleted == true) l = 1; else l = 0;
                            cmd.Parameters.AddWithValue("@deleted", l);
                            cmd.Parameters.AddWithValue("@fieldscoutingreportfieldid", _FieldScoutingReportFieldID);
                            cmd.ExecuteNonQuery();
                        }
                        cn.Close();
                    }
                    // Set inside the lock right after the statement runs without throwing.
                    ExistsInDatabase = true;
                }

                // The event goes out after the lock is released and carries the row key plus all
                // four link IDs. A throw from the handler is caught below and turns the result to
                // false, even though the row is already written.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FieldScoutingReportField_Changed(FieldScoutingReportFieldID,_FieldScoutingReportID,_WeedObservationID,_FieldID,_CropPlantingID, CREventTypeVerb.Update);
                }

                success = true;//Only gets set to true if no exceptions are thrown.
            }
            catch (Exception ex)
            {
                logger.Error("FieldScoutingReportField UpdateSaved Failed: " + ex.ToString());
                success = false;
            }
            return success;
        }

        private bool InsertNew(bool AddRevision)
        {
            bool success = false;
            try
            {
                if (AddRevision == true)
                {
                    NewRevision();
                }


                lock (typeof(DatabaseLocker))
                {
                    // Inserts the same six columns that UpdateSaved sets, so a row has the same
                    // shape whichever path wrote it.
                    string sql = "INSERT INTO fieldscoutingreportfields (fieldscoutingreportfieldid,deleted,fieldid,fieldscoutingreportid,cropplantingid,weedobservationid) " +
                        "VALUES (@fieldscoutingreportfieldid,@deleted,@fieldid,@fieldscoutingreportid,@cropplantingid,@weedobservationid);";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cmd.Parameters.AddWithValue("@fieldid", _FieldID);
                            cmd.Parameters.AddWithValue("@fieldscoutingreportid", _FieldScoutingReportID);
                            cmd.Parameters.AddWithValue("@cropplantingid", _CropPlantingID);
                            cmd.Parameters.AddWithValue("@weedobservationid", _WeedObservationID);
                            long l;
                            if (Deleted == true) l = 1; else l = 0;
                            cmd.Parameters.AddWithValue("@deleted", l);
                            cmd.Parameters.AddWithValue("@fieldscoutingreportfieldid", _FieldScoutingReportFieldID);
                            cmd.ExecuteNonQuery();
                        }
                        cn.Close();
                    }
                    ExistsInDatabase = true;
                }
                if (DBInfo.CREventSource != null)
                {
                    // Create carries the key that SaveObject generated for a new object.
                    DBInfo.CREventSource.FieldScoutingReportField_Changed(FieldScoutingReportFieldID, _FieldScoutingReportID, _WeedObservationID, _FieldID , _CropPlantingID, CREventTypeVerb.Create);
                }


                success = true;//Only gets set to true if no exceptions are thrown.
            }

            catch (Exception ex)
            {
                logger.Error("FieldScoutingReportField InsertNew Failed:" + ex.ToString());
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Delete this record
        /// </summary>
        /// <returns></returns>
        public override bool Delete()
        {
            // Always adds a deleted revision; Delete(false) skips it.
            return Delete(AddRevision: true);

        }

        /// <summary>
        /// Mark this field scouting report field as deleted in the database.
        /// </summary>
        /// <returns></returns>
        public bool Delete(bool AddRevision)
        {
            bool success = false;

            try
            {
                if (AddRevision == true)
                {
                    // Runs before the flag is set; a throw skips the update and the method returns
                    // false.
                    NewDeletedRevision();
                }


                // All five IDs are copied before ClearObject empties them, so the Destroy event
                // can still name the row and its links.
                Guid localFieldScoutingReportFieldID = _FieldScoutingReportFieldID;
                Guid localFieldScoutingReportID = _FieldScoutingReportID;
                Guid localWeedObservationID = _WeedObservationID;
                Guid localFieldID = _FieldID;
                Guid localCropPlantingID = _CropPlantingID;

                lock (typeof(DatabaseLocker))
                {
                    // Soft delete: the row remains with deleted set to 1, and a later Load of this
                    // key finds it with Deleted true.
                    string sql = "Update fieldscoutingreportfields set deleted=1 WHERE fieldscoutingreportfieldid=@fieldscoutingreportfieldid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cn.Open();
                            // With an empty key the UPDATE changes no row, yet the method still
                            // returns true and raises Destroy with empty IDs.
                            cmd.Parameters.AddWithValue("@fieldscoutingreportfieldid", _FieldScoutingReportFieldID);
                            cmd.ExecuteNonQuery();
                            // After this the object has no key and ExistsInDatabase is false, so a
                            // following Save inserts a new row under a new GUID.
                            ClearObject();
                        }
                        cn.Close();
                    }
                }
                // Set after ClearObject, which had reset it to false, so the emptied object still
                // reads as deleted; a Save after this would write deleted as 1 under a new key.
                Deleted = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FieldScoutingReportField_Changed(localFieldScoutingReportFieldID, localFieldScoutingReportID, localWeedObservationID, localFieldID, localCropPlantingID, CREventTypeVerb.Destroy);
                }
                success = true;//Only gets set to true if no exceptions are thrown.
            }
            catch (Exception ex)
            {
                logger.Error("Field Delete Failed: " + ex.ToString());
                success = false;
            }
            return success;
        }
    }
}
