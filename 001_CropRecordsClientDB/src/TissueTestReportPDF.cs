/*
 * Maps one PDF record tied to a tissue test report onto the tissuetestreportpdfs SQLite table. The
 * record holds the report ID, the report date, a file reference ID, the farm contact and the farm.
 * Its load, save and soft-delete steps follow the same pattern as TissueTestReport: a lookup by
 * ID, then an UPDATE or an INSERT chosen by whether the row exists. Each step runs under a lock on
 * typeof(DatabaseLocker) with its own connection. Here, loading can only be reached through the
 * constructor, and Guid columns are cast directly instead of being parsed from strings.
 */
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB;

public class TissueTestReportPDF : BaseRow, ITissueTestReportPDF
{
    /// <summary>
    /// Returns the PDF record's own ID, which is the key in every query here, not the linked report
    /// ID.
    /// </summary>
    public override Guid RowID() { return _TissueTestReportPDFID; }

    #region Properties

    public Guid TissueTestReportPDFID { get => _TissueTestReportPDFID; set => _TissueTestReportPDFID = value; }
    public Guid TissueTestReportID { get => _TissueTestReportID; set => _TissueTestReportID = value; }
    public DateTime ReportDate { get => _ReportDate; set => _ReportDate = value; }
    public Guid FileReferenceID { get => _FileReferenceID; set => _FileReferenceID = value; }
    public Guid FarmContactID { get => _FarmContactID; set => _FarmContactID = value; }
    public Guid FarmID { get => _FarmID; set => _FarmID = value; }
    /// <summary>
    /// Each read builds and loads a new Farm_Desktop. Assigning null sets FarmID to Guid.Empty,
    /// whereas the report class keeps the old ID.
    /// </summary>
    public Farm_Desktop Farm {
        get => new Farm_Desktop(DBInfo, _FarmID);
        set {
            if (value != null) {
                _FarmID = value.FarmID;
            } else {
                _FarmID = Guid.Empty;
            }
        }
    }


    private Guid _TissueTestReportPDFID = Guid.Empty;
    private Guid _TissueTestReportID = Guid.Empty;
    /// <summary>
    /// Defaults to the construction time until the record is loaded or the date is set.
    /// </summary>
    private DateTime _ReportDate = DateTime.UtcNow;
    private Guid _FileReferenceID = Guid.Empty;
    private Guid _FarmContactID = Guid.Empty;
    private Guid _FarmID = Guid.Empty;

    #endregion

    #region Constructors
    /// <summary>
    /// Creates an empty record whose ID is assigned on its first Save.
    /// </summary>
    public TissueTestReportPDF(DBInfo dbinfo) {
        init();
        DBInfo = dbinfo;
    }

    /// <summary>
    /// The Guid given here is passed to Load and matched against tissuetestreportpdfid, so it must
    /// be the PDF record's ID.
    /// </summary>
    public TissueTestReportPDF(DBInfo dbinfo, Guid TissueTestReportID) {
        init();
        DBInfo = dbinfo;
        Load(TissueTestReportID);
    }

    private void init() {
        TableName = "tissuetestreportpdfs";
        ObjectName = "tissuetestreportpdf";
    }

    #endregion

    #region Load/Clear

