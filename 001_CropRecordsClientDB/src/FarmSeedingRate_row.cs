/*
 * Maps one row of the SQLite farmseedingrates table to an object and back, with a bulk-insert twin
 * for sync loading. The ID constructor loads the row; Save decides between UPDATE and INSERT by
 * first probing for the ID, and Delete only sets the deleted flag. Every database step takes the
 * lock on typeof(DatabaseLocker) and opens its own connection. The GUI paths (Save(), Delete())
 * record a revision before writing, while the sync path Save(Revision) does not. After each write,
 * FarmSeedingRate_Changed is raised on DBInfo.CREventSource when one is set.
 * FarmSeedingRates_FastUpdate carries the same columns and writes them with INSERT OR REPLACE
 * through a command that can be reused across rows.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Sync;
using System.ComponentModel;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
  /// <summary>
  /// Deleted, ExistsInDatabase, TableName, ObjectName, TimingLogger and DBInfo are inherited
  /// members that this class reads and sets.
  /// </summary>
  public class FarmSeedingRate : BaseRow, IFarmSeedingRate
  {
    /// <summary>
    /// Reports the primary key as the row identity.
    /// </summary>
    public override Guid RowID()
    {
      return (FarmSeedingRateID);
    }

    // Needed Attributes

    // Primary Key
    public Guid FarmSeedingRateID { get; set; } = Guid.Empty;

    // Other Attributes
    public string Category { get; set; } = "";
    public Guid FarmID { get; set; } = Guid.Empty;
    public string System { get; set; } = "";
    public string Rate { get; set; } = "";
    /// <summary>
    /// The "lbs/ac" default holds only for new objects; ClearObject sets RateUnit to "", so a
    /// failed load leaves it blank.
    /// </summary>
    public string RateUnit { get; set; } = "lbs/ac";


    /// <summary>
    /// Builds an empty row that is not in the database; its ID is generated on the first save.
    /// </summary>
    public FarmSeedingRate(DBInfo dbinfo): base() 
    {
      init();
      DBInfo = dbinfo;
    }

    /// <summary>
    /// DBInfo must be assigned before Load, because Load builds its connection from
    /// DBInfo.ConnectionString. An empty or unknown ID leaves the object cleared.
    /// </summary>
    public FarmSeedingRate(DBInfo dbinfo,  Guid farmseedingrateID) : base()
    {
      init();
      DBInfo = dbinfo;
      Load(farmseedingrateID);
    }

    private void init()
    {
      TableName = "farmseedingrates"; // does NOT depend on version
      ObjectName = "farmseedingrate"; // Required for logging
    }

    /// <summary>
    /// Only runs the query for a non-empty ID; any miss falls through to ClearObject below.
    /// </summary>
    private bool Load(Guid farmseedingrateID)
    {
      // Returns 'true' if load was successful, 'false' otherwise.
      var retval = false;

      if (farmseedingrateID != Guid.Empty)
      {
        // This lock on a shared type object serializes load, save and delete across every instance
        // that uses it.
        lock (typeof(DatabaseLocker))
        {
          const string queryString = "SELECT * FROM farmseedingrates WHERE farmseedingrateid=@farmseedingrateid";

          using (var dbConnection = new SQLiteConnection(DBInfo.ConnectionString))
          {
            dbConnection.Open();

            using (var sqlCommand = new SQLiteCommand(queryString, dbConnection))
            {
              sqlCommand.Parameters.AddWithValue("@farmseedingrateid", farmseedingrateID);

              using (var SQLiteDataAdapter = new SRSQLiteDataAdapter(sqlCommand, TimingLogger))
              {
                var DataTable = new DataTable();
                var rowsReturned = SQLiteDataAdapter.Fill(DataTable);

                // Only the first returned row is read.
                if (DataTable != null && DataTable.Rows.Count > 0)
                {
                                    
                    var dr = DataTable.Rows[0];
                    FarmSeedingRateID = farmseedingrateID;
                    Category = dr["category"].ToString();
                    // The cast expects the column to come back as a Guid; a NULL value would throw
                    // InvalidCastException.
                    FarmID = (Guid)dr["farmid"];
                    this.System = dr["system"].ToString();
                    Rate = dr["rate"].ToString();
                    RateUnit = dr["rateunit"].ToString();
                    // SQLite returns the integer column as long; any nonzero value, for example 1,
                    // makes Deleted true.
                    long tempdeleted = (long)dr["deleted"];
                    Deleted= (tempdeleted != 0);

                    retval = true;
                    ExistsInDatabase = true;
                }
              }
            }
            dbConnection.Close();
          }
        }
      }

      // Clearing on failure keeps values from an earlier state from surviving a miss.
      if (retval == false)
      {
        ClearObject();
      }

      return retval;
    }

    /// <summary>
    /// Resets every column field and marks the object as not stored, so a following Save inserts
    /// under a new ID.
    /// </summary>
    private void ClearObject()
    {
      FarmSeedingRateID= Guid.Empty;
      Category = "";
      FarmID = Guid.Empty;
      System = "";
      Rate = "";
      RateUnit = "";
      ExistsInDatabase = false;
      Deleted = false;
    }

    // Called from gui
    public void Save()
    {
      // GUI path: records a revision, then writes.
      SaveObject(true);
    }
    // Called from Sync
    public void Save(Revision rev)
    {
      // Sync path: writes the row without calling NewRevision.
      SaveObject(false);
    }

    // The object save, called with or without a revision
    public void SaveObject(bool AddRevision)
    {

      // A new ID is assigned here on the first save, so callers can read FarmSeedingRateID
      // afterwards.
      if (FarmSeedingRateID == Guid.Empty)
      {
        FarmSeedingRateID = Guid.NewGuid();   
      }

      bool UpdateSave = false;

      // The probe holds the lock only for the check; the lock is released before the write, which
      // takes it again.
      lock (typeof(DatabaseLocker))
      {
        const string queryString = "Select farmseedingrateid From farmseedingrates WHERE farmseedingrateid = @farmseedingrateid";

        using (var dbConnection = new SQLiteConnection(DBInfo.ConnectionString))
        {
          using (var sqlCommand = new SQLiteCommand(queryString, dbConnection))
          {
            dbConnection.Open();
            sqlCommand.Parameters.AddWithValue("@farmseedingrateid", FarmSeedingRateID);

            using (var SQLiteDataAdapter = new SRSQLiteDataAdapter(sqlCommand, TimingLogger))
            {
              var DataTable = new DataTable();
              var rowsReturned = SQLiteDataAdapter.Fill(DataTable);

              if (DataTable != null && DataTable.Rows.Count > 0)
              {
                UpdateSave = true;
              }
            }
          }
          dbConnection.Close();
        }
      }


      // Existing ID means UPDATE, otherwise INSERT.
      if (UpdateSave)
      {
        UpdateSaved(AddRevision);
      }
      else
      {
        // Insert New
        InsertNew(AddRevision);
      }
    }

    // Called by Save() when the class determines the record is not new and needs
    // to update the record.
    private void UpdateSaved(bool AddRevision)
    {  
      // The revision is recorded before the data is written.
      if (AddRevision)
      {
        NewRevision();
      }

      lock (typeof(DatabaseLocker))
      {
        // Writes every column, including deleted, so a save can also clear or set the soft-delete
        // flag.
        const string queryString = @"UPDATE farmseedingrates SET category=@category,farmid=@farmid,system=@system,rate=@rate,rateunit=@rateunit,deleted=@deleted  WHERE farmseedingrateid=@farmseedingrateid;";

        using (var dbConnection = new SQLiteConnection(DBInfo.ConnectionString))
        {
          dbConnection.Open();
          using (var sqlCommand = new SQLiteCommand(queryString, dbConnection))
          {
            sqlCommand.Parameters.AddWithValue("@category", Category);
            sqlCommand.Parameters.AddWithValue("@farmid", FarmID);
            sqlCommand.Parameters.AddWithValue("@system", System);
            sqlCommand.Parameters.AddWithValue("@rate", Rate);
            sqlCommand.Parameters.AddWithValue("@rateunit", RateUnit);
            sqlCommand.Parameters.AddWithValue("@farmseedingrateid", FarmSeedingRateID);

            // (!)Until dotnet core release Bool Support SqlLite! these will be long
            long tempdeleted = (Deleted == false) ? 0 : 1;
            // Deleted is stored as 0 or 1, matching how Load reads it back.
            sqlCommand.Parameters.AddWithValue("@deleted", tempdeleted);

            // Execute the Query
            sqlCommand.ExecuteNonQuery();
          }

          dbConnection.Close();
        }

        // Save the change
        ExistsInDatabase = true;

        // Listeners hear of the change only after the write and only when an event source is
        // attached; the verb here is Update.
        if (DBInfo.CREventSource != null)
        {
          DBInfo.CREventSource.FarmSeedingRate_Changed(this.FarmID,this.FarmSeedingRateID, CREventTypeVerb.Update);
        }
      }
    }

    // Called by Save() when the class determines the record is new
    private void InsertNew(bool AddRevision)
    {
      if (AddRevision)
      {
        // Same ordering as the update: revision first, then the row.
        NewRevision();
      }

      lock (typeof(DatabaseLocker))
      {
        const string queryString = @"INSERT INTO farmseedingrates (farmseedingrateid,category,farmid,system,rate,rateunit,deleted) VALUES (@farmseedingrateid,@category,@farmid,@system,@rate,@rateunit,@deleted);";

        using (var dbConnection = new SQLiteConnection(DBInfo.ConnectionString))
        {
          dbConnection.Open();
          using (var sqlCommand = new SQLiteCommand(queryString, dbConnection))
          {
            sqlCommand.Parameters.AddWithValue("@category", Category);
            sqlCommand.Parameters.AddWithValue("@farmid", FarmID);
            sqlCommand.Parameters.AddWithValue("@system", System);
            sqlCommand.Parameters.AddWithValue("@rate", Rate);
            sqlCommand.Parameters.AddWithValue("@rateunit", RateUnit);
            sqlCommand.Parameters.AddWithValue("@farmseedingrateid", FarmSeedingRateID);

            // (!)Until dotnet core release Bool Support SqlLite! these will be long
            long tempdeleted = (Deleted == false) ? 0 : 1;
            sqlCommand.Parameters.AddWithValue("@deleted", tempdeleted);

            // Execute the Query
            sqlCommand.ExecuteNonQuery();
          }
          dbConnection.Close();
        }

        ExistsInDatabase = true;
                

        if (DBInfo.CREventSource != null)
        {
          // Reported as Create, with the farm and row IDs as they were written.
          DBInfo.CREventSource.FarmSeedingRate_Changed(this.FarmID, this.FarmSeedingRateID, CREventTypeVerb.Create);
        }
      }

    }

    // Delete the record
    public void Delete()
    {
      // (Default to revision add.)
      Delete(true);
    }

    // Delete the record
    public void Delete(bool AddRevision)
    {
      if (AddRevision)
      {
        // Records a deleted revision before the flag is set in the table.
        NewDeletedRevision();
      }

      // The IDs are copied now because ClearObject below wipes them, and the Destroy event must
      // still name the deleted row.
      var tempFarmID = FarmID;
      var tempFarmSeedingRateID = FarmSeedingRateID;



      lock (typeof(DatabaseLocker))
      {
        // Soft delete: the row stays with deleted = 1, and Load still returns it with Deleted
        // true.
        const string queryString = "Update farmseedingrates set deleted = 1 WHERE farmseedingrateid=@farmseedingrateid";

        using (var dbConnection = new SQLiteConnection(DBInfo.ConnectionString))
        {
          using (var sqlCommand = new SQLiteCommand(queryString, dbConnection))
          {
            dbConnection.Open();
            sqlCommand.Parameters.AddWithValue("@farmseedingrateid", FarmSeedingRateID);
            sqlCommand.ExecuteNonQuery();

            // Clears every field, including the ID, and sets Deleted to false.
            ClearObject();

          }
          dbConnection.Close();
        }
      }

      // Set after clearing so the object still reports itself deleted. Its ID is now empty, so a
      // later Save would insert a new row under a fresh ID.
      Deleted = true;

      if (DBInfo.CREventSource != null)
      {
        DBInfo.CREventSource.FarmSeedingRate_Changed(tempFarmID, tempFarmSeedingRateID, CREventTypeVerb.Destroy);
      }

    }

  }

  #region Bulk-Loading (FastUpdate)
  /// <summary>
  /// Holds one seeding-rate row for bulk loading; it writes without a lookup or a revision and
  /// raises no event.
  /// </summary>
  public class FarmSeedingRates_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
  {
    public bool Deleted = false;
    /// <summary>
    /// The table name can be replaced through TableName.
    /// </summary>
    private string _TableName = "farmseedingrates";
    /// <summary>
    /// The bulk loader identifies the row by its seeding-rate ID.
    /// </summary>
    public Guid UniqueRowID { get { return FarmSeedingRateID; } }
    public string TableName { get { return _TableName; } set { _TableName = value; } }

    public Guid FarmSeedingRateID = Guid.Empty;
    public string System = "";
    public string Category = "";
    public Guid FarmID = Guid.Empty;
    public string Rate = "";
    public string RateUnit = "";

    // Parameterized SQL Command Version
    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {
      // The wrapper must be a CommandWrapperSQLite, or this cast throws.
      var commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
      var cmd1 = commandWrapperSQLite.Cmd1;
      
      // When ReuseCommand is false, a fresh command is built and its parameters prepared. When it
      // is true, the existing Cmd1 is used as is, so an earlier call must have prepared it for
      // this same statement.
      if (!ReuseCommand)
      {
        if (commandWrapperSQLite.Cmd1 == null)
          commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
        else
        {
          // The previous command is disposed before it is replaced.
          commandWrapperSQLite.Cmd1.Dispose();
          commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
        }

        cmd1 = commandWrapperSQLite.Cmd1;

        cmd1.Parameters.Clear();
        // INSERT OR REPLACE writes an existing ID again without a separate probe.
        const string queryString = @"INSERT OR REPLACE INTO farmseedingrates (farmseedingrateid,category,farmid,system,rate,rateunit,deleted) VALUES (@farmseedingrateid,@category,@farmid,@system,@rate,@rateunit,@deleted);";
        cmd1.CommandText = queryString;

        SQLiteParameter cmd1_paramFarmSeedingRateID = cmd1.CreateParameter();
        SQLiteParameter cmd1_paramCategory = cmd1.CreateParameter();
        SQLiteParameter cmd1_paramFarmID = cmd1.CreateParameter();
        SQLiteParameter cmd1_paramSystem = cmd1.CreateParameter();
        SQLiteParameter cmd1_paramRate = cmd1.CreateParameter();
        SQLiteParameter cmd1_paramRateUnit = cmd1.CreateParameter();
        SQLiteParameter cmd1_paramDeleted = cmd1.CreateParameter();




        cmd1_paramFarmSeedingRateID.ParameterName = "@farmseedingrateid";
        cmd1_paramCategory.ParameterName = "@category";
        cmd1_paramFarmID.ParameterName = "@farmid";
        cmd1_paramSystem.ParameterName = "@system";
        cmd1_paramRate.ParameterName = "@rate";
        cmd1_paramRateUnit.ParameterName = "@rateunit";
        cmd1_paramDeleted.ParameterName = "@deleted";


        // The order of these Add calls fixes the indexes 0 to 6 that the assignments below rely
        // on.
        cmd1.Parameters.Add(cmd1_paramFarmSeedingRateID);
        cmd1.Parameters.Add(cmd1_paramCategory);
        cmd1.Parameters.Add(cmd1_paramFarmID);
        cmd1.Parameters.Add(cmd1_paramSystem);
        cmd1.Parameters.Add(cmd1_paramRate);
        cmd1.Parameters.Add(cmd1_paramRateUnit);
        cmd1.Parameters.Add(cmd1_paramDeleted);


      }

      // Only the values change per row; the command text and the parameter objects stay the same.
      cmd1.Parameters[0].Value = FarmSeedingRateID;
      cmd1.Parameters[1].Value = Category;
      cmd1.Parameters[2].Value = FarmID;
      cmd1.Parameters[3].Value = System;
      cmd1.Parameters[4].Value = Rate;
      cmd1.Parameters[5].Value = RateUnit;
      long tempdel = (Deleted == false) ? 0 : 1;
      // Deleted goes in as 0 or 1, the same encoding as the row class uses.
      cmd1.Parameters[6].Value = tempdel;

      cmd1.ExecuteNonQuery();
    }

    public int CompareTo(IBaseRow_FastUpdate baserow2)
    {
      // Compares only the table names through StringLogicalComparer, so rows of the same table
      // compare as equal.
      return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
    }


  }
  #endregion
}
