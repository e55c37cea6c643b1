/*
 * Holds one mapping-data row as plain fields so that a batch can write it on a shared command
 * wrapper. FastInsert2 prepares or reuses an INSERT OR REPLACE command with four positional
 * parameters and runs it once for this row. CompareTo lets a batch be ordered by table name.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
	public class FieldOperationMappingData_FastUpdate : IBaseRow_FastUpdate
	{
		#region Fields and properties

		public Guid FieldOperationID = Guid.Empty;
		public string LorbeBexName = "";
		public string ElevationSource = "";

		public bool Deleted;


		/// <summary>
		/// Matches FieldOperationMappingData.RowID, so both classes identify a record by the same
		/// value.
		/// </summary>
		public Guid UniqueRowID{ get => FieldOperationID;}
		#endregion

        public string TableName { get; set; } = "fieldoperationmappingdata";

        /// <summary>
        /// When ReuseCommand is false, a previous Cmd1 is disposed and a new command with four
        /// parameters is built. When it is true, Cmd1 must already be this statement, because
        /// values go to indexes 0 to 3 in the order ID, LorbeBexName, ElevationSource, deleted.
        /// </summary>
        public void FastInsert2 (ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			var commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

			var Cmd1 = commandWrapperSQLite.Cmd1;

			if (!ReuseCommand)
			{
				//PrepareCommands

				if (commandWrapperSQLite.Cmd1 == null)
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				else
				{
					commandWrapperSQLite.Cmd1.Dispose();
					commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
				}

				Cmd1 = commandWrapperSQLite.Cmd1;
				Cmd1.Parameters.Clear();

				// A uniqueness conflict replaces the stored row instead of making the statement
				// fail.
				string sql = "INSERT OR REPLACE INTO fieldoperationmappingdata (fieldoperationid,lorbebexname,elevationsource,deleted) " +
							"VALUES (@fieldoperationid,@lorbebexname,@elevationsource,@deleted);";
				Cmd1.CommandText = sql;

				SQLiteParameter paramFieldOperationID = Cmd1.CreateParameter();
				SQLiteParameter paramLorbeBexName = Cmd1.CreateParameter();
				SQLiteParameter paramElevationSource = Cmd1.CreateParameter();
				SQLiteParameter paramDeleted = Cmd1.CreateParameter();

				paramFieldOperationID.ParameterName = "@fieldoperationid";
				paramLorbeBexName.ParameterName = "@lorbebexname";
				paramElevationSource.ParameterName = "@elevationsource";
				paramDeleted.ParameterName = "@deleted";

				Cmd1.Parameters.Add(paramFieldOperationID);
				Cmd1.Parameters.Add(paramLorbeBexName);
				Cmd1.Parameters.Add(paramElevationSource);
				Cmd1.Parameters.Add(paramDeleted);
			}

			Cmd1.Parameters[0].Value = FieldOperationID;
			Cmd1.Parameters[1].Value = LorbeBexName;
			Cmd1.Parameters[2].Value = ElevationSource;
			// Bound as a long 1 or 0, matching FieldOperationMappingData.
			long DeletedInt = (Deleted ? 1 : 0);
			Cmd1.Parameters[3].Value = DeletedInt;

			Cmd1.ExecuteNonQuery();

		}


        /// <summary>
        /// Only table names are compared, so rows within one table are left unordered relative to
        /// each other.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate? baserow2)
        {
            //we sort them alphabetically by table, so the table rows can get inserted after the parent tables
            return StringLogicalComparer.Compare(this.TableName, baserow2!.TableName);
        }
    }
}
