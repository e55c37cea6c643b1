/*
 * Holds one cropvarietyzoneconfigs row as plain fields and writes it with INSERT OR REPLACE
 * through a shared SQLite command, without the load-then-save steps of CropVarietyZoneConfig. The
 * command lives on the wrapper's Cmd1. A call with ReuseCommand false rebuilds it with five
 * parameters, and later calls with ReuseCommand true only change the parameter values. CompareTo
 * orders rows by table name.
 */
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB;

public class CropVarietyZoneConfig_FastUpdate : IBaseRow_FastUpdate
{
    /// <summary>
    /// The key column. A deleted row built by the sync factory carries only this ID; the other IDs
    /// stay Guid.Empty.
    /// </summary>
    public Guid CropVarietyZoneConfigID = Guid.Empty;
    public Guid ZoneConfigID = Guid.Empty;
    public Guid CropVarietyID = Guid.Empty;
    public bool Obsolete = false;
    public bool Deleted = false;
    public string TableName { get; set; } = "cropvarietyzoneconfigs";

    /// <summary>
    /// Gets the Unique row id in the database.
    /// </summary>
    public Guid UniqueRowID
    {
        get
        {
            return this.CropVarietyZoneConfigID;
        }
    }

    /// <summary>
    /// ReuseCommand true requires that Cmd1 was last prepared by a call on this type with
    /// ReuseCommand false, because values are set by position 0 to 4.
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
                // Any previous command is disposed before a new one replaces it on the wrapper.
                commandWrapperSQLite.Cmd1.Dispose();
                commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
            }
            cmd = commandWrapperSQLite.Cmd1;
            cmd.Parameters.Clear();

            // INSERT OR REPLACE lets one statement both add a new row and overwrite a row that
            // conflicts on its key.
            string sql = "INSERT OR REPLACE INTO cropvarietyzoneconfigs" +
            " (cropvarietyzoneconfigid" +
            ",zoneconfigid" +
            ",cropvarietyid" +
            ",obsolete" +
            ",deleted)" +
            " VALUES (@cropvarietyzoneconfigid,@zoneconfigid,@cropvarietyid" +
            ",@obsolete" +
            ",@deleted);";

            cmd.CommandText = sql;

            SQLiteParameter pamcropvarietyzoneconfigid = cmd.CreateParameter();
            SQLiteParameter pamzoneconfigid = cmd.CreateParameter();
            SQLiteParameter pamcropvarietyid = cmd.CreateParameter();
            SQLiteParameter pamobsolete = cmd.CreateParameter();
            SQLiteParameter pamdeleted = cmd.CreateParameter();

            pamcropvarietyzoneconfigid.ParameterName = "@cropvarietyzoneconfigid";
            pamzoneconfigid.ParameterName = "@zoneconfigid";
            pamcropvarietyid.ParameterName = "@cropvarietyid";
            pamobsolete.ParameterName = "@obsolete";
            pamdeleted.ParameterName = "@deleted";

            cmd.Parameters.Add(pamcropvarietyzoneconfigid);
            cmd.Parameters.Add(pamzoneconfigid);
            cmd.Parameters.Add(pamcropvarietyid);
            cmd.Parameters.Add(pamobsolete);
            cmd.Parameters.Add(pamdeleted);
        }

        // Positions follow the order in which the parameters were added above, not their names.
        cmd.Parameters[0].Value = CropVarietyZoneConfigID;
        cmd.Parameters[1].Value = this.ZoneConfigID;
        cmd.Parameters[2].Value = this.CropVarietyID;

        long iObso = Obsolete == true ? 1 : 0;
        cmd.Parameters[3].Value = iObso;

        long iDeleted = Deleted == true ? 1 : 0;
        cmd.Parameters[4].Value = iDeleted;

        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Sorting by table name puts rows of the same table next to each other, e.g. all
    /// cropvarietyzoneconfigs rows before any yppincomeexpenserates rows.
    /// </summary>
    public int CompareTo(IBaseRow_FastUpdate baserow2)
    {
        return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
    }
}
