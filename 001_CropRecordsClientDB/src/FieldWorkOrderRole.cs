/*
 * Keeps field work order roles in the SQLite table fieldworkorderroles, keyed by
 * FieldWorkOrderRoleID. Each role links a work order to a farm contact under a role name. Save
 * selects the key to choose between insert and update, Load fills the properties or clears them on
 * a miss, and Delete only sets the deleted flag. Each step opens its own connection under the
 * DatabaseLocker type lock. Writes raise FieldWorkOrderRole_Changed when DBInfo has an event
 * source. Save() records a new revision first; Save(Revision) does not.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderRole : BaseRow, IFieldWorkOrderRole
    {
        /// <summary>
        /// The row is found only by its own Guid; FieldWorkOrderID and FarmContactID are ordinary
        /// columns that are never used to look a row up.
        /// </summary>
        public override Guid RowID() { return FieldWorkOrderRoleID; }
        public Guid FieldWorkOrderRoleID { get; set; } = Guid.Empty;
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        public Guid FarmContactID { get; set; } = Guid.Empty;
        public string Role { get; set; } = "";
        #region Constructors
        public FieldWorkOrderRole(DBInfo dbinfo) : base()
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads immediately; a missing or empty ID leaves every property cleared, including the
        /// key.
        /// </summary>
        public FieldWorkOrderRole(DBInfo dbinfo, Guid fieldWorkOrderRoleID)
        {
            init();
            DBInfo = dbinfo;
            Load(fieldWorkOrderRoleID);
        }

        private void init()
        {
            TableName = "fieldworkorderroles";
            ObjectName = "fieldworkorderrole";
        }
        #endregion

        #region Save
        /// <summary>
        /// Saves without a new revision, unlike Save().
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        public void Save()
        {
            SaveObject(true);
        }

        private void SaveObject(bool AddRevision)
        {
            // A new object gets its key here, so the select below misses and InsertNew runs.
            if (FieldWorkOrderRoleID == Guid.Empty)
                FieldWorkOrderRoleID = Guid.NewGuid();

            bool Insert = false;

            lock (typeof(DatabaseLocker))
            {
                string sql = "SELECT fieldworkorderroleid FROM fieldworkorderroles WHERE fieldworkorderroleid=@fieldworkorderroleid";

                using SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString);
                using SQLiteCommand command = new SQLiteCommand(sql, connection);
                // The using declarations above dispose the command and connection when the lock
                // block ends, after this Close call.
                connection.Open();
                command.Parameters.AddWithValue("@fieldworkorderroleid", FieldWorkOrderRoleID);

                using (SRSQLiteDataAdapter adapt = new SRSQLiteDataAdapter(command, TimingLogger))
                {
                    DataTable dt = new DataTable();
                    adapt.Fill(dt);

                    if (dt != null)
                    {
                        // Insert is true when the key already exists, and the branch below routes
                        // that case to UpdateSaved.
                        if (dt.Rows.Count > 0)
                            Insert = true;
                    }
                }

                connection.Close();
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
        public bool Load(Guid fieldWorkOrderRoleIDToLoad)
        {
            bool result = false;

            // An empty ID skips the query and ends in Clear, returning false.
            if (fieldWorkOrderRoleIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT * FROM fieldworkorderroles WHERE fieldworkorderroleid=@fieldworkorderroleid";

                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                        {
                            command.Parameters.AddWithValue("@fieldworkorderroleid", fieldWorkOrderRoleIDToLoad);

                            using (SRSQLiteDataAdapter adapt = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                adapt.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        DataRow dr = dt.Rows[0];

                                        FieldWorkOrderRoleID = fieldWorkOrderRoleIDToLoad;
                                        // These casts need the provider to return the columns as
                                        // Guid. A NULL column comes back as DBNull, and the cast
                                        // throws InvalidCastException.
                                        FieldWorkOrderID = (Guid)dr["fieldworkorderid"];
                                        FarmContactID = (Guid)dr["farmcontactid"];
                                        Role = dr["role"].ToString();

                                        // SQLite integers arrive as Int64; any non-zero value
                                        // means deleted.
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

            // On a miss the object is reset to empty Guids and an empty Role.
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
                // Both link columns are rewritten, so an update can move a role to another work
                // order or contact.
                string sql = "UPDATE fieldworkorderroles SET fieldworkorderid=@fieldworkorderid,farmcontactid=@farmcontactid,role=@role,deleted=@deleted";
                sql += "  WHERE fieldworkorderroleid=@fieldworkorderroleid;";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
                        command.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        command.Parameters.AddWithValue("@role", Role);

                        long ldeleted = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", ldeleted);

                        command.Parameters.AddWithValue("@fieldworkorderroleid", FieldWorkOrderRoleID);

                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;

                // The Update event fires inside the lock, after the write.
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.FieldWorkOrderRole_Changed(FieldWorkOrderRoleID, CREventTypeVerb.Update);
            }
        }
        #endregion

        #region InsertNew
        private void InsertNew(bool AddRevision)
        {
            // The revision step runs before the insert.
            if (AddRevision)
                NewRevision();

            DateTime t1 = DateTime.Now.ToUniversalTime();
            lock (typeof(DatabaseLocker))
            {
                string sql = "INSERT INTO fieldworkorderroles (fieldworkorderroleid,fieldworkorderid,farmcontactid,role,deleted) ";
                sql += "VALUES (@fieldworkorderroleid,@fieldworkorderid,@farmcontactid,@role,@deleted);";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@fieldworkorderroleid", FieldWorkOrderRoleID);
                        command.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
                        command.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        command.Parameters.AddWithValue("@role", Role);
                        long ldeleted = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", ldeleted);

                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;

                // Create is reported here, Update from UpdateSaved and Destroy from Delete.
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.FieldWorkOrderRole_Changed(FieldWorkOrderRoleID, CREventTypeVerb.Create);
            }
        }
        #endregion

        #region Clear
        /// <summary>
        /// ExistsInDatabase is not reset here.
        /// </summary>
        private void Clear()
        {
            FieldWorkOrderRoleID = Guid.Empty;
            FieldWorkOrderID = Guid.Empty;
            FarmContactID = Guid.Empty;
            Role = "";

            Deleted = false;

        }
        #endregion

        #region Delete
        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Delete() passes true; Delete(false) skips the deleted revision.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
                NewDeletedRevision();

            // Copied before Clear empties FieldWorkOrderRoleID, so Destroy still reports the right
            // key.
            Guid FWORIDSent = FieldWorkOrderRoleID;

            lock (typeof(DatabaseLocker))
            {
                // Soft delete: the row remains, and later Loads return it with Deleted true.
                string sql = "Update fieldworkorderroles set deleted=1 WHERE fieldworkorderroleid=@fieldworkorderroleid";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                {
                    connection.Open();
                    command.Parameters.AddWithValue("@fieldworkorderroleid", FieldWorkOrderRoleID);
                    command.ExecuteNonQuery();
                    Clear();
                    connection.Close();
                }
            }

            // Set after Clear, so the object stays marked deleted while all other properties are
            // reset.
            Deleted = true;

            if (DBInfo.CREventSource != null)
                DBInfo.CREventSource.FieldWorkOrderRole_Changed(FWORIDSent, CREventTypeVerb.Destroy);
        }
        #endregion
    }
}
