/*
 * Maps one row of the SQLite table fieldhistoryreportfields, a per-field entry that points to a
 * report by FieldHistoryReportID and to a field by FieldID, and holds its own JSON payload. Load,
 * the save helpers and Delete follow the same check-then-update-or-insert and soft-delete pattern
 * as FieldHistoryReport, but without the DatabaseLocker lock and with try/catch blocks that log
 * through NLog. Load, UpdateSaved, InsertNew and Delete log errors and return false, while
 * SaveObject logs and rethrows exceptions raised in its own existence check.
 * FieldHistoryReportField_FastUpdate writes the same columns with INSERT OR REPLACE for batch
 * work. FieldHistoryReportField_Sync loads a row by revision and turns it into a version 1 sync
 * object, leaving out the data fields when the row or the revision is deleted.
 */
using System;
using System.Data;
using NLog;
using System.Data.SQLite;
using CropRecords;
using CropRecordsClientDB.Helper;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Per-field report row; unlike the report header, no date or description is stored and no
    /// database lock is taken.
    /// </summary>
    public class FieldHistoryReportField : ReportFieldBaseRow, IFieldHistoryReportField
    {
        /// <summary>
        /// Backing fields used directly by Load, Clear and the SQL helpers; the public properties
        /// only wrap them.
        /// </summary>
        private System.Guid _FieldHistoryReportID = Guid.Empty;
        private System.Guid _FieldID = Guid.Empty;
        private string _ReportDataJSON = "";
        private string _ReportDataVersion = "";


        // ************* PROPERTIES START ************

        public Guid FieldHistoryReportFieldID { get; set; } = Guid.Empty;

        public Guid FieldHistoryReportID { get { return _FieldHistoryReportID; } set { _FieldHistoryReportID = value; } }
        public Guid FieldID { get { return _FieldID; } set { _FieldID = value; } }
        /// <summary>
        /// Builds a new Field from DBInfo and _FieldID on every read. The setter reads
        /// value.FieldID, so assigning null throws NullReferenceException.
        /// </summary>
        public Field Field
        {
            get
            {
                return new Field(DBInfo, _FieldID);
            }
            set { _FieldID = value.FieldID; }
        }

        /// <summary>
        /// Same ID-backed wrapper as Field, exposed through the model interface; the setter also
        /// throws on null.
        /// </summary>
        public CropRecordsPCL.Models.IField IField
        {
            get
            {
                return new Field(DBInfo, _FieldID);
            }
            set { _FieldID = value.FieldID; }
        }

        public string ReportDataJSON { get { return _ReportDataJSON; } set { _ReportDataJSON = value; } }
        /// <summary>
        /// Version tag stored alongside ReportDataJSON; it is copied unchanged through load, save
        /// and sync.
        /// </summary>
        public string ReportDataVersion { get { return _ReportDataVersion; } set { _ReportDataVersion = value; } }

        // ************* PROPERTIES END ************
        NLog.Logger logger = LogManager.GetCurrentClassLogger();

        // ************* CONSTRUCTORS START ************
        public FieldHistoryReportField(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        public FieldHistoryReportField(DBInfo dbinfo, System.Guid FieldHistoryReportFieldID)
        {
            init();
            DBInfo = dbinfo;
            // Whether or not a row is found, the result is left in the fields; on failure they are
            // cleared.
            Load(FieldHistoryReportFieldID);
        }

        /// <summary>
        /// Returns the ID that this class saves, loads and deletes rows by.
        /// </summary>
        public override Guid RowID()
        {
            return FieldHistoryReportFieldID;
        }

        private void init()
        {
            // Table and object names set on the base class for each new instance.
            TableName = "fieldhistoryreportfields";
            ObjectName = "fieldhistoryreportfield";
        }
        // ************* CONSTRUCTORS END ************

        // ************* LOADING PROPERTIES START ************

        public bool Load(System.Guid FieldHistoryReportFieldIDToLoad)
        {
            // Set before the query, but Clear resets it to Guid.Empty if no row is found, unlike
            // FieldHistoryReport, which keeps the requested ID.
            FieldHistoryReportFieldID = FieldHistoryReportFieldIDToLoad;

            bool success = false;

            // Any exception is logged and false is returned; Clear is then skipped, so fields
            // assigned before the failure keep their new values.
            try
            {
                // An empty ID skips the query, leaves success false and leads to Clear.
                if (FieldHistoryReportFieldIDToLoad != System.Guid.Empty)
                {
                    {
                        string sql;
                        sql = "SELECT * FROM fieldhistoryreportfields WHERE fieldhistoryreportfieldid=@fieldhistoryreportfieldid";

                        using (SQLiteConnection sqlite_conn = new SQLiteConnection(DBInfo.ConnectionString))
                        {
                            sqlite_conn.Open();

                            using (SQLiteCommand sqlite_cmd = new SQLiteCommand(sql, sqlite_conn))
                            {
                                sqlite_cmd.Parameters.AddWithValue("@fieldhistoryreportfieldid", FieldHistoryReportFieldIDToLoad);
                                using (DataTable sqlite_datatable = new DataTable())
                                {
                                    {
                                        // Uses the plain SQLiteDataAdapter, with no timing logger.
                                        using (SQLiteDataAdapter sqlite_adap = new SQLiteDataAdapter(sqlite_cmd))
                                        {

                                            sqlite_adap.Fill(sqlite_datatable);
                                            if (sqlite_datatable != null && sqlite_datatable.Rows.Count > 0)
                                            {
                                                DataRow row = sqlite_datatable.Rows[0];
                                                // Direct casts: the provider must return these
                                                // columns as Guid values, otherwise an
                                                // InvalidCastException lands in the catch below.
                                                _FieldHistoryReportID = (Guid)row["fieldhistoryreportid"];
                                                _FieldID = (Guid)row["fieldid"];
                                                // The unboxing cast needs an integer column value;
                                                // any nonzero value counts as deleted.
                                                long deleted = (Int64)row["deleted"];
                                                if (deleted == 0)
                                                    Deleted = false;
                                                else
                                                    Deleted = true;

                                                _ReportDataJSON = row["reportdatajson"].ToString();
                                                _ReportDataVersion = row["reportdataversion"].ToString();

                                                success = true;
                                                ExistsInDatabase = true;
                                            }
                                        }
                                    }
                                }
                            }
                            sqlite_conn.Close();
                        }
                    }
                }
                // Reached when the ID is empty or no row matched.
                if (!success)
                    Clear();
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
            }
            return success;
        }

        /// <summary>
        /// Resets every mapped field and also marks the object as not in the database.
        /// </summary>
        private void Clear()
        {
            FieldHistoryReportFieldID = System.Guid.Empty;
            _FieldHistoryReportID = System.Guid.Empty;
            _FieldID = System.Guid.Empty;
            _ReportDataJSON = "";
            _ReportDataVersion = "";
            Deleted = false;
            ExistsInDatabase = false;
        }

        // ************* LOADING PROPERTIES END ************

        // ************* SAVING RECORD START ************
        public bool Save(Revision revision)
        {
            // Writes the row without calling NewRevision; the result is SaveObject's success flag.
            return SaveObject(false);
        }

        public bool Save()
        {
            // Calls NewRevision before writing, through UpdateSaved or InsertNew.
            return SaveObject(true);
        }

        /// <summary>
        /// Assigns an ID if needed, checks whether the row exists, then updates or inserts. A false
        /// result comes from the helpers, while exceptions from the check are logged and rethrown.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool success = false;

            try
            {
                // New rows get their ID here, before the existence check and NewRevision.
                if (FieldHistoryReportFieldID == System.Guid.Empty)
                {
                    FieldHistoryReportFieldID = Guid.NewGuid();
                }
                bool SavedAlready;
                SavedAlready = false;
                {
                    string sql;
                    sql = "Select fieldhistoryreportfieldid From fieldhistoryreportfields WHERE fieldhistoryreportfieldid=@fieldhistoryreportfieldid";
                    using (SQLiteConnection sqlite_conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        sqlite_conn.Open();

                        using (SQLiteCommand sqlite_cmd = new SQLiteCommand(sql, sqlite_conn))
                        {
                            sqlite_cmd.Parameters.AddWithValue("@fieldhistoryreportfieldid", FieldHistoryReportFieldID);
                            using (DataTable sqlite_datatable = new DataTable())
                            {
                                {
                                    using (SQLiteDataAdapter sqlite_adap = new SQLiteDataAdapter(sqlite_cmd))
                                    {
                                        sqlite_adap.Fill(sqlite_datatable);
                                        if (sqlite_datatable != null && sqlite_datatable.Rows.Count > 0)
                                        {
                                            SavedAlready = true;
                                        }
                                        // The write runs while this check's connection is still
                                        // open; each helper opens its own second connection.
                                        if (SavedAlready)
                                        {
                                            success = UpdateSaved(AddRevision);
                                        }
                                        else
                                        {
                                            success = InsertNew(AddRevision);
                                        }
                                    }
                                }
                            }
                        }
                        sqlite_conn.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown after logging, so callers see failures of the check as exceptions, not
                // as false.
                logger.Error(ex.ToString());
                success = false;
                throw;
            }
            return success;
        }

        /// <summary>
        /// Overwrites all mapped columns for the current ID; returns false after logging if
        /// anything, including NewRevision, throws.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool success;

            success = false;
            try
            {
                if (AddRevision)
                {
                    // Runs before the UPDATE; if it throws, the row is not written.
                    NewRevision();
                }
                {
                    string sql;
                    sql = "UPDATE fieldhistoryreportfields SET fieldhistoryreportid=@fieldhistoryreportid,fieldid=@fieldid,reportdatajson=@reportdatajson,reportdataversion=@reportdataversion,deleted=@deleted  WHERE fieldhistoryreportfieldid=@fieldhistoryreportfieldid;";

                    using (SQLiteConnection sqlite_conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        sqlite_conn.Open();

                        using (SQLiteCommand sqlite_cmd = new SQLiteCommand(sql, sqlite_conn))
                        {
                            sqlite_cmd.Parameters.AddWithValue("@fieldhistoryreportid", _FieldHistoryReportID);
                            sqlite_cmd.Parameters.AddWithValue("@fieldid", _FieldID);
                            sqlite_cmd.Parameters.AddWithValue("@reportdatajson", _ReportDataJSON); ;
                            sqlite_cmd.Parameters.AddWithValue("@reportdataversion", _ReportDataVersion);
                            // The flag is written as 1 or 0 to match what Load expects.
                            long v = (Deleted ? 1 : 0);
                            sqlite_cmd.Parameters.AddWithValue("@deleted", v);
                            sqlite_cmd.Parameters.AddWithValue("@fieldhistoryreportfieldid", FieldHistoryReportFieldID);
                            sqlite_cmd.ExecuteNonQuery();
                        }

                        sqlite_conn.Close();
                    }
                }
                // Set only after ExecuteNonQuery returned without error.
                ExistsInDatabase = true;
                success = true;
            }
            catch (Exception ex)
            {
                logger.Error("FieldHistoryReportField UpdateSaved Failed: " + ex.ToString());
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Inserts a new row under the current ID; a failure such as a key conflict is logged and
        /// returns false instead of throwing.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool success = false;

            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                {
                    string sql;
                    // No report date column exists for field rows; the date lives only on the
                    // parent report.
                    sql = "INSERT INTO fieldhistoryreportfields (fieldhistoryreportfieldid,deleted,fieldid,reportdatajson,reportdataversion,fieldhistoryreportid) VALUES (@fieldhistoryreportfieldid,@deleted,@fieldid,@reportdatajson,@reportdataversion,@fieldhistoryreportid);";
                    using (SQLiteConnection sqlite_conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        sqlite_conn.Open();

                        using (SQLiteCommand sqlite_cmd = new SQLiteCommand(sql, sqlite_conn))
                        {
                            sqlite_cmd.Parameters.AddWithValue("@fieldhistoryreportid", _FieldHistoryReportID);
                            sqlite_cmd.Parameters.AddWithValue("@fieldid", _FieldID);
                            sqlite_cmd.Parameters.AddWithValue("@reportdatajson", _ReportDataJSON); ;
                            sqlite_cmd.Parameters.AddWithValue("@reportdataversion", _ReportDataVersion);
                            long v = (Deleted ? 1 : 0);
                            sqlite_cmd.Parameters.AddWithValue("@deleted", v);
                            sqlite_cmd.Parameters.AddWithValue("@fieldhistoryreportfieldid", FieldHistoryReportFieldID);
                            sqlite_cmd.ExecuteNonQuery();
                        }

                        sqlite_conn.Close();
                    }
                }
                ExistsInDatabase = true;
                success = true;
            }
            catch (Exception ex)
            {
                logger.Error("FieldHistoryReportField InsertNew Failed:" + ex.ToString());
                success = false;
            }

            return success;
        }
        // ************* SAVING RECORD END ************

        // ************* DELETE RECORD START ************
        public override bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Soft delete: sets deleted to 1 for the current ID and keeps the in-memory fields, unlike
        /// FieldHistoryReport.Delete, which clears them.
        /// </summary>
        public bool Delete(Boolean AddRevision)
        {
            bool success = false;

            try
            {
                if (AddRevision)
                {
                    // Called before the UPDATE; an exception here skips the UPDATE and returns
                    // false.
                    NewDeletedRevision();
                }
                {
                    string sql;
                    sql = "Update fieldhistoryreportfields set deleted=1 WHERE fieldhistoryreportfieldid=@fieldhistoryreportfieldid";
                    using (SQLiteConnection sqlite_conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        sqlite_conn.Open();

                        using (SQLiteCommand sqlite_cmd = new SQLiteCommand(sql, sqlite_conn))
                        {
                            sqlite_cmd.Parameters.AddWithValue("@fieldhistoryreportfieldid", FieldHistoryReportFieldID);
                            sqlite_cmd.ExecuteNonQuery();
                        }
                        sqlite_conn.Close();
                    }
                }

                // Only reached after the UPDATE ran, so the in-memory flag is set only when the
                // statement succeeded.
                Deleted = true;

                success = true;
            }
            catch (Exception ex)
            {
                logger.Error("FieldHistoryReportField Delete Failed: " + ex.ToString());
                success = false;
            }
            return success;
        }
        // ************* DELETE RECORD END ************
    }

    /// <summary>
    /// Bulk-write counterpart of FieldHistoryReportField with six public fields matching the six
    /// columns written by FastInsert2.
    /// </summary>
    public class FieldHistoryReportField_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {

        public System.Guid FieldHistoryReportFieldID = System.Guid.Empty;
        public System.Guid FieldHistoryReportID = System.Guid.Empty;
        public System.Guid FieldID = System.Guid.Empty;
        public string ReportDataJSON = "";
        public string ReportDataVersion = "";
        public bool Deleted = false;

        public Guid UniqueRowID { get { return FieldHistoryReportFieldID; } }
        public string TableName { get; set; } = "fieldhistoryreportfields";

        /// <summary>
        /// ReuseCommand false disposes any previous Cmd1 and builds a new six-parameter command;
        /// true reuses Cmd1 unchanged, so the previous call on this wrapper must have prepared it
        /// for this table.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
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
                // On a uniqueness conflict SQLite replaces the existing row, so the same call
                // serves for both new and changed rows.
                sql = "INSERT OR REPLACE INTO fieldhistoryreportfields (fieldhistoryreportfieldid,deleted,fieldid,fieldhistoryreportid,reportdatajson,reportdataversion) VALUES (@fieldhistoryreportfieldid,@deleted,@fieldid,@fieldhistoryreportid,@reportdatajson,@reportdataversion);";
                cmd.CommandText = sql;

                SQLiteParameter param0 = cmd.CreateParameter();
                SQLiteParameter param1 = cmd.CreateParameter();
                SQLiteParameter param2 = cmd.CreateParameter();
                SQLiteParameter param3 = cmd.CreateParameter();
                SQLiteParameter param4 = cmd.CreateParameter();
                SQLiteParameter param5 = cmd.CreateParameter();

                // Order must match the indexed assignments below: 0 ID, 1 deleted, 2 field, 3
                // report, 4 JSON, 5 version.
                param0.ParameterName = "@fieldhistoryreportfieldid";
                param1.ParameterName = "@deleted";
                param2.ParameterName = "@fieldid";
                param3.ParameterName = "@fieldhistoryreportid";
                param4.ParameterName = "@reportdatajson";
                param5.ParameterName = "@reportdataversion";

                cmd.Parameters.Add(param0);
                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);
                cmd.Parameters.Add(param3);
                cmd.Parameters.Add(param4);
                cmd.Parameters.Add(param5);
            }
            // Values are refreshed on every call, including when the command is reused.
            cmd.Parameters[0].Value = FieldHistoryReportFieldID;
            long v = (Deleted ? 1 : 0);
            cmd.Parameters[1].Value = v;
            cmd.Parameters[2].Value = FieldID;
            cmd.Parameters[3].Value = FieldHistoryReportID;
            cmd.Parameters[4].Value = ReportDataJSON;
            cmd.Parameters[5].Value = ReportDataVersion;

            cmd.ExecuteNonQuery();
        }

        //Returns 1 if this object is greater than the object provided in the params
        //Returns -1 if this object is less than the object provided in the params
        //Returns 0 if this object is equal to the object provided in the params
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Only TableName is compared, so all field rows compare alike whatever their IDs.
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }

    /// <summary>
    /// Links this sync handler to the fieldhistoryreportfields revisions.
    /// </summary>
    [Attribute_SyncObjectName_Revision("fieldhistoryreportfields")]
    public class FieldHistoryReportField_Sync : IObj_Sync
    {
        /// <summary>
        /// LatestVersion 1 matches the Obj_FieldHistoryReportField_V1 type that ToSyncObject
        /// builds.
        /// </summary>
        public FieldHistoryReportField_Sync()
        {
            ObjectName = "fieldhistoryreportfield";
            ObjectNamePlural = "fieldhistoryreportfields";
            LatestVersion = 1;
        }
        /// <summary>
        /// Loads the row named by the revision and converts it; a missing row still yields an
        /// object carrying the revision's ID.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            FieldHistoryReportField fieldhistoryreportfield = new FieldHistoryReportField(revision.DBInfo, revision.RowID);
            // Needed because Load clears the ID to Guid.Empty when no row is found; this puts the
            // revision's RowID back.
            fieldhistoryreportfield.FieldHistoryReportFieldID = revision.RowID;
            return ToSyncObject(fieldhistoryreportfield, revision);
        }

        /// <summary>
        /// Copies the row into a version 1 sync object; for a deleted row or revision only the ID
        /// is set, and on any exception null is returned.
        /// </summary>
        public object ToSyncObject(CropRecordsClientDB.FieldHistoryReportField fieldhistoryreportfield, Revision revision)
        {
            object SynchObject = null;


            try
            {
                CropRecordsPCL.Sync.Obj_FieldHistoryReportField_V1 syncObject = new CropRecordsPCL.Sync.Obj_FieldHistoryReportField_V1();
                syncObject.FieldHistoryReportFieldID = fieldhistoryreportfield.FieldHistoryReportFieldID;

                // Both flags must be false; otherwise the data fields stay unset and only the ID
                // is sent.
                if (fieldhistoryreportfield.Deleted == false && revision.Deleted == false)
                {
                    syncObject.FieldID = fieldhistoryreportfield.FieldID;
                    syncObject.FieldHistoryReportID = fieldhistoryreportfield.FieldHistoryReportID;
                    syncObject.ReportDataJSON = fieldhistoryreportfield.ReportDataJSON;
                    syncObject.ReportDataVersion = fieldhistoryreportfield.ReportDataVersion;
                }
                SynchObject = syncObject;
            }
            catch { }

            // Null here means an exception was swallowed while building the sync object.
            return SynchObject;
        }
    }
}
