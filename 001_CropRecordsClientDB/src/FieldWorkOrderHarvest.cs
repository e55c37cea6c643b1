/*
 * Maps one row of the fieldworkorderharvests SQLite table onto an object with the same load,
 * upsert and soft-delete cycle as FieldOperationHarvest. Load fills the properties by ID or clears
 * them on a miss. SaveObject assigns a GUID when needed, checks whether the row exists and then
 * updates or inserts it. Each database step runs on its own connection inside a lock on
 * typeof(DatabaseLocker). Delete sets the deleted flag and empties the object.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Row object whose DBInfo, Deleted, ExistsInDatabase, TableName, ObjectName, TimingLogger and
    /// revision members come from BaseRow.
    /// </summary>
    public class FieldWorkOrderHarvest : BaseRow
    {
        #region Get Parents-------------

        /// <summary>
        /// Returns the key; it is Guid.Empty after ClearObject or a failed Load.
        /// </summary>
        public override Guid RowID()
        {
            return this.FieldWorkOrderHarvestID;
        }
        #endregion


        #region Structure Definition-------------

        /// <summary>
        /// Properties mirror the lower-case columns of the same names; Deleted lives in BaseRow and
        /// is stored as 0 or 1.
        /// </summary>
        public Guid FieldWorkOrderHarvestID { get; set; } = Guid.Empty;
        /// <summary>
        /// Key of the parent work order, resolved by the FieldWorkOrder property.
        /// </summary>
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        public string Notes { get; set; } = "";
        public string Description { get; set; } = "";
        public string HarvestOperationType { get; set; } = "";
        #endregion


        public FieldWorkOrderHarvest(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// A missing or empty ID leaves the object cleared, with Guid.Empty as its ID instead of
        /// the requested one.
        /// </summary>
        public FieldWorkOrderHarvest(DBInfo dbinfo, Guid FieldWorkOrderHarvestID)
        {
            init();
            this.DBInfo = dbinfo;
            this.Load(FieldWorkOrderHarvestID);
        }
        void init()
        {
            this.TableName = "fieldworkorderharvests";
            this.ObjectName = "fieldworkorderharvest";
        }
        /// <summary>
        /// Saves without calling NewRevision.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }
        /// <summary>
        /// Saves and calls NewRevision before writing.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        void SaveObject(bool AddRevision)
        {
            // New objects get their key here, so they follow the insert path under a fresh GUID.
            if (FieldWorkOrderHarvestID == Guid.Empty)
                FieldWorkOrderHarvestID = Guid.NewGuid();

            bool ObjectExists = false;

            lock (typeof(DatabaseLocker))
            {
                string sql = "SELECT fieldworkorderharvestid FROM fieldworkorderharvests WHERE fieldworkorderharvestid=@fieldworkorderharvestid";

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@fieldworkorderharvestid", this.FieldWorkOrderHarvestID);

                        using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable table = new DataTable();
                            adapter.Fill(table);
                            // Any returned row means the key exists; only the key column is read.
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
        /// Returns true after filling the properties from the matching row; returns false and
        /// clears the object for Guid.Empty (no query is run) or for an ID with no row.
        /// </summary>
        public bool Load(Guid FieldWorkOrderHarvestIDToLoad)
        {
            bool is_success = false;

            if (FieldWorkOrderHarvestIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT * FROM fieldworkorderharvests WHERE fieldworkorderharvestid=@fieldworkorderharvestid";

                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(sql, conn))
                        {
                            command.Parameters.AddWithValue("@fieldworkorderharvestid", FieldWorkOrderHarvestIDToLoad);

                            using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable table = new DataTable();
                                adapter.Fill(table);
                                if (table != null)
                                {
                                    if (table.Rows.Count > 0)
                                    {
                                        DataRow row = table.Rows[0];
                                        this.FieldWorkOrderHarvestID = FieldWorkOrderHarvestIDToLoad;
                                        // The direct cast throws InvalidCastException for a NULL
                                        // or a non-Guid value; Load does not catch it.
                                        this.FieldWorkOrderID = (Guid)row["fieldworkorderid"];
                                        // DBNull.ToString gives "", so NULL text columns load as
                                        // empty strings.
                                        this.Notes = row["notes"].ToString();
                                        this.Description = row["description"].ToString();
                                        // SQLite returns integers as Int64; any non-zero value
                                        // means deleted.
                                        long l_deleted = (long)row["deleted"];
                                        this.Deleted = l_deleted == 0 ? false : true;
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
            if (!is_success)
                ClearObject();
            return is_success;
        }
        /// <summary>
        /// Overwrites every non-key column with the current property values; SaveObject calls it
        /// only after finding the row.
        /// </summary>
        void UpdateSaved(bool AddRevision)
        {
            // NewRevision is called before the write, so it has already run if the UPDATE throws.
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                string sql = "UPDATE fieldworkorderharvests SET fieldworkorderid=@fieldworkorderid,notes=@notes,description=@description,harvestoperationtype=@harvestoperationtype,deleted=@deleted  WHERE fieldworkorderharvestid=@fieldworkorderharvestid;";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
                        cmd.Parameters.AddWithValue("@notes", Notes);
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@harvestoperationtype", HarvestOperationType);
                        long l_deleted = this.Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", l_deleted);
                        // Parameters are matched by name, so adding the key last still binds it to
                        // the WHERE clause.
                        cmd.Parameters.AddWithValue("@fieldworkorderharvestid", FieldWorkOrderHarvestID);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                // Reached only when ExecuteNonQuery did not throw.
                this.ExistsInDatabase = true;
            }
        }
        /// <summary>
        /// A plain INSERT; SaveObject calls it only when the key was not found.
        /// </summary>
        void InsertNew(bool AddRevision)
        {
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                string sql = "INSERT INTO fieldworkorderharvests (fieldworkorderharvestid,fieldworkorderid,notes,description,harvestoperationtype,deleted) VALUES (@fieldworkorderharvestid,@fieldworkorderid,@notes,@description,@harvestoperationtype,@deleted);";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@fieldworkorderharvestid", FieldWorkOrderHarvestID);
                        cmd.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
                        cmd.Parameters.AddWithValue("@notes", Notes);
                        cmd.Parameters.AddWithValue("@description", Description);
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
        /// Restores every column property to its default and marks the object as absent from the
        /// database.
        /// </summary>
        void ClearObject()
        {
            this.FieldWorkOrderHarvestID = Guid.Empty;
            this.FieldWorkOrderID = Guid.Empty;
            this.Notes = "";
            this.Description = "";
            this.HarvestOperationType = "";
            this.Deleted = false;
            this.ExistsInDatabase = false;
        }



        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Sets deleted=1 on the row and then empties the object; afterwards the ID is Guid.Empty
        /// and Deleted is true, so a later Save would insert a new deleted row under a fresh GUID.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            // NewDeletedRevision is called while the ID is still set, before ClearObject empties
            // it.
            if (AddRevision)
                NewDeletedRevision();

            lock (typeof(DatabaseLocker))
            {
                string sql = "Update fieldworkorderharvests set deleted=1 WHERE fieldworkorderharvestid=@fieldworkorderharvestid";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();

                        command.Parameters.AddWithValue("@fieldworkorderharvestid", FieldWorkOrderHarvestID);
                        command.ExecuteNonQuery();
                        // ClearObject resets Deleted to false; the line after the lock sets it
                        // back to true.
                        ClearObject();
                    }
                    conn.Close();
                }
            }
            this.Deleted = true;
        }



        /// <summary>
        /// Each get builds and loads a new FieldWorkOrder, so an empty or unmatched
        /// FieldWorkOrderID yields an object rather than null; setting null leaves the link
        /// unchanged.
        /// </summary>
        public FieldWorkOrder FieldWorkOrder
        {
            get
            {
                FieldWorkOrder retval = new FieldWorkOrder(DBInfo, FieldWorkOrderID);
                return retval;
            }
            set
            {
                if (value != null)
                    this.FieldWorkOrderID = value.FieldWorkOrderID;
            }
        }
    }
}
