/*
 * Holds one cropinsectseverities row as plain fields and writes it with INSERT OR REPLACE, so the
 * same call inserts a new ID or overwrites the existing row that has that primary key. FastInsert
 * builds a fresh command on a supplied connection for each call. FastInsert2 keeps a single
 * prepared command in the wrapper's Cmd1 and, when asked to reuse it, only rebinds the values,
 * which suits many inserts in a row. CompareTo looks only at table names, so sorting a mixed list
 * puts rows of the same table next to each other.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using NLog;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
  public class CropInsectSeverity_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
  {
    public Guid CropInsectSeverityID = Guid.Empty;
    public Guid CropInsectID = Guid.Empty;
    public string Severity = "";
    /// <summary>
    /// New rows default to the current UTC tick count, so a severity made later sorts after earlier
    /// ones unless a sort order is set.
    /// </summary>
    public long SortOrder = DateTime.UtcNow.Ticks;
    public bool Obsolete;
    public bool Deleted;
    private string _TableName = "cropinsectseverities";

    public Guid UniqueRowID
    {
      get
      {
        return this.CropInsectSeverityID;
      }
    }

    public string TableName
    {
      get
      {
        return this._TableName;
      }
      set
      {
        this._TableName = value;
      }
    }

    public void FastInsert(SQLiteConnection connection)
    {
      SQLiteCommand sqLiteCommand = connection.CreateCommand();
      // Parameters are bound by name here, so the order of the AddWithValue calls does not matter.
      sqLiteCommand.CommandText = "INSERT OR REPLACE INTO cropinsectseverities (cropinsectseverityid,severity,cropinsectid,deleted,obsolete,sortorder) VALUES (@cropinsectseverityid,@severity,@cropinsectid,@deleted,@obsolete,@sortorder);";
      sqLiteCommand.Parameters.AddWithValue("@cropinsectseverityid", this.CropInsectSeverityID);
      sqLiteCommand.Parameters.AddWithValue("@deleted", this.Deleted ? 1L : 0L);
      sqLiteCommand.Parameters.AddWithValue("@severity", this.Severity);
      sqLiteCommand.Parameters.AddWithValue("@cropinsectid", this.CropInsectID);
      sqLiteCommand.Parameters.AddWithValue("@obsolete", this.Obsolete ? 1L : 0L);
      sqLiteCommand.Parameters.AddWithValue("@sortorder", this.SortOrder);
      sqLiteCommand.ExecuteNonQuery();
    }

    /// <summary>
    /// With ReuseCommand true, Cmd1 must already hold this statement from an earlier call on the
    /// same wrapper. With false, any old Cmd1 is disposed and a new one is built with six empty
    /// parameters.
    /// </summary>
    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {
      CommandWrapperSQLite commandWrapperSqLite = (CommandWrapperSQLite) commandWrapper;
      SQLiteCommand cmd1 = commandWrapperSqLite.Cmd1;
      if (!ReuseCommand)
      {
        if (commandWrapperSqLite.Cmd1 == null)
          commandWrapperSqLite.Cmd1 = commandWrapperSqLite.Connection.CreateCommand();
        else
        {
          commandWrapperSqLite.Cmd1.Dispose();
          commandWrapperSqLite.Cmd1 = commandWrapperSqLite.Connection.CreateCommand();
        }
        cmd1 = commandWrapperSqLite.Cmd1;
        cmd1.Parameters.Clear();
        cmd1.CommandText = "INSERT OR REPLACE INTO cropinsectseverities (cropinsectseverityid,severity,cropinsectid,deleted,obsolete,sortorder) VALUES (@cropinsectseverityid,@severity,@cropinsectid,@deleted,@obsolete,@sortorder);";
        SQLiteParameter sqLiteParameter1 = cmd1.CreateParameter();
        SQLiteParameter sqLiteParameter2 = cmd1.CreateParameter();
        SQLiteParameter sqLiteParameter3 = cmd1.CreateParameter();
        SQLiteParameter sqLiteParameter4 = cmd1.CreateParameter();
        SQLiteParameter sqLiteParameter5 = cmd1.CreateParameter();
        SQLiteParameter sqLiteParameter6 = cmd1.CreateParameter();
        sqLiteParameter1.ParameterName = "@cropinsectseverityid";
        sqLiteParameter2.ParameterName = "@severity";
        sqLiteParameter3.ParameterName = "@cropinsectid";
        sqLiteParameter4.ParameterName = "@deleted";
        sqLiteParameter5.ParameterName = "@obsolete";
        sqLiteParameter6.ParameterName = "@sortorder";
        cmd1.Parameters.Add(sqLiteParameter1);
        cmd1.Parameters.Add(sqLiteParameter2);
        cmd1.Parameters.Add(sqLiteParameter3);
        cmd1.Parameters.Add(sqLiteParameter4);
        cmd1.Parameters.Add(sqLiteParameter5);
        cmd1.Parameters.Add(sqLiteParameter6);
      }
      // Values are bound by position, so indices 0 to 5 must match the order the parameters were
      // added: ID, severity, insect ID, deleted, obsolete, sort order.
      cmd1.Parameters[0].Value = this.CropInsectSeverityID;
      cmd1.Parameters[1].Value = this.Severity;
      cmd1.Parameters[2].Value = this.CropInsectID;
      cmd1.Parameters[3].Value = this.Deleted ? 1L : 0L;
      cmd1.Parameters[4].Value = this.Obsolete ? 1L : 0L;
      cmd1.Parameters[5].Value = this.SortOrder;
      cmd1.ExecuteNonQuery();
    }

    /// <summary>
    /// Two rows from the same table compare as equal whatever their IDs.
    /// </summary>
    public int CompareTo(IBaseRow_FastUpdate baserow2)
    {
      return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
    }
  }
}
