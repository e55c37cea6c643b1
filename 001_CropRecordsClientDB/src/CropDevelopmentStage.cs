/*
 * Stores one row of the cropdevelopmentstages SQLite table as a mutable object keyed by a Guid.
 * Each database method opens its own connection from DBInfo.ConnectionString and closes it before
 * returning. Save looks up the row by ID and then runs either an UPDATE or an INSERT. Save, Load
 * and Delete can record a revision first and raise a CREventSource change event after the write.
 * Load fills the properties from the row, or clears them if no row is found. Delete only sets the
 * row's deleted flag. In the save, load and delete methods, exceptions are logged through NLog and
 * returned as false.
 */
using System;
using System.Data;
using Newtonsoft.Json;
using CropRecordsPCL;
using System.Data.SQLite;
using NLog;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;


namespace CropRecordsClientDB
{
	public class CropDevelopmentStage : BaseRow, ICropDevelopmentStage
	{
		public override Guid RowID()
		{
			return CropDevelopmentStageID;
		}

		#region Parent Object



		/// <summary>
		/// The getter builds a new Crop from CropID on every read instead of caching one. The
		/// setter copies only the ID, and a null assignment leaves CropID unchanged.
		/// </summary>
		public Crop Crop
		{
			get
			{
				return new Crop(DBInfo, CropID);
			}
			set
			{
				if (value != null)
				{
					CropID = value.CropID;
				}
			}
		}

		#endregion

		#region Constructors
		public CropDevelopmentStage(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
		}
		public CropDevelopmentStage(DBInfo dbinfo, Guid CropDevelopmentStageID)
		{
			// init must run before Load so TableName and ObjectName are set. If no row exists for
			// the ID, Load clears the fields, which leaves CropDevelopmentStageID empty.
			init();
			DBInfo = dbinfo;
			Load(CropDevelopmentStageID);
		}
		#endregion


		private void init()
		{
			TableName = "cropdevelopmentstages";
			ObjectName = "cropdevelopmentstage";
		}

		#region Properties
		public Guid CropDevelopmentStageID { get; set; } = Guid.Empty;

		public Guid CropID { get; set; } = Guid.Empty;

		public string DevelopmentStage { get; set; } = "";

		/// <summary>
		/// An unsaved stage gets the current UTC time in ticks, so stages created later start with
		/// larger sort values until they are reordered.
		/// </summary>
		public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;
		#endregion


		public bool Save()
		{

			// Passes true so a revision is recorded before the write.
			return SaveObject(true);

		}
		public bool Save(Revision rev)
		{

			// Passes false, so UpdateSaved and InsertNew skip their NewRevision call.
			return SaveObject(false);
		}

		public bool SaveObject(bool AddRevision)
		{

			var SaveSuccessful = false;


			try
			{

				// A newly generated ID has no row yet, so the existence check below finds nothing
				// and the object is inserted.
				if (CropDevelopmentStageID == Guid.Empty)
				{
					CropDevelopmentStageID = Guid.NewGuid();
				}

				var objExists = false;
				var querystr = "SELECT cropdevelopmentstageid FROM cropdevelopmentstages WHERE cropdevelopmentstageid=@cropdevelopmentstageid";

				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(querystr, conn))
					{
						cmd.Parameters.AddWithValue("@cropdevelopmentstageid", CropDevelopmentStageID);
						using (DataTable data = new DataTable())
						{ 
						  using	(var da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd,TimingLogger))
							{
								da.Fill(data);
								// A single matching row is enough to choose the UPDATE path. An
								// empty result leads to INSERT.
								if (data != null && data.Rows.Count > 0)
								{
									objExists = true;
								}
							}
						}


					}
					conn.Close();
				}

