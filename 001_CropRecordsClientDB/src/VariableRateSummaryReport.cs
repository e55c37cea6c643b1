/*
 * Represents one variable rate summary report row in the local SQLite database and maps it to and
 * from the variableratesummaryreports table. Constructing with an ID loads that row, or leaves a
 * cleared object carrying the ID. Save checks whether the ID already exists, then runs an UPDATE
 * or an INSERT, recording a new revision first when asked. Delete marks the row deleted instead of
 * removing it. Every database step opens its own connection inside a lock on the DatabaseLocker
 * type. Dates are stored as tick counts and the deleted flag as 0 or 1.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

using CropRecordsPCL;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
namespace CropRecordsClientDB
{
    public class VariableRateSummaryReport : ReportBaseRow, IVariableRateSummaryReport
    {
        #region ""Overrides""

        /// <summary>
        /// The report ID serves as the row identity.
        /// </summary>
        public override Guid RowID()
        {
            return _VariableRateSummaryReportID;
        }

        #endregion ""Overrides""

        #region Get/Set Functions

        public Guid VariableRateSummaryReportID
        {
            get
            {
                return _VariableRateSummaryReportID;
            }
            set
            {
                _VariableRateSummaryReportID = value;
            }
        }

        /// <summary>
        /// Each read builds a new Farm_Desktop from the stored farm ID, so nothing is cached.
        /// Assigning null is ignored and keeps the current farm ID. DebuggerBrowsable Never stops
        /// the debugger from evaluating this getter.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public IFarm IFarm
        {
            get
            {
                var returnValue = new Farm_Desktop(this.DBInfo, _FarmID);
                return returnValue;
            }
            set
            {
                if (value != null)
                {
                    _FarmID = value.FarmID;
                }
            }
        }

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

        public string ReportDataVersion
        {
            get
            {
                return _ReportDataVersion;
            }
            set
            {
                _ReportDataVersion = value;
            }
        }

        public string ReportDataJSON
        {
            get
            {
                return _ReportDataJSON;
            }
            set
            {
                _ReportDataJSON = value;
            }
        }

        #endregion

        #region Variable Declarations

        /// <summary>
        /// Guid.Empty means no ID yet; SaveObject replaces it with a new Guid on the first save.
        /// </summary>
        private Guid _VariableRateSummaryReportID = Guid.Empty;

        private Guid _FarmContactID = Guid.Empty;
        /// <summary>
        /// Strings start empty rather than null, the same values ClearObject resets them to.
        /// </summary>
        private string _ReportDataVersion = "";
        private string _ReportDataJSON = "";

        #endregion

        #region Init and Load
        /// <summary>
        /// Initialize a new instance of VariableRateSummaryReport.
        /// </summary>
        /// <param name="dbinfo">DBInfo object containing information about the database to load the sample data from.</param>
        public VariableRateSummaryReport(DBInfo dbinfo)
        {
            // init runs first so TableName and ObjectName are set. This constructor does not load
            // anything.
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Initialize a new instance of VariableRateSummaryReport and load a specific VariableRateSummaryReport from the database by VariableRateSummaryReport ID.
        /// </summary>
        /// <param name="dbinfo">DBInfo object containing information about the database to load the sample data from.</param>
        /// <param name="VariableRateSummaryReportID">VariableRateSummaryReportID to load from VariableRateSummaryReport table in database.</param>
        public VariableRateSummaryReport(DBInfo dbinfo, Guid VariableRateSummaryReportID)
        {
            init();
            this.DBInfo = dbinfo;
            // Load overwrites every field, so whether the ID exists decides if this object
            // reflects the stored row or a blank one.
            Load(VariableRateSummaryReportID);
        }

        // ####LOADERS####

        private void init()
        {
            // TableName matches the table in the SQL below. ObjectName matches the sync name the
            // report factory is registered under.
            TableName = "variableratesummaryreports";
            ObjectName = "variableratesummaryreport";
        }


        /// <summary>
        /// Re-reads the current ID from the database and discards any unsaved changes. With an
        /// empty ID it just clears the object.
        /// </summary>
        public bool Reload()
        {
            return Load(_VariableRateSummaryReportID);
        }
        /// <summary>
        /// Returns true only when a row with the given ID is found. An empty ID skips the query
        /// entirely.
        /// </summary>
        public bool Load(Guid VariableRateSummaryReportIDToLoad)
        {
            bool returnvalue = false;

            if (VariableRateSummaryReportIDToLoad != System.Guid.Empty)
            {
                // Locking on the DatabaseLocker type object serializes this block with every other
                // block in the process that locks the same object.
                lock (typeof(DatabaseLocker))
                {
                    var sqlCmd = "SELECT * FROM variableratesummaryreports WHERE variableratesummaryreportid=@variableratesummaryreportid";

                    using (var conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (var cmd = new SQLiteCommand(sqlCmd, conn))
                        {
                            cmd.Parameters.AddWithValue("@variableratesummaryreportid", VariableRateSummaryReportIDToLoad);
                            using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                // Only the first returned row is used.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    _VariableRateSummaryReportID = VariableRateSummaryReportIDToLoad;

                                    // Guid columns are read through ToString and then parsed, so a
                                    // null or malformed farmid or farmcontactid value throws here.
                                    _FarmID = new System.Guid(dr["farmid"].ToString());
                                    _FarmContactID = new System.Guid(dr["farmcontactid"].ToString());
                                    _Description = dr["description"].ToString();
                                    _ReportDataVersion = dr["reportdataversion"].ToString();
                                    _ReportDataJSON = dr["reportdatajson"].ToString();
                                    // reportdate holds DateTime ticks as an integer and is rebuilt
                                    // as UTC. The Ticks written by UpdateSaved and InsertNew come
                                    // back unchanged, so a round trip keeps the value to the tick.
                                    _ReportDate = new DateTime((Int64)dr["reportdate"], DateTimeKind.Utc);

                                    Int64 tempDeleted = (Int64)dr["deleted"];
                                    // A stored 0 becomes false; any other value, not just 1,
                                    // becomes true.
                                    if (tempDeleted == 0) Deleted = false; else Deleted = true;

                                    ExistsInDatabase = true;
                                    returnvalue = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }

            // On a miss the fields are cleared but the requested ID is put back, so a following
            // Save inserts a row under that ID. For an empty ID it stays empty, and Save would
            // generate a new one.
            if (returnvalue == false)
            {
                ClearObject();
                _VariableRateSummaryReportID = VariableRateSummaryReportIDToLoad;
            }
            return returnvalue;
        }

        private void ClearObject()
        {
            _VariableRateSummaryReportID = System.Guid.Empty;
            _FarmID = System.Guid.Empty;
            _FarmContactID = System.Guid.Empty;
            _Description = "";
            _ReportDataVersion = "";
            _ReportDataJSON = "";
            // A cleared report gets the current UTC time as its date, not DateTime.MinValue.
            _ReportDate = DateTime.UtcNow;

            Deleted = false;
        }

        #endregion Init and Load

        #region Save / Update
        /// <summary>
        /// Saves with AddRevision false, so NewRevision is not called.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Local save that records a new revision before writing. It always returns true; database
        /// errors surface as exceptions instead.
        /// </summary>
        public override bool Save()
        {
            SaveObject(true);
            return true;
        }

        private void SaveObject(bool AddRevision)
        {
            // A new object gets its ID here, before the existence check, so the INSERT has a key.
            if (_VariableRateSummaryReportID == Guid.Empty) { _VariableRateSummaryReportID = Guid.NewGuid(); }

            bool UpdateExisting = false;
            lock (typeof(DatabaseLocker))
            {
                // Only the ID column is selected. A returned row leads to an UPDATE; no row leads
                // to an INSERT.
                var sqlCmd = "Select variableratesummaryreportid From variableratesummaryreports WHERE variableratesummaryreportid = @variableratesummaryreportid";

                using (var conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(sqlCmd, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@variableratesummaryreportid", VariableRateSummaryReportID);
                        using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                UpdateExisting = true;
                            }
                        }
                    }
                    conn.Close();
                }
            }

            if (UpdateExisting)
            {
                // Update
                UpdateSaved(AddRevision);
            }
            else
            {
                // New
                InsertNew(AddRevision);
            }

        }

        private void UpdateSaved(bool AddRevision)
        {
            // The revision is recorded before the row is written.
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker))
            {
                //Update
                var sqlCmd = "UPDATE variableratesummaryreports SET farmid=@farmid,farmcontactid=@farmcontactid,description=@description,reportdataversion=@reportdataversion,reportdatajson=@reportdatajson,reportdate=@reportdate,deleted=@deleted WHERE variableratesummaryreportid=@variableratesummaryreportid;";

                using (var conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {

                    conn.Open();
                    using (var cmd = new SQLiteCommand(sqlCmd, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", _FarmID);
                        cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@reportdataversion", _ReportDataVersion);
                        cmd.Parameters.AddWithValue("@reportdatajson", _ReportDataJSON);
                        // The date is stored as its Ticks count, the format Load reads back.
                        cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                        cmd.Parameters.AddWithValue("@variableratesummaryreportid", _VariableRateSummaryReportID);
                        Int64 tempDeleted;
                        // Deleted is written as 1 or 0, matching the integer Load reads.
                        if (Deleted == false) tempDeleted = 0; else tempDeleted = 1;
                        cmd.Parameters.AddWithValue("@deleted", tempDeleted);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                    // ExistsInDatabase is set only after ExecuteNonQuery returns, so it keeps its
                    // old value if the UPDATE throws.
                    ExistsInDatabase = true;
                }
            }
        }

        /// <summary>
        /// Inserts every column using the same parameter values as UpdateSaved. The ID was already
        /// filled in by SaveObject.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            // New
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker))
            {
                var sqlCmd = "INSERT INTO variableratesummaryreports (variableratesummaryreportid,deleted,farmid,farmcontactid,description,reportdataversion,reportdatajson,reportdate) VALUES (@variableratesummaryreportid,@deleted,@farmid,@farmcontactid,@description,@reportdataversion,@reportdatajson,@reportdate);";

                using (var conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {

                    conn.Open();
                    using (var cmd = new SQLiteCommand(sqlCmd, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", _FarmID);
                        cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@reportdataversion", _ReportDataVersion);
                        cmd.Parameters.AddWithValue("@reportdatajson", _ReportDataJSON);
                        cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                        cmd.Parameters.AddWithValue("@variableratesummaryreportid", _VariableRateSummaryReportID);
                        Int64 tempDeleted;
                        if (Deleted == false) tempDeleted = 0; else tempDeleted = 1;
                        cmd.Parameters.AddWithValue("@deleted", tempDeleted);
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                    ExistsInDatabase = true;
                }
            }
        }

        #endregion Save/Update/InsertNew

        #region Delete
        /// <summary>
        /// Soft delete that also records a deleted revision. It always returns true.
        /// </summary>
        public override bool Delete()
        {
            Delete(true);
            return true;
        }
        /// <summary>
        /// Sets deleted = 1 on the stored row instead of removing it. With AddRevision false, no
        /// deleted revision is recorded.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision) { NewDeletedRevision(); }

            lock (typeof(DatabaseLocker))
            {
                var sqlCmd = "Update variableratesummaryreports set deleted = 1 WHERE variableratesummaryreportid=@variableratesummaryreportid";
                using (var conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(sqlCmd, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@variableratesummaryreportid", _VariableRateSummaryReportID);
                        cmd.ExecuteNonQuery();
                        // ClearObject wipes every field, including the ID and Deleted. The object
                        // then no longer refers to the row, and Deleted is set true again after
                        // the lock.
                        ClearObject();
                    }
                    conn.Close();
                }
            }
            Deleted = true;
        }
        #endregion Delete Row

        #region "Object Methods"

        /// <summary>
        /// Fetches the report's field links through VariableRateSummaryReport_Manager and returns
        /// them as a list of the interface type.
        /// </summary>
        public List<IVariableRateSummaryReportField> IVariableRateSummaryReportFields()
        {
            return VariableRateSummaryReport_Manager.VariableRateSummaryReportFields(this).Cast<IVariableRateSummaryReportField>().ToList();
        }
        public NPKS_lbsPerAcre IGetFieldVrZoneNpksTotal(IField field, Guid cropPlantingID, int npksTotalsCropYear, int zoneNumber, VRMRProductCalculator vrmrProductCalculator, IFertilizer_LazyLoader fertilizerLazyLoader, IBlend_LazyLoader blendLazyLoader, List<IVariableRatePrescription> variableRatePrescriptions)
        {
            // Cast throws InvalidCastException if any prescription is not a
            // VariableRatePrescription. Likewise, field must be a Field.
            var vrPrescriptions = variableRatePrescriptions.Cast<VariableRatePrescription>().ToList();
            return FieldManager.GetVrZoneNpksTotal((Field)field, cropPlantingID, npksTotalsCropYear, zoneNumber, vrmrProductCalculator, fertilizerLazyLoader, blendLazyLoader, vrPrescriptions);
        }
        public List<FertilityPlanCropPlantingBlendExtended> IGetPrescriptionFertilityPlanCropPlantingBlendExtendeds(IVariableRatePrescription prescription)
        {
            // The prescription must be a concrete VariableRatePrescription; its CropPlanting
            // decides which blends are returned.
            var vrPrescription = ((VariableRatePrescription)prescription);
            return CropPlantingManager.GetFertilityPlanCropPlantingBlendExtendeds(vrPrescription.CropPlanting);
        }
        #endregion
    }
}
