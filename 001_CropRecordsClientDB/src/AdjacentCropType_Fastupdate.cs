/*
 * Writes one adjacent crop type row in a batch, using a prepared command kept in a shared command
 * wrapper. With ReuseCommand false, FastInsert2 disposes any earlier command and builds a new one
 * with an INSERT OR REPLACE and four parameters. With ReuseCommand true, it only sets the
 * parameter values and runs the command, so the previous call on that wrapper must have prepared
 * the same statement. CompareTo orders rows by table name, so a sorted list puts rows of one table
 * next to each other.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System.Data.SQLite;

namespace CropRecordsClientDB;

/// <summary>
/// Holds the column values as public fields, with no database state of its own. Every write goes
/// through the connection held by the command wrapper.
/// </summary>
public class AdjacentCropType_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
{
    public Guid AdjacentCropTypeID = Guid.Empty;
    public string AdjacentCropTypeName = "";
    public long SortOrder = DateTime.UtcNow.Ticks;

    public bool Deleted = false;

    public Guid UniqueRowID { get { return AdjacentCropTypeID; } }

    private string _TableName = "adjacentcroptypes";

    public string TableName { get { return _TableName; } set { _TableName = value; } }

    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {
        CommandWrapperSQLite cmdWrapper = (CommandWrapperSQLite)commandWrapper;
        SQLiteCommand Command = cmdWrapper.Cmd1;
        if (ReuseCommand == false)
        {
            if (cmdWrapper.Cmd1 == null)
            {
                cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
            }
            else
            {
                // The old command is disposed before it is replaced, so each wrapper holds only
                // one live command.
                cmdWrapper.Cmd1.Dispose();
                cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
            }
            Command = cmdWrapper.Cmd1!;
            Command.Parameters.Clear();

            // INSERT OR REPLACE acts as an upsert on the primary key, so no existence check is
            // needed before the write.
            string Query = "INSERT OR REPLACE INTO adjacentcroptypes (adjacentcroptypeid,deleted,adjacentcroptypename,sortorder) " +
            "VALUES (@adjacentcroptypeid,@deleted,@adjacentcroptypename,@sortorder);";

            Command.CommandText = Query;
            SQLiteParameter param1 = Command.CreateParameter();
            SQLiteParameter param2 = Command.CreateParameter();
            SQLiteParameter param3 = Command.CreateParameter();
            SQLiteParameter param4 = Command.CreateParameter();
            param1.ParameterName = "@adjacentcroptypeid";
            param2.ParameterName = "@deleted";
            param3.ParameterName = "@adjacentcroptypename";
            param4.ParameterName = "@sortorder";
            Command.Parameters.Add(param1);
            Command.Parameters.Add(param2);
            Command.Parameters.Add(param3);
            Command.Parameters.Add(param4);
        }

        // Values are set by index, so indexes 0 to 3 must follow the order the parameters were
        // added: ID, deleted, name, sort order.
        Command.Parameters[0].Value = this.AdjacentCropTypeID;
        long tempValue = (this.Deleted == true ? 1 : 0);
        Command.Parameters[1].Value = tempValue;
        Command.Parameters[2].Value = this.AdjacentCropTypeName;
        Command.Parameters[3].Value = this.SortOrder;
        Command.ExecuteNonQuery();
    }
    public int CompareTo(IBaseRow_FastUpdate baserow2)
    {
        return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
    }
}
