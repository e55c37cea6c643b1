/*
 * Maps one row of the SQLite table filesyncfiles to an object that describes a synced file or
 * directory, and moves that row between memory and the database. Load and Reload read a row by
 * FileSyncFileID through LoadQuery and LoadFromDataRow. Save and SaveAsync first check whether
 * that ID is already in the table, then run either an UPDATE or a plain INSERT. Delete removes the
 * row and resets the object. FastInsert2 and FastInsert3 write the same 27 columns with INSERT OR
 * REPLACE through a command supplied by the caller, so many rows can share one prepared command.
 * Every query outside the FastInsert paths runs inside Database.SqliteDatabaseLocker and opens its
 * own connection from FileSyncDBInfo.ConnectionString, with boolean members stored as 0 or 1
 * integers.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using Newtonsoft.Json;
using Scrutor;
using System;
using System.Collections.Concurrent;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    /// <summary>
    /// One instance is one filesyncfiles row plus a few in-memory-only members. The interfaces it
    /// implements let batch writers call FastInsert2 or FastInsert3 and order rows with CompareTo
    /// by TableName.
    /// </summary>
    public class FileSyncFile_Desktop : IBaseRow_FastUpdate, IBaseRow_FastUpdate3, IFileSyncFile
    {
        #region vars

        /// <summary>
        /// Assigned once when the instance is constructed and never written to or read from the
        /// database. Two objects loaded from the same row therefore still carry different values
        /// here, and this value is unrelated to FileSyncFileID, which is the row key.
        /// </summary>
        private Guid _UniqueRowID = Guid.NewGuid();
        public Guid UniqueRowID { get => _UniqueRowID; }

        private CRDataContext crDataContext;
        /// <summary>
        /// Copied from the context in the constructor and not reassigned anywhere else. Its
        /// ConnectionString is used by every query method to open a fresh SQLiteConnection, so an
        /// instance stays bound to one database for its lifetime.
        /// </summary>
        private DBInfo _FileSyncDBInfo;
        public DBInfo FileSyncDBInfo => _FileSyncDBInfo;
        /// <summary>
        /// Used only by the two CompareTo overloads. The SQL text throughout this class names
        /// filesyncfiles literally, so changing this value redirects no query.
        /// </summary>
        public string TableName => "filesyncfiles";

        /// <summary>
        /// Set to false at the start of Load and by Clear. Set to true after LoadFromDataRow maps a
        /// row and after UpdateSavedQuery or InsertNewQuery writes one. FastInsert2 and FastInsert3
        /// leave it unchanged, and Save ignores it because it queries the table instead.
        /// </summary>
        public bool ExistsInDatabase { get; set; }

        /// <summary>
        /// Row key used in every WHERE clause and as parameter index 0 in the FastInsert paths. A
        /// new instance starts with a random Guid, and Clear swaps in another random one. Save and
        /// SaveAsync replace Guid.Empty with a new Guid before writing.
        /// </summary>
        public Guid FileSyncFileID { get; set; } = Guid.NewGuid();
        public bool Deleted { get; set; } = false;
        public bool Obsolete { get; set; } = false;

        public bool IsDirectory { get; set; } = false;
        public bool LockDirectory { get; set; } = false;

        public bool Downloaded { get; set; }
        /// <summary>
        /// Both tick counts are stored as raw 64-bit integers and read back unchanged. Zero is both
        /// the initial value and the value Clear restores.
        /// </summary>
        public long FileDateChangedTicks { get; set; } = 0;
        public long FileDateCreatedTicks { get; set; } = 0;
        /// <summary>
        /// Stored as text and read back through ToString. The initializer and Clear use an empty
        /// string, and a NULL column also loads as an empty string, because DBNull.ToString returns
        /// one.
        /// </summary>
        public string SHA1Checksum { get; set; } = "";
        public long FileSize { get; set; } = 0;
        /// <summary>
        /// The four FilePathApp members are written with ToString and rebuilt from the stored text
        /// with the FilePathApp(string) constructor. They round-trip only as faithfully as that
        /// pair preserves the value.
        /// </summary>
        public FilePathApp FilePath { get; set; } = new FilePathApp("");
        public string FileName { get; set; } = "";
        public FilePathApp Folder { get; set; } = new FilePathApp("");
        public FilePathApp ParentFolder { get; set; } = new FilePathApp("");
        public FilePathApp RelativePath { get; set; } = new FilePathApp("");
        public bool Changed { get; set; } = false;
        public bool Conflicted { get; set; } = false;


        /// <summary>
        /// These three Guids default to Guid.Empty rather than a new value, and Clear restores
        /// Guid.Empty. LoadFromDataRow unboxes the columns straight to Guid, so a NULL in any of
        /// them throws.
        /// </summary>
        public Guid FileSyncTopicHistoryID { get; set; } = Guid.Empty;
        public Guid FileSyncTopicID { get; set; } = Guid.Empty;
        public Guid FolderMoveID { get; set; } = Guid.Empty;

        /// <summary>
        /// Hiding the property from the debugger stops it from evaluating the getter below, which
        /// would otherwise run a database load every time the object is inspected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FileSyncTopicDesktop? FileSyncTopic
        {
            get
            {
                // Each read builds a new FileSyncTopicDesktop on this object's DBInfo and loads it
                // for the current FileSyncTopicID. Every access is therefore its own database
                // round trip, and nothing is cached. The instance is returned whatever Load
                // produced, so the getter alone does not tell a caller whether a topic row was
                // found.
                var FileSyncTopic = new FileSyncTopicDesktop(this._FileSyncDBInfo);
                // Wait blocks the calling thread until the load finishes. An exception thrown by
                // Load arrives wrapped in an AggregateException.
                FileSyncTopic.Load(FileSyncTopicID).Wait();
                return FileSyncTopic;
            }
        }

        /// <summary>
        /// Like the other flags, stored as a 0 or 1 integer column and reset to false by Clear.
        /// </summary>
        public bool SyncEnabled { get; set; } = false;

        /// <summary>
        /// This ental the file is being replaced from the cloud service. An intended effect is the File Client is to disable triggering
        /// any local events from this file.
        /// </summary>
        public bool Replacing { get; set; } = false;
        /// <summary>
        /// Free text built up by AddLineToOpDiagnostics and persisted in the opdiagnostics column.
        /// It stays in memory until a save or FastInsert writes it, and Clear empties it.
        /// </summary>
        public string OpDiagnostics { get; set; } = "";
        private long _FileDateChangedTicksLocal = 0; // Stored in Local User
        /// <summary>
        /// Passes straight through to the backing field. The load, clear and save code read and
        /// write the field directly, so any logic added to this getter or setter would not run when
        /// a row is loaded or saved.
        /// </summary>
        public long FileDateChangedTicksLocal
        {
            get => _FileDateChangedTicksLocal;
            set => _FileDateChangedTicksLocal = value;
        }

        /// <summary>
        /// Used to replicate concept of 'Recycle Bin' in File Explorer.
        /// </summary>
        public bool Archived { get; set; } = false;

        /// <summary>
        /// Implies indefinite download (even if size is huge), should be processed with lowest priority
        /// </summary>
        public bool AutoDownload { get; set; } = true;

        /// <summary>
        /// Appends one entry and puts Environment.NewLine between entries only when text is already
        /// present, so the result never starts with a separator. Example: from an empty string,
        /// adding a gives a; then adding b gives a, NewLine, b.
        /// </summary>
        public void AddLineToOpDiagnostics(string diagnostics)
        {
            if (OpDiagnostics != "")
            {
                OpDiagnostics = OpDiagnostics + Environment.NewLine;
            }
            OpDiagnostics = OpDiagnostics + diagnostics;
        }

        /// <summary>
        /// User clicks to download in File App. Once downloaded this flag is reset
        /// </summary>
        public bool ManualDownload { get; set; } = false;
        #endregion vars
        #region Constructors
        /// <summary>
        /// Only the DBInfo is taken from the context; every other member keeps its initializer. A
        /// new instance therefore has a fresh random FileSyncFileID and ExistsInDatabase false
        /// until Load or a save runs.
        /// </summary>
        public FileSyncFile_Desktop(CRDataContext crDataContext)
        {
            this._FileSyncDBInfo = crDataContext.FileSyncDBInfo;
        }

        #endregion Constructors
        #region Methods

        /// <summary>
        /// Re-reads the row for the current FileSyncFileID. If that row is gone, Load clears the
        /// object and gives it a new random ID, so a second Reload will not look for the original
        /// row again.
        /// </summary>
        public async Task<bool> Reload()
        {
            return await Load(FileSyncFileID).ConfigureAwait(false);
        }
        /// <summary>
        /// Returns true only when a row with IDToLoad was found and mapped. The ID is assigned
        /// before querying, and Guid.Empty skips the query entirely. On any miss, Clear runs and
        /// replaces the ID with a new random Guid. Example: Load(X) for a missing X leaves
        /// FileSyncFileID at some new Y, not X, so a following Save inserts a row under Y.
        /// </summary>
        public async Task<bool> Load(Guid IDToLoad)
        {
            FileSyncFileID = IDToLoad;
            ExistsInDatabase = false;
            bool Retval = false;
            if (FileSyncFileID != Guid.Empty)
            {
                // The query runs inside the shared database lock. Retval is captured by the lambda
                // and read only after the awaited lock call has completed.
                await Database.SqliteDatabaseLocker.LockDatabaseAsync(() =>
                {
                    Retval = LoadQuery(IDToLoad);
                }).ConfigureAwait(false);
            }
            if ((Retval == false))
            {
                Clear();
            }
            return Retval;
        }
        /// <summary>
        /// Runs a parameterized SELECT * for one ID on its own connection and maps only the first
        /// row returned; any further rows with the same ID are ignored. With no rows it returns
        /// false and leaves the members untouched, relying on Load to clear them.
        /// </summary>
        private bool LoadQuery(Guid IDToLoad)
        {
            bool Retval = false;
            string CommandText = "";
            CommandText = CommandText + "SELECT * FROM filesyncfiles WHERE filesyncfileid=@filesyncfileid";
            // Each call opens and disposes its own connection, so nothing stays open between calls
            // and no connection is shared with other methods of this class.
            using (SQLiteConnection myConnection = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                myConnection.Open();
                using (SQLiteCommand myCommand = new SQLiteCommand(CommandText, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@filesyncfileid", IDToLoad);
                    using (var myAdapter = new SRSQLiteDataAdapter(myCommand, null))
                    {
                        System.Data.DataTable myRsSet = new System.Data.DataTable();
                        myAdapter.Fill(myRsSet);
                        if (myRsSet != null && myRsSet.Rows.Count > 0)
                        {
                            ExistsInDatabase = true;
                            System.Data.DataRow dr1 = myRsSet.Rows[0];
                            Retval = LoadFromDataRow(dr1);

                        }
                    }
                    myConnection.Close();
                }
            }
            return Retval;
        }
        /// <summary>
        /// Public, so code holding a DataRow from a wider query over filesyncfiles can fill an
        /// instance without another round trip. Flag columns are unboxed as Int64, and any nonzero
        /// value becomes true, which matches the 0 or 1 longs the save paths write. Unboxing throws
        /// InvalidCastException if a column is NULL or not a 64-bit integer; members assigned
        /// before that point keep their new values. Otherwise it always returns true.
        /// </summary>
        public bool LoadFromDataRow(System.Data.DataRow dr1)
        {
            this.FileSyncFileID = (Guid)dr1["filesyncfileid"];
            this.Deleted = ((Int64)dr1["deleted"] != 0);
            this.Obsolete = ((Int64)dr1["obsolete"] != 0);
            this.IsDirectory = ((Int64)dr1["isdirectory"] != 0);
            this.LockDirectory = ((Int64)dr1["lockdirectory"] != 0);
            this.Downloaded = ((Int64)dr1["downloaded"] != 0);
            this.FileDateChangedTicks = (Int64)dr1["filedatechangedticks"];
            this.FileDateCreatedTicks = (Int64)dr1["filedatecreatedticks"];
            // Text columns go through ToString, so a NULL here becomes an empty string instead of
            // throwing as the integer and Guid columns do.
            this.SHA1Checksum = dr1["sha1checksum"].ToString();
            this.FileSize = (Int64)dr1["filesize"];

            this.FilePath = new FilePathApp(dr1["filepath"].ToString());
            this.FileName = dr1["filename"].ToString();
            this.Folder = new FilePathApp(dr1["folder"].ToString());
            this.ParentFolder = new FilePathApp(dr1["parentfolder"].ToString());
            this.RelativePath = new FilePathApp(dr1["relativepath"].ToString());

            this.Changed = ((Int64)dr1["changed"] != 0);
            this.Conflicted = ((Int64)dr1["conflicted"] != 0);
            // The Guid columns are unboxed directly, which works only when the provider hands back
            // a Guid object for them; any other stored type throws here.
            this.FileSyncTopicHistoryID = (Guid)dr1["filesynctopichistoryid"];
            this.FileSyncTopicID = (Guid)dr1["filesynctopicid"];
            this.FolderMoveID = (Guid)dr1["foldermoveid"];
            this.SyncEnabled = ((Int64)dr1["syncenabled"] != 0);
            this.Replacing = ((Int64)dr1["replacing"] != 0);
            this.OpDiagnostics = dr1["opdiagnostics"].ToString();
            // Sets the backing field directly, which has the same effect as the
            // FileDateChangedTicksLocal setter.
            this._FileDateChangedTicksLocal = (Int64)dr1["filedatechangedtickslocal"];
            this.Archived = ((Int64)dr1["archived"] != 0);
            this.AutoDownload = ((Int64)dr1["autodownload"] != 0);
            this.ManualDownload = ((Int64)dr1["manualdownload"] != 0);

            var Retval = true;
            ExistsInDatabase = true;
            return (Retval);
        }
        /// <summary>
        /// Restores every persisted member to the value its initializer gives, including
        /// AutoDownload true. The exception is FileSyncFileID, which gets a fresh random Guid
        /// instead of keeping the old key. UniqueRowID and FileSyncDBInfo are left alone. Load
        /// calls this on a miss, and DeleteQuery calls it after a delete.
        /// </summary>
        private void Clear()
        {
            FileSyncFileID = Guid.NewGuid();
            Deleted = false;
            Obsolete = false;
            Downloaded = false;

            IsDirectory = false;
            LockDirectory = false;
            FileDateChangedTicks = 0;
            FileDateCreatedTicks = 0;
            SHA1Checksum = "";
            FileSize = 0;
            FilePath = new FilePathApp("");
            FileName = "";
            Folder = new FilePathApp("");
            ParentFolder = new FilePathApp("");
            RelativePath = new FilePathApp("");

            Changed = false;
            Conflicted = false;
            FileSyncTopicID = Guid.Empty;
            FileSyncTopicHistoryID = Guid.Empty;
            FolderMoveID = Guid.Empty;

            ExistsInDatabase = false;
            SyncEnabled = false;
            Replacing = false;
            OpDiagnostics = "";
            _FileDateChangedTicksLocal = 0;
            Archived = false;
            AutoDownload = true;
            ManualDownload = false;
        }
        /// <summary>
        /// Blocking counterpart of SaveAsync with the same steps. The existence check takes the
        /// database lock and releases it, then UpdateSaved or InsertNew takes the lock again for
        /// the write. The check and the write are therefore two separate locked sections. The
        /// choice between them depends on the table contents, not on ExistsInDatabase.
        /// </summary>
        public void Save()
        {
            // An empty key is replaced so that no row is stored under Guid.Empty, which Load
            // refuses to query.
            if (FileSyncFileID == Guid.Empty)
            {
                FileSyncFileID = Guid.NewGuid();
            }
            var AlreadyExists = false;
            Database.SqliteDatabaseLocker.LockDatabase(() =>
            {
                AlreadyExists = AlreadyExistsQuery();
            });
            if (AlreadyExists)
            {
                UpdateSaved();
            }
            else
            {
                InsertNew();
            }
        }
        /// <summary>
        /// Same sequence as Save, but it awaits the lock instead of blocking. Because of
        /// ConfigureAwait(false), the rest of this method may resume on a thread-pool thread rather
        /// than the caller's context.
        /// </summary>
        public async Task SaveAsync()
        {
            if (FileSyncFileID == Guid.Empty)
            {
                FileSyncFileID = Guid.NewGuid();
            }
            var AlreadyExists = false;
            await Database.SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                AlreadyExists = AlreadyExistsQuery();
            }).ConfigureAwait(false);
            if (AlreadyExists)
            {
                await UpdateSavedAsync().ConfigureAwait(false);
            }
            else
            {
                await InsertNewAsync().ConfigureAwait(false);
            }
        }
        /// <summary>
        /// Selects only the key column for the current FileSyncFileID and returns true when at
        /// least one row comes back. It copies nothing into the object, so it is also harmless to
        /// call on an unsaved instance.
        /// </summary>
        private bool AlreadyExistsQuery()
        {
            bool Retval = false;
            string CommandText = "";
            CommandText = CommandText + "SELECT filesyncfileid FROM filesyncfiles WHERE filesyncfileid=@filesyncfileid";
            using (SQLiteConnection myConnection = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                using (SQLiteCommand myCommand = new SQLiteCommand(CommandText, myConnection))
                {
                    myConnection.Open();
                    myCommand.Parameters.AddWithValue("@filesyncfileid", this.FileSyncFileID);
                    using (var myAdapter = new SRSQLiteDataAdapter(myCommand, null))
                    {
                        System.Data.DataTable myRsSet = new System.Data.DataTable();
                        myAdapter.Fill(myRsSet);
                        if (myRsSet != null && myRsSet.Rows.Count > 0)
                        {

                            Retval = true;
                        }
                    }
                    myConnection.Close();
                }
            }
            return (Retval);
        }

        /// <summary>
        /// Runs RaiseExceptionQuery under the async database lock. Apart from the connection
        /// string, it reads nothing from this object.
        /// </summary>
        public async Task RaiseException()
        {
            await Database.SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                RaiseExceptionQuery();
            }).ConfigureAwait(false);
        }
        /// <summary>
        /// Opens a connection and runs a SELECT against a table whose name differs from TableName,
        /// with Guid.Empty as the key. The filled result is discarded, so the call changes neither
        /// this object nor the filesyncfiles table.
        /// </summary>
        private void RaiseExceptionQuery()
        {
            string CommandText = "";
            CommandText = CommandText + "SELECT filesyncfileid FROM filesyncfilesWRONGTABLENAME WHERE filesyncfileid=@filesyncfileid";
            using (SQLiteConnection myConnection = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                using (SQLiteCommand myCommand = new SQLiteCommand(CommandText, myConnection))
                {
                    myConnection.Open();
                    myCommand.Parameters.AddWithValue("@filesyncfileid", Guid.Empty);
                    using (var myAdapter = new SRSQLiteDataAdapter(myCommand, null))
                    {
                        System.Data.DataTable myRsSet = new System.Data.DataTable();
                        myAdapter.Fill(myRsSet);
                        if (myRsSet != null && myRsSet.Rows.Count > 0)
                        {

                        }
                    }
                    myConnection.Close();
                }
            }
        }

        /// <summary>
        /// Async wrapper that holds the database lock for the whole UPDATE.
        /// </summary>
        private async Task UpdateSavedAsync()
        {
            await Database.SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                UpdateSavedQuery();
            }).ConfigureAwait(false);
        }

        private int Query2(string s)
        {
            return 0;
        }
        /// <summary>
        /// Blocking wrapper for UpdateSavedQuery, used by Save when the key already exists.
        /// </summary>
        private void UpdateSaved()
        {
            Database.SqliteDatabaseLocker.LockDatabase(() =>
            {
                UpdateSavedQuery();
            });
        }
        /// <summary>
        /// Overwrites all 26 non-key columns of the row matching FileSyncFileID with the current
        /// members, then sets ExistsInDatabase to true. The affected-row count from ExecuteNonQuery
        /// is not inspected, so zero matching rows raises no error and ExistsInDatabase still
        /// becomes true.
        /// </summary>
        private void UpdateSavedQuery()
        {
            string CommandText = "";
            CommandText = CommandText + "UPDATE filesyncfiles SET ";
            CommandText = CommandText + "deleted=@deleted,";
            CommandText = CommandText + "obsolete=@obsolete,";
            CommandText = CommandText + "isdirectory=@isdirectory,";
            CommandText = CommandText + "lockdirectory=@lockdirectory,";
            CommandText = CommandText + "downloaded=@downloaded,";
            CommandText = CommandText + "filedatechangedticks=@filedatechangedticks,";
            CommandText = CommandText + "filedatecreatedticks=@filedatecreatedticks,";
            CommandText = CommandText + "sha1checksum=@sha1checksum,";
            CommandText = CommandText + "filesize=@filesize,";
            CommandText = CommandText + "filepath=@filepath,";
            CommandText = CommandText + "filename=@filename,";
            CommandText = CommandText + "folder=@folder,";
            CommandText = CommandText + "parentfolder=@parentfolder,";
            CommandText = CommandText + "relativepath=@relativepath,";
            CommandText = CommandText + "changed=@changed,";
            CommandText = CommandText + "conflicted=@conflicted,";
            CommandText = CommandText + "filesynctopichistoryid=@filesynctopichistoryid,";
            CommandText = CommandText + "filesynctopicid=@filesynctopicid,";
            CommandText = CommandText + "foldermoveid=@foldermoveid,";
            CommandText = CommandText + "syncenabled=@syncenabled,";
            CommandText = CommandText + "replacing=@replacing,";
            CommandText = CommandText + "opdiagnostics=@opdiagnostics,";
            CommandText = CommandText + "filedatechangedtickslocal=@filedatechangedtickslocal,";
            CommandText = CommandText + "archived=@archived,";
            CommandText = CommandText + "autodownload=@autodownload,";
            // The last assignment has no trailing comma, and the WHERE clause brings its own
            // leading space. A column appended after this one needs a comma added to the line
            // before it.
            CommandText = CommandText + "manualdownload=@manualdownload ";
            CommandText = CommandText + " WHERE filesyncfileid=@filesyncfileid";
            using (SQLiteConnection myConnection = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                myConnection.Open();
                using (SQLiteCommand myCommand = new SQLiteCommand(CommandText, myConnection))
                {
                    // Each flag becomes a long 0 or 1, which is the form LoadFromDataRow reads
                    // back with a nonzero test.
                    long Deleted_int;
                    if (this.Deleted == false)
                    {
                        Deleted_int = 0;
                    }
                    else
                    {
                        Deleted_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@deleted", Deleted_int);
                    long Obsolete_int;
                    if (this.Obsolete == false)
                    {
                        Obsolete_int = 0;
                    }
                    else
                    {
                        Obsolete_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@obsolete", Obsolete_int);
                    long IsDirectory_int;
                    if (this.IsDirectory == false)
                    {
                        IsDirectory_int = 0;
                    }
                    else
                    {
                        IsDirectory_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@isdirectory", IsDirectory_int);
                    long LockDirectory_int;
                    if (this.LockDirectory == false)
                    {
                        LockDirectory_int = 0;
                    }
                    else
                    {
                        LockDirectory_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@lockdirectory", LockDirectory_int);
                    long Downloaded_int;
                    if (this.Downloaded == false)
                    {
                        Downloaded_int = 0;
                    }
                    else
                    {
                        Downloaded_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@downloaded", Downloaded_int);
                    myCommand.Parameters.AddWithValue("@filedatechangedticks", this.FileDateChangedTicks);
                    myCommand.Parameters.AddWithValue("@filedatecreatedticks", this.FileDateCreatedTicks);
                    myCommand.Parameters.AddWithValue("@sha1checksum", this.SHA1Checksum);
                    myCommand.Parameters.AddWithValue("@filesize", this.FileSize);
                    myCommand.Parameters.AddWithValue("@filepath", this.FilePath.ToString());
                    myCommand.Parameters.AddWithValue("@filename", this.FileName);
                    myCommand.Parameters.AddWithValue("@folder", this.Folder.ToString());
                    myCommand.Parameters.AddWithValue("@parentfolder", this.ParentFolder.ToString());
                    myCommand.Parameters.AddWithValue("@relativepath", this.RelativePath.ToString());

                    // Parameters are bound by name, so the key can be added anywhere in this
                    // sequence. Every @name in CommandText still needs a matching AddWithValue.
                    myCommand.Parameters.AddWithValue("@filesyncfileid", this.FileSyncFileID);
                    long Changed_int;
                    if (this.Changed == false)
                    {
                        Changed_int = 0;
                    }
                    else
                    {
                        Changed_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@changed", Changed_int);
                    long Conflicted_int;
                    if (this.Conflicted == false)
                    {
                        Conflicted_int = 0;
                    }
                    else
                    {
                        Conflicted_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@conflicted", Conflicted_int);

                    myCommand.Parameters.AddWithValue("@filesynctopichistoryid", this.FileSyncTopicHistoryID);
                    myCommand.Parameters.AddWithValue("@filesynctopicid", this.FileSyncTopicID);
                    myCommand.Parameters.AddWithValue("@foldermoveid", this.FolderMoveID);
                    long SyncEnabled_int;
                    if (this.SyncEnabled == false)
                    {
                        SyncEnabled_int = 0;
                    }
                    else
                    {
                        SyncEnabled_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@syncenabled", SyncEnabled_int);
                    long Replacing_int;
                    if (this.Replacing == false)
                    {
                        Replacing_int = 0;
                    }
                    else
                    {
                        Replacing_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@replacing", Replacing_int);

                    myCommand.Parameters.AddWithValue("@opdiagnostics", this.OpDiagnostics);
                    myCommand.Parameters.AddWithValue("@filedatechangedtickslocal", this._FileDateChangedTicksLocal);
                    long Archived_int;
                    if (this.Archived == false)
                    {
                        Archived_int = 0;
                    }
                    else
                    {
                        Archived_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@archived", Archived_int);
                    long AutoDownload_int;
                    if (this.AutoDownload == false)
                    {
                        AutoDownload_int = 0;
                    }
                    else
                    {
                        AutoDownload_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@autodownload", AutoDownload_int);
                    long ManualDownload_int;
                    if (this.ManualDownload == false)
                    {
                        ManualDownload_int = 0;
                    }
                    else
                    {
                        ManualDownload_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@manualdownload", ManualDownload_int);
                    myCommand.ExecuteNonQuery();
                }
                myConnection.Close();
            }
            ExistsInDatabase = true;
        }
        /// <summary>
        /// Blocking wrapper used by Save for a key that AlreadyExistsQuery did not find.
        /// </summary>
        private void InsertNew()
        {
            Database.SqliteDatabaseLocker.LockDatabase(() =>
            {
                InsertNewQuery();
            });
        }
        /// <summary>
        /// Async wrapper used by SaveAsync for a key that AlreadyExistsQuery did not find; the
        /// whole INSERT runs inside one lock section.
        /// </summary>
        private async Task InsertNewAsync()
        {
            await Database.SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                InsertNewQuery();
            }).ConfigureAwait(false);
        }
        /// <summary>
        /// Builds a plain INSERT from two separate strings, one for columns and one for
        /// placeholders. The Nth column takes the Nth placeholder, so an addition must go to both
        /// lists at the same position. Each list has 27 entries: the key, then 14 flag, time, size
        /// and path columns, then 12 more. Because this is not INSERT OR REPLACE, an existing row
        /// with a unique key makes the statement fail. Save checks for the key first.
        /// </summary>
        private void InsertNewQuery()
        {
            string ColumnList = "";
            string ParameterList = "";

            string CommandText = "";
            CommandText = CommandText + "INSERT INTO filesyncfiles(";

            ColumnList = ColumnList + "filesyncfileid,";
            ParameterList = ParameterList + "@filesyncfileid,";

            ColumnList = ColumnList + "deleted,";
            ColumnList = ColumnList + "obsolete,";
            ColumnList = ColumnList + "isdirectory,";
            ColumnList = ColumnList + "lockdirectory,";
            ColumnList = ColumnList + "downloaded,";
            ColumnList = ColumnList + "filedatechangedticks,";
            ColumnList = ColumnList + "filedatecreatedticks,";
            ColumnList = ColumnList + "sha1checksum,";
            ColumnList = ColumnList + "filesize,";
            ColumnList = ColumnList + "filepath,";
            ColumnList = ColumnList + "filename,";
            ColumnList = ColumnList + "folder,";
            ColumnList = ColumnList + "parentfolder,";
            ColumnList = ColumnList + "relativepath,";
            ParameterList = ParameterList + "@deleted,";
            ParameterList = ParameterList + "@obsolete,";
            ParameterList = ParameterList + "@isdirectory,";
            ParameterList = ParameterList + "@lockdirectory,";
            ParameterList = ParameterList + "@downloaded,";
            ParameterList = ParameterList + "@filedatechangedticks,";
            ParameterList = ParameterList + "@filedatecreatedticks,";
            ParameterList = ParameterList + "@sha1checksum,";
            ParameterList = ParameterList + "@filesize,";
            ParameterList = ParameterList + "@filepath,";
            ParameterList = ParameterList + "@filename,";
            ParameterList = ParameterList + "@folder,";
            ParameterList = ParameterList + "@parentfolder,";
            ParameterList = ParameterList + "@relativepath,";
            ColumnList = ColumnList + "changed,";
            ColumnList = ColumnList + "conflicted,";
            ColumnList = ColumnList + "filesynctopichistoryid,";
            ColumnList = ColumnList + "filesynctopicid,";
            ColumnList = ColumnList + "foldermoveid,";
            ColumnList = ColumnList + "syncenabled,";
            ColumnList = ColumnList + "replacing,";
            ColumnList = ColumnList + "opdiagnostics,";
            ColumnList = ColumnList + "filedatechangedtickslocal,";
            ColumnList = ColumnList + "archived,";
            ColumnList = ColumnList + "autodownload,";
            // The final column and the final placeholder have no trailing comma, because the
            // closing parenthesis follows them directly.
            ColumnList = ColumnList + "manualdownload";
            ParameterList = ParameterList + "@changed,";
            ParameterList = ParameterList + "@conflicted,";
            ParameterList = ParameterList + "@filesynctopichistoryid,";
            ParameterList = ParameterList + "@filesynctopicid,";
            ParameterList = ParameterList + "@foldermoveid,";
            ParameterList = ParameterList + "@syncenabled,";
            ParameterList = ParameterList + "@replacing,";
            ParameterList = ParameterList + "@opdiagnostics,";
            ParameterList = ParameterList + "@filedatechangedtickslocal,";
            ParameterList = ParameterList + "@archived,";
            ParameterList = ParameterList + "@autodownload,";
            ParameterList = ParameterList + "@manualdownload";
            // Produces the shape INSERT INTO
            // filesyncfiles(filesyncfileid,deleted,...,manualdownload)
            // VALUES(@filesyncfileid,@deleted,...,@manualdownload), with names bound by
            // AddWithValue below.
            CommandText = CommandText + ColumnList + ") VALUES(" + ParameterList + ")";
            using (SQLiteConnection myConnection = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                myConnection.Open();
                using (SQLiteCommand myCommand = new SQLiteCommand(CommandText, myConnection))
                {
                    long Deleted_int;
                    if (this.Deleted == false)
                    {
                        Deleted_int = 0;
                    }
                    else
                    {
                        Deleted_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@deleted", Deleted_int);
                    long Obsolete_int;
                    if (this.Obsolete == false)
                    {
                        Obsolete_int = 0;
                    }
                    else
                    {
                        Obsolete_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@obsolete", Obsolete_int);
                    long IsDirectory_int;
                    if (this.IsDirectory == false)
                    {
                        IsDirectory_int = 0;
                    }
                    else
                    {
                        IsDirectory_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@isdirectory", IsDirectory_int);
                    long LockDirectory_int;
                    if (this.LockDirectory == false)
                    {
                        LockDirectory_int = 0;
                    }
                    else
                    {
                        LockDirectory_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@lockdirectory", LockDirectory_int);
                    long Downloaded_int;
                    if (this.Downloaded == false)
                    {
                        Downloaded_int = 0;
                    }
                    else
                    {
                        Downloaded_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@downloaded", Downloaded_int);
                    myCommand.Parameters.AddWithValue("@filedatechangedticks", this.FileDateChangedTicks);
                    myCommand.Parameters.AddWithValue("@filedatecreatedticks", this.FileDateCreatedTicks);
                    myCommand.Parameters.AddWithValue("@sha1checksum", this.SHA1Checksum);
                    myCommand.Parameters.AddWithValue("@filesize", this.FileSize);
                    myCommand.Parameters.AddWithValue("@filepath", this.FilePath.ToString());
                    myCommand.Parameters.AddWithValue("@filename", this.FileName);
                    myCommand.Parameters.AddWithValue("@folder", this.Folder.ToString());
                    myCommand.Parameters.AddWithValue("@parentfolder", this.ParentFolder.ToString());
                    myCommand.Parameters.AddWithValue("@relativepath", this.RelativePath.ToString());

                    myCommand.Parameters.AddWithValue("@filesyncfileid", this.FileSyncFileID);
                    long Changed_int;
                    if (this.Changed == false)
                    {
                        Changed_int = 0;
                    }
                    else
                    {
                        Changed_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@changed", Changed_int);
                    long Conflicted_int;
                    if (this.Conflicted == false)
                    {
                        Conflicted_int = 0;
                    }
                    else
                    {
                        Conflicted_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@conflicted", Conflicted_int);

                    myCommand.Parameters.AddWithValue("@filesynctopichistoryid", this.FileSyncTopicHistoryID);
                    myCommand.Parameters.AddWithValue("@filesynctopicid", this.FileSyncTopicID);
                    myCommand.Parameters.AddWithValue("@foldermoveid", this.FolderMoveID);
                    long SyncEnabled_int;
                    if (this.SyncEnabled == false)
                    {
                        SyncEnabled_int = 0;
                    }
                    else
                    {
                        SyncEnabled_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@syncenabled", SyncEnabled_int);
                    long Replacing_int;
                    if (this.Replacing == false)
                    {
                        Replacing_int = 0;
                    }
                    else
                    {
                        Replacing_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@replacing", Replacing_int);
                    myCommand.Parameters.AddWithValue("@opdiagnostics", this.OpDiagnostics);
                    myCommand.Parameters.AddWithValue("@filedatechangedtickslocal", this._FileDateChangedTicksLocal);
                    long Archived_int;
                    if (this.Archived == false)
                    {
                        Archived_int = 0;
                    }
                    else
                    {
                        Archived_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@archived", Archived_int);
                    long AutoDownload_int;
                    if (this.AutoDownload == false)
                    {
                        AutoDownload_int = 0;
                    }
                    else
                    {
                        AutoDownload_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@autodownload", AutoDownload_int);
                    long ManualDownload_int;
                    if (this.ManualDownload == false)
                    {
                        ManualDownload_int = 0;
                    }
                    else
                    {
                        ManualDownload_int = 1;
                    }
                    myCommand.Parameters.AddWithValue("@manualdownload", ManualDownload_int);
                    myCommand.ExecuteNonQuery();
                }
                myConnection.Close();
            }
            ExistsInDatabase = true;
        }
        /// <summary>
        /// Removes the row for the current FileSyncFileID under the async lock, then resets the
        /// object through Clear.
        /// </summary>
        public async Task Delete()
        {
            await Database.SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                DeleteQuery();
            }).ConfigureAwait(false);
        }
        private void DeleteQuery()
        {
            string CommandText = "";
            CommandText = CommandText + "DELETE FROM filesyncfiles WHERE filesyncfileid=@filesyncfileid";
            using (SQLiteConnection myConnection = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                using (SQLiteCommand myCommand = new SQLiteCommand(CommandText, myConnection))
                {
                    myConnection.Open();
                    myCommand.Parameters.AddWithValue("@filesyncfileid", this.FileSyncFileID);
                    myCommand.ExecuteNonQuery();
                    // Clear runs only after ExecuteNonQuery returns, including when no row
                    // matched. It gives the object a new random key, so a later Save inserts a
                    // fresh row with default values rather than restoring the deleted one.
                    this.Clear();
                }
                myConnection.Close();
            }
        }
        /// <summary>
        /// Writes this object's 27 columns with INSERT OR REPLACE through the wrapper's Cmd1 on the
        /// wrapper's connection, so a batch of rows can share one prepared command. With
        /// ReuseCommand false, any existing Cmd1 is disposed and replaced by a new command whose
        /// text and parameters are built here. With true, Cmd1 is used as it stands and must
        /// already hold those parameters from an earlier false call. Unlike Save, it takes no
        /// database lock and does not touch ExistsInDatabase.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException if the wrapper is any other ICommandWrapper
            // implementation.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            // Captured before the branch. When ReuseCommand is false it is reassigned below to the
            // newly created command, because the old reference may just have been disposed.
            SQLiteCommand myCommand = commandWrapperSQLite.Cmd1;
            if (ReuseCommand == false)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                myCommand = commandWrapperSQLite.Cmd1;
                myCommand.Parameters.Clear();

                // INSERT OR REPLACE makes SQLite delete any row that conflicts on a unique or
                // primary key constraint and then insert this one, so writing the same key again
                // overwrites instead of failing. The column order differs from the UPDATE and
                // plain INSERT statements: downloaded precedes isdirectory, and folder precedes
                // filepath.
                string CommandText = "INSERT OR REPLACE INTO filesyncfiles (filesyncfileid,deleted,obsolete,downloaded,filedatechangedticks,filedatecreatedticks,isdirectory,lockdirectory,sha1checksum,filesize,folder,parentfolder,relativepath,filepath,filename,changed,conflicted,filesynctopichistoryid,filesynctopicid,foldermoveid,syncenabled,replacing,opdiagnostics,filedatechangedtickslocal,archived,autodownload,manualdownload) VALUES (@filesyncfileid,@deleted,@obsolete,@downloaded,@filedatechangedticks,@filedatecreatedticks,@isdirectory,@lockdirectory,@sha1checksum,@filesize,@folder,@parentfolder,@relativepath,@filepath,@filename,@changed,@conflicted,@filesynctopichistoryid,@filesynctopicid,@foldermoveid,@syncenabled,@replacing,@opdiagnostics,@filedatechangedtickslocal,@archived,@autodownload,@manualdownload);";
                myCommand.CommandText = CommandText;

                // Parameters are created, named and added in the same order as the columns. That
                // Add order fixes the indexes 0 to 26 used when values are set below.
                SQLiteParameter parameter_filesyncfileid = myCommand.CreateParameter();
                SQLiteParameter parameter_deleted = myCommand.CreateParameter();
                SQLiteParameter parameter_obsolete = myCommand.CreateParameter();
                SQLiteParameter parameter_downloaded = myCommand.CreateParameter();
                SQLiteParameter parameter_filedatechangedticks = myCommand.CreateParameter();
                SQLiteParameter parameter_filedatecreatedticks = myCommand.CreateParameter();
                SQLiteParameter parameter_isdirectory = myCommand.CreateParameter();
                SQLiteParameter parameter_lockdirectory = myCommand.CreateParameter();
                SQLiteParameter parameter_sha1checksum = myCommand.CreateParameter();
                SQLiteParameter parameter_filesize = myCommand.CreateParameter();
                SQLiteParameter parameter_folder = myCommand.CreateParameter();
                SQLiteParameter parameter_parentfolder = myCommand.CreateParameter();
                SQLiteParameter parameter_relativepath = myCommand.CreateParameter();
                SQLiteParameter parameter_filepath = myCommand.CreateParameter();
                SQLiteParameter parameter_filename = myCommand.CreateParameter();
                SQLiteParameter parameter_changed = myCommand.CreateParameter();
                SQLiteParameter parameter_conflicted = myCommand.CreateParameter();
                SQLiteParameter parameter_filesynctopichistoryid = myCommand.CreateParameter();
                SQLiteParameter parameter_filesynctopicid = myCommand.CreateParameter();
                SQLiteParameter parameter_foldermoveid = myCommand.CreateParameter();
                SQLiteParameter parameter_syncenabled = myCommand.CreateParameter();
                SQLiteParameter parameter_replacing = myCommand.CreateParameter();
                SQLiteParameter parameter_opdiagnostics = myCommand.CreateParameter();
                SQLiteParameter parameter_filedatechangedtickslocal = myCommand.CreateParameter();
                SQLiteParameter parameter_archived = myCommand.CreateParameter();
                SQLiteParameter parameter_autodownload = myCommand.CreateParameter();
                SQLiteParameter parameter_manualdownload = myCommand.CreateParameter();

                parameter_filesyncfileid.ParameterName = "@filesyncfileid";
                parameter_deleted.ParameterName = "@deleted";
                parameter_obsolete.ParameterName = "@obsolete";
                parameter_downloaded.ParameterName = "@downloaded";
                parameter_filedatechangedticks.ParameterName = "@filedatechangedticks";
                parameter_filedatecreatedticks.ParameterName = "@filedatecreatedticks";
                parameter_isdirectory.ParameterName = "@isdirectory";
                parameter_lockdirectory.ParameterName = "@lockdirectory";
                parameter_sha1checksum.ParameterName = "@sha1checksum";
                parameter_filesize.ParameterName = "@filesize";
                parameter_folder.ParameterName = "@folder";
                parameter_parentfolder.ParameterName = "@parentfolder";
                parameter_relativepath.ParameterName = "@relativepath";
                parameter_filepath.ParameterName = "@filepath";
                parameter_filename.ParameterName = "@filename";
                parameter_changed.ParameterName = "@changed";
                parameter_conflicted.ParameterName = "@conflicted";
                parameter_filesynctopichistoryid.ParameterName = "@filesynctopichistoryid";
                parameter_filesynctopicid.ParameterName = "@filesynctopicid";
                parameter_foldermoveid.ParameterName = "@foldermoveid";
                parameter_syncenabled.ParameterName = "@syncenabled";
                parameter_replacing.ParameterName = "@replacing";
                parameter_opdiagnostics.ParameterName = "@opdiagnostics";
                parameter_filedatechangedtickslocal.ParameterName = "@filedatechangedtickslocal";
                parameter_archived.ParameterName = "@archived";
                parameter_autodownload.ParameterName = "@autodownload";
                parameter_manualdownload.ParameterName = "@manualdownload";

                // The Add order must not change: Parameters[3] is @downloaded and Parameters[6] is
                // @isdirectory only because of this exact sequence.
                myCommand.Parameters.Add(parameter_filesyncfileid);
                myCommand.Parameters.Add(parameter_deleted);
                myCommand.Parameters.Add(parameter_obsolete);
                myCommand.Parameters.Add(parameter_downloaded);
                myCommand.Parameters.Add(parameter_filedatechangedticks);
                myCommand.Parameters.Add(parameter_filedatecreatedticks);
                myCommand.Parameters.Add(parameter_isdirectory);
                myCommand.Parameters.Add(parameter_lockdirectory);
                myCommand.Parameters.Add(parameter_sha1checksum);
                myCommand.Parameters.Add(parameter_filesize);
                myCommand.Parameters.Add(parameter_folder);
                myCommand.Parameters.Add(parameter_parentfolder);
                myCommand.Parameters.Add(parameter_relativepath);
                myCommand.Parameters.Add(parameter_filepath);
                myCommand.Parameters.Add(parameter_filename);
                myCommand.Parameters.Add(parameter_changed);
                myCommand.Parameters.Add(parameter_conflicted);
                myCommand.Parameters.Add(parameter_filesynctopichistoryid);
                myCommand.Parameters.Add(parameter_filesynctopicid);
                myCommand.Parameters.Add(parameter_foldermoveid);
                myCommand.Parameters.Add(parameter_syncenabled);
                myCommand.Parameters.Add(parameter_replacing);
                myCommand.Parameters.Add(parameter_opdiagnostics);
                myCommand.Parameters.Add(parameter_filedatechangedtickslocal);
                myCommand.Parameters.Add(parameter_archived);
                myCommand.Parameters.Add(parameter_autodownload);
                myCommand.Parameters.Add(parameter_manualdownload);
            }

            // Values are set by position rather than by name, so each index has to match the Add
            // order above. Example: index 10 receives Folder and index 13 receives FilePath,
            // matching the column list, where folder comes before filepath.
            myCommand.Parameters[0].Value = this.FileSyncFileID;
            long Deleted_int;
            if (this.Deleted == false)
            {
                Deleted_int = 0;
            }
            else
            {
                Deleted_int = 1;
            }
            myCommand.Parameters[1].Value = Deleted_int;

            long Obsolete_int;
            if (this.Obsolete == false)
            {
                Obsolete_int = 0;
            }
            else
            {
                Obsolete_int = 1;
            }
            myCommand.Parameters[2].Value = Obsolete_int;

            long Downloaded_int;
            if (this.Downloaded == false)
            {
                Downloaded_int = 0;
            }
            else
            {
                Downloaded_int = 1;
            }
            myCommand.Parameters[3].Value = Downloaded_int;

            myCommand.Parameters[4].Value = this.FileDateChangedTicks;
            myCommand.Parameters[5].Value = this.FileDateCreatedTicks;
            long IsDirectory_int;
            if (this.IsDirectory == false)
            {
                IsDirectory_int = 0;
            }
            else
            {
                IsDirectory_int = 1;
            }
            myCommand.Parameters[6].Value = IsDirectory_int;

            long LockDirectory_int;
            if (this.LockDirectory == false)
            {
                LockDirectory_int = 0;
            }
            else
            {
                LockDirectory_int = 1;
            }
            myCommand.Parameters[7].Value = LockDirectory_int;

            myCommand.Parameters[8].Value = this.SHA1Checksum;
            myCommand.Parameters[9].Value = this.FileSize;
            myCommand.Parameters[10].Value = this.Folder.ToString();
            myCommand.Parameters[11].Value = this.ParentFolder.ToString();
            myCommand.Parameters[12].Value = this.RelativePath.ToString();
            myCommand.Parameters[13].Value = this.FilePath.ToString();
            myCommand.Parameters[14].Value = this.FileName;

            long Changed_int;
            if (this.Changed == false)
            {
                Changed_int = 0;
            }
            else
            {
                Changed_int = 1;
            }
            myCommand.Parameters[15].Value = Changed_int;

            long Conflicted_int;
            if (this.Conflicted == false)
            {
                Conflicted_int = 0;
            }
            else
            {
                Conflicted_int = 1;
            }
            myCommand.Parameters[16].Value = Conflicted_int;

            myCommand.Parameters[17].Value = this.FileSyncTopicHistoryID;
            myCommand.Parameters[18].Value = this.FileSyncTopicID;
            myCommand.Parameters[19].Value = this.FolderMoveID;

            long SyncEnabled_int;
            if (this.SyncEnabled == false)
            {
                SyncEnabled_int = 0;
            }
            else
            {
                SyncEnabled_int = 1;
            }
            myCommand.Parameters[20].Value = SyncEnabled_int;

            long Replacing_int;
            if (this.Replacing == false)
            {
                Replacing_int = 0;
            }
            else
            {
                Replacing_int = 1;
            }
            myCommand.Parameters[21].Value = Replacing_int;

            myCommand.Parameters[22].Value = this.OpDiagnostics;
            myCommand.Parameters[23].Value = this._FileDateChangedTicksLocal;
            long Archived_int;
            if (this.Archived == false)
            {
                Archived_int = 0;
            }
            else
            {
                Archived_int = 1;
            }
            myCommand.Parameters[24].Value = Archived_int;

            long AutoDownload_int;
            if (this.AutoDownload == false)
            {
                AutoDownload_int = 0;
            }
            else
            {
                AutoDownload_int = 1;
            }
            myCommand.Parameters[25].Value = AutoDownload_int;

            long ManualDownload_int;
            if (this.ManualDownload == false)
            {
                ManualDownload_int = 0;
            }
            else
            {
                ManualDownload_int = 1;
            }
            myCommand.Parameters[26].Value = ManualDownload_int;

            // No transaction or lock is started here; grouping many calls into one unit is left to
            // whoever owns the wrapper and its connection.
            myCommand.ExecuteNonQuery();
        }
        /// <summary>
        /// Uses the same statement and positional binding as FastInsert2, but through
        /// CommandWrapper3SQLite, and it never creates or disposes the command, so Cmd1 must
        /// already exist. With CreateParameters true, the existing parameters are cleared and the
        /// text and 27 parameters are set up again. With false, the earlier parameters are reused
        /// and only their values change.
        /// </summary>
        public void FastInsert3(ICommandWrapper commandWrapper, bool CreateParameters)
        {
            CommandWrapper3SQLite commandWrapper3SQLite = (CommandWrapper3SQLite)commandWrapper;
            SQLiteCommand myCommand = commandWrapper3SQLite.Cmd1;
            if (CreateParameters == true)
            {
                // Clearing first stops a repeated setup from appending a second set of 27. Without
                // it, indexes 0 to 26 would still point at the earlier parameters.
                myCommand.Parameters.Clear();
                string CommandText = "INSERT OR REPLACE INTO filesyncfiles (filesyncfileid,deleted,obsolete,downloaded,filedatechangedticks,filedatecreatedticks,isdirectory,lockdirectory,sha1checksum,filesize,folder,parentfolder,relativepath,filepath,filename,changed,conflicted,filesynctopichistoryid,filesynctopicid,foldermoveid,syncenabled,replacing,opdiagnostics,filedatechangedtickslocal,archived,autodownload,manualdownload) VALUES (@filesyncfileid,@deleted,@obsolete,@downloaded,@filedatechangedticks,@filedatecreatedticks,@isdirectory,@lockdirectory,@sha1checksum,@filesize,@folder,@parentfolder,@relativepath,@filepath,@filename,@changed,@conflicted,@filesynctopichistoryid,@filesynctopicid,@foldermoveid,@syncenabled,@replacing,@opdiagnostics,@filedatechangedtickslocal,@archived,@autodownload,@manualdownload);";
                myCommand.CommandText = CommandText;

                SQLiteParameter parameter_filesyncfileid = myCommand.CreateParameter();
                SQLiteParameter parameter_deleted = myCommand.CreateParameter();
                SQLiteParameter parameter_obsolete = myCommand.CreateParameter();
                SQLiteParameter parameter_downloaded = myCommand.CreateParameter();
                SQLiteParameter parameter_filedatechangedticks = myCommand.CreateParameter();
                SQLiteParameter parameter_filedatecreatedticks = myCommand.CreateParameter();
                SQLiteParameter parameter_isdirectory = myCommand.CreateParameter();
                SQLiteParameter parameter_lockdirectory = myCommand.CreateParameter();
                SQLiteParameter parameter_sha1checksum = myCommand.CreateParameter();
                SQLiteParameter parameter_filesize = myCommand.CreateParameter();
                SQLiteParameter parameter_folder = myCommand.CreateParameter();
                SQLiteParameter parameter_parentfolder = myCommand.CreateParameter();
                SQLiteParameter parameter_relativepath = myCommand.CreateParameter();
                SQLiteParameter parameter_filepath = myCommand.CreateParameter();
                SQLiteParameter parameter_filename = myCommand.CreateParameter();
                SQLiteParameter parameter_changed = myCommand.CreateParameter();
                SQLiteParameter parameter_conflicted = myCommand.CreateParameter();
                SQLiteParameter parameter_filesynctopichistoryid = myCommand.CreateParameter();
                SQLiteParameter parameter_filesynctopicid = myCommand.CreateParameter();
                SQLiteParameter parameter_foldermoveid = myCommand.CreateParameter();
                SQLiteParameter parameter_syncenabled = myCommand.CreateParameter();
                SQLiteParameter parameter_replacing = myCommand.CreateParameter();
                SQLiteParameter parameter_opdiagnostics = myCommand.CreateParameter();
                SQLiteParameter parameter_filedatechangedtickslocal = myCommand.CreateParameter();
                SQLiteParameter parameter_archived = myCommand.CreateParameter();
                SQLiteParameter parameter_autodownload = myCommand.CreateParameter();
                SQLiteParameter parameter_manualdownload = myCommand.CreateParameter();

                parameter_filesyncfileid.ParameterName = "@filesyncfileid";
                parameter_deleted.ParameterName = "@deleted";
                parameter_obsolete.ParameterName = "@obsolete";
                parameter_downloaded.ParameterName = "@downloaded";
                parameter_filedatechangedticks.ParameterName = "@filedatechangedticks";
                parameter_filedatecreatedticks.ParameterName = "@filedatecreatedticks";
                parameter_isdirectory.ParameterName = "@isdirectory";
                parameter_lockdirectory.ParameterName = "@lockdirectory";
                parameter_sha1checksum.ParameterName = "@sha1checksum";
                parameter_filesize.ParameterName = "@filesize";
                parameter_folder.ParameterName = "@folder";
                parameter_parentfolder.ParameterName = "@parentfolder";
                parameter_relativepath.ParameterName = "@relativepath";
                parameter_filepath.ParameterName = "@filepath";
                parameter_filename.ParameterName = "@filename";
                parameter_changed.ParameterName = "@changed";
                parameter_conflicted.ParameterName = "@conflicted";
                parameter_filesynctopichistoryid.ParameterName = "@filesynctopichistoryid";
                parameter_filesynctopicid.ParameterName = "@filesynctopicid";
                parameter_foldermoveid.ParameterName = "@foldermoveid";
                parameter_syncenabled.ParameterName = "@syncenabled";
                parameter_replacing.ParameterName = "@replacing";
                parameter_opdiagnostics.ParameterName = "@opdiagnostics";
                parameter_filedatechangedtickslocal.ParameterName = "@filedatechangedtickslocal";
                parameter_archived.ParameterName = "@archived";
                parameter_autodownload.ParameterName = "@autodownload";
                parameter_manualdownload.ParameterName = "@manualdownload";

                myCommand.Parameters.Add(parameter_filesyncfileid);
                myCommand.Parameters.Add(parameter_deleted);
                myCommand.Parameters.Add(parameter_obsolete);
                myCommand.Parameters.Add(parameter_downloaded);
                myCommand.Parameters.Add(parameter_filedatechangedticks);
                myCommand.Parameters.Add(parameter_filedatecreatedticks);
                myCommand.Parameters.Add(parameter_isdirectory);
                myCommand.Parameters.Add(parameter_lockdirectory);
                myCommand.Parameters.Add(parameter_sha1checksum);
                myCommand.Parameters.Add(parameter_filesize);
                myCommand.Parameters.Add(parameter_folder);
                myCommand.Parameters.Add(parameter_parentfolder);
                myCommand.Parameters.Add(parameter_relativepath);
                myCommand.Parameters.Add(parameter_filepath);
                myCommand.Parameters.Add(parameter_filename);
                myCommand.Parameters.Add(parameter_changed);
                myCommand.Parameters.Add(parameter_conflicted);
                myCommand.Parameters.Add(parameter_filesynctopichistoryid);
                myCommand.Parameters.Add(parameter_filesynctopicid);
                myCommand.Parameters.Add(parameter_foldermoveid);
                myCommand.Parameters.Add(parameter_syncenabled);
                myCommand.Parameters.Add(parameter_replacing);
                myCommand.Parameters.Add(parameter_opdiagnostics);
                myCommand.Parameters.Add(parameter_filedatechangedtickslocal);
                myCommand.Parameters.Add(parameter_archived);
                myCommand.Parameters.Add(parameter_autodownload);
                myCommand.Parameters.Add(parameter_manualdownload);
            }

            // The index-to-column mapping is identical to FastInsert2, so the two methods can be
            // compared entry by entry when a column is added to either.
            myCommand.Parameters[0].Value = this.FileSyncFileID;
            long Deleted_int;
            if (this.Deleted == false)
            {
                Deleted_int = 0;
            }
            else
            {
                Deleted_int = 1;
            }
            myCommand.Parameters[1].Value = Deleted_int;

            long Obsolete_int;
            if (this.Obsolete == false)
            {
                Obsolete_int = 0;
            }
            else
            {
                Obsolete_int = 1;
            }
            myCommand.Parameters[2].Value = Obsolete_int;

            long Downloaded_int;
            if (this.Downloaded == false)
            {
                Downloaded_int = 0;
            }
            else
            {
                Downloaded_int = 1;
            }
            myCommand.Parameters[3].Value = Downloaded_int;

            myCommand.Parameters[4].Value = this.FileDateChangedTicks;
            myCommand.Parameters[5].Value = this.FileDateCreatedTicks;
            long IsDirectory_int;
            if (this.IsDirectory == false)
            {
                IsDirectory_int = 0;
            }
            else
            {
                IsDirectory_int = 1;
            }
            myCommand.Parameters[6].Value = IsDirectory_int;

            long LockDirectory_int;
            if (this.LockDirectory == false)
            {
                LockDirectory_int = 0;
            }
            else
            {
                LockDirectory_int = 1;
            }
            myCommand.Parameters[7].Value = LockDirectory_int;

            myCommand.Parameters[8].Value = this.SHA1Checksum;
            myCommand.Parameters[9].Value = this.FileSize;
            myCommand.Parameters[10].Value = this.Folder.ToString();
            myCommand.Parameters[11].Value = this.ParentFolder.ToString();
            myCommand.Parameters[12].Value = this.RelativePath.ToString();
            myCommand.Parameters[13].Value = this.FilePath.ToString();
            myCommand.Parameters[14].Value = this.FileName;

            long Changed_int;
            if (this.Changed == false)
            {
                Changed_int = 0;
            }
            else
            {
                Changed_int = 1;
            }
            myCommand.Parameters[15].Value = Changed_int;

            long Conflicted_int;
            if (this.Conflicted == false)
            {
                Conflicted_int = 0;
            }
            else
            {
                Conflicted_int = 1;
            }
            myCommand.Parameters[16].Value = Conflicted_int;

            myCommand.Parameters[17].Value = this.FileSyncTopicHistoryID;
            myCommand.Parameters[18].Value = this.FileSyncTopicID;
            myCommand.Parameters[19].Value = this.FolderMoveID;

            long SyncEnabled_int;
            if (this.SyncEnabled == false)
            {
                SyncEnabled_int = 0;
            }
            else
            {
                SyncEnabled_int = 1;
            }
            myCommand.Parameters[20].Value = SyncEnabled_int;

            long Replacing_int;
            if (this.Replacing == false)
            {
                Replacing_int = 0;
            }
            else
            {
                Replacing_int = 1;
            }
            myCommand.Parameters[21].Value = Replacing_int;

            myCommand.Parameters[22].Value = this.OpDiagnostics;
            myCommand.Parameters[23].Value = this._FileDateChangedTicksLocal;
            long Archived_int;
            if (this.Archived == false)
            {
                Archived_int = 0;
            }
            else
            {
                Archived_int = 1;
            }
            myCommand.Parameters[24].Value = Archived_int;

            long AutoDownload_int;
            if (this.AutoDownload == false)
            {
                AutoDownload_int = 0;
            }
            else
            {
                AutoDownload_int = 1;
            }
            myCommand.Parameters[25].Value = AutoDownload_int;

            long ManualDownload_int;
            if (this.ManualDownload == false)
            {
                ManualDownload_int = 0;
            }
            else
            {
                ManualDownload_int = 1;
            }
            myCommand.Parameters[26].Value = ManualDownload_int;
            // The command's connection comes from the wrapper; this method only binds values and
            // runs the statement once.
            myCommand.ExecuteNonQuery();
        }
        /// <summary>
        /// Orders rows by TableName through StringLogicalComparer, not by ID or content. Any two
        /// instances of this class therefore compare on identical strings.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate? baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
        /// <summary>
        /// Same table-name comparison, for callers that work through the IBaseRow_FastUpdate3
        /// interface.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate3? baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }

        #endregion Methods

    }
}
