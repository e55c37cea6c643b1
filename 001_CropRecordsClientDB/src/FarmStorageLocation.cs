/*
 * Represents one link between a farm and a storage location, stored as a row of the
 * farmstoragelocations SQLite table, and handles loading, saving and soft deletion of that row.
 * Each database method opens its own connection from DBInfo.ConnectionString. Saving first looks
 * up the ID, then either updates or inserts; Save() records a new local revision first, while
 * Save(Revision) skips that step. After a successful insert, update or delete, a change event goes
 * to DBInfo.CREventSource when one is set. Booleans are stored as 0/1 integers and read back as
 * nonzero-is-true.
 */
using System;
using System.Data.SQLite;
using System.Data;




using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// FarmStorageLocation
    /// </summary>
    public class FarmStorageLocation : BaseRow,IFarmStorageLocation
    {
        /// <summary>
        /// Unique ID
        /// </summary>
        public Guid FarmStorageLocationID { get; set; } = Guid.Empty;

        /// <summary>
        /// Unique ID of the StorageLocation
        /// </summary>
        public Guid StorageLocationID { get; set; } = Guid.Empty;

        /// <summary>
        /// Unique ID of the Farm
        /// </summary>
        public Guid FarmID { get; set; } = Guid.Empty;

        /// <summary>
        /// RowID
        /// </summary>
        /// <returns></returns>
        public override Guid RowID()
        {
            // The link's own ID serves as the row key reported to BaseRow.
            return FarmStorageLocationID;
        }

        /// <summary>
        /// Each get loads a new StorageLocation from StorageLocationID; set copies only the ID and
        /// ignores null, leaving the current ID in place.
        /// </summary>
        public StorageLocation StorageLocation
        {
            get
            {
                return new StorageLocation(DBInfo, StorageLocationID);
            }
            set 
            { 
                if(value!=null) 
                { 
                    StorageLocationID = value.StorageLocationID;    
                } 
            }
        }


        /// <summary>
        /// Read-only; each get loads a new Farm_Desktop from FarmID.
        /// </summary>
        public Farm_Desktop Farm
        {
            get
            {
                return new Farm_Desktop(this.DBInfo,FarmID);
            }
        }

        /// <summary>
        /// Is the Location Currently Being Used
        /// </summary>
        public Boolean Active { get; set; }


        


        //============  Database Methods Below  ============
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public FarmStorageLocation(DBInfo dbinfo)
        {
            // init sets the table and object names before DBInfo is assigned; nothing is read from
            // the database.
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads the row at once; if it does not exist, all fields are reset and
        /// FarmStorageLocationID ends up Guid.Empty, not the requested ID.
        /// </summary>
        public FarmStorageLocation(DBInfo dbinfo, Guid FarmStorageLocationID)
        {
            init();
            DBInfo = dbinfo;
            Load(FarmStorageLocationID);
        }

        private void init()
        {
            TableName = "farmstoragelocations";
            ObjectName = "farmstoragelocation";
        }

        /// <summary>
        /// Reads the row with the given ID and fills the fields from the first result row,
        /// returning true only if a row was found. With Guid.Empty no query runs and the object is
        /// cleared. The direct casts expect storagelocationid and farmid to come back as Guid, and
        /// active and deleted as Int64; a type mismatch throws, is logged and clears the object.
        /// </summary>
        public Boolean Load(Guid FarmStorageLocationIDToLoad)
        {
            Boolean blnReturn = false;
            try
            {
                // Set before the query so that a found row keeps this ID; Clear overwrites it with
                // Guid.Empty when nothing is found.
                FarmStorageLocationID = FarmStorageLocationIDToLoad;
                if (FarmStorageLocationIDToLoad != Guid.Empty)
                {
                    string CommandText = "SELECT * FROM farmstoragelocations WHERE farmstoragelocationid=@farmstoragelocationid";
                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (var command = new SQLiteCommand(CommandText, connection))
                        {
                            command.Parameters.AddWithValue("@farmstoragelocationid", FarmStorageLocationIDToLoad);
                            using (DataTable dataTable = new DataTable())
                            {
                                using (SQLiteDataAdapter sqlda = new SQLiteDataAdapter(command))
                                {
                                    sqlda.Fill(dataTable);
                                    if (dataTable != null && dataTable.Rows.Count > 0)
                                    {
                                        DataRow row = dataTable.Rows[0];
                                        StorageLocationID = (Guid)row["storagelocationid"];
                                        FarmID = (Guid)row["farmid"];
                                        Int64 active = (Int64)row["active"];
                                        // Any nonzero integer counts as true, so 1 and 2 both give
                                        // Active true.
                                        Active = active != 0;

                                        Int64 deleted = (Int64)row["deleted"];
                                        Deleted = deleted != 0;

                                        blnReturn = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        connection.Close();
                    }
                }
                // Covers both the empty-ID and the no-row cases, so a failed load never leaves a
                // mix of old and new values.
                if (blnReturn == false)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                // A read error is logged; the fields are reset to defaults and the method returns
                // false.
                logger.Error(ex.ToString());
                Clear();
            }
            return blnReturn;
        }

        /// <summary>
        /// Reset Object with defaults
        /// </summary>
        private void Clear()
        {
            FarmStorageLocationID = Guid.Empty;
            StorageLocationID = Guid.Empty;
            FarmID = Guid.Empty;
            Active = false;
            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Save
        /// </summary>
        public Boolean Save(Revision revision)
        {
            // Saves without calling NewRevision, for callers that already hold a revision.
            return SaveObject(false);
        }
        
        public Boolean Save()
        {
            // Local edits: saves and records a new revision through NewRevision.
            return SaveObject(true);
        }
        /// <summary>
        /// Assigns a new GUID when the ID is empty, checks whether a row with that ID exists, and
        /// dispatches to UpdateSaved or InsertNew. Errors inside those two are caught there and
        /// come back as false. Errors from opening the connection or from the lookup are logged and
        /// rethrown, so per-object sync handling sees them.
        /// </summary>
        private Boolean SaveObject(Boolean AddRevision)
        {
            Boolean blnReturn = false;
            try
            {   
                // A never-saved object gets its ID here, so after Save the caller can read the
                // generated ID.
                if (this.FarmStorageLocationID == Guid.Empty)
                {
                    this.FarmStorageLocationID = Guid.NewGuid();
                }
                bool blnExists = false;

                string CommandText = "Select farmstoragelocationid From farmstoragelocations WHERE farmstoragelocationid=@farmstoragelocationid";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(CommandText, connection))
                    {
                        command.Parameters.AddWithValue("@farmstoragelocationid", FarmStorageLocationID);

                        using (DataTable dataTable = new DataTable())
                        {
                            using (SQLiteDataAdapter sqlda = new SQLiteDataAdapter(command))
                            {
                                sqlda.Fill(dataTable);
                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    blnExists = true;
                                }
                                // The update or insert opens its own second connection while this
                                // one is still open.
                                if (blnExists)
                                {
                                    blnReturn = UpdateSaved(AddRevision);
                                }
                                else
                                {
                                    blnReturn = InsertNew(AddRevision);
                                }
                            }
                        }
                    }
                    connection.Close();
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
                blnReturn=false;
                //We throw this so that our try / catch on a per object saving on sync will show there was an error
                throw;
            }
            return blnReturn;
        }

        /// <summary>
        /// Overwrites storagelocationid, farmid, active and deleted for the existing ID, then
        /// raises an Update event.
        /// </summary>
        private Boolean UpdateSaved(Boolean AddRevision)
        {
            Boolean blnReturn = false;
            try
            {
                // NewRevision runs inside the same try as the write, so if it throws, the UPDATE
                // is skipped and the method returns false.
                if (AddRevision)
                {
                    NewRevision();
                }
                string CommandText = "UPDATE farmstoragelocations SET storagelocationid=@storagelocationid,farmid=@farmid,active=@active,deleted=@deleted " +
                                     " WHERE farmstoragelocationid=@farmstoragelocationid;";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(CommandText, connection))
                    {
                        command.Parameters.AddWithValue("@storagelocationid", StorageLocationID);
                        command.Parameters.AddWithValue("@farmid", FarmID);
                        Int64 active = Active ? 1 : 0;
                        command.Parameters.AddWithValue("@active", active);

                        Int64 deleted = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deleted);

                        command.Parameters.AddWithValue("@farmstoragelocationid", FarmStorageLocationID);

                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                // Reached only when the command ran without throwing.
                this.ExistsInDatabase = true;
                blnReturn = true;
                // Events are optional; with no CREventSource the save still returns true.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FarmStorageLocation_Changed(FarmStorageLocationID,StorageLocationID,FarmID, CREventTypeVerb.Update);
                }
            }
            catch (Exception ex)
            {
                logger.Error("FarmStorageLocation UpdateSaved Failed: " + ex.ToString());
                blnReturn = false;
            }
            return blnReturn;
        }

        /// <summary>
        /// Insert Item
        /// </summary>
        /// <returns></returns>
        private Boolean InsertNew(Boolean AddRevision)
        {
            // Same steps as UpdateSaved, but with an INSERT and a Create event; failures are
            // logged and returned as false.
            Boolean blnReturn = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                string CommandText = "INSERT INTO farmstoragelocations (farmstoragelocationid,deleted,storagelocationid,farmid,active) " +
                                     "VALUES (@farmstoragelocationid,@deleted,@storagelocationid,@farmid,@active);";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(CommandText, connection))
                    {
                        command.Parameters.AddWithValue("@storagelocationid", StorageLocationID);
                        command.Parameters.AddWithValue("@farmid", FarmID);
                        Int64 active = Active ? 1 : 0;
                        command.Parameters.AddWithValue("@active", active);

                        Int64 deleted = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deleted);

                        command.Parameters.AddWithValue("@farmstoragelocationid", FarmStorageLocationID);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                this.ExistsInDatabase = true;
                blnReturn = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FarmStorageLocation_Changed(FarmStorageLocationID, StorageLocationID, FarmID, CREventTypeVerb.Create);
                }
            }
            catch (Exception ex)
            {
                logger.Error("FarmStorageLocation InsertNew Failed:" + ex.ToString());
                blnReturn = false;
            }
            return blnReturn;
        }

        /// <summary>
        /// Delete
        /// </summary>
        public Boolean Delete()
        {
            // Deletes and records a new deleted revision.
            return Delete(true);
        }

        /// <summary>
        /// Soft delete: sets deleted=1 on the row instead of removing it, then clears the object
        /// and marks it Deleted. Passing false skips NewDeletedRevision.
        /// </summary>
        public Boolean Delete(Boolean AddRevision)
        {
            Boolean blnReturn = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                // The IDs are copied before Clear wipes them, so the Destroy event still reports
                // which link, storage location and farm were affected.
                Guid objFarmStorageLocationID = FarmStorageLocationID;
                Guid objStorageLocationID = StorageLocationID;
                Guid objFarmID = FarmID;

                string CommandText = "UPDATE farmstoragelocations SET deleted=1 WHERE farmstoragelocationid=@farmstoragelocationid";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(CommandText, connection))
                    {
                        command.Parameters.AddWithValue("@farmstoragelocationid", FarmStorageLocationID);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                Clear();
                // Set after Clear, which resets Deleted to false; the object ends with empty IDs
                // and Deleted true.
                Deleted = true;
                blnReturn = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FarmStorageLocation_Changed(objFarmStorageLocationID, objStorageLocationID, objFarmID, CREventTypeVerb.Destroy);
                }
            }
            catch (Exception ex)
            {
                logger.Error("FarmStorageLocation Delete Failed: " + ex.ToString());
                blnReturn = false;
            }
            return blnReturn;
        }
    }
}
