/*
 * Holds one tissue test report as plain fields and writes it with a single INSERT OR REPLACE, for
 * batch use through IBaseRow_FastUpdate. The SQLite command lives on the shared
 * CommandWrapperSQLite as Cmd1. A batch can therefore build the command once and then change only
 * the parameter values for each following row. CompareTo orders such rows by table name.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

using System.Data.SQLite;

namespace CropRecordsClientDB;

public class TissueTestReport_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate> {
    public Guid TissueTestReportID = Guid.Empty;
    public Guid FarmID = Guid.Empty;
    public Guid FarmContactID = Guid.Empty;
    public string Description = "";
    public string ReportDataVersion = "";
    public string ReportDataJSON = "";
    public DateTime ReportDate = DateTime.UtcNow;
    public bool Deleted;

    /// <summary>
    /// Rows are identified by the report ID.
    /// </summary>
    public Guid UniqueRowID => TissueTestReportID;

    private string _TableName = "tissuetestreports";
    /// <summary>
    /// The SQL below names the table directly, so TableName does not decide which table is written
    /// to.
    /// </summary>
    public string TableName { get => _TableName; set => _TableName = value; }

    /// <summary>
    /// Passing ReuseCommand true assumes an earlier call already built Cmd1 with this statement and
    /// parameter order, and only the values are replaced. The cast throws if the wrapper is not a
    /// CommandWrapperSQLite.
    /// </summary>
    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {
        CommandWrapperSQLite cws = (CommandWrapperSQLite)commandWrapper;
        SQLiteCommand cmd = cws.Cmd1;
        if (ReuseCommand == false)
        {
            if (cws.Cmd1 == null) cws.Cmd1 = cws.Connection.CreateCommand();
            else
            {
                // Any existing Cmd1 is disposed and replaced, so a command left by another row
                // type is not run with this SQL.
                cws.Cmd1.Dispose();
                cws.Cmd1 = cws.Connection.CreateCommand();
            }


            cmd = cws.Cmd1;

            cmd.Parameters.Clear();

            // If the table enforces a unique key on the ID, replaying the same report replaces the
            // existing row instead of failing.
            string sqlInsert = "INSERT OR REPLACE INTO tissuetestreports " + @"
                            (tissuetestreportid,deleted,farmid,farmcontactid,description,
                            reportdataversion,reportdatajson,reportdate)
                            VALUES
                            (@tissuetestreportid,@deleted,@farmid,@farmcontactid,@description,
                            @reportdataversion,@reportdatajson,@reportdate);";

            cmd.CommandText = sqlInsert;


            SQLiteParameter param1 = cmd.CreateParameter();
            SQLiteParameter param2 = cmd.CreateParameter();
            SQLiteParameter param3 = cmd.CreateParameter();
            SQLiteParameter param4 = cmd.CreateParameter();
            SQLiteParameter param5 = cmd.CreateParameter();
            SQLiteParameter param6 = cmd.CreateParameter();
            SQLiteParameter param7 = cmd.CreateParameter();
            SQLiteParameter param8 = cmd.CreateParameter();

            param1.ParameterName = "@tissuetestreportid";
            param2.ParameterName = "@deleted";
            param3.ParameterName = "@farmid";
            param4.ParameterName = "@farmcontactid";
            param5.ParameterName = "@description";
            param6.ParameterName = "@reportdataversion";
            param7.ParameterName = "@reportdatajson";
            param8.ParameterName = "@reportdate";

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);
            cmd.Parameters.Add(param4);
            cmd.Parameters.Add(param5);
            cmd.Parameters.Add(param6);
            cmd.Parameters.Add(param7);
            cmd.Parameters.Add(param8);

        }

        // Values are set by position, so these indexes must follow the order the parameters were
        // added: ID, deleted, farm, contact, description, version, JSON, date.
        cmd.Parameters[0].Value = TissueTestReportID;

        long DeletedValue = Deleted == false ? 0 : 1;
        cmd.Parameters[1].Value = DeletedValue;
        cmd.Parameters[2].Value = FarmID;
        cmd.Parameters[3].Value = FarmContactID;
        cmd.Parameters[4].Value = Description;
        cmd.Parameters[5].Value = ReportDataVersion;
        cmd.Parameters[6].Value = ReportDataJSON;
        cmd.Parameters[7].Value = ReportDate.Ticks;

        cmd.ExecuteNonQuery();

    }

    /// <summary>
    /// Orders by TableName alone through StringLogicalComparer; the row's own fields play no part.
    /// </summary>
    public int CompareTo(IBaseRow_FastUpdate baserow2)
    {
        return StringLogicalComparer.Compare(TableName, baserow2.TableName);
    }

}
