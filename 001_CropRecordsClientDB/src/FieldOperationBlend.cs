/*
 * Maps one row of the fieldoperationblends SQLite table, which links a field operation to a blend
 * and a work-order blend with a rate, a rate unit and a sort key. Constructing with an ID loads
 * the row. Save looks up the key and then updates the row if it exists or inserts it if not,
 * recording a revision first when asked. Delete marks the row deleted instead of removing it. Each
 * database step opens its own connection inside a lock on the DatabaseLocker type, and each write
 * reports the change through DBInfo.CREventSource when one is set.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Fertilizer.FieldOperationBlend;

namespace CropRecordsClientDB
{
    public class FieldOperationBlend : BaseRow, IFieldOperationBlend, IFieldOperationBlendProperties
    {
        #region "Variables"

        private Guid _FieldOperationBlendID;
        private Guid _FieldOperationID;
        private Guid _BlendID;
        private Guid _FieldWorkOrderBlendID;
        private double _Rate;
        private string _RateUnit;
        /// <summary>
        /// Defaults to the current UTC time in ticks (100-nanosecond units), so a row created later
        /// gets a larger value and sorts after earlier ones.
        /// </summary>
        private long _SortOrder;

        /// <summary>
        /// Reports the row key, which stays Guid.Empty until a successful Load or the first Save
        /// assigns one.
        /// </summary>
        public override Guid RowID()
        {
            return _FieldOperationBlendID;
        }

        #endregion

        #region "Properties"

        public Guid FieldOperationBlendID
        {
            get { return _FieldOperationBlendID; }
            set { _FieldOperationBlendID = value; }
        }

        public Guid FieldOperationID
        {
            get { return _FieldOperationID; }
            set { _FieldOperationID = value; }
        }

        public Guid BlendID
        {
            get { return _BlendID; }
            set { _BlendID = value; }
        }

        /// <summary>
        /// Every read builds a new Blend from DBInfo and the current _BlendID, so repeated reads
        /// return separate objects. Assigning null leaves _BlendID unchanged.
        /// </summary>
        public Blend Blend
        {
            get
            {
                Blend val = new Blend(DBInfo, _BlendID);
                return val;
            }
            set
            {
                if (value != null) { _BlendID = value.BlendID; }
            }
        }

        public Guid FieldWorkOrderBlendID
        {
            get { return _FieldWorkOrderBlendID; }
            set { _FieldWorkOrderBlendID = value; }
        }

        /// <summary>
        /// Follows the same pattern as Blend: each read builds a fresh object keyed by
        /// _FieldWorkOrderBlendID, and a null assignment is ignored.
        /// </summary>
        public FieldWorkOrderBlend FieldWorkOrderBlend
        {
            get
            {
                FieldWorkOrderBlend val = new FieldWorkOrderBlend(DBInfo, _FieldWorkOrderBlendID);
                return val;
            }
            set
            {
                if (value != null) { _FieldWorkOrderBlendID = value.FieldWorkOrderBlendID; }
            }
        }

        public double Rate
        {
            get { return _Rate; }
            set { _Rate = value; }
        }

        public string RateUnit
        {
            get { return _RateUnit; }
            set { _RateUnit = value; }
        }

        public long SortOrder
        {
            get { return _SortOrder; }
            set { _SortOrder = value; }
        }

        #endregion

        #region "Constructors / Initializers"

        /// <summary>
        /// Creates an unsaved row with empty IDs and an empty unit; the row receives its key on the
        /// first Save.
        /// </summary>
        public FieldOperationBlend(DBInfo dbinfo)
        {
            _FieldOperationBlendID = Guid.Empty;
            _FieldOperationID = Guid.Empty;
            _BlendID = Guid.Empty;
            _FieldWorkOrderBlendID = Guid.Empty;
            _RateUnit = "";
            DateTime now = DateTime.Now;
            now = now.ToUniversalTime();
            _SortOrder = now.Ticks;

            init();
            DBInfo = dbinfo;
        }

        public FieldOperationBlend(DBInfo dbinfo, Guid FieldOperationBlendID)
        {
            _FieldOperationBlendID = Guid.Empty;
            _FieldOperationID = Guid.Empty;
            _BlendID = Guid.Empty;
            _FieldWorkOrderBlendID = Guid.Empty;
            _RateUnit = "";
            DateTime now = DateTime.Now;
            now = now.ToUniversalTime();
            _SortOrder = now.Ticks;

            init();
            DBInfo = dbinfo;
            // If the ID is empty or no row matches, Load clears the object, so the instance ends
            // up with FieldOperationBlendID equal to Guid.Empty, not the requested ID.
            Load(FieldOperationBlendID);
        }

        private void init()
        {
            // These names are stored on BaseRow; TableName matches the table used by every SQL
            // statement in this class.
            TableName = "fieldoperationblends";
            ObjectName = "fieldoperationblend";
        }

        #endregion

        #region "Save"

        public void Save(Revision revision)
        {
            // this should really only be called during sync operations
            SaveObject(false);
        }

        public void Save()
        {
            // object should add a new revision then save
            SaveObject(true);
        }

        /// <summary>
        /// Assigns a key if none is set, checks whether a row with that key is stored, then updates
        /// or inserts. AddRevision decides whether a revision is recorded before the write.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            // A row that was never saved, or whose Load failed, has an empty key here, so it is
            // saved as a new row under a fresh Guid.
            if (_FieldOperationBlendID == Guid.Empty)
            {
                _FieldOperationBlendID = Guid.NewGuid();
            }

            bool doesExist = false;

            lock (typeof(DatabaseLocker))
            {
                string sql = "SELECT fieldoperationblendid FROM fieldoperationblends WHERE fieldoperationblendid=@fieldoperationblendid";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@fieldoperationblendid", _FieldOperationBlendID);
                        using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(command, TimingLogger))
                        {
                            DataTable sqlResults = new DataTable();
                            sda.Fill(sqlResults);
                            // Any returned row means the key is already stored, which selects
                            // UPDATE instead of INSERT.
                            if ((sqlResults != null) && sqlResults.Rows.Count > 0)
                            {
                                doesExist = true;
                            }
                        }
                    }
                    connection.Close();
                }
            }

            if (doesExist)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        #endregion

        #region "Reload/Load"

        /// <summary>
        /// Re-reads the row by its current key. If the key is empty or the row is gone, the object
        /// is cleared and false is returned.
        /// </summary>
        public bool Reload()
        {
            return Load(_FieldOperationBlendID);
        }

        public bool Load(Guid FieldOperationBlendIDToLoad)
        {
            bool loadedObject = false;

            // An empty ID skips the query and falls through to ClearObject.
            if (FieldOperationBlendIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT * FROM fieldoperationblends WHERE fieldoperationblendid=@fieldoperationblendid";

                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                        {
                            command.Parameters.AddWithValue("@fieldoperationblendid", FieldOperationBlendIDToLoad);
                            
                            using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable sqlResults = new DataTable();
                                sda.Fill(sqlResults);
                                if ((sqlResults != null) && sqlResults.Rows.Count > 0)
                                {
                                    DataRow dr1 = sqlResults.Rows[0];
                                    _FieldOperationBlendID = FieldOperationBlendIDToLoad;
                                    // Each column is cast directly to its field type, so a NULL or
                                    // differently typed value throws instead of loading.
                                    _FieldOperationID = (Guid)dr1["fieldoperationid"];
                                    _BlendID = (Guid)dr1["blendid"];
                                    _FieldWorkOrderBlendID = (Guid)dr1["fieldworkorderblendid"];
                                    _Rate = (double)dr1["rate"];
                                    _RateUnit = dr1["rateunit"].ToString();
                                    _SortOrder = (long)dr1["sortorder"];
                                    // The deleted column is an integer: 0 means live, and any
                                    // other value means deleted.
                                    long deltmp = (long)dr1["deleted"];
                                    if (deltmp == 0) { Deleted = false; } else { Deleted = true; }
                                    loadedObject = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }

            // A failed load resets every field, including the key, so a later Save creates a new
            // row instead of updating the requested one.
            if (loadedObject == false)
            {
                ClearObject();
            }

            return loadedObject;
        }

        #endregion

        #region "Saved/New - private methods"

        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision == true)
            {
                // When AddRevision is true, the revision is recorded before the row is written.
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sql = "UPDATE fieldoperationblends SET fieldoperationid=@fieldoperationid,blendid=@blendid,fieldworkorderblendid=@fieldworkorderblendid,rate=@rate,rateunit=@rateunit,sortorder=@sortorder,deleted=@deleted " +
                            " WHERE fieldoperationblendid=@fieldoperationblendid;";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@fieldoperationid", _FieldOperationID);
                        command.Parameters.AddWithValue("@blendid", _BlendID);
                        command.Parameters.AddWithValue("@fieldworkorderblendid", _FieldWorkOrderBlendID);
                        command.Parameters.AddWithValue("@rate", _Rate);
                        command.Parameters.AddWithValue("@rateunit", _RateUnit);
                        command.Parameters.AddWithValue("@sortorder", _SortOrder);
                        // Deleted is stored as 0 or 1.
                        long convertedToLong = Deleted == false ? 0 : 1;
                        command.Parameters.AddWithValue("@deleted", convertedToLong);
                        command.Parameters.AddWithValue("@fieldoperationblendid", _FieldOperationBlendID);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }

                ExistsInDatabase = true;

                // Listeners hear about the update only when an event source is configured, and the
                // call runs while the lock is still held.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FieldOperationBlend_Changed(_FieldOperationID, _BlendID, _FieldOperationBlendID, CREventTypeVerb.Update);
                }
            }
        }

        /// <summary>
        /// Writes all eight columns; SaveObject calls this only after finding no stored row with
        /// this key.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision == true)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sql = "INSERT INTO fieldoperationblends (fieldoperationblendid,fieldoperationid,blendid,fieldworkorderblendid,rate,rateunit,sortorder,deleted) " +
                            "VALUES (@fieldoperationblendid,@fieldoperationid,@blendid,@fieldworkorderblendid,@rate,@rateunit,@sortorder,@deleted);";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@fieldoperationid", _FieldOperationID);
                        command.Parameters.AddWithValue("@blendid", _BlendID);
                        command.Parameters.AddWithValue("@fieldworkorderblendid", _FieldWorkOrderBlendID);
                        command.Parameters.AddWithValue("@rate", _Rate);
                        command.Parameters.AddWithValue("@rateunit", _RateUnit);
                        command.Parameters.AddWithValue("@sortorder", _SortOrder);
                        long convertedToLong = Deleted == false ? 0 : 1;
                        command.Parameters.AddWithValue("@deleted", convertedToLong);
                        command.Parameters.AddWithValue("@fieldoperationblendid", _FieldOperationBlendID);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }

                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    // Reports the creation with the field operation, blend and row IDs.
                    DBInfo.CREventSource.FieldOperationBlend_Changed(_FieldOperationID, _BlendID, _FieldOperationBlendID, CREventTypeVerb.Create);
                }
            }
        }

        #endregion

        /// <summary>
        /// Resets every field to the same defaults the constructors use, with SortOrder taking a
        /// new UTC tick count, and marks the object as not stored.
        /// </summary>
        private void ClearObject()
        {
            _FieldOperationBlendID = Guid.Empty;
            _FieldOperationID = Guid.Empty;
            _BlendID = Guid.Empty;
            _FieldWorkOrderBlendID = Guid.Empty;
            _Rate = 0;
            _RateUnit = "";
            _SortOrder = DateTime.Now.ToUniversalTime().Ticks;
            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Deletes the row and records a deleted revision.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Marks the row deleted=1 and leaves it in the table. When AddRevision is true, a deleted
        /// revision is recorded first.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision == true)
            {
                NewDeletedRevision();
            }

            // The IDs are copied before the update because ClearObject below empties the fields,
            // and the Destroy event still needs them.
            Guid rowFieldOperationID = _FieldOperationID;
            Guid rowBlendID = _BlendID;
            Guid rowFieldOperationBlendID = _FieldOperationBlendID;

            // delete the row
            lock (typeof(DatabaseLocker))
            {
                // delete
                string sql = "Update fieldoperationblends set deleted=1 WHERE fieldoperationblendid=@fieldoperationblendid";
                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@fieldoperationblendid", _FieldOperationBlendID);
                        command.ExecuteNonQuery();
                        // Clears the in-memory object right after the update, while the connection
                        // is still open.
                        ClearObject();
                    }
                    connection.Close();
                }
            }

            // ClearObject reset Deleted to false, so it is set again here; the object ends with
            // empty IDs but Deleted true.
            Deleted = true;
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.FieldOperationBlend_Changed(rowFieldOperationID, rowBlendID, rowFieldOperationBlendID, CREventTypeVerb.Destroy);
            }
        }
    }
}
