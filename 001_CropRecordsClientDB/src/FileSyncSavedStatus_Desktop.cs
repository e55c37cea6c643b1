/*
 * Keeps one row of the filesyncsavedstatus table in memory: three long timestamps, an old file
 * sync directory name and a flag for deleting files from that directory, all keyed by a GUID. Load
 * reads by ID and clears everything on a miss. Save checks whether the ID exists and then runs an
 * UPDATE or an INSERT. Delete removes the row and clears the object. Each query opens its own
 * SQLiteConnection from the given DBInfo and runs inside SqliteDatabaseLocker.LockDatabaseAsync.
 * The timestamps are plain long values stored and returned as they are; this code applies no unit
 * or conversion to them.
 */
using System;
using System.Threading.Tasks;
using System.Data.SQLite;
using System.Data;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB.Database;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsClientDB
{
    public class FileSyncSavedStatus_Desktop : IFileSyncSavedStatus
    {
        /// <summary>
        /// Guid.Empty means the object has no row yet. Save replaces it with a new GUID, and Load
        /// treats it as not found without querying.
        /// </summary>
        private System.Guid _FileSyncSavedStatusID = System.Guid.Empty;
        /// <summary>
        /// Set true by LoadFromDataRow, UpdateSavedQuery and InsertNewQuery, and false by Clear.
        /// Save does not read it.
        /// </summary>
        private bool _ExistsInDatabase;
        /// <summary>
        /// The three timestamps are copied to and from their columns unchanged and reset to 0 by
        /// Clear. A value of 0 is therefore also what a missing or deleted status reports.
        /// </summary>
        private long lastClientDeviceChangedTimeStamp;
        private long lastSyncCompletedTimeStamp;
        private long lastSyncStartedTimeStamp;
        private string oldFileSyncDirectoryName = "";
        /// <summary>
        /// Stored in the deletefilesfromoldfilesyncdirectory column and read back with a nonzero
        /// test in LoadFromDataRow.
        /// </summary>
        private bool deleteFilesFromOldFileSyncDirectory;
        private DBInfo _FileSyncDBInfo;

        public System.Guid FileSyncSavedStatusID { get => _FileSyncSavedStatusID; set => _FileSyncSavedStatusID = value; }
        public bool ExistsInDatabase { get => _ExistsInDatabase; set => _ExistsInDatabase = value; }
        public long LastClientDeviceChangedTimeStamp { get => lastClientDeviceChangedTimeStamp; set => lastClientDeviceChangedTimeStamp = value; }
        public long LastSyncCompletedTimeStamp { get => lastSyncCompletedTimeStamp; set => lastSyncCompletedTimeStamp = value; }
        public long LastSyncStartedTimeStamp { get => lastSyncStartedTimeStamp; set => lastSyncStartedTimeStamp = value; }
        public string OldFileSyncDirectoryName { get => oldFileSyncDirectoryName; set => oldFileSyncDirectoryName = value; }
        public bool DeleteFilesFromOldFileSyncDirectory { get => deleteFilesFromOldFileSyncDirectory; set => deleteFilesFromOldFileSyncDirectory = value; }

        public FileSyncSavedStatus_Desktop(DBInfo fileSyncDBInfo)
        {
            _FileSyncDBInfo = fileSyncDBInfo;
        }

        /// <summary>
        /// Re-reads the current ID. After a miss the ID itself is reset to Guid.Empty, so any later
        /// Reload returns false without querying.
        /// </summary>
        public async Task<bool> Reload()
        {
            return await Load(_FileSyncSavedStatusID).ConfigureAwait(false);
        }
        /// <summary>
        /// Returns true only when a row with IDToLoad is found. Otherwise every field is reset, so
        /// a caller loading a missing status gets zero timestamps, an empty directory name, the
        /// flag false and FileSyncSavedStatusID back at Guid.Empty.
        /// </summary>
        public async Task<bool> Load(System.Guid IDToLoad)
        {
            _FileSyncSavedStatusID = IDToLoad;
            _ExistsInDatabase = false;
            bool Retval = false;
            if (_FileSyncSavedStatusID != System.Guid.Empty)
            {
                await SqliteDatabaseLocker.LockDatabaseAsync(() =>
                {
                    Retval = LoadQuery(IDToLoad);
                }).ConfigureAwait(false);
            }
            if (!Retval) { Clear(); }
            return Retval;
        }

        private bool LoadQuery(System.Guid IDToLoad)
        {
            bool Retval = false;

            var sqlqy = "SELECT * FROM filesyncsavedstatus WHERE filesyncsavedstatusid=@filesyncsavedstatusid";
            using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqlqy, conn))
                {
                    cmd.Parameters.AddWithValue("@filesyncsavedstatusid", IDToLoad);
                    using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        // ExistsInDatabase is set true by LoadFromDataRow, not here. Only the
                        // first matching row is read.
                        if (dt is not null && dt.Rows.Count > 0)
                        {
                            DataRow dr1 = dt.Rows[0];
                            LoadFromDataRow(dr1);
                            Retval = true;
                        }
                    }
                }
                conn.Close();
            }
            return Retval;
        }

        public void LoadFromDataRow(DataRow dr1)
        {
            // The ID must come back as a Guid and each timestamp as a 64-bit integer. A NULL or
            // any other type makes that cast throw InvalidCastException, the load stops partway,
            // the fields read before it keep their new values and Clear does not run.
            _FileSyncSavedStatusID = (Guid)dr1["filesyncsavedstatusid"];
            lastClientDeviceChangedTimeStamp = (long)dr1["lastclientdevicechangedtimestamp"];
            lastSyncCompletedTimeStamp = (long)dr1["lastsynccompletedtimestamp"];
            lastSyncStartedTimeStamp = (long)dr1["lastsyncstartedtimestamp"];
            oldFileSyncDirectoryName = dr1["oldfilesyncdirectoryname"].ToString();
            // For example, a stored 1 sets the flag true and a stored 0 sets it false.
            long longDeleteFilesFromOldFileSyncDirectory = (long)dr1["deletefilesfromoldfilesyncdirectory"];
            deleteFilesFromOldFileSyncDirectory = longDeleteFilesFromOldFileSyncDirectory != 0;
            _ExistsInDatabase = true;
        }
        /// <summary>
        /// Returns every mapped field to the values a new instance starts with. The DBInfo is kept,
        /// so the object can still load or save afterwards.
        /// </summary>
        private void Clear()
        {
            _FileSyncSavedStatusID = System.Guid.Empty;
            _ExistsInDatabase = false;
            lastClientDeviceChangedTimeStamp = 0;
            lastSyncCompletedTimeStamp = 0;
            lastSyncStartedTimeStamp = 0;
            oldFileSyncDirectoryName = "";
            deleteFilesFromOldFileSyncDirectory = false;
        }

        /// <summary>
        /// An empty ID is replaced before the existence check, so a new status is always inserted
        /// under a generated GUID. The check's result alone decides whether UpdateSaved or
        /// InsertNew runs next, each under its own LockDatabaseAsync call.
        /// </summary>
        public async Task Save()
        {
            if (_FileSyncSavedStatusID == System.Guid.Empty) { _FileSyncSavedStatusID = System.Guid.NewGuid(); }
            bool AlreadyExists = false;
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                AlreadyExists = SaveQuery();

            }).ConfigureAwait(false);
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
        /// Selects only the ID column, since the caller needs only to know whether the row exists.
        /// The method returns true when at least one row matches.
        /// </summary>
        private bool SaveQuery()
        {
            bool AlreadyExists = false;

            var sqlqy = "SELECT filesyncsavedstatusid FROM filesyncsavedstatus WHERE filesyncsavedstatusid=@filesyncsavedstatusid";
            using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sqlqy, conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@filesyncsavedstatusid", _FileSyncSavedStatusID);
                    using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt is not null && dt.Rows.Count > 0) { AlreadyExists = true; }
                    }
                }
                conn.Close();
            }
            return AlreadyExists;
        }
        private async Task UpdateSaved()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                UpdateSavedQuery();
            }).ConfigureAwait(false);
        }

        private void UpdateSavedQuery()
        {
            // All five data columns are overwritten from the fields. A status that is loaded,
            // changed in one field and saved therefore rewrites the whole stored row apart from
            // its ID.
            var sqlqy = "UPDATE filesyncsavedstatus SET lastclientdevicechangedtimestamp=@lastclientdevicechangedtimestamp ,lastsynccompletedtimestamp=@lastsynccompletedtimestamp ,lastsyncstartedtimestamp=@lastsyncstartedtimestamp ,oldfilesyncdirectoryname=@oldfilesyncdirectoryname ,deletefilesfromoldfilesyncdirectory=@deletefilesfromoldfilesyncdirectory  WHERE filesyncsavedstatusid=@filesyncsavedstatusid";
            using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqlqy, conn))
                {
                    cmd.Parameters.AddWithValue("@lastclientdevicechangedtimestamp", lastClientDeviceChangedTimeStamp);
                    cmd.Parameters.AddWithValue("@lastsynccompletedtimestamp", lastSyncCompletedTimeStamp);
                    cmd.Parameters.AddWithValue("@lastsyncstartedtimestamp", lastSyncStartedTimeStamp);
                    cmd.Parameters.AddWithValue("@oldfilesyncdirectoryname", oldFileSyncDirectoryName);
                    cmd.Parameters.AddWithValue("@deletefilesfromoldfilesyncdirectory", deleteFilesFromOldFileSyncDirectory);
                    cmd.Parameters.AddWithValue("@filesyncsavedstatusid", _FileSyncSavedStatusID);
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
            _ExistsInDatabase = true;
        }

        private async Task InsertNew()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                InsertNewQuery();
            }).ConfigureAwait(false);
        }

        private void InsertNewQuery()
        {
            // All six columns this class maps are supplied, including the ID that Save generated
            // when it was empty. The parameters are bound by name.
            var sqlqy = "INSERT INTO filesyncsavedstatus(filesyncsavedstatusid,lastclientdevicechangedtimestamp,lastsynccompletedtimestamp ,lastsyncstartedtimestamp ,oldfilesyncdirectoryname ,deletefilesfromoldfilesyncdirectory ) VALUES(@filesyncsavedstatusid,@lastclientdevicechangedtimestamp,@lastsynccompletedtimestamp ,@lastsyncstartedtimestamp ,@oldfilesyncdirectoryname ,@deletefilesfromoldfilesyncdirectory )";
            using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqlqy, conn))
                {
                    cmd.Parameters.AddWithValue("@filesyncsavedstatusid", _FileSyncSavedStatusID);
                    cmd.Parameters.AddWithValue("@lastclientdevicechangedtimestamp", lastClientDeviceChangedTimeStamp);
                    cmd.Parameters.AddWithValue("@lastsynccompletedtimestamp", lastSyncCompletedTimeStamp);
                    cmd.Parameters.AddWithValue("@lastsyncstartedtimestamp", lastSyncStartedTimeStamp);
                    cmd.Parameters.AddWithValue("@oldfilesyncdirectoryname", oldFileSyncDirectoryName);
                    cmd.Parameters.AddWithValue("@deletefilesfromoldfilesyncdirectory", deleteFilesFromOldFileSyncDirectory);
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
            _ExistsInDatabase = true;
        }

        /// <summary>
        /// Removes the row for the current ID and then clears the object. A later Save inserts a
        /// new row under a fresh GUID.
        /// </summary>
        public async Task Delete()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() =>
            {
                DeleteQuery();
            }).ConfigureAwait(false);
        }

        private void DeleteQuery()
        {
            var sqlqy = "DELETE FROM filesyncsavedstatus WHERE filesyncsavedstatusid=@filesyncsavedstatusid";
            using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sqlqy, conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@filesyncsavedstatusid", _FileSyncSavedStatusID);
                    cmd.ExecuteNonQuery();
                    // Runs only after the DELETE has executed without throwing. On an exception
                    // the in-memory values stay as they were.
                    Clear();
                }
                conn.Close();
            }
        }

    }
}
