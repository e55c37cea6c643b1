/*
 * Persists one seed-rate row of a field operation in the local SQLite table and loads it back.
 * Save assigns a key if none is set, checks whether the row exists, and then goes to UpdateSaved
 * or InsertNew. Load fills the properties from a row and resets them through ClearObject when
 * nothing is found. Delete flags the row as deleted rather than removing it. Every database step
 * opens its own connection inside a lock on typeof(DatabaseLocker), and each write raises a
 * FieldOperationSeedRate_Changed event when DBInfo has an event source.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Seed.FieldOperationSeedRate;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.Seed;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
/// <summary>
/// Row object whose public properties mirror the columns of fieldoperationseedrates one to one;
/// DBInfo must be set before any load or save because every query builds its connection from
/// DBInfo.ConnectionString.
/// </summary>
public class FieldOperationSeedRate : BaseRow, IFieldOperationSeedRate, IFieldOperationSeedRateProperties
{
    /// <summary>
    /// Exposes the seed-rate key as the row identity required by BaseRow.
    /// </summary>
    public override Guid RowID()
    {
        return FieldOperationSeedRateID;
    }
    // Properties
 public Guid FieldOperationSeedRateID {get; set;} = Guid.Empty;
 public Guid FieldOperationID {get; set;} = Guid.Empty;
 public double Rate {get; set;} = 0;
 public string RateUnit {get; set;} = "";
 public Guid FieldWorkOrderSeedRateID {get; set;} = Guid.Empty;
 public Guid CropPlantingVarietyID {get; set;} = Guid.Empty;
 public Guid CropVarietyID {get; set;} = Guid.Empty;
 public string CropVarietyName {get; set;} = "";
    public FieldWorkOrderSeedRate FieldWorkOrderSeedRate
    {
         // A new FieldWorkOrderSeedRate is built from the stored ID on every read, so repeated
         // reads each construct a separate object.
         get { return new FieldWorkOrderSeedRate(DBInfo, FieldWorkOrderSeedRateID); }
         // Assigning null is ignored and leaves the stored ID unchanged; clearing the link means
         // setting FieldWorkOrderSeedRateID to Guid.Empty directly.
         set { if(value != null) { FieldWorkOrderSeedRateID = value.FieldWorkOrderSeedRateID; } }
    }
    public CropPlantingVariety CropPlantingVariety
    {
         get { return new CropPlantingVariety(DBInfo, CropPlantingVarietyID); }
         set { if(value != null) { CropPlantingVarietyID = value.CropPlantingVarietyID; } }
    }
    public CropVariety CropVariety
    {
         get { return new CropVariety(DBInfo, CropVarietyID); }
         set { if(value != null) { CropVarietyID = value.CropVarietyID; } }
    }
    public string CropAndVarietyString
    {
        // Picks the first label source that is available. For example, with CropVarietyID empty
        // and CropVarietyName "Oats", it returns "Oats" and never reads the planting variety.
        get {
                // A set variety ID wins even when CropVarietyName is also filled.
                if(CropVarietyID != Guid.Empty){   return CropVariety.CropAndVarietyString; }
                if(CropVarietyName != "") { return CropVarietyName; }
                // This is reached only when both the variety ID and the name are empty, and it
                // falls back to the linked planting variety.
                return CropPlantingVariety.CropAndVarietyPlantedString;
        }
    }

    public FieldOperationSeedRate(DBInfo dbinfo){
        // init runs first so TableName and ObjectName are set before anything else uses the
        // instance.
        init();
        DBInfo = dbinfo;
    }
    public FieldOperationSeedRate(DBInfo dbinfo, Guid FieldOperationSeedRateID)
    {
        init();
        // DBInfo has to be assigned before Load, because Load reads DBInfo.ConnectionString. If no
        // row matches, the instance ends up cleared.
        DBInfo = dbinfo;
        Load(FieldOperationSeedRateID);
    }
    private void init()
    {
        TableName = "fieldoperationseedrates";
        ObjectName = "fieldoperationseedrate";
    }
    public void Save(Revision revision)
    {
        // Saves without calling NewRevision; the sync factory uses this overload when it applies a
        // revision received from outside.
        SaveObject(false);
    }
    public void Save()
    {
        // Local edits take this path, which records a new revision before writing.
        SaveObject(true);
    }
    private void SaveObject(bool AddRevision)
    {
        // A new instance gets its key on the first save, so the existence check below never runs
        // with an empty ID.
        if (FieldOperationSeedRateID == Guid.Empty) 
        { 
            FieldOperationSeedRateID = Guid.NewGuid(); 
        }
        bool UpdateEntry = false;
        // Locking on the shared Type object serialises this check with every other database block
        // that locks on DatabaseLocker in the process.
        lock (typeof(DatabaseLocker))
        {   
            string query = "SELECT fieldoperationseedrateid FROM fieldoperationseedrates WHERE fieldoperationseedrateid=@fieldoperationseedrateid";
            using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(query, cnn))
                {
                    cnn.Open();
                    cmd.Parameters.AddWithValue("@fieldoperationseedrateid", FieldOperationSeedRateID);                   
                    using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                    {
                        var datatable = new DataTable(); 
                        adapter.Fill(datatable);
                        // Finding any row means the key already exists, so the save becomes an
                        // UPDATE; otherwise it becomes an INSERT.
                        if(datatable != null && datatable.Rows.Count> 0){
                            UpdateEntry = true; 
                        }
                    }
                }
                cnn.Close();
            }
        }
        if(UpdateEntry)
        {
            UpdateSaved(AddRevision);
        }
        else
        {
            InsertNew(AddRevision);
        }
    }
    public bool Reload()
    {
        // If the row has disappeared, Load clears the object, including FieldOperationSeedRateID,
        // so a later Save would insert under a newly generated key.
        return Load(FieldOperationSeedRateID);
    }
    public bool Load(Guid FieldOperationSeedRateIDToLoad) 
    {
        bool success = false;
        // An empty ID skips the query and falls through to the clearing path, returning false.
        if (FieldOperationSeedRateIDToLoad != Guid.Empty)
        {
            lock (typeof(DatabaseLocker))
            {
                string query = "SELECT * FROM fieldoperationseedrates WHERE fieldoperationseedrateid=@fieldoperationseedrateid";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, cnn))
                    {
                        cmd.Parameters.AddWithValue("@fieldoperationseedrateid", FieldOperationSeedRateIDToLoad);
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            var datatable = new DataTable(); 
                            adapter.Fill(datatable);
                            if (datatable != null && datatable.Rows.Count > 0)
                            {
                                //there is a row returned
                                var dr = datatable.Rows[0];
                                                           FieldOperationSeedRateID = FieldOperationSeedRateIDToLoad;
                                // Each direct cast requires the column to hold exactly that CLR
                                // type; a NULL or a differently typed value throws
                                // InvalidCastException, and the exception leaves Load.
                                FieldOperationID = (Guid)dr["fieldoperationid"];
                                Rate = (double)dr["rate"];
                                RateUnit = dr["rateunit"].ToString();
                                FieldWorkOrderSeedRateID = (Guid)dr["fieldworkorderseedrateid"];
                                CropPlantingVarietyID = (Guid)dr["cropplantingvarietyid"];
                                // Deleted is stored as an integer, and any non-zero value reads
                                // back as true.
                                long dr_Deleted = (long)dr["deleted"];
                                Deleted = dr_Deleted != 0;
                                CropVarietyID = (Guid)dr["cropvarietyid"];
                                CropVarietyName = dr["cropvarietyname"].ToString();
                                success = true;
                                // This is set only after every column has been read, so a failed
                                // cast leaves ExistsInDatabase unchanged.
                                ExistsInDatabase = true;
                            }
                        }
                    }
                    cnn.Close();
                }
            }
        }
        if(success == false)
        {
            // Both failure cases, an empty ID and no matching row, reset every property to its
            // default.
            ClearObject();
        }
        return success;
    }
    /// <summary>
    /// Overwrites every column except the key with the current property values.
    /// </summary>
    private void UpdateSaved(bool AddRevision)
    {
        if(AddRevision)
        {
            NewRevision();     
        }
  
        lock (typeof(DatabaseLocker))
        {
            string query = "UPDATE fieldoperationseedrates SET fieldoperationid=@fieldoperationid,rate=@rate,rateunit=@rateunit,fieldworkorderseedrateid=@fieldworkorderseedrateid,cropplantingvarietyid=@cropplantingvarietyid,deleted=@deleted,cropvarietyid=@cropvarietyid,cropvarietyname=@cropvarietyname  WHERE fieldoperationseedrateid=@fieldoperationseedrateid;"; 
            using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(query, cnn))
                {
                    cmd.Parameters.AddWithValue("@fieldoperationid",FieldOperationID);
                    cmd.Parameters.AddWithValue("@rate",Rate);
                    cmd.Parameters.AddWithValue("@rateunit",RateUnit);
                    cmd.Parameters.AddWithValue("@fieldworkorderseedrateid",FieldWorkOrderSeedRateID);
                    cmd.Parameters.AddWithValue("@cropplantingvarietyid",CropPlantingVarietyID);
                    cmd.Parameters.AddWithValue("@cropvarietyid",CropVarietyID);
                    cmd.Parameters.AddWithValue("@cropvarietyname",CropVarietyName);
                            // The bool is written as 1 or 0, which matches the non-zero test used
                            // in Load.
                            long LongTemp_Deleted = Deleted == true ? 1 : 0;
                    cmd.Parameters.AddWithValue("@deleted",LongTemp_Deleted);
                                        cmd.Parameters.AddWithValue("@fieldoperationseedrateid", FieldOperationSeedRateID);
                    cmd.ExecuteNonQuery();
                }
                cnn.Close();
            }
            ExistsInDatabase = true;  
            // The Update event carries the parent FieldOperationID so listeners can find the
            // owning operation.
            if(DBInfo.CREventSource != null) DBInfo.CREventSource.FieldOperationSeedRate_Changed(FieldOperationID, FieldOperationSeedRateID, Guid.Empty, CREventTypeVerb.Update);
        }
    }
    private void InsertNew(bool AddRevision)
    {
        if(AddRevision)
        {
            NewRevision();     
        }
        lock (typeof(DatabaseLocker))
        {
            // The parameters are bound by name, so the order of the AddWithValue calls below does
            // not need to follow the column list.
            string query = "INSERT INTO fieldoperationseedrates (fieldoperationseedrateid,fieldoperationid,rate,rateunit,fieldworkorderseedrateid,cropplantingvarietyid,deleted,cropvarietyid,cropvarietyname) VALUES (@fieldoperationseedrateid,@fieldoperationid,@rate,@rateunit,@fieldworkorderseedrateid,@cropplantingvarietyid,@deleted,@cropvarietyid,@cropvarietyname);";

            using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(query, cnn))
                {
                    cmd.Parameters.AddWithValue("@fieldoperationid",FieldOperationID);
                    cmd.Parameters.AddWithValue("@rate",Rate);
                    cmd.Parameters.AddWithValue("@rateunit",RateUnit);
                    cmd.Parameters.AddWithValue("@fieldworkorderseedrateid",FieldWorkOrderSeedRateID);
                    cmd.Parameters.AddWithValue("@cropplantingvarietyid",CropPlantingVarietyID);
                                        long LongTemp_Deleted = Deleted == true ? 1 : 0;
                    cmd.Parameters.AddWithValue("@deleted",LongTemp_Deleted);
                                        cmd.Parameters.AddWithValue("@fieldoperationseedrateid", FieldOperationSeedRateID);
                    cmd.Parameters.AddWithValue("@cropvarietyid",CropVarietyID);
                    cmd.Parameters.AddWithValue("@cropvarietyname",CropVarietyName);
                    cmd.ExecuteNonQuery();
                }
                cnn.Close();
            }
            ExistsInDatabase = true; 
            // Same notification as in UpdateSaved, but tagged Create.
            if(DBInfo.CREventSource != null) DBInfo.CREventSource.FieldOperationSeedRate_Changed(FieldOperationID, FieldOperationSeedRateID, Guid.Empty, CREventTypeVerb.Create);
        }
    }
    /// <summary>
    /// Returns every column-backed property to the same defaults the property initialisers use.
    /// </summary>
    private void ClearObject()
    {
        // Clear all the properties   
        FieldOperationSeedRateID = Guid.Empty;
        FieldOperationID = Guid.Empty;
        Rate = 0;
        RateUnit = "";
        FieldWorkOrderSeedRateID = Guid.Empty;
        CropPlantingVarietyID = Guid.Empty;
        CropVarietyID = Guid.Empty;
        CropVarietyName = "";
        Deleted = false;
    }
    public void Delete()
    {
        Delete(true);
    }
    /// <summary>
    /// Soft delete: the row stays in the table with deleted=1, and only that column is changed.
    /// </summary>
    public void Delete(bool AddRevision)
    {
        if(AddRevision)
        {
            NewDeletedRevision();           
        }

        // The IDs are copied first because ClearObject below empties them, and the Destroy event
        // still has to report which row and operation were affected.
        Guid Temp_FieldOperationID = FieldOperationID;
        Guid Temp_FieldOperationSeedRateID = FieldOperationSeedRateID;            
        lock (typeof(DatabaseLocker))
        {
            string query = "Update fieldoperationseedrates set deleted=1 WHERE fieldoperationseedrateid=@fieldoperationseedrateid";
            using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(query, cnn))
                {
                    cnn.Open();
                    cmd.Parameters.AddWithValue("@fieldoperationseedrateid", FieldOperationSeedRateID);
                    cmd.ExecuteNonQuery();
                    // After this the in-memory object no longer refers to the deleted row.
                    ClearObject();
                }
                cnn.Close();
            }
        }
        // Deleted is set after the clear, so the emptied object still reports itself as deleted.
        Deleted = true;
        if(DBInfo.CREventSource != null) DBInfo.CREventSource.FieldOperationSeedRate_Changed(Temp_FieldOperationID, Temp_FieldOperationSeedRateID, Guid.Empty, CREventTypeVerb.Destroy);
    }
}
}
