/*
 * Writes one fieldhistoryreportfiles row straight to SQLite through a shared command wrapper, so
 * many rows can go through one connection. FastInsert2 either builds a new INSERT OR REPLACE
 * command on the wrapper's Cmd1 or reuses the one already there. It then fills the parameters by
 * position and runs the command. CompareTo orders rows by table name only.
 */
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
	public class FieldHistoryReportFile_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
	{
		/// <summary>
		/// Written as 0 or 1 into the deleted column.
		/// </summary>
		public bool Deleted = false;

		public string TableName { get; set; } = "fieldhistoryreportfiles";
		public Guid UniqueRowID
		{
			get { return FieldHistoryReportFileID; }
		}
		public Guid FieldHistoryReportFileID = Guid.Empty;
		public Guid FieldHistoryReportID = Guid.Empty;
		public Guid FileReferenceID = Guid.Empty;

		public FieldHistoryReportFile_FastUpdate()
		{
		}

		/// <summary>
		/// With ReuseCommand true, Cmd1 must already hold the command built by an earlier call on
		/// this class. Values are set by index, so they would otherwise land in another table's
		/// parameters.
		/// </summary>
		public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
			var SQLiteCommand = commandWrapperSQLite.Cmd1;

			if (ReuseCommand == false)
			{
				if (commandWrapperSQLite.Cmd1 == null)
				{
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				else
				{
					// The old command is disposed before a new one replaces it, so the wrapper
					// holds only one prepared command at a time.
					commandWrapperSQLite.Cmd1.Dispose();
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				SQLiteCommand = commandWrapperSQLite.Cmd1;
				SQLiteCommand.Parameters.Clear();


				// OR REPLACE overwrites a row that conflicts on a unique key instead of failing,
				// so one call covers both new and changed rows.
				string SQliteCommand = "INSERT OR REPLACE INTO fieldhistoryreportfiles (fieldhistoryreportfileid,deleted,filereferenceid,fieldhistoryreportid) VALUES (@fieldhistoryreportfileid,@deleted,@filereferenceid,@fieldhistoryreportid);";
				SQLiteCommand.CommandText = SQliteCommand;

				var p1 = SQLiteCommand.CreateParameter();
				var p2 = SQLiteCommand.CreateParameter();
				var p3 = SQLiteCommand.CreateParameter();
				var p4 = SQLiteCommand.CreateParameter();
				p1.ParameterName = "@fieldhistoryreportfileid";
				p2.ParameterName = "@deleted";
				p3.ParameterName = "@filereferenceid";
				p4.ParameterName = "@fieldhistoryreportid";

				SQLiteCommand.Parameters.Add(p1);
				SQLiteCommand.Parameters.Add(p2);
				SQLiteCommand.Parameters.Add(p3);
				SQLiteCommand.Parameters.Add(p4);
			}

			// Indices 0 to 3 follow the order in which p1 to p4 were added, not the column order
			// in the SQL text.
			SQLiteCommand.Parameters[0].Value = FieldHistoryReportFileID;
			{
				long longDeleted;
				longDeleted = (Deleted == false) ? 0 : 1;
				SQLiteCommand.Parameters[1].Value = longDeleted;
			}
			{
				SQLiteCommand.Parameters[2].Value = FileReferenceID;
			}
			{
				SQLiteCommand.Parameters[3].Value = FieldHistoryReportID;
			}

			//update sqlite
			SQLiteCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// Rows of the same table compare equal, so a sort keeps them next to each other.
		/// </summary>
		public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
		{
			return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}
}
