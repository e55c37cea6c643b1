/*
 * Persists one variable-rate calculation batch row in the SQLite table vrcalcbatches and keeps
 * this object in step with it. The constructor that takes an ID runs init and then Load, which
 * fills the fields from the matching row or resets them through ClearObject when there is none.
 * Saving goes through SaveObject: it assigns an ID if needed, checks under the DatabaseLocker lock
 * whether the row exists, and then calls UpdateSaved or InsertNew. Delete only flags the row. Each
 * write can add a revision first and, when DBInfo.CREventSource is set, raises VRCalcBatch_Changed
 * with the Create, Update or Destroy verb.
 */
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    public class VRCalcBatch : BaseRow, IVRCalcBatch
    {
        //Special case for BaseRow objects, we need to get the id
        public override Guid RowID()
        {
            // The row key is VRCalcBatchID itself, so BaseRow code asking for the row ID gets the
            // same Guid that Load and the save methods put in their WHERE clauses.
            return VRCalcBatchID;
        }
        //Schema
        public Guid VRCalcBatchID { get; set; } = Guid.Empty;
        /// <summary>
        /// Every get builds a new FarmContact from DBInfo and FarmContactID, so nothing is cached
        /// and a changed FarmContactID takes effect at once. The setter copies only the ID and
        /// ignores null, which leaves FarmContactID unchanged.
        /// </summary>
        public FarmContact FarmContact
        {
            get
            {
                return new FarmContact(DBInfo, FarmContactID);
            }
            set
            {
                if (value != null)
                {
                    this.FarmContactID = value.FarmContactID;
                }
            }
        }
        public Guid FarmContactID { get; set; } = Guid.Empty;
        /// <summary>
        /// Holds the creation time as UTC DateTime ticks (100-nanosecond units), stored in an
        /// integer column. It defaults to the moment the object is built, and Load overwrites it
        /// with the stored value.
        /// </summary>
        public Int64 DateCreatedTicks { get; set; } = DateTime.UtcNow.Ticks;
        public Guid FarmID { get; set; } = Guid.Empty;
        public string Description { get; set; } = "";




        #region Constructor
        /// <summary>
        /// Constructor to load unallocated object
        /// </summary>
        public VRCalcBatch(DBInfo dbinfo)
        {
            // An object built this way holds the default field values and an empty ID. The first
            // SaveObject therefore assigns a new Guid, finds no row and inserts it.
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Construct with given VRCalcBatch Guid
        /// </summary>
        /// <param name="vrcalcbatchID">Guid of objects</param>
        public VRCalcBatch(DBInfo dbinfo, Guid vrcalcbatchID)
        {
            // init and DBInfo must be set before Load, because Load builds its SQL from TableName
            // and ObjectName and connects through DBInfo.ConnectionString.
            init();
            this.DBInfo = dbinfo;
            Load(vrcalcbatchID);
        }
        private void init()
        {
            // These two names drive every SQL string in this class. ObjectName plus "id" gives the
            // key column vrcalcbatchid and its parameter @vrcalcbatchid.
            TableName = "vrcalcbatches";
            ObjectName = "vrcalcbatch";
        }
        #endregion

        #region Load/Reset
        /// <summary>
        /// Load given object
        /// </summary>
        /// <param name="vrcalcbatchID"></param>
        /// <returns></returns>
        bool Load(Guid vrcalcbatchID)
        {
            bool bReturn = false;
            // An empty Guid skips the query and falls through to ClearObject, so loading
            // Guid.Empty yields a reset object with ExistsInDatabase false.
            if (vrcalcbatchID != Guid.Empty)
            {
                // With the names set by init, this reads SELECT * FROM vrcalcbatches WHERE
                // vrcalcbatchid=@vrcalcbatchid.
                string sql = "SELECT * FROM " + TableName + " WHERE " + ObjectName + "id=@" + ObjectName + "id";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@" + ObjectName + "id", vrcalcbatchID);
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable TempTable = new DataTable();
                            adapter.Fill(TempTable);
                            if (TempTable != null)
                            {
                                if (TempTable.Rows.Count > 0)
                                {
                                    // Only the first row is used. The casts expect the columns as
                                    // Guid and Int64, and a DBNull or a value of another type
                                    // throws InvalidCastException.
                                    DataRow row = TempTable.Rows[0];
                                    VRCalcBatchID = vrcalcbatchID;
                                    FarmContactID = (Guid)row["farmcontactid"];
                                    DateCreatedTicks = (Int64)row["datecreatedticks"];
                                    FarmID = (Guid)row["farmid"];
                                    Description = row["description"].ToString();
                                    Int64 tempDeleted = (Int64)row["deleted"];
                                    // The flag is stored as an integer, and any nonzero value, not
                                    // just 1, reads as deleted.
                                    Deleted = (tempDeleted == 0) ? false : true;

                                    ExistsInDatabase = true;
                                    bReturn = true;
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }
            if (!bReturn)
            {
                // This runs for an empty ID or a missing row, so a failed load never leaves values
                // from an earlier state in the fields.
                ClearObject();
            }
            return bReturn;
        }

        /// <summary>
        /// Clear all instance variables
        /// </summary>
        void ClearObject()
        {
            VRCalcBatchID = Guid.Empty;
            FarmContactID = Guid.Empty;
            // The time is reset to now rather than to zero, which matches the field's initial
            // value.
            DateCreatedTicks = DateTime.UtcNow.Ticks;
            FarmID = Guid.Empty;
            Description = "";

            ExistsInDatabase = false;
            Deleted = false;
        }
        #endregion

        #region Save/Delete
        /// <summary>
        /// Save object and create revision
        /// </summary>
        public void Save()
        {
            // Passing true makes UpdateSaved or InsertNew call NewRevision before writing.
            SaveObject(true);
        }

        public void Save(Revision rev)
        {
            // Saves the row without creating a new revision.
            SaveObject(false);
        }

        /// <summary>
        /// Save this object (can add -or not- a new revision to table as well)
        /// </summary>
        /// <param name="AddRevision"></param>
        public void SaveObject(bool AddRevision)
        {
            //Assign ID if this object has never been saved
            if (VRCalcBatchID == Guid.Empty)
            {
                // The ID is assigned before the existence check, so the lookup and the insert that
                // may follow use the same ID.
                VRCalcBatchID = Guid.NewGuid();
            }

            bool SaveToUpdate = false;
            // The lookup runs under the DatabaseLocker lock. That lock is released here and taken
            // again inside UpdateSaved or InsertNew for the write.
            lock (typeof(DatabaseLocker))
            {
                string sql = "Select " + ObjectName + "id From " + TableName + " WHERE " + ObjectName + "id = @" + ObjectName + "id";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@" + ObjectName + "id", VRCalcBatchID);
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable TempTable = new DataTable();
                            adapter.Fill(TempTable);
                            if (TempTable != null)
                            {
                                if (TempTable.Rows.Count > 0)
                                {
                                    SaveToUpdate = true;
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            // For example, a batch loaded from the database finds its row and goes to UpdateSaved,
            // while a new batch with a fresh Guid finds none and goes to InsertNew.
            if (SaveToUpdate)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }


        /// <summary>
        /// Update currently saved object and (possibly) update revision
        /// </summary>
        /// <param name="AddRevision"></param>
        void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                // The revision is added before the row is written.
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // The key column name comes from ObjectName, but the parameter bound below is
                // named @vrcalcbatchid directly. The two match only while ObjectName is
                // vrcalcbatch.
                string sql = "UPDATE " + TableName + " SET farmcontactid=@farmcontactid,datecreatedticks=@datecreatedticks,farmid=@farmid,description=@description,deleted=@deleted " +
                " WHERE " + ObjectName + "id=@" + ObjectName + "id;";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        cmd.Parameters.AddWithValue("@datecreatedticks", DateCreatedTicks);
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@vrcalcbatchid", VRCalcBatchID);
                        // deleted is written as 0 or 1, which is the encoding Load reads back.
                        Int64 myInt = (Deleted) ? 1 : 0; cmd.Parameters.AddWithValue("@deleted", myInt);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;

                // The event is raised inside the lock, and only when an event source is attached.
                // Handlers receive the batch ID and farm ID with the Update verb.
                if (DBInfo.CREventSource!=null)
                {
                    DBInfo.CREventSource.VRCalcBatch_Changed(VRCalcBatchID, FarmID, CREventTypeVerb.Update);
                }
            }
        }

        /// <summary>
        /// Insert this as a new object and (possibly) add a new revision
        /// </summary>
        /// <param name="AddRevision"></param>
        void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // This statement and the UPDATE statement set the same six columns. Keeping the
                // fields in step means changing both, along with Load, ClearObject and
                // VRCalcBatch_FastUpdate.
                string sql = "INSERT INTO " + TableName + " (" + ObjectName + "id,farmcontactid,datecreatedticks,farmid,description,deleted) VALUES (@vrcalcbatchid,@farmcontactid,@datecreatedticks,@farmid,@description,@deleted);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        cmd.Parameters.AddWithValue("@datecreatedticks", DateCreatedTicks);
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@vrcalcbatchid", VRCalcBatchID);
                        Int64 myInt = (Deleted) ? 1 : 0; cmd.Parameters.AddWithValue("@deleted", myInt);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    // This matches the update path but uses the Create verb.
                    DBInfo.CREventSource.VRCalcBatch_Changed(VRCalcBatchID, FarmID, CREventTypeVerb.Create);
                }
            }
        }

        /// <summary>
        /// Delete this and add a new revision
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Delete this and can add a new revision
        /// </summary>
        /// <param name="AddRevision"></param>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                // The deleted revision is recorded before the row is flagged.
                NewDeletedRevision();
            }

            //save id and farmid for deleted event
            var id = VRCalcBatchID;
            // The ID and farm ID are copied now because ClearObject below empties them before the
            // Destroy event is raised.
            var farmid = FarmID;

            lock (typeof(DatabaseLocker))
            {
                // The row stays in the table and only its flag changes, so Load still finds it
                // afterwards and returns it with Deleted true.
                string sql = "Update " + TableName + " set deleted = 1 WHERE " + ObjectName + "id=@" + ObjectName + "id";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@" + ObjectName + "id", VRCalcBatchID);
                        cmd.ExecuteNonQuery();
                        ClearObject();
                    }
                    conn.Close();
                }
            }
            // This is set after ClearObject, so the object ends with an empty ID, default fields,
            // ExistsInDatabase false and Deleted true. Calling SaveObject on it afterwards would
            // assign a new Guid and insert a separate row.
            Deleted = true;

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.VRCalcBatch_Changed(id, farmid, CREventTypeVerb.Destroy);
            }
        }
        #endregion
    }
}
