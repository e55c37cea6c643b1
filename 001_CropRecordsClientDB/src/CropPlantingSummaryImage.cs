/*
 * Maps one row of the cropplantingsummaryimages SQLite table to an object, with typed access to
 * its crop planting, field and image file reference, plus methods to read and write the row. Load
 * fills the object by ID through LoadFromDataRow, or clears it when no row is found. Save checks
 * whether the ID already has a row and then runs UpdateSaved or InsertNew, while Delete only flags
 * the row as deleted. Each query opens its own connection while holding the lock on the
 * DatabaseLocker type. Each write raises a change event on DBInfo.CREventSource when one is set.
 * ExistsInDatabase is set true after a successful load or write and false after Clear.
 */
namespace CropRecordsClientDB {
    /// <summary>
    /// Various Images associated with a Planting of a Crop within a Field.
    /// May include static summary images as well as time-dependent images and timelapses
    /// </summary>
    public class CropPlantingSummaryImage
        : BaseRow, CropRecordsPCL.Models.ICropPlantingSummaryImage {
        /// <summary>
        /// Supplies the base class with this row's key, the CropPlantingSummaryImageID column.
        /// </summary>
        public override Guid RowID() {
            return CropPlantingSummaryImageID;
        }
        /// <summary>
        /// Reading builds a new CropPlanting from DBInfo and the stored CropPlantingID on every
        /// access, so the row itself keeps only the ID; assigning copies that ID and ignores null.
        /// </summary>
        public CropPlanting CropPlanting {
            get {
                return new CropPlanting(DBInfo, CropPlantingID);
            }
            set {
                if (value != null) {
                    CropPlantingID = value.CropPlantingID;
                }
            }
        }
        /// <summary>
        /// The interface views return the same objects as CropPlanting and Field; the attribute
        /// keeps them out of debugger variable windows.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public CropRecordsPCL.Models.ICropPlanting ICropPlanting {
            get { return CropPlanting; }
        }

