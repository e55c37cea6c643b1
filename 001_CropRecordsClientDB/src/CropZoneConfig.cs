using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using NLog;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
	/// <summary>
	/// One local row that links a crop to a zone setup. Rows are only marked deleted, never
	/// removed, so the deleted state can still be sent in sync.
	/// </summary>
	public class CropZoneConfig : BaseRow, ICropZoneConfig
	{
		// Overriden function from BaseRow
		public override Guid RowID()
		{
			return CropZoneConfigID;
		}

		public bool Obsolete { get; set; }

		public Guid CropZoneConfigID { get; set; } = Guid.Empty;
		public Guid CropID { get; set; } = Guid.Empty;
		public Guid ZoneConfigID { get; set; } = Guid.Empty;

		public CropZoneConfig(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
        }

		/// <summary>
		/// Loads an object from the database, and have it encapsulated ready to be edited.
		/// <para>If loading failed then the object created will be an empty object - ready for data to be entered.</para>
		/// </summary>
		/// <param name="dbinfo">The database</param>
		/// <param name="CropZoneConfigID">The object id, of the object to load</param>
		public CropZoneConfig(DBInfo dbinfo, Guid CropZoneConfigID)
		{
			init();
			DBInfo = dbinfo;
			Load(CropZoneConfigID);
		}

		/// <summary>
		/// Basic initialization of the object.  Sets type names of the extended row object, for database work.
		///  CropZoneConfigID.
		///  CropID.
		///  ZoneConfigID.
		/// </summary>
		private void init()
		{
			TableName = "cropzoneconfigs";
			ObjectName = "cropzoneconfig";
		}

		/// <summary>
		/// Saves the extended row object
		/// CropZoneConfigID.
		/// CropID.
		/// ZoneConfigID.
		/// </summary>
		public void Save()
		{
			SaveObject(true);
		}

		/// <summary>
		/// Saves the extended row object
		/// </summary>
		/// CropZoneConfigID.
		/// CropID.
		/// ZoneConfigID.
		/// <param name="rev">The received revision; no new revision record is added.</param>
		public void Save(Revision rev)
		{
			// The received revision already exists, so saving here must not write another one; the
			// argument itself is not used.
			SaveObject(false);
		}


		/// <summary>
		/// Save object as insert new or update.<para> </para>
		/// Created/Updated date stamp are updated as needed. Also update revision log.
		/// </summary>
		/// <returns>true if saved</returns>
		public bool SaveObject(bool AddRevision)
		{
			bool saved = false;
			try
			{
				// A new row gets its id just before the existence check, so that check then finds
				// nothing and the row is inserted.
				if (CropZoneConfigID == Guid.Empty) CropZoneConfigID = Guid.NewGuid();
				bool update = false;
				#region Check in database

				// This lookup decides between UPDATE and INSERT. The choice is made by the row
				// being in the table, not by ExistsInDatabase.
				string comm = "Select cropzoneconfigid From cropzoneconfigs WHERE cropzoneconfigid=@cropzoneconfigid";
				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(comm, conn))
					{
						cmd.Parameters.AddWithValue("@cropzoneconfigid", CropZoneConfigID);
						using (var dt = new DataTable())
						{
							using (var ad = new SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								ad.Fill(dt);
								if (dt != null && dt.Rows.Count > 0) update = true;
							}
						}
					}
					conn.Close();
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
			{ LogManager.GetCurrentClassLogger().Error(ex.ToString()); }
			#region return result
			// Any exception is logged and turned into false; it is never passed on to the caller.
			return saved;
			#endregion
		}

        public bool Reload()
        {
            return Load(CropZoneConfigID);
        }

        #region CRUD

        /// <summary>
        /// Load object from database.
        /// </summary>
        /// <param name="CropZoneConfigIDToLoad">Id of the object in database.</param>
        /// <returns>true if found - on false the encapsulated item data will be cleared.</returns>
        public bool Load(Guid CropZoneConfigIDToLoad)
		{
			bool loaded = false;
			try
			{
				// An empty id is never looked up, so the object is cleared and false is returned.
				if (CropZoneConfigIDToLoad != Guid.Empty)
				{
					string comm = "SELECT * FROM cropzoneconfigs WHERE cropzoneconfigid=@cropzoneconfigid";
					using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
					{
						conn.Open();
						using (SQLiteCommand Cmd1 = new SQLiteCommand(comm, conn))
						{
							Cmd1.Parameters.AddWithValue("@cropzoneconfigid", CropZoneConfigIDToLoad);
							using (var dt = new DataTable())
							using (var ad = new SRSQLiteDataAdapter(Cmd1, TimingLogger))
							{

								ad.Fill(dt);
								if (dt != null && dt.Rows.Count > 0)
								{
									DataRow row = dt.Rows[0];

									CropZoneConfigID = CropZoneConfigIDToLoad;
									// The Guid columns are read through their string form here,
									// while FarmZoneConfig casts them to Guid directly.
									CropID = new Guid(row["cropid"].ToString());
									ZoneConfigID = new Guid(row["zoneconfigid"].ToString());
									long lDeleted = (long)row["deleted"];
									Deleted = lDeleted != 0;
									long lObsolete = (long)row["obsolete"];

									Obsolete = lObsolete != 0;
									loaded = true;
									ExistsInDatabase = true;
								}
							}
						}
						conn.Close();
					}
				}
				// On a miss or an empty id the fields are reset to Guid.Empty. Deleted and
				// Obsolete keep their earlier values.
				if (!loaded)
				{
					Clear();
				}
			}
			catch (Exception ex)
			{ LogManager.GetCurrentClassLogger().Error(ex.ToString()); }
			#region return result
			return loaded;
			#endregion
		}

		private bool UpdateSaved(bool AddRevision)
		{
			bool saved = false;
			try
			{
				// The revision is written before the row itself. If the row write then fails, the
				// revision record stays.
				if(AddRevision)
				NewRevision();
				DateTime dt = DateTime.Now.ToUniversalTime();

				string comm = "UPDATE cropzoneconfigs SET zoneconfigid=@zoneconfigid,cropid=@cropid,obsolete=@obsolete,deleted=@deleted  WHERE cropzoneconfigid=@cropzoneconfigid;";
				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(comm, conn))
					{
						cmd.Parameters.AddWithValue("@zoneconfigid", ZoneConfigID);
						cmd.Parameters.AddWithValue("@cropid", CropID);
						cmd.Parameters.AddWithValue("@cropzoneconfigid", CropZoneConfigID);
						// The flags are stored as 0 or 1 integers, and Load reads them back with a
						// long cast.
						long lDeleted = Deleted ? 1 : 0;
						cmd.Parameters.AddWithValue("@deleted", lDeleted);
						long lObsolete = Obsolete ? 1 : 0;
						cmd.Parameters.AddWithValue("@obsolete", lObsolete);
						cmd.ExecuteNonQuery();
					}
					conn.Close();
				}
				ExistsInDatabase = true; saved = true;
			}
			catch (Exception ex)
			{
				LogManager.GetCurrentClassLogger().Error(ex.ToString());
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
				string comm = "INSERT INTO cropzoneconfigs (cropzoneconfigid,zoneconfigid,cropid,obsolete,deleted) VALUES (@cropzoneconfigid,@zoneconfigid,@cropid,@obsolete,@deleted);";
				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(comm, conn))
					{
						cmd.Parameters.AddWithValue("@cropzoneconfigid", CropZoneConfigID);
						long lDeleted = Deleted ? 1 : 0;
						cmd.Parameters.AddWithValue("@deleted", lDeleted);
						long lObsolete = Obsolete ? 1 : 0;
						cmd.Parameters.AddWithValue("@obsolete", lObsolete);
						cmd.Parameters.AddWithValue("@zoneconfigid", ZoneConfigID);
						cmd.Parameters.AddWithValue("@cropid", CropID);
						cmd.ExecuteNonQuery();
					}
					conn.Close();
				}
				ExistsInDatabase = true;
				saved = true;
			}
			catch (Exception ex)
			{
				LogManager.GetCurrentClassLogger().Error(ex.ToString());
				saved = false;
			}
			return saved;
		}

		#endregion


		/// <summary>
		/// Clear data to default for new object.
		/// </summary>
		private void Clear()
		{
			CropZoneConfigID = Guid.Empty;
			ZoneConfigID = Guid.Empty;
			CropID = Guid.Empty;
			ExistsInDatabase = false;
		}


		/// <summary>
		/// Marks the object deleted.
		/// </summary>
		/// <returns>true if marked deleted</returns>
		public bool Delete()
		{
			return Delete(true);
		}

		/// <summary>
		/// Marks the object deleted... 
		/// </summary>
		/// <param name="AddRevision">true add a Delete revision record.</param>
		/// <returns>true if marked deleted</returns>
		public bool Delete(bool AddRevision)
		{
			bool deleted = false;
			try
			{
				if (AddRevision)
				NewDeletedRevision();

				// This only sets the flag and leaves every other column as it was.
				string comm = "Update cropzoneconfigs set deleted=1 WHERE cropzoneconfigid=@cropzoneconfigid";
				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(comm, conn))
					{
						cmd.Parameters.AddWithValue("@cropzoneconfigid", CropZoneConfigID);
						cmd.ExecuteNonQuery();
					}
					conn.Close();
				}
				// The fields are cleared after the row is flagged, so the object cannot act on
				// that id again. Deleted is set last because Clear leaves it untouched.
				Clear();
				Deleted = true;
				deleted = true;
			}
			catch (Exception ex)
			{
				LogManager.GetCurrentClassLogger().Error(ex.ToString());
				deleted = false;
			}
			#region return result
			return deleted;
			#endregion
		}
	}
}
