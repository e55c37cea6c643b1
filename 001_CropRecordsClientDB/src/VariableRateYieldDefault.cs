/*
 * Maps one row of the SQLite table variablerateyielddefaults to an object that can load, save and
 * soft-delete itself. Every query opens its own connection and runs inside a lock on
 * typeof(DatabaseLocker), so database work from all instances in the process runs one at a time.
 * Saving first checks whether the ID already has a row, then runs UPDATE or INSERT, can prime a
 * local revision beforehand, and raises a change event through DBInfo.CREventSource when one is
 * set. VariableRateYieldDefault_FastUpdate carries the same columns for bulk sync writes through
 * INSERT OR REPLACE on a shared command, and VariableRateYieldDefault_EventArgs carries the ID of
 * a changed row.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.SQLite;
using System.Data.Common;


using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

using CropRecordsPCL.Models;
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsClientDB.Helper;


namespace CropRecordsClientDB
{
    public class VariableRateYieldDefault : BaseRow, IVariableRateYieldDefault
    {

        public override Guid RowID()
        {
            return VariableRateYieldDefaultID;
        }

        /// <summary>
        /// Each read builds a new Contact from ContactID, so changes made to the returned object
        /// are not held here. Assigning null leaves ContactID unchanged.
        /// </summary>
        public Contact Contact { get { return new Contact(DBInfo, ContactID); } set { if (value != null) this.ContactID = value.ContactID; } }

        public Guid VariableRateYieldDefaultID { get; set; } = Guid.Empty;
        public Guid ContactID { get; set; } = Guid.Empty;

        /// <summary>
        /// Defaults to the UTC tick count at construction, so objects created later get larger
        /// default values.
        /// </summary>
        public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;
        public string Description { get; set; } = "";

        public string YieldDefaultVersion { get; set; } = "";
        public string YieldDefaultJSON { get; set; } = "";


        /// <summary>
        /// Leaves every field at its default and touches no database; a later Save inserts under a
        /// newly generated ID.
        /// </summary>
        public VariableRateYieldDefault(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }


        /// <summary>
        /// Loads the row with this ID. When no row exists, the object keeps the ID with default
        /// values, so Save will insert under it.
        /// </summary>
        public VariableRateYieldDefault(DBInfo dbinfo, Guid VariableRateYieldDefaultID)
        {
            init();
            DBInfo = dbinfo;
            Load(VariableRateYieldDefaultID);
        }

        void init()
        {
            // Both constructors run init before setting DBInfo or loading, so these names are in
            // place for everything that follows.
            TableName = "variablerateyielddefaults";
            ObjectName = "variablerateyielddefault";
        }

        /// <summary>
        /// Rereads the row for the current ID, dropping unsaved changes; a missing row clears the
        /// fields but keeps the ID.
        /// </summary>
        public bool Reload()
        {
            return Load(VariableRateYieldDefaultID);
        }


        /// <summary>
        /// Returns true only when a row is found, and Guid.Empty skips the query entirely. On any
        /// miss, ClearObject resets the fields and the requested ID is put back. For example,
        /// Load(x) for an unknown x leaves the object empty but with ID x, ready to be inserted.
        /// </summary>
        public bool Load(Guid VariableRateYieldDefaultIDToLoad)
        {
            bool loaded = false;

            if (VariableRateYieldDefaultIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    var sql = "SELECT * FROM variablerateyielddefaults WHERE variablerateyielddefaultid=@variablerateyielddefaultid";

                    // Each call opens a new connection; the surrounding lock keeps calls from
                    // different instances from overlapping.
                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                        {
                            cmd.Parameters.AddWithValue("@variablerateyielddefaultid", VariableRateYieldDefaultIDToLoad);
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                // create a dataset
                                DataTable dataTable = new DataTable();
                                adapter.Fill(dataTable);

                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    DataRow row = dataTable.Rows[0];   // get the first (and only) row from the table.

                                    VariableRateYieldDefaultID = VariableRateYieldDefaultIDToLoad;
                                    // contactid is read back through its string form, so a stored
                                    // value that is not Guid text throws a FormatException here.
                                    ContactID = new Guid(row["contactid"].ToString());

                                    // sortorder must come back as an SQLite integer; the direct
                                    // cast to long throws for any other stored type.
                                    SortOrder = (long)row["sortorder"];
                                    Description = row["description"].ToString() ;
                                    YieldDefaultVersion = row["yielddefaultversion"].ToString();
                                    YieldDefaultJSON = row["yielddefaultjson"].ToString();


                                    // deleted is stored as 0 or 1; any non-zero value reads as
                                    // true.
                                    long a = (long)row["deleted"];
                                    Deleted = (a == 0) ? false : true;

                                    // Only a successful load marks the object as existing in the
                                    // database.
                                    ExistsInDatabase = true;
                                    loaded = true;
                                }
                            }
                        }
                        cnn.Close();

                    }
                }
            }
            if (!loaded)
            {
                ClearObject();
                VariableRateYieldDefaultID = VariableRateYieldDefaultIDToLoad;
            }

            return loaded;

        }

        /// <summary>
        /// Resets every field to the values of a fresh object, including a new tick-based
        /// SortOrder. The ID becomes Guid.Empty, so a caller that still needs the ID must capture
        /// or restore it.
        /// </summary>
        private void ClearObject()
        {
            VariableRateYieldDefaultID = Guid.Empty;
            ContactID =Guid.Empty;
            SortOrder = DateTime.UtcNow.Ticks;
            Description = "";
            YieldDefaultVersion = "";
            YieldDefaultJSON = "";
            Deleted = false;
        }

        /// <summary>
        /// Used for rows arriving through sync. The revision argument is not used, and
        /// SaveObject(false) adds no local revision.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Local edits go through here, so a new revision is primed before the write.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }


        /// <summary>
        /// Upserts by ID. An empty ID gets a fresh Guid first, so the object's ID changes on its
        /// first save. The existence query then chooses between UpdateSaved and InsertNew.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            if (VariableRateYieldDefaultID == Guid.Empty)
                VariableRateYieldDefaultID = Guid.NewGuid();

            bool wasinserted = false;

            lock (typeof(DatabaseLocker))
            {
                var sql = "Select variablerateyielddefaultid From variablerateyielddefaults WHERE variablerateyielddefaultid = @variablerateyielddefaultid";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cnn.Open();

                        cmd.Parameters.AddWithValue("@variablerateyielddefaultid", VariableRateYieldDefaultID);

                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            // create a dataset
                            DataTable dataTable = new DataTable();

                            // fill the dataset
                            adapter.Fill(dataTable);

                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                // A matching row sends the save to UpdateSaved instead of
                                // InsertNew.
                                wasinserted = true;
                            }
                        }
                    }
                    cnn.Close();

                }
            }

            if (wasinserted)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

       
  

        /// <summary>
        /// Writes every column except the ID, which only selects the row to change.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            //  prime the revision if requested
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                string sql = "UPDATE variablerateyielddefaults SET " +
                            "contactid=@contactid," +
                            "sortorder=@sortorder," +
                            "description=@description," +
                            "yielddefaultversion=@yielddefaultversion," +
                            "yielddefaultjson=@yielddefaultjson," +
                            "deleted=@deleted " +
                            "WHERE variablerateyielddefaultid=@variablerateyielddefaultid;";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("@contactid", this.ContactID);
                        cmd.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        cmd.Parameters.AddWithValue("@description", this.Description);
                        cmd.Parameters.AddWithValue("@yielddefaultversion", this.YieldDefaultVersion);
                        cmd.Parameters.AddWithValue("@yielddefaultjson", this.YieldDefaultJSON);
                        
                        cmd.Parameters.AddWithValue("@variablerateyielddefaultid", VariableRateYieldDefaultID);


                        // Booleans are stored as 64-bit 0 or 1, matching how Load reads the column
                        // back.
                        Int64 b = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", b);

                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();


                }

                ExistsInDatabase = true;

                // The event fires only after the write has succeeded, and only when an event
                // source is attached. An exception from ExecuteNonQuery skips both the event and
                // the ExistsInDatabase update.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.VariableRateYieldDefault_Changed(this.VariableRateYieldDefaultID, CREventTypeVerb.Update);
                }
            }
        }


        /// <summary>
        /// Inserts the full row under the current ID; SaveObject calls it only when the existence
        /// check found no row.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            //  prime the revision if requested
            if (AddRevision)
                NewRevision();
            lock (typeof(DatabaseLocker))
            {
                string sql = "INSERT INTO variablerateyielddefaults (variablerateyielddefaultid,deleted,contactid,sortorder,description,yielddefaultversion,yielddefaultjson) VALUES (@variablerateyielddefaultid,@deleted,@contactid,@sortorder,@description,@yielddefaultversion,@yielddefaultjson);";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("@contactid", this.ContactID);
                        cmd.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        cmd.Parameters.AddWithValue("@description", this.Description);
                        cmd.Parameters.AddWithValue("@yielddefaultversion", this.YieldDefaultVersion);
                        cmd.Parameters.AddWithValue("@yielddefaultjson", this.YieldDefaultJSON);
                        
                        cmd.Parameters.AddWithValue("@variablerateyielddefaultid", VariableRateYieldDefaultID);

                        Int64 b = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", b);

                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();


                }

                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    // The Create verb tells listeners this ID is new, unlike the Update verb
                    // raised by UpdateSaved.
                    DBInfo.CREventSource.VariableRateYieldDefault_Changed(this.VariableRateYieldDefaultID, CREventTypeVerb.Create);
                }

            }


        }


        /// <summary>
        /// Local delete, so a deleted revision is primed first.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays in the table with deleted set to 1, and this object is
        /// cleared afterwards. The ID is copied first because ClearObject empties it, and the
        /// Destroy event must name the original row. Afterwards the object's ID is Guid.Empty, so
        /// calling Save on it would generate a new ID and insert a new row.
        /// </summary>
        public void Delete(bool AddRevision)
        {

            //  prime the revision if requested
            if (AddRevision)
                NewDeletedRevision();

            Guid origvariablerateyielddefaultid = VariableRateYieldDefaultID;

            lock (typeof(DatabaseLocker))
            {
                var sql = "Update variablerateyielddefaults set deleted = 1 WHERE variablerateyielddefaultid=@variablerateyielddefaultid";

                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cnn.Open();
                        cmd.Parameters.AddWithValue("@variablerateyielddefaultid", VariableRateYieldDefaultID);
                        cmd.ExecuteNonQuery();
                        ClearObject();
                    }
                    cnn.Close();
                }
            }

            // Set after ClearObject, which resets Deleted to false.
            Deleted = true;

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.VariableRateYieldDefault_Changed(origvariablerateyielddefaultid, CREventTypeVerb.Destroy);
            }
        }








    }


    /// <summary>
    /// Flat row used for bulk sync writes; it holds no database info and is written only through
    /// FastInsert2.
    /// </summary>
    public class VariableRateYieldDefault_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// Public fields are filled by the factory; UniqueRowID exposes this ID.
        /// </summary>
        public Guid VariableRateYieldDefaultID = Guid.Empty;


        public string TableName { get; set; } = "variablerateyielddefaults";
        public Guid UniqueRowID { get { return VariableRateYieldDefaultID; } }

        public Guid ContactID = Guid.Empty;

        /// <summary>
        /// Same tick-based default as the row object.
        /// </summary>
        public long SortOrder = DateTime.UtcNow.Ticks;
        public string Description = "";
 
        public string YieldDefaultVersion = "";
        public string YieldDefaultJSON = "";

        public bool Deleted=false;
        /// <summary>
        /// Writes this row with the command held on the SQLite wrapper. With ReuseCommand false, a
        /// new INSERT OR REPLACE command with seven parameters is built. With ReuseCommand true,
        /// the previous command and its parameters are kept and only the values change, so Cmd1
        /// must already hold this statement.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            if (commandWrapper is CommandWrapperSQLite CWSQLite)
            {
                var sqliteCmd = CWSQLite.Cmd1;

                if (!ReuseCommand)
                {
                    // On the first call no command exists yet; later calls without reuse dispose
                    // the previous command before creating a new one on the same connection.
                    if (CWSQLite.Cmd1 == null)
                    {
                        CWSQLite.Cmd1 = CWSQLite.Connection.CreateCommand();
                    }
                    else
                    {
                        CWSQLite.Cmd1.Dispose();
                        CWSQLite.Cmd1 = CWSQLite.Connection.CreateCommand();
                    }


                    sqliteCmd = CWSQLite.Cmd1;
                    sqliteCmd.Parameters.Clear();
                    // INSERT OR REPLACE lets a repeated sync of the same row overwrite any row it
                    // conflicts with instead of failing.
                    var sql = "INSERT OR REPLACE INTO variablerateyielddefaults (variablerateyielddefaultid,deleted,contactid,sortorder,description,yielddefaultversion,yielddefaultjson) VALUES (@variablerateyielddefaultid,@deleted,@contactid,@sortorder,@description,@yielddefaultversion,@yielddefaultjson);";

                    sqliteCmd.CommandText = sql;
                    var myparam2 = sqliteCmd.CreateParameter();
                    myparam2.ParameterName = "@variablerateyielddefaultid";
                    var myparam1 = sqliteCmd.CreateParameter();
                    myparam1.ParameterName = "@deleted";

                    var myparam3 = sqliteCmd.CreateParameter();
                    myparam3.ParameterName = "@contactid";
                    var myparam4 = sqliteCmd.CreateParameter();
                    myparam4.ParameterName = "@sortorder";
                    var myparam5 = sqliteCmd.CreateParameter();
                    myparam5.ParameterName = "@description";
                    var myparam6 = sqliteCmd.CreateParameter();
                    myparam6.ParameterName = "@yielddefaultversion";
                    var myparam7 = sqliteCmd.CreateParameter();
                    myparam7.ParameterName = "@yielddefaultjson";

                    // The order of these Add calls fixes the indexes used below: 0 ID, 1 deleted,
                    // 2 contactid, 3 sortorder, 4 description, 5 version, 6 json.
                    sqliteCmd.Parameters.Add(myparam2);
                    sqliteCmd.Parameters.Add(myparam1);
                    sqliteCmd.Parameters.Add(myparam3);
                    sqliteCmd.Parameters.Add(myparam4);
                    sqliteCmd.Parameters.Add(myparam5);
                    sqliteCmd.Parameters.Add(myparam6);
                    sqliteCmd.Parameters.Add(myparam7);

                }

                sqliteCmd.Parameters[0].Value = VariableRateYieldDefaultID;
                // 1L/0L keeps deleted an Int64, like the other write paths.
                var b = Deleted ? 1L : 0L;
                sqliteCmd.Parameters[1].Value = b;
                sqliteCmd.Parameters[2].Value = ContactID;
                sqliteCmd.Parameters[3].Value = SortOrder;
                sqliteCmd.Parameters[4].Value = Description;
                sqliteCmd.Parameters[5].Value = YieldDefaultVersion;
                sqliteCmd.Parameters[6].Value = YieldDefaultJSON;

                sqliteCmd.ExecuteNonQuery();

            }
            else
            {
                // Any other wrapper type is rejected, since only the SQLite command is handled.
                throw new Exception("FastInsert2 failed, invalid commandWrapper");
            }
        }



        /// <summary>
        /// Orders by table name only, so sorting with it groups each table's rows together; rows of
        /// the same table compare equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }

    /// <summary>
    /// Event payload that names the changed row by its ID.
    /// </summary>
    public class VariableRateYieldDefault_EventArgs : CR_EventArgs
    {
        public Guid VariableRateYieldDefaultID = Guid.Empty;


    }


}
