/*
 * Writes one field scouting report row from plain public fields, using a command held by a
 * caller-supplied SQLite command wrapper so that a batch of rows can share one prepared command. A
 * call with ReuseCommand false builds the command and its six parameters on Cmd1. Later calls with
 * ReuseCommand true only set new values and execute. CompareTo orders rows by table name alone.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;


namespace CropRecordsClientDB
{
    public class FieldScoutingReport_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// Written as 1 or 0 in the deleted column.
        /// </summary>
        public bool Deleted;
        public string TableName { get; set; } = "fieldscoutingreports";
        public Guid UniqueRowID { get { return FieldScoutingReportID; } }

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The wrapper must be a CommandWrapperSQLite; any other type makes this cast throw
            // InvalidCastException.
            CommandWrapperSQLite sqlCommandWrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd;
            if (ReuseCommand == false)
            {
                if (sqlCommandWrapper.Cmd1 == null)
                {
                    sqlCommandWrapper.Cmd1 = sqlCommandWrapper.Connection.CreateCommand();
                }
                else
                {
                    // Any previous command is disposed and replaced, so its text and parameters
                    // are not carried over.
                    sqlCommandWrapper.Cmd1.Dispose();
                    sqlCommandWrapper.Cmd1 = sqlCommandWrapper.Connection.CreateCommand();
                }
                cmd = sqlCommandWrapper.Cmd1;
                cmd.Parameters.Clear();
                // INSERT OR REPLACE lets one statement create a row or overwrite the row whose
                // unique key conflicts, with no existence check first.
                string sql = "INSERT OR REPLACE INTO fieldscoutingreports (fieldscoutingreportid,deleted,farmid,createdbyfarmcontactid,description,reportdate) " +
                     "VALUES (@fieldscoutingreportid,@deleted,@farmid,@createdbyfarmcontactid,@description,@reportdate);";
                cmd.CommandText = sql;
                SQLiteParameter p1 = cmd.CreateParameter();
                SQLiteParameter p2 = cmd.CreateParameter();
                SQLiteParameter P3 = cmd.CreateParameter();
                SQLiteParameter P4 = cmd.CreateParameter();
                SQLiteParameter P5 = cmd.CreateParameter();
                SQLiteParameter P6 = cmd.CreateParameter();

                p1.ParameterName = "@fieldscoutingreportid";
                p2.ParameterName = "@deleted";
                P3.ParameterName = "@farmid";
                P4.ParameterName = "@createdbyfarmcontactid";
                P5.ParameterName = "@description";
                P6.ParameterName = "@reportdate";


                // Values are set by position below, so this add order fixes the mapping: index 0
                // is the report ID, and so on through index 5 for the report date.
                cmd.Parameters.Add(p1);
                cmd.Parameters.Add(p2);
                cmd.Parameters.Add(P3);
                cmd.Parameters.Add(P4);
                cmd.Parameters.Add(P5);
                cmd.Parameters.Add(P6);
            }
            else
            {
                // Relies on an earlier call with ReuseCommand false having built Cmd1 on this
                // wrapper; if Cmd1 is still null, the parameter access below throws
                // NullReferenceException.
                cmd = sqlCommandWrapper.Cmd1;
            }
            cmd.Parameters[0].Value = FieldScoutingReportID;
            long l;
            if (Deleted == true) l = 1; else l = 0;
            cmd.Parameters[1].Value = l;
            cmd.Parameters[2].Value = FarmID;
            cmd.Parameters[3].Value = CreatedByFarmContactID;
            cmd.Parameters[4].Value = Description;
            // The ticks of ReportDate are stored as they stand, with no time-zone conversion in
            // this method.
            cmd.Parameters[5].Value = ReportDate.Ticks;
            cmd.ExecuteNonQuery();
        }

        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Two rows with the same TableName compare as 0, whatever their IDs.
            return (StringLogicalComparer.Compare(TableName, baserow2.TableName));
        }

        public Guid FieldScoutingReportID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public Guid CreatedByFarmContactID = Guid.Empty;
        public string Description = "";
        public DateTime ReportDate = DateTime.Now;

    }
}
