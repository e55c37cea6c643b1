/*
 * Maps one row of the airdrillconfigs SQLite table onto an object. The two-argument constructor
 * loads a row by ID, Save inserts or updates depending on whether that ID is already stored, and
 * Delete only sets the row's deleted flag. Every database step opens its own connection inside a
 * lock on the DatabaseLocker type. A write can first record a revision through NewRevision or
 * NewDeletedRevision. After the write, a Create, Update or Destroy event goes to
 * DBInfo.CREventSource when one is set.
 */
using System;
using System.Data.SQLite;

using CropRecordsPCL.Models;

using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB;

public class AirDrillConfig: BaseRow, IAirDrillConfig {
    /// <summary>
    /// Stays Guid.Empty until Load finds a row or SaveObject assigns a fresh GUID; RowID returns it
    /// as the row key.
    /// </summary>
    private Guid _AirDrillConfigID = Guid.Empty;
    private Guid _AirDrillID = Guid.Empty;
    private string _OpenerType = "";
    private string _OpenerWidthUnit = "";
    private string _FertPlacement = "";
    private string _Description = "";
    private string _Packer = "";
    private double _OpenerWidth;

    public override Guid RowID() => _AirDrillConfigID;

    public Guid AirDrillConfigID
    {
        get => _AirDrillConfigID;
        set => _AirDrillConfigID = value;
    }

    public Guid AirDrillID
    {
        get => _AirDrillID;
        set => _AirDrillID = value;
    }

    public string Description
    {
        get => _Description;
        set => _Description = value;
    }

    public string FertPlacement
    {
        get => _FertPlacement;
        set => _FertPlacement = value;
    }

    public string OpenerType
    {
        get => _OpenerType;
        set => _OpenerType = value;
    }

    public string OpenerWidthUnit
    {
        get => _OpenerWidthUnit;
        set => _OpenerWidthUnit = value;
    }

    public string Packer
    {
        get => _Packer;
        set => _Packer = value;
    }

    public double OpenerWidth
    {
        get => _OpenerWidth;
        set => _OpenerWidth = value;
    }
    #region Constructors

    /// <summary>
    /// Builds an unsaved object with default field values and touches no database; the first Save
    /// inserts it.
    /// </summary>
    public AirDrillConfig(DBInfo dbinfo)
    {
        init();
        DBInfo = dbinfo;
    }

    /// <summary>
    /// When the ID is empty or matches no row, Load clears the object, so callers must check
    /// ExistsInDatabase rather than assume the row was found.
    /// </summary>
    public AirDrillConfig(DBInfo dbinfo, Guid airdrillconfigID)
    {
        init();
        DBInfo = dbinfo;
        Load(airdrillconfigID);
    }

    /// <summary>
    /// Both constructors run this before anything else, so the table and object names are set on
    /// the BaseRow properties before DBInfo is assigned or Load runs.
    /// </summary>
    void init()
    {
        TableName = "airdrillconfigs";
        ObjectName = "airdrillconfig";
    }

    /// <summary>
    /// Returns true only when a row with this ID is read. Guid.Empty skips the query entirely and
    /// goes straight to ClearObject.
    /// </summary>
    bool Load(Guid airdrillconfigID)
    {
        bool success = false;

        if (airdrillconfigID != Guid.Empty)
        {
            string sql = @"SELECT * FROM airdrillconfigs WHERE airdrillconfigid=@airdrillconfigid";

            // All database access in this class takes this same lock, so loads and writes from
            // different threads run one at a time.
            lock (typeof(DatabaseLocker))
            {
                using SQLiteConnection conn1 = new SQLiteConnection(DBInfo.ConnectionString);
                conn1.Open();
                using SQLiteCommand cmd1 = new SQLiteCommand(sql, conn1);
                cmd1.Parameters.AddWithValue("@airdrillconfigid", airdrillconfigID);
                using SRSQLiteDataAdapter da1 = new SRSQLiteDataAdapter(cmd1, TimingLogger);
                System.Data.DataTable dt = new System.Data.DataTable();
                da1.Fill(dt);
                if (dt is not null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first returned row is read.
                        System.Data.DataRow dr = dt.Rows[0];

                        //required
                        _AirDrillConfigID = airdrillconfigID;
                        // The direct casts here and for openerwidth throw if the column holds
                        // DBNull or another stored type, while ToString on the text columns turns
                        // DBNull into an empty string.
                        _AirDrillID = ((Guid)dr["airdrillid"]);
                        _AirDrillConfigID = airdrillconfigID;
                        _Description = dr["description"].ToString();
                        _AirDrillConfigID = airdrillconfigID;
                        _FertPlacement = dr["fertplacement"].ToString();
                        _AirDrillConfigID = airdrillconfigID;
                        _OpenerType = dr["openertype"].ToString();
                        _AirDrillConfigID = airdrillconfigID;
                        _OpenerWidth = (double)dr["openerwidth"];
                        _AirDrillConfigID = airdrillconfigID;
                        _OpenerWidthUnit = dr["openerwidthunit"].ToString();
                        _AirDrillConfigID = airdrillconfigID;
                        _Packer = dr["packer"].ToString();
                        // optional
                        Int64 dbdeleted = (Int64)dr["deleted"];
                        Deleted = (dbdeleted != 0);

                        // success !
                        ExistsInDatabase = true;
                        success = true;
                    }
                }
                conn1.Close();
            }
        }

