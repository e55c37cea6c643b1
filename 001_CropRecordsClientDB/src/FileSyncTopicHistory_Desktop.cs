/*
 * Maps one row of the filesynctopichistories SQLite table to an object and writes it back. Load
 * and LoadFromDataRow copy the columns into private fields. Save first checks whether the row's ID
 * is already stored and then runs an UPDATE or an INSERT. Delete removes the row and resets the
 * object. Each of these paths opens its own connection from FileSyncDBInfo and runs inside
 * SqliteDatabaseLocker. FastInsert2 and FastInsert3 instead write through a command wrapper the
 * caller supplies: they build an INSERT OR REPLACE (or INSERT OR IGNORE) statement with 17
 * positional parameters once, and later calls only refresh the values. Every path uses the same
 * field-to-column mapping, with booleans stored as 0/1 integers and dates as raw tick counts.
 */
using CropRecordsClientDB.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System;
using System.Data;
using System.Data.SQLite;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    /// <summary>
    /// An instance holds the values of a single history row; it only tracks whether it matches a
    /// stored row through ExistsInDatabase, and Save decides between update and insert by querying
    /// the table rather than by that flag.
    /// </summary>
    public class FileSyncTopicHistory_Desktop : IFileSyncTopicHistory
    {
        /// <summary>
        /// Fixed once per instance by the field initializer below; it is never written to a column
        /// and never changed by Load, ClearObject or Save, so two instances loaded from the same
        /// row still have different values.
        /// </summary>
        public Guid UniqueRowID { get { return _UniqueRowID; } }

        Guid _UniqueRowID = Guid.NewGuid();

        /// <summary>
        /// Supplies the ConnectionString for every Load, Save and Delete query; it must be set
        /// before those are called, since reading ConnectionString from a null DBInfo throws a
        /// NullReferenceException.
        /// </summary>
        DBInfo _FileSyncDBInfo = null;
        public DBInfo FileSyncDBInfo
        {
            get => _FileSyncDBInfo;
            set => _FileSyncDBInfo = value;
        }


        /// <summary>
        /// Matches the table named in every SQL string below and is the only value CompareTo looks
        /// at.
        /// </summary>
        public string TableName => "filesynctopichistories";
        /// <summary>
        /// Raw tick count stored as-is in the optimestamp column; no conversion happens on save or
        /// load.
        /// </summary>
        public long OpTimeStamp { get; set; }
        /// <summary>
        /// Reads the stored ticks as a UTC time, e.g. OpTimeStamp = 0 gives 0001-01-01 00:00:00
        /// UTC; a negative value or one above DateTime.MaxValue.Ticks makes the DateTime
        /// constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public DateTime OperationTimeStampDateTime => new DateTime(OpTimeStamp, DateTimeKind.Utc);


        /// <summary>
        /// Key used by every WHERE clause; it starts as a fresh GUID, so a new object can be saved
        /// without assigning one first.
        /// </summary>
        public Guid FileSyncTopicHistoryID { get; set; } = Guid.NewGuid();
        public Guid FileSyncTopicID { get; set; } = Guid.Empty;
        public string Operation { get; set; } = "";


        string _ContactName = "";
        public string ContactName
        {
            get => _ContactName;
            set => _ContactName = value;
        }
        Guid _ContactID = Guid.Empty;
        public Guid ContactID
        {
            get => _ContactID;
            set => _ContactID = value;
        }

        string _FileName = "";
        public string FileName
        {
            get => _FileName;
            set => _FileName = value;
        }
        /// <summary>
        /// Single backing store for the path: the FilePath string property and the FilePathApp
        /// property both read and write this field, and every save path stores its ToString() text
        /// in the filepath column.
        /// </summary>
        FilePathApp _FilePath = new FilePathApp("");
        public string FilePath
        {
            get => _FilePath.ToString();
            // A string assigned here is wrapped in a new FilePathApp, so this row stops sharing
            // any FilePathApp object set earlier through the other property.
            set => _FilePath = new FilePathApp(value);
        }

        /// <summary>
        /// Hands out and accepts the FilePathApp object itself rather than a copy, so the caller
        /// and this row share one instance; assigning null makes FilePath and every save path throw
        /// when they call ToString().
        /// </summary>
        public FilePathApp FilePathApp
        {
            get => _FilePath;
            set => _FilePath = value;
        }
        string _SHA1checksum = "";
        public string SHA1Checksum
        {
            get => _SHA1checksum;
            set => _SHA1checksum = value;
        }

        bool _Active = false;
        public bool Active
        {
            get => _Active;
            set => _Active = value;
        }

        /// <summary>
        /// Tick count kept in the datechanged column; DateChangedTicks, DateChangedString and
        /// FileDateChanged are three views of this one value.
        /// </summary>
        long _DateChanged = 0;
        public long DateChangedTicks
        {
            get => _DateChanged;
            set => _DateChanged = value;
        }

        /// <summary>
        /// Builds a DateTime of unspecified kind from the ticks and formats it with no time-zone
        /// conversion, e.g. 0 ticks gives "0001-01-01 00:00:00.000".
        /// </summary>
        public string DateChangedString
        {
            get
            {
                DateTime dchanged = new DateTime(_DateChanged);
                return dchanged.ToString("yyyy-MM-dd HH:mm:ss.fff");
            }
        }

        /// <summary>
        /// The getter labels the ticks as UTC. The setter stores value.Ticks with no
        /// ToUniversalTime call, so whatever Kind is passed in, reading the value back gives the
        /// same clock reading marked Utc.
        /// </summary>
        public DateTime FileDateChanged
        {
            get => new DateTime(_DateChanged, DateTimeKind.Utc);
            set => _DateChanged = value.Ticks;
        }

        /// <summary>
        /// Tick count kept in the datecreated column, with the same three views as the changed
        /// date.
        /// </summary>
        long _DateCreated = 0;
        public long DateCreatedTicks
        {
            get => _DateCreated;
            set => _DateCreated = value;
        }

        /// <summary>
        /// Formats the created ticks the same way as DateChangedString, with the kind left
        /// unspecified and no zone conversion.
        /// </summary>
        public string DateCreatedString
        {
            get
            {
                DateTime datecreated = new DateTime(_DateCreated);
                return datecreated.ToString("yyyy-MM-dd HH:mm:ss.fff");
            }
        }

        /// <summary>
        /// The created date works like FileDateChanged: the getter marks the ticks as Utc and the
        /// setter stores Ticks unconverted.
        /// </summary>
        public DateTime DateCreated
        {
            get => new DateTime(_DateCreated, DateTimeKind.Utc);
            set => _DateCreated = value.Ticks;
        }

        /// <summary>
        /// Links this entry to an earlier history entry by ID; Guid.Empty when unset, and nothing
        /// here checks that the referenced row exists.
        /// </summary>
        Guid _PreviousFileSyncTopicHistoryID = Guid.Empty;
        public Guid PreviousFileSyncTopicHistoryID
        {
            get => _PreviousFileSyncTopicHistoryID;
            set => _PreviousFileSyncTopicHistoryID = value;
        }

        long _FileSize = 0;
        public long FileSize
        {
            get => _FileSize;
            set => _FileSize = value;
        }

        /// <summary>
        /// Set to true by LoadFromDataRow, UpdateSavedQuery and InsertNewQuery and back to false by
        /// ClearObject; Save and Delete never read it.
        /// </summary>
        bool _ExistsInDatabase = false;
        public bool ExistsInDatabase
        {
            get => _ExistsInDatabase;
            set => _ExistsInDatabase = value;
        }

        bool _NewHistory = false;
        public bool NewHistory
        {
            get => _NewHistory;
            set => _NewHistory = value;
        }

        bool _IsDirectory = false;
        public bool IsDirectory
        {
            get => _IsDirectory;
            set => _IsDirectory = value;
        }

        /// <summary>
        /// Stored in the opgroup column; Guid.Empty until assigned.
        /// </summary>
        public Guid OpGroup { get; set; } = Guid.Empty;

        /// <summary>
        /// Only the database info is set here; every other field keeps its initializer, so the row
        /// gets a fresh ID, empty strings, zero ticks and false flags, and the fast-insert
        /// statements default to INSERT OR REPLACE.
        /// </summary>
        public FileSyncTopicHistory_Desktop(DBInfo dbinfo)
        {
            _FileSyncDBInfo = dbinfo;
            FastInsertIgnoreMode = false;
        }
        /// <summary>
        /// Copies each argument straight into its field with no validation; filePath must be
        /// non-null because every save path calls ToString() on it. ExistsInDatabase stays false
        /// even when the ID is already stored, and Save still updates correctly because it queries
        /// the table.
        /// </summary>
        public FileSyncTopicHistory_Desktop(
                            DBInfo filesyncdbinfo,
                            Guid fileSyncTopicHistoryID,
                            Guid fileSyncTopicID,
                            string operation,
                            long operationTimeStamp,
                            string contactName,
                            Guid contactID,
                            string fileName,
                            FilePathApp filePath,
                            string sha1checksum,
                            bool active,
                            long dateChanged,
                            long dateCreated,
                            Guid previousFileSyncTopicHistoryID,
                            long fileSize,
                            bool newHistory,
                            Guid opGroup,
                            bool isDirectory)
        {
            _FileSyncDBInfo = filesyncdbinfo;
            FileSyncTopicHistoryID = fileSyncTopicHistoryID;
            FileSyncTopicID = fileSyncTopicID;
            Operation = operation;
            OpTimeStamp = operationTimeStamp;
            _ContactName = contactName;
            _ContactID = contactID;
            _FileName = fileName;
            _FilePath = filePath;
            _SHA1checksum = sha1checksum;
            _Active = active;
            _DateChanged = dateChanged;
            _DateCreated = dateCreated;
            _PreviousFileSyncTopicHistoryID = previousFileSyncTopicHistoryID;
            _FileSize = fileSize;
            _NewHistory = newHistory;
            OpGroup = opGroup;
            _IsDirectory = isDirectory;
        }

        /// <summary>
        /// Returns true only when a row with the given ID was found and copied in. For Guid.Empty
        /// no query runs. On any miss the object is cleared, and because ClearObject assigns a new
        /// random ID, FileSyncTopicHistoryID no longer equals the argument afterwards.
        /// </summary>
        public async Task<bool> Load(Guid filesynctopichistoryID)
        {
            bool Retval = false;
            if (filesynctopichistoryID != Guid.Empty)
            {
                // The lambda captures Retval, so the result written inside the locked section is
                // visible once the await completes; ConfigureAwait(false) lets the continuation
                // run without the caller's synchronization context.
                await SqliteDatabaseLocker.LockDatabaseAsync(() =>
                {
                    Retval = LoadQuery(filesynctopichistoryID);
                }).ConfigureAwait(false);
            }

            // This also runs when the ID was empty and no query ran, so a failed Load never leaves
            // stale values from an earlier row.
            if (Retval == false)
            {
                ClearObject();
            }

            return Retval;
        }


        /// <summary>
        /// Runs synchronously and is meant to be called from inside the lock. It opens a connection
        /// of its own, reads the matching rows into a DataTable and copies only the first one; if
        /// more rows matched, the rest are ignored.
        /// </summary>
        bool LoadQuery(Guid filesynctopichistoryID)
        {
            bool Retval = false;

            string SQLStatement = "SELECT * FROM filesynctopichistories WHERE filesynctopichistoryid=@filesynctopichistoryid";

            using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                conn.Open();

                using (var cmd = new SQLiteCommand(SQLStatement, conn))
                {
                    // The GUID is bound as a parameter instead of being formatted into the SQL
                    // text, so it is matched with the same storage form that the save paths write.
                    cmd.Parameters.AddWithValue("@filesynctopichistoryid", filesynctopichistoryID);

                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, null))
                        {
                            sda.Fill(dt);
                            // An empty result leaves Retval false, which makes Load clear the
                            // object.
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                DataRow dr1 = dt.Rows[0];

                                Retval = LoadFromDataRow(dr1);
                            }
                        }
                    }
                }
                conn.Close();
            }
            return Retval;
        }

        /// <summary>
        /// Public, so any DataRow that has these column names can fill an instance. The Guid
        /// columns must come back as Guid and the integer columns as long; a DBNull in any of them
        /// throws InvalidCastException partway through, leaving the fields before it already
        /// overwritten.
        /// </summary>
        public bool LoadFromDataRow(DataRow dr1)
        {
            FileSyncTopicHistoryID = (Guid)dr1["filesynctopichistoryid"];
            FileSyncTopicID = (Guid)dr1["filesynctopicid"];
            // The text columns use ToString(), so a DBNull here becomes an empty string instead of
            // throwing.
            Operation = dr1["operation"].ToString();
            OpTimeStamp = (long)dr1["optimestamp"];
            OpGroup = (Guid)dr1["opgroup"];

            _ContactName = dr1["contactname"].ToString();
            _ContactID = (Guid)dr1["contactid"];
            _FileName = dr1["filename"].ToString();
            _FilePath = new FilePathApp(dr1["filepath"].ToString());

            _SHA1checksum = dr1["sha1checksum"].ToString();

            // Any nonzero value counts as true, e.g. 1 or 5 gives true and 0 gives false; the save
            // paths only ever write 0 or 1.
            long _Active_Int = (long)dr1["active"];
            _Active = _Active_Int == 0 ? false : true;


            _DateChanged = (long)dr1["datechanged"];
            _DateCreated = (long)dr1["datecreated"];

            _PreviousFileSyncTopicHistoryID = (Guid)dr1["previousfilesynctopichistoryid"];

            _FileSize = (long)dr1["filesize"];

   
            // The newhistory flag is read with the same nonzero test as active.
            long new_history = (long)dr1["newhistory"];
            _NewHistory = new_history == 0 ? false : true;

            // The isdirectory flag follows the same nonzero rule.
            long _IsDirectory_Int = (long)dr1["isdirectory"];
            _IsDirectory = _IsDirectory_Int == 0 ? false : true;

            // Always returns true; a bad row surfaces as an exception from one of the casts, never
            // as a false result.
            _ExistsInDatabase = true;
            return true;
        }


        /// <summary>
        /// Resets the row values to their defaults; the DB info, UniqueRowID and
        /// FastInsertIgnoreMode keep their values, so the object can be reused on the same
        /// database.
        /// </summary>
        void ClearObject()
        {
            // A new GUID rather than Guid.Empty, so a Save after a failed Load or a Delete inserts
            // a new row instead of writing back under the old ID.
            FileSyncTopicHistoryID = Guid.NewGuid();
            FileSyncTopicID = Guid.Empty;
            Operation = "";
            OpTimeStamp = 0;
            OpGroup = Guid.Empty;
            _ContactName = "";
            _FileName = "";
            _FilePath = new FilePathApp("");
            _SHA1checksum = "";
            _Active = false;
            _DateChanged = 0;
            _DateCreated = 0;
            _PreviousFileSyncTopicHistoryID = Guid.Empty;
            _FileSize = 0;
            _ExistsInDatabase = false;
            _NewHistory = false;
            _IsDirectory = false;

        }


        /// <summary>
        /// First makes sure the ID is not empty. It then checks in one locked call whether that ID
        /// is stored, and runs UPDATE or INSERT in a second locked call, each on its own
        /// connection.
        /// </summary>
        public async Task Save()
        {
            // Guarantees a usable key, since every statement filters or inserts on this ID.
            if (FileSyncTopicHistoryID == Guid.Empty)
            {
                FileSyncTopicHistoryID = Guid.NewGuid();
            }

            bool AlreadyExists = false;

            // Only the existence check runs in this lock; the write that follows acquires the lock
            // again inside UpdateSaved or InsertNew.
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                AlreadyExists = SaveQuery();
            }).ConfigureAwait(false);

            // Example: after a successful Load the ID is found, so the row is rewritten; after
            // construction or ClearObject the ID is new, so a row is inserted.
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
        /// Selects only the key column, since only the presence of a row matters; returns true when
        /// at least one row matches.
        /// </summary>
        bool SaveQuery()
        {
            bool Retval = false;

            string SQLStatement = "Select filesynctopichistoryid From filesynctopichistories WHERE filesynctopichistoryid=@filesynctopichistoryid";

            using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                conn.Open();

                using (var cmd = new SQLiteCommand(SQLStatement, conn))
                {
                    cmd.Parameters.AddWithValue("@filesynctopichistoryid", FileSyncTopicHistoryID);

                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, null))
                        {
                            sda.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                Retval = true;
                            }
                        }
                    }
                }
                conn.Close();
            }
            return Retval;
        }

        /// <summary>
        /// Wraps the synchronous update in the same database lock that the other paths use.
        /// </summary>
        async Task UpdateSaved()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                UpdateSavedQuery();
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Overwrites every column except the key with the current field values, so fields left at
        /// their defaults are written as defaults too.
        /// </summary>
        void UpdateSavedQuery()
        {
            DateTime currdatetimeUTC = System.DateTime.Now.ToUniversalTime();

            string SQLStatement = "UPDATE filesynctopichistories " +
                                        "SET filesynctopicid=@filesynctopicid," +
                                        "operation=@operation," +
                                        "optimestamp=@optimestamp," +
                                        "opgroup=@opgroup," +
                                        "contactname=@contactname," +
                                        "contactid=@contactid," +
                                        "filename=@filename," +
                                        "filepath=@filepath," +
                                        "sha1checksum=@sha1checksum," +
                                        "active=@active," +
                                        "datechanged=@datechanged," +
                                        "datecreated=@datecreated," +
                                        "previousfilesynctopichistoryid=@previousfilesynctopichistoryid," +
                                        "filesize=@filesize," +
                                        "newhistory=@newhistory," +
                                        "isdirectory=@isdirectory" +
                                        " WHERE filesynctopichistoryid=@filesynctopichistoryid;";

            using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                conn.Open();

                using (var cmd = new SQLiteCommand(SQLStatement, conn))
                {
                    cmd.Parameters.AddWithValue("@filesynctopicid", FileSyncTopicID);
                    cmd.Parameters.AddWithValue("@operation", Operation);
                    cmd.Parameters.AddWithValue("@optimestamp", OpTimeStamp);
                    cmd.Parameters.AddWithValue("@opgroup", OpGroup);
                    cmd.Parameters.AddWithValue("@contactname", _ContactName);
                    cmd.Parameters.AddWithValue("@contactid", _ContactID);
                    cmd.Parameters.AddWithValue("@filename", _FileName);
                    cmd.Parameters.AddWithValue("@filepath", _FilePath.ToString());
                    cmd.Parameters.AddWithValue("@sha1checksum", _SHA1checksum);
                    // The three booleans become 0/1 longs, matching the nonzero test
                    // LoadFromDataRow uses when reading them back.
                    long use_Active = _Active == false ? 0 : 1;
                    cmd.Parameters.AddWithValue("@active", use_Active);
                    cmd.Parameters.AddWithValue("@datechanged", _DateChanged);
                    cmd.Parameters.AddWithValue("@datecreated", _DateCreated);
                    cmd.Parameters.AddWithValue("@previousfilesynctopichistoryid", _PreviousFileSyncTopicHistoryID);
                    cmd.Parameters.AddWithValue("@filesize", _FileSize);
                    long use_newhistory = _NewHistory == false ? 0 : 1;
                    cmd.Parameters.AddWithValue("@newhistory", use_newhistory);
                    long use_isdirectory = _IsDirectory == false ? 0 : 1;
                    cmd.Parameters.AddWithValue("@isdirectory", use_isdirectory);

                    // Bound by name, so adding the key parameter last does not have to match its
                    // position in the SQL text.
                    cmd.Parameters.AddWithValue("@filesynctopichistoryid", FileSyncTopicHistoryID);
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
            // Marks the object as stored once the statement ran without throwing.
            _ExistsInDatabase = true;

        }


        /// <summary>
        /// Wraps the synchronous insert in the same database lock.
        /// </summary>
        async Task InsertNew()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                InsertNewQuery();
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// A plain INSERT of all 17 columns, key included; Save only reaches it after SaveQuery
        /// found no row with this ID.
        /// </summary>
        void InsertNewQuery()
        {
            string SQLStatement = "INSERT INTO filesynctopichistories " +
                                      "(filesynctopichistoryid," +
                                      "filesynctopicid," +
                                      "operation," +
                                      "optimestamp," +
                                      "opgroup," +
                                      "contactname," +
                                      "contactid," +
                                      "filename," +
                                      "filepath," +
                                      "sha1checksum," +
                                      "active," +
                                      "datechanged," +
                                      "datecreated," +
                                      "previousfilesynctopichistoryid," +
                                      "filesize," +
                                      "newhistory," +
                                      "isdirectory) " +

                                  "VALUES " +
                                      "(@filesynctopichistoryid," +
                                       "@filesynctopicid," +
                                       "@operation," +
                                       "@optimestamp," +
                                       "@opgroup," +
                                       "@contactname," +
                                       "@contactid," +
                                       "@filename," +
                                       "@filepath," +
                                       "@sha1checksum," +
                                       "@active," +
                                       "@datechanged," +
                                       "@datecreated," +
                                       "@previousfilesynctopichistoryid," +
                                       "@filesize," +
                                       "@newhistory," +
                                       "@isdirectory);";


            using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                conn.Open();

                using (var cmd = new SQLiteCommand(SQLStatement, conn))
                {
                    cmd.Parameters.AddWithValue("@filesynctopicid", FileSyncTopicID);
                    cmd.Parameters.AddWithValue("@operation", Operation);
                    cmd.Parameters.AddWithValue("@optimestamp", OpTimeStamp);
                    cmd.Parameters.AddWithValue("@opgroup", OpGroup);
                    cmd.Parameters.AddWithValue("@contactname", _ContactName);
                    cmd.Parameters.AddWithValue("@contactid", _ContactID);
                    cmd.Parameters.AddWithValue("@filename", _FileName);
                    cmd.Parameters.AddWithValue("@filepath", _FilePath.ToString());
                    cmd.Parameters.AddWithValue("@sha1checksum", _SHA1checksum);
                    long use_Active = _Active == false ? 0 : 1;
                    cmd.Parameters.AddWithValue("@active", use_Active);
                    cmd.Parameters.AddWithValue("@datechanged", _DateChanged);
                    cmd.Parameters.AddWithValue("@datecreated", _DateCreated);
                    cmd.Parameters.AddWithValue("@previousfilesynctopichistoryid", _PreviousFileSyncTopicHistoryID);
                    cmd.Parameters.AddWithValue("@filesize", _FileSize);
                    long use_newhistory = _NewHistory == false ? 0 : 1;
                    cmd.Parameters.AddWithValue("@newhistory", use_newhistory);
                    long use_isdirectory = _IsDirectory == false ? 0 : 1;
                    cmd.Parameters.AddWithValue("@isdirectory", use_isdirectory);
                    // Added last, but the statement binds parameters by name, so this still fills
                    // the first placeholder.
                    cmd.Parameters.AddWithValue("@filesynctopichistoryid", FileSyncTopicHistoryID);
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
            _ExistsInDatabase = true;

        }



        /// <summary>
        /// Deletes by the current ID without reading ExistsInDatabase; when no row matches, the
        /// DELETE changes nothing and the object is still cleared.
        /// </summary>
        public async Task Delete()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                DeleteQuery();
            }).ConfigureAwait(false
    );
        }

        /// <summary>
        /// Synchronous body of Delete, run inside the lock with a connection of its own.
        /// </summary>
        void DeleteQuery()
        {
            string SQLStatement = "Delete from filesynctopichistories WHERE filesynctopichistoryid=@filesynctopichistoryid";

            using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(SQLStatement, conn))
                {
                    cmd.Parameters.AddWithValue("@filesynctopichistoryid", FileSyncTopicHistoryID);
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }

            // After this the object has a new random ID and ExistsInDatabase is false, so a later
            // Save inserts a fresh row instead of restoring the deleted one.
            ClearObject();

        }
        #region Fast Insert
        /// <summary>
        /// Only read while the statement text is being built (ReuseCommand false or
        /// CreateParameters true), so changing it does not affect a command that is already built.
        /// With OR REPLACE a row holding the same unique key is replaced by this one; with OR
        /// IGNORE the stored row is kept and this insert is skipped with no error.
        /// </summary>
        public bool FastInsertIgnoreMode { get; set; }

        /// <summary>
        /// Writes this row through the caller's connection and command. It opens, closes and locks
        /// nothing, so the connection state and any transaction belong to the caller. Several rows
        /// can share one prepared command, with only the values changed on each call.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // Throws InvalidCastException if the caller passes a different ICommandWrapper
            // implementation.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand Cmd = commandWrapperSQLite.Cmd1;

            // With ReuseCommand true, Cmd1 must already hold a command built by an earlier call
            // with ReuseCommand false, because the values below are set by index; a null Cmd1
            // throws a NullReferenceException at Parameters.
            if (ReuseCommand == false)
            {
                //Create an Insert command
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before it is replaced, so the wrapper keeps only
                    // one live command on its connection.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                Cmd = commandWrapperSQLite.Cmd1;

                Cmd.Parameters.Clear();

                string SQLStatement = "INSERT OR REPLACE INTO filesynctopichistories (";
                // The mode is fixed into the statement text at this point; later reuse keeps
                // whichever conflict clause was chosen here.
                if (FastInsertIgnoreMode) { SQLStatement = "INSERT OR IGNORE INTO filesynctopichistories ("; }
                SQLStatement +=
                                      "filesynctopichistoryid," +
                                      "filesynctopicid," +
                                      "operation," +
                                      "optimestamp," +
                                      "opgroup," +
                                      "contactname," +
                                      "contactid," +
                                      "filename," +
                                      "filepath," +
                                      "sha1checksum," +
                                      "active," +
                                      "datechanged," +
                                      "datecreated," +
                                      "previousfilesynctopichistoryid," +
                                      "filesize," +
                                      "newhistory," +
                                      "isdirectory) " +

                                  "VALUES " +
                                      "(@filesynctopichistoryid," +
                                       "@filesynctopicid," +
                                       "@operation," +
                                       "@optimestamp," +
                                       "@opgroup," +
                                       "@contactname," +
                                       "@contactid," +
                                       "@filename," +
                                       "@filepath," +
                                       "@sha1checksum," +
                                       "@active," +
                                       "@datechanged," +
                                       "@datecreated," +
                                       "@previousfilesynctopichistoryid," +
                                       "@filesize," +
                                       "@newhistory," +
                                       "@isdirectory);";


                // The statement and its parameters are set on the wrapper's own command, so a
                // later call with ReuseCommand true finds them there.
                Cmd.CommandText = SQLStatement;


                //Add the parameters
                var par1 = Cmd.CreateParameter();
                var par2 = Cmd.CreateParameter();
                var par3 = Cmd.CreateParameter();
                var par4 = Cmd.CreateParameter();
                var par5 = Cmd.CreateParameter();
                var par6 = Cmd.CreateParameter();
                var par7 = Cmd.CreateParameter();
                var par8 = Cmd.CreateParameter();
                var par9 = Cmd.CreateParameter();
                var par10 = Cmd.CreateParameter();
                var par11 = Cmd.CreateParameter();
                var par12 = Cmd.CreateParameter();
                var par13 = Cmd.CreateParameter();
                var par14 = Cmd.CreateParameter();
                var par15 = Cmd.CreateParameter();
                var par16 = Cmd.CreateParameter();
                var par17 = Cmd.CreateParameter();


                // Each name must match a placeholder in the statement text exactly, or that
                // placeholder is left unbound.
                par1.ParameterName = "@filesynctopichistoryid";
                par2.ParameterName = "@filesynctopicid";
                par3.ParameterName = "@operation";
                par4.ParameterName = "@optimestamp";
                par5.ParameterName = "@opgroup";

                par6.ParameterName = "@contactname";
                par7.ParameterName = "@contactid";
                par8.ParameterName = "@filename";
                par9.ParameterName = "@filepath";
                par10.ParameterName = "@sha1checksum";
                par11.ParameterName = "@active";
                par12.ParameterName = "@datechanged";
                par13.ParameterName = "@datecreated";
                par14.ParameterName = "@previousfilesynctopichistoryid";
                par15.ParameterName = "@filesize";
                par16.ParameterName = "@newhistory";
                par17.ParameterName = "@isdirectory";


                // The order of these Add calls fixes the indices used below, e.g. par11 is added
                // eleventh, so it sits at index 10 and carries "@active"; reordering them would
                // put values into the wrong columns.
                Cmd.Parameters.Add(par1);
                Cmd.Parameters.Add(par2);
                Cmd.Parameters.Add(par3);
                Cmd.Parameters.Add(par4);
                Cmd.Parameters.Add(par5);
                Cmd.Parameters.Add(par6);
                Cmd.Parameters.Add(par7);
                Cmd.Parameters.Add(par8);
                Cmd.Parameters.Add(par9);
                Cmd.Parameters.Add(par10);
                Cmd.Parameters.Add(par11);
                Cmd.Parameters.Add(par12);
                Cmd.Parameters.Add(par13);
                Cmd.Parameters.Add(par14);
                Cmd.Parameters.Add(par15);
                Cmd.Parameters.Add(par16);
                Cmd.Parameters.Add(par17);

            }

            // Runs on every call, whether or not the command was rebuilt, and copies the current
            // fields into the parameter slots by position.
            Cmd.Parameters[0].Value = FileSyncTopicHistoryID;
            Cmd.Parameters[1].Value = FileSyncTopicID;
            Cmd.Parameters[2].Value = Operation;
            Cmd.Parameters[3].Value = OpTimeStamp;
            Cmd.Parameters[4].Value = OpGroup;

            Cmd.Parameters[5].Value = _ContactName;
            Cmd.Parameters[6].Value = _ContactID;
            Cmd.Parameters[7].Value = _FileName;
            Cmd.Parameters[8].Value = _FilePath.ToString();
            Cmd.Parameters[9].Value = _SHA1checksum;



            // The booleans are again stored as 0 or 1 so that LoadFromDataRow reads them back
            // correctly.
            long use_Active = _Active == false ? 0 : 1;
            Cmd.Parameters[10].Value = use_Active;

            Cmd.Parameters[11].Value = _DateChanged;
            Cmd.Parameters[12].Value = _DateCreated;
            Cmd.Parameters[13].Value = _PreviousFileSyncTopicHistoryID;
            Cmd.Parameters[14].Value = _FileSize;

            long use_newhistory = _NewHistory == false ? 0 : 1;
            Cmd.Parameters[15].Value = use_newhistory;

            long use_isdirectory = _IsDirectory == false ? 0 : 1;
            Cmd.Parameters[16].Value = use_isdirectory;


            // Each call writes exactly one row, the one held by this object.
            Cmd.ExecuteNonQuery();


        }



        /// <summary>
        /// Uses the wrapper's existing Cmd1 as given, never creating or disposing it, so the caller
        /// must supply a non-null command tied to an open connection. With CreateParameters true
        /// the statement and parameters are rebuilt; with false only the values are replaced.
        /// </summary>
        public void FastInsert3(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool CreateParameters)
        {
            // Throws InvalidCastException for any other wrapper type.
            CommandWrapper3SQLite Xcommandwrapper3SQLite = (CommandWrapper3SQLite)commandWrapper;

            SQLiteCommand Cmd = Xcommandwrapper3SQLite.Cmd1;

            // The parameter list is cleared before rebuilding, so calling again with true leaves
            // 17 parameters instead of 34 with shifted indices.
            if (CreateParameters)
            {
                //Add the parameters
                Cmd.Parameters.Clear();
                string SQLStatement = "INSERT OR REPLACE INTO filesynctopichistories (";
                // The conflict clause is chosen only here, exactly as in FastInsert2.
                if (FastInsertIgnoreMode) { SQLStatement = "INSERT OR IGNORE INTO filesynctopichistories ("; }
                SQLStatement += "filesynctopichistoryid," +
                                      "filesynctopicid," +
                                      "operation," +
                                      "optimestamp," +
                                      "opgroup," +
                                      "contactname," +
                                      "contactid," +
                                      "filename," +
                                      "filepath," +
                                      "sha1checksum," +
                                      "active," +
                                      "datechanged," +
                                      "datecreated," +
                                      "previousfilesynctopichistoryid," + 
                                      "filesize," +
                                      "newhistory," +
                                      "isdirectory) " +
                                  "VALUES " +
                                      "(@filesynctopichistoryid," +
                                       "@filesynctopicid," +
                                       "@operation," +
                                       "@optimestamp," +
                                       "@opgroup," +
                                       "@contactname," +
                                       "@contactid," +
                                       "@filename," +
                                       "@filepath," +
                                       "@sha1checksum," +
                                       "@active," +
                                       "@datechanged," +
                                       "@datecreated," +
                                       "@previousfilesynctopichistoryid," +
                                       "@filesize," +
                                       "@newhistory," +
                                       "@isdirectory);";


                // Assigning the text here means later calls with CreateParameters false keep this
                // statement and its conflict clause.
                Cmd.CommandText = SQLStatement;


                var par1 = Cmd.CreateParameter();
                var par2 = Cmd.CreateParameter();
                var par3 = Cmd.CreateParameter();
                var par4 = Cmd.CreateParameter();
                var par5 = Cmd.CreateParameter();
                var par6 = Cmd.CreateParameter();
                var par7 = Cmd.CreateParameter();
                var par8 = Cmd.CreateParameter();
                var par9 = Cmd.CreateParameter();
                var par10 = Cmd.CreateParameter();
                var par11 = Cmd.CreateParameter();
                var par12 = Cmd.CreateParameter();
                var par13 = Cmd.CreateParameter();
                var par14 = Cmd.CreateParameter();
                var par15 = Cmd.CreateParameter();
                var par16 = Cmd.CreateParameter();
                var par17 = Cmd.CreateParameter();


                par1.ParameterName = "@filesynctopichistoryid";
                par2.ParameterName = "@filesynctopicid";
                par3.ParameterName = "@operation";
                par4.ParameterName = "@optimestamp";
                par5.ParameterName = "@opgroup";

                par6.ParameterName = "@contactname";
                par7.ParameterName = "@contactid";
                par8.ParameterName = "@filename";
                par9.ParameterName = "@filepath";
                par10.ParameterName = "@sha1checksum";
                par11.ParameterName = "@active";
                par12.ParameterName = "@datechanged";
                par13.ParameterName = "@datecreated";
                par14.ParameterName = "@previousfilesynctopichistoryid";
                par15.ParameterName = "@filesize";
                par16.ParameterName = "@newhistory";
                par17.ParameterName = "@isdirectory";



                // These Add calls decide the indices 0 to 16 that the assignments below rely on.
                Cmd.Parameters.Add(par1);
                Cmd.Parameters.Add(par2);
                Cmd.Parameters.Add(par3);
                Cmd.Parameters.Add(par4);
                Cmd.Parameters.Add(par5);
                Cmd.Parameters.Add(par6);
                Cmd.Parameters.Add(par7);
                Cmd.Parameters.Add(par8);
                Cmd.Parameters.Add(par9);
                Cmd.Parameters.Add(par10);
                Cmd.Parameters.Add(par11);
                Cmd.Parameters.Add(par12);
                Cmd.Parameters.Add(par13);
                Cmd.Parameters.Add(par14);
                Cmd.Parameters.Add(par15);
                Cmd.Parameters.Add(par16);
                Cmd.Parameters.Add(par17);
            }


            // Values are set by index, which only works after a call with CreateParameters true
            // has built this parameter order on the command.
            Cmd.Parameters[0].Value = FileSyncTopicHistoryID;
            Cmd.Parameters[1].Value = FileSyncTopicID;
            Cmd.Parameters[2].Value = Operation;
            Cmd.Parameters[3].Value = OpTimeStamp;
            Cmd.Parameters[4].Value = OpGroup;

            Cmd.Parameters[5].Value = _ContactName;
            Cmd.Parameters[6].Value = _ContactID;
            Cmd.Parameters[7].Value = _FileName;
            Cmd.Parameters[8].Value = _FilePath.ToString();
            Cmd.Parameters[9].Value = _SHA1checksum;

            long use_Active = _Active == false ? 0 : 1;
            Cmd.Parameters[10].Value = use_Active;

            Cmd.Parameters[11].Value = _DateChanged;
            Cmd.Parameters[12].Value = _DateCreated;
            Cmd.Parameters[13].Value = _PreviousFileSyncTopicHistoryID;
            Cmd.Parameters[14].Value = _FileSize;

            long use_newhistory = _NewHistory == false ? 0 : 1;
            Cmd.Parameters[15].Value = use_newhistory;

            long use_isdirectory = _IsDirectory == false ? 0 : 1;
            Cmd.Parameters[16].Value = use_isdirectory;


            // Executes one insert for this row on the caller's connection and in any transaction
            // the caller opened.
            Cmd.ExecuteNonQuery();

        }




        /// <summary>
        /// Orders rows by TableName alone, so the result never depends on any row values.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }

        /// <summary>
        /// Same table-name comparison for the IBaseRow_FastUpdate3 interface, so both fast-insert
        /// interfaces order this row the same way.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate3 baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }


        #endregion Fast Insert

    }
}
