/*
 * Writes one adjacent crop report row as part of a batch, through a command held in a
 * CommandWrapperSQLite. FastInsert2 either builds a fresh INSERT OR REPLACE command with nine
 * parameters or reuses the command already in the wrapper. It then fills the parameter values by
 * position and executes. CompareTo orders rows by table name only.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class AdjacentCropReport_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid UniqueRowID
        {
            get { return this.AdjacentCropReportID; }
        }
        public string TableName { get; set; } = "adjacentcropreports";
        /// <summary>
        /// Column values live in public fields, which FastInsert2 reads at the time of the call.
        /// </summary>
        public Guid AdjacentCropReportID = System.Guid.Empty;
        public Guid FarmID = System.Guid.Empty;
        public Guid FarmContactID = System.Guid.Empty;
        public int CropYear;
        public string CropFilter = "";
        public string ReportDataVersion = "";
        public string ReportDataJSON = "";
        /// <summary>
        /// Defaults to the UTC time at construction and is written as ticks.
        /// </summary>
        public DateTime ReportDate = System.DateTime.UtcNow;
        public bool Deleted;


        /// <summary>
        /// With ReuseCommand = true nothing is built, and values are set by index on wrapper.Cmd1.
        /// Cmd1 must therefore already hold this table's statement with its parameters in this
        /// order. Pass false for the first row, or after a row of another table has used the
        /// wrapper.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand) {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand command = wrapper.Cmd1;
            if(!ReuseCommand)
            {
                // Any previous Cmd1 is disposed and replaced by a new command on the wrapper's
                // connection.
                if(wrapper.Cmd1 == null) { wrapper.Cmd1 = wrapper.Connection.CreateCommand(); }
                else {wrapper.Cmd1.Dispose(); wrapper.Cmd1 = wrapper.Connection.CreateCommand();}

                command = wrapper.Cmd1;
                command.Parameters.Clear();

                // INSERT OR REPLACE makes the write an upsert: if an existing row clashes on a
                // unique key, SQLite removes it and inserts this one.
                var Text = "INSERT OR REPLACE INTO adjacentcropreports (adjacentcropreportid,deleted,farmid,farmcontactid,cropyear,cropfilter,reportdataversion,reportdatajson,reportdate) VALUES (@adjacentcropreportid,@deleted,@farmid,@farmcontactid,@cropyear,@cropfilter,@reportdataversion,@reportdatajson,@reportdate);";
                command.CommandText = Text;

                var param1  = command.CreateParameter();
                var param2  = command.CreateParameter();
                var param3  = command.CreateParameter();
                var param4  = command.CreateParameter();
                var param5  = command.CreateParameter();
                var param6  = command.CreateParameter();
                var param7  = command.CreateParameter();
                var param8  = command.CreateParameter();
                var param9  = command.CreateParameter();

                param1.ParameterName = "@adjacentcropreportid";
                param2.ParameterName = "@deleted";
                param3.ParameterName = "@farmid";
                param4.ParameterName = "@farmcontactid";
                param5.ParameterName = "@cropyear";
                param6.ParameterName = "@cropfilter";
                param7.ParameterName = "@reportdataversion";
                param8.ParameterName = "@reportdatajson";
                param9.ParameterName = "@reportdate";

                command.Parameters.Add(param1);
                command.Parameters.Add(param2);
                command.Parameters.Add(param3);
                command.Parameters.Add(param4);
                command.Parameters.Add(param5);
                command.Parameters.Add(param6);
                command.Parameters.Add(param7);
                command.Parameters.Add(param8);
                command.Parameters.Add(param9);
            }

            // Indexes follow the Add order above (0 is the ID, 1 is deleted, 8 is the report
            // date), not the column order in the SQL text.
            command.Parameters[0].Value = AdjacentCropReportID;
            // Deleted is written as 1 or 0.
            long Deleted0 = Deleted ? 1:0;
            command.Parameters[1].Value = Deleted0;
            command.Parameters[2].Value = FarmID;
            command.Parameters[3].Value = FarmContactID;
            command.Parameters[4].Value = CropYear;
            command.Parameters[5].Value = CropFilter;
            command.Parameters[6].Value = ReportDataVersion;
            command.Parameters[7].Value = ReportDataJSON;
            command.Parameters[8].Value = ReportDate.Ticks;

            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares only TableName with StringLogicalComparer, so rows of different tables sort
        /// apart and two rows of the same table compare as equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate? baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
