/*
 * Runs a staged file synchronisation between local topic folders and the server for one device
 * user, plus on-demand actions: downloading chosen files, removing or re-enabling a farm's files,
 * and saving settings. StartFileSync passes a chain of gates (root folder, login, updates, device,
 * cache directory, enabled setting) and then calls FileSync. FileSync runs maintenance, topic
 * moves, filter changes, server changes, local changes and S3 transfers, then copies cached files
 * into topic folders. The stages share FileSyncStatus, the current _cancellationSource and the
 * _fileSyncCache built by SetupFileSyncCache. Setup must run first, because it creates the
 * credentials manager used by the transfer stage.
 */
using CropRecordsPCL.AutoUpdates;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.FileSync.FIleSyncMaintenanceFlags;
using CropRecordsPCL.FileSync.MaintenanceOperations;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.S3;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Timing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using RenraTec.FileSync;

namespace CropRecordsPCL.FileSync
{
    /// <summary>
    /// Holds the state of the current run. StartFileSync, StopFileSync and the on-demand methods
    /// all read and replace the same cancellation source and cache fields, so callers that overlap
    /// share them.
    /// </summary>
    [SRDISingleton]
    public class CRFileSyncClient
    {
        /// <summary>
        /// Nullable. Every log call goes through ?., so a null logger just drops the messages.
        /// </summary>
        private readonly ILogger<CRFileSyncClient>? _logger;
        private readonly ILoggerFactory _loggerFactory;
        private readonly IClientDeviceUser _clientDeviceUser;
        private readonly IAutoUpdateChecker _autoUpdateChecker;
        private readonly IFileSyncFileStore _fileSyncFileStore;
        /// <summary>
        /// LoginToServer is the fifth gate in TryStartFileSync. When it returns false, the run logs
        /// a trace and ends as Stopped.
        /// </summary>
        private readonly CRFileSyncClient_ValidServerLoginChecker _validServerLoginChecker;
        /// <summary>
        /// Passed to each static server request helper (topics, topic changes, last access,
        /// maintenance operations) and to the credentials manager and error-log sender. Every
        /// server call in this class goes through this one connection.
        /// </summary>
        private readonly MELLAREXServerConnection _SRServerConnection;
        /// <summary>
        /// Not readonly in spirit. Setup overwrites the parallel upload and download counts,
        /// TopicSelection and EnableDirectoryShortcutting on this object, and the same object is
        /// then handed to every pipeline and file manager call.
        /// </summary>
        private CRFileSyncClientOptions _crFileSyncClientOptions;
        /// <summary>
        /// Crawls topic folders for local changes during the FindingLocalChanges stage, writing
        /// into FileSyncStatus and _fileSyncCache.
        /// </summary>
        private readonly CRFileSyncClient_GetLocalChanges _crFileSyncClientGetLocalChanges;
        private readonly IFileSyncTopicRepository _fileSyncTopicRepository;
        private readonly IFileSyncTopicHistoryRepository _fileSyncTopicHistoryRepository;
        private readonly IFileSyncFileRepository _fileSyncFileRepository;
        private readonly IFileSyncSettingRepository _fileSyncSettingRepository;
        private readonly IFileSyncFolderConstantRepository _fileSyncFolderConstantRepository;
        private readonly IFileSyncCacheDirectoryRepository _fileSyncCacheDirectoryRepository;
        private readonly IFileSyncSavedStatusRepository _fileSyncSavedStatusRepository;
        private readonly IFileSyncFileFilterRepository _fileSyncFileFilterRepository;
        private readonly IFileSyncCachedFileRepository _fileSyncCachedFileRepository;
        /// <summary>
        /// Called once per run before the cache is set up. This is ahead of the steps that test
        /// maintenance flags through _fileSyncMaintenanceRepository.
        /// </summary>
        private readonly FileSyncMaintenanceFlagsDownloader _fileSyncMaintenanceFlagsDownloader;
        private readonly IContactRepository _contactRepository;
        private readonly IFileSyncArchiveHistoryRepository _fileSyncArchiveHistoryRepository;
        private readonly IFileSyncMaintenanceRepository _fileSyncMaintenanceRepository;
        /// <summary>
        /// Resolves the cache, crawler config and pipelines at the point each is needed. Each stage
        /// asks for its own pipeline rather than holding one in a field.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;
        private readonly FileSyncErrorLogSender _fileSyncErrorLogSender;
        private readonly ICRS3 _crs3;
        private readonly ICRIO _crio;
        private readonly IFileSyncFile_Manager _fileSyncFileManager;
        /// <summary>
        /// Replaced at the start of each run, either by the caller's source or a new one, and
        /// replaced again by DownloadFileSyncFiles. StopFileSync cancels whichever instance is held
        /// at that moment, and each stage polls it between steps.
        /// </summary>
        private CancellationTokenSource _cancellationSource;
        private readonly IFileSyncTopicDirectoryExclusionRepository _fileSyncTopicDirectoryExclusionRepository;

        /// <summary>
        /// Set by Setup and SetupFileSync from the "{RootDirectory}" folder constant, and empty
        /// when that constant is missing. The maintenance purge uses it as the base for its
        /// relative folder paths.
        /// </summary>
        public string RootDirectory;
        /// <summary>
        /// Null until SetupFileSyncCache runs. FileSync, DownloadFileSyncFiles and
        /// FilesAddedOrModified rebuild it, and DeleteAllFileSyncFilesAndConvertToDownloadNothing
        /// builds it only when it is still null. The farm remove and re-enable methods use whatever
        /// instance is currently held.
        /// </summary>
        private FileSyncCache _fileSyncCache;
        /// <summary>
        /// Created with initial and maximum count 1, so it acts as a mutex. It guards only the
        /// writes to _stopRequested and the Cancel call in the start and stop methods.
        /// </summary>
        readonly SemaphoreSlim _lock;
        /// <summary>
        /// Written under _lock: false when a run starts, true when a stop is requested.
        /// </summary>
        private bool _stopRequested;
        /// <summary>
        /// Created in Setup from the server connection and the S3 client. The transfer stage and
        /// Test2 both use it, so neither works before Setup has run.
        /// </summary>
        private CredentialsManager _credentialsManager;
        /// <summary>
        /// Optional. When no monitor was supplied to Setup, StartMonitoringFileSyncDirectories and
        /// LockFileSyncTopicDirectories return at once, and the ?. calls do nothing.
        /// </summary>
        private IFileSyncDirectoryMonitor _fileSyncDirectoryMonitor;

        /// <summary>
        /// Public registry keyed by request Guid, so callers can look up the progress of a farm
        /// file removal they started. This class only creates it.
        /// </summary>
        public ConcurrentDictionary<Guid, RemoveFiles_Status> RemoveFilesForFarmRequests;
        /// <summary>
        /// Same pattern as RemoveFilesForFarmRequests, for re-enable requests.
        /// </summary>
        public ConcurrentDictionary<Guid, ReEnableFiles_Status> ReEnableFilesForFarmRequests;
        /// <summary>
        /// Resolved in Setup and null before then. WriteOutGetLocalChangesPipelineDiagnostics
        /// checks for null before using it.
        /// </summary>
        public FileSync_GetLocalChanges_Pipeline_Diagnostics GetLocalChangesPipelineDiagnostics;

        /// <summary>
        /// Stores the injected services. The status object passed in becomes the shared
        /// FileSyncStatus, so its current stage is where the first start check begins.
        /// </summary>
        public CRFileSyncClient(ILogger<CRFileSyncClient> logger, ILoggerFactory loggerFactory, IClientDeviceUser cdu, FileSyncStatusStruct fileSyncStatus, IAutoUpdateChecker autoUpdateChecker, IFileSyncFileStore fileSyncFileStore, CRFileSyncClient_ValidServerLoginChecker validServerLoginChecker, MELLAREXServerConnection srServerConnection, CRFileSyncClientOptions crFileSyncClientOptions, CRFileSyncClient_GetLocalChanges crFileSyncClientGetLocalChanges, IFileSyncTopicRepository fileSyncTopicRepository, IFileSyncTopicHistoryRepository fileSyncTopicHistoryRepository, IFileSyncFileRepository fileSyncFileRepository, IFileSyncSettingRepository fileSyncSettingRepository, IFileSyncFolderConstantRepository fileSyncFolderConstantRepository, IFileSyncCacheDirectoryRepository fileSyncCacheDirectoryRepository, IFileSyncSavedStatusRepository fileSyncSavedStatusRepository, IFileSyncFileFilterRepository fileSyncFileFilterRepository, IFileSyncCachedFileRepository fileSyncCachedFileRepository, FileSyncMaintenanceFlagsDownloader fileSyncMaintenanceFlagsDownloader, IContactRepository contactRepository, IFileSyncArchiveHistoryRepository fileSyncArchiveHistoryRepository, IFileSyncMaintenanceRepository fileSyncMaintenanceRepository, IServiceProvider serviceProvider, FileSyncErrorLogSender fileSyncErrorLogSender, ICRS3 crS3, ICRIO crIO, IFileSyncFile_Manager fileSyncFileManager, CRFileSyncClient_DeleteFileSyncFilesForDeletedField crFileSyncClient_DeleteFileSyncFilesForDeletedField)
        {
            _logger = logger;
            _loggerFactory = loggerFactory;
            _clientDeviceUser = cdu;
            _autoUpdateChecker = autoUpdateChecker;
            _fileSyncFileStore = fileSyncFileStore;
            _validServerLoginChecker = validServerLoginChecker;
            _SRServerConnection = srServerConnection;
            _crFileSyncClientOptions = crFileSyncClientOptions;
            _crFileSyncClientGetLocalChanges = crFileSyncClientGetLocalChanges;
            _fileSyncTopicRepository = fileSyncTopicRepository;
            _fileSyncTopicHistoryRepository = fileSyncTopicHistoryRepository;
            _fileSyncFileRepository = fileSyncFileRepository;
            _fileSyncSettingRepository = fileSyncSettingRepository;
            _fileSyncFolderConstantRepository = fileSyncFolderConstantRepository;
            _fileSyncCacheDirectoryRepository = fileSyncCacheDirectoryRepository;
            _fileSyncSavedStatusRepository = fileSyncSavedStatusRepository;
            _fileSyncFileFilterRepository = fileSyncFileFilterRepository;
            _fileSyncCachedFileRepository = fileSyncCachedFileRepository;
            _fileSyncMaintenanceFlagsDownloader = fileSyncMaintenanceFlagsDownloader;
            _contactRepository = contactRepository;
            _fileSyncArchiveHistoryRepository = fileSyncArchiveHistoryRepository;
            _fileSyncMaintenanceRepository = fileSyncMaintenanceRepository;
            _serviceProvider = serviceProvider;
            _fileSyncErrorLogSender = fileSyncErrorLogSender;
            _crs3 = crS3;
            _crio = crIO;
            _fileSyncFileManager = fileSyncFileManager;
            // A starting source, so StopFileSync has an instance to cancel even before any run has
            // begun.
            _cancellationSource = new CancellationTokenSource();
            // Resolved from the provider rather than taken as a parameter. It is needed only when
            // building the server change types for ProcessServerChanges2.
            _fileSyncTopicDirectoryExclusionRepository = _serviceProvider.GetRequiredService<IFileSyncTopicDirectoryExclusionRepository>();
            // Stays empty until Setup or SetupFileSync reads the root folder constant.
            RootDirectory = "";
            FileSyncStatus = fileSyncStatus;
            CrFileSyncClientDeleteFileSyncFilesForDeletedField = crFileSyncClient_DeleteFileSyncFilesForDeletedField;
            // Initial count 1 and maximum 1, so at most one holder at a time.
            _lock = new SemaphoreSlim(1, 1);

            // Created empty and filled by callers, which add entries under their own request IDs.
            RemoveFilesForFarmRequests = new ConcurrentDictionary<Guid, RemoveFiles_Status>();
            ReEnableFilesForFarmRequests = new ConcurrentDictionary<Guid, ReEnableFiles_Status>();
        }

        public IClientDeviceUser ClientDeviceUser
        {
            get
            {
                return _clientDeviceUser;
            }
        }

        public ICRIO CRIO
        {
            get
            {
                return _crio;
            }
        }

        /// <summary>
        /// The shared progress object: stage, stage code, diagnostic step, error queue, byte limits
        /// and counters. The run writes to it throughout and UI callers read it.
        /// </summary>
        public FileSyncStatusStruct FileSyncStatus { get; private set; }

        public CRFileSyncClient_DeleteFileSyncFilesForDeletedField CrFileSyncClientDeleteFileSyncFilesForDeletedField { get; }

        /// <summary>
        /// Falls back to Guid.Empty when no device user is present.
        /// </summary>
        public Guid ClientDeviceUserID => _clientDeviceUser?.ClientDeviceUserID ?? Guid.Empty;

        /// <summary>
        /// Must run once before starting a sync. It stores the optional directory monitor, resolves
        /// the diagnostics object, creates the credentials manager, and loads stored settings into
        /// the options and status.
        /// </summary>
        public async Task Setup(IFileSyncDirectoryMonitor fileSyncDirectoryMonitor)
        {
            _fileSyncDirectoryMonitor = fileSyncDirectoryMonitor;
            GetLocalChangesPipelineDiagnostics = _serviceProvider.GetRequiredService<FileSync_GetLocalChanges_Pipeline_Diagnostics>();
            _credentialsManager = new CredentialsManager(_SRServerConnection, _crs3);
            // The saved status holds persistent timestamps stored as DateTime ticks.
            IFileSyncSavedStatus fileSyncSavedstatus = await _fileSyncSavedStatusRepository.Get().ConfigureAwait(false);

            var dateStarted = DateTime.MinValue;
            // DateTime.MinValue.Ticks is 0, so a negative stored value falls back to
            // DateTime.MinValue instead of reaching the DateTime(long) constructor, which rejects
            // negative ticks. A stored 0 gives MinValue either way.
            if (fileSyncSavedstatus.LastSyncCompletedTimeStamp >= DateTime.MinValue.Ticks)
            {
                dateStarted = new DateTime(fileSyncSavedstatus.LastSyncCompletedTimeStamp);
            }
            FileSyncStatus.lastSyncCompletedTimeStamp = dateStarted;

            // When no settings row exists, the options keep their injected values and
            // AutoFileSyncEnabled is left unchanged.
            var fileSyncSetting = await _fileSyncSettingRepository.FileSyncSettings().ConfigureAwait(false);
            if (fileSyncSetting != null)
            {
                _crFileSyncClientOptions.NumParallelDownloads = fileSyncSetting.NumberOfParallelDownloads;
                _crFileSyncClientOptions.NumParallelUploads = fileSyncSetting.NumberOfParallelUploads;
                _crFileSyncClientOptions.TopicSelection = fileSyncSetting.TopicSelection;
                FileSyncStatus.AutoFileSyncEnabled = fileSyncSetting.AutoSync;
            }
            // Android and iOS clients always have directory shortcutting turned off, whatever the
            // injected options said.
            if ((_crFileSyncClientOptions.ClientType == CRFileSyncClientType.Android) || (_crFileSyncClientOptions.ClientType == CRFileSyncClientType.iOS))
            {
                _crFileSyncClientOptions.EnableDirectoryShortcutting = false;
            }
            // The "{RootDirectory}" folder constant is the top sync folder. When it is missing,
            // RootDirectory stays an empty string.
            var fileSyncFolderConstant = await _fileSyncFolderConstantRepository.GetFolderConstantByName("{RootDirectory}").ConfigureAwait(false);

            if (fileSyncFolderConstant != null)
            {
                RootDirectory = fileSyncFolderConstant.FolderConstantValue.ToString();
            }
            else
            {
                RootDirectory = "";
            }
        }

        /// <summary>
        /// Asks the server to add topics for the farm. The version argument is not passed on to the
        /// request.
        /// </summary>
        public async Task AddFileSyncDirectoriesForFarm(Guid farmID, int version)
        {
            await AddFileSyncTopicsForFarmRequest.AddFileSyncTopicsForFarm(_SRServerConnection, farmID).ConfigureAwait(false);
        }

        /// <summary>
        /// Server-side request to add topics for a company; nothing local changes here.
        /// </summary>
        public async Task AddFileSyncDirectoriesForCompany(Guid companyID)
        {
            await AddFileSyncTopicsForCompanyRequest.AddFileSyncTopicsForCompany(_SRServerConnection, companyID).ConfigureAwait(false);
        }

