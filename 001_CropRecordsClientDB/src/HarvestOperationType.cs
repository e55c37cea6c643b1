/*
 * Represents one row of the harvestoperationtypes SQLite table, loaded by ID and written back over
 * a short-lived connection for each statement. SaveObject first selects by ID to choose between
 * update and insert; Save() records a new revision, while Save(Revision) writes without one. Each
 * successful insert, update or delete raises HarvestOperationType_Changed on DBInfo.CREventSource
 * when one is set. Errors are logged through NLog and reported as false, not thrown. Delete only
 * sets the deleted column and keeps the row.
 */
using System;
using System.Data;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data.SQLite;
using System.IO;
using CropRecordsPCL;
using NLog;
using CropRecordsPCL.Models;
using CropRecordsClientDB;


namespace CropRecordsClientDB
	{
	public class HarvestOperationType : BaseRow
		{


		/// <summary>
		/// The base class's row key is the harvest operation type ID.
		/// </summary>
		public override Guid RowID()
			{
				return HarvestOperationTypeID;
			}
		public bool Obsolete { get; set; }
		public Guid HarvestOperationTypeID { get; set; } = Guid.Empty;
		public string Description { get; set; } = "";
		/// <summary>
		/// New objects get the current UTC ticks, a value that grows with time, until a sort order
		/// is set or loaded.
		/// </summary>
		public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

		


		public HarvestOperationType(DBInfo dbinfo)
			{
				init();
				this.DBInfo = dbinfo;
			}
		/// <summary>
		/// If no row matches, Load calls Clear and the ID becomes Guid.Empty; callers that need the
		/// ID must set it again, as the factories and sync classes do.
		/// </summary>
		public HarvestOperationType(DBInfo dbinfo, Guid HarvestOperationTypeID)
			{
				init();
				this.DBInfo = dbinfo;
				this.Load(HarvestOperationTypeID);
			}
		private void init()
			{
				TableName = "harvestoperationtypes";
				ObjectName = "harvestoperationtype";
			}
		public bool Save()
			{
				// Used for local edits: the true flag makes the write call NewRevision first.
				return SaveObject(true);
			}
		public bool Save(Revision rev)
			{
				// Used when applying received revisions: rev is not read here, and false skips
				// NewRevision.
				return SaveObject(false);
			}
		public bool SaveObject(bool AddRevision)
			{
				bool Success = false;
				try
					{
						// An unsaved object with no ID gets a new GUID on its first save.
						if (HarvestOperationTypeID == Guid.Empty)
							{
								HarvestOperationTypeID = Guid.NewGuid();
							}
						// Exists is decided by a separate query on its own connection before the
						// write.
						bool Exists = false;
						string SQL = "SELECT harvestoperationtypeid FROM harvestoperationtypes WHERE harvestoperationtypeid=@harvestoperationtypeid";
						using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
							{
								con.Open();
								using (SQLiteCommand Command = new SQLiteCommand(SQL, con))
									{
										Command.Parameters.AddWithValue("@harvestoperationtypeid", HarvestOperationTypeID);
										using (DataTable dt = new DataTable())
											{
												using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(Command, TimingLogger))
													{
														adapter.Fill(dt);
														if (dt != null && dt.Rows.Count > 0)
															{
																Exists = true;
															}
													}
											}
									}
								con.Close();
							}
						if (Exists)
							{
                Success = UpdateSaved(AddRevision);
							}
						else
							{
								Success = InsertNew(AddRevision);
							}
					}
				catch (Exception ex)
					{
						LogManager.GetCurrentClassLogger().Error(ex.ToString());
						Success = false;
					}
				return Success;
			}

		/// <summary>
		/// Returns false and clears the fields when the ID is Guid.Empty, no row matches, or
		/// reading fails.
		/// </summary>
		public bool Load(Guid HarvestOperationTypeIDToLoad)
			{
				bool Success = false;
				try
					{
						if (HarvestOperationTypeIDToLoad != Guid.Empty)
							{
								string SQL = "SELECT * FROM harvestoperationtypes WHERE harvestoperationtypeid=@harvestoperationtypeid";
								using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
									{
										con.Open();
										using (SQLiteCommand Command = new SQLiteCommand(SQL, con))
											{
												Command.Parameters.AddWithValue("@harvestoperationtypeid", HarvestOperationTypeIDToLoad);
												using (DataTable dt = new DataTable())
													{
														using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(Command, TimingLogger))
															{
																adapter.Fill(dt);
																if (dt != null && dt.Rows.Count > 0)
																	{
																		DataRow dr = dt.Rows[0];
																		HarvestOperationTypeID = HarvestOperationTypeIDToLoad;
																		Description = dr["description"].ToString();
																		// The unboxing casts need these columns to come back
																		// as 64-bit integers; anything else throws and is
																		// caught below as a failed load.
																		SortOrder = (long)dr["sortorder"];
																		long deleted = (long)dr["deleted"];
																		Deleted = deleted == 0 ? false : true;
																		long obsolete = (long)dr["obsolete"];
																		Obsolete = obsolete == 0 ? false : true;
																		Success = true;
																		ExistsInDatabase = true;
																	}
															}
													}
											}
										con.Close();
									}

							}
						// Clear leaves Deleted untouched, so a failed load does not reset that
						// flag.
						if (Success == false)
							{
								Clear();
							}
					}
				catch (Exception ex)
					{
						LogManager.GetCurrentClassLogger().Error(ex.ToString());
						Success = false;
					}
				return Success;
			}
		/// <summary>
		/// Overwrites description, sort order and both flags for the existing row; the ID is only
		/// the match key.
		/// </summary>
		private bool UpdateSaved(bool AddRevision)
			{
				bool Success = false;
				try
					{
						if (AddRevision == true)
							{
								// The revision is recorded before the row is written, so it exists
								// even when the update then fails.
								NewRevision();
							}
						string SQL = "UPDATE harvestoperationtypes SET description=@description,sortorder=@sortorder,deleted=@deleted,obsolete=@obsolete " + " WHERE harvestoperationtypeid=@harvestoperationtypeid;";
						using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
							{
								con.Open();
								using (SQLiteCommand Command = new SQLiteCommand(SQL, con))
									{
										Command.Parameters.AddWithValue("@description", Description);
										Command.Parameters.AddWithValue("@sortorder", SortOrder);
										Command.Parameters.AddWithValue("@harvestoperationtypeid", HarvestOperationTypeID);
										long deleted = Deleted == true ? 1 : 0;
										Command.Parameters.AddWithValue("@deleted", deleted);
										long obsolete = Obsolete == true ? 1 : 0;
										Command.Parameters.AddWithValue("@obsolete", obsolete);
										Command.ExecuteNonQuery();
									}
								con.Close();
							}
						ExistsInDatabase = true;
						// The Update event is raised only after the write succeeded, and only when
						// an event source is set.
						if (DBInfo.CREventSource != null)
							{
								this.DBInfo.CREventSource.HarvestOperationType_Changed(this.HarvestOperationTypeID, CREventTypeVerb.Update);
							}
						Success = true;
					}
				catch (Exception ex)
					{
						LogManager.GetCurrentClassLogger().Error(ex.ToString());
						Success = false;
					}
				return Success;
			}

		/// <summary>
		/// Inserts all five columns; it is reached only when the existence check found no row for
		/// the ID.
		/// </summary>
		private bool InsertNew(bool AddRevision)
			{
				bool Success = false;
				try
					{
						if (AddRevision == true)
							{
								NewRevision();
							}
						string SQL = "INSERT INTO harvestoperationtypes (harvestoperationtypeid,description,deleted,obsolete,sortorder)" + " VALUES (@harvestoperationtypeid,@description,@deleted,@obsolete,@sortorder);";
						using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
							{
								con.Open();
								using (SQLiteCommand Command = new SQLiteCommand(SQL, con))
									{
										Command.Parameters.AddWithValue("@harvestoperationtypeid", HarvestOperationTypeID);
										long deleted = Deleted == true ? 1 : 0;
										Command.Parameters.AddWithValue("@deleted", deleted);
										Command.Parameters.AddWithValue("@description", Description);
										long obsolete = Obsolete == true ? 1 : 0;
										Command.Parameters.AddWithValue("@obsolete", obsolete);
										Command.Parameters.AddWithValue("@sortorder", SortOrder);
										Command.ExecuteNonQuery();
									}
								con.Close();
							}
						ExistsInDatabase = true;
						// New rows raise Create rather than Update.
						if (DBInfo.CREventSource != null)
							{
								this.DBInfo.CREventSource.HarvestOperationType_Changed(this.HarvestOperationTypeID, CREventTypeVerb.Create);
							}
						Success = true;
					}
				catch (Exception ex)
					{
						LogManager.GetCurrentClassLogger().Error(ex.ToString());
						Success = false;
					}
				return Success;
			}

		/// <summary>
		/// Resets the fields to their initial defaults, including a fresh tick-based SortOrder.
		/// </summary>
		private void Clear()
			{
				HarvestOperationTypeID = Guid.Empty;
				Description = "";
				SortOrder = DateTime.UtcNow.Ticks;
				Obsolete = false;
			}
    public bool Delete()
    {
      return Delete(true);
    }
    /// <summary>
    /// Soft delete: only the deleted column is set to 1; the other columns stay as stored.
    /// </summary>
    public bool Delete(bool AddRevision)
		{
			bool Success = false;
			try
				{
            if (AddRevision == true)
            {
              // The deleted revision is recorded before the row is flagged.
              NewDeletedRevision();
            }

            string SQL = "Update harvestoperationtypes set deleted=1 WHERE harvestoperationtypeid=@harvestoperationtypeid";
					using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
						{
							con.Open();
							using (SQLiteCommand Command = new SQLiteCommand(SQL, con))
								{
									Command.Parameters.AddWithValue("@harvestoperationtypeid", HarvestOperationTypeID);
									Command.ExecuteNonQuery();
								}
							con.Close();
						}
					// Clear empties the ID, so it is kept first for the Destroy event.
					Guid DeletedID = HarvestOperationTypeID;
					Clear();
					Deleted = true;
					if (DBInfo.CREventSource != null)
						{
							this.DBInfo.CREventSource.HarvestOperationType_Changed(DeletedID, CREventTypeVerb.Destroy);
						}
					Success = true;

				}
			catch (Exception ex)
				{
					LogManager.GetCurrentClassLogger().Error(ex.ToString());
					Success = false;
				}
			return Success;
		}




		}
	}
