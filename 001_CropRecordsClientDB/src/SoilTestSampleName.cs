/*
 * Maps one row of the soiltestsamplenames SQLite table to an object that can load, save and
 * soft-delete itself. Load reads a row by ID into the properties, turning integer flags into bools
 * and WKT text into Locations. SaveObject checks whether the ID already has a row and then calls
 * UpdateSaved or InsertNew, which write every column and raise an Update or Create change event.
 * Delete only sets the deleted column to 1 and raises a Destroy event. Each database step opens
 * its own connection while holding the lock on typeof(DatabaseLocker). Load and the save methods
 * log failures and return false rather than throwing.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using NLog;


namespace CropRecordsClientDB;

/// <summary>
/// Every constructor calls init first, so TableName and ObjectName are set before DBInfo is used.
/// </summary>
public class SoilTestSampleName : BaseRow,ISoilTestSampleName,ISoilTestSampleNameProperties
{
	/// <summary>
	/// This is the row key reported to BaseRow. It stays Guid.Empty until a successful load or a
	/// save assigns one.
	/// </summary>
	public override Guid RowID()
	{
		return SoilTestSampleNameID;
	}
    public bool Obsolete { get; set; }

    public Guid SoilTestSampleNameID { get; set; } = Guid.Empty;

    public Guid FieldID { get; set; } = Guid.Empty;

    public Guid SoilTestFieldAreaID { get; set; } = Guid.Empty;

    public string SampleName { get; set; } = "";

    /// <summary>
    /// Defaults to the current UTC tick count, so rows created later sort after earlier ones unless
    /// a value is set.
    /// </summary>
    public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

    /// <summary>
    /// List of geographic locations that this group of soil tests are associated with.
    /// </summary>
    public List<CRPointD2> Locations { get; set; } = new List<CRPointD2>();

    /// <summary>
    /// Sampling method used for this sampling group
    /// </summary>
    public string SamplingMethod { get; set; } = string.Empty;

    public SoilTestSampleName(DBInfo dbinfo)
    {
        init();
        this.DBInfo = dbinfo;
    }
 

    /// <summary>
    /// If no row is found or the ID is empty, Load clears the properties, so SoilTestSampleNameID
    /// ends up Guid.Empty rather than the requested ID.
    /// </summary>
    public SoilTestSampleName(DBInfo dbinfo, Guid SoilTestSampleNameID)
    {
        init();
        this.DBInfo = dbinfo;
        Load(SoilTestSampleNameID);
    }

    void init()
    {
        this.TableName = "soiltestsamplenames";
        this.ObjectName = "soiltestsamplename";
    }

    /// <summary>
    /// The new modifier hides the BaseRow member, so this runs only when called through a
    /// SoilTestSampleName reference. It saves and records a new revision.
    /// </summary>
    public new bool Save()
    {
        return this.SaveObject(true);
    }

    /// <summary>
    /// Saves without creating a revision; the sync factory calls this after building its revision
    /// from the received one.
    /// </summary>
    public new bool Save(Revision rev)
    {
        return this.SaveObject(false);
    }

    public new bool SaveObject(bool AddRevision)
    {
        bool ret = false;
        try
        {
            //Safety checks
            if (this.SoilTestSampleNameID == Guid.Empty)
            {
                // An unsaved object gets a fresh ID here, so the existence check below finds no
                // row and the object is inserted.
                this.SoilTestSampleNameID = Guid.NewGuid();
            }

            bool exists = false;

            // Only the presence of a row matters here; its deleted flag is not checked, so a
            // soft-deleted row is updated in place.
            string query = "SELECT soiltestsamplenameid FROM " + "soiltestsamplenames" +
                           " WHERE soiltestsamplenameid=@soiltestsamplenameid";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var command = new SQLiteCommand(query, conn))
                    {
                        command.Parameters.AddWithValue("@soiltestsamplenameid", this.SoilTestSampleNameID);
                        using (var tbl = new System.Data.DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                adapter.Fill(tbl);
                                if (tbl != null)
                                {
                                    if (tbl.Rows.Count > 0)
                                    {
                                        exists = true;
                                    }
                                }
                            }
                        }
                    }

                    conn.Close();
                }
            }

            // An existing row is rewritten by UpdateSaved and a missing one is added by InsertNew.
            // The result is that method's bool.
            if (exists)
            {
                ret = this.UpdateSaved(AddRevision);
            }
            else
            {
                ret = this.InsertNew(AddRevision);
            }
        }
        catch (Exception ex)
        {
            LogManager.GetCurrentClassLogger().Error(ex.ToString());
            ret = false;
        }

        return ret;
    }

    /// <summary>
    /// Returns true only when a row with this ID was found, and then ExistsInDatabase becomes true.
    /// </summary>
    public bool Load(Guid SoilTestSampleNameIDToLoad)
    {
        bool ret = false;
        try
        {
            // Guid.Empty skips the query and falls through to Clear.
            if (SoilTestSampleNameIDToLoad != Guid.Empty)
            {
                string query = "SELECT * FROM " + "soiltestsamplenames" +
                               " WHERE soiltestsamplenameid=@soiltestsamplenameid";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (var command = new SQLiteCommand(query, conn))
                        {
                            command.Parameters.AddWithValue("@soiltestsamplenameid", SoilTestSampleNameIDToLoad);
                            using (var tbl = new System.Data.DataTable())
                            {
                                using (var adapter = new SRSQLiteDataAdapter(command, TimingLogger))
                                {
                                    adapter.Fill(tbl);
                                    if (tbl != null)
                                    {
                                        if (tbl.Rows.Count > 0)
                                        {
                                            var row = tbl.Rows[0];
                                            this.SoilTestSampleNameID = SoilTestSampleNameIDToLoad;
                                            // The direct casts expect Guid and long column values.
                                            // Any other stored type throws, and the catch below
                                            // returns false.
                                            FieldID = (Guid) row["fieldid"];
                                            SoilTestFieldAreaID = (Guid) row["soiltestfieldareaid"];
                                            SampleName = row["samplename"].ToString();
                                            SortOrder = (long)row["sortorder"];
                                            // Blank location text leaves Locations as it was,
                                            // which for a freshly built object is the empty
                                            // default list.
                                            string readLocationText = row["locations"].ToString();
                                            if (string.IsNullOrWhiteSpace(readLocationText) == false)
                                            {
                                                this.Locations = CropRecordsPCL.Helper.WktHelper.ParseWKTMultiPoint(readLocationText);
                                            }

                                            SamplingMethod = row["samplingmethod"].ToString();

                                            // Flags are stored as integers: 0 reads as false and
                                            // any other value, such as 1, reads as true.
                                            long deleted = (long)row["deleted"];
                                            this.Deleted = (deleted == 0) ? false : true;
                                            long obsolete = (long)row["obsolete"];
                                            this.Obsolete = (obsolete == 0) ? false : true;

                                            ret = true;
                                            this.ExistsInDatabase = true;
                                        }
                                    }
                                }
                            }
                        }

                        conn.Close();
                    }
                }
            }

            // A failed lookup resets the properties so no values from an earlier load remain.
            if (!ret)
            {
                this.Clear();
            }
        }
        catch (Exception ex)
        {
            LogManager.GetCurrentClassLogger().Error(ex.ToString());
            ret = false;
        }

        return ret;
    }

    /// <summary>
    /// Writes all columns for the existing ID, then sets ExistsInDatabase and raises an Update
    /// event with the field ID when an event source is set.
    /// </summary>
    private bool UpdateSaved(bool AddRevision)
    {
        bool ret = false;
        try
        {
            if (AddRevision)
                this.NewRevision();
            string query = "UPDATE " + "soiltestsamplenames" +
                           " SET samplename=@samplename,fieldid=@fieldid,soiltestfieldareaid=@soiltestfieldareaid,sortorder=@sortorder,locations=@locations,samplingmethod=@samplingmethod,deleted=@deleted,obsolete=@obsolete " +
                           " WHERE soiltestsamplenameid=@soiltestsamplenameid;";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var command = new SQLiteCommand(query, conn))
                    {
                        command.Parameters.AddWithValue("@samplename", SampleName);
                        command.Parameters.AddWithValue("@fieldid", this.FieldID);
                        command.Parameters.AddWithValue("@soiltestfieldareaid", this.SoilTestFieldAreaID);
                        command.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        // Locations are stored as one WKT multipoint string, the same text that
                        // Load parses back.
                        var locationText = CropRecordsPCL.Helper.WktHelper.CreateWKTMultiPoint(this.Locations);
                        command.Parameters.AddWithValue("@locations", locationText);
                        command.Parameters.AddWithValue("@samplingmethod", SamplingMethod);
                        command.Parameters.AddWithValue("@soiltestsamplenameid", this.SoilTestSampleNameID);
                        // Bools are written as 1 or 0, matching how Load reads them.
                        long deleted = (this.Deleted == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deleted);
                        long obsolete = (this.Obsolete == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", obsolete);
                        command.ExecuteNonQuery();
                    }

                    conn.Close();
                }
            }

            // These steps run only if the write did not throw.
            this.ExistsInDatabase = true;
            if (this.DBInfo.CREventSource != null)
            {
                this.DBInfo.CREventSource.SoilTestSampleName_Changed(this.SoilTestSampleNameID, this.FieldID,
                    CREventTypeVerb.Update);
            }

            ret = true;
        }
        catch (Exception ex)
        {
            LogManager.GetCurrentClassLogger().Error(ex.ToString());
            ret = false;
        }

        return ret;
    }

    /// <summary>
    /// Inserts a row with every column, then sets ExistsInDatabase and raises a Create event
    /// carrying the sample name ID and field ID.
    /// </summary>
    private bool InsertNew(bool AddRevision)
    {
        bool ret = false;
        try
        {
            if (AddRevision)
                this.NewRevision();
            string query =
                "INSERT INTO " + "soiltestsamplenames" +
                " (soiltestsamplenameid,samplename,fieldid,soiltestfieldareaid,deleted,obsolete,sortorder,locations,samplingmethod) " +
                "VALUES (@soiltestsamplenameid,@samplename,@fieldid,@soiltestfieldareaid,@deleted,@obsolete,@sortorder,@locations,@samplingmethod);";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var command = new SQLiteCommand(query, conn))
                    {
                        command.Parameters.AddWithValue("@soiltestsamplenameid", SoilTestSampleNameID);
                        command.Parameters.AddWithValue("@fieldid", this.FieldID);
                        command.Parameters.AddWithValue("@soiltestfieldareaid", this.SoilTestFieldAreaID);
                        long deleted = (this.Deleted == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deleted);
                        command.Parameters.AddWithValue("@samplename", this.SampleName);
                        long obsolete = (this.Obsolete == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", obsolete);
                        command.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        var locationText = CropRecordsPCL.Helper.WktHelper.CreateWKTMultiPoint(this.Locations);
                        command.Parameters.AddWithValue("@locations", locationText);
                        command.Parameters.AddWithValue("@samplingmethod", this.SamplingMethod);
                        command.ExecuteNonQuery();
                    }

                    conn.Close();
                }
            }

            this.ExistsInDatabase = true;
            if (this.DBInfo.CREventSource != null)
            {
                this.DBInfo.CREventSource.SoilTestSampleName_Changed(this.SoilTestSampleNameID, this.FieldID,
                    CREventTypeVerb.Create);
            }

            ret = true;
        }
        catch (Exception ex)
        {
            LogManager.GetCurrentClassLogger().Error(ex.ToString());
            ret = false;
        }

        return ret;
    }

    /// <summary>
    /// Resets the stored properties to their defaults, including a fresh SortOrder tick value.
    /// Deleted, DBInfo and the table names keep their values.
    /// </summary>
    private void Clear()
    {
        SoilTestSampleNameID = Guid.Empty;
        FieldID = Guid.Empty;
        SoilTestFieldAreaID = Guid.Empty;
        SampleName = "";
        SortOrder = DateTime.UtcNow.Ticks;
        Locations = new System.Collections.Generic.List<CRPointD2>();
        SamplingMethod = string.Empty;
        this.Obsolete = false;
    }



	public bool Delete()
	{
		return this.Delete(true);
	}

	/// <summary>
	/// Marks the row deleted rather than removing it, clears the object, then sets Deleted and
	/// raises a Destroy event. There is no catch here, so a database error reaches the caller.
	/// </summary>
	public bool Delete(bool AddRevision)
	{
		bool ret = false;
		if(AddRevision)
			this.NewDeletedRevision();
		// The ID and field ID are captured before Clear resets them to Guid.Empty, so the Destroy
		// event still names the deleted row.
		Guid DeletedID = this.SoilTestSampleNameID;
		Guid SoilTestFieldArea = this.FieldID;
		lock (typeof(DatabaseLocker))
		{
			// Only the deleted column changes; the other columns keep their values in the table.
			string query = "Update " + "soiltestsamplenames"+ " set deleted=1" + " WHERE soiltestsamplenameid=@soiltestsamplenameid";
			using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
			{
				conn.Open();
				using (var command = new SQLiteCommand(query, conn))
				{
					command.Parameters.AddWithValue("@soiltestsamplenameid", this.SoilTestSampleNameID);
					command.ExecuteNonQuery();
					ret = true;
					Clear();
				}

				conn.Close();
			}
		}

		// Because this runs after Clear, the object ends up holding default values with Deleted
		// true.
		this.Deleted = true;
		if(this.DBInfo.CREventSource != null)
		{
			this.DBInfo.CREventSource.SoilTestSampleName_Changed(DeletedID, SoilTestFieldArea, CREventTypeVerb.Destroy);
		}

		// Returns true once the update statement has run.
		return ret;
	}
}
