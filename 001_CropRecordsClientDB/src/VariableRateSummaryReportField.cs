/*
 * Holds one row of the variableratesummaryreportfields SQLite table, which links a summary report
 * to a field. Load reads the row by ID into private fields and clears them if nothing is found.
 * SaveObject picks UPDATE or INSERT by first querying for the ID, assigning a new GUID when the ID
 * is empty. Delete only sets the deleted column to 1. Each operation opens its own connection from
 * DBInfo.ConnectionString. A local revision is recorded through the base class's NewRevision or
 * NewDeletedRevision only when the AddRevision flag is true.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using NLog;
using Scrutor;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.Threading.Channels;

namespace CropRecordsClientDB
{
    public class VariableRateSummaryReportField : ReportFieldBaseRow, IVariableRateSummaryReportField
    {
        /// <summary>
        /// Hands the base class this row's primary key.
        /// </summary>
        public override Guid RowID()
        {
            return _VariableRateSummaryReportFieldID;
        }
        public Guid VariableRateSummaryReportFieldID { get => _VariableRateSummaryReportFieldID; set => _VariableRateSummaryReportFieldID = value; }
        public Guid VariableRateSummaryReportID { get => _VariableRateSummaryReportID; set => _VariableRateSummaryReportID = value; }
        public Guid FieldID { get => _FieldID; set => _FieldID = value; }
        /// <summary>
        /// Every read builds a new Field from DBInfo and the stored ID; the setter keeps only the
        /// ID and throws NullReferenceException if given null.
        /// </summary>
        public Field Field { get => new Field(DBInfo,_FieldID); set => _FieldID = value.FieldID; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IField IField { get => new Field(DBInfo, _FieldID); set => _FieldID = value.FieldID; }
        private Guid _VariableRateSummaryReportFieldID = Guid.Empty;
        private Guid _VariableRateSummaryReportID = Guid.Empty;
        private Guid _FieldID = Guid.Empty;
        /// <summary>
        /// NLog logger, used by every catch block in this class.
        /// </summary>
        readonly private Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Leaves every ID at Guid.Empty, so the first Save generates a new ID and inserts.
        /// </summary>
        public VariableRateSummaryReportField(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// If no row has this ID, Load's Clear resets the ID to Guid.Empty, so a caller who needs
        /// the ID must set it again, as the Sync class does.
        /// </summary>
        public VariableRateSummaryReportField(DBInfo dbinfo, Guid VariableRateSummaryReportFieldID)
        {
            init();
            DBInfo = dbinfo;
            Load(VariableRateSummaryReportFieldID);
        }
        /// <summary>
        /// Runs before DBInfo is set, so table and object names are in place for the base class
        /// before any load.
        /// </summary>
        private void init()
        {
            TableName = "variableratesummaryreportfields";
            ObjectName = "variableratesummaryreportfield";
        }
        /// <summary>
        /// Returns true only when a row was found; on false the object is left cleared, unless an
        /// exception was caught.
        /// </summary>
        public bool Load(Guid VariableRateSummaryReportFieldIDToLoad)
        {
            // Set before the query so the object carries the requested ID; it is wiped by Clear if
            // the row is missing.
            VariableRateSummaryReportFieldID = VariableRateSummaryReportFieldIDToLoad;
            bool Success = false;
            try
            {
                // An empty ID skips the query entirely; Success stays false, so the object is
                // cleared below.
                if (VariableRateSummaryReportFieldIDToLoad != System.Guid.Empty)
                {
                    string sql = "SELECT * FROM variableratesummaryreportfields WHERE variableratesummaryreportfieldid=@variableratesummaryreportfieldid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cmd.Parameters.AddWithValue("@variableratesummaryreportfieldid", VariableRateSummaryReportFieldIDToLoad);
                            using (DataTable dt = new DataTable())
                            {
                                using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                                {
                                    da.Fill(dt);
                                    if (dt != null)
                                    {
                                        if (dt.Rows.Count > 0)
                                        {
                                            //Loaded
                                            DataRow dr = dt.Rows[0];
                                            _VariableRateSummaryReportID = (Guid)dr["variableratesummaryreportid"];
                                            _FieldID = (Guid)dr["fieldid"];
                                            // SQLite returns INTEGER columns as Int64, so the cast
                                            // must be Int64; any nonzero value counts as deleted,
                                            // for example 1 gives true and 0 gives false.
                                            Int64 idel = (Int64)dr["deleted"];
                                            Deleted = (idel == 0) ? false : true;
                                            Success = true;
                                            ExistsInDatabase = true;
                                        }
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }
                // Skipped when an exception was caught, so after an error the fields keep whatever
                // had been assigned before it.
                if (Success == false) Clear();
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
            }
            return Success;
        }
        /// <summary>
        /// Resets the object to the unsaved state: empty IDs, not deleted, not in the database.
        /// </summary>
        void Clear()
        {
            _VariableRateSummaryReportFieldID = Guid.Empty;
            _VariableRateSummaryReportID = Guid.Empty;
            _FieldID = Guid.Empty;
            Deleted = false;
            ExistsInDatabase = false;
        }
        /// <summary>
        /// Passes false, so no local revision is created; the revision argument is not read.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false);
        }
		/// <summary>
		/// The local-edit path: saves and records a new revision.
		/// </summary>
		public bool Save()
		{
			return SaveObject(true);
		}
		/// <summary>
		/// Returns the result of UpdateSaved or InsertNew; those catch their own errors, so only
		/// failures in the existence check reach the rethrow below.
		/// </summary>
		private bool SaveObject(bool AddRevision)
        {
            bool Success = false;
            try
            {
                // Assigning an ID here means a new row gets its identity before the existence
                // check, which then finds nothing and leads to an insert.
                if (_VariableRateSummaryReportFieldID == System.Guid.Empty)
                {
                    _VariableRateSummaryReportFieldID = System.Guid.NewGuid();
                }
                bool isNew = true;
                // Selects only the key column; any returned row means the row exists and must be
                // updated.
                string sqlite = "Select variableratesummaryreportfieldid From variableratesummaryreportfields WHERE variableratesummaryreportfieldid=@variableratesummaryreportfieldid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlite, cn))
                    {
                        // Let the SQLiteCommand object know that we will have a parameter
                        cmd.Parameters.AddWithValue("@variableratesummaryreportfieldid", _VariableRateSummaryReportFieldID);
                        // Let the SQLiteCommand object know that we are using this SQL to pull data from
                        using (DataTable dt = new DataTable())
                        {
                            using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                            {
                                
                                da.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        isNew = false;
                                    }
                                }

                                // The update or insert opens its own second connection while this
                                // one is still open.
                                if (isNew == false)
                                {
                                    //Update
                                    Success = UpdateSaved(AddRevision);
                                }
                                else
                                {
                                    //Insert
                                    Success = InsertNew(AddRevision);
                                }
                            }
                            
                        }
                    }
                    cn.Close();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
                Success = false;
                // Logs and then rethrows, so unlike the other methods this one does not swallow
                // errors.
                throw;
            }
            return Success;
        }
        /// <summary>
        /// Overwrites the report ID, field ID and deleted flag of the row matching the key.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool Success = false;
            try
            {
                // The revision is requested before the UPDATE runs, so it is created even if the
                // UPDATE then fails.
                if(AddRevision)
                {
                    NewRevision();
                }
              //Save
                string sqlite = "UPDATE variableratesummaryreportfields SET variableratesummaryreportid=@variableratesummaryreportid,"+
"fieldid=@fieldid,"+
"deleted=@deleted "+
 "WHERE variableratesummaryreportfieldid=@variableratesummaryreportfieldid;"
; 
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlite, cn))
                    {
                        cmd.Parameters.AddWithValue("@variableratesummaryreportid", _VariableRateSummaryReportID);
cmd.Parameters.AddWithValue("@fieldid", _FieldID);
// Stores the bool as 0 or 1 to match the INTEGER deleted column that Load reads back.
Int64 deleted = (Deleted==false) ? 0 : 1;
cmd.Parameters.AddWithValue("@deleted", deleted);
cmd.Parameters.AddWithValue("@variableratesummaryreportfieldid", _VariableRateSummaryReportFieldID);
;
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // Marks the object as persisted only after the statement ran without throwing.
                ExistsInDatabase = true;
                Success = true;
            }
            catch (Exception ex)
            {
                logger.Error("VariableRateSummaryReportField UpdateSaved Failed: " + ex.ToString());
                Success = false;
            }
            return Success;
        }
        /// <summary>
        /// Inserts all four columns; the caller has already made sure the ID is not empty.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool Success = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                // The column order differs from the order the parameters are added, which is fine
                // because they bind by name.
                string sqlite = "INSERT INTO variableratesummaryreportfields (variableratesummaryreportfieldid,deleted,fieldid,variableratesummaryreportid) VALUES (@variableratesummaryreportfieldid,@deleted,@fieldid,@variableratesummaryreportid);";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlite, cn))
                    {
                        cmd.Parameters.AddWithValue("@variableratesummaryreportid", _VariableRateSummaryReportID);
cmd.Parameters.AddWithValue("@fieldid", _FieldID);
Int64 deleted = (Deleted==false) ? 0 : 1;
cmd.Parameters.AddWithValue("@deleted", deleted);
cmd.Parameters.AddWithValue("@variableratesummaryreportfieldid", _VariableRateSummaryReportFieldID);
;

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
                Success = true;
            }
            catch (Exception ex)
            {
                logger.Error("VariableRateSummaryReportField InsertNew Failed:" + ex.ToString());
                Success = false;
            }
            return Success;
        }
        /// <summary>
        /// The local-edit path: soft-deletes and records a deleted revision.
        /// </summary>
        public override bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Pass false to soft-delete without recording a revision.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool Success = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                DateTime datetimestamp = System.DateTime.Now.ToUniversalTime();
                // The row stays in the table with deleted=1; Load still finds it, while the
                // manager's field list filters it out with deleted=0.
                string sqlite = "Update variableratesummaryreportfields set deleted=1 WHERE variableratesummaryreportfieldid=@variableratesummaryreportfieldid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlite, cn))
                    {
                        cmd.Parameters.AddWithValue("@variableratesummaryreportfieldid", _VariableRateSummaryReportFieldID);

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // The in-memory flag changes only after the UPDATE succeeds.
                Deleted = true;
                Success = true;
            }
            catch (Exception ex)
            {
                logger.Error("VariableRateSummaryReportField Delete Failed: " + ex.ToString());
                Success = false;
            }
            return Success;
        }
    }
} 