        /// <summary>
        /// Forwards the topic change list and the caller's token straight to the server request and
        /// returns its result object.
        /// </summary>
        public async Task<SubmitTopicChangesResultDTO> SubmitTopicFileChanges(List<FileSyncTopicChangeRequest_V1> changes, CancellationToken cancellationToken)
        {
            return await SubmitTopicChangesRequest.SubmitTopicsChanges(_SRServerConnection, changes, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Same forwarding as SubmitTopicFileChanges, for archive changes.
        /// </summary>
        public async Task<SubmitTopicArchiveChangesResultDTO> SubmitTopicFileArchiveChanges(List<FileSyncTopicArchiveChangeRequest_V1> changes, CancellationToken cancellationToken)
        {
            return await SubmitTopicArchiveChangesRequest.FileSyncSubmitTopicArchiveChanges(_SRServerConnection, changes, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Public entry point that never lets an exception escape. It turns a false result from
        /// TryStartFileSync into Stopped, and after a throw it resets a stage still stuck at
        /// Starting.
        /// </summary>
        public async Task StartFileSync(List<IFileSyncTopic>? topicsToSync, CancellationTokenSource? cancellationTokenSource)
        {
            try
            {
                // True means either the gate chain ran to its end, or a run was already in
                // progress and this call was ignored.
                if (await TryStartFileSync(topicsToSync, cancellationTokenSource))
                {
                    CropRecordsCoreTrace.FileSyncTrace($"CRFileSyncClient StartFileSync Finished currentStep={FileSyncStatus.CurrentDiagnosticStep}");
                }
                else
                {
                    // A stop request before FileSync returns false with the stage still Starting.
                    FileSyncStatus.FileSyncStage = FileSyncStage.Stopped;
                }
            }
            catch (Exception e)
            {
                // CurrentDiagnosticStep (0 to 10) shows how far TryStartFileSync got before the
                // exception.
                _logger?.LogError($"Error: CRFileSyncClient StartFileSync at step {FileSyncStatus.CurrentDiagnosticStep} : {e}");
                // A throw between setting Starting and FileSync would leave the stage Starting, and
                // every later start would then return at once.
                if (FileSyncStatus.FileSyncStage == FileSyncStage.Starting)
                {
                    FileSyncStatus.FileSyncStage = FileSyncStage.Stopped;
                }
            }
        }

        /// <summary>
        /// Runs the gates in order: busy check, root folder exists, login, last-access report, no
        /// required update, device initialised, cache directory configured, syncing enabled, then
        /// FileSync. Stage codes "1" to "9" and diagnostic steps 0 to 10 record progress. Returns
        /// false only on the cancellation checks; every other path returns true.
        /// </summary>
        private async Task<bool> TryStartFileSync(List<IFileSyncTopic>? topicsToSync, CancellationTokenSource? cancellationTokenSource)
        {
            FileSyncStatus.CurrentDiagnosticStep = 0;
            // Reloads the device user before the gates, because CheckThatClientDeviceIsInitialized
            // reads its Initialized flag.
            _clientDeviceUser.Reload();
            _logger?.LogInformation("Starting FileSync");
            // Any stage other than Stopped or SyncComplete means a run is active, so this call
            // returns true without touching the status. A second start while syncing is ignored.
            if ((FileSyncStatus.FileSyncStage != FileSyncStage.Stopped) && (FileSyncStatus.FileSyncStage != FileSyncStage.SyncComplete))
            {
                return true;
            }
            FileSyncStatus.CurrentDiagnosticStep = 1;
            // Clears the stop flag under the same lock the stop methods use to set it.
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                _stopRequested = false;
            }
            finally
            {
                _lock.Release();
            }
            FileSyncStatus.CurrentDiagnosticStep = 2;
            // A caller-supplied source lets the caller cancel this run. Otherwise a fresh source
            // is made, so a source cancelled by an earlier stop cannot end this run at once.
            _cancellationSource = cancellationTokenSource ?? new CancellationTokenSource();
            FileSyncStatus.CurrentDiagnosticStep = 3;

            // Resets the status before the stage becomes Starting, so counters and messages from
            // the previous run are not mixed in.
            await FileSyncStatus.Reset().ConfigureAwait(false);

            FileSyncStatus.FileSyncStage = FileSyncStage.Starting;
            FileSyncStatus.CurrentDiagnosticStep = 4;

            // The start time is saved before any gate runs. StartAutoFileSync then waits a full
            // interval after any start, even one that failed at a gate.
            var fileSyncSavedstatus = await _fileSyncSavedStatusRepository.Get().ConfigureAwait(false);
            fileSyncSavedstatus.LastSyncStartedTimeStamp = DateTime.Now.Ticks;
            await fileSyncSavedstatus.Save().ConfigureAwait(false);

            FileSyncStatus.FileSyncStageCode = "1";
            var fileSyncFolderConstant = await _fileSyncFolderConstantRepository.GetFolderConstantByName("{RootDirectory}").ConfigureAwait(false);
            FileSyncStatus.FileSyncStageCode = "2";

            // A missing constant is checked as an empty path. A missing root folder only queues an
            // error and falls through to the Stopped handling at the end.
            if (!_crio.Directory.Exists(fileSyncFolderConstant?.FolderConstantValue ?? new FilePathApp("")))
            {
                _logger?.LogError("CRFileSyncClient StartFileSync - Root directory does not exist");
                FileSyncStatus.ErrorMessages.Enqueue("Error - Root directory does not exist");
            }
            else
            {
                FileSyncStatus.FileSyncStageCode = "3";
                FileSyncStatus.CurrentDiagnosticStep = 5;

                // All later gates and the sync itself sit inside a successful login.
                if (await _validServerLoginChecker.LoginToServer().ConfigureAwait(false))
                {
                    FileSyncStatus.FileSyncStageCode = "4";
                    // Cancellation is checked between each gate, so a stop request before FileSync
                    // returns false, and StartFileSync then marks the status Stopped.
                    if (_cancellationSource.IsCancellationRequested)
                    {
                        return false;
                    }

                    // Reports the client version and platform before the update check, so the
                    // server sees the access even when an update then blocks the sync.
                    await SetLastAccessedDate().ConfigureAwait(false);
                    // A required update stops the run here, with only a debug log.
                    if (!await UpdatesRequired().ConfigureAwait(false))
                    {
                        FileSyncStatus.FileSyncStageCode = "5";
                        if (_cancellationSource.IsCancellationRequested)
                        {
                            return false;
                        }

                        // Queues "Client Device Not Initialized!" into the status when the device
                        // user is not set up.
                        if (CheckThatClientDeviceIsInitialized())
                        {
                            FileSyncStatus.FileSyncStageCode = "6";
                            if (_cancellationSource.IsCancellationRequested)
                            {
                                _logger?.LogDebug("CRFileSyncClient StartFileSync cancellationSource.IsCancellationRequested==true");
                                return false;
                            }
                            // Requires at least one cache directory row; SetupFileSync creates
                            // one.
                            if (await ClientIsConfiguredCorrectly().ConfigureAwait(false))
                            {
                                FileSyncStatus.FileSyncStageCode = "7";
                                // Requires a settings row with Enabled set. A missing row counts
                                // as disabled.
                                if (await SynchingIsEnabled().ConfigureAwait(false))
                                {
                                    FileSyncStatus.FileSyncStageCode = "8";
                                    FileSyncStatus.CurrentDiagnosticStep = 6;

                                    DateTime startTime = DateTime.UtcNow;
                                    if (_cancellationSource.IsCancellationRequested)
                                    {
                                        return false;
                                    }
                                    FileSyncStatus.CurrentDiagnosticStep = 7;
                                    FileSyncStatus.FileSyncStageCode = "9";
                                    // Exceptions inside FileSync are caught there, so control
                                    // normally comes back here even after a failure.
                                    await FileSync(topicsToSync).ConfigureAwait(false);

                                    FileSyncStatus.CurrentDiagnosticStep = 8;

                                    var timespan = DateTime.UtcNow - startTime;
                                    _logger?.LogDebug($"CRFileSyncClient  StartFileSync Done Syncing {timespan.Hours}:{timespan.Minutes}:{timespan.Seconds}:{timespan.Milliseconds}");
                                    // After a cancelled run, the timing results gathered so far
                                    // are written to the debug log.
                                    if (_cancellationSource.IsCancellationRequested)
                                    {
                                        _logger?.LogDebug(TimingAnalyzer.Results());
                                    }
                                }
                                else
                                {
                                    _logger?.LogDebug("CRFileSyncClient StartFileSync !SyncingIsEnabled()");
                                }
                            }
                            else
                            {
                                _logger?.LogDebug("CRFileSyncClient StartFileSync !ClientIsConfiguredCorrectly");
                            }
                        }
                        else
                        {
                            _logger?.LogDebug("CRFileSyncClient StartFileSync -ClientDeviceIsNotInitialized");
                        }
                    }
                    else
                    {
                        _logger?.LogDebug("CRFileSyncClient StartFileSync - Updates Required");
                    }
                }
                else
                {
                    CropRecordsCoreTrace.FileSyncTrace("CRFileSyncClient StartFileSync Could Not login to server");
                }
            }

            // Every path that reaches here without SyncComplete (failed gate, cancelled or failed
            // FileSync) is set to Stopped and Done is called. A successful run keeps SyncComplete.
            FileSyncStatus.CurrentDiagnosticStep = 9;
            if (FileSyncStatus.FileSyncStage != FileSyncStage.SyncComplete)
            {
                FileSyncStatus.FileSyncStage = FileSyncStage.Stopped;
                await FileSyncStatus.Done().ConfigureAwait(false);
            }
            FileSyncStatus.CurrentDiagnosticStep = 10;
            return true;
        }

        /// <summary>
        /// Starts a background loop that checks once a minute and never completes unless an
        /// exception breaks it. Each call to this method starts another loop.
        /// </summary>
        public void StartAutoFileSync()
        {
            Task.Run(async () =>
            {
                try
                {
                    while (true)
                    {
                        // Only checks while idle. A running sync is left alone and checked again
                        // after the next delay.
                        if ((FileSyncStatus.FileSyncStage == FileSyncStage.Stopped) || (FileSyncStatus.FileSyncStage == FileSyncStage.SyncComplete))
                        {
                            var status = await _fileSyncSavedStatusRepository.Get().ConfigureAwait(false);
                            var fileSyncSetting = await _fileSyncSettingRepository.FileSyncSettings().ConfigureAwait(false);

                            // Reads AutoSync fresh on each pass, so
                            // StopSynchingAndDisableAutoFileSync and EnableAutoFileSync take
                            // effect on the next minute.
                            if (fileSyncSetting.AutoSync)
                            {
                                var dateCompleted = DateTime.MinValue;
                                // Same negative-ticks guard as in Setup, for both stored
                                // timestamps.
                                if (status.LastSyncCompletedTimeStamp >= DateTime.MinValue.Ticks)
                                {
                                    dateCompleted = new DateTime(status.LastSyncCompletedTimeStamp);
                                }

                                var dateStarted = DateTime.MinValue;
                                if (status.LastSyncStartedTimeStamp >= DateTime.MinValue.Ticks)
                                {
                                    dateStarted = new DateTime(status.LastSyncStartedTimeStamp);
                                }

                                // AutoSyncInterval is in minutes. With an interval of 30 at 10:00,
                                // testTime is 9:30. A last start at 9:45 blocks a new run even if
                                // the last completion was at 8:00, because both times must be
                                // older than testTime.
                                var testTime = DateTime.Now.AddMinutes(-1 * fileSyncSetting.AutoSyncInterval);
                                if ((dateCompleted < testTime) && (dateStarted < testTime))
                                {
                                    // Awaited, so the loop does not check again until this run has
                                    // ended and the next one-minute delay has passed.
                                    await StartFileSync(null, null).ConfigureAwait(false);
                                }
                            }

                        }
                        // 60 * 1000 ms gives one check per minute.
                        await Task.Delay(60 * 1000).ConfigureAwait(false);
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            });
        }

        /// <summary>
        /// Only signals cancellation and returns without waiting. Each stage of FileSync checks the
        /// token between steps, so the step in progress finishes first. When idle there is nothing
        /// to cancel and it returns at once.
        /// </summary>
        public async Task StopFileSync()
        {
            if (FileSyncStatus.FileSyncStage == FileSyncStage.Stopped)
            {
                return;
            }
            if (FileSyncStatus.FileSyncStage == FileSyncStage.SyncComplete)
            {
                return;
            }
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                _stopRequested = true;
                // Cancels the source held now. A run that was given a different source by
                // DownloadFileSyncFiles in the meantime is the one affected.
                _cancellationSource.Cancel();
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Turns AutoSync off and saves it only when it was on, updates the status flag, and then
        /// cancels an active run in the same way as StopFileSync.
        /// </summary>
        public async Task StopSynchingAndDisableAutoFileSync()
        {
            var fileSyncSetting = await _fileSyncSettingRepository.FileSyncSettings().ConfigureAwait(false);
            if (fileSyncSetting != null)
            {
                if (fileSyncSetting.AutoSync)
                {
                    fileSyncSetting.AutoSync = false;
                    await fileSyncSetting.Save().ConfigureAwait(false);
                    await FileSyncStatus.SetAutoFileSyncEnabled(fileSyncSetting.AutoSync).ConfigureAwait(false);
                }
            }
            if (FileSyncStatus.FileSyncStage != FileSyncStage.Stopped)
            {
                if (FileSyncStatus.FileSyncStage != FileSyncStage.SyncComplete)
                {
                    await _lock.WaitAsync().ConfigureAwait(false);
                    try
                    {
                        _stopRequested = true;
                        _cancellationSource.Cancel();
                    }
                    finally
                    {
                        _lock.Release();
                    }
                }
            }
        }

        /// <summary>
        /// Saves AutoSync as true and updates the status. When there is no settings row or AutoSync
        /// is already on, nothing is written.
        /// </summary>
        public async Task EnableAutoFileSync()
        {
            var fileSyncSetting = await _fileSyncSettingRepository.FileSyncSettings().ConfigureAwait(false);
            if (fileSyncSetting == null)
            {
                return;
            }
            if (fileSyncSetting.AutoSync)
            {
                return;
            }
            fileSyncSetting.AutoSync = true;
            await fileSyncSetting.Save().ConfigureAwait(false);
            await FileSyncStatus.SetAutoFileSyncEnabled(fileSyncSetting.AutoSync).ConfigureAwait(false);
        }

        /// <summary>
        /// Builds a one-element directory list from the first configured cache directory, or an
        /// empty string when none exists. It then resolves a cache from the provider and stores it
        /// in _fileSyncCache. Cache directories after the first are not used.
        /// </summary>
        private async Task SetupFileSyncCache()
        {
            var dirs = new List<string>();

            string CacheRootDir = "";
            List<IFileSyncCacheDirectory> allFileSyncCacheDirectories = await _fileSyncCacheDirectoryRepository.FileSyncCacheDirectories().ConfigureAwait(false);

            if (allFileSyncCacheDirectories.Count == 0)
            {
                _logger?.LogDebug("No File Sync Cache Directories Configured");
            }
            else
            {
                _logger?.LogDebug($"Found {allFileSyncCacheDirectories.Count} File Sync Cache Directories");
                CacheRootDir = allFileSyncCacheDirectories[0].DirectoryPath;
            }
            // The list always has exactly one entry, which can be an empty string.
            dirs.Add(CacheRootDir);

            _fileSyncCache = _serviceProvider.GetRequiredService<FileSyncCache>();
            // MinimizeCaching is read from settings on every setup, so a settings change applies
            // on the next run or on-demand call.
            _fileSyncCache.SetupFileSyncCache(dirs, await MinimizeCaching().ConfigureAwait(false), FileSyncStatus);
        }

        /// <summary>
        /// The auto update checker decides. Its UpdateRequired flag blocks the sync in
        /// TryStartFileSync.
        /// </summary>
        private async Task<bool> UpdatesRequired()
        {
            var updateStatus = await _autoUpdateChecker.CheckForUpdates().ConfigureAwait(false);

            return (updateStatus.UpdateRequired);
        }

        /// <summary>
        /// Maps the client type to the platform name sent with the last-access report. Windows and
        /// any unlisted type map to "Windows".
        /// </summary>
        private string GetPlatformFromClientType(CRFileSyncClientType clientType)
        {
            switch (clientType)
            {
                case CRFileSyncClientType.iOS:
                    return "iOS";
                case CRFileSyncClientType.Android:
                    return "Android";
                case CRFileSyncClientType.Windows64:
                    return "Windows64";
                case CRFileSyncClientType.WinUI:
                    return "WinUI";
                case CRFileSyncClientType.Windows:
                default:
                    break;
            }
            return "Windows";
        }

        /// <summary>
        /// Sends the device version and platform name to the server and returns true; the caller
        /// does not read the result.
        /// </summary>
        private async Task<bool> SetLastAccessedDate()
        {
            var platform = GetPlatformFromClientType(_crFileSyncClientOptions.ClientType);
            await LastAccessedRequest.LastAccessed(_SRServerConnection, _clientDeviceUser.GetClientDeviceVersion(), platform).ConfigureAwait(false);
            return (true);
        }

        /// <summary>
        /// Besides returning false, it leaves a visible message in the status error queue for the
        /// UI.
        /// </summary>
        private bool CheckThatClientDeviceIsInitialized()
        {
            if (_clientDeviceUser.Initialized)
            {
                return true;
            }
            FileSyncStatus.ErrorMessages.Enqueue("Client Device Not Initialized!");
            return false;
        }

        /// <summary>
        /// Writes the setup screen's values into settings, saving only when a compared field
        /// changed. Enabled is forced on and AutoSync off. It then ensures a cache directory row
        /// and records the previous sync folder in saved status. Any exception returns false;
        /// changes already saved stay saved.
        /// </summary>
        public async Task<bool> SetupFileSync(string cacheDirectoryPath, FilePathApp oldFileSyncPath, FilePathApp newFileSyncPath, bool minimizeCaching, long autoSyncInterval, int numberOfParallelUploads, int numberOfParallelDownloads, List<string> topicTypes, string topicSelection)
        {
            try
            {
                bool unsavedChanges = false;
                IFileSyncSetting fileSyncSetting = await _fileSyncSettingRepository.FileSyncSettings().ConfigureAwait(false);

                // Setting up a sync always enables it, which lets the SynchingIsEnabled gate pass
                // afterwards.
                if (!fileSyncSetting.Enabled)
                {
                    fileSyncSetting.Enabled = true;
                    unsavedChanges = true;
                }

                if (fileSyncSetting.MinimizeCaching != minimizeCaching)
                {
                    fileSyncSetting.MinimizeCaching = minimizeCaching;
                    unsavedChanges = true;
                }

                if (fileSyncSetting.AutoSyncInterval != autoSyncInterval)
                {
                    fileSyncSetting.AutoSyncInterval = autoSyncInterval;
                    unsavedChanges = true;
                }

                if (fileSyncSetting.NumberOfParallelDownloads != numberOfParallelDownloads)
                {
                    fileSyncSetting.NumberOfParallelDownloads = numberOfParallelDownloads;
                    unsavedChanges = true;
                }

                if (fileSyncSetting.NumberOfParallelUploads != numberOfParallelUploads)
                {
                    fileSyncSetting.NumberOfParallelUploads = numberOfParallelUploads;
                    unsavedChanges = true;
                }
                // Auto sync is switched off during setup, and the status flag is updated at once
                // rather than waiting for the save.
                if (fileSyncSetting.AutoSync)
                {
                    fileSyncSetting.AutoSync = false;
                    unsavedChanges = true;
                    await FileSyncStatus.SetAutoFileSyncEnabled(fileSyncSetting.AutoSync).ConfigureAwait(false);
                }

                fileSyncSetting.TopicTypes = topicTypes;

                if (fileSyncSetting.TopicSelection != topicSelection)
                {
                    fileSyncSetting.TopicSelection = topicSelection;
                    unsavedChanges = true;
                }
                if (unsavedChanges)
                {
                    await fileSyncSetting.Save().ConfigureAwait(false);
                }

                // A cache directory row is created only when none exists. A later call with a
                // different cacheDirectoryPath does not change the existing row.
                List<IFileSyncCacheDirectory> cacheDirectories = await _fileSyncCacheDirectoryRepository.FileSyncCacheDirectories().ConfigureAwait(false);
                if (cacheDirectories.Count == 0)
                {
                    IFileSyncCacheDirectory fscd = _fileSyncCacheDirectoryRepository.CreateNew();
                    fscd.DirectoryPath = cacheDirectoryPath;
                    await fscd.Save().ConfigureAwait(false);
                }

                // When the old and new paths are equal, the existing folder is moved aside to the
                // first free name of "<path>_backup", "<path>_backup1", "<path>_backup2" and so
                // on. For "C:\Sync", when "C:\Sync_backup" exists, the next try is
                // "C:\Sync_backup1".
                if (oldFileSyncPath == newFileSyncPath)
                {
                    var newOldFileSyncPath = new FilePathApp($"{oldFileSyncPath.ToString()}_backup");
                    int backupNumber = 1;
                    while (_crio.Directory.Exists(newOldFileSyncPath))
                    {
                        newOldFileSyncPath = new FilePathApp($"{oldFileSyncPath.ToString()}_backup{backupNumber}");
                        backupNumber++;
                    }
                    // The move result is discarded; the backup name is recorded whether or not the
                    // move succeeded.
                    _ = _crio.Directory.MoveDirectory(oldFileSyncPath, newOldFileSyncPath).Success;

                    var fileSyncSavedStatus = await _fileSyncSavedStatusRepository.Get().ConfigureAwait(false);
                    // The old folder name is kept with DeleteFilesFromOldFileSyncDirectory false,
                    // so its files are not marked for deletion.
                    fileSyncSavedStatus.OldFileSyncDirectoryName = newOldFileSyncPath.ToString();
                    fileSyncSavedStatus.DeleteFilesFromOldFileSyncDirectory = false;
                    await fileSyncSavedStatus.Save().ConfigureAwait(false);
                }
                else
                {
                    // For a different new path, the old folder stays where it is and is recorded
                    // only if it exists on disk.
                    if (_crio.Directory.Exists(oldFileSyncPath))
                    {
                        var fileSyncSavedStatus = await _fileSyncSavedStatusRepository.Get().ConfigureAwait(false);
                        fileSyncSavedStatus.OldFileSyncDirectoryName = oldFileSyncPath.ToString();
                        fileSyncSavedStatus.DeleteFilesFromOldFileSyncDirectory = false;
                        await fileSyncSavedStatus.Save().ConfigureAwait(false);
                    }
                }

                var folderConstant = await _fileSyncFolderConstantRepository.GetFolderConstantByName("{RootDirectory}").ConfigureAwait(false);
                // The root constant is created only when it is missing. An existing constant keeps
                // its value, so RootDirectory below can differ from newFileSyncPath.
                if (folderConstant == null)
                {
                    IFileSyncFolderConstant newconstant = _fileSyncFolderConstantRepository.CreateNew();
                    newconstant.FolderConstantName = "{RootDirectory}";
                    newconstant.FolderConstantValue = newFileSyncPath;
                    // The new root folder is created on disk before the constant that points to it
                    // is saved.
                    if (!_crio.Directory.Exists(newFileSyncPath))
                    {
                        _crio.Directory.CreateDirectory(newFileSyncPath);
                    }
                    await newconstant.Save().ConfigureAwait(false);
                    folderConstant = newconstant;
                }

                RootDirectory = folderConstant?.FolderConstantValue.ToString() ?? "";

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs one full sync in a fixed stage order, setting FileSyncStage before each stage.
        /// Almost every stage is followed by a cancellation check that returns early and leaves the
        /// stage as last set. Exceptions set Stopped. The final block sends error logs again unless
        /// the run was cancelled.
        /// </summary>
        private async Task FileSync(List<IFileSyncTopic>? topicsToSync)
        {
            try
            {
                // Clears earlier timings so the results logged at the end cover this run only.
                TimingAnalyzer.Reset();
                var timer1 = TimingAnalyzer.Start("CRFileSyncClient.FileSync");
                // The run ID links the start message in the status queue to the debug log line.
                var topRunGuid = Guid.NewGuid();

                _logger?.LogDebug($"CRFileSyncClient.cs - FileSync() - Starting File Sync, ID={topRunGuid}");
                FileSyncStatus.AddErrorMessage($"Starting File Sync - {DateTime.Now} ID = {topRunGuid}");
                FileSyncStatus.FileSyncStage = FileSyncStage.UploadingErrorLogs;
                // Error logs left by earlier runs are sent before any sync work.
                await _fileSyncErrorLogSender.SendErrorLogsToServer(_crFileSyncClientOptions, _SRServerConnection).ConfigureAwait(false);

                FileSyncStatus.FileSyncStage = FileSyncStage.CheckingConfiguration;

                // The flags are fetched here, before the steps that test MaintenanceFlagExists:
                // folder-owner catch-up, inactive-topic purge, duplicate purge and deleted-file
                // purge.
                await _fileSyncMaintenanceFlagsDownloader.GetFileSyncMaintenanceFlagsFromServer(_cancellationSource.Token).ConfigureAwait(false);

                // Rebuilt each run so it reflects the current cache directory and MinimizeCaching
                // setting.
                await SetupFileSyncCache().ConfigureAwait(false);

                var fileSyncSetting = await _fileSyncSettingRepository.FileSyncSettings().ConfigureAwait(false);
                if (fileSyncSetting != null)
                {
                    // The maximum here and the total on the next line are the values
                    // DownloadFileSyncFiles compares against when it queues downloads.
                    await FileSyncStatus.SetMaxBytesOnMachine(fileSyncSetting.MaxStorage).ConfigureAwait(false);
                }
                var crawlerConfig = _serviceProvider.GetRequiredService<FileSyncCrawlerConfig>();
                // Loaded before the crawl stage, which receives this config.
                await crawlerConfig.Load().ConfigureAwait(false);

                await FileSyncStatus.SetTotalBytesOnMachine(await _fileSyncFileRepository.GetTotalBytesDownloaded().ConfigureAwait(false)).ConfigureAwait(false);
                FileSyncStatus.FileSyncStage = FileSyncStage.ConfiguringTopics;

                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }

                // The flag-gated folder-owner catch-up runs before topics are refreshed from the
                // server, so new or updated topics see the corrected ownership.
                await Maintenance_FileSyncTopicFolderPathOwner().ConfigureAwait(false);

                var contact = _contactRepository.GetByID(_clientDeviceUser.ContactID);

                // Topics are refreshed only when the server's change timestamp for the contact is
                // newer than the saved one.
                await ConfigureAvailableTopics(contact, fileSyncSetting.TopicTypes, _cancellationSource).ConfigureAwait(false);
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }
                FileSyncStatus.FileSyncStage = FileSyncStage.PerformingMaintenance;

                // Maintenance order: purge inactive topics, purge duplicate file rows, purge
                // deleted file rows, then run the server's maintenance operations. Each is checked
                // for cancellation afterwards.
                await PurgeInactiveTopicsWhenMaintenanceFlagsExist().ConfigureAwait(false);
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }

                await PurgeDuplicateFileSyncFilesFix1().ConfigureAwait(false);
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }

                await RemoveDeletedFileSyncFilesFix1().ConfigureAwait(false);
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }

                await PerformMaintenanceOperations(_cancellationSource.Token).ConfigureAwait(false);
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }

                //------------------------------------------------
                //- Move any topics that need moved
                //------------------------------------------------
                FileSyncStatus.FileSyncStage = FileSyncStage.MovingTopics;
                // Moves run before the owner retry. A topic that moves away leaves its old path
                // unowned, so another active topic with that path can then become its owner.
                await MoveAnyTopicsThatNeedMoved().ConfigureAwait(false);
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }
                await CRFileSyncClient_RetryMakingTopicsFolderOwners().ConfigureAwait(false);


                //-------------------
                //Apply Filter Changes
                //-------------------
                FileSyncStatus.FileSyncStage = FileSyncStage.ApplyingFilters;
                // Filter changes are applied before server changes are downloaded, so the
                // SyncEnabled flags used later are current.
                await ApplyFilterChanges(_fileSyncCache).ConfigureAwait(false);
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }
                //-------------------
                //Download Server Changes from Server
                //-------------------
                FileSyncStatus.FileSyncStage = FileSyncStage.GetChangesFromServer;
                // Downloads changes for the given topics, or for all topics when topicsToSync is
                // null. Inactive topics are skipped.
                await DownloadServerChanges2(topicsToSync).ConfigureAwait(false);
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }
                //-------------------
                //Process Server Changes
                //-------------------
                FileSyncStatus.FileSyncStage = FileSyncStage.ProcessingChangesFromServer;

                var timerSetAllDownloadingFilesToErrored2 = TimingAnalyzer.Start("CRFileSyncClient - FileSync - timerSetAllDownloadingFilesToErrored2");
                // Two repository passes over cached-file state, timed together, run before server
                // changes are processed.
                await _fileSyncCachedFileRepository.SetAllDownloadingFilesToErrored2().ConfigureAwait(false);
                await _fileSyncCachedFileRepository.ResetDownloadErrors().ConfigureAwait(false);
                timerSetAllDownloadingFilesToErrored2.Stop();

                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }

