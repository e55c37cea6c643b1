/*
 * Carries one generalfarmreports row as plain fields and writes it with INSERT OR REPLACE through
 * the command held by a CommandWrapperSQLite. The command and its nine parameters are built only
 * when ReuseCommand is false; reused calls just assign new values by position and execute, so a
 * batch of reports can share one prepared statement. The stored forms match what
 * GeneralFarmReport.Load reads: the date as ticks and Deleted as 0 or 1. CompareTo orders rows by
 * table name.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class GeneralFarmReport_FastUpdate : IBaseRow_FastUpdate
    {
        // added by code gen
        public System.Guid UniqueRowID { get { return GeneralFarmReportID; } }
        public string TableName { get; set; } = "generalfarmreports";
        public Guid GeneralFarmReportID = Guid.Empty;
		public Guid FarmID = Guid.Empty;
		public Guid FarmContactID = Guid.Empty;
		public int CropYear;
		public string Description = "";
		public string ReportDataVersion = "";
		public string ReportDataJSON = "";
		public bool Deleted;
		/// <summary>
		/// Defaults to the time the object is created; it is stored as ticks, and Load reads it
		/// back tagged as UTC.
		/// </summary>
		public DateTime ReportDate = DateTime.UtcNow;

		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {

            var cw = (CommandWrapperSQLite)commandWrapper;
            var cmd = cw.Cmd1;
            // Passing true on a wrapper whose Cmd1 was built for another table would bind these
            // values to that table's statement, so the first call of a batch must pass false.
            if (!ReuseCommand)
            {
                if (cw.Cmd1 == null)
                {
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before a new one replaces it in Cmd1.
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                cmd = cw.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE overwrites an existing row with the same generalfarmreportid
                // instead of failing on the key.
                var q = "INSERT OR REPLACE INTO generalfarmreports (generalfarmreportid,deleted,farmid,farmcontactid,cropyear,description,reportdataversion,reportdatajson,reportdate) VALUES (@generalfarmreportid,@deleted,@farmid,@farmcontactid,@cropyear,@description,@reportdataversion,@reportdatajson,@reportdate);";

                cmd.CommandText = q;

                var param_generalfarmreportid = cmd.CreateParameter();
				var param_deleted = cmd.CreateParameter();
				var param_farmid = cmd.CreateParameter();
				var param_farmcontactid = cmd.CreateParameter();
				var param_cropyear = cmd.CreateParameter();
				var param_description = cmd.CreateParameter();
				var param_reportdataversion = cmd.CreateParameter();
				var param_reportdatajson = cmd.CreateParameter();
				var param_reportdate = cmd.CreateParameter();

                param_generalfarmreportid.ParameterName = "@generalfarmreportid";
				param_deleted.ParameterName = "@deleted";
				param_farmid.ParameterName = "@farmid";
				param_farmcontactid.ParameterName = "@farmcontactid";
				param_cropyear.ParameterName = "@cropyear";
				param_description.ParameterName = "@description";
				param_reportdataversion.ParameterName = "@reportdataversion";
				param_reportdatajson.ParameterName = "@reportdatajson";
				param_reportdate.ParameterName = "@reportdate";

                cmd.Parameters.Add(param_generalfarmreportid);
				cmd.Parameters.Add(param_deleted);
				cmd.Parameters.Add(param_farmid);
				cmd.Parameters.Add(param_farmcontactid);
				cmd.Parameters.Add(param_cropyear);
				cmd.Parameters.Add(param_description);
				cmd.Parameters.Add(param_reportdataversion);
				cmd.Parameters.Add(param_reportdatajson);
				cmd.Parameters.Add(param_reportdate);
            }


            // Indexes 0 to 8 follow the Add order above; moving one Add without changing its index
            // here would store values in the wrong columns.
            cmd.Parameters[0].Value = GeneralFarmReportID;
			long tempDeleted = (Deleted ? 1 : 0);
            cmd.Parameters[1].Value = tempDeleted;
			cmd.Parameters[2].Value = FarmID;
			cmd.Parameters[3].Value = FarmContactID;
			cmd.Parameters[4].Value = CropYear;
			cmd.Parameters[5].Value = Description;
			cmd.Parameters[6].Value = ReportDataVersion;
			cmd.Parameters[7].Value = ReportDataJSON;
			// Example: a date one second after DateTime.MinValue is stored as 10000000 ticks.
			cmd.Parameters[8].Value = ReportDate.Ticks;

            cmd.ExecuteNonQuery();
        }
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Compares only the table names, using a logical string comparison, so any two rows of
            // this class compare equal.
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
