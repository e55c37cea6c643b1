/*
 * Holds one harvest operation type row as plain fields and writes it into the
 * harvestoperationtypes SQLite table with INSERT OR REPLACE, overwriting a stored row with the
 * same ID. FastInsert2 builds or reuses the wrapper's shared Cmd1 command, and CompareTo orders
 * queued updates by table name.
 */
using System;
using CropRecordsPCL;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data.SQLite;
using NLog;
using CropRecordsPCL.Models;
using CropRecordsClientDB;



namespace CropRecordsClientDB
{
	public class HarvestOperationType_FastUpdate : IBaseRow_FastUpdate
	{
    public Guid HarvestOperationTypeID = Guid.Empty;
    public string Description = "";
    public bool Obsolete = false;
    /// <summary>
    /// Defaults to the current UTC ticks, so an unset sort order is a large value that grows with
    /// time.
    /// </summary>
    public long SortOrder = DateTime.UtcNow.Ticks;
    public Guid UniqueRowID { get { return HarvestOperationTypeID;  } }
    private string _TableName = "harvestoperationtypes";
    public string TableName { get { return _TableName; } set { _TableName = value; } }
    public bool Deleted = false;
    /// <summary>
    /// With ReuseCommand true, Cmd1 must already hold this statement with its five parameters from
    /// an earlier call with false; a null Cmd1 makes the call throw.
    /// </summary>
    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {
      CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
      SQLiteCommand cmd = commandWrapperSQLite.Cmd1;

      // A new command is built when not reusing, replacing one that may belong to another table's
      // statement.
      if (!ReuseCommand)
      {
        if (commandWrapperSQLite.Cmd1 == null)
        {
          commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
        }
        else
        {
          commandWrapperSQLite.Cmd1.Dispose();
          commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
        }
        cmd = commandWrapperSQLite.Cmd1;
        cmd.Parameters.Clear();
        string SQL = "INSERT OR REPLACE INTO harvestoperationtypes (harvestoperationtypeid,description,deleted,obsolete,sortorder) VALUES (@harvestoperationtypeid,@description,@deleted,@obsolete,@sortorder);";
        cmd.CommandText = SQL;
				
        SQLiteParameter parameter_harvestoperationtypeid = cmd.CreateParameter();
        SQLiteParameter parameter_description = cmd.CreateParameter();
        SQLiteParameter parameter_deleted = cmd.CreateParameter();
        SQLiteParameter parameter_obsolete = cmd.CreateParameter();
        SQLiteParameter parameter_sortorder = cmd.CreateParameter();
        parameter_harvestoperationtypeid.ParameterName = "@harvestoperationtypeid";
        parameter_description.ParameterName = "@description";
        parameter_deleted.ParameterName = "@deleted";
        parameter_obsolete.ParameterName = "@obsolete";
        parameter_sortorder.ParameterName = "@sortorder";
        cmd.Parameters.Add(parameter_harvestoperationtypeid);
        cmd.Parameters.Add(parameter_description);
        cmd.Parameters.Add(parameter_deleted);
        cmd.Parameters.Add(parameter_obsolete);
        cmd.Parameters.Add(parameter_sortorder);
      }
      // Bound by position in the Add order above (id, description, deleted, obsolete, sortorder),
      // not the order of the class's fields.
      cmd.Parameters[0].Value = HarvestOperationTypeID;
      cmd.Parameters[1].Value = Description;
      // Both flags are stored as integers 1 or 0.
      long deleted = Deleted == true ? 1 : 0;
      cmd.Parameters[2].Value = deleted;
      long obsolete = Obsolete == true ? 1 : 0;
      cmd.Parameters[3].Value = obsolete;
      cmd.Parameters[4].Value = SortOrder;
      cmd.ExecuteNonQuery();
    }
    /// <summary>
    /// Compares only table names, so rows of one table compare equal.
    /// </summary>
    public int CompareTo(IBaseRow_FastUpdate baserow2)
    {
      return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
    }
  }
}
