/*
 * Carries one generalfarmreportfiles row as plain fields and writes it with INSERT OR REPLACE
 * through the command held by a CommandWrapperSQLite, so many rows can share one prepared command.
 * CompareTo orders such rows by table name.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class GeneralFarmReportFile_FastUpdate : IBaseRow_FastUpdate
    {
        // added by code gen
        public System.Guid UniqueRowID { get { return GeneralFarmReportFileID; } }
        public string TableName { get; set; } = "generalfarmreportfiles";
        public Guid GeneralFarmReportFileID = System.Guid.Empty;
        public Guid GeneralFarmReportID = System.Guid.Empty;
		public Guid FileReferenceID = System.Guid.Empty;
		public bool Deleted;
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {

            // The wrapper must be a CommandWrapperSQLite; any other ICommandWrapper throws
            // InvalidCastException.
            var cw = (CommandWrapperSQLite)commandWrapper;
            var cmd = cw.Cmd1;
            // With ReuseCommand false the command is rebuilt from scratch. With true, Cmd1 must
            // already hold this table's statement from an earlier call on the same wrapper,
            // because values are then set by position only.
            if (!ReuseCommand)
            {
                if (cw.Cmd1 == null)
                {
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                else
                {
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                cmd = cw.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE overwrites a row with the same primary key instead of failing.
                var q = "INSERT OR REPLACE INTO generalfarmreportfiles (generalfarmreportfileid,deleted,filereferenceid,generalfarmreportid) VALUES (@generalfarmreportfileid,@deleted,@filereferenceid,@generalfarmreportid);";

                cmd.CommandText = q;

                var param_generalfarmreportfileid = cmd.CreateParameter();
				var param_deleted = cmd.CreateParameter();
				var param_filereferenceid = cmd.CreateParameter();
				var param_generalfarmreportid = cmd.CreateParameter();

                param_generalfarmreportfileid.ParameterName = "@generalfarmreportfileid";
				param_deleted.ParameterName = "@deleted";
				param_filereferenceid.ParameterName = "@filereferenceid";
				param_generalfarmreportid.ParameterName = "@generalfarmreportid";

                cmd.Parameters.Add(param_generalfarmreportfileid);
				cmd.Parameters.Add(param_deleted);
				cmd.Parameters.Add(param_filereferenceid);
				cmd.Parameters.Add(param_generalfarmreportid);
            }


            // Indexes 0 to 3 follow the order in which the parameters were added above: ID,
            // deleted, file reference, report.
            cmd.Parameters[0].Value = GeneralFarmReportFileID;
			// Deleted is written as 0 or 1, matching how GeneralFarmReportFile.Load reads the
			// column.
			long tempDeleted = (Deleted ? 1 : 0);
            cmd.Parameters[1].Value = tempDeleted;
			cmd.Parameters[2].Value = FileReferenceID;
			cmd.Parameters[3].Value = GeneralFarmReportID;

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
