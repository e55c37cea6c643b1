/*
 * Lists the Sentinel imagery files the server holds for one farm field and crop year, and lets the
 * user fetch them. SetApp stores the farm and field IDs, and it or a crop-year change starts a
 * load. The load fills a name-sorted full list and a newest-first list of date groups built from
 * dated .tar names. Picking a group downloads each of its tars through a presigned URL, extracts
 * it into a per-field temp cache and lists its .tif files with previews. Commands save files into
 * the user's Downloads folder and open them through the shell, and two busy flags report progress
 * to the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Formats.Tar;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using Microsoft.Win32;
using CropRecordsWPF;

namespace DalbeZo.Views.Sentinel
{
    /// <summary>
    /// Holds one field's identity and selected crop year, and the three bound lists derived from
    /// the server's file list for them.
    /// </summary>
    [SRDITransient]
    public class FieldSentinelImagery_ViewModel : ViewModelBase
    {
        private readonly MELLAREXServerConnection _serverConnection;
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly FieldSentinelImageryDiagnostics_TabNavigator _diagnosticsTabNavigator;
        /// <summary>
        /// One client serves every download this instance makes and is released in Dispose.
        /// </summary>
        private readonly HttpClient _httpClient = new HttpClient();
        
        private Guid _farmID;
        private Guid _fieldID;
        private string _farmName = "";
        private string _fieldName = "";
        /// <summary>
        /// Replaced as a whole by each successful load and emptied at the start of every load.
        /// </summary>
        private List<string> _allFiles = new List<string>();
        private SentinelViewModeItem _selectedViewMode;
        private bool _isDownloading;
        private bool _isLoadingFiles;
        /// <summary>
        /// Incremented by each load; a load whose server reply arrives after a newer load started
        /// finds a different number and drops its result. For example, changing the year twice
        /// quickly gives versions 1 and 2, so the reply for version 1 is ignored.
        /// </summary>
        private int _loadFilesVersion;
        private SentinelDateGroup? _selectedDateGroup;
        
        /// <summary>
        /// Twenty years, newest first: if the current year is Y, the list runs from Y down to Y-19.
        /// </summary>
        public BindingList<int> CropYearList { get; set; } = new BindingList<int>((from i in Enumerable.Range(DateTime.Now.Year - 19, 20).Reverse() select i).ToList());
        /// <summary>
        /// Starts on the current year, which is the first entry of CropYearList.
        /// </summary>
        private int _selectedCropYear = DateTime.Now.Year;
        public BindingList<SentinelViewModeItem> ViewModeList { get; set; } = new BindingList<SentinelViewModeItem>
        {
            new SentinelViewModeItem("Grouped By Date", SentinelViewMode.GroupedByDate),
            new SentinelViewModeItem("Full List", SentinelViewMode.FullList)
        };
        public BindingList<SentinelFileItem> SentinelFiles { get; set; } = new BindingList<SentinelFileItem>();
        public BindingList<SentinelDateGroup> SentinelDateGroups { get; set; } = new BindingList<SentinelDateGroup>();
        public BindingList<SentinelDateFileItem> SelectedDateFiles { get; set; } = new BindingList<SentinelDateFileItem>();

        public FieldSentinelImagery_ViewModel(CropRecordsApp app, MELLAREXServerConnection serverConnection, ClientDeviceUser clientDeviceUser, FieldSentinelImageryDiagnostics_TabNavigator diagnosticsTabNavigator)
        {
            App = app;
            _serverConnection = serverConnection;
            _clientDeviceUser = clientDeviceUser;
            _diagnosticsTabNavigator = diagnosticsTabNavigator;
            HeaderText = "Sentinel Imagery";
            // Defaults to the grouped-by-date mode, the first entry of ViewModeList.
            _selectedViewMode = ViewModeList[0];
        }

        public override Type WPFViewType() { return typeof(FieldSentinelImagery_View); }

        /// <summary>
        /// Must run before any server call, because every request uses the farm and field IDs
        /// stored here. The load is started without being awaited, so this returns before any files
        /// arrive.
        /// </summary>
        public void SetApp(Guid farmID, string farmName, Guid fieldID, string fieldName)
        {
            _farmID = farmID;
            _fieldID = fieldID;
            HeaderText = "Sentinel Imagery - " + fieldName;
            _farmName = farmName;
            _fieldName = fieldName;
            // The backing fields were written directly above, so change notifications are raised
            // here by hand.
            RaisePropertyChanged("FarmName");
            RaisePropertyChanged("FieldName");
            
            // Load Sentinel files immediately
            LoadSentinelFilesAsync();
        }

        // Farm and field name properties for display
        public string FarmName
        {
            get => _farmName;
            set { _farmName = value; RaisePropertyChanged("FarmName"); }
        }
        
        public string FieldName
        {
            get => _fieldName;
            set { _fieldName = value; RaisePropertyChanged("FieldName"); }
        }

        /// <summary>
        /// Every assignment restarts the load, even one that repeats the same year; the version
        /// counter discards the result of any earlier load that is still running.
        /// </summary>
        public int SelectedCropYear
        {
            set
            {
                _selectedCropYear = value;
                RaisePropertyChanged("SelectedCropYear");
                // Auto-load Sentinel files when year changes
                LoadSentinelFilesAsync();
            }
            get { return _selectedCropYear; }
        }
        
        /// <summary>
        /// Also raises the two derived flags so the view can switch between the grouped and
        /// full-list panels.
        /// </summary>
        public SentinelViewModeItem SelectedViewMode
        {
            set
            {
                _selectedViewMode = value;
                RaisePropertyChanged("SelectedViewMode");
                RaisePropertyChanged("IsGroupedByDateView");
                RaisePropertyChanged("IsFullListView");
            }
            get { return _selectedViewMode; }
        }
        
        /// <summary>
        /// A null mode makes both IsGroupedByDateView and IsFullListView false.
        /// </summary>
        public bool IsGroupedByDateView => _selectedViewMode?.Value == SentinelViewMode.GroupedByDate;
        public bool IsFullListView => _selectedViewMode?.Value == SentinelViewMode.FullList;
        
        public bool IsDownloading
        {
            get { return _isDownloading; }
            set
            {
                _isDownloading = value;
                RaisePropertyChanged("IsDownloading");
            }
        }
        
        public bool IsLoadingFiles
        {
            get { return _isLoadingFiles; }
            set
            {
                _isLoadingFiles = value;
                RaisePropertyChanged("IsLoadingFiles");
            }
        }

        /// <summary>
        /// Each assignment clears SelectedDateFiles and starts extraction for the new group without
        /// awaiting it; UpdateSelectedDateFilesAsync catches and shows its own errors.
        /// </summary>
        public SentinelDateGroup? SelectedDateGroup
        {
            get { return _selectedDateGroup; }
            set
            {
                _selectedDateGroup = value;
                RaisePropertyChanged("SelectedDateGroup");
                _ = UpdateSelectedDateFilesAsync();
            }
        }

        // Show admin controls for admin users or debug builds
        public bool ShowAdminControls => 
            _clientDeviceUser.IsAdministrator || GlobalFlags.IsDebug();

        #region Get Sentinel URLs

        /// <summary>
        /// Get Sentinel NDVI stats URL
        /// </summary>
        public async Task<string?> GetSentinelNDVIStatsURLAsync()
        {
            // Null when the server gives no response. An empty URL is passed on as well, and
            // DownloadAndOpenFileAsync treats it as "no file".
            var response = await GetSentinelNDVIStatsURLRequest.GetSentinelNDVIStatsURL(
                _serverConnection, _farmID, _fieldID, _selectedCropYear);
            return response?.Url;
        }

        /// <summary>
        /// Get Sentinel tile info URL
        /// </summary>
        public async Task<string?> GetSentinelTileInfoURLAsync()
        {
            var response = await GetSentinelTileInfoURLRequest.GetSentinelTileInfoURL(
                _serverConnection, _farmID, _fieldID, _selectedCropYear);
            return response?.Url;
        }

        /// <summary>
        /// Get list of available Sentinel files
        /// </summary>
        public async Task<List<string>?> GetListOfSentinelFilesAsync(int? year = null)
        {
            // A given year overrides the selected crop year for this request only.
            var response = await GetListOfSentinelFilesRequest.GetListOfSentinelFiles(
                _serverConnection, _farmID, _fieldID, year ?? _selectedCropYear);
            return response?.Files;
        }

        /// <summary>
        /// Get presigned URLs for Sentinel files
        /// </summary>
        public async Task<Dictionary<string, string>?> GetSentinelFilesPresignedUrlsAsync(List<string> filePaths)
        {
            // The result is keyed by server path; callers look up each path they asked for and
            // skip any that are missing or have an empty URL.
            var response = await GetSentinelFilesPresignedUrlsRequest.GetSentinelFilesPresignedUrls(
                _serverConnection, _farmID, _fieldID, filePaths);
            return response?.PresignedUrls;
        }

        #endregion

        #region Commands

        public ICommand DownloadNDVIStatsCommand
        {
            // The getter builds a new command on each read. The saved file is named from the
            // field, the crop year and the fixed CSV name.
            get { return new DelegateCommand(async () =>
            {
                await DownloadAndOpenFileAsync("NDVIStats", () => GetSentinelNDVIStatsURLAsync(), "Sentinel2_band_stats.csv");
            }); }
        }

        public ICommand DownloadTileInfoCommand
        {
            get { return new DelegateCommand(async () =>
            {
                await DownloadAndOpenFileAsync("TileInfo", () => GetSentinelTileInfoURLAsync(), "Sentinel2_tiles_info.csv");
            }); }
        }

        public ICommand DownloadSelectedDateTarCommand
        {
            get { return new DelegateCommand(async () =>
            {
                // Captured in a local so that a selection change during the awaits below does not
                // change which files are downloaded.
                var group = _selectedDateGroup;
                if (group == null || group.Files.Count == 0) return;
                try
                {
                    IsDownloading = true;
                    
                    string downloadsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
                    var presignedUrls = await GetSentinelFilesPresignedUrlsAsync(group.Files.ToList());
                    if (presignedUrls == null) { MessageBox.Show("Could not get download URLs.", "Error", MessageBoxButton.OK, MessageBoxImage.Error); return; }
                    string? localFilePath = null;
                    // Downloads run one after another and overwrite files with the same name. A
                    // failing HTTP status throws, stops the remaining files and is reported by the
                    // catch below.
                    foreach (var serverPath in group.Files)
                    {
                        if (!presignedUrls.TryGetValue(serverPath, out var url) || string.IsNullOrEmpty(url)) continue;
                        string fileName = SanitizeFileName($"{_fieldName}_{Path.GetFileName(serverPath)}");
                        string dest = Path.Combine(downloadsFolder, fileName);
                        var response = await _httpClient.GetAsync(url);
                        response.EnsureSuccessStatusCode();
                        await File.WriteAllBytesAsync(dest, await response.Content.ReadAsByteArrayAsync());
                        localFilePath = dest;
                    }
                    // The Downloads folder is opened only if at least one file was written.
                    if (localFilePath != null) System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = downloadsFolder, UseShellExecute = true });
                }
                catch (Exception ex) { MessageBox.Show("Error downloading tar: " + ex.Message, "Download Error", MessageBoxButton.OK, MessageBoxImage.Error); }
                finally { IsDownloading = false; }
            }); }
        }

        public ICommand DiagnosticsCommand
        {
            get { return new DelegateCommand(async () =>
            {
                // Passes the hosting tabbed view and the stored farm and field identity to the
                // navigator.
                await _diagnosticsTabNavigator.DisplayFieldSentinelImageryDiagnosticsView(TabbedView, _farmID, _farmName, _fieldID, _fieldName);
            }); }
        }

        #endregion

        #region Sentinel Files Loading

        /// <summary>
        /// Everything is cleared before the await, so the view is empty while the server list is
        /// pending.
        /// </summary>
        private async Task LoadSentinelFilesAsync()
        {
            try
            {
                IsLoadingFiles = true;
                SentinelFiles.Clear();
                SentinelDateGroups.Clear();
                SelectedDateFiles.Clear();
                // Sets the field rather than the property, so no change is raised and no
                // extraction starts for a null group.
                _selectedDateGroup = null;
                _allFiles.Clear();
                
                int version = ++_loadFilesVersion;
                var files = await GetListOfSentinelFilesAsync(_selectedCropYear);
                // Returns without touching the lists, which belong to the newer load; the finally
                // block still resets IsLoadingFiles.
                if (version != _loadFilesVersion) return; // a newer load has started
                if (files == null || files.Count == 0) return;
                _allFiles = files;

                // Populate full list
                foreach (var file in files.OrderBy(f => f))
                    SentinelFiles.Add(new SentinelFileItem(file, this));

                // Parse dates from .tar filenames and group
                var dateGroups = new Dictionary<DateTime, List<string>>();
                // Only .tar files whose name starts with YYYY-MM-DD_ join a date group; all other
                // files appear only in the full list.
                foreach (var file in files)
                {
                    if (!file.EndsWith(".tar", StringComparison.OrdinalIgnoreCase)) continue;
                    var date = ParseDateFromFileName(Path.GetFileName(file));
                    if (date == null) continue;
                    if (!dateGroups.ContainsKey(date.Value)) dateGroups[date.Value] = new List<string>();
                    dateGroups[date.Value].Add(file);
                }
                // Groups are sorted newest date first. Selecting the first one goes through the
                // property setter, which starts extracting its tars.
                foreach (var grp in dateGroups.OrderByDescending(kv => kv.Key))
                    SentinelDateGroups.Add(new SentinelDateGroup(grp.Key, grp.Value));
                if (SentinelDateGroups.Count > 0) SelectedDateGroup = SentinelDateGroups[0];
            }
            catch (Exception ex) { MessageBox.Show("Error loading files: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error); }
            finally { IsLoadingFiles = false; }
        }

        /// <summary>
        /// Handles the group's tars in list order, taking each from the cache or downloading it,
        /// and appends that tar's .tif files sorted by name.
        /// </summary>
        private async Task UpdateSelectedDateFilesAsync()
        {
            SelectedDateFiles.Clear();
            var group = _selectedDateGroup;
            if (group == null) return;
            try
            {
                IsLoadingFiles = true;
                foreach (var serverPath in group.Files)
                {
                    var extractDir = await DownloadAndExtractTarAsync(serverPath);
                    if (extractDir == null) continue;
                    // Checked after each await; if the user picked another group meanwhile, that
                    // selection has already cleared the list and owns it, so this run stops.
                    if (group != _selectedDateGroup) return; // stale
                    foreach (var tif in Directory.EnumerateFiles(extractDir, "*.tif").OrderBy(Path.GetFileName))
                        SelectedDateFiles.Add(new SentinelDateFileItem(tif, this));
                }
            }
            catch (Exception ex) { MessageBox.Show("Error loading date files: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error); }
            finally { IsLoadingFiles = false; }
        }

        /// <summary>
        /// The cache folder is the temp path plus CropRecordsSentinel, then farmID_fieldID, then
        /// the tar name without its extension. It counts as a cache hit only if it already holds at
        /// least one .tif; otherwise the tar is downloaded again and extracted over the folder.
        /// </summary>
        private async Task<string?> DownloadAndExtractTarAsync(string tarServerPath)
        {
            // Use a stable cache dir so the same tar isn't downloaded twice
            var extractDir = Path.Combine(Path.GetTempPath(), "CropRecordsSentinel", $"{_farmID}_{_fieldID}", Path.GetFileNameWithoutExtension(tarServerPath));
            if (Directory.Exists(extractDir) && Directory.EnumerateFiles(extractDir, "*.tif").Any())
                return extractDir;

            var urls = await GetSentinelFilesPresignedUrlsAsync(new List<string> { tarServerPath });
            // Null tells UpdateSelectedDateFilesAsync to skip this tar.
            if (urls == null || !urls.TryGetValue(tarServerPath, out var url) || string.IsNullOrEmpty(url)) return null;

            var response = await _httpClient.GetAsync(url);
            response.EnsureSuccessStatusCode();
            var bytes = await response.Content.ReadAsByteArrayAsync();

            Directory.CreateDirectory(extractDir);
            // The whole tar is held in memory before it is extracted.
            using var tarStream = new MemoryStream(bytes);
            await TarFile.ExtractToDirectoryAsync(tarStream, extractDir, overwriteFiles: true);
            return extractDir;
        }

        /// <summary>
        /// The date must come first in the name and be followed by an underscore. Matching digits
        /// that are not a valid date, such as month 13, fail TryParseExact and give null.
        /// </summary>
        private static DateTime? ParseDateFromFileName(string fileName)
        {
            var m = Regex.Match(fileName, @"^(\d{4}-\d{2}-\d{2})_");
            return m.Success && DateTime.TryParseExact(m.Groups[1].Value, "yyyy-MM-dd",
                System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var d) ? d : null;
        }

        /// <summary>
        /// OnLoad decodes the whole image now, so the file is not held open afterwards. Freeze
        /// makes the bitmap read-only and usable from any thread. Any failure gives null, which the
        /// item shows as an unavailable preview.
        /// </summary>
        public BitmapImage? LoadLocalTifPreview(string localPath)
        {
            try
            {
                var bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.UriSource = new Uri(localPath);
                bmp.EndInit();
                bmp.Freeze();
                return bmp;
            }
            catch { return null; }
        }

        /// <summary>
        /// Returns false for multi-band TIFFs (SamplesPerPixel > 1), which are not previewed;
        /// true otherwise, including files whose header cannot be read.
        /// </summary>
        public static bool IsTifPreviewSupported(string localPath)
        {
            // Reads only the TIFF header and the first image directory, looking for the
            // SamplesPerPixel entry.
            try
            {
                using var fs = File.OpenRead(localPath);
                Span<byte> hdr = stackalloc byte[8];
                // A file shorter than eight bytes gives false.
                if (fs.Read(hdr) != 8) return false;
                bool le;
                // The TIFF byte-order mark: "II" means little-endian and "MM" means big-endian for
                // every later multi-byte read.
                if      (hdr[0] == 0x49 && hdr[1] == 0x49) le = true;
                else if (hdr[0] == 0x4D && hdr[1] == 0x4D) le = false;
                else return true; // BigTIFF or unknown — attempt, let caller's try/catch guard
                // Classic TIFF stores 42 here; any other value is not parsed and gives true.
                if (ReadU16(hdr[2..], le) != 42) return true; // BigTIFF
                // Bytes 4 to 7 hold the offset of the first image directory, which starts with a
                // 2-byte entry count.
                fs.Seek(ReadU32(hdr[4..], le), SeekOrigin.Begin);
                Span<byte> cntB = stackalloc byte[2];
                if (fs.Read(cntB) != 2) return true;
                // Each directory entry is 12 bytes: tag (2), type (2), count (4), value or offset
                // (4).
                int count = ReadU16(cntB, le);
                Span<byte> e = stackalloc byte[12];
                for (int i = 0; i < count; i++)
                {
                    if (fs.Read(e) != 12) return true;
                    // The value is read as 16 bits at entry offset 8, where a short value is
                    // stored. For example, a value of 3 (three bands) gives false and a value of 1
                    // gives true.
                    if (ReadU16(e[0..], le) == 277) // SamplesPerPixel
                        return ReadU16(e[8..], le) <= 1; // bands > 1 → unsupported multiband preview
                }
                return true; // SamplesPerPixel absent — default is 1
            }
            catch { return true; } // let the caller's try/catch guard handle it
        }

        /// <summary>
        /// For example, bytes 2A 00 give 42 when little-endian, and 00 2A give 42 when big-endian.
        /// </summary>
        private static ushort ReadU16(ReadOnlySpan<byte> b, bool le) =>
            le ? (ushort)(b[0] | b[1] << 8) : (ushort)(b[0] << 8 | b[1]);
        private static uint ReadU32(ReadOnlySpan<byte> b, bool le) =>
            le ? (uint)(b[0] | b[1] << 8 | b[2] << 16 | b[3] << 24) : (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);


        /// <summary>
        /// Copies a cached, extracted .tif into Downloads under a field-prefixed name, overwriting
        /// any existing copy, then opens it with its default application.
        /// </summary>
        public void CopyLocalFileToDownloads(string localPath)
        {
            try
            {
                string downloadsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
                string fileName = SanitizeFileName($"{_fieldName}_{Path.GetFileName(localPath)}");
                string dest = Path.Combine(downloadsFolder, fileName);
                File.Copy(localPath, dest, overwrite: true);
                System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = dest, UseShellExecute = true });
            }
            catch (Exception ex) { MessageBox.Show("Error opening file: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// A .tar is saved and then extracted into a Downloads subfolder, which is opened; any
        /// other file is opened directly.
        /// </summary>
        public async Task DownloadAndOpenSentinelFileAsync(string filePath, bool prefixWithFieldName = true)
        {
            try
            {
                IsDownloading = true;
                var presignedUrls = await GetSentinelFilesPresignedUrlsAsync(new List<string> { filePath });
                if (presignedUrls == null || !presignedUrls.TryGetValue(filePath, out var url) || string.IsNullOrEmpty(url))
                {
                    MessageBox.Show("Could not get download URL for file.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                string? downloadsFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                downloadsFolder = Path.Combine(downloadsFolder, "Downloads");
                string fileName = prefixWithFieldName ? $"{_fieldName}_{Path.GetFileName(filePath)}" : Path.GetFileName(filePath);
                fileName = SanitizeFileName(fileName);
                string localFilePath = Path.Combine(downloadsFolder, fileName);
                var response = await _httpClient.GetAsync(url);
                response.EnsureSuccessStatusCode();
                var fileBytes = await response.Content.ReadAsByteArrayAsync();
                await File.WriteAllBytesAsync(localFilePath, fileBytes);
                string pathToOpen = localFilePath;
                if (localFilePath.EndsWith(".tar", StringComparison.OrdinalIgnoreCase))
                {
                    // For field North and server file scene.tar, the archive is saved as
                    // North_scene.tar and extracted into a folder named North_scene.
                    var extractDir = Path.Combine(downloadsFolder, Path.GetFileNameWithoutExtension(fileName));
                    Directory.CreateDirectory(extractDir);
                    System.Formats.Tar.TarFile.ExtractToDirectory(localFilePath, extractDir, overwriteFiles: true);
                    pathToOpen = extractDir;
                }
                System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = pathToOpen, UseShellExecute = true });
            }
            catch (Exception ex) { MessageBox.Show("Error downloading file: " + ex.Message, "Download Error", MessageBoxButton.OK, MessageBoxImage.Error); }
            finally { IsDownloading = false; }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// fileType appears only in the "not found" message. A null or empty URL is reported as
        /// information, not as an error.
        /// </summary>
        private async Task DownloadAndOpenFileAsync(string fileType, Func<Task<string?>> getUrlFunc, string defaultFileName)
        {
            try
            {
                IsDownloading = true;

                var url = await getUrlFunc();
                if (string.IsNullOrEmpty(url))
                {
                    MessageBox.Show($"No {fileType} file available for the selected year.", 
                        "File Not Found", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // Download the file
                string? downloadsFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                downloadsFolder = Path.Combine(downloadsFolder, "Downloads");
                // For field North this gives North_<year>_Sentinel2_band_stats.csv for the stats
                // command.
                string fileName = $"{_fieldName}_{_selectedCropYear}_{defaultFileName}";
                fileName = SanitizeFileName(fileName);
                var filePath = Path.Combine(downloadsFolder, fileName);
                
                var response = await _httpClient.GetAsync(url);
                response.EnsureSuccessStatusCode();
                var fileBytes = await response.Content.ReadAsByteArrayAsync();
                await File.WriteAllBytesAsync(filePath, fileBytes);

                // Open the file
                System.Diagnostics.Process.Start(new ProcessStartInfo
                {
                    FileName = filePath,
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error downloading file: {ex.Message}", 
                    "Download Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                IsDownloading = false;
            }
        }

        /// <summary>
        /// Replaces every character the OS rejects in file names with an underscore; for example,
        /// "A/B" becomes "A_B", since '/' is invalid.
        /// </summary>
        private static string SanitizeFileName(string fileName)
        {
            var invalidChars = Path.GetInvalidFileNameChars();
            foreach (var c in invalidChars)
            {
                fileName = fileName.Replace(c, '_');
            }
            return fileName;
        }

        #endregion

        /// <summary>
        /// Disposes the shared HTTP client before the base class cleanup.
        /// </summary>
        public override void Dispose()
        {
            _httpClient.Dispose();
            base.Dispose();
        }
    }

    #region Helper Classes

    /// <summary>
    /// ToString returns Display so a bound list shows the label.
    /// </summary>
    public class SentinelViewModeItem
    {
        public string Display { get; }
        public SentinelViewMode Value { get; }
        
        public SentinelViewModeItem(string display, SentinelViewMode value)
        {
            Display = display;
            Value = value;
        }
        
        public override string ToString() => Display;
    }

    /// <summary>
    /// A row in the full file list; its command downloads the server file with a field-name prefix
    /// through the view model.
    /// </summary>
    public class SentinelFileItem
    {
        private readonly FieldSentinelImagery_ViewModel _viewModel;
        public string FilePath { get; }
        public string FileName => Path.GetFileName(FilePath);
        
        public SentinelFileItem(string filePath, FieldSentinelImagery_ViewModel viewModel)
        {
            FilePath = filePath;
            _viewModel = viewModel;
        }
        
        public ICommand DownloadCommand => new DelegateCommand(async () =>
        {
            await _viewModel.DownloadAndOpenSentinelFileAsync(FilePath, prefixWithFieldName: true);
        });
    }

    /// <summary>
    /// One capture date and the server paths of the .tar files named with it; FileCount reads the
    /// list's current count.
    /// </summary>
    public class SentinelDateGroup
    {
        public DateTime Date { get; }
        public string DateDisplay => Date.ToString("yyyy-MM-dd");
        public List<string> Files { get; }
        public int FileCount => Files.Count;

        public SentinelDateGroup(DateTime date, List<string> files)
        {
            Date = date;
            Files = files;
        }
    }

    /// <summary>
    /// A .tif extracted from a date group's tars. The constructor tries a preview at once, skipping
    /// multi-band files, so PreviewUnavailable is true for those and for any file that fails to
    /// decode.
    /// </summary>
    public class SentinelDateFileItem : INotifyPropertyChanged
    {
        private readonly FieldSentinelImagery_ViewModel _viewModel;
        public string FilePath { get; }
        public string FileName => Path.GetFileName(FilePath);
        public string BandType => ExtractBandType(FileName);

        private BitmapImage? _preview;
        public BitmapImage? Preview
        {
            get => _preview;
            // HasPreview and PreviewUnavailable derive from _preview, so all three notifications
            // are raised together.
            private set { _preview = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Preview))); PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasPreview))); PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PreviewUnavailable))); }
        }
        public bool HasPreview => _preview != null;
        public bool PreviewUnavailable => _preview == null;

        public event PropertyChangedEventHandler? PropertyChanged;

        public SentinelDateFileItem(string filePath, FieldSentinelImagery_ViewModel viewModel)
        {
            FilePath = filePath;
            _viewModel = viewModel;
            if (FieldSentinelImagery_ViewModel.IsTifPreviewSupported(FilePath))
                Preview = _viewModel.LoadLocalTifPreview(FilePath);
        }

        /// <summary>
        /// Works on the local extracted copy, so no server call is made.
        /// </summary>
        public ICommand DownloadCommand => new DelegateCommand(() => _viewModel.CopyLocalFileToDownloads(FilePath));

        /// <summary>
        /// The lazy match takes the text before the first underscore that is followed by eight
        /// digits and another underscore: "B04_X_12345678_a.tif" gives "B04_X". A name without that
        /// pattern gives "".
        /// </summary>
        private static string ExtractBandType(string fileName)
        {
            // Format: BAND_YYYYMMDD_*.tif
            var m = Regex.Match(fileName, @"^(.+?)_(\d{8})_");
            return m.Success ? m.Groups[1].Value : "";
        }
    }

    #endregion
}
