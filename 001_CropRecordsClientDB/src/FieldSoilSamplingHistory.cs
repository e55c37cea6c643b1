/*
 * Maps one fieldsoilsamplinghistories row, keyed by its own GUID, to an object holding field ID,
 * point number, latitude, longitude, sampled flag, creation ticks, label and contact ID. Load
 * queries by that ID and hands the row to LoadFromDataRow, which converts the columns and clears
 * everything on any conversion error. SaveObject picks UpdateSaved or InsertNew, and both bind the
 * same values through AddParameters. Delete only sets the deleted flag. Every database step locks
 * on the DatabaseLocker type and opens its own connection.
 */
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;
namespace CropRecordsClientDB;

public class FieldSoilSamplingHistory : BaseRow, CropRecordsPCL.Models.IFieldSoilSamplingHistory
{
	public Guid FieldSoilSamplingHistoryID { get; set; } = Guid.Empty;
	public Guid FieldID { get; set; } = Guid.Empty;
	/// <summary>
	/// -1 marks an object with no loaded point; Clear restores it.
	/// </summary>
	public int PointNumber { get; set; } = -1;
	public double Lat { get; set; }
	public double Lon { get; set; }
	public bool Sampled { get; set; }
	/// <summary>
	/// LoadFromDataRow reads this column with a direct long cast, so a stored value of any other
	/// type makes the load fail and clears the object.
	/// </summary>
	public long DateCreatedTicks { get; set; }
	public string Label { get; set; } = string.Empty;
	public Guid ContactID { get; set; } = Guid.Empty;

	/// <summary>
	/// Rows here have their own ID, unlike soil properties, which reuse the field ID.
	/// </summary>
	public override Guid RowID()
	{
		return FieldSoilSamplingHistoryID;
	}

	public FieldSoilSamplingHistory(DBInfo dbinfo)
	{
		Init();
		this.DBInfo = dbinfo;
	}

	public FieldSoilSamplingHistory(DBInfo dbinfo, Guid fieldSoilSamplingHistoryId)
	{
		Init();
		this.DBInfo = dbinfo;
		// Loads at once; on a miss the object keeps the ID with ExistsInDatabase false.
		Load(fieldSoilSamplingHistoryId);
	}

	private void Init()
	{
		this.TableName = "fieldsoilsamplinghistories";
		this.ObjectName = "fieldsoilsamplinghistory";
	}

	public bool Reload()
	{
		return Load(FieldSoilSamplingHistoryID);
	}

	public bool Load(Guid fieldSoilSamplingHistoryIdToLoad)
	{
		FieldSoilSamplingHistoryID = fieldSoilSamplingHistoryIdToLoad;
		bool returnValue = false;

		// Returns false before any query, with everything cleared and the ID left as Guid.Empty.
		if (fieldSoilSamplingHistoryIdToLoad == Guid.Empty)
		{
			Clear();
			return false;

        }

		lock (typeof(DatabaseLocker))
		{
			string query = "SELECT * FROM fieldsoilsamplinghistories WHERE fieldsoilsamplinghistoryid=@fieldsoilsamplinghistoryid";

			using (var dbcon = new System.Data.SQLite.SQLiteConnection(this.DBInfo.ConnectionString))
			using (var cmd = new System.Data.SQLite.SQLiteCommand(query, dbcon))
			{
				dbcon.Open();
                // The ID is bound as a string, the same form AddParameters writes, so the lookup
                // matches rows this class saved.
                cmd.Parameters.AddWithValue("@fieldsoilsamplinghistoryid", fieldSoilSamplingHistoryIdToLoad.ToString());

				using (var dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, this.TimingLogger))
				{
					System.Data.DataTable dt = new System.Data.DataTable();
					dataAdapter.Fill(dt);

					if (dt.Rows.Count > 0)
					{
						// Only the first row is used, and its result decides whether the object is
						// cleared below.
						returnValue = LoadFromDataRow(dt.Rows[0]);
					}
				}
				dbcon.Close();

			}
		}

