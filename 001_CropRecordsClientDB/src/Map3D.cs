/*
 * Reads, writes and soft-deletes one row of the SQLite table map3ds. Each row holds six
 * file-reference slots with captions and map types, two parallel sets of six legend file
 * references, and links to a field, a farm contact and a crop planting. The id-taking constructor
 * fills every property from the row; when the id is empty or has no row, ClearObject resets them
 * all instead. Save and Save(Revision) go through SaveObject, which gives the object a new Guid if
 * it has none, checks whether a row with that id exists, and then runs UpdateSaved or InsertNew,
 * while Delete only flags the row. Every database step opens its own connection inside the lock on
 * typeof(DatabaseLocker), and each write ends by notifying DBInfo.CREventSource, when one is set,
 * with the id, the field id and a Create, Update or Destroy verb.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// The navigation properties such as Field, FileReference1 or LegendFileReferenceb1 hold no
    /// object of their own. They only read or write the matching Guid property, so the Guid
    /// properties are the real state that Load, UpdateSaved and InsertNew move to and from the
    /// table.
    /// </summary>
    public class Map3D : BaseRow, IMap3D
    {
        /// <summary>
        /// Builds an unsaved object and runs no query. Every property keeps its initializer: empty
        /// Guids, empty strings, and DateCreatedTicks set to the current UTC ticks. Because Map3DID
        /// stays Guid.Empty, the first SaveObject assigns a fresh Guid and takes the insert path.
        /// </summary>
        public Map3D(DBInfo dbinfo)
        {
            // Both constructors call init first, so TableName and ObjectName are set before DBInfo
            // is assigned.
            init();
            DBInfo = dbinfo;
        }

        // method to call to immediately load
        public Map3D(DBInfo dbinfo, Guid Map3DID)
        {
            // Load needs DBInfo for its connection string, so DBInfo is assigned before Load runs.
            // The boolean Load returns is dropped here, so a caller tells a found row from a
            // missing one by ExistsInDatabase or by Map3DID having gone back to Guid.Empty.
            init();
            DBInfo = dbinfo;
            Load(Map3DID);
        }

        private void init()
        {
            // The table name here and the literal map3ds written into every query below are
            // separate strings, so renaming the table means changing both.
            TableName = "map3ds";
            ObjectName = "map3d";
        }



        /// <summary>
        /// Returns Guid.Empty for an object that has been neither loaded nor saved, because
        /// SaveObject is the only place a new id is generated.
        /// </summary>
        public override Guid RowID()
        {
            return Map3DID;
        }

        /// <summary>
        /// Returns true only when map3dID is non-empty and a row with that id exists. In every
        /// other case ClearObject runs, so a failed load leaves the object in the same blank state
        /// as a new one, with DateCreatedTicks reset to the current time.
        /// </summary>
        private bool Load(Guid map3dID)
        {
            var loaded = false;
            // An empty id skips the query entirely and falls through to ClearObject.
            if (map3dID != Guid.Empty)
            {
                // Every connection in this class is opened inside this same lock, so reads and
                // writes from different Map3D instances on different threads run one at a time
                // within the process.
                lock (typeof(DatabaseLocker))
                {
                    // SELECT * lets the row be read by column name, so the column order in the
                    // table does not matter. However, every name indexed below must exist, or the
                    // DataRow indexer throws ArgumentException.
                    var query = "SELECT * FROM map3ds WHERE map3did=@map3did";
                    using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (var command = new SQLiteCommand(query, conn))
                        {
                            // The id is bound as a named parameter rather than spliced into the
                            // SQL text.
                            command.Parameters.AddWithValue("@map3did", map3dID);
                            // The adapter is built from the command and the TimingLogger. Fill
                            // copies the result into an in-memory DataTable, and the properties
                            // are then read from that table rather than from a live reader.
                            using (var adapter = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                var dt = new DataTable();
                                adapter.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        // Only the first matching row is read; any further rows
                                        // with the same id would be ignored.
                                        var r = dt.Rows[0];
                                        // Map3DID is taken from the argument, not from the row,
                                        // and is set only once a row has been found.
                                        Map3DID = map3dID;
                                        // Guid columns are unboxed with a direct cast, so each of
                                        // these columns must hold a value the provider returns as
                                        // a Guid. A DBNull here would raise InvalidCastException.
                                        FieldID = (Guid)r["fieldid"];
                                        FarmContactID = (Guid)r["farmcontactid"];
                                        FileReferenceID1 = (Guid)r["filereferenceid1"];
                                        FileReferenceID2 = (Guid)r["filereferenceid2"];
                                        FileReferenceID3 = (Guid)r["filereferenceid3"];
                                        FileReferenceID4 = (Guid)r["filereferenceid4"];
                                        FileReferenceID5 = (Guid)r["filereferenceid5"];
                                        FileReferenceID6 = (Guid)r["filereferenceid6"];
                                        CropPlantingID = (Guid)r["cropplantingid"];
                                        // Text columns go through ToString, so a NULL column
                                        // (DBNull) becomes an empty string instead of throwing.
                                        Notes = r["notes"].ToString();
                                        MapCaption1 = r["mapcaption1"].ToString();
                                        MapCaption2 = r["mapcaption2"].ToString();
                                        MapCaption3 = r["mapcaption3"].ToString();
                                        MapCaption4 = r["mapcaption4"].ToString();
                                        MapCaption5 = r["mapcaption5"].ToString();
                                        MapCaption6 = r["mapcaption6"].ToString();
                                        MapType1 = r["maptype1"].ToString();
                                        MapType2 = r["maptype2"].ToString();
                                        MapType3 = r["maptype3"].ToString();
                                        MapType4 = r["maptype4"].ToString();
                                        MapType5 = r["maptype5"].ToString();
                                        MapType6 = r["maptype6"].ToString();
                                        // SQLite integer columns come back as long (Int64), which
                                        // is why the ticks and both flags are unboxed as long and
                                        // not as int or bool.
                                        DateCreatedTicks = (long)r["datecreatedticks"];
                                        // Flags are stored as integers, and any non-zero value
                                        // reads as true, matching the 1 or 0 that UpdateSaved and
                                        // InsertNew write. For example, a stored 1 gives Complete
                                        // = true and a stored 0 gives false.
                                        var complete = (long)r["complete"];
                                        Complete = complete != 0;
                                        var deleted = (long)r["deleted"];
                                        Deleted = deleted != 0;
                                        // Direction is parsed from text instead of cast, so a
                                        // stored integer or a numeric string both work. For
                                        // example, 90 becomes 90, while NULL (an empty string),
                                        // non-numeric text or a value outside the int range fails
                                        // TryParse and leaves 0.
                                        var dircry = 0;
                                        int.TryParse(r["direction"].ToString(), out dircry);
                                        Direction = dircry;
                                        // Two independent sets of six legend references are read,
                                        // the numbered set and the b-suffixed set. Each column is
                                        // mapped to the property with the same suffix.
                                        LegendFileReferenceID1 = (Guid)r["legendfilereferenceid1"];
                                        LegendFileReferenceID2 = (Guid)r["legendfilereferenceid2"];
                                        LegendFileReferenceID3 = (Guid)r["legendfilereferenceid3"];
                                        LegendFileReferenceID4 = (Guid)r["legendfilereferenceid4"];
                                        LegendFileReferenceID5 = (Guid)r["legendfilereferenceid5"];
                                        LegendFileReferenceID6 = (Guid)r["legendfilereferenceid6"];
                                        LegendFileReferenceIDb1 = (Guid)r["legendfilereferenceidb1"];
                                        LegendFileReferenceIDb2 = (Guid)r["legendfilereferenceidb2"];
                                        LegendFileReferenceIDb3 = (Guid)r["legendfilereferenceidb3"];
                                        LegendFileReferenceIDb4 = (Guid)r["legendfilereferenceidb4"];
                                        LegendFileReferenceIDb5 = (Guid)r["legendfilereferenceidb5"];
                                        LegendFileReferenceIDb6 = (Guid)r["legendfilereferenceidb6"];
                                        // loaded and ExistsInDatabase are set only after every
                                        // column has been read. If a cast above throws, neither is
                                        // set and the exception leaves Load before ClearObject is
                                        // reached.
                                        loaded = true;
                                        // ExistsInDatabase only reports that the object came from
                                        // a stored row; SaveObject does not read it and checks the
                                        // table itself.
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        // The explicit Close comes before the using block disposes the connection,
                        // and the connection is not reused.
                        conn.Close();
                    }
                }
            }

            // Load is private and called only from the id-taking constructor, so clearing here
            // resets an object no caller has touched yet.
            if (!loaded) { ClearObject(); }
            return loaded;
        }

        /// <summary>
        /// Resets every persisted property to its blank value and marks the object as not stored.
        /// Load uses it after a failed lookup, and Delete uses it after flagging the row.
        /// </summary>
        private void ClearObject()
        {
            Map3DID = Guid.Empty;
            FieldID = Guid.Empty;
            FarmContactID = Guid.Empty;
            FileReferenceID1 = Guid.Empty;
            FileReferenceID2 = Guid.Empty;
            FileReferenceID3 = Guid.Empty;
            FileReferenceID4 = Guid.Empty;
            FileReferenceID5 = Guid.Empty;
            FileReferenceID6 = Guid.Empty;
            CropPlantingID = Guid.Empty;
            Notes = "";
            MapCaption1 = "";
            MapCaption2 = "";
            MapCaption3 = "";
            MapCaption4 = "";
            MapCaption5 = "";
            MapCaption6 = "";
            MapType1 = "";
            MapType2 = "";
            MapType3 = "";
            MapType4 = "";
            MapType5 = "";
            MapType6 = "";
            // DateCreatedTicks is reset to the current UTC time rather than zero, matching the
            // property initializer. A cleared object that is later saved therefore records the
            // moment it was cleared.
            DateCreatedTicks = DateTime.UtcNow.Ticks;
            Complete = false;
            // Direction returns to 0, the same value Load gives for an unparsable stored
            // direction.
            Direction = 0;
            LegendFileReferenceID1 = Guid.Empty;
            LegendFileReferenceID2 = Guid.Empty;
            LegendFileReferenceID3 = Guid.Empty;
            LegendFileReferenceID4 = Guid.Empty;
            LegendFileReferenceID5 = Guid.Empty;
            LegendFileReferenceID6 = Guid.Empty;
            LegendFileReferenceIDb1 = Guid.Empty;
            LegendFileReferenceIDb2 = Guid.Empty;
            LegendFileReferenceIDb3 = Guid.Empty;
            LegendFileReferenceIDb4 = Guid.Empty;
            LegendFileReferenceIDb5 = Guid.Empty;
            LegendFileReferenceIDb6 = Guid.Empty;

            // ExistsInDatabase is cleared even when Delete calls this method, although the row
            // still exists there with deleted = 1.
            ExistsInDatabase = false;
            Deleted = false;
        }

        /// <summary>
        /// Each get builds a new Field from DBInfo and the current FieldID, so nothing is cached
        /// and a later change to FieldID shows on the next read. Assigning null is ignored and
        /// leaves FieldID as it was; to unlink the field, set FieldID to Guid.Empty directly.
        /// </summary>
        public Field Field
        {
            get => new Field(DBInfo, FieldID);
            set
            {
                if (value != null)
                {
                    FieldID = value.FieldID;
                }
            }
        }

        /// <summary>
        /// Interface-typed twin of Field that reads and writes the same FieldID, so the two always
        /// agree.
        /// </summary>
        public IField IField
        {
            get => new Field(DBInfo, FieldID);
            set
            {
                if (value != null)
                {
                    FieldID = value.FieldID;
                }
            }
        }

        /// <summary>
        /// Read-only, so the farm contact link can only be changed through FarmContactID. Each read
        /// creates a new FarmContact from the current id.
        /// </summary>
        public FarmContact FarmContact => new FarmContact(DBInfo, FarmContactID);
        public IFarmContact IFarmContact => new FarmContact(DBInfo, FarmContactID);

        /// <summary>
        /// The six FileReference properties share one pattern. The getter wraps FileReferenceIDn in
        /// a new FileReference, and the setter copies value.FileReferenceID into that slot,
        /// ignoring null, so a slot cannot be emptied through the property.
        /// </summary>
        public IFileReference FileReference1
        {
            get => new FileReference(DBInfo, FileReferenceID1);
            set
            {
                if (value != null)
                {
                    FileReferenceID1 = value.FileReferenceID;
                }
            }
        }

        public IFileReference FileReference2
        {
            get => new FileReference(DBInfo, FileReferenceID2);
            set
            {
                if (value != null)
                {
                    FileReferenceID2 = value.FileReferenceID;
                }
            }
        }

        public IFileReference FileReference3
        {
            get => new FileReference(DBInfo, FileReferenceID3);
            set
            {
                if (value != null)
                {
                    FileReferenceID3 = value.FileReferenceID;
                }
            }
        }

        public IFileReference FileReference4
        {
            get => new FileReference(DBInfo, FileReferenceID4);
            set
            {
                if (value != null)
                {
                    FileReferenceID4 = value.FileReferenceID;
                }
            }
        }

        public IFileReference FileReference5
        {
            get => new FileReference(DBInfo, FileReferenceID5);
            set
            {
                if (value != null)
                {
                    FileReferenceID5 = value.FileReferenceID;
                }
            }
        }

        public IFileReference FileReference6
        {
            get => new FileReference(DBInfo, FileReferenceID6);
            set
            {
                if (value != null)
                {
                    FileReferenceID6 = value.FileReferenceID;
                }
            }
        }

        /// <summary>
        /// CropPlanting and ICropPlanting share CropPlantingID, in the same way Field and IField
        /// share FieldID.
        /// </summary>
        public CropPlanting CropPlanting
        {
            get => new CropPlanting(DBInfo, CropPlantingID);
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
            get => new CropPlanting(DBInfo, CropPlantingID);
            set
            {
                if (value != null)
                {
                    CropPlantingID = value.CropPlantingID;
                }
            }
        }

        /// <summary>
        /// Guid.Empty marks an object without an id; SaveObject replaces it with a new Guid on the
        /// first save.
        /// </summary>
        public Guid Map3DID { get; set; } = Guid.Empty;
        public string Notes { get; set; } = "";
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid FarmContactID { get; set; } = Guid.Empty;
        /// <summary>
        /// Holds the ticks of DateTime.UtcNow at construction. A loaded row overwrites it with the
        /// stored value, and UpdateSaved writes that value back unchanged, so saving never moves
        /// the creation time.
        /// </summary>
        public long DateCreatedTicks { get; set; } = DateTime.UtcNow.Ticks;
        public Guid FileReferenceID1 { get; set; } = Guid.Empty;
        public Guid FileReferenceID2 { get; set; } = Guid.Empty;
        public Guid FileReferenceID3 { get; set; } = Guid.Empty;
        public Guid FileReferenceID4 { get; set; } = Guid.Empty;
        public Guid FileReferenceID5 { get; set; } = Guid.Empty;
        public Guid FileReferenceID6 { get; set; } = Guid.Empty;
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public string MapCaption1 { get; set; } = "";
        public string MapCaption2 { get; set; } = "";
        public string MapCaption3 { get; set; } = "";
        public string MapCaption4 { get; set; } = "";
        public string MapCaption5 { get; set; } = "";
        public string MapCaption6 { get; set; } = "";
        public string MapType1 { get; set; } = "";
        public string MapType2 { get; set; } = "";
        public string MapType3 { get; set; } = "";
        public string MapType4 { get; set; } = "";
        public string MapType5 { get; set; } = "";
        public string MapType6 { get; set; } = "";
        /// <summary>
        /// Complete and Deleted travel through the table as 0 or 1 integers, while Direction is
        /// read back by parsing the stored value as text.
        /// </summary>
        public bool Complete { get; set; }
        public int Direction { get; set; }
        /// <summary>
        /// The numbered legend set and the b set below are independent: each has its own six Guid
        /// columns and its own six wrapper properties.
        /// </summary>
        public Guid LegendFileReferenceID1 { get; set; } = Guid.Empty;
        public Guid LegendFileReferenceID2 { get; set; } = Guid.Empty;
        public Guid LegendFileReferenceID3 { get; set; } = Guid.Empty;
        public Guid LegendFileReferenceID4 { get; set; } = Guid.Empty;
        public Guid LegendFileReferenceID5 { get; set; } = Guid.Empty;
        public Guid LegendFileReferenceID6 { get; set; } = Guid.Empty;
        /// <summary>
        /// Same wrapper pattern as FileReference1: a new FileReference on each read, and null
        /// assignments ignored.
        /// </summary>
        public IFileReference LegendFileReference1
        {
            get => new FileReference(DBInfo, LegendFileReferenceID1);
            set
            {
                if (value != null)
                {
                    LegendFileReferenceID1 = value.FileReferenceID;
                }
            }
        }

        public IFileReference LegendFileReference2
        {
            get => new FileReference(DBInfo, LegendFileReferenceID2);
            set
            {
                if (value != null)
                {
                    LegendFileReferenceID2 = value.FileReferenceID;
                }
            }
        }

        public IFileReference LegendFileReference3
        {
            get => new FileReference(DBInfo, LegendFileReferenceID3);
            set
            {
                if (value != null)
                {
                    LegendFileReferenceID3 = value.FileReferenceID;
                }
            }
        }

        public IFileReference LegendFileReference4
        {
            get => new FileReference(DBInfo, LegendFileReferenceID4);
            set
            {
                if (value != null)
                {
                    LegendFileReferenceID4 = value.FileReferenceID;
                }
            }
        }

        public IFileReference LegendFileReference5
        {
            get => new FileReference(DBInfo, LegendFileReferenceID5);
            set
            {
                if (value != null)
                {
                    LegendFileReferenceID5 = value.FileReferenceID;
                }
            }
        }

        public IFileReference LegendFileReference6
        {
            get => new FileReference(DBInfo, LegendFileReferenceID6);
            set
            {
                if (value != null)
                {
                    LegendFileReferenceID6 = value.FileReferenceID;
                }
            }
        }

        /// <summary>
        /// Second legend set, stored in the legendfilereferenceidb1 to b6 columns.
        /// </summary>
        public Guid LegendFileReferenceIDb1 { get; set; } = Guid.Empty;
        public Guid LegendFileReferenceIDb2 { get; set; } = Guid.Empty;
        public Guid LegendFileReferenceIDb3 { get; set; } = Guid.Empty;
        public Guid LegendFileReferenceIDb4 { get; set; } = Guid.Empty;
        public Guid LegendFileReferenceIDb5 { get; set; } = Guid.Empty;
        public Guid LegendFileReferenceIDb6 { get; set; } = Guid.Empty;
        /// <summary>
        /// The b-suffixed wrappers read and write LegendFileReferenceIDb1 to b6, not the numbered
        /// legend ids above.
        /// </summary>
        public IFileReference LegendFileReferenceb1
        {
            get => new FileReference(DBInfo, LegendFileReferenceIDb1);
            set
            {
                if (value != null)
                {
                    LegendFileReferenceIDb1 = value.FileReferenceID;
                }
            }
        }

        public IFileReference LegendFileReferenceb2
        {
            get => new FileReference(DBInfo, LegendFileReferenceIDb2);
            set
            {
                if (value != null)
                {
                    LegendFileReferenceIDb2 = value.FileReferenceID;
                }
            }
        }

        public IFileReference LegendFileReferenceb3
        {
            get => new FileReference(DBInfo, LegendFileReferenceIDb3);
            set
            {
                if (value != null)
                {
                    LegendFileReferenceIDb3 = value.FileReferenceID;
                }
            }
        }

        public IFileReference LegendFileReferenceb4
        {
            get => new FileReference(DBInfo, LegendFileReferenceIDb4);
            set
            {
                if (value != null)
                {
                    LegendFileReferenceIDb4 = value.FileReferenceID;
                }
            }
        }

        public IFileReference LegendFileReferenceb5
        {
            get => new FileReference(DBInfo, LegendFileReferenceIDb5);
            set
            {
                if (value != null)
                {
                    LegendFileReferenceIDb5 = value.FileReferenceID;
                }
            }
        }

        public IFileReference LegendFileReferenceb6
        {
            get => new FileReference(DBInfo, LegendFileReferenceIDb6);
            set
            {
                if (value != null)
                {
                    LegendFileReferenceIDb6 = value.FileReferenceID;
                }
            }
        }

        /// <summary>
        /// Passes true, so NewRevision runs before the row is inserted or updated.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Goes through SaveObject(false), so UpdateSaved and InsertNew write the row without
        /// calling NewRevision.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        //To only be called by Save() and Save(rev)
        public void SaveObject(bool AddRevision)
        {
            // The id is assigned before the existence check. A new object's check then finds no
            // row and takes the insert path, and the id is already set when InsertNew binds
            // @map3did.
            if (Map3DID == Guid.Empty)
            {
                Map3DID = Guid.NewGuid();
            }

            // exists is true whenever a row with this id is present, whether or not that row is
            // flagged deleted. A soft-deleted row is therefore updated, and its deleted column
            // takes the current Deleted value.
            var exists = false;

            lock (typeof(DatabaseLocker))
            {
                // Only the key column is selected, because the check needs a row count, not
                // values.
                var query = "Select map3did From map3ds WHERE map3did = @map3did";
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var command = new SQLiteCommand(query, conn))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@map3did", Map3DID);
                        using (var adapter = new SRSQLiteDataAdapter(command, TimingLogger))
                        {
                            var dt = new DataTable();
                            adapter.Fill(dt);
                            if (dt != null)
                            {
                                if (dt.Rows.Count > 0)
                                {
                                    exists = true;
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            if (exists)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// Rewrites every column of the existing row from the current properties, including
        /// datecreatedticks and deleted. A Save on a loaded object whose Deleted is false therefore
        /// makes a soft-deleted row visible again.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            // NewRevision runs before the write and outside the database lock.
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // The SET list names every column that Load reads except map3did, which stays in
                // the WHERE clause. A new column has to be added here, in InsertNew, in Load and
                // in ClearObject together.
                var query =
                    "UPDATE map3ds SET notes=@notes,mapcaption1=@mapcaption1,mapcaption2=@mapcaption2,mapcaption3=@mapcaption3,mapcaption4=@mapcaption4,mapcaption5=@mapcaption5,mapcaption6=@mapcaption6,maptype1=@maptype1,maptype2=@maptype2,maptype3=@maptype3,maptype4=@maptype4,maptype5=@maptype5,maptype6=@maptype6," +
                    "fieldid=@fieldid,farmcontactid=@farmcontactid,filereferenceid1=@filereferenceid1,filereferenceid2=@filereferenceid2,filereferenceid3=@filereferenceid3,filereferenceid4=@filereferenceid4,filereferenceid5=@filereferenceid5,filereferenceid6=@filereferenceid6,cropplantingid=@cropplantingid,datecreatedticks=@datecreatedticks,complete=@complete,direction=@direction,"+
                    "legendfilereferenceid1=@legendfilereferenceid1,legendfilereferenceid2=@legendfilereferenceid2,legendfilereferenceid3=@legendfilereferenceid3,legendfilereferenceid4=@legendfilereferenceid4,legendfilereferenceid5=@legendfilereferenceid5,legendfilereferenceid6=@legendfilereferenceid6,"+
                    "legendfilereferenceidb1=@legendfilereferenceidb1,legendfilereferenceidb2=@legendfilereferenceidb2,legendfilereferenceidb3=@legendfilereferenceidb3,legendfilereferenceidb4=@legendfilereferenceidb4,legendfilereferenceidb5=@legendfilereferenceidb5,legendfilereferenceidb6=@legendfilereferenceidb6,deleted=@deleted " +
                    "WHERE map3did=@map3did;";
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var command = new SQLiteCommand(query, conn))
                    {
                        command.Parameters.AddWithValue("@notes", Notes);
                        command.Parameters.AddWithValue("@mapcaption1", MapCaption1);
                        command.Parameters.AddWithValue("@mapcaption2", MapCaption2);
                        command.Parameters.AddWithValue("@mapcaption3", MapCaption3);
                        command.Parameters.AddWithValue("@mapcaption4", MapCaption4);
                        command.Parameters.AddWithValue("@mapcaption5", MapCaption5);
                        command.Parameters.AddWithValue("@mapcaption6", MapCaption6);
                        command.Parameters.AddWithValue("@maptype1", MapType1);
                        command.Parameters.AddWithValue("@maptype2", MapType2);
                        command.Parameters.AddWithValue("@maptype3", MapType3);
                        command.Parameters.AddWithValue("@maptype4", MapType4);
                        command.Parameters.AddWithValue("@maptype5", MapType5);
                        command.Parameters.AddWithValue("@maptype6", MapType6);
                        command.Parameters.AddWithValue("@fieldid", FieldID);
                        command.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        command.Parameters.AddWithValue("@filereferenceid1", FileReferenceID1);
                        command.Parameters.AddWithValue("@filereferenceid2", FileReferenceID2);
                        command.Parameters.AddWithValue("@filereferenceid3", FileReferenceID3);
                        command.Parameters.AddWithValue("@filereferenceid4", FileReferenceID4);
                        command.Parameters.AddWithValue("@filereferenceid5", FileReferenceID5);
                        command.Parameters.AddWithValue("@filereferenceid6", FileReferenceID6);
                        command.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        command.Parameters.AddWithValue("@datecreatedticks", DateCreatedTicks);
                        // Booleans are sent as 1 or 0 so that Load's non-zero test reads them back
                        // unchanged.
                        var comp = Complete ? 1 : 0;
                        command.Parameters.AddWithValue("@complete", comp);
                        command.Parameters.AddWithValue("@direction", Direction);
                        command.Parameters.AddWithValue("@legendfilereferenceid1", LegendFileReferenceID1);
                        command.Parameters.AddWithValue("@legendfilereferenceid2", LegendFileReferenceID2);
                        command.Parameters.AddWithValue("@legendfilereferenceid3", LegendFileReferenceID3);
                        command.Parameters.AddWithValue("@legendfilereferenceid4", LegendFileReferenceID4);
                        command.Parameters.AddWithValue("@legendfilereferenceid5", LegendFileReferenceID5);
                        command.Parameters.AddWithValue("@legendfilereferenceid6", LegendFileReferenceID6);
                        command.Parameters.AddWithValue("@legendfilereferenceidb1", LegendFileReferenceIDb1);
                        command.Parameters.AddWithValue("@legendfilereferenceidb2", LegendFileReferenceIDb2);
                        command.Parameters.AddWithValue("@legendfilereferenceidb3", LegendFileReferenceIDb3);
                        command.Parameters.AddWithValue("@legendfilereferenceidb4", LegendFileReferenceIDb4);
                        command.Parameters.AddWithValue("@legendfilereferenceidb5", LegendFileReferenceIDb5);
                        command.Parameters.AddWithValue("@legendfilereferenceidb6", LegendFileReferenceIDb6);
                        // Deleted is written back on every update, so the flag keeps whatever
                        // value the object carries at save time.
                        var delete = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", delete);
                        command.Parameters.AddWithValue("@map3did", Map3DID);
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                // ExistsInDatabase is set while still inside the lock, and only after the
                // statement has run without throwing.
                ExistsInDatabase = true;
            }
            // The null-conditional call skips notification when DBInfo has no event source.
            // Handlers receive the row id and FieldID with the Update verb.
            DBInfo.CREventSource?.Map3D_Changed(Map3DID, FieldID, CREventTypeVerb.Update);
        }

        /// <summary>
        /// Inserts all columns in one statement. NewRevision, when requested, runs first as in
        /// UpdateSaved, and the event verb is Create instead of Update.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // The column list and the VALUES list must stay in the same order and length.
                // Parameters are bound by name, so the order of the AddWithValue calls below does
                // not matter; here @map3did is bound in the middle of the list.
                var query =
                    "INSERT INTO map3ds " +
                    "(map3did,fieldid,farmcontactid,filereferenceid1,filereferenceid2,filereferenceid3,filereferenceid4,filereferenceid5,filereferenceid6,cropplantingid,notes,mapcaption1,mapcaption2,mapcaption3,mapcaption4,mapcaption5,mapcaption6,maptype1,maptype2,maptype3,maptype4,maptype5,maptype6,datecreatedticks,complete,direction,legendfilereferenceid1,legendfilereferenceid2,legendfilereferenceid3,legendfilereferenceid4,legendfilereferenceid5,legendfilereferenceid6,legendfilereferenceidb1,legendfilereferenceidb2,legendfilereferenceidb3,legendfilereferenceidb4,legendfilereferenceidb5,legendfilereferenceidb6,deleted) " +
                    "VALUES " +
                    "(@map3did, @fieldid, @farmcontactid, @filereferenceid1, @filereferenceid2, @filereferenceid3, @filereferenceid4, @filereferenceid5, @filereferenceid6,@cropplantingid,@notes,@mapcaption1,@mapcaption2,@mapcaption3,@mapcaption4,@mapcaption5,@mapcaption6,@maptype1,@maptype2,@maptype3,@maptype4,@maptype5,@maptype6,@datecreatedticks,@complete,@direction,@legendfilereferenceid1,@legendfilereferenceid2,@legendfilereferenceid3,@legendfilereferenceid4,@legendfilereferenceid5,@legendfilereferenceid6,@legendfilereferenceidb1,@legendfilereferenceidb2,@legendfilereferenceidb3,@legendfilereferenceidb4,@legendfilereferenceidb5,@legendfilereferenceidb6,@deleted);";
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var command = new SQLiteCommand(query, conn))
                    {
                        command.Parameters.AddWithValue("@notes", Notes);
                        command.Parameters.AddWithValue("@mapcaption1", MapCaption1);
                        command.Parameters.AddWithValue("@mapcaption2", MapCaption2);
                        command.Parameters.AddWithValue("@mapcaption3", MapCaption3);
                        command.Parameters.AddWithValue("@mapcaption4", MapCaption4);
                        command.Parameters.AddWithValue("@mapcaption5", MapCaption5);
                        command.Parameters.AddWithValue("@mapcaption6", MapCaption6);
                        command.Parameters.AddWithValue("@maptype1", MapType1);
                        command.Parameters.AddWithValue("@maptype2", MapType2);
                        command.Parameters.AddWithValue("@maptype3", MapType3);
                        command.Parameters.AddWithValue("@maptype4", MapType4);
                        command.Parameters.AddWithValue("@maptype5", MapType5);
                        command.Parameters.AddWithValue("@maptype6", MapType6);
                        command.Parameters.AddWithValue("@fieldid", FieldID);
                        command.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        command.Parameters.AddWithValue("@filereferenceid1", FileReferenceID1);
                        command.Parameters.AddWithValue("@filereferenceid2", FileReferenceID2);
                        command.Parameters.AddWithValue("@filereferenceid3", FileReferenceID3);
                        command.Parameters.AddWithValue("@filereferenceid4", FileReferenceID4);
                        command.Parameters.AddWithValue("@filereferenceid5", FileReferenceID5);
                        command.Parameters.AddWithValue("@filereferenceid6", FileReferenceID6);
                        command.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        command.Parameters.AddWithValue("@datecreatedticks", DateCreatedTicks);
                        command.Parameters.AddWithValue("@map3did", Map3DID);
                        var comp = Complete ? 1 : 0;
                        command.Parameters.AddWithValue("@complete", comp);
                        command.Parameters.AddWithValue("@direction", Direction);
                        command.Parameters.AddWithValue("@legendfilereferenceid1", LegendFileReferenceID1);
                        command.Parameters.AddWithValue("@legendfilereferenceid2", LegendFileReferenceID2);
                        command.Parameters.AddWithValue("@legendfilereferenceid3", LegendFileReferenceID3);
                        command.Parameters.AddWithValue("@legendfilereferenceid4", LegendFileReferenceID4);
                        command.Parameters.AddWithValue("@legendfilereferenceid5", LegendFileReferenceID5);
                        command.Parameters.AddWithValue("@legendfilereferenceid6", LegendFileReferenceID6);
                        command.Parameters.AddWithValue("@legendfilereferenceidb1", LegendFileReferenceIDb1);
                        command.Parameters.AddWithValue("@legendfilereferenceidb2", LegendFileReferenceIDb2);
                        command.Parameters.AddWithValue("@legendfilereferenceidb3", LegendFileReferenceIDb3);
                        command.Parameters.AddWithValue("@legendfilereferenceidb4", LegendFileReferenceIDb4);
                        command.Parameters.AddWithValue("@legendfilereferenceidb5", LegendFileReferenceIDb5);
                        command.Parameters.AddWithValue("@legendfilereferenceidb6", LegendFileReferenceIDb6);
                        var delete = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", delete);
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                // Set inside the lock, right after a successful insert, as in UpdateSaved.
                ExistsInDatabase = true;
            }
            // Map3DID is the id SaveObject generated if the object had none, so listeners learn
            // the new row's key.
            DBInfo.CREventSource?.Map3D_Changed(Map3DID, FieldID, CREventTypeVerb.Create);
        }

        /// <summary>
        /// Passes true, so a deleted revision is recorded before the row is flagged.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// A soft delete: the row stays in map3ds with deleted = 1, so Load can still read it and
        /// SaveObject still finds it.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            // The ids are copied before ClearObject empties them, because the Destroy event below
            // must carry the row's real id and field id.
            var objectid = Map3DID;
            var fieldid = FieldID;

            lock (typeof(DatabaseLocker))
            {
                // Only the deleted column changes; every other stored value is left as it was.
                var query = "Update map3ds set deleted = 1 WHERE map3did=@map3did";
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var command = new SQLiteCommand(query, conn))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@map3did", Map3DID);
                        command.ExecuteNonQuery();
                        // Clearing happens after the UPDATE has run, so if ExecuteNonQuery throws,
                        // the object keeps its values.
                        ClearObject();
                    }
                    conn.Close();
                }
            }

            // Deleted is set after ClearObject, which had reset it to false, so the blank object
            // still reports itself as deleted. Its Map3DID is now Guid.Empty, so a later Save
            // would generate a new id and insert a new row with deleted = 1.
            Deleted = true;
            // The event uses the id copies taken before clearing, and it is raised after the lock
            // is released.
            DBInfo.CREventSource?.Map3D_Changed(objectid, fieldid, CREventTypeVerb.Destroy);
        }
    }
}
