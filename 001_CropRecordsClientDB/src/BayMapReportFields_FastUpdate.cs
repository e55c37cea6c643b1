/*
 * Holds one baymapreportfields row in public fields and writes it to SQLite through a shared
 * command wrapper. FastInsert2 prepares a parameterized INSERT OR REPLACE on the wrapper's Cmd1
 * when asked not to reuse it, then binds the four values by position and executes. Passing true on
 * later calls lets a batch of these rows share one prepared command. CompareTo orders rows by
 * table name, so a sorted mixed list keeps this table's rows together.
 */
using System;
using CropRecordsPCL.Models;
using System.Data.SqlTypes;
using System.Data.SQLite;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB;

public class BayMapReportFields_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
{
    public Guid BayMapReportFieldID = Guid.Empty;
    public Guid BayMapID = Guid.Empty;
    public Guid BayMapReportID = Guid.Empty;
    public bool Deleted = false;
    /// <summary>
    /// Compared in CompareTo and handed to the matching revision record; the INSERT text names
    /// baymapreportfields directly.
    /// </summary>
    private string _TableName = "baymapreportfields";

    public Guid UniqueRowID { get { return BayMapReportFieldID; } }

    public string TableName { get { return _TableName; } set { _TableName = value; } }

    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {
        CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
        SQLiteCommand command = commandWrapperSQLite.Cmd1;
        // With ReuseCommand true, Cmd1 is used unchanged and must already hold this statement and
        // its four parameters, in the order that the positional assignments below expect.
        if (ReuseCommand == false)
        {
            if (commandWrapperSQLite.Cmd1 == null)
            {
                commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
            }
            else
            {
                // The previous command is disposed before a new one is created on the same
                // connection.
                commandWrapperSQLite.Cmd1.Dispose();
                commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
            }
            command = commandWrapperSQLite.Cmd1;
            command.Parameters.Clear();
            string sql = $"INSERT OR REPLACE INTO baymapreportfields (baymapreportfieldid,baymapreportid,baymapid,deleted) VALUES (@baymapreportfieldid,@baymapreportid,@baymapid,@deleted);";
            command.CommandText = sql;
            SQLiteParameter commandwrapperParameter_0 = command.CreateParameter();
            SQLiteParameter commandwrapperParameter_1 = command.CreateParameter();
            SQLiteParameter commandwrapperParameter_2 = command.CreateParameter();
            SQLiteParameter commandwrapperParameter_3 = command.CreateParameter();
            commandwrapperParameter_0.ParameterName = "@baymapreportfieldid";
            commandwrapperParameter_1.ParameterName = "@baymapreportid";
            commandwrapperParameter_2.ParameterName = "@baymapid";
            commandwrapperParameter_3.ParameterName = "@deleted";
            // The order of adding sets positions 0 to 3, which the value assignments below rely
            // on.
            command.Parameters.Add(commandwrapperParameter_0);
            command.Parameters.Add(commandwrapperParameter_1);
            command.Parameters.Add(commandwrapperParameter_2);
            command.Parameters.Add(commandwrapperParameter_3);
        }

        command.Parameters[0].Value = this.BayMapReportFieldID;
        command.Parameters[1].Value = this.BayMapReportID;
        command.Parameters[2].Value = this.BayMapID;
        // The flag is stored as the integer 0 or 1, matching how BayMapReportField reads the
        // column.
        long l_deleted = (Deleted ? 1 : 0);
        command.Parameters[3].Value = l_deleted;
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Only table names are compared, using a logical string order, so rows of the same table
    /// compare as equal.
    /// </summary>
    public int CompareTo(IBaseRow_FastUpdate? baserow2)
    {
        return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
    }
}
