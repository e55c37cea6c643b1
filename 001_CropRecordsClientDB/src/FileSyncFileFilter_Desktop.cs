/*
 * Persists one file sync filter as a row of the SQLite table filesyncfilefilters, keyed by a Guid.
 * Load reads the row for an ID into the fields through LoadFromDataRow, and resets the object when
 * the ID is empty or no row is found. Save gives an unsaved filter a new Guid, checks whether the
 * row exists, then runs an UPDATE or an INSERT. Delete removes the row and resets the fields.
 * Every query opens its own connection from FileSyncDBInfo and runs inside
 * SqliteDatabaseLocker.LockDatabaseAsync, so a DBInfo must be supplied through the constructor
 * before any database call.
 */
using CropRecordsClientDB.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models.FileSync;
using System;
using System.Data;
using System.Data.SQLite;
using System.Threading.Tasks;
namespace CropRecordsClientDB
{
    /// <summary>
    /// File sync filter record stored in the local FileSync database.
    /// </summary>
    public class FileSyncFileFilter_Desktop : IFileSyncFileFilter
    {
        #region Variables

        /// <summary>
        /// Row key; Guid.Empty marks a filter that has not been loaded or saved, and Save swaps it
        /// for a fresh Guid.
        /// </summary>
        private Guid _FileSyncFileFilterID = Guid.Empty;
        private string _Filter = "";
        private Guid _CompanyID = Guid.Empty;
        private Guid _FarmID = Guid.Empty;
        private Guid _FieldID = Guid.Empty;
        /// <summary>
        /// Defaults to true, the same value Clear restores, so a new or reset filter counts as
        /// enabled.
        /// </summary>
        private bool _Enabled = true;
        private string _FilterType = "";
        private long _FilterPriority = 0;
        private string _Description = "";
        /// <summary>
        /// Becomes true only after a row is read or written; Load sets it false before querying and
        /// Clear resets it.
        /// </summary>
        private bool _ExistsInDatabase = false;
        /// <summary>
        /// Supplies the connection string for every query; Clear does not touch it, so the object
        /// stays usable after Delete or a failed Load.
        /// </summary>
        private DBInfo _FileSyncDBInfo;
        #endregion Variables

        #region Properties

        public DBInfo FileSyncDBInfo
        {
            get { return _FileSyncDBInfo; }
            set { _FileSyncDBInfo = value; }
        }

        public Guid FileSyncFileFilterID
        {
            get { return _FileSyncFileFilterID; }
            set { _FileSyncFileFilterID = value; }
        }

        public Guid CompanyID
        {
            get { return _CompanyID; }
            set { _CompanyID = value; }
        }

        public Guid FarmID
        {
            get { return _FarmID; }
            set { _FarmID = value; }
        }

        public Guid FieldID
        {
            get { return _FieldID; }
            set { _FieldID = value; }
        }

        public string Filter
        {
            get { return _Filter; }
            set { _Filter = value; }
        }

        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }

        public string FilterType
        {
            get { return _FilterType; }
            set { _FilterType = value; }
        }

