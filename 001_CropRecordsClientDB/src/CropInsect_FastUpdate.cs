/*
 * Holds one cropinsects row as plain fields and writes it with INSERT OR REPLACE, which inserts a
 * new ID or overwrites the row that has the same key. FastInsert creates a command for each call.
 * FastInsert2 keeps a prepared command in the wrapper's Cmd1 and, when reused, only rebinds the
 * values. Comparison uses only the table name, which groups rows of the same table when a list is
 * sorted.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
  public class CropInsect_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
  {
    public Guid CropInsectID = Guid.Empty;
    public string InsectName = "";
    public bool Obsolete;
    public Guid CropID = Guid.Empty;
    public bool Deleted;
    private string _TableName = "cropinsects";

    public Guid UniqueRowID
    {
      get
      {
        return this.CropInsectID;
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

    /// <summary>
    /// Parameters are added by name, so their order here does not matter.
    /// </summary>
    public void FastInsert(SQLiteConnection connection)
    {
      SQLiteCommand sqLiteCommand = connection.CreateCommand();
      sqLiteCommand.CommandText = "INSERT OR REPLACE INTO cropinsects (cropinsectid,insectname,cropid,obsolete,deleted) VALUES (@cropinsectid,@insectname,@cropid,@obsolete,@deleted);";
      sqLiteCommand.Parameters.AddWithValue("@cropinsectid", this.CropInsectID);
      sqLiteCommand.Parameters.AddWithValue("@deleted", this.Deleted ? 1L : 0L);
      sqLiteCommand.Parameters.AddWithValue("@obsolete", this.Obsolete ? 1L : 0L);
      sqLiteCommand.Parameters.AddWithValue("@insectname", this.InsectName);
      sqLiteCommand.Parameters.AddWithValue("@cropid", this.CropID);
      sqLiteCommand.ExecuteNonQuery();
    }

    /// <summary>
    /// With ReuseCommand true, Cmd1 must already be prepared with this statement; with false, a new
    /// command with five parameters replaces any old one.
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
        cmd1.CommandText = "INSERT OR REPLACE INTO cropinsects (cropinsectid,insectname,cropid,obsolete,deleted) VALUES (@cropinsectid,@insectname,@cropid,@obsolete,@deleted);";
        SQLiteParameter sqLiteParameter1 = cmd1.CreateParameter();
        SQLiteParameter sqLiteParameter2 = cmd1.CreateParameter();
        SQLiteParameter sqLiteParameter3 = cmd1.CreateParameter();
        SQLiteParameter sqLiteParameter4 = cmd1.CreateParameter();
        SQLiteParameter sqLiteParameter5 = cmd1.CreateParameter();
        sqLiteParameter1.ParameterName = "@cropinsectid";
        sqLiteParameter2.ParameterName = "@insectname";
        sqLiteParameter3.ParameterName = "@cropid";
        sqLiteParameter4.ParameterName = "@obsolete";
        sqLiteParameter5.ParameterName = "@deleted";
        cmd1.Parameters.Add(sqLiteParameter1);
        cmd1.Parameters.Add(sqLiteParameter2);
        cmd1.Parameters.Add(sqLiteParameter3);
        cmd1.Parameters.Add(sqLiteParameter4);
        cmd1.Parameters.Add(sqLiteParameter5);
      }
      // The indices follow the order of the Add calls above: ID, name, crop ID, obsolete, deleted.
      // Obsolete comes before deleted here, unlike the severity version of this method.
      cmd1.Parameters[0].Value = this.CropInsectID;
      cmd1.Parameters[1].Value = this.InsectName;
      cmd1.Parameters[2].Value = this.CropID;
      cmd1.Parameters[3].Value = this.Obsolete ? 1L : 0L;
      cmd1.Parameters[4].Value = this.Deleted ? 1L : 0L;
      cmd1.ExecuteNonQuery();
    }

    /// <summary>
    /// Rows from the same table compare as equal.
    /// </summary>
    public int CompareTo(IBaseRow_FastUpdate baserow2)
    {
      return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
    }
  }
}
