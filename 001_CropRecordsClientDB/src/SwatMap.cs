/*
 * Maps one row of the swatmaps SQLite table to an object. The two-argument constructor loads a row
 * by ID, Save writes the row back and Delete marks it deleted. Save first makes sure the object
 * has an ID, then checks whether that row exists, then runs either an UPDATE or an INSERT with the
 * same set of columns. Each database step opens its own connection inside a lock on the
 * DatabaseLocker type, so these steps run one at a time alongside any other code that locks the
 * same type object. The link properties turn the stored GUIDs into new Field, FarmContact,
 * CropPlanting and FileReference objects on every read. After each write or delete, a change event
 * goes to DBInfo.CREventSource when one is set.
 */
using CropRecordsPCL.Models;
using System;
using CropRecordsClientDB;

namespace CropRecordsClientDB
{
    public class SwatMap : BaseRow, ISwatMap
    {
        /// <summary>
        /// Gives the base row its identity from SwatMapID, which stays Guid.Empty until Load finds
        /// a row or SaveObject assigns an ID.
        /// </summary>
        public override Guid RowID()
        {
            return SwatMapID;
        }

        /// <summary>
        /// Each get builds a new Field from DBInfo and the current FieldID, so two reads never
        /// return the same instance. Assigning null is ignored and keeps the old FieldID.
        /// </summary>
        public Field Field
        {
            get
            {
                return new Field(DBInfo, FieldID);
            }
            set
            {
                if (value != null)
                {
                    FieldID = value.FieldID;
                }
            }
        }

        /// <summary>
        /// Interface-typed twin of Field, with the same new object per read and the same setter
        /// that ignores null.
        /// </summary>
        public IField IField
        {
            get
            {
                return new Field(DBInfo, FieldID);
            }
            set
            {
                if (value != null)
                {
                    FieldID = value.FieldID;
                }
            }
        }
        /// <summary>
        /// Read-only link; the ID itself is changed through FarmContactID.
        /// </summary>
        public FarmContact FarmContact
        {
            get
            {
                return new FarmContact(DBInfo, FarmContactID);
            }
        }

        public IFarmContact IFarmContact
        {
            get
            {
                return new FarmContact(DBInfo, FarmContactID);
            }
        }


        /// <summary>
        /// Works like Field: each read creates a CropPlanting from CropPlantingID, and null writes
        /// are ignored.
        /// </summary>
        public CropPlanting CropPlanting
        {
            get
            {
                return new CropPlanting(DBInfo, CropPlantingID);
            }
            set
            {
                if (value != null)
                {
                    CropPlantingID = value.CropPlantingID;
                }
            }
        }

        public ICropPlanting ICropPlanting
        {
            get
            {
                return new CropPlanting(DBInfo, CropPlantingID);
            }
            set
            {
                if (value != null)
                {
                    CropPlantingID = value.CropPlantingID;
                }
            }
        }

