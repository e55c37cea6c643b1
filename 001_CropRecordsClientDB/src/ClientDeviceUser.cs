/*
 * Keeps one device login's row in the clientdeviceusers table of the login database, and opens the
 * per-user SQLite databases that sit in a folder beside it. Load reads the row into private
 * fields. Save checks whether the row exists and then updates or inserts every stored column.
 * Delete removes the table data requests and then the row; each write raises a change event
 * through the login CREventSource when one is set. The dbinfo getter builds the user database info
 * lazily on first read, creating the folder and the UserDB and FileSyncDB files if absent and
 * copying permission flags from UserData; UserDB, FileSyncDB, Contact, CRDataContext and
 * UserSettingsWrapper all go through it. Every SQL call holds the lock on typeof(DatabaseLocker),
 * and the server connection is built once under its own lock and then reused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsClientDB.Helper.Encryption;
using CropRecordsClientDB.Files;
using CropRecordsClientDB_Standard;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync.UserSettings;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;


namespace CropRecordsClientDB
{
/// <summary>
/// Most properties are plain fields that reach the database only through Save. A few setters also
/// push their value into the cached DBInfo, clean up null, or encrypt the value.
/// </summary>
public class ClientDeviceUser :  CropRecordsPCL.Models.IClientDeviceUser
{
    // Thread used to periodically get changes from server
    public volatile GetChangesThread GetChangesThread;

    // Thread used to periodically submit changes to server
    public volatile SubmitChangesThread SubmitChangesThread;

    // Used by this and DBInfo to minimise spawning the same object. Keep this private and expose values from DBInfo
    DBInfo _dbInfo = null;

    // Are we initialized with farms and users
    bool _initialized = false;

    // userdata object in user db
    UserData _userData;

    // User cropyear permissions
    string _adminCropPermissions = "";

    // Have to cache the values from user data because it may not always be available - i.e. If we are a non-logged on user we don't have permissions
    public bool IsBeldavioEmployee { get; private set; }    // Is an query emplyee or admin
    /// <summary>
    /// Set from UserData when dbinfo is first built. The public setter lets callers change it, but
    /// Save and Load never store or read it.
    /// </summary>
    public bool IsAdministrator { get; set; } = false;   

    /// <summary>
    /// Created on the first CRDataContext() call and reused afterwards. It is built from the DBInfo
    /// objects that exist at that moment.
    /// </summary>
    CRDataContext _dataContext;
    
    /// <summary>
	/// A debugging id for instance ids
	/// </summary>
	Guid DebuggingInstanceID = Guid.NewGuid();

    // The user connection to the SR server
    CropRecordsPCL.ServerConnection.MELLAREXServerConnection _serverConnection;

    /// <summary>
    /// Filled by the UserSettingsWrapper getter on its first read, or set directly through its
    /// setter.
    /// </summary>
    CropRecordsPCL.Sync.UserSettings.UserSettingsWrapper _userSettingsWrapper;

    /// <summary>
    /// Only stores the login database info and settings, so ClientDeviceUserID stays Guid.Empty. A
    /// later Save then generates a new id and inserts a row.
    /// </summary>
    public ClientDeviceUser(DBInfo loginDBInfo, CropRecordsPCL.Models.IClientDeviceUserLoginSettings loginSettings)
    {
        LoginDBInfo = loginDBInfo;
        LoginSettings = loginSettings;
    }

    /// <summary>
    /// Loads the row at once. If no row matches, Load clears every field, so ClientDeviceUserID
    /// ends as Guid.Empty rather than the id passed in.
    /// </summary>
    public ClientDeviceUser(DBInfo loginDBInfo, Guid ClientDeviceUserID, CropRecordsPCL.Models.IClientDeviceUserLoginSettings loginSettings)
    {
        LoginDBInfo = loginDBInfo;
        LoginSettings = loginSettings;
        Load(ClientDeviceUserID);
    }
	
    #region Properties



    #region ClientDeviceUserID

    /// <summary>
    /// This is the samee as the linked ClientDeviceId
    /// </summary>
    public Guid ClientDeviceUserID { get; set; } = System.Guid.Empty;

    #endregion


    #region UserID

    // The human user id
    Guid _userId = System.Guid.Empty;

    /// <summary>
    /// Description the human user
    /// </summary>
    public Guid UserID
    {
        get { return _userId; }
        set
        {
            // While _dbInfo is still null only the field is written. The dbinfo getter copies
            // _userId when it builds the info, so the value still reaches DBInfo either way.
            _userId = value;

            // We have to ensure we have acorrect userid in DBInfo
            if (_dbInfo != null)
            {
                _dbInfo.UserID = _userId;
            }
        }
    }

    #endregion


    #region UserName

    string _userName = string.Empty;
    /// <summary>
    /// Username of the human user
    /// </summary>
    public string UserName
    {
        get { return _userName; }
        set
        {
            // Values longer than 255 characters are cut. Load and Clear write _userName directly,
            // so a name read from the database is not truncated.
            _userName = ValidateAndTruncateUserName(value);
        }
    }
    
    #endregion


    #region UserDescription

    /// <summary>
    /// Description the human user
    /// </summary>
    public string UserDescription { get; set; } = string.Empty;

    #endregion


    #region ServerName

    string _serverName = string.Empty;
    /// <summary>
    /// The getter may return a different value from the one stored. Save and the server connection
    /// both read the getter, so they see the mapped value.
    /// </summary>
    public string ServerName
    {
        get 
        {
            // The user wants us to use localhost (They are wanting to talk to local in-progress work)
            if (_serverName.Contains("localhost")) return _serverName;

            // When we're debugging, use localhost
            if (LocalDebugController.DebuggingLocally() == true)
            {
                // Checked case-insensitively. For example, while debugging, a stored name
                // containing "TEST" maps to port 44318, and any other name not containing
                // "localhost" maps to 44319.
                if (_serverName.Contains("test", StringComparison.OrdinalIgnoreCase))
                    return "https://localhost:44318";
                else
                    return "https://localhost:44319";
            }
                
                
            return _serverName; 
        }
        set { _serverName = value; }
    }

    #endregion


    #region SyncAllFarms

    /// <summary>
    /// True if we are syncing all farms that we are subscribed to, false if we are subscribed to individual farms
    /// </summary>
    public bool SyncAllFarms { get; set; } = false;

    #endregion


    #region            SyncType

    /// <summary>
    /// Defaults to "All", and Clear resets it to the same value. The setter turns null into an
    /// empty string.
    /// </summary>
    string _syncType = "All";
    /// <summary>
    /// When individual farms are syncing - this is the type - All, Just Location, Fields etc...
    /// </summary>
    public string SyncType
    {
        get { return _syncType; }
        set { _syncType = value ?? string.Empty; }
    }

    #endregion


    #region UserTimeZone

    string _userTimeZone = string.Empty;
    /// <summary>
    /// Time Zone the user is in
    /// </summary>
    public string UserTimeZone
    {
        get => _userTimeZone;
        // Null becomes an empty string, so the value Save writes is not null when it was set
        // through this property.
        set => _userTimeZone = value ?? "";
        
    }
    #endregion





    #region Admin stuff


    #region AdminCropPermissions
    /// <summary>
    /// Backed by _adminCropPermissions, which the dbinfo getter overwrites from UserData when it
    /// first builds the info. The setter stores null as "".
    /// </summary>
    public string AdminCropPermissions
    {
        get { return _adminCropPermissions; }
        set { _adminCropPermissions = value ?? ""; }
    }

    /// <summary>
    /// Splits on commas without trimming or dropping empty items. "a,b" gives ["a","b"], and ""
    /// gives a single empty entry [""]. If the field is null, Split throws and the catch returns an
    /// empty list.
    /// </summary>
    public List<string> AdminCropPermissionsList
    {
        get
        {
            try
            {
                return (_adminCropPermissions.Split(',')).ToList<string>();
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }
    }
    #endregion


    #region AdminWeedPermissions
    /// <summary>
    /// Has no default, so it stays null until set or copied from UserData by the dbinfo getter.
    /// </summary>
    public string AdminWeedPermissions { get; set; }
    /// <summary>
    /// Uses the same comma split as AdminCropPermissionsList. While AdminWeedPermissions is null,
    /// Split throws and an empty list comes back.
    /// </summary>
    public List<string> AdminWeedPermissionsList
    {
        get
        {
            try
            {
                return (AdminWeedPermissions.Split(',')).ToList<string>();
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }

    }
    #endregion


    #region AdminHerbicidePermissions
    /// <summary>
    /// Like the weed permissions, it is null until assigned or copied from UserData in the dbinfo
    /// getter.
    /// </summary>
    public string AdminHerbicidePermissions { get; set; }
    /// <summary>
    /// Same split-and-catch rule as the other permission lists: a null string yields an empty list.
    /// </summary>
    public List<string> AdminHerbicidePermissionsList
    {
        get
        {
            try
            {
                return (AdminHerbicidePermissions.Split(',')).ToList<string>();
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }

    }
    #endregion


	#region          HasSomeEditDropDownsPermission

	
	/// <summary>
	/// Reads the three permission values directly. Their values come from UserData only after
	/// dbinfo has been built once.
	/// </summary>
	public bool HasSomeEditDropDownsPermission
	{
		get
		{
			return _adminCropPermissions != "" || AdminWeedPermissions != "" || AdminHerbicidePermissions != "";
        }
	}
	#endregion


	#endregion


	#region            FarmsToSync

	/// <summary>
	/// Stored as JSON of a FarmsToSyncData wrapper in _farmsToSync, which goes as-is into the
	/// farmstosync column. Each get deserializes a fresh list, so editing the returned list changes
	/// nothing; assign a whole list to change it.
	/// </summary>
	public List<Guid> FarmsToSync
    {
        get
        {
            // Empty text means no farms. Text that fails to deserialize also gives an empty list
            // through the catch below.
            if (_farmsToSync == "")
            {
                return new List<Guid>();
            }
            
            try
            {                
                FarmsToSyncData c = JsonConvert.DeserializeObject<FarmsToSyncData>(_farmsToSync);
                return c.FarmIDs;
            }
            catch
            {
                return new List<Guid>();
            }
        }

        set 
        {
            FarmsToSyncData c = new FarmsToSyncData();
            c.FarmIDs = value;
            _farmsToSync = JsonConvert.SerializeObject(c);
        }

    }
    string _farmsToSync = string.Empty;

    #endregion


    #region AccessToken

    /// <summary>
    /// Access token to use the server
    /// </summary>
    string _accessToken = string.Empty;
    public string AccessToken
    {
        get { return _accessToken; }
        set
        {
            // An empty value stays empty instead of being encrypted. Any other value goes through
            // CDUEncryptionHelper.Encrypt before it is stored in the field.
            _accessToken = value == "" ? "" : CDUEncryptionHelper.Encrypt(value);
        }
    }
    #endregion


    #region LoginSettings

    /// <summary>
    /// Nullable. GetSRServerConnection reads its JalmeDor login launcher and factory when it builds
    /// the connection.
    /// </summary>
    public CropRecordsPCL.Models.IClientDeviceUserLoginSettings? LoginSettings { get; set; }

    #endregion


    public bool AutomaticFileDownload { get; set; }

    public bool DefaultNewJobsToComplete { get; set; }

    #region AccessTokenExpiry

    /// <summary>
    /// Stored in accesstokenexpiry as a long, and Clear resets it to 0.
    /// </summary>
    public long AccessTokenExpiry { get; set; }

    #endregion


    #region SwatMapGenerationEnabled

    /// <summary>
    /// Set only by the dbinfo getter from UserData, so it reads false until dbinfo has been built.
    /// The same holds for the two flags below.
    /// </summary>
    public bool SwatMapGenerationEnabled { get; private set; } = false;

    #endregion


    #region QualeVex

    public bool QualeVexEnabled { get; private set; } = false;

    #endregion

    #region SwatMapBuilderEnabled

    public bool SwatMapBuilderEnabled { get; private set; } = false;

    #endregion


    public Guid ContactID { get; set; } = System.Guid.Empty;

    /// <summary>
    /// Each read builds a new Contact from dbinfo and ContactID. Reading it can therefore create
    /// the user folder and database files as a side effect of building dbinfo.
    /// </summary>
    public Contact Contact
    {
        get
        {
            return new Contact(this.dbinfo, this.ContactID);
        }
    }

    /// <summary>
    /// Becomes true after a row is loaded, updated or inserted, and false after Clear or a failed
    /// Load.
    /// </summary>
    public bool ExistsInDatabase { get; set; }

    #region Settings

    #region LoginDBInfo

    /// <summary>
    /// Login database holding the clientdeviceusers and tabledatarequests tables. Every SQL method
    /// here opens its connection string, and dbinfo reads its DBUserDirectory and CREventSource, so
    /// it must be set before any of them run.
    /// </summary>
    public DBInfo LoginDBInfo { get; set; }

    #endregion


    #region dbinfo

    /// <summary>
    /// This will always be loaded with the database info for the user db associated with this LoginClientDeviceUser
    /// </summary>
    public DBInfo dbinfo
    {
        get
        {
            // Built once and cached. Changing ClientDeviceUserID afterwards does not rebuild it,
            // and Clear does not reset it.
            if (_dbInfo != null) return _dbInfo;


            // If there is no userclientdeviceid - it can't exist
            if (ClientDeviceUserID == Guid.Empty) return _dbInfo;


            // Check that the directory exists where we expect it based on our paths
            string dbdir = Path.Combine(LoginDBInfo.DBUserDirectory, "UserDB" + ClientDeviceUserID.ToString());
            // For id X, the folder is DBUserDirectory/UserDBX, holding UserDB.s3db and
            // FileSyncDB.s3db. The first read of dbinfo for a new id therefore sets up storage on
            // disk.
            if (!Directory.Exists(dbdir)) Directory.CreateDirectory(dbdir);

            // Check that the specific user databases exists
            string userdb = System.IO.Path.Combine(dbdir, "UserDB.s3db");
            string filesyncdb = System.IO.Path.Combine(dbdir, "FileSyncDB.s3db");

            // Create the SQLite connection string from the file name
            string userConnectionString = SQLiteHelper.CreateSQLiteConnectionString(userdb);

            _dbInfo = new DBInfo(userConnectionString, LoginDBInfo.CREventSource);
            _dbInfo.DBUserDirectory = dbdir;
            _dbInfo.UserDBPath = userdb;

            // The UserDB object made here is discarded; only the file it leaves behind matters. An
            // existing file is not touched.
            if (File.Exists(userdb) == false)
            {
                // This will create and initialise our SQLite db for this user
                UserDB CreateDB = new UserDB(userdb, LoginDBInfo.CREventSource);
            }

            _dbInfo.FileSyncDBPath = filesyncdb;
            if (File.Exists(filesyncdb) == false)
            {
                // Same pattern for the file sync database: it is created only when the file is
                // missing, and the object is not kept.
                FileSyncDB CreateDB = new FileSyncDB(filesyncdb, LoginDBInfo.CREventSource);
            }

            // Add the logged on user's id
            _dbInfo.ClientDeviceID = _clientDeviceId;
            _dbInfo.UserID = _userId;

            // UserData is read from the new user database for _userId. The values below are copied
            // once, so later changes in the user database are not seen through this cached info.
            _userData = new UserData(_dbInfo, _userId);

            IsAdministrator = _userData.Administrator;
            _adminCropPermissions = _userData.AdminCropPermissions;
            AdminWeedPermissions = _userData.AdminWeedPermissions;
            AdminHerbicidePermissions = _userData.AdminHerbicidePermissions;
            SwatMapGenerationEnabled = _userData.SwatMapsGenerationEnabled;
            QualeVexEnabled = _userData.QualeVexEnabled;
            SwatMapBuilderEnabled = _userData.SwatMapBuilderEnabled;
            // Any non-blank value in the employee field counts as true.
            IsBeldavioEmployee = string.IsNullOrWhiteSpace(_userData.BeldavioEmployee) ? false : true;

            return _dbInfo;
        }
    }

    #endregion


    #region userdb

    /// <summary>
    /// Every read builds a new UserDB object and sets the client device id on its dbinfo. It
    /// returns null when the user database file is missing.
    /// </summary>
    public UserDB UserDB
    {
        get
        {
            if (File.Exists(dbinfo.UserDBPath) == false) return null;

            UserDB userdb = new UserDB(dbinfo.UserDBPath, LoginDBInfo.CREventSource);
            userdb.dbinfo.ClientDeviceID = _clientDeviceId;
            
            return userdb;
        }
    }

    #endregion


    #region filesyncdb

    public FileSyncDB FileSyncDB
    {
        get
        {
            // Returns null before an id is set, because dbinfo itself is null while
            // ClientDeviceUserID is Guid.Empty. Each read builds a new FileSyncDB object.
            if (dbinfo == null) return null;
            if (File.Exists(dbinfo.FileSyncDBPath) == false) return null;

            FileSyncDB filesyncdb = new FileSyncDB(dbinfo.FileSyncDBPath, LoginDBInfo.CREventSource);
            filesyncdb.dbinfo.ClientDeviceID = _clientDeviceId;

            return filesyncdb;
        }
    }

    /// <summary>
    /// Builds the context on the first call only. When FileSyncDB is null, null file-sync info is
    /// passed in its place.
    /// </summary>
    public CRDataContext CRDataContext()
    {
        if (this._dataContext == null)
        {
            ILogger<CRDataContext> logger =  CropRecordsPCL.NLogILoggerFactory.GetILogger<CRDataContext>();
            this._dataContext = new CRDataContext(logger, this.FileSyncDB?.dbinfo, this.LoginDBInfo, this.dbinfo);
        }

        return this._dataContext;
    }
    #endregion

    #region ClientDeviceID

    Guid _clientDeviceId = Guid.Empty;

    public Guid ClientDeviceID
    {
        get { return _clientDeviceId; }
        set
        {
            // As with UserID, while _dbInfo is null only the field changes, and the dbinfo getter
            // copies it later.
            _clientDeviceId = value;

            // We have to ensure we have acorrect userid in DBInfo
            if (_dbInfo != null)
            {
                _dbInfo.ClientDeviceID = _clientDeviceId;
            }
        }
    }

    #endregion


    public string VRLicense { get; set; } = "";

    public string VRSignature { get; set; } = "";

    /// <summary>
    /// Defaults to the current local year, and Clear resets it the same way.
    /// </summary>
    public int DefaultCropYear { get; set; } = (DateTime.Now.Year);

    /// <summary>
    /// These three relative paths are not read or written by Save, Load or Clear.
    /// </summary>
    public string RelativeFileStorageFolder { get; set; } = "";
    public string RelativeUserDBPath { get; set; } = "";
    public string RelativeFileSyncDBPath { get; set; } = "";

    /// <summary>
    /// True when client device under this login has been set up
    /// </summary>
    public bool Initialized
    {
        get => _initialized;
        // Setting false only updates the field. Setting true with a GetChangesThread present also
        // writes initialized=1 and notifies the thread. Without the thread, only the field changes
        // and the database waits for Save.
        set
        {
            _initialized = value;
            if (!_initialized) return;
            if (this.GetChangesThread == null) return;
            // We can't get changes unless this client device is initialize. So if it has already been set to initialized
            // we must increment our db objects revision so everything syncs again.
            this.SetInitialized();
            this.GetChangesThread.SetClientDeviceInitialized();
        }
    }
    /// <summary>
    /// Saved and loaded with the row through the databasename column.
    /// </summary>
    string _databaseName = string.Empty;

    /// <summary>
    /// Name of logged in db this device is for.
    /// </summary>
    public string DatabaseName
    {
        get { return _databaseName; }
        set { _databaseName = value; }
    }

    /// <summary>
    /// Kept as text. It starts as "0", while Clear sets it to an empty string.
    /// </summary>
    string _queueSeq = "0";

    /// <summary>
    /// The sequence the client is up to (If there are no pending changes this will be the same as the CloudDevices queue seq)
    /// </summary>
    public string QueueSeq
    {
        get { return _queueSeq; }
        set { _queueSeq = value; }
    }

    /// <summary>
    /// Updates the field, then writes only the queueseq column for this row, leaving the other
    /// fields for Save. It returns true whenever no exception is thrown, even if no row matched.
    /// </summary>
    public bool SetQueueSeq(string queueSeq)
    {
        _queueSeq = queueSeq;

        string sql = "UPDATE clientdeviceusers SET queueseq=@queueseq WHERE clientdeviceuserid=@clientdeviceuserid";

        lock (typeof(DatabaseLocker))
        {
            using (SQLiteConnection conn = new SQLiteConnection(this.LoginDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@queueseq", _queueSeq);
                    cmd.Parameters.AddWithValue("@clientdeviceuserid", this.ClientDeviceUserID);

                    cmd.ExecuteNonQuery();
                }

                conn.Close();
            }
        }

        return true;
    }

    /// <summary>
    /// Writes to tabledatarequests rows matched by client device id and object type, not by
    /// ClientDeviceUserID. It also overwrites the in-memory _queueSeq that Save later writes to
    /// clientdeviceusers.
    /// </summary>
    public bool SetSingleTableQueueSeq(string QueueSeq, string objecttype)
    {
        _queueSeq = QueueSeq;
        string sql = "UPDATE tabledatarequests SET queueseq=@queueseq WHERE clientdeviceid=@clientdeviceid and objecttype=@objecttype";

        lock (typeof(DatabaseLocker))
        {
            using (SQLiteConnection conn = new SQLiteConnection(this.LoginDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@queueseq", this._queueSeq);
                    cmd.Parameters.AddWithValue("@clientdeviceid", this._clientDeviceId);
                    cmd.Parameters.AddWithValue("@objecttype", objecttype);
                    cmd.ExecuteNonQuery();

                }

                conn.Close();
            }
        }

        return true;

    }

    /// <summary>
    /// Updates every clientdeviceusers row that has this client device id. The properties are
    /// assigned only after the write returns without an exception.
    /// </summary>
    public void SetLicense(string license, string signature)
    {
        _queueSeq = QueueSeq;

        string sql = "UPDATE clientdeviceusers SET vrlicense=@vrlicense, vrsignature=@vrsignature WHERE clientdeviceid=@clientdeviceid";

        lock (typeof(DatabaseLocker))
        {
            using (SQLiteConnection conn = new SQLiteConnection(this.LoginDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@vrlicense", license);
                    cmd.Parameters.AddWithValue("@vrsignature", signature);
                    cmd.Parameters.AddWithValue("@clientdeviceid", this._clientDeviceId);
                    cmd.ExecuteNonQuery();
                }

                conn.Close();
            }
        }

        VRLicense = license;
        VRSignature = signature;
    }

    /// <summary>
    /// True only when both strings are non-empty, the signature verifies against the embedded
    /// public key, and the license parses into a LicenseXML. Its ExpiryTicks, read as UTC, must
    /// also be later than now. An expiry one day ahead gives true; an expiry equal to now gives
    /// false, because the compare is strict.
    /// </summary>
    public bool VREnabled()
    {
        bool VREnabled = false;

        if (this.VRSignature != "" && VRLicense != "")
        {
            // At least we have a license and a signature
            if (CropRecordsClientDB.Helper.Encryption.CRClientLicensingManager.VerifyData("<RSAKeyValue><Modulus>njb7bU0SXGBDhcH30XxVBTdFDCBAEwuLtbT4Hjr11nh9CTrc8+chQDeYpHV1lbgmFD/DKzh6FRWcQC5uZOjM1Ke7lLKu8g3OHlKpFm/cPaOzvi3HLf/r6pVIzgVsY2IN0pbK8bW1KxT3vjXmFdGHO19fmlSmTYqbVvgV5WUcIlZ5RXlzZ1yxTDcrFI4ZYnHi7aBW5eSQaWVro0WLwsojrxiLG9XgYb0SADOjmHz02aR9z9oCCUEbvpku7QVs8mMFCoYcBajpQ7dFXSAX7XAhDMwMASXhu7yGr/XnthNZQWQiV4nAQmyheSi1d3VAM0mRCluIOXCV8NbQDeR8zwA/3Q==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>", this.VRSignature, VRLicense))
            {
                // The signature is valid for the license

                try
                {
                    // The license text is parsed as JSON into LicenseXML. A parse error falls into
                    // the empty catch and leaves the result false.
                    LicenseXML json = JsonConvert.DeserializeObject<LicenseXML>(VRLicense);

                    // Ticks outside the DateTime range throw, and the catch turns that into false.
                    DateTime ExpiryDate = new DateTime(json.ExpiryTicks, DateTimeKind.Utc);

                    DateTime utcNow = DateTime.UtcNow;

                    if (ExpiryDate > utcNow) VREnabled = true;      // License is still in the future
                }
                catch (Exception)
                {
                }
            }

        }

        return VREnabled;

    }

	/// <summary>
	/// Saved and loaded with the row through the companynamecached column.
	/// </summary>
	public string CompanyNameCached
	{
		get { return _companyNameCached; }
		set { _companyNameCached = value; }
	}
	string _companyNameCached = string.Empty;


	/// <summary>
	/// Reads the stored value into _queueSeq. When no row matches, the in-memory value is returned
	/// unchanged.
	/// </summary>
	public string GetQueueSeq()
    {
        string sql = "SELECT queueseq FROM clientdeviceusers WHERE clientdeviceuserid=@clientdeviceuserid";

        lock (typeof(DatabaseLocker))
        {
            using (SQLiteConnection conn = new SQLiteConnection(this.LoginDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@clientdeviceuserid", this.ClientDeviceUserID);

                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd))
                    {
                        DataTable QueueSeqTable = new DataTable();
                        da.Fill(QueueSeqTable);

                        if (QueueSeqTable != null && QueueSeqTable.Rows.Count > 0)
                        {
                            DataRow dr = QueueSeqTable.Rows[0];

                            _queueSeq = dr["queueseq"].ToString();
                        }
                    }
                }

                conn.Close();
            }
        }

        return _queueSeq;
    }

    /// <summary>
    /// Sets only the column, not _initialized; the Initialized setter changes the field before it
    /// calls this. It returns true whenever no exception is thrown.
    /// </summary>
    public bool SetInitialized()
    {
        string sql = "UPDATE clientdeviceusers SET initialized=1 WHERE clientdeviceuserid=@clientdeviceuserid";

        lock (typeof(DatabaseLocker))
        {
            using (SQLiteConnection conn = new SQLiteConnection(this.LoginDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@clientdeviceuserid", this.ClientDeviceUserID);
                    cmd.ExecuteNonQuery();

                }
            }
        }

        return true;
    }

    #endregion


    #endregion




    /// <summary>
    /// Ensures an id, checks for an existing row under the lock, then calls UpdateSaved or
    /// InsertNew. Those two methods take the lock again themselves.
    /// </summary>
    public void Save()
    {

        // If we don't have a primary key - make one
        if (ClientDeviceUserID == System.Guid.Empty)
        {
            // A freshly made id finds no row in the check below, so InsertNew runs.
            ClientDeviceUserID = System.Guid.NewGuid();
        }

        // Assume we are going to insert some new data
        bool insertNew = false;

        string sql = "SELECT clientdeviceuserid FROM clientdeviceusers WHERE clientdeviceuserid=@clientdeviceuserid";

        // Save whilst holding the lock
        lock (typeof(DatabaseLocker))
        {
            using (SQLiteConnection conn = new SQLiteConnection(this.LoginDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@clientdeviceuserid", this.ClientDeviceUserID);

                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd))
                    {
                        DataTable c = new DataTable();
                        da.Fill(c);

                        // A matching row means the record is already stored, and the flag then
                        // routes to UpdateSaved. No row routes to InsertNew.
                        if (c.Rows.Count > 0) insertNew = true;
                    }

                    conn.Close();
                }

            }
        }

        // Now we can call insert or update (Because we are not keeping the lock then we must release the database lock around this call
        if (insertNew)
            UpdateSaved();
        else
            InsertNew();


    }



    /// <summary>
    /// Writes every stored field for this id from the backing fields, plus ServerName through its
    /// getter, then raises an Update event.
    /// </summary>
    void UpdateSaved()
    {
        // Update existing data
        string cmd_text = "update clientdeviceusers SET userid=@userid,username=@username,userdescription=@userdescription,usertimezone=@usertimezone,clientdeviceid=@clientdeviceid,initialized=@initialized,databasename=@databasename,servername=@servername,queueseq=@queueseq,syncallfarms=@syncallfarms,synctype=@synctype,farmstosync=@farmstosync,vrlicense=@vrlicense,vrsignature=@vrsignature,defaultcropyear=@defaultcropyear,accesstoken=@accesstoken,accesstokenexpiry=@accesstokenexpiry,contactid=@contactid,companynamecached=@companynamecached  WHERE clientdeviceuserid=@clientdeviceuserid";

        // Save whilst holding the lock
        lock (typeof(DatabaseLocker))
        {
            using (SQLiteConnection conn = new SQLiteConnection(this.LoginDBInfo.ConnectionString))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(cmd_text, conn))
                {
                    cmd.Parameters.AddWithValue("@userid", this._userId);
                    cmd.Parameters.AddWithValue("@username", this._userName);
                    cmd.Parameters.AddWithValue("@userdescription", this.UserDescription);
                    cmd.Parameters.AddWithValue("@usertimezone", this._userTimeZone);
                    cmd.Parameters.AddWithValue("@clientdeviceid", this._clientDeviceId);
                    // SQLite has no boolean type, so flags are written as 1 or 0, and Load reads
                    // them back as long values.
                    long l_initialized = (this._initialized == true ? 1 : 0);
                    cmd.Parameters.AddWithValue("@initialized", l_initialized);
                    cmd.Parameters.AddWithValue("@clientdeviceuserid", this.ClientDeviceUserID);
                    cmd.Parameters.AddWithValue("@databasename", this._databaseName);
                    // Uses the getter, not _serverName, so while debugging locally the mapped
                    // localhost address is what gets stored.
                    cmd.Parameters.AddWithValue("@servername", this.ServerName);
                    cmd.Parameters.AddWithValue("@queueseq", this._queueSeq);
                    long l_SyncAllFarms = (this.SyncAllFarms == true ? 1 : 0);
                    cmd.Parameters.AddWithValue("@syncallfarms", l_SyncAllFarms);
                    cmd.Parameters.AddWithValue("@synctype", this._syncType);
                    cmd.Parameters.AddWithValue("@farmstosync", this._farmsToSync);
                    cmd.Parameters.AddWithValue("@vrlicense", this.VRLicense);
                    cmd.Parameters.AddWithValue("@vrsignature", this.VRSignature);
                    cmd.Parameters.AddWithValue("@defaultcropyear", this.DefaultCropYear);
                    cmd.Parameters.AddWithValue("@accesstoken", this._accessToken);
                    cmd.Parameters.AddWithValue("@accesstokenexpiry", this.AccessTokenExpiry);
                    cmd.Parameters.AddWithValue("@contactid", this.ContactID);
					cmd.Parameters.AddWithValue("@companynamecached", this._companyNameCached);

					cmd.ExecuteNonQuery();
                }

                conn.Close();

            }

        }

        // Raised after the lock is released, and skipped when the login DBInfo has no event
        // source.
        if (LoginDBInfo.CREventSource != null)
        {
            LoginDBInfo.CREventSource.ClientDeviceUser_Changed(ClientDeviceUserID, CREventTypeVerb.Update);
        }

        ExistsInDatabase = true;
    }

    /// <summary>
    /// Writes the same values as UpdateSaved plus the id column, then raises a Create event. When
    /// adding a field, keep both statements, Load and Clear in step.
    /// </summary>
    void InsertNew()
    {
        // Insert a new record
        string cmd_text = "insert into clientdeviceusers(" +
                "clientdeviceuserid," +
                "userid," +
                "username," +
                "userdescription," +
                "usertimezone," +
                "clientdeviceid," +
                "initialized," +
                "databasename," +
                "servername," +
                "queueseq," +
                "syncallfarms," +
                "synctype," +
                "farmstosync," +
                "vrlicense," +
                "vrsignature," +
                "defaultcropyear," +
                "accesstoken," +
                "accesstokenexpiry," +
                "contactid," +
				"companynamecached" +
				") VALUES(" +
                "@clientdeviceuserid," +
                "@userid," +
                "@username," +
                "@userdescription," +
                "@usertimezone," +
                "@clientdeviceid," +
                "@initialized," +
                "@databasename," +
                "@servername," +
                "@queueseq," +
                "@syncallfarms," +
                "@synctype," +
                "@farmstosync," +
                "@vrlicense," +
                "@vrsignature," +
                "@defaultcropyear," +
                "@accesstoken," +
                "@accesstokenexpiry," +
                "@contactid," +
				"@companynamecached" +
				")";

        // Save whilst holding the lock
        lock (typeof(DatabaseLocker))
        {
            using (SQLiteConnection conn = new SQLiteConnection(this.LoginDBInfo.ConnectionString))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(cmd_text, conn))
                {
                    cmd.Parameters.AddWithValue("@userid", this._userId);
                    cmd.Parameters.AddWithValue("@username", this._userName);
                    cmd.Parameters.AddWithValue("@userdescription", this.UserDescription);
                    cmd.Parameters.AddWithValue("@usertimezone", this._userTimeZone);
                    cmd.Parameters.AddWithValue("@clientdeviceid", this._clientDeviceId);
                    long l_initialized = (this._initialized == true ? 1 : 0);
                    cmd.Parameters.AddWithValue("@initialized", l_initialized);
                    cmd.Parameters.AddWithValue("@clientdeviceuserid", this.ClientDeviceUserID);
                    cmd.Parameters.AddWithValue("@databasename", this._databaseName);
                    cmd.Parameters.AddWithValue("@servername", this.ServerName);
                    cmd.Parameters.AddWithValue("@queueseq", this._queueSeq);
                    long l_SyncAllFarms = (this.SyncAllFarms == true ? 1 : 0);
                    cmd.Parameters.AddWithValue("@syncallfarms", l_SyncAllFarms);
                    cmd.Parameters.AddWithValue("@synctype", this._syncType);
                    cmd.Parameters.AddWithValue("@farmstosync", this._farmsToSync);
                    cmd.Parameters.AddWithValue("@vrlicense", this.VRLicense);
                    cmd.Parameters.AddWithValue("@vrsignature", this.VRSignature);
                    cmd.Parameters.AddWithValue("@defaultcropyear", this.DefaultCropYear);
                    cmd.Parameters.AddWithValue("@accesstoken", this._accessToken);
                    cmd.Parameters.AddWithValue("@accesstokenexpiry", this.AccessTokenExpiry);
                    cmd.Parameters.AddWithValue("@contactid", this.ContactID);
					cmd.Parameters.AddWithValue("@companynamecached", this._companyNameCached);


					cmd.ExecuteNonQuery();
                }

                conn.Close();

            }

        }

        if (LoginDBInfo.CREventSource != null)
        {
            LoginDBInfo.CREventSource.ClientDeviceUser_Changed(ClientDeviceUserID, CREventTypeVerb.Create);
        }

        ExistsInDatabase = true;
    }

    /// <summary>
    /// Runs two separate locked statements: first the tabledatarequests rows for the client device
    /// id, then this clientdeviceusers row. The per-user database folder on disk is not removed
    /// here.
    /// </summary>
    public void Delete()
    {
        // All datatables reference our clientdeviceid, so delete all records that refer to clientdevice
        string sql = "DELETE FROM tabledatarequests WHERE clientdeviceid=@clientdeviceid";

        lock (typeof(DatabaseLocker))
        {

            using (SQLiteConnection conn = new SQLiteConnection(this.LoginDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@clientdeviceid", this._clientDeviceId);
                    cmd.ExecuteNonQuery();

                }
            }
        }

        // The id is kept before Clear wipes ClientDeviceUserID, so the Destroy event still carries
        // it.
        Guid d_cdui = this.ClientDeviceUserID;

        // Remove it from Clientdevice UserID table
        sql = "DELETE FROM clientdeviceusers WHERE clientdeviceuserid=@clientdeviceuserid";

        lock (typeof(DatabaseLocker))
        {

            using (SQLiteConnection conn = new SQLiteConnection(this.LoginDBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@clientdeviceuserid", this.ClientDeviceUserID);
                    cmd.ExecuteNonQuery();

                    // Clear runs inside the lock right after the delete. It does not reset
                    // _dbInfo, _dataContext, _serverConnection or the cached permissions.
                    this.Clear();
                }

            }
        }

        if (LoginDBInfo.CREventSource != null)
        {
            LoginDBInfo.CREventSource.ClientDeviceUser_Changed(d_cdui, CREventTypeVerb.Destroy);
        }

    }

    /// <summary>
    /// Reloads using the current id. If the id is Guid.Empty or the row is gone, the fields are
    /// cleared and the method returns false.
    /// </summary>
    public bool Reload()
    {
        return this.Load(this.ClientDeviceUserID);
    }

    /// <summary>
    /// Sets ClientDeviceUserID first, then fills mostly the backing fields straight from the row,
    /// bypassing the setters' side effects. _dbInfo is not refreshed.
    /// </summary>
    public bool Load(Guid ClientDeviceUserIDToLoad)
    {
        ClientDeviceUserID = ClientDeviceUserIDToLoad;
        ExistsInDatabase = false;

        bool success = false;

        // We can only load if we have a client device user id
        if (ClientDeviceUserIDToLoad != System.Guid.Empty)
        {
            string sql = "SELECT * FROM clientdeviceusers WHERE clientdeviceuserid=@clientdeviceuserid";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(this.LoginDBInfo.ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@clientdeviceuserid", ClientDeviceUserIDToLoad);

                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                this.ExistsInDatabase = true;
                                DataRow theRow = dt.Rows[0];

                                this._userId = (Guid)theRow["userid"];
                                this._userName = theRow["username"].ToString();
                                this.UserDescription = theRow["userdescription"].ToString();
                                this._userId = (Guid)theRow["userid"];
                                this._userTimeZone = theRow["usertimezone"].ToString();
                                this._clientDeviceId = (Guid)theRow["clientdeviceid"];
                                // The casts expect integer columns to come back as boxed long
                                // values, which is how SQLite returns INTEGER. A value of any
                                // other type would throw InvalidCastException.
                                long l_initialized = (long)theRow["initialized"];
                                if (l_initialized == 0) this._initialized = false; else this._initialized = true;
                                this._databaseName = theRow["databasename"].ToString();
                                this.ServerName = theRow["servername"].ToString();
                                this._farmsToSync = theRow["farmstosync"].ToString();
                                this._queueSeq = theRow["queueseq"].ToString();
                                long l_SyncAllFarms = (long)theRow["syncallfarms"];
                                if (l_SyncAllFarms == 0) this.SyncAllFarms = false; else this.SyncAllFarms = true;
                                this._syncType = theRow["synctype"].ToString();
                                this.VRLicense = theRow["vrlicense"].ToString();
                                this.VRSignature = theRow["vrsignature"].ToString();
                                long l_defaultcropyear = (long)theRow["defaultcropyear"];
                                // Convert.ToInt32 throws OverflowException for a stored year
                                // outside the int range.
                                this.DefaultCropYear = Convert.ToInt32(l_defaultcropyear);
                                success = true;
                                string encryptedToken = theRow["accesstoken"].ToString();
                                // The stored column is decrypted on load, and an empty column is
                                // kept empty.
                                this._accessToken = encryptedToken == "" ? "" : CDUEncryptionHelper.Decrypt(encryptedToken);
                                this.AccessTokenExpiry = (long)theRow["accesstokenexpiry"];
                                this.ContactID = (Guid)theRow["contactid"];
								this._companyNameCached = theRow["companynamecached"].ToString();

								this.ExistsInDatabase = true;
                            }
                        }
                    }

                    conn.Close();
                }

            }

        }

        // If we failed to load - clear all properties
        if (success == false)
        {
            // A missing row or an empty id clears every field, including the ClientDeviceUserID
            // set at the start.
            this.Clear();
        }

        return success;
    }

    /// <summary>
    /// Resets the stored fields to their defaults. The cached objects and the admin and feature
    /// flags keep their values.
    /// </summary>
    void Clear()
    {

        this.ClientDeviceUserID = Guid.Empty;
        this.UserDescription = "";
        this._userId = Guid.Empty;
        this._userName = "";
        this._userTimeZone = "";
        this.ExistsInDatabase = false;
        this._initialized = false;
        this._clientDeviceId = Guid.Empty;
        this._databaseName = "";
        this._queueSeq = "";
        this.ServerName = "";
        this.ExistsInDatabase = false;
        this.SyncAllFarms = false;
        this._syncType = "All";
        this._farmsToSync = "";
        this.VRLicense = "";
        this.VRSignature = "";
        this.DefaultCropYear = (DateTime.Now.Year);
        this._accessToken = "";
        this.AccessTokenExpiry = 0;
        this.ContactID = System.Guid.Empty;
		this._companyNameCached = "";

	}


	/// <summary>
	/// A 300-character name keeps only characters 0 through 254.
	/// </summary>
	private string ValidateAndTruncateUserName(string userName)
    {
        if (userName.Length > 255)
        {
            return userName.Substring(0, 255);
        }

        return userName;
    }

    /// <summary>
    /// Looks up contactid by _userId in the user database's contacts table instead of using the
    /// stored ContactID. It returns null when no row matches.
    /// </summary>
    public Contact Contact_OLDWAY()
    {
        Contact newContact = null;

        string sql = "SELECT contactid from contacts where userid=@userid";
        Guid contactid = Guid.Empty;

        lock (typeof(DatabaseLocker))
        {
            using (SQLiteConnection conn = new SQLiteConnection(this.dbinfo.ConnectionString))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@userid", this._userId);

                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                contactid = (Guid)dt.Rows[0]["contactid"];
                            }
                        }
                    }

                }

                conn.Close();

            }

        }

        if (contactid != System.Guid.Empty)
        {
            newContact = new Contact(this.dbinfo, contactid);
        }

        return newContact;
    }

    /// <summary>
    /// Returns the Contact property, so each call builds a new Contact.
    /// </summary>
    public IContact IContact()
    {
        return Contact;
    }

    /// <summary>
    /// Delegates to ClientDeviceUserManager.Farms, passing true as its last argument, and casts
    /// each result to IFarm.
    /// </summary>
    public List<IFarm> IFarms(bool onlySubscribedOrNewFarms, bool includeObsolete)
    {
        return ClientDeviceUserManager.Farms(this, onlySubscribedOrNewFarms, includeObsolete, true).Cast<IFarm>().ToList();
    }

    public async Task<List<ILorbeBex>> ILorbeBexes()
    {
        // ConfigureAwait(false) lets the continuation run without the caller's synchronization
        // context.
        return await ClientDeviceUserManager.LorbeBexes(this).ConfigureAwait(false);

    }

    public ICurrentUser? CurrentUser { get; set; } = null;


    /// <summary>
    /// Loaded on the first read through UserSettingsController from the user database, then cached.
    /// Assigning null makes the next read load it again.
    /// </summary>
    public UserSettingsWrapper UserSettingsWrapper
    {
        get
        {
            if (this._userSettingsWrapper != null) return this._userSettingsWrapper;

            UserSettingsController us = new UserSettingsController(this, new UserSettings_Desktop_Repository(this.dbinfo));
            this._userSettingsWrapper = us.LoadSettingWrapperForUser();
            return this._userSettingsWrapper;

        }

        set
        {
            _userSettingsWrapper = value;
        }
    }

    public string GetClientDeviceVersion()
    {
        return CommonFunctions.GetClientDeviceVersion();

    }

    /// <summary>
    /// Guards the lazy creation below so two threads cannot each build a connection.
    /// </summary>
    private object _serverConnectionLock = new object();
    /// <summary>
    /// Returns the cached connection after the first call, so later changes to ServerName or
    /// LoginSettings have no effect. The API URL comes from the ServerName getter, including its
    /// localhost mapping while debugging.
    /// </summary>
    public CropRecordsPCL.ServerConnection.MELLAREXServerConnection GetSRServerConnection()
    {
        lock (this._serverConnectionLock)
        {
            if (this._serverConnection != null) return this._serverConnection;

            string apiurl = CropRecordsPCL.Sync.CropRecordsServer.GetAPIURLFromBaseURL(this.ServerName);

            ILoginTokenProvider? ltp = null;
            JalmeDorLoginArgs args = new JalmeDorLoginArgs
            {
                ServerName = this.ServerName,
                JalmeDorLoginLauncher = this.LoginSettings.JalmeDorLoginLauncher
            };
            // ltp stays null when LoginSettings or its factory is null, and the connection is then
            // built without a token provider.
            ltp = LoginSettings?.JalmeDorLoginFactory?.CreateJalmeDorLogin(args, CropRecordsClientDB_Standard.SingletonSRTokenCacheHelper.Instance);

            CropRecordsClientDB.Files.CRIO crio = new CropRecordsClientDB.Files.CRIO();
            // The HTTP wrapper gets its logger from the shared service provider and a new CRIO
            // instance.
            CropRecordsPCL.Models.CRHttpWrapper cRHttpWrapper = new CropRecordsPCL.Models.CRHttpWrapper(CropRecordsPCL.NLogILoggerFactory.ServiceProvider().GetRequiredService<ILogger<CropRecordsPCL.Models.CRHttpWrapper>>(), crio); 
            // Passes this instance to the wrapper along with the client device version; the result
            // is stored as the cached connection.
            this._serverConnection = new CropRecordsPCL.ServerConnection.SRServerConnectionWrapper(CropRecordsPCL.NLogILoggerFactory.ServiceProvider(),this, cRHttpWrapper, apiurl, CropRecordsClientDB.CommonFunctions.GetClientDeviceVersion(), null, ltp);
            return this._serverConnection;

        }


        
    }
}
}