        /// <summary>
        /// Same pattern as CropPlanting: a new Field is built on each read, only FieldID is kept,
        /// and null assignments are ignored.
        /// </summary>
        public Field Field {
            get {
                return new Field(DBInfo, FieldID);
            }
            set {
                if (value != null) {
                    FieldID = value.FieldID;
                }
            }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public CropRecordsPCL.Models.IField IField {
            get { return Field; }
        }

        /// <summary>
        /// Wraps SummaryImageFileReferenceID in a new FileReference on each read; the setter reads
        /// value.FileReferenceID directly, so callers must pass a non-null reference.
        /// </summary>
        public CropRecordsPCL.Models.IFileReference SummaryImageFileReference {
            get {
                return new FileReference(DBInfo, SummaryImageFileReferenceID);
            }
            set { SummaryImageFileReferenceID = value.FileReferenceID; }
        }

        /// <summary>
        /// Guid.Empty here means no ID yet: Load skips the query for it and SaveObject replaces it
        /// with a new Guid.
        /// </summary>
        public Guid CropPlantingSummaryImageID { get; set; } = Guid.Empty;
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        public string SummaryImageType { get; set; } = "";
        public string SummaryImageName { get; set; } = "";
        public string SourceDataHash { get; set; } = "";
        public string SourceDataHashMethod { get; set; } = "";
        public Guid SummaryImageFileReferenceID { get; set; } = Guid.Empty;
        /// <summary>
        /// Defaults to the UTC time at which the object is built and is stored as raw ticks in the
        /// imagedateticks column.
        /// </summary>
        public long ImageDateTicks { get; set; } = DateTime.UtcNow.Ticks;
        /// <summary>
        /// Starts true for new objects, but Clear sets it false, so a failed Load leaves it false.
        /// </summary>
        public bool ShowOnReport { get; set; } = true;
        public string Description { get; set; } = "";


        /// <summary>
        /// Sets the table and object names and DBInfo without touching the database; the object
        /// stays in its default, unsaved state.
        /// </summary>
        public CropPlantingSummaryImage(DBInfo dbinfo) {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads the row immediately; if none exists the fields are cleared but the given ID is
        /// kept, so a later Save inserts a row under that ID.
        /// </summary>
        public CropPlantingSummaryImage(DBInfo dbinfo, Guid CropPlantingSummaryImageID) {
            init();
            this.DBInfo = dbinfo;
            Load(CropPlantingSummaryImageID);
        }
        private void init() {
            TableName = "cropplantingsummaryimages";
            ObjectName = "cropplantingsummaryimage";
        }
        /// <summary>
        /// Load the last known values for this object
        /// </summary>
        /// <returns></returns>
        public bool Reload() {
            // Reruns Load with the current ID, discarding unsaved changes; with an empty ID it
            // clears the object and returns false.
            return Load(CropPlantingSummaryImageID);
        }
        public bool Load(Guid CropPlantingSummaryImageIDToLoad) {
            // Set before the query so the object carries the requested ID whether or not the load
            // succeeds.
            CropPlantingSummaryImageID = CropPlantingSummaryImageIDToLoad;
            bool returnValue = false;

            // An empty ID never reaches the database and falls through to the
            // clear-and-return-false path below.
            if (CropPlantingSummaryImageIDToLoad != Guid.Empty) {
                // Locking the DatabaseLocker type object makes this query wait for any other code
                // in the process holding the same lock, which includes every read and write in
                // this class.
                lock (typeof(DatabaseLocker)) {
                    string query = @"SELECT * FROM cropplantingsummaryimages WHERE cropplantingsummaryimageid=@cropplantingsummaryimageid";
                    using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString)) {
                        conn.Open();
                        using (var command = new System.Data.SQLite.SQLiteCommand(query, conn)) {
                            command.Parameters.AddWithValue("@cropplantingsummaryimageid", CropPlantingSummaryImageIDToLoad);
                            using (var da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger)) {
                                System.Data.DataTable dt = new System.Data.DataTable();
                                da.Fill(dt);
                                // If more than one row matched, only the first is read.
                                if (dt != null && dt.Rows.Count > 0) {
                                    System.Data.DataRow dr = dt.Rows[0];
                                    returnValue = LoadFromDataRow(dr);
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }

            // Example: Load with an ID that has no row returns false and leaves every field at its
            // cleared value, with ShowOnReport false and ExistsInDatabase false, then puts the
            // requested ID back.
            if (!returnValue) {
                Clear();
                CropPlantingSummaryImageID = CropPlantingSummaryImageIDToLoad;
            }

            return returnValue;
        }

        /// <summary>
        /// Copies every column into the properties; a NULL in a Guid or long column arrives as
        /// DBNull and makes the cast throw InvalidCastException. The method returns true whenever
        /// it completes.
        /// </summary>
        public bool LoadFromDataRow(System.Data.DataRow dr1) {
            #region Load from SQLite
            CropPlantingSummaryImageID = (Guid)dr1["cropplantingsummaryimageid"];
            CropPlantingID = (Guid)dr1["cropplantingid"];
            FieldID = (Guid)dr1["fieldid"];
            SummaryImageType = dr1["summaryimagetype"].ToString();
            SummaryImageName = dr1["summaryimagename"].ToString();
            SourceDataHash = dr1["sourcedatahash"].ToString();
            SourceDataHashMethod = dr1["sourcedatahashmethod"].ToString();
            SummaryImageFileReferenceID = (Guid)dr1["summaryimagefilereferenceid"];
            ImageDateTicks = (long)dr1["imagedateticks"];
            // Flags are stored as integers: 0 is false, and any other value, such as 1, is true.
            long long_ShowOnReport = (long)dr1["showOnReport"];
            ShowOnReport = long_ShowOnReport != 0;
            long long_Deleted = (long)dr1["deleted"];
            Deleted = long_Deleted != 0;
            Description = dr1["description"].ToString();
            #endregion

            // Marks the object as backed by a row; Clear resets this.
            ExistsInDatabase = true;
            return true;

        }

        /// <summary>
        /// Returns every column-backed property to an empty value; unlike a freshly built object,
        /// ShowOnReport ends false, and ImageDateTicks is set to the current UTC time.
        /// </summary>
        private void Clear() {
            //Database Items
            CropPlantingSummaryImageID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            FieldID = Guid.Empty;
            SummaryImageType = "";
            SummaryImageName = "";
            SourceDataHash = "";
            SourceDataHashMethod = "";
            SummaryImageFileReferenceID = Guid.Empty;
            ImageDateTicks = DateTime.UtcNow.Ticks;
            ShowOnReport = false;
            Deleted = false;
            ExistsInDatabase = false;
            Description = "";
        }

        /// <summary>
        /// Writes with AddRevision false, so no NewRevision call is made; this is the path the V1
        /// sync factory uses when applying a received revision.
        /// </summary>
        public void Save(Revision revision) {
            SaveObject(false);
        }
        /// <summary>
        /// Normal save: passes AddRevision true, so NewRevision is called before the row is
        /// written.
        /// </summary>
        public void Save() {
            SaveObject(true);
        }
        /// <summary>
        /// Decides between UPDATE and INSERT by checking whether a row with this ID already exists.
        /// </summary>
        private void SaveObject(bool AddRevision) {
            // A new object gets its ID here, so after the first Save the ID is fixed and later
            // saves update the same row.
            if (CropPlantingSummaryImageID == Guid.Empty) {
                CropPlantingSummaryImageID = Guid.NewGuid();
            }
            bool SaveResult = false;

            lock (typeof(DatabaseLocker)) {
                string query = @"Select cropplantingsummaryimageid From cropplantingsummaryimages WHERE cropplantingsummaryimageid=@cropplantingsummaryimageid";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString)) {
                    using (var command = new System.Data.SQLite.SQLiteCommand(query, conn)) {
                        conn.Open();
                        command.Parameters.AddWithValue("@cropplantingsummaryimageid", CropPlantingSummaryImageID);
                        using (var da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger)) {
                            System.Data.DataTable dt = new System.Data.DataTable();
                            da.Fill(dt);
                            // Any matching row counts as existing, deleted or not, because the
                            // query does not filter on deleted, so saving over a soft-deleted row
                            // updates it rather than inserting a new one.
                            if (dt != null && dt.Rows.Count > 0) {
                                SaveResult = true;
                            }
                        }
                    }
                    conn.Close();
                }
            }

            if (SaveResult) {
                UpdateSaved(AddRevision);
            } else {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// Writes every column except the key, matched by ID, then raises an Update event with
        /// FieldID and the row ID.
        /// </summary>
        private void UpdateSaved(bool AddRevision) {
            if (AddRevision) {
                // NewRevision runs before the write and outside the database lock.
                NewRevision();
            }
            lock (typeof(DatabaseLocker)) {
                string query = @"UPDATE cropplantingsummaryimages SET cropplantingid=@cropplantingid,fieldid=@fieldid,summaryimagetype=@summaryimagetype,summaryimagename=@summaryimagename,sourcedatahash=@sourcedatahash,sourcedatahashmethod=@sourcedatahashmethod,summaryimagefilereferenceid=@summaryimagefilereferenceid,imagedateticks=@imagedateticks,showOnReport=@showOnReport,deleted=@deleted,description=@description  WHERE cropplantingsummaryimageid=@cropplantingsummaryimageid;";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString)) {
                    conn.Open();
                    using (var command = new System.Data.SQLite.SQLiteCommand(query, conn)) {
                        command.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        command.Parameters.AddWithValue("@fieldid", FieldID);
                        command.Parameters.AddWithValue("@summaryimagetype", SummaryImageType);
                        command.Parameters.AddWithValue("@summaryimagename", SummaryImageName);
                        command.Parameters.AddWithValue("@sourcedatahash", SourceDataHash);
                        command.Parameters.AddWithValue("@sourcedatahashmethod", SourceDataHashMethod);
                        command.Parameters.AddWithValue("@summaryimagefilereferenceid", SummaryImageFileReferenceID);
                        command.Parameters.AddWithValue("@imagedateticks", ImageDateTicks);
                        long long_ShowOnReport = ShowOnReport ? 1 : 0;
                        command.Parameters.AddWithValue("@showOnReport", long_ShowOnReport);
                        long long_Deleted = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", long_Deleted);
                        command.Parameters.AddWithValue("@description", Description);
                        command.Parameters.AddWithValue("@cropplantingsummaryimageid", CropPlantingSummaryImageID);
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                // Events are optional: without a CREventSource the write still happens, and
                // nothing is raised.
                if (DBInfo.CREventSource != null) {
                    DBInfo.CREventSource.CropPlantingSummaryImage_Changed(FieldID, CropPlantingSummaryImageID, CREventTypeVerb.Update);
                }

            }


        }

        /// <summary>
        /// Inserts all twelve columns including the key, then raises a Create event; deleted is
        /// written from the current Deleted flag.
        /// </summary>
        private void InsertNew(bool AddRevision) {
            if (AddRevision) {
                NewRevision();
            }
            var ntm = DateTime.Now.ToUniversalTime();

            lock (typeof(DatabaseLocker)) {
                // This column list and its parameter names must stay in step with UpdateSaved,
                // LoadFromDataRow and the query in CropPlantingSummaryImage_FastUpdate whenever a
                // column is added or renamed.
                string query = @"INSERT INTO cropplantingsummaryimages (cropplantingsummaryimageid,deleted,cropplantingid,fieldid,summaryimagetype,summaryimagename,sourcedatahash,sourcedatahashmethod,summaryimagefilereferenceid,imagedateticks,showOnReport,description) VALUES (@cropplantingsummaryimageid,@deleted,@cropplantingid,@fieldid,@summaryimagetype,@summaryimagename,@sourcedatahash,@sourcedatahashmethod,@summaryimagefilereferenceid,@imagedateticks,@showOnReport,@description);";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString)) {
                    conn.Open();
                    using (var command = new System.Data.SQLite.SQLiteCommand(query, conn)) {
                        command.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        command.Parameters.AddWithValue("@fieldid", FieldID);
                        command.Parameters.AddWithValue("@summaryimagetype", SummaryImageType);
                        command.Parameters.AddWithValue("@summaryimagename", SummaryImageName);
                        command.Parameters.AddWithValue("@sourcedatahash", SourceDataHash);
                        command.Parameters.AddWithValue("@sourcedatahashmethod", SourceDataHashMethod);
                        command.Parameters.AddWithValue("@summaryimagefilereferenceid", SummaryImageFileReferenceID);
                        command.Parameters.AddWithValue("@imagedateticks", ImageDateTicks);
                        long long_ShowOnReport = ShowOnReport ? 1 : 0;
                        command.Parameters.AddWithValue("@showOnReport", long_ShowOnReport);
                        long long_Deleted = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", long_Deleted);
                        command.Parameters.AddWithValue("@description", Description);
                        command.Parameters.AddWithValue("@cropplantingsummaryimageid", CropPlantingSummaryImageID);
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null) {
                    DBInfo.CREventSource.CropPlantingSummaryImage_Changed(FieldID, CropPlantingSummaryImageID, CREventTypeVerb.Create);
                }
            }


        }

        /// <summary>
        /// Hides the base Delete and always asks for a deleted revision.
        /// </summary>
        new public void Delete() {
            Delete(true);
        }

        /// <summary>
        /// Soft delete: sets deleted = 1 on the row instead of removing it, so a later Load still
        /// finds the row with Deleted true.
        /// </summary>
        public void Delete(bool AddRevision) {

            if (AddRevision) {
                NewDeletedRevision();
            }

            // Copied before the update because Clear empties FieldID and the ID, and the Destroy
            // event raised afterwards needs both values.
            var deletedfieldid = FieldID;
            var deletedcropplantingsummaryimageid = CropPlantingSummaryImageID;
            lock (typeof(DatabaseLocker)) {
                string query = @"Update cropplantingsummaryimages set deleted = 1 WHERE cropplantingsummaryimageid=@cropplantingsummaryimageid";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString)) {
                    using (var command = new System.Data.SQLite.SQLiteCommand(query, conn)) {
                        conn.Open();
                        command.Parameters.AddWithValue("@cropplantingsummaryimageid", CropPlantingSummaryImageID);
                        command.ExecuteNonQuery();
                        // After Clear the object no longer points at the row: a Save would insert
                        // a new row under a freshly generated Guid.
                        Clear();
                    }
                    conn.Close();
                }
            }

            if (DBInfo.CREventSource != null) {
                DBInfo.CREventSource.CropPlantingSummaryImage_Changed(deletedfieldid, deletedcropplantingsummaryimageid, CREventTypeVerb.Destroy);
            }
            // Set after Clear, which had reset it, so the in-memory object ends empty but flagged
            // Deleted.
            Deleted = true;
        }

        /// <summary>
        /// Returns false and changes nothing when the path does not exist; otherwise it stores a
        /// new file reference for the file and saves this row with a revision.
        /// </summary>
        public bool SetFilePathAndSave(string filePath) {
            System.IO.FileInfo fi1 = new System.IO.FileInfo(filePath);
            if (!fi1.Exists) {
                return false;
            }
            // Only the FileReferenceID of the returned reference is kept on this row.
            var fileReference = CropRecordsClientDB.FileReference_Manager.CreateFromBitmap2(DBInfo, filePath);

            SummaryImageFileReferenceID = fileReference.FileReferenceID;

            Save();
            return true;
        }
    }
}
