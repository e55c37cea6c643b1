/*
 * Shows one task bus message to an administrator, with its fields, formatted JSON payloads, error
 * messages and the input and output files stored with it, and lets the administrator resend the
 * task or download and open those files. SetApp must be called after construction, because it
 * stores the task id that every server request uses and starts the first loads. LoadTaskDetail and
 * LoadFiles each fill bindable properties from one server request, and they are started together
 * without being awaited, so their results can arrive in either order. The file commands ask the
 * server for a download URL for each file, fetch the bytes over HTTP into either a temp folder or
 * a folder the user picks, and report progress through FileStatusMessage. IsLoading,
 * IsLoadingFiles, IsDownloading and IsResending are busy flags that the matching operations set
 * while they run.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsPCL;
using System.Diagnostics;
using System.Linq;

namespace DalbeZo.Views.Admin.AdminTaskBusMessages
{
    [SRDITransient]
    public class AdminTaskBusMessageDetail_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Connection passed to every static request call in this class; it is assigned once in the
        /// constructor.
        /// </summary>
        private readonly MELLAREXServerConnection _serverConnection;
        /// <summary>
        /// Task being shown. It stays Guid.Empty until SetApp runs, and every detail, file list,
        /// download URL and resend request is made for it.
        /// </summary>
        private Guid _taskId;

        /// <summary>
        /// Busy flags and resend feedback bound by the view. The setters of IsResending and
        /// ResendMessage also raise change events for the derived CanResend and HasResendMessage.
        /// </summary>
        private bool _isLoading;
        private bool _isResending;
        private bool _taskFound;
        private string _resendMessage = "";
        private bool _resendSuccess;

        // Task data
        private Guid _taskIdDisplay;
        private string _topic = "";
        private string _taskType = "";
        private long _taskVersion;
        private string _status = "";
        private long _priority;
        private Guid _requestServiceId;
        private DateTime _requestTimeStamp;
        private DateTime _requestServiceActiveTimeStamp;
        private string _errorMessages = "";
        /// <summary>
        /// The three JSON fields hold text that has already passed through FormatJson, so they are
        /// indented whenever the server sent valid JSON.
        /// </summary>
        private string _taskBodyJson = "";
        private string _taskResultsJson = "";
        private string _completionTriggersJson = "";

        // File data
        public ObservableCollection<TaskBusFileItem> InputFiles { get; } = new ObservableCollection<TaskBusFileItem>();
        public ObservableCollection<TaskBusFileItem> OutputFiles { get; } = new ObservableCollection<TaskBusFileItem>();
        /// <summary>
        /// Single-selection targets for the one-file open commands. The multi-file commands use
        /// each item's IsSelected instead.
        /// </summary>
        private TaskBusFileItem? _selectedInputFile;
        private TaskBusFileItem? _selectedOutputFile;
        private bool _isLoadingFiles;
        private bool _isDownloading;
        private string _fileStatusMessage = "";

        public override Type WPFViewType() { return typeof(AdminTaskBusMessageDetail_View); }

        /// <summary>
        /// Sets a generic header. SetApp replaces it with the short task id, and a successful load
        /// replaces it again with the task type and status.
        /// </summary>
        public AdminTaskBusMessageDetail_ViewModel(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
            HeaderText = "TaskBus Message Detail";
        }

        /// <summary>
        /// Call once after construction and before any command runs. It stores the app and the task
        /// id, then starts both loads. For example, task id 1a2b3c4d-… gives the interim header
        /// "Task: 1a2b3c4d...", taken from the first 8 characters of the Guid's default string
        /// form.
        /// </summary>
        public void SetApp(CropRecordsApp app, Guid taskId)
        {
            App = app;
            _taskId = taskId;
            HeaderText = $"Task: {taskId.ToString().Substring(0, 8)}...";

            // Load task detail and files
            LoadTaskDetail();
            // LoadTaskDetail is async void, so this line runs as soon as that method reaches its
            // first await, and the two requests then proceed side by side.
            LoadFiles();
        }

        // ── Properties ───────────────────────────────────────────────

        public bool IsLoading
        {
            get => _isLoading;
            set { _isLoading = value; OnPropertyChanged(nameof(IsLoading)); }
        }

        public bool IsResending
        {
            get => _isResending;
            // CanResend depends on this flag, so the view also has to be told that CanResend may
            // have changed.
            set { _isResending = value; OnPropertyChanged(nameof(IsResending)); OnPropertyChanged(nameof(CanResend)); }
        }

        public bool TaskFound
        {
            get => _taskFound;
            set { _taskFound = value; OnPropertyChanged(nameof(TaskFound)); }
        }

        public string ResendMessage
        {
            get => _resendMessage;
            set { _resendMessage = value; OnPropertyChanged(nameof(ResendMessage)); OnPropertyChanged(nameof(HasResendMessage)); }
        }

        /// <summary>
        /// True while there is a resend result or error to display. The ResendMessage setter raises
        /// the change event for it.
        /// </summary>
        public bool HasResendMessage => !string.IsNullOrEmpty(ResendMessage);

        public bool ResendSuccess
        {
            get => _resendSuccess;
            set { _resendSuccess = value; OnPropertyChanged(nameof(ResendSuccess)); }
        }

        // Task data properties
        public Guid TaskIdDisplay
        {
            get => _taskIdDisplay;
            set { _taskIdDisplay = value; OnPropertyChanged(nameof(TaskIdDisplay)); }
        }

        public string Topic
        {
            get => _topic;
            set { _topic = value; OnPropertyChanged(nameof(Topic)); }
        }

        public string TaskType
        {
            get => _taskType;
            set { _taskType = value; OnPropertyChanged(nameof(TaskType)); }
        }

        public long TaskVersion
        {
            get => _taskVersion;
            set { _taskVersion = value; OnPropertyChanged(nameof(TaskVersion)); }
        }

        public string Status
        {
            get => _status;
            // Status also feeds CanResend, so a reload that changes the status also changes
            // whether a resend is allowed.
            set { _status = value; OnPropertyChanged(nameof(Status)); OnPropertyChanged(nameof(CanResend)); }
        }

        public long Priority
        {
            get => _priority;
            set { _priority = value; OnPropertyChanged(nameof(Priority)); }
        }

        public Guid RequestServiceId
        {
            get => _requestServiceId;
            set { _requestServiceId = value; OnPropertyChanged(nameof(RequestServiceId)); }
        }

        public DateTime RequestTimeStamp
        {
            get => _requestTimeStamp;
            set { _requestTimeStamp = value; OnPropertyChanged(nameof(RequestTimeStamp)); }
        }

        public DateTime RequestServiceActiveTimeStamp
        {
            get => _requestServiceActiveTimeStamp;
            set { _requestServiceActiveTimeStamp = value; OnPropertyChanged(nameof(RequestServiceActiveTimeStamp)); }
        }

        public string ErrorMessages
        {
            get => _errorMessages;
            set { _errorMessages = value; OnPropertyChanged(nameof(ErrorMessages)); }
        }

        public string TaskBodyJson
        {
            get => _taskBodyJson;
            set { _taskBodyJson = value; OnPropertyChanged(nameof(TaskBodyJson)); }
        }

        public string TaskResultsJson
        {
            get => _taskResultsJson;
            set { _taskResultsJson = value; OnPropertyChanged(nameof(TaskResultsJson)); }
        }

        public string CompletionTriggersJson
        {
            get => _completionTriggersJson;
            set { _completionTriggersJson = value; OnPropertyChanged(nameof(CompletionTriggersJson)); }
        }

        /// <summary>
        /// Resend is unavailable while a resend is running and while the status is exactly "New".
        /// Any other status allows it, including the empty string that is present before the first
        /// load.
        /// </summary>
        public bool CanResend => !IsResending && Status != "New";

        public TaskBusFileItem? SelectedInputFile
        {
            get => _selectedInputFile;
            set { _selectedInputFile = value; OnPropertyChanged(nameof(SelectedInputFile)); }
        }

        public TaskBusFileItem? SelectedOutputFile
        {
            get => _selectedOutputFile;
            set { _selectedOutputFile = value; OnPropertyChanged(nameof(SelectedOutputFile)); }
        }

        public bool IsLoadingFiles
        {
            get => _isLoadingFiles;
            set { _isLoadingFiles = value; OnPropertyChanged(nameof(IsLoadingFiles)); }
        }

        public bool IsDownloading
        {
            get => _isDownloading;
            set { _isDownloading = value; OnPropertyChanged(nameof(IsDownloading)); }
        }

        public string FileStatusMessage
        {
            get => _fileStatusMessage;
            set { _fileStatusMessage = value; OnPropertyChanged(nameof(FileStatusMessage)); OnPropertyChanged(nameof(HasFileStatusMessage)); }
        }

        public bool HasFileStatusMessage => !string.IsNullOrEmpty(FileStatusMessage);

        // ── Commands ─────────────────────────────────────────────────

        public ICommand RefreshCommand
        {
            get
            {
                // Every read of a command property builds a new DelegateCommand. The Refresh
                // action restarts both loads without waiting for either of them.
                return new DelegateCommand(() =>
                {
                    LoadTaskDetail();
                    LoadFiles();
                });
            }
        }

        public ICommand ResendCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await ResendTask();
                });
            }
        }

        public ICommand OpenInputFileCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Reads the field rather than the property. A null selection makes
                    // DownloadAndOpenFile return without doing anything. The second argument
                    // chooses the output file set (true) or the input file set (false).
                    await DownloadAndOpenFile(_selectedInputFile, false);
                });
            }
        }

        public ICommand OpenOutputFileCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await DownloadAndOpenFile(_selectedOutputFile, true);
                });
            }
        }

        public ICommand OpenSelectedInputFilesCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Opens every item in InputFiles whose IsSelected is true, not the single
                    // SelectedInputFile.
                    await OpenSelectedFiles(InputFiles, false);
                });
            }
        }

        public ICommand OpenSelectedOutputFilesCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await OpenSelectedFiles(OutputFiles, true);
                });
            }
        }

        public ICommand DownloadSelectedInputFilesCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Saves the checked input files into a folder the user picks, without opening
                    // them.
                    await DownloadSelectedFiles(InputFiles, false);
                });
            }
        }

        public ICommand DownloadSelectedOutputFilesCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await DownloadSelectedFiles(OutputFiles, true);
                });
            }
        }

        public ICommand SelectAllInputFilesCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SetAllSelected(InputFiles, true);
                });
            }
        }

        public ICommand SelectAllOutputFilesCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SetAllSelected(OutputFiles, true);
                });
            }
        }

        public ICommand DeselectAllInputFilesCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SetAllSelected(InputFiles, false);
                });
            }
        }

        public ICommand DeselectAllOutputFilesCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SetAllSelected(OutputFiles, false);
                });
            }
        }

        // ── Methods ─────────────────────────────────────────────────

        private async void LoadTaskDetail()
        {
            // Clearing ResendMessage here also removes any earlier resend result while the detail
            // reloads.
            IsLoading = true;
            ResendMessage = "";

            var result = await AdminGetTaskBusMessageDetailRequest.GetAdminTaskBusMessageDetail(_serverConnection, _taskId);

            // The fields are overwritten only when the server reports that the task was found. On
            // a miss only TaskFound changes.
            if (result.Found)
            {
                TaskFound = true;
                TaskIdDisplay = result.TaskId;
                Topic = result.Topic;
                TaskType = result.TaskType;
                TaskVersion = result.TaskVersion;
                Status = result.Status;
                Priority = result.Priority;
                RequestServiceId = result.RequestServiceId;
                RequestTimeStamp = result.RequestTimeStamp;
                RequestServiceActiveTimeStamp = result.RequestServiceActiveTimeStamp;
                // Error messages arrive as a sequence and are shown one per line. An empty
                // sequence gives an empty string.
                ErrorMessages = string.Join(Environment.NewLine, result.ErrorMessages);

                // Format JSON for display
                TaskBodyJson = FormatJson(result.TaskBodyJson);
                TaskResultsJson = FormatJson(result.TaskResultsJson);
                CompletionTriggersJson = FormatJson(result.CompletionTriggersJson);

                // Replaces the short-id header set in SetApp. For example, a task of type Import
                // in status Failed shows "Task: Import (Failed)".
                HeaderText = $"Task: {result.TaskType} ({result.Status})";
            }
            else
            {
                // The task fields keep whatever an earlier successful load put there.
                TaskFound = false;
            }

            IsLoading = false;
        }

        /// <summary>
        /// Rebuilds both file lists from the file names the server lists for this task.
        /// </summary>
        private async void LoadFiles()
        {
            IsLoadingFiles = true;
            FileStatusMessage = "";

            var result = await AdminGetTaskBusMessageFilesRequest.GetAdminTaskBusMessageFiles(
                _serverConnection, _taskId);

            // Both lists are cleared before the result is checked, so a failed request leaves them
            // empty rather than stale.
            InputFiles.Clear();
            OutputFiles.Clear();

            if (result.Success)
            {
                foreach (var fileName in result.InputFiles)
                {
                    // New items start with IsSelected false, so every reload drops any earlier
                    // selections.
                    InputFiles.Add(new TaskBusFileItem { FileName = fileName });
                }

                foreach (var fileName in result.OutputFiles)
                {
                    OutputFiles.Add(new TaskBusFileItem { FileName = fileName });
                }
            }

            // Raised by name for the two collections, whose own contents already notify through
            // ObservableCollection.
            OnPropertyChanged("InputFiles");
            OnPropertyChanged("OutputFiles");
            IsLoadingFiles = false;
        }

        /// <summary>
        /// Downloads one file into the temp folder and hands it to the default application. A null
        /// file, meaning nothing is selected, is ignored.
        /// </summary>
        private async Task DownloadAndOpenFile(TaskBusFileItem? file, bool isOutput)
        {
            if (file == null)
            {
                return;
            }

            IsDownloading = true;
            FileStatusMessage = $"Downloading {file.FileName}...";

            var urlResult = await AdminGetTaskBusMessageFileDownloadUrlRequest.GetAdminTaskBusMessageFileDownloadUrl(
                _serverConnection, _taskId, file.FileName, isOutput);

            // A success flag with an empty URL also counts as a failure. The server's error text
            // is shown and the busy flag is reset before returning.
            if (!urlResult.Success || string.IsNullOrEmpty(urlResult.DownloadUrl))
            {
                FileStatusMessage = $"Failed to get download URL: {urlResult.ErrorMessage}";
                IsDownloading = false;
                return;
            }

            // Null here means either the name resolved to a path outside the temp folder, or the
            // download or the write threw an exception.
            var localPath = await DownloadFileToTemp(urlResult.DownloadUrl, file.FileName);

            if (localPath != null)
            {
                var openError = OpenFileWithDefaultApp(localPath);
                // After a successful open the status becomes empty. Otherwise the shell's error
                // text is shown next to the file name.
                FileStatusMessage = openError == null ? "" : $"Could not open {file.FileName}: {openError}";
            }

            IsDownloading = false;
        }

        /// <summary>
        /// Opens each checked file in turn, doing one URL request, download and open at a time. It
        /// ends with a count such as "Opened 2 of 3 files." when one file failed at any step.
        /// </summary>
        private async Task OpenSelectedFiles(ObservableCollection<TaskBusFileItem> files, bool isOutput)
        {
            var selectedFiles = files.Where(f => f.IsSelected).ToList();
            // An empty selection only sets a message; it touches no busy flag and makes no
            // request.
            if (selectedFiles.Count == 0)
            {
                FileStatusMessage = "No files selected.";
                return;
            }

            IsDownloading = true;
            int downloadedCount = 0;

            foreach (var file in selectedFiles)
            {
                FileStatusMessage = $"Opening {file.FileName} ({downloadedCount + 1}/{selectedFiles.Count})...";

                var urlResult = await AdminGetTaskBusMessageFileDownloadUrlRequest.GetAdminTaskBusMessageFileDownloadUrl(
                    _serverConnection, _taskId, file.FileName, isOutput);

                // A file whose URL request fails is skipped without its own message; it only shows
                // up in the final count.
                if (urlResult.Success && !string.IsNullOrEmpty(urlResult.DownloadUrl))
                {
                    var localPath = await DownloadFileToTemp(urlResult.DownloadUrl, file.FileName);
                    if (localPath != null)
                    {
                        // A file that did not open is not counted, so the summary shows it.
                        if (OpenFileWithDefaultApp(localPath) == null)
                            downloadedCount++;
                    }
                }
            }

            FileStatusMessage = $"Opened {downloadedCount} of {selectedFiles.Count} files.";
            IsDownloading = false;
        }

        /// <summary>
        /// Works like OpenSelectedFiles, but first asks for a destination folder and then saves the
        /// checked files there without opening them.
        /// </summary>
        private async Task DownloadSelectedFiles(ObservableCollection<TaskBusFileItem> files, bool isOutput)
        {
            var selectedFiles = files.Where(f => f.IsSelected).ToList();
            if (selectedFiles.Count == 0)
            {
                FileStatusMessage = "No files selected.";
                return;
            }

            // Uses a WinForms folder dialog from this WPF view model. Cancelling it returns before
            // any download starts or any flag changes.
            var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            var destinationFolder = folderBrowserDialog.SelectedPath;

            IsDownloading = true;
            int downloadedCount = 0;

            foreach (var file in selectedFiles)
            {
                FileStatusMessage = $"Downloading {file.FileName} ({downloadedCount + 1}/{selectedFiles.Count})...";

                var urlResult = await AdminGetTaskBusMessageFileDownloadUrlRequest.GetAdminTaskBusMessageFileDownloadUrl(
                    _serverConnection, _taskId, file.FileName, isOutput);

                if (urlResult.Success && !string.IsNullOrEmpty(urlResult.DownloadUrl))
                {
                    var localPath = await DownloadFileToFolder(urlResult.DownloadUrl, file.FileName, destinationFolder);
                    if (localPath != null)
                    {
                        downloadedCount++;
                    }
                }
            }

            FileStatusMessage = $"Downloaded {downloadedCount} of {selectedFiles.Count} files to {destinationFolder}";
            IsDownloading = false;
        }

        /// <summary>
        /// Saves a downloaded file under the temp path in CropRecords/TaskBusFiles and returns its
        /// full path. It returns null when the name resolves outside that folder or when any step
        /// throws. An existing file with the same name is overwritten.
        /// </summary>
        private static async Task<string?> DownloadFileToTemp(string downloadUrl, string fileName)
        {
            try
            {
                var tempFolder = Path.GetTempPath();
                var subFolder = Path.Combine(tempFolder, "CropRecords", "TaskBusFiles");
                // CreateDirectory does nothing if the folder already exists, so it is safe to run
                // on every call.
                Directory.CreateDirectory(subFolder);

                var localPath = ResolvePathWithin(subFolder, fileName);
                if (localPath == null)
                {
                    return null;
                }

                // The file name may contain subfolders, for example "logs/run1.txt", so the parent
                // folder of the resolved path is created as well.
                var dir = Path.GetDirectoryName(localPath);
                if (dir != null)
                {
                    Directory.CreateDirectory(dir);
                }

                // Creates a new HttpClient for each file and fetches the URL returned by the
                // server directly, without adding any headers from the server connection.
                using var httpClient = new HttpClient();
                var response = await httpClient.GetAsync(downloadUrl);
                // A non-success HTTP status throws here; the catch below turns that into a null
                // result.
                response.EnsureSuccessStatusCode();

                var content = await response.Content.ReadAsByteArrayAsync();
                await File.WriteAllBytesAsync(localPath, content);

                return localPath;
            }
            catch
            {
                // Every exception, including network and disk errors, becomes null, so callers see
                // only success or failure.
                return null;
            }
        }

        /// <summary>
        /// Follows the same steps as DownloadFileToTemp, but rooted at the folder the user chose; a
        /// name that resolves outside that folder gives null.
        /// </summary>
        private static async Task<string?> DownloadFileToFolder(string downloadUrl, string fileName, string destinationFolder)
        {
            try
            {
                var localPath = ResolvePathWithin(destinationFolder, fileName);
                if (localPath == null)
                {
                    return null;
                }

                var dir = Path.GetDirectoryName(localPath);
                if (dir != null)
                {
                    Directory.CreateDirectory(dir);
                }

                using var httpClient = new HttpClient();
                var response = await httpClient.GetAsync(downloadUrl);
                response.EnsureSuccessStatusCode();

                var content = await response.Content.ReadAsByteArrayAsync();
                await File.WriteAllBytesAsync(localPath, content);

                return localPath;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Joins fileName onto baseFolder and returns the absolute path only when it lies strictly
        /// inside baseFolder; otherwise it returns null. An empty baseFolder stands for the current
        /// directory.
        /// </summary>
        private static string? ResolvePathWithin(string baseFolder, string fileName)
        {
            var baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            // Combine ignores baseFull when fileName is rooted, and GetFullPath collapses any
            // "..", so the check below always tests the final location.
            var fullPath = Path.GetFullPath(Path.Combine(baseFull, fileName));
            var relative = Path.GetRelativePath(baseFull, fullPath);
            // Examples with base C:\T: "a\b.txt" gives the relative path "a\b.txt" and is
            // returned. "..\x.txt" gives "..\x.txt" and is refused. An empty name gives "", which
            // is the base itself, and is refused. "D:\x.txt" gives a rooted relative path and is
            // refused.
            if (relative == "." || relative == ".." || Path.IsPathRooted(relative)
                || relative.StartsWith(".." + Path.DirectorySeparatorChar)
                || relative.StartsWith(".." + Path.AltDirectorySeparatorChar))
            {
                return null;
            }
            return fullPath;
        }

        /// <summary>
        /// Returns the error message when no application could open the file, or null.
        /// </summary>
        private static string? OpenFileWithDefaultApp(string filePath)
        {
            try
            {
                // UseShellExecute lets Windows choose the application registered for the file's
                // extension.
                System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = filePath, UseShellExecute = true });
                return null;
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // Only a Win32Exception is turned into a message; any other exception thrown by
                // Process.Start propagates to the caller.
                return ex.Message;
            }
        }

        /// <summary>
        /// Sets the selection on every item. Each item raises its own change event, so each row
        /// updates on its own.
        /// </summary>
        private static void SetAllSelected(ObservableCollection<TaskBusFileItem> files, bool selected)
        {
            foreach (var file in files)
            {
                file.IsSelected = selected;
            }
        }

        /// <summary>
        /// Asks the server to resend the current task and reports the outcome through ResendSuccess
        /// and ResendMessage. On success it reloads the detail so that Status and CanResend reflect
        /// the reset.
        /// </summary>
        private async Task ResendTask()
        {
            IsResending = true;
            ResendMessage = "";
            // Resets the feedback before the request, so the previous outcome is not shown while
            // the new one runs.
            ResendSuccess = false;

            var result = await AdminResendTaskBusMessageRequest.ResendAdminTaskBusMessage(_serverConnection, _taskId);

            if (result.Success)
            {
                ResendSuccess = true;
                ResendMessage = "Task has been reset and will be reprocessed.";

                LoadTaskDetail();
            }
            else
            {
                ResendSuccess = false;
                ResendMessage = result.ErrorMessage;
            }

            IsResending = false;
        }

        /// <summary>
        /// Re-serialises JSON with indentation for display. Null or whitespace input gives "", and
        /// text that fails to parse is returned unchanged. For example, {"a":1,"b":[2]} becomes a
        /// multi-line block with each property indented on its own line.
        /// </summary>
        private static string FormatJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return "";
            }

            try
            {
                // Deserialising into a JsonElement keeps the structure of any payload without
                // needing a matching type.
                var doc = JsonSerializer.Deserialize<JsonElement>(json);
                var options = new JsonSerializerOptions { WriteIndented = true };
                return JsonSerializer.Serialize(doc, options);
            }
            catch
            {
                return json;
            }
        }
    }

    /// <summary>
    /// One file row: a name plus a selection flag. FileName is set once at creation and raises no
    /// change events. IsSelected does raise them, because both the view and the select-all commands
    /// change it.
    /// </summary>
    public class TaskBusFileItem : ViewModelBase
    {
        public string FileName { get; set; } = "";
        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set { _isSelected = value; OnPropertyChanged(nameof(IsSelected)); }
        }
    }
}
