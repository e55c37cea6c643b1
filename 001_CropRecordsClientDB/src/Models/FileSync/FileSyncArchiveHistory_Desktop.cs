/*
 * Maps one filesyncarchivehistories row to and from an object tied, through its constructor, to a
 * single file-sync database. Load, Save and Delete each open their own connection inside
 * SqliteDatabaseLocker.LockDatabaseAsync and close it before the lock is released, then update
 * ExistsInDatabase. FastInsert2 and FastInsert3 run on a command owned by the caller's wrapper and
 * leave ExistsInDatabase alone. Both the single write and the bulk writes bind through
 * AddParameters against the shared Columns and Values, so they store the same twelve columns;
 * LoadFromDataRow is the reverse mapping.
 */
using CropRecordsClientDB.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System;
using System.Data;
using System.Data.SQLite;
using System.Threading.Tasks;

namespace CropRecordsClientDB.Models.FileSync
{
    /// <summary>
    /// One row of filesyncarchivehistories in the file sync database: an archived version of a file
    /// under a topic. It loads, saves and deletes itself, and writes itself through a shared command
    /// for bulk inserts (INSERT OR IGNORE when FastInsertIgnoreMode is set, else INSERT OR REPLACE).
    /// </summary>
    public class FileSyncArchiveHistory_Desktop : IFileSyncArchiveHistory
    {
        /// <summary>
        /// Columns and Values must list the same twelve names in the same order, and each @ name
        /// must match one bound in AddParameters.
        /// </summary>
        const string Columns = "filesyncarchivehistoryid,filesynctopicid,archived,autodownload,optimestamp,opgroup,contactname,contactid,filepath,active,previousfilesyncarchivehistoryid,newhistory";
        const string Values = "@filesyncarchivehistoryid,@filesynctopicid,@archived,@autodownload,@optimestamp,@opgroup,@contactname,@contactid,@filepath,@active,@previousfilesyncarchivehistoryid,@newhistory";

        /// <summary>
        /// Set once in the constructor; every connection this object opens uses its connection
        /// string.
        /// </summary>
        readonly DBInfo _FileSyncDBInfo;

        /// <summary>
        /// Identifies the in-memory instance only; it is not stored.
        /// </summary>
        public Guid UniqueRowID { get; } = Guid.NewGuid();
        /// <summary>
        /// Used by both CompareTo overloads to order rows by table.
        /// </summary>
        public string TableName => "filesyncarchivehistories";

        /// <summary>
        /// A fresh object gets its own id at once; LoadFromDataRow overwrites it with the stored
        /// one.
        /// </summary>
        public Guid FileSyncArchiveHistoryID { get; set; } = Guid.NewGuid();
        public Guid FileSyncTopicID { get; set; } = Guid.Empty;
        public bool Archived { get; set; }
        public bool AutoDownload { get; set; }
        public long OperationTimeStamp { get; set; }
        public Guid OpGroup { get; set; } = Guid.Empty;
        /// <summary>
        /// Reads OperationTimeStamp as UTC ticks, so 0 gives 1 January of year 1 UTC; a negative
        /// value or one past DateTime.MaxValue.Ticks makes the constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public DateTime OperationTimeStampDateTime => new DateTime(OperationTimeStamp, DateTimeKind.Utc);
        public string ContactName { get; set; } = "";
        public Guid ContactID { get; set; } = Guid.Empty;
        public FilePathApp FilePath { get; set; } = new FilePathApp("");
        public bool Active { get; set; }
        /// <summary>
        /// Not a column; only Load, Save and Delete change it.
        /// </summary>
        public bool ExistsInDatabase { get; set; }
        public Guid PreviousFileSyncArchiveHistoryID { get; set; } = Guid.Empty;
        public bool NewHistory { get; set; }
        /// <summary>
        /// Only FastInsertSQL reads this; Save always uses INSERT OR REPLACE.
        /// </summary>
        public bool FastInsertIgnoreMode { get; set; }

        public FileSyncArchiveHistory_Desktop(DBInfo fileSyncDBInfo)
        {
            _FileSyncDBInfo = fileSyncDBInfo;
        }

