/*
 * Reads and writes rows of the revisions table, each holding the sync state of one row of another
 * table. Revision loads a single row by a parameterized SELECT on (tablename,rowid) and maps its
 * columns onto properties. Revision.Save and the Revision_FastUpdate bulk writers share one INSERT
 * OR REPLACE statement and one parameter binder, so both paths write the same columns in the same
 * form. Booleans are stored as 0/1 integers and read back with a nonzero test. Load and Save open
 * and close their own connection, while FastInsert and FastInsert2 run on a connection the caller
 * supplies.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;

namespace CropRecordsClientDB
{
    /// <summary>
    /// One row of the revisions table: the sync state of one row of another table, keyed by
    /// (tablename,rowid) as Revision_DB creates it.
    /// </summary>
    public class Revision
    {
        /// <summary>
        /// Supplies the connection string that Load and Save open, so it must be set before either
        /// is called.
        /// </summary>
        public DBInfo DBInfo { get; set; }
        public Guid RowID { get; set; } = Guid.Empty;
        public string TableName { get; set; } = "";
        /// <summary>
        /// RevisionManager.RevisionData sends this as DateChanged and ServerDateChangedDINT as
        /// PreviousDateChanged, both as decimal strings.
        /// </summary>
        public long DateChangedDINT { get; set; }
        public long ServerDateChangedDINT { get; set; }
        public Guid ClientDeviceID { get; set; } = Guid.Empty;
        public Guid UserID { get; set; } = Guid.Empty;
        public bool Deleted { get; set; }
        public bool Obsolete { get; set; }
        public bool SyncRequired { get; set; }
        public bool SyncSent { get; set; }
        public bool SyncError { get; set; }
        public string SyncErrorMessage { get; set; } = "";
        /// <summary>
        /// Becomes true only after LoadFromDataRow or a successful Save, and stays false when Load
        /// finds no matching row.
        /// </summary>
        public bool ExistsInDatabase { get; set; }

        /// <summary>
        /// Touches no database, so TableName and RowID keep their empty defaults until the caller
        /// sets them.
        /// </summary>
        public Revision(DBInfo dbinfo)
        {
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the stored revision of this row when there is one, so its sync state carries on.
        /// </summary>
        public Revision(DBInfo dbinfo, string tableName, Guid rowID)
        {
            DBInfo = dbinfo;
            TableName = tableName;
            RowID = rowID;
            // The result is not checked: when no row matches, the properties keep their defaults
            // and ExistsInDatabase stays false, which is how a caller tells a new revision from a
            // stored one.
            Load();
        }

        /// <summary>
        /// Returns true only when a row matched, and maps only the first row. On no match or on an
        /// exception it returns false and leaves every property as it was.
        /// </summary>
        public bool Load()
        {
            bool ret = false;
            try
            {
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand("SELECT * FROM revisions WHERE tablename=@tablename AND rowid=@rowid", connection))
                    {
                        command.Parameters.AddWithValue("@tablename", TableName);
                        // Binds RowID as a Guid; LoadFromDataRow parses the stored value back
                        // through ToString, so the stored form must parse as a Guid.
                        command.Parameters.AddWithValue("@rowid", RowID);
                        using (var datatable = new DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(command))
                            {
                                adapter.Fill(datatable);
                                if (datatable.Rows.Count > 0)
                                {
                                    LoadFromDataRow(datatable.Rows[0]);
                                    ret = true;
                                }
                            }
                        }
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller sees only the false result.
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return ret;
        }

        /// <summary>
        /// Casts each integer column straight to long, so every column must be present and non-null
        /// or the cast throws. Any nonzero flag reads as true; for example, a stored 2 in deleted
        /// gives Deleted = true.
        /// </summary>
        public void LoadFromDataRow(DataRow r)
        {
            RowID = new Guid(r["rowid"].ToString());
            TableName = r["tablename"].ToString();
            DateChangedDINT = (long)r["datechangeddint"];
            ServerDateChangedDINT = (long)r["serverdatechangeddint"];
            ClientDeviceID = new Guid(r["clientdeviceid"].ToString());
            UserID = new Guid(r["userid"].ToString());
            Deleted = (long)r["deleted"] != 0;
            Obsolete = (long)r["obsolete"] != 0;
            SyncRequired = (long)r["syncrequired"] != 0;
            SyncSent = (long)r["syncsent"] != 0;
            SyncError = (long)r["syncerror"] != 0;
            SyncErrorMessage = r["syncerrormessage"].ToString();
            ExistsInDatabase = true;
        }

        /// <summary>
        /// INSERT OR REPLACE replaces a row that conflicts on the table's key instead of adding a
        /// second one. On an exception it logs, returns false and leaves ExistsInDatabase
        /// unchanged.
        /// </summary>
        public bool Save()
        {
            try
            {
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(Revision_FastUpdate.InsertSQL, connection))
                    {
                        Revision_FastUpdate.AddParameters(command, RowID, TableName, DateChangedDINT, ServerDateChangedDINT, ClientDeviceID, UserID, Deleted, Obsolete, SyncRequired, SyncSent, SyncError, SyncErrorMessage);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
                return true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                return false;
            }
        }
    }

    /// <summary>
    /// A revision row for the bulk sync writes of FastUpdateManager.
    /// </summary>
    public class Revision_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// Shared by Revision.Save, FastInsert and FastInsert2. Its parameter names must match the
        /// ones AddParameters binds.
        /// </summary>
        internal const string InsertSQL = "INSERT OR REPLACE INTO revisions (rowid,tablename,datechangeddint,serverdatechangeddint,clientdeviceid,userid,deleted,obsolete,syncrequired,syncsent,syncerror,syncerrormessage) VALUES (@rowid,@tablename,@datechangeddint,@serverdatechangeddint,@clientdeviceid,@userid,@deleted,@obsolete,@syncrequired,@syncsent,@syncerror,@syncerrormessage);";

        /// <summary>
        /// The table this row is written to, which CompareTo uses. The name of the table being
        /// revised is kept in RevisionTableName.
        /// </summary>
        public string TableName { get; set; } = "revisions";
        public Guid UniqueRowID { get { return RowID; } }
        public Guid RowID = Guid.Empty;
        /// <summary>
        /// Written into the tablename column, which is half of the key Revision.Load looks up.
        /// </summary>
        public string RevisionTableName = "";
        public long DateChangedDINT;
        public long ServerDateChangedDINT;
        public Guid ClientDeviceID = Guid.Empty;
        public Guid UserID = Guid.Empty;
        public bool Deleted;
        public bool Obsolete;
        public bool SyncRequired;
        public bool SyncSent;
        public bool SyncError;
        public string SyncErrorMessage = "";

        /// <summary>
        /// Clears the command's parameters first, so a reused command carries nothing over from the
        /// previous row. Flags are bound as 1L or 0L to match the nonzero test in LoadFromDataRow,
        /// and a null message is stored as an empty string.
        /// </summary>
        internal static void AddParameters(SQLiteCommand cmd, Guid rowID, string tableName, long dateChanged, long serverDateChanged, Guid clientDeviceID, Guid userID, bool deleted, bool obsolete, bool syncRequired, bool syncSent, bool syncError, string syncErrorMessage)
        {
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@rowid", rowID);
            cmd.Parameters.AddWithValue("@tablename", tableName);
            cmd.Parameters.AddWithValue("@datechangeddint", dateChanged);
            cmd.Parameters.AddWithValue("@serverdatechangeddint", serverDateChanged);
            cmd.Parameters.AddWithValue("@clientdeviceid", clientDeviceID);
            cmd.Parameters.AddWithValue("@userid", userID);
            cmd.Parameters.AddWithValue("@deleted", deleted ? 1L : 0L);
            cmd.Parameters.AddWithValue("@obsolete", obsolete ? 1L : 0L);
            cmd.Parameters.AddWithValue("@syncrequired", syncRequired ? 1L : 0L);
            cmd.Parameters.AddWithValue("@syncsent", syncSent ? 1L : 0L);
            cmd.Parameters.AddWithValue("@syncerror", syncError ? 1L : 0L);
            cmd.Parameters.AddWithValue("@syncerrormessage", syncErrorMessage ?? "");
        }

        /// <summary>
        /// With ReuseCommand false, it disposes the wrapper's previous Cmd1 and creates a new one
        /// on the wrapper's connection holding InsertSQL. With ReuseCommand true, it assumes Cmd1
        /// already holds InsertSQL, so the first row of a run must pass false.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            if (!ReuseCommand)
            {
                wrapper.Cmd1?.Dispose();
                wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                wrapper.Cmd1.CommandText = InsertSQL;
            }
            AddParameters(wrapper.Cmd1, RowID, RevisionTableName, DateChangedDINT, ServerDateChangedDINT, ClientDeviceID, UserID, Deleted, Obsolete, SyncRequired, SyncSent, SyncError, SyncErrorMessage);
            wrapper.Cmd1.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs on the caller's connection, which must already be open; it neither opens nor closes
        /// it.
        /// </summary>
        public void FastInsert(SQLiteConnection connection)
        {
            using (var cmd = new SQLiteCommand(InsertSQL, connection))
            {
                AddParameters(cmd, RowID, RevisionTableName, DateChangedDINT, ServerDateChangedDINT, ClientDeviceID, UserID, Deleted, Obsolete, SyncRequired, SyncSent, SyncError, SyncErrorMessage);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Compares only the TableName of the two rows, so two revision rows always compare by the
        /// same "revisions" value.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