    /// <summary>
    /// Private, so the constructor is the only caller. Returns true when a row matched; an empty ID
    /// counts as not found.
    /// </summary>
    private bool Load(Guid tissuetestreportpdfID) {

        bool RetVal = false;

        if (tissuetestreportpdfID != Guid.Empty) {
            lock (typeof(DatabaseLocker)) {
                string sqlGet = "SELECT * FROM tissuetestreportpdfs " +
                              "WHERE tissuetestreportpdfid=@tissuetestreportpdfid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString)) {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlGet, conn)) {
                        cmd.Parameters.AddWithValue("@tissuetestreportpdfid", tissuetestreportpdfID);
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger)) {
                            DataTable dt = new DataTable();

                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0) {
                                DataRow dr = dt.Rows[0];
                                _TissueTestReportPDFID = tissuetestreportpdfID;
                                // Direct casts require the data adapter to return these columns as
                                // Guid values; any other type throws InvalidCastException.
                                _TissueTestReportID = (Guid)dr["tissuetestreportid"];
                                // Ticks are turned back into a UTC DateTime, matching the Ticks
                                // written on save.
                                _ReportDate = new DateTime((long)dr["reportdate"], DateTimeKind.Utc);
                                _FileReferenceID = (Guid)dr["filereferenceid"];
                                _FarmContactID = (Guid)dr["farmcontactid"];
                                _FarmID = (Guid)dr["farmid"];

                                long DeletedValue = (long)dr["deleted"];
                                // Zero means not deleted; any other value means deleted.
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

        // On a miss everything is reset, the ID included, so a later Save generates a new ID
        // rather than using the one requested.
        if (RetVal == false) {
            ClearObject();
        }

        return RetVal;
    }

    private void ClearObject() {

        _TissueTestReportPDFID = Guid.Empty;
        _TissueTestReportID = Guid.Empty;
        _ReportDate = DateTime.UtcNow;
        _FileReferenceID = Guid.Empty;
        _FarmContactID = Guid.Empty;
        _FarmID = Guid.Empty;

        Deleted = false;
    }

    #endregion

    #region Save

    /// <summary>
    /// Calls NewRevision before writing, whether the row ends up updated or inserted.
    /// </summary>
    public void Save() {
        SaveObject(true);
    }

    private void SaveObject(bool AddRevision) {
        // A record saved for the first time gets a new Guid, which then stays on the object.
        if (_TissueTestReportPDFID == Guid.Empty) {
            _TissueTestReportPDFID = Guid.NewGuid();
        }

        // The existence check does not look at the deleted flag, so a soft-deleted row with this
        // ID is updated rather than inserted.
        bool exists = false;
        lock (typeof(DatabaseLocker)) {
            string sqlGet1 = "Select tissuetestreportpdfid " +
                                "From tissuetestreportpdfs " +
                                    "WHERE tissuetestreportpdfid=@tissuetestreportpdfid";
            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString)) {
                using (SQLiteCommand cmd = new SQLiteCommand(sqlGet1, conn)) {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@tissuetestreportpdfid", _TissueTestReportPDFID);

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

    public void Save(Revision rev) {

    }


    private void UpdateSaved(bool AddRevision) {
        if (AddRevision) {
            NewRevision();
        }

        lock (typeof(DatabaseLocker)) {
            string sqlUpdate = "UPDATE tissuetestreportpdfs "
                            + "SET tissuetestreportid=@tissuetestreportid,reportdate=@reportdate,filereferenceid=@filereferenceid,farmcontactid=@farmcontactid,"
                                + "farmid=@farmid  "
                                + "WHERE tissuetestreportpdfid=@tissuetestreportpdfid;";

            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString)) {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqlUpdate, conn)) {
                    cmd.Parameters.AddWithValue("@tissuetestreportid", _TissueTestReportID);
                    // Stored as ticks so Load can rebuild the exact value; for example, 10000000
                    // ticks is one second.
                    cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                    cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
                    cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                    cmd.Parameters.AddWithValue("@farmid", _FarmID);

                    cmd.Parameters.AddWithValue("@tissuetestreportpdfid", _TissueTestReportPDFID);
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
            string sqlInsert = "INSERT INTO tissuetestreportpdfs " + @"
                            (tissuetestreportpdfid,deleted,tissuetestreportid,reportdate,filereferenceid,farmcontactid,farmid)
                            VALUES 
                            (@tissuetestreportpdfid,@deleted,@tissuetestreportid,@reportdate,@filereferenceid,@farmcontactid,@farmid);";

            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString)) {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqlInsert, conn)) {
                    cmd.Parameters.AddWithValue("@tissuetestreportpdfid", _TissueTestReportPDFID);

                    // Deleted is written as 1 for true and 0 for false, the reverse of what Load
                    // reads back.
                    long DeletedValue = Deleted == false ? 0 : 1;
                    cmd.Parameters.AddWithValue("@deleted", DeletedValue);

                    cmd.Parameters.AddWithValue("@tissuetestreportid", _TissueTestReportID);
                    cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                    cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
                    cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                    cmd.Parameters.AddWithValue("@farmid", _FarmID);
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
    /// Soft delete: sets deleted to 1 in the row. With AddRevision true, NewDeletedRevision runs
    /// first.
    /// </summary>
    public void Delete(bool AddRevision) {

        if (AddRevision) {
            NewDeletedRevision();
        }

        lock (typeof(DatabaseLocker)) {
            string sqlDelete = "Update tissuetestreportpdfs set deleted = 1 " +
                               "WHERE tissuetestreportpdfid=@tissuetestreportpdfid";

            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString)) {
                using (SQLiteCommand cmd = new SQLiteCommand(sqlDelete, conn)) {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@tissuetestreportpdfid", _TissueTestReportPDFID);
                    cmd.ExecuteNonQuery();
                    // The fields, the ID included, are cleared once the update has run, and
                    // Deleted is then set to true, so this object no longer refers to the deleted
                    // row.
                    ClearObject();
                }
                conn.Close();
            }
        }
        Deleted = true;
    }

    #endregion
}
