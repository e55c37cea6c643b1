/*
 * Holds one farmzoneconfigs row as plain fields and writes it with an INSERT OR REPLACE through
 * the Cmd1 command of a CommandWrapperSQLite, so a batch of rows can share one open connection.
 * The first call, with ReuseCommand false, builds the command and its parameters; later calls with
 * ReuseCommand true only reassign the values and run the statement again. CompareTo groups rows by
 * table name.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	public class FarmZoneConfig_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
	{

		public string TableName { get; set; } = "farmzoneconfigs";
		public Guid UniqueRowID { get { return FarmZoneConfigID; } }
		public Guid FarmZoneConfigID = Guid.Empty;
		public Guid FarmID = Guid.Empty;
		public Guid ZoneConfigID = Guid.Empty;
		public bool Obsolete = false;
		public bool Deleted = false;

		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			// Throws InvalidCastException if the wrapper is not a CommandWrapperSQLite.
			CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
			SQLiteCommand cmd = commandWrapperSQLite.Cmd1;
			if (!ReuseCommand)
			{
				// Make a new command and prepare the parameter names
				if (commandWrapperSQLite.Cmd1 is null)
				{
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				else
				{
					// Any earlier command on the wrapper is disposed before it is replaced on the
					// same connection.
					commandWrapperSQLite.Cmd1.Dispose();
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				cmd = commandWrapperSQLite.Cmd1;
				cmd.Parameters.Clear();
				string comm = "INSERT OR REPLACE INTO farmzoneconfigs (farmzoneconfigid,deleted,farmid,zoneconfigid,obsolete) VALUES (@farmzoneconfigid,@deleted,@farmid,@zoneconfigid,@obsolete);";
				cmd.CommandText = comm;
				var parameter0 = cmd.CreateParameter();
				var parameter1 = cmd.CreateParameter();
				var parameter2 = cmd.CreateParameter();
				var parameter3 = cmd.CreateParameter();
				var parameter4 = cmd.CreateParameter();

				// The parameter positions follow this INSERT's column order, with @deleted at
				// index 1 unlike CropZoneConfig_FastUpdate, and the positional value assignments
				// below depend on this order.
				parameter0.ParameterName = "@farmzoneconfigid";
				parameter1.ParameterName = "@deleted";
				parameter2.ParameterName = "@farmid";
				parameter3.ParameterName = "@zoneconfigid";
				parameter4.ParameterName = "@obsolete";

				cmd.Parameters.Add(parameter0);
				cmd.Parameters.Add(parameter1);
				cmd.Parameters.Add(parameter2);
				cmd.Parameters.Add(parameter3);
				cmd.Parameters.Add(parameter4);

			}

			// Now update the values
			cmd.Parameters[0].Value = FarmZoneConfigID;
			long lDeleted = Deleted ? 1 : 0;
			cmd.Parameters[1].Value = lDeleted;
			cmd.Parameters[2].Value = FarmID;
			cmd.Parameters[3].Value = ZoneConfigID;
			// Booleans are stored as the integers 1 or 0, as FarmZoneConfig.Load reads them back
			// as long.
			long lObsolete = Obsolete ? 1 : 0;
			cmd.Parameters[4].Value = lObsolete;
			cmd.ExecuteNonQuery();
	}

		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			// Rows of the same table compare equal regardless of their IDs.
			return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}

}
