/*
 * Maps one row of the plantstandreports SQLite table to an object that can be loaded, saved and
 * soft-deleted. Constructing with an ID calls Load, which fills the backing fields, or clears the
 * object when no row matches. SaveObject checks whether the ID already exists and routes to an
 * UPDATE or an INSERT, optionally creating a local revision first and raising a change event
 * afterwards. Every database step takes the shared DatabaseLocker lock and opens its own
 * connection from DBInfo.ConnectionString. Related farm and contact objects are built on demand
 * from the stored IDs.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data.SQLite;
using System.Data;
using System.IO;
using System.Linq;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using NLog;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    public class PlantStandReport : ReportBaseRow, IPlantStandReport
    {


        /// <summary>
        /// Identifies the row to the base class by PlantStandReportID.
        /// </summary>
        public override Guid RowID()
        {
            return PlantStandReportID;
        }
        public Guid PlantStandReportID { get; set; } = Guid.Empty;
        /// <summary>
        /// Each read builds a new Farm_Desktop from _FarmID, so repeated access creates separate
        /// objects; assigning null leaves the stored farm ID unchanged.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public IFarm IFarm
        {
            get
            {
                return new Farm_Desktop(DBInfo, _FarmID);
            }
            set
            {
                if (value != null)
                {
                    this._FarmID = value.FarmID;
                }
            }
        }
        private Guid _FarmContactID = Guid.Empty;
        public Guid FarmContactID
        {
            get
            {
                return _FarmContactID;
            }
            set
            {
                _FarmContactID = value;
            }
        }
        /// <summary>
        /// Shares the _FarmContactID backing field with FarmContactID and IFarmContact, so setting
        /// any of the three changes all of them; a null assignment is ignored.
        /// </summary>
        public FarmContact FarmContact
        {
            get
            {
                return new FarmContact(DBInfo, _FarmContactID);
            }
            set
            {
                if (value != null)
                {
                    this._FarmContactID = value.FarmContactID;
                }
            }
        }
        public IFarmContact IFarmContact
        {
            get
            {
                return new FarmContact(DBInfo, _FarmContactID);
            }
            set
            {
                if (value != null)
                {
                    this._FarmContactID = value.FarmContactID;
                }
            }
        }
        /// <summary>
        /// Defaults to the current UTC time in ticks for a new report; Load overwrites it from the
        /// stored column.
        /// </summary>
        private long _ReportDateTicks = DateTime.UtcNow.Ticks;
        public long ReportDateTicks
        {
            get
            {
                return _ReportDateTicks;
            }
            set
            {
                _ReportDateTicks = value;
            }
        }

        Logger logger = LogManager.GetCurrentClassLogger();
        
        /// <summary>
        /// Creates an empty report with no ID; the first Save assigns a new Guid.
        /// </summary>
        public PlantStandReport(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads immediately. If the ID is Guid.Empty or not found, the object is left cleared with
        /// PlantStandReportID reset to Guid.Empty.
        /// </summary>
        public PlantStandReport(DBInfo dbinfo, Guid PlantStandReportID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(PlantStandReportID);
        }
        /// <summary>
        /// Sets the table and object names this row reports to its base class; both constructors
        /// call it first.
        /// </summary>
        private void init()
        {
            TableName = @"plantstandreports";
            ObjectName = @"plantstandreport";
        }

        public bool Reload()
        {
            return Load(PlantStandReportID);
        }
        /// <summary>
        /// Returns true only when a matching row was read. The ID is assigned first so the query
        /// can bind it, but any miss ends in ClearObject; loading an unknown ID, for example,
        /// leaves PlantStandReportID at Guid.Empty and ExistsInDatabase false.
        /// </summary>
        public bool Load(Guid PlantStandReportIDToLoad)
        {
            this.PlantStandReportID = PlantStandReportIDToLoad;
            bool blnRetVal = false;

            // An empty ID skips the query entirely and falls through to ClearObject, returning
            // false.
            if (PlantStandReportIDToLoad != Guid.Empty)
            {
                // All SQLite access in this class is serialized through this shared lock object.
                lock (typeof(DatabaseLocker))
                {

                    string query = "SELECT * FROM plantstandreports WHERE plantstandreportid=@plantstandreportid";
                    using (SQLiteConnection sqlconn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        sqlconn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, sqlconn))
                        {
                            cmd.Parameters.AddWithValue("@plantstandreportid", PlantStandReportID);
                            using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                sda.Fill(dt);
                                if ((dt != null))
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        // Only the first matching row is used.
                                        DataRow dr = dt.Rows[0];
                                        _FarmID = (Guid)dr[@"farmid"];
                                        _FarmContactID = (Guid)dr[@"farmcontactid"];
                                        _Description = dr[@"description"].ToString();
                                        // Ticks are read as a 64-bit integer and ReportDate is
                                        // derived from them, so the two agree after a load.
                                        _ReportDateTicks = (long)dr[@"reportdateticks"];
                                        ReportDate = new DateTime(ReportDateTicks);
                                        // SQLite returns the flag as Int64, and any non-zero value
                                        // counts as deleted: 1 gives true, 0 gives false.
                                        long deleted = (Int64)dr[@"deleted"];
                                        Deleted = deleted == 0 ? false : true;
                                        blnRetVal = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        sqlconn.Close();
                    }
                }
            }
            if (blnRetVal == false)
            {
                ClearObject();
            }
            return blnRetVal;
        }
        /// <summary>
        /// Resets to the state of an unloaded report; the date becomes the current time rather than
        /// a stored value.
        /// </summary>
        private void ClearObject()
        {
            PlantStandReportID = Guid.Empty;
            _FarmID = Guid.Empty;
            _FarmContactID = Guid.Empty;
            _Description = "";
            _ReportDateTicks = DateTime.Now.Ticks;
            Deleted = false;
            ExistsInDatabase = false;
        }
        /// <summary>
        /// Used for revisions arriving from sync: SaveObject(false) writes the row without calling
        /// NewRevision.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false);
        }
        /// <summary>
        /// Local edits go through here, so a new revision is recorded before the row is written.
        /// </summary>
        public override bool Save()
        {
            return SaveObject(true);
        }
        /// <summary>
        /// Upserts in two steps: a SELECT under the lock decides whether the row exists, then
        /// UpdateSaved or InsertNew takes the lock again to write. A Guid.Empty ID is first
        /// replaced by a new Guid, so an unsaved report gets its identity here.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool blnRetVal = false;
            try
            {
                if (PlantStandReportID == Guid.Empty)
                {
                    this.PlantStandReportID = Guid.NewGuid();
                }

                bool boolAlreadyExists = false;
                lock (typeof(DatabaseLocker))
                {

                    string q = "Select plantstandreportid From plantstandreports WHERE plantstandreportid=@plantstandreportid";
                    using (SQLiteConnection sqlconn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(q, sqlconn))
                        {
                            sqlconn.Open();
                            cmd.Parameters.AddWithValue("@plantstandreportid", PlantStandReportID);
                            using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                sda.Fill(dt);
                                if ((dt != null))
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        boolAlreadyExists = true;
                                    }
                                }
                            }
                        }
                        sqlconn.Close();
                    }
                }

                if (boolAlreadyExists)
                {
                    blnRetVal = UpdateSaved(AddRevision);
                }
                else
                {
                    blnRetVal = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the existence check are logged and rethrown. Failures inside
                // UpdateSaved and InsertNew are caught there and surface only as a false return.
                logger.Error("Field SaveObject Failed: " + ex.ToString());
                blnRetVal = false;
                throw;
            }
            return blnRetVal;
        }
        /// <summary>
        /// Writes every column except the ID, matching the row by PlantStandReportID, and raises an
        /// Update event.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool blnRetVal = false;
            try
            {
                // NewRevision is called before the write, and nothing here reverses it if the
                // write fails.
                if (AddRevision)
                {
                    NewRevision();
                }

                lock (typeof(DatabaseLocker))
                {

                    string q = @"UPDATE plantstandreports SET farmid=@farmid,reportdateticks=@reportdateticks,farmcontactid=@farmcontactid,description=@description,deleted=@deleted  WHERE plantstandreportid=@plantstandreportid;";
                    using (SQLiteConnection sqlconn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        sqlconn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(q, sqlconn))
                        {
                            cmd.Parameters.AddWithValue("@farmid", _FarmID);
                            cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                            cmd.Parameters.AddWithValue("@description", _Description);
                            cmd.Parameters.AddWithValue("@reportdateticks", _ReportDateTicks);
                            // The boolean is stored as a 64-bit 1 or 0, matching how Load reads
                            // the column.
                            var dl = Deleted == true ? 1L : 0L;
                            cmd.Parameters.AddWithValue("@deleted", dl);
                            cmd.Parameters.AddWithValue("@plantstandreportid", PlantStandReportID);
                            cmd.ExecuteNonQuery();
                        }
                        sqlconn.Close();
                    }
                    ExistsInDatabase = true;
                }
                // The change event fires only when an event source is attached, after
                // ExistsInDatabase is set.
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.PlantStandReport_Changed(this.PlantStandReportID, this._FarmID, CREventTypeVerb.Update);

                blnRetVal = true;
            }
            catch (Exception ex)
            {
                logger.Error("PlantStandReport UpdateSaved Failed: " + ex.ToString());
                blnRetVal = false;
            }


            return blnRetVal;
        }
        /// <summary>
        /// Mirrors UpdateSaved with an INSERT of all six columns and raises a Create event instead
        /// of an Update event.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool blnRetVal = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                lock (typeof(DatabaseLocker))
                {

                    string q = @"INSERT INTO plantstandreports (plantstandreportid,deleted,farmid,farmcontactid,description,reportdateticks) VALUES (@plantstandreportid,@deleted,@farmid,@farmcontactid,@description,@reportdateticks);";
                    using (SQLiteConnection sqlconn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        sqlconn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(q, sqlconn))
                        {
                            cmd.Parameters.AddWithValue("@farmid", _FarmID);
                            cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                            cmd.Parameters.AddWithValue("@description", _Description);
                            cmd.Parameters.AddWithValue("@reportdateticks", _ReportDateTicks);
                            var dl = Deleted == true ? 1L : 0L;
                            cmd.Parameters.AddWithValue("@deleted", dl);
                            cmd.Parameters.AddWithValue("@plantstandreportid", PlantStandReportID);
                            cmd.ExecuteNonQuery();
                        }
                        sqlconn.Close();
                    }
                    ExistsInDatabase = true;

                    if (DBInfo.CREventSource != null)
                        DBInfo.CREventSource.PlantStandReport_Changed(this.PlantStandReportID, this._FarmID, CREventTypeVerb.Create);

                    blnRetVal = true;
                }
            }
            catch (Exception ex)
            {
                logger.Error("PlantStandReport InsertNew Failed:" + ex.ToString());
                blnRetVal = false;
            }


            return blnRetVal;
        }

        public override bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Soft delete: the row stays in the table with deleted=1. With AddRevision true, a
        /// deletion revision is recorded first.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool blnRetVal = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                // ClearObject inside the lock resets PlantStandReportID and _FarmID to Guid.Empty,
                // so both IDs are captured here for the Destroy event.
                Guid deletedId = PlantStandReportID;
                var deletedFarmId = _FarmID;
                lock (typeof(DatabaseLocker))
                {

                    string query = "Update plantstandreports set deleted=1 WHERE plantstandreportid=@plantstandreportid";
                    using (SQLiteConnection sqlconn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(query, sqlconn))
                        {
                            sqlconn.Open();
                            cmd.Parameters.AddWithValue("@plantstandreportid", this.PlantStandReportID);
                            cmd.ExecuteNonQuery();
                            ClearObject();
                        }
                        sqlconn.Close();
                    }
                }
                // Set after ClearObject, which had reset Deleted to false, so the in-memory object
                // ends up marked deleted but with an empty ID.
                Deleted = true;

                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.PlantStandReport_Changed(deletedId, deletedFarmId, CREventTypeVerb.Destroy);

                blnRetVal = true;
            }
            catch (Exception ex)
            {
                logger.Error("PlantStandReport Delete Failed: " + ex.ToString());
                blnRetVal = false;
            }

            return blnRetVal;
        }
        /// <summary>
        /// Loads the observations through PlantStandReport_Manager and returns them as a list of
        /// the interface type.
        /// </summary>
        public List<IPlantStandReportObservation> IPlantStandReportObservations()
        {
            return PlantStandReport_Manager.PlantStandReportObservations(this).Cast<IPlantStandReportObservation>().ToList();
        }


    }
}
