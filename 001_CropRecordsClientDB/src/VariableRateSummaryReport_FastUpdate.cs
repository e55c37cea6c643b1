/*
 * Holds one report row's values for a batched write to variableratesummaryreports, and writes them
 * with a single INSERT OR REPLACE. The caller supplies a command wrapper whose Cmd1 is either
 * rebuilt with SQL text and eight parameters or reused as is. This lets a run of rows share one
 * command and only rebind values. Rows compare by table name, so sorting a list of mixed updates
 * groups them by table.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
namespace CropRecordsClientDB
{
    public class VariableRateSummaryReport_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// The batch identifies this row by the report ID.
        /// </summary>
        public System.Guid UniqueRowID { get { return VariableRateSummaryReportID; } }

        /// <summary>
        /// Defaults to the table the SQL below targets. The factories pass it to the revision
        /// record.
        /// </summary>
        public string TableName { get; set; } = "variableratesummaryreports";

        public Guid VariableRateSummaryReportID = System.Guid.Empty;
        public Guid FarmID = System.Guid.Empty;
        public Guid FarmContactID = System.Guid.Empty;
        public string Description = "";
        public string ReportDataVersion = "";
        public string ReportDataJSON = "";
        public bool Deleted;
        /// <summary>
        /// Defaults to the time of construction. The factories overwrite it with the revision's
        /// date marked as UTC.
        /// </summary>
        public DateTime ReportDate = DateTime.UtcNow;

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The wrapper must be a CommandWrapperSQLite; any other ICommandWrapper throws
            // InvalidCastException.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = commandWrapperSQLite.Cmd1;
            // With ReuseCommand true the existing Cmd1 is used unchanged. The first call on a
            // wrapper must therefore pass false, or cmd is null at the first value assignment.
            if (ReuseCommand == false)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                { commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand(); }
                else
                {
                    // The previous command is disposed before being replaced, so the wrapper holds
                    // a single live Cmd1.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                cmd = commandWrapperSQLite.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE lets one statement serve both new and existing rows: SQLite
                // removes a row that conflicts on a unique key and inserts this one.
                var sqlCmd = "INSERT OR REPLACE INTO variableratesummaryreports (variableratesummaryreportid,deleted,farmid,farmcontactid,description,reportdataversion,reportdatajson,reportdate) VALUES (@variableratesummaryreportid,@deleted,@farmid,@farmcontactid,@description,@reportdataversion,@reportdatajson,@reportdate);";
                cmd.CommandText = sqlCmd;

                var p1 = cmd.CreateParameter();
                var p2 = cmd.CreateParameter();
                var p3 = cmd.CreateParameter();
                var p4 = cmd.CreateParameter();
                var p5 = cmd.CreateParameter();
                var p6 = cmd.CreateParameter();
                var p7 = cmd.CreateParameter();
                var p8 = cmd.CreateParameter();

                p1.ParameterName = "@variableratesummaryreportid";
                p2.ParameterName = "@deleted";
                p3.ParameterName = "@farmid";
                p4.ParameterName = "@farmcontactid";
                p5.ParameterName = "@description";
                p6.ParameterName = "@reportdataversion";
                p7.ParameterName = "@reportdatajson";
                p8.ParameterName = "@reportdate";

                // The add order matters because values are bound by index below: 0 is the ID, 1
                // deleted, 2 farm, 3 contact, 4 description, 5 version, 6 JSON and 7 date.
                cmd.Parameters.Add(p1);
                cmd.Parameters.Add(p2);
                cmd.Parameters.Add(p3);
                cmd.Parameters.Add(p4);
                cmd.Parameters.Add(p5);
                cmd.Parameters.Add(p6);
                cmd.Parameters.Add(p7);
                cmd.Parameters.Add(p8);

            }

            //Load params, set once only.

            cmd.Parameters[0].Value = VariableRateSummaryReportID;
            Int64 tempDeleted;
            if (Deleted == false) tempDeleted = 0; else tempDeleted = 1;
            cmd.Parameters[1].Value = tempDeleted;
            cmd.Parameters[2].Value = FarmID;
            cmd.Parameters[3].Value = FarmContactID;
            cmd.Parameters[4].Value = Description;
            cmd.Parameters[5].Value = ReportDataVersion;
            cmd.Parameters[6].Value = ReportDataJSON;
            // The date is stored as ticks, the same encoding VariableRateSummaryReport reads back.
            cmd.Parameters[7].Value = ReportDate.Ticks;
            cmd.ExecuteNonQuery();
        }
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Only table names are compared, so two rows of the same table compare equal whatever
            // their IDs.
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
