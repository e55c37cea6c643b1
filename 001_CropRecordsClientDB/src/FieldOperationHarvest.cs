/*
 * Maps one row of the fieldoperationharvests SQLite table onto an object that can be loaded, saved
 * and soft-deleted. Load reads the row with a given ID into the properties. SaveObject gives the
 * object a new GUID if it has none, asks the database whether that ID exists, and then calls
 * UpdateSaved or InsertNew. Each database step opens its own connection inside a lock on
 * typeof(DatabaseLocker), so steps that lock on that same type run one at a time. The existence
 * check and the write that follows take the lock separately. Delete only sets the deleted column
 * to 1 and then empties the object.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Row object for one table; the DBInfo, Deleted, ExistsInDatabase, TableName, ObjectName,
    /// TimingLogger and revision members it sets and calls come from BaseRow.
    /// </summary>
    public class FieldOperationHarvest : BaseRow
    {
        #region Get Parents-------------

        /// <summary>
        /// Returns the key that identifies this row; after ClearObject or a failed Load it is
        /// Guid.Empty.
        /// </summary>
        public override Guid RowID()
        {
            return this.FieldOperationHarvestID;
        }
        #endregion


        #region Structure Definition-------------

        /// <summary>
        /// Each property mirrors the column of the same name in lower case; Deleted comes from
        /// BaseRow and is stored as the integer 0 or 1.
        /// </summary>
        public Guid FieldOperationID { get; set; } = Guid.Empty;
        public Guid FieldOperationHarvestID { get; set; } = Guid.Empty;
        public string Notes { get; set; } = "";
        /// <summary>
        /// Key of the linked fieldworkorderharvests row; the FieldWorkOrderHarvest property below
        /// resolves it to an object.
        /// </summary>
        public Guid FieldWorkOrderHarvestID { get; set; } = Guid.Empty;
        public string HarvestOperationType { get; set; } = "";
        #endregion


        /// <summary>
        /// Starts with Guid.Empty as the ID, so the first Save generates a new GUID and inserts the
        /// row.
        /// </summary>
        public FieldOperationHarvest(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// If the ID is empty or no row matches, Load clears the object and FieldOperationHarvestID
        /// ends up as Guid.Empty rather than the requested ID; callers that want to save under a
        /// known ID must set it again, as the V1 factory does.
        /// </summary>
        public FieldOperationHarvest(DBInfo dbinfo, Guid FieldOperationHarvestID)
        {
            init();
            this.DBInfo = dbinfo;
            this.Load(FieldOperationHarvestID);
        }
        void init()
        {
            this.TableName = "fieldoperationharvests";
            this.ObjectName = "fieldoperationharvest";
        }
        /// <summary>
        /// Saves without calling NewRevision; the V1 factory uses this overload with the revision
        /// it builds from incoming sync data.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }
        /// <summary>
        /// Saves and calls NewRevision before the write.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// Upserts the row: a SELECT on the key decides between UPDATE and INSERT.
        /// </summary>
        void SaveObject(bool AddRevision)
        {
            // The one-argument constructor leaves the ID empty, so such an object receives a fresh
            // GUID here and goes down the insert path.
            if (FieldOperationHarvestID == Guid.Empty)
                FieldOperationHarvestID = Guid.NewGuid();

            bool ObjectExists = false;

            lock (typeof(DatabaseLocker))
            {
                string sql = "SELECT fieldoperationharvestid FROM fieldoperationharvests WHERE fieldoperationharvestid=@fieldoperationharvestid";

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@fieldoperationharvestid", this.FieldOperationHarvestID);

                        using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable table = new DataTable();
                            adapter.Fill(table);
                            // Any returned row means the ID exists; only the key column is
                            // selected, because the check needs no other values.
                            if (table != null)
                                if (table.Rows.Count > 0)
                                    ObjectExists = true;
                        }
                    }
                    conn.Close();
                }
            }
            if (ObjectExists)
                UpdateSaved(AddRevision);
            else
                InsertNew(AddRevision);
        }
        /// <summary>
        /// Fills the properties from the row with the given ID and returns true; it clears the
        /// object and returns false when the ID is Guid.Empty (no query runs) or no row matches.
        /// </summary>
        public bool Load(Guid FieldOperationHarvestIDToLoad)
        {
            bool is_success = false;

            if (FieldOperationHarvestIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT * FROM fieldoperationharvests WHERE fieldoperationharvestid=@fieldoperationharvestid";

                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(sql, conn))
                        {
                            command.Parameters.AddWithValue("@fieldoperationharvestid", FieldOperationHarvestIDToLoad);

                            using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable table = new DataTable();
                                adapter.Fill(table);
                                if (table != null)
                                {
                                    if (table.Rows.Count > 0)
                                    {
                                        DataRow row = table.Rows[0];
                                        this.FieldOperationHarvestID = FieldOperationHarvestIDToLoad;
                                        // ToString turns a DBNull column into an empty string, so
                                        // a NULL notes value loads as "".
                                        this.Notes = row["notes"].ToString();
                                        // These direct casts need the provider to return the
                                        // columns as Guid; a NULL or differently typed value
                                        // throws InvalidCastException, which Load does not catch.
                                        this.FieldWorkOrderHarvestID = (Guid)row["fieldworkorderharvestid"];
                                        // SQLite integers come back as Int64, hence the cast to
                                        // long; any non-zero value counts as deleted.
                                        long l_deleted = (long)row["deleted"];
                                        this.Deleted = l_deleted == 0 ? false : true;
                                        this.FieldOperationID = (Guid)row["fieldoperationid"];
                                        this.HarvestOperationType = row["harvestoperationtype"].ToString();
                                        is_success = true;

                                        this.ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            // Clearing on failure means a miss never leaves values from an earlier load in the
            // object.
            if (!is_success)
                ClearObject();
            return is_success;
        }
        /// <summary>
        /// Writes every non-key column from the current properties to the row with this ID;
        /// SaveObject calls it only after finding that row.
        /// </summary>
        void UpdateSaved(bool AddRevision)
        {
            // NewRevision is called before the write, so it has already run if the UPDATE then
            // throws.
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                string sql = "UPDATE fieldoperationharvests SET notes=@notes,fieldoperationid=@fieldoperationid,fieldworkorderharvestid=@fieldworkorderharvestid,harvestoperationtype=@harvestoperationtype,deleted=@deleted  WHERE fieldoperationharvestid=@fieldoperationharvestid;";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@fieldoperationharvestid", FieldOperationHarvestID);
                        cmd.Parameters.AddWithValue("@notes", Notes);
                        cmd.Parameters.AddWithValue("@fieldoperationid", FieldOperationID);
                        cmd.Parameters.AddWithValue("@fieldworkorderharvestid", FieldWorkOrderHarvestID);
                        cmd.Parameters.AddWithValue("@harvestoperationtype", HarvestOperationType);
                        // Deleted is written as 1 or 0, matching what Load reads back.
                        long l_deleted = this.Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", l_deleted);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                // Set only after ExecuteNonQuery returns; an exception from it skips this line.
                this.ExistsInDatabase = true;
            }
        }
        /// <summary>
        /// A plain INSERT of all six columns, unlike the INSERT OR REPLACE in
        /// FieldOperationHarvest_FastUpdate; SaveObject calls it only after finding no row with
        /// this ID.
        /// </summary>
        void InsertNew(bool AddRevision)
        {
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                string sql = "INSERT INTO fieldoperationharvests (fieldoperationharvestid,notes,fieldoperationid,fieldworkorderharvestid,harvestoperationtype,deleted) VALUES (@fieldoperationharvestid,@notes,@fieldoperationid,@fieldworkorderharvestid,@harvestoperationtype,@deleted);";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@fieldoperationharvestid", FieldOperationHarvestID);
                        cmd.Parameters.AddWithValue("@notes", Notes);
                        cmd.Parameters.AddWithValue("@fieldoperationid", FieldOperationID);
                        cmd.Parameters.AddWithValue("@fieldworkorderharvestid", FieldWorkOrderHarvestID);
                        cmd.Parameters.AddWithValue("@harvestoperationtype", HarvestOperationType);
                        long l_deleted = this.Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", l_deleted);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                this.ExistsInDatabase = true;
            }
        }
        /// <summary>
        /// Resets every column property to its default and marks the object as not in the database;
        /// Load uses it on a miss and Delete after the update.
        /// </summary>
        void ClearObject()
        {
            this.FieldOperationHarvestID = Guid.Empty;
            this.Notes = "";
            this.FieldOperationID = Guid.Empty;
            this.FieldWorkOrderHarvestID = Guid.Empty;
            this.HarvestOperationType = "";
            this.Deleted = false;
            this.ExistsInDatabase = false;
        }



        /// <summary>
        /// Soft-deletes and records a deleted revision.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Marks the row deleted without removing it, then empties the object: afterwards the ID is
        /// Guid.Empty, ExistsInDatabase is false and Deleted is true, so a following Save would
        /// insert a new row under a fresh GUID with deleted=1.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            // NewDeletedRevision is called while the properties still hold the row's ID, before
            // ClearObject empties them.
            if (AddRevision)
                NewDeletedRevision();

            lock (typeof(DatabaseLocker))
            {
                string sql = "Update fieldoperationharvests set deleted=1 WHERE fieldoperationharvestid=@fieldoperationharvestid";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();

                        command.Parameters.AddWithValue("@fieldoperationharvestid", FieldOperationHarvestID);
                        command.ExecuteNonQuery();
                        // ClearObject also resets Deleted to false; the assignment after the lock
                        // sets it back to true.
                        ClearObject();
                    }
                    conn.Close();
                }
            }
            this.Deleted = true;
        }



        /// <summary>
        /// A new object is loaded from the database on every get. Setting null leaves the link
        /// unchanged.
        /// </summary>
        public FieldWorkOrderHarvest FieldWorkOrderHarvest
        {
            // With an empty or unmatched ID the returned object is not null; it is a cleared
            // object whose ID is Guid.Empty.
            get
            {
                FieldWorkOrderHarvest retval = new FieldWorkOrderHarvest(DBInfo, FieldWorkOrderHarvestID);
                return retval;
            }
            set
            {
                {
                    if (value != null)
                        this.FieldWorkOrderHarvestID = value.FieldWorkOrderHarvestID;
                }

            }
        }
    }
}
