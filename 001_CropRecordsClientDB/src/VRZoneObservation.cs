/*
 * Maps one row of the vrzoneobservations SQLite table to an object holding IDs for a crop
 * planting, field, farm contact, GPS location, work order and operation, five zone file references
 * plus a field file reference, a FileRefRot double for each of those six references, notes, a tick
 * timestamp and two flags. Load fills the properties from the row by key. SaveObject checks
 * whether that key exists and then runs either an UPDATE or an INSERT of every column, while
 * Delete only sets the deleted column. Each database step opens its own connection inside a lock
 * on typeof(DatabaseLocker). Writes and deletes report through DBInfo.CREventSource when one is
 * set.
 */
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
   /// <summary>
   /// Members used here but not declared, such as DBInfo, TableName, ObjectName, Deleted,
   /// ExistsInDatabase, TimingLogger, NewRevision and NewDeletedRevision, come from BaseRow.
   /// </summary>
   public class VRZoneObservation : BaseRow, IVRZoneObservation
    {
                /// <summary>
                /// Primary key of the row; Guid.Empty means none has been assigned yet, and
                /// SaveObject replaces it with a new Guid on the first save.
                /// </summary>
                public Guid VRZoneObservationID { get; set; } = System.Guid.Empty;
        public Guid CropPlantingID { get; set; } = System.Guid.Empty;
        /// <summary>
        /// Only CropPlantingID is stored: each get constructs a new CropPlanting from DBInfo and
        /// that ID, so two reads return two separate instances, and the setter copies just the ID
        /// and ignores null, keeping the previous ID.
        /// </summary>
        public CropPlanting CropPlanting
        {
            get
            {
                return new CropPlanting(DBInfo, CropPlantingID);
            }
            set
            {
                if(value != null)
                {
                    CropPlantingID = value.CropPlantingID;
                }
            }
        }
        /// <summary>
        /// Interface-typed twin of CropPlanting backed by the same CropPlantingID, so setting
        /// either property changes what both return.
        /// </summary>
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
        public Guid FieldID { get; set; } = System.Guid.Empty;
        /// <summary>
        /// Same ID-only pattern as CropPlanting: a new Field per read, and a null assignment leaves
        /// FieldID unchanged.
        /// </summary>
        public Field Field
        {
            get
            {
                return new Field(DBInfo, FieldID);
            }
            set
            {
                if(value != null)
                {
                    FieldID = value.FieldID;
                }
            }
        }
        /// <summary>
        /// Shares FieldID with the Field property above.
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
        public Guid FileReferenceIDZone1 { get; set; } = System.Guid.Empty;
        /// <summary>
        /// Zone 1 file reference, stored as FileReferenceIDZone1 only; the getter builds a
        /// FileReference even when the ID is Guid.Empty, and the setter copies
        /// value.FileReferenceID. Zones 2 to 5 and the field reference follow the same shape.
        /// </summary>
        public FileReference FileReferenceZone1
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceIDZone1);
            }
            set
            {
                FileReferenceIDZone1 = value.FileReferenceID;
            }
        }
        /// <summary>
        /// Interface view of the same zone 1 ID, so it and FileReferenceZone1 always agree.
        /// </summary>
        public IFileReference IFileReferenceZone1
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceIDZone1);
            }
            set
            {
                FileReferenceIDZone1 = value.FileReferenceID;
            }
        }
        /// <summary>
        /// Second zone slot, written to and read from the filereferenceidzone2 column.
        /// </summary>
        public Guid FileReferenceIDZone2 { get; set; } = System.Guid.Empty;
        public FileReference FileReferenceZone2
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceIDZone2);
            }
            set
            {
                FileReferenceIDZone2 = value.FileReferenceID;
            }
        }
        public IFileReference IFileReferenceZone2
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceIDZone2);
            }
            set
            {
                FileReferenceIDZone2 = value.FileReferenceID;
            }
        }
        /// <summary>
        /// Third zone slot, stored in filereferenceidzone3.
        /// </summary>
        public Guid FileReferenceIDZone3 { get; set; } = System.Guid.Empty;
        public FileReference FileReferenceZone3
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceIDZone3);
            }
            set
            {
                FileReferenceIDZone3 = value.FileReferenceID;
            }
        }
        public IFileReference IFileReferenceZone3
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceIDZone3);
            }
            set
            {
                FileReferenceIDZone3 = value.FileReferenceID;
            }
        }
        /// <summary>
        /// Fourth zone slot, stored in filereferenceidzone4.
        /// </summary>
        public Guid FileReferenceIDZone4 { get; set; } = System.Guid.Empty;
        public FileReference FileReferenceZone4
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceIDZone4);
            }
            set
            {
                FileReferenceIDZone4 = value.FileReferenceID;
            }
        }
        public IFileReference IFileReferenceZone4
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceIDZone4);
            }
            set
            {
                FileReferenceIDZone4 = value.FileReferenceID;
            }
        }
        /// <summary>
        /// Fifth and last zone slot; there is no sixth zone column in any of the SQL statements.
        /// </summary>
        public Guid FileReferenceIDZone5 { get; set; } = System.Guid.Empty;
        public FileReference FileReferenceZone5
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceIDZone5);
            }
            set
            {
                FileReferenceIDZone5 = value.FileReferenceID;
            }
        }
        public IFileReference IFileReferenceZone5
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceIDZone5);
            }
            set
            {
                FileReferenceIDZone5 = value.FileReferenceID;
            }
        }
        /// <summary>
        /// Load reads this with ToString, so a NULL notes column becomes an empty string rather
        /// than null.
        /// </summary>
        public string Notes { get; set; } = "";
        /// <summary>
        /// File reference for the field as a whole, separate from the five zones; its matching
        /// double is FileRefRotField.
        /// </summary>
        public Guid FileReferenceIDField { get; set; } = System.Guid.Empty;
        public FileReference FieldFileReference
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceIDField);
            }
            set
            {
                FileReferenceIDField = value.FileReferenceID;
            }
        }
        public IFileReference IFieldFileReference
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceIDField);
            }
            set
            {
                FileReferenceIDField = value.FileReferenceID;
            }
        }
        /// <summary>
        /// Stored as an ID only; the two wrapper properties below build a new FarmContact per read
        /// and ignore null assignments.
        /// </summary>
        public Guid FarmContactID { get; set; } = System.Guid.Empty;
        public FarmContact FarmContact
        {
            get
            {
                return new FarmContact(DBInfo, FarmContactID);
            }
            set
            {
                if(value != null)
                {
                    FarmContactID = value.FarmContactID;
                }
            }
        }
        public IFarmContact IFarmContact
        {
            get
            {
                return new FarmContact(DBInfo, FarmContactID);
            }
            set
            {
                if (value != null)
                {
                    FarmContactID = value.FarmContactID;
                }
            }
        }
        /// <summary>
        /// The initializer runs at construction, so a new object defaults to the UTC time it was
        /// created, in 100-nanosecond ticks; the value is saved as a 64-bit integer and read back
        /// with an Int64 cast.
        /// </summary>
        public long ObservationDateTicks { get; set; } = DateTime.UtcNow.Ticks;
        /// <summary>
        /// These IDs and FieldOperationID are only stored and loaded; no wrapper property builds an
        /// object from them.
        /// </summary>
        public Guid FieldWorkOrderID { get; set; } = System.Guid.Empty;
        public Guid FieldOperationID { get; set; } = System.Guid.Empty;
        public Guid GPSLocationID { get; set; } = System.Guid.Empty;
        /// <summary>
        /// Builds a new GPSLocation from GPSLocationID on each read; the setter copies
        /// value.GPSLocationID.
        /// </summary>
        public GPSLocation GPSLocation
        {
            get
            {
                return new GPSLocation(DBInfo, GPSLocationID);
            }
            set
            {
                GPSLocationID = value.GPSLocationID;
            }
        }

        /// <summary>
        /// Gives BaseRow-level callers the primary key without knowing this type's property name.
        /// </summary>
        public override Guid RowID()
        {
            return VRZoneObservationID;
        }
                /// <summary>
                /// Saved as integer 1 or 0; Load treats any nonzero value as true, so a stored 2
                /// also reads back as true.
                /// </summary>
                public bool Complete { get; set; }

        /// <summary>
        /// One double per zone reference plus FileRefRotField for the field reference, each default
        /// 0 and kept in the matching filerefrot column.
        /// </summary>
        public double FileRefRotZone1 { get; set; }

        public double FileRefRotZone2 { get; set; }

        public double FileRefRotZone3 { get; set; }

        public double FileRefRotZone4 { get; set; }

        public double FileRefRotZone5 { get; set; }

        public double FileRefRotField { get; set; }

        /// <summary>
        /// Builds an unsaved object with default values; nothing is read from the database, and
        /// Save later assigns the ID if it is still empty.
        /// </summary>
        public VRZoneObservation(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// init and DBInfo are set before Load because Load needs DBInfo.ConnectionString; when no
        /// row matches, the object is blank but keeps the requested ID.
        /// </summary>
        public VRZoneObservation(DBInfo dbinfo,Guid VRZoneObservationID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(VRZoneObservationID);
        }
        /// <summary>
        /// Sets the table and object names on BaseRow; both constructors call this first.
        /// </summary>
        private void init()
        {

            TableName = "vrzoneobservations"; ;
            ObjectName = "vrzoneobservation";
        }

        /// <summary>
        /// Re-reads the row under the current ID, discarding unsaved edits; with an empty ID it
        /// returns false and leaves the object cleared.
        /// </summary>
        public bool Reload()
        {
            return Load(this.VRZoneObservationID);
        }
        /// <summary>
        /// Returns true only when a row with this ID was found and copied into the properties;
        /// otherwise the object is reset, apart from the ID.
        /// </summary>
        public bool Load(Guid VRZoneObservationIDToLoad)
        {
            // The ID is set first so the object carries the requested key on both the success and
            // the failure path.
            this.VRZoneObservationID = VRZoneObservationIDToLoad;
            bool success = false;
            // An empty ID skips the query entirely, so success stays false and the reset below
            // runs.
            if (VRZoneObservationIDToLoad != System.Guid.Empty)
            {
                // Every database step in this class locks the same Type object, so none of them
                // interleave with each other or with other code that locks on it.
                lock(typeof(DatabaseLocker))
                {
                    string lSQL = "SELECT * FROM vrzoneobservations WHERE vrzoneobservationid=@vrzoneobservationid";
                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        {
                            connection.Open();
                            using (var command = new SQLiteCommand(lSQL, connection))
                            {
                                command.Parameters.AddWithValue("@vrzoneobservationid", VRZoneObservationIDToLoad);
                                using (var adapter = new SRSQLiteDataAdapter(command, this.TimingLogger))
                                {
                                    DataTable resultTable = new DataTable();
                                    adapter.Fill(resultTable);
                                    // Only the first row is used; a lookup by primary key returns
                                    // at most one.
                                    if (resultTable != null && resultTable.Rows.Count > 0)
                                    {
                                        DataRow lRow = resultTable.Rows[0];
                                        // Direct casts need non-null columns of the expected type:
                                        // a NULL arrives as DBNull and the cast throws, and the
                                        // exception leaves properties assigned before it with
                                        // their new values and skips the reset below.
                                        this.CropPlantingID = (Guid)lRow["cropplantingid"];
                                        this.FieldID = (Guid)lRow["fieldid"];
                                        this.FileReferenceIDZone1 = (Guid)lRow["filereferenceidzone1"];
                                        this.FileReferenceIDZone2 = (Guid)lRow["filereferenceidzone2"];
                                        this.FileReferenceIDZone3 = (Guid)lRow["filereferenceidzone3"];
                                        this.FileReferenceIDZone4 = (Guid)lRow["filereferenceidzone4"];
                                        this.FileReferenceIDZone5 = (Guid)lRow["filereferenceidzone5"];
                                        this.Notes = lRow["notes"].ToString();
                                        this.FileReferenceIDField = (Guid)lRow["filereferenceidfield"];
                                        this.FarmContactID = (Guid)lRow["farmcontactid"];
                                        this.ObservationDateTicks = (Int64)lRow["observationdateticks"];
                                        this.FieldWorkOrderID = (Guid)lRow["fieldworkorderid"];
                                        this.FieldOperationID = (Guid)lRow["fieldoperationid"];
                                        this.GPSLocationID = (Guid)lRow["gpslocationid"];
                                        // The flags are stored as integers; for example 1 gives
                                        // true and 0 gives false.
                                        Int64 lComplete = (Int64)lRow["complete"];
                                        this.Complete = lComplete != 0;
                                        Int64 lDeleted = (Int64)lRow["deleted"];
                                        // The query does not filter on deleted, so a soft-deleted
                                        // row still loads, with Deleted set to true.
                                        this.Deleted = lDeleted != 0;
                                        FileRefRotZone1 = (double)lRow["filerefrotzone1"];
                                        FileRefRotZone2 = (double)lRow["filerefrotzone2"];
                                        FileRefRotZone3 = (double)lRow["filerefrotzone3"];
                                        FileRefRotZone4 = (double)lRow["filerefrotzone4"];
                                        FileRefRotZone5 = (double)lRow["filerefrotzone5"];
                                        FileRefRotField = (double)lRow["filerefrotfield"];
                                        success = true;
                                        // Marks the object as backed by a row, as opposed to the
                                        // reset path, which sets this to false.
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }
            // On failure everything is reset and then the requested ID is restored. Example:
            // Load(g) with no row for g returns false and leaves a blank object with ID g, and a
            // later Save finds no row and inserts one under g.
            if (!success)
            {
                Clear();
                VRZoneObservationID = VRZoneObservationIDToLoad;
            }
            return success;
        }
        /// <summary>
        /// Restores the constructor defaults, except that ObservationDateTicks becomes the current
        /// time rather than zero, and ExistsInDatabase and Deleted both become false.
        /// </summary>
        private void Clear()
        {
            VRZoneObservationID = System.Guid.Empty;
            CropPlantingID = System.Guid.Empty;
            FieldID = System.Guid.Empty;
            FileReferenceIDZone1 = System.Guid.Empty;
            FileReferenceIDZone2 = System.Guid.Empty;
            FileReferenceIDZone3 = System.Guid.Empty;
            FileReferenceIDZone4 = System.Guid.Empty;
            FileReferenceIDZone5 = System.Guid.Empty;
            Notes = "";
            FileReferenceIDField = System.Guid.Empty;
            FarmContactID = System.Guid.Empty;
            ObservationDateTicks = DateTime.UtcNow.Ticks;
            FieldWorkOrderID = System.Guid.Empty;
            FieldOperationID = System.Guid.Empty;
            GPSLocationID = System.Guid.Empty;
            Complete = false;
            Deleted = false;
            ExistsInDatabase = false;
            FileRefRotZone1 = 0;
            FileRefRotZone2 = 0;
            FileRefRotZone3 = 0;
            FileRefRotZone4 = 0;
            FileRefRotZone5 = 0;
            FileRefRotField = 0;
        }
        /// <summary>
        /// Writes the row without calling NewRevision, whereas Save() adds a revision first.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Writes the row and records a new revision before the update or insert.
        /// </summary>
        public void Save() 
        {
            SaveObject(true);
        }

        /// <summary>
        /// Chooses between UPDATE and INSERT by querying for the current ID, so calling Save twice
        /// on a new object inserts once and then updates.
        /// </summary>
        private void SaveObject(bool AddRevision) 
        {
            // A new object gets its key here, before the existence check uses it.
            if(VRZoneObservationID == System.Guid.Empty)
            {
                VRZoneObservationID = System.Guid.NewGuid();
            }
            bool lExists = false;
            lock(typeof(DatabaseLocker))
            {
                // Selects only the key column, since the result is used just to test whether a row
                // exists.
                string lSQL = "Select vrzoneobservationid From vrzoneobservations WHERE vrzoneobservationid=@vrzoneobservationid";
                {
                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (var command = new SQLiteCommand(lSQL, connection))
                        {
                            connection.Open();
                            command.Parameters.AddWithValue("@vrzoneobservationid", VRZoneObservationID);
                            using (var adapter = new SRSQLiteDataAdapter(command, this.TimingLogger))
                            {
                                DataTable resultTable = new DataTable();
                                adapter.Fill(resultTable);
                                if (resultTable != null && resultTable.Rows.Count > 0)
                                {
                                    lExists = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }
            // The existence check and the write each take the lock separately, and the write
            // itself happens in UpdateSaved or InsertNew.
            if (lExists)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }
        /// <summary>
        /// Overwrites every column of the existing row with the current property values, so a
        /// property left at its default replaces whatever was stored.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            // The revision is recorded before the lock is taken and before the UPDATE runs.
            if (AddRevision)
                NewRevision();
            lock(typeof(DatabaseLocker))
            {
                // Parameters are matched by name, so the order of the AddWithValue calls below
                // does not need to follow the SET list.
                string lSQL = @"UPDATE vrzoneobservations SET cropplantingid=@cropplantingid,fieldid=@fieldid,filereferenceidzone1=@filereferenceidzone1,filereferenceidzone2=@filereferenceidzone2,filereferenceidzone3=@filereferenceidzone3,filereferenceidzone4=@filereferenceidzone4,filereferenceidzone5=@filereferenceidzone5,notes=@notes,filereferenceidfield=@filereferenceidfield,farmcontactid=@farmcontactid,observationdateticks=@observationdateticks,fieldworkorderid=@fieldworkorderid,fieldoperationid=@fieldoperationid,gpslocationid=@gpslocationid,complete=@complete,deleted=@deleted,filerefrotzone1=@filerefrotzone1,filerefrotzone2=@filerefrotzone2,filerefrotzone3=@filerefrotzone3,filerefrotzone4=@filerefrotzone4,filerefrotzone5=@filerefrotzone5,filerefrotfield=@filerefrotfield  WHERE vrzoneobservationid=@vrzoneobservationid;";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    {
                        connection.Open();
                        using (var command = new SQLiteCommand(lSQL, connection))
                        {
                            command.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                            command.Parameters.AddWithValue("@fieldid", FieldID);
                            command.Parameters.AddWithValue("@filereferenceidzone1", FileReferenceIDZone1);
                            command.Parameters.AddWithValue("@filereferenceidzone2", FileReferenceIDZone2);
                            command.Parameters.AddWithValue("@filereferenceidzone3", FileReferenceIDZone3);
                            command.Parameters.AddWithValue("@filereferenceidzone4", FileReferenceIDZone4);
                            command.Parameters.AddWithValue("@filereferenceidzone5", FileReferenceIDZone5);
                            command.Parameters.AddWithValue("@notes", Notes);
                            command.Parameters.AddWithValue("@filereferenceidfield", FileReferenceIDField);
                            command.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                            command.Parameters.AddWithValue("@observationdateticks", ObservationDateTicks);
                            command.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
                            command.Parameters.AddWithValue("@fieldoperationid", FieldOperationID);
                            command.Parameters.AddWithValue("@gpslocationid", GPSLocationID);
                            // The booleans are converted to the 1 or 0 integers that Load expects
                            // to read back.
                            Int64 lComplete = Complete ? 1 : 0;
                            command.Parameters.AddWithValue("@complete", lComplete);
                            Int64 lDeleted = Deleted ? 1 : 0;
                            command.Parameters.AddWithValue("@deleted", lDeleted);
                            command.Parameters.AddWithValue("@filerefrotzone1", FileRefRotZone1);
                            command.Parameters.AddWithValue("@filerefrotzone2", FileRefRotZone2);
                            command.Parameters.AddWithValue("@filerefrotzone3", FileRefRotZone3);
                            command.Parameters.AddWithValue("@filerefrotzone4", FileRefRotZone4);
                            command.Parameters.AddWithValue("@filerefrotzone5", FileRefRotZone5);
                            command.Parameters.AddWithValue("@filerefrotfield", FileRefRotField);
                            command.Parameters.AddWithValue("@vrzoneobservationid", VRZoneObservationID);
                            command.ExecuteNonQuery();
                        }
                    }
                    connection.Close();
                }
                // Set only after ExecuteNonQuery returns; the Update event is raised with FieldID
                // and the row ID while the lock is still held.
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.VRZoneObservation_Changed(FieldID, VRZoneObservationID, CREventTypeVerb.Update);
                }
            }
        }

        /// <summary>
        /// Inserts a new row with every column taken from the current properties; SaveObject has
        /// already made sure the ID is not empty.
        /// </summary>
        private void InsertNew(bool AddRevision) 
        {
            if (AddRevision)
                NewRevision();
            // This timestamp is not passed to the INSERT.
            DateTime currentDateTimeUniversal = System.DateTime.Now.ToUniversalTime();
            lock(typeof(DatabaseLocker))
            {
                // The deleted column is written from the Deleted property, so an object marked
                // deleted before its first save is inserted already flagged.
                string lSQL = @"INSERT INTO vrzoneobservations (vrzoneobservationid,deleted,cropplantingid,fieldid,filereferenceidzone1,filereferenceidzone2,filereferenceidzone3,filereferenceidzone4,filereferenceidzone5,notes,filereferenceidfield,farmcontactid,observationdateticks,fieldworkorderid,fieldoperationid,gpslocationid,complete,filerefrotzone1,filerefrotzone2,filerefrotzone3,filerefrotzone4,filerefrotzone5,filerefrotfield) VALUES (@vrzoneobservationid,@deleted,@cropplantingid,@fieldid,@filereferenceidzone1,@filereferenceidzone2,@filereferenceidzone3,@filereferenceidzone4,@filereferenceidzone5,@notes,@filereferenceidfield,@farmcontactid,@observationdateticks,@fieldworkorderid,@fieldoperationid,@gpslocationid,@complete,@filerefrotzone1,@filerefrotzone2,@filerefrotzone3,@filerefrotzone4,@filerefrotzone5,@filerefrotfield);";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    {
                        connection.Open();
                        using (var command = new SQLiteCommand(lSQL, connection))
                        {
                            command.Parameters.AddWithValue("@cropplantingid", this.CropPlantingID);
                            command.Parameters.AddWithValue("@fieldid", this.FieldID);
                            command.Parameters.AddWithValue("@filereferenceidzone1", this.FileReferenceIDZone1);
                            command.Parameters.AddWithValue("@filereferenceidzone2", this.FileReferenceIDZone2);
                            command.Parameters.AddWithValue("@filereferenceidzone3", this.FileReferenceIDZone3);
                            command.Parameters.AddWithValue("@filereferenceidzone4", this.FileReferenceIDZone4);
                            command.Parameters.AddWithValue("@filereferenceidzone5", this.FileReferenceIDZone5);
                            command.Parameters.AddWithValue("@notes", this.Notes);
                            command.Parameters.AddWithValue("@filereferenceidfield", this.FileReferenceIDField);
                            command.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
                            command.Parameters.AddWithValue("@observationdateticks", this.ObservationDateTicks);
                            command.Parameters.AddWithValue("@fieldworkorderid", this.FieldWorkOrderID);
                            command.Parameters.AddWithValue("@fieldoperationid", this.FieldOperationID);
                            command.Parameters.AddWithValue("@gpslocationid", this.GPSLocationID);
                            Int64 lComplete = Complete ? 1 : 0;
                            command.Parameters.AddWithValue("@complete", lComplete);
                            Int64 lDeleted = Deleted ? 1 : 0;
                            command.Parameters.AddWithValue("@deleted", lDeleted);
                            command.Parameters.AddWithValue("@filerefrotzone1", FileRefRotZone1);
                            command.Parameters.AddWithValue("@filerefrotzone2", FileRefRotZone2);
                            command.Parameters.AddWithValue("@filerefrotzone3", FileRefRotZone3);
                            command.Parameters.AddWithValue("@filerefrotzone4", FileRefRotZone4);
                            command.Parameters.AddWithValue("@filerefrotzone5", FileRefRotZone5);
                            command.Parameters.AddWithValue("@filerefrotfield", FileRefRotField);
                            command.Parameters.AddWithValue("@vrzoneobservationid", VRZoneObservationID);
                            command.ExecuteNonQuery();
                        }
                    }
                    connection.Close();
                }
                // Same completion steps as UpdateSaved, but the event verb is Create.
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.VRZoneObservation_Changed(FieldID, VRZoneObservationID, CREventTypeVerb.Create);
                }
            }
        }
        /// <summary>
        /// Soft-deletes the row and records a deleted revision.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Marks the row as deleted instead of removing it, optionally recording a deleted revision
        /// first.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }
            // The IDs are copied because Clear below empties the properties before the change
            // event is raised.
            Guid lFieldID = FieldID;
            Guid lVRZoneObservationID = VRZoneObservationID;
            lock (typeof(DatabaseLocker))
            {
                // Only the deleted column changes, so the row can still be loaded afterwards, with
                // Deleted set to true.
                string lSQL = "Update vrzoneobservations set deleted = 1 WHERE vrzoneobservationid=@vrzoneobservationid";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var command = new SQLiteCommand(lSQL, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@vrzoneobservationid", VRZoneObservationID);
                        command.ExecuteNonQuery();
                        // Clear runs after the update, resetting the object to its defaults,
                        // including an empty ID and ExistsInDatabase false.
                        Clear();
                    }
                    connection.Close();
                }
            }
            // Unlike update and insert, the Destroy event is raised after the lock is released,
            // using the copied IDs.
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.VRZoneObservation_Changed(lFieldID, lVRZoneObservationID, CREventTypeVerb.Destroy);
            }
            // Set after Clear, which had reset it to false, so the object ends up blank, with an
            // empty ID and Deleted true.
            Deleted = true;
        }   

    }

}
