/*
 * Holds one cropzoneconfigs row as plain fields and writes it with an INSERT OR REPLACE through
 * the Cmd1 command of a CommandWrapperSQLite, so many rows can be written over one open
 * connection. The caller passes ReuseCommand false for the first row, which builds the command and
 * its five named parameters, and true for later rows, so only the values are reassigned before the
 * statement runs again. CompareTo orders rows by table name only, which lets a mixed list of rows
 * be grouped per table.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	public class CropZoneConfig_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
	{

		public string TableName { get; set; } = "cropzoneconfigs";
		public Guid UniqueRowID { get { return CropZoneConfigID; } }
		public Guid CropZoneConfigID = Guid.Empty;
		public Guid CropID = Guid.Empty;
		public Guid ZoneConfigID = Guid.Empty;
		public bool Obsolete = false;
		public bool Deleted = false;

		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			// The cast throws InvalidCastException if the wrapper is any other ICommandWrapper
			// implementation.
			CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
			SQLiteCommand cmd = commandWrapperSQLite.Cmd1;
			// With ReuseCommand true, Cmd1 must already hold this exact statement with its
			// parameters in this order, because the values below are set by position; a command
			// built for another table would receive the values in the wrong slots.
			if (!ReuseCommand)
			{
				// Make a new command and prepare the parameter names
				if (commandWrapperSQLite.Cmd1 is null)
				{
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				else
				{
					// A previous command, possibly built for another table, is disposed before a
					// fresh one is created on the same connection.
					commandWrapperSQLite.Cmd1.Dispose();
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				cmd = commandWrapperSQLite.Cmd1;
				cmd.Parameters.Clear();
				string comm = "INSERT OR REPLACE INTO cropzoneconfigs (cropzoneconfigid,zoneconfigid,cropid,obsolete,deleted) VALUES (@cropzoneconfigid,@zoneconfigid,@cropid,@obsolete,@deleted);";
				cmd.CommandText = comm;
				var parameter0 = cmd.CreateParameter();
				var parameter1 = cmd.CreateParameter();
				var parameter2 = cmd.CreateParameter();
				var parameter3 = cmd.CreateParameter();
				var parameter4 = cmd.CreateParameter();

				parameter0.ParameterName = "@cropzoneconfigid";
				parameter1.ParameterName = "@zoneconfigid";
				parameter2.ParameterName = "@cropid";
				parameter3.ParameterName = "@obsolete";
				parameter4.ParameterName = "@deleted";

				cmd.Parameters.Add(parameter0);
				cmd.Parameters.Add(parameter1);
				cmd.Parameters.Add(parameter2);
				cmd.Parameters.Add(parameter3);
				cmd.Parameters.Add(parameter4);

			}

			// Now update the values
			cmd.Parameters[0].Value = CropZoneConfigID;
			cmd.Parameters[1].Value = ZoneConfigID;
			cmd.Parameters[2].Value = CropID;
			// Booleans are stored as the integers 1 or 0, the form CropZoneConfig.Load reads back
			// as long.
			long lObsolete = Obsolete ? 1 : 0;
			cmd.Parameters[3].Value = lObsolete;
			long lDeleted = Deleted ? 1 : 0;
			cmd.Parameters[4].Value = lDeleted;
			cmd.ExecuteNonQuery();
	}

		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			// Only table names are compared, so two rows of the same table compare equal whatever
			// their IDs.
			return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}

}
