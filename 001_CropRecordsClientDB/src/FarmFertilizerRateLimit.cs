/*
 * Maps one row of the farmfertilizerratelimits SQLite table onto an object and reads and writes
 * that row with direct SQL. Constructing with an ID loads the row. SaveObject looks the ID up and
 * then either updates or inserts every column. Delete marks the row deleted = 1 rather than
 * removing it, then clears the object. Each database step opens its own connection under a lock on
 * typeof(DatabaseLocker), and after each write FarmFertilizerRateLimit_Changed is raised with
 * Update, Create or Destroy when DBInfo.CREventSource is set.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB.Models;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using System;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
public class FarmFertilizerRateLimit : BaseRow, IFarmFertilizerRateLimit
{
    /// <summary>
    /// Builds an unsaved row bound to dbinfo. Nothing is read, so the ID stays Guid.Empty until
    /// SaveObject assigns one.
    /// </summary>
    public FarmFertilizerRateLimit(DBInfo dbinfo)
    {
        // init runs first, so TableName and ObjectName are set before anything else touches the
        // base row.
        init();
        DBInfo = dbinfo;
    }

    public FarmFertilizerRateLimit(DBInfo dbinfo, Guid farmfertilizerratelimitID)
    {
        init();
        // DBInfo has to be set before Load, which opens its connection from
        // DBInfo.ConnectionString.
        DBInfo = dbinfo;
        // If the ID is Empty or no row matches, Load clears the object, ID included, so a later
        // save inserts under a new Guid rather than under the ID passed here.
        Load(farmfertilizerratelimitID);
    }

    private void init()
    {
        TableName = "farmfertilizerratelimits";
        ObjectName = "farmfertilizerratelimit";
    }

    /// <summary>
    /// Returns true only when a row with this ID was read. The query is skipped for Guid.Empty, and
    /// any miss resets all fields through ClearObject.
    /// </summary>
    private bool Load(Guid farmfertilizerratelimitID)
    {
        // Load a farm fertilizer rate limit row.  Return true if it already existed.
        bool ret = false;
        if ((farmfertilizerratelimitID != Guid.Empty))
        {
            // Every database method in this class takes this same type-object lock, so its reads
            // and writes run one at a time within the process.
            lock (typeof(DatabaseLocker))
            {
                string cmdText = "SELECT * FROM farmfertilizerratelimits WHERE farmfertilizerratelimitid=@farmfertilizerratelimitid";
                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new SQLiteCommand(cmdText, cn))
                    {
                        cmd.Parameters.AddWithValue("@farmfertilizerratelimitid", farmfertilizerratelimitID);
                        using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            var dt = new System.Data.DataTable();
                            da.Fill(dt);
                            // Only the first returned row is used.
                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                var r = dt.Rows[0];


                                //Load stuff into the object
                                FarmFertilizerRateLimitID = farmfertilizerratelimitID;

                                // ToString turns a NULL column, which arrives as DBNull, into an
                                // empty string.
                                Category = r["category"].ToString();

                                // The direct Guid casts expect farmid, fertilizerid and blendid to
                                // come back as non-NULL Guid values; a DBNull here throws
                                // InvalidCastException.
                                FarmID = (Guid)r["farmid"];

                                FertilizerID = (Guid)r["fertilizerid"];

                                BlendID = (Guid)r["blendid"];

                                Product = r["product"].ToString();

                                Aggressiveness = r["aggressiveness"].ToString();

                                SoilMoistureRating = r["soilmoisturerating"].ToString();

                                // SQLite integers come back as long. Any nonzero value counts as
                                // deleted, which matches the 1 or 0 that the save methods write.
                                long l_Deleted = (long)r["deleted"];
                                Deleted = (l_Deleted != 0);

                                ExistsInDatabase = true;
                                ret = true;
                            }
                        }
                    }
                    cn.Close();
                }
            }
        }
        // Reached both for an Empty ID and for an ID with no matching row.
        if (!ret)
        {
            ClearObject();
        }
        return ret;
    }

    /// <summary>
    /// Resets every column field to its default and marks the object as not in the database.
    /// Deleted is reset too, so a caller that needs it set must assign it afterwards, as Delete
    /// does.
    /// </summary>
    private void ClearObject()
    {
        FarmFertilizerRateLimitID = Guid.Empty;

        Category = "";
        FarmID = Guid.Empty;
        FertilizerID = Guid.Empty;
        BlendID = Guid.Empty;
        Product = "";
        Aggressiveness = "";
        SoilMoistureRating = "";
        ExistsInDatabase = false;
        Deleted = false;
    }



    /// <summary>
    /// Gives the base row this table's key.
    /// </summary>
    public override Guid RowID()
    {
        return FarmFertilizerRateLimitID;
    }

    public Guid FarmFertilizerRateLimitID { get; set; } = Guid.Empty;

    public string Category { get; set; } = "";

    public Guid FarmID { get; set; } = Guid.Empty;

    public Guid FertilizerID { get; set; } = Guid.Empty;

    public Guid BlendID { get; set; } = Guid.Empty;

    public string Product { get; set; } = "";

    public string Aggressiveness { get; set; } = "";

    public string SoilMoistureRating { get; set; } = "";



    /// <summary>
    /// Writes the row and records a new revision first.
    /// </summary>
    public void Save()
    {
        SaveObject(true);
    }

    /// <summary>
    /// Writes the row without calling NewRevision.
    /// </summary>
    public void Save(Revision rev)
    {
        SaveObject(false);
    }


    /// <summary>
    /// Decides between UPDATE and INSERT by querying for the current ID. Example: an object made
    /// with the one-argument constructor has an Empty ID, gets a fresh Guid, finds no row and goes
    /// to InsertNew.
    /// </summary>
    public void SaveObject(bool AddRevision)
    {
        if (FarmFertilizerRateLimitID == Guid.Empty) FarmFertilizerRateLimitID = Guid.NewGuid();


        bool bAlreadyExistsInDB = false;
        lock (typeof(DatabaseLocker))
        {
            string cmdText = "Select farmfertilizerratelimitid From farmfertilizerratelimits WHERE farmfertilizerratelimitid = @farmfertilizerratelimitid";
            using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                using (var cmd = new SQLiteCommand(cmdText, cn))
                {
                    cn.Open();
                    cmd.Parameters.AddWithValue("@farmfertilizerratelimitid", FarmFertilizerRateLimitID);
                    using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                    {
                        var dt = new System.Data.DataTable();
                        da.Fill(dt);
                        // Any matching row counts, including one already marked deleted. That row
                        // is then updated, and its deleted column is set from the Deleted
                        // property.
                        if ((dt != null) && (dt.Rows.Count > 0))
                        {
                            bAlreadyExistsInDB = true;
                        }
                    }
                    cn.Close();
                }
        }
        if (bAlreadyExistsInDB)
        {
            UpdateSaved(AddRevision);
        }
        else
        {
            InsertNew(AddRevision);
        }
    }



    private void UpdateSaved(bool AddRevision)
    {
        // The revision is created before the UPDATE runs.
        if (AddRevision) NewRevision();

        lock (typeof(DatabaseLocker))
        {
            // Overwrites every column except the key, matched on farmfertilizerratelimitid.
            string cmdText = @"UPDATE farmfertilizerratelimits SET category=@category,farmid=@farmid,fertilizerid=@fertilizerid,blendid=@blendid,product=@product,aggressiveness=@aggressiveness,soilmoisturerating=@soilmoisturerating,deleted=@deleted  WHERE farmfertilizerratelimitid=@farmfertilizerratelimitid;";
            using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                cn.Open();
                using (var cmd = new SQLiteCommand(cmdText, cn))
                {
                    cmd.Parameters.AddWithValue("@category", Category);
                    cmd.Parameters.AddWithValue("@farmid", FarmID);
                    cmd.Parameters.AddWithValue("@fertilizerid", FertilizerID);
                    cmd.Parameters.AddWithValue("@blendid", BlendID);
                    cmd.Parameters.AddWithValue("@product", Product);
                    cmd.Parameters.AddWithValue("@aggressiveness", Aggressiveness);
                    cmd.Parameters.AddWithValue("@soilmoisturerating", SoilMoistureRating);

                    cmd.Parameters.AddWithValue("@farmfertilizerratelimitid", FarmFertilizerRateLimitID);

                    // Booleans are stored as 1 or 0.
                    long l_Deleted = (Deleted) ? 1 : 0;
                    cmd.Parameters.AddWithValue("@deleted", l_Deleted);

                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
            ExistsInDatabase = true;

            // Raised while the lock is still held, so other threads waiting on that lock cannot
            // start until the handlers return.
            if (DBInfo.CREventSource != null) DBInfo.CREventSource.FarmFertilizerRateLimit_Changed(FarmID, FarmFertilizerRateLimitID, CREventTypeVerb.Update);
        }
    }

    /// <summary>
    /// Writes the same column set as UpdateSaved, but as a new row, and reports Create instead of
    /// Update.
    /// </summary>
    private void InsertNew(bool AddRevision)
    {
        if (AddRevision) NewRevision();

        lock (typeof(DatabaseLocker))
        {
            string cmdText = @"INSERT INTO farmfertilizerratelimits (farmfertilizerratelimitid,category,farmid,fertilizerid,blendid,product,aggressiveness,soilmoisturerating,deleted) VALUES (@farmfertilizerratelimitid,@category,@farmid,@fertilizerid,@blendid,@product,@aggressiveness,@soilmoisturerating,@deleted);";
            using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                cn.Open();
                using (var cmd = new SQLiteCommand(cmdText, cn))
                {
                    cmd.Parameters.AddWithValue("@category", Category);
                    cmd.Parameters.AddWithValue("@farmid", FarmID);
                    cmd.Parameters.AddWithValue("@fertilizerid", FertilizerID);
                    cmd.Parameters.AddWithValue("@blendid", BlendID);
                    cmd.Parameters.AddWithValue("@product", Product);
                    cmd.Parameters.AddWithValue("@aggressiveness", Aggressiveness);
                    cmd.Parameters.AddWithValue("@soilmoisturerating", SoilMoistureRating);

                    cmd.Parameters.AddWithValue("@farmfertilizerratelimitid", FarmFertilizerRateLimitID);

                    long l_Deleted = (Deleted) ? 1 : 0;
                    cmd.Parameters.AddWithValue("@deleted", l_Deleted);

                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
            ExistsInDatabase = true;

            if (DBInfo.CREventSource != null) DBInfo.CREventSource.FarmFertilizerRateLimit_Changed(FarmID, FarmFertilizerRateLimitID, CREventTypeVerb.Create);
        }
    }

    /// <summary>
    /// Soft-deletes the row and records a deleted revision.
    /// </summary>
    public void Delete()
    {
        Delete(true);
    }


    public void Delete(bool AddRevision)
    {
        // The deleted revision is made while the fields still hold the row's values.
        if (AddRevision) NewDeletedRevision();

        // Both IDs are copied because ClearObject empties them before the Destroy event is raised.
        var myFarmID = FarmID;
        var myFarmFertilizerRateLimitID = FarmFertilizerRateLimitID;

        lock (typeof(DatabaseLocker))
        {
            // Only the deleted flag changes; the row stays in the table.
            string cmdText = "Update farmfertilizerratelimits set deleted = 1 WHERE farmfertilizerratelimitid=@farmfertilizerratelimitid";
            using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                using (var cmd = new SQLiteCommand(cmdText, cn))
                {
                    cn.Open();
                    cmd.Parameters.AddWithValue("@farmfertilizerratelimitid", FarmFertilizerRateLimitID);

                    cmd.ExecuteNonQuery();
                    // Example: after Delete the object has an Empty ID and Deleted true, so a
                    // following Save inserts a new row under a fresh Guid with deleted = 1.
                    ClearObject();
                }
                cn.Close();
            }
        }

        // Unlike the Update and Create events, this one is raised after the lock is released.
        if (DBInfo.CREventSource != null) DBInfo.CREventSource.FarmFertilizerRateLimit_Changed(myFarmID, myFarmFertilizerRateLimitID, CREventTypeVerb.Destroy);

        // Set after ClearObject, which would otherwise leave it false.
        Deleted = true;
    }

}
}
