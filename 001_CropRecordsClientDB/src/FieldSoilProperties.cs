/*
 * Maps the single fieldsoilproperties row stored under a field's ID to an object that holds the
 * soil-properties table twice: as a parsed object and as version-1 JSON. Load reads the row and
 * parses the JSON. SaveObject serializes the parsed table back, checks whether a row with that
 * field ID exists, and then calls UpdateSaved or InsertNew, each of which raises a change event.
 * Delete only flags the row as deleted. Every database step opens its own connection inside a lock
 * on the DatabaseLocker type, so these steps are serialized with any other code that locks on the
 * same type.
 */
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;
namespace CropRecordsClientDB;

public class FieldSoilProperties : BaseRow, CropRecordsPCL.Models.IFieldSoilProperties
{
	private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

	/// <summary>
	/// Guid.Empty means no field yet: Load with an empty ID skips the query, and SaveObject
	/// replaces the empty ID with a new GUID.
	/// </summary>
	public Guid FieldID { get; set; } = Guid.Empty;
	/// <summary>
	/// SaveObject rebuilds this text from FieldSoilPropertiesTable before each write whenever that
	/// table is non-null.
	/// </summary>
	public string SoilPropertiesTableJson { get; set; } = "";
	/// <summary>
	/// Load accepts only "1" as a stored version; any other value makes it throw.
	/// </summary>
	public string JsonVersion { get; set; } = "1";

	// This parses from json to the FieldSoilPropertiesTable
	// When version 2+ comes out, this function will match the version and parse the appropriate object
    public CropRecordsPCL.Models.FieldSoilPropertiesTable FieldSoilPropertiesTable { get; private set; } = new CropRecordsPCL.Models.FieldSoilPropertiesTable();

    /// <summary>
    /// The field's ID is also this row's ID, which is why every query in this class filters on
    /// fieldid.
    /// </summary>
    public override Guid RowID()
	{
		return FieldID;
	}

	public Field Field
	{
		get
		{
			// Builds a new Field from the current DBInfo and FieldID on every read, so nothing is
			// cached and a changed FieldID shows up at once.
			return new Field(this.DBInfo, FieldID);
		}
		set
		{
			// Assigning null leaves FieldID unchanged.
			if (value == null) return;
			FieldID = value.FieldID;
		}
	}

	public FieldSoilProperties(DBInfo dbinfo)
	{
		init();
		this.DBInfo = dbinfo;
	}
	public FieldSoilProperties(DBInfo dbinfo, Guid fieldID)
	{
		init();
		this.DBInfo = dbinfo;
		// Loads at once; on a miss the object keeps fieldID with ExistsInDatabase false, so a
		// later Save inserts it.
		Load(fieldID);
	}

	private void init()
	{
		this.TableName = "fieldsoilproperties";
		this.ObjectName = "fieldsoilproperty";
	}

	public bool Reload()
	{
		return Load(FieldID);
	}

