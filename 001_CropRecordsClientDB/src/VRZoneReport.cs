/*
 * Maps one row of the vrzonereports table to an object and back, and also gives a bulk-insert form
 * of the same row. VRZoneReport keeps its column values in private fields. Load fills them from a
 * SELECT by id. Save checks whether the id already exists, then sends the work to UpdateSaved or
 * InsertNew. Each database step opens its own SQLite connection inside a process-wide lock on
 * typeof(DatabaseLocker), and Delete only marks the row with deleted=1. VRZoneReport_FastUpdate
 * writes the same six columns with INSERT OR REPLACE through a command held by a
 * CommandWrapperSQLite, so many rows can share one command.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace CropRecordsClientDB
{

    /// <summary>
    /// Report row whose farm and contact are held only as guids and turned into objects on demand;
    /// every query uses the DBInfo assigned in the constructors, which this class reads and sets
    /// but does not declare.
    /// </summary>
    public class VRZoneReport : BaseRow, IVRZoneReport
    {

        #region Fields


        /// <summary>
        /// Gives BaseRow the key of this row; it is Guid.Empty until an id is set, loaded, or
        /// generated by Save.
        /// </summary>
        public override Guid RowID()
        {
            return _VRZoneReportID;
        }


        /// <summary>
        /// Primary key; Guid.Empty means the object has no row yet, and SaveObject replaces it with
        /// a new Guid before checking for an existing row.
        /// </summary>
        private Guid _VRZoneReportID = Guid.Empty;
        public Guid VRZoneReportID
        {
            get { return _VRZoneReportID; }
            set { _VRZoneReportID = value; }
        }



        private Guid _FarmID = Guid.Empty;
        public Guid FarmID
        {
            get { return _FarmID; }
            set { _FarmID = value; }
        }
        /// <summary>
        /// Each get constructs a new Farm_Desktop from DBInfo and the stored id instead of caching
        /// one; set copies only the FarmID, and a null value leaves the current id unchanged.
        /// </summary>
        public Farm_Desktop Farm
        {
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
        /// Interface view of the same link as Farm; both read and write _FarmID, so setting either
        /// one changes what the other returns.
        /// </summary>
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
                    _FarmID = value.FarmID;
                }
            }
        }


        private Guid _FarmContactID = Guid.Empty;
        public Guid FarmContactID
        {
            get { return _FarmContactID; }
            set { _FarmContactID = value; }
        }
        /// <summary>
        /// Each get builds a new FarmContact from DBInfo and _FarmContactID; assigning null is
        /// ignored and keeps the old id.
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
                    _FarmContactID = value.FarmContactID;
                }
            }
        }
        /// <summary>
        /// Interface view sharing _FarmContactID with FarmContact, with the same null-is-ignored
        /// setter.
        /// </summary>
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
                    _FarmContactID = value.FarmContactID;
                }
            }
        }
        

        /// <summary>
        /// Starts as an empty string; Load stores ToString() of the column, so a DBNull value in
        /// the database also comes back as an empty string.
        /// </summary>
        private string _Description = "";
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }



        /// <summary>
        /// Report time kept as DateTime ticks (100-nanosecond units counted from the start of year
        /// 1); a new object starts at the current UTC time.
        /// </summary>
        private long _ReportDateTicks = DateTime.UtcNow.Ticks;
        public long ReportDateTicks
        {
            get { return _ReportDateTicks; }
            set { _ReportDateTicks = value; }
        }
        /// <summary>
        /// Read-only view built from the ticks with DateTimeKind.Utc; to change the date, set
        /// ReportDateTicks.
        /// </summary>
        public DateTime ReportDate
        {
            get
            {
                return new DateTime(_ReportDateTicks, DateTimeKind.Utc);
            }
        }

        /// <summary>
        /// NLog logger named after this class, used by the save and delete paths to record
        /// exceptions.
        /// </summary>
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        #endregion

        #region   Constructors

        /// <summary>
        /// Creates an unsaved report bound to a database; the id stays empty until Save assigns
        /// one.
        /// </summary>
        public VRZoneReport(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads the given id at once; if no row matches, the object is left cleared with an empty
        /// id rather than throwing.
        /// </summary>
        public VRZoneReport(DBInfo dbinfo, Guid VRZoneReportID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(VRZoneReportID);
        }

        /// <summary>
        /// Sets the table and object names that BaseRow works with; both constructors call it
        /// before any database access.
        /// </summary>
        private void init()
        {
            TableName = "vrzonereports";
            ObjectName = "vrzonereport";
        }

        #endregion


        #region Database Access Methods

        /// <summary>
        /// Reads the current id again from the database, dropping unsaved field changes; with an
        /// empty id it clears the object and returns false.
        /// </summary>
        public bool Reload()
        {
            return Load(_VRZoneReportID);
        }

        /// <summary>
        /// Returns true only when a row with this id exists; the first matching row fills every
        /// field.
        /// </summary>
        public bool Load(System.Guid VRZoneReportIDToLoad)
        {
            // The id is stored before the query so that a successful load keeps it; on any miss
            // ClearObject sets it back to Guid.Empty. Example: Load of an id with no row returns
            // false and leaves VRZoneReportID empty.
            VRZoneReportID = VRZoneReportIDToLoad;
            bool returnvalue = false;
            if (VRZoneReportIDToLoad != System.Guid.Empty)
            {
                // Every read and write in both row classes takes this same type lock, so their
                // database work from different threads runs one at a time.
                lock (typeof(DatabaseLocker))
                {

                    string Statement = "SELECT * FROM vrzonereports WHERE vrzonereportid=@vrzonereportid";
                    // A new connection is opened for each call, so DBInfo and its ConnectionString
                    // must be set before any database method runs.
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(Statement, conn))
                        {
                            command.Parameters.AddWithValue("@vrzonereportid", VRZoneReportIDToLoad);
                            using (SRSQLiteDataAdapter DataAdapter = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                DataAdapter.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        // Columns are cast directly to Guid and long, so a NULL in
                                        // farmid, farmcontactid, reportdateticks or deleted throws
                                        // InvalidCastException; any nonzero deleted value counts
                                        // as deleted.
                                        DataRow Row = dt.Rows[0];
                                        _FarmID = (Guid)Row["farmid"];
                                        _FarmContactID = (Guid)Row["farmcontactid"];
                                        _Description = Row["description"].ToString();
                                        _ReportDateTicks = (long)Row["reportdateticks"];
                                        long Deleted1 = (long)Row["deleted"];
                                        Deleted = (Deleted1 != 0);
                                        returnvalue = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            if (!returnvalue)
            {
                ClearObject();
            }
            return returnvalue;
        }

        /// <summary>
        /// Resets every field to its empty default and marks the object as not stored; Load calls
        /// it on a miss, and Delete calls it after its update.
        /// </summary>
        private void ClearObject()
        {

            _VRZoneReportID = Guid.Empty;
            _FarmID = Guid.Empty;
            _FarmContactID = Guid.Empty;
            _Description = "";
            _ReportDateTicks = DateTime.Now.Ticks;
            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Saves without calling NewRevision, whereas the parameterless Save adds a revision before
        /// writing.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false);
        }
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Save in two steps: a SELECT on the id decides between UPDATE and INSERT. Unlike
        /// UpdateSaved and InsertNew, which log and return false, an exception here, such as from
        /// the existence query, is logged and then rethrown to the caller.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool returnvalue = false;

            try
            {
                // Gives a new object its key before the existence check, so the check finds
                // nothing for a fresh Guid and the row is inserted.
                if (_VRZoneReportID == System.Guid.Empty) { _VRZoneReportID = Guid.NewGuid(); }
                bool Found = false;
                lock (typeof(DatabaseLocker))
                {
                    string sql = "Select vrzonereportid From vrzonereports WHERE vrzonereportid=@vrzonereportid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand command = new SQLiteCommand(sql, conn))
                        {
                            conn.Open();
                            command.Parameters.AddWithValue("@vrzonereportid", _VRZoneReportID);
                            using (SRSQLiteDataAdapter DataAdapter = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                DataAdapter.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        Found = true;
                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }
                if (Found)
                {
                    returnvalue = UpdateSaved(AddRevision);
                }
                else
                {
                    returnvalue = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                logger.Error("Field SaveObject Failed: " + ex.ToString());
                returnvalue = false;
                throw;
            }
            return returnvalue;
        }

        /// <summary>
        /// Writes every column for the current id. NewRevision runs first when asked, and any
        /// exception from it or from the write is logged and turned into a false result.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool returnvalue = false;

            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                lock (typeof(DatabaseLocker))
                {
                    string Statement = "UPDATE vrzonereports SET farmid=@farmid,reportdateticks=@reportdateticks,farmcontactid=@farmcontactid,description=@description,deleted=@deleted "
                                       + " WHERE vrzonereportid=@vrzonereportid;";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(Statement, conn))
                        {
                            cmd.Parameters.AddWithValue("@farmid", _FarmID);
                            cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                            cmd.Parameters.AddWithValue("@description", _Description);
                            cmd.Parameters.AddWithValue("@reportdateticks", _ReportDateTicks);
                            // The bool is stored as 0 or 1 in the deleted column, which Load turns
                            // back into a bool.
                            long Deleted1 = Deleted ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", Deleted1);
                            cmd.Parameters.AddWithValue("@vrzonereportid", _VRZoneReportID);
                            cmd.ExecuteNonQuery();
                        }
                        conn.Close();
                    }
                    // Set only after ExecuteNonQuery returns, so a failed write leaves the flag
                    // unchanged.
                    ExistsInDatabase = true;
                }
                returnvalue = true;

            }
            catch (Exception ex)
            {
                logger.Error("VRZoneReport UpdateSaved Failed: " + ex.ToString());
                returnvalue = false;
            }
            return returnvalue;
        }


        /// <summary>
        /// Same columns and error handling as UpdateSaved, but adds a new row under the current id.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool returnvalue = false;

            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                lock (typeof(DatabaseLocker))
                {
                    string Statement = "INSERT INTO vrzonereports (vrzonereportid,deleted,farmid,farmcontactid,description,reportdateticks) " +
                                        "VALUES (@vrzonereportid,@deleted,@farmid,@farmcontactid,@description,@reportdateticks);";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(Statement, conn))
                        {
                            cmd.Parameters.AddWithValue("@farmid", _FarmID);
                            cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                            cmd.Parameters.AddWithValue("@description", _Description);
                            cmd.Parameters.AddWithValue("@reportdateticks", _ReportDateTicks);
                            long Deleted1 = Deleted ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", Deleted1);
                            cmd.Parameters.AddWithValue("@vrzonereportid", _VRZoneReportID);
                            cmd.ExecuteNonQuery();
                        }
                        conn.Close();
                    }
                    ExistsInDatabase = true;
                }
                returnvalue = true;
            }
            catch (Exception ex)
            {
                logger.Error("VRZoneReport InsertNew Failed:" + ex.ToString());
                returnvalue = false;
            }
            return returnvalue;
        }

        

        /// <summary>
        /// Soft delete that records a deleted revision first.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Marks the row deleted instead of removing it. The object is cleared during the call, so
        /// afterwards its ids are empty, ExistsInDatabase is false and only Deleted is true; a
        /// later Save therefore generates a new Guid and inserts a new row.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool returnvalue = false;

            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                lock (typeof(DatabaseLocker))
                {

                    string Statement = "Update vrzonereports set deleted=1 WHERE vrzonereportid=@vrzonereportid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(Statement, conn))
                        {
                            conn.Open();
                            cmd.Parameters.AddWithValue("@vrzonereportid", _VRZoneReportID);
                            cmd.ExecuteNonQuery();
                            // Clearing here, before Deleted is set below, is why the object ends
                            // with empty fields but Deleted true.
                            ClearObject();
                        }
                        conn.Close();
                    }
                }
                Deleted = true;
                returnvalue = true;
            }
            catch (Exception ex)
            {
                logger.Error("VRZoneReport Delete Failed: " + ex.ToString());
                returnvalue = false;
            }
            return returnvalue;
        }

        #endregion

        /// <summary>
        /// Gets this report's observations through VRZoneReport_Manager and returns them as a new
        /// list of the interface type.
        /// </summary>
        public System.Collections.Generic.List<CropRecordsPCL.Models.IVRZoneReportObservation> IVRZoneReportObservations()
        {
            return VRZoneReport_Manager.VRZoneReportObservations(this).Cast<IVRZoneReportObservation>().ToList();
        }
    }


    /// <summary>
    /// Plain-field copy of a report row for bulk writes; it holds no DBInfo and writes through
    /// whatever connection the caller's wrapper holds.
    /// </summary>
    public class VRZoneReport_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate
    {
        public Guid VRZoneReportID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public string TableName { get; set; } = "vrzonereports";
        public Guid FarmContactID = Guid.Empty;
        public string Description = "";
        public long ReportDateTicks = DateTime.Now.Ticks;
        /// <summary>
        /// Key the bulk writer uses to identify this row.
        /// </summary>
        public Guid UniqueRowID { get { return VRZoneReportID; } }
        public bool Deleted;

        /// <summary>
        /// Writes this row with INSERT OR REPLACE, so a row that conflicts on a unique key is
        /// replaced rather than rejected. With ReuseCommand false it rebuilds Cmd1 on the wrapper's
        /// connection; with true it only sets new values on the existing Cmd1. The first call in a
        /// run must therefore pass false, or cmd is null or still holds another table's statement.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException for any other ICommandWrapper implementation.
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = wrapper.Cmd1;
            if (!ReuseCommand)
            {
                if (wrapper.Cmd1 == null)
                {
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before a new one replaces it on the
                    // wrapper.
                    wrapper.Cmd1.Dispose();
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                }
                cmd = wrapper.Cmd1;
                cmd.Parameters.Clear();
                string Statement = "INSERT OR REPLACE INTO vrzonereports (vrzonereportid,deleted,farmid,farmcontactid,description,reportdateticks) " +
                                           "VALUES (@vrzonereportid,@deleted,@farmid,@farmcontactid,@description,@reportdateticks);";
                cmd.CommandText = Statement;
                SQLiteParameter srp1 = cmd.CreateParameter();
                SQLiteParameter srp2 = cmd.CreateParameter();
                SQLiteParameter srp3 = cmd.CreateParameter();
                SQLiteParameter srp4 = cmd.CreateParameter();
                SQLiteParameter srp5 = cmd.CreateParameter();
                SQLiteParameter srp6 = cmd.CreateParameter();

                srp1.ParameterName = "@vrzonereportid";
                srp2.ParameterName = "@deleted";
                srp3.ParameterName = "@farmid";
                srp4.ParameterName = "@farmcontactid";
                srp5.ParameterName = "@description";
                srp6.ParameterName = "@reportdateticks";


                cmd.Parameters.Add(srp1);
                cmd.Parameters.Add(srp2);
                cmd.Parameters.Add(srp3);
                cmd.Parameters.Add(srp4);
                cmd.Parameters.Add(srp5);
                cmd.Parameters.Add(srp6);
            }
            // Values are set by position, so these indexes must follow the order the parameters
            // were added above: id, deleted, farmid, farmcontactid, description, reportdateticks.
            cmd.Parameters[0].Value = VRZoneReportID;
            long longDeleted = Deleted ? 1 : 0;
            cmd.Parameters[1].Value = longDeleted;
            cmd.Parameters[2].Value = FarmID;
            cmd.Parameters[3].Value = FarmContactID;
            cmd.Parameters[4].Value = Description;
            cmd.Parameters[5].Value = ReportDateTicks;
            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Orders rows only by table name, so rows of the same table compare equal and sorting
        /// groups them by table.
        /// </summary>
        public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

    }
}
