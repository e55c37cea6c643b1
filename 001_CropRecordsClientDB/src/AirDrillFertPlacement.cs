/*
 * Maps one row of the airdrillfertplacements SQLite table onto an object: a fertilizer placement
 * value with a description, a sort order and an obsolete flag. The two-argument constructor loads
 * a row by ID, Save inserts or updates depending on whether the ID is already stored, and Delete
 * only sets the deleted flag. Each database step opens its own connection under a lock on the
 * DatabaseLocker type. A write can first record a revision, and then a change event with just the
 * placement ID goes to DBInfo.CREventSource when one is set.
 */
using System;
using System.Data.SQLite;

using CropRecordsPCL.Models;

using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB;

public class AirDrillFertPlacement: BaseRow, IAirDrillFertPlacement {
    /// <summary>
    /// Stays Guid.Empty until Load finds a row or SaveObject assigns a new GUID; RowID returns it.
    /// </summary>
    private Guid _AirDrillFertPlacementID = Guid.Empty;
    private string _FertPlacement = "";
    private string _Description = "";
    /// <summary>
    /// Read from and written to the sortorder column as a 64-bit integer.
    /// </summary>
    private Int64 _SortOrder = 0;
    /// <summary>
    /// Stored as the integer 1 or 0 in the obsolete column.
    /// </summary>
    private bool _Obsolete = false;

    public override Guid RowID() => _AirDrillFertPlacementID;

    public Guid AirDrillFertPlacementID {
        get => _AirDrillFertPlacementID;
        set => _AirDrillFertPlacementID = value;
    }

    public string FertPlacement {
        get => _FertPlacement;
        set => _FertPlacement = value;
    }

    public string Description {
        get => _Description;
        set => _Description = value;
    }

    public Int64 SortOrder {
        get => _SortOrder;
        set => _SortOrder = value;
    }

    public bool Obsolete {
        get => _Obsolete;
        set => _Obsolete = value;
    }


    #region Constructors/initialization

    /// <summary>
    /// Creates an unsaved object with defaults and makes no database call; the first Save inserts
    /// it.
    /// </summary>
    public AirDrillFertPlacement(DBInfo dbinfo)
    {
        init();
        DBInfo = dbinfo;
    }

    /// <summary>
    /// If the ID is empty or not found, the object is cleared, so check ExistsInDatabase to know
    /// whether the row was loaded.
    /// </summary>
    public AirDrillFertPlacement(DBInfo dbinfo, Guid airdrillfertplacementID)
    {
        init();
        DBInfo = dbinfo;
        Load(airdrillfertplacementID);
    }

    /// <summary>
    /// Runs first in both constructors so the table and object names are set before any database
    /// work.
    /// </summary>
    void init()
    {
        TableName = "airdrillfertplacements";
        ObjectName = "airdrillfertplacement";
    }

    /// <summary>
    /// The parameter is the placement ID to look up. Returns true only when a matching row is read,
    /// and Guid.Empty skips the query.
    /// </summary>
    bool Load(Guid airdrillopenerTypeID)
    {
        bool success = false;

        if (airdrillopenerTypeID != Guid.Empty)
        {
            // Every database access in this class takes this same lock, serializing it across
            // threads.
            lock (typeof(DatabaseLocker))
            {
                string sql = @"SELECT * FROM airdrillfertplacements WHERE airdrillfertplacementid=@airdrillfertplacementid";

                using SQLiteConnection conn1 = new SQLiteConnection(DBInfo.ConnectionString);
                conn1.Open();
                using SQLiteCommand cmd1 = new SQLiteCommand(sql, conn1);
                cmd1.Parameters.AddWithValue("@airdrillfertplacementid", airdrillopenerTypeID);
                using SRSQLiteDataAdapter da1 = new SRSQLiteDataAdapter(cmd1, TimingLogger);
                System.Data.DataTable dt = new System.Data.DataTable();
                da1.Fill(dt);
                if (dt is not null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first returned row is used.
                        System.Data.DataRow dr = dt.Rows[0];
                        //required
                        _AirDrillFertPlacementID = airdrillopenerTypeID;
                        _FertPlacement = dr["fertplacement"].ToString();
                        _AirDrillFertPlacementID = airdrillopenerTypeID;
                        _Description = dr["description"].ToString();
                        _AirDrillFertPlacementID = airdrillopenerTypeID;
                        // The Int64 casts for sortorder, obsolete and deleted throw if a column
                        // holds DBNull or a non-integer value.
                        _SortOrder = (Int64)dr["sortorder"];
                        Int64 dbobsolete = (Int64)dr["obsolete"];
                        // Any nonzero stored value means obsolete, so 0 reads as false and 1 or 5
                        // read as true.
                        _Obsolete = (dbobsolete != 0);

                        // optional
                        Int64 dbdeleted = (Int64)dr["deleted"];
                        Deleted = (dbdeleted != 0);

                        // success !
                        success = true;
                        ExistsInDatabase = true;
                    }
                }
                conn1.Close();
            }
        }

