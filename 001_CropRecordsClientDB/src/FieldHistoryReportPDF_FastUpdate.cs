/*
 * Writes one fieldhistoryreportpdfs row directly through a shared SQLite command wrapper, so many
 * rows can go through one connection. When ReuseCommand is false, FastInsert2 builds a new INSERT
 * OR REPLACE command with seven parameters on the wrapper's Cmd1; otherwise it reuses the command
 * already there. It then assigns the values by position and runs the command. CompareTo sorts rows
 * by table name only.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	public class FieldHistoryReportPDF_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
	{
		/// <summary>
		/// Written as 0 or 1 into the deleted column.
		/// </summary>
		public bool Deleted = false;

		public string TableName { get; set; } = "fieldhistoryreportpdfs";
		public Guid UniqueRowID
		{
			get { return FieldHistoryReportPDFID; }
		}
		public Guid FieldHistoryReportPDFID = Guid.Empty;
		public Guid FieldHistoryReportID = Guid.Empty;
		/// <summary>
		/// Only its Ticks are written, so the DateTimeKind of this value is not kept in the table.
		/// </summary>
		public DateTime ReportDate = DateTime.Now;
		public Guid FileReferenceID = Guid.Empty;
		public Guid FarmContactID = Guid.Empty;
		public Guid FarmID = Guid.Empty;

		public FieldHistoryReportPDF_FastUpdate()
		{
		}


		/// <summary>
		/// With ReuseCommand true, Cmd1 must already hold the seven-parameter command built by an
		/// earlier call on this class. Values are set by index, so any other command would receive
		/// them in the wrong places.
		/// </summary>
		public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
			var command = commandWrapperSQLite.Cmd1;

			if (ReuseCommand == false)
			{
				if (commandWrapperSQLite.Cmd1 == null)
				{
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				else
				{
					// The old command is disposed before its replacement is stored, so the wrapper
					// holds one prepared command at a time.
					commandWrapperSQLite.Cmd1.Dispose();
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				command = commandWrapperSQLite.Cmd1;
				command.Parameters.Clear();

				// OR REPLACE overwrites a row that conflicts on a unique key instead of failing,
				// so the same call handles new and changed rows.
				string SQliteCommand = "INSERT OR REPLACE INTO fieldhistoryreportpdfs (fieldhistoryreportpdfid,deleted,fieldhistoryreportid,reportdate,filereferenceid,farmcontactid,farmid) " +
					" VALUES (@fieldhistoryreportpdfid,@deleted,@fieldhistoryreportid,@reportdate,@filereferenceid,@farmcontactid,@farmid);";
				command.CommandText = SQliteCommand;


				var p1 = command.CreateParameter();
				var p2 = command.CreateParameter();
				var p3 = command.CreateParameter();
				var p4 = command.CreateParameter();
				var p5 = command.CreateParameter();
				var p6 = command.CreateParameter();
				var p7 = command.CreateParameter();
				p1.ParameterName = "@fieldhistoryreportpdfid";
				p2.ParameterName = "@deleted";
				p3.ParameterName = "@fieldhistoryreportid";
				p4.ParameterName = "@reportdate";
				p5.ParameterName = "@filereferenceid";
				p6.ParameterName = "@farmcontactid";
				p7.ParameterName = "@farmid";

				command.Parameters.Add(p1);
				command.Parameters.Add(p2);
				command.Parameters.Add(p3);
				command.Parameters.Add(p4);
				command.Parameters.Add(p5);
				command.Parameters.Add(p6);
				command.Parameters.Add(p7);
			}

			// Indices 0 to 6 follow the order in which p1 to p7 were added. Adding a column means
			// adding a parameter and its index at the same position.
			command.Parameters[0].Value = FieldHistoryReportPDFID;
			{
				long longDeleted;
				longDeleted = (Deleted == false) ? 0 : 1;
				command.Parameters[1].Value = longDeleted;
			}
			{
				command.Parameters[2].Value = FieldHistoryReportID;
			}
			{
				// The date is stored as a tick count, the same form FieldHistoryReportPDF reads
				// and writes.
				command.Parameters[3].Value = ReportDate.Ticks;
			}
			{
				command.Parameters[4].Value = FileReferenceID;
			}
			{
				command.Parameters[5].Value = FarmContactID;
			}
			{
				command.Parameters[6].Value = FarmID;
			}

			//update sqlite
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Rows of one table compare equal, so a sorted batch keeps them together.
		/// </summary>
		public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
		{
			return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}
}