                // Applies the server change types in their fixed order, one pipeline pass per
                // type.
                await ProcessServerChanges2(_loggerFactory, _fileSyncCache, _cancellationSource).ConfigureAwait(false);
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }


                //-------------------
                //Get Local Changes
                //-------------------
                FileSyncStatus.FileSyncStage = FileSyncStage.FindingLocalChanges;
                // Crawls for local changes. The topicsToSync list narrows the crawl the same way
                // it narrows the download.
                await _crFileSyncClientGetLocalChanges.GetLocalChanges2(FileSyncStatus, _fileSyncCache, _cancellationSource, crawlerConfig, topicsToSync, GetLocalChangesPipelineDiagnostics).ConfigureAwait(false);
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }
                // Clears the last crawled file shown in the status once crawling ends.
                await FileSyncStatus.SetLastFileCrawled("").ConfigureAwait(false);


                //-------------------
                //Process Local Changes
                //-------------------
                FileSyncStatus.FileSyncStage = FileSyncStage.ProcessingLocalChanges;

                // Uploads local changes to the server grouped by type: directory adds, file adds
                // and edits, file deletes, then directory deletes.
                await ProcessLocalChangesWithTiming(FileSyncStatus, _cancellationSource).ConfigureAwait(false);

                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }

                //-------------------
                //Upload and Download Cached Files
                //-------------------
                FileSyncStatus.FileSyncStage = FileSyncStage.UploadingFiles;
                // The file store takes the credentials manager created in Setup.
                _fileSyncFileStore.Configure(_credentialsManager);
                var fileTransferer = _serviceProvider.GetRequiredService<FileSync_S3_FileTransfer_Pipeline>();
                fileTransferer.Setup(this, _fileSyncCache, _cancellationSource, _crFileSyncClientOptions, _fileSyncFileStore);


                // start file transferer
                var timer100 = TimingAnalyzer.Start("CRFileSyncClient.FileSync Total FileTransfererTime");

                // The transferer runs on a task that is not awaited, and its exceptions are only
                // logged. The upload and download calls below feed it, and the polling loop
                // further down waits for it to report Finished.
                Task.Run(async () =>
                {
                    try
                    {
                        await fileTransferer.Start().ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        _logger?.LogError("CRFileSyncClient-->FileSync-->fileTransferer.Start() error:" + ex.Message);
                    }
                });

                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }

                // Upload requests are queued first. Download requests follow under the
                // DownloadingFiles stage.
                await _fileSyncCache.UploadCachedFilesToServer2(fileTransferer).ConfigureAwait(false);
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }
                FileSyncStatus.FileSyncStage = FileSyncStage.DownloadingFiles;

                await _fileSyncCache.DownloadRequestedFilesToCacheAndDirectories(fileTransferer, _cancellationSource.Token).ConfigureAwait(false);
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }

                // Wait for the file transfers to complete
                FileSyncStatus.FileSyncStage = FileSyncStage.WaitingForFilesToTransfer;

                // Marks the end of input. The loop below then polls the downloader state every 200
                // ms until Finished, returning early on cancellation.
                await fileTransferer.DoneAddingFilesToTransfer().ConfigureAwait(false);
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }

                if (_crFileSyncClientOptions.Trace)
                {
                    _logger?.LogDebug("CRFileSyncClient.cs - FileSync() Done adding Files to Transferer");
                }
                var timer101 = TimingAnalyzer.Start("CRFileSyncClient.FileSync Time Waiting for Transferer to finish downloading to cache ");
                while ((await fileTransferer.GetDownloaderState().ConfigureAwait(false)) != FileSyncFileTransfererState.Finished)
                {
                    if (_cancellationSource.IsCancellationRequested)
                    {
                        return;
                    }

                    await Task.Delay(200).ConfigureAwait(false);
                }

                timer101.Stop();
                timer100.Stop();

                // Move Files from Cache to Directories
                FileSyncStatus.FileSyncStage = FileSyncStage.ReplacingFiles;
                _logger?.LogDebug("CRFileSyncClient- Starting CopyCachedFiles(fileSyncCache);");
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }

                // Runs only after the transferer reports Finished, because copying looks up each
                // file by checksum in the cache that the downloads fill.
                await CopyCachedFiles(_fileSyncCache).ConfigureAwait(false);
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }

                _logger?.LogDebug("CRFileSyncClient- Done CopyCachedFiles(fileSyncCache);");

                // End File Syncing
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }

                // Topic folders are locked again after all moves and copies are done.
                await LockFileSyncTopicDirectoriesWithTiming().ConfigureAwait(false);

                await FileSyncStatus.Done().ConfigureAwait(false);

                timer1.Stop();


                await Task.Delay(20).ConfigureAwait(false);
                var results = TimingAnalyzer.Results();
                _logger?.LogInformation("CRFileSyncClient-FileSync Timing Results" + System.Environment.NewLine + results);

                // The completion time is saved only here, on the success path, and it is one of
                // the two times StartAutoFileSync checks.
                var status = await _fileSyncSavedStatusRepository.Get().ConfigureAwait(false);
                status.LastSyncCompletedTimeStamp = DateTime.Now.Ticks;
                await status.Save().ConfigureAwait(false);

                FileSyncStatus.lastSyncCompletedTimeStamp = new DateTime(status.LastSyncCompletedTimeStamp);

                FileSyncStatus.AddErrorMessage("File Sync Completed - " + DateTime.Now.ToString(CultureInfo.InvariantCulture) + ", Sync Time=" + FileSyncStatus.SyncTimeString());


                _logger?.LogInformation($"  - Files Downloaded={await FileSyncStatus.GetValueOfCounter("NumberOfFilesDownloaded").ConfigureAwait(false)}, Files Uploaded={await FileSyncStatus.GetValueOfCounter("NumberOfFilesUploaded").ConfigureAwait(false)}, Changes Uploaded={await FileSyncStatus.GetValueOfCounter("NumberOfChangesUploaded").ConfigureAwait(false)}, Changes Downloaded={await FileSyncStatus.GetValueOfCounter("NumberOfChangesDownloaded").ConfigureAwait(false)}, NumberOfFilesCached={await FileSyncStatus.GetValueOfCounter("NumberOfFilesCached").ConfigureAwait(false)}, totalBytesUploaded={await FileSyncStatus.GetValueOfCounter("TotalBytesUploaded").ConfigureAwait(false)}, totalBytesDownloaded={await FileSyncStatus.GetValueOfCounter("TotalBytesDownloaded").ConfigureAwait(false)} ");
                // Set last. TryStartFileSync sees SyncComplete and leaves the stage alone.
                FileSyncStatus.FileSyncStage = FileSyncStage.SyncComplete;
            }
            catch (Exception e)
            {
                _logger?.LogError(e.ToString());
                // Any exception in a stage ends the run as Stopped, with the exception text in the
                // log.
                FileSyncStatus.FileSyncStage = FileSyncStage.Stopped;
            }
            try
            {
                // After a cancelled run, the second error-log upload is skipped.
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }
                // Sends logs produced during this run. A failure here is only logged and does not
                // change the stage.
                await _fileSyncErrorLogSender.SendErrorLogsToServer(_crFileSyncClientOptions, _SRServerConnection);
            }
            catch (Exception e2)
            {
                _logger?.LogError(e2.ToString());
            }
        }

        /// <summary>
        /// Counts cache directory rows. Zero rows fails the gate, with a debug log.
        /// </summary>
        public async Task<bool> ClientIsConfiguredCorrectly()
        {
            var allFileSyncCacheDirectories = await _fileSyncCacheDirectoryRepository.FileSyncCacheDirectories().ConfigureAwait(false);

            if (allFileSyncCacheDirectories.Count == 0)
            {
                _logger?.LogDebug("No File Sync Cache Directories Configured");
                return false;
            }
            _logger?.LogDebug("Found " + allFileSyncCacheDirectories.Count.ToString() + " File Sync Cache Directories");
            return true;
        }

        /// <summary>
        /// A missing settings row counts as disabled, the same as Enabled being false.
        /// </summary>
        public async Task<bool> SynchingIsEnabled()
        {
            var fileSyncSetting = await _fileSyncSettingRepository.FileSyncSettings().ConfigureAwait(false);

            if (fileSyncSetting == null)
            {
                return false;
            }
            if (!fileSyncSetting.Enabled)
            {
                return false;
            }
            _logger?.LogDebug("File Syncing is Enabled");

            return true;
        }

        /// <summary>
        /// Defaults to false when there is no settings row. SetupFileSyncCache passes the result to
        /// the cache.
        /// </summary>
        public async Task<bool> MinimizeCaching()
        {
            var fileSyncSetting = await _fileSyncSettingRepository.FileSyncSettings().ConfigureAwait(false);

            if (fileSyncSetting == null)
            {
                return false;
            }
            return fileSyncSetting.MinimizeCaching;
        }

        /// <summary>
        /// Registers each existing top-level folder (every folder constant with a non-empty value
        /// that exists on disk) with the directory monitor. Without a monitor, or with no such
        /// folders, it does nothing.
        /// </summary>
        public async Task StartMonitoringFileSyncDirectories()
        {
            if (_fileSyncDirectoryMonitor == null)
            {
                return;
            }

            List<FileSyncTopLevelDirectory> topLevelDirs = await GetTopLevelFileSyncDirectories().ConfigureAwait(false);
            if (topLevelDirs.Count == 0)
            {
                _logger?.LogDebug("CRFileSyncClient-StartMonitoringFileSyncDirectories - No File Sync Directories Configured");
                return;
            }

            _logger?.LogDebug("CRFileSyncClient-StartMonitoringFileSyncDirectories - Found " + topLevelDirs.Count.ToString() + " File Sync Directories");
            foreach (FileSyncTopLevelDirectory ftd in topLevelDirs)
            {
                _fileSyncDirectoryMonitor.AddFileSyncDirectory(ftd.DirectoryPath);
            }
        }

        public async Task LockFileSyncTopicDirectoriesWithTiming()
        {
            var timer2 = TimingAnalyzer.Start("FileSyncCache LockFileSyncTopicDirectories");
            await LockFileSyncTopicDirectories().ConfigureAwait(false);
            timer2.Stop();
        }

        /// <summary>
        /// Locks the folder of each topic through LockFileSyncTopicDirectory, in repository order.
        /// </summary>
        private async Task LockFileSyncTopicDirectories()
        {
            if (_fileSyncDirectoryMonitor == null)
            {
                return;
            }

            foreach (IFileSyncTopic fst in await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false))
            {
                LockFileSyncTopicDirectory(fst);
            }
        }

        /// <summary>
        /// Only topics that own their folder path are locked, and only when the folder exists.
        /// Topics sharing a path without owning it are skipped.
        /// </summary>
        private void LockFileSyncTopicDirectory(IFileSyncTopic fst)
        {
            if (!fst.FolderPathOwner)
            {
                return;
            }

            FilePathApp fullDirName = fst.FolderPath;
            if (!_crio.Directory.Exists(fullDirName))
            {
                return;
            }
            _fileSyncDirectoryMonitor?.LockDirectory(fullDirName);
        }

        /// <summary>
        /// Unlocks every directory the monitor holds, not only topic folders.
        /// MoveAnyTopicsThatNeedMoved calls it before moving.
        /// </summary>
        public void UnLockFileSyncTopicDirectories()
        {
            _fileSyncDirectoryMonitor?.UnlockAllDirectories();
        }

        private void UnLockFileSyncTopicDirectory(IFileSyncTopic fst)
        {
            if (!fst.FolderPathOwner)
            {
                return;
            }

            FilePathApp fullDirName = fst.FolderPath;
            if (!_crio.Directory.Exists(fullDirName))
            {
                return;
            }

            _fileSyncDirectoryMonitor.UnlockDirectory(fullDirName);
        }

        /// <summary>
        /// Returns one entry per folder constant whose value is non-empty and exists on disk,
        /// pairing the constant's name with its path. Missing folders are left out.
        /// </summary>
        public async Task<List<FileSyncTopLevelDirectory>> GetTopLevelFileSyncDirectories()
        {
            var retval = new List<FileSyncTopLevelDirectory>();

            foreach (IFileSyncFolderConstant fsfc in await _fileSyncFolderConstantRepository.FileSyncFolderConstants().ConfigureAwait(false))
            {
                if (fsfc.FolderConstantValue.ToString() != "")
                {
                    if (_crio.Directory.Exists(fsfc.FolderConstantValue))
                    {
                        var ftd = new FileSyncTopLevelDirectory
                        {
                            DirectoryName = fsfc.FolderConstantName,
                            DirectoryPath = fsfc.FolderConstantValue
                        };
                        retval.Add(ftd);
                    }
                }
            }



            return retval;
        }

        /// <summary>
        /// Resolves a topic's folder location by replacing each token with its folder constant
        /// value and then taking the full path. If any token's constant comes back empty, the
        /// result is an empty path. UpdateClientTopic and the ownership methods treat an empty path
        /// as unresolved.
        /// </summary>
        private async Task<FilePathApp> GetFolderPathForTopic(string folderLocation)
        {
            var retval = new FilePathApp("");
            var noUnknownTokens = true;

            var tokensToTest = StringTokenHelper.ExtractTokensInParenthesis(folderLocation);
            if (tokensToTest.Count > 0)
            {
                // Replacement starts from the raw location, so text outside the tokens is kept as
                // written.
                retval = new FilePathApp(folderLocation);
                foreach (var tokenToTest in tokensToTest)
                {
                    var constantValue = await _fileSyncFolderConstantRepository.GetFolderConstant(tokenToTest).ConfigureAwait(false);
                    if (constantValue != "")
                    {
                        retval = retval.Replace(tokenToTest, constantValue);
                    }
                    else
                    {
                        noUnknownTokens = false;//error due to the folderconstant path not found - possibly mapped network drive that is not connected // might not be underneath the Local Machine Key so Constant would not exist
                        break;
                    }
                }
            }
            // All tokens resolved: the path is made absolute through the IO wrapper.
            if (noUnknownTokens)
            {
                return _crio.Path.GetFullPath(retval);
            }
            else
            {
                return new FilePathApp("");
            }
        }

        private bool FilesCouldNotBeMoved(IFileSyncTopic fileSyncTopic, List<string> files)
        {
            _logger?.LogError("CRFileSyncClient - FilesCouldNotBeMoved - NOT IMPLEMENTED");
            return false;
        }

        /// <summary>
        /// Finds the deepest owning topic whose folder is a prefix of the path, then returns every
        /// owning topic under that folder. With owners "C:\S\A" and "C:\S\A\B" and path
        /// "C:\S\A\B\x", the parent is "C:\S\A\B" and the result holds B and anything deeper.
        /// Returns null when the path is missing or no owner contains it.
        /// </summary>
        public async Task<List<IFileSyncTopic>?> GetFileSyncTopicForPath(FilePathApp path)
        {
            List<IFileSyncTopic>? retval = null;

            if (_crio.Directory.Exists(path))
            {
                var fullPath = _crio.Directory.GetDirectoryInfo(path).FullName;
                // This prefix test is culture-sensitive and case-sensitive, while the second query
                // below uses ordinal ignore-case.
                var exactTopics = (await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false)).Where(topic => fullPath.ToString().StartsWith(topic.FolderPath.ToString(), StringComparison.CurrentCulture) && topic.FolderPathOwner).ToList();
                if (exactTopics.Count > 0)
                {

                    // Sorted by folder path length, longest first, so index 0 is the deepest
                    // matching topic.
                    exactTopics.Sort((topic1, topic2) => topic2.FolderPath.Length.CompareTo(topic1.FolderPath.Length));
                    var parentTopic = exactTopics[0];
                    var topics = (await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false)).Where(topic => topic.FolderPath.ToString().StartsWith(parentTopic.FolderPath.ToString(), StringComparison.OrdinalIgnoreCase) && topic.FolderPathOwner).ToList();
                    retval = topics;
                }
            }

            return retval;
        }

        /// <summary>
        /// Replaces all filters with the "download nothing" set, removes every file sync file from
        /// disk, then purges the cache. The cache is built first if no run has created one yet.
        /// </summary>
        public async Task<bool> DeleteAllFileSyncFilesAndConvertToDownloadNothing()
        {
            if (_fileSyncCache == null)
            {
                await SetupFileSyncCache().ConfigureAwait(false);
            }

            await _fileSyncFileFilterRepository.DeleteAllFilters().ConfigureAwait(false);

            await _fileSyncFileFilterRepository.CreateDownloadNothingFilters().ConfigureAwait(false);
            // The two true arguments select which file rows are returned; every row returned is
            // removed from disk.
            var allfiles = await _fileSyncFileRepository.GetAllFileSyncFiles(true, true).ConfigureAwait(false);
            foreach (var file in allfiles)
            {
                await _fileSyncFileManager.RemoveFromDisk(file, _crio!).ConfigureAwait(false);
            }
            await _fileSyncCache.PurgeCache().ConfigureAwait(false);
            return false;
        }

        /// <summary>
        /// Creates exclude filters for the farm, which returns the affected topics, then
        /// reprocesses filters and purges files for each topic. The status stage goes from
        /// "Processing" to "Complete".
        /// </summary>
        public async Task RemoveFileSyncFilesForFarm(Guid farmID, RemoveFiles_Status removeFilesStatus)
        {
            await removeFilesStatus.SetStage("Processing").ConfigureAwait(false);
            var affectedTopics = await _fileSyncFileFilterRepository.CreateExcludeFarmFilters(farmID).ConfigureAwait(false);

            if (affectedTopics.Count > 0)
            {
                // Longest folder path first, so nested topics are handled before the topics that
                // contain them.
                affectedTopics = affectedTopics.OrderByDescending(x => x.FolderPath.Length).ToList();

                foreach (var affectedTopic in affectedTopics)
                {
                    await ProcessFilterChanges(affectedTopic, _fileSyncCache).ConfigureAwait(false);
                    await _fileSyncTopicRepository.PurgeFiles(affectedTopic, removeFilesStatus).ConfigureAwait(false);
                }
            }

            await removeFilesStatus.SetStage("Complete").ConfigureAwait(false);
        }

        /// <summary>
        /// Downloads one cache object by ID using the read credentials. fileID must be at least six
        /// characters or Substring throws. For "abcdef12" the key is
        /// "&lt;S3FolderName&gt;/ab/abcd/abcdef/abcdef12".
        /// </summary>
        public async Task Test2(string fileID, string destinationFileName)
        {
            var credentials = await _credentialsManager.GetFileCacheReadCredentials(CancellationToken.None).ConfigureAwait(false);

            var folder1 = fileID.Substring(0, 2);
            var folder2 = fileID.Substring(0, 4);
            var folder3 = fileID.Substring(0, 6);
            var dirName = $"{credentials.S3FolderName}/{folder1}/{folder2}/{folder3}/{fileID}";

            await _crs3.DownloadFileREST(credentials, dirName, new FilePathApp(destinationFileName), fileID).ConfigureAwait(false);
            return;
        }

        /// <summary>
        /// The reverse of RemoveFileSyncFilesForFarm: deletes the farm's exclude filters and
        /// reprocesses filters for the affected topics, longest path first. Files become
        /// SyncEnabled again, and auto or manual download files are requested through the cache.
        /// </summary>
        public async Task ReEnableFileSyncFilesForFarm(Guid farmID, ReEnableFiles_Status reEnableFilesStatus)
        {
            try
            {
                await reEnableFilesStatus.SetStage("Processing").ConfigureAwait(false);
                var affectedTopics = await _fileSyncFileFilterRepository.DeleteExcludeFarmFilters(farmID).ConfigureAwait(false);
                if (affectedTopics.Count > 0)
                {
                    affectedTopics = affectedTopics.OrderByDescending(x => x.FolderPath.Length).ToList();

                    foreach (var affectedTopic in affectedTopics)
                    {
                        await ProcessFilterChanges(affectedTopic, _fileSyncCache).ConfigureAwait(false);
                    }
                }
                await reEnableFilesStatus.SetStage("Complete").ConfigureAwait(false);
            }
            catch (Exception _)
            {
            }

        }

        /// <summary>
        /// Writes the crawl pipeline diagnostics if Setup has resolved them.
        /// </summary>
        public async Task WriteOutGetLocalChangesPipelineDiagnostics()
        {
            if (GetLocalChangesPipelineDiagnostics == null)
            {
                return;
            }
            await GetLocalChangesPipelineDiagnostics.WriteOutStatus().ConfigureAwait(false);
        }

        /// <summary>
        /// Handles files reported as added or changed under a topic. An existing record is checked
        /// for changes, a missing record is created from the file on disk, and an include filter is
        /// created either way. Paths that no longer exist are skipped. The step number in the error
        /// log shows where a failure happened.
        /// </summary>
        public async Task<bool> FilesAddedOrModified(IFileSyncTopic fileSyncTopic, List<FilePathApp> filePaths)
        {
            int step = 0;
            try
            {
                // Rebuilds the cache so the change check and record creation have a current cache
                // to queue uploads against.
                await SetupFileSyncCache().ConfigureAwait(false);
                // All filters are loaded once and passed to each include-filter call.
                var allFilters = await _fileSyncFileFilterRepository.FileSyncFileFilters().ConfigureAwait(false);
                step = 1;
                foreach (var filePath in filePaths)
                {
                    step = 2;
                    ICRFileInfo fileInfo = _crio.File.GetFileInfo(filePath);
                    step = 3;
                    if (fileInfo.Exists)
                    {
                        step = 4;
                        // Records are matched by the file's full path.
                        IFileSyncFile? filesyncfile = _fileSyncFileRepository.GetFileSyncFile(fileInfo.FullName);
                        if (filesyncfile != null)
                        {
                            step = 5;
                            if (fileSyncTopic == null)
                            {
                                _logger?.LogError("CRFileSyncClient.cs - FilesAddedOrModified Error2342342: fileSyncTopic == null");
                            }
                            if (_fileSyncCache == null)
                            {
                                _logger?.LogError("CRFileSyncClient.cs - FilesAddedOrModified Error2342631: fileSyncCache == null");
                            }
                            if (_crFileSyncClientOptions == null)
                            {
                                _logger?.LogError("CRFileSyncClient.cs - FilesAddedOrModified Error23412987: fileSyncClientOptions == null");
                            }
                            await _fileSyncFileManager.CheckIfChanged(filesyncfile, fileSyncTopic, _crio, fileInfo, null, _fileSyncCache, false, _crFileSyncClientOptions).ConfigureAwait(false);

                            step = 6;
                        }
                        else
                        {

                            try
                            {
                                var result = await _fileSyncFileManager.CreateFromFileFoundOnDisk(fileSyncTopic, _crio, fileInfo, null, _fileSyncFileRepository, _fileSyncCache, false, _crFileSyncClientOptions).ConfigureAwait(false);
                                filesyncfile = result.FileSyncFile;
                            }
                            catch (Exception exception)
                            {
                                // A failure to create the record is logged here, and the loop
                                // continues to the include-filter step.
                                _logger?.LogError($"CRFileSyncClient.cs - FilesAddedOrModified Error5647456:{exception}");
                            }
                        }
                        step = 7;
                        await _fileSyncFileFilterRepository.CreateFilterToIncludeFileInFileSync(filesyncfile, _clientDeviceUser!, allFilters).ConfigureAwait(false);
                        step = 8;
                    }
                }
            }
            catch (Exception e)
            {
                _logger?.LogError($"CRFileSyncClient.cs - FilesAddedOrModified Error345345 at step {step}:{e}");

                throw e;
            }
            return true;
        }

        /// <summary>
        /// For each record, deletes the file on disk if present, marks the record Downloaded and
        /// saves it if it was not, then removes the record through the file manager.
        /// </summary>
        public async Task<bool> DeleteFiles(List<IFileSyncFile> fileSyncFiles)
        {
            foreach (var fsf in fileSyncFiles)
            {
                if (_crio.File.GetFileInfo(fsf.FilePath).Exists)
                {
                    _crio.File.Delete(fsf.FilePath);
                }

                if (!fsf.Downloaded)
                {
                    fsf.Downloaded = true;
                    fsf.Save();
                }
                await _fileSyncFileManager.DeleteFileSyncFile(fsf).ConfigureAwait(false);
            }
            return false;
        }

        /// <summary>
        /// Logs each folder location that the repository reports as claimed by more than one topic,
        /// and returns true when there is at least one.
        /// </summary>
        private async Task<bool> CheckForConflictingTopics()
        {
            var timer1 = TimingAnalyzer.Start("CRFileSyncClient - CheckForConflictingTopics");
            List<string> folderNames = await _fileSyncTopicRepository.GetConflictingTopicFolderLocations().ConfigureAwait(false);
            foreach (string s in folderNames)
            {
                _logger?.LogError("ERROR9845 FileSyncTopicConflict For FolderLocation=" + s + " ");
            }

            timer1.Stop();

            return (folderNames.Count > 0);
        }

        /// <summary>
        /// Refreshes local topics from the server only when the server's change timestamp for the
        /// contact is newer than the one saved after the last refresh.
        /// </summary>
        private async Task ConfigureAvailableTopics(IContact? contact, List<string> topicTypes, CancellationTokenSource cancellationTokenSource)
        {
            var timer1 = TimingAnalyzer.Start("ClientDeviceUser_FileSync.ConfigureAvailableTopics");

            if (_cancellationSource.IsCancellationRequested)
            {
                return;
            }
            var fileSyncSavedStatus = await _fileSyncSavedStatusRepository.Get().ConfigureAwait(false);
            (var timeStampDiffers, var newLastClientDeviceChangedTimeStamp) = await CheckIfAnyTopicsHaveChangedOnTheServer(contact, fileSyncSavedStatus, cancellationTokenSource.Token).ConfigureAwait(false);
            if (timeStampDiffers)
            {
                await ReConfigureTopics(topicTypes, cancellationTokenSource, newLastClientDeviceChangedTimeStamp, fileSyncSavedStatus).ConfigureAwait(false);
            }

            timer1.Stop();
        }

        /// <summary>
        /// A null topic list (cancelled, empty response or server errors) returns before the
        /// timestamp is saved, so the next run asks again. The timestamp is saved only after topics
        /// are processed and stale ones made inactive.
        /// </summary>
        private async Task ReConfigureTopics(List<string> topicTypes, CancellationTokenSource cancellationTokenSource, long newLastClientDeviceChangedTimeStamp, IFileSyncSavedStatus fileSyncSavedStatus)
        {
            List<FileSyncTopic_V1>? serverTopics = await RequestTopicsFromServer(topicTypes, cancellationTokenSource).ConfigureAwait(false);
            if (serverTopics == null)
            {
                return;
            }
            SortTopicsByPathLengthWithLongestFirst(serverTopics);
            await ProcessTopicsFromServer(fileSyncSavedStatus, cancellationTokenSource, serverTopics);
            await MakeTopicsInactiveThatWereNotReceivedFromServer(serverTopics).ConfigureAwait(false);
            fileSyncSavedStatus.LastClientDeviceChangedTimeStamp = newLastClientDeviceChangedTimeStamp;
            await fileSyncSavedStatus.Save().ConfigureAwait(false);
        }

        private async Task<(bool timeStampDiffers, long timeStamp)> CheckIfAnyTopicsHaveChangedOnTheServer(IContact? contact, IFileSyncSavedStatus fileSyncSavedStatus, CancellationToken cancellationToken)
        {
            // Asks the server for the contact's latest topic change time in ticks.
            var resultFromServer = await GetFileSyncContactChangedTimeStampRequest.GetFileSyncContactChangedTimeStamp(_SRServerConnection, contact.ContactID, cancellationToken).ConfigureAwait(false);
            var timeStampFromServer = 0L;
            if (resultFromServer != null)
            {
                // A failed or missing response gives 0, which is not greater than any saved
                // non-negative value, so no refresh happens. With saved 500 and server 600, the
                // result is (true, 600).
                timeStampFromServer = resultFromServer.Success ? resultFromServer.TimeStampTicks : 0;
            }
            var timeStampDiffers = timeStampFromServer > fileSyncSavedStatus.LastClientDeviceChangedTimeStamp;
            return (timeStampDiffers, timeStampFromServer);
        }

        /// <summary>
        /// Returns the server's topics, or null when cancelled, when no response came, or when the
        /// response has Errors set.
        /// </summary>
        private async Task<List<FileSyncTopic_V1>?> RequestTopicsFromServer(List<string> topicTypes, CancellationTokenSource cancellationTokenSource)
        {
            var jsonResultFromServer = await GetTopicsFromServer3(topicTypes, cancellationTokenSource.Token).ConfigureAwait(false);
            if (cancellationTokenSource.IsCancellationRequested)
            {
                return null;
            }
            if (jsonResultFromServer == null)
            {
                return null;
            }

            if (!jsonResultFromServer.Errors)
            {
                return (jsonResultFromServer.Topics);
            }
            return null;
        }

        /// <summary>
        /// Processes topics one at a time and stops between topics on cancellation. Topics already
        /// processed stay updated.
        /// </summary>
        private async Task ProcessTopicsFromServer(IFileSyncSavedStatus fileSyncSavedStatus, CancellationTokenSource cancellationTokenSource, List<FileSyncTopic_V1> serverTopics)
        {
            // update topics on server
            foreach (FileSyncTopic_V1 serverTopic in serverTopics)
            {
                if (cancellationTokenSource.IsCancellationRequested)
                {
                    return;
                }
                await ProcessTopicFromServer(serverTopic).ConfigureAwait(false);
            }
        }

        private void SortTopicsByPathLengthWithLongestFirst(List<FileSyncTopic_V1> serverTopics)
        {
            serverTopics.Sort((topic1, topic2) => topic1.FolderLocation.Length.CompareTo(topic2.FolderLocation.Length));
        }

        /// <summary>
        /// Active local topics whose ID is missing from the server list are set inactive, not
        /// deleted. Purging happens later through the inactive-topic maintenance flag or an
        /// ownership conflict.
        /// </summary>
        private async Task MakeTopicsInactiveThatWereNotReceivedFromServer(List<FileSyncTopic_V1> serverTopics)
        {
            var active_ClientTopics = (await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false)).Where(t => t.Active).ToList();
            foreach (IFileSyncTopic fileSyncTopic in active_ClientTopics)
            {
                if (!serverTopics.Any(t => t.FileSyncTopicID == fileSyncTopic.FileSyncTopicID))
                {
                    fileSyncTopic.Active = false;
                    await fileSyncTopic.Save().ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Server topics whose location contains any of these four tokens are skipped.
        /// </summary>
        private List<string> FolderLocationInvalidList()
        {
            return new List<string> { "{CompanyName}", "{FarmName}", "{FieldName}", "{CompanyFilesDirectory}" };
        }

        /// <summary>
        /// Matching is done on the raw FolderLocation text, before any token is resolved.
        /// </summary>
        private bool FileSyncFolderLocationIsInvalid(FileSyncTopic_V1 serverTopic)
        {
            return serverTopic.FolderLocation.ContainsAnyOf(FolderLocationInvalidList());
        }

        private async Task ProcessTopicFromServer(FileSyncTopic_V1 serverTopic)
        {
            // A skipped topic is neither created nor updated locally. If it existed before,
            // MakeTopicsInactiveThatWereNotReceivedFromServer does not touch it, because its ID is
            // still in the server list.
            if (FileSyncFolderLocationIsInvalid(serverTopic))
            {
                _ = string.Join(",", FolderLocationInvalidList());
                return;
            }

            // The code treats GetByID as returning an object whose ExistsInDatabase flag tells an
            // existing row apart from an unsaved one.
            IFileSyncTopic? clientTopic = await _fileSyncTopicRepository.GetByID(serverTopic.FileSyncTopicID).ConfigureAwait(false);
            if (clientTopic.ExistsInDatabase)
            {
                await UpdateClientTopic(serverTopic, clientTopic).ConfigureAwait(false);
            }
            else
            {
                clientTopic = await CreateNewTopicFromServerTopic(serverTopic).ConfigureAwait(false);
            }
            // Locks the owned folder straight away when a monitor is present.
            LockFolderPathForTopic(clientTopic);
        }

        /// <summary>
        /// Skips topics with an empty path, topics that do not own their path, and runs without a
        /// monitor.
        /// </summary>
        private void LockFolderPathForTopic(IFileSyncTopic fileSyncTopic)
        {
            if ((fileSyncTopic.FolderPath.ToString() != "") && fileSyncTopic.FolderPathOwner && _fileSyncDirectoryMonitor != null)
            {
                _fileSyncDirectoryMonitor.LockDirectory(fileSyncTopic.FolderPath);
            }
        }

        /// <summary>
        /// Copies changed server fields onto the local topic and saves only when something
        /// differed. A location change whose new resolved path differs becomes a pending move
        /// (MoveToFolderPath) when the topic owns a non-empty current path. Otherwise the path and
        /// ownership are set at once. Inactive topics are reactivated.
        /// </summary>
        private async Task<bool> UpdateClientTopic(FileSyncTopic_V1 serverTopic, IFileSyncTopic clientTopic)
        {
            bool changesFound = false;

            if (clientTopic.CanDelete != serverTopic.CanDelete)
            {
                changesFound = true;
                clientTopic.CanDelete = serverTopic.CanDelete;
            }

            if (clientTopic.CanRead != serverTopic.CanRead)
            {
                changesFound = true;
                clientTopic.CanRead = serverTopic.CanRead;
            }

            if (clientTopic.CanWrite != serverTopic.CanWrite)
            {
                changesFound = true;
                clientTopic.CanWrite = serverTopic.CanWrite;
            }

            if (clientTopic.Description != serverTopic.Description)
            {
                changesFound = true;
                clientTopic.Description = serverTopic.Description;
            }

            if (clientTopic.TopicType != serverTopic.TopicType)
            {
                changesFound = true;
                clientTopic.TopicType = serverTopic.TopicType;
            }

            // Only a change in the raw location triggers path work; permission or description
            // changes alone never move folders.
            if (clientTopic.FolderLocation != serverTopic.FolderLocation)
            {
                changesFound = true;
                clientTopic.FolderLocation = serverTopic.FolderLocation;

                var originalFolderPath = clientTopic.FolderPath;
                var newfolderPath = await GetFolderPathForTopic(clientTopic.FolderLocation).ConfigureAwait(false);
                // The folder path is compared after token resolution, so a location edit that
                // resolves to the same path does not move anything.
                if (originalFolderPath != newfolderPath)
                {
                    if (clientTopic.FolderPathOwner)
                    {
                        if ((originalFolderPath != newfolderPath) && (originalFolderPath.ToString() != ""))
                        {
                            // The move is recorded, not done here. MoveAnyTopicsThatNeedMoved
                            // carries it out later in the same run, after any earlier move error
                            // is cleared.
                            clientTopic.MoveToFolderPath = (newfolderPath);
                            clientTopic.MoveToFolderError = false;
                            clientTopic.MoveToFolderErrorMessage = "";
                        }
                        else
                        {
                            await SetFolderPathAndFolderPathOwnerAndDeleteInactiveTopicsIfNecessary(clientTopic).ConfigureAwait(false);
                        }
                    }
                    else
                    {
                        // A topic that does not own its folder has no folder of its own to move,
                        // so it just takes the new path and ownership is worked out again.
                        await SetFolderPathAndFolderPathOwnerAndDeleteInactiveTopicsIfNecessary(clientTopic).ConfigureAwait(false);
                    }
                }
                else
                {
                    // The path came back the same, so any pending move left from an earlier
                    // location is cancelled.
                    if (clientTopic.MoveToFolderPath.ToString() != "")
                    {
                        clientTopic.MoveToFolderPath = (new FilePathApp(""));
                    }
                }
            }



            if (clientTopic.IsOwner != serverTopic.IsOwner)
            {
                changesFound = true;
                clientTopic.IsOwner = serverTopic.IsOwner;
            }

            // A topic sent by the server is active, so a topic made inactive in an earlier refresh
            // comes back here.
            if (!clientTopic.Active)
            {
                changesFound = true;
                clientTopic.Active = true;
            }

            if (changesFound)
            {
                await clientTopic.Save().ConfigureAwait(false);
            }


            return (changesFound);
        }

        /// <summary>
        /// Builds a local topic from a server topic. It is marked Locked and NewTopic with no
        /// parent, and its path and ownership are worked out before the first save. An owning
        /// topic's folder is created on disk, and any creation error is ignored.
        /// </summary>
        private async Task<IFileSyncTopic> CreateNewTopicFromServerTopic(FileSyncTopic_V1 serverTopic)
        {
            IFileSyncTopic clientTopic = _fileSyncTopicRepository.CreateNew();

            clientTopic.Active = true;
            clientTopic.CanDelete = serverTopic.CanDelete;
            clientTopic.CanRead = serverTopic.CanRead;
            clientTopic.CanWrite = serverTopic.CanWrite;
            clientTopic.CompanyID = serverTopic.CompanyID;
            clientTopic.Description = serverTopic.Description;
            clientTopic.FarmID = serverTopic.FarmID;
            clientTopic.FieldID = serverTopic.FieldID;
            clientTopic.FileSyncTopicID = serverTopic.FileSyncTopicID;
            clientTopic.FolderLocation = serverTopic.FolderLocation;

            // Runs before the save, so the new row already has its resolved FolderPath and owner
            // flag when first stored.
            await SetFolderPathAndFolderPathOwnerAndDeleteInactiveTopicsIfNecessary(clientTopic).ConfigureAwait(false);

            clientTopic.IsOwner = serverTopic.IsOwner;
            clientTopic.Locked = true;
            clientTopic.ParentObjectType = "";
            clientTopic.ParentTopicID = Guid.Empty;
            clientTopic.PathRelativeToParent = "";
            clientTopic.TopicType = serverTopic.TopicType;
            clientTopic.NewTopic = true;
            await clientTopic.Save().ConfigureAwait(false);

            // Only the owner creates the folder; a topic that shares an owned path relies on the
            // owner's folder.
            if (clientTopic.FolderPathOwner)
            {
                try
                {
                    _crio.Directory.CreateDirectoryIfItDoesntExist(clientTopic.FolderPath);
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            return (clientTopic);
        }

        private async Task<GetFileSyncTopics3ResultDTO?> GetTopicsFromServer3(List<string> topicTypes, CancellationToken cancelToken)
        {
            // The device-type string decides which topics the server returns.
            var deviceTypes = GetDeviceTypes(_crFileSyncClientOptions.ClientType, _crFileSyncClientOptions.TopicSelection);
            return await GetFileSyncTopics3Request.GetFileSyncTopics3(_SRServerConnection, deviceTypes, topicTypes, cancelToken).ConfigureAwait(false);
        }

        /// <summary>
        /// iOS, Android and WinUI always ask for "Mobile", whatever the topic selection. Other
        /// clients ask for "DesktopAll" for "All", "DesktopOnlySynched" for "OnlySynched", and
        /// "Desktop" for anything else, including an empty selection.
        /// </summary>
        private string GetDeviceTypes(CRFileSyncClientType clientType, string topicSelection)
        {
            if (clientType == CRFileSyncClientType.iOS)
            {
                return "Mobile";
            }
            if (clientType == CRFileSyncClientType.Android)
            {
                return "Mobile";
            }
            if (clientType == CRFileSyncClientType.WinUI)
            {
                return "Mobile";
            }
            if (topicSelection == "All")
            {
                return "DesktopAll";
            }
            if (topicSelection == "OnlySynched")
            {
                return "DesktopOnlySynched";
            }
            return "Desktop";
        }

        /// <summary>
        /// True when a different topic ID owns exactly the same FolderPath.
        /// </summary>
        private async Task<bool> AnotherFileSyncTopicOwnsTheSameFolderPath(IFileSyncTopic fileSyncTopic)
        {
            return (await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false)).Any(t => (t.FolderPathOwner == true) && (t.FolderPath == fileSyncTopic.FolderPath) && (t.FileSyncTopicID != fileSyncTopic.FileSyncTopicID));
        }

        /// <summary>
        /// Resolves the folder path and claims ownership when no other topic owns that path. If
        /// another does, a sole inactive owner is purged and its folder emptied, then ownership is
        /// checked again. An active owner keeps the path and this topic stays a non-owner.
        /// </summary>
        private async Task SetFolderPathAndFolderPathOwnerAndDeleteInactiveTopicsIfNecessary(IFileSyncTopic fileSyncTopic)
        {
            fileSyncTopic.FolderPath = await GetFolderPathForTopic(fileSyncTopic.FolderLocation).ConfigureAwait(false); //-- if this uses an invalid constant it will be blank
            fileSyncTopic.FolderPathOwner = !await AnotherFileSyncTopicOwnsTheSameFolderPath(fileSyncTopic).ConfigureAwait(false);
            //-- but if another exists that has that folderpathowner then we need to see if that topic is inactive and should be deleted
            if ((fileSyncTopic.FolderPath.ToString() != "") && (!fileSyncTopic.FolderPathOwner))
            {
                await DeleteAnyInactiveTopicsForFolderPath(fileSyncTopic).ConfigureAwait(false);
                fileSyncTopic.FolderPathOwner = !await AnotherFileSyncTopicOwnsTheSameFolderPath(fileSyncTopic).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Acts only when exactly one other topic owns the path and that topic is inactive. The
        /// topic is purged and the shared folder emptied. With two or more other owners, nothing is
        /// removed.
        /// </summary>
        private async Task DeleteAnyInactiveTopicsForFolderPath(IFileSyncTopic fileSyncTopic)
        {
            var topicsWithTheSameFolderPath = (await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false)).Where(t => (t.FolderPathOwner == true) && (t.FolderPath == fileSyncTopic.FolderPath) && (t.FileSyncTopicID != fileSyncTopic.FileSyncTopicID)).ToList();
            if (topicsWithTheSameFolderPath.Count == 1)
            {
                var otherTopic = topicsWithTheSameFolderPath[0];
                if (!otherTopic.Active)
                {
                    await _fileSyncTopicRepository.PurgeFileSyncTopic2(otherTopic).ConfigureAwait(false);
                    // Empties the folder at the shared path, clearing the old topic's files before
                    // the new topic takes ownership.
                    _crio.Directory.EmptyDirectory(fileSyncTopic.FolderPath);
                }
            }
        }

        /// <summary>
        /// Copies files that are in the cache but not yet in place into each active topic's folder,
        /// stopping between topics and between files on cancellation.
        /// </summary>
        private async Task CopyCachedFiles(FileSyncCache fileSyncCache)
        {
            var timer1 = TimingAnalyzer.Start("CRFileSyncClient CopyCachedFiles");
            var alltopics = await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false);
            foreach (IFileSyncTopic fst in alltopics)
            {
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }
                if (fst.Active)
                {
                    await CopyCachedFilesForFileSyncTopic(fst, fileSyncCache).ConfigureAwait(false);
                }
            }
            timer1.Stop();
        }

        private async Task CopyCachedFilesForFileSyncTopic(IFileSyncTopic fileSyncTopic, FileSyncCache fileSyncCache)
        {
            // Only records not yet marked Downloaded are considered.
            var topicfiles = await _fileSyncTopicRepository.GetFileSyncFilesNotDownloaded(fileSyncTopic).ConfigureAwait(false);
            if (topicfiles.Count > 0)
            {
                foreach (IFileSyncFile fsf in topicfiles)
                {
                    if (_cancellationSource.IsCancellationRequested)
                    {
                        return;
                    }
                    string checksum = fsf.SHA1Checksum;
                    // A record without a checksum cannot be found in the cache, so it is skipped
                    // and stays not downloaded.
                    if (checksum != "")
                    {
                        FilePathApp incachefilepath = fileSyncCache.FileExistsInCache(checksum, fsf.FileSize, checksum);
                        // An empty path means the cache does not hold the file; the record is left
                        // for a later run.
                        if (incachefilepath.ToString() != "")
                        {
                            var factoryResult = await _fileSyncFileManager.CopyFromSourceFilePath(fsf, incachefilepath, _crio, _crFileSyncClientOptions, "td2").ConfigureAwait(false);
                            if (factoryResult.Success)
                            {
                                // Clients that can set file dates store the server's change ticks.
                                // Others store the date the copied file actually got on disk, so
                                // the local change check compares against what is really there.
                                fsf.FileDateChangedTicksLocal = _crFileSyncClientOptions.CanSetFileDates ? fsf.FileDateChangedTicks : factoryResult.FileDateChanged.Ticks;
                                fsf.Downloaded = true;
                                fsf.Replacing = false;
                                fsf.AddLineToOpDiagnostics("Trace5099");
                                await fsf.SaveAsync().ConfigureAwait(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Downloads a chosen set of files outside a full sync. It replaces _cancellationSource and
        /// enables sync for each file. Files already in the cache are copied into place, and the
        /// rest are queued to a new transferer with duplicates merged by checksum and the byte
        /// limit enforced. It then waits until the transferer reports Finished. Errors are logged
        /// with the section reached and thrown again.
        /// </summary>
        public async Task<bool> DownloadFileSyncFiles(List<IFileSyncFile> fileSyncFiles)
        {
            int errorSection = 0;
            try
            {
                // A fresh source for this download. StopFileSync now cancels this source, not one
                // a sync run was given earlier.
                _cancellationSource = new CancellationTokenSource();

                List<IFileSyncFileFilter> allFilters = await _fileSyncFileFilterRepository.FileSyncFileFilters().ConfigureAwait(false);
                var filesSyncFilesToDownload = new List<IFileSyncFile>();

                //-------------------
                //Create Filters to include File Sync Files and add to list of files to download
                //------------------

                errorSection = 1;
                foreach (IFileSyncFile fileSyncFile in fileSyncFiles)
                {
                    // Downloaded or deleted records are left out of the download list.
                    if (!fileSyncFile.Downloaded)
                    {
                        if (!fileSyncFile.Deleted)
                        {
                            if (!fileSyncFile.SyncEnabled)
                            {
                                // Creates an include filter for a file that is currently excluded,
                                // using all filters loaded above.
                                IFileSyncFileFilter? fileSyncFileFilter = await _fileSyncFileFilterRepository.CreateFilterToIncludeFileInFileSync(fileSyncFile, _clientDeviceUser, allFilters).ConfigureAwait(false);
                                // SyncEnabled is set and saved here when it is still false after
                                // the filter is created.
                                if (!fileSyncFile.SyncEnabled)
                                {
                                    fileSyncFile.SyncEnabled = true;
                                    await fileSyncFile.SaveAsync().ConfigureAwait(false);
                                }
                            }
                            filesSyncFilesToDownload.Add(fileSyncFile);
                        }
                    }
                }

                errorSection = 2;

                // The cache is rebuilt before it is used for lookups and download targets.
                await SetupFileSyncCache().ConfigureAwait(false);

                //-------------------
                //Download the Files that Exist Locally
                //------------------

                errorSection = 4;

                //--Setup file transferer
                _fileSyncFileStore.Configure(_credentialsManager);
                var fileTransferer = _serviceProvider.GetRequiredService<FileSync_S3_FileTransfer_Pipeline>();
                fileTransferer.Setup(this, _fileSyncCache, _cancellationSource, _crFileSyncClientOptions, _fileSyncFileStore);
                // start file transferer

                Task.Run(async () =>
                {
                    await fileTransferer.Start().ConfigureAwait(false);
                });

                errorSection = 5;
                var filestodownload = new List<IFileSyncCachedFile>();

                foreach (IFileSyncFile fileSyncFile in filesSyncFilesToDownload)
                {
                    // The checksum is used for the cache lookup, so any earlier download of
                    // identical content is reused.
                    FilePathApp incachefilepath = _fileSyncCache.FileExistsInCache(fileSyncFile.SHA1Checksum, fileSyncFile.FileSize, fileSyncFile.SHA1Checksum);
                    if (incachefilepath.ToString() != "")
                    {
                        var factoryResult = await _fileSyncFileManager.CopyFromSourceFilePath(fileSyncFile, incachefilepath, _crio, _crFileSyncClientOptions, "td1").ConfigureAwait(false);
                        if (factoryResult.Success)
                        {
                            fileSyncFile.Downloaded = true;
                            fileSyncFile.Replacing = false;
                            fileSyncFile.AddLineToOpDiagnostics("Trace1057");
                            fileSyncFile.FileDateChangedTicksLocal = _crFileSyncClientOptions.CanSetFileDates ? fileSyncFile.FileDateChangedTicks : factoryResult.FileDateChanged.Ticks;
                            await fileSyncFile.SaveAsync().ConfigureAwait(false);
                        }
                    }
                    else
                    {
                        // Files not in the cache get a cached-file entry to download. A null entry
                        // is logged and that file is skipped.
                        var newCachedFile = await _fileSyncCache.CreateCachedFileToDownload(fileSyncFile.SHA1Checksum, fileSyncFile.FileSize, false, true).ConfigureAwait(false);
                        if (newCachedFile != null)
                        {
                            // Two records with the same checksum share one download. Three files
                            // with checksums X, X and Y give two download requests.
                            if (!filestodownload.Any(cf => cf.SHA1Checksum == newCachedFile.SHA1Checksum))
                            {
                                filestodownload.Add(newCachedFile);
                            }
                        }
                        else
                        {
                            var msg = "ERR32247 - DownloadFileSyncFiles, Tried adding newCachedFile that was null";
                            _logger?.LogError(msg);
                        }
                    }
                }

                errorSection = 6;
                //-------------------
                //Download the Files that Don't Exist Locally
                //------------------
                if (filestodownload.Count > 0)
                {
                    foreach (IFileSyncCachedFile filetodownload in filestodownload)
                    {
                        var errorSection2 = 0;
                        try
                        {
                            errorSection2 = 1;
                            // A maximum of 0 or less means no limit. With 900 bytes on the
                            // machine, a 200-byte file and a 1000-byte maximum, the total would be
                            // 1100, so queueing stops and the remaining files are not requested.
                            if (await FileSyncStatus.GetMaxBytesOnMachine().ConfigureAwait(false) > 0)
                            {
                                var totalBytesOnMachine = await FileSyncStatus.GetTotalBytesOnMachine().ConfigureAwait(false);
                                var totalSpaceNeeded = totalBytesOnMachine + filetodownload.FileSize;
                                if (totalSpaceNeeded > await FileSyncStatus.GetMaxBytesOnMachine().ConfigureAwait(false))
                                {
                                    _logger?.LogDebug("Download limit reached");
                                    break;
                                }
                            }
                            errorSection2 = 2;
                            // The cached file is marked as downloading and due for copying into
                            // directories before the request is queued.
                            filetodownload.Downloading = true;
                            filetodownload.NeedsCopiedToDirectories = true;
                            await filetodownload.Save().ConfigureAwait(false);
                            var dr = new CRFileSyncDownloadRequest();

                            errorSection2 = 3;
                            // The download target is the cache file named for the checksum, and
                            // the checksum also serves as the file identifier on the server.
                            dr.DestinationFilePath = _fileSyncCache.GetDestinationFileName(filetodownload.SHA1Checksum);
                            errorSection2 = 4;
                            dr.FileIdentifier = filetodownload.SHA1Checksum;
                            dr.Sha1CheckSum = filetodownload.SHA1Checksum;
                            errorSection2 = 5;
                            dr.fileSyncCachedFile = filetodownload;

                            errorSection2 = 6;
                            await fileTransferer.AddDownloadRequest(dr).ConfigureAwait(false);
                        }
                        catch (Exception exception)
                        {
                            var msg = $"ERR32248 - DownloadFileSyncFiles, ErrorSection2={errorSection2}, msg={exception}";
                            _logger?.LogError(msg);
                            throw exception;
                        }
                    }
                }

                errorSection = 7;

                // Marks the end of requests. The loop below polls every 200 ms until the
                // downloader reports Finished.
                await fileTransferer.DoneAddingFilesToTransfer().ConfigureAwait(false);

                errorSection = 8;

                while ((await fileTransferer.GetDownloaderState()) != FileSyncFileTransfererState.Finished)
                {
                    await Task.Delay(200).ConfigureAwait(false);
                }

                errorSection = 9;
            }
            catch (Exception e)
            {
                var msg = $"ERR32250 - DownloadFileSyncFiles, ErrorSection={errorSection}, msg={e}";
                _logger?.LogError(msg);
                throw e;
            }
            return true;
        }

        /// <summary>
        /// Reprocesses filters for each topic whose FiltersChanged flag is set.
        /// </summary>
        private async Task<bool> ApplyFilterChanges(FileSyncCache fileSyncCache)
        {
            var timer1 = TimingAnalyzer.Start("ClientDeviceUser_FileSync.ApplyFilterChanges");
            var topics_with_changed_filters = (await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false)).Where(fst => fst.FiltersChanged == true).ToList();

            foreach (IFileSyncTopic topic in topics_with_changed_filters)
            {
                await ProcessFilterChanges(topic, fileSyncCache).ConfigureAwait(false);
            }
            timer1.Stop();

            return false;
        }

        /// <summary>
        /// Updates file flags first and clears FiltersChanged afterwards. If the file pass throws,
        /// the flag stays set and the topic is reprocessed next time.
        /// </summary>
        private async Task ProcessFilterChanges(IFileSyncTopic fileSyncTopic, FileSyncCache fileSyncCache)
        {
            await CheckFilterChangesToFileSyncFiles(fileSyncTopic, fileSyncCache).ConfigureAwait(false);
            // The topic is reloaded before the flag is cleared, so the save writes the stored
            // values plus the cleared flag.
            await fileSyncTopic.Reload().ConfigureAwait(false);
            fileSyncTopic.FiltersChanged = false;
            await fileSyncTopic.Save().ConfigureAwait(false);
        }

        /// <summary>
        /// Matches each non-directory file against the topic's filters by relative path and flips
        /// SyncEnabled where it disagrees. A file newly included is requested for download only if
        /// it is marked AutoDownload or ManualDownload. A file newly excluded is only saved with
        /// SyncEnabled false; it is not removed here.
        /// </summary>
        private async Task CheckFilterChangesToFileSyncFiles(IFileSyncTopic fileSyncTopic, FileSyncCache fileSyncCache)
        {
            List<IFileSyncFileFilter> topicFileFilters = await _fileSyncTopicRepository.FileSyncFileFiltersAsync(fileSyncTopic).ConfigureAwait(false);

            var fileSyncFiles = (await _fileSyncTopicRepository.GetFileSyncFiles(fileSyncTopic, true).ConfigureAwait(false)).Where(fsf => fsf.IsDirectory == false).ToList();
            foreach (IFileSyncFile fileSyncFile in fileSyncFiles)
            {
                // true means the topic's filters exclude this relative path.
                bool excludedFromSync = IFileSyncFileFilter_Manager.FileExcludedFromSync(topicFileFilters, fileSyncFile.RelativePath);
                //-- the file is already marked excluded from sync yet there is no filters which would exclude it - so mark it includexd from sync
                //-- the file is marked as included in the sync yet according to the current filters it should be excluded
                if (fileSyncFile.SyncEnabled != (!excludedFromSync))
                {
                    fileSyncFile.SyncEnabled = !excludedFromSync;
                    await fileSyncFile.SaveAsync().ConfigureAwait(false);
                    if (fileSyncFile.SyncEnabled)//--needs downloaded
                    {
                        if (fileSyncFile.IsDirectory)
                        {
                            _fileSyncFileManager.CreateOrDeleteDirectory(fileSyncFile, fileSyncCache, false, _crio, _crFileSyncClientOptions);
                        }
                        else
                        {
                            //- ManualDownload - files marked as manual download will still be downloaded during maintenance - so they are available at endofday - (Disconnected mode)
                            //- BUT filters rule above them
                            if (fileSyncFile.AutoDownload || fileSyncFile.ManualDownload)
                            {
                                await _fileSyncFileManager.RequestFile(fileSyncFile, fileSyncCache, false, _crio, _crFileSyncClientOptions, FileSyncStatus).ConfigureAwait(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flag-gated catch-up that gives folder ownership to topics that should hold it. Errors
        /// are logged, and the flag is removed whether or not the pass succeeded, so the pass is
        /// not retried.
        /// </summary>
        private async Task Maintenance_FileSyncTopicFolderPathOwner()
        {
            string maintenanceFlagName = "CatchupFileSyncTopicFolderPathOwner";
            var maintenanceFlagExists = await _fileSyncMaintenanceRepository.MaintenanceFlagExists(maintenanceFlagName).ConfigureAwait(false);
            if (maintenanceFlagExists)
            {
                try
                {
                    var allFileSyncTopics = await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false);
                    foreach (var fileSyncTopic in allFileSyncTopics)
                    {
                        await Maintenance_CheckIfFileSyncTopicShouldBeFolderPathOwner(fileSyncTopic, allFileSyncTopics).ConfigureAwait(false);

                    }
                }
                catch (Exception e)
                {
                    _logger?.LogError($"CRFileSyncClient - {maintenanceFlagName}- Error - {e}");
                }

                await _fileSyncMaintenanceRepository.RemoveMaintenanceFlag(maintenanceFlagName).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Skips topics that already own a folder or have no path. A topic that is alone on its
        /// path becomes owner; with other topics on the path, ThisFileSyncTopicShouldBeTheOwner
        /// decides.
        /// </summary>
        private async Task Maintenance_CheckIfFileSyncTopicShouldBeFolderPathOwner(IFileSyncTopic fileSyncTopic, List<IFileSyncTopic> allFileSyncTopics)
        {
            if (fileSyncTopic.FolderPathOwner)
            {
                return;
            }
            if (FilePathApp_Manager.IsNullOrEmpty(fileSyncTopic.FolderPath))
            {
                return;
            }
            // Compares against the list loaded once by the caller. An owner set earlier in the
            // same loop is visible here because the same objects are updated.
            var topicsWithTheSameFolderPath = allFileSyncTopics.Where(t => (t.FolderPath == fileSyncTopic.FolderPath) && (t.FileSyncTopicID != fileSyncTopic.FileSyncTopicID)).ToList();
            if (topicsWithTheSameFolderPath.Count == 0)
            {
                fileSyncTopic.FolderPathOwner = true;
                await fileSyncTopic.Save().ConfigureAwait(false);
                return;
            }
            if (await ThisFileSyncTopicShouldBeTheOwner(fileSyncTopic, topicsWithTheSameFolderPath).ConfigureAwait(false))
            {
                fileSyncTopic.FolderPathOwner = true;
                await fileSyncTopic.Save().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Decides from the file rows stored under the folder path. No rows: this topic becomes
        /// owner. One row: owner if it belongs to this topic. All rows from one topic: that topic.
        /// Rows from several topics: this topic if it is one of them and no other same-path topic
        /// already owns the folder.
        /// </summary>
        private async Task<bool> ThisFileSyncTopicShouldBeTheOwner(IFileSyncTopic fileSyncTopic, List<IFileSyncTopic> otherFileSyncTopicsWithTheSameFolderPath)
        {
            List<IFileSyncFile> allFileSyncFilesWithTheSameFolderPath = await _fileSyncFileRepository.GetFileSyncFiles(fileSyncTopic.FolderPath).ConfigureAwait(false);
            if (allFileSyncFilesWithTheSameFolderPath.Count == 0)
            {
                return true;
            }

            if (allFileSyncFilesWithTheSameFolderPath.Count == 1)
            {
                return (allFileSyncFilesWithTheSameFolderPath[0].FileSyncTopicID == fileSyncTopic.FileSyncTopicID);
            }

            // Example: rows from topics A and B, with neither yet an owner. A is checked first and
            // becomes owner. When B is checked, A already owns the path, so B does not.
            List<Guid> fileSyncTopicIDsForFSFiles = allFileSyncFilesWithTheSameFolderPath.Select(p => p.FileSyncTopicID).Distinct().ToList();
            if (fileSyncTopicIDsForFSFiles.Count() == 1)
            {
                return (fileSyncTopicIDsForFSFiles[0] == fileSyncTopic.FileSyncTopicID);
            }

            //if there are more than one and this is one of them then we need to determine if another one already owns it
            return (fileSyncTopicIDsForFSFiles.Contains(fileSyncTopic.FileSyncTopicID) && (!otherFileSyncTopicsWithTheSameFolderPath.Any(t => t.FolderPathOwner == true)));
        }

        /// <summary>
        /// Carries out every pending topic move, deepest location first. All monitor locks are
        /// released during the moves and restored afterwards.
        /// </summary>
        private async Task MoveAnyTopicsThatNeedMoved()
        {
            var timer1 = TimingAnalyzer.Start("CRFileSyncClient - MoveAnyTopicsThatNeedMoved");
            List<IFileSyncTopic> topicswithoutlocks = await _fileSyncTopicRepository.FileSyncTopicsThatNeedMoved().ConfigureAwait(false);

            //Sorting the topics by locations with longest first will ensure that child topics are moved before parent topics
            topicswithoutlocks.Sort((topic1, topic2) => -1 * topic1.FolderLocation.Length.CompareTo(topic2.FolderLocation.Length));
            if (topicswithoutlocks.Count > 0)
            {
                // Locks are released first so the folders can be renamed.
                UnLockFileSyncTopicDirectories();
                foreach (var fileSyncTopic in topicswithoutlocks)
                {
                    await MoveTopic(fileSyncTopic).ConfigureAwait(false);
                }
                // Relocks topic folders through the same path used at the end of a sync.
                await LockFileSyncTopicDirectoriesWithTiming().ConfigureAwait(false);
            }
            timer1.Stop();
        }

        /// <summary>
        /// Needs a pending move target and folder ownership. A target that differs only in letter
        /// case goes through the two-step rename; any other target is a normal move.
        /// </summary>
        private async Task MoveTopic(IFileSyncTopic fileSyncTopic)
        {
            if (FilePathApp_Manager.IsNullOrEmpty(fileSyncTopic.MoveToFolderPath))
            {
                return;
            }
            if (!fileSyncTopic.FolderPathOwner)
            {
                return;
            }

            FilePathApp originalFolderPath = fileSyncTopic.FolderPath;
            FilePathApp newFolderPath = fileSyncTopic.MoveToFolderPath;

            if (SamePathButChangingCase(originalFolderPath, newFolderPath))
            {
                await MoveTopicToSamePathButDifferentCase(fileSyncTopic, originalFolderPath, newFolderPath).ConfigureAwait(false);
                return;
            }
            await MoveTopicToDifferentPath(fileSyncTopic, originalFolderPath, newFolderPath).ConfigureAwait(false);
        }

        /// <summary>
        /// When the last folder name differs only in case, the folder is renamed through an
        /// intermediate name. The database and the disk are each updated before and after each of
        /// the two moves. Locks in the folder set an error and leave the move pending for a later
        /// run. When only an earlier segment differs in case, the new path is recorded without
        /// touching the disk.
        /// </summary>
        private async Task MoveTopicToSamePathButDifferentCase(IFileSyncTopic fileSyncTopic, FilePathApp originalFolderPath, FilePathApp newFolderPath)
        {
            string folderName1 = _crio.Path.GetFileName(originalFolderPath);
            string folderName2 = _crio.Path.GetFileName(newFolderPath);
            // Case-sensitive ordinal comparison of the last segments.
            if (!string.Equals(folderName1, folderName2))
            {
                if (_crio.Directory.Exists(originalFolderPath))
                {
                    if (_crio.Directory.CheckForLocks(originalFolderPath).LocksExist)
                    {
                        fileSyncTopic.MoveToFolderError = true;
                        fileSyncTopic.MoveToFolderErrorMessage = "Locks Exist, could not change case of folder name";
                        await fileSyncTopic.Save().ConfigureAwait(false);
                    }
                    else
                    {
                        // For a target "C:\S\Farm" the intermediate folder is
                        // "C:\S\Farm_Renaming_<new guid>". Moving through a name that differs in
                        // more than case keeps each move between two distinct paths on a
                        // case-insensitive file system.
                        var intermediatePath = new FilePathApp($"{newFolderPath.ToString()}_Renaming_{Guid.NewGuid().ToString()}");
                        FilePathApp moveto2 = fileSyncTopic.MoveToFolderPath;

                        fileSyncTopic.FolderPath = intermediatePath;
                        fileSyncTopic.MoveToFolderPath = new FilePathApp("");
                        fileSyncTopic.MoveToFolderError = false;
                        fileSyncTopic.MoveToFolderErrorMessage = "";
                        await fileSyncTopic.Save().ConfigureAwait(false);

                        // The database is told about the rename before the folder moves on disk.
                        var task = _fileSyncTopicRepository.FolderRenamedUpdateDatabase(fileSyncTopic, originalFolderPath, intermediatePath).ConfigureAwait(false);
                        FolderRenamedResult folderRenamedResult = await task;
                        MoveDirectoryResult moveDirectoryResult = _crio.Directory.MoveDirectory(originalFolderPath, intermediatePath);
                        if (moveDirectoryResult.FileMoveErrors.Count > 0)
                        {
                            var files = new List<string>();
                            foreach (FileMoveError fileMoveError in moveDirectoryResult.FileMoveErrors)
                            {
                                files.Add(fileMoveError.DestinationFilePath);
                            }
                            _ = FilesCouldNotBeMoved(fileSyncTopic, files);
                        }
                        // Both completion calls pass the move ID from the first rename.
                        await _fileSyncTopicRepository.FolderMoveComplete(fileSyncTopic, folderRenamedResult.FolderMoveID).ConfigureAwait(false);

                        fileSyncTopic.FolderPath = moveto2;
                        fileSyncTopic.MoveToFolderPath = new FilePathApp("");
                        fileSyncTopic.MoveToFolderError = false;
                        fileSyncTopic.MoveToFolderErrorMessage = "";
                        await fileSyncTopic.Save().ConfigureAwait(false);
                        task = _fileSyncTopicRepository.FolderRenamedUpdateDatabase(fileSyncTopic, intermediatePath, newFolderPath).ConfigureAwait(false);
                        await task;
                        MoveDirectoryResult moveDirectoryResult2 = _crio.Directory.MoveDirectory(intermediatePath, newFolderPath);
                        if (moveDirectoryResult2.FileMoveErrors.Count > 0)
                        {
                            var files2 = new List<string>();
                            foreach (FileMoveError fileMoveError2 in moveDirectoryResult2.FileMoveErrors)
                            {
                                files2.Add(fileMoveError2.DestinationFilePath);
                            }
                            _ = FilesCouldNotBeMoved(fileSyncTopic, files2);
                        }
                        await _fileSyncTopicRepository.FolderMoveComplete(fileSyncTopic, folderRenamedResult.FolderMoveID).ConfigureAwait(false);
                        // Removes the intermediate folder if it is empty after the second move,
                        // then removes the original parent folder if it is now empty.
                        ICRDirectoryInfo parent1 = _crio.Directory.GetDirectoryInfo(intermediatePath);
                        DeleteDirectoryIfEmpty(parent1);
                        ICRDirectoryInfo parent2 = _crio.Directory.GetParent(originalFolderPath);
                        DeleteDirectoryIfEmpty(parent2);
                    }
                }
            }
            else
            {
                // Only an earlier path segment differs in case, so the stored path is updated and
                // the folder on disk is left as is.
                fileSyncTopic.FolderPath = fileSyncTopic.MoveToFolderPath;
                fileSyncTopic.MoveToFolderPath = new FilePathApp("");
                fileSyncTopic.MoveToFolderError = false;
                fileSyncTopic.MoveToFolderErrorMessage = "";
                await fileSyncTopic.Save().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Moves a topic folder to a new path. If the source folder is gone, it returns and the
        /// move stays pending. An inactive sole owner of the target is purged; if the target is
        /// still owned, or locks exist at either path, an error is recorded and nothing moves. Any
        /// exception is logged and the move stays pending.
        /// </summary>
        private async Task MoveTopicToDifferentPath(IFileSyncTopic fileSyncTopic, FilePathApp originalFolderPath, FilePathApp newFolderPath)
        {
            try
            {
                if (!_crio.Directory.Exists(originalFolderPath))
                {
                    return;
                }

                // The check runs a second time below, because the purge can free the target path.
                if (await AnotherFileSyncTopicOwnsTheMoveToFolderPath(fileSyncTopic).ConfigureAwait(false)) //-- if another exists that has that folderpathowner then we need to see if that topic is inactive and should be deleted
                {
                    await DeleteAnyInactiveTopicsForMoveToFolderPath(fileSyncTopic).ConfigureAwait(false);
                }

                if (await AnotherFileSyncTopicOwnsTheMoveToFolderPath(fileSyncTopic).ConfigureAwait(false))
                {
                    await SetMoveToFolderErrorBecauseDestinationFolderIsOwned(fileSyncTopic).ConfigureAwait(false);
                    return;
                }

                // The target's parent folder is created so the move has somewhere to land.
                FilePathApp parentDirectory = _crio.Directory.GetParent(newFolderPath).FullName;
                _crio.Directory.CreateDirectoryIfItDoesntExist(parentDirectory);
                var locksAtOriginalPath = _crio.Directory.CheckForLocks(originalFolderPath);
                var locksAtNewPath = _crio.Directory.CheckForLocks(newFolderPath);
                // Locks at either path block the move, and both lock reports go into the topic's
                // error message.
                if (locksAtOriginalPath.LocksExist || locksAtNewPath.LocksExist)
                {
                    await SetMoveToFolderError(fileSyncTopic, locksAtOriginalPath, locksAtNewPath).ConfigureAwait(false);
                    return;
                }

                await NeitherFolderIsLockedMoveTheTopic(fileSyncTopic, originalFolderPath, newFolderPath).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger?.LogError($"CRFileSyncClient - MoveTopic- Error Moving Folder - {e}");
            }
        }

        /// <summary>
        /// Records the move error with the two lock reports joined by JoinIfNotEmpty and saves the
        /// topic.
        /// </summary>
        private async Task SetMoveToFolderError(IFileSyncTopic fileSyncTopic, CheckForLocksResult locksInOriginalFolderPath, CheckForLocksResult locksInNewFolderPath)
        {
            var locksAtPathMessage1 = locksInOriginalFolderPath.LocksStatusString();
            var locksAtPathMessage2 = locksInNewFolderPath.LocksStatusString();
            fileSyncTopic.MoveToFolderError = true;
            fileSyncTopic.MoveToFolderErrorMessage = JoinIfNotEmpty(locksAtPathMessage1, locksAtPathMessage2);
            await fileSyncTopic.Save().ConfigureAwait(false);
        }

        private async Task SetMoveToFolderErrorBecauseDestinationFolderIsOwned(IFileSyncTopic fileSyncTopic)
        {
            fileSyncTopic.MoveToFolderError = true;
            fileSyncTopic.MoveToFolderErrorMessage = $"Cannot move fileSyncTopic because destination folder is owned by another topic: FileSyncTopicID={fileSyncTopic.FileSyncTopicID}";
        }

        /// <summary>
        /// Records the new path and clears the pending move and error, saves, and tells the
        /// database about the rename. It then moves the folder on disk, except for the fixed cases,
        /// and finishes the database move. The original parent folder is deleted if it is left
        /// empty.
        /// </summary>
        private async Task NeitherFolderIsLockedMoveTheTopic(IFileSyncTopic fileSyncTopic, FilePathApp originalFolderPath, FilePathApp newFolderPath)
        {
            bool dontMoveTheActualDirectory = ActualDirectoryShouldntBeMovedExceptionalCases(fileSyncTopic);
            fileSyncTopic.FolderPath = fileSyncTopic.MoveToFolderPath;
            fileSyncTopic.MoveToFolderPath = new FilePathApp("");
            fileSyncTopic.MoveToFolderError = false;
            fileSyncTopic.MoveToFolderErrorMessage = "";
            await fileSyncTopic.Save().ConfigureAwait(false);
            // The rename result carries the move ID that FolderMoveComplete needs.
            FolderRenamedResult folderRenamedResult = await _fileSyncTopicRepository.FolderRenamedUpdateDatabase(fileSyncTopic, originalFolderPath, newFolderPath).ConfigureAwait(false);
            if (!dontMoveTheActualDirectory)
            {
                MoveDirectoryResult moveDirectoryResult = _crio.Directory.MoveDirectory(originalFolderPath, newFolderPath);
                if (moveDirectoryResult.FileMoveErrors.Count > 0)
                {
                    var files = new List<string>();
                    foreach (FileMoveError fileMoveError in moveDirectoryResult.FileMoveErrors)
                    {
                        files.Add(fileMoveError.DestinationFilePath);
                    }
                    _ = FilesCouldNotBeMoved(fileSyncTopic, files);
                }
            }
            await _fileSyncTopicRepository.FolderMoveComplete(fileSyncTopic, folderRenamedResult.FolderMoveID).ConfigureAwait(false);
            if (!dontMoveTheActualDirectory)
            {
                ICRDirectoryInfo parent = _crio.Directory.GetParent(originalFolderPath);
                DeleteDirectoryIfEmpty(parent);
            }
        }

        /// <summary>
        /// Returns true only for two fixed topic IDs, each paired with a fixed trailing folder
        /// name. For those, the database is updated but the folder on disk is not moved.
        /// </summary>
        private bool ActualDirectoryShouldntBeMovedExceptionalCases(IFileSyncTopic fileSyncTopic)
        {

            bool retval = false;

            //These archive topics have many deleted single files in the same folder - moving them one at a time moved directories up one level at a time
            if ((fileSyncTopic.FileSyncTopicID.ToString() == "d5df1da2-b83b-45ac-a295-fb7812d60037") && (fileSyncTopic.FolderPath.ToString().EndsWith("Renronex Ag\\")))
            {
                retval = true;
            }
            if ((fileSyncTopic.FileSyncTopicID.ToString() == "b83d7f74-1fdf-4a9b-ba9f-7fd12dc3bc7b") && (fileSyncTopic.FolderPath.ToString().EndsWith("Cylaren\\")))
            {
                retval = true;
            }

            return retval;
        }

        /// <summary>
        /// Joins two messages with ", " and leaves out empty ones. ("a", "") gives "a", ("", "b")
        /// gives "b", and ("a", "b") gives "a, b".
        /// </summary>
        private string JoinIfNotEmpty(string str1, string str2)
        {
            var retval = str1;
            if (str2 != "")
            {
                if (retval != "")
                {
                    retval += ", ";
                }
                retval += str2;
            }

            return retval;
        }

        /// <summary>
        /// True when the two whole paths are equal ignoring case, including when they are
        /// identical. "C:\s\farm" and "C:\S\Farm" give true.
        /// </summary>
        private bool SamePathButChangingCase(FilePathApp originalFolderPath, FilePathApp newFolderPath)
        {
            return (string.Compare(originalFolderPath.ToString(), newFolderPath.ToString(), StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Deletes the directory only if it exists and has no files and no subdirectories.
        /// </summary>
        private void DeleteDirectoryIfEmpty(ICRDirectoryInfo di)
        {
            if (di.Exists)
            {
                var subdirs = di.EnumerateDirectories();
                var fileinfos = di.EnumerateFiles();
                if ((!subdirs.Any()) && (!fileinfos.Any()))
                {
                    di.Delete();
                }
            }
        }

        /// <summary>
        /// Same test as AnotherFileSyncTopicOwnsTheSameFolderPath, but against the pending
        /// MoveToFolderPath.
        /// </summary>
        private async Task<bool> AnotherFileSyncTopicOwnsTheMoveToFolderPath(IFileSyncTopic fileSyncTopic)
        {
            var topicsThatOwnTheFolderPath = (await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false)).Where(t => (t.FolderPathOwner == true) && (t.FolderPath == fileSyncTopic.MoveToFolderPath) && (t.FileSyncTopicID != fileSyncTopic.FileSyncTopicID)).ToList();
            return topicsThatOwnTheFolderPath.Count > 0;
        }

        /// <summary>
        /// Purges a sole inactive owner of the move target and empties the target folder. With two
        /// or more other owners, nothing is removed.
        /// </summary>
        private async Task DeleteAnyInactiveTopicsForMoveToFolderPath(IFileSyncTopic fileSyncTopic)
        {
            var topicsWithTheSameFolderPath = (await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false)).Where(t => (t.FolderPathOwner == true) && (t.FolderPath == fileSyncTopic.MoveToFolderPath) && (t.FileSyncTopicID != fileSyncTopic.FileSyncTopicID)).ToList();
            if (topicsWithTheSameFolderPath.Count == 1)
            {
                var otherTopic = topicsWithTheSameFolderPath[0];
                if (!otherTopic.Active)
                {
                    await _fileSyncTopicRepository.PurgeFileSyncTopic2(otherTopic).ConfigureAwait(false);
                    _crio.Directory.EmptyDirectory(fileSyncTopic.MoveToFolderPath);
                }
            }
        }

        /// <summary>
        /// Fetches maintenance operations from the server and processes each one. Non-null results
        /// are sent back in one submit, and only when there is at least one. A null response ends
        /// the step. Exceptions are logged so the sync continues to the next stage.
        /// </summary>
        private async Task PerformMaintenanceOperations(CancellationToken cancellationToken)
        {
            try
            {

                var requestProcessor = new FileSyncMaintenanceOperationsRequestProcessor(_fileSyncFileRepository, _fileSyncTopicHistoryRepository);

                var resultDto = await GetFileSyncMaintenanceOperationFromServer.GetFileSyncMaintenanceOperations(_SRServerConnection, cancellationToken).ConfigureAwait(false);
                if (resultDto == null)
                {
                    return;
                }
                var submitResultsDto = new SubmitResultsForFileSyncMaintenanceOperationsRequestDTO();

                foreach (GetFileSyncMaintenanceOperationsResultRowDTO getOperationRequestDto in resultDto.MaintenanceOperations)
                {
                    SubmitResultsForFileSyncMaintenanceOperationsRequestRowDTO? submitResultsDtoRow = await requestProcessor.processRequest(getOperationRequestDto).ConfigureAwait(false);
                    if (submitResultsDtoRow != null)
                    {
                        submitResultsDto.MaintenanceOperationResults.Add(submitResultsDtoRow);
                    }
                }

                if (submitResultsDto.MaintenanceOperationResults.Count > 0)
                {
                    await SubmitResultsFoFileSyncMaintenanceOperations.SubmitResultsForFileSyncMaintenanceOperations(_SRServerConnection, submitResultsDto, cancellationToken);
                }


            }
            catch (Exception e)
            {
                _logger?.LogError(e.ToString());
            }
        }

        /// <summary>
        /// Flag-gated purge of duplicate file rows that share a path; rows whose duplicates belong
        /// to different topics are only logged. For directories, one row is kept and matched to the
        /// folder's presence on disk. For files, the row with the newest history OpTimeStamp is
        /// kept. The flag is removed even after an error.
        /// </summary>
        private async Task PurgeDuplicateFileSyncFilesFix1()
        {
            var timer1 = TimingAnalyzer.Start("CRFileSyncClient - PurgeDuplicateFileSyncFilesFix1");

            long numberOfDuplicatesDeleted = 0;
            _logger?.LogInformation("CRFileSyncClient.PurgeDuplicateFileSyncFilesFix1 Starting");
            string maintenanceFlagName = "PurgeFileSyncFilesFix1";
            var maintenanceFlagExists = await _fileSyncMaintenanceRepository.MaintenanceFlagExists(maintenanceFlagName).ConfigureAwait(false);
            if (maintenanceFlagExists)
            {
                try
                {
                    var filePaths = await _fileSyncFileRepository.GetDuplicateFileSyncFilePaths().ConfigureAwait(false);
                    foreach (var filepath in filePaths)
                    {
                        List<IFileSyncFile> fileSyncFiles = await _fileSyncFileRepository.GetFileSyncFiles(filepath).ConfigureAwait(false);
                        if (fileSyncFiles.Count > 0)
                        {
                            var fileSyncFile = fileSyncFiles[0];

                            if (fileSyncFile.IsDirectory)
                            {
                                // Presence on disk sets the kept row's Downloaded flag.
                                bool existsOnDisk = _crio.Directory.Exists(filepath);
                                //if all fileSyncFiles don't contain the same fileSyncTopicID - this is a problem - log an error
                                var distinctFileSyncTopicIDs = fileSyncFiles.Select(t => t.FileSyncTopicID).Distinct().ToList();
                                if (distinctFileSyncTopicIDs.Count == 1)
                                {
                                    //if there is one which has FileDateChanged non-zero - use that one, otherwise use the first one
                                    var fileSyncFilesForKeeper = fileSyncFiles.Where(t => t.FileDateChangedTicks != 0).ToList();
                                    IFileSyncFile? fileToUpdate = null;
                                    // Exactly one row with non-zero date ticks is kept. With zero,
                                    // or with two or more such rows, the first row is kept
                                    // instead.
                                    if (fileSyncFilesForKeeper.Count == 1)
                                    {
                                        fileToUpdate = fileSyncFilesForKeeper[0];
                                    }
                                    else
                                    {
                                        fileToUpdate = fileSyncFile;
                                    }

                                    if (fileToUpdate != null)
                                    {
                                        bool fileToUpdateChanged = false;
                                        if (fileToUpdate.Downloaded != existsOnDisk)
                                        {
                                            fileToUpdate.Downloaded = existsOnDisk;
                                            fileToUpdateChanged = true;
                                        }
                                        //Fix some invalid fileSyncFileTopicHistory based on directories
                                        if (fileToUpdate.FileSyncTopicHistoryID == Guid.Empty)
                                        {
                                            var distinctFileSyncTopicHistoryIDs = fileSyncFiles.Select(t => t.FileSyncTopicHistoryID).Distinct().ToList();
                                            if (distinctFileSyncTopicHistoryIDs.Contains(Guid.Empty))
                                            {
                                                distinctFileSyncTopicHistoryIDs.Remove(Guid.Empty);
                                            }
                                            if (distinctFileSyncTopicHistoryIDs.Count > 0)
                                            {
                                                fileToUpdate.FileSyncTopicHistoryID = distinctFileSyncTopicHistoryIDs[0];
                                                fileToUpdateChanged = true;
                                            }
                                        }

                                        if (fileToUpdateChanged)
                                        {
                                            await fileToUpdate.SaveAsync().ConfigureAwait(false);
                                        }

                                        //Delete the remaining
                                        foreach (var fileSyncFile2 in fileSyncFiles)
                                        {
                                            if (fileSyncFile2.FileSyncFileID != fileToUpdate.FileSyncFileID)
                                            {
                                                await fileSyncFile2.Delete().ConfigureAwait(false);
                                            }
                                        }

                                    }
                                    fileToUpdate = null;


                                }
                                else
                                {
                                    _logger?.LogError($"CRFileSyncClient.PurgeDuplicateFileSyncFilesFix1 Error Found multiple FileSyncTopicIDs for directory with filepath={filepath}");
                                }
                            }
                            else
                            {
                                //if all fileSyncFiles don't contain the same fileSyncTopicID - this is a problem - log an error
                                var distinctFileSyncTopicIDs = fileSyncFiles.Select(t => t.FileSyncTopicID).Distinct().ToList();
                                if (distinctFileSyncTopicIDs.Count == 1)
                                {
                                    //Find the FileSyncFile with the highest FileSyncTopicHistory.OpTimestamp
                                    Int64 latestOptTimeStamp = 0;
                                    IFileSyncFile? fileToUpdate = null;
                                    foreach (var fileSyncFile2 in fileSyncFiles)
                                    {

                                        var fileSyncTopicHistory = await _fileSyncTopicHistoryRepository.GetByID(fileSyncFile2.FileSyncTopicHistoryID).ConfigureAwait(false);
                                        if (fileToUpdate == null)
                                        {
                                            fileToUpdate = fileSyncFile2;
                                        }
                                        if (fileSyncTopicHistory != null)
                                        {
                                            if (fileSyncTopicHistory.OpTimeStamp > latestOptTimeStamp)
                                            {
                                                latestOptTimeStamp = fileSyncTopicHistory.OpTimeStamp;
                                                fileToUpdate = fileSyncFile2;
                                            }
                                        }
                                    }
                                    //Delete All the rest

                                    foreach (var fileSyncFile2 in fileSyncFiles)
                                    {
                                        if (fileSyncFile2.FileSyncFileID != fileToUpdate.FileSyncFileID)
                                        {
                                            _logger?.LogInformation($"CRFileSyncClient.PurgeDuplicateFileSyncFilesFix1 Deleted duplicate FileSyncFile row for {fileSyncFile2.FilePath}");
                                            await fileSyncFile2.Delete().ConfigureAwait(false);
                                            numberOfDuplicatesDeleted++;
                                        }
                                    }
                                    fileToUpdate = null;
                                }
                                else
                                {
                                    _logger?.LogError($"CRFileSyncClient.PurgeDuplicateFileSyncFilesFix1 Error Found multiple FileSyncTopicIDs for file with filepath={filepath}");
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    _logger?.LogError($"CRFileSyncClient - PurgeFileSyncFilesFix1- Error - {e}");
                }
                await _fileSyncMaintenanceRepository.RemoveMaintenanceFlag(maintenanceFlagName).ConfigureAwait(false);
            }
            timer1.Stop();
            _logger?.LogInformation($"CRFileSyncClient.PurgeDuplicateFileSyncFilesFix1 Completed, deleted {numberOfDuplicatesDeleted} FileSyncFiles");

        }

        /// <summary>
        /// The first flag purges every inactive topic. The second flag, on Windows and Windows64
        /// clients only, empties and deletes a fixed list of folders under RootDirectory and purges
        /// a fixed list of topic IDs that exist. Each flag is removed after its pass.
        /// </summary>
        private async Task PurgeInactiveTopicsWhenMaintenanceFlagsExist()
        {
            var timer1 = TimingAnalyzer.Start("CRFileSyncClient - PurgeInactiveTopics");
            string maintenanceFlagName = "PurgeFileSyncTopics";
            var maintenanceFlagExists = await _fileSyncMaintenanceRepository.MaintenanceFlagExists(maintenanceFlagName).ConfigureAwait(false);
            if (maintenanceFlagExists)
            {
                try
                {
                    List<IFileSyncTopic> downloadedTopics = (await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false)).Where(t => t.Active == false).ToList();
                    if (downloadedTopics != null)
                    {
                        foreach (IFileSyncTopic fileSyncTopic in downloadedTopics)
                        {
                            await _fileSyncTopicRepository.PurgeFileSyncTopic2(fileSyncTopic).ConfigureAwait(false);
                        }
                    }
                }
                catch (Exception e)
                {
                    _logger?.LogError($"CRFileSyncClient - PurgeInactiveTopics- Error - {e}");
                }
                await _fileSyncMaintenanceRepository.RemoveMaintenanceFlag(maintenanceFlagName).ConfigureAwait(false);
            }

            string maintenanceFlagName2 = "PurgeFileSyncTopicsObrifen";
            var maintenanceFlagExists2 = await _fileSyncMaintenanceRepository.MaintenanceFlagExists(maintenanceFlagName2).ConfigureAwait(false);
            if (maintenanceFlagExists2)
            {
                // The second flag is removed for every client type, so clients other than Windows
                // and Windows64 clear it without doing this work.
                if ((_crFileSyncClientOptions.ClientType == CRFileSyncClientType.Windows) || (_crFileSyncClientOptions.ClientType == CRFileSyncClientType.Windows64))
                {
                    var folderNamesToDelete = new List<FilePathApp>();
                    folderNamesToDelete.Add(new FilePathApp("ObvaTra Consulting\\GK Data\\ObvaTraConsulting\\Obrifen RelatedOLD\\"));
                    folderNamesToDelete.Add(new FilePathApp("ObvaTra Consulting\\ObvaTra RX Files\\Obrifen RelatedOLD\\"));
                    folderNamesToDelete.Add(new FilePathApp("ObvaTra Consulting\\CropRecords Client Data\\Obrifen RelatedOLD\\"));
                    folderNamesToDelete.Add(new FilePathApp("ObvaTra Consulting\\HGIS\\Obrifen Related\\"));
                    folderNamesToDelete.Add(new FilePathApp("ObvaTra Consulting\\GK Data\\ObvaTraConsulting\\Obrifen Related\\"));
                    folderNamesToDelete.Add(new FilePathApp("ObvaTra Consulting\\ObvaTra RX Files\\Obrifen Related\\"));
                    folderNamesToDelete.Add(new FilePathApp("ObvaTra Consulting\\CropRecords Client Data\\Obrifen Related\\"));
                    folderNamesToDelete.Add(new FilePathApp("ObvaTra Consulting\\HGIS\\Obrifen RelatedOLD\\"));
                    // With no root directory known, the folder clean-up is skipped but the topic
                    // purge below still runs.
                    if (RootDirectory != "")
                    {
                        foreach (var folderName in folderNamesToDelete)
                        {
                            // Each relative folder is combined with the root. A failure on one
                            // folder is ignored and the next is tried.
                            FilePathApp pathForFolderName = _crio.Path.Combine(new FilePathApp[] { new FilePathApp(RootDirectory), folderName });
                            if (_crio.Directory.Exists(pathForFolderName))
                            {
                                try
                                {
                                    _crio.Directory.EmptyDirectory(pathForFolderName);
                                    _crio.Directory.Delete(pathForFolderName);
                                }
                                catch { }
                            }
                        }
                    }
                    var fileSyncTopicIDsToDelete = new List<Guid>();
                    fileSyncTopicIDsToDelete.Add(new Guid("fe1c5952-3b9d-4bb8-8229-8450a1e5c4b0"));
                    fileSyncTopicIDsToDelete.Add(new Guid("ee54d1bb-e4d0-4ff3-b08a-b7023b033a06"));
                    fileSyncTopicIDsToDelete.Add(new Guid("54cde937-f0a4-4283-b3dc-04d133efa912"));
                    fileSyncTopicIDsToDelete.Add(new Guid("8e5cbf66-c0ac-4df3-8cc7-11040d6172c5"));
                    fileSyncTopicIDsToDelete.Add(new Guid("9d00ba88-cb2b-4c89-82ce-9c2a64ca4165"));
                    fileSyncTopicIDsToDelete.Add(new Guid("d0e2fb4d-c109-44f6-8074-316846d69ff1"));
                    fileSyncTopicIDsToDelete.Add(new Guid("dedf3011-9ad1-42e9-9ab2-ae3a6c5f3e64"));
                    fileSyncTopicIDsToDelete.Add(new Guid("93f5823f-d885-4ea1-9437-b1f13a170d7a"));
                    foreach (var fileSyncTopicIDToDelete in fileSyncTopicIDsToDelete)
                    {
                        var FileSyncTopicToDelete = await _fileSyncTopicRepository.GetByID(fileSyncTopicIDToDelete).ConfigureAwait(false);
                        // IDs with no stored row are skipped.
                        if (FileSyncTopicToDelete.ExistsInDatabase)
                        {
                            await _fileSyncTopicRepository.PurgeFileSyncTopic2(FileSyncTopicToDelete).ConfigureAwait(false);
                        }
                    }
                }
                await _fileSyncMaintenanceRepository.RemoveMaintenanceFlag(maintenanceFlagName2).ConfigureAwait(false);
            }
            timer1.Stop();
        }

        /// <summary>
        /// Flag-gated pass that purges every file row marked deleted. The flag is removed after the
        /// pass, even if it threw.
        /// </summary>
        private async Task RemoveDeletedFileSyncFilesFix1()
        {
            var timer1 = TimingAnalyzer.Start("CRFileSyncClient - CRFileSyncClient_RemoveDeletedFileSyncFilesFix1");

            _logger?.LogInformation("CRFileSyncClient.CRFileSyncClient_RemoveDeletedFileSyncFilesFix1 Starting");
            string maintenanceFlagName = "RemoveDeletedFileSyncFilesFix1";
            var maintenanceFlagExists = await _fileSyncMaintenanceRepository.MaintenanceFlagExists(maintenanceFlagName).ConfigureAwait(false);
            if (maintenanceFlagExists)
            {
                try
                {
                    await _fileSyncFileRepository.PurgeAllDeletedFileSyncFiles().ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    _logger?.LogError($"CRFileSyncClient - RemoveDeletedFileSyncFilesFix1- Error - {e}");
                }
                await _fileSyncMaintenanceRepository.RemoveMaintenanceFlag(maintenanceFlagName).ConfigureAwait(false);
            }

            timer1.Stop();
            _logger?.LogInformation("CRFileSyncClient.RemoveDeletedFileSyncFilesFix1 Completed");

        }

        /// <summary>
        /// Gives each active topic that does not own its folder another chance at ownership. Owners
        /// may have been freed by moves or purges earlier in the run.
        /// </summary>
        private async Task CRFileSyncClient_RetryMakingTopicsFolderOwners()
        {
            var timer1 = TimingAnalyzer.Start("CRFileSyncClient - CRFileSyncClient_RetryMakingTopicsOwners");
            var topics = await _fileSyncTopicRepository.FileSyncTopicsThatAreActiveButNotFolderPathOwner().ConfigureAwait(false);

            if (topics.Count > 0)
            {
                foreach (var fileSyncTopic in topics)
                {
                    await AttemptToMakeFileSyncTopicTheFolderPathOwner(fileSyncTopic).ConfigureAwait(false);
                }
            }

            timer1.Stop();
        }

        /// <summary>
        /// Skips owners and topics with an empty path. When no other topic owns the path, this
        /// topic takes it. Otherwise a sole inactive owner is purged and ownership is taken once
        /// the path is free; an active owner keeps it.
        /// </summary>
        private async Task AttemptToMakeFileSyncTopicTheFolderPathOwner(IFileSyncTopic fileSyncTopic)
        {
            if (fileSyncTopic.FolderPathOwner)
            {
                return;
            }

            if (fileSyncTopic.FolderPath.ToString() == "")
            {
                return;
            }

            if (!await AnotherFileSyncTopicOwnsTheSameFolderPath(fileSyncTopic).ConfigureAwait(false))
            {
                fileSyncTopic.FolderPathOwner = true;
                await fileSyncTopic.Save().ConfigureAwait(false);
                return;
            }
            await DeleteAnyInactiveTopicsForFolderPath(fileSyncTopic);
            //-- if another exists that has that folderpathowner then we need to see if that topic is inactive and should be deleted
            if (await AnotherFileSyncTopicOwnsTheSameFolderPath(fileSyncTopic).ConfigureAwait(false))
            {
                return;
            }
            fileSyncTopic.FolderPathOwner = true;
            await fileSyncTopic.Save().ConfigureAwait(false);
        }

        /// <summary>
        /// Feeds each active topic (the given list, or all topics when null) to the
        /// archive-download pipeline, signals the last topic, and blocks until the pipeline
        /// completes.
        /// </summary>
        public async Task<bool> DownloadServerArchiveChanges2(List<IFileSyncTopic>? topicsToSync)
        {
            var timer1 = TimingAnalyzer.Start("ClientDeviceUser_FileSync.DownloadServerArchiveChanges2");

            var pipeline = _serviceProvider.GetRequiredService<FileSync_DownloadServerArchiveChanges2_Pipeline>();
            pipeline.SetData(_SRServerConnection, _cancellationSource, FileSyncStatus, _fileSyncCache, _crFileSyncClientOptions);

            // A null list means every stored topic.
            var fileSyncTopics = topicsToSync ?? await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false);
            _logger?.LogDebug($"DownloadServerArchiveChanges2 found {fileSyncTopics.Count} FileSyncTopics");
            foreach (IFileSyncTopic fst in fileSyncTopics)
            {
                if (_cancellationSource.IsCancellationRequested)
                {
                    return false;
                }
                if (fst.Active)
                {
                    await pipeline.AddFileSyncTopic(fst).ConfigureAwait(false);
                }
            }

            pipeline.AddedLastFileSyncTopic();
            pipeline.Completion().Wait();

            timer1.Stop();
            return false;
        }

        /// <summary>
        /// Feeds each active topic (the given list, or all when null) to the server-change download
        /// pipeline, signals the last topic, and blocks on the pipeline's completion. A
        /// cancellation check between topics returns early.
        /// </summary>
        public async Task DownloadServerChanges2(List<IFileSyncTopic>? topicsToSync)
        {
            var timer1 = TimingAnalyzer.Start("ClientDeviceUser_FileSync.DownloadServerChanges2");

            var pipeline = _serviceProvider.GetRequiredService<FileSync_DownloadServerChanges2_Pipeline>();
            pipeline.SetData(_SRServerConnection, _cancellationSource, FileSyncStatus);

            var fileSyncTopics = topicsToSync ?? await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false);
            _logger?.LogDebug($"DownloadServerChanges2 found {fileSyncTopics.Count} FileSyncTopics");
            foreach (IFileSyncTopic fst in fileSyncTopics)
            {
                if (_cancellationSource.IsCancellationRequested)
                {
                    return;
                }
                if (fst.Active)
                {
                    await pipeline.AddFileSyncTopic(fst).ConfigureAwait(false);
                }
            }

            pipeline.AddedLastFileSyncTopic();
            pipeline.Completion().Wait();

            timer1.Stop();
        }

        /// <summary>
        /// Loads the changed file records once, then lets each change type pick its own subset from
        /// that list.
        /// </summary>
        private async Task ProcessLocalChangesWithTiming(FileSyncStatusStruct fileSyncStatus, CancellationTokenSource cancellationSource)
        {
            if (cancellationSource.IsCancellationRequested)
            {
                return;
            }
            var timer1 = TimingAnalyzer.Start("CRFileSyncClient ProcessLocalChanges2");

            //---------------------------------------------
            //First determine which changes need made on the server
            //---------------------------------------------
            List<IFileSyncFile> changedFileSyncFiles = await ProcessLocalChanges2_GetChangedFileSyncFilesFromDatabase().ConfigureAwait(false);

            await ProcessLocalChanges2(fileSyncStatus, cancellationSource, changedFileSyncFiles).ConfigureAwait(false);

            timer1.Stop();
        }

        /// <summary>
        /// Runs the change types one after another in fixed order, stopping between types on
        /// cancellation.
        /// </summary>
        private async Task ProcessLocalChanges2(FileSyncStatusStruct fileSyncStatus, CancellationTokenSource cancellationSource, List<IFileSyncFile> changedFileSyncFiles)
        {
            var processLocalChangesTypes = GetProcessLocalChangesTypesInTheOrderTheyNeedProcessed();

            foreach (ProcessLocalChangesType processLocalChangesType in processLocalChangesTypes)
            {
                if (cancellationSource.IsCancellationRequested)
                {
                    return;
                }
                await ProcessSingleLocalChangeType(fileSyncStatus, cancellationSource, changedFileSyncFiles, processLocalChangesType).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Filters the shared list down to this type. An empty subset creates no pipeline.
        /// </summary>
        private async Task ProcessSingleLocalChangeType(FileSyncStatusStruct fileSyncStatus, CancellationTokenSource cancellationSource, List<IFileSyncFile> changedFileSyncFiles, ProcessLocalChangesType processLocalChangesType)
        {
            var timer1 = TimingAnalyzer.Start("CRFileSyncClient ProcessLocalChanges2 - Section4()");
            List<IFileSyncFile> fileSyncFilesOfParticularType = processLocalChangesType.FilterToFileSyncFilesOfThisType(changedFileSyncFiles);
            timer1.Stop();

            if (fileSyncFilesOfParticularType.Count <= 0)
            {
                return;
            }

            await UploadTheChangesToTheServer(fileSyncStatus, cancellationSource, fileSyncFilesOfParticularType).ConfigureAwait(false);

        }

        /// <summary>
        /// Builds a pipeline for this group of files, feeds the files, signals the end and awaits
        /// completion. On cancellation it stops feeding but still signals the end and waits, so the
        /// pipeline finishes the files it already has.
        /// </summary>
        private async Task UploadTheChangesToTheServer(FileSyncStatusStruct fileSyncStatus, CancellationTokenSource cancellationSource, List<IFileSyncFile> changedFileSyncFiles)
        {
            var pipeline = _serviceProvider.GetRequiredService<FileSync_ProcessLocalChanges_Pipeline>();
            pipeline.SetData(this, cancellationSource, fileSyncStatus.FileSyncOpGroup);
            foreach (IFileSyncFile fsf in changedFileSyncFiles)
            {
                if (cancellationSource.Token.IsCancellationRequested)
                {
                    break;
                }
                await pipeline.AddFileSyncFile(fsf).ConfigureAwait(false);
            }
            pipeline.AddedLastFileSyncFile();
            await pipeline.Completion().ConfigureAwait(false);
        }

        /// <summary>
        /// Directory adds come first so folders exist on the server before files are added into
        /// them; directory deletes come last, after their files are gone.
        /// </summary>
        private List<ProcessLocalChangesType> GetProcessLocalChangesTypesInTheOrderTheyNeedProcessed()
        {
            // Add Directories -> Add Files -> Delete Files -> Delete Directories
            return new List<ProcessLocalChangesType> {
                new ProcessLocalChangesType_AddDirectories(),
                new ProcessLocalChangesType_AddEditFiles(),
                new ProcessLocalChangesType_DeleteFiles(),
                new ProcessLocalChangesType_DeleteDirectories() };
        }

        /// <summary>
        /// Asks the repository for records with local changes and logs how many were found.
        /// </summary>
        private async Task<List<IFileSyncFile>> ProcessLocalChanges2_GetChangedFileSyncFilesFromDatabase()
        {
            var timer2 = TimingAnalyzer.Start("CRFileSyncClient ProcessLocalChanges2 - fileSyncFileRepository.ChangedLocalFiles()");
            List<IFileSyncFile> changedFileSyncFiles = await _fileSyncFileRepository.ChangedLocalFiles().ConfigureAwait(false);
            _logger?.LogDebug($"ProcessLocalChanges2 fileSyncFileRepository.ChangedLocalFiles() found {changedFileSyncFiles.Count} changed files");
            timer2.Stop();

            return changedFileSyncFiles;
        }

        /// <summary>
        /// Feeds each active topic to the archive-processing pipeline and waits for completion. The
        /// wait takes the token, so cancellation during the wait throws OperationCanceledException
        /// to the caller.
        /// </summary>
        private async Task ProcessServerArchiveChanges2(FileSyncCache fileSyncCache, CancellationTokenSource cancellationSource)
        {
            if (cancellationSource.IsCancellationRequested)
            {
                return;
            }
            var timer1 = TimingAnalyzer.Start("ClientDeviceUser_FileSync.ProcessServerArchiveChanges2");
            if (cancellationSource.IsCancellationRequested)
            {
                return;
            }

            var pipeline = _serviceProvider.GetRequiredService<FileSync_ProcessServerArchiveChanges_Pipeline>();
            pipeline.SetData(fileSyncCache, cancellationSource, _crFileSyncClientOptions, FileSyncStatus);
            List<IFileSyncTopic> alltopics = await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false);
            foreach (IFileSyncTopic fst in alltopics)
            {
                if (cancellationSource.IsCancellationRequested)
                {
                    return;
                }
                if (fst.Active)
                {
                    await pipeline.AddFileSyncTopic(fst).ConfigureAwait(false);
                }
            }
            if (cancellationSource.IsCancellationRequested)
            {
                return;
            }
            pipeline.AddedLastFileSyncTopic();
            var startTime = DateTime.UtcNow;
            pipeline.Completion().Wait(cancellationSource.Token);
            if (cancellationSource.IsCancellationRequested)
            {
                return;
            }

            var endtime = DateTime.UtcNow;
            _logger?.LogDebug("ProcessServerArchiveChanges2 waited " + (endtime - startTime).TotalMilliseconds.ToString(CultureInfo.InvariantCulture) + " ms at pipeline.Completion().Wait();");
            timer1.Stop();
        }

        /// <summary>
        /// Applies each server change type in order, with a full pipeline pass over the topics per
        /// type. A false result from a pass ends the remaining types.
        /// </summary>
        private async Task ProcessServerChanges2(ILoggerFactory loggerFactory, FileSyncCache fileSyncCache, CancellationTokenSource cancellationSource)
        {
            if (cancellationSource.IsCancellationRequested)
            {
                return;
            }
            var timer1 = TimingAnalyzer.Start("ClientDeviceUser_FileSync.ProcessServerChanges2");

            var changeTypes = GetChangeTypesInTheOrderTheyShouldBeApplied(loggerFactory, _crio, _fileSyncFileRepository, _fileSyncTopicDirectoryExclusionRepository, _fileSyncArchiveHistoryRepository, _fileSyncFileManager);

            foreach (ServerChangeTypes.ServerChangeType changeType in changeTypes)
            {
                if (!await TryProcessingASingleTypeOfChange(fileSyncCache, cancellationSource, changeType).ConfigureAwait(false))
                {
                    return;
                }
            }

            timer1.Stop();
        }

        /// <summary>
        /// Runs one change type over every active topic that owns its folder, since non-owners
        /// share another topic's folder. Returns false on cancellation.
        /// </summary>
        private async Task<bool> TryProcessingASingleTypeOfChange(FileSyncCache fileSyncCache, CancellationTokenSource cancellationSource, ServerChangeTypes.ServerChangeType changeType)
        {
            if (cancellationSource.IsCancellationRequested)
            {
                return false;
            }
            var pipeline = _serviceProvider.GetRequiredService<FileSync_ProcessServerChanges_Pipeline>();
            pipeline.SetData(fileSyncCache, cancellationSource, _crFileSyncClientOptions, FileSyncStatus, changeType);

            var fileSyncTopics = (await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false)).Where(t => t.Active && t.FolderPathOwner);
            foreach (IFileSyncTopic fileSyncTopic in fileSyncTopics)
            {
                if (cancellationSource.IsCancellationRequested)
                {
                    return false;
                }
                await pipeline.AddFileSyncTopic(fileSyncTopic).ConfigureAwait(false);
            }

            if (cancellationSource.IsCancellationRequested)
            {
                return false;
            }
            pipeline.AddedLastFileSyncTopic();
            var stopwatch = Stopwatch.StartNew();
            // A faulted pipeline rethrows its AggregateException, which FileSync catches and turns
            // into Stopped. If the token is cancelled before the continuation runs, awaiting it
            // throws TaskCanceledException.
            await pipeline.Completion().ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    throw task.Exception ?? new Exception("Unknown error in dataflow block.");
                }
                return;
            }, cancellationSource.Token).ConfigureAwait(false);

            if (cancellationSource.IsCancellationRequested)
            {
                return false;
            }
            stopwatch.Stop();
            _logger?.LogDebug($"ProcessServerChanges2 waited {stopwatch.ElapsedMilliseconds.ToString(CultureInfo.InvariantCulture)} ms at pipeline.Completion().Wait();  ChangeType={changeType}");
            return true;
        }

        /// <summary>
        /// Builds the change types in the order they are applied: add directories, delete files,
        /// add or edit files, delete directories, then directory exclusions and inclusions.
        /// Directories exist before file changes land in them, and directories are removed only
        /// after their files.
        /// </summary>
        private List<ServerChangeTypes.ServerChangeType> GetChangeTypesInTheOrderTheyShouldBeApplied(ILoggerFactory loggerFactory, ICRIO crIO, IFileSyncFileRepository fileSyncFileRepository, IFileSyncTopicDirectoryExclusionRepository fileSyncTopicDirectoryExclusionRepository, IFileSyncArchiveHistoryRepository fileSyncArchiveHistoryRepository, IFileSyncFile_Manager fileSyncFileManager)
        {
            // One directory creator, one file creator and one directory checker are built here and
            // shared by all the change types that take them.
            var ddfsfc = new ProcessServerChanges.DirectoryFileSyncFileCreator(fileSyncFileRepository, crIO, fileSyncFileManager);
            var dfsfc = new ProcessServerChanges.FileFileSyncFileCreator(crIO, fileSyncFileRepository, fileSyncArchiveHistoryRepository, fileSyncFileManager);
            var fsdc = new ServerChangeTypes.FileSyncDirectoryChecker(crIO);
            return new List<ServerChangeTypes.ServerChangeType> {
                new ServerChangeTypes.AddDirectoryServerChangeType(loggerFactory.CreateLogger<ServerChangeTypes.AddOrDeleteDirectoryServerChangeType>(), ddfsfc, crIO, fileSyncFileRepository,fsdc, fileSyncFileManager),
                new ServerChangeTypes.DeleteFileServerChangeType(loggerFactory.CreateLogger<ServerChangeTypes.AddEditDeleteFileServerChangeType>(),crIO, fileSyncFileRepository, dfsfc, fileSyncArchiveHistoryRepository, fileSyncFileManager),
                new ServerChangeTypes.AddEditFileServerChangeType(loggerFactory.CreateLogger<ServerChangeTypes.AddEditDeleteFileServerChangeType>(),crIO,fileSyncFileRepository, dfsfc, fileSyncArchiveHistoryRepository, fileSyncFileManager),
                new ServerChangeTypes.DeleteDirectoryServerChangeType(loggerFactory.CreateLogger<ServerChangeTypes.AddOrDeleteDirectoryServerChangeType>(),ddfsfc, crIO, fileSyncFileRepository, fsdc, fileSyncFileManager),
                new ServerChangeTypes.ExcludeDirectoryServerChangeType(fileSyncTopicDirectoryExclusionRepository),
                new ServerChangeTypes.IncludeDirectoryServerChangeType(fileSyncTopicDirectoryExclusionRepository)
            };
        }
    }
}
