/*
 * Maps one row of the weedobservationdetails SQLite table to an object with load, save and
 * soft-delete operations. Load reads the row by ID and fills the properties, or resets them when
 * no row is found. SaveObject assigns a new GUID if needed, checks whether the row exists, and
 * then routes to an UPDATE or an INSERT. Each database step opens its own connection under a lock
 * on the DatabaseLocker type. Writes raise a change event through DBInfo.CREventSource when one is
 * set. Both constructors assign DBInfo, which every one of these steps needs.
 */
namespace CropRecordsClientDB
{
    public class WeedObservationDetail : BaseRow, CropRecordsPCL.Models.IWeedObservationDetail
    {
        /// <summary>
        /// Exposes the primary key to the base class; while it holds the default Guid.Empty it
        /// names no row, until SaveObject assigns one.
        /// </summary>
        public override System.Guid RowID() { return WeedObservationDetailID; }
        public System.Guid WeedObservationDetailID { get; set; } =System.Guid.Empty;
        public System.Guid WeedObservationID { get; set; } =System.Guid.Empty;
        /// <summary>
        /// Defaults to this object's creation time in UTC. It is stored as Ticks, and Load marks
        /// the stored ticks as UTC, so only UTC values round-trip unchanged.
        /// </summary>
        public System.DateTime DateCreated { get; set; } =System.DateTime.UtcNow;
        public string WeedStage { get; set; } ="";
        public string Severity { get; set; } ="";
        public System.Guid WeedID { get; set; } =System.Guid.Empty;
        public string Distribution { get; set; } ="";
        public string WeedName { get; set; } ="";
        public string WeedType { get; set; } ="";



