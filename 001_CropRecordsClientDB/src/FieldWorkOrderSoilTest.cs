/*
 * Maps one row of the fieldworkordersoiltests SQLite table to an object that loads itself by ID,
 * saves by first checking whether the ID already exists and then running an UPDATE or an INSERT,
 * and soft-deletes by setting deleted=1. The values D1 to D4 and Lab live in the Settings JSON
 * dictionary. That dictionary is parsed whenever SettingsJson is assigned and serialized back into
 * the settingsjson column on each write. Each database step opens its own connection from
 * DBInfo.ConnectionString inside a lock on typeof(DatabaseLocker). After a write or delete, if
 * DBInfo.CREventSource is set, a change event is raised carrying the parent work order's FieldID.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper.SettingsDictionaryHelpers;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Text.Json;

namespace CropRecordsClientDB {
	/// <summary>
	/// The <c>FieldWorkOrderSoilTest</c> class.
	/// </summary>
	public class FieldWorkOrderSoilTest : BaseRow, IFieldWorkOrderSoilTest, IFieldWorkOrderSoilTestProperties {

		/// <summary>
		/// Gives BaseRow the soil-test ID as the key of this row.
		/// </summary>
		public override Guid RowID() {
			return FieldWorkOrderSoilTestID;
		}
		public FieldWorkOrder FieldWorkOrder {
			get {
				// Each read builds and loads a new FieldWorkOrder from the database, so repeated
				// reads repeat the query and return separate instances.
				return new FieldWorkOrder(DBInfo, FieldWorkOrderID);
			}
			set {
				// Assigning null is ignored, so FieldWorkOrderID keeps its previous value.
				if (value != null) {
					FieldWorkOrderID = value.FieldWorkOrderID;
				}
			}
		}

        public int LabPriority { get; set; }
        public string SettingsJson {
            get { return _settingsJson; }
            set {
                _settingsJson = value;
                // Assigning replaces Settings with a freshly parsed dictionary, so any unsaved
                // edits made through D1 to D4 or Lab are discarded; null, empty or malformed JSON
                // gives an empty dictionary.
                Settings = GetSettingsJsonDictionary(_settingsJson);
            }
        }

        #region SettingsDictionaryHelpers
        public string D1 {
			get {
                // A missing key or a null value reads as an empty string; writes change only
                // Settings, and SettingsJson is not rebuilt until UpdateSaved or InsertNew
                // serializes it.
                return Settings.GetValue<string>("D1", null) ?? string.Empty;
			}
			set {
                Settings.SetValue("D1", value);
			}
		}
		public string D2 {
			get {
                return Settings.GetValue<string>("D2", null) ?? string.Empty;
			}
			set {
                Settings.SetValue("D2", value);
			}
		}
		public string D3 {
			get {
                return Settings.GetValue<string>("D3", null) ?? string.Empty;
			}
			set {
                Settings.SetValue("D3", value);
			}
		}
		public string D4 {
			get {
                return Settings.GetValue<string>("D4", null) ?? string.Empty;
			}
			set {
                Settings.SetValue("D4", value);
			}
		}
		public string Lab {
			get {
                return Settings.GetValue<string>("Lab", null) ?? string.Empty;
			}
			set {
                Settings.SetValue("Lab", value);
			}
		}
		private static string GetSettingsJson(Dictionary<string, JsonElement> settings) {
			// A null or empty dictionary is stored as an empty string rather than "{}", which
			// GetSettingsJsonDictionary turns back into an empty dictionary.
			if (settings == null || settings.Count == 0) {
				return "";
			}

			// PropertyNamingPolicy does not apply to dictionary keys, so keys such as "D1" and
			// "Lab" are written as they are and still match the getters after a reload.
			var options = new JsonSerializerOptions {
				PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
				DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
				WriteIndented = true
			};

			string jsonString = JsonSerializer.Serialize(settings, options);
			return jsonString;
		}
		private static Dictionary<string, JsonElement> GetSettingsJsonDictionary(string settingsJson) {
			if (string.IsNullOrEmpty(settingsJson)) {
				return new Dictionary<string, JsonElement>();
			}
			// Malformed JSON is swallowed, so a corrupt settingsjson column loads as no settings
			// instead of failing Load.
			try {
				return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(settingsJson);
			}
			catch (JsonException) {
				return new Dictionary<string, JsonElement>();
			}
		}
		#endregion SettingsDictionaryHelpers

		/// <summary>
		/// Guid.Empty marks an object that has never been saved; SaveObject replaces it with a new
		/// Guid.
		/// </summary>
		public Guid FieldWorkOrderSoilTestID { get; set; } = Guid.Empty;
    public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
    public string Package { get; set; } = "";
    public string NumberOfDepths { get; set; } = "";
    public string SampleType { get; set; } = "";
    /// <summary>
    /// Backing field for SettingsJson; the save paths write it directly so that Settings is not
    /// re-parsed.
    /// </summary>
    private string _settingsJson = "";
    public Dictionary<string, JsonElement> Settings { get; set; } = new Dictionary<string, JsonElement>();

		/// <summary>
		/// Initializes a new instance of <c>FieldWorkOrderSoilTest</c> class.
		/// </summary>
		public FieldWorkOrderSoilTest(DBInfo dbinfo) {
			init();
			this.DBInfo = dbinfo;
		}
		/// <summary>
		/// Initializes a new instance of <c>FieldWorkOrderSoilTest</c> class, 
		/// Loads dbinfo and FieldWorkOrderSoilTestID
		/// </summary>
		/// <param name="FieldWorkOrderSoilTestID">Guid ID of FieldWorkOrderSoilTest</param>
		public FieldWorkOrderSoilTest(DBInfo dbinfo, Guid FieldWorkOrderSoilTestID) {
			init();
			this.DBInfo = dbinfo;
			// If the ID is not found, Load clears the object, leaving an empty instance with
			// ExistsInDatabase false.
			Load(FieldWorkOrderSoilTestID);
		}
		
		/// <summary>
		/// called from constructor to initialize the class.
		/// </summary>
		private void init() {
			// These names are set before any load or save so the base class sees this table and
			// object name.
			TableName = "fieldworkordersoiltests";
			ObjectName = "fieldworkordersoiltest";
		}
		
		/// <summary>
		/// Saves the object, and adds a revision entry.
		/// </summary>
		public void Save(Revision revision) {
			// Runs SaveObject with AddRevision false and an empty source screen, so NewRevision is
			// not called on this path.
			SaveObject(false, Guid.Empty);
		}
		/// <summary>
		/// Saves the object, and adds a revision entry.
		/// </summary>
		public void Save() {
			// Uses an empty source screen but still adds a revision through Save(Guid).
			Save(Guid.Empty);
		}
		/// <summary>
		/// Saves the object, and adds a revision entry from the specified Source Screen.
		/// </summary>
		/// <param name="SourceScreen">RecLogRan Guid of source screen.</param>
		public void Save(Guid sourceScreen) {
			SaveObject(true, sourceScreen);
		}
		
		private void SaveObject(bool AddRevision, Guid sourceScreen) {
			// A new object gets its ID here, before the existence check. For example, an ID of
			// Guid.Empty becomes a new Guid, the SELECT finds no row, and InsertNew runs.
			if (FieldWorkOrderSoilTestID == Guid.Empty) {
				FieldWorkOrderSoilTestID = Guid.NewGuid();
			}
			bool existsInDatabase = false;
			// The existence check holds the lock only for this query; UpdateSaved or InsertNew
			// takes the lock again for the write.
			lock (typeof(DatabaseLocker)) {
				string sqlRowCnt = @"SELECT fieldworkordersoiltestid FROM fieldworkordersoiltests WHERE fieldworkordersoiltestid=@fieldworkordersoiltestid";
				using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString)) {
					using (SQLiteCommand sqlCmdRowCnt = new SQLiteCommand(sqlRowCnt, conn)) {
						conn.Open();
						sqlCmdRowCnt.Parameters.AddWithValue("@fieldworkordersoiltestid", FieldWorkOrderSoilTestID);
						using (var dA = new SRSQLiteDataAdapter(sqlCmdRowCnt, TimingLogger)) {
							DataTable dataTableItemCnt = new DataTable();
							dA.Fill(dataTableItemCnt);
							// Any returned row counts as existing, including a soft-deleted row,
							// so saving an object with such an ID updates that row and writes
							// deleted from the current Deleted value.
							if (dataTableItemCnt != null && dataTableItemCnt.Rows.Count > 0) {
								existsInDatabase = true;
							}
						}
						conn.Close();
					}
				}
			}
		
			if (existsInDatabase) {
				UpdateSaved(AddRevision, sourceScreen);
			}
			else {
				InsertNew(AddRevision, sourceScreen);
			}
		}
		
		/// <summary>
		/// Load a <c>FieldWorkOrderSoilTest</c> object from the database. returns false if an object is not loaded.
		/// </summary>
		/// <param name="FieldWorkOrderSoilTestID">ID of the FieldWorkOrderSoilTest to load.</param>
		/// <returns>true if an object was loaded.</returns>
		public bool Load(Guid FieldWorkOrderSoilTestIDToLoad) {
			bool objectLoaded = false;

			// Guid.Empty skips the query entirely and falls through to ClearObject.
			if (FieldWorkOrderSoilTestIDToLoad != Guid.Empty) {


				lock (typeof(DatabaseLocker)) {
					string sql = @"SELECT * FROM fieldworkordersoiltests WHERE fieldworkordersoiltestid=@fieldworkordersoiltestid";
					using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString)) {
						conn.Open();
						using (SQLiteCommand sqlCmd = new SQLiteCommand(sql, conn)) {
							sqlCmd.Parameters.AddWithValue("@fieldworkordersoiltestid", FieldWorkOrderSoilTestIDToLoad);

							using (var dA = new SRSQLiteDataAdapter(sqlCmd, TimingLogger)) {
								DataTable dataTableItem = new DataTable();
								dA.Fill(dataTableItem);
								if (dataTableItem != null && dataTableItem.Rows.Count > 0) {
									DataRow dataRow = dataTableItem.Rows[0];


									FieldWorkOrderSoilTestID = FieldWorkOrderSoilTestIDToLoad;
									// These casts expect fieldworkorderid to come back as a Guid
									// and labpriority and deleted as Int64; a NULL in any of these
									// columns throws InvalidCastException.
									FieldWorkOrderID = (Guid)dataRow["fieldworkorderid"];
									// DBNull.ToString() returns an empty string, so NULL text
									// columns load as "".
									Package = dataRow["package"].ToString() ?? "";
									var _labpriority = (Int64)dataRow["labpriority"];
									LabPriority = (int)_labpriority;
									NumberOfDepths = dataRow["numberofdepths"].ToString() ?? "";
									var _deleted = (Int64)dataRow["deleted"];
									// Any nonzero stored value reads as deleted.
									Deleted = _deleted == 0 ? false : true;
									SampleType = dataRow["sampletype"].ToString() ?? "";
									// Goes through the SettingsJson setter so that Settings is
									// rebuilt from the stored JSON.
									SettingsJson = dataRow["settingsjson"].ToString() ?? "";

									objectLoaded = true;
									ExistsInDatabase = true;
								}
							}
						}
						conn.Close();
					}
				}


			}

			// A missing row or an empty ID resets every field, so callers must check the return
			// value or ExistsInDatabase.
			if (!objectLoaded) {
				ClearObject();
			}
			return objectLoaded;
		}
		
		/// <summary>
		/// Updates the FieldWorkOrderSoilTest in the database.
		/// </summary>
		/// <param name="AddRevision">Flag to add Revision.</param>
		/// <param name="sourceScreen">Source Screen Guid.</param>
		private void UpdateSaved(bool AddRevision, Guid sourceScreen) {
			if (AddRevision) {
				// The revision entry is created before the row is written.
				NewRevision();
			}
			// Serializes the current Settings so that edits made through D1 to D4 and Lab reach
			// the settingsjson column.
			_settingsJson = GetSettingsJson(Settings);
			lock (typeof(DatabaseLocker)) {
				string sql = @"UPDATE fieldworkordersoiltests SET 
					fieldworkorderid=@fieldworkorderid,package=@package,labpriority=@labpriority,numberofdepths=@numberofdepths,sampletype=@sampletype,settingsjson=@settingsjson,deleted=@deleted 
					WHERE fieldworkordersoiltestid=@fieldworkordersoiltestid;";
				using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString)) {
					conn.Open();
					using (SQLiteCommand sqlCmd = new SQLiteCommand(sql, conn)) {
						sqlCmd.Parameters.AddWithValue("@fieldworkordersoiltestid", FieldWorkOrderSoilTestID);
						sqlCmd.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
						sqlCmd.Parameters.AddWithValue("@package", Package);
						sqlCmd.Parameters.AddWithValue("@labpriority", LabPriority);
						sqlCmd.Parameters.AddWithValue("@numberofdepths", NumberOfDepths);
						sqlCmd.Parameters.AddWithValue("@sampletype", SampleType);
						sqlCmd.Parameters.AddWithValue("@settingsjson", _settingsJson);
						// SQLite stores the flag as an integer: false becomes 0 and true becomes
						// 1.
						Int64 _Deleted = Deleted == false ? 0 : 1;
						sqlCmd.Parameters.AddWithValue("@deleted", _Deleted);

						sqlCmd.ExecuteNonQuery();
					}
					conn.Close();
				}
				ExistsInDatabase = true;
				// The event is raised while the lock is held; FieldID stays Guid.Empty when the
				// parent work order cannot be loaded.
				if (this.DBInfo.CREventSource != null) {
					Guid FieldID = Guid.Empty;
					var fieldWorkOrder = new FieldWorkOrder(this.DBInfo, FieldWorkOrderID);
					if (fieldWorkOrder.ExistsInDatabase) {
						FieldID = fieldWorkOrder.FieldID;
					}
					this.DBInfo.CREventSource.FieldWorkOrderSoilTest_Changed(FieldWorkOrderSoilTestID, FieldID, FieldWorkOrderID, sourceScreen, CREventTypeVerb.Update);
				}
			}
		
		}
		
		/// <summary>
		/// Inserts new FieldWorkOrderSoilTest into the database.
		/// </summary>
		/// <param name="AddRevision">Flag to add Revision.</param>
		/// <param name="sourceScreen">Source Screen Guid.</param>
		private void InsertNew(bool AddRevision, Guid sourceScreen) {
			if (AddRevision) {
				// As in UpdateSaved, the revision is created first and then Settings is serialized
				// for the INSERT.
				NewRevision();
			}
			_settingsJson = GetSettingsJson(Settings);
			lock (typeof(DatabaseLocker)) {
				string sql = @"INSERT INTO fieldworkordersoiltests 
					(fieldworkordersoiltestid,fieldworkorderid,package,labpriority,numberofdepths,sampletype,settingsjson,deleted) VALUES (@fieldworkordersoiltestid,@fieldworkorderid,@package,@labpriority,@numberofdepths,@sampletype,@settingsjson,@deleted);";
				using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString)) {
					conn.Open();
					using (SQLiteCommand sqlCmd = new SQLiteCommand(sql, conn)) {
						sqlCmd.Parameters.AddWithValue("@fieldworkordersoiltestid", FieldWorkOrderSoilTestID);
						sqlCmd.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
						sqlCmd.Parameters.AddWithValue("@package", Package);
						sqlCmd.Parameters.AddWithValue("@labpriority", LabPriority);
						sqlCmd.Parameters.AddWithValue("@numberofdepths", NumberOfDepths);
						sqlCmd.Parameters.AddWithValue("@sampletype", SampleType);
						sqlCmd.Parameters.AddWithValue("@settingsjson", _settingsJson);
						Int64 _Deleted = Deleted == false ? 0 : 1;
						sqlCmd.Parameters.AddWithValue("@deleted", _Deleted);

						sqlCmd.ExecuteNonQuery();
					}
					conn.Close();
				}
				ExistsInDatabase = true;
				// Same event as UpdateSaved but with the Create verb; FieldID is looked up from
				// the parent work order.
				if (this.DBInfo.CREventSource != null) {
					Guid FieldID = Guid.Empty;
					var fieldWorkOrder = new FieldWorkOrder(this.DBInfo, FieldWorkOrderID);
					if (fieldWorkOrder.ExistsInDatabase) {
						FieldID = fieldWorkOrder.FieldID;
					}
					this.DBInfo.CREventSource.FieldWorkOrderSoilTest_Changed(FieldWorkOrderSoilTestID, FieldID, FieldWorkOrderID, sourceScreen, CREventTypeVerb.Create);
				}
			}
		
		}
		
		/// <summary>
		/// Sets object variables to empty values. sets ExistsInDatabase to false.
		/// </summary>
		private void ClearObject() {
			FieldWorkOrderSoilTestID = Guid.Empty;
			FieldWorkOrderID = Guid.Empty;
			Package = "";
			LabPriority = 0;
			NumberOfDepths = "";
			SampleType = "";
			// Goes through the setter, which also resets Settings to an empty dictionary.
			SettingsJson = "";
			Deleted = false;
			ExistsInDatabase = false;
		}
		
		/// <summary>
		/// Deletes the FieldWorkOrderSoilTest from the database. sets Deleted flag to true.
		/// </summary>
		public void Delete() {
			// Adds a deleted revision and uses an empty source screen.
			Delete(true);
		}

		/// <summary>
		/// Deletes the FieldWorkOrderSoilTest, from a Source Screen
		/// </summary>
		/// <param name="SourceScreen">Source Screen RecLogRan GUID.</param>
		public void Delete(Guid SourceScreen) {
			Delete(true, SourceScreen);
		}
		
		/// <summary>
		/// Deletes the FieldWorkOrderSoilTest, can be called from a Revision Delete
		/// </summary>
		/// <param name="SourceScreen">Bool value if Revision is to be added during delete.</param>
		public void Delete(bool AddRevision) {
			Delete(AddRevision, Guid.Empty);
		}
		
		/// <summary>
		/// Deletes the FieldWorkOrderSoilTest, can be called from a Revision Delete.
		/// </summary>
		/// <param name="SourceScreen">Bool value if Revision is to be added during delete.</param>
		public void Delete(bool AddRevision, Guid sourceScreen) {
			if (AddRevision) {
				// The deleted revision is recorded before the row is flagged.
				NewDeletedRevision();
			}

			// These locals shadow the properties because ClearObject below wipes them; the UPDATE
			// parameter and the event use these saved copies.
			Guid FieldWorkOrderSoilTestID = this.FieldWorkOrderSoilTestID;
			Guid FieldWorkOrderID = this.FieldWorkOrderID;

			lock (typeof(DatabaseLocker)) {
				string sql = @"Update fieldworkordersoiltests set deleted=1 
								WHERE fieldworkordersoiltestid=@fieldworkordersoiltestid";
				using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString)) {
					using (SQLiteCommand sqlCmd = new SQLiteCommand(sql, conn)) {
						conn.Open();
						sqlCmd.Parameters.AddWithValue("@fieldworkordersoiltestid", FieldWorkOrderSoilTestID);
						sqlCmd.ExecuteNonQuery();
						// Clears the object after the soft delete, which resets the ID to
						// Guid.Empty and Deleted to false.
						ClearObject();
					}
					conn.Close();
				}
			}
			
			// Set after ClearObject so the in-memory object ends up marked deleted, but with
			// cleared fields.
			Deleted = true;
			if (this.DBInfo.CREventSource != null) {
				Guid FieldID = Guid.Empty;
				var fieldWorkOrder = new FieldWorkOrder(this.DBInfo, FieldWorkOrderID);
				if (fieldWorkOrder.ExistsInDatabase) {
					FieldID = fieldWorkOrder.FieldID;
				}
				// FieldID is looked up through the saved FieldWorkOrderID, because the property
				// has already been cleared.
				this.DBInfo.CREventSource.FieldWorkOrderSoilTest_Changed(FieldWorkOrderSoilTestID, FieldID, FieldWorkOrderID, sourceScreen, CREventTypeVerb.Destroy);
			}
		}
	}
}
