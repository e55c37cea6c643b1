/*
 * Writes a field operation row in bulk without going through FieldOperation. The public fields are
 * set directly, then FastInsert2 runs an INSERT OR REPLACE on the SQLite command kept in the
 * caller's CommandWrapperSQLite. The first call, with ReuseCommand false, builds the command and
 * its twelve parameters. Later calls with ReuseCommand true only assign new values and execute,
 * which avoids rebuilding the statement for each row. No revision or change event is produced
 * here.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	public class FieldOperation_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
		public Guid FieldOperationID = Guid.Empty;
		public Guid CropPlantingID = Guid.Empty;
		public string Notes = "";
		public Guid FieldWorkOrderID = Guid.Empty;
		public double Acres = 0;
		public DateTime StartTimeStamp = DateTime.UtcNow;
		public DateTime EndTimeStamp = DateTime.UtcNow;
		public Guid FarmContactID = Guid.Empty;
		public Guid FieldID = Guid.Empty;
		public Guid FieldRegionID = Guid.Empty;
		public string FieldOperationSubType = "";
		public bool Deleted = false;

		/// <summary>
		/// Settable, but the SQL below always names fieldoperations.
		/// </summary>
		public string TableName { get; set; } = "fieldoperations";


		public Guid UniqueRowID => FieldOperationID;

        /// <summary>
        /// The commandWrapper must be a CommandWrapperSQLite with an open Connection. When
        /// ReuseCommand is true, Cmd1 must already hold this statement from an earlier call on the
        /// same wrapper.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
			var wrapper = (CommandWrapperSQLite)commandWrapper;
			SQLiteCommand cmd = wrapper.Cmd1;

			if (!ReuseCommand)
			{
				// Used for multiple inserts
				if (wrapper.Cmd1 == null)
				{
					wrapper.Cmd1 = wrapper.Connection.CreateCommand();
				}
				else
				{
					// Any previous command is disposed before a new one replaces it in the
					// wrapper.
					wrapper.Cmd1.Dispose();
					wrapper.Cmd1 = wrapper.Connection.CreateCommand();
				}
				cmd = wrapper.Cmd1;
				cmd.Parameters.Clear();

				// If the new row conflicts with an existing one on a unique constraint, SQLite
				// replaces the old row, so no existence check is needed.
				string SQLStr = "INSERT OR REPLACE INTO fieldoperations (fieldoperationid,cropplantingid,notes,fieldworkorderid,acres,starttimestamp,endtimestamp,farmcontactid,fieldid,fieldregionid,fieldoperationsubtype,deleted) VALUES (@fieldoperationid,@cropplantingid,@notes,@fieldworkorderid,@acres,@starttimestamp,@endtimestamp,@farmcontactid,@fieldid,@fieldregionid,@fieldoperationsubtype,@deleted);";
				cmd.CommandText = SQLStr;

				SQLiteParameter Param1 = cmd.CreateParameter();
				SQLiteParameter Param2 = cmd.CreateParameter();
				SQLiteParameter Param3 = cmd.CreateParameter();
				SQLiteParameter Param4 = cmd.CreateParameter();
				SQLiteParameter Param5 = cmd.CreateParameter();
				SQLiteParameter Param6 = cmd.CreateParameter();
				SQLiteParameter Param7 = cmd.CreateParameter();
				SQLiteParameter Param8 = cmd.CreateParameter();
				SQLiteParameter Param9 = cmd.CreateParameter();
				SQLiteParameter Param10 = cmd.CreateParameter();
				SQLiteParameter Param11 = cmd.CreateParameter();
				SQLiteParameter Param12 = cmd.CreateParameter();

				Param1.ParameterName = "@fieldoperationid";
				Param2.ParameterName = "@cropplantingid";
				Param3.ParameterName = "@notes";
				Param4.ParameterName = "@fieldworkorderid";
				Param5.ParameterName = "@acres";
				Param6.ParameterName = "@starttimestamp";
				Param7.ParameterName = "@endtimestamp";
				Param8.ParameterName = "@farmcontactid";
				Param9.ParameterName = "@fieldid";
				Param10.ParameterName = "@fieldregionid";
				Param11.ParameterName = "@fieldoperationsubtype";
				Param12.ParameterName = "@deleted";

				cmd.Parameters.Add(Param1);
				cmd.Parameters.Add(Param2);
				cmd.Parameters.Add(Param3);
				cmd.Parameters.Add(Param4);
				cmd.Parameters.Add(Param5);
				cmd.Parameters.Add(Param6);
				cmd.Parameters.Add(Param7);
				cmd.Parameters.Add(Param8);
				cmd.Parameters.Add(Param9);
				cmd.Parameters.Add(Param10);
				cmd.Parameters.Add(Param11);
				cmd.Parameters.Add(Param12);

			}

			// Values are assigned by position, so indexes 0 to 11 must follow the order in which
			// the parameters were added above.
			cmd.Parameters[0].Value = FieldOperationID;
			cmd.Parameters[1].Value = CropPlantingID;
			cmd.Parameters[2].Value = Notes;
			cmd.Parameters[3].Value = FieldWorkOrderID;
			cmd.Parameters[4].Value = Acres;
			// Ticks and the 0/1 deleted flag use the same encodings that FieldOperation.Load reads
			// back.
			cmd.Parameters[5].Value = StartTimeStamp.Ticks;
			cmd.Parameters[6].Value = EndTimeStamp.Ticks;
			cmd.Parameters[7].Value = FarmContactID;
			cmd.Parameters[8].Value = FieldID;
			cmd.Parameters[9].Value = FieldRegionID;
			cmd.Parameters[10].Value = FieldOperationSubType;
			long DeletedLong = (Deleted == false ? 0 : 1);
			cmd.Parameters[11].Value = DeletedLong;

			cmd.ExecuteNonQuery();
        }



        /// <summary>
        /// Compares rows by TableName alone, ignoring the ID and every other field.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
			return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
		}


	}
}
