/*
 * Holds one ground-truth row as plain fields so that a batch can write it on a shared command
 * wrapper instead of opening a connection for each call. FastInsert2 either builds an INSERT OR
 * REPLACE command on the wrapper's connection or reuses the one already there, then binds five
 * values by position and runs it. CompareTo lets queued rows from different tables be ordered by
 * table name.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
	public class FieldOperationGroundTruthData_FastUpdate : IBaseRow_FastUpdate
	{
		#region Fields and properties

		/// <summary>
		/// Public fields, set directly by Obj_FieldOperationGroundTruthData_V1_Factory before the
		/// row is queued.
		/// </summary>
		public Guid FieldOperationID = Guid.Empty;
		public Guid SelectedMapFileSyncTopicHistoryID = Guid.Empty;
		public string SelectedMap = "";
        public string PercentCorrect = string.Empty!;

		public bool Deleted;


		/// <summary>
		/// Same key that FieldOperationGroundTruthData.RowID returns.
		/// </summary>
		public Guid UniqueRowID{ get => FieldOperationID;}
		#endregion

        public string TableName { get; set; } = "fieldoperationgroundtruthdata";

        /// <summary>
        /// With ReuseCommand false, any previous Cmd1 is disposed and replaced, and five parameters
        /// are added in the statement's column order. With ReuseCommand true nothing is rebuilt, so
        /// Cmd1 must already hold this statement: values are assigned to indexes 0 to 4, and a
        /// command prepared for another table would get them in the wrong slots.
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

                // OR REPLACE makes a uniqueness conflict overwrite the stored row instead of
                // failing the statement.
                string sql = "INSERT OR REPLACE INTO fieldoperationgroundtruthdata (fieldoperationid,selectedmapfilesynctopichistoryid,selectedmap,percentcorrect,deleted) " 
					+			"VALUES (@fieldoperationid,@selectedmapfilesynctopichistoryid,@selectedmap,@percentcorrect,@deleted);";
				Cmd1.CommandText = sql;

				SQLiteParameter paramFieldOperationID = Cmd1.CreateParameter();
				SQLiteParameter paramSelectedMapFileSyncTopicHistoryID = Cmd1.CreateParameter();
				SQLiteParameter paramSelectedMap = Cmd1.CreateParameter();
				SQLiteParameter paramPercentCorrect = Cmd1.CreateParameter();
				SQLiteParameter paramDeleted = Cmd1.CreateParameter();

				paramFieldOperationID.ParameterName = "@fieldoperationid";
				paramSelectedMapFileSyncTopicHistoryID.ParameterName = "@selectedmapfilesynctopichistoryid";
				paramSelectedMap.ParameterName = "@selectedmap";
				paramPercentCorrect.ParameterName = "@percentcorrect";
				paramDeleted.ParameterName = "@deleted";

				Cmd1.Parameters.Add(paramFieldOperationID);
				Cmd1.Parameters.Add(paramSelectedMapFileSyncTopicHistoryID);
				Cmd1.Parameters.Add(paramSelectedMap);
				Cmd1.Parameters.Add(paramPercentCorrect);
				Cmd1.Parameters.Add(paramDeleted);
			}

			Cmd1.Parameters[0].Value = FieldOperationID;
			Cmd1.Parameters[1].Value = SelectedMapFileSyncTopicHistoryID;
			Cmd1.Parameters[2].Value = SelectedMap;
			Cmd1.Parameters[3].Value = PercentCorrect;
			// Bound as a long 1 or 0, the same encoding the full class uses.
			long DeletedInt = (Deleted ? 1 : 0);
			Cmd1.Parameters[4].Value = DeletedInt;

			Cmd1.ExecuteNonQuery();

		}


        /// <summary>
        /// Only TableName is compared, through StringLogicalComparer. Keys and values play no part,
        /// so this decides nothing about the order of rows within one table.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate? baserow2)
        {
            //we sort them alphabetically by table, so the table rows can get inserted after the parent tables
            return StringLogicalComparer.Compare(this.TableName, baserow2!.TableName);
        }
    }
}
