/*
 * Maps one row of companygrowergroupgrowers, which links a grower group ID to a grower ID, onto an
 * object that loads, saves and soft-deletes itself. Load copies the row into the three ID
 * properties and the Deleted flag. SaveObject assigns a GUID when needed, looks the ID up, and
 * then runs UpdateSaved or InsertNew. Delete sets the stored flag and empties the object. Every
 * database step opens a fresh connection inside a lock on typeof(DatabaseLocker), and writes raise
 * CompanyGrowerGroupGrower_Changed on DBInfo.CREventSource when it is not null.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System.Data.SQLite;

namespace CropRecordsClientDB;

public class CompanyGrowerGroupGrower : BaseRow, ICompanyGrowerGroupGrower
{
    // Properties
    public Guid CompanyGrowerGroupGrowerID { get; set; } = Guid.Empty;
    public Guid CompanyGrowerGroupID { get; set; } = Guid.Empty;
    public Guid GrowerID { get; set; } = Guid.Empty;

    /// <summary>
    /// Primary key of the link row; Guid.Empty until it is loaded or first saved.
    /// </summary>
    public override Guid RowID() {
        return CompanyGrowerGroupGrowerID;
    }

    // Reference Objects
    public Company Grower
    {
        // The grower is read as a Company keyed by GrowerID, and a new Company is built on each
        // read.
        get { return new Company(DBInfo, GrowerID); }
        set {
            // A null grower is ignored; otherwise the Company's CompanyID is copied into GrowerID.
            if (value is not null) {
                GrowerID = value.CompanyID;
            }
        }
    }

    #region | Constructors |

    public CompanyGrowerGroupGrower(DBInfo dbinfo) {
        init();
        DBInfo = dbinfo;
    }

    public CompanyGrowerGroupGrower(DBInfo dbinfo, Guid CompanyGrowerGroupGrowerID) {
        init();
        DBInfo = dbinfo;
        // If nothing is found, only the requested ID stays on the object.
        Load(CompanyGrowerGroupGrowerID);
    }

    private void init() {
        TableName = "companygrowergroupgrowers";
        ObjectName = "companygrowergroupgrower";
    }

    #endregion

    #region | Methods |

    public bool Reload() {
        return Load(CompanyGrowerGroupGrowerID);
    }

    public bool Load(Guid CompanyGrowerGroupGrowerIDToLoad) {
        bool success = false;

        // Guid.Empty never reaches the database; it goes straight to the failure branch.
        if (CompanyGrowerGroupGrowerIDToLoad != Guid.Empty) {
            string CommandText = @"SELECT * FROM companygrowergroupgrowers WHERE companygrowergroupgrowerid=@companygrowergroupgrowerid";

            // Runs under the same type lock as every other read and write here, with a connection
            // that lasts only for this call.
            lock (typeof(DatabaseLocker)) {
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString)) {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(CommandText, cnn)) {
                        cmd.Parameters.AddWithValue("@companygrowergroupgrowerid", CompanyGrowerGroupGrowerIDToLoad);
                        using (SRSQLiteDataAdapter mySQLiteDataAdapter = new SRSQLiteDataAdapter(cmd, TimingLogger)) {
                            System.Data.DataTable dataTable = new System.Data.DataTable();
                            mySQLiteDataAdapter.Fill(dataTable);
                            if (dataTable != null) {
                                if (dataTable.Rows.Count > 0) {
                                    System.Data.DataRow dR = dataTable.Rows[0];
                                    // parse the results into a record
                                    CompanyGrowerGroupGrowerID = CompanyGrowerGroupGrowerIDToLoad;
                                    // Both link IDs are parsed from the row's string value; a
                                    // value that is not a GUID throws, and the exception leaves
                                    // Load.
                                    CompanyGrowerGroupID = new Guid(dR["companygrowergroupid"].ToString());
                                    GrowerID = new Guid(dR["growerid"].ToString());
                                    // The flag is read as a long: 0 becomes false and anything
                                    // else becomes true.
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

        // Example: Load(x) with no matching row leaves both link IDs as Guid.Empty and Deleted
        // false, keeps CompanyGrowerGroupGrowerID as x, and returns false.
        if (!success) {
            ClearObject();
            CompanyGrowerGroupGrowerID = CompanyGrowerGroupGrowerIDToLoad;
        }

        return success;
    }
    /// <summary>
    /// ExistsInDatabase keeps whatever value it had before.
    /// </summary>
    private void ClearObject() {
        CompanyGrowerGroupGrowerID = Guid.Empty;
        CompanyGrowerGroupID = Guid.Empty;
        GrowerID = Guid.Empty;
        Deleted = false;
    }

    /// <summary>
    /// Skips NewRevision; Obj_CompanyGrowerGroupGrower_V1_Factory calls this overload when it
    /// applies a received revision.
    /// </summary>
    public void Save(Revision revision) {
        SaveObject(false);
    }
    /// <summary>
    /// Calls NewRevision before writing.
    /// </summary>
    public void Save() {
        SaveObject(true);
    }
    private void SaveObject(bool AddRevision) {

        // Because the ID is generated before the lookup, a new object's lookup finds no row and
        // the insert path is taken.
        if (CompanyGrowerGroupGrowerID == Guid.Empty) {
            CompanyGrowerGroupGrowerID = Guid.NewGuid();
        }

        bool isAlreadySaved = false;

        // The lookup does not filter on deleted, so a soft-deleted link with this ID is updated in
        // place rather than inserted again.
        lock (typeof(DatabaseLocker)) {
            string CommandText = "Select companygrowergroupgrowerid From companygrowergroupgrowers WHERE companygrowergroupgrowerid = @companygrowergroupgrowerid";
            using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString)) {
                using (SQLiteCommand cmd = new SQLiteCommand(CommandText, cnn)) {
                    cnn.Open();
                    cmd.Parameters.AddWithValue("@companygrowergroupgrowerid", CompanyGrowerGroupGrowerID);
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

        if (isAlreadySaved) {
            UpdateSaved(AddRevision);
        }
        else {
            InsertNew(AddRevision);
        }
    }
    private void UpdateSaved(bool AddRevision) {
        if (AddRevision) {
            NewRevision();
        }
        lock (typeof(DatabaseLocker)) {
            // All columns are rewritten; saving while Deleted is true stores 1.
            string CommandText = "UPDATE companygrowergroupgrowers SET companygrowergroupid=@companygrowergroupid,growerid=@growerid,deleted=@deleted WHERE companygrowergroupgrowerid=@companygrowergroupgrowerid;";
            using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString)) {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(CommandText, cnn)) {
                    cmd.Parameters.AddWithValue("@companygrowergroupid", CompanyGrowerGroupID);
                    cmd.Parameters.AddWithValue("@growerid", GrowerID);
                    cmd.Parameters.AddWithValue("@companygrowergroupgrowerid", CompanyGrowerGroupGrowerID);
                    long deleted = Deleted ? 1 : 0;
                    cmd.Parameters.AddWithValue("@deleted", deleted);
                    cmd.ExecuteNonQuery();
                }
                cnn.Close();
            }
            // ExistsInDatabase and the Update event come after ExecuteNonQuery, so neither happens
            // if the command throws.
            ExistsInDatabase = true;
            if (DBInfo.CREventSource is not null) {
                DBInfo.CREventSource.CompanyGrowerGroupGrower_Changed(CompanyGrowerGroupGrowerID, CompanyGrowerGroupID, GrowerID, CREventTypeVerb.Update);
            }
        }
    }

    private void InsertNew(bool AddRevision) {
        if (AddRevision) {
            NewRevision();
        }
        lock (typeof(DatabaseLocker)) {
            // The row ID comes from the object, not from the database.
            string CommandText = "INSERT INTO companygrowergroupgrowers (companygrowergroupgrowerid,deleted,companygrowergroupid,growerid) VALUES (@companygrowergroupgrowerid,@deleted,@companygrowergroupid,@growerid);";
            using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString)) {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(CommandText, cnn)) {
                    cmd.Parameters.AddWithValue("@companygrowergroupid", CompanyGrowerGroupID);
                    cmd.Parameters.AddWithValue("@growerid", GrowerID);
                    cmd.Parameters.AddWithValue("@companygrowergroupgrowerid", CompanyGrowerGroupGrowerID);
                    long deleted = Deleted ? 1 : 0;
                    cmd.Parameters.AddWithValue("@deleted", deleted);
                    cmd.ExecuteNonQuery();
                }
                cnn.Close();
            }
            ExistsInDatabase = true;
            if (DBInfo.CREventSource is not null) {
                // The Create verb marks the insert path, and the three IDs are passed as they were
                // written.
                DBInfo.CREventSource.CompanyGrowerGroupGrower_Changed(CompanyGrowerGroupGrowerID, CompanyGrowerGroupID, GrowerID, CREventTypeVerb.Create);
            }
        }
    }

    public void Delete() {
        Delete(true);
    }
    /// <summary>
    /// With AddRevision false, NewDeletedRevision is skipped but the soft delete still runs.
    /// </summary>
    public void Delete(bool AddRevision) {
        if (AddRevision) {
            NewDeletedRevision();
        }

        // The IDs are copied before ClearObject empties them, so the Destroy event still carries
        // the original values.
        Guid IDCopy = CompanyGrowerGroupGrowerID;
        Guid CompanyGrowerGroupIDCopy = CompanyGrowerGroupID;
        Guid GrowerIDCopy = GrowerID;

        lock (typeof(DatabaseLocker)) {
            // Only the flag changes; the link row remains stored.
            string CommandText = "Update companygrowergroupgrowers set deleted = 1 WHERE companygrowergroupgrowerid=@companygrowergroupgrowerid";
            using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString)) {
                using (SQLiteCommand cmd = new SQLiteCommand(CommandText, cnn)) {
                    cnn.Open();
                    cmd.Parameters.AddWithValue("@companygrowergroupgrowerid", CompanyGrowerGroupGrowerID);
                    cmd.ExecuteNonQuery();
                    // The object is emptied inside the lock, before the connection closes, and its
                    // ID becomes Guid.Empty.
                    ClearObject();
                }
                cnn.Close();
            }
        }
        // ClearObject set Deleted to false, so it is set back to true here.
        Deleted = true;
        // The Destroy event uses the copies and is raised after the lock is released.
        if (DBInfo.CREventSource is not null) {
            DBInfo.CREventSource.CompanyGrowerGroupGrower_Changed(IDCopy, CompanyGrowerGroupIDCopy, GrowerIDCopy, CREventTypeVerb.Destroy);
        }
    }
    #endregion
}
