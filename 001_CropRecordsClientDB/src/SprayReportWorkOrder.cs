/*
 * Maps one row of sprayreportworkorders, which links a spray report to a field work order and
 * gives it a sort position. The loading constructor reads the row by ID. Save looks the key up and
 * then updates or inserts, and Delete sets the deleted flag. The connected properties turn the two
 * stored IDs into freshly loaded SprayReport and FieldWorkOrder objects, and database steps take
 * the same typeof(DatabaseLocker) lock used by SprayReportPDF and SprayReportRepository.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB;

/// <summary>
/// Keyed by SprayReportWorkOrderID, which RowID returns. The key stays Guid.Empty until a row is
/// loaded or the first Save assigns one.
/// </summary>
public class SprayReportWorkOrder : ReportFieldBaseRow, ISprayReportWorkOrder
{

    #region SIMPLE PROPERTIES



    public Guid SprayReportWorkOrderID { get { return _SprayReportWorkOrderID; } set { _SprayReportWorkOrderID = value; } }
    public Guid SprayReportID { get { return _SprayReportID; } set { _SprayReportID = value; } }
    public Guid FieldWorkOrderID { get { return _FieldWorkOrderID; } set { _FieldWorkOrderID = value; } }
    public long SortOrder { get { return _SortOrder; } set { _SortOrder = value; } }
    private Guid _SprayReportWorkOrderID = Guid.Empty;
    private Guid _SprayReportID = Guid.Empty;
    /// <summary>
    /// Defaults to the current UTC ticks, so a work order created later sorts after earlier ones in
    /// GetWorkOrders' ascending sortorder. For example, objects created at ticks 100 and 200 list
    /// in that order unless SortOrder is changed.
    /// </summary>
    private long _SortOrder = DateTime.UtcNow.Ticks;
    private Guid _FieldWorkOrderID = Guid.Empty;


    public override Guid RowID()
    {
        return _SprayReportWorkOrderID;
    }

    #endregion

    #region CONNECTED PROPERTIES

    /// <summary>
    /// Each read builds and loads a new SprayReport from the stored ID. Assigning null is ignored
    /// and keeps the current ID.
    /// </summary>
    public SprayReport SprayReport
    {
        get
        {
            return new SprayReport(DBInfo, _SprayReportID);
        }
        set
        {
            if (value == null)
                return;
            _SprayReportID = value.SprayReportID;
        }
    }

    /// <summary>
    /// An interface-typed view of the same ID: each read also returns a new SprayReport, and a null
    /// assignment is ignored.
    /// </summary>
    public ISprayReport ISprayReport
    {
        get
        {
            return new SprayReport(DBInfo, _SprayReportID);
        }
        set
        {
            if (value == null)
                return;
            _SprayReportID = value.SprayReportID;
        }
    }

    /// <summary>
    /// Works like SprayReport, but for _FieldWorkOrderID; null assignments leave the ID unchanged.
    /// </summary>
    public FieldWorkOrder FieldWorkOrder
    {
        get
        {
            return new FieldWorkOrder(DBInfo, _FieldWorkOrderID);
        }
        set
        {
            if (value == null)
                return;
            _FieldWorkOrderID = value.FieldWorkOrderID;
        }
    }
    public IFieldWorkOrder IFieldWorkOrder
    {
        get
        {
            return new FieldWorkOrder(DBInfo, _FieldWorkOrderID);
        }
        set
        {
            if (value == null)
                return;
            _FieldWorkOrderID = value.FieldWorkOrderID;
        }
    }
    #endregion

    #region constructors  

    public SprayReportWorkOrder(DBInfo dbinfo)
    {
        init();
        DBInfo = dbinfo;
    }
    /// <summary>
    /// Loads the row with this ID; an empty ID or a missing row leaves a cleared object.
    /// </summary>
    public SprayReportWorkOrder(DBInfo dbinfo, Guid sprayreportworkorderid)
    {
        init();
        DBInfo = dbinfo;
        Load(sprayreportworkorderid);
    }

    private void init()
    {
        TableName = "sprayreportworkorders";
        ObjectName = "sprayreportworkorder";
    }

    #endregion

    #region Load/Save/Clear/Delete

    /// <summary>
    /// Returns true only when a row with this key exists, whether deleted or not. It copies
    /// sprayreportid, fieldworkorderid, the deleted flag and sortorder into the fields.
    /// </summary>
    private bool Load(System.Guid sprayreportworkorderID)
    {
        var RetVal = false;
        if (sprayreportworkorderID != System.Guid.Empty)
        {
            lock (typeof(DatabaseLocker))
            {
                var strSQL = "SELECT * FROM sprayreportworkorders WHERE sprayreportworkorderid=@sprayreportworkorderid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmdSQL = new SQLiteCommand(strSQL, conn))
                    {

                        cmdSQL.Parameters.AddWithValue("@sprayreportworkorderid", sprayreportworkorderID);
                        using (var ada = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmdSQL, TimingLogger))
                        {

                            var dt = new DataTable();
                            ada.Fill(dt);

                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                var dr = dt.Rows[0];

                                _SprayReportWorkOrderID = sprayreportworkorderID;

                                _SprayReportID = (Guid)dr["sprayreportid"];
                                _FieldWorkOrderID = (Guid)dr["fieldworkorderid"];

                                // A nonzero value, such as the 1 written by Delete, sets Deleted
                                // to true.
                                var tempDel = (Int64)dr["deleted"];
                                Deleted = (tempDel == 0) ? false : true;

                                var tempsortorder = (Int64)dr["sortorder"];
                                _SortOrder = tempsortorder;

                                RetVal = true;
                                ExistsInDatabase = true;
                            }
                        }
                    }
                    conn.Close();


                }
            }
        }
        if (RetVal == false)
            ClearObject();
        return RetVal;
    }

    /// <summary>
    /// Resets the fields and marks the object as not in the database. SortOrder takes the current
    /// ticks again, so a cleared object that is then saved sorts as if newly made.
    /// </summary>
    private void ClearObject()
    {
        _SprayReportWorkOrderID = Guid.Empty;
        _SprayReportID = Guid.Empty;
        _FieldWorkOrderID = Guid.Empty;
        _SortOrder = DateTime.UtcNow.Ticks;
        ExistsInDatabase = false;
        Deleted = false;

    }

    public void Save()
    {
        SaveObject(true);
    }

    /// <summary>
    /// Assigns a key when it is empty, then checks for an existing row with that key, deleted rows
    /// included, and runs an update or an insert.
    /// </summary>
    void SaveObject(bool AddRevision)
    {
        if (_SprayReportWorkOrderID == System.Guid.Empty)
        {
            _SprayReportWorkOrderID = System.Guid.NewGuid();
        }

        var update = false;
        lock (typeof(DatabaseLocker))
        {
            var strSQL = "Select sprayreportworkorderid From sprayreportworkorders WHERE sprayreportworkorderid=@sprayreportworkorderid";
            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                using (SQLiteCommand cmdSQL = new SQLiteCommand(strSQL, conn))
                {
                    conn.Open();
                    cmdSQL.Parameters.AddWithValue("@sprayreportworkorderid", _SprayReportWorkOrderID);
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
    /// Optionally records a revision, then writes every non-key column, including deleted taken
    /// from the Deleted property.
    /// </summary>
    void UpdateSaved(bool AddRevision)
    {
        if (AddRevision)
            NewRevision();

        lock (typeof(DatabaseLocker))
        {
            var strSQL = "UPDATE sprayreportworkorders SET " +
                "sprayreportid=@sprayreportid" +
                ",fieldworkorderid=@fieldworkorderid" +
                ",sortorder=@sortorder" +
                ",deleted=@deleted " +
                " WHERE sprayreportworkorderid=@sprayreportworkorderid;";
            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmdSQL = new SQLiteCommand(strSQL, conn))
                {


                    cmdSQL.Parameters.AddWithValue("@sprayreportid", _SprayReportID);
                    cmdSQL.Parameters.AddWithValue("@fieldworkorderid", _FieldWorkOrderID);
                    cmdSQL.Parameters.AddWithValue("@sortorder", _SortOrder);
                    cmdSQL.Parameters.AddWithValue("@sprayreportworkorderid", _SprayReportWorkOrderID);
                    long tempdel = Deleted == true ? 1 : 0;
                    cmdSQL.Parameters.AddWithValue("@deleted", tempdel);

                    cmdSQL.ExecuteNonQuery();
                }
                conn.Close();
            }
            ExistsInDatabase = true;
        }

    }

    /// <summary>
    /// Optionally records a revision, then inserts the full row. Parameters are bound by name, so
    /// the order of the AddWithValue calls does not have to follow the column list.
    /// </summary>
    void InsertNew(bool AddRevision)
    {
        if (AddRevision)
            NewRevision();

        lock (typeof(DatabaseLocker))
        {

            var strSQL = "INSERT INTO sprayreportworkorders (" +
                "sprayreportworkorderid,sprayreportid,fieldworkorderid,sortorder,deleted) " +
                " VALUES (@sprayreportworkorderid,@sprayreportid,@fieldworkorderid,@sortorder,@deleted);";

            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmdSQL = new SQLiteCommand(strSQL, conn))
                {


                    cmdSQL.Parameters.AddWithValue("@sprayreportid", _SprayReportID);
                    cmdSQL.Parameters.AddWithValue("@fieldworkorderid", _FieldWorkOrderID);
                    cmdSQL.Parameters.AddWithValue("@sortorder", _SortOrder);
                    cmdSQL.Parameters.AddWithValue("@sprayreportworkorderid", _SprayReportWorkOrderID);
                    long tempdel = Deleted == true ? 1 : 0;
                    cmdSQL.Parameters.AddWithValue("@deleted", tempdel);

                    cmdSQL.ExecuteNonQuery();
                }
                conn.Close();
            }
            ExistsInDatabase = true;
        }

    }

    /// <summary>
    /// Always soft-deletes with a revision and returns true.
    /// </summary>
    public override bool Delete()
    {
        Delete(true);
        return true;
    }

    /// <summary>
    /// Writes deleted = 1 instead of removing the row, then clears the object, which empties the
    /// key and sets ExistsInDatabase to false. Deleted is set to true afterwards because
    /// ClearObject resets it. A later Save on this object would insert a new row with a new key and
    /// deleted = 1.
    /// </summary>
    public void Delete(bool AddRevision)
    {
        if (AddRevision)
            NewDeletedRevision();

        lock (typeof(DatabaseLocker))
        {
            var strSQL = "Update sprayreportworkorders set deleted = 1 WHERE sprayreportworkorderid=@sprayreportworkorderid";


            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                using (SQLiteCommand cmdSQL = new SQLiteCommand(strSQL, conn))
                {
                    conn.Open();

                    cmdSQL.Parameters.AddWithValue("@sprayreportworkorderid", _SprayReportWorkOrderID);

                    cmdSQL.ExecuteNonQuery();

                    ClearObject();

                }
                conn.Close();
            }
        }
        Deleted = true;
    }


    #endregion
}
