using System;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using CropRecordsPCL.Helper;  //Logical String Comparison

namespace CropRecordsClientDB
{
  /// <summary>
  /// Lightweight row for bulk inserts during sync; rows are sorted by TableName so writes to one
  /// table can share a command.
  /// </summary>
  public class CompanyFertilizerLimits_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
  {
    // These are default values
    public Guid CompanyFertilizerLimitID = Guid.Empty;
    public double BaseMaxRate = 0;
    public String Product = "";
    public String BaseMaxRateUnit = "";
    public Guid CompanyID = Guid.Empty;
    public String FertilizerLimitTableJson = "";
    public String FertilizerLimitTableJsonVersion = "";

    public bool Deleted = false;

    #region Columns
    public Guid UniqueRowID
    {
      get
      {
        return CompanyFertilizerLimitID;  //RETURN tha unique identifier for the object
      }
    }

    private string _TableName = "companyfertilizerlimits";
    public string TableName
    {
      get
      {
        return _TableName;
      }
      set
      {
        _TableName = value;
      }
    }

    #endregion

    /// <summary>
    /// With ReuseCommand false, a new prepared INSERT OR REPLACE command is built. With true, the
    /// existing Cmd1 is reused and only its values are rebound, so it must already hold this
    /// table's command.
    /// </summary>
    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {

      CommandWrapperSQLite commandWrapperSQLite = ((CommandWrapperSQLite)commandWrapper);
      //Sets a command variable that will depend on if there is a command to reuse or not
      // ReuseCommand is true, then the command variable is set to the existing command
      //ReuseCommand is false, then the command variable is created as a new SQLiteCommand

      SQLiteCommand cmd = commandWrapperSQLite.Cmd1;

      if (ReuseCommand == false) //Create new Command
      {
        if (commandWrapperSQLite.Cmd1 == null)
        {
          commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
        }
        else
        {
          // The old command is disposed before being replaced so its handle does not leak.
          commandWrapperSQLite.Cmd1.Dispose();
          commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
        }

        cmd = commandWrapperSQLite.Cmd1;

        cmd.Parameters.Clear();
        //The query to insert the data into the respective table variables, the values that are being inserted for each variable
        string sqlstatement =
                 "INSERT OR REPLACE INTO companyfertilizerlimits (companyfertilizerlimitid,basemaxrate,companyid,product,basemaxrateunit,fertilizerlimittablejson,fertilizerlimittablejsonversion,deleted) VALUES (@companyfertilizerlimitid,@basemaxrate,@companyid,@product,@basemaxrateunit,@fertilizerlimittablejson,@fertilizerlimittablejsonversion,@deleted);";
        cmd.CommandText = sqlstatement;

        SQLiteParameter p_companyfertilizerlimitid = cmd.CreateParameter();
        SQLiteParameter p_rate = cmd.CreateParameter();
        SQLiteParameter p_companyId = cmd.CreateParameter();
        SQLiteParameter p_product = cmd.CreateParameter();
        SQLiteParameter p_rateunit = cmd.CreateParameter();
        SQLiteParameter p_fertilizertableJson = cmd.CreateParameter();
        SQLiteParameter p_fertilizertableJsonver = cmd.CreateParameter();
        SQLiteParameter p_deleted = cmd.CreateParameter();

        p_companyfertilizerlimitid.ParameterName = "@companyfertilizerlimitid";
        p_rate.ParameterName = "@basemaxrate";
        p_companyId.ParameterName = "@companyid";
        p_product.ParameterName = "@product";
        p_rateunit.ParameterName = "@basemaxrateunit";
        p_fertilizertableJson.ParameterName = "@fertilizerlimittablejson";
        p_fertilizertableJsonver.ParameterName = "@fertilizerlimittablejsonversion";
        p_deleted.ParameterName = "@deleted";

        cmd.Parameters.Add(p_companyfertilizerlimitid);
        cmd.Parameters.Add(p_rate);
        cmd.Parameters.Add(p_companyId);
        cmd.Parameters.Add(p_product);
        cmd.Parameters.Add(p_rateunit);
        cmd.Parameters.Add(p_fertilizertableJson);
        cmd.Parameters.Add(p_fertilizertableJsonver);
        cmd.Parameters.Add(p_deleted);
      }

      //companyfertilizerlimits
      cmd.Parameters[0].Value = CompanyFertilizerLimitID;
      cmd.Parameters[1].Value = BaseMaxRate;
      cmd.Parameters[2].Value = CompanyID;
      cmd.Parameters[3].Value = Product;
      cmd.Parameters[4].Value = BaseMaxRateUnit;
      cmd.Parameters[5].Value = FertilizerLimitTableJson;
      cmd.Parameters[6].Value = FertilizerLimitTableJsonVersion;
      long Clean = Deleted ? 1 : 0;
      cmd.Parameters[7].Value = Clean;

      cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Sorts by TableName with a logical comparison so numbers inside names compare by value.
    /// </summary>
    public int CompareTo(IBaseRow_FastUpdate baserow2)   //For sorting by TableName
    {

      return StringLogicalComparer.Compare(TableName, baserow2.TableName);
    }
  }
}
