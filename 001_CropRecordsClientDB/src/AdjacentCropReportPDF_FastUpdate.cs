/*
 * Writes one adjacentcropreportpdfs row through the shared SQLite command of a
 * CommandWrapperSQLite, so that a bulk write can prepare the statement once and rebind it per row.
 * FastInsert2 builds the command and its seven parameters when ReuseCommand is false, then binds
 * the public fields by position and executes. CompareTo orders instances by table name.
 */
using System;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
	public class AdjacentCropReportPDF_FastUpdate:IBaseRow_FastUpdate,IComparable<IBaseRow_FastUpdate>
	{
		#region Member Variables
		public Guid UniqueRowID { get { return AdjacentCropReportPDFID; } }
		public string TableName { get; set; } = "adjacentcropreportpdfs";
		//===
		public Guid AdjacentCropReportPDFID = Guid.Empty;
		public Guid AdjacentCropReportID = Guid.Empty;
		public DateTime ReportDate = DateTime.UtcNow;
		public Guid FileReferenceID = Guid.Empty;
		public Guid FarmContactID = Guid.Empty;
		public Guid FarmID = Guid.Empty;
		public bool Deleted = false;
		#endregion
		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			CommandWrapperSQLite  wrapper = (CommandWrapperSQLite)commandWrapper;
			SQLiteCommand cmd = wrapper.Cmd1;

			// With ReuseCommand true nothing is rebuilt, so Cmd1 must still hold this class's
			// statement and seven parameters; a command prepared for another table would receive
			// these values in the wrong slots.
			if (ReuseCommand == false)
			{
				// An existing Cmd1 is disposed before a new command is created on the same
				// connection.
				if (wrapper.Cmd1 == null) { wrapper.Cmd1 = wrapper.Connection.CreateCommand(); }
				else { wrapper.Cmd1.Dispose();wrapper.Cmd1 = wrapper.Connection.CreateCommand(); }
				cmd = wrapper.Cmd1;				
				cmd.Parameters.Clear();

				// INSERT OR REPLACE lets the same row be sent again and overwrite the stored copy
				// instead of failing on a unique-key conflict.
				string strsql = "INSERT OR REPLACE INTO adjacentcropreportpdfs (adjacentcropreportpdfid,deleted,adjacentcropreportid,reportdate,filereferenceid,farmcontactid,farmid) VALUES (@adjacentcropreportpdfid,@deleted,@adjacentcropreportid,@reportdate,@filereferenceid,@farmcontactid,@farmid);";
				cmd.CommandText = strsql;

				var param = cmd.CreateParameter();
				var param2 = cmd.CreateParameter();
				var param3 = cmd.CreateParameter();
				var param4 = cmd.CreateParameter();
				var param5 = cmd.CreateParameter();
				var param6 = cmd.CreateParameter();
				var param7 = cmd.CreateParameter();
				param.ParameterName = "@adjacentcropreportpdfid";
				param2.ParameterName = "@deleted";
				param3.ParameterName = "@adjacentcropreportid";
				param4.ParameterName = "@reportdate";
				param5.ParameterName = "@filereferenceid";
				param6.ParameterName = "@farmcontactid";
				param7.ParameterName = "@farmid";
				cmd.Parameters.Add(param);
				cmd.Parameters.Add(param2);
				cmd.Parameters.Add(param3);
				cmd.Parameters.Add(param4);
				cmd.Parameters.Add(param5);
				cmd.Parameters.Add(param6);
				cmd.Parameters.Add(param7);

			}

			// Indexes 0 to 6 follow the Add order above: id, deleted, report id, date, file
			// reference, farm contact, farm.
			cmd.Parameters[0].Value =AdjacentCropReportPDFID;
			long ldeleted = (Deleted)?1L:0L;
			cmd.Parameters[1].Value = ldeleted;
			cmd.Parameters[2].Value = AdjacentCropReportID;
			// The date is stored as DateTime ticks, the same form AdjacentCropReportPDF reads back
			// as UTC.
			cmd.Parameters[3].Value = ReportDate.Ticks;
			cmd.Parameters[4].Value = FileReferenceID;
			cmd.Parameters[5].Value = FarmContactID;
			cmd.Parameters[6].Value = FarmID;
			cmd.ExecuteNonQuery();
		}
		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			// Orders by table name only, so all rows of one table sort together.
			return StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}
}
