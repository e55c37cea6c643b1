/*
 * Maps one row of the baymaps SQLite table onto a BayMap object and writes changes back. The
 * constructor that takes an ID calls Load. Load fills every property from the row, or resets the
 * object through ClearObject when the ID is empty or no row matches. Save and Save(Revision) both
 * reach SaveObject, which gives a new object a fresh Guid, checks whether the row exists and then
 * hands off to UpdateSaved or InsertNew. Delete only sets the row's deleted column to 1. Each
 * database step opens its own connection while holding a lock on typeof(DatabaseLocker), and each
 * write reports the change through DBInfo.CREventSource when one is set.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class BayMap : BaseRow, CropRecordsPCL.Models.IBayMap
    {
        /// <summary>
        /// Guid.Empty marks an object that has not been saved yet; SaveObject replaces it with a
        /// new Guid on the first save.
        /// </summary>
        public Guid BayMapID { get; set; } = Guid.Empty;
        public string Notes { get; set; } = "";
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid FarmContactID { get; set; } = Guid.Empty;
        /// <summary>
        /// Set to the current UTC time in ticks when the object is constructed. Load overwrites it
        /// with the stored value, and ClearObject resets it to the time of clearing.
        /// </summary>
        public long DateCreatedTicks { get; set; } = DateTime.UtcNow.Ticks;
        public Guid FileReferenceID1 { get; set; } = Guid.Empty;
        public Guid FileReferenceID2 { get; set; } = Guid.Empty;
        public Guid FileReferenceID3 { get; set; } = Guid.Empty;
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public string MapCaption1 { get; set; } = "";
        public string MapCaption2 { get; set; } = "";
        public string MapCaption3 { get; set; } = "";
        /// <summary>
        /// Stored in an integer column: Load reads any nonzero value as true, and the writes store
        /// 1 or 0.
        /// </summary>
        public bool Complete { get; set; }

        /// <summary>
        /// Returns BayMapID as the row key for the BaseRow override.
        /// </summary>
        public override Guid RowID() { return this.BayMapID; }
        /// <summary>
        /// Each read builds a new Field from DBInfo and the current FieldID, so two reads give two
        /// separate objects. Assigning null is ignored and leaves FieldID as it was.
        /// </summary>
        public Field Field { get { return new Field(this.DBInfo, FieldID); } set { if (value != null) { FieldID = value.FieldID; } } }
        public CropRecordsPCL.Models.IField IField { get { return new Field(this.DBInfo, FieldID); } set { if (value != null) { FieldID = value.FieldID; } } }
        /// <summary>
        /// Read-only: FarmContactID can be changed only by setting the ID property directly.
        /// </summary>
        public FarmContact FarmContact { get { return new FarmContact(this.DBInfo, FarmContactID); } }
        public CropRecordsPCL.Models.IFarmContact IFarmContact { get { return new FarmContact(this.DBInfo, FarmContactID); } }
        /// <summary>
        /// CropPlanting and ICropPlanting work the same way as Field: a new object for each read,
        /// and null assignments are ignored.
        /// </summary>
        public CropPlanting CropPlanting { get { return new CropPlanting(this.DBInfo, CropPlantingID); } set { if (value != null) { CropPlantingID = value.CropPlantingID; } } }
        public CropRecordsPCL.Models.ICropPlanting ICropPlanting { get { return new CropPlanting(this.DBInfo, CropPlantingID); } set { if (value != null) { CropPlantingID = value.CropPlantingID; } } }
        /// <summary>
        /// The three file references follow one pattern: each read wraps the matching
        /// FileReferenceID in a new FileReference, and a non-null assignment copies its
        /// FileReferenceID.
        /// </summary>
        public CropRecordsPCL.Models.IFileReference IFileReference1 { get { return new FileReference(this.DBInfo, FileReferenceID1); } set { if (value != null) { FileReferenceID1 = value.FileReferenceID; } } }
        public CropRecordsPCL.Models.IFileReference IFileReference2 { get { return new FileReference(this.DBInfo, FileReferenceID2); } set { if (value != null) { FileReferenceID2 = value.FileReferenceID; } } }
        public CropRecordsPCL.Models.IFileReference IFileReference3 { get { return new FileReference(this.DBInfo, FileReferenceID3); } set { if (value != null) { FileReferenceID3 = value.FileReferenceID; } } }
        /// <summary>
        /// Leaves all properties at their defaults, so the object stays new until SaveObject
        /// assigns an ID and inserts the row.
        /// </summary>
        public BayMap(DBInfo dbinfo)
        {
            this.init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads the row at once. If the row is missing, the object ends up cleared with BayMapID
        /// set to Guid.Empty, so callers that need the ID afterwards must set it again.
        /// </summary>
        public BayMap(DBInfo dbinfo, Guid baymapID)
        {
            this.init();
            this.DBInfo = dbinfo;
            Load(baymapID);
        }
        /// <summary>
        /// Sets the table and object names used by BaseRow; both constructors call it before
        /// anything else.
        /// </summary>
        private void init()
        {
            this.TableName = "baymaps";
            this.ObjectName = "baymap";
        }
        /// <summary>
        /// Returns true only when a row with this ID was found. Soft-deleted rows still load, with
        /// Deleted set to true, because the query does not filter on the deleted column.
        /// </summary>
        private bool Load(Guid baymapID)
        {
            bool retVal = false;
            // An empty ID skips the query entirely and falls through to ClearObject.
            if (baymapID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string commandText = "SELECT * FROM baymaps WHERE baymapid=@baymapid";
                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                        {

                            command.Parameters.AddWithValue("@baymapid", baymapID);
                            using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(command, this.TimingLogger))
                            {
                                System.Data.DataTable dt = new DataTable();
                                dataAdapter.Fill(dt);
                                // Only the first matching row is read.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow row = dt.Rows[0];
                                    // The ID is taken from the argument rather than from the row.
                                    this.BayMapID = baymapID;
                                    this.FieldID = (Guid)row["fieldid"];
                                    this.FarmContactID = (Guid)row["farmcontactid"];
                                    this.FileReferenceID1 = (Guid)row["filereferenceid1"];
                                    this.FileReferenceID2 = (Guid)row["filereferenceid2"];
                                    this.FileReferenceID3 = (Guid)row["filereferenceid3"];
                                    this.CropPlantingID = (Guid)row["cropplantingid"];
                                    this.Notes = row["notes"].ToString();
                                    this.MapCaption1 = row["mapcaption1"].ToString();
                                    this.MapCaption2 = row["mapcaption2"].ToString();
                                    this.MapCaption3 = row["mapcaption3"].ToString();
                                    this.DateCreatedTicks = (long)row["datecreatedticks"];
                                    // complete and deleted come back as 64-bit integers; any
                                    // nonzero value counts as true.
                                    long completeL = (long)row["complete"];
                                    this.Complete = (completeL != 0);
                                    long deletedL = (long)row["deleted"];
                                    this.Deleted = (deletedL != 0);

                                    this.ExistsInDatabase = true;
                                    retVal = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            // A missing row or an empty ID resets every field, so a failed Load never leaves
            // behind values from an earlier load.
            if (!retVal)
            {
                this.ClearObject();
            }
            return retVal;
        }
        /// <summary>
        /// Rereads the current BayMapID. If the row no longer exists, the object is cleared and
        /// BayMapID becomes Guid.Empty.
        /// </summary>
        public bool Reload()
        {
            return this.Load(this.BayMapID);
        }
        /// <summary>
        /// Restores the same defaults a new object has, including ExistsInDatabase false and
        /// Deleted false.
        /// </summary>
        private void ClearObject()
        {
            this.BayMapID = Guid.Empty;
            this.FieldID = Guid.Empty;
            this.FarmContactID = Guid.Empty;
            this.FileReferenceID1 = Guid.Empty;
            this.FileReferenceID2 = Guid.Empty;
            this.FileReferenceID3 = Guid.Empty;
            this.CropPlantingID = Guid.Empty;
            this.Notes = "";
            this.MapCaption1 = "";
            this.MapCaption2 = "";
            this.MapCaption3 = "";
            this.DateCreatedTicks = DateTime.UtcNow.Ticks;
            this.Complete = false;
            this.ExistsInDatabase = false;
            this.Deleted = false;
        }
        /// <summary>
        /// Saves with AddRevision true, so NewRevision runs before the write.
        /// </summary>
        public void Save()
        {
            this.SaveObject(true);
        }
        /// <summary>
        /// Saves with AddRevision false, so NewRevision is not called.
        /// </summary>
        public void Save(Revision rev)
        {
            this.SaveObject(false);
        }
        /// <summary>
        /// Chooses update or insert by looking for the row rather than relying on ExistsInDatabase.
        /// Example: a new object with BayMapID Guid.Empty gets a fresh Guid, the SELECT finds
        /// nothing, and InsertNew runs; a second Save with the same ID finds the row and runs
        /// UpdateSaved.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            if (this.BayMapID == Guid.Empty)
            {
                this.BayMapID = Guid.NewGuid();
            }
            bool exists = false;
            // The lock is released after this check and taken again inside UpdateSaved or
            // InsertNew.
            lock (typeof(DatabaseLocker))
            {
                string commandText = "Select baymapid From baymaps WHERE baymapid = @baymapid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@baymapid", this.BayMapID);
                        using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(command, this.TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            dataAdapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                exists = true;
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
        /// Rewrites every column except baymapid, which selects the row, then raises an Update
        /// event carrying the ID and FieldID.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            // When AddRevision is true, NewRevision runs before the database write.
            if (AddRevision) { NewRevision(); }
            lock (typeof(DatabaseLocker))
            {
                string commandText = "UPDATE baymaps SET notes=@notes,mapcaption1=@mapcaption1,mapcaption2=@mapcaption2,mapcaption3=@mapcaption3,fieldid=@fieldid,farmcontactid=@farmcontactid,filereferenceid1=@filereferenceid1,filereferenceid2=@filereferenceid2,filereferenceid3=@filereferenceid3,cropplantingid=@cropplantingid,datecreatedticks=@datecreatedticks,complete=@complete,deleted=@deleted  WHERE baymapid=@baymapid;";

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                    {
                        command.Parameters.AddWithValue("@notes", this.Notes);
                        command.Parameters.AddWithValue("@mapcaption1", this.MapCaption1);
                        command.Parameters.AddWithValue("@mapcaption2", this.MapCaption2);
                        command.Parameters.AddWithValue("@mapcaption3", this.MapCaption3);
                        command.Parameters.AddWithValue("@fieldid", this.FieldID);
                        command.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
                        command.Parameters.AddWithValue("@filereferenceid1", this.FileReferenceID1);
                        command.Parameters.AddWithValue("@filereferenceid2", this.FileReferenceID2);
                        command.Parameters.AddWithValue("@filereferenceid3", this.FileReferenceID3);
                        command.Parameters.AddWithValue("@cropplantingid", this.CropPlantingID);
                        command.Parameters.AddWithValue("@datecreatedticks", this.DateCreatedTicks);
                        command.Parameters.AddWithValue("@baymapid", this.BayMapID);
                        // Booleans are written as 1 or 0 to match how Load reads them back.
                        long longVal = (this.Complete == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@complete", longVal);
                        long longDeleted = (this.Deleted == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", longDeleted);
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                // The change event is raised while the lock is still held.
                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.BayMap_Changed(this.BayMapID, this.FieldID, CREventTypeVerb.Update);
                }
                this.ExistsInDatabase = true;
            }
        }
        /// <summary>
        /// Writes a full new row using the ID that SaveObject assigned, then raises a Create event.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }
            lock (typeof(DatabaseLocker))
            {
                string commandText = "INSERT INTO baymaps (baymapid,fieldid,farmcontactid,filereferenceid1,filereferenceid2,filereferenceid3,cropplantingid,notes,mapcaption1,mapcaption2,mapcaption3,datecreatedticks,complete,deleted) VALUES (@baymapid,@fieldid,@farmcontactid,@filereferenceid1,@filereferenceid2,@filereferenceid3,@cropplantingid,@notes,@mapcaption1,@mapcaption2,@mapcaption3,@datecreatedticks,@complete,@deleted);";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                    {
                        command.Parameters.AddWithValue("@notes", this.Notes);
                        command.Parameters.AddWithValue("@mapcaption1", this.MapCaption1);
                        command.Parameters.AddWithValue("@mapcaption2", this.MapCaption2);
                        command.Parameters.AddWithValue("@mapcaption3", this.MapCaption3);
                        command.Parameters.AddWithValue("@fieldid", this.FieldID);
                        command.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
                        command.Parameters.AddWithValue("@filereferenceid1", this.FileReferenceID1);
                        command.Parameters.AddWithValue("@filereferenceid2", this.FileReferenceID2);
                        command.Parameters.AddWithValue("@filereferenceid3", this.FileReferenceID3);
                        command.Parameters.AddWithValue("@cropplantingid", this.CropPlantingID);
                        command.Parameters.AddWithValue("@datecreatedticks", this.DateCreatedTicks);
                        command.Parameters.AddWithValue("@baymapid", this.BayMapID);
                        long longVal = (this.Complete == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@complete", longVal);
                        long longDeleted = (this.Deleted == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", longDeleted);
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.BayMap_Changed(this.BayMapID, this.FieldID, CREventTypeVerb.Create);
                }
                this.ExistsInDatabase = true;
            }
        }
        public void Delete() { this.Delete(true); }
        /// <summary>
        /// Soft delete: the row stays in the table with deleted set to 1, and the queries that
        /// filter on deleted = 0 skip it from then on.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision) { NewDeletedRevision(); }
            // The ID and FieldID are copied first because ClearObject below wipes them, and the
            // Destroy event still needs both.
            Guid tempBayMapID = this.BayMapID;
            Guid tempFieldID = this.FieldID;
            lock (typeof(DatabaseLocker))
            {
                string commandText = "Update baymaps set deleted = 1 WHERE baymapid=@baymapid";

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@baymapid", this.BayMapID);
                        command.ExecuteNonQuery();
                        // Clearing also resets Deleted to false, which is why Deleted is set to
                        // true again at the end.
                        this.ClearObject();
                    }
                    conn.Close();
                }

            }
            // Unlike update and insert, this event is raised after the lock has been released.
            if (this.DBInfo.CREventSource != null)
            {
                this.DBInfo.CREventSource.BayMap_Changed(tempBayMapID, tempFieldID, CREventTypeVerb.Destroy);
            }
            this.Deleted = true;
        }
    }
}
