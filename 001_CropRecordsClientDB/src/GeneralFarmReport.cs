/*
 * Maps one row of the generalfarmreports SQLite table onto a report for a farm, a farm contact and
 * a crop year, whose report body is kept as a JSON string tagged with a data version. Load fills
 * the fields from the row. Save checks whether the ID already exists and then runs either an
 * UPDATE or an INSERT. Delete only flags the row as deleted. Every database step takes the lock on
 * the DatabaseLocker type and opens its own connection from DBInfo.ConnectionString, so DBInfo
 * must be set before any of them runs. GetReportData turns the stored JSON back into a typed data
 * object chosen by ReportDataVersion.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using NLog;
namespace CropRecordsClientDB
{
    public class GeneralFarmReport : CropRecordsClientDB.ReportBaseRow, IGeneralFarmReport
    {
        /// <summary>
        /// Primary key of the row; Guid.Empty means the report is not yet saved, and SaveObject
        /// assigns a new Guid in that case.
        /// </summary>
        private Guid _GeneralFarmReportID = Guid.Empty;
        private Guid _FarmContactID = Guid.Empty;
        private int _CropYear;
        /// <summary>
        /// Version tag that GetReportData uses to pick how ReportDataJSON is parsed; empty means a
        /// fresh default data object is returned instead.
        /// </summary>
        private string _ReportDataVersion = "";
        /// <summary>
        /// Serialized report body; it is stored and loaded only as text and is parsed solely
        /// through GetReportData.
        /// </summary>
        private string _ReportDataJSON = "";

		public override Guid RowID()
		{
		    return _GeneralFarmReportID;
		}

		public Guid GeneralFarmReportID
		{
			 get
			 {
				 return _GeneralFarmReportID;
			 }
			 set
			 {
				 _GeneralFarmReportID  = value;
			 }
		}
		/// <summary>
		/// The getter builds a new Farm_Desktop from the inherited _FarmID on every access, so
		/// repeated reads give separate objects; the setter copies only the ID and ignores null.
		/// </summary>
		public IFarm IFarm
		{
			 get
			 {
				 return new Farm_Desktop(DBInfo, this._FarmID);
			 }
			 set
			 {
				 if (value != null) { _FarmID = value.FarmID; }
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
				 _FarmContactID  = value;
			 }
		}
		/// <summary>
		/// Shares _FarmContactID with FarmContactID and IFarmContact, so setting any one of the
		/// three changes all of them; null is ignored.
		/// </summary>
		public FarmContact FarmContact
		{
			 get
			 {
				 return new FarmContact(DBInfo, this._FarmContactID);
			 }
			 set
			 {
				 if (value != null) { _FarmContactID = value.FarmContactID; }
			 }
		}
		public IFarmContact IFarmContact
		{
			 get
			 {
				 return new FarmContact(DBInfo, this._FarmContactID);
			 }
			 set
			 {
				 if (value != null) { _FarmContactID = value.FarmContactID; }
			 }
		}
		public int CropYear
		{
			 get
			 {
				 return _CropYear;
			 }
			 set
			 {
				 _CropYear  = value; 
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

        /// <summary>
        /// Creates an empty, unsaved report; init sets the table and object names before DBInfo is
        /// assigned.
        /// </summary>
        public GeneralFarmReport(DBInfo dbinfo) { init();  this.DBInfo = dbinfo; }
        /// <summary>
        /// Loads at construction; if the row is not found the object keeps the requested ID with
        /// all other fields cleared, so a later Save inserts a row under that ID.
        /// </summary>
        public GeneralFarmReport(DBInfo dbinfo, Guid GeneralFarmReportID) { init();   this.DBInfo = dbinfo; Load(GeneralFarmReportID); }
        
		private void init()
		{
			TableName = "generalfarmreports";
			ObjectName = "generalfarmreport";
		}

		/// <summary>
		/// Re-reads the row for the current ID; either way the in-memory values are replaced, by
		/// the stored ones or by cleared defaults.
		/// </summary>
		public bool Reload() { return Load(_GeneralFarmReportID); }
		public bool Load(Guid GeneralFarmReportIDToLoad)
        {
            bool IsSuccessful = false;

            // Guid.Empty skips the query, so the object is cleared and false is returned.
            if (GeneralFarmReportIDToLoad != Guid.Empty)
            {
                // Locking on the DatabaseLocker type serializes this read with every other block
                // that locks the same type.
                lock (typeof(CropRecordsClientDB.DatabaseLocker))
                {
                    var selectQuery = "SELECT * FROM generalfarmreports WHERE generalfarmreportid=@generalfarmreportid";

                    using (SQLiteConnection con = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (var cmd = new SQLiteCommand(selectQuery, con))
                        {
                            cmd.Parameters.AddWithValue("@generalfarmreportid", GeneralFarmReportIDToLoad);
                            using (var da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);

                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];

                                    _GeneralFarmReportID = GeneralFarmReportIDToLoad;
                                    // IDs are read back as text and parsed, so a value that is not
                                    // a GUID string throws FormatException out of Load, which has
                                    // no catch.
                                    _FarmID = new Guid(dr["farmid"].ToString());
                                    _FarmContactID = new Guid(dr["farmcontactid"].ToString());
                                    // A crop year that does not parse falls back to 0 instead of
                                    // throwing.
                                    int tempCropYear = 0; int.TryParse(dr["cropyear"].ToString(), out tempCropYear);
                                    _CropYear = tempCropYear;
                                    _Description = dr["description"].ToString();
                                    _ReportDataVersion = dr["reportdataversion"].ToString();
                                    _ReportDataJSON = dr["reportdatajson"].ToString();
                                    // reportdate holds DateTime.Ticks as written by UpdateSaved
                                    // and InsertNew; the cast needs an integer column value, and
                                    // the result is tagged as UTC.
                                    _ReportDate = new DateTime((long)dr["reportdate"], DateTimeKind.Utc);
                                    // Any nonzero value counts as deleted; the save paths write
                                    // only 0 or 1.
                                    var deletedInt = (long)dr["deleted"];
                                    Deleted = (deletedInt == 0 ? false : true);
                                    ExistsInDatabase = true;
                                    IsSuccessful = true;
                                }
                            }
                        }
                        con.Close();
                    }
                }
            }
            // On a miss, ClearObject wipes the ID too, so the ID is put back afterwards to keep
            // the object tied to the requested key.
            if (!IsSuccessful)
            {
                ClearObject();
                _GeneralFarmReportID = GeneralFarmReportIDToLoad;
            }
            return IsSuccessful;
        }

        /// <summary>
        /// Resets the fields to new-object defaults, with ReportDate set to the current UTC time;
        /// ExistsInDatabase is left as it was.
        /// </summary>
        private void ClearObject()
        {
            _GeneralFarmReportID = System.Guid.Empty;
            _FarmID = System.Guid.Empty;
            _FarmContactID = System.Guid.Empty;
            _CropYear = 0;
            _Description = "";
            _ReportDataVersion = "";
            _ReportDataJSON = "";
            _ReportDate = new DateTime(DateTime.UtcNow.Ticks, DateTimeKind.Utc);
            Deleted = false;
        }



        /// <summary>
        /// Saves through SaveObject(false), so NewRevision is not called.
        /// </summary>
        public void Save(Revision revision)
        {   
            SaveObject(false);
        }
        /// <summary>
        /// Saves with NewRevision called first; it always returns true, so a database failure
        /// surfaces only as an exception.
        /// </summary>
        public override bool Save()
        {
            SaveObject(true);
            return true;
        }

        /// <summary>
        /// Example: a fresh report with Guid.Empty gets a new Guid, the lookup finds no row, and
        /// InsertNew writes it. A loaded report finds its row and goes to UpdateSaved. The lock is
        /// released after the lookup and taken again by the write.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            if (_GeneralFarmReportID == Guid.Empty)
            {
                _GeneralFarmReportID = Guid.NewGuid();
            }
          

            bool ExistsInDB = false;

            lock (typeof(CropRecordsClientDB.DatabaseLocker))
            {
                string selectquery = "Select generalfarmreportid From generalfarmreports WHERE generalfarmreportid = @generalfarmreportid";

                using (SQLiteConnection con = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(selectquery, con))
                    {
                        con.Open();
                        cmd.Parameters.AddWithValue("@generalfarmreportid", GeneralFarmReportID);
                        using (var da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                ExistsInDB = true;
                            }
                        }
                        con.Close();
                    }
                }
            }


            if (ExistsInDB)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
            return;

        }

        private void UpdateSaved(bool AddRevision)
        {
            // NewRevision runs before the write, so it has already run if the UPDATE then throws.
            if(AddRevision) NewRevision();

            lock (typeof(CropRecordsClientDB.DatabaseLocker))
            {
                var updateQuery = "UPDATE generalfarmreports SET farmid=@farmid,farmcontactid=@farmcontactid,cropyear=@cropyear,description=@description,reportdataversion=@reportdataversion,reportdatajson=@reportdatajson,reportdate=@reportdate,deleted=@deleted WHERE generalfarmreportid=@generalfarmreportid;";

                using (SQLiteConnection con = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    con.Open();
                    using (var cmd = new SQLiteCommand(updateQuery, con))
                    {
                        cmd.Parameters.AddWithValue("@farmid", _FarmID);
                        cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                        cmd.Parameters.AddWithValue("@cropyear", _CropYear);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@reportdataversion", _ReportDataVersion);
                        cmd.Parameters.AddWithValue("@reportdatajson", _ReportDataJSON);
                        // The date is written as its Ticks count, the form Load reads back.
                        cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                        cmd.Parameters.AddWithValue("@generalfarmreportid", _GeneralFarmReportID);
                        // Deleted is stored as 0 or 1 to match the integer that Load converts
                        // back.
                        long tempDeleted = (Deleted ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", tempDeleted);
                        cmd.ExecuteNonQuery();
                   }
                   con.Close();
                }

                ExistsInDatabase = true;
            }
            return;
        }

        private void InsertNew(bool AddRevision)
        {
            if(AddRevision) NewRevision();

            lock (typeof(CropRecordsClientDB.DatabaseLocker))
            {
                // Writes the same nine columns as UpdateSaved, with the ID as an inserted column
                // instead of in a WHERE clause.
                var insertQuery = "INSERT INTO generalfarmreports (generalfarmreportid,deleted,farmid,farmcontactid,cropyear,description,reportdataversion,reportdatajson,reportdate) " +
                                                           "VALUES (@generalfarmreportid,@deleted,@farmid,@farmcontactid,@cropyear,@description,@reportdataversion,@reportdatajson,@reportdate);";

                using (SQLiteConnection con = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    con.Open();
                    using (var cmd = new SQLiteCommand(insertQuery, con))
                    {
                        cmd.Parameters.AddWithValue("@farmid", _FarmID);
                        cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                        cmd.Parameters.AddWithValue("@cropyear", _CropYear);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@reportdataversion", _ReportDataVersion);
                        cmd.Parameters.AddWithValue("@reportdatajson", _ReportDataJSON);
                        cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                        cmd.Parameters.AddWithValue("@generalfarmreportid", _GeneralFarmReportID);
                        long tempDeleted = (Deleted ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", tempDeleted);

                        cmd.ExecuteNonQuery();
                    }
                    con.Close();
                }

               ExistsInDatabase = true;
            }
            return;
        }

        /// <summary>
        /// Soft-deletes with NewDeletedRevision called first.
        /// </summary>
        public override bool Delete()
        {
            return Delete(true);
        }
        public bool Delete(bool AddRevision)
        {
            if (AddRevision) NewDeletedRevision();

            lock (typeof(CropRecordsClientDB.DatabaseLocker))
            {
                // The row is kept and only flagged, so Load still finds it and reports Deleted as
                // true.
                var q = "Update generalfarmreports set deleted = 1 WHERE generalfarmreportid=@generalfarmreportid";

                using (SQLiteConnection con = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(q, con))
                    {
                        con.Open();
                        cmd.Parameters.AddWithValue("@generalfarmreportid",_GeneralFarmReportID);
                        cmd.ExecuteNonQuery();

                        // After the row is flagged, the in-memory fields are reset with the ID
                        // included, and only Deleted is set back to true below.
                        ClearObject();

                    }
                    con.Close();
                }

                Deleted = true;
            }

            return true;
        }


        
        /// <summary>
        /// Gets the report data from the JSON and returns the correct version object.
        /// This object is not linked to the database or this object, so any changes made are not synced to the database or this object.
        /// If you want to change report data, get the data object, make the changes, then call set report data to save the changes.
        /// </summary>
        /// <returns></returns>
        public IGeneralFarmReport_Data GetReportData()
        {
            IGeneralFarmReport_Data data_returned = null;
            try
            {
                switch (ReportDataVersion)
                {
                    case "1.0.0.0":
                        data_returned = GeneralFarmReport_Data_V1_Manager.FromJson(ReportDataJSON);
                        break;

                    case "":
                        data_returned = new GeneralFarmReport_Data_V1();
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Parse failures are logged and returned as null, so callers must handle null both
                // for bad JSON and for unknown versions.
                LogManager.GetCurrentClassLogger().Error(ex);
                data_returned = null;
            }
            return data_returned;
        }
    }
}
