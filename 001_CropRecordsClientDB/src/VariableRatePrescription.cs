/*
 * Maps one row of the variablerateprescriptions SQLite table onto an object that can be loaded,
 * saved and soft-deleted. SaveObject first checks whether a row with the current ID exists, then
 * runs either an UPDATE or an INSERT. Load copies the row's columns into the properties, and
 * ClearObject resets them when no row is found. Every database step runs under a lock on
 * typeof(DatabaseLocker) on a fresh connection. After each write an event goes through
 * DBInfo.CREventSource, when one is set. The navigation properties rebuild the linked records from
 * their stored IDs each time they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;
using CropRecordsPCL;
using System.Data;
using System.Data.SQLite;
using System.Web;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// DBInfo, TableName, ObjectName, Deleted, ExistsInDatabase, TimingLogger and the revision
    /// methods used below are inherited from BaseRow.
    /// </summary>
    public class VariableRatePrescription : BaseRow, IVariableRatePrescription, IVariableRatePrescriptionProperties
    {
        /// <summary>
        /// Starts as the UTC time the object was built; ClearObject resets it the same way, so an
        /// unloaded object always has a current date rather than DateTime.MinValue.
        /// </summary>
        private DateTime _PrescriptionDate = DateTime.UtcNow;

        public Guid MapFileReferenceID2 { get; set; } = Guid.Empty;
        public Guid LegendFileReferenceID1 { get; set; } = Guid.Empty;
        public Guid LegendFileReferenceID2 { get; set; } = Guid.Empty;
        /// <summary>
        /// Guid.Empty here means the record has never been given an ID; SaveObject assigns a new
        /// one before it touches the database.
        /// </summary>
        public Guid VariableRatePrescriptionID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public Guid FarmContactID { get; set; } = Guid.Empty;
        public Guid MapFileReferenceID { get; set; } = Guid.Empty;
        public Guid PrescriptionFileReferenceID { get; set; } = Guid.Empty;
        public string PrescriptionFileName { get; set; } = "";
        public string MachineControllerType { get; set; } = "";
        public string PrescriptionFormat { get; set; } = "";
        public string PrescriptionJSON { get; set; } = "";
        public string Notes { get; set; } = "";
        public string Description { get; set; } = "";
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        public string PrescriptionType { get; set; } = "";
        public string Map2Name { get; set; } = "";

        /// <summary>
        /// Builds an empty, unsaved prescription bound to the given database; nothing is read until
        /// Load is called.
        /// </summary>
        public VariableRatePrescription(DBInfo dbinfo)
            : base()
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// If the ID is Guid.Empty or no row matches, Load clears the object, so the caller gets an
        /// empty record with ExistsInDatabase false instead of an exception.
        /// </summary>
        public VariableRatePrescription(DBInfo dbinfo, Guid VariableRatePrescriptionID)
            : base()
        {
            init();
            this.DBInfo = dbinfo;
            Load(VariableRatePrescriptionID);
        }
        /// <summary>
        /// Each read builds a new Field from FieldID and loads it from the database, so callers
        /// that need it more than once should keep the result; assigning null leaves FieldID
        /// unchanged.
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
                    this.FieldID = value.FieldID;
                }
            }
        }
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
                    this.CropPlantingID = value.CropPlantingID;
                }
            }
        }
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
        /// <summary>
        /// Unlike the Field and CropPlanting setters, this one has no null check, so the assigned
        /// value must not be null.
        /// </summary>
        public FileReference MapFileReference1
        {
            get
            {
                return new FileReference(DBInfo, MapFileReferenceID);
            }
            set
            {
                this.MapFileReferenceID = value.FileReferenceID;
            }
        }
        public FileReference PrescriptionFileReference
        {
            get
            {
                return new FileReference(DBInfo, PrescriptionFileReferenceID);
            }
            set
            {
                this.PrescriptionFileReferenceID = value.FileReferenceID;
            }
        }
        public FieldWorkOrder FieldWorkOrder
        {
            get
            {
                return new FieldWorkOrder(DBInfo, FieldWorkOrderID);
            }
            set
            {
                if (value != null)
                {
                    FieldWorkOrderID = value.FieldWorkOrderID;
                }
            }
        }
        public FileReference MapFileReference2
        {
            get
            {
                return new FileReference(DBInfo, MapFileReferenceID2);
            }
            set
            {
                MapFileReferenceID2 = value.FileReferenceID;
            }
        }
        public FileReference LegendFileReference1
        {
            get
            {
                return new FileReference(DBInfo, LegendFileReferenceID1);
            }
            set
            {
                LegendFileReferenceID1 = value.FileReferenceID;
            }
        }
        public FileReference LegendFileReference2
        {
            get
            {
                return new FileReference(DBInfo, LegendFileReferenceID2);
            }
            set
            {
                LegendFileReferenceID2 = value.FileReferenceID;
            }
        }
        /// <summary>
        /// The interface properties mirror the concrete ones above and read and write the same ID
        /// fields, so a change made through either is seen by both.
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
                    this.FieldID = value.FieldID;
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
                    this.CropPlantingID = value.CropPlantingID;
                }
            }
        }
        public IFileReference IMapFileReference1
        {
            get
            {
                return new FileReference(DBInfo, MapFileReferenceID);
            }
            set
            {
                this.MapFileReferenceID = value.FileReferenceID;
            }
        }

        /// <summary>
        /// Load, UpdateSaved and InsertNew use the backing field directly; the value is stored as
        /// raw ticks.
        /// </summary>
        public DateTime PrescriptionDate
        {
            get { return _PrescriptionDate; }
            set { _PrescriptionDate = value; }
        }

        public IFileReference IMapFileReference2
        {
            get
            {
                return new FileReference(DBInfo, MapFileReferenceID2);
            }
            set
            {
                MapFileReferenceID2 = value.FileReferenceID;
            }
        }
        public IFileReference ILegendFileReference1
        {
            get
            {
                return new FileReference(DBInfo, LegendFileReferenceID1);
            }
            set
            {
                LegendFileReferenceID1 = value.FileReferenceID;
            }
        }
        public IFileReference ILegendFileReference2
        {
            get
            {
                return new FileReference(DBInfo, LegendFileReferenceID2);
            }
            set
            {
                LegendFileReferenceID2 = value.FileReferenceID;
            }
        }

        
        /// <summary>
        /// Saves with a new revision and passes Guid.Empty as the source screen on the update
        /// event.
        /// </summary>
        public void Save()
        {
            SaveObject(true, Guid.Empty);
        }
        /// <summary>
        /// Discards unsaved in-memory changes by re-reading the row; if the row is gone, the object
        /// is cleared and false is returned.
        /// </summary>
        public bool Reload()
        {
            return Load(this.VariableRatePrescriptionID);
        }
        /// <summary>
        /// Soft-deletes and records a deleted revision first.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Saved to the npkstotalscropyear column; Load reads it with TryParse, so a null or
        /// non-numeric value becomes 0.
        /// </summary>
        public int NPKSTotalsCropYear { get; set; }

        /// <summary>
        /// Both N-year helpers hand this instance to VariableRatePrescription_Manager and return
        /// its result unchanged.
        /// </summary>
        public int IGetMaxSoilTestNYear(List<ISoilTestFieldArea> soilTestFieldAreas)
        {
            return VariableRatePrescription_Manager.GetMaxSoilTestNYear(this, soilTestFieldAreas);
        }

        public List<int> IGetMostRecentThreeNYears(int maxNYear)
        {
            return VariableRatePrescription_Manager.GetMostRecentThreeNYears(this, maxNYear);
        }

        /// <summary>
        /// Returns the first test in list order that belongs to this prescription and has a
        /// top-soil sample depth according to SoilTestHelper; the result is null when none match,
        /// and a null list throws ArgumentNullException from LINQ.
        /// </summary>
        public ISoilTest ISoilTestForFieldArea(List<ISoilTest> allSoilTestsForFieldArea)
        {
            return allSoilTestsForFieldArea.FirstOrDefault(t => t.VariableRatePrescriptionID == this.VariableRatePrescriptionID && SoilTestHelper.IsTopSoilSampleDepth(t.SampleDepth) );
        }

        /// <summary>
        /// The prescription ID serves as this row's key.
        /// </summary>
        public override Guid RowID()
        {
            return VariableRatePrescriptionID;
        }

        /// <summary>
        /// Both constructors call this before DBInfo is set, so the table and object names are in
        /// place before any load.
        /// </summary>
        private void init()
        {
            TableName = "variablerateprescriptions";
            ObjectName = "variablerateprescription";
        }

        /// <summary>
        /// Writes the row without recording a new revision; on an existing row the update event
        /// carries Guid.Empty as its source screen.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false, Guid.Empty);  // (false = No new revision)
        }

        /// <summary>
        /// Records a revision and passes sourceScreen on to the update event, so listeners can tell
        /// which screen made the change.
        /// </summary>
        public void Save(Guid sourceScreen)
        {
            SaveObject(true, sourceScreen);
        }

        /// <summary>
        /// Picks UPDATE or INSERT by checking the table for the current ID. A new object with an
        /// empty ID gets a fresh Guid, the SELECT finds 0 rows and InsertNew raises a Create event.
        /// A loaded object finds its row and goes to UpdateSaved, which raises Update. The
        /// existence check and the write take the lock separately, so another thread can run
        /// between them.
        /// </summary>
        private void SaveObject(bool AddRevision, Guid sourceScreen)
        {
            // The ID must be set before the SELECT, because the same value is used both to look up
            // the row and as the key written by InsertNew.
            if (VariableRatePrescriptionID == Guid.Empty)
            {
                VariableRatePrescriptionID = Guid.NewGuid();
            }
            Boolean IsInsert = false;
            // Locking on the shared DatabaseLocker type stops any other locked step in the process
            // from running while this check is made.
            lock (typeof(DatabaseLocker))
            {
                string sql = "SELECT variablerateprescriptionid FROM variablerateprescriptions WHERE variablerateprescriptionid=@variablerateprescriptionid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@variablerateprescriptionid", VariableRatePrescriptionID);
                        using (SRSQLiteDataAdapter mDataAdapterCount = new SRSQLiteDataAdapter(command, TimingLogger))
                        {
                            DataTable dtCount = new DataTable();
                            mDataAdapterCount.Fill(dtCount);
                            if (dtCount != null)
                            {
                                if (dtCount.Rows.Count > 0)
                                {
                                    // Despite its name, the flag is set when the row already
                                    // exists, and a set flag leads to the UPDATE path below.
                                    IsInsert = true;
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }
            // The write runs outside the check's lock; UpdateSaved and InsertNew each take the
            // lock again.
            if (IsInsert)
            {
                UpdateSaved(AddRevision, sourceScreen);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }
        /// <summary>
        /// Returns true only when a row with the given ID is found and copied in; otherwise every
        /// property is reset by ClearObject and false is returned. A row flagged deleted still
        /// loads, with Deleted set to true.
        /// </summary>
        public Boolean Load(Guid VariableRatePrescriptionIDToLoad)
        {
            Boolean RetVal = false;

            // An empty ID skips the query and ends with the object cleared.
            if (VariableRatePrescriptionIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sqlHistory = "SELECT * FROM variablerateprescriptions WHERE variablerateprescriptionid=@variablerateprescriptionid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(sqlHistory, conn))
                        {
                            command.Parameters.AddWithValue("@variablerateprescriptionid", VariableRatePrescriptionIDToLoad);
                            using (SRSQLiteDataAdapter mDataAdapterCount = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dtCount = new DataTable();
                                mDataAdapterCount.Fill(dtCount);
                                if (dtCount != null)
                                {
                                    if (dtCount.Rows.Count > 0)
                                    {
                                        DataRow dr = dtCount.Rows[0];
                                        // The ID is set only once a row has been found, so a
                                        // failed load never leaves the requested ID on the object.
                                        VariableRatePrescriptionID = VariableRatePrescriptionIDToLoad;
                                        FieldID = (Guid)dr["fieldid"];
                                        CropPlantingID = (Guid)dr["cropplantingid"];
                                        FarmContactID = (Guid)dr["farmcontactid"];
                                        MapFileReferenceID = (Guid)dr["mapfilereferenceid"];
                                        PrescriptionFileReferenceID = (Guid)dr["prescriptionfilereferenceid"];
                                        PrescriptionFileName = dr["prescriptionfilename"].ToString();
                                        MachineControllerType = dr["machinecontrollertype"].ToString();
                                        PrescriptionFormat = dr["prescriptionformat"].ToString();
                                        PrescriptionJSON = dr["prescriptionjson"].ToString();
                                        Notes = dr["notes"].ToString();
                                        Description = dr["description"].ToString();
                                        // Ticks are read back as UTC without conversion, so a
                                        // value saved from a Local-kind DateTime comes back with
                                        // the same clock time but marked UTC.
                                        _PrescriptionDate = new DateTime((Int64)(dr["prescriptiondate"]), DateTimeKind.Utc);
                                        FieldWorkOrderID = (Guid)dr["fieldworkorderid"];
                                        PrescriptionType = dr["prescriptiontype"].ToString();
                                        MapFileReferenceID2 = (Guid)dr["mapfilereferenceid2"];
                                        Map2Name = dr["map2name"].ToString();
                                        LegendFileReferenceID1 = (Guid)dr["legendfilereferenceid1"];
                                        LegendFileReferenceID2 = (Guid)dr["legendfilereferenceid2"];

                                        Int32 NPKSCropYear = 0;
                                        // TryParse sets the out value to 0 when it fails, so a
                                        // null column (ToString gives "") ends up as 0.
                                        Int32.TryParse(dr["npkstotalscropyear"].ToString(), out NPKSCropYear);
                                        NPKSTotalsCropYear = NPKSCropYear;

                                        // Any nonzero value in the deleted column counts as
                                        // deleted.
                                        Int64 deleted = (Int64)(dr["deleted"]);
                                        if (deleted == 0)
                                        {
                                            Deleted = false;
                                        }
                                        else
                                        {
                                            Deleted = true;
                                        }
                                        RetVal = true;
                                        ExistsInDatabase = true;

                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            // Covers an empty ID and a missing row alike, so no field keeps data from an earlier
            // load.
            if (RetVal == false)
            {
                ClearObject();
            }
            return RetVal;
        }
        /// <summary>
        /// Overwrites every column of the existing row with the current property values, including
        /// the deleted flag.
        /// </summary>
        private void UpdateSaved(bool AddRevision, Guid sourceScreen)
        {
            // The revision is recorded before the write, so it is made even if the UPDATE then
            // fails.
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string sqlHistory = "UPDATE variablerateprescriptions SET cropplantingid=@cropplantingid,fieldid=@fieldid,farmcontactid=@farmcontactid,mapfilereferenceid=@mapfilereferenceid,prescriptionfilereferenceid=@prescriptionfilereferenceid,prescriptionfilename=@prescriptionfilename,machinecontrollertype=@machinecontrollertype,prescriptionformat=@prescriptionformat,prescriptionjson=@prescriptionjson,notes=@notes,description=@description,prescriptiondate=@prescriptiondate,fieldworkorderid=@fieldworkorderid,prescriptiontype=@prescriptiontype,mapfilereferenceid2=@mapfilereferenceid2,map2name=@map2name,legendfilereferenceid1=@legendfilereferenceid1,legendfilereferenceid2=@legendfilereferenceid2,npkstotalscropyear=@npkstotalscropyear,deleted=@deleted "
                    + " WHERE variablerateprescriptionid=@variablerateprescriptionid;";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SRSQLiteCommand command = new SRSQLiteCommand(sqlHistory, conn, TimingLogger))
                    {
                        command.Parameters.AddWithValue("@variablerateprescriptionid", VariableRatePrescriptionID);
                        command.Parameters.AddWithValue("@fieldid", FieldID);
                        command.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        command.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        command.Parameters.AddWithValue("@mapfilereferenceid", MapFileReferenceID);
                        command.Parameters.AddWithValue("@prescriptionfilereferenceid", PrescriptionFileReferenceID);
                        command.Parameters.AddWithValue("@prescriptionfilename", PrescriptionFileName);
                        command.Parameters.AddWithValue("@machinecontrollertype", MachineControllerType);
                        command.Parameters.AddWithValue("@prescriptionformat", PrescriptionFormat);
                        command.Parameters.AddWithValue("@prescriptionjson", PrescriptionJSON);
                        command.Parameters.AddWithValue("@notes", Notes);
                        command.Parameters.AddWithValue("@description", Description);
                        command.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);

                        // Only the Ticks count is stored, and the DateTimeKind is dropped; Load
                        // marks it UTC again.
                        command.Parameters.AddWithValue("@prescriptiondate", _PrescriptionDate.Ticks);
                        command.Parameters.AddWithValue("@prescriptiontype", PrescriptionType);
                        command.Parameters.AddWithValue("@mapfilereferenceid2", MapFileReferenceID2);
                        command.Parameters.AddWithValue("@map2name", Map2Name);
                        command.Parameters.AddWithValue("@legendfilereferenceid1", LegendFileReferenceID1);
                        command.Parameters.AddWithValue("@legendfilereferenceid2", LegendFileReferenceID2);
                        command.Parameters.AddWithValue("@npkstotalscropyear", NPKSTotalsCropYear);

                        // SQLite has no boolean type, so the flag is written as 1 or 0 to match
                        // how Load reads it.
                        long deleted = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deleted);
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                // The event is raised inside the lock, so listeners run before any other locked
                // database step can start.
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.VariableRatePrescription_Changed(VariableRatePrescriptionID, FieldID, CropPlantingID, FieldWorkOrderID, CREventTypeVerb.Update, sourceScreen);
                }
            }
        }

        /// <summary>
        /// Writes a new row with all columns; the column list and the UPDATE above must stay in
        /// step with the table's schema.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string sqlHistory = "INSERT INTO variablerateprescriptions (variablerateprescriptionid,fieldid,cropplantingid,farmcontactid,mapfilereferenceid,prescriptionfilereferenceid,prescriptionfilename,machinecontrollertype,prescriptionformat,prescriptionjson,notes,description,prescriptiondate,fieldworkorderid,prescriptiontype,mapfilereferenceid2,map2name,legendfilereferenceid1,legendfilereferenceid2,npkstotalscropyear,deleted) VALUES "
                    + "(@variablerateprescriptionid,@fieldid,@cropplantingid,@farmcontactid,@mapfilereferenceid,@prescriptionfilereferenceid,@prescriptionfilename,@machinecontrollertype,@prescriptionformat,@prescriptionjson,@notes,@description,@prescriptiondate,@fieldworkorderid,@prescriptiontype,@mapfilereferenceid2,@map2name,@legendfilereferenceid1,@legendfilereferenceid2,@npkstotalscropyear,@deleted);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SRSQLiteCommand command = new SRSQLiteCommand(sqlHistory, conn, TimingLogger))
                    {
                        command.Parameters.AddWithValue("@variablerateprescriptionid", VariableRatePrescriptionID);
                        command.Parameters.AddWithValue("@fieldid", FieldID);
                        command.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        command.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        command.Parameters.AddWithValue("@mapfilereferenceid", MapFileReferenceID);
                        command.Parameters.AddWithValue("@prescriptionfilereferenceid", PrescriptionFileReferenceID);
                        command.Parameters.AddWithValue("@prescriptionfilename", PrescriptionFileName);
                        command.Parameters.AddWithValue("@machinecontrollertype", MachineControllerType);
                        command.Parameters.AddWithValue("@prescriptionformat", PrescriptionFormat);
                        command.Parameters.AddWithValue("@prescriptionjson", PrescriptionJSON);
                        command.Parameters.AddWithValue("@notes", Notes);
                        command.Parameters.AddWithValue("@description", Description);

                        command.Parameters.AddWithValue("@prescriptiondate", _PrescriptionDate.Ticks);
                        command.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
                        command.Parameters.AddWithValue("@prescriptiontype", PrescriptionType);
                        command.Parameters.AddWithValue("@mapfilereferenceid2", MapFileReferenceID2);
                        command.Parameters.AddWithValue("@map2name", Map2Name);
                        command.Parameters.AddWithValue("@legendfilereferenceid1", LegendFileReferenceID1);
                        command.Parameters.AddWithValue("@legendfilereferenceid2", LegendFileReferenceID2);
                        command.Parameters.AddWithValue("@npkstotalscropyear", NPKSTotalsCropYear);

                        long deleted = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deleted);
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    // Create events always carry Guid.Empty as the source screen, because
                    // InsertNew is not given the caller's sourceScreen.
                    DBInfo.CREventSource.VariableRatePrescription_Changed(VariableRatePrescriptionID, FieldID, CropPlantingID, FieldWorkOrderID, CREventTypeVerb.Create, Guid.Empty);
                }
            }
        }
        /// <summary>
        /// Resets every persisted property to its default, which also empties the ID, so a later
        /// Save inserts a new row under a new Guid.
        /// </summary>
        private void ClearObject()
        {
            VariableRatePrescriptionID = Guid.Empty;
            FieldID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            FarmContactID = Guid.Empty;
            MapFileReferenceID = Guid.Empty;
            PrescriptionFileName = "";
            PrescriptionFileReferenceID = Guid.Empty;
            MachineControllerType = "";
            PrescriptionFormat = "";
            PrescriptionJSON = "";
            Notes = "";
            Description = "";
            _PrescriptionDate = DateTime.UtcNow;
            FieldWorkOrderID = Guid.Empty;
            PrescriptionType = "";
            MapFileReferenceID2 = Guid.Empty;
            Map2Name = "";
            LegendFileReferenceID1 = Guid.Empty;
            LegendFileReferenceID2 = Guid.Empty;
            NPKSTotalsCropYear = 0;

            Deleted = false;
            ExistsInDatabase = false;
        }
        /// <summary>
        /// Soft delete: the row stays in the table with deleted=1, and this object is cleared but
        /// keeps Deleted true.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }
            // The IDs are copied here because ClearObject empties them before the Destroy event is
            // raised.
            Guid thisVRPID = VariableRatePrescriptionID;
            Guid thisFieldID = FieldID;
            Guid thisCroplantingID = CropPlantingID;
            Guid thisFWOID = FieldWorkOrderID;

            lock (typeof(DatabaseLocker))
            {
                // Sets only the flag; no other column is changed, so Load still finds the row.
                string sql = "Update variablerateprescriptions set deleted=1 WHERE variablerateprescriptionid=@variablerateprescriptionid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SRSQLiteCommand command = new SRSQLiteCommand(sql, conn, TimingLogger))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@variablerateprescriptionid", VariableRatePrescriptionID);
                        command.ExecuteNonQuery();
                        // After the clear, VariableRatePrescriptionID is empty, so saving this
                        // object again would insert a new row.
                        ClearObject();
                    }
                    conn.Close();
                }
            }
            // Set after ClearObject, which would otherwise have set it back to false.
            Deleted = true;
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.VariableRatePrescription_Changed(thisVRPID, thisFieldID, thisCroplantingID, thisFWOID, CREventTypeVerb.Destroy, Guid.Empty);
            }
        }
    }
}