		// Clear leaves the history ID alone, and the requested ID is assigned again so a failed
		// load keeps it.
		if (!returnValue)
		{
			Clear();
			FieldSoilSamplingHistoryID = fieldSoilSamplingHistoryIdToLoad;
        }
		return returnValue;
	}


	/// <summary>
	/// Fills the object from any row that has these columns, without running a query of its own;
	/// any cast or conversion error leaves the object cleared and returns false.
	/// </summary>
	public bool LoadFromDataRow(System.Data.DataRow dr)
	{
		try
		{
			// The three ID columns are cast straight to Guid, so each must come back from the
			// reader as a Guid value, not as text.
			FieldSoilSamplingHistoryID = (System.Guid)dr["fieldsoilsamplinghistoryid"];
			FieldID = (System.Guid)dr["fieldid"];
			PointNumber = Convert.ToInt32(dr["pointnumber"]);
			Lat = Convert.ToDouble(dr["lat"]);
			Lon = Convert.ToDouble(dr["lon"]);
			// Convert.ToBoolean treats any nonzero integer as true, matching the 0 or 1 that
			// AddParameters writes.
			Sampled = Convert.ToBoolean(dr["sampled"]);
			DateCreatedTicks = (long)dr["datecreatedticks"];
			Label = dr["label"].ToString();
			ContactID = (System.Guid)dr["contactid"];

			long deletedLong = (long)dr["deleted"];
			this.Deleted = deletedLong != 0;

			ExistsInDatabase = true;
			return true;
		}
		catch (Exception ex)
		{
			Console.WriteLine("Error loading FieldSoilSamplingHistory from DataRow: " + ex.Message);
			Clear();
			return false;
		}
	}

	/// <summary>
	/// Resets every value except FieldSoilSamplingHistoryID.
	/// </summary>
	private void Clear()
	{
		FieldID = Guid.Empty;
		PointNumber = -1;
		Lat = 0;
		Lon = 0;
		Sampled = false;
		DateCreatedTicks = 0;
		Label = string.Empty;
		ContactID = Guid.Empty;

		Deleted = false;
		ExistsInDatabase = false;
	}

	/// <summary>
	/// Writes without NewRevision; Save() calls NewRevision first.
	/// </summary>
	public void Save(Revision revision)
	{
		SaveObject(false);
	}

	public void Save()
	{
		SaveObject(true);
	}

	/// <summary>
	/// Nothing in this save path catches exceptions, so database errors reach the caller of Save.
	/// </summary>
	private void SaveObject(bool addRevision)
	{
		// A new object gets its GUID here, before the existence check, and keeps it.
		if (FieldSoilSamplingHistoryID == Guid.Empty) FieldSoilSamplingHistoryID = Guid.NewGuid();

		bool exists = false;

		// A loaded or already saved object goes straight to UPDATE; otherwise the table is
		// queried, so a fresh object whose ID is already stored still updates that row.
		if (ExistsInDatabase)
		{
			exists = true;
		}
		else
		{
			lock (typeof(DatabaseLocker))
			{
				string query = "SELECT fieldsoilsamplinghistoryid FROM fieldsoilsamplinghistories WHERE fieldsoilsamplinghistoryid=@fieldsoilsamplinghistoryid";

				using (var dbcon = new System.Data.SQLite.SQLiteConnection(this.DBInfo.ConnectionString))
				using (var cmd = new System.Data.SQLite.SQLiteCommand(query, dbcon))
				{
					dbcon.Open();
					cmd.Parameters.AddWithValue("@fieldsoilsamplinghistoryid", FieldSoilSamplingHistoryID.ToString());

					using (var dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, this.TimingLogger))
					{
						System.Data.DataTable dt = new System.Data.DataTable();
						dataAdapter.Fill(dt);
						if (dt.Rows.Count > 0)
						{
							exists = true;
						}
					}
				}
			}
		}

		if (exists)
		{
			UpdateSaved(addRevision);
		}
		else
		{
			InsertNew(addRevision);
		}
	}

	private void UpdateSaved(bool addRevision)
	{
		if (addRevision) NewRevision();

		lock (typeof(DatabaseLocker))
		{
			string query = @"UPDATE fieldsoilsamplinghistories SET 
                                fieldid=@fieldid, pointnumber=@pointnumber, lat=@lat, lon=@lon, 
                                sampled=@sampled, datecreatedticks=@datecreatedticks, label=@label, 
                                contactid=@contactid, deleted=@deleted
                                WHERE fieldsoilsamplinghistoryid=@fieldsoilsamplinghistoryid;";

			using (var dbcon = new System.Data.SQLite.SQLiteConnection(this.DBInfo.ConnectionString))
			using (var cmd = new System.Data.SQLite.SQLiteCommand(query, dbcon))
			{
				dbcon.Open();
				AddParameters(cmd);
				cmd.ExecuteNonQuery();
			}
			ExistsInDatabase = true;
        }
		
    }

	private void InsertNew(bool addRevision)
	{
        if (addRevision) NewRevision();

        lock (typeof(DatabaseLocker))
		{
			string query = @"INSERT INTO fieldsoilsamplinghistories (
                                fieldsoilsamplinghistoryid, fieldid, pointnumber, lat, lon, 
                                sampled, datecreatedticks, label, contactid, deleted) 
                               VALUES (
                                @fieldsoilsamplinghistoryid, @fieldid, @pointnumber, @lat, @lon, 
                                @sampled, @datecreatedticks, @label, @contactid, @deleted);";

			using (var dbcon = new System.Data.SQLite.SQLiteConnection(this.DBInfo.ConnectionString))
			using (var cmd = new System.Data.SQLite.SQLiteCommand(query, dbcon))
			{
				dbcon.Open();
				AddParameters(cmd);
				cmd.ExecuteNonQuery();
			}
			ExistsInDatabase = true;
		}
	}

	/// <summary>
	/// Shared by the UPDATE and the INSERT so both statements bind identical values; GUIDs are
	/// bound as strings and booleans as 0 or 1.
	/// </summary>
	private void AddParameters(System.Data.SQLite.SQLiteCommand cmd)
	{
		cmd.Parameters.AddWithValue("@fieldsoilsamplinghistoryid", FieldSoilSamplingHistoryID.ToString());
		cmd.Parameters.AddWithValue("@fieldid", FieldID.ToString());
		cmd.Parameters.AddWithValue("@pointnumber", PointNumber);
		cmd.Parameters.AddWithValue("@lat", Lat);
		cmd.Parameters.AddWithValue("@lon", Lon);
		cmd.Parameters.AddWithValue("@sampled", Sampled ? 1 : 0);
		cmd.Parameters.AddWithValue("@datecreatedticks", DateCreatedTicks);
		cmd.Parameters.AddWithValue("@label", Label);
		cmd.Parameters.AddWithValue("@contactid", ContactID.ToString());
		cmd.Parameters.AddWithValue("@deleted", Deleted ? 1 : 0);
	}

	public void Delete()
	{
        Delete(true);
    }

    public void Delete(bool addRevision)
    {
        if (addRevision) NewDeletedRevision();

        string query = "UPDATE fieldsoilsamplinghistories SET deleted=1 WHERE fieldsoilsamplinghistoryid=@fieldsoilsamplinghistoryid";

		lock (typeof(DatabaseLocker))
		{
			using (var dbcon = new System.Data.SQLite.SQLiteConnection(this.DBInfo.ConnectionString))
			using (var cmd = new System.Data.SQLite.SQLiteCommand(query, dbcon))
			{
				dbcon.Open();
				cmd.Parameters.AddWithValue("@fieldsoilsamplinghistoryid", FieldSoilSamplingHistoryID.ToString());
				cmd.ExecuteNonQuery();
			}
		}

		// Set only after the UPDATE ran; unlike FieldSoilProperties.Delete, the other loaded
		// values stay in place.
		Deleted = true;
	}
}