        /// <summary>
        /// The three file-reference slots work alike. Each read wraps FileReferenceID1, 2 or 3 in a
        /// new FileReference, and a null write leaves that ID unchanged.
        /// </summary>
        public IFileReference IFileReference1
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceID1);
            }
            set
            {
                if (value != null)
                {
                    FileReferenceID1 = value.FileReferenceID;
                }
            }
        }

        public IFileReference IFileReference2
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceID2);
            }
            set
            {
                if (value != null)
                {
                    FileReferenceID2 = value.FileReferenceID;
                }
            }
        }

        public IFileReference IFileReference3
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceID3);
            }
            set
            {
                if (value != null)
                {
                    FileReferenceID3 = value.FileReferenceID;
                }
            }
        }


        /// <summary>
        /// The defaults describe an unsaved map: empty IDs and text, not complete, and a creation
        /// time taken from the UTC tick count at construction.
        /// </summary>
        public Guid SwatMapID { get; set; } = Guid.Empty;
        public string Notes { get; set; } = "";
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid FarmContactID { get; set; } = Guid.Empty;
        /// <summary>
        /// Holds DateTime ticks (100 ns units) in UTC. A loaded row overwrites it, and both update
        /// and insert write the current value.
        /// </summary>
        public long DateCreatedTicks { get; set; } = DateTime.UtcNow.Ticks;
        public Guid FileReferenceID1 { get; set; } = Guid.Empty;
        public Guid FileReferenceID2 { get; set; } = Guid.Empty;
        public Guid FileReferenceID3 { get; set; } = Guid.Empty;
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public bool Complete { get; set; } = false;
        public string MapCaption1 { get; set; } = "";
        public string MapCaption2 { get; set; } = "";
        public string MapCaption3 { get; set; } = "";




        /// <summary>
        /// Creates an unsaved map; nothing touches the database until Save is called.
        /// </summary>
        public SwatMap(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the given row. If the ID is empty or no row matches, the object is left cleared
        /// like a new map and ExistsInDatabase is false.
        /// </summary>
        public SwatMap(DBInfo dbinfo, Guid swatmapID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(swatmapID);
        }

        // Initializes table and object names; use by both constructors to reduce code duplication
        private void init()
        {
            TableName = "swatmaps";
            ObjectName = "swatmap";
        }

        /// <summary>
        /// Returns true only when a row with that ID is found. On an empty ID or a miss,
        /// ClearObject resets every field, so no earlier values are left behind.
        /// </summary>
        private bool Load(Guid swatmapID)
        {
            bool rv = false;
            if (swatmapID != Guid.Empty)
            {

                // Locking on the DatabaseLocker type object makes this read wait for any other
                // code holding the same lock.
                lock (typeof(DatabaseLocker))
                {
                    var command = "SELECT * FROM swatmaps WHERE swatmapid=@swatmapid";
                    using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                    

                        using (var cmd = new System.Data.SQLite.SQLiteCommand(command, conn))
                        {
                            cmd.Parameters.AddWithValue("@swatmapid", swatmapID);


                            using (var SQLiteDataAdapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                            {

                                var dt = new System.Data.DataTable();
                                SQLiteDataAdapter.Fill(dt);

                                // Only the first matching row is read.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    var dr = dt.Rows[0];
                                    this.SwatMapID = swatmapID;
                                    // These columns are cast straight to Guid, so the adapter must
                                    // return them as Guid values; text would throw an
                                    // InvalidCastException.
                                    this.FieldID = (Guid)dr["fieldid"];
                                    this.FarmContactID = (Guid)dr["farmcontactid"];
                                    this.FileReferenceID1 = (Guid)dr["filereferenceid1"];
                                    this.FileReferenceID2 = (Guid)dr["filereferenceid2"];
                                    this.FileReferenceID3 = (Guid)dr["filereferenceid3"];
                                    this.CropPlantingID = (Guid)dr["cropplantingid"];
                                    
                                    this.Notes = dr["notes"].ToString();
                                    this.MapCaption1 = dr["mapcaption1"].ToString();
                                    this.MapCaption2 = dr["mapcaption2"].ToString();
                                    this.MapCaption3 = dr["mapcaption3"].ToString();
                                    this.DateCreatedTicks = (long) dr["datecreatedticks"];
                                    // Flags are stored as integers, and any non-zero value reads
                                    // as true. For example, 1 gives Complete = true and 0 gives
                                    // false.
                                    long iComplete = (long)dr["complete"];
                                    Complete = iComplete != 0;
                                    long iDeleted = (long)dr["deleted"];
                                    Deleted = iDeleted != 0;


                                    rv = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            if (!rv)
            {
                ClearObject();

            }
            return rv;
        }

        /// <summary>
        /// Resets every stored field to the constructor defaults, including a fresh creation tick
        /// count, and marks the object as not in the database.
        /// </summary>
        private void ClearObject()
        {
            SwatMapID = Guid.Empty;
            FieldID = Guid.Empty;
            FarmContactID = Guid.Empty;
            FileReferenceID1 = Guid.Empty;
            FileReferenceID2 = Guid.Empty;
            FileReferenceID3 = Guid.Empty;
            CropPlantingID = Guid.Empty;
            Notes = "";
            MapCaption1 = "";
            MapCaption2 = "";
            MapCaption3 = "";
            DateCreatedTicks = DateTime.UtcNow.Ticks;
            Complete = false;
            ExistsInDatabase = false;
            Deleted = false;
        }

        /// <summary>
        /// Normal save, which records a new revision before writing.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Saves without adding a revision; the sync factory calls this after building its own
        /// prior revision.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Gives the map a new GUID if it has none, looks that ID up, then calls UpdateSaved when
        /// the row exists or InsertNew when it does not. For example, a map built with
        /// SwatMap(dbinfo) and saved twice is inserted the first time and updated the second time,
        /// because the first save fixed its SwatMapID.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {

            // This must happen before the lookup so that the query and the later write use the
            // same ID.
            if (SwatMapID == Guid.Empty)
            {
                SwatMapID = Guid.NewGuid();
            }


            bool RowExists = false;
            lock (typeof(DatabaseLocker))
            {
                var command = "Select swatmapid From swatmaps WHERE swatmapid = @swatmapid";
                using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(command, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@swatmapid", SwatMapID);

                        using (var SQLiteDataAdapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                        {


                            var dt = new System.Data.DataTable();
                            SQLiteDataAdapter.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                RowExists = true;
                            }
                        }
                    }
                    conn.Close();
                }
            }



            // The lookup does not filter on deleted, so saving a soft-deleted map updates its row
            // instead of inserting a second one.
            if (RowExists)
            {
                UpdateSaved(AddRevision);
                return;
            }
            InsertNew(AddRevision);
        }

        /// <summary>
        /// Adds the revision first, then writes every column, including deleted, keyed by
        /// swatmapid, and raises an Update event carrying the map's FieldID.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                var command = "UPDATE swatmaps SET notes=@notes,mapcaption1=@mapcaption1,mapcaption2=@mapcaption2,mapcaption3=@mapcaption3,fieldid=@fieldid,farmcontactid=@farmcontactid," +
                                "filereferenceid1=@filereferenceid1,filereferenceid2=@filereferenceid2,filereferenceid3=@filereferenceid3,cropplantingid=@cropplantingid,datecreatedticks=@datecreatedticks,complete=@complete,deleted=@deleted  WHERE swatmapid=@swatmapid;";
                using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(command, conn))
                    {
                        cmd.Parameters.AddWithValue("@notes", Notes);
                        cmd.Parameters.AddWithValue("@mapcaption1", MapCaption1);
                        cmd.Parameters.AddWithValue("@mapcaption2", MapCaption2);
                        cmd.Parameters.AddWithValue("@mapcaption3", MapCaption3);
                        cmd.Parameters.AddWithValue("@fieldid", FieldID);
                        cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        cmd.Parameters.AddWithValue("@filereferenceid1", FileReferenceID1);
                        cmd.Parameters.AddWithValue("@filereferenceid2", FileReferenceID2);
                        cmd.Parameters.AddWithValue("@filereferenceid3", FileReferenceID3);
                        cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        cmd.Parameters.AddWithValue("@datecreatedticks", DateCreatedTicks);
                        cmd.Parameters.AddWithValue("@swatmapid", SwatMapID);
                        // Booleans are written as 1 or 0, which matches how Load reads them back.
                        long iComplete = Complete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@complete", iComplete);
                        long iDeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", iDeleted);
                        

                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.SwatMap_Changed(SwatMapID, FieldID, CREventTypeVerb.Update);
                }
                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Same columns and the same order of steps as UpdateSaved, but as an INSERT that raises a
        /// Create event.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                var command = "INSERT INTO swatmaps (swatmapid,fieldid,farmcontactid,filereferenceid1,filereferenceid2,filereferenceid3,cropplantingid,notes,mapcaption1,mapcaption2,mapcaption3,datecreatedticks,complete,deleted) " +
                        "VALUES (@swatmapid,@fieldid,@farmcontactid,@filereferenceid1,@filereferenceid2,@filereferenceid3,@cropplantingid,@notes,@mapcaption1,@mapcaption2,@mapcaption3,@datecreatedticks,@complete,@deleted);";
                using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(command, conn))
                    {
                        cmd.Parameters.AddWithValue("@notes", Notes);
                        cmd.Parameters.AddWithValue("@mapcaption1", MapCaption1);
                        cmd.Parameters.AddWithValue("@mapcaption2", MapCaption2);
                        cmd.Parameters.AddWithValue("@mapcaption3", MapCaption3);
                        cmd.Parameters.AddWithValue("@fieldid", FieldID);
                        cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        cmd.Parameters.AddWithValue("@filereferenceid1", FileReferenceID1);
                        cmd.Parameters.AddWithValue("@filereferenceid2", FileReferenceID2);
                        cmd.Parameters.AddWithValue("@filereferenceid3", FileReferenceID3);
                        cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        cmd.Parameters.AddWithValue("@datecreatedticks", DateCreatedTicks);
                        cmd.Parameters.AddWithValue("@swatmapid", SwatMapID);
                        long iComplete = Complete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@complete", iComplete);
                        long iDeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", iDeleted);
                        
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.SwatMap_Changed(SwatMapID, FieldID, CREventTypeVerb.Create);
                }
                ExistsInDatabase = true;
            }

        }


        /// <summary>
        /// Soft delete that also records a deleted revision.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Sets deleted = 1 on the row instead of removing it, clears this object, raises a Destroy
        /// event, and finally flags the object as Deleted.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            // save to pass to CREventSource later, because this gets set to Guid.Empty during object cleanup
            Guid EventRowID = SwatMapID;
            Guid EventFieldID = FieldID;
            lock (typeof(DatabaseLocker))
            {
                var command = "Update swatmaps set deleted = 1 WHERE swatmapid=@swatmapid";
                using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(command, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@swatmapid", SwatMapID);
                        

                        cmd.ExecuteNonQuery();
                        ClearObject();
                    }

                    conn.Close();
                }
            }
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.SwatMap_Changed(EventRowID, EventFieldID, CREventTypeVerb.Destroy);
            }
            // Set last because ClearObject above reset it to false; every other field stays
            // cleared.
            Deleted = true;
        }

    }
}
