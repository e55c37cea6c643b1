/*
 * Holds a soil-test row as plain fields for bulk writes during sync. FastInsert2 writes the row
 * with INSERT OR REPLACE through a command kept on the shared command wrapper. Callers can pass
 * ReuseCommand to skip rebuilding the statement and its parameters for consecutive rows of this
 * table.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB {
	/// <summary>
	/// The <c>FieldWorkOrderSoilTest</c> class.
	/// </summary>
	public class FieldWorkOrderSoilTest_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate> {
		public Guid UniqueRowID {
			get {
				return FieldWorkOrderSoilTestID;
			}
		}
		
		/// <summary>
		/// Used by CompareTo to order fast-update rows and identifies the target table.
		/// </summary>
		public string TableName { get; set; } = "fieldworkordersoiltests";
		public Guid FieldWorkOrderSoilTestID = Guid.Empty;
		public Guid FieldWorkOrderID = Guid.Empty;
		public string Package = "";
		public int LabPriority;
		public string NumberOfDepths = "";
		public string SampleType = "";
		public string SettingsJson = "";
		public bool Deleted;

		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand) {
			// The wrapper must be a CommandWrapperSQLite; any other implementation throws
			// InvalidCastException here.
			var commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
			var cmd = commandWrapperSQLite.Cmd1;
			Int64 Lngdeleted;
			// With ReuseCommand true, Cmd1 must already hold this table's statement from an
			// earlier call, because the values below are set by parameter index.
			if (!ReuseCommand) {
				if (commandWrapperSQLite.Cmd1 == null) {
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				else {
					// Disposes the previous command, which may belong to another table, before
					// creating a fresh one on the same connection.
					commandWrapperSQLite.Cmd1.Dispose();
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}
				cmd = commandWrapperSQLite.Cmd1;
				cmd.Parameters.Clear();
				string sql = @"INSERT OR REPLACE INTO fieldworkordersoiltests 
								(fieldworkordersoiltestid,fieldworkorderid,package,labpriority,numberofdepths,sampletype,settingsjson,deleted) 
								VALUES (@fieldworkordersoiltestid,@fieldworkorderid,@package,@labpriority,@numberofdepths,@sampletype,@settingsjson,@deleted);";
				cmd.CommandText = sql;
				SQLiteParameter param2 = cmd.CreateParameter();
				param2.ParameterName = "@fieldworkordersoiltestid";
				SQLiteParameter param3 = cmd.CreateParameter();
				param3.ParameterName = "@fieldworkorderid";
				SQLiteParameter param4 = cmd.CreateParameter();
				param4.ParameterName = "@package";
				SQLiteParameter param5 = cmd.CreateParameter();
				param5.ParameterName = "@labpriority";
				SQLiteParameter param6 = cmd.CreateParameter();
				param6.ParameterName = "@numberofdepths";
				SQLiteParameter param7 = cmd.CreateParameter();
				param7.ParameterName = "@sampletype";
				SQLiteParameter param8 = cmd.CreateParameter();
				param8.ParameterName = "@settingsjson";
				SQLiteParameter param11 = cmd.CreateParameter();
				param11.ParameterName = "@deleted";
				// The order of these Adds fixes the indexes 0 to 7 used below, so the two lists
				// must stay in step.
				cmd.Parameters.Add(param2);
				cmd.Parameters.Add(param3);
				cmd.Parameters.Add(param4);
				cmd.Parameters.Add(param5);
				cmd.Parameters.Add(param6);
				cmd.Parameters.Add(param7);
				cmd.Parameters.Add(param8);
				cmd.Parameters.Add(param11);
			}
			cmd.Parameters[0].Value = FieldWorkOrderSoilTestID;
			cmd.Parameters[1].Value = FieldWorkOrderID;
			cmd.Parameters[2].Value = Package;
			cmd.Parameters[3].Value = LabPriority;
			cmd.Parameters[4].Value = NumberOfDepths;
			cmd.Parameters[5].Value = SampleType;
			cmd.Parameters[6].Value = SettingsJson;
			// Deleted is stored as 0 or 1, matching the regular save path.
			Lngdeleted = Deleted == false ? 0 : 1;
			cmd.Parameters[7].Value = Lngdeleted;
			// INSERT OR REPLACE writes the row whether or not its ID already exists, so it needs
			// no separate existence check.
			cmd.ExecuteNonQuery();
		}
		
		public int CompareTo(IBaseRow_FastUpdate baserow2) {
			// Compares by table name with a logical string comparer, so sorting a list of
			// fast-update rows groups rows of the same table together.
			return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}
}
