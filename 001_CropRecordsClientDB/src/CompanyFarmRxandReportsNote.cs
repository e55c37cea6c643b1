/*
 * Maps one row of the companyfarmrxandreportsnotes SQLite table and moves it between the database,
 * change events and sync payloads. A row is keyed by a note ID and holds a company, a farm, a
 * season, the note text and a soft-delete flag. The main class loads a row by ID and decides
 * between insert and update by querying for that ID. It writes through parameterized SQL under a
 * shared lock and raises a change event after each write. A static helper finds the live note for
 * a company, farm and season. For sync, one class turns a stored row into a V1 payload, and the
 * factories turn received JSON back into rows, either by saving at once or by queuing lightweight
 * FastUpdate rows and revisions for a batched INSERT OR REPLACE.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Bound to one row by its ID; Deleted, DBInfo, ExistsInDatabase, TableName and ObjectName are
    /// set here but come from BaseRow. The usual cycle is to construct with an ID (which loads),
    /// change fields, then call Save or Delete.
    /// </summary>
    public class CompanyFarmRxandReportsNote : BaseRow, CropRecordsPCL.Models.ICompanyFarmRxandReportsNote
    {
        #region Property Public Get Set
        /// <summary>
        /// Empty means no ID yet: SaveObject generates a new GUID at the first save, and Load with
        /// Empty skips the query entirely.
        /// </summary>
        public Guid CompanyFarmRxandReportsNoteID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;
        public string Season { get; set; } = "";
        public string Note { get; set; } = "";
        #endregion Property Public Get Set
        

        #region Public Functions

        /// <summary>
        /// Exposes the note ID as the generic row key that BaseRow asks for.
        /// </summary>
        public override Guid RowID()
        {
            return CompanyFarmRxandReportsNoteID;
        }

        #endregion Public Functions

        #region Property Linked Objects
        /// <summary>
        /// Each read builds a new Company from DBInfo and the current CompanyID, so a changed
        /// CompanyID shows at once and two reads give different instances; assigning null leaves
        /// CompanyID unchanged.
        /// </summary>
        public Company Company //requires CompanyID
        {
            get
            {

                return new Company(DBInfo, CompanyID);
            }
            set { if (value != null) CompanyID = value.CompanyID; }
        }
        /// <summary>
        /// Same pattern as Company: a new Farm_Desktop per read, and a null assignment is ignored.
        /// </summary>
        public Farm_Desktop Farm //requires FarmID
        {
            get
            {

                return new Farm_Desktop(DBInfo, FarmID);
            }
            set { if (value != null) FarmID = value.FarmID; }
        }
        #endregion Property Linked Objects
        #region Constructors

        /// <summary>
        /// For a row not yet stored: fields keep their defaults and the ID stays Empty until the
        /// first save.
        /// </summary>
        public CompanyFarmRxandReportsNote(DBInfo dbinfo) //constructor for new
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads straight away; if no row has this ID, the fields are blank but the ID is kept, so
        /// a later Save inserts a row under that ID.
        /// </summary>
        public CompanyFarmRxandReportsNote(DBInfo dbinfo, Guid CompanyFarmRxandReportsNoteID)  //constructor for existing, from database
        {
            init();
            DBInfo = dbinfo;
            Load(CompanyFarmRxandReportsNoteID);
        }
        /// <summary>
        /// The SQL in this class hard-codes the same table name, so these strings and the queries
        /// must change together.
        /// </summary>
        private void init()
        {

            TableName = "companyfarmrxandreportsnotes";
            ObjectName = "companyfarmrxandreportsnote";
        }
        #endregion Constructors
        #region Load / Reload
        /// <summary>
        /// Re-reads using the current ID and drops unsaved edits; after Delete the ID is Empty, so
        /// Reload returns false and leaves a blank object.
        /// </summary>
        public bool Reload()
        {
            return Load(CompanyFarmRxandReportsNoteID);
        }
        /// <summary>
        /// Returns true only when a row with this ID exists; soft-deleted rows still load with
        /// Deleted true, since the query does not filter on the deleted column.
        /// </summary>
        public bool Load(Guid CompanyFarmRxandReportsNoteIDToLoad)
        {
            bool Success = false;
            if (CompanyFarmRxandReportsNoteIDToLoad != Guid.Empty)
            {
                string strSQL = "SELECT * FROM companyfarmrxandreportsnotes WHERE companyfarmrxandreportsnoteid=@companyfarmrxandreportsnoteid";
                // All instances share this one lock on a type object, so their SQLite reads and
                // writes never overlap within the process.
                lock (typeof(DatabaseLocker))//db is singlethreaded, we need to lock
                {
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(strSQL, conn))
                        {//don't need Datacacheitemfactory because read-only
                            cmd.Parameters.AddWithValue("@companyfarmrxandreportsnoteid", CompanyFarmRxandReportsNoteIDToLoad);
                            using (DataTable dtResult = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(dtResult);
                                    // If several rows share the ID, only the first one is read.
                                    if (dtResult != null && dtResult.Rows.Count > 0)
                                    {
                                        DataRow dr = dtResult.Rows[0];

                                        CompanyFarmRxandReportsNoteID = CompanyFarmRxandReportsNoteIDToLoad;

                                        // GUID columns are read through their text form; a value
                                        // whose text is not a GUID, such as a null that turns into
                                        // an empty string, makes the Guid constructor throw, and
                                        // that exception leaves Load.
                                        CompanyID = new Guid(dr["companyid"].ToString());
                                        FarmID = new Guid(dr["farmid"].ToString());
                                        Season = dr["season"].ToString();
                                        Note = dr["note"].ToString();
                                        // The unboxing cast needs the deleted column to come back
                                        // as a 64-bit integer, or it throws InvalidCastException.
                                        // Zero maps to false and any other number to true, so 1
                                        // and 2 both give Deleted true.
                                        long deleted = (Int64)dr["deleted"];
                                        Deleted = deleted == 0 ? false : true;

                                        // Only a successful load sets this flag; a failed load
                                        // does not reset it.
                                        ExistsInDatabase = true;
                                        Success = true;
                                    }


                                }

                            }//dt                        
                        }
                        conn.Close();
                    }
                }
            }
            // The requested ID is put back after clearing so the object stays bound to it;
            // Load(Guid.Empty) ends with an all-blank object.
            if (Success == false)
            {
                ClearObject();
                CompanyFarmRxandReportsNoteID = CompanyFarmRxandReportsNoteIDToLoad;
            }
            return Success;
        }

        /// <summary>
        /// Resets the row fields and Deleted, but leaves ExistsInDatabase as it was.
        /// </summary>
        private void ClearObject()
        {
            CompanyFarmRxandReportsNoteID = Guid.Empty;
            CompanyID = Guid.Empty;
            FarmID = Guid.Empty;
            Season = "";
            Note = "";
            Deleted = false;
        }
        #endregion Load / Relaod
        #region Saving
        /// <summary>
        /// Passes false for AddRevision, so NewRevision is not called, and sends Guid.Empty as the
        /// event's source screen; the direct sync factory saves through this overload.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false, Guid.Empty);
        }
        /// <summary>
        /// Same as Save(Guid.Empty): it adds a revision and raises the event with an empty source
        /// screen.
        /// </summary>
        public void Save()
        {
            Save(Guid.Empty);
        }
        public void Save(Guid sourceScreen)
        {
            SaveObject(true, sourceScreen);
        }
        /// <summary>
        /// The insert-or-update choice comes from a query for the current ID, not from
        /// ExistsInDatabase, so an object whose row was stored elsewhere still updates rather than
        /// inserting a second row.
        /// </summary>
        private void SaveObject(bool AddRevision, Guid sourceScreen)
        {
            // A new object gets its ID here, before the existence check, so the check finds
            // nothing and InsertNew stores the fresh ID.
            if (CompanyFarmRxandReportsNoteID == Guid.Empty)
            {
                CompanyFarmRxandReportsNoteID = Guid.NewGuid();
            }
            Boolean saved = false;
            // The lock covers only the existence check and is released before UpdateSaved or
            // InsertNew take it again.
            lock (typeof(DatabaseLocker))//db is singlethreaded, we need to lock
            {
                //check to see if this is insert or update
                string strSQLs = "Select companyfarmrxandreportsnoteid From companyfarmrxandreportsnotes WHERE companyfarmrxandreportsnoteid = @companyfarmrxandreportsnoteid";
                using (SQLiteConnection connS = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmdS = new SQLiteCommand(strSQLs, connS))
                    {
                        connS.Open();
                        cmdS.Parameters.AddWithValue("@companyfarmrxandreportsnoteid", CompanyFarmRxandReportsNoteID);
                        using (DataTable dtResult = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmdS, TimingLogger))
                            {
                                da.Fill(dtResult);
                                if (dtResult != null && dtResult.Rows.Count > 0)
                                {
                                    saved = true;
                                }
                            }
                        }
                    }
                    connS.Close();
                }
            }  //end lock
            if (saved == true)
            {
                UpdateSaved(AddRevision, sourceScreen);
            }
            else
            {
                InsertNew(AddRevision, sourceScreen);
            }
        }

        /// <summary>
        /// Writes every column, deleted included, so saving an object loaded with Deleted true
        /// keeps the row deleted, and setting Deleted to false first restores it.
        /// </summary>
        private void UpdateSaved(bool AddRevision, Guid sourceScreen)
        {
            if (AddRevision == true)
            {
                // NewRevision runs before the row is written and outside the lock.
                NewRevision();
            }
            lock (typeof(DatabaseLocker))//db is singlethreaded, we need to lock
            {
                string strSQL = "UPDATE companyfarmrxandreportsnotes SET companyid=@companyid,farmid=@farmid,season=@season,note=@note,deleted=@deleted" +
                        " WHERE companyfarmrxandreportsnoteid=@companyfarmrxandreportsnoteid;";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open(); //must open connection before creating command!
                    //http://stackoverflow.com/questions/15292880/sqlite-close-connection-or-not
                    using (SQLiteCommand cmd = new SQLiteCommand(strSQL, conn))
                    {

                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        cmd.Parameters.AddWithValue("@season", Season);
                        cmd.Parameters.AddWithValue("@note", Note);

                        cmd.Parameters.AddWithValue("@companyfarmrxandreportsnoteid", CompanyFarmRxandReportsNoteID);
                        // The flag is stored as an integer, true as 1 and false as 0, which is
                        // what Load reads back.
                        long deleted = (Deleted == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                //Generate event
                if (DBInfo.CREventSource != null)
                {
                    // Raised while the lock is still held: handlers on this thread can re-enter
                    // the lock, but other threads' database calls wait until the handlers return.
                    // The verb here is Update.
                    DBInfo.CREventSource.CompanyFarmRxandReportsNote_Changed(CompanyFarmRxandReportsNoteID, CompanyID, FarmID, Season, Note, sourceScreen, CREventTypeVerb.Update);
                }

            }
        }
        /// <summary>
        /// Same shape as UpdateSaved, except that the INSERT also writes the ID and the event verb
        /// is Create.
        /// </summary>
        private void InsertNew(bool AddRevision, Guid sourceScreen)
        {
            ///////////INSERT INTO             
            if (AddRevision == true)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))//db is singlethreaded, we need to lock
            {
                // Parameters are bound by name, so the order of the Add calls below need not
                // follow this column list.
                string strSQL = "INSERT INTO companyfarmrxandreportsnotes (companyfarmrxandreportsnoteid,deleted,companyid,farmid,season,note) VALUES (@companyfarmrxandreportsnoteid,@deleted," +
                                "@companyid,@farmid,@season,@note);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open(); //must open connection before creating command!
                    //http://stackoverflow.com/questions/15292880/sqlite-close-connection-or-not
                    using (SQLiteCommand cmd = new SQLiteCommand(strSQL, conn))
                    {

                        cmd.Parameters.AddWithValue("@companyfarmrxandreportsnoteid", CompanyFarmRxandReportsNoteID);
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        cmd.Parameters.AddWithValue("@season", Season);
                        cmd.Parameters.AddWithValue("@note", Note);
                        long deleted = (Deleted == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                //Generate event
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CompanyFarmRxandReportsNote_Changed(CompanyFarmRxandReportsNoteID, CompanyID, FarmID, Season, Note, sourceScreen, CREventTypeVerb.Create);
                }
            }
        }
        #endregion Save

        #region Delete
        /// <summary>
        /// Soft delete that also records a deleted revision.
        /// </summary>
        public void Delete(Guid sourceScreen)
        {
            Delete(true,sourceScreen);
        }
        /// <summary>
        /// Soft delete: sets deleted = 1 rather than removing the row, so Load still finds it but
        /// the company lookup helper skips it.
        /// </summary>
        public void Delete(bool AddRevision, Guid sourceScreen)
        {
            if (AddRevision == true)
            {
                NewDeletedRevision();
            }

            // Field values are copied before the update because ClearObject wipes them, and the
            // Destroy event must report the row as it was.
            var DeletedCompanyFarmRxandReportsNoteID = CompanyFarmRxandReportsNoteID;
            var DeletedCompanyID = CompanyID;
            var DeletedFarmID = FarmID;
            var DeletedSeason = Season;
            var DeletedNote = Note;


            lock (typeof(DatabaseLocker))//db is singlethreaded, we need to lock
            {
                // Only the deleted column changes; the stored company, farm, season and note stay
                // in the row.
                string strSQL = "Update companyfarmrxandreportsnotes set deleted = 1 WHERE companyfarmrxandreportsnoteid=@companyfarmrxandreportsnoteid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(strSQL, conn))
                    {
                        conn.Open(); //must open connection before creating command!
                        cmd.Parameters.AddWithValue("@companyfarmrxandreportsnoteid", CompanyFarmRxandReportsNoteID);
                        cmd.ExecuteNonQuery();
                        // From here the object has an Empty ID and blank fields; a later Save on
                        // it would take the new-object path and insert a fresh row.
                        ClearObject();
                    }
                    conn.Close();
                }
            }
            // Set after ClearObject, which resets it to false, so the in-memory object ends up
            // marked deleted. If no row matched, the update changes nothing and the event is still
            // raised.
            Deleted = true; 
            //Generate event
            if (DBInfo.CREventSource != null)
            {
                // Unlike the save events, this one is raised outside the lock.
                DBInfo.CREventSource.CompanyFarmRxandReportsNote_Changed(DeletedCompanyFarmRxandReportsNoteID, DeletedCompanyID, DeletedFarmID, DeletedSeason,DeletedNote, sourceScreen, CREventTypeVerb.Destroy);
            }
        }
        #endregion Delete
    }
    //CropRecordsPCL version of class for use with FastUpdates, SortOrder used for sorting before sending to client device,
    //no service layer costs (events, linked object loading, etc.)
    public class CompanyFarmRxandReportsNote_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
    {
        #region Public Get Set
        /// <summary>
        /// These are public fields rather than properties; the queued factory path fills them
        /// straight from the sync payload.
        /// </summary>
        public System.Guid CompanyFarmRxandReportsNoteID = System.Guid.Empty;
        public System.Guid CompanyID = System.Guid.Empty;
        public System.Guid FarmID = System.Guid.Empty;
        public string Season = "";
        public string Note = "";
        #endregion Public Get Set

        #region IBaseRow_FastUpdate
        /// <summary>
        /// Fixed at construction from the UTC clock, so an object made later gets an equal or
        /// larger value; CompareTo does not read it.
        /// </summary>
        public long SortOrder = System.DateTime.UtcNow.Ticks;
        public bool Deleted = false;
        public System.Guid UniqueRowID { get { return CompanyFarmRxandReportsNoteID; } }
        /// <summary>
        /// Serves as the sort key in CompareTo and as the table name the factory passes to
        /// ToDatabaseRevisionFast; the SQL in FastInsert2 hard-codes its own table name.
        /// </summary>
        private string _TableName = "companyfarmrxandreportsnotes";
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }
        /// <summary>
        /// Writes this row through a command owned by the wrapper. With ReuseCommand false it
        /// replaces Cmd1 and builds the SQL and its six parameters. With it true, Cmd1 is used as
        /// it is, so it must already hold this statement from an earlier call on a row of this
        /// class, or the values set by index below land in the wrong parameters.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper,bool ReuseCommand)
        {        
		// The cast throws InvalidCastException if a wrapper of another type is passed.
		CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
		SQLiteCommand cmd = wrapper.Cmd1;
		if (!ReuseCommand)
			{
			// The old command is disposed before it is replaced, so each wrapper keeps one live
			// command.
			if (wrapper.Cmd1==null)
				{wrapper.Cmd1 = wrapper.Connection.CreateCommand();}
			else
				{wrapper.Cmd1.Dispose();wrapper.Cmd1 = wrapper.Connection.CreateCommand();}
			cmd = wrapper.Cmd1;
            cmd.Parameters.Clear();
            // INSERT OR REPLACE lets one statement serve new and existing rows alike: on a
            // uniqueness conflict SQLite removes the clashing row and inserts this one.
            string strSQL = "INSERT OR REPLACE INTO companyfarmrxandreportsnotes (companyfarmrxandreportsnoteid,deleted,companyid,farmid,season,note) VALUES (@companyfarmrxandreportsnoteid,@deleted," +
                        "@companyid,@farmid,@season,@note);";
            cmd.CommandText = strSQL;
            var paramcompanyfarmrxandreportsnoteid = cmd.CreateParameter();
            var paramdeleted = cmd.CreateParameter();
            var paramcompanyid = cmd.CreateParameter();
            var paramfarmid = cmd.CreateParameter();
            var paramseason = cmd.CreateParameter();
            var paramnote = cmd.CreateParameter();
            paramcompanyfarmrxandreportsnoteid.ParameterName = "@companyfarmrxandreportsnoteid";
            paramdeleted.ParameterName = "@deleted";
            paramcompanyid.ParameterName = "@companyid";
            paramfarmid.ParameterName = "@farmid";
            paramseason.ParameterName = "@season";
            paramnote.ParameterName = "@note";
            cmd.Parameters.Add(paramcompanyfarmrxandreportsnoteid);
            cmd.Parameters.Add(paramdeleted);
            cmd.Parameters.Add(paramcompanyid);
            cmd.Parameters.Add(paramfarmid);
            cmd.Parameters.Add(paramseason);
            cmd.Parameters.Add(paramnote);
		 }				
            //set parameters
            cmd.Parameters[0].Value = CompanyFarmRxandReportsNoteID;
            // Values are set by index in the order the parameters were added: 0 ID, 1 deleted, 2
            // company, 3 farm, 4 season, 5 note. Deleted true is stored as 1.
            long deleted = (Deleted == true) ? 1 : 0;
            cmd.Parameters[1].Value = deleted;
            cmd.Parameters[2].Value = CompanyID;
            cmd.Parameters[3].Value = FarmID;
            cmd.Parameters[4].Value = Season;
            cmd.Parameters[5].Value = Note;
            // Nothing here opens, closes or locks the connection; that is left to whoever owns the
            // wrapper.
            cmd.ExecuteNonQuery();            
        }

        /// <summary>
        /// Compares only table names, using the logical string comparer, so two rows of this class
        /// always compare equal. Sorting a mixed list therefore groups rows by table, and an
        /// unstable sort does not keep their order within a table.
        /// </summary>
        public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

        #endregion IBaseRow_FastUpdate
    }
    public class CompanyFarmRxandReportsNote_EventArgs : CR_EventArgs
    {        
        public System.Guid CompanyFarmRxandReportsNoteID = System.Guid.Empty;
        public System.Guid CompanyID = System.Guid.Empty;
        public System.Guid FarmID = System.Guid.Empty;
        public string Season = "";
        public string Note = "";
    }
    public static class CompanyFarmRxandReportsNote_Manager //naming convention required for probe
                                      //BaseRow and CompanyFarmRxandReportsNote itself have many non-static methods, this has methods we don't
                                      //         have an instance of the object to call.
    {
       /// <summary>
       /// Extension on Company that returns the non-deleted note for this company, farm and season
       /// as a fully loaded object, or null when none matches. With several matches the first
       /// returned row wins; since the query has no ORDER BY, the database decides which row that
       /// is.
       /// </summary>
       public static CompanyFarmRxandReportsNote GetCompanyFarmRxandReportsNotes(this Company company, Farm_Desktop farm, string season)
       {
            CompanyFarmRxandReportsNote result = null;
            Guid companyfarmrxandreportsnoteid = Guid.Empty;
            //run sql query in database directly
            string strSQL = "SELECT companyfarmrxandreportsnoteid FROM companyfarmrxandreportsnotes WHERE (deleted = 0) and companyid=@companyid and farmid=@farmid and season=@season ";
            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(strSQL, conn))
                {
                    cmd.Parameters.AddWithValue("@companyid", company.CompanyID);
                    cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                    cmd.Parameters.AddWithValue("@season", season);
                    using (DataTable dtResult = new DataTable())
                    {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, company.TimingLogger))
                        {
                            da.Fill(dtResult);
                            if (dtResult != null && dtResult.Rows.Count > 0)
                            {
                                // The direct Guid cast needs the provider to return this column as
                                // a Guid; any other type makes it throw.
                                companyfarmrxandreportsnoteid = ((Guid)dtResult.Rows[0]["companyfarmrxandreportsnoteid"]);
                            }
                        }
                    }
                }
                conn.Close();
            }
            // The query fetches only the ID; the constructor then loads the fields with a second
            // read.
            if (companyfarmrxandreportsnoteid!=Guid.Empty)
            {
                result= new CompanyFarmRxandReportsNote(company.DBInfo, companyfarmrxandreportsnoteid);
            }
            return result;
       }
    }
    //naming convention required for probe
    [CropRecordsClientDB.Attribute_SyncObjectName_Revision("companyfarmrxandreportsnotes")]
    public class CompanyFarmRxandReportsNote_Sync : IObj_Sync
    {
        #region Constructors
        /// <summary>
        /// LatestVersion 1 matches the only payload shape built here,
        /// Obj_CompanyFarmRxandReportsNote_V1.
        /// </summary>
        public CompanyFarmRxandReportsNote_Sync()
        {
            ObjectName = "companyfarmrxandreportsnote";
            ObjectNamePlural = "companyfarmrxandreportsnotes";
            LatestVersion = 1;
        }
        #endregion Constructors

        #region Protected Functions
        /// <summary>
        /// Builds the payload for a revision by loading the row it names; if that row is missing,
        /// the object has blank fields and carries the revision's ID.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {

            CompanyFarmRxandReportsNote datacollectionevent = new CompanyFarmRxandReportsNote(revision.DBInfo, revision.RowID);
            datacollectionevent.CompanyFarmRxandReportsNoteID = revision.RowID;
            return ToSyncObject(datacollectionevent, revision);
        }

        #endregion Protected Functions

        #region Public Functions
        //so either server or desktop can use
        public object ToSyncObject(CompanyFarmRxandReportsNote companyfarmrxandreportsnote, Revision revision)
        {

            // The ID is copied first; the other fields are filled only when neither the row nor
            // the revision is deleted, so a delete payload carries just the ID. Any exception is
            // swallowed and null is returned.
            object syncObject = null;
            try
            {
                Obj_CompanyFarmRxandReportsNote_V1 syncObject_v1 = new Obj_CompanyFarmRxandReportsNote_V1();
                syncObject_v1.CompanyFarmRxandReportsNoteID = companyfarmrxandreportsnote.CompanyFarmRxandReportsNoteID;
                if ((!companyfarmrxandreportsnote.Deleted) && (!revision.Deleted))
                {

                    syncObject_v1.CompanyID = companyfarmrxandreportsnote.CompanyID;
                    syncObject_v1.FarmID = companyfarmrxandreportsnote.FarmID;
                    syncObject_v1.Season = companyfarmrxandreportsnote.Season;
                    syncObject_v1.Note = companyfarmrxandreportsnote.Note;
                }
                syncObject = syncObject_v1;
            }
            catch { }
            return syncObject;
        }
    }
    #endregion Public Functions

    //factories are what receive the sync objects to recreate the database objects

    [CropRecordsClientDB.Attribute_SyncObjectName_Received("companyfarmrxandreportsnote")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_CompanyFarmRxandReportsNote_Factory : IObj_Factory
    {
        /// <summary>
        /// The V1 factory that does the work, supplied through the constructor.
        /// </summary>
        Obj_CompanyFarmRxandReportsNote_V1_Factory xo;
        public Obj_CompanyFarmRxandReportsNote_Factory(Obj_CompanyFarmRxandReportsNote_V1_Factory obj_CompanyFarmRxandReportsNote_V1_Factory)
        {
            xo = obj_CompanyFarmRxandReportsNote_V1_Factory;
        }
        /// <summary>
        /// Only the queued path is exposed here: the call goes to the V1 overload that adds to
        /// FastUpdates instead of writing to the database.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return xo.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }


    [CropRecordsPCL.SRDISingleton]
    internal class Obj_CompanyFarmRxandReportsNote_V1_Factory
    {
        /// <summary>
        /// Direct path: deserializes the payload, loads any existing row with that ID, overwrites
        /// its fields and saves at once, so a missing row is inserted and an existing one is
        /// updated. Deleted is taken from the revision, not from the payload.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_CompanyFarmRxandReportsNote_V1 object_V1 = JsonConvert.DeserializeObject<Obj_CompanyFarmRxandReportsNote_V1>(revision.ObjectData);
                CompanyFarmRxandReportsNote companyfarmrxandreportsnote = new CompanyFarmRxandReportsNote(revision.DBInfo, object_V1.CompanyFarmRxandReportsNoteID);
                companyfarmrxandreportsnote.CompanyFarmRxandReportsNoteID = object_V1.CompanyFarmRxandReportsNoteID;
                companyfarmrxandreportsnote.CompanyID = object_V1.CompanyID;
                companyfarmrxandreportsnote.FarmID = object_V1.FarmID;
                companyfarmrxandreportsnote.Season = object_V1.Season;
                companyfarmrxandreportsnote.Note = object_V1.Note;
                companyfarmrxandreportsnote.Deleted = revision.Deleted;
                // The converted revision goes to Save(Revision), which saves with AddRevision
                // false.
                Revision databaseRevision = revision.ToDatabaseRevision(object_V1.CompanyFarmRxandReportsNoteID, companyfarmrxandreportsnote);
                companyfarmrxandreportsnote.Save(databaseRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                // Any failure, such as malformed JSON, a null payload or a database error, becomes
                // a failed result carrying the full exception text; nothing is rethrown.
                result.Success = false;
                result.ErrorMessage = "Obj_CompanyFarmRxandReportsNote_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
        //CropRecordsPCL version
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            // Queued path: nothing touches the database here. The row and its revision are added
            // to FastUpdates for a later batched write, where the row's FastInsert2 runs an INSERT
            // OR REPLACE.
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_CompanyFarmRxandReportsNote_V1 object_V1 = JsonConvert.DeserializeObject<Obj_CompanyFarmRxandReportsNote_V1>(revision.ObjectData);
                CompanyFarmRxandReportsNote_FastUpdate companyfarmrxandreportsnote = new CompanyFarmRxandReportsNote_FastUpdate();
                companyfarmrxandreportsnote.CompanyFarmRxandReportsNoteID = object_V1.CompanyFarmRxandReportsNoteID;
                companyfarmrxandreportsnote.CompanyID = object_V1.CompanyID;
                companyfarmrxandreportsnote.FarmID = object_V1.FarmID;
                companyfarmrxandreportsnote.Season = object_V1.Season;
                companyfarmrxandreportsnote.Note = object_V1.Note;
                companyfarmrxandreportsnote.Deleted = revision.Deleted;
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(object_V1.CompanyFarmRxandReportsNoteID, companyfarmrxandreportsnote.TableName);
                // The row is added before its revision, so each pair sits as row then revision
                // until the list is sorted.
                FastUpdates.Add(companyfarmrxandreportsnote);
                FastUpdates.Add(databaseRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                // An exception raised before the Add calls leaves FastUpdates unchanged.
                result.Success = false;
                result.ErrorMessage = "Obj_CompanyFarmRxandReportsNote_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
    }
}
