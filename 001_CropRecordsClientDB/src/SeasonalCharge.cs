/*
 * A SeasonalCharge is one row of the SQLite seasonalcharges table, held as an in-memory object.
 * Load reads the row by ID; when the ID is empty or not found, the object is cleared to its
 * defaults but keeps the requested ID. Save first checks whether that ID exists, then runs an
 * UPDATE or an INSERT. It may create a revision, and it raises a change event through
 * DBInfo.CREventSource. Delete is a soft delete that sets the deleted flag to 1 and keeps the row.
 * Each statement opens its own connection inside a lock on typeof(DatabaseLocker), so database
 * work that uses that lock runs one statement block at a time.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class SeasonalCharge : BaseRow, ISeasonalCharge
    {
        /// <summary>
        /// SeasonalChargeID serves as this row's primary key for the base class.
        /// </summary>
        public override Guid RowID()
        {
            return SeasonalChargeID;
        }

        /// <summary>
        /// Each read constructs a fresh Company from DBInfo and the current CompanyID, so nothing
        /// is cached. Assigning a Company only copies its CompanyID.
        /// </summary>
        public Company Company
        {
            get => new Company(DBInfo, CompanyID);
            set
            {
                // Assigning null is ignored and leaves CompanyID unchanged; it does not clear the
                // link.
                if (value != null)
                {
                    CompanyID = value.CompanyID;
                }
            }
        }

        /// <summary>
        /// These initial values are the same ones ClearObject restores, so a freshly constructed
        /// object and a cleared one look alike.
        /// </summary>
        public bool NotChargeable { get; set; } = false;
        public Guid SeasonalChargeID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public Guid GrowerID { get; set; } = Guid.Empty;
        public string Season { get; set; } = "";
        public Guid FarmID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        public string SeasonalChargeType { get; set; } = "";
        public string SeasonalChargeDetails { get; set; } = "";
        public string SeasonalChargeDescription { get; set; } = "";
        /// <summary>
        /// Evaluated when the object is constructed, so an unsaved charge carries the time it was
        /// created in memory. Load or the sync payload overwrites it.
        /// </summary>
        public long TimeStampTicks { get; set; } = DateTime.UtcNow.Ticks;
        public Guid CreatedByContactID { get; set; } = Guid.Empty;
        public string SeasonalChargeJson { get; set; } = "";

        /// <summary>Standard empty constructor</summary>
        public SeasonalCharge(DBInfo dbinfo)
        {
            // init sets TableName and ObjectName before DBInfo is assigned or any query runs.
            init();

            DBInfo = dbinfo;
        }

        /// <summary>Loads SeasonalCharge object upon Constructor call</summary>
        /// <param name="seasonalChargeID">SeasonalChargeID of object to Load.</param>
        public SeasonalCharge(DBInfo dbinfo, Guid seasonalChargeID)
        {
            init();

            DBInfo = dbinfo;
            // Load either fills the object from the row or clears it while keeping this ID, so a
            // later Save inserts under the same ID.
            Load(seasonalChargeID);
        }

        private void init()
        {
            TableName = "seasonalcharges";
            // This ObjectName matches the "seasonalcharge" sync name that
            // Obj_SeasonalCharge_Factory is registered under.
            ObjectName = "seasonalcharge";
        }

        /// <summary>Reloads current seasonal charge object</summary>
        /// <returns>True if it reloaded Successfully or False if it didn't</returns>
        public bool Reload()
        {
            // A reload of an object whose row has disappeared clears every field except
            // SeasonalChargeID and returns false.
            return Load(SeasonalChargeID);
        }

        /// <summary>
        /// Loads object based on the seasonalChargeIDToLoad passed in as an argument
        /// </summary>
        /// <param name="seasonalChargeIDToLoad">Guid</param>
        /// <returns>bool - true if loaded and false if not loaded</returns>
        public bool Load(Guid seasonalChargeIDToLoad)
        {
            bool Result = false;

            // Guid.Empty skips the query entirely and falls through to ClearObject, so the ID
            // stays empty and a later Save assigns a new Guid.
            if (seasonalChargeIDToLoad != Guid.Empty)
            {
                string sqlCommand = @"SELECT * FROM seasonalcharges WHERE seasonalchargeid=@seasonalchargeid";

                // The same lock object guards every read and write in this class, so the statement
                // block cannot overlap other work taken under the typeof(DatabaseLocker) lock.
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection sqlConnection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        sqlConnection.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(sqlCommand, sqlConnection))
                        {
                            cmd.Parameters.AddWithValue("@seasonalchargeid", seasonalChargeIDToLoad);

                            using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dataTable = new DataTable();
                                dataAdapter.Fill(dataTable);

                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    // If more than one row matched, only the first is used.
                                    DataRow dataRow = dataTable.Rows[0];
                                    LoadFromDataRow(dataRow);
                                    Result = true;
                                }
                            }
                        }

                        sqlConnection.Close();
                    }
                }
            }

            // Not found or empty ID: all fields go back to their defaults, then the requested ID
            // is restored. For example, Load of an ID absent from the table returns false with
            // SeasonalChargeID equal to that ID and TimeStampTicks set to now.
            if (!Result)
            {
                ClearObject();

                SeasonalChargeID = seasonalChargeIDToLoad;
            }

            return Result;
        }

        public void LoadFromDataRow(DataRow dr1)
        {
            // Guid and long columns are cast directly, so a column holding NULL or a different
            // storage type throws InvalidCastException. The string columns use ToString, which
            // turns NULL into an empty string.
            SeasonalChargeID = (Guid)dr1["seasonalchargeid"];
            CompanyID = (Guid)dr1["companyid"];
            GrowerID = (Guid)dr1["growerid"];
            Season = dr1["season"].ToString();
            FarmID = (Guid)dr1["farmid"];
            FieldID = (Guid)dr1["fieldid"];
            CropPlantingID = (Guid)dr1["cropplantingid"];
            FieldWorkOrderID = (Guid)dr1["fieldworkorderid"];
            SeasonalChargeType = dr1["seasonalchargetype"].ToString();
            SeasonalChargeDetails = dr1["seasonalchargedetails"].ToString();
            SeasonalChargeDescription = dr1["seasonalchargedescription"].ToString();
            TimeStampTicks = (long)dr1["timestampticks"];
            CreatedByContactID = (Guid)dr1["createdbycontactid"];
            SeasonalChargeJson = dr1["seasonalchargejson"].ToString();
            // Booleans are stored as integers; any nonzero value reads as true. For example, 2
            // gives NotChargeable true and 0 gives false.
            long lNotChargeable = (long)dr1["notchargeable"];
            NotChargeable = (lNotChargeable != 0);
            long lDeleted = (long)dr1["deleted"];
            Deleted = (lDeleted != 0);
            // Marks the object as backed by a stored row; ClearObject does not reset this flag.
            ExistsInDatabase = true;
        }

        /// <summary>This Sets all of the properties to their default values</summary>
        private void ClearObject()
        {
            // Mirrors the property initializers. TimeStampTicks is reset to the current UTC ticks
            // rather than zero.
            SeasonalChargeID = Guid.Empty;
            CompanyID = Guid.Empty;
            GrowerID = Guid.Empty;
            Season = "";
            FarmID = Guid.Empty;
            FieldID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            FieldWorkOrderID = Guid.Empty;
            SeasonalChargeType = "";
            SeasonalChargeDetails = "";
            SeasonalChargeDescription = "";
            TimeStampTicks = DateTime.UtcNow.Ticks;
            CreatedByContactID = Guid.Empty;
            SeasonalChargeJson = "";
            NotChargeable = false;
            Deleted = false;
        }
        /// <summary>
        /// Saves without creating a revision: SaveObject(false) skips NewRevision in both the
        /// update and the insert branch.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Saves object using its Primary Key as the selection ID
        /// and adding a new Revision
        /// </summary>
        public void Save()
        {
            // Saves and creates a revision, because SaveObject(true) calls NewRevision before the
            // row is written.
            SaveObject(true);
        }

        private void SaveObject(bool AddRevision)
        {
            // An object that never had an ID gets a fresh Guid here, and that ID can only go to
            // the insert branch.
            if (SeasonalChargeID == Guid.Empty)
            {
                SeasonalChargeID = Guid.NewGuid();
            }

            bool bAlreadyExists = false;

            //check to see if this already exists, and Update or Insert as necessary
            lock (typeof(DatabaseLocker))
            {
                string sqlCheckExists = "Select seasonalchargeid From seasonalcharges WHERE seasonalchargeid = @seasonalchargeid";

                using (SQLiteConnection sqlConnection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand sqlCommand = new SQLiteCommand(sqlCheckExists, sqlConnection))
                    {
                        sqlConnection.Open();

                        sqlCommand.Parameters.AddWithValue("@seasonalchargeid", SeasonalChargeID);

                        using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(sqlCommand, TimingLogger))
                        {
                            DataTable dataTable = new DataTable();
                            dataAdapter.Fill(dataTable);

                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                bAlreadyExists = true;
                            }
                        }

                        sqlConnection.Close();
                    }
                }
            }

            //if it's already saved, update it rather than Insert.
            if (bAlreadyExists)
            {
                UpdateSaved(AddRevision);
                return;
            }

            InsertNew(AddRevision);
        }

        private void UpdateSaved(bool AddRevision)
        {
            // The revision is created before the row is written.
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // seasonalchargeid appears only in the WHERE clause, so an update never changes a
                // row's key. Every other column, including deleted, is overwritten.
                string sqlCommand = @"UPDATE seasonalcharges SET companyid=@companyid,growerid=@growerid,season=@season,farmid=@farmid,fieldid=@fieldid,cropplantingid=@cropplantingid,fieldworkorderid=@fieldworkorderid,seasonalchargetype=@seasonalchargetype,seasonalchargedetails=@seasonalchargedetails,seasonalchargedescription=@seasonalchargedescription,timestampticks=@timestampticks,createdbycontactid=@createdbycontactid,seasonalchargejson=@seasonalchargejson,notchargeable=@notchargeable,deleted=@deleted WHERE seasonalchargeid=@seasonalchargeid;";

                using (SQLiteConnection sqlConnection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    sqlConnection.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sqlCommand, sqlConnection))
                    {
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        cmd.Parameters.AddWithValue("@growerid", GrowerID);
                        cmd.Parameters.AddWithValue("@season", Season);
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        cmd.Parameters.AddWithValue("@fieldid", FieldID);
                        cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        cmd.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
                        cmd.Parameters.AddWithValue("@seasonalchargetype", SeasonalChargeType);
                        cmd.Parameters.AddWithValue("@seasonalchargedetails", SeasonalChargeDetails);
                        cmd.Parameters.AddWithValue("@seasonalchargedescription", SeasonalChargeDescription);
                        cmd.Parameters.AddWithValue("@timestampticks", TimeStampTicks);
                        cmd.Parameters.AddWithValue("@createdbycontactid", CreatedByContactID);
                        cmd.Parameters.AddWithValue("@seasonalchargejson", SeasonalChargeJson);
                        // Booleans are written as 1 or 0, which LoadFromDataRow reads back through
                        // its nonzero check.
                        long lNotChargeable = (NotChargeable == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@notchargeable", lNotChargeable);
                        long lDeleted = (Deleted == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", lDeleted);
                        cmd.Parameters.AddWithValue("@seasonalchargeid", SeasonalChargeID);

                        cmd.ExecuteNonQuery();
                    }

                    sqlConnection.Close();
                }
                ExistsInDatabase = true;

                // Change events are optional; without an event source the write still completes.
                // When one is set, its handler runs while the database lock is still held.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.SeasonalCharge_Changed(SeasonalChargeID, CompanyID, GrowerID, Season, SeasonalChargeType, CREventTypeVerb.Update);
                }
            }
        }

        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // Parameters bind by name, so the order of the column list does not have to match
                // the order of the AddWithValue calls below.
                string sqlCommand = @"INSERT INTO seasonalcharges (seasonalchargeid,deleted,companyid,growerid,season,farmid,fieldid,cropplantingid,fieldworkorderid,seasonalchargetype,seasonalchargedetails,seasonalchargedescription,timestampticks,createdbycontactid,seasonalchargejson,notchargeable) VALUES (@seasonalchargeid,@deleted,@companyid,@growerid,@season,@farmid,@fieldid,@cropplantingid,@fieldworkorderid,@seasonalchargetype,@seasonalchargedetails,@seasonalchargedescription,@timestampticks,@createdbycontactid,@seasonalchargejson,@notchargeable);";

                using (SQLiteConnection sqlConnection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    sqlConnection.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sqlCommand, sqlConnection))
                    {
                        cmd.Parameters.AddWithValue("@seasonalchargeid", SeasonalChargeID);
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        cmd.Parameters.AddWithValue("@growerid", GrowerID);
                        cmd.Parameters.AddWithValue("@season", Season);
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        cmd.Parameters.AddWithValue("@fieldid", FieldID);
                        cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        cmd.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
                        cmd.Parameters.AddWithValue("@seasonalchargetype", SeasonalChargeType);
                        cmd.Parameters.AddWithValue("@seasonalchargedetails", SeasonalChargeDetails);
                        cmd.Parameters.AddWithValue("@seasonalchargedescription", SeasonalChargeDescription);
                        cmd.Parameters.AddWithValue("@timestampticks", TimeStampTicks);
                        cmd.Parameters.AddWithValue("@createdbycontactid", CreatedByContactID);
                        cmd.Parameters.AddWithValue("@seasonalchargejson", SeasonalChargeJson);
                        long lNotChargeable = (NotChargeable == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@notchargeable", lNotChargeable);
                        long lDeleted = (Deleted == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", lDeleted);

                        cmd.ExecuteNonQuery();
                    }

                    sqlConnection.Close();
                }
                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    // Same event as the update path, with the Create verb.
                    DBInfo.CREventSource.SeasonalCharge_Changed(SeasonalChargeID, CompanyID, GrowerID, Season, SeasonalChargeType, CREventTypeVerb.Create);
                }
            }
        }

        public void Delete()
        {
            // The parameterless form always records a deleted revision.
            Delete(true);
        }

        /// <summary>
        /// Deletes current object
        /// </summary>
        /// <param name="AddRevision">To indicate if you want to add a record to Revision table</param>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                // The deleted revision is created before the row is flagged and before ClearObject
                // wipes the fields.
                NewDeletedRevision();
            }

            // Copied now because ClearObject below resets these properties; the change event at
            // the end needs the original values.
            Guid seasonalChargeID = SeasonalChargeID;
            Guid companyID = CompanyID;
            Guid growerID = GrowerID;
            string season = Season;
            string seasonalChargeType = SeasonalChargeType;

            lock (typeof(DatabaseLocker))
            {
                string sqlCommand;
                // Soft delete: the row stays and only its deleted column becomes 1, so Load still
                // finds it with Deleted true.
                sqlCommand = "Update seasonalcharges set deleted = 1 WHERE seasonalchargeid=@seasonalchargeid";
                using (SQLiteConnection sqlConnection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlCommand, sqlConnection))
                    {
                        sqlConnection.Open();

                        // The ID is bound here, before ClearObject runs, so the UPDATE targets the
                        // original row.
                        cmd.Parameters.AddWithValue("@seasonalchargeid", SeasonalChargeID);

                        cmd.ExecuteNonQuery();

                        ClearObject();
                    }

                    sqlConnection.Close();
                }
            }

            // Set after ClearObject, so the object ends up with default field values, an empty ID
            // and Deleted true. ExistsInDatabase is left as it was.
            Deleted = true;

            if (DBInfo.CREventSource != null)
            {
                // Unlike the update and insert paths, this event is raised after the lock is
                // released and uses the values captured before clearing.
                DBInfo.CREventSource.SeasonalCharge_Changed(seasonalChargeID, companyID, growerID, season, seasonalChargeType, CREventTypeVerb.Destroy);
            }
        }
    }
}
