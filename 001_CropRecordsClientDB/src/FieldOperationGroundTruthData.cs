/*
 * Stores one ground-truth record for each field operation in a local SQLite table, keyed by the
 * field operation ID. Load fills the properties from the matching row, or resets them when there
 * is none. Save and Save(Revision) both go through SaveObject, which looks up the key and then
 * runs either UpdateSaved or InsertNew. Each database step opens its own connection inside a lock
 * on typeof(DatabaseLocker), so it is serialized with other code in the process that locks the
 * same type. Delete sets the deleted column instead of removing the row.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperationGroundTruthData;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
	public class FieldOperationGroundTruthData : BaseRow, IFieldOperationGroundTruthData, IFieldOperationGroundTruthDataProperties
	{
		public Guid FieldOperationID { get; set; } = Guid.Empty;
		public Guid SelectedMapFileSyncTopicHistoryID { get; set; } = Guid.Empty;
		public string SelectedMap { get; set; } = "";
        /// <summary>
        /// Kept as text: Load copies the column's string form and both writes bind the string
        /// unchanged, so no numeric check or formatting happens here.
        /// </summary>
        public string PercentCorrect { get; set; } = string.Empty!;

        /// <summary>
        /// The record has no key of its own; its identity in the table and in revisions is the
        /// field operation ID.
        /// </summary>
        public override Guid RowID()
        {
            return FieldOperationID;
        }

        #region Initialization Methods
        //***** Initialization Methods ***** //
        public FieldOperationGroundTruthData(DBInfo dbinfo)
		{
			init();
			// A new object starts with FieldOperationID Empty and gets a key only when SaveObject
			// runs.
			DBInfo = dbinfo;
		}

		/// <summary>
		/// Load runs at once. If the ID is Empty or has no row, ClearObject leaves FieldOperationID
		/// Empty, so callers that need the requested ID must assign it again after construction, as
		/// the sync and factory classes do.
		/// </summary>
		public FieldOperationGroundTruthData(DBInfo dbinfo, Guid FieldOperationGroundTruthDataID)
		{
			init();
			DBInfo = dbinfo;
			Load(FieldOperationGroundTruthDataID);
		}

		/// <summary>
		/// Both names are set to the table name before DBInfo is assigned or any Load runs.
		/// </summary>
		private void init()
		{
			TableName = "fieldoperationgroundtruthdata";
			ObjectName = "fieldoperationgroundtruthdata";
		}

		#endregion

		#region Save Method
		public void Save(Revision revision)
		{
			//saved data from remote machine, dont add new revision.
			SaveObject(false);
		}

		public void Save()
		{
			//save from UI for this machine - add revision
			SaveObject(true);
		}

		/// <summary>
		/// An Empty key is first replaced by a new Guid, so a never-saved object always has a key
		/// to look up. For example, a new object saved twice inserts on the first call, because the
		/// SELECT finds nothing, and updates on the second, because its row now exists.
		/// </summary>
		private void SaveObject(bool AddRevision)
		{
			//we should run this at the beginning of every new object - just to make sure we have a database row id to work with.
			if (this.FieldOperationID == Guid.Empty)
			{
				this.FieldOperationID = Guid.NewGuid();
			}

            bool rowExistsAlreadySoUpdate = false;
			lock (typeof(DatabaseLocker))
			{
				string sql = "SELECT fieldoperationid FROM fieldoperationgroundtruthdata WHERE fieldoperationid=@fieldoperationid";
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                using (var command = new SQLiteCommand(sql, conn))
                {
                    conn.Open();
                    command.Parameters.AddWithValue("@fieldoperationid", FieldOperationID);
                    using (var da = new SRSQLiteDataAdapter(command, TimingLogger))
                    {
                        var dt = new DataTable();
                        da.Fill(dt);
                        // Only the presence of a row with this key matters; its column values are
                        // not read.
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            rowExistsAlreadySoUpdate = true;
                        }
                    }
                    conn.Close();
                }
			}

            if (rowExistsAlreadySoUpdate)
			{
				UpdateSaved(AddRevision);
			}
			else
			{
				InsertNew(AddRevision);
			}

		}

		#endregion

		#region Get Methods

		/// <summary>
		/// Returns false without querying when the ID is Empty. Any unsuccessful load clears every
		/// property, including the ID that was asked for.
		/// </summary>
		public bool Load(Guid fieldOperationIdToLoad)
		{
			bool success = false;

			if (fieldOperationIdToLoad != Guid.Empty)
			{
				lock (typeof(DatabaseLocker))
				{
					string sql = "SELECT * FROM fieldoperationgroundtruthdata WHERE fieldoperationid=@fieldoperationid";
					using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						conn.Open();
						using (var command = new SQLiteCommand(sql, conn))
						{
							command.Parameters.AddWithValue("@fieldoperationid", fieldOperationIdToLoad);
							using (var da = new SRSQLiteDataAdapter(command, TimingLogger))
							{
								var dt = new DataTable();
								da.Fill(dt);
								if (dt != null && dt.Rows.Count > 0)
								{
									DataRow dr = dt.Rows[0];
									FieldOperationID = fieldOperationIdToLoad;
									// The stored text must parse as a Guid, because the Guid
									// constructor throws on text that does not.
									SelectedMapFileSyncTopicHistoryID = new Guid((dr["selectedmapfilesynctopichistoryid"].ToString())!);
									// The cast needs the deleted column to come back as a 64-bit
									// integer; 0 reads as false and any other value as true.
									var DeletedInt = (long)dr["deleted"];
									Deleted = (DeletedInt == 0 ? false : true);
									SelectedMap = dr["selectedmap"].ToString()!;
									PercentCorrect = dr["percentcorrect"].ToString()!;

									success = true;
									ExistsInDatabase = true;
								}
							}
						}
						conn.Close();
					}
				}
			}

			if (!success)
			{
				ClearObject();
			}

			return success;
		}

		#endregion

		#region Private Save Methods

		/// <summary>
		/// When AddRevision is true, NewRevision runs before the row changes. Then every non-key
		/// column is overwritten from the current properties.
		/// </summary>
		void UpdateSaved(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				string sql = "UPDATE fieldoperationgroundtruthdata SET selectedmapfilesynctopichistoryid=@selectedmapfilesynctopichistoryid,selectedmap=@selectedmap,percentcorrect=@percentcorrect,deleted=@deleted "
					+ " WHERE fieldoperationid=@fieldoperationid;";
				using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (var command = new SQLiteCommand(sql, conn))
					{

						command.Parameters.AddWithValue("@selectedmapfilesynctopichistoryid", SelectedMapFileSyncTopicHistoryID);
						command.Parameters.AddWithValue("@fieldoperationid", FieldOperationID);
						command.Parameters.AddWithValue("@selectedmap", SelectedMap);
						command.Parameters.AddWithValue("@percentcorrect", PercentCorrect);
						// Stored as 1 or 0, the encoding that Load reverses.
						var DeletedInt = (Deleted ? 1 : 0);
						command.Parameters.AddWithValue("@deleted", DeletedInt);

						command.ExecuteNonQuery();
					}
					conn.Close();
				}

				ExistsInDatabase = true;
			}

		}

		/// <summary>
		/// Inserts the key and all four value columns. SaveObject has already set the key, so it is
		/// never Empty here.
		/// </summary>
		void InsertNew(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				string sql = "INSERT INTO fieldoperationgroundtruthdata (fieldoperationid,selectedmapfilesynctopichistoryid,selectedmap,percentcorrect,deleted) VALUES (@fieldoperationid,@selectedmapfilesynctopichistoryid,@selectedmap,@percentcorrect,@deleted);";
				using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (var command = new SQLiteCommand(sql, conn))
					{

						command.Parameters.AddWithValue("@fieldoperationid", FieldOperationID);
						command.Parameters.AddWithValue("@selectedmapfilesynctopichistoryid", SelectedMapFileSyncTopicHistoryID);
						command.Parameters.AddWithValue("@selectedmap", SelectedMap);
						command.Parameters.AddWithValue("@percentcorrect", PercentCorrect);
						var DeletedInt = (Deleted ? 1 : 0);
						command.Parameters.AddWithValue("@deleted", DeletedInt);

						command.ExecuteNonQuery();
					}
					conn.Close();
				}

				ExistsInDatabase = true;
			}

		}

		/// <summary>
		/// Returns the object to the state of a new, never-loaded one; called after a failed Load
		/// and by Delete.
		/// </summary>
		void ClearObject()
		{
			SelectedMapFileSyncTopicHistoryID = Guid.Empty;
			FieldOperationID = Guid.Empty;
			SelectedMap = "";
			PercentCorrect = string.Empty!;
			Deleted = false;
			ExistsInDatabase = false;
		}
		#endregion

		#region Delete Methods
		public void Delete()
		{
			Delete(true);
		}

		/// <summary>
		/// Soft delete: sets deleted=1 on the row for the current ID and keeps the row. With
		/// AddRevision, the deleted revision is recorded first, while the ID is still set, and
		/// ClearObject then empties the properties.
		/// </summary>
		public void Delete(bool AddRevision)
		{
			if (AddRevision)
			{
				NewDeletedRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				string sql = "Update fieldoperationgroundtruthdata set deleted=1 WHERE fieldoperationid=@fieldoperationid";
				using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (var command = new SQLiteCommand(sql, conn))
					{
						conn.Open();
						command.Parameters.AddWithValue("@fieldoperationid", FieldOperationID);
						command.ExecuteNonQuery();

						//clear this object so we dont try to use it for something else
						ClearObject();
					}
					conn.Close();
				}
			}

			// Set after ClearObject, which had reset Deleted to false, so the emptied object still
			// reports itself as deleted.
			Deleted = true;
		}

		#endregion

	}
}
