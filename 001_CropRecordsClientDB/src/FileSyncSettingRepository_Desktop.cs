/*
 * Keeps file-sync settings in a SQLite table named filesyncsettings, one row per setting keyed by
 * a Guid in filesyncsettingid. The repository hands out FileSyncSetting_Desktop objects bound to
 * the data context's FileSyncDBInfo. Each object is either blank, loaded by ID, or filled from the
 * first row the table returns. Each database step runs inside a
 * SqliteDatabaseLocker.LockDatabaseAsync delegate and opens its own connection from the DBInfo's
 * connection string. Save first checks whether the row exists, then updates or inserts it. Save
 * and Delete announce the change through the DBInfo's CREventSource when one is set, and booleans
 * are stored as 0/1 integers.
 */
using CropRecordsClientDB.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models.FileSync;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Holds no setting state of its own: every method reads FileSyncDBInfo from the data context
    /// at call time and binds each new setting object to it.
    /// </summary>
    [SRDISingletonAsInterfaces]
    public class FileSyncSettingRepository_Desktop : IFileSyncSettingRepository
    {
        /// <summary>
        /// Source of FileSyncDBInfo, which supplies the connection string and event source that
        /// every created setting object uses.
        /// </summary>
        CRDataContext dataContext;


        public FileSyncSettingRepository_Desktop(CRDataContext dataContext)
        {
            this.dataContext = dataContext;
        }


        /// <summary>
        /// Never returns null: if id is Guid.Empty or no row matches, Load clears the object, so
        /// the caller gets a blank setting whose FileSyncSettingID is Guid.Empty and
        /// ExistsInDatabase is false.
        /// </summary>
        public async Task<IFileSyncSetting> GetByID(Guid id)
        {
            FileSyncSetting_Desktop fss = new FileSyncSetting_Desktop(dataContext.FileSyncDBInfo);
            await fss.Load(id).ConfigureAwait(false);
            return fss;
        }
        /// <summary>
        /// The new object has an empty ID and no row until Save is called, which assigns a fresh
        /// Guid and inserts.
        /// </summary>
        public IFileSyncSetting CreateNew()
        {
            return new FileSyncSetting_Desktop(dataContext.FileSyncDBInfo);
        }

        /// <summary>
        /// Returns the setting from the table, or a blank unsaved object when the table is empty or
        /// its first row has an empty ID, so callers never get null.
        /// </summary>
        public async Task<IFileSyncSetting> FileSyncSettings()
        {
            IFileSyncSetting retval = null;
            DBInfo fileSyncDBInfo = dataContext.FileSyncDBInfo;
            // retval is assigned inside the locked delegate and read only after the await
            // completes, so the query result is visible here.
            await SqliteDatabaseLocker.LockDatabaseAsync(delegate
            {
                retval = FileSyncSettingsQuery();
            }).ConfigureAwait(false);
            if (retval == null) { retval = new FileSyncSetting_Desktop(dataContext.FileSyncDBInfo); }
            return retval;
        }
        private IFileSyncSetting FileSyncSettingsQuery()
        {
            IFileSyncSetting retval = null;
            DBInfo fileSyncDBInfo = dataContext.FileSyncDBInfo;

            // Only the first row returned is used; the query has no ORDER BY, so with several rows
            // SQLite decides which one comes first.
            string Query = "SELECT * from filesyncsettings";

            //Load from the database

            string connectionString = fileSyncDBInfo.ConnectionString;
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(Query, c))
                {
                    using (DataTable dT = new DataTable())
                    {
                        using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, null))
                        {
                            sda.Fill(dT);
                            if ((dT != null) && (dT.Rows.Count > 0))
                            {
                                DataRow dr1 = dT.Rows[0];
                                // The cast expects the provider to return the column as a Guid; a
                                // DBNull or a differently typed value would throw
                                // InvalidCastException here.
                                Guid id = (Guid)dr1["filesyncsettingid"];
                                // A row whose ID is Guid.Empty is treated the same as no row,
                                // leaving retval null for the caller's fallback.
                                if (id != Guid.Empty)
                                {
                                    FileSyncSetting_Desktop fss = new FileSyncSetting_Desktop(fileSyncDBInfo);
                                    fss.LoadFromDataRow(dr1);
                                    retval = fss;
                                }
                            }
                        }
                    }

                }
                c.Close();
            }
            return retval;
        }
    }

    /// <summary>
    /// Carries a setting ID and its Enabled flag; the ID defaults to Guid.Empty until assigned.
    /// </summary>
    public class FileSyncSetting_EventArgs : CR_EventArgs
    {
        public bool Enabled;
        public Guid FileSyncSettingID = Guid.Empty;

    }
    /// <summary>
    /// In-memory copy of one filesyncsettings row, with one field per column. Load, Save and Delete
    /// move that state between this object and the database named by _FileSyncDBInfo.
    /// </summary>
    public class FileSyncSetting_Desktop : IFileSyncSetting
    {
        /// <summary>
        /// Set true by LoadFromDataRow, UpdateSavedQuery and InsertNewQuery; set false at the start
        /// of Load and after DeleteQuery. Save does not read it and queries the table instead.
        /// </summary>
        bool _ExistsInDatabase = false;
        public bool ExistsInDatabase
        {
            get { return _ExistsInDatabase; }
            set
            {
                _ExistsInDatabase = value;
            }
        }

        /// <summary>
        /// Guid.Empty means the object has no row yet; Save replaces it with a new Guid before
        /// writing.
        /// </summary>
        Guid _FileSyncSettingID = Guid.Empty;

        DBInfo _FileSyncDBInfo;

        bool _Enabled = false;
        public bool Enabled
        {
            get { return _Enabled; }
            set
            {
                _Enabled = value;
            }
        }
        bool _MinimizeCaching = false;
        public bool MinimizeCaching
        {
            get { return _MinimizeCaching; }
            set
            {
                _MinimizeCaching = value;
            }
        }
        public Guid FileSyncSettingID
        {
            get
            {
                return _FileSyncSettingID;
            }
            set
            {
                _FileSyncSettingID = value;
            }
        }
        /// <summary>
        /// Written and read as a raw long with no range check.
        /// </summary>
        long _MaxStorage = 0;
        public long MaxStorage
        {
            get { return _MaxStorage; }
            set { _MaxStorage = value; }
        }


        bool _AutoSync = false;
        public bool AutoSync
        {
            get { return _AutoSync; }
            set { _AutoSync = value; }
        }

        /// <summary>
        /// Written and read as a raw long with no range check; zero is the default.
        /// </summary>
        long _AutoSyncInterval = 0;
        public long AutoSyncInterval
        {
            get { return _AutoSyncInterval; }
            set { _AutoSyncInterval = value; }
        }

        bool _UseOldFiles = false;
        public bool UseOldFiles
        {
            get { return _UseOldFiles; }
            set { _UseOldFiles = value; }
        }

        bool _Activated = false;
        public bool Activated
        {
            get { return _Activated; }
            set { _Activated = value; }
        }

        /// <summary>
        /// These defaults, 10 uploads and 50 downloads, are also what Clear restores.
        /// </summary>
        int _NumberOfParallelUploads = 10;
        public int NumberOfParallelUploads { get { return _NumberOfParallelUploads; } set { _NumberOfParallelUploads = value; } }

        int _NumberOfParallelDownloads = 50;
        public int NumberOfParallelDownloads { get { return _NumberOfParallelDownloads; } set { _NumberOfParallelDownloads = value; } }

        /// <summary>
        /// Backing store for TopicTypes as serialized JSON; an empty string means no list has been
        /// set.
        /// </summary>
        string _TopicTypesJSON = "";

        /// <summary>
        /// Always reports "Standard"; assignments are discarded and nothing is persisted.
        /// </summary>
        public string DefaultFilterType
        {
            get
            {
                return "Standard";
            }
            set
            {
            }
        }

        /// <summary>
        /// Always reports false; assignments are discarded and nothing is persisted.
        /// </summary>
        public bool DefaultFiltersCreated {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// The getter builds a new list from the JSON on each call, so changing the returned list
        /// alters nothing until it is assigned back through the setter.
        /// </summary>
        public List<string> TopicTypes
        {
            get
            {
                List<string> retval = new List<string>();
                if (_TopicTypesJSON != "")
                {
                    try
                    {
                        // A parse failure is swallowed and the getter falls back to the empty list
                        // created above.
                        retval = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(_TopicTypesJSON);
                    }
                    catch
                    {

                    }
                }
                return retval;
            }
            set
            {
                // Null is stored as an empty string, so the getter then returns an empty list; for
                // example, assigning ["A","B"] stores the text ["A","B"].
                if (value != null)
                {
                    _TopicTypesJSON = Newtonsoft.Json.JsonConvert.SerializeObject(value);
                }
                else
                {
                    _TopicTypesJSON = "";
                }
            }
        }
        /// <summary>
        /// Default is "OnlySynched", which Clear also restores; the value is stored and saved as
        /// given, without validation.
        /// </summary>
        string topicSelection = "OnlySynched";

        public string TopicSelection
        {
            get
            {
                return topicSelection;
            }
            set
            {
                topicSelection = value;
            }
        }

        /// <summary>
        /// The DBInfo passed here is used for every query and every change event this object
        /// raises.
        /// </summary>
        public FileSyncSetting_Desktop(DBInfo fileSyncDBInfo)
        {
            _FileSyncDBInfo = fileSyncDBInfo;
        }
        /// <summary>
        /// Reloads by the current ID; after a Delete or before the first Save that ID is empty, so
        /// this clears the fields and returns false.
        /// </summary>
        public async Task<bool> Reload()
        {
            return await Load(_FileSyncSettingID).ConfigureAwait(false);
        }
        /// <summary>
        /// Sets the ID before querying, so a failed load ends with Clear resetting it to
        /// Guid.Empty. An empty ID skips the database entirely. A true result means a matching row
        /// was copied into the fields.
        /// </summary>
        public async Task<bool> Load(Guid IDToLoad)
        {
            _FileSyncSettingID = IDToLoad;
            _ExistsInDatabase = false;
            bool Retval = false;
            if (_FileSyncSettingID != Guid.Empty)
            {

                await SqliteDatabaseLocker.LockDatabaseAsync(delegate
                {
                    Retval = LoadQuery(IDToLoad);
                }).ConfigureAwait(false);
            }
            if (Retval == false)
            {
                Clear();
            }

            return Retval;
        }
        /// <summary>
        /// Runs under the database lock taken by Load; returns true only when a row matching
        /// IDToLoad was found and copied in through LoadFromDataRow.
        /// </summary>
        private bool LoadQuery(Guid IDToLoad)
        {
            bool retval = false;

            string Query = "SELECT * FROM filesyncsettings WHERE filesyncsettingid=@filesyncsettingid";

            string connectionString = _FileSyncDBInfo.ConnectionString;
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(Query, c))
                {
                    cmd.Parameters.AddWithValue("@filesyncsettingid", IDToLoad);
                    using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, null))
                    {
                        DataTable dT = new DataTable();
                        sda.Fill(dT);
                        if ((dT != null) && (dT.Rows.Count > 0))
                        {
                            DataRow dr1 = dT.Rows[0];
                            LoadFromDataRow(dr1);
                            retval = true;
                        }
                    }

                }
                c.Close();
            }

            return retval;
        }
        /// <summary>
        /// Public so the repository can fill an object from a row it already fetched. Integer
        /// columns are cast to long, which is the type System.Data.SQLite returns for INTEGER; a
        /// DBNull in any of them throws. Any nonzero flag becomes true, for example 2 reads as
        /// enabled.
        /// </summary>
        public void LoadFromDataRow(DataRow dr1)
        {
            _FileSyncSettingID = (Guid)dr1["filesyncsettingid"];
            _Enabled = ((long)dr1["enabled"] == 0) ? false : true;
            _MinimizeCaching = ((long)dr1["minimizecaching"] == 0) ? false : true;
            _MaxStorage = (long)dr1["maxstorage"];
            _AutoSync = ((long)dr1["autosync"] == 0) ? false : true;
            _AutoSyncInterval = (long)dr1["autosyncinterval"];
            _UseOldFiles = ((long)dr1["useoldfiles"] == 0) ? false : true;
            _Activated = ((long)dr1["activated"] == 0) ? false : true;
            // Convert.ToInt32 throws OverflowException if the stored count is outside the int
            // range.
            _NumberOfParallelUploads = Convert.ToInt32(((long)dr1["numberofparalleluploads"]));
            _NumberOfParallelDownloads = Convert.ToInt32(((long)dr1["numberofparalleldownloads"]));
            // A DBNull here becomes an empty string through ToString, which TopicTypes then reads
            // as an empty list.
            _TopicTypesJSON = dr1["topictypesjson"].ToString();
            topicSelection = dr1["topicselection"].ToString();
            _ExistsInDatabase = true;
        }

        /// <summary>
        /// Restores default values but leaves _MinimizeCaching, _MaxStorage and _ExistsInDatabase
        /// as they were; callers set _ExistsInDatabase themselves.
        /// </summary>
        private void Clear()
        {
            _FileSyncSettingID = Guid.Empty;
            _Enabled = false;
            _AutoSync = false;
            _AutoSyncInterval = 0;
            _UseOldFiles = false;
            _Activated = false;
            _NumberOfParallelDownloads = 50;
            _NumberOfParallelUploads = 10;
            _TopicTypesJSON = "";
            topicSelection = "OnlySynched";
        }

        /// <summary>
        /// Save takes the lock three times in sequence: once for the existence check, then again
        /// inside UpdateSaved or InsertNew for the write. Each of those two write paths then raises
        /// the matching change event.
        /// </summary>
        public async Task Save()
        {
            // A newly generated Guid cannot match an existing row, so an unsaved object always
            // goes down the insert path.
            if (_FileSyncSettingID == Guid.Empty)
            {
                _FileSyncSettingID = Guid.NewGuid();
            }
            bool AlreadyExists = false;
            await SqliteDatabaseLocker.LockDatabaseAsync(delegate
            {
                AlreadyExists = SaveQuery();
            }).ConfigureAwait(false);
            if (AlreadyExists == true)
            {
                await UpdateSaved().ConfigureAwait(false);
            }
            else
            {
                await InsertNew().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Returns true when a row with the current _FileSyncSettingID already exists, which sends
        /// Save to the update path.
        /// </summary>
        private bool SaveQuery()
        {
            bool retval = false;
            //no need to select *, since I only need to know if there is something returned
            string Query = "SELECT filesyncsettingid FROM filesyncsettings WHERE filesyncsettingid=@filesyncsettingid";

            string connectionString = _FileSyncDBInfo.ConnectionString;
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(Query, c))
                {
                    c.Open();
                    cmd.Parameters.AddWithValue("@filesyncsettingid", _FileSyncSettingID);
                    using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, null))
                    {
                        DataTable dT = new DataTable();
                        sda.Fill(dT);
                        if ((dT != null) && (dT.Rows.Count > 0))
                        {
                            retval = true;
                        }
                    }

                }
                c.Close();
            }

            return retval;
        }

        /// <summary>
        /// Raises an Update change event only after the write finishes, and only when the DBInfo
        /// has an event source.
        /// </summary>
        private async Task UpdateSaved()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(delegate
            {
                UpdateSavedQuery();
            }).ConfigureAwait(false);
            if (_FileSyncDBInfo.CREventSource != null) { _FileSyncDBInfo.CREventSource.FileSyncSetting_Changed(FileSyncSettingID, CREventTypeVerb.Update); }
        }
        /// <summary>
        /// Writes booleans as long 0/1, which matches the nonzero test in LoadFromDataRow. The
        /// affected-row count is not checked, so _ExistsInDatabase becomes true even if no row
        /// matched.
        /// </summary>
        private void UpdateSavedQuery()
        {
            string Query = "update filesyncsettings SET enabled=@enabled,minimizecaching=@minimizecaching,maxstorage=@maxstorage,autosync=@autosync,autosyncinterval=@autosyncinterval,useoldfiles=@useoldfiles,activated=@activated,numberofparalleluploads=@numberofparalleluploads,numberofparalleldownloads=@numberofparalleldownloads,topictypesjson=@topictypesjson,topicselection=@topicselection WHERE filesyncsettingid=@filesyncsettingid";

            string connectionString = _FileSyncDBInfo.ConnectionString;
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(Query, c))
                {
                    // usethis is reused to convert each boolean flag to 0 or 1 before it is bound.
                    long usethis = _Enabled ? 1 : 0;
                    cmd.Parameters.AddWithValue("@enabled", usethis);

                    usethis = _MinimizeCaching ? 1 : 0;
                    cmd.Parameters.AddWithValue("@minimizecaching", usethis);

                    cmd.Parameters.AddWithValue("@maxstorage", _MaxStorage);
                    usethis = _AutoSync ? 1 : 0;
                    cmd.Parameters.AddWithValue("@autosync", usethis);
                    cmd.Parameters.AddWithValue("@autosyncinterval", _AutoSyncInterval);
                    usethis = _UseOldFiles ? 1 : 0;
                    cmd.Parameters.AddWithValue("@useoldfiles", usethis);
                    usethis = _Activated ? 1 : 0;
                    cmd.Parameters.AddWithValue("@activated", usethis);
                    cmd.Parameters.AddWithValue("@filesyncsettingid", _FileSyncSettingID);
                    cmd.Parameters.AddWithValue("@numberofparalleluploads", _NumberOfParallelUploads);
                    cmd.Parameters.AddWithValue("@numberofparalleldownloads", _NumberOfParallelDownloads);
                    cmd.Parameters.AddWithValue("@topictypesjson", _TopicTypesJSON);
                    cmd.Parameters.AddWithValue("@topicselection", topicSelection);
                    cmd.ExecuteNonQuery();
                }

                c.Close();
            }
            _ExistsInDatabase = true;
        }

        /// <summary>
        /// Raises a Create change event after the insert, and only when the DBInfo has an event
        /// source.
        /// </summary>
        private async Task InsertNew()
        {
            await SqliteDatabaseLocker.LockDatabaseAsync(delegate
            {
                InsertNewQuery();
            }).ConfigureAwait(false);
            if (_FileSyncDBInfo.CREventSource != null) { _FileSyncDBInfo.CREventSource.FileSyncSetting_Changed(FileSyncSettingID, CREventTypeVerb.Create); }
        }
        /// <summary>
        /// Parameter order does not matter here because each value is bound by name; the column
        /// list and the VALUES list must stay aligned.
        /// </summary>
        private void InsertNewQuery()
        {
            string Query = "insert into filesyncsettings(filesyncsettingid,enabled,minimizecaching,maxstorage,autosync,autosyncinterval,useoldfiles,activated,numberofparalleluploads,numberofparalleldownloads,topictypesjson,topicselection) VALUES(@filesyncsettingid,@enabled,@minimizecaching,@maxstorage,@autosync,@autosyncinterval,@useoldfiles,@activated,@numberofparalleluploads,@numberofparalleldownloads,@topictypesjson,@topicselection)";

            string connectionString = _FileSyncDBInfo.ConnectionString;
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                c.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(Query, c))
                {
                    long usethis = _Enabled ? 1 : 0;
                    cmd.Parameters.AddWithValue("@enabled", usethis);

                    usethis = _MinimizeCaching ? 1 : 0;
                    cmd.Parameters.AddWithValue("@minimizecaching", usethis);

                    cmd.Parameters.AddWithValue("@maxstorage", _MaxStorage);
                    usethis = _AutoSync ? 1 : 0;
                    cmd.Parameters.AddWithValue("@autosync", usethis);
                    cmd.Parameters.AddWithValue("@autosyncinterval", _AutoSyncInterval);
                    cmd.Parameters.AddWithValue("@filesyncsettingid", _FileSyncSettingID);
                    usethis = _UseOldFiles ? 1 : 0;
                    cmd.Parameters.AddWithValue("@useoldfiles", usethis);
                    usethis = _Activated ? 1 : 0;
                    cmd.Parameters.AddWithValue("@activated", usethis);
                    cmd.Parameters.AddWithValue("@numberofparalleluploads", _NumberOfParallelUploads);
                    cmd.Parameters.AddWithValue("@numberofparalleldownloads", _NumberOfParallelDownloads);
                    cmd.Parameters.AddWithValue("@topictypesjson", _TopicTypesJSON);
                    cmd.Parameters.AddWithValue("@topicselection", topicSelection);
                    cmd.ExecuteNonQuery();
                }

                c.Close();
            }
            _ExistsInDatabase = true;
        }

        /// <summary>
        /// The ID is captured first because DeleteQuery calls Clear, which empties
        /// FileSyncSettingID before the Destroy event is raised.
        /// </summary>
        public async Task Delete()
        {
            Guid fileSyncSettingIDTemp = this.FileSyncSettingID;
            await SqliteDatabaseLocker.LockDatabaseAsync(delegate
            {
                DeleteQuery();
            }).ConfigureAwait(false);
            if (_FileSyncDBInfo.CREventSource != null) { _FileSyncDBInfo.CREventSource.FileSyncSetting_Changed(fileSyncSettingIDTemp, CREventTypeVerb.Destroy); }

        }
        /// <summary>
        /// Completes without error when no row matches, and clears the object either way. A later
        /// Save then inserts the settings under a fresh Guid.
        /// </summary>
        private void DeleteQuery()
        {
            string Query = "DELETE FROM filesyncsettings WHERE filesyncsettingid=@filesyncsettingid";

            string connectionString = _FileSyncDBInfo.ConnectionString;
            using (SQLiteConnection c = new SQLiteConnection(connectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(Query, c))
                {
                    c.Open();
                    cmd.Parameters.AddWithValue("@filesyncsettingid", _FileSyncSettingID);
                    cmd.ExecuteNonQuery();
                    // After this the object is in the unsaved state, with ID Guid.Empty and
                    // default field values.
                    Clear();
                    _ExistsInDatabase = false;

                }
                c.Close();
            }
        }
    }
}
