/*
 * A view-model base drives a job-scheduling screen. It fetches job schedules through an abstract
 * GetAllJobsAsync that subclasses supply, wraps each one in a JobScheduleWrapper, and lists them
 * newest first, reloading every 30 seconds once SetApp starts auto-refresh. Wrappers fill in farm,
 * field and user names lazily through three id-to-name caches on the view-model, each guarded by
 * its own semaphore, and raise PropertyChanged when a lookup finishes. Choosing a grower loads its
 * farms, choosing a farm loads its fields, and choosing a field enables job creation through
 * commands built by CreateJobCommand. Downloads stream a server-issued URL into a file the user
 * picks, reporting progress in StatusMessage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.Polygrids
{
    // Wrapper class to handle lazy loading of names for JobSchedule items
    public class JobScheduleWrapper : INotifyPropertyChanged
    {
        /// <summary>
        /// The wrapped DTO; every forwarded property reads from it and the wrapper never changes
        /// it.
        /// </summary>
        private readonly JobScheduleDTO _jobSchedule;
        /// <summary>
        /// Supplies the name caches and lookups behind FarmName, FieldName and UserName;
        /// LoadDataAsync passes the same view-model to every wrapper it builds.
        /// </summary>
        private readonly PolygridSchedulerBaseViewModel _viewModel;
        private string _farmName;
        /// <summary>
        /// Each Loaded flag records that a lookup was started or a cached value taken, so each
        /// getter starts at most one background load per wrapper.
        /// </summary>
        private bool _farmNameLoaded;
        private string _fieldName;
        private bool _fieldNameLoaded;
        private string _userName;
        private bool _userNameLoaded;

        public JobScheduleWrapper(JobScheduleDTO jobSchedule, PolygridSchedulerBaseViewModel viewModel)
        {
            _jobSchedule = jobSchedule;
            _viewModel = viewModel;
        }

        // Forward properties from the underlying job schedule
        public JobScheduleDTO JobSchedule => _jobSchedule;
        public Guid JobScheduleID => _jobSchedule.JobScheduleID;
        public Guid EntityID => _jobSchedule.EntityID;
        public Guid EntityOwnerID => _jobSchedule.EntityOwnerID;
        public Guid UserID => _jobSchedule.UserID;
        public string JobType => _jobSchedule.JobType;
        public string Origin => _jobSchedule.Origin;
        public string Status => _jobSchedule.Status;
        public bool Success => _jobSchedule.Success;
        public long FileSize => _jobSchedule.FileSize;
        /// <summary>
        /// CreateDate is stored as UTC ticks and shown in local time, e.g. 12:00 UTC reads as 14:00
        /// on a UTC+2 machine; unlike StartedDate and CompletedDate, zero is not turned into null
        /// here.
        /// </summary>
        public DateTime CreateDate => new DateTime(_jobSchedule.CreateDate, DateTimeKind.Utc).ToLocalTime();
        public DateTime? StartedDate => ConvertTicksToLocalDateTime(_jobSchedule.StartedDate);
        public DateTime? CompletedDate => ConvertTicksToLocalDateTime(_jobSchedule.CompletedDate);

        /// <summary>
        /// Zero ticks means the step has not happened and gives null; ticks outside DateTime's
        /// range make the constructor throw, and that also gives null instead of failing the
        /// binding.
        /// </summary>
        private DateTime? ConvertTicksToLocalDateTime(long ticks)
        {
            if (ticks == 0) return null;
            try
            {
                var dateTime = new DateTime(ticks, DateTimeKind.Utc);
                return dateTime.ToLocalTime();
            }
            catch
            {
                return null;
            }
        }
        public string ErrorMessage => _jobSchedule.ErrorMessage;

        // Lazy-loaded properties
        public string FarmName
        {
            // A cached name wins and ends the work. On a miss, the first read starts one async
            // load and shows "Loading...". Later reads return the loaded name, or the "Farm ID:
            // {guid}" fallback until PropertyChanged makes the binding read again.
            get
            {
                // First try to get from cache synchronously
                if (_farmName == null && _viewModel.TryGetCachedFarmName(EntityOwnerID, out var cachedValue))
                {
                    _farmName = cachedValue;
                    _farmNameLoaded = true;
                    return cachedValue;
                }

                if (!_farmNameLoaded)
                {
                    _farmNameLoaded = true;
                    // The task is discarded so the getter returns at once; the lookup method
                    // catches failures of its own server call and returns a fallback name.
                    _ = LoadFarmNameAsync();
                    return "Loading...";
                }

                return _farmName ?? $"Farm ID: {EntityOwnerID}";
            }
        }

        private async Task LoadFarmNameAsync()
        {
            var farmName = await _viewModel.GetFarmNameForEntityOwnerIDAsync(EntityOwnerID);
            // After the read that started the load, _farmName is still null, and the lookup never
            // returns null, so the first result always raises PropertyChanged; an unchanged value
            // raises nothing.
            if (_farmName != farmName)
            {
                _farmName = farmName;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FarmName)));
            }
        }

        /// <summary>
        /// Same pattern as FarmName, keyed by EntityID and resolved through the field-details
        /// lookup.
        /// </summary>
        public string FieldName
        {
            get
            {
                // First try to get from cache synchronously
                if (_fieldName == null && _viewModel.TryGetCachedFieldName(EntityID, out var cachedValue))
                {
                    _fieldName = cachedValue;
                    _fieldNameLoaded = true;
                    return cachedValue;
                }

                if (!_fieldNameLoaded)
                {
                    _fieldNameLoaded = true;
                    _ = LoadFieldNameAsync();
                    return "Loading...";
                }

                return _fieldName ?? $"Field ID: {EntityID}";
            }
        }

        /// <summary>
        /// Started once from the FieldName getter; it notifies the binding only when the name
        /// differs from what is stored.
        /// </summary>
        private async Task LoadFieldNameAsync()
        {
            var fieldName = await _viewModel.GetFieldNameForEntityIDAsync(EntityID);
            if (_fieldName != fieldName)
            {
                _fieldName = fieldName;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FieldName)));
            }
        }

        /// <summary>
        /// Same pattern as FarmName, keyed by UserID; the lookup behind it may fill the cache for
        /// many users at once.
        /// </summary>
        public string UserName
        {
            get
            {
                // First try to get from cache synchronously
                if (_userName == null && _viewModel.TryGetCachedUserName(UserID, out var cachedValue))
                {
                    _userName = cachedValue;
                    _userNameLoaded = true;
                    return cachedValue;
                }

                if (!_userNameLoaded)
                {
                    _userNameLoaded = true;
                    _ = LoadUserNameAsync();
                    return "Loading...";
                }

                return _userName ?? $"User ID: {UserID}";
            }
        }

        private async Task LoadUserNameAsync()
        {
            var userName = await _viewModel.GetUserNameForUserIDAsync(UserID);
            if (_userName != userName)
            {
                _userName = userName;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(UserName)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// ToString returns the name, so a list or combo box with no item template shows the grower's
    /// name.
    /// </summary>
    public class GrowerInfo
    {
        public string GrowerName { get; set; }
        public Guid GrowerId { get; set; }

        public override string ToString()
        {
            return GrowerName;
        }
    }

    /// <summary>
    /// Display holder for one farm in the Farms list; FarmId is the id passed to job creation.
    /// </summary>
    public class FarmInfo
    {
        public string FarmName { get; set; }
        public Guid FarmId { get; set; }

        public override string ToString()
        {
            return FarmName;
        }
    }

    /// <summary>
    /// Display holder for one field in the Fields list; FieldId is the id passed to job creation.
    /// </summary>
    public class FieldInfo
    {
        public string FieldName { get; set; }
        public Guid FieldId { get; set; }

        public override string ToString()
        {
            return FieldName;
        }
    }

    
    /// <summary>
    /// Subclasses supply the job source and the commands. The base holds the grower, farm and field
    /// selection, the job list, the name caches and the refresh timer.
    /// </summary>
    public abstract class PolygridSchedulerBaseViewModel : ViewModelBase
    {
        /// <summary>
        /// Sent as the origin of every job created through CreateJobCommand.
        /// </summary>
        protected const string Origin = "Scheduler";

        protected ClientDeviceUser _clientDeviceUser;
        protected MELLAREXServerConnection _serverConnection;
        /// <summary>
        /// Created in InitializeTimer, started by StartAutoRefresh, and stopped and nulled in
        /// Dispose.
        /// </summary>
        protected DispatcherTimer _refreshTimer;
        private ObservableCollection<JobScheduleWrapper> _jobsScheduled;
        private string _lastRefreshTime;
        private string _statusMessage;
        private bool _isLoading;
        private ObservableCollection<GrowerInfo> _growers;
        private ObservableCollection<FarmInfo> _farms;
        private ObservableCollection<FieldInfo> _fields;
        private GrowerInfo _selectedGrower;
        private FarmInfo _selectedFarm;
        private FieldInfo _selectedField;
        /// <summary>
        /// True only while a field is selected; it is set false again when the grower or farm is
        /// cleared or its load fails.
        /// </summary>
        private bool _canCreateJob;

        public ObservableCollection<JobScheduleWrapper> JobsScheduled
        {
            get => _jobsScheduled;
            set => SetProperty(ref _jobsScheduled, value);
        }

        public string LastRefreshTime
        {
            get => _lastRefreshTime;
            set => SetProperty(ref _lastRefreshTime, value);
        }

        public string StatusMessage
        {
            get => _statusMessage;
            set => SetProperty(ref _statusMessage, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public ObservableCollection<GrowerInfo> Growers
        {
            get => _growers;
            set => SetProperty(ref _growers, value);
        }

        public ObservableCollection<FarmInfo> Farms
        {
            get => _farms;
            set => SetProperty(ref _farms, value);
        }

        public ObservableCollection<FieldInfo> Fields
        {
            get => _fields;
            set => SetProperty(ref _fields, value);
        }

        public GrowerInfo SelectedGrower
        {
            get => _selectedGrower;
            set
            {
                // OnGrowerSelectionChanged runs only when SetProperty returns true.
                if (SetProperty(ref _selectedGrower, value))
                {
                    OnGrowerSelectionChanged();
                }
            }
        }

        public FarmInfo SelectedFarm
        {
            get => _selectedFarm;
            set
            {
                // OnFarmSelectionChanged runs only when SetProperty returns true.
                if (SetProperty(ref _selectedFarm, value))
                {
                    OnFarmSelectionChanged();
                }
            }
        }

        public FieldInfo SelectedField
        {
            get => _selectedField;
            set
            {
                if (SetProperty(ref _selectedField, value))
                {
                    // CreateJobCommand reads SelectedField and SelectedFarm ids, so a field must
                    // be selected before creation is allowed.
                    CanCreateJob = value != null;
                }
            }
        }

        public bool CanCreateJob
        {
            get => _canCreateJob;
            set => SetProperty(ref _canCreateJob, value);
        }

        /// <summary>
        /// Called from the base constructor, so an override runs before the derived constructor
        /// body and cannot rely on fields set there.
        /// </summary>
        protected abstract void InitializeCommands();

        /// <summary>
        /// Source of the job list for every LoadDataAsync. A null return makes the Any() call
        /// throw, which ends as an "Error: ..." status.
        /// </summary>
        protected abstract Task<List<JobScheduleDTO>> GetAllJobsAsync();

        // Caches for lazy loading
        private readonly Dictionary<Guid, string> _fieldNameCache = new Dictionary<Guid, string>();
        private readonly SemaphoreSlim _fieldNameCacheSemaphore = new SemaphoreSlim(1, 1);
        private readonly Dictionary<Guid, string> _farmNameCache = new Dictionary<Guid, string>();
        private readonly SemaphoreSlim _farmNameCacheSemaphore = new SemaphoreSlim(1, 1);
        private readonly Dictionary<Guid, string> _userNameCache = new Dictionary<Guid, string>();
        private readonly SemaphoreSlim _userNameCacheSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// The collections exist before InitializeTimer and InitializeCommands run, so overrides
        /// can use them; the timer is only created here, not started.
        /// </summary>
        protected PolygridSchedulerBaseViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            JobsScheduled = new ObservableCollection<JobScheduleWrapper>();
            Growers = new ObservableCollection<GrowerInfo>();
            Farms = new ObservableCollection<FarmInfo>();
            Fields = new ObservableCollection<FieldInfo>();
            StatusMessage = "Initializing...";
            CanCreateJob = false;
            InitializeTimer();
            InitializeCommands();
        }

        /// <summary>
        /// Synchronous cache read for the wrapper getters; it never calls the server.
        /// </summary>
        public bool TryGetCachedFieldName(Guid entityID, out string fieldName)
        {
            return _fieldNameCache.TryGetValue(entityID, out fieldName);
        }

        /// <summary>
        /// Waits for the semaphore and checks the cache again, because an earlier waiter may have
        /// filled it, then asks the server for field details. An empty name or an exception falls
        /// through to the fallback, and the semaphore is released in finally.
        /// </summary>
        public async Task<string> GetFieldNameForEntityIDAsync(Guid entityID)
        {
            await _fieldNameCacheSemaphore.WaitAsync();
            try
            {
                if (_fieldNameCache.TryGetValue(entityID, out var cachedName))
                {
                    return cachedName;
                }

                try
                {
                    var field = await FarmAdminGetFieldDetailsRequest.FarmAdminGetFieldDetails(_serverConnection, entityID);
                    if (field != null && !string.IsNullOrEmpty(field.FieldName))
                    {
                        _fieldNameCache[entityID] = field.FieldName;
                        return field.FieldName;
                    }
                }
                catch (Exception)
                {
                }

                // Caching the fallback means an unresolved id is not looked up again for the life
                // of this view-model.
                var fallbackName = $"Field ID: {entityID}";
                _fieldNameCache[entityID] = fallbackName;
                return fallbackName;
            }
            finally
            {
                _fieldNameCacheSemaphore.Release();
            }
        }

        public bool TryGetCachedUserName(Guid userID, out string userName)
        {
            return _userNameCache.TryGetValue(userID, out userName);
        }

        /// <summary>
        /// There is no lookup by user id. The method walks every grower of the current device user,
        /// fetches each company's contacts and caches all of them. For example, growers A (contacts
        /// u1, u2) and B (u3): asking for u3 caches u1 to u3, so later u1 reads need no server
        /// call.
        /// </summary>
        public async Task<string> GetUserNameForUserIDAsync(Guid userID)
        {
            await _userNameCacheSemaphore.WaitAsync();
            try
            {
                if (_userNameCache.TryGetValue(userID, out var cachedName))
                {
                    return cachedName;
                }

                try
                {
                    // Get all growers and their contacts to find the user
                    var growers = ClientDeviceUserManager.Growers(_clientDeviceUser, false);
                    foreach (var grower in growers)
                    {
                        var contactsResult = await GetCompanyContactsRequest.GetCompanyContacts(_serverConnection, grower.CompanyID);
                        if (contactsResult?.Contacts != null)
                        {
                            foreach (var contact in contactsResult.Contacts)
                            {
                                // A ContactID found in several companies keeps the last company's
                                // name; the name is first and last joined by one space.
                                _userNameCache[contact.ContactID] = $"{contact.FirstName} {contact.LastName}";
                            }
                        }
                    }

                    // A user absent from every contact list, or an exception partway through the
                    // loop, gets the fallback; contacts cached before the exception stay cached.
                    if (_userNameCache.TryGetValue(userID, out var resultName))
                    {
                        return resultName;
                    }
                }
                catch (Exception)
                {
                }

                var fallbackName = $"User ID: {userID}";
                _userNameCache[userID] = fallbackName;
                return fallbackName;
            }
            finally
            {
                _userNameCacheSemaphore.Release();
            }
        }

        public bool TryGetCachedFarmName(Guid entityOwnerID, out string farmName)
        {
            return _farmNameCache.TryGetValue(entityOwnerID, out farmName);
        }

        /// <summary>
        /// The farm name is taken from the field-list request for the owner id, whose result
        /// carries FarmName.
        /// </summary>
        public async Task<string> GetFarmNameForEntityOwnerIDAsync(Guid entityOwnerID)
        {
            await _farmNameCacheSemaphore.WaitAsync();
            try
            {
                if (_farmNameCache.TryGetValue(entityOwnerID, out var cachedName))
                {
                    return cachedName;
                }

                try
                {
                    var result = await FarmGetFields_ServerRequest.FarmGetFields(_serverConnection, entityOwnerID);
                    if (result != null && !string.IsNullOrEmpty(result.FarmName))
                    {
                        _farmNameCache[entityOwnerID] = result.FarmName;
                        return result.FarmName;
                    }
                }
                catch (Exception)
                {
                }

                var fallbackName = $"Farm ID: {entityOwnerID}";
                _farmNameCache[entityOwnerID] = fallbackName;
                return fallbackName;
            }
            finally
            {
                _farmNameCacheSemaphore.Release();
            }
        }



        /// <summary>
        /// LoadDataAsync needs App's navigation state, so App is set before the first load starts.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app; // ViewModelBase's App property
            StartAutoRefresh();
        }

        /// <summary>
        /// The first load of jobs and then growers runs on a thread-pool task that is not awaited.
        /// The timer starts at once, so the next reload comes 30 seconds later, and the background
        /// load's messages may replace the status set here.
        /// </summary>
        public void StartAutoRefresh()
        {
            Task.Run(async () =>
            {
                await LoadDataAsync();
                await LoadGrowersAsync();
            });
            _refreshTimer.Start();
            StatusMessage = "Auto-refresh enabled (every 30 seconds)";
        }

        /// <summary>
        /// Fire-and-forget reload on the thread pool; errors end up in StatusMessage inside
        /// LoadDataAsync.
        /// </summary>
        public void LoadData()
        {
            Task.Run(async () => await LoadDataAsync());
        }


        /// <summary>
        /// Without a ClientDeviceUser in the navigation state it only sets a status and returns,
        /// leaving IsLoading untouched. Otherwise it sorts the jobs newest first by raw CreateDate
        /// ticks.
        /// </summary>
        protected async Task LoadDataAsync()
        {
            if (App?.NavigationState?.ClientDeviceUser == null)
            {
                StatusMessage = "Please select a user";
                return;
            }

            try
            {
                IsLoading = true;
                StatusMessage = "Loading job schedules...";

                var allJobs = await GetAllJobsAsync();

                // An empty result leaves the previous list on screen and only changes the status.
                if (allJobs.Any())
                {
                    // Sort by CreateDate descending
                    var sortedJobs = allJobs.OrderByDescending(job => job.CreateDate).ToList();

                    // Collection changes go through RunOnUIThread because this can run on a
                    // thread-pool task. The list is rebuilt with new wrappers, which take their
                    // names from the caches.
                    RunOnUIThread(() =>
                    {
                        JobsScheduled.Clear();
                        foreach (var job in sortedJobs)
                        {
                            JobsScheduled.Add(new JobScheduleWrapper(job, this));
                        }
                    });
                    // Local wall-clock time, e.g. "14:05:09".
                    LastRefreshTime = DateTime.Now.ToString("HH:mm:ss");
                    StatusMessage = $"Loaded {sortedJobs.Count} job schedules at {LastRefreshTime}";
                }
                else
                {
                    StatusMessage = "No job schedules found";
                }

            }
            catch (Exception ex)
            {
                StatusMessage = $"Error: {ex.Message}";
            }
            finally
            {
                IsLoading = false;
            }
        }



        /// <summary>
        /// A null wrapper or job returns silently. Otherwise the server returns a pre-signed URL
        /// and a file name, the user picks a path, and the body is copied in 81,920-byte chunks.
        /// </summary>
        public async Task DownloadJobAsync(JobScheduleWrapper jobWrapper)
        {
            if (jobWrapper?.JobSchedule == null) return;
            var job = jobWrapper.JobSchedule;

            try
            {
                StatusMessage = $"Getting download link for job {job.JobScheduleID}...";
                IsLoading = true;

                // Get the pre-signed URL from the server
                var result = await GetJobDownloadUrlRequest.GetJobDownloadUrlAsync(_serverConnection, job.JobScheduleID, job.JobType);

                if (result != null && result.Success && !string.IsNullOrEmpty(result.DownloadUrl))
                {
                    // Show save dialog
                    var sfd = new Microsoft.Win32.SaveFileDialog
                    {
                        FileName = result.FileName,
                        Filter = "All Files|*.*",
                        Title = "Save Downloaded File As"
                    };

                    if (sfd.ShowDialog() == true)
                    {
                        StatusMessage = "Starting download...";

                        // Download with HttpClient asynchronously
                        using (var client = new System.Net.Http.HttpClient())
                        {
                            // ResponseHeadersRead returns once the headers arrive, so the body is
                            // streamed rather than buffered in memory. EnsureSuccessStatusCode
                            // throws on a non-success status, which ends in "Error downloading
                            // file".
                            using (var response = await client.GetAsync(result.DownloadUrl, System.Net.Http.HttpCompletionOption.ResponseHeadersRead))
                            {
                                response.EnsureSuccessStatusCode();

                                // The server may omit Content-Length; progress then shows bytes
                                // only, with no percentage.
                                var totalBytes = response.Content.Headers.ContentLength;
                                var totalBytesDisplay = totalBytes.HasValue ? FormatBytes(totalBytes.Value) : "unknown size";

                                await using (var contentStream = await response.Content.ReadAsStreamAsync())
                                await using (var fileStream = new System.IO.FileStream(sfd.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None, 81920, true))
                                {
                                    var buffer = new byte[81920];
                                    long totalBytesRead = 0;
                                    int bytesRead;
                                    var lastProgressUpdate = DateTime.MinValue;

                                    while ((bytesRead = await contentStream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                                    {
                                        await fileStream.WriteAsync(buffer, 0, bytesRead);
                                        totalBytesRead += bytesRead;

                                        // Update progress at most twice per second
                                        if (DateTime.Now - lastProgressUpdate > TimeSpan.FromMilliseconds(500))
                                        {
                                            var progressBytes = FormatBytes(totalBytesRead);
                                            if (totalBytes.HasValue)
                                            {
                                                // Multiplying before dividing keeps precision in
                                                // long arithmetic; e.g. 5,242,880 of 10,485,760
                                                // bytes gives 524,288,000 / 10,485,760 = 50%.
                                                var progressPercent = (int)(totalBytesRead * 100 / totalBytes.Value);
                                                StatusMessage = $"Downloading: {progressBytes} / {totalBytesDisplay} ({progressPercent}%)";
                                            }
                                            else
                                            {
                                                StatusMessage = $"Downloading: {progressBytes}";
                                            }
                                            lastProgressUpdate = DateTime.Now;
                                        }
                                    }
                                }
                            }
                        }

                        // Reached only after both streams are closed.
                        StatusMessage = "File downloaded successfully to " + sfd.FileName;
                    }
                    else
                    {
                        StatusMessage = "Download canceled by user.";
                    }
                }
                else
                {
                    StatusMessage = "Failed to get download link: " + (result?.ErrorMessage ?? "Unknown error");
                }
            }
            catch (Exception ex)
            {
                StatusMessage = $"Error downloading file: {ex.Message}";
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Divides by 1024 until the value is below 1024 or the unit reaches TB. For example,
        /// 1,572,864 becomes 1,536 and then 1.5, giving "1.5 MB"; 500 gives "500.0 B".
        /// </summary>
        private static string FormatBytes(long bytes)
        {
            string[] suffix = { "B", "KB", "MB", "GB", "TB" };
            int i = 0;
            double dblBytes = bytes;

            while (dblBytes >= 1024 && i < suffix.Length - 1)
            {
                dblBytes /= 1024;
                i++;
            }

            return $"{dblBytes:F1} {suffix[i]}";
        }

        /// <summary>
        /// SelectedField and SelectedFarm are read when the command runs, not when it is built; a
        /// null one throws and ends as "Error creating job". On success, LoadDataAsync clears
        /// IsLoading in its finally; the failure paths clear it directly. onStatusUpdate receives
        /// the same text as StatusMessage.
        /// </summary>
        protected async Task<ICommand> CreateJobCommand(string jobType, Action<string> onStatusUpdate = null)
        {
            var command = new DelegateCommand(async () =>
            {
                try
                {
                    StatusMessage = "Creating new job...";
                    onStatusUpdate?.Invoke("Creating new job...");
                    IsLoading = true;

                    // The job is keyed by the selected field and farm ids and the current user's
                    // ContactID, and tagged with Origin.
                    var result = await AddJobScheduleRequest.AddJobScheduleAsync(
                        _serverConnection,
                        SelectedField.FieldId,
                        SelectedFarm.FarmId,
                        _clientDeviceUser.ContactID,
                        jobType,
                        Origin
                    );

                    if (result != null && result.Success)
                    {
                        StatusMessage = "Job created successfully! Refreshing data...";
                        onStatusUpdate?.Invoke("Job created successfully! Refreshing data...");
                        await LoadDataAsync();
                    }
                    else
                    {
                        StatusMessage = $"Failed to create job: {result?.ErrorMessage ?? "Unknown error"}";
                        onStatusUpdate?.Invoke($"Failed to create job: {result?.ErrorMessage ?? "Unknown error"}");
                        IsLoading = false;
                    }
                }
                catch (Exception ex)
                {
                    StatusMessage = $"Error creating job: {ex.Message}";
                    onStatusUpdate?.Invoke($"Error creating job: {ex.Message}");
                    IsLoading = false;
                }
            });
            return command;
        }

        private RelayCommand<JobScheduleWrapper> downloadJobCommand;
        /// <summary>
        /// Created on first access and then reused; the lambda awaits DownloadJobAsync, which turns
        /// its own errors into a status.
        /// </summary>
        public RelayCommand<JobScheduleWrapper> DownloadJobAsyncCommand => downloadJobCommand ?? (downloadJobCommand = new RelayCommand<JobScheduleWrapper>(async (job) => await DownloadJobAsync(job)));

        /// <summary>
        /// A DispatcherTimer raises Tick on the dispatcher thread that created it, here every 30
        /// seconds.
        /// </summary>
        private void InitializeTimer()
        {
            _refreshTimer = new DispatcherTimer();
            _refreshTimer.Interval = TimeSpan.FromSeconds(30);
            _refreshTimer.Tick += RefreshTimer_Tick;
        }

        /// <summary>
        /// async void fits the event signature; LoadDataAsync catches its own errors into
        /// StatusMessage.
        /// </summary>
        private async void RefreshTimer_Tick(object sender, EventArgs e)
        {
            await LoadDataAsync();
        }

        /// <summary>
        /// Each returned company becomes a GrowerInfo. A null result or Companies list leaves
        /// Growers unchanged, with "Loading growers..." still shown.
        /// </summary>
        private async Task LoadGrowersAsync()
        {
            try
            {
                StatusMessage = "Loading growers...";

                var result = await FarmManagementGetFarmCompaniesRequest.FarmManagementGetFarmCompanies(_serverConnection, "*");

                if (result != null && result.Companies != null)
                {
                    RunOnUIThread(() =>
                    {
                        Growers.Clear();
                        foreach (var company in result.Companies)
                        {
                            Growers.Add(new GrowerInfo
                            {
                                GrowerName = company.CompanyName,
                                GrowerId = company.CompanyID
                            });
                        }
                    });
                    StatusMessage = $"Loaded {result.Companies.Count} growers";
                }
            }
            catch (Exception ex)
            {
                StatusMessage = $"Error loading growers: {ex.Message}";
            }
        }

        /// <summary>
        /// async void because the SelectedGrower setter calls it. Clearing the grower empties Farms
        /// and Fields; a loaded grower replaces the farm list and resets the field selection.
        /// </summary>
        private async void OnGrowerSelectionChanged()
        {
            if (SelectedGrower == null)
            {
                Farms.Clear();
                Fields.Clear();
                CanCreateJob = false;
                return;
            }

            try
            {
                StatusMessage = $"Loading farms for {SelectedGrower.GrowerName}...";

                var getFarmCompanyResult = await FarmManagementGetFarmCompanyRequest.FarmManagementGetFarmCompany(_serverConnection, SelectedGrower.GrowerId);

                if (getFarmCompanyResult != null && getFarmCompanyResult.FarmList != null)
                {
                    RunOnUIThread(() =>
                    {
                        Farms.Clear();
                        Fields.Clear();
                        // Goes through the SelectedField setter, so CanCreateJob turns off if a
                        // field had been selected.
                        SelectedField = null;
                        foreach (var farm in getFarmCompanyResult.FarmList)
                        {
                            Farms.Add(new FarmInfo
                            {
                                FarmName = farm.FarmName,
                                FarmId = farm.FarmID
                            });
                        }
                    });

                    if (getFarmCompanyResult.FarmList.Count > 0)
                    {
                        StatusMessage = $"Loaded {getFarmCompanyResult.FarmList.Count} farms for {SelectedGrower.GrowerName}";
                    }
                    else
                    {
                        StatusMessage = $"No farms found for {SelectedGrower.GrowerName}";
                    }
                }
            }
            catch (Exception ex)
            {
                StatusMessage = $"Error loading farms: {ex.Message}";
                Farms.Clear();
                Fields.Clear();
                CanCreateJob = false;
            }
        }

        /// <summary>
        /// Like the grower handler one level down: no farm empties Fields, and a loaded farm
        /// replaces the field list and resets SelectedField.
        /// </summary>
        private async void OnFarmSelectionChanged()
        {
            if (SelectedFarm == null)
            {
                Fields.Clear();
                CanCreateJob = false;
                return;
            }

            try
            {
                StatusMessage = $"Loading fields for {SelectedFarm.FarmName}...";

                var fieldResult = await GetFieldsForFarmRequest.GetFieldsForFarm(_serverConnection, SelectedFarm.FarmId);

                if (fieldResult != null && fieldResult.Fields != null)
                {
                    RunOnUIThread(() =>
                    {
                        Fields.Clear();
                        // Goes through the setter, so a previously selected field no longer
                        // enables job creation.
                        SelectedField = null;
                        foreach (var field in fieldResult.Fields)
                        {
                            Fields.Add(new FieldInfo
                            {
                                FieldName = field.FieldName,
                                FieldId = field.FieldID
                            });
                        }
                    });

                    if (fieldResult.Fields.Count > 0)
                    {
                        StatusMessage = $"Loaded {fieldResult.Fields.Count} fields for {SelectedFarm.FarmName}";
                    }
                    else
                    {
                        StatusMessage = $"No fields found for {SelectedFarm.FarmName}";
                    }
                }
            }
            catch (Exception ex)
            {
                StatusMessage = $"Error loading fields: {ex.Message}";
                Fields.Clear();
                CanCreateJob = false;
            }
        }

        /// <summary>
        /// Stopping the timer ends periodic reloads. The field and farm semaphores are disposed and
        /// their caches cleared before the base Dispose.
        /// </summary>
        public override void Dispose()
        {
            _refreshTimer?.Stop();
            _refreshTimer = null;
            _fieldNameCacheSemaphore?.Dispose();
            _fieldNameCache?.Clear();
            _farmNameCacheSemaphore?.Dispose();
            _farmNameCache?.Clear();
            base.Dispose();
        }
    }

    /// <summary>
    /// Simple file information class for polygrids content
    /// </summary>
    public class PolygridsFileInfo
    {
        public string FileName { get; set; }
        public long FileSize { get; set; }
    }

    /// <summary>
    /// Simple image information class for polygrids content
    /// </summary>
    public class PolygridsImageInfo
    {
        public string FileName { get; set; }
        /// <summary>
        /// A WPF BitmapImage, so an Image control can bind to it directly.
        /// </summary>
        public BitmapImage ImageSource { get; set; }
    }
}
