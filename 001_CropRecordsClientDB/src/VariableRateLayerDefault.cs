/*
 * Stores one "variableratelayerdefaults" row in SQLite: a contact, a sort value, a description and
 * a versioned JSON blob of layer defaults. Load reads a row by ID into the properties, and Save
 * writes them back as an update or insert after first checking whether the row exists. Save() and
 * Delete() first call the base revision methods so the change is synced, while Save(Revision) and
 * Delete(false) write without adding a revision, for applying changes that already have one. Every
 * query opens its own connection inside a lock on the DatabaseLocker type.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class VariableRateLayerDefault : BaseRow, IVariableRateLayerDefault
    {
        #region "Public Variables"

        //This should return the main row id (Guid) for the object
        //Needs to match the field name in the database for the main object ID
        public override Guid RowID()
        {
            // The base row uses this ID to identify the record, so it must stay equal to the
            // primary key column variableratelayerdefaultid.
            return VariableRateLayerDefaultID;
        }
        #endregion

        #region "Lazy Load variables"

        public Contact Contact
        {
            get
            {
                // Each read builds a new Contact from DBInfo and the current ContactID, so nothing
                // is cached and a changed ContactID shows up on the next read.
                return new Contact(DBInfo, ContactID);
            }
            set
            {
                // Assigning null is ignored and leaves ContactID unchanged.
                if (value != null)
                    ContactID = value.ContactID;
            }
        }
        #endregion

        #region "Public Variables"
        public Guid VariableRateLayerDefaultID { get; set; } = Guid.Empty;
        public Guid ContactID { get; set; } = Guid.Empty;//FK: contacts
        /// <summary>
        /// New objects get the current UTC tick count, for example 638000000000000000, unless a
        /// load or an assignment replaces it.
        /// </summary>
        public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;
        public string Description { get; set; } = "";
        public string LayerDefaultVersion { get; set; } = "";//"1.0.0.0"
        /// <summary>
        /// Holds the JSON string that VariableRateLayerDefault_Manager reads and writes,
        /// interpreted according to LayerDefaultVersion.
        /// </summary>
        public string LayerDefaultJSON { get; set; } = "";//The JSON object that contains the VariableRateLayerDefault_Data_V1 object

        #endregion

        #region "Constructor"

        public VariableRateLayerDefault(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        public VariableRateLayerDefault(DBInfo dbinfo, Guid VariableRateLayerDefaultID)
        {
            init();
            DBInfo = dbinfo;
            // If no row matches, the object is left cleared but keeps the requested ID, so a later
            // Save inserts under that ID.
            Load(VariableRateLayerDefaultID);
        }

        private void init()
        {
            // TableName and ObjectName are set before any load or save, because the base row reads
            // them when it builds revisions.
            TableName = "variableratelayerdefaults";
            ObjectName = "variableratelayerdefault";
        }
        #endregion

        #region "Database Functions"
        public bool Reload()
        {
            return Load(VariableRateLayerDefaultID);
        }

        public bool Load(Guid VariableRateLayerDefaultIDToLoad)
        {
            bool RetVal = false;
            // An empty Guid skips the query and falls through to the not-found branch below.
            if (VariableRateLayerDefaultIDToLoad != Guid.Empty)
            {
                // Locking on the DatabaseLocker type serializes every database access in this
                // process that uses the same lock, across all instances.
                lock (typeof(DatabaseLocker))
                {
                    string SQL = "SELECT * FROM variableratelayerdefaults WHERE variableratelayerdefaultid=@variableratelayerdefaultid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(SQL, conn))
                        {
                            cmd.Parameters.AddWithValue("@variableratelayerdefaultid", VariableRateLayerDefaultIDToLoad);
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable t = new DataTable();
                                adapter.Fill(t);
                                if (t != null && t.Rows.Count > 0)
                                {
                                    DataRow r = t.Rows[0];
                                    VariableRateLayerDefaultID = VariableRateLayerDefaultIDToLoad;
                                    // contactid is read as text and parsed, so a value that is not
                                    // a valid Guid string makes this throw.
                                    ContactID = new Guid(r["contactid"].ToString());
                                    // SQLite integers come back as Int64, which is why the value
                                    // is cast to long and not int.
                                    SortOrder = (long)r["sortorder"];
                                    Description = r["description"].ToString();
                                    LayerDefaultVersion = r["layerdefaultversion"].ToString();
                                    LayerDefaultJSON = r["layerdefaultjson"].ToString();
                                    long tmpDeleted = (long)r["deleted"];
                                    // Deleted is stored as an integer: 0 means false and any other
                                    // value means true.
                                    Deleted = tmpDeleted == 0 ? false : true;
                                    ExistsInDatabase = true;
                                    RetVal = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }

            if (RetVal == false)//Record Not Found
            {
                // ClearObject blanks the ID, so the requested ID is put back afterwards;
                // ExistsInDatabase is not changed on this path.
                ClearObject();
                VariableRateLayerDefaultID = VariableRateLayerDefaultIDToLoad;
            }
            return RetVal;
        }

        private void ClearObject()
        {
            VariableRateLayerDefaultID = Guid.Empty;
            ContactID = Guid.Empty;
            // A cleared object gets a fresh tick count, not zero, the same as a newly created one.
            SortOrder = DateTime.UtcNow.Ticks;
            Description = "";
            LayerDefaultVersion = "";
            LayerDefaultJSON = "";

            Deleted = false;

        }

        /// <summary>
        /// The revision argument is not read; the save adds no new revision because one already
        /// exists for this change.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        public void Save()
        {
            // A local edit: SaveObject(true) records a new revision before writing, so the change
            // is sent on the next sync.
            SaveObject(true);
        }

        private void SaveObject(bool AddRevision)//This is the main save function
        {
            // An object that was never given an ID receives a new Guid here, so an insert never
            // uses Guid.Empty as its key.
            if (VariableRateLayerDefaultID == Guid.Empty)
                VariableRateLayerDefaultID = Guid.NewGuid();

            bool recordFound = false;
            lock (typeof(DatabaseLocker))
            {
                // Only the key column is selected, because the existence check alone decides
                // between UPDATE and INSERT.
                string SQL = "Select variableratelayerdefaultid From variableratelayerdefaults WHERE variableratelayerdefaultid = @variableratelayerdefaultid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(SQL, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@variableratelayerdefaultid", VariableRateLayerDefaultID);
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable t = new DataTable();
                            adapter.Fill(t);
                            if (t != null && t.Rows.Count > 0)
                            {
                                recordFound = true;
                            }
                        }
                    }
                    conn.Close();
                }
            }

            // The check and the write below run under separate lock blocks, each on its own
            // connection.
            if (recordFound)
                UpdateSaved(AddRevision);
            else
                InsertNew(AddRevision);

        }

        private void UpdateSaved(bool AddRevision)//Updates the existing record, and adds a revision
        {
            // The revision is recorded before the row is written.
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                string SQL = "UPDATE variableratelayerdefaults SET contactid=@contactid,sortorder=@sortorder,description=@description,layerdefaultversion=@layerdefaultversion,layerdefaultjson=@layerdefaultjson,deleted=@deleted WHERE variableratelayerdefaultid=@variableratelayerdefaultid;";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(SQL, conn))
                    {
                        cmd.Parameters.AddWithValue("@contactid", ContactID);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@layerdefaultversion", LayerDefaultVersion);
                        cmd.Parameters.AddWithValue("@layerdefaultjson", LayerDefaultJSON);
                        cmd.Parameters.AddWithValue("@variableratelayerdefaultid", VariableRateLayerDefaultID);
                        // Stored as 1 or 0 to match the integer column that Load reads back.
                        long tmpdeleted = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", tmpdeleted);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }
        }

        private void InsertNew(bool AddRevision)//Adds the record to the database, and adds a revision
        {
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                // The INSERT uses the same parameter names as the UPDATE, so both statements bind
                // the same seven values.
                string SQL = "INSERT INTO variableratelayerdefaults (variableratelayerdefaultid,deleted,contactid,sortorder,description,layerdefaultversion,layerdefaultjson) VALUES (@variableratelayerdefaultid,@deleted,@contactid,@sortorder,@description,@layerdefaultversion,@layerdefaultjson);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(SQL, conn))
                    {
                        cmd.Parameters.AddWithValue("@contactid", ContactID);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@layerdefaultversion", LayerDefaultVersion);
                        cmd.Parameters.AddWithValue("@layerdefaultjson", LayerDefaultJSON);
                        cmd.Parameters.AddWithValue("@variableratelayerdefaultid", VariableRateLayerDefaultID);
                        long tmpdeleted = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", tmpdeleted);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }
        }

        public void Delete()
        {
            Delete(true);
        }

        public void Delete(bool AddRevision)
        {
            // Delete() passes true here; callers applying a delete that already has a revision
            // pass false.
            if (AddRevision)
                NewDeletedRevision();

            lock (typeof(DatabaseLocker))
            {
                // A soft delete: the row stays in the table with deleted = 1 and is not removed.
                string SQL = "Update variableratelayerdefaults set deleted = 1 WHERE variableratelayerdefaultid=@variableratelayerdefaultid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(SQL, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@variableratelayerdefaultid", VariableRateLayerDefaultID);
                        cmd.ExecuteNonQuery();
                        // After a delete the in-memory object is cleared, including its ID, so
                        // Reload or Save afterwards no longer points at the deleted row.
                        ClearObject();
                    }
                    conn.Close();
                }
            }
            // Set after the clear because ClearObject resets Deleted to false.
            Deleted = true;
        }
        #endregion


    }
}