	/// <summary>
	/// Returns false and clears every stored value except the field ID when the ID is empty or no row is found, so
	/// callers should check the result before using the fields.
	/// </summary>
	public bool Load(Guid FieldIDToLoad)
	{
		// FieldID is set before the query, so it already holds the requested ID if the version
		// check below throws.
		FieldID = FieldIDToLoad;
		bool returnValue = false;

		if (FieldIDToLoad != Guid.Empty)
		{
			lock (typeof(DatabaseLocker))
			{
				string query = "SELECT * FROM fieldsoilproperties WHERE fieldid=@fieldid";

				using (System.Data.SQLite.SQLiteConnection dbcon = new System.Data.SQLite.SQLiteConnection(this.DBInfo.ConnectionString))
				{
					dbcon.Open();
					using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(query, dbcon))
					{
						cmd.Parameters.AddWithValue("@fieldid", FieldIDToLoad);

						using (SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, this.TimingLogger))
						{
							System.Data.DataTable dt = new System.Data.DataTable();
							dataAdapter.Fill(dt);

							if (dt != null && dt.Rows.Count > 0)
							{
								System.Data.DataRow dr = dt.Rows[0];
								FieldID = FieldIDToLoad;

								SoilPropertiesTableJson = dr["soilpropertiestablejson"].ToString();
								JsonVersion = dr["jsonversion"].ToString();
								// A version-1 payload that fails to parse falls back to an empty
								// table instead of failing the load; an unknown version throws out
								// of Load after the JSON and version columns have already been
								// copied into the properties.
								if (JsonVersion == "1")
								{
									try
									{
										FieldSoilPropertiesTable = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Models.FieldSoilPropertiesTable>(SoilPropertiesTableJson);
									}
									catch
									{
										FieldSoilPropertiesTable = new CropRecordsPCL.Models.FieldSoilPropertiesTable();
									}
								}
								else
								{
									throw new Exception("soilpropertiestablejson version is incorrect.  Expected 1 but was " + JsonVersion);
								}

								// The deleted column holds an integer: 0 means live and any other
								// value means deleted.
								long deletedLong = (long)dr["deleted"];
								this.Deleted = deletedLong != 0;

								ExistsInDatabase = true;
								returnValue = true;
							}
						}
					}
					dbcon.Close();
				}
			}
		}

		if (!returnValue)
		{
			Clear();
			FieldID = FieldIDToLoad;
		}

		return returnValue;
	}

	/// <summary>
	/// Resets the stored columns and both flags but does not touch the parsed
	/// FieldSoilPropertiesTable.
	/// </summary>
	private void Clear()
	{
		FieldID = Guid.Empty;
		SoilPropertiesTableJson = "";
		JsonVersion = "";

		Deleted = false;
		ExistsInDatabase = false;
	}

	/// <summary>
	/// Writes without calling NewRevision.
	/// </summary>
	public bool Save(Revision revision)
	{
		return SaveObject(false);
	}
	/// <summary>
	/// Calls NewRevision before writing.
	/// </summary>
	public bool Save()
	{
		return SaveObject(true);
	}
	private bool SaveObject(bool AddRevision)
	{
		// sync object to json
		if (FieldSoilPropertiesTable != null)
		{
            // The parsed table decides what is stored: its serialization replaces
            // SoilPropertiesTableJson, and the version is reset to 1.
            SoilPropertiesTableJson = Newtonsoft.Json.JsonConvert.SerializeObject(FieldSoilPropertiesTable);
			JsonVersion = "1";
        }

		// save to DB
		bool returnValue = false;

		try
		{
			// A new object gets its ID here, so the INSERT always has a key, and the instance
			// keeps the generated ID.
			if (FieldID == Guid.Empty) FieldID = Guid.NewGuid();

			// The database is queried every time, not ExistsInDatabase, so an object built without
			// loading still updates an existing row.
			bool FieldSoilProperties_FieldSoilPropertiesID_Exists = false;

			lock (typeof(DatabaseLocker))
			{
				string query = "Select fieldid From fieldsoilproperties WHERE fieldid=@fieldid";

				using (System.Data.SQLite.SQLiteConnection dbcon = new System.Data.SQLite.SQLiteConnection(this.DBInfo.ConnectionString))
				using (System.Data.SQLite.SQLiteCommand cmdExists = new System.Data.SQLite.SQLiteCommand(query, dbcon))
				{
					dbcon.Open();
					cmdExists.Parameters.AddWithValue("@fieldid", FieldID);

					using (SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(cmdExists, this.TimingLogger))
					{
						System.Data.DataTable dataTable = new System.Data.DataTable();
						dataAdapter.Fill(dataTable);
						if (dataTable != null && dataTable.Rows.Count > 0)
						{
							FieldSoilProperties_FieldSoilPropertiesID_Exists = true;
						}
					}
					dbcon.Close();
				}
			}

			if (FieldSoilProperties_FieldSoilPropertiesID_Exists)
			{
				returnValue = UpdateSaved(AddRevision);
			}
			else
			{
				returnValue = InsertNew(AddRevision);
			}
		}
		catch (Exception ex)
		{
			// Errors from the existence check are logged and rethrown; UpdateSaved and InsertNew
			// catch their own errors, log them and return false.
			logger.Error("FieldSoilProperties SaveObject Failed: " + ex.ToString());
			returnValue = false;
			throw;
		}
		return returnValue;
	}
	private bool UpdateSaved(bool AddRevision)
	{
		bool returnValue = false;
		try
		{
			if (AddRevision) NewRevision();

			lock (typeof(DatabaseLocker))
			{
				string query = "UPDATE fieldsoilproperties SET soilpropertiestablejson=@soilpropertiestablejson,jsonversion=@jsonversion,deleted=@deleted  WHERE fieldid=@fieldid;";

				using (System.Data.SQLite.SQLiteConnection dbcon = new System.Data.SQLite.SQLiteConnection(this.DBInfo.ConnectionString))
				using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(query, dbcon))
				{
					dbcon.Open();

					cmd.Parameters.AddWithValue("@fieldid", FieldID);
					cmd.Parameters.AddWithValue("@soilpropertiestablejson", SoilPropertiesTableJson);
					cmd.Parameters.AddWithValue("@jsonversion", JsonVersion);

					// Written as 0 or 1, matching how Load reads the column.
					long deletedLong = (Deleted == true) ? 1 : 0;
					cmd.Parameters.AddWithValue("@deleted", deletedLong);

					cmd.ExecuteNonQuery();
					dbcon.Close();
				}
				ExistsInDatabase = true;
				// The event is raised inside the lock and only after the UPDATE ran; when
				// CREventSource is null no event is raised.
				if (this.DBInfo.CREventSource != null) this.DBInfo.CREventSource.FieldSoilProperties_Changed(FieldID, CREventTypeVerb.Update);
			}
			returnValue = true;
		}
		catch (Exception ex)
		{
			logger.Error("FieldSoilProperties UpdateSaved Failed: " + ex.ToString());
			returnValue = false;
		}
		return returnValue;
	}
	private bool InsertNew(bool AddRevision)
	{
		bool returnValue = false;
		try
		{
			if (AddRevision) NewRevision();

			lock (typeof(DatabaseLocker))
			{
				string query = "INSERT INTO fieldsoilproperties (fieldid,deleted,soilpropertiestablejson,jsonversion) VALUES (@fieldid,@deleted,@soilpropertiestablejson,@jsonversion);";

				using (System.Data.SQLite.SQLiteConnection dbcon = new System.Data.SQLite.SQLiteConnection(this.DBInfo.ConnectionString))
				using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(query, dbcon))
				{
					dbcon.Open();

					cmd.Parameters.AddWithValue("@fieldid", FieldID);
					cmd.Parameters.AddWithValue("@soilpropertiestablejson", SoilPropertiesTableJson);
					cmd.Parameters.AddWithValue("@jsonversion", JsonVersion);

					long deletedLong = (Deleted == true) ? 1 : 0;
					cmd.Parameters.AddWithValue("@deleted", deletedLong);

					cmd.ExecuteNonQuery();
					dbcon.Close();
				}
				ExistsInDatabase = true;
				// Listeners receive Create here and Update from UpdateSaved, which tells them
				// whether the row was new.
				if (this.DBInfo.CREventSource != null) this.DBInfo.CREventSource.FieldSoilProperties_Changed(FieldID, CREventTypeVerb.Create);
			}
			returnValue = true;
		}
		catch (Exception ex)
		{
			logger.Error("FieldSoilProperties InsertNew Failed:" + ex.ToString());
			returnValue = false;
		}
		return returnValue;
	}

	public bool Delete()
	{
		return Delete(true);
	}
	public bool Delete(bool AddRevision)
	{
		bool returnValue = false;
		try
		{
			if (AddRevision) NewDeletedRevision();

			// The ID is captured because Clear below empties FieldID, and the Destroy event still
			// needs it.
			Guid fieldSoilPropertiesid = FieldID;

			lock (typeof(DatabaseLocker))
			{
				// The row stays in the table; Load still finds it afterwards and reports Deleted
				// as true.
				string query = "Update fieldsoilproperties set deleted=1 WHERE fieldid=@fieldid";

				using (System.Data.SQLite.SQLiteConnection dbcon = new System.Data.SQLite.SQLiteConnection(this.DBInfo.ConnectionString))
				using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(query, dbcon))
				{
					dbcon.Open();

					cmd.Parameters.AddWithValue("@fieldid", FieldID);
					cmd.ExecuteNonQuery();

					Clear();

					dbcon.Close();
				}
				// Set after Clear, which resets Deleted, so the object ends with FieldID empty and
				// Deleted true.
				Deleted = true;
			}
			returnValue = true;
			if (this.DBInfo.CREventSource != null) this.DBInfo.CREventSource.FieldSoilProperties_Changed(fieldSoilPropertiesid, CREventTypeVerb.Destroy);
		}
		catch (Exception ex)
		{
			logger.Error("Field Delete Failed: " + ex.ToString());
			returnValue = false;
		}
		return returnValue;
	}
}
