/*
 * Holds one row of the filesyncrules table and moves it between memory and SQLite. Load or
 * LoadFromDataRow fills the fields, Save writes them back, and Delete removes the row. Each
 * database step opens a new SQLiteConnection from the DBInfo given to the constructor and runs as
 * a delegate passed to SqliteDatabaseLocker.LockDatabaseAsync. Save makes two such calls: one
 * checks whether the ID is already stored, and the other runs an UPDATE or an INSERT, after which
 * ExistsInDatabase is true. A Load that finds nothing and a Delete both reset the object to an
 * empty ID, empty strings and Locked false.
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
    public class FileSyncRule_Desktop : IFileSyncRule
    {
        /// <summary>
        /// Guid.Empty marks an object not yet tied to a row. Load skips the query for it, and Save
        /// replaces it with a new GUID.
        /// </summary>
        private System.Guid _FileSyncRuleID = System.Guid.Empty;
        /// <summary>
        /// Set true by loading or saving and reset by Clear. Save does not consult it; it queries
        /// the table instead.
        /// </summary>
        private bool _ExistsInDatabase;
        private string _FileSyncRuleType = "";
        private string _FileSyncRuleDetails = "";
        private DBInfo _FileSyncDBInfo;
        private bool _Locked;

        public System.Guid FileSyncRuleID { get => _FileSyncRuleID; set => _FileSyncRuleID = value; }
        public bool ExistsInDatabase { get => _ExistsInDatabase; set => _ExistsInDatabase = value; }
        public string FileSyncRuleType { get => _FileSyncRuleType; set => _FileSyncRuleType = value; }
        public string FileSyncRuleDetails { get => _FileSyncRuleDetails; set => _FileSyncRuleDetails = value; }
        public bool Locked { get => _Locked; set => _Locked = value; }

        public FileSyncRule_Desktop(DBInfo fileSyncDBInfo)
        {
            _FileSyncDBInfo = fileSyncDBInfo;
        }

        /// <summary>
        /// Re-reads the current ID. If the row is gone the object is cleared, including its ID, so
        /// a second Reload finds nothing.
        /// </summary>
        public async Task<bool> Reload()
        {
            return await Load(_FileSyncRuleID).ConfigureAwait(false);
        }
        /// <summary>
        /// Returns true only when a row with this ID exists. For Guid.Empty no query runs, Retval
        /// stays false and Clear runs. Clear also wipes the ID just assigned, so after a miss
        /// FileSyncRuleID is Guid.Empty rather than IDToLoad.
        /// </summary>
        public async Task<bool> Load(System.Guid IDToLoad)
        {
            _FileSyncRuleID = IDToLoad;
            _ExistsInDatabase = false;
            bool Retval = false;
            if (_FileSyncRuleID != System.Guid.Empty)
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

            var sqlqy = "SELECT * FROM filesyncrules WHERE filesyncruleid=@filesyncruleid";
            using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqlqy, conn))
                {
                    cmd.Parameters.AddWithValue("@filesyncruleid", IDToLoad);
                    using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        // Only the first matching row is used. Its values overwrite every mapped
                        // field through LoadFromDataRow.
                        if (dt is not null && dt.Rows.Count > 0)
                        {
                            _ExistsInDatabase = true;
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
            // The casts depend on the types the provider returns. filesyncruleid must come back as
            // a Guid and locked as a 64-bit integer, or an InvalidCastException is thrown. A NULL
            // in either column also fails its cast, and the fields assigned before it keep their
            // new values.
            _FileSyncRuleID = (Guid)dr1["filesyncruleid"];
            _FileSyncRuleType = dr1["filesyncruletype"].ToString();
            _FileSyncRuleDetails = dr1["filesyncruledetails"].ToString();
            long longLocked = (long)dr1["locked"];
            // Any nonzero stored value counts as locked. For example, 1 or 2 gives true and 0
            // gives false.
            _Locked = longLocked != 0;
            _ExistsInDatabase = true;
        }
        private void Clear()
        {
            _FileSyncRuleID = System.Guid.Empty;
            _FileSyncRuleType = "";
            _FileSyncRuleDetails = "";
            _ExistsInDatabase = false;
            _Locked = false;
        }

        /// <summary>
        /// An empty ID gets a fresh GUID first, so the existence check and the write use the same
        /// key. The check and the write are separate LockDatabaseAsync calls, and the check's
        /// result alone decides between UPDATE and INSERT.
        /// </summary>
        public async Task Save()
        {
            if (_FileSyncRuleID == System.Guid.Empty) { _FileSyncRuleID = System.Guid.NewGuid(); }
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

        private bool SaveQuery()
        {
            bool AlreadyExists = false;

            var sqlqy = "SELECT filesyncruleid FROM filesyncrules WHERE filesyncruleid=@filesyncruleid";
            using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sqlqy, conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@filesyncruleid", _FileSyncRuleID);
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
            // Type, details and locked are all overwritten from the fields, and the ID stays
            // unchanged. Locked is stored as 1 or 0, which LoadFromDataRow reads back with its
            // nonzero test.
            var sqlqy = "UPDATE filesyncrules SET filesyncruletype=@filesyncruletype ,filesyncruledetails=@filesyncruledetails ,locked=@locked  WHERE filesyncruleid=@filesyncruleid";
            using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqlqy, conn))
                {
                    cmd.Parameters.AddWithValue("@filesyncruletype", _FileSyncRuleType);
                    cmd.Parameters.AddWithValue("@filesyncruledetails", _FileSyncRuleDetails);
                    long longLocked = _Locked ? 1 : 0;
                    cmd.Parameters.AddWithValue("@locked", longLocked);
                    cmd.Parameters.AddWithValue("@filesyncruleid", _FileSyncRuleID);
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
            // Parameters are bound by name, so the order in which they are added below does not
            // have to match the column list.
            var sqlqy = "INSERT INTO filesyncrules(filesyncruleid,filesyncruletype,filesyncruledetails,locked) VALUES(@filesyncruleid,@filesyncruletype,@filesyncruledetails,@locked)";
            using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqlqy, conn))
                {

                    cmd.Parameters.AddWithValue("@filesyncruletype", _FileSyncRuleType);
                    cmd.Parameters.AddWithValue("@filesyncruledetails", _FileSyncRuleDetails);
                    long longLocked = _Locked ? 1 : 0;
                    cmd.Parameters.AddWithValue("@locked", longLocked);
                    cmd.Parameters.AddWithValue("@filesyncruleid", _FileSyncRuleID);
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
            _ExistsInDatabase = true;
        }

        /// <summary>
        /// After the row is deleted the object is cleared. Calling Save afterwards inserts a new
        /// row under a fresh GUID, not under the deleted ID.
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
            var sqlqy = "DELETE FROM filesyncrules WHERE filesyncruleid=@filesyncruleid";
            using (var conn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sqlqy, conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@filesyncruleid", _FileSyncRuleID);
                    cmd.ExecuteNonQuery();
                    // Clear runs only after ExecuteNonQuery returns. If the DELETE throws, the
                    // fields keep their values.
                    Clear();
                }
                conn.Close();
            }
        }

    }
}
