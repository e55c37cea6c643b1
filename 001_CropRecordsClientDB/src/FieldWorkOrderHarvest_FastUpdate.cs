/*
 * Holds one field work order harvest row as plain fields and writes it into the
 * fieldworkorderharvests SQLite table with INSERT OR REPLACE, so a stored row with the same key is
 * overwritten. FastInsert2 either builds the parameterized command on the wrapper's shared Cmd1 or
 * reuses the one already there, and CompareTo orders queued updates by table name.
 */
using System;
using CropRecordsPCL;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data.SQLite;
using NLog;
using CropRecordsPCL.Models;



namespace CropRecordsClientDB
{
	public class FieldWorkOrderHarvest_FastUpdate : IBaseRow_FastUpdate
	{
    public FieldWorkOrderHarvest_FastUpdate()
    {
    }

    public Guid FieldWorkOrderHarvestID = Guid.Empty;
    public Guid FieldWorkOrderID = Guid.Empty;
    public string Notes = "";
    public string Description = "";
    public string HarvestOperationType = "";
    /// <summary>
    /// The row key used for this update is the harvest ID itself.
    /// </summary>
    public Guid UniqueRowID { get { return FieldWorkOrderHarvestID; } }
    private string _TableName = "fieldworkorderharvests";
    public string TableName { get { return _TableName; } set { _TableName = value; } }
    public bool Deleted = false;
    /// <summary>
    /// Precondition for ReuseCommand true: Cmd1 must already hold this same statement with its six
    /// parameters, built by an earlier call with false; only the values are rebound. If Cmd1 is
    /// null at that point, cmd is null and the call throws.
    /// </summary>
    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {
      CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
      SQLiteCommand cmd = commandWrapperSQLite.Cmd1;

      if (!ReuseCommand)
      {
        if (commandWrapperSQLite.Cmd1 == null)
        {
          commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
        }
        else
        {
          // The previous command may hold another table's statement, so it is disposed and
          // replaced rather than changed.
          commandWrapperSQLite.Cmd1.Dispose();
          commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
        }
        cmd = commandWrapperSQLite.Cmd1;
        cmd.Parameters.Clear();
        string SQL = "INSERT OR REPLACE INTO fieldworkorderharvests (fieldworkorderharvestid,fieldworkorderid,notes,description,harvestoperationtype,deleted) VALUES (@fieldworkorderharvestid,@fieldworkorderid,@notes,@description,@harvestoperationtype,@deleted);";
        cmd.CommandText = SQL;
				
        SQLiteParameter parameter_fieldworkorderharvestid = cmd.CreateParameter();
        SQLiteParameter parameter_fieldworkorderid = cmd.CreateParameter();
        SQLiteParameter parameter_notes = cmd.CreateParameter();
        SQLiteParameter parameter_description = cmd.CreateParameter();
        SQLiteParameter parameter_harvestoperationtype = cmd.CreateParameter();
        SQLiteParameter parameter_deleted = cmd.CreateParameter();
        parameter_fieldworkorderharvestid.ParameterName = "@fieldworkorderharvestid";
        parameter_fieldworkorderid.ParameterName = "@fieldworkorderid";
        parameter_notes.ParameterName = "@notes";
        parameter_description.ParameterName = "@description";
        parameter_harvestoperationtype.ParameterName = "@harvestoperationtype";
        parameter_deleted.ParameterName = "@deleted";
        cmd.Parameters.Add(parameter_fieldworkorderharvestid);
        cmd.Parameters.Add(parameter_fieldworkorderid);
        cmd.Parameters.Add(parameter_notes);
        cmd.Parameters.Add(parameter_description);
        cmd.Parameters.Add(parameter_harvestoperationtype);
        cmd.Parameters.Add(parameter_deleted);
      }
      // Values are bound by position, so this order must match the order of the Parameters.Add
      // calls above.
      cmd.Parameters[0].Value = FieldWorkOrderHarvestID;
      cmd.Parameters[1].Value = FieldWorkOrderID;
      cmd.Parameters[2].Value = Notes;
      cmd.Parameters[3].Value = Description;
      cmd.Parameters[4].Value = HarvestOperationType;
      // The bool is stored as an integer, 1 for deleted and 0 otherwise.
      long deleted = Deleted == true ? 1 : 0;
      cmd.Parameters[5].Value = deleted;
      cmd.ExecuteNonQuery();
    }
    /// <summary>
    /// Only table names are compared, so two rows of the same table compare equal (0).
    /// </summary>
    public int CompareTo(IBaseRow_FastUpdate baserow2)
    {
      return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
    }
  }
}
