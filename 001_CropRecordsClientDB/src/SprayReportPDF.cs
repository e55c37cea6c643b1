/*
 * Maps one row of the sprayreportpdfs table to an object and back, opening a new SQLite connection
 * for each step. SprayReportPDF can load a row by ID in its constructor. Its Save checks whether
 * the row exists and then runs an UPDATE or an INSERT, and its Delete only sets the deleted flag.
 * SprayReportPDF_FastUpdate writes the same columns with INSERT OR REPLACE through a
 * caller-supplied command that can be reused across many rows. SprayReportPDF_DB queues the
 * table's CREATE statement, and SprayReportPDFSync turns an object into a sync record.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB;

/// <summary>
/// Holds one report row's columns in private fields. Its key is SprayReportPDFID, which RowID
/// returns to the base class. While the key is Guid.Empty the object counts as new, and its first
/// Save gives it a fresh Guid.
/// </summary>
public class SprayReportPDF : BaseRow, ISprayReportPDF
{

    #region SIMPLE PROPERTIES
    private Guid _SprayReportPDFID = Guid.Empty;
    private Guid _SprayReportID = Guid.Empty;
    /// <summary>
    /// A new object, or one whose load found no row, reports the current UTC time here until a
    /// value is set.
    /// </summary>
    private DateTime _ReportDate = DateTime.UtcNow;
    private Guid _FileReferenceID = Guid.Empty;
    private Guid _FarmContactID = Guid.Empty;
    private string _ReportType = "";
    private Guid _FarmID = Guid.Empty;

    /// <summary>
    /// Stays Guid.Empty until a row is loaded or the first Save assigns a key.
    /// </summary>
    public override Guid RowID()
    {
        return _SprayReportPDFID;
    }

    public Guid SprayReportPDFID
    {
        get
        {
            return _SprayReportPDFID;
        }
        set
        {
            _SprayReportPDFID = value;
        }
    }
    public Guid SprayReportID
    {
        get
        {
            return _SprayReportID;
        }
        set
        {
            _SprayReportID = value;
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
            _ReportDate = value;
        }
    }
    public Guid FileReferenceID
    {
        get
        {
            return _FileReferenceID;
        }
        set
        {
            _FileReferenceID = value;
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
    public string ReportType
    {
        get
        {
            return _ReportType;
        }
        set
        {
            _ReportType = value;
        }
    }
    public Guid FarmID
    {
        get
        {
            return _FarmID;
        }
        set
        {
            _FarmID = value;
        }
    }
    #endregion

    #region CONNECTED PROPERTIES

    /// <summary>
    /// Each read builds a new Farm_Desktop from DBInfo and the stored farm ID, so two reads return
    /// two separate objects. Assigning null resets the ID to Guid.Empty; any other value
    /// contributes only its FarmID.
    /// </summary>
    public Farm_Desktop Farm
    {
        get
        {
            return new Farm_Desktop(DBInfo, _FarmID);
        }
        set
        {
            if (value == null)
            {
                _FarmID = Guid.Empty;
                return;
            }
            _FarmID = value.FarmID;
        }
    }

    #endregion

    #region CONSTRUCTORS

    /// <summary>
    /// Creates an empty object with no row behind it; the key is assigned later by Save.
    /// </summary>
    public SprayReportPDF(DBInfo dbinfo)
    {
        init();
        DBInfo = dbinfo;
    }

    /// <summary>
    /// Loads the row whose key equals the given ID. An empty ID or an unmatched key does not raise
    /// an error; the fields are reset by ClearObject instead.
    /// </summary>
    public SprayReportPDF(DBInfo dbinfo, Guid adjacentCropReportID)
    {
        init();
        DBInfo = dbinfo;
        Load(adjacentCropReportID);
    }

    /// <summary>
    /// Sets the TableName and ObjectName properties inherited from BaseRow; both constructors call
    /// it before anything else.
    /// </summary>
    private void init()
    {
        TableName = "sprayreportpdfs";
        ObjectName = "sprayreportpdf";
    }

    #endregion

    #region LOAD/SAVE/CLEAR/DELETE

    /// <summary>
    /// Copies the columns of the row with this key into the fields and returns true only when that
    /// row was found. An empty ID skips the query altogether. The SELECT does not filter on
    /// deleted, so a soft-deleted row still loads, with Deleted set to true.
    /// </summary>
    private bool Load(System.Guid sprayreportpdfID)
    {
        var RetVal = false;
        if (sprayreportpdfID != System.Guid.Empty)
        {
            // The same typeof(DatabaseLocker) lock guards Save and Delete here and the database
            // steps in SprayReportWorkOrder, so only one of them runs at a time within the
            // process.
            lock (typeof(DatabaseLocker))
            {
                var strSQL = "SELECT * FROM sprayreportpdfs WHERE sprayreportpdfid=@sprayreportpdfid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmdSQL = new SQLiteCommand(strSQL, conn))
                    {

                        cmdSQL.Parameters.AddWithValue("@sprayreportpdfid", sprayreportpdfID);
                        using (var ada = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmdSQL, TimingLogger))
                        {

                            var dt = new DataTable();
                            ada.Fill(dt);

                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                var dr = dt.Rows[0];

                                _SprayReportPDFID = sprayreportpdfID;

                                _SprayReportID = (Guid)dr["sprayreportid"];
                                // reportdate is stored as DateTime ticks and read back with kind
                                // Utc. For example, stored ticks of 5000000000 load as new
                                // DateTime(5000000000, DateTimeKind.Utc). Ticks do not carry a
                                // kind, so every value read back is labelled UTC.
                                _ReportDate = new DateTime((long)dr["reportdate"], DateTimeKind.Utc);
                                _FileReferenceID = (Guid)dr["filereferenceid"];
                                _FarmContactID = (Guid)dr["farmcontactid"];
                                _FarmID = (Guid)dr["farmid"];
                                _ReportType = dr["reporttype"].ToString();
                                _FarmID = (Guid)dr["farmid"];

                                // deleted is an INTEGER column: 0 gives false, and any other
                                // value, such as the 1 written by Delete, gives true.
                                var tempDel = (Int64)dr["deleted"];
                                Deleted = (tempDel == 0) ? false : true;

                                RetVal = true;

                                ExistsInDatabase = true;
                            }
                        }
                    }
                    conn.Close();


                }
            }
        }
        // On any miss the fields are reset, so a failed load leaves an object that looks new.
        if (RetVal == false)
            ClearObject();
        return RetVal;
    }

    /// <summary>
    /// Returns every column field to its default value and sets Deleted back to false.
    /// </summary>
    private void ClearObject()
    {
        _SprayReportPDFID = Guid.Empty;

        _SprayReportID = Guid.Empty;
        _ReportDate = DateTime.UtcNow;
        _FileReferenceID = Guid.Empty;
        _FarmContactID = Guid.Empty;
        _ReportType = "";
        _FarmID = Guid.Empty;
        Deleted = false;

    }

    public void Save()
    {
        SaveObject(true);
    }

    /// <summary>
    /// Gives a new object its key, looks that key up in the table, then runs UpdateSaved if a row
    /// exists and InsertNew if not. The lookup ignores the deleted flag, so saving an object whose
    /// row was soft-deleted updates that row rather than inserting a second one.
    /// </summary>
    void SaveObject(bool AddRevision)
    {
        // Creating the key here means a first Save both makes the key and inserts the row.
        if (_SprayReportPDFID == System.Guid.Empty)
        {
            _SprayReportPDFID = System.Guid.NewGuid();
        }

        var update = false;
        lock (typeof(DatabaseLocker))
        {
            var strSQL = "Select sprayreportpdfid From sprayreportpdfs WHERE sprayreportpdfid=@sprayreportpdfid";
            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                using (SQLiteCommand cmdSQL = new SQLiteCommand(strSQL, conn))
                {
                    conn.Open();
                    cmdSQL.Parameters.AddWithValue("@sprayreportpdfid", _SprayReportPDFID);
                    using (var ada = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmdSQL, TimingLogger))
                    {

                        var dt = new DataTable();
                        ada.Fill(dt);

                        if ((dt != null) && (dt.Rows.Count > 0))
                        {
                            update = true;
                        }
                    }
                }
                conn.Close();
            }
        }
        if (update == true)
        {
            UpdateSaved(AddRevision);
        }
        else
        {
            InsertNew(AddRevision);
        }
    }

    public void Save(Revision rev)
    {
    }

    /// <summary>
    /// Optionally records a revision first, then writes every column except the key and deleted to
    /// the existing row. The table's deleted flag is therefore left as it was by a save.
    /// </summary>
    void UpdateSaved(bool AddRevision)
    {
        if (AddRevision)
            NewRevision();

        lock (typeof(DatabaseLocker))
        {
            var strSQL = "UPDATE sprayreportpdfs SET sprayreportid=@sprayreportid,reportdate=@reportdate,filereferenceid=@filereferenceid,farmcontactid=@farmcontactid,reporttype=@reporttype,farmid=@farmid " +
                " WHERE sprayreportpdfid=@sprayreportpdfid;";
            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmdSQL = new SQLiteCommand(strSQL, conn))
                {

                    cmdSQL.Parameters.AddWithValue("@sprayreportid", _SprayReportID);
                    // The date is written as Ticks, the same form Load reads back.
                    cmdSQL.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                    cmdSQL.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
                    cmdSQL.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                    cmdSQL.Parameters.AddWithValue("@reporttype", _ReportType);
                    cmdSQL.Parameters.AddWithValue("@farmid", _FarmID);
                    cmdSQL.Parameters.AddWithValue("@sprayreportpdfid", _SprayReportPDFID);

                    cmdSQL.ExecuteNonQuery();
                }
                conn.Close();
            }
            ExistsInDatabase = true;
        }

    }

    /// <summary>
    /// Optionally records a revision, then writes a complete new row, with deleted stored as 1 or 0
    /// from the Deleted property. SaveObject calls it only after finding no row with this key.
    /// </summary>
    void InsertNew(bool AddRevision)
    {
        if (AddRevision)
            NewRevision();

        lock (typeof(DatabaseLocker))
        {

            var strSQL = "INSERT INTO sprayreportpdfs (sprayreportpdfid,deleted,sprayreportid,reportdate,filereferenceid,farmcontactid,reporttype,farmid) " +
                " VALUES (@sprayreportpdfid,@deleted,@sprayreportid,@reportdate,@filereferenceid,@farmcontactid,@reporttype,@farmid);";

            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmdSQL = new SQLiteCommand(strSQL, conn))
                {


                    cmdSQL.Parameters.AddWithValue("@sprayreportpdfid", _SprayReportPDFID);
                    long tempdel = Deleted == true ? 1 : 0;
                    cmdSQL.Parameters.AddWithValue("@deleted", tempdel);
                    cmdSQL.Parameters.AddWithValue("@sprayreportid", _SprayReportID);
                    cmdSQL.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                    cmdSQL.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
                    cmdSQL.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                    cmdSQL.Parameters.AddWithValue("@reporttype", _ReportType);
                    cmdSQL.Parameters.AddWithValue("@farmid", _FarmID);

                    cmdSQL.ExecuteNonQuery();
                }
                conn.Close();
            }
            ExistsInDatabase = true;
        }

    }

    /// <summary>
    /// Soft-deletes and records a revision; it is the same as Delete(true).
    /// </summary>
    public void Delete()
    {
        Delete(true);
    }

    /// <summary>
    /// Records a deletion revision when asked, then sets deleted = 1 instead of removing the row.
    /// Afterwards the key becomes Guid.Empty, so a later Save on this object would insert a new row
    /// with a new key and deleted = 1.
    /// </summary>
    public void Delete(bool AddRevision)
    {
        if (AddRevision)
            NewDeletedRevision();

        lock (typeof(DatabaseLocker))
        {
            var strSQL = "Update sprayreportpdfs set deleted = 1 WHERE sprayreportpdfid=@sprayreportpdfid";


            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                using (SQLiteCommand cmdSQL = new SQLiteCommand(strSQL, conn))
                {
                    conn.Open();

                    cmdSQL.Parameters.AddWithValue("@sprayreportpdfid", _SprayReportPDFID);

                    cmdSQL.ExecuteNonQuery();

                    // ClearObject sets Deleted back to false, which is why Deleted is set to true
                    // again after the lock.
                    ClearObject();

                }
                conn.Close();
            }
        }
        Deleted = true;
    }


    #endregion
}

/// <summary>
/// Holds the same columns as SprayReportPDF in public fields, for bulk writes through a shared
/// command wrapper instead of a load and save per object. UniqueRowID returns SprayReportPDFID.
/// </summary>
public class SprayReportPDF_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
#region FastUpdate
{
    #region SIMPLE PROPERTIES
    public Guid SprayReportPDFID = Guid.Empty;
    public Guid SprayReportID = Guid.Empty;
    /// <summary>
    /// This default is local time, not UTC; only its Ticks are ever written.
    /// </summary>
    public DateTime ReportDate = DateTime.Now;
    public Guid FileReferenceID = Guid.Empty;
    public Guid FarmContactID = Guid.Empty;
    public string ReportType = "";
    public Guid FarmID = Guid.Empty;
    public string TableName { get; set; } = "sprayreportpdfs";

    public bool Deleted;
    public Guid UniqueRowID { get { return SprayReportPDFID; } }
    #endregion

    /// <summary>
    /// Upserts this row with INSERT OR REPLACE, so an existing row with the same sprayreportpdfid
    /// is replaced whole. With ReuseCommand false, any existing Cmd1 is disposed and a new one is
    /// built with the SQL and eight parameters. With ReuseCommand true, Cmd1 is used as it stands,
    /// so a call with false must have been made on the same wrapper first. No lock is taken here;
    /// the wrapper's own connection is used.
    /// </summary>
    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {
        // The direct cast throws InvalidCastException if the wrapper is not a
        // CommandWrapperSQLite.
        var cmdw = (CommandWrapperSQLite)commandWrapper;

        SQLiteCommand cmdSQL = cmdw.Cmd1;

        if (ReuseCommand == false)
        {
            if (cmdw.Cmd1 == null)
            {
                cmdw.Cmd1 = cmdw.Connection.CreateCommand();
            }
            else
            {
                cmdw.Cmd1.Dispose();
                cmdw.Cmd1 = cmdw.Connection.CreateCommand();
            }
            cmdSQL = cmdw.Cmd1;

            cmdSQL.Parameters.Clear();
            var strSQL = "INSERT OR REPLACE INTO sprayreportpdfs (sprayreportpdfid,deleted,sprayreportid,reportdate,filereferenceid,farmcontactid,reporttype,farmid) " +
                " VALUES (@sprayreportpdfid,@deleted,@sprayreportid,@reportdate,@filereferenceid,@farmcontactid,@reporttype,@farmid);";

            cmdSQL.CommandText = strSQL;

            var paramsprayreportpdfid = cmdSQL.CreateParameter();
            var paramdeleted = cmdSQL.CreateParameter();
            var paramsprayreportid = cmdSQL.CreateParameter();
            var paramreportdate = cmdSQL.CreateParameter();
            var paramfilereferenceid = cmdSQL.CreateParameter();
            var paramfarmcontactid = cmdSQL.CreateParameter();
            var paramreporttype = cmdSQL.CreateParameter();
            var paramfarmid = cmdSQL.CreateParameter();
            paramsprayreportpdfid.ParameterName = "@sprayreportpdfid";
            paramdeleted.ParameterName = "@deleted";
            paramsprayreportid.ParameterName = "@sprayreportid";
            paramreportdate.ParameterName = "@reportdate";
            paramfilereferenceid.ParameterName = "@filereferenceid";
            paramfarmcontactid.ParameterName = "@farmcontactid";
            paramreporttype.ParameterName = "@reporttype";
            paramfarmid.ParameterName = "@farmid";

            cmdSQL.Parameters.Add(paramsprayreportpdfid);
            cmdSQL.Parameters.Add(paramdeleted);
            cmdSQL.Parameters.Add(paramsprayreportid);
            cmdSQL.Parameters.Add(paramreportdate);
            cmdSQL.Parameters.Add(paramfilereferenceid);
            cmdSQL.Parameters.Add(paramfarmcontactid);
            cmdSQL.Parameters.Add(paramreporttype);
            cmdSQL.Parameters.Add(paramfarmid);

        }

        // Values are set by position, so indices 0 to 7 must match the Add order above: key,
        // deleted, sprayreportid, reportdate, filereferenceid, farmcontactid, reporttype and
        // farmid.
        cmdSQL.Parameters[0].Value = SprayReportPDFID;
        long tempdel = Deleted == true ? 1 : 0;
        cmdSQL.Parameters[1].Value = tempdel;
        cmdSQL.Parameters[2].Value = SprayReportID;
        cmdSQL.Parameters[3].Value = ReportDate.Ticks;
        cmdSQL.Parameters[4].Value = FileReferenceID;
        cmdSQL.Parameters[5].Value = FarmContactID;
        cmdSQL.Parameters[6].Value = ReportType;
        cmdSQL.Parameters[7].Value = FarmID;

        cmdSQL.ExecuteNonQuery();

    }

    /// <summary>
    /// Orders rows by table name alone, using StringLogicalComparer, so two rows with the default
    /// TableName compare equal.
    /// </summary>
    public int CompareTo(IBaseRow_FastUpdate baserow2)
    {
        return StringLogicalComparer.Compare(TableName, baserow2.TableName);

    }
    #endregion
}


#region Migrations


/// <summary>
/// Schema helpers that add SQL text to a list; they do not touch the database themselves.
/// </summary>
public static class SprayReportPDF_DB
{

    /// <summary>
    /// Appends the CREATE TABLE statement for sprayreportpdfs to ChangesToMake; nothing is executed
    /// here. The Guid columns are NOT NULL, and the classes above write Guid.Empty for unset
    /// references, which satisfies that constraint. reportdate defaults to 0 ticks.
    /// </summary>
    public static void CreateTable(List<string> ChangesToMake)
    {
        ChangesToMake.Add(
           "CREATE TABLE sprayreportpdfs(" +
           "sprayreportpdfid GUID NOT NULL," +
           "deleted INTEGER DEFAULT 0," +
            "farmid GUID NOT NULL," +
            "sprayreportid GUID NOT NULL," +
           "reportdate INTEGER DEFAULT 0," +
           "filereferenceid GUID NOT NULL," +
            "farmcontactid GUID NOT NULL," +
            "reporttype Text," +
                "CONSTRAINT sprayreportpdfs_pkey PRIMARY KEY (sprayreportpdfid));");
    }

    public static void InitializeData(DBInfo dbinfo)
    {

    }

    public static void Update1(List<string> ChangesToMake)
    {
    }


}


#endregion


#region SYNC

public static class SprayReportPDFSync
{

    /// <summary>
    /// Builds an Obj_SprayReportPDF_V1 for sync. The ID is copied whenever the object is non-null,
    /// but the other fields are copied only when neither the object nor the revision is marked
    /// deleted, so a deletion travels as an ID alone. Any exception, including one from a null
    /// argument, is swallowed and null is returned.
    /// </summary>
    public static object ToSyncObject(this SprayReportPDF? sprayreport, Revision revision)
    {

        object? ReturnObject = null;
        try
        {
            var sprayreportpdf = new CropRecordsPCL.Sync.Obj_SprayReportPDF_V1();
            sprayreportpdf.SprayReportPDFID = sprayreport.SprayReportPDFID;

            if ((!sprayreport.Deleted) && (!revision.Deleted))
            {
                sprayreportpdf.SprayReportID = sprayreport.SprayReportID;
                sprayreportpdf.ReportDate = sprayreport.ReportDate;
                sprayreportpdf.FileReferenceID = sprayreport.FileReferenceID;
                sprayreportpdf.FarmContactID = sprayreport.FarmContactID;
                sprayreportpdf.ReportType = sprayreport.ReportType;
                sprayreportpdf.FarmID = sprayreport.FarmID;

            }

            ReturnObject = sprayreportpdf;
        }
        catch
        { }

        return ReturnObject;

    }
}

#endregion
