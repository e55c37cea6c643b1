/*
 * Holds one fieldworkorderfarmequipment row for bulk writing and upserts it through the command
 * kept on a CommandWrapperSQLite. With ReuseCommand false, FastInsert2 rebuilds that command with
 * its SQL and five parameters. With ReuseCommand true, it only replaces the parameter values
 * before executing. CompareTo orders these records by table name alone.
 */
namespace CropRecordsClientDB
{
	using System;
	using CropRecordsPCL.Helper;
	using CropRecordsPCL.Models;
	using System.Data.SQLite;

	public class FieldWorkOrderFarmEquipment_FastUpdate : IBaseRow_FastUpdate
	{
		public Guid FieldWorkOrderFarmEquipmentID = Guid.Empty;
		public Guid FieldWorkOrderID = Guid.Empty;
		public Guid FarmEquipmentID = Guid.Empty;
		public string Notes = "";
		public bool Deleted;
		/// <summary>
		/// The row's key doubles as the record's identity, so two records with the same ID target
		/// the same row.
		/// </summary>
		public Guid UniqueRowID
		{
			get
			{
				return FieldWorkOrderFarmEquipmentID;
			}
		}

		/// <summary>
		/// Throws InvalidCastException for any wrapper that is not a CommandWrapperSQLite. With
		/// ReuseCommand true, Cmd1 must already hold this table's statement and its five parameters
		/// in the order added below, because values are assigned by index.
		/// </summary>
		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			var con = (CommandWrapperSQLite)commandWrapper;
			SQLiteCommand command = con.Cmd1;

			if (!ReuseCommand)
			{
				if (con.Cmd1 == null)
				{
					con.Cmd1 = con.Connection.CreateCommand();
				}
				else
				{
					// The previous command is disposed before it is replaced, so the wrapper holds
					// only one command on its connection.
					con.Cmd1.Dispose();
					con.Cmd1 = con.Connection.CreateCommand();
				}

				command = con.Cmd1;
				command.Parameters.Clear();
                // INSERT OR REPLACE turns the write into an upsert. A row that conflicts on a
                // unique key is replaced as a whole, not updated column by column.
                string q = @"INSERT OR REPLACE INTO fieldworkorderfarmequipment (fieldworkorderfarmequipmentid,deleted,fieldworkorderid,notes,farmequipmentid) VALUES (@fieldworkorderfarmequipmentid,@deleted,@fieldworkorderid,@notes,@farmequipmentid);";
				command.CommandText = q;

				var fieldworkorderfarmequipmentid = command.CreateParameter();
				var deleted = command.CreateParameter();
				var fieldworkorderid = command.CreateParameter();
				var notes = command.CreateParameter();
				var farmequipmentid = command.CreateParameter();

				fieldworkorderfarmequipmentid.ParameterName = "@fieldworkorderfarmequipmentid";
				deleted.ParameterName = "@deleted";
				fieldworkorderid.ParameterName = "@fieldworkorderid";
				notes.ParameterName = "@notes";
				farmequipmentid.ParameterName = "@farmequipmentid";

				command.Parameters.Add(fieldworkorderfarmequipmentid);
				command.Parameters.Add(deleted);
				command.Parameters.Add(fieldworkorderid);
				command.Parameters.Add(notes);
				command.Parameters.Add(farmequipmentid);
			}


			// The indexes follow the Add order above: 0 is the key, 1 deleted, 2 work order, 3
			// notes and 4 equipment. Reordering the Add calls without changing these indexes would
			// bind values to the wrong columns.
			command.Parameters[0].Value = FieldWorkOrderFarmEquipmentID;
			// SQLite has no boolean type, so the flag is written as the integer 1 or 0.
			long deletedLong = Deleted ? 1 : 0;
			command.Parameters[1].Value = deletedLong;
			command.Parameters[2].Value = FieldWorkOrderID;
			command.Parameters[3].Value = Notes;
			command.Parameters[4].Value = FarmEquipmentID;

			command.ExecuteNonQuery();
		}

		private string _TableName = "fieldworkorderfarmequipment";
		public string TableName
		{
			get
			{
				return (_TableName);
			}
			set
			{
				_TableName = value;
			}
		}

		/// <summary>
		/// Only table names are compared, using StringLogicalComparer. Two records for the same
		/// table compare equal whatever their IDs.
		/// </summary>
		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			int compare = StringLogicalComparer.Compare(TableName, baserow2.TableName);
			return (compare);
		}
	}
}
