/*
 * Maps one row of the SQLite table fieldhistoryreports to an object that can be loaded, saved and
 * soft-deleted, and adds a lightweight row type for batch upserts. Load, the save path and Delete
 * each open their own short-lived connection inside a lock on typeof(DatabaseLocker), so these
 * database steps run one at a time across threads that take that lock. Saving first checks whether
 * the ID already has a row, then runs UPDATE or INSERT. The public Save() and Delete() call
 * NewRevision or NewDeletedRevision first; Save(Revision) does not. The report date is stored as
 * UTC ticks and the deleted flag as the integer 0 or 1. FieldHistoryReport_FastUpdate writes the
 * same columns with INSERT OR REPLACE through a command that a caller can reuse across rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System.Data.SQLite;
using CropRecords;
using CropRecordsClientDB.Helper;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Report header row: the farm, the contact, a description, a date and one JSON payload with
    /// its version string, all stored in a single table row; per-field rows are fetched through
    /// IFieldHistoryReportFields.
    /// </summary>
    public class FieldHistoryReport : ReportBaseRow, IFieldHistoryReport
    {
        // ************* PROPERTIES START ************

        public IFarm IFarm
        {
            // Builds a new Farm_Desktop from DBInfo and _FarmID on every read; only the ID is kept
            // on this object, never the farm instance.
            get
            {
                return new Farm_Desktop(DBInfo, _FarmID);
            }
            set
            {
                // A null assignment is ignored and the previous farm ID stays in place.
                if (value != null)
                {
                    _FarmID = value.FarmID;
                }
            }
        }

        /// <summary>
        /// FarmContact and IFarmContact both read and write the same FarmContactID, so setting
        /// either one changes both.
        /// </summary>
        public FarmContact FarmContact
        {
            get
            {
                return new FarmContact(DBInfo, FarmContactID);
            }
            set
            {
                // As with IFarm, assigning null leaves the current contact ID unchanged.
                if (value != null)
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
        /// Guid.Empty means no ID yet; SaveObject replaces it with a new GUID before writing.
        /// </summary>
        public System.Guid FieldHistoryReportID { get; set; } = Guid.Empty;
        public System.Guid FarmContactID { get; set; } = Guid.Empty;
        public String ReportDataVersion { get; set; } = "";
        /// <summary>
        /// Stored and reloaded as plain text; this class never parses the JSON itself.
        /// </summary>
        public String ReportDataJSON { get; set; } = "";
        // ************* PROPERTIES END ************

        // ************* CONSTRUCTORS START ************
        public FieldHistoryReport(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        public FieldHistoryReport(DBInfo dbinfo, System.Guid FieldHistoryReportID)
        {
            init();
            DBInfo = dbinfo;
            // If no row matches, Load clears the fields but keeps the requested ID, so a later
            // Save inserts a row under that ID.
            Load(FieldHistoryReportID);
        }

        public override Guid RowID()
        {
            return FieldHistoryReportID;
        }

        private void init()
        {
            TableName = "fieldhistoryreports";
            ObjectName = "fieldhistoryreport";
        }
        // ************* CONSTRUCTORS END ************
        // ************* LOADING PROPERTIES START ************

        public bool Reload()
        {
            // Re-reads the row for the current ID; with Guid.Empty, Load skips the query and
            // leaves the object cleared.
            return Load(FieldHistoryReportID);
        }

        public bool Load(System.Guid FieldHistoryReportIDToLoad)
        {
            bool success = false;
            // An empty ID skips the database entirely and falls through to the failure branch
            // below.
            if (FieldHistoryReportIDToLoad != System.Guid.Empty)
            {
                // Held for the whole query so it cannot interleave with a save or delete that
                // takes the same lock.
                lock (typeof(DatabaseLocker))
                {
                    string sql;
                    sql = "SELECT * FROM fieldhistoryreports WHERE fieldhistoryreportid=@fieldhistoryreportid";

                    using (SQLiteConnection sqlite_conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        sqlite_conn.Open();

                        using (SQLiteCommand sqlite_cmd = new SQLiteCommand(sql, sqlite_conn))
                        {
                            sqlite_cmd.Parameters.AddWithValue("@fieldhistoryreportid", FieldHistoryReportIDToLoad);
                            using (SRSQLiteDataAdapter sqlite_adap = new SRSQLiteDataAdapter(sqlite_cmd, TimingLogger))
                            {

                                DataTable sqlite_datatable = new DataTable();
                                sqlite_adap.Fill(sqlite_datatable);
                                if (sqlite_datatable != null && sqlite_datatable.Rows.Count > 0)
                                {
                                    DataRow row = sqlite_datatable.Rows[0];
                                    FieldHistoryReportID = FieldHistoryReportIDToLoad;

                                    // The column is read as text and parsed; the text must be in a
                                    // GUID format, otherwise the Guid constructor throws and Load
                                    // does not return.
                                    _FarmID = new System.Guid(row["farmid"].ToString());
                                    FarmContactID = new System.Guid(row["farmcontactid"].ToString());
                                    _Description = row["description"].ToString(); ;
                                    ReportDataVersion = row["reportdataversion"].ToString();
                                    ReportDataJSON = row["reportdatajson"].ToString();
                                    // Inverse of the save path, which writes _ReportDate.Ticks:
                                    // the stored Int64 becomes a UTC DateTime, e.g. 10,000,000
                                    // ticks is one second past DateTime.MinValue.
                                    _ReportDate = new DateTime((long)row["reportdate"],DateTimeKind.Utc);
                                    // The unboxing cast needs an integer column value; any nonzero
                                    // value counts as deleted.
                                    long deleted = (Int64)row["deleted"];
                                    if (deleted == 0)
                                        Deleted = false;
                                    else
                                        Deleted = true;

                                    ExistsInDatabase = true;
                                    success = true;
                                }
                            }
                        }
                        sqlite_conn.Close();
                    }
                }
            }

            // Runs both when the ID was empty and when no row was found; ClearObject resets the
            // ID, so it is put back afterwards.
            if (!success)
            {
                ClearObject();
                FieldHistoryReportID = FieldHistoryReportIDToLoad;
            }
            return success;
        }

        /// <summary>
        /// Resets all mapped fields to defaults, with the report date set to the current UTC time.
        /// </summary>
        private void ClearObject()
        {
            FieldHistoryReportID = System.Guid.Empty;
            _FarmID = System.Guid.Empty;
            FarmContactID = System.Guid.Empty;
            _Description = "";
            ReportDataVersion = "";
            ReportDataJSON = "";
            Deleted = false;
            _ReportDate = DateTime.UtcNow;
        }


        // ************* LOADING PROPERTIES END ************

        // ************* SAVING RECORD START ************
        public void Save(Revision revision)
        {
            // Writes the row without calling NewRevision.
            SaveObject(false);
        }

        /// <summary>
        /// Returns true whenever SaveObject completes; database errors surface as exceptions rather
        /// than a false result.
        /// </summary>
        public override bool Save()
        {
            SaveObject(true);
            return true;
        }

        /// <summary>
        /// Assigns an ID if needed, checks under the lock whether a row with that ID exists, then
        /// releases the lock and hands off to UpdateSaved or InsertNew, which each take it again.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            // New objects get their ID here, so it is already set when NewRevision runs in the
            // helpers.
            if (FieldHistoryReportID == System.Guid.Empty)
            {
                FieldHistoryReportID = Guid.NewGuid();
            }

            bool SavedAlready;
            SavedAlready = false;

            lock (typeof(DatabaseLocker))
            {
                string sql = "Select fieldhistoryreportid From fieldhistoryreports WHERE fieldhistoryreportid = @fieldhistoryreportid";
                using (SQLiteConnection sqlite_conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand sqlite_cmd = new SQLiteCommand(sql, sqlite_conn))
                    {
                        sqlite_conn.Open();
                        sqlite_cmd.Parameters.AddWithValue("@fieldhistoryreportid", FieldHistoryReportID);
                        using (SRSQLiteDataAdapter sqlite_adap = new SRSQLiteDataAdapter(sqlite_cmd, TimingLogger))
                        {

                            DataTable sqlite_datatable = new DataTable();
                            sqlite_adap.Fill(sqlite_datatable);
                            if (sqlite_datatable != null && sqlite_datatable.Rows.Count > 0)
                            {
                                SavedAlready = true;
                            }
                        }
                    }
                    sqlite_conn.Close();
                }
            }

            // The result of the existence check decides between UPDATE and INSERT; the check and
            // the write run under separate acquisitions of the lock.
            if (SavedAlready)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// Overwrites every mapped column of the existing row, keyed by FieldHistoryReportID.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                // Runs before the lock is taken and before the UPDATE executes.
                NewRevision();
            }

            //following line makes it so reports will save in a multi threaded env.  Since a thread will exclude all other threads ffrom saving the same report.
            lock (typeof(DatabaseLocker))
            {
                string sql;
                sql = "UPDATE fieldhistoryreports SET farmid=@farmid,farmcontactid=@farmcontactid,description=@description,reportdataversion=@reportdataversion,reportdatajson=@reportdatajson,reportdate=@reportdate,deleted=@deleted WHERE fieldhistoryreportid=@fieldhistoryreportid;";

                using (SQLiteConnection sqlite_conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    sqlite_conn.Open();

                    using (SQLiteCommand sqlite_cmd = new SQLiteCommand(sql, sqlite_conn))
                    {
                        sqlite_cmd.Parameters.AddWithValue("@farmid", _FarmID);
                        sqlite_cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        sqlite_cmd.Parameters.AddWithValue("@description", _Description);
                        sqlite_cmd.Parameters.AddWithValue("@reportdataversion", ReportDataVersion);
                        sqlite_cmd.Parameters.AddWithValue("@reportdatajson", ReportDataJSON);
                        // Stored as an Int64 tick count; Load reads it back as UTC.
                        sqlite_cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                        sqlite_cmd.Parameters.AddWithValue("@fieldhistoryreportid", FieldHistoryReportID);
                        // The flag is written as 1 or 0 to match what Load expects.
                        long v = (Deleted ? 1 : 0);
                        sqlite_cmd.Parameters.AddWithValue("@deleted", v);
                        sqlite_cmd.ExecuteNonQuery();
                    }
                    sqlite_conn.Close();
                }
                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Inserts a row under the current FieldHistoryReportID, which SaveObject has already set
        /// to a non-empty value.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sql;
                // The parameters are added in a different order than the column list, which works
                // because they bind by name.
                sql = "INSERT INTO fieldhistoryreports (fieldhistoryreportid,deleted,farmid,farmcontactid,description,reportdataversion,reportdatajson,reportdate) VALUES (@fieldhistoryreportid,@deleted,@farmid,@farmcontactid,@description,@reportdataversion,@reportdatajson,@reportdate);";

                using (SQLiteConnection sqlite_conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    sqlite_conn.Open();

                    using (SQLiteCommand sqlite_cmd = new SQLiteCommand(sql, sqlite_conn))
                    {
                        sqlite_cmd.Parameters.AddWithValue("@farmid", _FarmID);
                        sqlite_cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        sqlite_cmd.Parameters.AddWithValue("@description", _Description);
                        sqlite_cmd.Parameters.AddWithValue("@reportdataversion", ReportDataVersion);
                        sqlite_cmd.Parameters.AddWithValue("@reportdatajson", ReportDataJSON);
                        sqlite_cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                        sqlite_cmd.Parameters.AddWithValue("@fieldhistoryreportid", FieldHistoryReportID);
                        long v = (Deleted ? 1 : 0);
                        sqlite_cmd.Parameters.AddWithValue("@deleted", v);
                        sqlite_cmd.ExecuteNonQuery();
                    }
                    sqlite_conn.Close();
                }
                ExistsInDatabase = true;
            }
        }
        // ************* SAVING RECORD END ************

        // ************* DELETE RECORD START ************
        public override bool Delete()
        {
            // Always reports true; the row update happens in Delete(true).
            Delete(true);
            return true;
        }

        /// <summary>
        /// Soft delete: the row is kept and only its deleted column is set to 1.
        /// </summary>
        public void Delete(Boolean AddRevision)
        {
            if (AddRevision)
            {
                // Called before the UPDATE and outside the lock.
                NewDeletedRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string sql;
                sql = "Update fieldhistoryreports set deleted = 1 WHERE fieldhistoryreportid=@fieldhistoryreportid";
                using (SQLiteConnection sqlite_conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand sqlite_cmd = new SQLiteCommand(sql, sqlite_conn))
                    {
                        sqlite_conn.Open();
                        sqlite_cmd.Parameters.AddWithValue("@fieldhistoryreportid", FieldHistoryReportID);
                        sqlite_cmd.ExecuteNonQuery();
                        // Resets every in-memory field, including the ID to Guid.Empty, after the
                        // UPDATE has run.
                        ClearObject();
                    }
                    sqlite_conn.Close();
                }
            }

            // Set after ClearObject, which resets Deleted to false, so the object ends flagged as
            // deleted with an empty ID.
            Deleted = true;
        }
        // ************* DELETE RECORD END ************
        public List<IFieldHistoryReportField> IFieldHistoryReportFields()
        {
            // Delegates the lookup to FieldHistoryReport_Manager and casts each result to the
            // interface.
            var results = FieldHistoryReport_Manager.FieldHistoryReportFields(this).Cast<IFieldHistoryReportField>();
            return results.ToList();
        }
    }

    /// <summary>
    /// Plain data holder for bulk writes: public fields mirror the table columns and FastInsert2
    /// writes them in a single statement without loading or locking.
    /// </summary>
    public class FieldHistoryReport_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public System.Guid FieldHistoryReportID = System.Guid.Empty;
        public System.Guid FarmID = System.Guid.Empty;
        public System.Guid FarmContactID = System.Guid.Empty;
        public string Description = "";
        public string ReportDataVersion = "";
        public string ReportDataJSON = "";
        /// <summary>
        /// Defaults to the time the object is created, in UTC, and is written as ticks.
        /// </summary>
        public DateTime ReportDate = DateTime.UtcNow;
        public bool Deleted = false;

        public Guid UniqueRowID { get { return FieldHistoryReportID; } }
        /// <summary>
        /// Compared in CompareTo, which orders rows by table name only.
        /// </summary>
        public string TableName { get; set; } = "fieldhistoryreports";

        /// <summary>
        /// With ReuseCommand false, any previous Cmd1 is disposed and a new command with SQL and
        /// eight parameters is built; with true, the existing Cmd1 is used as is, so it must
        /// already have been prepared by an earlier false call for this same table.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The wrapper must be a CommandWrapperSQLite; any other type throws
            // InvalidCastException here.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = commandWrapperSQLite.Cmd1;
            if (ReuseCommand == false)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                cmd = commandWrapperSQLite.Cmd1;
                cmd.Parameters.Clear();

                string sql;
                // On a uniqueness conflict SQLite removes the existing row and inserts this one,
                // so no existence check is needed first.
                sql = "INSERT OR REPLACE INTO fieldhistoryreports (fieldhistoryreportid,deleted,farmid,farmcontactid,description,reportdataversion,reportdatajson,reportdate) VALUES (@fieldhistoryreportid,@deleted,@farmid,@farmcontactid,@description,@reportdataversion,@reportdatajson,@reportdate);";

                cmd.CommandText = sql;

                SQLiteParameter param0 = cmd.CreateParameter();
                SQLiteParameter param1 = cmd.CreateParameter();
                SQLiteParameter param2 = cmd.CreateParameter();
                SQLiteParameter param3 = cmd.CreateParameter();
                SQLiteParameter param4 = cmd.CreateParameter();
                SQLiteParameter param5 = cmd.CreateParameter();
                SQLiteParameter param6 = cmd.CreateParameter();
                SQLiteParameter param7 = cmd.CreateParameter();

                // Parameter positions matter: the values below are set by index, so index 0 must
                // be the ID, 1 the deleted flag and so on.
                param0.ParameterName = "@fieldhistoryreportid";
                param1.ParameterName = "@deleted";
                param2.ParameterName = "@farmid";
                param3.ParameterName = "@farmcontactid";
                param4.ParameterName = "@description";
                param5.ParameterName = "@reportdataversion";
                param6.ParameterName = "@reportdatajson";
                param7.ParameterName = "@reportdate";

                cmd.Parameters.Add(param0);
                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);
                cmd.Parameters.Add(param3);
                cmd.Parameters.Add(param4);
                cmd.Parameters.Add(param5);
                cmd.Parameters.Add(param6);
                cmd.Parameters.Add(param7);
            }
            // Fills the current values into the parameters, whether just built or reused.
            cmd.Parameters[0].Value = FieldHistoryReportID;
            long v = (Deleted ? 1 : 0);
            cmd.Parameters[1].Value = v;
            cmd.Parameters[2].Value = FarmID;
            cmd.Parameters[3].Value = FarmContactID;
            cmd.Parameters[4].Value = Description;
            cmd.Parameters[5].Value = ReportDataVersion;
            cmd.Parameters[6].Value = ReportDataJSON;
            // Same tick encoding as the regular save path, so Load can read rows written here.
            cmd.Parameters[7].Value = ReportDate.Ticks;

            cmd.ExecuteNonQuery();
        }

        //Returns 1 if this object is greater than the object provided in the params
        //Returns -1 if this object is less than the object provided in the params
        //Returns 0 if this object is equal to the object provided in the params
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Only TableName is compared, so the row IDs and data play no part in the order.
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
