/*
 * Keeps the process-wide set of file-sync clients, one per client device user, along with their
 * status objects. Saved users come from FileSyncConfigManager. Each one is started by loading its
 * device settings database and waiting until that database is up to date. A per-user dependency
 * injection provider then builds the status and client, which are registered before monitoring,
 * directory locking and auto-sync start in the background. One SemaphoreSlim serialises the public
 * lookup and start methods, and the private start path assumes its caller already holds it.
 */
using CropRecordsClientDB_Standard.DependencyInjection;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Services;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    public class FileSyncGlobal
    {
        /// <summary>
        /// Handed to each new client's Setup, so whatever value it holds at that moment is what
        /// that client receives.
        /// </summary>
        public FileSyncDirectoryMonitor FileSyncDirectoryMonitor;
        /// <summary>
        /// TryAdd keeps the first status stored for a ClientDeviceUserID; a later one for the same
        /// ID is not stored.
        /// </summary>
        void AddFileSyncStatus(FileSyncStatusStruct fileSyncStatus)
        {
            _fileSyncStatuses.TryAdd(fileSyncStatus.ClientDeviceUserID, fileSyncStatus);
        }
        /// <summary>
        /// Returns at most one entry: the portable form of this user's status, or an empty list
        /// when none is registered.
        /// </summary>
        public async Task<List<FileSyncStatusStructIPC>> GetStatuses(Guid clientDeviceUserID)
        {
            var retval = new List<FileSyncStatusStructIPC>();
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                _fileSyncStatuses.TryGetValue(clientDeviceUserID, out var t_fileSyncStatusStruct);
                if (t_fileSyncStatusStruct != null)
                {
                    retval.Add(await t_fileSyncStatusStruct.ToPortableStatus().ConfigureAwait(false));
                }
            }
            finally
            {
                _lock.Release();
            }
            return retval;
        }

        /// <summary>
        /// Looks for this user's client. If none exists, it runs one start pass over all saved
        /// users while still holding the lock, then looks again and returns null if that also finds
        /// nothing. It calls the private start method because waiting on the semaphore again would
        /// block forever.
        /// </summary>
        public async Task<CRFileSyncClient?> GetFileSyncClient(Guid clientDeviceUserId, bool inAppOnly, bool startedFromWindowsService,IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try {
                var t_loopcount = 0;
                while (true) {

                    // Only the first matching client is returned.
                    var retval = _fileSyncClients.Where(c => c.ClientDeviceUserID == clientDeviceUserId).ToList(); 
                    if (retval.Count > 0)
                    {
                        return retval[0];
                    }
                    if (t_loopcount != 0)
                    {
                        //only try twice
                        return null;
                    }
                    await StartSavedClientDeviceUsers2(inAppOnly, startedFromWindowsService,clientDeviceUserLoginSettings).ConfigureAwait(false);
                    t_loopcount = 1;
                }
            }
            finally
            {
                _lock.Release();
            }
        }
        public async Task<List<CRFileSyncClient>> GetAllFileSyncClients(bool inAppOnly, bool startedFromWindowsService)
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try {
                // This returns a copy taken under the lock, so callers do not see later additions.
                return _fileSyncClients.ToList();
            }
            finally
            {
                _lock.Release();
            }
        }
        /// <summary>
        /// Asks each client in turn, working over a snapshot of the list taken without the lock,
        /// and stops at the first one that returns topics. If none does, both result properties
        /// stay null.
        /// </summary>
        public async Task<GetFileSyncClientAndTopicForPathResult> GetFileSyncClientAndTopicForPath(FilePathApp path)
        {
            var getFileSyncClientAndTopicForPathResult = new GetFileSyncClientAndTopicForPathResult();
            List<CRFileSyncClient> t_list = _fileSyncClients.ToList();
            foreach (var fileSyncClient in t_list)
            {
                var fileSyncTopics = await fileSyncClient.GetFileSyncTopicForPath(path).ConfigureAwait(false);
                if (fileSyncTopics != null)
                {
                    getFileSyncClientAndTopicForPathResult.FileSyncTopics = fileSyncTopics;
                    getFileSyncClientAndTopicForPathResult.FileSyncClient = fileSyncClient;
                    break;
                }
            }
            return getFileSyncClientAndTopicForPathResult;
        }
        /// <summary>
        /// Reached only through the start path, which runs under _lock.
        /// </summary>
        async Task AddFileSyncClient(CRFileSyncClient fileSyncClient)
        {
            _fileSyncClients.Add(fileSyncClient);
        }
        /// <summary>
        /// Adds the user to the saved config and saves it only when no entry with this
        /// ClientDeviceUserID exists, so a repeat call leaves the config unchanged. No client is
        /// started here.
        /// </summary>
        public async Task<bool> RegisterIPCClient(Guid clientDeviceID, Guid clientDeviceUserID, string localApplicationDataFolder) {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                bool success = false;
                var config = FileSyncConfigManager.GetConfig();
                var nusers = config.FileSyncUsers.Where(c => c.ClientDeviceUserID == clientDeviceUserID).ToList();
                if (nusers.Count == 0)
                {
                    var user = new FileSyncUser
                    {
                        ClientDeviceID = clientDeviceID,
                        ClientDeviceUserID = clientDeviceUserID,
                        LocalApplicationDataFolder = localApplicationDataFolder

                    };
                    config.FileSyncUsers.Add(user);
                    FileSyncConfigManager.SaveConfig(config);
                }
                return success;
            }
            finally
            {
                _lock.Release();
            }
        }

        public async Task StartSavedClientDeviceUsers(bool inAppOnly,bool startedFromWindowsService,IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                await StartSavedClientDeviceUsers2(inAppOnly, startedFromWindowsService,clientDeviceUserLoginSettings).ConfigureAwait(false);
            }
            finally
            {
                _lock.Release();
            }
        }
        /// <summary>
        /// Must run with _lock held. Users are started one after another in config order, and users
        /// that already have a client are skipped further down, so repeated passes add no
        /// duplicates.
        /// </summary>
        private async Task StartSavedClientDeviceUsers2(bool inAppOnly,bool startedFromWindowsService,IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            var filesyncconfig = FileSyncConfigManager.GetConfig();
            var filesyncusers = filesyncconfig.FileSyncUsers;
            var t_logger = NLog.LogManager.GetCurrentClassLogger();
            foreach (var fileSyncUser in filesyncusers)
            {
                t_logger.Debug($"StartSavedClientDeviceUsers2:{fileSyncUser.ClientDeviceID}");
                await StartFileSyncUser(fileSyncUser, inAppOnly,startedFromWindowsService,clientDeviceUserLoginSettings).ConfigureAwait(false);
            }
            if (filesyncusers.Count == 0) {
                t_logger.Debug($"StartSavedClientDeviceUsers2 no users found");
            }
        }

        /// <summary>
        /// Logs and swallows any failure, so one broken user does not stop the pass from starting
        /// the rest.
        /// </summary>
        async Task StartFileSyncUser(FileSyncUser fileSyncUser, bool inAppOnly, bool startedFromWindowsService, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            try
            {
                await TryStartFileSyncUser(fileSyncUser,startedFromWindowsService,clientDeviceUserLoginSettings).ConfigureAwait(false);
            }
            catch(Exception exception)
            {
                _logger.Error(exception.ToString());
            }
        }

        async Task TryStartFileSyncUser(FileSyncUser fileSyncUser, bool startedFromWindowsService, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            var t_applicationDataDirectory = fileSyncUser.LocalApplicationDataFolder;
            // A user whose device settings database is missing is skipped without logging.
            var data = new CropRecordsData(null, t_applicationDataDirectory);


            if (!data.DeviceSettingsDB.Exists)
            {
                return;
            }
            data.DeviceSettingsDB.Load();
            // The token cache is initialised before the in-app check, so this also happens for
            // users the service then skips.
            CropRecordsClientDB_Standard.SingletonSRTokenCacheHelper.Init(data.DeviceSettingsDB.SolutionFolder);
            // When started from the Windows service, users set to in-app file sync are skipped.
            if (startedFromWindowsService && data.DeviceSettingsDB.UseInAppFileSync)
            {
                return;
            }
            // Blocks this thread, polling every five seconds with no time limit, while the caller
            // still holds _lock.
            WaitUntilDatabaseIsUpToDate(data.DeviceSettingsDB);
            await AddACRFileSyncClientIfOneDoesntAlreadyExist(fileSyncUser,data, clientDeviceUserLoginSettings).ConfigureAwait(false);
        }

        async Task AddACRFileSyncClientIfOneDoesntAlreadyExist(FileSyncUser fileSyncUser, CropRecordsData data, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            // Only one client is allowed per ClientDeviceUserID; an existing client ends the start
            // for this user.
            if (_fileSyncClients.Any(fsc => fsc.ClientDeviceUserID == fileSyncUser.ClientDeviceUserID))
            {
                return;
            }
            else
            {
                _logger.Debug("didn't find existing CRFileSyncClient ");
            }
            await AddACRFileSyncClient(fileSyncUser,data.LoginDB.dbinfo, clientDeviceUserLoginSettings).ConfigureAwait(false);
        }

        async Task AddACRFileSyncClient(FileSyncUser fileSyncUser, DBInfo loginDbInfo, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            // This null check and the ExistsInDatabase check below both end the start without
            // registering a status or a client.
            var databasesettings = LoginDatabaseSetting_Manager.GetDatabaseSettings(loginDbInfo);
            if (databasesettings == null)
            {
                //this can happen if database was deleted while applicaiton is still running
                _logger.Error($"databasesettings = null");
                return;
            }

            var clientDeviceUser = new ClientDeviceUser(loginDbInfo, fileSyncUser.ClientDeviceUserID,clientDeviceUserLoginSettings);
            if (!clientDeviceUser.ExistsInDatabase)
            {
                return;
            }
            // Each user gets its own provider, and its status and client are resolved from it. The
            // status is registered before the client.
            var provider = FileSyncGlobalDependencyInjection.SetupDependencyInjectionForClientDeviceUser(clientDeviceUser);
            var fileSyncStatus = provider.GetRequiredService<FileSyncStatusStruct>();
            AddFileSyncStatus(fileSyncStatus);
            var fileSyncClient = provider.GetRequiredService<CRFileSyncClient>();
            // Setup is waited on synchronously before the client is listed. If it throws,
            // StartFileSyncUser logs the error, and the status already stored stays registered
            // without a client.
            fileSyncClient.Setup(FileSyncDirectoryMonitor).Wait();
            // From here the client is visible to lookups, before background monitoring has
            // started.
            await AddFileSyncClient(fileSyncClient).ConfigureAwait(false);
            // Monitoring, locking and auto-sync run in the background, so starting does not wait
            // for them. Exceptions thrown here are logged.
            _ = Task.Run(async () =>
            {
                try
                {
                    // Steps run in sequence: monitor directories, lock them, then start auto-sync.
                    // A failure skips the later steps and is only logged.
                    Stopwatch stopWatch = Stopwatch.StartNew();
                    await fileSyncClient.StartMonitoringFileSyncDirectories().ConfigureAwait(false);
                    stopWatch.Stop();
                    string logmsg;
                    logmsg = $"fileSyncClient.StartMonitoringFileSyncDirectories() for clientdeviceid={clientDeviceUser.ClientDeviceID} took {stopWatch.ElapsedMilliseconds} ms";
                    // Timings are written at Error level, so they appear even when lower NLog
                    // levels are filtered out.
                    _logger.Error(logmsg);
                    stopWatch = Stopwatch.StartNew();
                    await fileSyncClient.LockFileSyncTopicDirectoriesWithTiming().ConfigureAwait(false);
                    logmsg = $"fileSyncClient.LockFileSyncTopicDirectoriesWithTiming() for clientdeviceid={clientDeviceUser.ClientDeviceID} took {stopWatch.ElapsedMilliseconds} ms";
                    stopWatch.Stop();
                    _logger.Error(logmsg);
                    fileSyncClient.StartAutoFileSync();
                }
                catch (Exception exception)
                {
                    _logger.Error(exception.ToString());
                }
            });
        }
        /// <summary>
        /// Compares each client's RootDirectory with the given path, reading the list without
        /// taking _lock.
        /// </summary>
        public bool CheckIfFileSyncDirectoryUsed(string fileSyncRootDirectory)
        {
            return _fileSyncClients.Any(t => t.RootDirectory == fileSyncRootDirectory);
        }

        void WaitUntilDatabaseIsUpToDate(DeviceSettingsDB deviceSettingsDb)
        {
            while (true)
            {
                if (deviceSettingsDb.IsUpToDate())
                {
                    _logger.Debug($"StartFileSyncUser database Is up to date ");
                    return;
                }
                Thread.Sleep(5000);
            }
        }
        /// <summary>
        /// Keyed by ClientDeviceUserID.
        /// </summary>
        private ConcurrentDictionary<Guid, FileSyncStatusStruct> _fileSyncStatuses = new ConcurrentDictionary<Guid, FileSyncStatusStruct>();
        /// <summary>
        /// Plain List: additions happen under _lock, while GetFileSyncClientAndTopicForPath and
        /// CheckIfFileSyncDirectoryUsed read it without the lock.
        /// </summary>
        private List<CRFileSyncClient> _fileSyncClients = new List<CRFileSyncClient>();
        /// <summary>
        /// A count of one makes it a mutex across awaits. It is not reentrant, so code already
        /// holding it must not wait on it again.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);
        Logger _logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