        public WeedObservationDetail(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads at once. If no row matches, the object is cleared but keeps the requested ID, so a
        /// later Save inserts a row under that ID.
        /// </summary>
        public WeedObservationDetail(DBInfo dbinfo, System.Guid WeedObservationDetailID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(WeedObservationDetailID);
        }

        /// <summary>
        /// Sets the table and object names on the base row; both constructors call this before
        /// assigning DBInfo.
        /// </summary>
        private void init()
        {
            TableName = "weedobservationdetails";
            ObjectName = "weedobservationdetail";
        }


        /// <summary>
        /// Returns true only when a row was found. Passing Guid.Empty skips the query and returns
        /// false.
        /// </summary>
        public bool Load(System.Guid WeedObservationDetailIDToLoad)
        {
            this.WeedObservationDetailID = WeedObservationDetailIDToLoad;
            bool ReturnValue = false;
            if (WeedObservationDetailIDToLoad != System.Guid.Empty)
            {
                // Locking on the type object serializes this block with every other block that
                // locks typeof(DatabaseLocker) in the process.
                lock (typeof(DatabaseLocker))
                {
                    string SQLString = "SELECT * FROM weedobservationdetails WHERE weedobservationdetailid=@weedobservationdetailid";

                    using (var connection = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (var command = new System.Data.SQLite.SQLiteCommand(SQLString, connection))
                        {
                            command.Parameters.AddWithValue("@weedobservationdetailid", WeedObservationDetailIDToLoad);

                            using (var reader = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                var thetable = new System.Data.DataTable();
                                reader.Fill(thetable);
                                if (thetable != null && thetable.Rows.Count > 0)
                                {
                                    System.Data.DataRow dr = thetable.Rows[0];
                                    // The casts rely on the schema's column types: GUID columns
                                    // come back as Guid and INTEGER columns as Int64.
                                    WeedObservationID = (System.Guid)dr["weedobservationid"];
                                    // The ticks are stored as a plain integer, so the UTC kind is
                                    // restored here; the schema default of 0 loads as
                                    // DateTime.MinValue.
                                    DateCreated = new System.DateTime((long)dr["datecreated"], System.DateTimeKind.Utc);

                                    // Text columns go through ToString, so a NULL value becomes an
                                    // empty string rather than null.
                                    WeedStage = dr["weedstage"].ToString();
                                    Severity = dr["severity"].ToString();
                                    WeedID = (System.Guid)dr["weedid"];
                                    Distribution = dr["distribution"].ToString();
                                    WeedName = dr["weedname"].ToString();
                                    WeedType = dr["weedtype"].ToString();
                                    
                                    System.Int64 LocalDeleted = (System.Int64)dr["deleted"];
                                    // Any nonzero value counts as deleted; the writers in this
                                    // class store only 1 or 0.
                                    this.Deleted = LocalDeleted != 0;
                                    ReturnValue = true;
                                    this.ExistsInDatabase = true;
                                }

                            }

                        }
                        connection.Close();
                    }
                }
            }
            // Clear also wipes the ID, so it is put back afterward; the object then stands for an
            // unsaved row with that ID.
            if (!ReturnValue)
            {
                Clear();
                WeedObservationDetailID = WeedObservationDetailIDToLoad;
            }

            return ReturnValue;
        }


        /// <summary>
        /// Re-reads the row for the current ID and drops unsaved property changes; if the row is
        /// gone, the properties are reset.
        /// </summary>
        public bool Reload()
        {

            return Load(this.WeedObservationDetailID);
        }




        /// <summary>
        /// Resets every property, including the ID, to its default. DateCreated takes the current
        /// UTC time rather than its old value, and ExistsInDatabase is left unchanged.
        /// </summary>
        private void Clear()
        {
            WeedObservationDetailID = System.Guid.Empty;
            WeedObservationID = System.Guid.Empty;
            DateCreated = System.DateTime.UtcNow;
            WeedStage = "";
            Severity = "";
            WeedID = System.Guid.Empty;
            Distribution = "";
            WeedName = "";
            WeedType = "";
            
            this.Deleted = false;
        }

        
        /// <summary>
        /// Saves without calling NewRevision; the parameterless Save calls it before writing.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// An empty ID gets a new GUID here, so the first save fixes the primary key. The existence
        /// check runs under its own lock and connection, and the write that follows takes the lock
        /// again.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            if (WeedObservationDetailID == System.Guid.Empty)
            { WeedObservationDetailID = System.Guid.NewGuid(); }

            bool ExistsInDB = false;

            lock (typeof(DatabaseLocker))
            {

                string SQLString = "Select weedobservationdetailid From weedobservationdetails WHERE weedobservationdetailid=@weedobservationdetailid";
                using (var connection = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var command = new System.Data.SQLite.SQLiteCommand(SQLString, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@weedobservationdetailid", WeedObservationDetailID);
                        using (var reader = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
                        {
                            var thetable = new System.Data.DataTable();
                            reader.Fill(thetable);
                            if (thetable != null && thetable.Rows.Count > 0)
                            {
                                ExistsInDB = true;
                            }

                        }
                    }
                    connection.Close();
                }
            }

            if (ExistsInDB)
            { UpdateSaved(AddRevision); }
            else
            { InsertNew(AddRevision); }
        }

        /// <summary>
        /// When requested, NewRevision runs before the UPDATE. Every column except the key is
        /// overwritten, including datecreated and deleted, so saving a deleted object with Deleted
        /// false restores the row.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {

            if (AddRevision)
            { NewRevision(); }


            lock (typeof(DatabaseLocker))
            {

                string SQLString = @"UPDATE weedobservationdetails SET weedobservationid=@weedobservationid,datecreated=@datecreated,weedstage=@weedstage,severity=@severity,weedid=@weedid,distribution=@distribution,weedname=@weedname,weedtype=@weedtype,deleted=@deleted ";
                        SQLString += " WHERE weedobservationdetailid=@weedobservationdetailid;";


                using (var connection = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new System.Data.SQLite.SQLiteCommand(SQLString, connection))
                    {
                        command.Parameters.AddWithValue("@weedobservationid", this.WeedObservationID);
                        command.Parameters.AddWithValue("@datecreated", this.DateCreated.Ticks);
                        command.Parameters.AddWithValue("@weedstage", this.WeedStage);
                        command.Parameters.AddWithValue("@severity", this.Severity);
                        command.Parameters.AddWithValue("@weedid", this.WeedID);
                        command.Parameters.AddWithValue("@distribution", this.Distribution);
                        command.Parameters.AddWithValue("@weedname", this.WeedName);
                        command.Parameters.AddWithValue("@weedtype", this.WeedType);
                        
                        command.Parameters.AddWithValue("@weedobservationdetailid", this.WeedObservationDetailID);
                        // Stored as 1 or 0 to match the INTEGER column.
                        System.Int64 LocalDeleted = Deleted != false ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", LocalDeleted);

                        command.ExecuteNonQuery();

                    }
                    connection.Close();
                }

                // Marked as present in the database; the Update event is then raised while the
                // lock is still held.
                ExistsInDatabase = true;

                //notify of changes
                if (DBInfo.CREventSource != null)
                { DBInfo.CREventSource.WeedObservationDetail_Changed(this.WeedObservationID,WeedObservationDetailID, CREventTypeVerb.Update); }
            }
        }

