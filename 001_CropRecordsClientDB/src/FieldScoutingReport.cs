/*
 * Persists one field scouting report row in a SQLite table. The constructors set the table and
 * object names and can load a row by key; the fields hold that row's columns, and Save or Delete
 * write them back. Save first makes sure the object has an ID, asks the table whether that ID is
 * already stored, and then runs an UPDATE or an INSERT; Delete only flags the row. Each database
 * step takes the lock on the DatabaseLocker type and opens its own connection from
 * DBInfo.ConnectionString. After a successful write, a change event carrying the report and farm
 * IDs goes to DBInfo.CREventSource when one is set.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using Newtonsoft.Json;

using System;
using System.Collections.Generic;

using System.Data;

using System.Data.SQLite;
using System.Linq;

namespace CropRecordsClientDB
{
    public class FieldScoutingReport : ReportBaseRow, IFieldScoutingReport
    {
        /// <summary>
        /// Row key. Guid.Empty marks an object with no row yet, and SaveObject replaces it with a
        /// fresh GUID on the first save.
        /// </summary>
        Guid _FieldScoutingReportID = Guid.Empty;
        /// <summary>
        /// Value of the createdbyfarmcontactid column; the FarmContact and IFarmContact properties
        /// read and write only this ID.
        /// </summary>
        Guid _CreatedByFarmContactID = Guid.Empty;
        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        //Property that returns the standard RowID, by returning the FieldScoutingReportID
        public override Guid RowID()
        {
            // Answers the base class's RowID with the report's own key, so it reads Guid.Empty
            // until the object is loaded or saved.
            return _FieldScoutingReportID;
        }

        public Guid FieldScoutingReportID
        {
            get { return _FieldScoutingReportID; }
            set
            {
                // Setting the key by hand loads nothing. Load and Reload use it as the lookup key,
                // and the next Save updates the row with this ID if it exists or inserts one under
                // it.
                _FieldScoutingReportID = value;
            }
        }

        public IFarm IFarm
        {
            // A new Farm_Desktop is built from DBInfo and the stored farm ID on every read, so
            // repeated reads return separate objects.
            get { return new Farm_Desktop(DBInfo, _FarmID); }
            set
            {
                // Only the farm ID is copied and null is ignored, so assigning null leaves the
                // current farm link in place.
                if (value != null) _FarmID = value.FarmID;
            }
        }

        public Guid CreatedByFarmContactID
        {
            get { return _CreatedByFarmContactID; }
            set
            {
                _CreatedByFarmContactID = value;
            }
        }

        /// <summary>
        /// The JsonIgnore attribute keeps Json.NET from serializing this concrete-typed property;
        /// IFarmContact below carries the same contact ID and has no such attribute.
        /// </summary>
        [JsonIgnore]
        public FarmContact FarmContact
        {
            get
            {
                // A new FarmContact is built from DBInfo and the stored contact ID on each read.
                return new FarmContact(DBInfo, _CreatedByFarmContactID);

            }
            set
            {
                // Null is ignored, so this setter can't clear the link; setting
                // CreatedByFarmContactID to Guid.Empty does that.
                if (value != null) _CreatedByFarmContactID = value.FarmContactID;
            }
        }

        public IFarmContact IFarmContact
        {
            get { return new FarmContact(DBInfo, _CreatedByFarmContactID); }
            set
            {
                if (value != null) _CreatedByFarmContactID = value.FarmContactID;
            }
        }

        /// <summary>
        /// Constructor for a new, empty field scouting report.
        /// </summary>
        /// <param name="dbinfo"></param>
        public FieldScoutingReport(DBInfo dbinfo)
        {
            // Nothing is read from the database; the ID stays Guid.Empty, so the first Save
            // generates a GUID and inserts a row.
            init();

            //Save the reference to the database info, so we can read/write 
            DBInfo = dbinfo;
        }

        /// <summary>
        /// FieldScoutingReport(dbinfo object, fieldscoutingreportid) used for reading a field scouting report from a particular database, and putting it in this object.
        /// This is typically used when the settings for connecting to the database need to come in as a parameter. 
        /// In this case, the calling class must create a DBInfo object, and populate it with the needed settings.
        /// </summary>
        /// <param name="dbinfo">DBInfo</param>
        /// <param name="FieldScoutingReportID"></param>
        public FieldScoutingReport(DBInfo dbinfo, Guid FieldScoutingReportID)
        {
            init();
            // DBInfo must be assigned before Load, which builds its connection from
            // DBInfo.ConnectionString.
            DBInfo = dbinfo;
            // Load's result is dropped. When no row matches, the object is left cleared with an
            // empty ID and ExistsInDatabase false, and callers can check those to tell.
            Load(FieldScoutingReportID);
        }



        private void init()
        {
            // The table name here matches the one written out by hand in each SQL statement of
            // this class.
            TableName = "fieldscoutingreports";
            ObjectName = "fieldscoutingreport";
        }



        /// <summary>
        /// Reload this object using the current settings in _FieldScoutingReportID
        /// </summary>
        /// <returns>true if reading succeeded.</returns>
        public bool Reload()
        {
            // Re-reads the row for the current ID. If the ID is empty or no row matches it, the
            // object is cleared and false is returned.
            return Load(_FieldScoutingReportID);
        }

        /// <summary>
        /// Load an object from the database.
        /// </summary>
        /// <param name="FieldScoutingReportIDToLoad"></param>
        /// <returns>true if the object was found.</returns>
        public bool Load(Guid FieldScoutingReportIDToLoad)
        {
            // The key is set first so that a found row keeps it; on a miss, ClearObject resets it
            // to Guid.Empty. Example: Load(Guid.Empty) skips the query, success stays false, and
            // the object ends fully cleared.
            this.FieldScoutingReportID = FieldScoutingReportIDToLoad;
            bool success = false;
            if (FieldScoutingReportIDToLoad != Guid.Empty)
            {
                // Serializes this read with every other block in the process that locks the
                // DatabaseLocker type.
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT * FROM fieldscoutingreports WHERE fieldscoutingreportid=@fieldscoutingreportid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cmd.Parameters.AddWithValue("@fieldscoutingreportid", FieldScoutingReportIDToLoad);
                            using (SRSQLiteDataAdapter SQA = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dtRows = new DataTable();
                                SQA.Fill(dtRows);
                                if (dtRows != null && dtRows.Rows.Count > 0)
                                {
                                    // Only the first returned row is read.
                                    DataRow dr = dtRows.Rows[0];
                                    // The direct casts need non-null values of the expected types.
                                    // A NULL in a GUID or integer column throws
                                    // InvalidCastException, which isn't caught here and reaches
                                    // the caller, including through the loading constructor.
                                    _FarmID = (Guid)dr["farmid"];
                                    _CreatedByFarmContactID = (Guid)dr["createdbyfarmcontactid"];
                                    _Description = dr["description"].ToString();
                                    // reportdate holds UTC ticks, so the stored long is wrapped
                                    // back into a DateTime with Kind set to Utc rather than
                                    // converted.
                                    _ReportDate = new DateTime((long)dr["reportdate"], DateTimeKind.Utc);
                                    long deletedLongAsBoolean = (long)dr["deleted"];
                                    // Any nonzero value counts as deleted; the writers in this
                                    // class store only 0 or 1.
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
                // ClearObject also covers the empty-ID case, so a failed Load never leaves values
                // from an earlier row behind.
                ClearObject();
            }
            return success;
        }

        private void ClearObject()
        {
            _FieldScoutingReportID = Guid.Empty;
            _FarmID = Guid.Empty;
            _CreatedByFarmContactID = Guid.Empty;
            _Description = "";
            // A cleared date holds local time, while a loaded one has Kind Utc; both pass through
            // ToUniversalTime when written.
            _ReportDate = DateTime.Now;
            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Save this object to the database without adding a new revision.
        /// </summary>
        public bool Save(Revision revision)
        {
            // Takes the same save path as Save(), but with AddRevision false, so NewRevision is
            // not called.
            return SaveObject(false);
        }

        /// <summary>
        /// Save this object to the database
        /// </summary>
        /// <returns></returns>
        public override bool Save()
        {
            return SaveObject(AddRevision: true);
        }

        private bool SaveObject(bool AddRevision)
        {
            bool success = false;
            try
            {
                // A new object gets its GUID here, before the existence check, so the check finds
                // nothing and the row goes through InsertNew.
                if (_FieldScoutingReportID == Guid.Empty)
                {
                    _FieldScoutingReportID = Guid.NewGuid();
                }



                bool fieldExistsInDatabase = false;
                lock (typeof(DatabaseLocker))
                {
                    // The table decides between update and insert, not ExistsInDatabase, so an
                    // object given a known ID by hand updates that row.
                    string sql = "Select fieldscoutingreportid From fieldscoutingreports WHERE fieldscoutingreportid=@fieldscoutingreportid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cn.Open();
                            cmd.Parameters.AddWithValue("@fieldscoutingreportid", _FieldScoutingReportID);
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
                // UpdateSaved and InsertNew catch their own exceptions and return false. Only an
                // exception from the existence query above reaches the catch below, where it is
                // logged and rethrown.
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
                // On this path the exception propagates with its original stack, and the false
                // assigned above is never returned.
                throw;
            }
            return success;
        }

        private bool UpdateSaved(bool AddRevision)
        {
            bool success = false;

            try
            {

                // NewRevision runs inside the try before the UPDATE, so a throw from it skips the
                // write and the method returns false.
                if (AddRevision == true)
                {
                    NewRevision();
                }



                lock (typeof(DatabaseLocker))
                {
                    // Every non-key column is written from the object's fields, so a field never
                    // set on this object replaces the stored value with its default.
                    string sql = "UPDATE fieldscoutingreports SET farmid=@farmid,reportdate=@reportdate,createdbyfarmcontactid=@createdbyfarmcontactid,description=@description,deleted=@deleted " +
                        " WHERE fieldscoutingreportid=@fieldscoutingreportid;";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cmd.Parameters.AddWithValue("@farmid", _FarmID);
                            cmd.Parameters.AddWithValue("@createdbyfarmcontactid", _CreatedByFarmContactID);
                            cmd.Parameters.AddWithValue("@description", _Description);
                            // Ticks is written after converting to UTC, and Load marks the
                            // value as UTC, so the same instant is read back.
                            cmd.Parameters.AddWithValue("@reportdate", _ReportDate.ToUniversalTime().Ticks);
                            long l;
                            // The flag is stored as the integer 1 or 0, and Load reads any nonzero
                            // value back as true.
                            if (Deleted == true) l = 1; else l = 0;
                            cmd.Parameters.AddWithValue("@deleted", l);
                            cmd.Parameters.AddWithValue("@fieldscoutingreportid", _FieldScoutingReportID);
                            cmd.ExecuteNonQuery();
                        }
                        cn.Close();
                    }
                    ExistsInDatabase = true;
                }

                // The event is raised after the lock is released and the row is written. An
                // exception from the handler lands in the catch below, so false can come back for
                // a row that was saved.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FieldScoutingReport_Changed(FieldScoutingReportID, _FarmID, CREventTypeVerb.Update);
                }

                success = true;//Only gets set to true if no exceptions are thrown.
            }
            catch (Exception ex)
            {
                logger.Error("FieldScoutingReport UpdateSaved Failed: " + ex.ToString());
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
                    // Writes the same six columns that UpdateSaved sets, with the report date
                    // converted to UTC ticks in the same way.
                    string sql = "INSERT INTO fieldscoutingreports (fieldscoutingreportid,deleted,farmid,createdbyfarmcontactid,description,reportdate) " +
                        "VALUES (@fieldscoutingreportid,@deleted,@farmid,@createdbyfarmcontactid,@description,@reportdate);";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cmd.Parameters.AddWithValue("@farmid", _FarmID);
                            cmd.Parameters.AddWithValue("@createdbyfarmcontactid", _CreatedByFarmContactID);
                            cmd.Parameters.AddWithValue("@description", _Description);
                            cmd.Parameters.AddWithValue("@reportdate", _ReportDate.ToUniversalTime().Ticks);
                            long l;
                            if (Deleted == true) l = 1; else l = 0;
                            cmd.Parameters.AddWithValue("@deleted", l);
                            cmd.Parameters.AddWithValue("@fieldscoutingreportid", _FieldScoutingReportID);
                            cmd.ExecuteNonQuery();
                        }
                        cn.Close();
                    }
                    ExistsInDatabase = true;

                }
                if (DBInfo.CREventSource != null)
                {
                    // For a new object, the ID sent with Create is the one generated in
                    // SaveObject.
                    DBInfo.CREventSource.FieldScoutingReport_Changed(FieldScoutingReportID, _FarmID, CREventTypeVerb.Create);
                }



                success = true;//Only gets set to true if no exceptions are thrown.
            }

            catch (Exception ex)
            {
                logger.Error("FieldScoutingReport InsertNew Failed:" + ex.ToString());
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
            // Delete() always asks for a deleted revision; Delete(false) skips it.
            return Delete(AddRevision: true);

        }

        /// <summary>
        /// Mark this field scouting report as deleted in the database.
        /// </summary>
        /// <returns></returns>
        public bool Delete(bool AddRevision)
        {
            bool success = false;

            try
            {
                if (AddRevision == true)
                {
                    // NewDeletedRevision runs before the row is flagged; a throw from it skips the
                    // update and the method returns false.
                    NewDeletedRevision();
                }


                // The IDs are copied because ClearObject below empties the fields, and the Destroy
                // event still needs the report and farm IDs.
                Guid fieldScoutingReportIDLocal = _FieldScoutingReportID;
                Guid farmIDLocal = _FarmID;


                lock (typeof(DatabaseLocker))
                {
                    // The row stays in the table with deleted set to 1, so a later Load of this
                    // key still finds it, with Deleted true.
                    string sql = "Update fieldscoutingreports set deleted=1 WHERE fieldscoutingreportid=@fieldscoutingreportid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cn.Open();
                            // With an empty ID the UPDATE changes no row, yet the method still
                            // returns true and raises Destroy with Guid.Empty.
                            cmd.Parameters.AddWithValue("@fieldscoutingreportid", _FieldScoutingReportID);
                            cmd.ExecuteNonQuery();
                            // After this the object has an empty ID and ExistsInDatabase false, so
                            // a later Save would insert a new row under a new GUID.
                            ClearObject();
                        }
                        cn.Close();
                    }
                }
                // Set after ClearObject, which had reset it to false, so the emptied object still
                // reports itself as deleted.
                Deleted = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FieldScoutingReport_Changed(fieldScoutingReportIDLocal, farmIDLocal, CREventTypeVerb.Destroy);
                }
                success = true;//Only gets set to true if no exceptions are thrown.
            }
            catch (Exception ex)
            {
                logger.Error("FieldScoutingReport Delete Failed: " + ex.ToString());
                success = false;
            }
            return success;
        }

        public List<IFieldScoutingReportField> IFieldScoutingReportFields()
        {
            // The manager runs the query. Its results are cast one by one, and Cast throws
            // InvalidCastException if any element does not implement IFieldScoutingReportField.
            var results = FieldScoutingReport_Manager.FieldScoutingReportFields(this);
            return results.Cast<IFieldScoutingReportField>().ToList();
        }
    }
}
