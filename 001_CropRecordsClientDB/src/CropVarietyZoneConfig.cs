/*
 * Stores one link between a crop variety and a zone configuration in the local SQLite table
 * cropvarietyzoneconfigs, and records sync revisions for local changes. The constructors set the
 * table and object names through init before anything else, and the ID constructor then loads the
 * row. Saving first queries for the key, then chooses UPDATE or INSERT. Save() and Delete() add a
 * revision; Save(Revision) and Delete(false) write the row without one. Each database call opens
 * and closes its own connection, and failures are logged and reported as false rather than thrown.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using NLog;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB;

/// <summary>
/// Boolean flags are kept in integer columns as 1 or 0. Deleted marks a row as removed while the
/// row stays in the table.
/// </summary>
public class CropVarietyZoneConfig : BaseRow, CropRecordsPCL.Models.ICropVarietyZoneConfig
{
    /// <summary>
    /// Gets the table key value
    /// </summary>
    /// <returns></returns>
    public override Guid RowID()
    {
        // Returns the primary key value, the same ID that every query in this class filters on.
        return this.CropVarietyZoneConfigID;
    }

    /// <summary>
    /// Guid.Empty means there is no key yet: SaveObject assigns a new GUID, and Load treats it as
    /// nothing to load.
    /// </summary>
    public Guid CropVarietyZoneConfigID { get; set; } = Guid.Empty;

    public Guid CropVarietyID { get; set; } = Guid.Empty;

    public Guid ZoneConfigID { get; set; } = Guid.Empty;

    /// <summary>
    /// Stored as 1 or 0 in the obsolete column and tracked separately from Deleted.
    /// </summary>
    public bool Obsolete { get; set; } = false;

    /// <summary>
    /// The default constructor
    /// </summary>
    /// <param name="dbinfo"></param>
    public CropVarietyZoneConfig(DBInfo dbinfo)
    {
        // init runs first so TableName and ObjectName are set before anything else on the object
        // can use them.
        init();
        DBInfo = dbinfo;
    }

    /// <summary>
    /// Construtor to create a CropVarietyZoneConfig class from the database
    /// </summary>
    /// <param name="dbinfo"></param>
    /// <param name="CropVarietyZoneConfigID"></param>
    public CropVarietyZoneConfig(DBInfo dbinfo, Guid CropVarietyZoneConfigID)
    {
        init();
        DBInfo = dbinfo;
        // If no row matches, Load resets the key to Guid.Empty and ExistsInDatabase to false, so
        // callers check those to detect a miss.
        Load(CropVarietyZoneConfigID);
    }

    /// <summary>
    /// Initialize the class, set the table name and object name
    /// </summary>
    private void init()
    {
        TableName = "cropvarietyzoneconfigs";
        ObjectName = "cropvarietyzoneconfig";
    }

    /// <summary>
    /// Saves the object and records a revision, so it will get synchronized.
    /// </summary>
    public void Save()
    {
        // Passing true makes UpdateSaved or InsertNew call NewRevision before writing.
        SaveObject(true);
    }

    /// <summary>
    /// Saves a already downloaded record without sending it back to the server. Used in the download process.
    /// Or Import of a database.
    /// </summary>
    /// <param name="rev"></param>
    public void Save(Revision rev)
    {
        // Passing false skips NewRevision, so this write creates no further revision.
        SaveObject(false);
    }

    /// <summary>
    /// Works as an upsert by lookup: the key is generated if missing, a SELECT decides whether the
    /// row exists, and then UpdateSaved or InsertNew does the write. Returns false when the write
    /// fails or an exception is caught; a newly generated GUID stays on the object even then.
    /// </summary>
    public bool SaveObject(bool AddRevision)
    {
        bool ret = false;

        try
        {
            // A fresh object gets its key here, so the lookup below finds nothing and InsertNew
            // runs.
            if (CropVarietyZoneConfigID == Guid.Empty)
            {
                CropVarietyZoneConfigID = Guid.NewGuid();
            }

            bool RecordFound = false;
            string sql = "Select cropvarietyzoneconfigid From cropvarietyzoneconfigs WHERE cropvarietyzoneconfigid=@cropvarietyzoneconfigid";

            using (SQLiteConnection conn = new(DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@cropvarietyzoneconfigid", CropVarietyZoneConfigID);
                    using (DataTable dataTable = new())
                    {
                        using SRSQLiteDataAdapter adapter = new(cmd, TimingLogger);
                        adapter.Fill(dataTable);

                        if (dataTable != null && dataTable.Rows.Count > 0)
                        {
                            RecordFound = true;
                        }
                    }
                }

                conn.Close();
            }

            if (RecordFound == true)
            {
                // Found need to update.
                ret = UpdateSaved(AddRevision);
            }
            else
            {
                // Not Found insert new
                ret = InsertNew(AddRevision);
            }
        }
        catch (Exception ex)
        {
            // Only exceptions from the lookup land here, because UpdateSaved and InsertNew catch
            // and log their own.
            LogManager.GetCurrentClassLogger().Error(ex.ToString());
        }

        return ret;
    }

    /// <summary>
    /// Reloads the Zone Config from the database.
    /// </summary>
    /// <returns></returns>
    public bool Reload()
    {
        return Load(CropVarietyZoneConfigID);
    }

    /// <summary>
    /// Load the object from the database.
    /// </summary>
    /// <param name="CropVarietyZoneConfigIDToLoad"></param>
    /// <returns></returns>
    public bool Load(Guid CropVarietyZoneConfigIDToLoad)
    {
        bool ret = false;
        try
        {
            // An empty ID skips the query, which leaves ret false so the object is cleared below.
            if (CropVarietyZoneConfigIDToLoad != Guid.Empty)
            {
                string sql = "SELECT * FROM cropvarietyzoneconfigs WHERE cropvarietyzoneconfigid=@cropvarietyzoneconfigid";

                using (SQLiteConnection conn = new(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@cropvarietyzoneconfigid", CropVarietyZoneConfigIDToLoad);

                        using (DataTable dataTable = new())
                        {
                            using SRSQLiteDataAdapter adapter = new(cmd, TimingLogger);
                            adapter.Fill(dataTable);

                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                DataRow dataRow = dataTable.Rows[0];

                                this.CropVarietyZoneConfigID = CropVarietyZoneConfigIDToLoad;
                                // The GUID columns are read back through their text form. A value
                                // that doesn't parse as a GUID throws, and the catch below makes
                                // Load return false.
                                this.CropVarietyID = new Guid(dataRow["cropvarietyid"].ToString() ?? "");
                                this.ZoneConfigID = new Guid(dataRow["zoneconfigid"].ToString() ?? "");
                                // SQLite integers arrive as Int64, so the flags are unboxed as
                                // long; any non-zero value reads as true.
                                long iDeleted = (long)dataRow["deleted"];
                                Deleted = iDeleted != 0;

                                long iObsolete = (long)dataRow["obsolete"];
                                Obsolete = iObsolete != 0;

                                ret = true;
                                this.ExistsInDatabase = true;
                            }
                        }
                    }

                    conn.Close();
                }
            }

            // Clear resets the key fields and ExistsInDatabase, so a miss does not leave the
            // previous row's IDs in place.
            if (ret == false)
            {
                Clear();
            }
        }
        catch (Exception ex)
        {
            LogManager.GetCurrentClassLogger().Error(ex.ToString());
        }

        return ret;
    }

    /// <summary>
    /// Rewrites every column for the existing key. When a revision is requested, it is recorded
    /// before the UPDATE runs.
    /// </summary>
    private bool UpdateSaved(bool AddRevision)
    {
        bool ret = false;
        try
        {
            if (AddRevision)
            {
                NewRevision();
            }
            string sql = "UPDATE cropvarietyzoneconfigs SET zoneconfigid=@zoneconfigid,cropvarietyid=@cropvarietyid,obsolete=@obsolete,deleted=@deleted " +
                " WHERE cropvarietyzoneconfigid=@cropvarietyzoneconfigid;";

            using (SQLiteConnection conn = new(DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@zoneconfigid", ZoneConfigID);
                    cmd.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
                    cmd.Parameters.AddWithValue("@cropvarietyzoneconfigid", CropVarietyZoneConfigID);
                    // Flags are bound as 1 or 0, matching the non-zero test that Load applies when
                    // reading them back.
                    long iDeleted = Deleted == true ? 1 : 0;
                    cmd.Parameters.AddWithValue("@deleted", iDeleted);
                    long iObsolete = Obsolete == true ? 1 : 0;
                    cmd.Parameters.AddWithValue("@obsolete", iObsolete);

                    cmd.ExecuteNonQuery();
                }

                conn.Close();
            }
            // Set only after the write succeeds, so the object now reports having a stored row.
            this.ExistsInDatabase = true;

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
    /// SaveObject calls this only after its lookup found no row with this key. It writes the same
    /// columns as UpdateSaved.
    /// </summary>
    private bool InsertNew(bool AddRevision)
    {
        bool ret = false;

        try
        {
            if (AddRevision)
            {
                NewRevision();
            }
            string sql = "INSERT INTO cropvarietyzoneconfigs (cropvarietyzoneconfigid,zoneconfigid,cropvarietyid,obsolete,deleted) " +
             "VALUES (@cropvarietyzoneconfigid,@zoneconfigid,@cropvarietyid,@obsolete,@deleted);";

            using (SQLiteConnection conn = new(DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@cropvarietyzoneconfigid", CropVarietyZoneConfigID);
                    long iDeleted = Deleted == true ? 1 : 0;
                    cmd.Parameters.AddWithValue("@deleted", iDeleted);
                    long iObsolete = Obsolete == true ? 1 : 0;
                    cmd.Parameters.AddWithValue("@obsolete", iObsolete);
                    cmd.Parameters.AddWithValue("@zoneconfigid", ZoneConfigID);
                    cmd.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);

                    cmd.ExecuteNonQuery();
                }

                conn.Close();
            }
            this.ExistsInDatabase = true;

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
    /// Resets the key fields and ExistsInDatabase.
    /// </summary>
    private void Clear()
    {
        this.CropVarietyZoneConfigID = Guid.Empty;
        this.ZoneConfigID = Guid.Empty;
        this.CropVarietyID = Guid.Empty;
        this.ExistsInDatabase = false;
    }

    public bool Delete()
    {
        // Deletes with a revision so the removal is synchronized.
        return Delete(true);
    }

    /// <summary>
    /// Soft delete: the row stays in the table with deleted=1. NewDeletedRevision runs before the
    /// UPDATE, while the key is still set on the object.
    /// </summary>
    public bool Delete(bool AddRevision)
    {
        bool ret = false;
        try
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            string sql = "Update cropvarietyzoneconfigs set deleted=1 WHERE cropvarietyzoneconfigid=@cropvarietyzoneconfigid";

            using (SQLiteConnection conn = new(DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@cropvarietyzoneconfigid", this.CropVarietyZoneConfigID);
                    cmd.ExecuteNonQuery();
                }

                conn.Close();
            }

            // Clear empties the key and ExistsInDatabase, so this instance no longer refers to the
            // row. Deleted is set to true afterwards.
            Clear();
            this.Deleted = true;
            ret = true;
        }
        catch (Exception ex)
        {
            LogManager.GetCurrentClassLogger().Error(ex.ToString());
            ret = false;
        }

        return ret;
    }
}
