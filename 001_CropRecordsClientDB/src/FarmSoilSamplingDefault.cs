/*
 * Holds one farm's soil-sampling defaults as a single row whose settings live in a JSON text
 * column, and loads, saves and soft-deletes that row in SQLite. On load the JSON text is parsed
 * into DefaultSettings, and the string properties such as D1Default read and write single keys of
 * that dictionary. On save the dictionary is turned back into JSON before the INSERT or UPDATE, so
 * edits made through the properties are what reach the database. Save first decides between UPDATE
 * and INSERT, using ExistsInDatabase or an ID lookup, and every database step runs under the
 * shared DatabaseLocker type lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text.Json;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Helper.SettingsDictionaryHelpers;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilSamples;


namespace CropRecordsClientDB
{
    public class FarmSoilSamplingDefault : BaseRow, IFarmSoilSamplingDefault, IFarmSoilSamplingDefaultProperties
    {
        #region Properties

        public override Guid RowID()
        {
            return FarmSoilSamplingDefaultID;
        }

        /// <summary>
        /// Raw JSON as last loaded or saved; kept in step with DefaultSettings by the setter below
        /// and by the save methods.
        /// </summary>
        private string _defaultSettingsJson = "";

        public string DefaultSettingsJson
        {
            get => _defaultSettingsJson;
            // Every assignment re-parses the text and replaces DefaultSettings, so any unsaved
            // dictionary edits are lost; assigning "" leaves an empty dictionary.
            set
            {
                _defaultSettingsJson = value;
                DefaultSettings =
                    GetSettingsJsonDictionary(_defaultSettingsJson);
            }
        }




        public Guid FarmSoilSamplingDefaultID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;

        /// <summary>
        /// The dictionary, not the JSON string, is what gets written on save; the JSON is rebuilt
        /// from it each time.
        /// </summary>
        public Dictionary<string, JsonElement> DefaultSettings { get; set; } = new Dictionary<string, JsonElement>();

        public string JsonVersion { get; set; } = "";


        public string NumberOfDepthsDefault
        {
            // A missing key, or a null from GetValue, reads as an empty string rather than null.
            get => DefaultSettings.GetValue<string>("NumberOfDepthsDefault") ?? string.Empty;
            set => DefaultSettings.SetValue("NumberOfDepthsDefault", value);
        }

        public string D1Default
        {
            get => DefaultSettings.GetValue<string>("D1Default") ?? string.Empty;
            set => DefaultSettings.SetValue("D1Default", value);
        }

        public string D2Default
        {
            get => DefaultSettings.GetValue<string>("D2Default") ?? string.Empty;
            set => DefaultSettings.SetValue("D2Default", value);
        }

        public string D3Default
        {
            get => DefaultSettings.GetValue<string>("D3Default") ?? string.Empty;
            set => DefaultSettings.SetValue("D3Default", value);
        }

        public string D4Default
        {
            get => DefaultSettings.GetValue<string>("D4Default") ?? string.Empty;
            set => DefaultSettings.SetValue("D4Default", value);
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dbinfo"></param>
        public FarmSoilSamplingDefault(DBInfo dbinfo)
        {
            Init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads at once; if the ID is not found the fields are cleared but the requested ID is
        /// kept, so a later Save inserts under that ID.
        /// </summary>
        public FarmSoilSamplingDefault(DBInfo dbinfo, System.Guid farmSoilSamplingDefaultId)
        {
            Init();
            DBInfo = dbinfo;
            Load(farmSoilSamplingDefaultId);
        }

        /// <summary>
        /// Initialize table name and object name
        /// </summary>
        private void Init()
        {
            TableName = "farmsoilsamplingdefaults";
            ObjectName = "farmsoilsamplingdefault";
        }

        #endregion Constructors

        #region Operations

        public Boolean Reload()
        {
            // Re-reads the row for the current ID, discarding any unsaved changes to the
            // properties.
            return Load(FarmSoilSamplingDefaultID);
        }

        /// <summary>
        /// Load row from database
        /// </summary>
        /// <returns>Returns true if loaded false if not found.</returns>
        public Boolean Load(Guid farmSoilSamplingDefaultIdToLoad)
        {
            // Set before the checks so a failed load can still report which ID was asked for.
            FarmSoilSamplingDefaultID = farmSoilSamplingDefaultIdToLoad;
            Boolean status = false;
            // Guid.Empty can match no stored row, so the object is cleared, with its ID left
            // empty, without querying.
            if (farmSoilSamplingDefaultIdToLoad == Guid.Empty)
            {
                Clear();
                return false;
            }

            lock (typeof(DatabaseLocker)) // Ensure All Database Accesses lock on the same DatabaseLocked object
            {
                string qry = @"SELECT * FROM farmsoilsamplingdefaults WHERE farmsoilsamplingdefaultid=@farmsoilsamplingdefaultid";
                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(qry, connection))
                    {
                        cmd.Parameters.AddWithValue("@farmsoilsamplingdefaultid",
                            farmSoilSamplingDefaultIdToLoad.ToString());
                        using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            // Only the first returned row is used; no rows leaves status false.
                            if (dt.Rows.Count > 0)
                            {
                                status = LoadFromDataRow(dt.Rows[0]);
                            }
                        }
                    }
                }
            }

            // Clear wipes the ID too, so it is put back: loading an unknown ID X ends with empty
            // fields, ExistsInDatabase false and FarmSoilSamplingDefaultID == X.
            if (!status)
            {
                Clear();
                FarmSoilSamplingDefaultID = farmSoilSamplingDefaultIdToLoad;
            }

            return status;
        }

        /// <summary>
        /// Loads data from a DataRow returned from a SELECT * query on farmsoilsamplingdefaults.
        /// </summary>
        public bool LoadFromDataRow(DataRow dr)
        {
            try
            {
                // These casts need the columns to come back as Guid and Int64 values; a missing
                // column or other type throws and lands in the catch below.
                FarmSoilSamplingDefaultID = (Guid)dr["farmsoilsamplingdefaultid"];
                FarmID = (Guid)dr["farmid"];
                // Going through the property parses the JSON into DefaultSettings as a side
                // effect.
                DefaultSettingsJson = dr["defaultsettingsjson"].ToString();
                JsonVersion = dr["jsonversion"].ToString();

                // The deleted flag is stored as an integer; any nonzero value counts as deleted.
                Int64 delVal = (Int64)dr["deleted"];
                Deleted = delVal != 0;

                // Lets a later Save go straight to UPDATE without a lookup query.
                ExistsInDatabase = true;
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error loading FarmSoilSamplingDefault from DataRow: " + ex.Message);
                // A partly read row is not left behind: all fields go back to their empty values.
                Clear();
                return false;
            }
        }

        private void Clear()
        {
            // Assigning "" through the property also resets DefaultSettings to an empty
            // dictionary.
            FarmSoilSamplingDefaultID = Guid.Empty;
            FarmID = Guid.Empty;
            DefaultSettingsJson = "";
            JsonVersion = "";
            Deleted = false;
            ExistsInDatabase = false;
        }

        #endregion Operations

        #region Saving

        public void Save(Revision revision)
        {
            // The Revision argument is not read; this overload only skips creating a new revision.
            SaveObject(false);
        }

        public void Save()
        {
            SaveObject(true);
        }

        private void SaveObject(bool addRevision)
        {
            // An object that was never given an ID receives a fresh one here, so its first save is
            // an INSERT.
            if (FarmSoilSamplingDefaultID == Guid.Empty)
            {
                FarmSoilSamplingDefaultID = Guid.NewGuid();
            }

            bool exists = false;
            // When the object came from the database the existence query is skipped.
            if (ExistsInDatabase)
            {
                exists = true;
            }
            else
            {
                lock (typeof(DatabaseLocker)) // Ensure All Database Accesses lock on the same DatabaseLocked object
                {
                    string query = "SELECT farmsoilsamplingdefaultid FROM farmsoilsamplingdefaults WHERE farmsoilsamplingdefaultid=@farmsoilsamplingdefaultid";
                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (var cmd = new SQLiteCommand(query, connection))
                        {
                            cmd.Parameters.AddWithValue("@farmsoilsamplingdefaultid", FarmSoilSamplingDefaultID.ToString());
                            using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                if (dt.Rows.Count > 0)
                                {
                                    exists = true;
                                }
                            }
                        }
                    }
                }
            }

            if (exists)
            {
                UpdateSaved(addRevision);
            }
            else
            {
                InsertNew(addRevision);
            }
        }

        private void UpdateSaved(bool addRevision)
        {
            if (addRevision)
            {
                NewRevision();
            }

            // Writes the backing field, not the property, so the setter does not re-parse and
            // replace the dictionary just serialized; e.g. after setting NumberOfDepthsDefault to
            // "3" the saved JSON carries that key.
            _defaultSettingsJson = GetDefaultSettingsJson(DefaultSettings);


            lock (typeof(DatabaseLocker)) // Ensure All Database Accesses lock on the same DatabaseLocked object
            {
                string query = @"UPDATE farmsoilsamplingdefaults SET 
                                farmsoilsamplingdefaultid=@farmsoilsamplingdefaultid, 
                                farmid=@farmid,
                                defaultsettingsjson=@defaultsettingsjson,
                                jsonversion=@jsonversion,                             
                                deleted=@deleted
                                WHERE farmsoilsamplingdefaultid=@farmsoilsamplingdefaultid;";

                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var cmd = new SQLiteCommand(query, connection))
                    {
                        AddParameters(cmd);
                        cmd.ExecuteNonQuery();
                    }
                }

                // Later saves of this object go to UPDATE without the lookup.
                ExistsInDatabase = true;
            }
        }

        private void InsertNew(bool addRevision)
        {
            if (addRevision)
            {
                NewRevision();
            }


            // Same serialization as in UpdateSaved, done before the parameters read
            // DefaultSettingsJson.
            _defaultSettingsJson = GetDefaultSettingsJson(DefaultSettings);

            lock (typeof(DatabaseLocker)) // Ensure All Database Accesses lock on the same DatabaseLocked object
            {
                string sql = @"INSERT INTO farmsoilsamplingdefaults (
                                farmsoilsamplingdefaultid, farmid, defaultsettingsjson, jsonversion, deleted) 
                               VALUES (
                                @farmsoilsamplingdefaultid, @farmid, @defaultsettingsjson, @jsonversion, @deleted);";

                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var cmd = new SQLiteCommand(sql, connection))
                    {
                        AddParameters(cmd);
                        cmd.ExecuteNonQuery();
                    }
                }

                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Both IDs are bound as Guid strings in the default hyphenated form, matching the Load and
        /// lookup queries; Deleted is stored as 1 or 0.
        /// </summary>
        private void AddParameters(SQLiteCommand cmd)
        {
            cmd.Parameters.AddWithValue("@farmsoilsamplingdefaultid", FarmSoilSamplingDefaultID.ToString());
            cmd.Parameters.AddWithValue("@farmid", FarmID.ToString());
            cmd.Parameters.AddWithValue("@defaultsettingsjson", DefaultSettingsJson);
            cmd.Parameters.AddWithValue("@jsonversion", JsonVersion);
            cmd.Parameters.AddWithValue("@deleted", Deleted ? 1 : 0);
        }


        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays with deleted=1; Deleted is set in memory even when no row
        /// matched the ID.
        /// </summary>
        public void Delete(bool addRevision)
        {
            if (addRevision)
            {
                NewDeletedRevision();
            }

            string sql = "UPDATE farmsoilsamplingdefaults SET deleted=1 WHERE farmsoilsamplingdefaultid=@farmsoilsamplingdefaultid";

            lock (typeof(DatabaseLocker)) // Ensure All Database Accesses lock on the same DatabaseLocked object
            {
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var cmd = new SQLiteCommand(sql, connection))
                    {
                        cmd.Parameters.AddWithValue("@farmsoilsamplingdefaultid", FarmSoilSamplingDefaultID.ToString());
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            Deleted = true;
        }

        /// <summary>
        /// Null or empty text gives an empty dictionary, and so does text that is not valid JSON,
        /// instead of an exception.
        /// </summary>
        private static Dictionary<string, JsonElement> GetSettingsJsonDictionary(string settingsJson)
        {
            if (string.IsNullOrEmpty(settingsJson))
            {
                return new Dictionary<string, JsonElement>();
            }

            try
            {
                return System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(settingsJson);
            }
            catch (System.Text.Json.JsonException)
            {
                // Handle invalid JSON gracefully
                return new Dictionary<string, JsonElement>();
            }
        }

        /// <summary>
        /// An empty or null dictionary is saved as "", which GetSettingsJsonDictionary turns back
        /// into an empty dictionary, so the round trip holds.
        /// </summary>
        private static string GetDefaultSettingsJson(Dictionary<string, JsonElement> defaultSettings)
        {
            if (defaultSettings == null || defaultSettings.Count == 0)
            {
                return "";
            }

            // Indented output makes the stored text multi-line; the naming and null options are
            // applied on each call.
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNamingPolicy = System.Text.Json.JsonNamingPolicy.CamelCase,
                DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
                WriteIndented = true
            };
            return System.Text.Json.JsonSerializer.Serialize(defaultSettings, options);
        }

        #endregion Saving
    }
}
