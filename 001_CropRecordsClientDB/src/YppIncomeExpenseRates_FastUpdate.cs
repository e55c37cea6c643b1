/*
 * Holds one yppincomeexpenserates row as plain fields and writes it with INSERT OR REPLACE through
 * the shared command on the wrapper's Cmd1. A call with ReuseCommand false disposes any previous
 * command and prepares the ten-parameter statement. Calls with ReuseCommand true only set new
 * values on that prepared command. GUIDs are bound as text and the deleted flag as 1 or 0, and
 * CompareTo orders rows by table name.
 */
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB;

public class YppIncomeExpenseRates_FastUpdate : IBaseRow_FastUpdate
{
    public Guid YppIncomeExpenseRatesId = Guid.Empty;
    public Guid FarmId = Guid.Empty;
    /// <summary>
    /// The schema declares cropyear NOT NULL, as it does farmid and description.
    /// </summary>
    public int CropYear = 0;
    public string Description = string.Empty;
    public string YppIncomeExpenseRatesJson = string.Empty;
    public Guid CreatedByUserId = Guid.Empty;
    public Guid ModifiedByUserId = Guid.Empty;
    /// <summary>
    /// CreatedDate and UpdatedDate are bound as 64-bit integers into the createddate and
    /// updateddate INTEGER columns, which default to 0.
    /// </summary>
    public long CreatedDate = 0;
    public long UpdatedDate = 0;
    public bool Deleted = false;

    public string TableName { get; set; } = "yppincomeexpenserates";

    public Guid UniqueRowID
    {
        get
        {
            return YppIncomeExpenseRatesId;
        }
    }

    /// <summary>
    /// ReuseCommand true requires that Cmd1 was last prepared by a call on this type with
    /// ReuseCommand false, because values are set by position 0 to 9.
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
                commandWrapperSQLite.Cmd1.Dispose();
                commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
            }
            cmd = commandWrapperSQLite.Cmd1;
            cmd.Parameters.Clear();

            // Columns and parameters follow the table defined in
            // YppIncomeExpenseRates_DB.CreateTable. A row with the same yppincomeexpenseratesid,
            // the primary key, is overwritten.
            string sql = $"INSERT OR REPLACE INTO yppincomeexpenserates (yppincomeexpenseratesid,farmid,cropyear,description,yppincomeexpenseratesjson,createdbyuserid,modifiedbyuserid,createddate,updateddate,deleted) VALUES (@yppincomeexpenseratesid,@farmid,@cropyear,@description,@yppincomeexpenseratesjson,@createdbyuserid,@modifiedbyuserid,@createddate,@updateddate,@deleted);";
            cmd.CommandText = sql;

            SQLiteParameter pamyppincomeexpenseratesid = cmd.CreateParameter();
            SQLiteParameter pamfarmid = cmd.CreateParameter();
            SQLiteParameter pamcropyear = cmd.CreateParameter();
            SQLiteParameter pamdescription = cmd.CreateParameter();
            SQLiteParameter pamyppincomeexpenseratesjson = cmd.CreateParameter();
            SQLiteParameter pamcreatedbyuserid = cmd.CreateParameter();
            SQLiteParameter pammodifiedbyuserid = cmd.CreateParameter();
            SQLiteParameter pamcreateddate = cmd.CreateParameter();
            SQLiteParameter pamupdateddate = cmd.CreateParameter();
            SQLiteParameter pamdeleted = cmd.CreateParameter();

            pamyppincomeexpenseratesid.ParameterName = "@yppincomeexpenseratesid";
            pamfarmid.ParameterName = "@farmid";
            pamcropyear.ParameterName = "@cropyear";
            pamdescription.ParameterName = "@description";
            pamyppincomeexpenseratesjson.ParameterName = "@yppincomeexpenseratesjson";
            pamcreatedbyuserid.ParameterName = "@createdbyuserid";
            pammodifiedbyuserid.ParameterName = "@modifiedbyuserid";
            pamcreateddate.ParameterName = "@createddate";
            pamupdateddate.ParameterName = "@updateddate";
            pamdeleted.ParameterName = "@deleted";

            cmd.Parameters.Add(pamyppincomeexpenseratesid);
            cmd.Parameters.Add(pamfarmid);
            cmd.Parameters.Add(pamcropyear);
            cmd.Parameters.Add(pamdescription);
            cmd.Parameters.Add(pamyppincomeexpenseratesjson);
            cmd.Parameters.Add(pamcreatedbyuserid);
            cmd.Parameters.Add(pammodifiedbyuserid);
            cmd.Parameters.Add(pamcreateddate);
            cmd.Parameters.Add(pamupdateddate);
            cmd.Parameters.Add(pamdeleted);
        }

        // GUIDs are bound as their default 36-character hyphenated text rather than as Guid
        // values.
        cmd.Parameters[0].Value = YppIncomeExpenseRatesId.ToString();
        cmd.Parameters[1].Value = FarmId.ToString();
        cmd.Parameters[2].Value = CropYear;
        cmd.Parameters[3].Value = Description;
        // A null JSON string is stored as empty text, the same as the column default.
        cmd.Parameters[4].Value = YppIncomeExpenseRatesJson ?? string.Empty;
        cmd.Parameters[5].Value = CreatedByUserId.ToString();
        cmd.Parameters[6].Value = ModifiedByUserId.ToString();
        cmd.Parameters[7].Value = CreatedDate;
        cmd.Parameters[8].Value = UpdatedDate;
        // true is bound as 1 and false as 0.
        long iDeleted = Deleted == true ? 1 : 0;
        cmd.Parameters[9].Value = iDeleted;

        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Sorting by table name puts rows of the same table next to each other.
    /// </summary>
    public int CompareTo(IBaseRow_FastUpdate baserow2)
    {
        return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
    }
}
