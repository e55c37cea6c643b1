/*
 * Stores one mapping-data record for each field operation in a local SQLite table, with
 * FieldOperationID as the key and two text columns. Constructing with an ID loads the row. Save,
 * for a local edit that adds a revision, and Save(Revision), for received data that adds none,
 * both go through SaveObject, which picks UpdateSaved or InsertNew by checking whether the key
 * already exists. Every database call opens a new connection under a lock on
 * typeof(DatabaseLocker), and Delete only sets the deleted column.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperationMappingData;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
	public class FieldOperationMappingData : BaseRow, IFieldOperationMappingData, IFieldOperationMappingDataProperties
	{
        /// <summary>
        /// The identity of the record is the field operation ID; there is no separate row key.
        /// </summary>
        public override Guid RowID()
        {
            return FieldOperationID;
        }
        public Guid FieldOperationID { get; set; } = Guid.Empty;
		/// <summary>
		/// Both text columns are copied unchanged in Load, UpdateSaved and InsertNew; a new or
		/// cleared object writes their empty-string defaults.
		/// </summary>
		public string LorbeBexName { get; set; } = "";
		public string ElevationSource { get; set; } = "";

		#region Initialization Methods
		//***** Initialization Methods ***** //
		public FieldOperationMappingData(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
		}

		/// <summary>
		/// Load runs immediately. When the ID is Empty or has no row, ClearObject leaves
		/// FieldOperationID Empty, which is why FieldOperationMappingData_Sync sets the ID again
		/// after constructing.
		/// </summary>
		public FieldOperationMappingData(DBInfo dbinfo, Guid FieldOperationMappingDataID)
		{
			init();
			DBInfo = dbinfo;
			Load(FieldOperationMappingDataID);
		}

		private void init()
		{
			TableName = "fieldoperationmappingdata";
			ObjectName = "fieldoperationmappingdata";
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
		/// An Empty key is replaced by a new Guid before the lookup, so a never-saved object
		/// inserts under a fresh key. Once that row exists, the next save finds it and updates
		/// instead.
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
				string sql = "SELECT fieldoperationid FROM fieldoperationmappingdata WHERE fieldoperationid=@fieldoperationid";
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                using (var command = new SQLiteCommand(sql, conn))
                {
                    conn.Open();
                    command.Parameters.AddWithValue("@fieldoperationid", FieldOperationID);
                    using (var da = new SRSQLiteDataAdapter(command, TimingLogger))
                    {
                        var dt = new DataTable();
                        da.Fill(dt);
                        // Only whether a row with the key exists is used; its contents are
                        // ignored.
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
		/// Returns false without querying for an Empty ID. Any unsuccessful load resets all
		/// properties, including the requested ID.
		/// </summary>
		public bool Load(Guid fieldOperationIdToLoad)
		{
			bool success = false;

			if (fieldOperationIdToLoad != Guid.Empty)
			{
				lock (typeof(DatabaseLocker))
				{
					string sql = "SELECT * FROM fieldoperationmappingdata WHERE fieldoperationid=@fieldoperationid";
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
									LorbeBexName = dr["lorbebexname"].ToString()!;
									// The cast needs the deleted column as a 64-bit integer; 0
									// reads as false and any other value as true.
									var DeletedInt = (long)dr["deleted"];
									Deleted = (DeletedInt == 0 ? false : true);
									ElevationSource = dr["elevationsource"].ToString()!;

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
		/// NewRevision runs before the write when AddRevision is true; then both text columns and
		/// deleted are overwritten from the current properties.
		/// </summary>
		void UpdateSaved(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				string sql = "UPDATE fieldoperationmappingdata SET lorbebexname=@lorbebexname,elevationsource=@elevationsource,deleted=@deleted "
					+ " WHERE fieldoperationid=@fieldoperationid;";
				using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (var command = new SQLiteCommand(sql, conn))
					{

						command.Parameters.AddWithValue("@lorbebexname", LorbeBexName);
						command.Parameters.AddWithValue("@fieldoperationid", FieldOperationID);
						command.Parameters.AddWithValue("@elevationsource", ElevationSource);
						// Encoded as 1 or 0, which Load maps back to a bool.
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
		/// Inserts the key and every column; SaveObject set the key beforehand, so it is not Empty
		/// here.
		/// </summary>
		void InsertNew(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				string sql = "INSERT INTO fieldoperationmappingdata (fieldoperationid,lorbebexname,elevationsource,deleted) VALUES (@fieldoperationid,@lorbebexname,@elevationsource,@deleted);";
				using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (var command = new SQLiteCommand(sql, conn))
					{

						command.Parameters.AddWithValue("@fieldoperationid", FieldOperationID);
						command.Parameters.AddWithValue("@lorbebexname", LorbeBexName);
						command.Parameters.AddWithValue("@elevationsource", ElevationSource);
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
		/// Resets the object to a new, never-loaded state; used after a failed Load and by Delete.
		/// </summary>
		void ClearObject()
		{
			LorbeBexName = "";
			FieldOperationID = Guid.Empty;
			ElevationSource = "";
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
		/// Soft delete: deleted=1 is written for the current ID and the row is kept. With
		/// AddRevision, the deleted revision is recorded before ClearObject empties the properties.
		/// </summary>
		public void Delete(bool AddRevision)
		{
			if (AddRevision)
			{
				NewDeletedRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				string sql = "Update fieldoperationmappingdata set deleted=1 WHERE fieldoperationid=@fieldoperationid";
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

			// Set after ClearObject had reset it, so the cleared object still reports Deleted as
			// true.
			Deleted = true;
		}

		#endregion

	}
}
