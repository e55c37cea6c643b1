/*
 * Carries the four yppreports columns of one report for batch writes and writes them with an
 * INSERT OR REPLACE on a command kept on a shared CommandWrapperSQLite. A call with ReuseCommand
 * false builds that command and its parameters. A call with ReuseCommand true only sets the values
 * and executes. CompareTo orders rows by table name.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using static System.Runtime.InteropServices.JavaScript.JSType;  //-V3190 Needed for WASM
using DataTable = System.Data.DataTable;  //-V3190 Needed for WASM

namespace CropRecordsClientDB
{
	/// <summary>
	/// Subset of the full YPPReport used for FastUpdates
	/// </summary> 
	public class YPPReport_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
	{
		public string TableName { get; set; } = "yppreports";
		public bool Deleted = false;
		public Guid YPPReportID = Guid.Empty;
		public Guid CropPlantingID = Guid.Empty;
		public string ReportStatus = string.Empty;
		public Guid UniqueRowID
		{
			get { return YPPReportID; }
		}

		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			var wrapper = (CommandWrapperSQLite)commandWrapper;
			var command = wrapper.Cmd1;  //-V3080 Communication class needed for insert speed optimization
			// Rebuilding disposes any earlier Cmd1 and creates a new one on the wrapper's
			// connection, with four parameters added in column order.
			if (!ReuseCommand)
			{
				if (wrapper.Cmd1 is null)
				{
					wrapper.Cmd1 = wrapper.Connection.CreateCommand();
				}
				else
				{
					wrapper.Cmd1.Dispose();
					wrapper.Cmd1 = wrapper.Connection.CreateCommand();
				}
				command = wrapper.Cmd1; //-V3080 Communication class needed for insert speed optimization

				command.Parameters.Clear();

				// INSERT OR REPLACE lets one statement both add a row and overwrite a row that
				// conflicts on a unique key, so no existence check is needed.
				string sql = "INSERT OR REPLACE INTO yppreports (yppreportid,cropplantingid,reportstatus,deleted) " +
					"VALUES (@yppreportid,@cropplantingid,@reportstatus,@deleted);";

				command.CommandText = sql;

				var paramyppreportid = command.CreateParameter();
				paramyppreportid.ParameterName = "@yppreportid";
				var paramcropplantingid = command.CreateParameter();
				paramcropplantingid.ParameterName = "@cropplantingid";
				var paramreportstatus = command.CreateParameter();
				paramreportstatus.ParameterName = "@reportstatus";
				var paramdeleted = command.CreateParameter();
				paramdeleted.ParameterName = "@deleted";

				command.Parameters.Add(paramyppreportid);
				command.Parameters.Add(paramcropplantingid);
				command.Parameters.Add(paramreportstatus);
				command.Parameters.Add(paramdeleted);
			}


			// Values are set by position, matching the order the parameters were added. With
			// ReuseCommand true, Cmd1 must already hold this statement, or the values land in
			// another command's parameters.
			command.Parameters[0].Value = this.YPPReportID;
			command.Parameters[1].Value = this.CropPlantingID;
			command.Parameters[2].Value = this.ReportStatus;
			long lDeleted = this.Deleted ? 1u : 0u;
			command.Parameters[3].Value = lDeleted;
			command.ExecuteNonQuery();
		}

		/// <param name="baserow2"></param>
		/// <returns></returns>
		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			// Compares only table names with a logical string comparison, so sorting a mixed list
			// puts rows of the same table next to each other.
			return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
		}
	} //End of class
}
