/*
 * A field-only copy of a crop planting variety row, used to queue and batch sync writes. A caller
 * fills the public fields and then calls FastInsert2 with a SQLite command wrapper. With
 * ReuseCommand false, the call builds an INSERT OR REPLACE command with eight parameters on the
 * wrapper's Cmd1. With ReuseCommand true, it only rebinds the values and runs that same command.
 * CompareTo orders rows by table name alone, using a logical string comparison.
 */
using CropRecordsPCL.Models;
using System.Data.SQLite;

namespace CropRecordsClientDB;

public class CropPlantingVariety_FastUpdate : IBaseRow_FastUpdate,IComparable<IBaseRow_FastUpdate>
{
    /// <summary>
    /// The row's own key is exposed as the unique row ID required by the fast-update interface.
    /// </summary>
    public Guid UniqueRowID
    {
        get { return CropPlantingVarietyID; }
    }
    public string TableName
    {
        get { return _TableName; }
        set { _TableName = value; }
    }

    public bool Deleted;
    public Guid CropPlantingVarietyID = Guid.Empty;
    public Guid CropPlantingID = Guid.Empty;
    public Guid CropVarietyID = Guid.Empty;
    public string CropVarietyDescription = "";
    public string CropVarietyName = "";

    public double Rate;
    public string RateUnit = "";

    /// <summary>
    /// Must match the table named in the INSERT statement built by FastInsert2.
    /// </summary>
    private string _TableName = "cropplantingvarieties";

    public CropPlantingVariety_FastUpdate()
    {

    }

    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {
        // The cast throws InvalidCastException if a different ICommandWrapper implementation is
        // passed in.
        CommandWrapperSQLite sQCW = (CommandWrapperSQLite)commandWrapper;
        SQLiteCommand cmd = sQCW.Cmd1;
        // When ReuseCommand is true, Cmd1 must already hold the insert prepared by an earlier
        // call, because all setup below is skipped and only the values are rebound.
        if (!ReuseCommand)
        {
            if (sQCW.Cmd1 == null)
            {
                sQCW.Cmd1 = sQCW.Connection.CreateCommand();
            }
            else
            {
                // Any earlier command on the wrapper is disposed before a replacement is created
                // on the same connection.
                sQCW.Cmd1.Dispose();
                sQCW.Cmd1 = sQCW.Connection.CreateCommand();
            }

            cmd = sQCW.Cmd1;
            cmd.Parameters.Clear();

            // INSERT OR REPLACE replaces any existing row that conflicts on a unique key instead
            // of failing, so the same row can be written more than once.
            string query = "INSERT OR REPLACE INTO cropplantingvarieties (cropplantingvarietyid,deleted,cropplantingid,cropvarietyid,cropvarietydescription,cropvarietyname,rate,rateunit) VALUES (@cropplantingvarietyid,@deleted,@cropplantingid,@cropvarietyid,@cropvarietydescription,@cropvarietyname,@rate,@rateunit);";
            cmd.CommandText = query;
            var para1 = cmd.CreateParameter();
            var para2 = cmd.CreateParameter();
            var para3 = cmd.CreateParameter();
            var para4 = cmd.CreateParameter();
            var para5 = cmd.CreateParameter();
            var para6 = cmd.CreateParameter();
            var para10 = cmd.CreateParameter();
            var para11 = cmd.CreateParameter();


            para1.ParameterName = "@cropplantingvarietyid";
            para2.ParameterName = "@deleted";
            para3.ParameterName = "@cropplantingid";
            para4.ParameterName = "@cropvarietyid";
            para5.ParameterName = "@cropvarietydescription";
            para6.ParameterName = "@cropvarietyname";
            para10.ParameterName = "@rate";
            para11.ParameterName = "@rateunit";


            cmd.Parameters.Add(para1);
            cmd.Parameters.Add(para2);
            cmd.Parameters.Add(para3);
            cmd.Parameters.Add(para4);
            cmd.Parameters.Add(para5);
            cmd.Parameters.Add(para6);
            cmd.Parameters.Add(para10);
            cmd.Parameters.Add(para11);
        }
 
        // Values are set by position, so this order must match the order the parameters were added
        // above: id, deleted, planting, variety, description, name, rate, unit.
        cmd.Parameters[0].Value = CropPlantingVarietyID;
        // Deleted is stored as the integer 1 or 0.
        long ldeleted = (Deleted) ? 1 : 0;
        cmd.Parameters[1].Value = ldeleted;
        cmd.Parameters[2].Value = CropPlantingID;
        cmd.Parameters[3].Value = CropVarietyID;
        cmd.Parameters[4].Value = CropVarietyDescription;
        cmd.Parameters[5].Value = CropVarietyName;
        cmd.Parameters[6].Value = Rate;
        cmd.Parameters[7].Value = RateUnit;

        var retval1 = cmd.ExecuteNonQuery();

    }

    public int CompareTo(IBaseRow_FastUpdate? baserow2)
    {
        // Only TableName is compared, so two rows of the same table compare equal whatever their
        // IDs are.
        return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName); ;
    }
}
