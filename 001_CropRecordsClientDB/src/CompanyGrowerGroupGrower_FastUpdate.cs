/*
 * Writes one grower group membership row through a command held by the caller's wrapper, without
 * loading the row first or taking the database lock. FastInsert2 either builds a fresh INSERT OR
 * REPLACE command with four parameters or reuses the one already in the wrapper. It then binds
 * this object's values by position and executes the command. CompareTo orders entries by table
 * name, so sorting a list of fast updates keeps each table's entries together.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System.Data.SQLite;

namespace CropRecordsClientDB;

public class CompanyGrowerGroupGrower_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
{
    public Guid CompanyGrowerGroupGrowerID = Guid.Empty;
    public Guid CompanyGrowerGroupID = Guid.Empty;
    public Guid GrowerID = Guid.Empty;
    public Guid UniqueRowID
    {
        get { return CompanyGrowerGroupGrowerID; }
    }
    private string _TableName = "companygrowergroupgrowers";
    public string TableName { get => _TableName; set => _TableName = value; }
    public bool Deleted = false;
    /// <summary>
    /// With ReuseCommand true, Cmd1 must already hold the command built below for this table,
    /// because values are set by position; if Cmd1 is null, the call throws.
    /// </summary>
    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand) {
        // The cast throws InvalidCastException for any other ICommandWrapper type.
        CommandWrapperSQLite CommandWrapper = (CommandWrapperSQLite)commandWrapper;
        SQLiteCommand? cmdInsert = CommandWrapper.Cmd1; // Store existing cmd if you want to reuse it.

        if (!ReuseCommand) {
            if (CommandWrapper.Cmd1 is null) {
                CommandWrapper.Cmd1 = CommandWrapper.Connection.CreateCommand();
            }
            else {
                // The previous command is disposed and replaced, so a command prepared for another
                // table is not carried over.
                CommandWrapper.Cmd1.Dispose();
                CommandWrapper.Cmd1 = CommandWrapper.Connection.CreateCommand();
            }
            cmdInsert = CommandWrapper.Cmd1;
            cmdInsert.Parameters.Clear();

            // A row that conflicts on a unique key is replaced instead of making the insert fail.
            string CommandText = "INSERT OR REPLACE INTO companygrowergroupgrowers (companygrowergroupgrowerid,deleted,companygrowergroupid,growerid) VALUES (@companygrowergroupgrowerid,@deleted,@companygrowergroupid,@growerid);";
            cmdInsert.CommandText = CommandText;

            SQLiteParameter p1 = cmdInsert.CreateParameter();
            SQLiteParameter p2 = cmdInsert.CreateParameter();
            SQLiteParameter p3 = cmdInsert.CreateParameter();
            SQLiteParameter p4 = cmdInsert.CreateParameter();

            p1.ParameterName = "@companygrowergroupgrowerid";
            p2.ParameterName = "@deleted";
            p3.ParameterName = "@companygrowergroupid";
            p4.ParameterName = "@growerid";

            cmdInsert.Parameters.Add(p1);
            cmdInsert.Parameters.Add(p2);
            cmdInsert.Parameters.Add(p3);
            cmdInsert.Parameters.Add(p4);
        }
        // Indexes 0 to 3 follow the Add order above: row ID, deleted, group ID, grower ID.
        cmdInsert.Parameters[0].Value = CompanyGrowerGroupGrowerID;
        long deleted = Deleted ? 1 : 0;
        cmdInsert.Parameters[1].Value = deleted;
        cmdInsert.Parameters[2].Value = CompanyGrowerGroupID;
        cmdInsert.Parameters[3].Value = GrowerID;
        cmdInsert.ExecuteNonQuery();
    }
    public int CompareTo(IBaseRow_FastUpdate? baserow2) {
        // Compares by table name only, so entries for the same table compare equal; baserow2 must
        // not be null.
        return StringLogicalComparer.Compare(TableName, baserow2.TableName);
    }


}
