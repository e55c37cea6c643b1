/*
 * Maps one tissue test report to a row of the tissuetestreports SQLite table and reads, writes and
 * soft-deletes that row. Loading fills the private fields from the row matching an ID. Saving
 * checks whether the ID already exists and then runs an UPDATE or an INSERT with the same fields.
 * Dates are stored as tick counts and the deleted flag as 0 or 1. Each database step takes a lock
 * on typeof(DatabaseLocker) and opens its own connection. TissueTestReport_Manager supplies the
 * fields and tests linked to a report.
 */
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB;

public class TissueTestReport : BaseRow, ITissueTestReport
{
    /// <summary>
    /// Returns the same field that Load, Save and Delete use in their WHERE clauses.
    /// </summary>
    public override Guid RowID() { return _TissueTestReportID; }

    #region Properties

    public Guid TissueTestReportID { get => _TissueTestReportID; set => _TissueTestReportID = value; }
    public Guid FarmID { get => _FarmID; set => _FarmID = value; }
    /// <summary>
    /// Each read builds and loads a new Farm_Desktop from FarmID, so every access costs a query and
    /// nothing is cached. Assigning null leaves FarmID unchanged.
    /// </summary>
    public Farm_Desktop Farm {
        get => new Farm_Desktop(DBInfo, _FarmID);
        set {
            if (value != null)
                _FarmID = value.FarmID;
        }
    }
    /// <summary>
    /// Behaves the same as Farm, exposed through the interface type.
    /// </summary>
    public IFarm? IFarm {
        get => new Farm_Desktop(DBInfo, _FarmID);
        set {
            if (value != null)
                _FarmID = value.FarmID;
        }
    }
    public Guid FarmContactID { get => _FarmContactID; set => _FarmContactID = value; }
    public string Description { get => _Description; set => _Description = value; }
    public string ReportDataVersion { get => _ReportDataVersion; set => _ReportDataVersion = value; }
    public string ReportDataJSON { get => _ReportDataJSON; set => _ReportDataJSON = value; }
    public DateTime ReportDate { get => _ReportDate; set => _ReportDate = value; }


    private Guid _TissueTestReportID = Guid.Empty;
    private Guid _FarmID = Guid.Empty;
    private Guid _FarmContactID = Guid.Empty;
    private string _Description = "";
    private string _ReportDataVersion = "";
    private string _ReportDataJSON = "";
    /// <summary>
    /// A fresh object defaults its report date to the moment it is constructed.
    /// </summary>
    private DateTime _ReportDate = DateTime.UtcNow;

    #endregion

    #region Constructors

    public TissueTestReport(DBInfo dbinfo) {
        init();
        DBInfo = dbinfo;
    }

    /// <summary>
    /// Loads at once; when no row matches, the object is left empty but keeps the requested ID.
    /// </summary>
    public TissueTestReport(DBInfo dbinfo, Guid TissueTestReportID) {
        init();
        DBInfo = dbinfo;
        Load(TissueTestReportID);
    }

    private void init() {
        TableName = "tissuetestreports";
        ObjectName = "tissuetestreport";
    }

    #endregion

    #region Load/Clear

    public bool Reload() {
        return Load(_TissueTestReportID);
    }