        /// <summary>
        /// Returns false, leaving the object as it was, when no row has the id.
        /// </summary>
        public async Task<bool> Load(Guid fileSyncArchiveHistoryID)
        {
            // Stays false when the query returns no row.
            bool loaded = false;
            // The lock covers the whole open, query and close, so other code that goes through the
            // same locker does not use the database in the meantime; ConfigureAwait(false) lets
            // the rest of the method continue off the caller's context.
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand("SELECT * FROM filesyncarchivehistories WHERE filesyncarchivehistoryid=@filesyncarchivehistoryid", conn))
                    {
                        cmd.Parameters.AddWithValue("@filesyncarchivehistoryid", fileSyncArchiveHistoryID);
                        using (var dt = new DataTable())
                        using (var sda = new SRSQLiteDataAdapter(cmd))
                        {
                            // SELECT * fills every column of the matching rows; only the first row
                            // is read below.
                            sda.Fill(dt);
                            if (dt.Rows.Count > 0)
                            {
                                loaded = LoadFromDataRow(dt.Rows[0]);
                            }
                        }
                    }
                    conn.Close();
                }
            }).ConfigureAwait(false);
            return loaded;
        }

        public bool LoadFromDataRow(DataRow dr)
        {
            // Guid columns are unboxed directly, so a NULL or non-Guid value throws
            // InvalidCastException; flag columns are read as integers, and any non-zero value
            // counts as true.
            FileSyncArchiveHistoryID = (Guid)dr["filesyncarchivehistoryid"];
            FileSyncTopicID = (Guid)dr["filesynctopicid"];
            Archived = Convert.ToInt64(dr["archived"]) != 0;
            AutoDownload = Convert.ToInt64(dr["autodownload"]) != 0;
            OperationTimeStamp = Convert.ToInt64(dr["optimestamp"]);
            OpGroup = (Guid)dr["opgroup"];
            // DBNull.ToString() gives "", so a NULL name or path becomes an empty string instead
            // of throwing.
            ContactName = dr["contactname"].ToString();
            ContactID = (Guid)dr["contactid"];
            FilePath = new FilePathApp(dr["filepath"].ToString());
            Active = Convert.ToInt64(dr["active"]) != 0;
            PreviousFileSyncArchiveHistoryID = (Guid)dr["previousfilesyncarchivehistoryid"];
            NewHistory = Convert.ToInt64(dr["newhistory"]) != 0;
            // Always returns true once every column has been read; a bad column throws before this
            // point.
            ExistsInDatabase = true;
            return true;
        }

        public async Task Save()
        {
            // An empty id is swapped for a new one before the write, and the row is stored under
            // that new id.
            if (FileSyncArchiveHistoryID == Guid.Empty)
            {
                FileSyncArchiveHistoryID = Guid.NewGuid();
            }
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
                {
                    conn.Open();
                    // A row with the same id is overwritten whatever FastInsertIgnoreMode says.
                    using (var cmd = new SQLiteCommand($"INSERT OR REPLACE INTO filesyncarchivehistories ({Columns}) VALUES ({Values});", conn))
                    {
                        AddParameters(cmd);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
            }).ConfigureAwait(false);
            // Set only after the write finished; if the write throws, the flag keeps its old
            // value.
            ExistsInDatabase = true;
        }

        public async Task Delete()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
                {
                    conn.Open();
                    // A missing id deletes nothing and does not throw, yet ExistsInDatabase is
                    // still set to false afterwards.
                    using (var cmd = new SQLiteCommand("DELETE FROM filesyncarchivehistories WHERE filesyncarchivehistoryid=@filesyncarchivehistoryid", conn))
                    {
                        cmd.Parameters.AddWithValue("@filesyncarchivehistoryid", FileSyncArchiveHistoryID);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
            }).ConfigureAwait(false);
            ExistsInDatabase = false;
        }

        void AddParameters(SQLiteCommand cmd)
        {
            // Clears first, because the bulk paths rebind the same command for each row and
            // AddWithValue appends.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@filesyncarchivehistoryid", FileSyncArchiveHistoryID);
            cmd.Parameters.AddWithValue("@filesynctopicid", FileSyncTopicID);
            cmd.Parameters.AddWithValue("@archived", Archived ? 1L : 0L);
            cmd.Parameters.AddWithValue("@autodownload", AutoDownload ? 1L : 0L);
            cmd.Parameters.AddWithValue("@optimestamp", OperationTimeStamp);
            cmd.Parameters.AddWithValue("@opgroup", OpGroup);
            cmd.Parameters.AddWithValue("@contactname", ContactName ?? "");
            cmd.Parameters.AddWithValue("@contactid", ContactID);
            // A null FilePath is stored as "".
            cmd.Parameters.AddWithValue("@filepath", FilePath?.ToString() ?? "");
            cmd.Parameters.AddWithValue("@active", Active ? 1L : 0L);
            cmd.Parameters.AddWithValue("@previousfilesyncarchivehistoryid", PreviousFileSyncArchiveHistoryID);
            cmd.Parameters.AddWithValue("@newhistory", NewHistory ? 1L : 0L);
        }

        /// <summary>
        /// Rebuilt on each read, so switching FastInsertIgnoreMode between rows takes effect on the
        /// next insert.
        /// </summary>
        string FastInsertSQL => (FastInsertIgnoreMode ? "INSERT OR IGNORE" : "INSERT OR REPLACE") + $" INTO filesyncarchivehistories ({Columns}) VALUES ({Values});";

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            // A command is created on the first call even when ReuseCommand is true, because Cmd1
            // is still null then.
            if (!ReuseCommand || wrapper.Cmd1 == null)
            {
                wrapper.Cmd1?.Dispose();
                wrapper.Cmd1 = wrapper.Connection.CreateCommand();
            }
            // The text is reset on every call, so a reused command that last ran another table's
            // insert, or the other ignore mode, runs this row's statement.
            wrapper.Cmd1.CommandText = FastInsertSQL;
            AddParameters(wrapper.Cmd1);
            wrapper.Cmd1.ExecuteNonQuery();
        }

        /// <summary>
        /// The wrapper's command is used as given; it is never created or disposed here.
        /// </summary>
        public void FastInsert3(ICommandWrapper commandWrapper, bool CreateParameters)
        {
            // The cast requires a CommandWrapper3SQLite whose Cmd1 has already been created and
            // tied to a connection.
            SQLiteCommand cmd = ((CommandWrapper3SQLite)commandWrapper).Cmd1;
            cmd.CommandText = FastInsertSQL;
            AddParameters(cmd);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Both CompareTo overloads use the same table-name order, so this row sorts the same way
        /// in either kind of bulk list.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }

        public int CompareTo(IBaseRow_FastUpdate3 baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
