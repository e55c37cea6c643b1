/*
 * Maps one row of the companyfertilizerlimits table to an object that can be loaded by ID, saved
 * and soft-deleted through SQLite. The ID constructor calls Load, which fills every column
 * property or resets them all when no row matches. SaveObject queries for the current ID to choose
 * between UPDATE and INSERT. Each database step opens its own connection inside a lock on the
 * DatabaseLocker type, and Save and Delete can first record a revision through the base row. The
 * limit table is kept as JSON text and is turned into a chart object on each read of
 * FertilizerLimitChart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;

namespace CropRecordsClientDB
{
  public class CompanyFertilizerLimit : BaseRow, CropRecordsPCL.Models.ICompanyFertilizerLimit
  {
    #region Column Properties
    //Default Values
    public Guid CompanyFertilizerLimitID { get; set; } = Guid.Empty;

    public double BaseMaxRate { get; set; }
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string Product { get; set; } = "";
    /// <summary>
    /// Default unit for a new object. ClearObject sets it to an empty string rather than back to
    /// this value, so a failed Load leaves the unit blank.
    /// </summary>
    public string BaseMaxRateUnit { get; set; } = "lbs/acre";
    public string FertilizerLimitTableJson { get; set; } = "";
    public string FertilizerLimitTableJsonVersion { get; set; } = "";

    public CropRecordsPCL.Models.FertilizerLimitChart FertilizerLimitChart
    {
      get
      {
        // A new chart is built on every get from the stored JSON and this fixed crop list. Changes
        // made to a returned chart are not stored until the chart is assigned back.
        var crops = new List<string>(new string[] { "Canola", "Barley", "Wheat", "Oats", "Flax", "Peas", "Soybeans", "Canaryseed", "Lentils", "Fall Rye", "Mustard" });
        return new CropRecordsPCL.Models.FertilizerLimitChart(new CropRecordsPCL.Models.FertilizerLimitTable(FertilizerLimitTableJson), crops);
      }
      set
      {
        // Only the table's JSON is kept and the crop list of the assigned chart is not stored, so
        // the next get pairs the table with the fixed list again.
        FertilizerLimitTableJson = value.FertilizerLimitTable.ToJson();
      }
    }

    #endregion

    #region Constructors
    /// <summary>
    /// Gives the base row the key for this table. It stays empty until a Load succeeds or
    /// SaveObject assigns one.
    /// </summary>
    public override Guid RowID()
    {
      return CompanyFertilizerLimitID;
    }

    /// <summary>
    /// Creates an empty, unsaved object whose ID stays empty until SaveObject generates one.
    /// </summary>
    public CompanyFertilizerLimit(DBInfo dbinfo)
    {
      init();
      DBInfo = dbinfo;
    }

    public CompanyFertilizerLimit(DBInfo dbinfo, Guid companyfertilizerlimitID)
    {
      init();
      DBInfo = dbinfo;
      // When no row has this ID, Load clears the object, so check ExistsInDatabase rather than
      // trusting the ID that was passed.
      Load(companyfertilizerlimitID);
    }
    #endregion
    /// <summary>
    /// Both constructors call this first, so the names are set before DBInfo is assigned or a row
    /// is loaded.
    /// </summary>
    private void init()
    {
      TableName = "companyfertilizerlimits";
      ObjectName = "companyfertilizerlimit";
    }

    #region Load and Clear Data
    private bool Load(Guid companyfertilizerlimitID)
    {
      var found = false;

      // An empty ID skips the query and falls through to ClearObject, so Load returns false.
      if (companyfertilizerlimitID != Guid.Empty)
      {
        // Locking on the shared DatabaseLocker type object serialises this read with any other
        // code in the process that locks the same object.
        lock (typeof(DatabaseLocker))
        {
          string commandString =
              "SELECT * FROM companyfertilizerlimits WHERE companyfertilizerlimitid=@companyfertilizerlimitid";
          using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
          {
            conn.Open();
            using (SQLiteCommand cmd = new SQLiteCommand(commandString, conn))
            {
              cmd.Parameters.AddWithValue("@companyfertilizerlimitid", companyfertilizerlimitID);

              using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd,TimingLogger))
              {
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                // Only the first row is read, because the query filters on the ID column alone.
                if ((dt != null) && (dt.Rows.Count > 0))
                {
                  DataRow row = dt.Rows[0];
                  CompanyFertilizerLimitID = companyfertilizerlimitID;
                  // The casts expect the provider to return basemaxrate as double, companyid as
                  // Guid and deleted as long. Any other stored type throws InvalidCastException.
                  BaseMaxRate = (double)row["basemaxrate"];
                  CompanyID = (Guid)row["companyid"];
                  Product = row["product"].ToString();
                  BaseMaxRateUnit = row["basemaxrateunit"].ToString();
                  FertilizerLimitTableJson = row["fertilizerlimittablejson"].ToString();
                  FertilizerLimitTableJsonVersion = row["fertilizerlimittablejsonversion"].ToString();
                  Deleted = ((long)row["deleted"]) != 0;
                  ExistsInDatabase = true;
                  found = true;
                }
              }
            }
            conn.Close();
          }
        }
      }

      // Any miss, including an empty ID, resets every property so that no values from an earlier
      // load remain.
      if (!found)
      {
        ClearObject();
      }
      return found;
    }

    private void ClearObject()
    {
        CompanyFertilizerLimitID = Guid.Empty;
      BaseMaxRate = 0;
      CompanyID = Guid.Empty;
      Product = "";
      BaseMaxRateUnit = "";
      FertilizerLimitTableJson = "";
      FertilizerLimitTableJsonVersion = "";
      ExistsInDatabase = false;
      Deleted = false;
    }
    #endregion

    #region Save and update data

    /// <summary>
    /// Saving this way also records a revision before the write.
    /// </summary>
    public void Save()
    {
      SaveObject(true);
    }

    /// <summary>
    /// Writes the row without creating a revision.
    /// </summary>
    public void Save(Revision rev)
    {
      SaveObject(false);
    }

    public void SaveObject(bool AddRevision)
    {

      // A new object gets its ID here, so the existence check below finds nothing and the row is
      // inserted.
      if (CompanyFertilizerLimitID == Guid.Empty)
      {
       CompanyFertilizerLimitID = Guid.NewGuid();
      }

      bool exists = false;

      lock (typeof(DatabaseLocker))
      {
        // Only the ID is selected, because this query just decides between UPDATE and INSERT.
        string commandString = "Select companyfertilizerlimitid From companyfertilizerlimits WHERE companyfertilizerlimitid = @companyfertilizerlimitid";

        using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
        {
          using (SQLiteCommand cmd = new SQLiteCommand(commandString, conn))
          {
            conn.Open();
            cmd.Parameters.AddWithValue("@companyfertilizerlimitid", CompanyFertilizerLimitID);

            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd,TimingLogger))
            {
              DataTable dt = new DataTable();
              adapter.Fill(dt);
              if ((dt != null) && (dt.Rows.Count > 0))
              {
                exists = true;
                
              }
            }
            conn.Close();
            }
        }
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


    private void UpdateSaved(bool AddRevision)
    {
      // The revision is made before the UPDATE runs.
      if ((AddRevision))
      {
        NewRevision();
      }

      lock (typeof(DatabaseLocker))
      {
        string commandString =
      "UPDATE companyfertilizerlimits SET basemaxrate=@basemaxrate,companyid=@companyid,product=@product,basemaxrateunit=@basemaxrateunit,fertilizerlimittablejson=@fertilizerlimittablejson,fertilizerlimittablejsonversion=@fertilizerlimittablejsonversion,deleted=@deleted  WHERE companyfertilizerlimitid=@companyfertilizerlimitid;";
        using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
        {
          conn.Open();
          using (var cmd = new SQLiteCommand(commandString, conn))
          {
            cmd.Parameters.AddWithValue("@basemaxrate", BaseMaxRate);
            cmd.Parameters.AddWithValue("@companyid", CompanyID);
            cmd.Parameters.AddWithValue("@product", Product);
            cmd.Parameters.AddWithValue("@basemaxrateunit", BaseMaxRateUnit);
            cmd.Parameters.AddWithValue("@fertilizerlimittablejson", FertilizerLimitTableJson);
            cmd.Parameters.AddWithValue("@fertilizerlimittablejsonversion", FertilizerLimitTableJsonVersion);
            cmd.Parameters.AddWithValue("@companyfertilizerlimitid", CompanyFertilizerLimitID);
            // The flag is written as 1 or 0, which matches the long that Load reads back and
            // compares with zero.
            cmd.Parameters.AddWithValue("@deleted", Deleted ? 1 : 0);
            cmd.ExecuteNonQuery();
          }
          conn.Close();
        }
        // This is set only after the write has completed.
        ExistsInDatabase = true;
      }
    }

    private void InsertNew(bool AddRevision)
    {
      if ((AddRevision))
      {
        NewRevision();  // Update Revision
      }

      lock (typeof(DatabaseLocker))
      {
        // The ID comes from SaveObject, so the key exists before the insert runs.
        string commandString =
                 "INSERT INTO companyfertilizerlimits (companyfertilizerlimitid,basemaxrate,companyid,product,basemaxrateunit,fertilizerlimittablejson,fertilizerlimittablejsonversion,deleted) VALUES (@companyfertilizerlimitid,@basemaxrate,@companyid,@product,@basemaxrateunit,@fertilizerlimittablejson,@fertilizerlimittablejsonversion,@deleted);";
        using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
        {
          conn.Open();
          using (var cmd = new SQLiteCommand(commandString, conn))
          {
            cmd.Parameters.AddWithValue("@basemaxrate", BaseMaxRate);
            cmd.Parameters.AddWithValue("@companyid", CompanyID);
            cmd.Parameters.AddWithValue("@product", Product);
            cmd.Parameters.AddWithValue("@basemaxrateunit", BaseMaxRateUnit);
            cmd.Parameters.AddWithValue("@fertilizerlimittablejson", FertilizerLimitTableJson);
            cmd.Parameters.AddWithValue("@fertilizerlimittablejsonversion", FertilizerLimitTableJsonVersion);
            cmd.Parameters.AddWithValue("@companyfertilizerlimitid", CompanyFertilizerLimitID);
            cmd.Parameters.AddWithValue("@deleted", Deleted ? 1 : 0);
            cmd.ExecuteNonQuery();
          }
          conn.Close();
        }
        ExistsInDatabase = true;
      }
    }


    /// <summary>
    /// Soft-deletes the row and records a revision.
    /// </summary>
    public void Delete()
    {
      Delete(true);
    }


    public void Delete(bool AddRevision)
    {
      if ((AddRevision))
      {
        NewDeletedRevision();  //Do before actual delete so that rev has data before wiped out
      }

      lock (typeof(DatabaseLocker))
      {
        // This is a soft delete. The row stays in the table with deleted set to 1, so Load can
        // still find it and reads Deleted as true.
        string commandString = "Update companyfertilizerlimits set deleted = 1 WHERE companyfertilizerlimitid=@companyfertilizerlimitid";


        using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
        {
          using (SQLiteCommand cmd = new SQLiteCommand(commandString, conn))
          {
            conn.Open();

            cmd.Parameters.AddWithValue("@companyfertilizerlimitid", CompanyFertilizerLimitID);
            cmd.ExecuteNonQuery();

            // After this call the object has an empty ID, empty columns and ExistsInDatabase
            // false. Deleted is set back to true once the lock is released.
            ClearObject();
          }
          conn.Close();
        }
      }
      Deleted = true;
    }
    #endregion Save and update data

  }
}
