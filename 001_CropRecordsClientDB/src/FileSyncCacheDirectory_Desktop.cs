/*
 * Maps one row of filesynccachedirectories onto an object holding an ID, a directory path and a
 * sort order. Load and Reload read the row by ID, and LoadFromDataRow takes a row that was already
 * fetched. Save first checks whether the ID exists and then runs an UPDATE or an INSERT, while
 * Delete removes the row and resets the object. Each database step opens its own SQLiteConnection
 * inside SqliteDatabaseLocker.LockDatabaseAsync, and _ExistsInDatabase records whether the last
 * load or write found or created the row.
 */
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Models;
using System.Data;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB.Database;
using System.Data.SQLite;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsClientDB
{
    public class FileSyncCacheDirectory_Desktop : CropRecordsPCL.Models.FileSync.IFileSyncCacheDirectory
    {
        /// <summary>
        /// Set true by LoadFromDataRow, UpdateSavedQuery and InsertNewQuery; set false by Load
        /// before it queries and by DeleteQuery.
        /// </summary>
        private bool _ExistsInDatabase = false;
        private DBInfo _FileSyncDBInfo;

        private Guid _FileSyncCacheDirectoryID = System.Guid.Empty;


        
        private string _DirectoryPath = "";

        /// <summary>
        /// Defaults to the creation time in 100-nanosecond ticks, so an object created later gets a
        /// larger value unless SortOrder is assigned.
        /// </summary>
        private long _SortOrder = DateTime.UtcNow.Ticks;

        public long SortOrder { get => _SortOrder; set => _SortOrder = value; }
        public Guid FileSyncCacheDirectoryID { get => _FileSyncCacheDirectoryID; set => _FileSyncCacheDirectoryID = value; }
        public bool ExistsInDatabase { get => _ExistsInDatabase; set => _ExistsInDatabase = value; }
        public string DirectoryPath { get => _DirectoryPath; set => _DirectoryPath = value; }

        public FileSyncCacheDirectory_Desktop(DBInfo fileSyncDBInfo) : base()
        {
            _FileSyncDBInfo = fileSyncDBInfo;
        }
        /// <summary>
        /// Queries again with the current ID. After Delete or a failed Load that ID is Guid.Empty,
        /// so Reload returns false without touching the database.
        /// </summary>
        public async Task<bool> Reload()
        {
            return await Load(_FileSyncCacheDirectoryID).ConfigureAwait(false);
        }

        public async Task<bool> Load(Guid IDToLoad)
        {
            // LoadQuery tests this field but binds IDToLoad, and the two are equal here.
            _FileSyncCacheDirectoryID = IDToLoad;
            _ExistsInDatabase = false;
            bool Retval = false;
            // An empty ID skips the database entirely. For example, Load(Guid.Empty) leaves Retval
            // false and Clear runs, so the object ends with an empty ID, an empty path, a fresh
            // tick sort order and ExistsInDatabase false.
            if (_FileSyncCacheDirectoryID != System.Guid.Empty)
            {
                await SqliteDatabaseLocker.LockDatabaseAsync(() => { Retval = LoadQuery(IDToLoad); }).ConfigureAwait(false);
            }
            if (!Retval)
            {
                Clear();
            }
            return (Retval);
        }

        private bool LoadQuery(Guid IDToLoad)
        {
            bool Retval = false;
            if (_FileSyncCacheDirectoryID != System.Guid.Empty)
            {
                string sqlstring = "SELECT * FROM filesynccachedirectories WHERE filesynccachedirectoryid=@filesynccachedirectoryid";
                using (var cn = new System.Data.SQLite.SQLiteConnection(_FileSyncDBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(sqlstring, cn))
                    {
                        cmd.Parameters.AddWithValue("@filesynccachedirectoryid", IDToLoad);
                        using (var adapter = new SRSQLiteDataAdapter(cmd))
                        {
                            var dt = new DataTable();
                            adapter.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                // If several rows share the ID, only the first is loaded.
                                DataRow dr1 = dt.Rows[0];
                                Retval = LoadFromDataRow(dr1);
                            }
                        }
                    }
                    cn.Close();
                }
            }
            return Retval;
        }

        /// <summary>
        /// The repository's listing calls this for each row it reads. The casts are strict
        /// unboxing: filesynccachedirectoryid must come back as a boxed Guid and sortorder as a
        /// boxed Int64, or InvalidCastException is thrown. Always returns true.
        /// </summary>
        public bool LoadFromDataRow(DataRow dr1)
        {
            _FileSyncCacheDirectoryID = (Guid)dr1["filesynccachedirectoryid"];
            _DirectoryPath = dr1["directorypath"].ToString();
            _SortOrder = (long)dr1["sortorder"];
            _ExistsInDatabase = true;
            return true;
        }

        private void Clear()
        {
            _FileSyncCacheDirectoryID = System.Guid.Empty;
            _DirectoryPath = "";
            _SortOrder = DateTime.UtcNow.Ticks;
        }
        public async Task Save()
        {
            // A new object gets its Guid here, before the existence check, so the check and the
            // INSERT that follows use the same key.
            if (_FileSyncCacheDirectoryID == System.Guid.Empty)
            {
                _FileSyncCacheDirectoryID = System.Guid.NewGuid();
            }
            bool AlreadyExists = false;
            // SaveQuery only reports whether the ID is present; the chosen write then runs in its
            // own later LockDatabaseAsync call.
            await SqliteDatabaseLocker.LockDatabaseAsync(() => { AlreadyExists = SaveQuery(); }).ConfigureAwait(false);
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
        /// Any row with this ID counts as existing; its other columns are not compared.
        /// </summary>
        private bool SaveQuery()
        {
            bool AlreadyExists = false;
            string sqlstring = "SELECT filesynccachedirectoryid FROM filesynccachedirectories WHERE filesynccachedirectoryid=@filesynccachedirectoryid";

            using (var cn = new System.Data.SQLite.SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                using (var cmd = new System.Data.SQLite.SQLiteCommand(sqlstring, cn))
                {
                    cn.Open();
                    cmd.Parameters.AddWithValue("@filesynccachedirectoryid", _FileSyncCacheDirectoryID);
                    using (var adapter = new SRSQLiteDataAdapter(cmd))
                    {
                        var dt = new DataTable();
                        adapter.Fill(dt);

                        if (dt != null && dt.Rows.Count > 0)
                        {
                            AlreadyExists = true;
                        }
                    }
                    cn.Close();
                }
            }
            return AlreadyExists;
        }

        private async Task UpdateSaved()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() => { UpdateSavedQuery(); }).ConfigureAwait(false);
        }

        private void UpdateSavedQuery()
        {
            // Only sortorder and directorypath change, and the ID stays as the row key. An ID with
            // no row updates nothing and raises no error.
            string sqlstring = "update filesynccachedirectories SET sortorder=@sortorder,directorypath=@directorypath  WHERE filesynccachedirectoryid=@filesynccachedirectoryid";
            using (var cn = new System.Data.SQLite.SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                cn.Open();
                using (var cmd = new SQLiteCommand(sqlstring, cn))
                {
                    cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
                    cmd.Parameters.AddWithValue("@directorypath", _DirectoryPath);
                    cmd.Parameters.AddWithValue("@filesynccachedirectoryid", _FileSyncCacheDirectoryID);
                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
            _ExistsInDatabase = true;
        }

        private async Task InsertNew()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() => { InsertNewQuery(); }).ConfigureAwait(false);
        }
        private void InsertNewQuery()
        {
            string sqlstring = "insert into filesynccachedirectories(filesynccachedirectoryid,sortorder,directorypath) VALUES(@filesynccachedirectoryid,@sortorder,@directorypath)";
            using (var cn = new System.Data.SQLite.SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                cn.Open();
                using (var cmd = new SQLiteCommand(sqlstring, cn))
                {
                    cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
                    cmd.Parameters.AddWithValue("@directorypath", _DirectoryPath);
                    cmd.Parameters.AddWithValue("@filesynccachedirectoryid", _FileSyncCacheDirectoryID);
                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
            _ExistsInDatabase = true;
        }

        public async Task Delete()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() => { DeleteQuery(); }).ConfigureAwait(false);
        }
        private void DeleteQuery()
        {
            string sqlcommand = "DELETE FROM filesynccachedirectories WHERE filesynccachedirectoryid=@filesynccachedirectoryid";
            using (var cn = new System.Data.SQLite.SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                using (var cmd = new System.Data.SQLite.SQLiteCommand(sqlcommand, cn))
                {
                    cn.Open();
                    cmd.Parameters.AddWithValue("@filesynccachedirectoryid", _FileSyncCacheDirectoryID);
                    cmd.ExecuteNonQuery();
                    // Clear empties the ID, so a later Save on this object generates a new Guid
                    // and inserts a fresh row instead of restoring the deleted one.
                    Clear();
                    _ExistsInDatabase = false;
                }
                cn.Close();
            }
        }

    }
}
