/*
 * Maps one row of the farmzoneconfigs table, which links a farm ID to a zone config ID, onto an
 * editable object with load, save and soft delete. Each database step opens its own SQLite
 * connection from DBInfo and runs inside a lock on the DatabaseLocker type, so calls in this
 * process that take the same lock are serialized. SaveObject first queries for the ID and then
 * chooses between UPDATE and INSERT, adding a revision record through the BaseRow helpers when
 * asked. Delete only sets the deleted flag in the table and then clears the in-memory fields.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Helper;
using NLog;

namespace CropRecordsClientDB
{
	public class FarmZoneConfig : BaseRow, IFarmZoneConfig
	{
		// Overriden function from BaseRow
		public override Guid RowID()
		{
			return FarmZoneConfigID;
		}


        public bool Obsolete { get; set; }
        private Logger logger = LogManager.GetCurrentClassLogger();

		public Guid FarmZoneConfigID { get; set; } = Guid.Empty;
		public Guid FarmID { get; set; } = Guid.Empty;
		public Guid ZoneConfigID { get; set; } = Guid.Empty;



		/// <summary>
		/// Starts as an empty object with an empty ID; the first save assigns a new GUID.
		/// </summary>
		public FarmZoneConfig(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
		}

		/// <summary>
		/// Loads an object from the database, and have it encapsulated ready to be edited.
		/// <para>If loading failed then the object created will be an empty object - ready for data to be entered.</para>
		/// </summary>
		/// <param name="dbinfo">The database</param>
		/// <param name="FarmZoneConfigID">The object id, of the object to load</param>
		public FarmZoneConfig(DBInfo dbinfo, Guid FarmZoneConfigID)
		{
			// If no row is found, all fields are cleared, so ExistsInDatabase tells a found row
			// from a new one.
			init();
			DBInfo = dbinfo;
			Load(FarmZoneConfigID);
		}

		/// <summary>
		/// Basic initialization of the object.  Sets type names of the extended row object, for database work.
		/// FarmZoneConfigID.
		///  FarmID.
		///  ZoneConfigID.
		/// </summary>
		private void init()
		{
			TableName = "farmzoneconfigs";
			ObjectName = "farmzoneconfig";
		}

		#region CRUD


        /// <summary>
        /// Load object from database.
        /// </summary>
        /// <param name="FarmZoneConfigIDToLoad">Id of the object in database.</param>
        /// <returns>true if found</returns>
		public bool Load(Guid FarmZoneConfigIDToLoad)
		{
            // The ID is set before the query, but ClearObject empties it again when nothing
            // matches, so after a miss FarmZoneConfigID is Guid.Empty rather than the requested
            // ID.
            FarmZoneConfigID = FarmZoneConfigIDToLoad;
            bool loaded = false;
			if (FarmZoneConfigIDToLoad != Guid.Empty)
			{
				// The lock is on the shared Type object, so it serializes with any other code in
				// the process that locks typeof(DatabaseLocker).
				lock (typeof(DatabaseLocker))
				{
					string comm = "SELECT * FROM farmzoneconfigs WHERE farmzoneconfigid=@farmzoneconfigid";
					using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
					{
						conn.Open();
						using (SQLiteCommand cmd = new SQLiteCommand(comm, conn))
						{
							cmd.Parameters.AddWithValue("@farmzoneconfigid", FarmZoneConfigIDToLoad);
							using (var ad = new SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								DataTable dt = new DataTable();
								ad.Fill(dt);
								if (dt != null && dt.Rows.Count > 0)
								{
									DataRow row = dt.Rows[0];
									// The direct casts require farmid and zoneconfigid to come
									// back as Guid and the flags as long; any other stored type
									// throws InvalidCastException, which Load does not catch.
									FarmID = (Guid)row["farmid"];
									ZoneConfigID = (Guid)row["zoneconfigid"];
                                    long lObsolete = (long)row["obsolete"];
                                    Obsolete = lObsolete != 0;
                                    long lDeleted = (long)row["deleted"];
									Deleted = lDeleted != 0;
									loaded = true;
									ExistsInDatabase = true;
								}
							}
						}
						conn.Close();
					}

				}
			}
			if (!loaded)
			{
				ClearObject();
			}

			return loaded;
		}

		/// <summary>
		/// Returns the object to the state of a new one, including ExistsInDatabase false.
		/// </summary>
		private void ClearObject()
		{
			FarmZoneConfigID = Guid.Empty;
			FarmID = Guid.Empty;
			ZoneConfigID = Guid.Empty;
			Obsolete = false;
			Deleted = false;
			ExistsInDatabase = false;
		}

		/// <summary>
		/// Used for a received revision: the row is written without adding a new revision record.
		/// </summary>
		public bool Save(Revision revision)
		{
			return SaveObject(false);
		}
        /// <summary>
        /// The local edit path, which records a revision through NewRevision before writing.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Save object as insert new or update.<para> </para>
        /// Created/Updated date stamp are updated as needed. Also update revision log.
        /// </summary>
        /// <param name="AddRevision">true to update the revision pointer.</param>
        /// <returns>true if saved</returns>
        private bool SaveObject(bool AddRevision)
		{
			bool saved = false;
			try
			{
				// An empty ID marks a new object; the GUID is assigned here so that the existence
				// check and the following insert use the same ID.
				if (FarmZoneConfigID == Guid.Empty) FarmZoneConfigID = Guid.NewGuid();
				bool update = false;
				#region Check in database
				lock (typeof(DatabaseLocker))
				{
					string comm = "Select farmzoneconfigid From farmzoneconfigs WHERE farmzoneconfigid=@farmzoneconfigid";
					using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						using (SQLiteCommand cmd = new SQLiteCommand(comm, conn))
						{
							conn.Open();
							cmd.Parameters.AddWithValue("@farmzoneconfigid", FarmZoneConfigID);
							using (var ad = new SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								DataTable dt = new DataTable();
								ad.Fill(dt);
								// Any returned row means the ID already exists, so UpdateSaved
								// runs; otherwise InsertNew does.
								if (dt != null && dt.Rows.Count > 0) update = true;
							}
						}
					conn.Close();
					}
				}
				#endregion
				if (update)
				{
					saved = UpdateSaved(AddRevision);
				}
				else
				{
					saved = InsertNew(AddRevision);
				}
			}
			catch (Exception ex)
			{
				logger.Error("FarmZoneConfig SaveObject Failed: " + ex.ToString());
				saved = false;
				// The exception is logged and then rethrown, so callers see the failure instead of
				// a false return; failures inside UpdateSaved and InsertNew are caught there and
				// come back as false instead.
				throw;
			}
			return saved;
		}

		private bool UpdateSaved(bool AddRevision)
		{
			bool saved = false;
			try
			{
				// The revision is recorded before the UPDATE runs and is not undone if the UPDATE
				// then throws.
				if (AddRevision)
					NewRevision();
				lock (typeof(DatabaseLocker))
				{
				   string comm = "UPDATE farmzoneconfigs SET farmid=@farmid,zoneconfigid=@zoneconfigid,obsolete=@obsolete,deleted=@deleted  WHERE farmzoneconfigid=@farmzoneconfigid;";
					using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						conn.Open();
						using (SQLiteCommand cmd = new SQLiteCommand(comm, conn))
						{
							cmd.Parameters.AddWithValue("@farmid", FarmID);
							cmd.Parameters.AddWithValue("@zoneconfigid", ZoneConfigID);
							// Flags go into the table as 1 or 0, matching the long values read in
							// Load.
							long lObsolete = Obsolete ? 1 : 0;
							cmd.Parameters.AddWithValue("@obsolete", lObsolete);
							long lDeleted = Deleted ? 1 : 0;
							cmd.Parameters.AddWithValue("@deleted", lDeleted);
							cmd.Parameters.AddWithValue("@farmzoneconfigid", FarmZoneConfigID);
							// The affected-row count is not checked, so an ID with no stored row
							// still returns true.
							cmd.ExecuteNonQuery();
							saved = true;       // Assume it's saved unless we learn otherwise.
						}
						conn.Close();
					}
				ExistsInDatabase = true;
				}
			}
			catch (Exception ex)
			{
				logger.Error("FarmZoneConfig UpdateSaved Failed: " + ex.ToString());
				saved = false;
			}
			return saved;
		}

		private bool InsertNew(bool AddRevision)
		{
			bool saved = false;
			try
			{
				if (AddRevision)
					NewRevision();
				lock (typeof(DatabaseLocker))
				{
					// Parameters bind by name, so the order of the AddWithValue calls below does
					// not need to match the column list.
					string comm = "INSERT INTO farmzoneconfigs (farmzoneconfigid,deleted,farmid,zoneconfigid,obsolete) VALUES (@farmzoneconfigid,@deleted,@farmid,@zoneconfigid,@obsolete);";
					using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						conn.Open();
						using (SQLiteCommand cmd = new SQLiteCommand(comm, conn))
						{
							cmd.Parameters.AddWithValue("@farmid", FarmID);
							cmd.Parameters.AddWithValue("@zoneconfigid", ZoneConfigID);
							long lObsolete = Obsolete ? 1 : 0;
							cmd.Parameters.AddWithValue("@obsolete", lObsolete);
							long lDeleted = Deleted ? 1 : 0;
							cmd.Parameters.AddWithValue("@deleted", lDeleted);
							cmd.Parameters.AddWithValue("@farmzoneconfigid", FarmZoneConfigID);
							cmd.ExecuteNonQuery();
						}
						conn.Close();
					}
				ExistsInDatabase = true;
				saved = true;
				}
			}
			catch (Exception ex)
			{
				logger.Error("FarmZoneConfig InsertNew Failed:" + ex.ToString());
				saved = false;
			}
			return saved;
		}

		#endregion

		/// <summary>
		/// The local delete path, which always records a delete revision.
		/// </summary>
		public bool Delete()
		{
			return Delete(true);
		}

		/// <summary>
		/// Marks the object deleted...
		/// </summary>
		/// <param name="AddRevision">true to add a Delete revision record.</param>
		/// <returns>true if marked deleted</returns>
		public bool Delete(bool AddRevision)
		{
			// On success the object ends up empty but flagged deleted; a failure is logged and
			// returns false.
			bool deleted = false;
			try
			{
				if (AddRevision)
					NewDeletedRevision();

				lock (typeof(DatabaseLocker))
				{
					string comm = "Update farmzoneconfigs set deleted=1 WHERE farmzoneconfigid=@farmzoneconfigid";
					using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						using (SQLiteCommand cmd = new SQLiteCommand(comm, conn))
						{
							conn.Open();
							cmd.Parameters.AddWithValue("@farmzoneconfigid", FarmZoneConfigID);
							cmd.ExecuteNonQuery();
							// ClearObject empties the IDs and resets Deleted to false, and Deleted
							// is then set back to true below, so the result is an empty object
							// flagged deleted.
							ClearObject();
						}
						conn.Close();
					}
				}
				Deleted = true;
				deleted = true;
			}
			catch (Exception ex)
			{
				logger.Error("Field Delete Failed: " + ex.ToString());
				deleted = false;
			}
			return deleted;
		}

	}
}