        /// <summary>
        /// Works like UpdateSaved but inserts the key together with the other columns and raises
        /// the Create verb instead.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            { NewRevision(); }


            System.DateTime localDateTime = System.DateTime.Now;
            System.DateTime utcDateTime = localDateTime.ToUniversalTime();

            lock (typeof(DatabaseLocker))
            {


                string SQLString = @"INSERT INTO weedobservationdetails (weedobservationdetailid,deleted,weedobservationid,datecreated,weedstage,severity,weedid,distribution,weedname,weedtype) VALUES ";
                        SQLString += " (@weedobservationdetailid,@deleted,@weedobservationid,@datecreated,@weedstage,@severity,@weedid,@distribution,@weedname,@weedtype);";



                using (var connection = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new System.Data.SQLite.SQLiteCommand(SQLString, connection))
                    {


                        command.Parameters.AddWithValue("@weedobservationid", this.WeedObservationID);
                        command.Parameters.AddWithValue("@datecreated", this.DateCreated.Ticks);
                        command.Parameters.AddWithValue("@weedstage", this.WeedStage);
                        command.Parameters.AddWithValue("@severity", this.Severity);
                        command.Parameters.AddWithValue("@weedid", this.WeedID);
                        command.Parameters.AddWithValue("@distribution", this.Distribution);
                        command.Parameters.AddWithValue("@weedname", this.WeedName);
                        command.Parameters.AddWithValue("@weedtype", this.WeedType);
                        
                        command.Parameters.AddWithValue("@weedobservationdetailid", this.WeedObservationDetailID);
                        System.Int64 LocalDeleted = Deleted != false ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", LocalDeleted);


                        command.ExecuteNonQuery();

                    }
                    connection.Close();
                }

                ExistsInDatabase = true;

                //notify of changes
                if (DBInfo.CREventSource != null)
                { DBInfo.CREventSource.WeedObservationDetail_Changed(this.WeedObservationID, WeedObservationDetailID, CREventTypeVerb.Create); }
            }
            }

        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays in the table and only its deleted flag is set to 1, leaving
        /// the other columns untouched.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            { NewDeletedRevision(); }

            // Local copies of the IDs are taken because Clear, run after the UPDATE, empties the
            // properties, while the Destroy event needs the original IDs.
            System.Guid WeedObservationID = this.WeedObservationID;
            System.Guid WeedObservationDetailID = this.WeedObservationDetailID;


            lock (typeof(DatabaseLocker))
            {

                string SQLString = "Update weedobservationdetails set deleted = 1 WHERE weedobservationdetailid=@weedobservationdetailid";
                using (var connection = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var command = new System.Data.SQLite.SQLiteCommand(SQLString, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@weedobservationdetailid", this.WeedObservationDetailID);

                        command.ExecuteNonQuery();
                        Clear();
                    }
                    connection.Close();
                }
            }
            //notify of changes
            if (DBInfo.CREventSource != null)
            { DBInfo.CREventSource.WeedObservationDetail_Changed(WeedObservationID, WeedObservationDetailID, CREventTypeVerb.Destroy); }
            // This runs after Clear, so the object ends with default fields, an empty ID and
            // Deleted true; a later Save would insert a new row under a new ID, marked deleted.
            Deleted = true;
        }
    }
}