				//If CropDevelopmentStage exist then update saved object
				if (objExists)
				{
					SaveSuccessful = UpdateSaved(AddRevision);
				} //Otherwise save a new CropDevelopmentStage
				else
				{
					SaveSuccessful = InsertNew(AddRevision);
				}


			}
			catch (Exception ex)
			{
				LogManager.GetCurrentClassLogger().Error(ex.ToString());
				SaveSuccessful = false;
			}


			return SaveSuccessful;
		}

		public bool Reload()
		{
			return Load(CropDevelopmentStageID);
		}
		public bool Load(Guid CropDevelopmentStageIDToLoad)
		{

			var LoadSuccessful = false;

			try
			{

				// An empty ID skips the query and falls through to Clear, returning false.
				if (CropDevelopmentStageIDToLoad != Guid.Empty)
				{

					var querystr = "SELECT * FROM cropdevelopmentstages WHERE cropdevelopmentstageid=@cropdevelopmentstageid";

					using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						conn.Open();
						using (SQLiteCommand cmd = new SQLiteCommand(querystr, conn))
						{
							cmd.Parameters.AddWithValue("@cropdevelopmentstageid", CropDevelopmentStageIDToLoad);
							using (DataTable data = new DataTable())
							{
								using (var da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
								{
									da.Fill(data);
									if (data != null && data.Rows.Count > 0)
									{
										var dr = data.Rows[0];
										CropDevelopmentStageID = CropDevelopmentStageIDToLoad;

										// The cropid column is read through its string form and
										// parsed back into a Guid.
										CropID = new Guid(dr["cropid"].ToString());
										DevelopmentStage = dr["developmentstage"].ToString();
										// INTEGER columns come back from SQLite as Int64, so the
										// casts use that type.
										SortOrder = (Int64)dr["sortorder"];



										var DeletedV = (Int64)dr["deleted"];
										// Any non-zero value counts as deleted, matching the 0/1
										// values that the save methods write.
										Deleted = (DeletedV != 0);


										LoadSuccessful = true;

										ExistsInDatabase = true;
									}
								}

							}
						}
						conn.Close();
					}
				}

				//If loading did not succeed, clear the variables so we don't have a partially loaded object.
				if (LoadSuccessful == false)
				{
					// Clear resets the ID, crop, text and sort order, but not Deleted or
					// ExistsInDatabase.
					Clear();
				}




			}
			catch (Exception ex)
			{
				LogManager.GetCurrentClassLogger().Error(ex.ToString());
				LoadSuccessful = false;
			}

			return LoadSuccessful;
		}




		/// <summary>
		/// Update a CropDevelopmentStage object already existing in the database
		/// </summary>
		private bool UpdateSaved(bool AddRevision)
		{

			var Successful = false;

			try
			{
				//First add revision to track change to the objects
				if (AddRevision)
				{
					// The revision is recorded before the UPDATE runs, so it is still recorded if
					// the write then throws.
					NewRevision();
				}

				var querystr = "UPDATE "
						+ "cropdevelopmentstages "
						+ "SET "

						+ "developmentstage=@developmentstage,"

						+ "cropid=@cropid,"

						+ "sortorder=@sortorder,"

						+ "deleted=@deleted "
						+ " WHERE cropdevelopmentstageid=@cropdevelopmentstageid;";



				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(querystr, conn))
					{

						cmd.Parameters.AddWithValue("@developmentstage", DevelopmentStage);

						cmd.Parameters.AddWithValue("@cropid", CropID);

						cmd.Parameters.AddWithValue("@sortorder", SortOrder);

						cmd.Parameters.AddWithValue("@cropdevelopmentstageid", CropDevelopmentStageID);

						// The bool is stored as a 0/1 integer because the deleted column is
						// INTEGER.
						Int64 DeletedV = (Deleted == true) ? (1) : (0);
						cmd.Parameters.AddWithValue("@deleted", DeletedV);


						cmd.ExecuteNonQuery();
					}

					conn.Close();
				}



				ExistsInDatabase = true;
				Successful = true;


				// The event is raised only after ExecuteNonQuery returns without throwing, and it
				// carries the Update verb.
				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.CropDevelopmentStage_Changed(CropID, CropDevelopmentStageID, CREventTypeVerb.Update);
				}

			}
			catch (Exception ex)
			{
				LogManager.GetCurrentClassLogger().Error(ex.ToString());
				Successful = false;
			}

			return Successful;

		}



		private bool InsertNew(bool AddRevision)
		{
			var Successful = false;

			try
			{

				//First add revision to track change to the objects
				if (AddRevision)
				{
					NewRevision();
				}


				// The column list matches the CREATE TABLE in CropDevelopmentStage_DB. The
				// parameters are bound by name, so their order here does not matter.
				var querystr = "INSERT INTO cropdevelopmentstages (cropdevelopmentstageid,developmentstage,cropid,deleted,sortorder) VALUES (@cropdevelopmentstageid,@developmentstage,@cropid,@deleted,@sortorder);";




				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(querystr, conn))
					{
						cmd.Parameters.AddWithValue("@cropdevelopmentstageid", CropDevelopmentStageID);

						Int64 DeletedV = (Deleted == true) ? (1) : (0);
						cmd.Parameters.AddWithValue("@deleted", DeletedV);

						cmd.Parameters.AddWithValue("@developmentstage", DevelopmentStage);

						cmd.Parameters.AddWithValue("@cropid", CropID);

						cmd.Parameters.AddWithValue("@sortorder", SortOrder);

						cmd.ExecuteNonQuery();
					}

					conn.Close();
				}

				ExistsInDatabase = true;


				if (DBInfo.CREventSource != null)
				{
					// The Create verb tells listeners that this ID is new, unlike the Update
					// raised by UpdateSaved.
					DBInfo.CREventSource.CropDevelopmentStage_Changed(CropID, CropDevelopmentStageID, CREventTypeVerb.Create);
				}

				return true;
			}
			catch (Exception ex)
			{
				LogManager.GetCurrentClassLogger().Error(ex.ToString());
				Successful = false;
			}

			return Successful;
		}

		private void Clear()
		{
			CropDevelopmentStageID = Guid.Empty;
			DevelopmentStage = "";
			CropID = Guid.Empty;
			// The sort order is reset to the current ticks, the same value a freshly constructed
			// object gets.
			SortOrder = DateTime.UtcNow.Ticks;
		}



		/// <summary>
		/// Just marks our object as deleted
		/// </summary>
		public bool Delete()
		{
			return Delete(true);
		}
		public bool Delete(bool AddRevision)
		{
			var Successful = false;

			try
			{

				//First add revision to track change to the objects
				if (AddRevision)
				{
					// A deletion gets its own kind of revision rather than the one NewRevision
					// records.
					NewDeletedRevision();
				}

				// Both IDs are captured here because Clear below wipes them, and the Destroy event
				// still has to name the deleted stage.
				var EventCrop_ID = CropID;
				var EventSyncObject_ID = CropDevelopmentStageID;


				// This is a soft delete: only the flag changes, and the row and its other columns
				// remain.
				var querystr = "Update cropdevelopmentstages set deleted=1 WHERE cropdevelopmentstageid=@cropdevelopmentstageid";

				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(querystr, conn))
					{
						cmd.Parameters.AddWithValue("@cropdevelopmentstageid", CropDevelopmentStageID);
						cmd.ExecuteNonQuery();
					}

					conn.Close();
				}


				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.CropDevelopmentStage_Changed(EventCrop_ID, EventSyncObject_ID, CREventTypeVerb.Destroy);
				}


				// After this, the object has an empty ID, so a later Save would insert a fresh row
				// under a new Guid.
				Clear();
				Deleted = true;
				Successful = true;

			}
			catch (Exception ex)
			{
				LogManager.GetCurrentClassLogger().Error(ex.ToString());
				Successful = false;
			}

			return Successful;
		}





	}
}