        // Without a match, every field resets and the ID becomes Guid.Empty.
        if (!success)
        {
            ClearObject();
        }

        return success;
    }

    void ClearObject()
    {
        _AirDrillFertPlacementID = Guid.Empty;
        _FertPlacement = "";
        _Description = "";
        _SortOrder = 0;
        _Obsolete = false;

        ExistsInDatabase = false;
        Deleted = false;
    }
    #endregion

    #region Save

    public void Save()
    {
        SaveObject(true);
    }

    /// <summary>
    /// Saves without adding a revision. The revision object is not read here.
    /// </summary>
    public void Save(Revision rev)
    {
        SaveObject(false);
    }

    /// <summary>
    /// Example: a new object gets a NewGuid because its ID is empty, the SELECT finds nothing, and
    /// InsertNew raises Create. A loaded object keeps its ID and takes the UpdateSaved path.
    /// </summary>
    public void SaveObject(bool AddRevision)
    {
        // check if it exists in the database.
        if (_AirDrillFertPlacementID == Guid.Empty)
        {
            _AirDrillFertPlacementID = Guid.NewGuid();
        }
        // determine if the object exists in the database
        bool exists = false;
        lock (typeof(DatabaseLocker))
        {
            string sql = @"Select airdrillfertplacementid From airdrillfertplacements WHERE airdrillfertplacementid = @airdrillfertplacementid";

            using SQLiteConnection conn1 = new SQLiteConnection(DBInfo.ConnectionString);
            using SQLiteCommand cmd1 = new SQLiteCommand(sql, conn1);
            conn1.Open();
            cmd1.Parameters.AddWithValue("@airdrillfertplacementid", _AirDrillFertPlacementID);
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
    /// Writes all columns, including deleted, so a soft-deleted row is restored when Deleted is
    /// false.
    /// </summary>
    void UpdateSaved(bool AddRevision)
    {
        if (AddRevision)
        {
            NewRevision();
        }

        lock (typeof(DatabaseLocker))
        {
            string sql = "UPDATE airdrillfertplacements " +
                "SET fertplacement=@fertplacement,description=@description,sortorder=@sortorder,obsolete=@obsolete,deleted=@deleted " +
                " WHERE airdrillfertplacementid=@airdrillfertplacementid;";

            using SQLiteConnection conn1 = new SQLiteConnection(DBInfo.ConnectionString);
            conn1.Open();
            using (SQLiteCommand cmd1 = new SQLiteCommand(sql, conn1))
            {
                cmd1.Parameters.AddWithValue("@fertplacement", _FertPlacement);
                cmd1.Parameters.AddWithValue("@description", _Description);
                cmd1.Parameters.AddWithValue("@sortorder", _SortOrder);
                cmd1.Parameters.AddWithValue("@airdrillfertplacementid", _AirDrillFertPlacementID);
                // Both flags are converted to 1 or 0 for SQLite, which has no boolean type.
                Int64 intObsolete = (_Obsolete ? 1 : 0);
                cmd1.Parameters.AddWithValue("@obsolete", intObsolete);
                Int64 intDeleted = (Deleted ? 1 : 0);
                cmd1.Parameters.AddWithValue("@deleted", intDeleted);
                cmd1.ExecuteNonQuery();
            }
            conn1.Close();
            ExistsInDatabase = true;


            // raise event
            if (DBInfo.CREventSource is not null)
            {
                DBInfo.CREventSource.AirDrillFertPlacement_Changed(_AirDrillFertPlacementID, CREventTypeVerb.Update);
            }
        }
    }

    void InsertNew(bool AddRevision)
    {
        if (AddRevision)
        {
            NewRevision();
        }

        lock (typeof(DatabaseLocker))
        {
            // The column order differs from the UPDATE, but every parameter is bound by name, so
            // the order does not matter.
            string sql = "INSERT INTO airdrillfertplacements (airdrillfertplacementid,obsolete,fertplacement,description,sortorder,deleted) " +
            "VALUES (@airdrillfertplacementid,@obsolete,@fertplacement,@description,@sortorder,@deleted);";

            using SQLiteConnection conn1 = new SQLiteConnection(DBInfo.ConnectionString);
            conn1.Open();
            using (SQLiteCommand cmd1 = new SQLiteCommand(sql, conn1))
            {
                cmd1.Parameters.AddWithValue("@fertplacement", _FertPlacement);
                cmd1.Parameters.AddWithValue("@description", _Description);
                cmd1.Parameters.AddWithValue("@sortorder", _SortOrder);
                cmd1.Parameters.AddWithValue("@airdrillfertplacementid", _AirDrillFertPlacementID);
                Int64 intObsolete = (_Obsolete ? 1 : 0);
                cmd1.Parameters.AddWithValue("@obsolete", intObsolete);
                Int64 intDeleted = (Deleted ? 1 : 0);
                cmd1.Parameters.AddWithValue("@deleted", intDeleted);
                cmd1.ExecuteNonQuery();
            }
            conn1.Close();
            ExistsInDatabase = true;

            // raise event
            if (DBInfo.CREventSource is not null)
            {
                DBInfo.CREventSource.AirDrillFertPlacement_Changed(_AirDrillFertPlacementID, CREventTypeVerb.Create);
            }
        }
    }
    #endregion

    #region Delete
    public void Delete()
    {
        Delete(true);
    }

    /// <summary>
    /// A soft delete: the row keeps its data with deleted set to 1, and the object is cleared.
    /// </summary>
    public void Delete(bool AddRevision)
    {
        // Mark that we need a delete revision to be added when we commit changes
        if (AddRevision)
        {
            NewDeletedRevision();
        }

        // for the event. grab before we clear
        Guid dClientID = _AirDrillFertPlacementID;

        lock (typeof(DatabaseLocker))
        {
            // Update local DB
            string sql = @"Update airdrillfertplacements set deleted = 1 WHERE airdrillfertplacementid=@airdrillfertplacementid";
            using (SQLiteConnection conn1 = new SQLiteConnection(DBInfo.ConnectionString))
            using (SQLiteCommand cmd1 = new SQLiteCommand(sql, conn1))
            {
                conn1.Open();
                cmd1.Parameters.AddWithValue("@airdrillfertplacementid", _AirDrillFertPlacementID);
                cmd1.ExecuteNonQuery();
                // Resets fields and Deleted. Deleted is then set to true, so the object ends with
                // an empty ID and flagged as deleted.
                ClearObject();
            }
        }

        // mark the object as deleted
        Deleted = true;
        // raise event
        if (DBInfo.CREventSource is not null)
        {
            DBInfo.CREventSource.AirDrillFertPlacement_Changed(dClientID, CREventTypeVerb.Destroy);
        }

    }
    #endregion
}
