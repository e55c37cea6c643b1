using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;
namespace CropRecordsClientDB
{
/// <summary>
/// Batched write form of a seed-rate row, filled by the sync factory and executed against a shared
/// command wrapper.
/// </summary>
public class FieldOperationSeedRate_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
{
    public Guid FieldOperationSeedRateID = Guid.Empty;
    public Guid FieldOperationID = Guid.Empty;
    public double Rate = 0;
    public string RateUnit = "";
    public Guid FieldWorkOrderSeedRateID = Guid.Empty;
    public Guid CropPlantingVarietyID = Guid.Empty;
    public Guid CropVarietyID = Guid.Empty;
    public string CropVarietyName = "";
    public bool Deleted;
    /// <summary>
    /// The name is exposed so ToDatabaseRevisionFast and CompareTo can refer to the target table.
    /// </summary>
    public string TableName { get; set; } = "fieldoperationseedrates";
    public Guid UniqueRowID {get {return FieldOperationSeedRateID;}}

    /// <summary>
    /// With ReuseCommand false, this replaces Cmd1 with a fresh prepared INSERT OR REPLACE and its
    /// nine parameters. With true, it assumes an earlier call on the same wrapper already prepared
    /// Cmd1 and only rebinds the values.
    /// </summary>
    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {
        // The cast throws InvalidCastException if the wrapper is not a CommandWrapperSQLite.
        CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
        SQLiteCommand cmd = wrapper.Cmd1;
      
        if(!ReuseCommand)
        {
            // Any earlier command is disposed before a new one is created on the same connection.
            if(wrapper.Cmd1 == null)    {   wrapper.Cmd1 = wrapper.Connection.CreateCommand(); }
            else                        {   wrapper.Cmd1.Dispose(); wrapper.Cmd1 = wrapper.Connection.CreateCommand(); }
            cmd = wrapper.Cmd1;
            cmd.Parameters.Clear();
          
            // OR REPLACE replaces a row that conflicts on a unique constraint instead of failing,
            // so one statement covers both new and changed rows.
            string query = "INSERT OR REPLACE INTO fieldoperationseedrates (fieldoperationseedrateid,fieldoperationid,rate,rateunit,fieldworkorderseedrateid,cropplantingvarietyid,deleted,cropvarietyid,cropvarietyname) VALUES (@fieldoperationseedrateid,@fieldoperationid,@rate,@rateunit,@fieldworkorderseedrateid,@cropplantingvarietyid,@deleted,@cropvarietyid,@cropvarietyname);";              
            cmd.CommandText = query;

            // create unbound parameters
            var parameter = cmd.CreateParameter();
            var parameter2 = cmd.CreateParameter();
            var parameter3 = cmd.CreateParameter();
            var parameter4 = cmd.CreateParameter();
            var parameter5 = cmd.CreateParameter();
            var parameter6 = cmd.CreateParameter();
            var parameter7 = cmd.CreateParameter();
            var parameter8 = cmd.CreateParameter();
            var parameter9 = cmd.CreateParameter();
            // The order in which these parameters are added fixes their indexes; the value
            // assignments below rely on index 0 being the key through index 8 being the variety
            // name.
            parameter.ParameterName = "@fieldoperationseedrateid";
            parameter2.ParameterName = "@fieldoperationid";
            parameter3.ParameterName = "@rate";
            parameter4.ParameterName = "@rateunit";
            parameter5.ParameterName = "@fieldworkorderseedrateid";
            parameter6.ParameterName = "@cropplantingvarietyid";
            parameter7.ParameterName = "@deleted";
            parameter8.ParameterName = "@cropvarietyid";
            parameter9.ParameterName = "@cropvarietyname";
            cmd.Parameters.Add(parameter);
            cmd.Parameters.Add(parameter2);
            cmd.Parameters.Add(parameter3);
            cmd.Parameters.Add(parameter4);
            cmd.Parameters.Add(parameter5);
            cmd.Parameters.Add(parameter6);
            cmd.Parameters.Add(parameter7);
            cmd.Parameters.Add(parameter8);
            cmd.Parameters.Add(parameter9);
        }
      
        // Set Variables        
        cmd.Parameters[0].Value = FieldOperationSeedRateID;
        cmd.Parameters[1].Value = FieldOperationID;
        cmd.Parameters[2].Value = Rate;
        cmd.Parameters[3].Value = RateUnit;
        cmd.Parameters[4].Value = FieldWorkOrderSeedRateID;
        cmd.Parameters[5].Value = CropPlantingVarietyID;
        // The flag is stored as 0 or 1, which matches how FieldOperationSeedRate reads and writes
        // deleted.
        long LongTemp_Deleted = Deleted == true ? 1 : 0;
        cmd.Parameters[6].Value = LongTemp_Deleted;
        cmd.Parameters[7].Value = CropVarietyID;
        cmd.Parameters[8].Value = CropVarietyName;

        // Execute insert
        cmd.ExecuteNonQuery();
    }
    /// <summary>
    /// Orders rows by table name only, so sorting a mixed list places rows of the same table next
    /// to each other.
    /// </summary>
    public int CompareTo(IBaseRow_FastUpdate baserow2)
    {
        return StringLogicalComparer.Compare(TableName, baserow2.TableName);
    }
}
}
