/*
 * Holds the columns of one farmfertilizerratelimits row as plain fields and writes them with
 * INSERT OR REPLACE through a command kept on a CommandWrapperSQLite that the caller supplies. A
 * call with ReuseCommand false builds a fresh command and its nine parameters. Later calls with
 * true on the same wrapper only rebind the values by position and execute. CompareTo orders rows
 * by table name alone.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB;

public class FarmFertilizerRateLimits_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
{
        public Guid FarmFertilizerRateLimitID = System.Guid.Empty;
        public string Product = "";
        public string Category = "";
        public Guid FarmID = System.Guid.Empty;
        public Guid FertilizerID = System.Guid.Empty;
        public Guid BlendID = System.Guid.Empty;
        public string Aggressiveness = "";
        public string SoilMoistureRating = "";
/// <summary>
/// Written to the table as 1 or 0.
/// </summary>
public bool Deleted;
    


	/// <summary>
	/// The key of the row being written.
	/// </summary>
	public Guid UniqueRowID
	{
		get {
			return FarmFertilizerRateLimitID;
		}
	}

    	private string _TableName = "farmfertilizerratelimits";
	/// <summary>
	/// Defaults to farmfertilizerratelimits, and this is the value CompareTo sorts on.
	/// </summary>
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
	

/// <summary>
/// The wrapper must be a CommandWrapperSQLite, or the cast throws. Passing true for ReuseCommand
/// relies on Cmd1 already existing with this table's statement and parameters in this order, as
/// left by an earlier call with false. A command built by another row type would receive these
/// values at the wrong positions.
/// </summary>
public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
{
    //RS-1355


    //These just make the code much easier to follow.
    var myCommandWrapper = (CommandWrapperSQLite)commandWrapper;
    SQLiteCommand myCommand = myCommandWrapper.Cmd1;


    if (ReuseCommand == false)
    {
        //createparms
        if (myCommandWrapper.Cmd1 == null)
        {
            myCommandWrapper.Cmd1 = myCommandWrapper.Connection.CreateCommand();
        }
        else
        {
            // The previous command is disposed before it is replaced on the wrapper.
            myCommandWrapper.Cmd1.Dispose();
            myCommandWrapper.Cmd1 = myCommandWrapper.Connection.CreateCommand();
        }

        myCommand = myCommandWrapper.Cmd1;
        myCommand.Parameters.Clear();
        // If the insert would break a uniqueness constraint, SQLite deletes the conflicting row
        // and inserts this one instead of failing.
        string cmdText = @"INSERT OR REPLACE INTO farmfertilizerratelimits (farmfertilizerratelimitid,category,farmid,fertilizerid,blendid,product,aggressiveness,soilmoisturerating,deleted) VALUES (@farmfertilizerratelimitid,@category,@farmid,@fertilizerid,@blendid,@product,@aggressiveness,@soilmoisturerating,@deleted);";
        myCommand.CommandText = cmdText;

        var par_farmfertilizerratelimitid = myCommand.CreateParameter();
        var par_category = myCommand.CreateParameter();
        var par_farmid = myCommand.CreateParameter();
        var par_fertilizerid = myCommand.CreateParameter();
        var par_blendid = myCommand.CreateParameter();
        var par_product = myCommand.CreateParameter();
        var par_aggressiveness = myCommand.CreateParameter();
        var par_soilmoisturerating = myCommand.CreateParameter();
        var par_deleted = myCommand.CreateParameter();

        par_farmfertilizerratelimitid.ParameterName = "@farmfertilizerratelimitid";
        par_category.ParameterName = "@category";
        par_farmid.ParameterName = "@farmid";
        par_fertilizerid.ParameterName = "@fertilizerid";
        par_blendid.ParameterName = "@blendid";
        par_product.ParameterName = "@product";
        par_aggressiveness.ParameterName = "@aggressiveness";
        par_soilmoisturerating.ParameterName = "@soilmoisturerating";
        par_deleted.ParameterName = "@deleted";

        // The Add order fixes the indexes 0 to 8 that the value assignments below use.
        myCommand.Parameters.Add(par_farmfertilizerratelimitid);
        myCommand.Parameters.Add(par_category);
        myCommand.Parameters.Add(par_farmid);
        myCommand.Parameters.Add(par_fertilizerid);
        myCommand.Parameters.Add(par_blendid);
        myCommand.Parameters.Add(par_product);
        myCommand.Parameters.Add(par_aggressiveness);
        myCommand.Parameters.Add(par_soilmoisturerating);
        myCommand.Parameters.Add(par_deleted);
    }


    //assign values.
    myCommand.Parameters[0].Value = FarmFertilizerRateLimitID;
    // The positions follow the Add order: index 0 is the ID, category through soilmoisturerating
    // come next, and 8 is deleted.
    myCommand.Parameters[1].Value = Category;
    myCommand.Parameters[2].Value = FarmID;
    myCommand.Parameters[3].Value = FertilizerID;
    myCommand.Parameters[4].Value = BlendID;
    myCommand.Parameters[5].Value = Product;
    myCommand.Parameters[6].Value = Aggressiveness;
    myCommand.Parameters[7].Value = SoilMoistureRating;
        // Deleted is written as 1 or 0.
        long l_Deleted = (Deleted) ? 1 : 0;
    myCommand.Parameters[8].Value = l_Deleted;

    //and execute.
    myCommand.ExecuteNonQuery();
}

	/// <summary>
	/// Compares by table name.
	/// </summary>
	/// <param name="baserow2"></param>
	/// <returns></returns>
	public int CompareTo(IBaseRow_FastUpdate baserow2)
	{
		// Row IDs take no part in the ordering.
		return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
	}

}