        // A missing row or empty ID resets every field, so AirDrillConfigID also becomes
        // Guid.Empty. An exception thrown inside the lock skips this reset.
        if (!success)
        {
            ClearObject();
        }

        return success;
    }

    void ClearObject()
    {
        _AirDrillConfigID = Guid.Empty;
        _AirDrillID = Guid.Empty;
        _Description = "";
        _FertPlacement = "";
        _OpenerType = "";
        _OpenerWidth = 0.0;
        _OpenerWidthUnit = "";
        _Packer = "";

        ExistsInDatabase = false;
        Deleted = false;
    }
    #endregion

    #region Save

    /// <summary>
    /// The public save path, which records a revision before writing.
    /// </summary>
    public void Save()
    {
        SaveObject(true);
    }

    /// <summary>
    /// Saves without adding a revision; Obj_AirDrillConfig_V1_Factory calls this when storing a
    /// revision received from sync.
    /// </summary>
    public void Save(Revision rev)
    {
        SaveObject(false);
    }

    /// <summary>
    /// Example: a new object with an empty ID gets a NewGuid here, the SELECT finds no row, and
    /// InsertNew runs and raises Create. A loaded object keeps its ID, finds its row and goes to
    /// UpdateSaved.
    /// </summary>
    public void SaveObject(bool AddRevision)
    {
        // check if it exists in the database.
        if (_AirDrillConfigID == Guid.Empty)
        {
            _AirDrillConfigID = Guid.NewGuid();
        }
        // determine if the object exists in the database
        bool exists = false;
        lock (typeof(DatabaseLocker))
        {
            string sql = @"Select airdrillconfigid From airdrillconfigs WHERE airdrillconfigid = @airdrillconfigid";

            using SQLiteConnection conn1 = new SQLiteConnection(DBInfo.ConnectionString);
            using SQLiteCommand cmd1 = new SQLiteCommand(sql, conn1);
            conn1.Open();
            cmd1.Parameters.AddWithValue("@airdrillconfigid", _AirDrillConfigID);
            using SRSQLiteDataAdapter da1 = new SRSQLiteDataAdapter(cmd1, TimingLogger);
            System.Data.DataTable dt = new System.Data.DataTable();
            da1.Fill(dt);
            if (dt is not null)
            {
                if (dt.Rows.Count > 0)
                {
                    // the object already exists in the database
                    exists = true;
                }
            }
            conn1.Close();
        }

        // The update-or-insert choice rests only on whether the SELECT returned a row for this ID.
        if (exists)
        {
            UpdateSaved(AddRevision);
        }
        else
        {
            InsertNew(AddRevision);
        }
    }

    /// <summary>
    /// Writes every column, including the deleted flag, so a row that was soft-deleted earlier
    /// comes back when Deleted is false here.
    /// </summary>
    void UpdateSaved(bool AddRevision)
    {
        if (AddRevision)
        {
            NewRevision();
        }

        lock (typeof(DatabaseLocker))
        {
            string sql = "UPDATE airdrillconfigs " +
                "SET airdrillid=@airdrillid,description=@description,fertplacement=@fertplacement,openertype=@openertype,openerwidth=@openerwidth,openerwidthunit=@openerwidthunit,packer=@packer,deleted=@deleted " +
                " WHERE airdrillconfigid=@airdrillconfigid;";

            using SQLiteConnection conn1 = new SQLiteConnection(DBInfo.ConnectionString);
            conn1.Open();
            using (SQLiteCommand cmd1 = new SQLiteCommand(sql, conn1))
            {
                cmd1.Parameters.AddWithValue("@airdrillid", _AirDrillID);
                cmd1.Parameters.AddWithValue("@description", _Description);
                cmd1.Parameters.AddWithValue("@fertplacement", _FertPlacement);
                cmd1.Parameters.AddWithValue("@openertype", _OpenerType);
                cmd1.Parameters.AddWithValue("@openerwidth", _OpenerWidth);
                cmd1.Parameters.AddWithValue("@openerwidthunit", _OpenerWidthUnit);
                cmd1.Parameters.AddWithValue("@packer", _Packer);
                cmd1.Parameters.AddWithValue("@airdrillconfigid", _AirDrillConfigID);
                // SQLite has no boolean type, so Deleted is written as 1 or 0.
                Int64 intDeleted = (Deleted ? 1 : 0);
                cmd1.Parameters.AddWithValue("@deleted", intDeleted);
                cmd1.ExecuteNonQuery();
            }
            conn1.Close();
            ExistsInDatabase = true;
        }

        // raise event
        if (DBInfo.CREventSource is not null)
        {
            DBInfo.CREventSource.AirDrillConfig_Changed(_AirDrillConfigID, _AirDrillID, CREventTypeVerb.Update);
        }
    }

    /// <summary>
    /// Inserts a new row with every field and the deleted flag as 1 or 0, then raises Create. A
    /// second insert with the same ID is handled by the table's own constraints.
    /// </summary>
    void InsertNew(bool AddRevision)
    {
        if (AddRevision)
        {
            NewRevision();
        }

        lock (typeof(DatabaseLocker))
        {
            string sql = "INSERT INTO airdrillconfigs (airdrillconfigid,airdrillid,description,fertplacement,openertype,openerwidth,openerwidthunit,packer,deleted) " +
                "VALUES (@airdrillconfigid,@airdrillid,@description,@fertplacement,@openertype,@openerwidth,@openerwidthunit,@packer,@deleted);";

            using SQLiteConnection conn1 = new SQLiteConnection(DBInfo.ConnectionString);
            conn1.Open();
            using (SQLiteCommand cmd1 = new SQLiteCommand(sql, conn1))
            {
                cmd1.Parameters.AddWithValue("@airdrillid", _AirDrillID);
                cmd1.Parameters.AddWithValue("@description", _Description);
                cmd1.Parameters.AddWithValue("@fertplacement", _FertPlacement);
                cmd1.Parameters.AddWithValue("@openertype", _OpenerType);
                cmd1.Parameters.AddWithValue("@openerwidthunit", _OpenerWidthUnit);
                cmd1.Parameters.AddWithValue("@openerwidth", _OpenerWidth);
                cmd1.Parameters.AddWithValue("@packer", _Packer);
                cmd1.Parameters.AddWithValue("@airdrillconfigid", _AirDrillConfigID);
                Int64 intDeleted = (Deleted ? 1 : 0);
                cmd1.Parameters.AddWithValue("@deleted", intDeleted);
                cmd1.ExecuteNonQuery();
            }
            conn1.Close();
            ExistsInDatabase = true;
        }

        // raise event
        if (DBInfo.CREventSource is not null)
        {
            DBInfo.CREventSource.AirDrillConfig_Changed(_AirDrillConfigID, _AirDrillID, CREventTypeVerb.Create);
        }
    }
    #endregion

    #region Delete
    public void Delete()
    {
        Delete(true);
    }

    /// <summary>
    /// A soft delete: the row stays in the table with deleted set to 1, and the object is cleared.
    /// </summary>
    public void Delete(bool AddRevision)
    {
        // Mark that we need a delete revision to be added when we commit changes
        if (AddRevision)
        {
            NewDeletedRevision();
        }

        // for the event. grab before we clear
        Guid dAirDrillConfigID = _AirDrillConfigID;
        Guid dAirDrillID = _AirDrillID;

        lock (typeof(DatabaseLocker))
        {
            // Update local DB
            string sql = @"Update airdrillconfigs set deleted = 1 WHERE airdrillconfigid=@airdrillconfigid";
            using (SQLiteConnection conn1 = new SQLiteConnection(DBInfo.ConnectionString))
            using (SQLiteCommand cmd1 = new SQLiteCommand(sql, conn1))
            {
                conn1.Open();
                cmd1.Parameters.AddWithValue("@airdrillconfigid", _AirDrillConfigID);
                cmd1.ExecuteNonQuery();
                // Resets fields, ExistsInDatabase and Deleted. The Deleted = true that follows
                // leaves the object with empty IDs but flagged deleted.
                ClearObject();
            }
        }

        // mark the object as deleted
        Deleted = true;
        // raise event
        if (DBInfo.CREventSource is not null)
        {
            // The event uses the IDs captured before clearing, because the fields are already
            // empty by now.
            DBInfo.CREventSource.AirDrillConfig_Changed(dAirDrillConfigID, dAirDrillID, CREventTypeVerb.Destroy);
        }

    }
    #endregion
}
