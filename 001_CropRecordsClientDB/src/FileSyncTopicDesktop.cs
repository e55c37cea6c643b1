/*
 * Maps one row of the SQLite table filesynctopics to an in-memory object and moves it between the
 * two. Load and Reload read a row by its ID into the private fields through LoadFromDataRow. Save
 * checks whether the ID already has a row and then runs either an UPDATE or an INSERT, and Delete
 * removes the row and wipes the fields with Clear. Those paths each open their own connection from
 * FileSyncDBInfo and run inside SqliteDatabaseLocker.LockDatabaseAsync. FastInsert2 and
 * FastInsert3 write the same 26 columns through a command owned by a caller-supplied wrapper, so a
 * batch of rows can share one command; they take no lock themselves. Booleans are stored as 0/1
 * integers and read back by a non-zero test.
 */
using CropRecordsClientDB.Database;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System;
using System.Data;
using System.Data.SQLite;
using System.Threading.Tasks;
using CropRecordsPCL.Helper;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Implements two pairs of fast-update and comparison interfaces; the two CompareTo overloads
    /// at the end give rows of either kind the same ordering, by table name only.
    /// </summary>
    public class FileSyncTopicDesktop : IFileSyncTopic, IFileSyncTopicBase, IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>, IBaseRow_FastUpdate3, IComparable<IBaseRow_FastUpdate3>
    {
        /// <summary>
        /// Identifies this instance in memory only: it is generated once when the object is built
        /// and no query reads or writes it. Neither Load nor Clear changes it, so two objects
        /// loaded from the same row still have different UniqueRowID values.
        /// </summary>
        public Guid UniqueRowID { get { return _UniqueRowID; } }

        private Guid _UniqueRowID = Guid.NewGuid(); //not database

        /// <summary>
        /// Supplies the connection string for the locked query paths (Load, Save, Delete), each of
        /// which opens and closes its own SQLiteConnection from it. Replacing it through the setter
        /// redirects every later call of those methods but not the fast inserts, which use the
        /// wrapper's connection.
        /// </summary>
        private DBInfo _FileSyncDBInfo; //not database
        public DBInfo FileSyncDBInfo
        {
            get
            {
                return _FileSyncDBInfo;
            }
            set { _FileSyncDBInfo = value; }
        }

        /// <summary>
        /// Constant table name that CompareTo orders on; the SQL strings below spell the table name
        /// out themselves, so changing this alone redirects no query.
        /// </summary>
        public string TableName { get { return "filesynctopics"; } }

        /// <summary>
        /// Key for every query. Guid.Empty means no row yet: Load then skips the database and Save
        /// generates a new ID before writing.
        /// </summary>
        private Guid _FileSyncTopicID = Guid.Empty;
        public Guid FileSyncTopicID { get { return _FileSyncTopicID; } set { _FileSyncTopicID = value; } }

        private string _Description = "";
        public string Description { get { return _Description; } set { _Description = value; } }

        private string _TopicType = "";
        public string TopicType { get { return _TopicType; } set { _TopicType = value; } }

        private string _ParentObjectType = "";
        public string ParentObjectType { get { return _ParentObjectType; } set { _ParentObjectType = value; } }

        private string _FolderLocation = "";
        public string FolderLocation { get { return _FolderLocation; } set { _FolderLocation = value; } }

        private Guid _ParentTopicID = Guid.Empty;
        public Guid ParentTopicID { get { return _ParentTopicID; } set { _ParentTopicID = value; } }

        private string _PathRelativeToParent = "";
        public string PathRelativeToParent { get { return _PathRelativeToParent; } set { _PathRelativeToParent = value; } }

        private Guid _CompanyID = Guid.Empty;
        public Guid CompanyID { get { return _CompanyID; } set { _CompanyID = value; } }

        private Guid _FarmID = Guid.Empty;
        public Guid FarmID { get { return _FarmID; } set { _FarmID = value; } }

        private Guid _FieldID = Guid.Empty;
        public Guid FieldID { get { return _FieldID; } set { _FieldID = value; } }

        /// <summary>
        /// This and the other flags down to _Active are persisted as a long 0 or 1 and read back
        /// with a non-zero test, so a stored 2 loads as true and is written again as 1.
        /// </summary>
        private bool _Locked;
        public bool Locked { get { return _Locked; } set { _Locked = value; } }

        private bool _CanRead;
        public bool CanRead { get { return _CanRead; } set { _CanRead = value; } }

        private bool _CanWrite;
        public bool CanWrite { get { return _CanWrite; } set { _CanWrite = value; } }

        private bool _CanDelete;
        public bool CanDelete { get { return _CanDelete; } set { _CanDelete = value; } }

        private bool _IsOwner;
        public bool IsOwner { get { return _IsOwner; } set { _IsOwner = value; } }

        private bool _Active;
        public bool Active { get { return _Active; } set { _Active = value; } }

        /// <summary>
        /// Becomes true only after a successful load, update or insert; Clear and the start of Load
        /// reset it to false.
        /// </summary>
        private bool _ExistsInDatabase = false; //not database
        public bool ExistsInDatabase { get { return _ExistsInDatabase; } set { _ExistsInDatabase = value; } }

        /// <summary>
        /// These three auto-properties appear in no column list below, so Load, Save and the fast
        /// inserts neither read nor write them, and Clear leaves them untouched.
        /// </summary>
        public bool AvailableOnMobile { get; set; } = false;
        public bool AvailableOnDesktop { get; set; } = false;
        public bool Deactivated { get; set; } = false;
        /// <summary>
        /// Read back by wrapping the folderpath column's text in a new FilePathApp; an empty path
        /// is the default for a new or cleared object.
        /// </summary>
        public FilePathApp FolderPath { get { return _FolderPath; } set { _FolderPath = value; } }
        private FilePathApp _FolderPath = new FilePathApp("");
        public string LastTopicHistoryVersion { get { return _LastTopicHistoryVersion; } set { _LastTopicHistoryVersion = value; } }
        private string _LastTopicHistoryVersion = "";
        public string LastArchiveHistoryVersion { get { return _LastArchiveHistoryVersion; } set { _LastArchiveHistoryVersion = value; } }
        private string _LastArchiveHistoryVersion = "";
        /// <summary>
        /// Persisted as a 64-bit integer; LoadFromDataRow unboxes it straight to long, so the
        /// column must hold an integer rather than NULL or text.
        /// </summary>
        private long _TopicChangedTicks = 0;
        public long TopicChangedTicks { get { return _TopicChangedTicks; } set { _TopicChangedTicks = value; } }
        private bool _NewTopic = false;
        public bool NewTopic { get { return _NewTopic; } set { _NewTopic = value; } }

        private bool _FiltersChanged = false;
        public bool FiltersChanged { get { return _FiltersChanged; } set { _FiltersChanged = value; } }

        /// <summary>
        /// Paired with MoveToFolderErrorMessage and MoveToFolderError; saved as the path's
        /// ToString() text and rebuilt into a FilePathApp on load.
        /// </summary>
        private FilePathApp _MoveToFolderPath = new FilePathApp("");
        public FilePathApp MoveToFolderPath { get { return _MoveToFolderPath; } set { _MoveToFolderPath = value; } }

        private string _MoveToFolderErrorMessage = "";
        public string MoveToFolderErrorMessage { get { return _MoveToFolderErrorMessage; } set { _MoveToFolderErrorMessage = value; } }

        private bool _MoveToFolderError = false;
        public bool MoveToFolderError { get { return _MoveToFolderError; } set { _MoveToFolderError = value; } }

        private bool _FolderPathOwner = false;
        public bool FolderPathOwner { get { return _FolderPathOwner; } set { _FolderPathOwner = value; } }

        /// <summary>
        /// Only the database info is taken here; all row fields start at their defaults
        /// (Guid.Empty, empty strings, false, 0) until Load, LoadFromDataRow or the setters fill
        /// them.
        /// </summary>
        public FileSyncTopicDesktop(DBInfo fileSyncDBInfo)
        {
            _FileSyncDBInfo = fileSyncDBInfo;
        }

        /// <summary>
        /// Re-reads the row for the current ID. After a failed Load the ID has already been cleared
        /// to Guid.Empty, so a following Reload returns false without touching the database.
        /// </summary>
        public async Task<bool> Reload()
        {
            return await Load(_FileSyncTopicID).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns true only when a row with IDToLoad was found and copied in. On false every field
        /// is reset by Clear, including the ID, so afterwards the object no longer holds the
        /// requested ID.
        /// </summary>
        public async Task<bool> Load(Guid IDToLoad)
        {
            // The ID and the existence flag are set before the lookup so that LoadQuery binds this
            // ID and a lookup that finds nothing starts from ExistsInDatabase false.
            _FileSyncTopicID = IDToLoad;
            _ExistsInDatabase = false;
            bool Retval = false;
            // Guid.Empty is never queried; the method falls through to Clear and returns false.
            if (_FileSyncTopicID != Guid.Empty)
            {
                // The query runs inside the shared database lock; Retval is captured by the lambda
                // and read only after the awaited lock call has completed.
                await SqliteDatabaseLocker.LockDatabaseAsync(() =>
                {
                    Retval = LoadQuery(IDToLoad);
                }).ConfigureAwait(false);
            }

            // Clearing on a miss keeps the object from mixing values of an earlier row with the
            // new ID.
            if (!Retval)
            {
                Clear();
            }
            return Retval;
        }

        /// <summary>
        /// Runs synchronously under the caller's lock. It fills a DataTable with every column of
        /// the matching rows and copies only the first one; any further rows with the same ID are
        /// ignored.
        /// </summary>
        private bool LoadQuery(Guid IDToLoad)
        {
            bool Retval = false;
            string query = "SELECT * FROM filesynctopics WHERE filesynctopicid=@filesynctopicid";
            // The using blocks dispose the connection, command and adapter even when Fill throws;
            // such an exception propagates out through Load and skips its Clear call.
            using (SQLiteConnection c = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(query, c))
                {
                    cmd.Parameters.AddWithValue("@filesynctopicid", IDToLoad);

                    using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        // dt was constructed just above, so the row count alone decides the
                        // outcome: zero rows leaves Retval false and ExistsInDatabase false.
                        if (dt is not null && dt.Rows.Count > 0)
                        {
                            _ExistsInDatabase = true;
                            DataRow dr = dt.Rows[0];
                            LoadFromDataRow(dr);
                            Retval = true;
                            _ExistsInDatabase = true;
                        }
                    }
                }
                c.Close();
            }
            return Retval;
        }

        /// <summary>
        /// Public so a caller holding a row from a wider query can fill an object without a per-row
        /// lookup. The row must contain every column named below, with Guid columns holding Guid
        /// values and the flag and tick columns holding Int64: a missing column throws
        /// ArgumentException and a DBNull in a cast column throws InvalidCastException. Text
        /// columns that are NULL become empty strings through DBNull.ToString().
        /// </summary>
        public void LoadFromDataRow(DataRow dr1)
        {
            _FileSyncTopicID = (Guid)dr1["filesynctopicid"];
            _Description = dr1["description"].ToString();
            _TopicType = dr1["topictype"].ToString();
            _ParentObjectType = dr1["parentobjecttype"].ToString();
            _FolderLocation = dr1["folderlocation"].ToString();
            _ParentTopicID = (Guid)dr1["parenttopicid"];
            _PathRelativeToParent = dr1["pathrelativetoparent"].ToString();
            _CompanyID = (Guid)dr1["companyid"];
            _FarmID = (Guid)dr1["farmid"];
            _FieldID = (Guid)dr1["fieldid"];
            // Each flag column is turned into a bool by a non-zero test, e.g. locked = 0 gives
            // false and locked = 1 gives true.
            long Lockedint = ((long)dr1["locked"]);
            _Locked = Lockedint != 0;
            long CanReadint = ((long)dr1["canread"]);
            _CanRead = CanReadint != 0;
            long CanWriteint = ((long)dr1["canwrite"]);
            _CanWrite = CanWriteint != 0;
            long CanDeleteint = ((long)dr1["candelete"]);
            _CanDelete = CanDeleteint != 0;
            long IsOwnerint = ((long)dr1["isowner"]);
            _IsOwner = IsOwnerint != 0;
            long Activeint = ((long)dr1["active"]);
            _Active = Activeint != 0;
            // A NULL folderpath becomes an empty string, giving the same empty FilePathApp that
            // Clear uses.
            _FolderPath = new FilePathApp(dr1["folderpath"].ToString());
            _LastTopicHistoryVersion = dr1["lasttopichistoryversion"].ToString();
            _LastArchiveHistoryVersion = dr1["lastarchivehistoryversion"].ToString();
            _TopicChangedTicks = (long)dr1["topicchangedticks"];
            long NewTopicint = ((long)dr1["newtopic"]);
            _NewTopic = NewTopicint != 0;
            long FiltersChangedint = ((long)dr1["filterschanged"]);
            _FiltersChanged = FiltersChangedint != 0;
            _MoveToFolderPath = new FilePathApp(dr1["movetofolderpath"].ToString());
            _MoveToFolderErrorMessage = dr1["movetofoldererrormessage"].ToString();
            long MoveToFolderErrorint = ((long)dr1["movetofoldererror"]);
            _MoveToFolderError = MoveToFolderErrorint != 0;
            long FolderPathOwnerint = ((long)dr1["folderpathowner"]);
            _FolderPathOwner = FolderPathOwnerint != 0;
            _ExistsInDatabase = true;
        }

        /// <summary>
        /// Resets every persisted field and ExistsInDatabase to the same values the field
        /// initializers use. UniqueRowID, FileSyncDBInfo and the auto-properties AvailableOnMobile,
        /// AvailableOnDesktop and Deactivated are left as they are.
        /// </summary>
        private void Clear()
        {
            _FileSyncTopicID = Guid.Empty;
            _Description = "";
            _TopicType = "";
            _ParentObjectType = "";
            _FolderLocation = "";
            _ParentTopicID = Guid.Empty;
            _PathRelativeToParent = "";
            _CompanyID = Guid.Empty;
            _FarmID = Guid.Empty;
            _FieldID = Guid.Empty;
            _Locked = false;
            _CanRead = false;
            _CanWrite = false;
            _CanDelete = false;
            _IsOwner = false;
            _Active = false;
            _FolderPath = new FilePathApp("");
            _LastTopicHistoryVersion = "";
            _LastArchiveHistoryVersion = "";
            _TopicChangedTicks = 0;
            _NewTopic = false;
            _FiltersChanged = false;
            _ExistsInDatabase = false;
            _MoveToFolderPath = new FilePathApp("");
            _MoveToFolderErrorMessage = "";
            _MoveToFolderError = false;
            _FolderPathOwner = false;
        }

        /// <summary>
        /// Writes the row as an update or an insert. An empty ID is first replaced with a new Guid,
        /// so a freshly built object is inserted under a new ID, and that ID stays in the object
        /// for later calls.
        /// </summary>
        public async Task Save()
        {
            if (_FileSyncTopicID == Guid.Empty)
            {
                _FileSyncTopicID = Guid.NewGuid();
            }
            bool AlreadyExists = false;
            // The existence check and the following write are two separate LockDatabaseAsync
            // calls, so the lock is released and taken again between them.
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                // SaveQuery only reports whether a row exists; it writes nothing.
                AlreadyExists = SaveQuery();
            }).ConfigureAwait(false);
            // A found row is overwritten column by column with UPDATE; otherwise a plain INSERT
            // adds it.
            if (AlreadyExists)
            {
                await UpdateSaved().ConfigureAwait(false);
            }
            else
            {
                await InsertNew().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Returns true when at least one row already has the current ID. Only the ID column is
        /// selected, since just the row count matters here.
        /// </summary>
        private bool SaveQuery()
        {
            //check existing
            bool Retval = false;
            string QueryAlreadyExists = "SELECT filesynctopicid FROM filesynctopics WHERE filesynctopicid=@filesynctopicid";
            using (SQLiteConnection con = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(QueryAlreadyExists, con))
                {
                    con.Open();
                    cmd.Parameters.AddWithValue("@filesynctopicid", _FileSyncTopicID);
                    using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt is not null && dt.Rows.Count > 0)
                        {
                            Retval = true;
                        }
                    }
                }
                con.Close();
            }
            return Retval;
        }

        /// <summary>
        /// Takes the database lock and runs the UPDATE; Save calls it only after the existence
        /// check found a row.
        /// </summary>
        private async Task UpdateSaved()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                UpdateSavedQuery();
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Writes every persisted field except the ID, which is the WHERE key. An ID with no row
        /// matches nothing and changes nothing, yet ExistsInDatabase is still set true afterwards.
        /// </summary>
        private void UpdateSavedQuery()
        {
            string query = "update filesynctopics SET description=@description,topictype=@topictype,parentobjecttype=@parentobjecttype ,folderlocation=@folderlocation ,parenttopicid=@parenttopicid ,pathrelativetoparent=@pathrelativetoparent ,companyid=@companyid ,farmid=@farmid ,fieldid=@fieldid ,locked=@locked ,canread=@canread ,canwrite=@canwrite ,candelete=@candelete ,isowner=@isowner ,active=@active ,folderpath=@folderpath ,lasttopichistoryversion=@lasttopichistoryversion ,lastarchivehistoryversion=@lastarchivehistoryversion ,topicchangedticks=@topicchangedticks ,newtopic=@newtopic ,filterschanged=@filterschanged ,movetofolderpath=@movetofolderpath ,movetofoldererrormessage=@movetofoldererrormessage ,movetofoldererror=@movetofoldererror ,folderpathowner=@folderpathowner  WHERE filesynctopicid=@filesynctopicid";
            using (SQLiteConnection con = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                con.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(query, con))
                {
                    cmd.Parameters.AddWithValue("@description", _Description);
                    cmd.Parameters.AddWithValue("@topictype", _TopicType);
                    cmd.Parameters.AddWithValue("@parentobjecttype", _ParentObjectType);
                    cmd.Parameters.AddWithValue("@folderlocation", _FolderLocation);
                    cmd.Parameters.AddWithValue("@parenttopicid", _ParentTopicID);
                    cmd.Parameters.AddWithValue("@pathrelativetoparent", _PathRelativeToParent);
                    cmd.Parameters.AddWithValue("@companyid", _CompanyID);
                    cmd.Parameters.AddWithValue("@farmid", _FarmID);
                    cmd.Parameters.AddWithValue("@fieldid", _FieldID);
                    // Flags are bound as long rather than bool so the stored values are exactly
                    // the integers that LoadFromDataRow unboxes.
                    long Lockedint = _Locked ? 1 : 0;
                    cmd.Parameters.AddWithValue("@locked", Lockedint);
                    long CanReadint = _CanRead ? 1 : 0;
                    cmd.Parameters.AddWithValue("@canread", CanReadint);
                    long CanWriteint = _CanWrite ? 1 : 0;
                    cmd.Parameters.AddWithValue("@canwrite", CanWriteint);
                    long CanDeleteint = _CanDelete ? 1 : 0;
                    cmd.Parameters.AddWithValue("@candelete", CanDeleteint);
                    long IsOwnerint = _IsOwner ? 1 : 0;
                    cmd.Parameters.AddWithValue("@isowner", IsOwnerint);
                    long Activeint = _Active ? 1 : 0;
                    cmd.Parameters.AddWithValue("@active", Activeint);
                    cmd.Parameters.AddWithValue("@folderpath", _FolderPath);
                    cmd.Parameters.AddWithValue("@lasttopichistoryversion", _LastTopicHistoryVersion);
                    cmd.Parameters.AddWithValue("@lastarchivehistoryversion", _LastArchiveHistoryVersion);
                    cmd.Parameters.AddWithValue("@topicchangedticks", _TopicChangedTicks);
                    // The ID is bound here for the WHERE clause; parameters are matched by name in
                    // this command, so their order in this list does not matter.
                    cmd.Parameters.AddWithValue("@filesynctopicid", _FileSyncTopicID);
                    long NewTopicint = _NewTopic ? 1 : 0;
                    cmd.Parameters.AddWithValue("@newtopic", NewTopicint);
                    long FiltersChangedint = _FiltersChanged ? 1 : 0;
                    cmd.Parameters.AddWithValue("@filterschanged", FiltersChangedint);
                    // The move-to path is bound as its ToString() text, the same text
                    // LoadFromDataRow wraps in a new FilePathApp.
                    cmd.Parameters.AddWithValue("@movetofolderpath", _MoveToFolderPath.ToString());
                    cmd.Parameters.AddWithValue("@movetofoldererrormessage", _MoveToFolderErrorMessage);
                    long MoveToFolderErrorint = _MoveToFolderError ? 1 : 0;
                    cmd.Parameters.AddWithValue("@movetofoldererror", MoveToFolderErrorint);
                    long FolderPathOwnerint = _FolderPathOwner ? 1 : 0;
                    cmd.Parameters.AddWithValue("@folderpathowner", FolderPathOwnerint);
                    cmd.ExecuteNonQuery();
                }
                con.Close();
            }
            _ExistsInDatabase = true;
        }

        /// <summary>
        /// Takes the database lock and runs the INSERT; Save calls it only when the existence check
        /// found no row.
        /// </summary>
        private async Task InsertNew()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                InsertNewQuery();
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Inserts a new row with all 26 columns; if the table enforces a unique filesynctopicid, a
        /// row already holding this ID makes the INSERT throw, which Save's check is there to
        /// avoid.
        /// </summary>
        private void InsertNewQuery()
        {
            string query = "insert into filesynctopics(filesynctopicid,description,topictype,parentobjecttype,folderlocation,parenttopicid,pathrelativetoparent,companyid,farmid,fieldid,locked,canread,canwrite,candelete,isowner,active,folderpath,lasttopichistoryversion,lastarchivehistoryversion,topicchangedticks,newtopic,filterschanged,movetofolderpath,movetofoldererrormessage,movetofoldererror,folderpathowner) VALUES(@filesynctopicid,@description,@topictype,@parentobjecttype,@folderlocation,@parenttopicid,@pathrelativetoparent,@companyid,@farmid,@fieldid,@locked,@canread,@canwrite,@candelete,@isowner,@active,@folderpath,@lasttopichistoryversion,@lastarchivehistoryversion,@topicchangedticks,@newtopic,@filterschanged,@movetofolderpath,@movetofoldererrormessage,@movetofoldererror,@folderpathowner)";
            using (SQLiteConnection con = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                con.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(query, con))
                {
                    cmd.Parameters.AddWithValue("@filesynctopicid", _FileSyncTopicID);
                    cmd.Parameters.AddWithValue("@description", _Description);
                    cmd.Parameters.AddWithValue("@topictype", _TopicType);
                    cmd.Parameters.AddWithValue("@parentobjecttype", _ParentObjectType);
                    cmd.Parameters.AddWithValue("@folderlocation", _FolderLocation);
                    cmd.Parameters.AddWithValue("@parenttopicid", _ParentTopicID);
                    cmd.Parameters.AddWithValue("@pathrelativetoparent", _PathRelativeToParent);
                    cmd.Parameters.AddWithValue("@companyid", _CompanyID);
                    cmd.Parameters.AddWithValue("@farmid", _FarmID);
                    cmd.Parameters.AddWithValue("@fieldid", _FieldID);
                    long Lockedint = _Locked ? 1 : 0;
                    cmd.Parameters.AddWithValue("@locked", Lockedint);
                    long CanReadint = _CanRead ? 1 : 0;
                    cmd.Parameters.AddWithValue("@canread", CanReadint);
                    long CanWriteint = _CanWrite ? 1 : 0;
                    cmd.Parameters.AddWithValue("@canwrite", CanWriteint);
                    long CanDeleteint = _CanDelete ? 1 : 0;
                    cmd.Parameters.AddWithValue("@candelete", CanDeleteint);
                    long IsOwnerint = _IsOwner ? 1 : 0;
                    cmd.Parameters.AddWithValue("@isowner", IsOwnerint);
                    long Activeint = _Active ? 1 : 0;
                    cmd.Parameters.AddWithValue("@active", Activeint);
                    cmd.Parameters.AddWithValue("@folderpath", _FolderPath);
                    cmd.Parameters.AddWithValue("@lasttopichistoryversion", _LastTopicHistoryVersion);
                    cmd.Parameters.AddWithValue("@lastarchivehistoryversion", _LastArchiveHistoryVersion);
                    cmd.Parameters.AddWithValue("@topicchangedticks", _TopicChangedTicks);
                    long NewTopicint = _NewTopic ? 1 : 0;
                    cmd.Parameters.AddWithValue("@newtopic", NewTopicint);
                    long FiltersChangedint = _FiltersChanged ? 1 : 0;
                    cmd.Parameters.AddWithValue("@filterschanged", FiltersChangedint);
                    cmd.Parameters.AddWithValue("@movetofolderpath", _MoveToFolderPath.ToString());
                    cmd.Parameters.AddWithValue("@movetofoldererrormessage", _MoveToFolderErrorMessage);
                    long MoveToFolderErrorint = _MoveToFolderError ? 1 : 0;
                    cmd.Parameters.AddWithValue("@movetofoldererror", MoveToFolderErrorint);
                    long FolderPathOwnerint = _FolderPathOwner ? 1 : 0;
                    cmd.Parameters.AddWithValue("@folderpathowner", FolderPathOwnerint);
                    cmd.ExecuteNonQuery();
                }
                con.Close();
            }
            // Set only after ExecuteNonQuery returns; a failed insert throws past this line and
            // leaves the flag as it was.
            _ExistsInDatabase = true;
        }

        /// <summary>
        /// Deletes the row for the current ID under the database lock and then clears the object,
        /// so the ID becomes Guid.Empty and a later Save inserts under a new ID instead of
        /// restoring the old row.
        /// </summary>
        public async Task Delete()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                DeleteQuery();
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Deleting an ID that has no row affects nothing but still clears the object. Clear runs
        /// only after ExecuteNonQuery returns, so if the delete throws the fields are kept.
        /// </summary>
        private void DeleteQuery()
        {
            string query = "DELETE FROM filesynctopics WHERE filesynctopicid=@filesynctopicid";
            using (SQLiteConnection c = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(query, c))
                {
                    c.Open();
                    cmd.Parameters.AddWithValue("@filesynctopicid", _FileSyncTopicID);

                    cmd.ExecuteNonQuery();

                    Clear();
                }
                c.Close();
            }
        }

        /// <summary>
        /// Writes this row with INSERT OR REPLACE through the command held by a
        /// CommandWrapperSQLite; any other wrapper type makes the cast throw InvalidCastException.
        /// With ReuseCommand false the wrapper's command is disposed and rebuilt from its
        /// connection with the SQL text and 26 named parameters; with ReuseCommand true the
        /// existing command and parameters are used as they are, so an earlier call must have built
        /// them. Only values change per row, so a batch can share one command. No database lock is
        /// taken and ExistsInDatabase is not changed.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cmdwrapper2 = (CommandWrapperSQLite)commandWrapper;
            // Read before the branch so the reuse path works on the wrapper's existing command; if
            // ReuseCommand is true and no command was ever built, this is null and the first
            // parameter access below throws.
            SQLiteCommand _Cmd1 = cmdwrapper2.Cmd1;
            if (!ReuseCommand)
            {
                if (cmdwrapper2.Cmd1 is null)
                {
                    // First setup on a new wrapper: no command exists yet, so one is created from
                    // the wrapper's connection.
                    cmdwrapper2.Cmd1 = cmdwrapper2.Connection.CreateCommand();
                }
                else
                {
                    // The wrapper holds the command, so the old one is disposed before a new one
                    // replaces it there.
                    cmdwrapper2.Cmd1.Dispose();
                    cmdwrapper2.Cmd1 = cmdwrapper2.Connection.CreateCommand();
                }
                _Cmd1 = cmdwrapper2.Cmd1;
                _Cmd1.Parameters.Clear();
                // In SQLite, INSERT OR REPLACE deletes any existing row that would break a
                // uniqueness constraint and inserts the new one, so one call serves new and
                // existing rows without the check Save does.
                string sqlstr = "INSERT OR REPLACE INTO filesynctopics (";
                sqlstr += "filesynctopicid,description,topictype,parentobjecttype,folderlocation,parenttopicid,pathrelativetoparent,companyid,farmid,fieldid,locked,canread,canwrite,candelete,isowner,active,folderpath,lasttopichistoryversion,lastarchivehistoryversion,topicchangedticks,newtopic,filterschanged,movetofolderpath,movetofoldererrormessage,movetofoldererror,folderpathowner) VALUES(@filesynctopicid,@description,@topictype,@parentobjecttype,@folderlocation,@parenttopicid,@pathrelativetoparent,@companyid,@farmid,@fieldid,@locked,@canread,@canwrite,@candelete,@isowner,@active,@folderpath,@lasttopichistoryversion,@lastarchivehistoryversion,@topicchangedticks,@newtopic,@filterschanged,@movetofolderpath,@movetofoldererrormessage,@movetofoldererror,@folderpathowner)";
                _Cmd1.CommandText = sqlstr;
                var param_filesynctopicid = _Cmd1.CreateParameter();
                var param_description = _Cmd1.CreateParameter();
                var param_topictype = _Cmd1.CreateParameter();
                var param_parentobjecttype = _Cmd1.CreateParameter();
                var param_folderlocation = _Cmd1.CreateParameter();
                var param_parenttopicid = _Cmd1.CreateParameter();
                var param_pathrelativetoparent = _Cmd1.CreateParameter();
                var param_companyid = _Cmd1.CreateParameter();
                var param_farmid = _Cmd1.CreateParameter();
                var param_fieldid = _Cmd1.CreateParameter();
                var param_locked = _Cmd1.CreateParameter();
                var param_canread = _Cmd1.CreateParameter();
                var param_canwrite = _Cmd1.CreateParameter();
                var param_candelete = _Cmd1.CreateParameter();
                var param_isowner = _Cmd1.CreateParameter();
                var param_active = _Cmd1.CreateParameter();
                var param_folderpath = _Cmd1.CreateParameter();
                var param_lasttopichistoryversion = _Cmd1.CreateParameter();
                var param_lastarchivehistoryversion = _Cmd1.CreateParameter();
                var param_topicchangedticks = _Cmd1.CreateParameter();
                var param_newtopic = _Cmd1.CreateParameter();
                var param_filterschanged = _Cmd1.CreateParameter();
                var param_movetofolderpath = _Cmd1.CreateParameter();
                var param_movetofoldererrormessage = _Cmd1.CreateParameter();
                var param_movetofoldererror = _Cmd1.CreateParameter();
                var param_folderpathowner = _Cmd1.CreateParameter();
                param_filesynctopicid.ParameterName = "@filesynctopicid";
                param_description.ParameterName = "@description";
                param_topictype.ParameterName = "@topictype";
                param_parentobjecttype.ParameterName = "@parentobjecttype";
                param_folderlocation.ParameterName = "@folderlocation";
                param_parenttopicid.ParameterName = "@parenttopicid";
                param_pathrelativetoparent.ParameterName = "@pathrelativetoparent";
                param_companyid.ParameterName = "@companyid";
                param_farmid.ParameterName = "@farmid";
                param_fieldid.ParameterName = "@fieldid";
                param_locked.ParameterName = "@locked";
                param_canread.ParameterName = "@canread";
                param_canwrite.ParameterName = "@canwrite";
                param_candelete.ParameterName = "@candelete";
                param_isowner.ParameterName = "@isowner";
                param_active.ParameterName = "@active";
                param_folderpath.ParameterName = "@folderpath";
                param_lasttopichistoryversion.ParameterName = "@lasttopichistoryversion";
                param_lastarchivehistoryversion.ParameterName = "@lastarchivehistoryversion";
                param_topicchangedticks.ParameterName = "@topicchangedticks";
                param_newtopic.ParameterName = "@newtopic";
                param_filterschanged.ParameterName = "@filterschanged";
                param_movetofolderpath.ParameterName = "@movetofolderpath";
                param_movetofoldererrormessage.ParameterName = "@movetofoldererrormessage";
                param_movetofoldererror.ParameterName = "@movetofoldererror";
                param_folderpathowner.ParameterName = "@folderpathowner";
                // The Add order fixes the positions the value assignments below use: index 0 is
                // the ID, 10 to 15 are the six flags from locked to active, 19 is the tick count
                // and 25 is folderpathowner. Adding, removing or reordering a column here means
                // renumbering every index below.
                _Cmd1.Parameters.Add(param_filesynctopicid);
                _Cmd1.Parameters.Add(param_description);
                _Cmd1.Parameters.Add(param_topictype);
                _Cmd1.Parameters.Add(param_parentobjecttype);
                _Cmd1.Parameters.Add(param_folderlocation);
                _Cmd1.Parameters.Add(param_parenttopicid);
                _Cmd1.Parameters.Add(param_pathrelativetoparent);
                _Cmd1.Parameters.Add(param_companyid);
                _Cmd1.Parameters.Add(param_farmid);
                _Cmd1.Parameters.Add(param_fieldid);
                _Cmd1.Parameters.Add(param_locked);
                _Cmd1.Parameters.Add(param_canread);
                _Cmd1.Parameters.Add(param_canwrite);
                _Cmd1.Parameters.Add(param_candelete);
                _Cmd1.Parameters.Add(param_isowner);
                _Cmd1.Parameters.Add(param_active);
                _Cmd1.Parameters.Add(param_folderpath);
                _Cmd1.Parameters.Add(param_lasttopichistoryversion);
                _Cmd1.Parameters.Add(param_lastarchivehistoryversion);
                _Cmd1.Parameters.Add(param_topicchangedticks);
                _Cmd1.Parameters.Add(param_newtopic);
                _Cmd1.Parameters.Add(param_filterschanged);
                _Cmd1.Parameters.Add(param_movetofolderpath);
                _Cmd1.Parameters.Add(param_movetofoldererrormessage);
                _Cmd1.Parameters.Add(param_movetofoldererror);
                _Cmd1.Parameters.Add(param_folderpathowner);
            }
            // Values are set by position, not by name, so they must follow the Add order above;
            // this runs on every call, whether the command was just built or reused.
            _Cmd1.Parameters[0].Value = _FileSyncTopicID;
            _Cmd1.Parameters[1].Value = _Description;
            _Cmd1.Parameters[2].Value = _TopicType;
            _Cmd1.Parameters[3].Value = _ParentObjectType;
            _Cmd1.Parameters[4].Value = _FolderLocation;
            _Cmd1.Parameters[5].Value = _ParentTopicID;
            _Cmd1.Parameters[6].Value = _PathRelativeToParent;
            _Cmd1.Parameters[7].Value = _CompanyID;
            _Cmd1.Parameters[8].Value = _FarmID;
            _Cmd1.Parameters[9].Value = _FieldID;
            long Lockedint = _Locked ? 1 : 0;
            _Cmd1.Parameters[10].Value = Lockedint;
            long CanReadint = _CanRead ? 1 : 0;
            _Cmd1.Parameters[11].Value = CanReadint;
            long CanWriteint = _CanWrite ? 1 : 0;
            _Cmd1.Parameters[12].Value = CanWriteint;
            long CanDeleteint = _CanDelete ? 1 : 0;
            _Cmd1.Parameters[13].Value = CanDeleteint;
            long IsOwnerint = _IsOwner ? 1 : 0;
            _Cmd1.Parameters[14].Value = IsOwnerint;
            long Activeint = _Active ? 1 : 0;
            _Cmd1.Parameters[15].Value = Activeint;
            _Cmd1.Parameters[16].Value = _FolderPath;
            _Cmd1.Parameters[17].Value = _LastTopicHistoryVersion;
            _Cmd1.Parameters[18].Value = _LastArchiveHistoryVersion;
            _Cmd1.Parameters[19].Value = _TopicChangedTicks;
            long NewTopicint = _NewTopic ? 1 : 0;
            _Cmd1.Parameters[20].Value = NewTopicint;
            long FiltersChangedint = _FiltersChanged ? 1 : 0;
            _Cmd1.Parameters[21].Value = FiltersChangedint;
            _Cmd1.Parameters[22].Value = _MoveToFolderPath.ToString();
            _Cmd1.Parameters[23].Value = _MoveToFolderErrorMessage;
            long MoveToFolderErrorint = _MoveToFolderError ? 1 : 0;
            _Cmd1.Parameters[24].Value = MoveToFolderErrorint;
            long FolderPathOwnerint = _FolderPathOwner ? 1 : 0;
            _Cmd1.Parameters[25].Value = FolderPathOwnerint;
            // Runs on the wrapper's connection, which must already be open; this method starts no
            // transaction of its own.
            _Cmd1.ExecuteNonQuery();
        }

        /// <summary>
        /// Same INSERT OR REPLACE as FastInsert2, but the command comes ready-made from a
        /// CommandWrapper3SQLite and is never created or disposed here. CreateParameters true
        /// clears the command's parameters and installs the SQL text and 26 named parameters; false
        /// assumes an earlier call did so and only rebinds values. Like FastInsert2 it takes no
        /// lock and leaves ExistsInDatabase unchanged.
        /// </summary>
        public void FastInsert3(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool CreateParameters)
        {
            // Any other wrapper type makes this cast throw InvalidCastException, and a null Cmd1
            // makes the next access to it throw.
            SQLiteCommand _Cmd1 = ((CommandWrapper3SQLite)commandWrapper).Cmd1;
            if (CreateParameters)
            {
                // Clearing first keeps the parameter count at exactly 26 when the same command is
                // set up more than once, which the positional indexes below depend on.
                _Cmd1.Parameters.Clear();
                string sqlstr = "INSERT OR REPLACE INTO filesynctopics (";
                sqlstr += "filesynctopicid,description,topictype,parentobjecttype,folderlocation,parenttopicid,pathrelativetoparent,companyid,farmid,fieldid,locked,canread,canwrite,candelete,isowner,active,folderpath,lasttopichistoryversion,lastarchivehistoryversion,topicchangedticks,newtopic,filterschanged,movetofolderpath,movetofoldererrormessage,movetofoldererror,folderpathowner) VALUES(@filesynctopicid,@description,@topictype,@parentobjecttype,@folderlocation,@parenttopicid,@pathrelativetoparent,@companyid,@farmid,@fieldid,@locked,@canread,@canwrite,@candelete,@isowner,@active,@folderpath,@lasttopichistoryversion,@lastarchivehistoryversion,@topicchangedticks,@newtopic,@filterschanged,@movetofolderpath,@movetofoldererrormessage,@movetofoldererror,@folderpathowner)";
                _Cmd1.CommandText = sqlstr;
                var param_filesynctopicid = _Cmd1.CreateParameter();
                var param_description = _Cmd1.CreateParameter();
                var param_topictype = _Cmd1.CreateParameter();
                var param_parentobjecttype = _Cmd1.CreateParameter();
                var param_folderlocation = _Cmd1.CreateParameter();
                var param_parenttopicid = _Cmd1.CreateParameter();
                var param_pathrelativetoparent = _Cmd1.CreateParameter();
                var param_companyid = _Cmd1.CreateParameter();
                var param_farmid = _Cmd1.CreateParameter();
                var param_fieldid = _Cmd1.CreateParameter();
                var param_locked = _Cmd1.CreateParameter();
                var param_canread = _Cmd1.CreateParameter();
                var param_canwrite = _Cmd1.CreateParameter();
                var param_candelete = _Cmd1.CreateParameter();
                var param_isowner = _Cmd1.CreateParameter();
                var param_active = _Cmd1.CreateParameter();
                var param_folderpath = _Cmd1.CreateParameter();
                var param_lasttopichistoryversion = _Cmd1.CreateParameter();
                var param_lastarchivehistoryversion = _Cmd1.CreateParameter();
                var param_topicchangedticks = _Cmd1.CreateParameter();
                var param_newtopic = _Cmd1.CreateParameter();
                var param_filterschanged = _Cmd1.CreateParameter();
                var param_movetofolderpath = _Cmd1.CreateParameter();
                var param_movetofoldererrormessage = _Cmd1.CreateParameter();
                var param_movetofoldererror = _Cmd1.CreateParameter();
                var param_folderpathowner = _Cmd1.CreateParameter();
                param_filesynctopicid.ParameterName = "@filesynctopicid";
                param_description.ParameterName = "@description";
                param_topictype.ParameterName = "@topictype";
                param_parentobjecttype.ParameterName = "@parentobjecttype";
                param_folderlocation.ParameterName = "@folderlocation";
                param_parenttopicid.ParameterName = "@parenttopicid";
                param_pathrelativetoparent.ParameterName = "@pathrelativetoparent";
                param_companyid.ParameterName = "@companyid";
                param_farmid.ParameterName = "@farmid";
                param_fieldid.ParameterName = "@fieldid";
                param_locked.ParameterName = "@locked";
                param_canread.ParameterName = "@canread";
                param_canwrite.ParameterName = "@canwrite";
                param_candelete.ParameterName = "@candelete";
                param_isowner.ParameterName = "@isowner";
                param_active.ParameterName = "@active";
                param_folderpath.ParameterName = "@folderpath";
                param_lasttopichistoryversion.ParameterName = "@lasttopichistoryversion";
                param_lastarchivehistoryversion.ParameterName = "@lastarchivehistoryversion";
                param_topicchangedticks.ParameterName = "@topicchangedticks";
                param_newtopic.ParameterName = "@newtopic";
                param_filterschanged.ParameterName = "@filterschanged";
                param_movetofolderpath.ParameterName = "@movetofolderpath";
                param_movetofoldererrormessage.ParameterName = "@movetofoldererrormessage";
                param_movetofoldererror.ParameterName = "@movetofoldererror";
                param_folderpathowner.ParameterName = "@folderpathowner";
                // As in FastInsert2, the Add order defines the indexes 0 to 25 that the
                // assignments below rely on.
                _Cmd1.Parameters.Add(param_filesynctopicid);
                _Cmd1.Parameters.Add(param_description);
                _Cmd1.Parameters.Add(param_topictype);
                _Cmd1.Parameters.Add(param_parentobjecttype);
                _Cmd1.Parameters.Add(param_folderlocation);
                _Cmd1.Parameters.Add(param_parenttopicid);
                _Cmd1.Parameters.Add(param_pathrelativetoparent);
                _Cmd1.Parameters.Add(param_companyid);
                _Cmd1.Parameters.Add(param_farmid);
                _Cmd1.Parameters.Add(param_fieldid);
                _Cmd1.Parameters.Add(param_locked);
                _Cmd1.Parameters.Add(param_canread);
                _Cmd1.Parameters.Add(param_canwrite);
                _Cmd1.Parameters.Add(param_candelete);
                _Cmd1.Parameters.Add(param_isowner);
                _Cmd1.Parameters.Add(param_active);
                _Cmd1.Parameters.Add(param_folderpath);
                _Cmd1.Parameters.Add(param_lasttopichistoryversion);
                _Cmd1.Parameters.Add(param_lastarchivehistoryversion);
                _Cmd1.Parameters.Add(param_topicchangedticks);
                _Cmd1.Parameters.Add(param_newtopic);
                _Cmd1.Parameters.Add(param_filterschanged);
                _Cmd1.Parameters.Add(param_movetofolderpath);
                _Cmd1.Parameters.Add(param_movetofoldererrormessage);
                _Cmd1.Parameters.Add(param_movetofoldererror);
                _Cmd1.Parameters.Add(param_folderpathowner);
            }
            // Bound on every call; with CreateParameters false this is only correct if the
            // command's parameters were laid out by this method, because values are matched purely
            // by index.
            _Cmd1.Parameters[0].Value = _FileSyncTopicID;
            _Cmd1.Parameters[1].Value = _Description;
            _Cmd1.Parameters[2].Value = _TopicType;
            _Cmd1.Parameters[3].Value = _ParentObjectType;
            _Cmd1.Parameters[4].Value = _FolderLocation;
            _Cmd1.Parameters[5].Value = _ParentTopicID;
            _Cmd1.Parameters[6].Value = _PathRelativeToParent;
            _Cmd1.Parameters[7].Value = _CompanyID;
            _Cmd1.Parameters[8].Value = _FarmID;
            _Cmd1.Parameters[9].Value = _FieldID;
            long Lockedint = _Locked ? 1 : 0;
            _Cmd1.Parameters[10].Value = Lockedint;
            long CanReadint = _CanRead ? 1 : 0;
            _Cmd1.Parameters[11].Value = CanReadint;
            long CanWriteint = _CanWrite ? 1 : 0;
            _Cmd1.Parameters[12].Value = CanWriteint;
            long CanDeleteint = _CanDelete ? 1 : 0;
            _Cmd1.Parameters[13].Value = CanDeleteint;
            long IsOwnerint = _IsOwner ? 1 : 0;
            _Cmd1.Parameters[14].Value = IsOwnerint;
            long Activeint = _Active ? 1 : 0;
            _Cmd1.Parameters[15].Value = Activeint;
            _Cmd1.Parameters[16].Value = _FolderPath;
            _Cmd1.Parameters[17].Value = _LastTopicHistoryVersion;
            _Cmd1.Parameters[18].Value = _LastArchiveHistoryVersion;
            _Cmd1.Parameters[19].Value = _TopicChangedTicks;
            long NewTopicint = _NewTopic ? 1 : 0;
            _Cmd1.Parameters[20].Value = NewTopicint;
            long FiltersChangedint = _FiltersChanged ? 1 : 0;
            _Cmd1.Parameters[21].Value = FiltersChangedint;
            _Cmd1.Parameters[22].Value = _MoveToFolderPath.ToString();
            _Cmd1.Parameters[23].Value = _MoveToFolderErrorMessage;
            long MoveToFolderErrorint = _MoveToFolderError ? 1 : 0;
            _Cmd1.Parameters[24].Value = MoveToFolderErrorint;
            long FolderPathOwnerint = _FolderPathOwner ? 1 : 0;
            _Cmd1.Parameters[25].Value = FolderPathOwnerint;
            _Cmd1.ExecuteNonQuery();
        }

        /// <summary>
        /// Orders by table name only, through StringLogicalComparer; no column value enters the
        /// comparison, so two FileSyncTopicDesktop rows are never ordered by ID or content.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }

        /// <summary>
        /// Same table-name ordering as the other overload, for rows seen through
        /// IBaseRow_FastUpdate3.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate3 baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
