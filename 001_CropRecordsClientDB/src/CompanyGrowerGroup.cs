/*
 * Maps one row of the companygrowergroups table onto an object that loads itself by ID, saves
 * itself as an insert or an update, and soft-deletes itself. Load copies the row into the
 * properties. SaveObject gives the object a GUID if it has none, checks whether that ID is already
 * stored, and then calls UpdateSaved or InsertNew. Delete sets the stored flag and empties the
 * object. Each database step opens its own connection under a lock on typeof(DatabaseLocker), and
 * each write reports a Create, Update or Destroy change to DBInfo.CREventSource when that is not
 * null.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System.Data.SQLite;

namespace CropRecordsClientDB;

public class CompanyGrowerGroup : BaseRow, ICompanyGrowerGroup
{
    // Properties
    public Guid CompanyGrowerGroupID { get; set; } = Guid.Empty;
    /// <summary>
    /// ID of the owning company; the Company property reads and writes it.
    /// </summary>
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string GrowerGroupName { get; set; } = "";
    public string FileSyncDirectoryName { get; set; } = "";

    /// <summary>
    /// Returns the primary key, which is Guid.Empty until Load or SaveObject sets one.
    /// </summary>
    public override Guid RowID() {
        return CompanyGrowerGroupID;
    }

    // Reference Objects
    public Company Company
    {
        // A new Company is built from CompanyID on every read, so two reads return two separate
        // objects.
        get { return new Company(DBInfo, CompanyID); }
        set {
            // Assigning null leaves CompanyID as it was rather than clearing it.
            if (value is not null) {
                CompanyID = value.CompanyID;
            }
        }
    }

    #region | Constructors |

    public CompanyGrowerGroup(DBInfo dbinfo) {
        // init runs first so the table and object names are set; this constructor does not touch
        // the database.
        init();
        DBInfo = dbinfo;
    }

    public CompanyGrowerGroup(DBInfo dbinfo, Guid CompanyGrowerGroupID) {
        init();
        DBInfo = dbinfo;
        // Loads at once; if no row matches, only the requested ID is left on the object, so a
        // later Save inserts a row under that ID.
        Load(CompanyGrowerGroupID);
    }

    private void init() {
        TableName = "companygrowergroups";
        ObjectName = "companygrowergroup";
    }

    #endregion

    #region | Methods |

    /// <summary>
    /// Re-reads the current ID; if the ID is empty or has no row, the fields are cleared and false
    /// is returned.
    /// </summary>
    public bool Reload() {
        return Load(CompanyGrowerGroupID);
    }

    public bool Load(Guid CompanyGrowerGroupIDToLoad) {
        bool success = false;

        // An empty ID skips the query and goes straight to the not-found branch below.
        if (CompanyGrowerGroupIDToLoad != Guid.Empty) {
            string CommandText = @"SELECT * FROM companygrowergroups WHERE companygrowergroupid=@companygrowergroupid";

            // The lock puts this read in turn with every other block here that locks the same
            // type; each call opens and closes its own connection.
            lock (typeof(DatabaseLocker)) {
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString)) {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(CommandText, cnn)) {
                        cmd.Parameters.AddWithValue("@companygrowergroupid", CompanyGrowerGroupIDToLoad);
                        using (SRSQLiteDataAdapter mySQLiteDataAdapter = new SRSQLiteDataAdapter(cmd, TimingLogger)) {
                            System.Data.DataTable dataTable = new System.Data.DataTable();
                            mySQLiteDataAdapter.Fill(dataTable);
                            if (dataTable != null) {
                                if (dataTable.Rows.Count > 0) {
                                    // Only the first returned row is read.
                                    System.Data.DataRow dR = dataTable.Rows[0];
                                    // parse the results into a record
                                    CompanyGrowerGroupID = CompanyGrowerGroupIDToLoad;
                                    // Stored IDs are read back through their string form, so a
                                    // value that is not a valid GUID makes this constructor throw,
                                    // and the exception leaves Load.
                                    CompanyID = new Guid(dR["companyid"].ToString());
                                    GrowerGroupName = dR["growergroupname"].ToString();
                                    FileSyncDirectoryName = dR["filesyncdirectoryname"].ToString();
                                    // The deleted column holds an integer flag read as long; 0
                                    // means false and any other value means true.
                                    long deleted = (long)dR["deleted"];
                                    Deleted = deleted != 0;

                                    ExistsInDatabase = true;
                                    success = true;
                                }
                            }
                        }
                    }
                    cnn.Close();
                }
            }
        }

        // On failure the fields are reset but the requested ID is kept. For example, Load(x) with
        // no row for x leaves the ID as x, CompanyID as Guid.Empty, empty strings and Deleted
        // false, and returns false.
        if (!success) {
            ClearObject();
            CompanyGrowerGroupID = CompanyGrowerGroupIDToLoad;
        }

        return success;
    }
    /// <summary>
    /// Resets every property, including the ID; ExistsInDatabase is not changed here.
    /// </summary>
    private void ClearObject() {
        CompanyGrowerGroupID = Guid.Empty;
        CompanyID = Guid.Empty;
        GrowerGroupName = "";
        FileSyncDirectoryName = "";
        Deleted = false;
    }

    /// <summary>
    /// Writes the row without calling NewRevision.
    /// </summary>
    public void Save(Revision revision) {
        SaveObject(false);
    }
    /// <summary>
    /// The usual save: NewRevision runs before the insert or update.
    /// </summary>
    public void Save() {
        SaveObject(true);
    }
    private void SaveObject(bool AddRevision) {

        // A new object gets its GUID here, so the lookup below finds no row and InsertNew is
        // chosen.
        if (CompanyGrowerGroupID == Guid.Empty) {
            CompanyGrowerGroupID = Guid.NewGuid();
        }

        bool isAlreadySaved = false;

        // The lookup and the later write each take the lock separately, so the choice between
        // update and insert is made before the write's lock is taken.
        lock (typeof(DatabaseLocker)) {
            string CommandText = "Select companygrowergroupid From companygrowergroups WHERE companygrowergroupid = @companygrowergroupid";
            using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString)) {
                using (SQLiteCommand cmd = new SQLiteCommand(CommandText, cnn)) {
                    cnn.Open();
                    cmd.Parameters.AddWithValue("@companygrowergroupid", CompanyGrowerGroupID);
                    using (SRSQLiteDataAdapter mySQLiteDataAdapter = new SRSQLiteDataAdapter(cmd, TimingLogger)) {
                        System.Data.DataTable dataTable = new System.Data.DataTable();
                        mySQLiteDataAdapter.Fill(dataTable);
                        if (dataTable is not null) {
                            if (dataTable.Rows.Count > 0) {
                                isAlreadySaved = true;
                            }
                        }
                    }
                }
                cnn.Close();
            }
        }

        // An ID that is already stored takes the update path even when the row is soft-deleted,
        // because the SELECT does not filter on deleted.
        if (isAlreadySaved) {
            UpdateSaved(AddRevision);
        }
        else {
            InsertNew(AddRevision);
        }
    }
    private void UpdateSaved(bool AddRevision) {
        // NewRevision runs before the write and outside the lock.
        if (AddRevision) {
            NewRevision();
        }
        lock (typeof(DatabaseLocker)) {
            // Every column is rewritten, so the object's Deleted value decides the stored flag.
            string CommandText = "UPDATE companygrowergroups SET companyid=@companyid,growergroupname=@growergroupname,filesyncdirectoryname=@filesyncdirectoryname,deleted=@deleted WHERE companygrowergroupid=@companygrowergroupid;";
            using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString)) {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(CommandText, cnn)) {
                    cmd.Parameters.AddWithValue("@companyid", CompanyID);
                    cmd.Parameters.AddWithValue("@growergroupname", GrowerGroupName);
                    cmd.Parameters.AddWithValue("@filesyncdirectoryname", FileSyncDirectoryName);
                    cmd.Parameters.AddWithValue("@companygrowergroupid", CompanyGrowerGroupID);
                    long deleted = Deleted ? 1 : 0;
                    cmd.Parameters.AddWithValue("@deleted", deleted);
                    cmd.ExecuteNonQuery();
                }
                cnn.Close();
            }
            // The event is raised while the lock is still held, with the values just written and
            // the Update verb.
            ExistsInDatabase = true;
            if (DBInfo.CREventSource is not null) {
                DBInfo.CREventSource.CompanyGrowerGroup_Changed(CompanyGrowerGroupID, CompanyID, GrowerGroupName, FileSyncDirectoryName, CREventTypeVerb.Update);
            }
        }
    }

    private void InsertNew(bool AddRevision) {
        if (AddRevision) {
            NewRevision();
        }
        lock (typeof(DatabaseLocker)) {
            // A plain INSERT is used; SaveObject only comes here when the lookup found no row with
            // this ID.
            string CommandText = "INSERT INTO companygrowergroups (companygrowergroupid,deleted,companyid,growergroupname,filesyncdirectoryname) VALUES (@companygrowergroupid,@deleted,@companyid,@growergroupname,@filesyncdirectoryname);";
            using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString)) {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(CommandText, cnn)) {
                    cmd.Parameters.AddWithValue("@companyid", CompanyID);
                    cmd.Parameters.AddWithValue("@growergroupname", GrowerGroupName);
                    cmd.Parameters.AddWithValue("@filesyncdirectoryname", FileSyncDirectoryName);
                    cmd.Parameters.AddWithValue("@companygrowergroupid", CompanyGrowerGroupID);
                    long deleted = Deleted ? 1 : 0;
                    cmd.Parameters.AddWithValue("@deleted", deleted);
                    cmd.ExecuteNonQuery();
                }
                cnn.Close();
            }
            ExistsInDatabase = true;
            if (DBInfo.CREventSource is not null) {
                DBInfo.CREventSource.CompanyGrowerGroup_Changed(CompanyGrowerGroupID, CompanyID, GrowerGroupName, FileSyncDirectoryName, CREventTypeVerb.Create);
            }
        }
    }

    /// <summary>
    /// Soft-deletes and records a deleted revision.
    /// </summary>
    public void Delete() {
        Delete(true);
    }
    public void Delete(bool AddRevision) {
        if (AddRevision) {
            NewDeletedRevision();
        }

        // ClearObject below wipes the fields, so they are copied first for the Destroy event.
        Guid IDCopy = CompanyGrowerGroupID;
        Guid CompanyIDCopy = CompanyID;
        string GrowerGroupNameCopy = GrowerGroupName;
        string FileSyncDirectoryNameCopy = FileSyncDirectoryName;

        lock (typeof(DatabaseLocker)) {
            // Only the deleted flag is set; the row stays in the table and Load can still read it.
            string CommandText = "Update companygrowergroups set deleted = 1 WHERE companygrowergroupid=@companygrowergroupid";
            using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString)) {
                using (SQLiteCommand cmd = new SQLiteCommand(CommandText, cnn)) {
                    cnn.Open();
                    cmd.Parameters.AddWithValue("@companygrowergroupid", CompanyGrowerGroupID);
                    cmd.ExecuteNonQuery();
                    // After this the object's ID is Guid.Empty, so a later Save would create a
                    // fresh GUID and insert a new row instead of updating this one.
                    ClearObject();
                }
                cnn.Close();
            }
        }
        // Set again because ClearObject reset Deleted to false.
        Deleted = true;
        // Unlike the save paths, this event is raised after the lock is released.
        if (DBInfo.CREventSource is not null) {
            DBInfo.CREventSource.CompanyGrowerGroup_Changed(IDCopy, CompanyIDCopy, GrowerGroupNameCopy, FileSyncDirectoryNameCopy, CREventTypeVerb.Destroy);
        }
    }
    #endregion
}
