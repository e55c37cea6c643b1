/*
 * Maps one row of the baymapreportfields table, which links a bay map report to a bay map. Each
 * read and write opens a short-lived SQLite connection while holding a lock on the DatabaseLocker
 * type. The constructor that takes an ID loads the row and clears every field when no row is
 * found. SaveObject gives the row a new GUID if it has none, checks whether the row exists, then
 * updates or inserts it. It can record a sync revision first and raises a change event through
 * DBInfo.CREventSource afterwards. Delete only sets the deleted flag.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB;
public class BayMapReportField : BaseRow, IBayMapReportField
{
    public Guid BayMapReportFieldID { get; set; } = Guid.Empty;
    public Guid BayMapReportID { get; set; } = Guid.Empty;
    public Guid BayMapID { get; set; } = Guid.Empty;

    public override Guid RowID()
    {
        return BayMapReportFieldID;
    }

    /// <summary>
    /// The getter creates a new BayMap from BayMapID on every read. The setter ignores null, which
    /// leaves the current ID in place.
    /// </summary>
    public IBayMap IBayMap
    {
        get
        {
            return new BayMap(this.DBInfo, BayMapID);
        }
        set
        {
            if (value != null)
            {
                BayMapID = value.BayMapID;
            }
        }
    }

    public BayMapReportField(DBInfo dbinfo)
    {
        init();
        this.DBInfo = dbinfo;
    }

    public BayMapReportField(DBInfo dbinfo, Guid baymapreportfieldID)
    {
        init();
        this.DBInfo = dbinfo;
        // Load runs after DBInfo is assigned because it needs the connection string.
        Load(baymapreportfieldID);
    }

    private void init()
    {
        this.TableName = "baymapreportfields";
        this.ObjectName = "baymapreportfield";
    }

    private bool Load(Guid baymapreportfieldID)
    {
        bool HasBeenLoaded = false;
        // An empty ID skips the query, and the object is cleared below.
        if (baymapreportfieldID != Guid.Empty)
        {
            lock (typeof(DatabaseLocker))
            {
                string sqlCmd = $"SELECT * FROM baymapreportfields WHERE baymapreportfieldid=@baymapreportfieldid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlCmd, conn))
                    {
                        cmd.Parameters.AddWithValue("@baymapreportfieldid", baymapreportfieldID);
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                DataRow row = dt.Rows[0];
                                this.BayMapReportFieldID = baymapreportfieldID;
                                this.BayMapReportID = (Guid)row["baymapreportid"];
                                this.BayMapID = (Guid)row["baymapid"];
                                // SQLite returns the integer column as a long; any nonzero value
                                // counts as deleted.
                                long l_deleted = (long)row["deleted"];
                                this.Deleted = (l_deleted != 0);
                                HasBeenLoaded = true;
                                this.ExistsInDatabase = true;
                            }
                        }
                    }
                    conn.Close();
                }
            }
        }

        // A missing row resets every field, including the ID, to Guid.Empty. For that reason the
        // sync code sets the ID again after construction.
        if (!HasBeenLoaded)
        {
            ClearObject();
        }
        return HasBeenLoaded;
    }

    private void ClearObject()
    {
        BayMapReportFieldID = Guid.Empty;
        BayMapReportID = Guid.Empty;
        BayMapID = Guid.Empty;
        ExistsInDatabase = false;
        Deleted = false;
    }

    public void Save()
    {
        SaveObject(true);
    }

    /// <summary>
    /// The passed revision is not used; the row is saved without creating a revision, because the
    /// caller has already built one.
    /// </summary>
    public void Save(Revision rev)
    {
        SaveObject(false);
    }

    public void SaveObject(bool AddRevision)
    {
        // A row that has never been saved gets a fresh GUID here, before the existence check.
        if (BayMapReportFieldID == Guid.Empty)
        {
            BayMapReportFieldID = Guid.NewGuid();
        }

        // This local hides the ExistsInDatabase property, so the choice between update and insert
        // rests on the query below, not on the loaded flag.
        bool ExistsInDatabase = false;
        lock (typeof(DatabaseLocker))
        {
            string sqlCmd = $"Select baymapreportfieldid From baymapreportfields WHERE baymapreportfieldid = @baymapreportfieldid";
            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sqlCmd, conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@baymapreportfieldid", BayMapReportFieldID);
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                    {
                        DataTable ds = new DataTable();
                        da.Fill(ds);
                        if ((ds != null) && (ds.Rows.Count > 0))
                        {
                            ExistsInDatabase = true;
                        }
                    }
                }
                conn.Close();
            }
        }

        // Example: an object loaded from an existing row takes the UPDATE path; a new object with
        // a fresh GUID finds no row and is inserted.
        if (ExistsInDatabase)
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
        // The revision record is written before the row itself.
        if (AddRevision)
        {
            NewRevision();
        }

        lock (typeof(DatabaseLocker))
        {
            string sqlCmd = $"UPDATE baymapreportfields SET baymapreportid=@baymapreportid,baymapid=@baymapid,deleted=@deleted " +
                $" WHERE baymapreportfieldid=@baymapreportfieldid;";
            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqlCmd, conn))
                {
                    cmd.Parameters.AddWithValue("@baymapreportid", BayMapReportID);
                    cmd.Parameters.AddWithValue("@baymapid", BayMapID);
                    cmd.Parameters.AddWithValue("@baymapreportfieldid", BayMapReportFieldID);
                    long l_deleted = (Deleted ? 1 : 0);
                    cmd.Parameters.AddWithValue("@deleted", l_deleted);
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
            // The event is raised only when an event source is set, and while the lock is still
            // held.
            if (this.DBInfo.CREventSource != null)
            {
                this.DBInfo.CREventSource.BayMapReportField_Changed(BayMapReportFieldID, BayMapReportID, BayMapID, CREventTypeVerb.Update);
            }
            ExistsInDatabase = true;
        }
    }

    private void InsertNew(bool AddRevision)
    {
        if (AddRevision)
        {
            NewRevision();
        }

        lock (typeof(DatabaseLocker))
        {
            string sqlCmd = $"INSERT INTO baymapreportfields (baymapreportfieldid,baymapreportid,baymapid,deleted) " +
                $"VALUES (@baymapreportfieldid,@baymapreportid,@baymapid,@deleted);";
            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqlCmd, conn))
                {
                    cmd.Parameters.AddWithValue("@baymapreportid", BayMapReportID);
                    cmd.Parameters.AddWithValue("@baymapid", BayMapID);
                    cmd.Parameters.AddWithValue("@baymapreportfieldid", BayMapReportFieldID);
                    long l_deleted = (Deleted ? 1 : 0);
                    cmd.Parameters.AddWithValue("@deleted", l_deleted);
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
            if (this.DBInfo.CREventSource != null)
            {
                this.DBInfo.CREventSource.BayMapReportField_Changed(BayMapReportFieldID, BayMapReportID, BayMapID, CREventTypeVerb.Create);
            }
            // This sets the property, marking the object as stored.
            ExistsInDatabase = true;
        }
    }

    public void Delete()
    {
        Delete(true);
    }

    /// <summary>
    /// With AddRevision true, a deleted revision is recorded for sync before the row is flagged.
    /// </summary>
    public void Delete(bool AddRevision)
    {
        if (AddRevision)
        {
            NewDeletedRevision();
        }

        // The IDs are copied because ClearObject empties them below, and the Destroy event must
        // still report the original values.
        Guid tmpbaymapreportfieldID = this.BayMapReportFieldID;
        Guid tmpbaymapreportID = this.BayMapReportID;
        Guid tmpbaymapID = this.BayMapID;
        lock (typeof(DatabaseLocker))
        {
            // The row is kept and only flagged deleted, so reads that filter on deleted=0 stop
            // seeing it.
            string sqlCmd = $"Update baymapreportfields set deleted = 1 WHERE baymapreportfieldid=@baymapreportfieldid";
            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sqlCmd, conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@baymapreportfieldid", BayMapReportFieldID);
                    cmd.ExecuteNonQuery();
                    ClearObject();
                }
                conn.Close();
            }
        }
        if (this.DBInfo.CREventSource != null)
        {
            this.DBInfo.CREventSource.BayMapReportField_Changed(tmpbaymapreportfieldID, tmpbaymapreportID, tmpbaymapID, CREventTypeVerb.Destroy);
        }
        // Set after ClearObject, so the object ends with empty IDs and reports itself as deleted.
        this.Deleted = true;
    }
}
