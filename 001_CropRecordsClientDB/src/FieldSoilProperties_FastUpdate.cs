/*
 * Holds one fieldsoilproperties row as plain values so it can be written as part of a batch
 * without loading the row first. FastInsert2 either builds an INSERT OR REPLACE command on the
 * wrapper's shared Cmd1 or reuses the command already there. It then binds this row's values by
 * position and runs the command. CompareTo orders items by table name, so sorting a batch puts
 * rows of the same table next to each other.
 */
namespace CropRecordsClientDB;

public class FieldSoilProperties_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, System.IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
{
	public Guid UniqueRowID { get { return FieldID; } }
	public string TableName { get; set; } = "fieldsoilproperties";

	public Guid FieldID = Guid.Empty;
	public string SoilPropertiesTableJson = "";
	public string JsonVersion = "";
	public bool Deleted;

	public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
    {
        var commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
        System.Data.SQLite.SQLiteCommand cmd = commandWrapperSQLite.Cmd1;

		// Pass ReuseCommand true only after an earlier call has set Cmd1 up with this same
		// statement, because values are bound by index 0 to 3 in the order fieldid, deleted, json,
		// version.
		if (!ReuseCommand)
		{
			if (commandWrapperSQLite.Cmd1 == null)
			{
				commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
			}
			else
			{
				commandWrapperSQLite.Cmd1.Dispose();
				commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
			}

			cmd = commandWrapperSQLite.Cmd1;
			cmd.Parameters.Clear();

			// INSERT OR REPLACE replaces a row that clashes on a unique key instead of failing, so
			// no existence check is needed.
			String query = "INSERT OR REPLACE INTO fieldsoilproperties (fieldid,deleted,soilpropertiestablejson,jsonversion) VALUES (@fieldid,@deleted,@soilpropertiestablejson,@jsonversion);";
			
			cmd.CommandText = query;

			System.Data.SQLite.SQLiteParameter param1 = cmd.CreateParameter();
			System.Data.SQLite.SQLiteParameter param2 = cmd.CreateParameter();
			System.Data.SQLite.SQLiteParameter param3 = cmd.CreateParameter();
			System.Data.SQLite.SQLiteParameter param4 = cmd.CreateParameter();

			param1.ParameterName = "@fieldid";
			param2.ParameterName = "@deleted";
			param3.ParameterName = "@soilpropertiestablejson";
			param4.ParameterName = "@jsonversion";

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);
			cmd.Parameters.Add(param4);
		}

		cmd.Parameters[0].Value = FieldID;

		// Stored as 0 or 1, the same encoding FieldSoilProperties uses.
		long deletedLong = (Deleted == true) ? 1 : 0;
		cmd.Parameters[1].Value = deletedLong;
		cmd.Parameters[2].Value = SoilPropertiesTableJson;
		cmd.Parameters[3].Value = JsonVersion;

		cmd.ExecuteNonQuery();
	}

	public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
	{
		return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
	}
}
