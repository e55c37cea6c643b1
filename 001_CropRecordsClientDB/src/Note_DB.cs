/*
 * Maps one row of the SQLite notes table to a Note object and back. Load reads a row by id. Save
 * first checks whether the id is present and then runs either an UPDATE or an INSERT. Delete only
 * sets the row's deleted flag. Each method opens its own connection from DBInfo.ConnectionString,
 * and after a successful write or delete it reports the note's id, parent row id and type to
 * DBInfo.CREventSource, if one is set. Note_FastUpdate writes the same ten columns through a
 * command kept on a CommandWrapperSQLite, and Note_DB supplies the table's SQL and queues a
 * request to download notes again.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Fields such as DBInfo, Deleted, ExistsInDatabase, TableName and ObjectName are assigned here
    /// but not declared, so they come from BaseRow.
    /// </summary>
    [Serializable]
    public class Note : BaseRow, INote
    {
        #region INote Members
        //Public Members for database to xml/xml to database
        public Guid NoteID { get; set; } = Guid.Empty;

        /// <summary>
        /// The type is held as a plain int, because that is what the notetype column stores and
        /// what Note_Changed receives.
        /// </summary>
        private int _NoteType;
        /// <summary>
        /// Generic row code identifies this record by its NoteID.
        /// </summary>
        public override Guid RowID()
        {
            return this.NoteID;
        }
        /// <summary>
        /// The casts do no range check, so any integer read from the column becomes a NoteType
        /// value, even one the enum does not name.
        /// </summary>
        public CropRecordsPCL.Models.NoteType NoteType { get { return (CropRecordsPCL.Models.NoteType)_NoteType; } set { _NoteType = (int)value; } }
        //Public Members for database to xml/xml to database
        public Guid FarmContactID { get; set; } = Guid.Empty;
        /// <summary>
        /// String members start as empty strings, so a new note writes "" rather than null.
        /// </summary>
        public string NoteCategory { get; set; } = "";
        [JsonProperty]//This is to get NoteText to serialize as a property instead of public member
        public string NoteText { get; set; } = "";
        /// <summary>
        /// Defaults to the current UTC time when the object is built. It is stored as ticks and
        /// rebuilt with UTC kind in Load.
        /// </summary>
        public DateTime DateCreated { get; set; } = DateTime.UtcNow;
        public Guid ParentRowID { get; set; } = Guid.Empty;
        public Guid GPSLocationID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        #endregion
        #region CropRecordsClientDB Members

        #endregion

        /// <summary>
        /// Load, SaveObject, UpdateSaved, InsertNew and Delete log their caught exceptions through
        /// this logger.
        /// </summary>
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        #region Custom Variables
        /// <summary>
        /// The getter builds a new FarmContact from DBInfo and FarmContactID on every read. The
        /// setter keeps only the id, and null resets it to Guid.Empty.
        /// </summary>
        public CropRecordsClientDB.FarmContact FarmContact { get { return new CropRecordsClientDB.FarmContact(DBInfo, FarmContactID); } set { if (value != null) { FarmContactID = value.FarmContactID; } else { FarmContactID = Guid.Empty; } } }
        /// <summary>
        /// Behaves the same as FarmContact, but is typed as the interface so that callers of INote
        /// can use it.
        /// </summary>
        public IFarmContact IFarmContact { get { return new CropRecordsClientDB.FarmContact(DBInfo, FarmContactID); } set { if (value != null) { FarmContactID = value.FarmContactID; } else { FarmContactID = Guid.Empty; } } }
        /// <summary>
        /// The getter builds a new GPSLocation from the stored id on each read, and the setter
        /// copies the location's id.
        /// </summary>
        public CropRecordsClientDB.GPSLocation GPSLocation { get { return new CropRecordsClientDB.GPSLocation(DBInfo, GPSLocationID); } set { GPSLocationID = value.GPSLocationID; } }

        #endregion
        #region Custom Construct Methods

        /// <summary>
        /// Touches no database. NoteID stays Guid.Empty, so the first Save generates a new id and
        /// inserts a row.
        /// </summary>
        public Note(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// The result of Load is discarded. If no row matches, the object is cleared and NoteID
        /// returns to Guid.Empty, so check ExistsInDatabase afterwards.
        /// </summary>
        public Note(DBInfo dbinfo, Guid NoteID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(NoteID);
        }
        /// <summary>
        /// These names tell base row code which table and object kind this class maps. "note" is
        /// the same ObjectType that ReDownloadData requests.
        /// </summary>
        private void init()
        {
            this.TableName = "notes";
            this.ObjectName = "note";
        }
        #endregion

        #region INote Methods
        #region Read
        /// <summary>
        /// Re-reads the current NoteID from the database. With Guid.Empty, nothing is queried and
        /// the object is cleared.
        /// </summary>
        public bool Reload()
        {
            return Load(this.NoteID);
        }
        /// <summary>
        /// Returns true only when a row is found. When no row matches, or the id is Guid.Empty,
        /// every field is reset through Clear.
        /// </summary>
        public bool Load(Guid NoteIDToLoad)
        {
            bool ReturnValue = false;
            try
            {
                // The id is set first, but Clear resets it again when nothing is found, so it only
                // survives a successful read.
                this.NoteID = NoteIDToLoad;
                // An empty id skips the query entirely, leaves ReturnValue false, and so ends in
                // Clear.
                if (NoteIDToLoad != Guid.Empty)
                {
                    string Query = "SELECT * FROM notes WHERE noteid=@noteid";
                    using (SQLiteConnection Conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        Conn.Open();
                        using (SQLiteCommand Cmd = new SQLiteCommand(Query, Conn))
                        {
                            Cmd.Parameters.AddWithValue("@noteid", NoteIDToLoad);
                            using (DataTable Dt = new DataTable())
                            {
                                using (SQLiteDataAdapter Adp = new SQLiteDataAdapter(Cmd))
                                {
                                    Adp.Fill(Dt);
                                    if (Dt != null)
                                    {
                                        // noteid is the primary key, so at most one row can match,
                                        // and only the first row is read.
                                        if (Dt.Rows.Count > 0)
                                        {
                                            // SQLite returns INTEGER columns as Int64, hence the
                                            // long casts. If any cast throws, for example on a
                                            // NULL, the catch logs it and returns false without
                                            // calling Clear, so fields assigned before the failure
                                            // keep their new values.
                                            DataRow Dr = Dt.Rows[0];
                                            //columns From Database Go Here
                                            long in_notetype = (Int64)Dr["notetype"]; _NoteType = Convert.ToInt32(in_notetype);
                                            this.FarmContactID = (Guid)Dr["farmcontactid"];
                                            this.NoteCategory = Dr["notecategory"].ToString();
                                            this.NoteText = Dr["notetext"].ToString();
                                            // Ticks written by UpdateSaved or InsertNew are turned
                                            // back into a UTC DateTime. The column default of 0
                                            // yields DateTime.MinValue.
                                            long in_datecreated = (Int64)Dr["datecreated"]; this.DateCreated = new DateTime(in_datecreated, System.DateTimeKind.Utc);
                                            this.ParentRowID = (Guid)Dr["parentrowid"];
                                            this.GPSLocationID = (Guid)Dr["gpslocationid"];
                                            this.CompanyID = (Guid)Dr["companyid"];
                                            // Any nonzero value counts as deleted, and 0 counts as
                                            // live. Soft-deleted rows still load and simply report
                                            // Deleted as true.
                                            long in_deleted = (Int64)Dr["deleted"];this.Deleted=(in_deleted!=0);
                                            //Finish Processing
                                            ReturnValue = true;
                                            // Set only on a successful read. Clear sets it to
                                            // false on every other path.
                                            ExistsInDatabase = true;
                                        }
                                    }
                                }
                            }
                        }
                        Conn.Close();
                    }
                }
                // Covers both the empty-id case and the no-matching-row case.
                if (ReturnValue == false)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                // Exceptions here are logged and swallowed, so callers see only a false result.
                logger.Error(ex.ToString());
            }
            return ReturnValue;
        }
        /// <summary>
        /// NoteID is cleared along with the data, so after Clear the object no longer points at any
        /// row, and DateCreated is reset to now.
        /// </summary>
        private void Clear()
        {
            this.NoteID = Guid.Empty;
            this._NoteType = 0;
            this.FarmContactID = Guid.Empty;
            this.NoteCategory = "";
            this.NoteText = "";
            this.DateCreated = DateTime.UtcNow;
            this.Deleted = false;
            this.ParentRowID = Guid.Empty;
            this.GPSLocationID = Guid.Empty;
            this.CompanyID = Guid.Empty;
            ExistsInDatabase = false;
        }

        #endregion
        #region Save Methods
        /// <summary>
        /// Calls SaveObject(false), so this save does not call NewRevision.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false);
        }
        /// <summary>
        /// The plain Save records a new revision before writing.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }
        /// <summary>
        /// Unlike UpdateSaved and InsertNew, which catch their own errors and return false, this
        /// method logs and rethrows any exception raised during the existence check.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool ReturnValue = false;
            try
            {
                // A note that has never been saved gets a fresh guid here, so the lookup below
                // finds nothing and InsertNew runs.
                if (this.NoteID == Guid.Empty) { this.NoteID = Guid.NewGuid(); }
                bool RecordExists = false;
                // Existence is checked against the table itself rather than ExistsInDatabase. A
                // Note built with Note(dbinfo) whose NoteID is set to an id that already exists
                // therefore updates that row instead of inserting.
                string Query = "Select noteid From notes WHERE noteid=@noteid";
                using (SQLiteConnection Conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    Conn.Open();
                    using (SQLiteCommand Cmd = new SQLiteCommand(Query, Conn))
                    {
                        Cmd.Parameters.AddWithValue("@noteid", this.NoteID);
                        using (DataTable Dt = new DataTable())
                        {
                            using (SQLiteDataAdapter Adp = new SQLiteDataAdapter(Cmd))
                            {
                                Adp.Fill(Dt);
                                if (Dt != null)
                                {
                                    if (Dt.Rows.Count > 0)
                                    {
                                        RecordExists = true;
                                    }
                                }
                                if (RecordExists == true)
                                {
                                    // UpdateSaved and InsertNew each open a second connection
                                    // while this one is still open.
                                    ReturnValue = UpdateSaved(AddRevision);
                                }
                                else
                                {
                                    ReturnValue = InsertNew(AddRevision);
                                }
                            }
                        }
                    }
                    Conn.Close();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
                ReturnValue = false;
                throw;
            }
            return ReturnValue;
        }
        /// <summary>
        /// Writes every column for the row with this noteid. If no row matches, ExecuteNonQuery
        /// changes nothing and the method still returns true and raises the Update event.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool ReturnValue = false;
            try
            {
                // The revision call happens before the UPDATE, so it has already run even if the
                // write then fails.
                if (AddRevision) { NewRevision(); }
                string Query = "UPDATE notes SET notetype=@notetype,farmcontactid=@farmcontactid,notecategory=@notecategory,notetext=@notetext,deleted=@deleted,datecreated=@datecreated,parentrowid=@parentrowid,gpslocationid=@gpslocationid,companyid=@companyid  WHERE noteid=@noteid;";
                using (SQLiteConnection Conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    Conn.Open();
                    using (SQLiteCommand Cmd = new SQLiteCommand(Query, Conn))
                    {
                        //columns converted from database object here
                        Cmd.Parameters.AddWithValue("@notetype", _NoteType);
                        Cmd.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
                        Cmd.Parameters.AddWithValue("@notecategory", this.NoteCategory);
                        Cmd.Parameters.AddWithValue("@notetext", this.NoteText);
                        // Stored as a tick count in an INTEGER column, which Load reverses with
                        // new DateTime(ticks, Utc).
                        Cmd.Parameters.AddWithValue("@datecreated", this.DateCreated.Ticks);
                        // The bool is stored as 1 or 0 to match the INTEGER deleted column.
                        long in_deleted = this.Deleted ? 1 : 0; Cmd.Parameters.AddWithValue("@deleted", in_deleted);
                        Cmd.Parameters.AddWithValue("@noteid", this.NoteID);
                        Cmd.Parameters.AddWithValue("@parentrowid", this.ParentRowID);
                        Cmd.Parameters.AddWithValue("@gpslocationid", this.GPSLocationID);
                        Cmd.Parameters.AddWithValue("@companyid", this.CompanyID);
                        Cmd.ExecuteNonQuery();
                    }
                    Conn.Close();
                }
                ExistsInDatabase = true;
                // The event is raised only after the write has succeeded, and only when an event
                // source is attached.
                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.Note_Changed(this.NoteID, this.ParentRowID, _NoteType, CREventTypeVerb.Update); }
                ReturnValue = true;
            }
            catch (Exception ex)
            {
                logger.Error("Note UpdateSaved Failed: " + ex.ToString());
                ReturnValue = false;
            }
            return ReturnValue;
        }
        /// <summary>
        /// A duplicate noteid violates the notes_pkey primary key. The resulting exception is
        /// caught here, logged, and reported as false.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool ReturnValue = false;
            try
            {
                if (AddRevision) { NewRevision(); }
                string Query = "INSERT INTO notes (noteid,deleted,notetype,farmcontactid,notecategory,notetext,datecreated,parentrowid,gpslocationid,companyid) VALUES (@noteid,@deleted,@notetype,@farmcontactid,@notecategory,@notetext,@datecreated,@parentrowid,@gpslocationid,@companyid);";
                using (SQLiteConnection Conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    Conn.Open();
                    using (SQLiteCommand Cmd = new SQLiteCommand(Query, Conn))
                    {
                        //columns converted from database object here
                        Cmd.Parameters.AddWithValue("@notetype", _NoteType);
                        Cmd.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
                        Cmd.Parameters.AddWithValue("@notecategory", this.NoteCategory);
                        Cmd.Parameters.AddWithValue("@notetext", this.NoteText);
                        Cmd.Parameters.AddWithValue("@datecreated", this.DateCreated.Ticks);
                        long in_deleted = this.Deleted ? 1 : 0; Cmd.Parameters.AddWithValue("@deleted", in_deleted);
                        Cmd.Parameters.AddWithValue("@noteid", this.NoteID);
                        Cmd.Parameters.AddWithValue("@parentrowid", this.ParentRowID);
                        Cmd.Parameters.AddWithValue("@gpslocationid", this.GPSLocationID);
                        Cmd.Parameters.AddWithValue("@companyid", this.CompanyID);
                        Cmd.ExecuteNonQuery();
                    }
                    Conn.Close();
                }
                ExistsInDatabase = true;
                // Reports the new row with the Create verb, where UpdateSaved uses Update.
                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.Note_Changed(this.NoteID, this.ParentRowID, _NoteType, CREventTypeVerb.Create); }
                ReturnValue = true;
            }
            catch (Exception ex)
            {
                logger.Error("Note InsertNew Failed:" + ex.ToString());
                ReturnValue = false;
            }
            return ReturnValue;
        }
        #endregion
        #region Delete Methods
        /// <summary>
        /// The parameterless form records a deleted revision before the soft delete.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Soft delete: the row stays in the table with deleted=1. The in-memory object is then
        /// cleared and flagged Deleted, and the Destroy event carries the id, parent id and type
        /// captured before the clear.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool ReturnValue = false;
            try
            {
                if (AddRevision) { NewDeletedRevision(); }
                //Before we erase the note capture these for the event change we'll throw later
                Guid in_noteid = this.NoteID;
                Guid in_parentrowid = this.ParentRowID;
                int in_notetype = this._NoteType;
                DateTime in_modtime = DateTime.Now.ToUniversalTime();

                // Only the flag changes, and the other columns keep their values. A later Load of
                // this id still finds the row and sets Deleted to true.
                string Query = "UPDATE notes SET deleted=1 WHERE noteid=@noteid";
                using (SQLiteConnection Conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    Conn.Open();
                    using (SQLiteCommand Cmd = new SQLiteCommand(Query, Conn))
                    {
                        Cmd.Parameters.AddWithValue("@noteid", this.NoteID);
                        Cmd.ExecuteNonQuery();
                    }
                    Conn.Close();
                }

                // Clear empties NoteID, so calling Save afterwards would generate a new guid and
                // insert a separate row. Because Deleted is set just after Clear, that new row
                // would be written with deleted=1.
                Clear();
                this.Deleted = true;

                ReturnValue = true;
                // Uses the captured copies because Clear has already reset NoteID, ParentRowID and
                // _NoteType.
                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.Note_Changed(in_noteid, in_parentrowid, in_notetype, CREventTypeVerb.Destroy); }
            }
            catch (Exception ex)
            {
                logger.Error("Note Delete Failed: " + ex.ToString());
                ReturnValue = false;
            }
            return ReturnValue;
        }
        #endregion
        /// <summary>
        /// Attachment lookup is handed to Note_Manager.Attachments, with this note passed in.
        /// </summary>
        public List<CropRecordsPCL.Models.NoteAttachmentStub> IAttachments()
        {
            return Note_Manager.Attachments(this);
        }
        #endregion

    }
    /// <summary>
    /// Holds the values of one notes row as public fields and writes them in one statement through
    /// a shared command. It does not check for an existing row, record a revision or raise an
    /// event.
    /// </summary>
    public class Note_FastUpdate : IBaseRow_FastUpdate 
    {
        public Guid NoteID = Guid.Empty;
        /// <summary>
        /// A plain int here, unlike Note, which exposes a NoteType enum.
        /// </summary>
        public int NoteType = 0;
        public string NoteText = "";
        public DateTime DateCreated = DateTime.UtcNow;
        public Guid FarmContactID = Guid.Empty;
        public string NoteCategory = "";
        public bool Deleted = false;
        public Guid ParentRowID = Guid.Empty;
        public Guid GPSLocationID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;

        #region IBaseRow_FastUpdate
        public Guid UniqueRowID{get { return this.NoteID; }}
        /// <summary>
        /// Defaults to "notes". CompareTo reads this value, so changing it changes how instances
        /// sort.
        /// </summary>
        private string _TableName= "notes";
        public string TableName { get { return _TableName; } set { _TableName = value; } }

        /// <summary>
        /// With ReuseCommand false, Cmd1 is rebuilt on the wrapper's connection and given the SQL
        /// and ten parameters. With ReuseCommand true, the Cmd1 prepared by an earlier call is used
        /// as is, and only the values are refreshed before it runs.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cmw = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand Cmd = cmw.Cmd1;
            if (ReuseCommand == false)
            {
                // Any previous command is disposed before being replaced, so only one command per
                // wrapper stays alive.
                if (cmw.Cmd1 == null) { cmw.Cmd1 = cmw.Connection.CreateCommand(); }
                else { cmw.Cmd1.Dispose(); cmw.Cmd1 = cmw.Connection.CreateCommand(); }
                Cmd = cmw.Cmd1;
                Cmd.Parameters.Clear();
                // INSERT OR REPLACE keyed on the noteid primary key overwrites an existing row or
                // adds a new one, so no prior lookup is needed.
                string Query = "INSERT OR REPLACE INTO notes (noteid,deleted,notetype,farmcontactid,notecategory,notetext,datecreated,parentrowid,gpslocationid,companyid) VALUES (@noteid,@deleted,@notetype,@farmcontactid,@notecategory,@notetext,@datecreated,@parentrowid,@gpslocationid,@companyid);";
                Cmd.CommandText = Query;
                //Columns converted from database object here
                SQLiteParameter noteid = Cmd.CreateParameter();
                SQLiteParameter deleted = Cmd.CreateParameter();
                SQLiteParameter notetype = Cmd.CreateParameter();
                SQLiteParameter farmcontactid = Cmd.CreateParameter();
                SQLiteParameter notecategory = Cmd.CreateParameter();
                SQLiteParameter notetext = Cmd.CreateParameter();
                SQLiteParameter datecreated = Cmd.CreateParameter();
                SQLiteParameter parentrowid = Cmd.CreateParameter();
                SQLiteParameter gpslocationid = Cmd.CreateParameter();
                SQLiteParameter companyid = Cmd.CreateParameter();
                
                noteid.ParameterName = "@noteid";
                deleted.ParameterName = "@deleted";
                notetype.ParameterName = "@notetype";
                farmcontactid.ParameterName = "@farmcontactid";
                notecategory.ParameterName = "@notecategory";
                notetext.ParameterName = "@notetext";
                datecreated.ParameterName = "@datecreated";
                parentrowid.ParameterName = "@parentrowid";
                gpslocationid.ParameterName = "@gpslocationid";
                companyid.ParameterName = "@companyid";

                // The order of these Add calls fixes the indexes used below, with noteid at 0 and
                // companyid at 9, and both lists must stay in step.
                Cmd.Parameters.Add(noteid);
                Cmd.Parameters.Add(deleted);
                Cmd.Parameters.Add(notetype);
                Cmd.Parameters.Add(farmcontactid);
                Cmd.Parameters.Add(notecategory);
                Cmd.Parameters.Add(notetext);
                Cmd.Parameters.Add(datecreated);
                Cmd.Parameters.Add(parentrowid);
                Cmd.Parameters.Add(gpslocationid);
                Cmd.Parameters.Add(companyid);
            }
            // Values are assigned by position rather than by name, so a reused command only needs
            // its values refreshed.
            Cmd.Parameters[0].Value = this.NoteID;
            long in_deleted = this.Deleted ? 1 : 0;Cmd.Parameters[1].Value = in_deleted;
            Cmd.Parameters[2].Value = this.NoteType;
            Cmd.Parameters[3].Value = this.FarmContactID;
            Cmd.Parameters[4].Value = this.NoteCategory;
            Cmd.Parameters[5].Value = this.NoteText;
            // Uses the same tick encoding as Note, so Load can read rows written here.
            Cmd.Parameters[6].Value = this.DateCreated.Ticks;
            Cmd.Parameters[7].Value = this.ParentRowID;
            Cmd.Parameters[8].Value = this.GPSLocationID;
            Cmd.Parameters[9].Value = this.CompanyID;
            Cmd.ExecuteNonQuery();
        }
        #endregion
        #region IComparable
        /// <summary>
        /// Orders rows only by table name using StringLogicalComparer. Two Note_FastUpdate
        /// instances with the default name compare as equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
        #endregion
    }


    /// <summary>
    /// Carries a note's type, id and parent row id alongside the base CR_EventArgs data.
    /// </summary>
    public class Note_EventArgs : CR_EventArgs
    {
        public int NoteType = 0;
        public Guid NoteID = Guid.Empty;
        public Guid ParentRowID = Guid.Empty;
    }

    /// <summary>
    /// CreateTable and Update1 only append SQL text to the caller's list and execute nothing
    /// themselves.
    /// </summary>
    public static class Note_DB
    {
        public static void CreateTable(List<String> ChangesToMake)
        {
            // The GUID columns are NOT NULL, and Note and Note_FastUpdate always supply a guid for
            // each. The INTEGER columns default to 0.
            ChangesToMake.Add("CREATE TABLE notes(noteid GUID NOT NULL,deleted INTEGER DEFAULT 0,notecategory text,farmcontactid GUID NOT NULL,notetext text,notetype INTEGER DEFAULT 0,datecreated INTEGER DEFAULT 0,gpslocationid GUID NOT NULL,parentrowid GUID NOT NULL,companyid GUID NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',CONSTRAINT notes_pkey PRIMARY KEY (noteid));");
        }
        /// <summary>
        /// No seed rows are inserted for notes.
        /// </summary>
        public static void InitializeData(DBInfo dbinfo)
        {

        }
        public static void Update1(List<String> ChangesToMake)
        {
            // Adds companyid to a notes table that lacks it. CreateTable already defines this
            // column for new tables.
            ChangesToMake.Add("ALTER TABLE notes ADD COLUMN companyid GUID DEFAULT '00000000-0000-0000-0000-000000000000'");
        }
        /// <summary>
        /// Queues a one-time download request rather than fetching any data. It is saved through
        /// the login DBInfo, tagged with this device's id and the given queue sequence, and starts
        /// with Errors set to false.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
        {
            DBInfo lgi = clientDeviceUser.LoginDBInfo;//Using the LoginDBInfo to save the onetime download request
            TableDataRequest tableDataRequest = new TableDataRequest(lgi);
            tableDataRequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            tableDataRequest.ObjectType = "note";
            tableDataRequest.QueueSeq = queueSeq;
            tableDataRequest.Errors = false;
            tableDataRequest.Save();
        }
    }
}