        public long FilterPriority
        {
            get { return _FilterPriority; }
            set { _FilterPriority = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public bool ExistsInDatabase
        {
            get { return _ExistsInDatabase; }
            set { _ExistsInDatabase = value; }
        }

        #endregion Properties

        #region Constructors
        /// <summary>
        /// The DBInfo is stored without a null check, so a null value fails only at the first
        /// query, when its ConnectionString is read.
        /// </summary>
        public FileSyncFileFilter_Desktop(DBInfo fileSyncDBInfo)
        {
            _FileSyncDBInfo = fileSyncDBInfo;
        }
        #endregion Constructors

        #region Database Interface
        /// <summary>
        /// Re-reads the row for the current ID and discards unsaved edits; with an empty ID it just
        /// clears the object and returns false.
        /// </summary>
        public async Task<bool> Reload()
        {
            return await Load(_FileSyncFileFilterID).ConfigureAwait(false);
        }

        /// <summary>
        /// The ID is stored before the lock so that LoadQuery, which tests the field rather than
        /// its argument, sees it. On failure Clear also resets the ID to Guid.Empty, so the ID
        /// passed in is not kept.
        /// </summary>
        public async Task<bool> Load(Guid IDToLoad)
        {
            _FileSyncFileFilterID = IDToLoad;
            _ExistsInDatabase = false;
            bool Retval = false;
            if (_FileSyncFileFilterID != Guid.Empty)
            {
                // The lambda writes the captured Retval synchronously inside the lock, and it is
                // read only after the await completes.
                await SqliteDatabaseLocker.LockDatabaseAsync(() => { Retval = LoadQuery(IDToLoad); }).ConfigureAwait(false);
            }
            if (Retval == false)
            {
                Clear();
            }
            return Retval;
        }

        /// <summary>
        /// Fills a DataTable and maps only its first row; an empty result leaves the fields
        /// untouched and returns false, and the caller then clears them.
        /// </summary>
        private bool LoadQuery(Guid IDToLoad)
        {
            _ExistsInDatabase = false;
            bool Retval = false;
            if (_FileSyncFileFilterID != Guid.Empty)
            {
                string LoadQuery = "SELECT * FROM filesyncfilefilters WHERE filesyncfilefilterid=@filesyncfilefilterid";
                using (SQLiteConnection cn2 = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
                {
                    cn2.Open();
                    using (SQLiteCommand cm2 = new SQLiteCommand(LoadQuery, cn2))
                    {
                        cm2.Parameters.AddWithValue("@filesyncfilefilterid", IDToLoad);
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cm2, null))
                        {
                            DataTable dt1 = new DataTable();
                            da.Fill(dt1);
                            if (dt1 != null && dt1.Rows.Count > 0)
                            {
                                DataRow dr1 = dt1.Rows[0];
                                LoadFromDataRow(dr1);
                                Retval = true;
                            }
                        }
                    }
                    // Close is explicit, but the enclosing using would also release the connection
                    // if Fill threw.
                    cn2.Close();
                }
            }
            return Retval;
        }

        /// <summary>
        /// Direct casts require Guid and long values in these columns; a DBNull or another stored
        /// type throws InvalidCastException. The text columns go through ToString, so a DBNull
        /// there becomes an empty string. Marks the object as existing without querying, so a
        /// caller that already holds a row can hydrate from it.
        /// </summary>
        public void LoadFromDataRow(DataRow dr1)
        {
            _FileSyncFileFilterID = (Guid)dr1["filesyncfilefilterid"];
            _CompanyID = (Guid)dr1["companyid"];
            _FarmID = (Guid)dr1["farmid"];
            _FieldID = (Guid)dr1["fieldid"];
            _Filter = dr1["filter"].ToString();
            // Enabled is stored as an integer, and any nonzero value counts as true, so a stored 2
            // reads as enabled.
            long TempEnabled = (long)dr1["enabled"];
            _Enabled = TempEnabled != 0;
            _FilterType = dr1["filtertype"].ToString();
            _FilterPriority = (long)dr1["filterpriority"];
            _Description = dr1["description"].ToString();
            _ExistsInDatabase = true;
        }

        /// <summary>
        /// Restores the field defaults from the declarations; only FileSyncDBInfo is kept.
        /// </summary>
        private void Clear()
        {
            _FileSyncFileFilterID = Guid.Empty;
            _CompanyID = Guid.Empty;
            _FarmID = Guid.Empty;
            _FieldID = Guid.Empty;
            _Filter = "";
            _Enabled = true;
            _FilterType = "";
            _FilterPriority = 0;
            _Description = "";
            _ExistsInDatabase = false;
        }

        /// <summary>
        /// The existence check and the write each take the lock in a separate call, and the check
        /// decides whether the write is an UPDATE or an INSERT.
        /// </summary>
        public async Task Save()
        {
            if (_FileSyncFileFilterID == Guid.Empty)
            {
                // A freshly generated key normally matches no row, so a new filter's check comes
                // back false and the filter is inserted.
                _FileSyncFileFilterID = Guid.NewGuid();
            }
            bool AlreadyExists = false;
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
        /// Returns true as soon as any row carries the current ID; only the key column is selected
        /// because the values are not needed.
        /// </summary>
        private bool SaveQuery()
        {
            bool Retval = false;
            string AlreadyExistsQuery = "SELECT filesyncfilefilterid FROM filesyncfilefilters WHERE filesyncfilefilterid=@filesyncfilefilterid";
            using (SQLiteConnection cn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                using (SQLiteCommand com = new SQLiteCommand(AlreadyExistsQuery, cn))
                {
                    cn.Open();
                    com.Parameters.AddWithValue("@filesyncfilefilterid", _FileSyncFileFilterID);
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(com, null))
                    {
                        DataTable dt1 = new DataTable();
                        da.Fill(dt1);
                        if (dt1 != null && dt1.Rows.Count > 0)
                        {
                            Retval = true;
                        }
                    }
                }
                cn.Close();
            }

            return Retval;
        }

        private async Task UpdateSaved()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() => { UpdateSavedQuery(); }).ConfigureAwait(false);
        }

        private void UpdateSavedQuery()
        {
            // Writes every column except the key; the parameters are bound by name, so the order
            // of the AddWithValue calls does not have to follow the SQL text.
            string UpdateQuery = "update filesyncfilefilters SET companyid=@companyid,farmid=@farmid,fieldid=@fieldid,filter=@filter,enabled=@enabled,filtertype=@filtertype,filterpriority=@filterpriority,description=@description WHERE filesyncfilefilterid=@filesyncfilefilterid";
            using (SQLiteConnection cn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand com = new SQLiteCommand(UpdateQuery, cn))
                {
                    com.Parameters.AddWithValue("@companyid", _CompanyID);
                    com.Parameters.AddWithValue("@farmid", _FarmID);
                    com.Parameters.AddWithValue("@fieldid", _FieldID);
                    com.Parameters.AddWithValue("@filter", _Filter);
                    // Stores true as 1 and false as 0, the inverse of the nonzero test in
                    // LoadFromDataRow.
                    long TempEnabled = _Enabled ? 1 : 0;
                    com.Parameters.AddWithValue("@enabled", TempEnabled);
                    com.Parameters.AddWithValue("@filtertype", _FilterType);
                    com.Parameters.AddWithValue("@filterpriority", _FilterPriority);
                    com.Parameters.AddWithValue("@filesyncfilefilterid", _FileSyncFileFilterID);
                    com.Parameters.AddWithValue("@description", _Description);
                    com.ExecuteNonQuery();
                }
                cn.Close();
            }
            // Set after the statement runs; ExecuteNonQuery's affected-row count is not checked.
            _ExistsInDatabase = true;
        }

        private async Task InsertNew()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() => { InsertNewQuery(); }).ConfigureAwait(false);
        }

        private void InsertNewQuery()
        {
            // The column list matches UpdateSavedQuery plus the key, so a saved filter reloads
            // into the same fields.
            string InsertQuery = "insert into filesyncfilefilters(filesyncfilefilterid,companyid,farmid,fieldid,filter,enabled,filtertype,filterpriority,description) VALUES(@filesyncfilefilterid,@companyid,@farmid,@fieldid,@filter,@enabled,@filtertype,@filterpriority,@description)";
            using (SQLiteConnection cn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand com = new SQLiteCommand(InsertQuery, cn))
                {
                    com.Parameters.AddWithValue("@filesyncfilefilterid", _FileSyncFileFilterID);
                    com.Parameters.AddWithValue("@companyid", _CompanyID);
                    com.Parameters.AddWithValue("@farmid", _FarmID);
                    com.Parameters.AddWithValue("@fieldid", _FieldID);
                    com.Parameters.AddWithValue("@filter", _Filter);
                    // Uses the same 1/0 encoding as the update, keeping both write paths readable
                    // by LoadFromDataRow.
                    long TempEnabled = _Enabled ? 1 : 0;
                    com.Parameters.AddWithValue("@enabled", TempEnabled);
                    com.Parameters.AddWithValue("@filtertype", _FilterType);
                    com.Parameters.AddWithValue("@filterpriority", _FilterPriority);
                    com.Parameters.AddWithValue("@description", _Description);
                    com.ExecuteNonQuery();
                }
                cn.Close();
            }
            _ExistsInDatabase = true;
        }

        /// <summary>
        /// Deletes by the current ID under the database lock, and returns no result to say whether
        /// a row was removed.
        /// </summary>
        public async Task Delete()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(() => { DeleteQuery(); }).ConfigureAwait(false);
        }

        private void DeleteQuery()
        {
            string DelQuery = "DELETE FROM filesyncfilefilters WHERE filesyncfilefilterid=@filesyncfilefilterid";
            using (SQLiteConnection cn = new SQLiteConnection(_FileSyncDBInfo.ConnectionString))
            {
                using (SQLiteCommand com = new SQLiteCommand(DelQuery, cn))
                {
                    cn.Open();
                    com.Parameters.AddWithValue("@filesyncfilefilterid", _FileSyncFileFilterID);
                    com.ExecuteNonQuery();
                    // Clear runs only after ExecuteNonQuery returns, so the fields are reset even
                    // when no row matched, and are kept if the statement throws.
                    Clear();
                }
                cn.Close();
            }
        }
        #endregion Database Interface
    }
}
