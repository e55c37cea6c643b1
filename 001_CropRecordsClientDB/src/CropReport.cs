/*
 * Maps one row of the cropreports SQLite table to an object that loads, saves and soft-deletes
 * itself. Load reads the row by ID into the properties and protected fields. When no row is found,
 * it clears everything but keeps the requested ID. Save() and Save(Revision) both go through
 * SaveObject, which makes an ID if needed, checks whether the row exists and then runs UPDATE or
 * INSERT; the two differ only in whether NewRevision is called first. Every database step opens
 * its own connection inside a lock on typeof(DatabaseLocker). DBInfo must be set before any load
 * or save, because it supplies the connection string.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.Serialization.Json;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    public class CropReport : ReportBaseRow, ICropReport
    {

        /// <summary>
        /// Hands the ReportBaseRow row key over as CropReportID, so this report is identified by
        /// that GUID.
        /// </summary>
        public override Guid RowID()
        {
            return CropReportID;
        }

        /// <summary>
        /// Guid.Empty means the report has no ID yet; SaveObject replaces it with a new GUID on the
        /// first save.
        /// </summary>
        public Guid CropReportID { get; set; } = Guid.Empty;

        public Guid FarmContactID { get; set; } = Guid.Empty;
        public int CropYear { get; set; }
        public string ReportDataVersion { get; set; } = "";
        public string ReportDataJSON { get; set; } = "";
        public string CropReportTitle { get; set; } = "";

        /// <summary>
        /// Every read builds a new Farm_Desktop for _FarmID, so two reads give two separate
        /// objects. Assigning null is ignored and keeps the current farm ID.
        /// </summary>
        public IFarm IFarm {

            get
            {
                return new Farm_Desktop(DBInfo, _FarmID);
            }

            set
            {
                if (value != null)
                {
                    _FarmID = value.FarmID;
                }
            }
        }

        /// <summary>
        /// As with IFarmContact, every read builds a new FarmContact from FarmContactID, and
        /// assigning null leaves FarmContactID unchanged.
        /// </summary>
        public FarmContact FarmContact { 
        
            get
            {
                return new FarmContact(DBInfo, FarmContactID);
            }

            set
            {
                if ( value != null )
                {
                    FarmContactID = value.FarmContactID;
                }
            }
        }

        public IFarmContact IFarmContact
        {

            get
            {
                return new FarmContact(DBInfo, FarmContactID);
            }

            set
            {
                if (value != null)
                {
                    FarmContactID = value.FarmContactID;
                }
            }
        }

        /// <summary>
        /// Sets only the table names and DBInfo; the object stays empty, with CropReportID at
        /// Guid.Empty, until Load or Save is called.
        /// </summary>
        public CropReport(DBInfo dbinfo)
        {
            init();

            DBInfo = dbinfo;

        }
        /// <summary>
        /// DBInfo is assigned before Load because Load takes its connection string from it; if no
        /// row matches, the object is cleared but keeps the passed ID.
        /// </summary>
        public CropReport(DBInfo dbinfo, Guid CropReportID)
        {
            init();

            DBInfo = dbinfo;

            Load(CropReportID);
        }

        /// <summary>
        /// Sets the table and object names inherited from ReportBaseRow; both constructors call it
        /// before anything else.
        /// </summary>
        private void init()
        {
            TableName = "cropreports";
            ObjectName = "cropreport";
        }

        /// <summary>
        /// Re-reads the row for the current CropReportID; when that ID is Guid.Empty the result is
        /// false and the fields are cleared.
        /// </summary>
        public bool Reload()
        {
            return Load(CropReportID);
        }

        /// <summary>
        /// Returns true only when a row with the given ID is found; Guid.Empty skips the query
        /// entirely and counts as a miss.
        /// </summary>
        public bool Load(Guid CropReportIDToLoad)
        {
            bool Success = false;

            if (CropReportIDToLoad != Guid.Empty)
            {
                // The shared lock on typeof(DatabaseLocker) serialises this read with the other
                // locked database steps in this class.
                lock (typeof(DatabaseLocker))
                {
                    string sqlCmd = "SELECT * FROM cropreports WHERE cropreportid=@cropreportid";

                    using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                    using (var cmd = new SQLiteCommand(sqlCmd, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@cropreportid", CropReportIDToLoad);

                        using (var SQL1 = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            var dt = new System.Data.DataTable();
                            SQL1.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                var Data = dt.Rows[0];

                                CropReportID = CropReportIDToLoad;
                                // farmid and farmcontactid are parsed from their text form, so an
                                // empty or malformed column throws instead of falling back to
                                // Guid.Empty.
                                _FarmID = new Guid(Data["farmid"].ToString());
                                FarmContactID = new Guid(Data["farmcontactid"].ToString());
                                int iCropYear = 0;
                                // A non-numeric or empty cropyear leaves iCropYear at 0 instead of
                                // throwing.
                                int.TryParse( Data["cropyear"].ToString(), out iCropYear);
                                CropYear = iCropYear;
                                _Description = Data["description"].ToString();
                                ReportDataVersion = Data["reportdataversion"].ToString();
                                ReportDataJSON = Data["reportdatajson"].ToString();
                                // reportdate holds DateTime ticks as a 64-bit integer, as written
                                // by the save methods; the kind is set to Utc when it is read
                                // back.
                                _ReportDate = new DateTime((long)Data["reportdate"], DateTimeKind.Utc);
                                CropReportTitle = Data["cropreporttitle"].ToString();

                                // deleted is stored as 0 or 1, and any nonzero value reads as
                                // true.
                                long deleted1 = ((long)Data["deleted"]);
                                Deleted = (deleted1 != 0);
                                
                                ExistsInDatabase = true;

                                Success = true;
                            }
                        }
                            conn.Close();
                    }
                }
            }

            // On a miss the fields are reset and then the requested ID is put back, so a later
            // Save inserts a new row under that ID.
            if (!Success)
            {
                ClearObject();
                
                CropReportID = CropReportIDToLoad;
            }

            return Success;

        }

        /// <summary>
        /// Resets every persisted field to an empty value; _ReportDate becomes the current UTC time
        /// rather than a fixed value.
        /// </summary>
        private void ClearObject()
        {
            CropReportID = Guid.Empty;
            _FarmID = Guid.Empty;
            FarmContactID = Guid.Empty;
            CropYear = 0;
            _Description = "";
            ReportDataVersion = "";
            ReportDataJSON = "";
            _ReportDate = System.DateTime.UtcNow;
            CropReportTitle = "";
            Deleted = false;
        }

        /// <summary>
        /// Writes the row through the same path as Save() but does not call NewRevision.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Always returns true; a database error surfaces as an exception from SaveObject, not as
        /// false.
        /// </summary>
        public override bool Save()
        {
            SaveObject(true);
            return true;
        }

        /// <summary>
        /// Chooses UPDATE or INSERT by first querying for the ID. Example: a new object with
        /// Guid.Empty gets a fresh GUID here, the lookup finds no row, and InsertNew runs.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            if (CropReportID == Guid.Empty)
            {
                CropReportID = Guid.NewGuid();
            }

            bool UpdateObject = false;

            lock (typeof(DatabaseLocker))
            {
                string sqlCmd = "Select cropreportid From cropreports WHERE cropreportid = @cropreportid";

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                using (var cmd = new SQLiteCommand(sqlCmd, conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@cropreportid", CropReportID);

                    using (var SQL1 = new SRSQLiteDataAdapter(cmd, TimingLogger))
                    {
                        var dt = new System.Data.DataTable();
                        SQL1.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            UpdateObject = true;
                        }
                    }
                        conn.Close();
                }
            }

            if (UpdateObject)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// NewRevision is called before the UPDATE, so it has already run even if the UPDATE later
        /// throws.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {

            if (AddRevision)
            {
                NewRevision();
            }


            lock (typeof(DatabaseLocker))
            {
                string sqlQuery = "UPDATE cropreports SET farmid=@farmid,farmcontactid=@farmcontactid,cropyear=@cropyear,description=@description,reportdataversion=@reportdataversion,reportdatajson=@reportdatajson,reportdate=@reportdate,cropreporttitle=@cropreporttitle,deleted=@deleted WHERE cropreportid=@cropreportid;";

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (var cmd = new SQLiteCommand(sqlQuery, conn))
                    {

                        cmd.Parameters.AddWithValue("@farmid", _FarmID);
                        cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@reportdataversion", ReportDataVersion);
                        cmd.Parameters.AddWithValue("@reportdatajson", ReportDataJSON);
                        // Dates are written as ticks, to match the (long) cast in Load.
                        cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                        cmd.Parameters.AddWithValue("@cropreporttitle", CropReportTitle);
                        cmd.Parameters.AddWithValue("@cropreportid", CropReportID);
                        // The boolean is stored as 1 or 0 in the deleted column.
                        long deleted1 = (Deleted ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", deleted1);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Uses the same columns and encodings as UpdateSaved; SaveObject calls it only after
        /// finding no row with this ID.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sqlQuery = "INSERT INTO cropreports (cropreportid,deleted,farmid,farmcontactid,cropyear,description,reportdataversion,reportdatajson,reportdate,cropreporttitle) VALUES (@cropreportid,@deleted,@farmid,@farmcontactid,@cropyear,@description,@reportdataversion,@reportdatajson,@reportdate,@cropreporttitle);";

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (var cmd = new SQLiteCommand(sqlQuery, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", _FarmID);
                        cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@reportdataversion", ReportDataVersion);
                        cmd.Parameters.AddWithValue("@reportdatajson", ReportDataJSON);
                        cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);

                        cmd.Parameters.AddWithValue("@cropreporttitle", CropReportTitle);

                        cmd.Parameters.AddWithValue("@cropreportid", CropReportID);
                        long deleted1 = (Deleted ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", deleted1);

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Does a soft delete with a revision and always returns true.
        /// </summary>
        public override bool Delete() {

            Delete(true);
            return true;
        }

        /// <summary>
        /// Soft delete: the row stays in cropreports with deleted set to 1. After the update,
        /// ClearObject wipes the in-memory fields, including CropReportID, and only Deleted is then
        /// set back to true.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sqlQuery = "Update cropreports set deleted = 1 WHERE cropreportid=@cropreportid";

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                using (var cmd = new SQLiteCommand(sqlQuery, conn))
                {

                    conn.Open();

                    cmd.Parameters.AddWithValue("@cropreportid", CropReportID);
                    
                    cmd.ExecuteNonQuery();

                    ClearObject();
                    
                    conn.Close();
                }

            }

            Deleted = true;

        }

        /// <summary>
        /// Gets the fields from CropReport_Manager.CropReportFields and casts each item to
        /// ICropReportField.
        /// </summary>
        public List<ICropReportField> ICropReportFields()
        {
            return CropReport_Manager.CropReportFields(this).Cast<ICropReportField>().ToList();
        }
    }
}
