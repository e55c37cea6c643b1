/*
 * Holds a plain-field copy of a crop development stage row for bulk writes. The copy owns no
 * connection: callers pass in an open SQLiteConnection or a CommandWrapperSQLite. Both insert
 * methods use INSERT OR REPLACE, so a row with the same ID is overwritten and any other row is
 * added. CompareTo orders instances by table name, so sorting a mixed list places rows of the same
 * table next to each other.
 */
using System;
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using System.Data.SQLite;
using NLog;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	public class CropDevelopmentStage_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
	{
		public Guid UniqueRowID => CropDevelopmentStageID;
		public string TableName { get { return _TableName; } set { _TableName = value; } }


		#region Properties
		public Guid CropDevelopmentStageID = Guid.Empty;

		public Guid CropID = Guid.Empty;

		public string DevelopmentStage = "";

		/// <summary>
		/// Defaults to the current UTC ticks. The sync factory overwrites this value except on
		/// deleted revisions.
		/// </summary>
		public long SortOrder = DateTime.UtcNow.Ticks;

		#endregion


		/// <summary>
		/// Written as 0 or 1 into the INTEGER deleted column.
		/// </summary>
		public bool Deleted = false;



		#region FastInsert



		public void FastInsert(SQLiteConnection connection)
		{

			var querystr = "INSERT OR REPLACE INTO cropdevelopmentstages (cropdevelopmentstageid,developmentstage,cropid,deleted,sortorder) VALUES (@cropdevelopmentstageid,@developmentstage,@cropid,@deleted,@sortorder);";

			// Builds and runs a one-off command on the caller's connection, with parameters bound
			// by name.
			var cmd = connection.CreateCommand();
			cmd.CommandText = querystr;

			cmd.Parameters.AddWithValue("@cropdevelopmentstageid", CropDevelopmentStageID);

			Int64 DeletedV = (Deleted == true) ? (1) : (0);
			cmd.Parameters.AddWithValue("@deleted", DeletedV);

			cmd.Parameters.AddWithValue("@developmentstage", DevelopmentStage);

			cmd.Parameters.AddWithValue("@cropid", CropID);

			cmd.Parameters.AddWithValue("@sortorder", SortOrder);

			cmd.ExecuteNonQuery();


		}

		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{

			var CommandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
			var cmd = CommandWrapperSQLite.Cmd1;
			// When ReuseCommand is true, the existing Cmd1 and its parameter list are reused as
			// they are. A previous call on the same wrapper with ReuseCommand false must therefore
			// have prepared Cmd1 for this statement.
			if (!ReuseCommand)
			{
				if (CommandWrapperSQLite.Cmd1 == null)
				{
					CommandWrapperSQLite.Cmd1 = CommandWrapperSQLite.Connection.CreateCommand();
				}
				else {

					// The old command is disposed before Cmd1 is replaced.
					CommandWrapperSQLite.Cmd1.Dispose();
					CommandWrapperSQLite.Cmd1 = CommandWrapperSQLite.Connection.CreateCommand();
				}

				cmd = CommandWrapperSQLite.Cmd1;

				cmd.Parameters.Clear ();

				var querystr = "INSERT OR REPLACE INTO cropdevelopmentstages (cropdevelopmentstageid,developmentstage,cropid,deleted,sortorder) VALUES (@cropdevelopmentstageid,@developmentstage,@cropid,@deleted,@sortorder);";
				cmd.CommandText = querystr;

				var cropdevelopmentstageid_Param = cmd.CreateParameter();
				var developmentstage_Param = cmd.CreateParameter();
				var cropid_Param = cmd.CreateParameter();
				var deleted_Param = cmd.CreateParameter();
				var sortorder_Param = cmd.CreateParameter();

				cropdevelopmentstageid_Param.ParameterName = "@cropdevelopmentstageid";
				developmentstage_Param.ParameterName = "@developmentstage";
				cropid_Param.ParameterName = "@cropid";
				deleted_Param.ParameterName = "@deleted";
				sortorder_Param.ParameterName = "@sortorder";

				// The order of these Add calls fixes the positions 0 to 4 that the value
				// assignments below rely on.
				cmd.Parameters.Add(cropdevelopmentstageid_Param);
				cmd.Parameters.Add(developmentstage_Param);
				cmd.Parameters.Add(cropid_Param);
				cmd.Parameters.Add(deleted_Param);
				cmd.Parameters.Add(sortorder_Param);

			}

			// Values are set by position: 0 is the stage ID, 1 the text, 2 the crop ID, 3 deleted
			// and 4 sortorder. Reordering the Add calls above would write values into the wrong
			// columns.
			cmd.Parameters[0].Value = CropDevelopmentStageID;
			cmd.Parameters[1].Value = DevelopmentStage;
			cmd.Parameters[2].Value = CropID;

			Int64 DeletedV = (Deleted == true) ? (1) : (0);
			cmd.Parameters[3].Value= DeletedV;
			cmd.Parameters[4].Value= SortOrder;


			cmd.ExecuteNonQuery();


		}





		#endregion



		#region IComparable

		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			// Uses a logical string comparison of table names and ignores row content.
			return StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
		private string _TableName = "cropdevelopmentstages";
		#endregion



	}
}
