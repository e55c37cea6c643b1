/*
 * Keeps one priority record per field work order in the SQLite table fieldworkorderpriorities,
 * keyed by the work order's own ID. Save first selects the key to choose between insert and
 * update. Load fills the properties from a row, or clears them when none is found. Delete only
 * sets the deleted flag and leaves the row in place. Every database step opens its own connection
 * from DBInfo under the DatabaseLocker type lock, and each write raises
 * FieldWorkOrderPriority_Changed when DBInfo has an event source. Save() asks the base row for a
 * new revision before writing, while Save(Revision) does not.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsCore;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderPriority : BaseRow, IFieldWorkOrderPriority
    {
        /// <summary>
        /// Load, Save and Delete all find the row by this ID, so the work order ID doubles as the
        /// row key.
        /// </summary>
        public override Guid RowID() { return FieldWorkOrderID; }
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        public int Priority { get; set; }
        public string PriorityDescription { get; set; } = "";
        /// <summary>
        /// New and cleared objects take the current UTC tick count as their sort position, so an
        /// object created later gets a larger value.
        /// </summary>
        public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        /// <summary>
        /// Maps Priority to a label in steps of 1000, with Normal at 0 and a range of -2000 to
        /// 2000. Any other value comes back as its decimal text, e.g. 500 reads as "500".
        /// </summary>
        public string PriorityString
        {
            get // return priority as a string
            {
                switch (Priority)
                {
                    case 0:
                        return "Normal";
                    case 1000:
                        return "High";
                    case 2000:
                        return "Very High";
                    case -1000:
                        return "Low";
                    case -2000:
                        return "Very Low";
                    default:
                        return Priority.ToString();
                }
            }
            set
            {
                // Labels must match exactly, including case. Other text is parsed as an integer,
                // so "1500" sets 1500, while "high" or "abc" fail TryParse and leave Priority
                // unchanged.
                switch (value)
                {
                    case "Normal":
                        Priority = 0;
                        break;
                    case "High":
                        Priority = 1000;
                        break;
                    case "Very High":
                        Priority = 2000;
                        break;
                    case "Low":
                        Priority = -1000;
                        break;
                    case "Very Low":
                        Priority = -2000;
                        break;
                    default:
                        int newpriority = 0;
                        if (int.TryParse(value, out newpriority))
                            Priority = newpriority;
                        break;
                }
            }
        }
        #region Constructors
        /// <summary>
        /// Creates an empty object bound to dbinfo; nothing touches the database until Save or Load
        /// runs.
        /// </summary>
        public FieldWorkOrderPriority(DBInfo dbinfo) : base()
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads at once. If the ID is empty or has no row, Load clears the object and
        /// FieldWorkOrderID ends up Guid.Empty, so the sync and factory classes set the ID again
        /// after construction.
        /// </summary>
        public FieldWorkOrderPriority(DBInfo dbinfo, Guid FieldWorkOrderID)
        {
            init();
            DBInfo = dbinfo;
            Load(FieldWorkOrderID);
        }

        private void init()
        {
            // ObjectName matches the name FieldWorkOrderPriority_Sync uses, and TableName matches
            // the table in the SQL below.
            TableName = "fieldworkorderpriorities";
            ObjectName = "fieldworkorderpriority";
        }
        #endregion

        #region Save
        /// <summary>
        /// Writes without requesting a new revision; the V1 factory calls this after building its
        /// own database revision from a received one.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Local edits come through here, which records a new revision before the insert or update.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        private void SaveObject(bool AddRevision)
        {
            // An object that was never loaded gets a fresh key here, so the select below finds
            // nothing and the row is inserted.
            if (FieldWorkOrderID == Guid.Empty)
                FieldWorkOrderID = Guid.NewGuid();

            bool Insert = false;

            // Locking on the DatabaseLocker type serializes this query with all other database
            // work in the process that takes the same lock.
            lock (typeof(DatabaseLocker))
            {
                string sql = "SELECT fieldworkorderid FROM fieldworkorderpriorities WHERE fieldworkorderid=@fieldworkorderid";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                {
                    connection.Open();
                    command.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);

                    using (SRSQLiteDataAdapter adapt = new SRSQLiteDataAdapter(command, TimingLogger))
                    {
                        DataTable dt = new DataTable();
                        adapt.Fill(dt);

                        if (dt != null)
                        {
                            // Insert becomes true when the key already has a row. The branch below
                            // sends that case to UpdateSaved and an empty result to InsertNew.
                            if (dt.Rows.Count > 0)
                                Insert = true;
                        }
                    }

                    connection.Close();
                }
            }
            // Now either insert or update depending on whether the select found a row
            if (Insert == false)
                InsertNew(AddRevision);
            else
                UpdateSaved(AddRevision);
        }
        #endregion

        #region Load
        // try to find a row with a rowid of RowIDToLoad, if found, load all properties with row's data
        public bool Load(Guid FieldWorkOrderIDToLoad)
        {
            bool result = false;

            // An empty ID skips the query and falls through to Clear, returning false.
            if (FieldWorkOrderIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT * FROM fieldworkorderpriorities WHERE fieldworkorderid=@fieldworkorderid";

                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                        {
                            command.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderIDToLoad);

                            using (SRSQLiteDataAdapter adapt = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                adapt.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        DataRow dr = dt.Rows[0];

                                        FieldWorkOrderID = FieldWorkOrderIDToLoad;
                                        // SQLite returns integer columns as Int64, so the boxed
                                        // value is unboxed to long first; unboxing it directly to
                                        // int would throw InvalidCastException.
                                        long lPriority = (long)dr["priority"];
                                        Priority = (int)lPriority;
                                        PriorityDescription = dr["prioritydescription"].ToString();
                                        SortOrder = (long)dr["sortorder"];

                                        // deleted is stored as 0 or 1, and any non-zero value
                                        // counts as deleted.
                                        long ldeleted = (long)dr["deleted"];
                                        Deleted = ldeleted != 0;

                                        result = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }

            // On a miss every property is reset, including FieldWorkOrderID, so a later Save
            // inserts under a new Guid unless the ID is set again.
            if (!result)
                Clear();

            return result;
        }
        #endregion

        #region UpdateSaved
        private void UpdateSaved(bool AddRevision)
        {
            // The revision step runs before the update statement.
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                // Every column except the key is overwritten from the current properties.
                string sql = "UPDATE fieldworkorderpriorities SET priority=@priority,prioritydescription=@prioritydescription,sortorder=@sortorder,deleted=@deleted";
                sql += "  WHERE fieldworkorderid=@fieldworkorderid;";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@priority", Priority);
                        command.Parameters.AddWithValue("@prioritydescription", PriorityDescription);
                        command.Parameters.AddWithValue("@sortorder", SortOrder);

                        long ldeleted = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", ldeleted);

                        command.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);

                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;

                // The change event is raised inside the lock, after the write has run.
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.FieldWorkOrderPriority_Changed(FieldWorkOrderID, CREventTypeVerb.Update);
            }
        }
        #endregion

        #region InsertNew
        private void InsertNew(bool AddRevision)
        {
            // As in UpdateSaved, the revision step comes before the write.
            if (AddRevision)
                NewRevision();

            DateTime t1 = DateTime.Now.ToUniversalTime();
            lock (typeof(DatabaseLocker))
            {
                string sql = "INSERT INTO fieldworkorderpriorities (fieldworkorderid,priority,prioritydescription,sortorder,deleted) ";
                sql += "VALUES (@fieldworkorderid,@priority,@prioritydescription,@sortorder,@deleted);";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@priority", Priority);
                        command.Parameters.AddWithValue("@prioritydescription", PriorityDescription);
                        command.Parameters.AddWithValue("@sortorder", SortOrder);
                        long ldeleted = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", ldeleted);
                        command.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);

                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;

                // Create is reported here, Update from UpdateSaved and Destroy from Delete.
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.FieldWorkOrderPriority_Changed(FieldWorkOrderID, CREventTypeVerb.Create);
            }
        }
        #endregion

        #region Clear
        /// <summary>
        /// Resets to the same defaults as a new object, including a fresh tick-based SortOrder;
        /// ExistsInDatabase is not touched.
        /// </summary>
        private void Clear()
        {
            FieldWorkOrderID = Guid.Empty;
            Priority = 0;
            PriorityDescription = "";
            SortOrder = DateTime.UtcNow.Ticks;

            Deleted = false;

        }
        #endregion

        #region Delete
        /// <summary>
        /// Soft-deletes and records a deleted revision; Delete(false) skips the revision step.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
                NewDeletedRevision();

            // The key is copied first because Clear, run right after the update, empties
            // FieldWorkOrderID, and the Destroy event still needs it.
            Guid FWOPIDSent = FieldWorkOrderID;

            lock (typeof(DatabaseLocker))
            {
                // Only the deleted flag changes. The row stays in the table, and Load will still
                // read it with Deleted true.
                string sql = "Update fieldworkorderpriorities set deleted=1 WHERE fieldworkorderid=@fieldworkorderid";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                {
                    connection.Open();
                    command.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
                    command.ExecuteNonQuery();
                    Clear();
                    connection.Close();
                }
            }

            // Set after Clear, so the object reports itself deleted even though its other
            // properties were reset.
            Deleted = true;

            if (DBInfo.CREventSource != null)
                DBInfo.CREventSource.FieldWorkOrderPriority_Changed(FWOPIDSent, CREventTypeVerb.Destroy);
        }
        #endregion
    }
}
