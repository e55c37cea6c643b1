/*
 * Maps one row of the companyfarmswatmapsnotes SQLite table onto an object holding a note for one
 * company, farm and season, and supports load, save, soft delete and change events. Load fills the
 * fields by ID, and clears them when no row matches. Save first checks whether the row exists,
 * then routes to UpdateSaved or InsertNew; either can record a revision before writing, and then
 * publishes an Update or Create event through DBInfo.CREventSource. Delete marks the row deleted
 * instead of removing it. Each database step opens its own connection inside a lock on the
 * DatabaseLocker type, so DBInfo must be set before any load or save.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// SwatMapsNote on the company/farm level
    /// </summary>
    public class CompanyFarmSwatMapsNote : BaseRow, ICompanyFarmSwatMapsNote
    {
        #region Properties

        /// <summary>
        /// Returns the note's own key so code working through BaseRow can identify the row.
        /// </summary>
        public override Guid RowID()
        {
            return CompanyFarmSwatMapsNoteID;
        }

        /// <summary>
        /// Get the parent company object
        /// </summary>
        public Company Company
        {
            // Builds a new Company from DBInfo and CompanyID on every read. Assigning null is
            // ignored and leaves CompanyID unchanged.
            get
            {
                return new Company(DBInfo, CompanyID);
            }
            set
            {
                if(value != null)
                {
                    CompanyID = value.CompanyID;
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as Company: each read constructs a new Farm_Desktop from
        /// FarmID, and a null assignment keeps the old FarmID.
        /// </summary>
        public Farm_Desktop Farm
        {
            get
            {
                return new Farm_Desktop(DBInfo, FarmID);
            }
            set
            {
                if (value != null)
                {
                    FarmID = value.FarmID;
                }
            }
        }


        /// <summary>
        /// Guid.Empty means the note has no key yet. SaveObject replaces it with a new Guid on the
        /// first save.
        /// </summary>
        public Guid CompanyFarmSwatMapsNoteID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;
        public string Season { get; set; } = "";
        public string Note { get; set; } = "";

        #endregion


        #region Constructors
        /// <summary>
        /// Create a new empty object
        /// </summary>
        /// <param name="dbinfo"></param>
        public CompanyFarmSwatMapsNote(DBInfo dbinfo)
        {
            // init runs before anything else so TableName and ObjectName are already set.
            init();

            DBInfo = dbinfo;
        }


        /// <summary>
        /// Create a new object and load information from the database if the ID exists
        /// </summary>
        /// <param name="dbinfo"></param>
        /// <param name="CompanyFarmSwatMapsNoteID"></param>
        public CompanyFarmSwatMapsNote(DBInfo dbinfo, Guid CompanyFarmSwatMapsNoteID)
        {
            init();

            DBInfo = dbinfo;
            // Load keeps the requested ID even when no row matches. For example, new
            // CompanyFarmSwatMapsNote(db, id) with an unknown id leaves CompanyFarmSwatMapsNoteID
            // = id and blank fields, so a later Save inserts a row under that id.
            Load(CompanyFarmSwatMapsNoteID);
        }


        /// <summary>
        /// Initialize the object
        /// </summary>
        private void init()
        {
            // The SQL in this class names the table directly, so changing TableName here does not
            // redirect these queries.
            TableName = "companyfarmswatmapsnotes";
            ObjectName = "companyfarmswatmapsnote";
        }
        #endregion


        /// <summary>
        /// Reload the object from the database
        /// </summary>
        /// <returns></returns>
        public bool Reload()
        {
            // If the row no longer exists, the fields are cleared but the current ID is kept, and
            // false is returned.
            return Load(CompanyFarmSwatMapsNoteID);
        }


        /// <summary>
        /// Load object using the Unique ID
        /// </summary>
        /// <param name="CompanyFarmSwatMapsNoteIDToLoad"></param>
        /// <returns></returns>
        public bool Load(Guid CompanyFarmSwatMapsNoteIDToLoad)
        {
            bool objectLoaded = false;

            // An empty ID skips the query and falls through to the clear-and-return-false path.
            if (CompanyFarmSwatMapsNoteIDToLoad != Guid.Empty)
            {

                string sql = "SELECT * FROM companyfarmswatmapsnotes WHERE companyfarmswatmapsnoteid=@companyfarmswatmapsnoteid";


                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                        {
                            command.Parameters.AddWithValue("@companyfarmswatmapsnoteid", CompanyFarmSwatMapsNoteIDToLoad);

                            using (SRSQLiteDataAdapter t = new SRSQLiteDataAdapter(command, TimingLogger))
                            {                                

                                //Create datatable and fill it from the query adapter
                                DataTable myTable = new DataTable();
                                t.Fill(myTable);


                                // Only the first returned row is read.
                                if (myTable != null && myTable.Rows.Count > 0)
                                {
                                    DataRow row = myTable.Rows[0];

                                    this.CompanyFarmSwatMapsNoteID = CompanyFarmSwatMapsNoteIDToLoad;
                                    // DBNull.ToString() gives "", and new Guid("") throws
                                    // FormatException. A null companyid or farmid in the table
                                    // therefore makes Load throw instead of returning false.
                                    this.CompanyID = new Guid(row["companyid"].ToString());
                                    this.FarmID = new Guid(row["farmid"].ToString());
                                    this.Season = row["season"].ToString();
                                    this.Note = row["note"].ToString();


                                    // SQLite hands integer columns back as 64-bit longs. Any
                                    // nonzero value counts as deleted, and unboxing a null column
                                    // throws InvalidCastException.
                                    long deleted = (long)row["deleted"];

                                    this.Deleted = (deleted != 0);


                                    // Only a successfully loaded row sets ExistsInDatabase. The
                                    // not-found path below leaves it unchanged.
                                    ExistsInDatabase = true;

                                    objectLoaded = true;
                                }
                            }
                        }
                        cn.Close();
                    }
                }
            }

            if (!objectLoaded)
            {
                // ClearObject also empties the ID, so the next line restores the requested ID
                // afterwards.
                ClearObject();
                this.CompanyFarmSwatMapsNoteID = CompanyFarmSwatMapsNoteIDToLoad;
            }

            return objectLoaded;
        }


        /// <summary>
        /// Clear all data in the object, in case we don't find it in the database, and to use it for new ids
        /// </summary>
        private void ClearObject()
        {
            this.CompanyFarmSwatMapsNoteID = Guid.Empty;
            this.CompanyID = Guid.Empty;
            this.FarmID = Guid.Empty;
            this.Season = "";
            this.Note = "";


            this.Deleted = false;
        }



        /// <summary>
        /// Saves with AddRevision false and an empty source screen, so no local revision is
        /// created. The V1 factory calls this overload when it applies a received revision.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false, Guid.Empty);
        }


        /// <summary>
        /// Equivalent to Save(Guid.Empty): it records a revision and raises the event with no
        /// source screen.
        /// </summary>
        public void Save()
        {
            Save(Guid.Empty);
        }

        /// <summary>
        /// Records a new revision and tags the change event with sourceScreen.
        /// </summary>
        public void Save(Guid sourceScreen)
        {
            SaveObject(true, sourceScreen);
        }


        /// <summary>
        /// Chooses insert or update by querying for the key rather than trusting ExistsInDatabase.
        /// A row written by other code is therefore updated instead of being inserted a second
        /// time.
        /// </summary>
        private void SaveObject(bool AddRevision, Guid sourceScreen)
        {

            // A new object gets its permanent key here, before the existence check, so the check
            // and the write both use the same ID.
            if (this.CompanyFarmSwatMapsNoteID == Guid.Empty)
            {
                this.CompanyFarmSwatMapsNoteID = Guid.NewGuid();
            }


            bool ExistsInDB = false;

            lock (typeof(DatabaseLocker))
            {
                //check to see if the object exists in the database,
                string sql = "Select companyfarmswatmapsnoteid From companyfarmswatmapsnotes WHERE companyfarmswatmapsnoteid = @companyfarmswatmapsnoteid";

                //Using statements guarantee cleanup in case of an error, should help with memory leaks.
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                {
                    cn.Open();
                    command.Parameters.AddWithValue("@companyfarmswatmapsnoteid", this.CompanyFarmSwatMapsNoteID);

                    using (SRSQLiteDataAdapter t = new SRSQLiteDataAdapter(command, TimingLogger))
                    {
                        //Create datatable and fill it from the query adapter
                        DataTable myTable = new DataTable();
                        t.Fill(myTable);


                        //if exists update
                        if (myTable != null && myTable.Rows.Count > 0)
                        {
                            ExistsInDB = true;
                        }
                    }
                    cn.Close();
                }
            }

            //if object exists, update object
            if (ExistsInDB)
            {
                // The flag was computed under the lock above, but the write takes the lock again
                // separately.
                UpdateSaved(AddRevision, sourceScreen);
            }
            else
            {
                InsertNew(AddRevision, sourceScreen);
            }
        }


        private void UpdateSaved(bool AddRevision, Guid sourceScreen)
        {
            if (AddRevision)
            {
                // The revision is recorded before the row is written.
                NewRevision();
            }


            // Every column except the key is overwritten, including deleted. Saving an object
            // whose Deleted is false therefore undoes a soft delete.
            string sql = "UPDATE companyfarmswatmapsnotes SET companyid=@companyid,farmid=@farmid,season=@season,note=@note,deleted=@deleted WHERE companyfarmswatmapsnoteid=@companyfarmswatmapsnoteid;";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                    {
                        command.Parameters.AddWithValue("@companyid", CompanyID);
                        command.Parameters.AddWithValue("@farmid", FarmID);
                        command.Parameters.AddWithValue("@season", Season);
                        command.Parameters.AddWithValue("@note", this.Note);
                        command.Parameters.AddWithValue("@companyfarmswatmapsnoteid", CompanyFarmSwatMapsNoteID);

                        // Deleted is stored as 0 or 1, which is what Load reads back with its
                        // nonzero test.
                        long deleted = (Deleted == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deleted);

                        command.ExecuteNonQuery();
                    }
                    cn.Close();
                }


                ExistsInDatabase = true;

                // The event is raised while DatabaseLocker is still held, so handlers run inside
                // the lock.
                if (DBInfo.CREventSource != null)
                {
                    //Publish an event to any event sources
                    DBInfo.CREventSource.CompanyFarmSwatMapsNote_Changed(CompanyFarmSwatMapsNoteID, this.CompanyID, this.FarmID, this.Season, this.Note, sourceScreen, CREventTypeVerb.Update);
                }
            }
        }


        private void InsertNew(bool AddRevision, Guid sourceScreen)
        {
            if (AddRevision)
            {
                NewRevision();
            }


            // The column list matches the parameters by name, not by position.
            string sql = "INSERT INTO companyfarmswatmapsnotes (companyfarmswatmapsnoteid,deleted,companyid,farmid,season,note) VALUES (@companyfarmswatmapsnoteid,@deleted,@companyid,@farmid,@season,@note);";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                    {
                        command.Parameters.AddWithValue("@companyfarmswatmapsnoteid", CompanyFarmSwatMapsNoteID);
                        command.Parameters.AddWithValue("@companyid", CompanyID);
                        command.Parameters.AddWithValue("@farmid", FarmID);
                        command.Parameters.AddWithValue("@season", Season);
                        command.Parameters.AddWithValue("@note", this.Note);
                        long deleted = (Deleted == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deleted);
                        command.ExecuteNonQuery();
                    }
                    cn.Close();
                }


                ExistsInDatabase = true;

                // Raised only after a successful insert. Because it is still inside the lock,
                // handlers run while DatabaseLocker is held.
                if (DBInfo.CREventSource != null)
                {
                    //Publish an event to any event sources
                    DBInfo.CREventSource.CompanyFarmSwatMapsNote_Changed(CompanyFarmSwatMapsNoteID, this.CompanyID, this.FarmID, this.Season, this.Note, sourceScreen, CREventTypeVerb.Create);
                }
            }
        }


        /// <summary>
        /// Delete the current object
        /// </summary>
        public void Delete(Guid sourceScreen)
        {
            // This overload always records a deleted revision.
            Delete(true, sourceScreen);
        }


        /// <summary>
        /// Delete the current object
        /// </summary>
        /// <param name="AddRevision"></param>
        public void Delete(bool AddRevision, Guid sourceScreen)
        {
            if (AddRevision)
            {
                // The deleted revision is recorded before the row is marked.
                NewDeletedRevision();
            }


            // These values are copied before ClearObject wipes them, so the Destroy event still
            // carries the original ID, company, farm, season and note.
            Guid CompanyFarmSwatMapsNoteID_Store = this.CompanyFarmSwatMapsNoteID;
            Guid CompanyID_Key = this.CompanyID;
            Guid FarmID_Key = this.FarmID;
            string Season_Key = this.Season;
            string Note_Key = this.Note;


            // A soft delete: the row stays in the table and only its deleted column becomes 1.
            string sql = "Update companyfarmswatmapsnotes set deleted = 1 WHERE companyfarmswatmapsnoteid=@companyfarmswatmapsnoteid";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                    {
                        cn.Open();
                        command.Parameters.AddWithValue("@companyfarmswatmapsnoteid", this.CompanyFarmSwatMapsNoteID);
                        command.ExecuteNonQuery();
                        // After this the object's ID is Guid.Empty. A later Save would insert a
                        // new row with a fresh ID rather than restore this one.
                        ClearObject();
                    }
                    cn.Close();
                }
            }

            // Set after clearing, so the in-memory object reports deleted while holding blank
            // fields.
            this.Deleted = true;

            if (DBInfo.CREventSource != null)
            {
                //Publish an event to any event sources
                DBInfo.CREventSource.CompanyFarmSwatMapsNote_Changed(CompanyFarmSwatMapsNoteID_Store, CompanyID_Key, FarmID_Key, Season_Key, Note_Key, sourceScreen, CREventTypeVerb.Destroy);
            }
        }


        
    }
}