    /// <summary>
    /// Returns true only when a row with this ID was found. An empty ID skips the query and counts
    /// as not found.
    /// </summary>
    public bool Load(Guid TissueTestReportIDToLoad) {

        bool RetVal = false;

        if (TissueTestReportIDToLoad != Guid.Empty) {
            lock (typeof(DatabaseLocker)) {
                string sqlGet = "SELECT * FROM tissuetestreports " +
                                  "WHERE tissuetestreportid=@tissuetestreportid";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString)) {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlGet, conn)) {
                        cmd.Parameters.AddWithValue("@tissuetestreportid", TissueTestReportIDToLoad);

                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger)) {
                            DataTable dt = new DataTable();

                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0) {
                                DataRow dr = dt.Rows[0];
                                _TissueTestReportID = TissueTestReportIDToLoad;

                                // Guid columns are read through their string form, so a stored
                                // value that is not a valid Guid string throws here.
                                _FarmID = new Guid(dr["farmid"].ToString());
                                _FarmContactID = new Guid(dr["farmcontactid"].ToString());
                                _Description = dr["description"].ToString();
                                _ReportDataVersion = dr["reportdataversion"].ToString();
                                _ReportDataJSON = dr["reportdatajson"].ToString();
                                // Ticks carry no time zone, so the kind is restored as UTC; the
                                // value round-trips with the Ticks written by UpdateSaved and
                                // InsertNew.
                                _ReportDate = new DateTime((long)dr["reportdate"], DateTimeKind.Utc);

                                long DeletedValue = (long)dr["deleted"];
                                // Any non-zero stored value counts as deleted.
                                Deleted = DeletedValue == 0 ? false : true;

                                RetVal = true;
                                ExistsInDatabase = true;
                            }
                        }
                    }
                    conn.Close();
                }
            }
        }
        // On a miss the fields are reset but the requested ID is put back, so a later Save inserts
        // a new row under that ID instead of generating one.
        if (RetVal == false) {
            ClearObject();
            _TissueTestReportID = TissueTestReportIDToLoad;
        }

        return RetVal;
    }

    /// <summary>
    /// Resets every field to its default, the ID included, and clears Deleted.
    /// </summary>
    private void ClearObject() {

        _TissueTestReportID = Guid.Empty;

        _FarmID = Guid.Empty;
        _FarmContactID = Guid.Empty;
        _Description = "";
        _ReportDataVersion = "";
        _ReportDataJSON = "";
        _ReportDate = DateTime.UtcNow;

        Deleted = false;
    }

    #endregion

    #region Save

    /// <summary>
    /// Applies a received revision: the row is written with AddRevision false, so NewRevision is
    /// not called.
    /// </summary>
    public void Save(Revision revision) {
        SaveObject(false);
    }

    /// <summary>
    /// Local edits go through here and call NewRevision before the table is written.
    /// </summary>
    public void Save() {
        SaveObject(true);
    }

    private void SaveObject(bool AddRevision) {
        // An object saved for the first time gets a fresh Guid, which then stays on the object.
        if (_TissueTestReportID == Guid.Empty) {
            _TissueTestReportID = Guid.NewGuid();
        }

        // The existence check ignores the deleted flag, so a soft-deleted row with this ID is
        // updated in place rather than inserted again.
        bool exists = false;
        lock (typeof(DatabaseLocker)) {
            string sqlGet1 = "Select tissuetestreportid " +
                                "From tissuetestreports " +
                                    "WHERE tissuetestreportid = @tissuetestreportid";
            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString)) {
                using (SQLiteCommand cmd = new SQLiteCommand(sqlGet1, conn)) {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@tissuetestreportid", TissueTestReportID);
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger)) {
                        DataTable dt = new DataTable();
                        da.Fill(dt);

                        if (dt != null && dt.Rows.Count > 0) {
                            exists = true;
                        }
                    }
                }
                conn.Close();
            }
        }

        if (exists) {
            UpdateSaved(AddRevision);
        } else {
            InsertNew(AddRevision);
        }

    }

    private void UpdateSaved(bool AddRevision) {
        // NewRevision runs before the table write, not after it.
        if (AddRevision) {
            NewRevision();
        }

        lock (typeof(DatabaseLocker)) {
            string sqlUpdate = "UPDATE tissuetestreports "
                            + "SET farmid=@farmid,farmcontactid=@farmcontactid,description=@description,"
                                + "reportdataversion=@reportdataversion,reportdatajson=@reportdatajson,reportdate=@reportdate,"
                                + "deleted=@deleted "
                            + "WHERE tissuetestreportid=@tissuetestreportid;";

            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString)) {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqlUpdate, conn)) {
                    cmd.Parameters.AddWithValue("@farmid", _FarmID);
                    cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                    cmd.Parameters.AddWithValue("@description", _Description);
                    cmd.Parameters.AddWithValue("@reportdataversion", _ReportDataVersion);
                    cmd.Parameters.AddWithValue("@reportdatajson", _ReportDataJSON);
                    // Dates are stored as 100-nanosecond ticks, so one second after
                    // DateTime.MinValue is stored as 10000000.
                    cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                    cmd.Parameters.AddWithValue("@tissuetestreportid", _TissueTestReportID);

                    // True is stored as 1 and false as 0, the reverse of the mapping Load reads
                    // back.
                    long DeletedValue = Deleted == false ? 0 : 1;
                    cmd.Parameters.AddWithValue("@deleted", DeletedValue);

                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
            ExistsInDatabase = true;
        }
    }

    private void InsertNew(bool AddRevision) {
        if (AddRevision) {
            NewRevision();
        }

        lock (typeof(DatabaseLocker)) {
            string sqlInsert = "INSERT INTO tissuetestreports " + @"
                            (tissuetestreportid,deleted,farmid,farmcontactid,description,
                            reportdataversion,reportdatajson,reportdate)
                            VALUES 
                            (@tissuetestreportid,@deleted,@farmid,@farmcontactid,@description,
                            @reportdataversion,@reportdatajson,@reportdate);";

            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString)) {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqlInsert, conn)) {
                    cmd.Parameters.AddWithValue("@farmid", _FarmID);
                    cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                    cmd.Parameters.AddWithValue("@description", _Description);
                    cmd.Parameters.AddWithValue("@reportdataversion", _ReportDataVersion);
                    cmd.Parameters.AddWithValue("@reportdatajson", _ReportDataJSON);
                    cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                    cmd.Parameters.AddWithValue("@tissuetestreportid", _TissueTestReportID);

                    long DeletedValue = Deleted == false ? 0 : 1;
                    cmd.Parameters.AddWithValue("@deleted", DeletedValue);
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
            ExistsInDatabase = true;
        }
    }

    #endregion

    #region Delete

    public void Delete() {
        Delete(true);
    }

    /// <summary>
    /// Soft delete: the row stays in the table with deleted set to 1. With AddRevision true,
    /// NewDeletedRevision runs first.
    /// </summary>
    public void Delete(bool AddRevision) {

        if (AddRevision) {
            NewDeletedRevision();
        }

        lock (typeof(DatabaseLocker)) {
            string sqlDelete = "Update tissuetestreports set deleted = 1 " +
                               "WHERE tissuetestreportid=@tissuetestreportid";

            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString)) {
                using (SQLiteCommand cmd = new SQLiteCommand(sqlDelete, conn)) {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@tissuetestreportid", _TissueTestReportID);
                    cmd.ExecuteNonQuery();
                    // The in-memory fields, the ID included, are cleared after the update has run.
                    // Only Deleted is then set back to true, so the object no longer points at the
                    // row it deleted.
                    ClearObject();
                }
                conn.Close();
            }
        }
        Deleted = true;
    }

    #endregion

    #region XtraClasses

    /// <summary>
    /// Both lookups come from TissueTestReport_Manager; the results are only recast to the
    /// interface types.
    /// </summary>
    public List<IField> IFieldsOnReport() {
        return TissueTestReport_Manager.FieldsOnReport(this).Cast<IField>().ToList();
    }

    public List<ITissueTest> IGetTissueTestsOnReportForField(IField field) {
        return TissueTestReport_Manager.GetTissueTestsOnReportForField(this, field).Cast<ITissueTest>().ToList();
    }

    #endregion
}
