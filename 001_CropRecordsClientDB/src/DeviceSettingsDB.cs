/*
 * Manages a small SQLite settings database at CropRecords\CropRecordsClient\DeviceSettings.s3db
 * under the user's LocalApplicationData folder, or under the folder passed to the constructor.
 * Each folder and file path is worked out once, on first use. Load creates the folders and calls
 * LoadSettings. LoadSettings reads a marker file for the file-sync flag, builds and seeds the
 * database when its file is missing, and reads the stored solution folder. Setting SolutionFolder
 * writes it back; Version and SetVersion read and write the stored version, and IsUpToDate
 * compares it with LatestVersion. All database access shares the cached _dbinfo, built by
 * whichever of the dbinfo getter or ClientSettingDBInfo runs first.
 */
using CropRecordsClientDB.Models.FileSync;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using Microsoft.Extensions.Logging;
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace CropRecordsClientDB
{
    public class DeviceSettingsDB
    {
        /// <summary>
        /// Compared with the stored version in IsUpToDate and written into a newly created
        /// database, so a fresh database counts as up to date.
        /// </summary>
        public string LatestVersion = "1243";
        private DBInfo _dbinfo;
        private string _LocalApplicationDataFolderPath;
        private string _CropRecordsApplicationDataFolderPath;
        private string _CropRecordsClientApplicationDataFolderPath;
        private string _DeviceSettingsDBFilePath;
        /// <summary>
        /// Stays empty until LoadSettings reads the first solutionfolders row.
        /// </summary>
        private string _SolutionFolder = "";
        private string _SettingsDBName = "DeviceSettings.s3db";
        private bool useInAppFileSync;

        public DeviceSettingsDB(string LocalApplicationDataFolderPath)
        {
            _LocalApplicationDataFolderPath = LocalApplicationDataFolderPath;
        }

        public DeviceSettingsDB()
        {
        }

        /// <summary>
        /// Assigning replaces the shared connection info that Version, SetVersion, CreateSettingsDB
        /// and SaveSolutionFolder all use.
        /// </summary>
        public DBInfo dbinfo
        {
            get
            {
                if (_dbinfo == null)
                {
                    // Unlike ClientSettingDBInfo, this leaves DBUserDirectory unset. When the file
                    // is missing, CreateSettingsDB reaches this getter first, so this is the
                    // instance cached in that case.
                    _dbinfo = new DBInfo(SQLiteHelper.CreateSQLiteConnectionString(DeviceSettingsDBFilePath), null);
                }
                return _dbinfo;
            }

            set { _dbinfo = value; }
        }

        /// <summary>
        /// Reads return the cached field, and every write goes straight to the database through
        /// SaveSolutionFolder.
        /// </summary>
        public string SolutionFolder
        {
            get { return _SolutionFolder; }
            set
            {
                // The field is set first because SaveSolutionFolder writes _SolutionFolder, not
                // the incoming value.
                _SolutionFolder = value;
                SaveSolutionFolder();
            }
        }

        private string LocalApplicationDataFolderPath
        {
            get
            {
                // Null, from the parameterless constructor, falls back to the user's
                // LocalApplicationData folder. An empty string passed in is kept, and Path.Combine
                // then yields relative paths starting at CropRecords.
                if (_LocalApplicationDataFolderPath == null)
                {
                    _LocalApplicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                }
                return _LocalApplicationDataFolderPath;
            }
        }

        private string CropRecordsApplicationDataFolderPath
        {
            get
            {
                if (_CropRecordsApplicationDataFolderPath == null)
                {
                    _CropRecordsApplicationDataFolderPath = System.IO.Path.Combine(LocalApplicationDataFolderPath, "CropRecords");
                }
                return _CropRecordsApplicationDataFolderPath;
            }
        }

        public string CropRecordsClientApplicationDataFolderPath
        {
            get
            {
                if (_CropRecordsClientApplicationDataFolderPath == null)
                {
                    _CropRecordsClientApplicationDataFolderPath = System.IO.Path.Combine(CropRecordsApplicationDataFolderPath, "CropRecordsClient");
                }
                return _CropRecordsClientApplicationDataFolderPath;
            }
        }

        private string DeviceSettingsDBFilePath
        {
            get
            {
                if (_DeviceSettingsDBFilePath == null)
                {
                    // With the parameterless constructor this gives
                    // <LocalApplicationData>\CropRecords\CropRecordsClient\DeviceSettings.s3db.
                    _DeviceSettingsDBFilePath = System.IO.Path.Combine((CropRecordsClientApplicationDataFolderPath), _SettingsDBName);
                }
                return _DeviceSettingsDBFilePath;
            }
        }

        public bool UseInAppFileSync
        {
            get
            {
                return useInAppFileSync;
            }
            set
            {
                useInAppFileSync = value;
            }
        }

        /// <summary>
        /// When both values parse as integers they compare numerically: with LatestVersion "1243",
        /// stored "1250" gives true and "999" gives false. If either side isn't an integer, only
        /// exact string equality counts. This includes the empty string that Version returns when
        /// dbversions has no row.
        /// </summary>
        public bool IsUpToDate()
        {
            bool Currentisint = int.TryParse(Version, out int CurrentDBVersion);
            bool latestisint = int.TryParse(LatestVersion, out int LatestDBVersion);
            if (Currentisint && latestisint)
            {
                return CurrentDBVersion >= LatestDBVersion;
            }
            return Version == LatestVersion;
        }

        /// <summary>
        /// load the database instance.
        /// if the software boots for the first time, it will generate the database.
        /// </summary>
        /// <returns></returns>
        public bool Load()
        {
            bool ret = false;

            if (Directory.Exists(CropRecordsApplicationDataFolderPath) == false)
            {
                Directory.CreateDirectory(CropRecordsApplicationDataFolderPath);
            }
            if (Directory.Exists(CropRecordsApplicationDataFolderPath) == true)
            {
                if (Directory.Exists(CropRecordsClientApplicationDataFolderPath) == false)
                {
                    Directory.CreateDirectory(CropRecordsClientApplicationDataFolderPath);
                }
                if (Directory.Exists(CropRecordsClientApplicationDataFolderPath) == true)
                {
                    LoadSettings(CropRecordsClientApplicationDataFolderPath);
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads _dbinfo directly, so the instance must already be built, as Load does through
        /// LoadSettings. Under the DatabaseLocker lock it takes the first row's id and overwrites
        /// that row's folderpath. It then deletes every other row, leaving one. On an empty table
        /// the id stays Guid.Empty, so the UPDATE matches nothing and no path is stored.
        /// </summary>
        private void SaveSolutionFolder()
        {
            Guid theIdToUpdate = Guid.Empty;
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cn = new SQLiteConnection(_dbinfo.ConnectionString))
                {
                    cn.Open();

                    string query = ""
                                    + "SELECT * FROM solutionfolders";
                    using (SQLiteCommand command = new SQLiteCommand(query, cn))
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(command, null))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);

                            if (dt != null)
                            {
                                if (dt.Rows.Count > 0)
                                {
                                    // The cast needs the adapter to yield a Guid for the GUID
                                    // column; any other type throws InvalidCastException.
                                    theIdToUpdate = (Guid)dt.Rows[0]["solutionfolderid"];
                                }
                            }
                        }
                    }

                    query = ""
                            + "UPDATE solutionfolders set folderpath=@folderpath where solutionfolderid=@solutionfolderid";

                    using (SQLiteCommand command = new SQLiteCommand(query, cn))
                    {
                        command.Parameters.AddWithValue("@folderpath", _SolutionFolder);
                        command.Parameters.AddWithValue("@solutionfolderid", theIdToUpdate);
                        command.ExecuteNonQuery();
                    }

                    //remove all old records.

                    //remove old ones.
                    query = ""
                            + "DELETE FROM solutionfolders where solutionfolderid<>@solutionfolderid";

                    using (SQLiteCommand command = new SQLiteCommand(query, cn))
                    {
                        command.Parameters.AddWithValue("@solutionfolderid", theIdToUpdate);
                        command.ExecuteNonQuery();
                    }
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// The flag is reset before the marker check, so after each load it mirrors whether
        /// UseInAppFileSync.txt exists. Only the first solutionfolders row is read, and the result
        /// is always false.
        /// </summary>
        private bool LoadSettings(string CropRecordsClientFolder)
        {
            bool ret = false;
            UseInAppFileSync = false;
            if(File.Exists(System.IO.Path.Combine(CropRecordsClientFolder, "UseInAppFileSync.txt")) == true)
            {
                UseInAppFileSync = true;
            }
            // The check uses the folder passed in, while CreateSettingsDB opens
            // DeviceSettingsDBFilePath. Called from Load, both name the same file.
            if (File.Exists(System.IO.Path.Combine(CropRecordsClientFolder, _SettingsDBName)) == false)
            {
                CreateSettingsDB();
            }
            // The field is written, not the property, so loading doesn't trigger
            // SaveSolutionFolder and write the value straight back.
            _SolutionFolder = "";
            string query = "SELECT * FROM solutionfolders";
            using (SQLiteConnection cn = new SQLiteConnection(ClientSettingDBInfo().ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand command = new SQLiteCommand(query, cn))
                {
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(command, null))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                var firstRow = dt.Rows[0];
                                Guid solutionFolderId = (Guid)firstRow["solutionfolderid"];
                                string folderpath = firstRow["folderpath"].ToString();
                                _SolutionFolder = folderpath;
                            }
                        }
                    }
                }
                cn.Close();
            }
            return ret;
        }

        /// <summary>
        /// create the settings database
        /// </summary>
        /// <returns></returns>
        private bool CreateSettingsDB()
        {
            bool ret = false;
            var queries = new System.Collections.Generic.List<string>();
            queries.Add(""
                        + "CREATE TABLE dbversions("
                        + "dbversionid GUID NOT NULL,"
                        + "version TEXT,"
                        + "CONSTRAINT dbversions_pkey PRIMARY KEY (dbversionid));");

            queries.Add(""
                        + "CREATE TABLE solutionfolders("
                        + "solutionfolderid GUID NOT NULL,"
                        + "folderpath TEXT,"
                        + "CONSTRAINT solutionfolders_pkey PRIMARY KEY (solutionfolderid));");

            queries.Add(""
                    + "CREATE TABLE servers("
                    + "serverid GUID NOT NULL,"
                    + "serverpath TEXT,"
                        + "defaultserver INTEGER DEFAULT 0,"
                    + "CONSTRAINT servers_pkey PRIMARY KEY (serverid));");

            using (SQLiteConnection cn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                cn.Open();
                foreach (string commandToRun in queries)
                {
                    using (SQLiteCommand command = new SQLiteCommand(commandToRun, cn))
                    {
                        command.ExecuteNonQuery();
                    }
                }
                using (SQLiteCommand command = new SQLiteCommand(""
                        + "INSERT INTO dbversions (dbversionid,version) "
                        + "values (@dbversionid,@version);", cn))
                {
                    command.Parameters.AddWithValue("@dbversionid", Guid.NewGuid());
                    command.Parameters.AddWithValue("@version", LatestVersion);
                    command.ExecuteNonQuery();
                }
                using (SQLiteCommand command = new SQLiteCommand(""
                        + "INSERT INTO solutionfolders (folderpath,solutionfolderid) "
                        + "values (@folderpath,@solutionfolderid);", cn))
                {
                    command.Parameters.AddWithValue("@folderpath", "E:\\CropRecordsTemp\\TestDBFolder");
                    command.Parameters.AddWithValue("@solutionfolderid", Guid.NewGuid());
                    command.ExecuteNonQuery();
                }
                string QueryServer = ""
                        + "INSERT INTO servers (serverid,serverpath,defaultserver) "
                        + "values (@serverid,@serverpath,@defaultserver);";
                using (SQLiteCommand command = new SQLiteCommand(QueryServer, cn))
                {
                    command.Parameters.AddWithValue("@serverid", Guid.NewGuid());
                    command.Parameters.AddWithValue("@serverpath", "https://127.0.0.1/");
                    command.Parameters.AddWithValue("@defaultserver", 1);
                    command.ExecuteNonQuery();
                }
                using (SQLiteCommand command = new SQLiteCommand(QueryServer, cn))
                {
                    command.Parameters.AddWithValue("@serverid", Guid.NewGuid());
                    command.Parameters.AddWithValue("@serverpath", "https://test3.sync.example");
                    command.Parameters.AddWithValue("@defaultserver", 0);
                    command.ExecuteNonQuery();
                }
                cn.Close();
            }

            return ret;
        }

        /// <summary>
        /// Returns the cached instance whenever one exists, so DBUserDirectory is set only when
        /// this call builds it. The path it builds matches DeviceSettingsDBFilePath, since both
        /// join LocalApplicationDataFolderPath, CropRecords, CropRecordsClient and
        /// DeviceSettings.s3db.
        /// </summary>
        public DBInfo ClientSettingDBInfo()
        {
            if (_dbinfo == null)
            {
                string CRLocation = System.IO.Path.Combine(LocalApplicationDataFolderPath, "CropRecords");
                string CRClientLocation = System.IO.Path.Combine(CRLocation, "CropRecordsClient");
                string ConnectionString = SQLiteHelper.CreateSQLiteConnectionString(System.IO.Path.Combine(CRClientLocation, "DeviceSettings.s3db"));
                _dbinfo = new DBInfo(ConnectionString, null);
                _dbinfo.DBUserDirectory = CRClientLocation;
            }
            return _dbinfo;
        }

        /// <summary>
        /// Opens a new connection on every read. Returns the first row's version, or an empty
        /// string when dbversions has no rows.
        /// </summary>
        public string Version
        {
            get
            {
                string ret = "";
                string query = ""
                                + "SELECT version FROM dbversions";
                using (SQLiteConnection cn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(query, cn))
                    {
                        using (DataTable dt = new DataTable())
                        {
                            using (SQLiteDataAdapter da = new SQLiteDataAdapter(command))
                            {
                                da.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        ret = dt.Rows[0]["version"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    cn.Close();
                }
                return ret;
            }
        }

        /// <summary>
        /// The UPDATE has no WHERE, so every dbversions row takes the new value. With no rows
        /// nothing changes, yet the result is still true, since true only means the statement ran
        /// without throwing.
        /// </summary>
        public bool SetVersion(string NewVersion)
        {
            bool ret = false;

            string query = ""
                            + "UPDATE dbversions SET version=@version;";

            using (SQLiteConnection cn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand command = new SQLiteCommand(query, cn))
                {
                    command.Parameters.AddWithValue("@version", NewVersion);
                    command.ExecuteNonQuery();
                    ret = true;
                }
                cn.Close();
            }

            return ret;
        }

        /// <summary>
        /// Checks for the file only, without opening it or looking at its tables.
        /// </summary>
        public bool Exists
        {
            get
            {
                return File.Exists(DeviceSettingsDBFilePath);
            }
        }

    }
}
