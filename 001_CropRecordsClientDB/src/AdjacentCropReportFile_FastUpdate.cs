/*
 * Writes one adjacentcropreportfiles row through a shared SQLite command held by a
 * CommandWrapperSQLite. This is for bulk writes, where the statement and its parameters can be
 * prepared once and reused across rows. The public fields hold the row values, FastInsert2 binds
 * them by position and executes, and CompareTo orders instances by table name.
 */
using System;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
	public class AdjacentCropReportFile_FastUpdate : IBaseRow_FastUpdate,IComparable<IBaseRow_FastUpdate>
	{
		#region Member Variables
		public Guid UniqueRowID { get { return AdjacentCropReportFileID; } }
		public string TableName { get; set; } = "adjacentcropreportfiles";
		//===
		public Guid AdjacentCropReportFileID = Guid.Empty;
		public Guid AdjacentCropReportID = Guid.Empty;
		public Guid FileReferenceID = Guid.Empty;
		public bool Deleted = false;
		#endregion
		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			CommandWrapperSQLite  wrapper = (CommandWrapperSQLite)commandWrapper;
			SQLiteCommand cmd = wrapper.Cmd1;

			// When ReuseCommand is false, the wrapper's previous command is disposed and replaced,
			// and the statement and its four parameters are built. When it is true, Cmd1 must
			// already hold this statement, since only the values are reset below.
			if (ReuseCommand == false)
			{
				if (wrapper.Cmd1 == null) { wrapper.Cmd1 = wrapper.Connection.CreateCommand(); }
				else { wrapper.Cmd1.Dispose();wrapper.Cmd1 = wrapper.Connection.CreateCommand(); }
				cmd = wrapper.Cmd1;				
				cmd.Parameters.Clear();

				// INSERT OR REPLACE overwrites a row that conflicts on a unique key instead of
				// failing, so sending the same row twice leaves one copy.
				string strsql = "INSERT OR REPLACE INTO adjacentcropreportfiles (adjacentcropreportfileid,deleted,filereferenceid,adjacentcropreportid) VALUES (@adjacentcropreportfileid,@deleted,@filereferenceid,@adjacentcropreportid);";
				cmd.CommandText = strsql;

				var param = cmd.CreateParameter();
				var param2 = cmd.CreateParameter();
				var param3 = cmd.CreateParameter();
				var param4 = cmd.CreateParameter();
				param.ParameterName = "@adjacentcropreportfileid";
				param2.ParameterName = "@deleted";
				param3.ParameterName = "@filereferenceid";
				param4.ParameterName = "@adjacentcropreportid";
				cmd.Parameters.Add(param);
				cmd.Parameters.Add(param2);
				cmd.Parameters.Add(param3);
				cmd.Parameters.Add(param4);

			}

			// Values are assigned by index, so indexes 0 to 3 must match the order the parameters
			// were added: id, deleted, filereferenceid, adjacentcropreportid.
			cmd.Parameters[0].Value =AdjacentCropReportFileID;
			long ldeleted = (Deleted)?1L:0L;
			cmd.Parameters[1].Value = ldeleted;
			cmd.Parameters[2].Value = FileReferenceID;
			cmd.Parameters[3].Value = AdjacentCropReportID;
			cmd.ExecuteNonQuery();
		}
		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			// Sorting by this puts rows of the same table next to each other.
			return StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}
}
