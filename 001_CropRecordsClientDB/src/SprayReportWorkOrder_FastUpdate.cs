using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB;

/// <summary>
/// Row form of a spray report work order used by the bulk sync insert path. It writes straight to
/// the sprayreportworkorders table through a shared command.
/// </summary>
public class SprayReportWorkOrder_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
{
    /// <summary>
    /// so easy to blow sync up, this allows upload this recordsub stream but only take up the space of a delete revision on the server
    /// </summary>
    public bool Deleted;

    public Guid UniqueRowID { get { return SprayReportWorkOrderID; } }

    //base ids
    public Guid SprayReportWorkOrderID = Guid.Empty;
    public Guid SprayReportID = Guid.Empty;
    public Guid FieldWorkOrderID = Guid.Empty;
    /// <summary>
    /// Defaults to the current UTC ticks so each new row sorts after earlier ones without reading
    /// existing sort orders first.
    /// </summary>
    public long SortOrder = DateTime.UtcNow.Ticks; //13,829 rows, checking for matching sort orders isnt optimum. longs have alot more bit space

    /// <summary>
    /// Needed for sorting by tablename
    /// </summary>
    public string TableName { get; set; } = "sprayreportworkorders";

    /// <summary>
    /// This sort is applied right before inserts take place. Insert order matters when there are foreign keys in tables
    /// </summary>
    public int CompareTo(IBaseRow_FastUpdate baserow2)
    {
        // Rows are ordered by table name only, so rows from the same table compare equal and their
        // relative order is not fixed by this comparer.
        return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
    }

    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {
        CommandWrapperSQLite commandWrapperSQLite = ((CommandWrapperSQLite)commandWrapper);
        SQLiteCommand regionCMD = commandWrapperSQLite.Cmd1;

        // When ReuseCommand is true, Cmd1 must already hold this INSERT with its five parameters
        // in this order, because values are set by index below.
        if (!ReuseCommand)
        {
            if (commandWrapperSQLite.Cmd1 == null)
                commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
            else
            {
                // The old command is disposed before a new one is created so that a command
                // prepared for another table is not left open or reused.
                commandWrapperSQLite.Cmd1.Dispose();
                commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
            }
            regionCMD = commandWrapperSQLite.Cmd1;

            regionCMD.Parameters.Clear();
            // INSERT OR REPLACE keyed on sprayreportworkorderid lets a repeated revision overwrite
            // the row instead of failing on the primary key.
            regionCMD.CommandText = "INSERT OR REPLACE INTO sprayreportworkorders (sprayreportworkorderid,sprayreportid,fieldworkorderid,sortorder,deleted) VALUES (@sprayreportworkorderid,@sprayreportid,@fieldworkorderid,@sortorder,@deleted);";
            var id = regionCMD.CreateParameter();
            var idv1 = regionCMD.CreateParameter();
            var idv2 = regionCMD.CreateParameter();
            var sortOrder = regionCMD.CreateParameter();
            var deleted = regionCMD.CreateParameter();
            id.ParameterName = "@sprayreportworkorderid";
            idv1.ParameterName = "@sprayreportid";
            idv2.ParameterName = "@fieldworkorderid";
            sortOrder.ParameterName = "@sortorder";
            deleted.ParameterName = "@deleted";
            regionCMD.Parameters.Add(id);
            regionCMD.Parameters.Add(idv1);
            regionCMD.Parameters.Add(idv2);
            regionCMD.Parameters.Add(sortOrder);
            regionCMD.Parameters.Add(deleted);
        }

        regionCMD.Parameters[0].Value = SprayReportWorkOrderID;
        regionCMD.Parameters[1].Value = SprayReportID;
        regionCMD.Parameters[2].Value = FieldWorkOrderID;
        regionCMD.Parameters[3].Value = SortOrder;
        // Deleted is stored as 0 or 1 to match the INTEGER deleted column that the queries filter
        // on with deleted=0.
        long deletedI = (Deleted ? 1 : 0);
        regionCMD.Parameters[4].Value = deletedI;

        regionCMD.ExecuteNonQuery();
    }
}
