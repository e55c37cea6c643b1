/*
 * Maps one row of the adjacentcropreports table to an object and back, using direct SQLite
 * commands. Load reads a row by its ID into the fields; when no row is found it resets the fields
 * but keeps the requested ID. Save checks whether that ID exists and then runs either an UPDATE or
 * an INSERT of all columns, while Delete only sets the row's deleted flag. Each database step
 * opens its own connection inside a lock on the DatabaseLocker type object, so these steps never
 * overlap with other code taking that lock. ReportDate is stored as a tick count and Deleted as 0
 * or 1.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Adds the columns of one adjacent crop report to BaseRow; RowID exposes AdjacentCropReportID
    /// as the row's key.
    /// </summary>
    public class AdjacentCropReport : BaseRow, IAdjacentCropReport
    {
        /// <summary>
        /// Guid.Empty means no ID yet: SaveObject assigns a new Guid in that case, and Load treats
        /// it as nothing to load.
        /// </summary>
        public Guid AdjacentCropReportID { get; set; } = Guid.Empty;
        public override Guid RowID()
        {
            return this.AdjacentCropReportID;
        }
        public Guid FarmID { get; set; } = Guid.Empty;
        public Guid FarmContactID { get; set; } = Guid.Empty;
        /// <summary>
        /// Zero when unset, and also when the stored value does not parse as an int in Load.
        /// </summary>
        public int CropYear { get; set; }
        public string CropFilter { get; set; } = "";
        public string ReportDataVersion { get; set; } = "";
        public string ReportDataJSON { get; set; } = "";


        /// <summary>
        /// Defaults to the UTC time when the object was built or cleared; Load replaces it with the
        /// stored ticks, read as UTC.
        /// </summary>
        private DateTime _ReportDate = System.DateTime.UtcNow;

        /// <summary>
        /// Creates an empty report bound to the given database without querying it.
        /// </summary>
        public AdjacentCropReport(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Also loads the row with this ID; when no row exists the object keeps the ID with default
        /// fields, so a later Save inserts a row under that ID.
        /// </summary>
        public AdjacentCropReport(DBInfo dbinfo, Guid AdjacentCropReportID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(AdjacentCropReportID);
        }
        /// <summary>
        /// Sets the base class's TableName and ObjectName; both constructors call it before
        /// assigning DBInfo.
        /// </summary>
        void init()
        {
            this.TableName = "adjacentcropreports";
            this.ObjectName = "adjacentcropreport";
        }
        /// <summary>
        /// Each read builds a new Farm_Desktop from the current FarmID, so two reads give two
        /// separate objects; assigning null leaves FarmID unchanged.
        /// </summary>
        public Farm_Desktop Farm
        {
            get
            {
                return new Farm_Desktop(this.DBInfo, FarmID);
            }
            set
            {
                if(value != null)
                {
                    FarmID = value.FarmID;
                }
            }
        }
        public DateTime ReportDate
        {
            get
            {
                return _ReportDate;
            }
            set
            {
                this._ReportDate = value;
            }
        }

        /// <summary>
        /// Returns true only when a row with this ID was found; Guid.Empty skips the query and
        /// counts as not found. Soft-deleted rows load too, with Deleted set to true.
        /// </summary>
        public bool Load(Guid AdjacentCropReportIDToLoad)
        {

            bool Loaded = false;

            if (AdjacentCropReportIDToLoad != Guid.Empty)
            {
                // Locking on the DatabaseLocker type object makes this read wait for any other
                // code holding the same lock in the process.
                lock (typeof(DatabaseLocker))
                {
                    string CommandText = "SELECT * FROM adjacentcropreports WHERE adjacentcropreportid=@adjacentcropreportid";
                    using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(CommandText, connection))
                        {
                            cmd.Parameters.AddWithValue("@adjacentcropreportid", AdjacentCropReportIDToLoad);
                            using (var dataAdapter = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                            {
                                var dataTable = new DataTable();
                                dataAdapter.Fill(dataTable);
                                // Only the first returned row is read.
                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    DataRow row = dataTable.Rows[0];
                                    this.AdjacentCropReportID = AdjacentCropReportIDToLoad;
                                    // The text form of farmid and farmcontactid must parse as a
                                    // Guid, because the Guid constructor throws on anything else.
                                    this.FarmID = new Guid(row["farmid"].ToString());
                                    this.FarmContactID = new Guid(row["farmcontactid"].ToString());

                                    int res1 = 0;
                                    // TryParse leaves res1 at 0 when the text is not an int, so a
                                    // bad cropyear loads as 0 instead of throwing.
                                    int.TryParse(row["cropyear"].ToString(), out res1);
                                    this.CropYear = res1;
                                    this.CropFilter = row["cropfilter"].ToString();
                                    this.ReportDataVersion = row["reportdataversion"].ToString();
                                    this.ReportDataJSON = row["reportdatajson"].ToString();
                                    // reportdate holds the ticks written by UpdateSaved or
                                    // InsertNew. The unboxing cast needs the value to come back as
                                    // a 64-bit integer, and the kind is set to UTC because ticks
                                    // carry no kind.
                                    this._ReportDate = new DateTime((long)row["reportdate"], DateTimeKind.Utc);
                                    long Deleted0 = (long)row["deleted"];
                                    // Any non-zero value counts as deleted.
                                    this.Deleted = Deleted0 == 0 ? false : true;
                                    this.ExistsInDatabase = true;
                                    Loaded = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }

            // On a miss the fields return to defaults but the requested ID is kept. For example,
            // Load(X) with no row leaves AdjacentCropReportID = X and CropYear = 0, so Save then
            // inserts a new row with ID X.
            if (!Loaded)
            {
                this.ClearObject();
                this.AdjacentCropReportID = AdjacentCropReportIDToLoad;
            }

            return Loaded;
        }


        /// <summary>
        /// Resets every field to its default, including the ID; ExistsInDatabase is not changed
        /// here.
        /// </summary>
        private void ClearObject()
        {
            this.AdjacentCropReportID = Guid.Empty;
            this.FarmID = Guid.Empty;
            this.FarmContactID = Guid.Empty;
            this.CropYear = 0;
            this.CropFilter = "";
            this.ReportDataVersion = "";
            this.ReportDataJSON = "";
            this._ReportDate = System.DateTime.UtcNow;
            this.Deleted = false;
        }
        /// <summary>
        /// Writes the row without calling NewRevision.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Writes the row and calls NewRevision before the write.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// Assigns a new ID if there is none, looks that ID up under the lock, then picks
        /// UpdateSaved or InsertNew. The lookup ignores the deleted column, so a soft-deleted row
        /// is updated in place and its flag is rewritten from this.Deleted.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            if (AdjacentCropReportID == Guid.Empty)
            {
                AdjacentCropReportID = System.Guid.NewGuid();
            }

            bool Exists = false;

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    string CommandText = "Select adjacentcropreportid From adjacentcropreports WHERE adjacentcropreportid = @adjacentcropreportid";
                    using (SQLiteCommand cmd = new SQLiteCommand(CommandText, connection))
                    {
                        connection.Open();
                        cmd.Parameters.AddWithValue("@adjacentcropreportid", this.AdjacentCropReportID);
                        using (var dataAdapter = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                        {
                            var dataTable = new DataTable();
                            dataAdapter.Fill(dataTable);
                            if (dataTable != null && dataTable.Rows.Count > 0) { Exists = true; }
                        }
                    }
                    connection.Close();
                }
            }

            // For example, a fresh object gets a new Guid above, finds no row and goes to
            // InsertNew, while a loaded object finds its row and goes to UpdateSaved.
            if (Exists){UpdateSaved(AddRevision);}
            else { InsertNew(AddRevision);}
        }
        /// <summary>
        /// Overwrites every column except the ID for this row, calling NewRevision first when
        /// AddRevision is true, and then marks the object as present in the database.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            //Update in the database
            if (AddRevision)
            {
                this.NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string CommandText = "UPDATE adjacentcropreports SET farmid=@farmid,farmcontactid=@farmcontactid,cropyear=@cropyear,cropfilter=@cropfilter,reportdataversion=@reportdataversion,reportdatajson=@reportdatajson,reportdate=@reportdate,deleted=@deleted WHERE adjacentcropreportid=@adjacentcropreportid;";
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(CommandText, connection))
                    {
                        cmd.Parameters.AddWithValue("@farmid", this.FarmID);
                        cmd.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);
                        cmd.Parameters.AddWithValue("@cropfilter", this.CropFilter);
                        cmd.Parameters.AddWithValue("@reportdataversion", this.ReportDataVersion);
                        cmd.Parameters.AddWithValue("@reportdatajson", this.ReportDataJSON);
                        // Stored as ticks so that Load can rebuild the value with new
                        // DateTime(ticks, Utc).
                        cmd.Parameters.AddWithValue("@reportdate", this._ReportDate.Ticks);
                        cmd.Parameters.AddWithValue("@adjacentcropreportid", this.AdjacentCropReportID);
                        // Deleted is written as 1 or 0, matching how Load reads it back.
                        long Deleted0 = this.Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", Deleted0);
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                this.ExistsInDatabase = true;
            }
        }
        /// <summary>
        /// Inserts a new row with all nine columns, using the same values as UpdateSaved, and calls
        /// NewRevision first when AddRevision is true.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            //Insert into the database
            if (AddRevision)
            {
                this.NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string CommandText = "INSERT INTO adjacentcropreports (adjacentcropreportid,deleted,farmid,farmcontactid,cropyear,cropfilter,reportdataversion,reportdatajson,reportdate) VALUES (@adjacentcropreportid,@deleted,@farmid,@farmcontactid,@cropyear,@cropfilter,@reportdataversion,@reportdatajson,@reportdate);";
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(CommandText, connection))
                    {
                        cmd.Parameters.AddWithValue("@farmid", this.FarmID);
                        cmd.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);
                        cmd.Parameters.AddWithValue("@cropfilter", this.CropFilter);
                        cmd.Parameters.AddWithValue("@reportdataversion", this.ReportDataVersion);
                        cmd.Parameters.AddWithValue("@reportdatajson", this.ReportDataJSON);
                        cmd.Parameters.AddWithValue("@reportdate", this._ReportDate.Ticks);
                        cmd.Parameters.AddWithValue("@adjacentcropreportid", this.AdjacentCropReportID);
                        long Deleted0 = this.Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", Deleted0);
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                this.ExistsInDatabase = true;
            }
        }


        //Delete
        public void Delete()
        {
            // Soft-deletes the row and records a deleted revision.
            this.Delete(true);
        }
        /// <summary>
        /// The new modifier hides BaseRow's Delete(bool), so this version runs only when called
        /// through this type. NewDeletedRevision runs before the update when AddRevision is true.
        /// The row stays in the table with deleted = 1.
        /// </summary>
        public new void Delete(bool AddRevision)
        {
            if (AddRevision) { this.NewDeletedRevision(); }

            lock (typeof(DatabaseLocker))
            {
                string CommandText = "Update adjacentcropreports set deleted = 1 WHERE adjacentcropreportid=@adjacentcropreportid";
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(CommandText, connection))
                    {
                        connection.Open();
                        cmd.Parameters.AddWithValue("@adjacentcropreportid", this.AdjacentCropReportID);
                        cmd.ExecuteNonQuery();
                        // Runs after the update, so every field, including AdjacentCropReportID,
                        // is emptied; only Deleted is set afterwards, to true.
                        ClearObject();
                    }
                    connection.Close();
                }
            }
            this.Deleted = true;
        }
    }
}
