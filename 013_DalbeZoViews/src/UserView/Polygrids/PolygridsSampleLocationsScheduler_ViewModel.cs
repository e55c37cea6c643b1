/*
 * Lists the server's polygrid-creation jobs, schedules new ones, and for a chosen job downloads
 * its zipped output, unpacks it into a temporary folder and builds a JobDetails summary from two
 * polygrid JSON rasters plus the sample-location images. The user can then regenerate sample
 * locations with chosen counts into a second temporary folder and upload a SampleLocations folder,
 * zipped in memory, as a soil sample job. Two dictionaries share state between these steps: the
 * downloaded SampleLocations path and the regenerated one, and upload prefers the regenerated one.
 * A job must be loaded through the details toggle before regenerating or uploading, because both
 * read the loaded JobDetails. Temporary folders are deleted when replaced or on Dispose.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Enums;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using JalmeDor.Core.GIS.SamplePointsCreators.Polygrids;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using JalmeDor.Core.GIS.Models.Polygrids;
using JalmeDor.Core.GIS.Models.Rasters;

namespace DalbeZo.Views.UserView.Polygrids
{
    /// <summary>
    /// Relies on inherited members such as StatusMessage, IsLoading, SelectedField, SelectedFarm,
    /// Origin, LoadDataAsync and RunOnUIThread for status, selection and UI-thread marshalling.
    /// </summary>
    [CropRecordsPCL.SRDITransient]
    public class PolygridsSampleLocationsScheduler_ViewModel : PolygridSchedulerBaseViewModel, IDisposable
    {
        private bool _isJobDetailsPanelOpen;
        /// <summary>
        /// Replaced as a whole after each download; regeneration only refills its
        /// SampleLocationsImages collection.
        /// </summary>
        private JobDetails _jobDetails;
        /// <summary>
        /// The job whose details panel was last opened; upload refuses to run while this is null.
        /// </summary>
        private JobScheduleWrapper _currentSelectedJob;
        private bool _isPolygridDataLoading;
        private bool _isImagesProcessing;
        private bool _isSampleLocationsImagesLoading;
        private bool _isSampleLocationsUploading;
        /// <summary>
        /// Set only after a successful upload, to show the returned sample name prefix.
        /// </summary>
        private string _selectedSampleInfo;
        /// <summary>
        /// Folder holding the unzipped download; kept after loading so its SampleLocations folder
        /// can still be uploaded, and replaced on the next download.
        /// </summary>
        private string _extractDir;
        /// <summary>
        /// Folder holding regenerated sample locations; each regeneration deletes the previous one
        /// and creates a fresh GUID-named folder.
        /// </summary>
        private string _tempOutputDir;
        private bool _disposed = false;
        /// <summary>
        /// Default number of sample locations passed to CreateSamplingLocations, editable through
        /// SampleLocationCount.
        /// </summary>
        private int _sampleLocationCount = 40;
        /// <summary>
        /// Default landform limit passed to CreateSamplingLocations, editable through
        /// LandformCount.
        /// </summary>
        private int _landformCount = 7;
        /// <summary>
        /// Keyed by sampling type ("SampleLocations"); holds the regenerated folder and wins over
        /// the original when uploading.
        /// </summary>
        private Dictionary<string, string> _generatedShapefilePaths = new Dictionary<string, string>();
        /// <summary>
        /// Keyed by sampling type; holds the SampleLocations folder from the download and is used
        /// when nothing was regenerated.
        /// </summary>
        private Dictionary<string, string> _originalShapefilePaths = new Dictionary<string, string>();

        public override Type WPFViewType()
        {
            return typeof(Views.UserView.Polygrids.PolygridsSampleLocationsSchedulerWPF);
        }

        /// <summary>
        /// JobDetails starts as an empty instance rather than null, so bindings and the
        /// regeneration step have an object to work with before any job is loaded.
        /// </summary>
        public PolygridsSampleLocationsScheduler_ViewModel(ClientDeviceUser clientDeviceUser, CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection)
            : base(clientDeviceUser, serverConnection)
        {
            HeaderText = "Polygrids Sample Locations Scheduler";
            JobDetails = new JobDetails();
        }

        /// <summary>
        /// Each property below stores into its field through SetProperty, so the view is notified
        /// of changes.
        /// </summary>
        public bool IsJobDetailsPanelOpen
        {
            get => _isJobDetailsPanelOpen;
            set => SetProperty(ref _isJobDetailsPanelOpen, value);
        }

        public JobDetails JobDetails
        {
            get => _jobDetails;
            set => SetProperty(ref _jobDetails, value);
        }

        public int SampleLocationCount
        {
            get => _sampleLocationCount;
            set => SetProperty(ref _sampleLocationCount, value);
        }

        public int LandformCount
        {
            get => _landformCount;
            set => SetProperty(ref _landformCount, value);
        }

        /// <summary>
        /// Spinner flags for the separate stages: polygrid download, regeneration, image loading
        /// and upload. Each is cleared in a finally block of the method that sets it.
        /// </summary>
        public bool IsPolygridDataLoading
        {
            get => _isPolygridDataLoading;
            set => SetProperty(ref _isPolygridDataLoading, value);
        }

        public bool IsImagesProcessing
        {
            get => _isImagesProcessing;
            set => SetProperty(ref _isImagesProcessing, value);
        }

        public bool IsSampleLocationsImagesLoading
        {
            get => _isSampleLocationsImagesLoading;
            set => SetProperty(ref _isSampleLocationsImagesLoading, value);
        }

        public bool IsSampleLocationsUploading
        {
            get => _isSampleLocationsUploading;
            set => SetProperty(ref _isSampleLocationsUploading, value);
        }

        public string SelectedSampleInfo
        {
            get => _selectedSampleInfo;
            set => SetProperty(ref _selectedSampleInfo, value);
        }

        /// <summary>
        /// Nothing is built here, because every command is an expression-bodied property, so each
        /// read of a command property creates a new command object.
        /// </summary>
        protected override void InitializeCommands()
        {
            // Commands are initialized as properties below
        }

        /// <summary>
        /// Queries the server once per job type, of which there is only CreatePolygrid, and
        /// concatenates the results; a null response or null JobSchedules adds nothing, so a failed
        /// query yields an empty list rather than an error.
        /// </summary>
        protected override async Task<List<JobScheduleDTO>> GetAllJobsAsync()
        {
            var combinedJobs = new List<JobScheduleDTO>();

            // Only get polygrid jobs
            var jobTypes = new[]
            {
                SchedulerJobType.CreatePolygrid.ToString()
            };

            foreach (var jobType in jobTypes)
            {
                var jobResult = await ByJobTypeAsyncRequest.ByJobTypeAsync(_serverConnection, jobType);
                if (jobResult?.JobSchedules != null)
                {
                    combinedJobs.AddRange(jobResult.JobSchedules);
                }
            }

            return combinedJobs;
        }

        /// <summary>
        /// Schedules a job for the currently selected field and farm.
        /// </summary>
        public ICommand SchedulePolygridCreationCommand => new DelegateCommand(async () => await ExecuteCreateJobAsync(SchedulerJobType.CreatePolygrid.ToString()));

        /// <summary>
        /// Passes the clicked row's wrapper, which ToggleJobDetailsAsync compares by reference with
        /// the current selection.
        /// </summary>
        public ICommand ToggleJobDetailsCommand => new RelayCommand<JobScheduleWrapper>(async (job) => await ToggleJobDetailsAsync(job));

        public ICommand ApplySampleConfigurationCommand => new DelegateCommand(async () => await ApplySampleConfigurationAsync());

        public ICommand SelectSampleLocationsCommand => new RelayCommand<JobScheduleWrapper>(async (job) => await SelectSampleLocationsAsync(job));

        /// <summary>
        /// A null SelectedField or SelectedFarm throws inside the try and ends up as an error
        /// status. On success IsLoading is not cleared here; that path hands straight off to
        /// LoadDataAsync.
        /// </summary>
        private async Task ExecuteCreateJobAsync(string jobType)
        {
            try
            {
                StatusMessage = $"Creating polygrid creation job...";
                IsLoading = true;

                var result = await AddJobScheduleRequest.AddJobScheduleAsync(
                    _serverConnection, SelectedField.FieldId, SelectedFarm.FarmId, _clientDeviceUser.ContactID, jobType, Origin);

                if (result != null && result.Success)
                {
                    StatusMessage = $"Polygrid creation job created successfully! Refreshing data...";
                    await LoadDataAsync();
                }
                else
                {
                    StatusMessage = $"Failed to create polygrid creation job: {result?.ErrorMessage ?? "Unknown error"}";
                    IsLoading = false; // Only reset if there was an error
                }
            }
            catch (Exception ex)
            {
                StatusMessage = $"Error creating polygrid creation job: {ex.Message}";
                IsLoading = false; // Only reset if there was an error
            }
        }
        /// <summary>
        /// With job A open, clicking A closes the panel, clears the selection and returns without
        /// loading. Clicking A again reopens and reloads it. Clicking B instead makes B current,
        /// opens the panel and loads B. Every open therefore triggers a fresh download.
        /// </summary>
        private async Task ToggleJobDetailsAsync(JobScheduleWrapper jobWrapper)
        {
            if (jobWrapper?.JobSchedule == null) return;

            // Check if this is the same job that was already selected
            if (_currentSelectedJob == jobWrapper)
            {
                // Same job clicked - toggle the panel
                IsJobDetailsPanelOpen = !IsJobDetailsPanelOpen;

                // If panel is being closed, clear current selection
                if (!IsJobDetailsPanelOpen)
                {
                    _currentSelectedJob = null;
                    return;
                }
            }
            else
            {
                // Different job clicked
                _currentSelectedJob = jobWrapper;
                IsJobDetailsPanelOpen = true; // Always open when selecting a different job
            }

            // Load job details for the selected job
            await LoadJobDetailsAsync(jobWrapper);
        }

        /// <summary>
        /// Asks the server for a download link, then hands the URL and the job's owner and entity
        /// IDs to DownloadFile. HTTP, zip or JSON failures thrown there land in the catch and only
        /// change the status text.
        /// </summary>
        private async Task LoadJobDetailsAsync(JobScheduleWrapper jobWrapper)
        {
            if (jobWrapper?.JobSchedule == null) return;
            var job = jobWrapper.JobSchedule;
            try
            {
                StatusMessage = $"Downloading and processing polygrid for job {job.JobScheduleID}...";
                IsLoading = true;
                IsPolygridDataLoading = true;

                // Get download URL
                var downloadResult = await GetJobDownloadUrlRequest.GetJobDownloadUrlAsync(_serverConnection, job.JobScheduleID, job.JobType);
                if (downloadResult?.Success == true && !string.IsNullOrEmpty(downloadResult.DownloadUrl))
                {
                    // Download the file
                    StatusMessage = "Downloading polygrid file...";
                    await DownloadFile(job.EntityOwnerID, job.EntityID, downloadResult.DownloadUrl);
                }
                else
                {
                    StatusMessage = $"Failed to get download link: {downloadResult?.ErrorMessage ?? "Unknown error"}";
                }
            }
            catch (Exception ex)
            {
                StatusMessage = $"Error creating samples: {ex.Message}";
            }
            finally
            {
                // The images spinner is also cleared here, because DownloadFile sets it and may
                // throw before clearing it.
                IsLoading = false;
                IsPolygridDataLoading = false;
                IsSampleLocationsImagesLoading = false;
            }
        }

        /// <summary>
        /// EnsureSuccessStatusCode throws on a non-success status, which LoadJobDetailsAsync turns
        /// into a status message.
        /// </summary>
        private async Task DownloadFile(Guid entityOwnerID, Guid entityID, string downloadUrl)
        {
            using (var httpClient = new HttpClient())
            using (var response = await httpClient.GetAsync(downloadUrl))
            {
                response.EnsureSuccessStatusCode();

                // Save to temporary file
                var tempZipPath = Path.GetTempFileName();
                using (var fileStream = new FileStream(tempZipPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    await response.Content.CopyToAsync(fileStream);
                }

                StatusMessage = "Extracting polygrid data...";
                // The previous download's folder is deleted and both shapefile path dictionaries
                // are emptied before a new GUID-named folder is made. This keeps another job's
                // sample locations from being uploaded by mistake.
                CleanupExtractDirectory();
                _extractDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

                Directory.CreateDirectory(_extractDir);
                // Extracting into a freshly created, empty folder avoids clashes with existing
                // files.
                ZipFile.ExtractToDirectory(tempZipPath, _extractDir);

                // List extracted files
                var extractedFiles = Directory.GetFiles(_extractDir, "*", SearchOption.AllDirectories);

                foreach (var file in extractedFiles)
                {
                    var relativePath = Path.GetRelativePath(_extractDir, file);
                    var fileInfo = new FileInfo(file);
                }

                // Look for key files and read JSON data
                var polygridJsonPath = Path.Combine(_extractDir, "Polygrid.json");
                var polygridLiteJsonPath = Path.Combine(_extractDir, "PolygridLite.json");

                if (File.Exists(polygridJsonPath) && File.Exists(polygridLiteJsonPath))
                {
                    StatusMessage = "Reading polygrid data and creating samples...";

                    // Read the JSON data and create sample cells on background thread
                    var newJobDetails = await ReadPolygridData(entityOwnerID, entityID, extractedFiles, polygridJsonPath, polygridLiteJsonPath);

                    // Load shapefile image on background thread before setting JobDetails
                    StatusMessage = "Loading images...";
                    // Only this spinner covers image loading; the outer loading flags stay on
                    // until LoadJobDetailsAsync's finally block.
                    IsSampleLocationsImagesLoading = true; // Start spinner for SampleLocations only

                    // Yielding first lets the UI render the spinner before the background work
                    // starts.
                    await Task.Yield(); // Allow UI to update and show spinner

                    // Image files are read off the UI thread. The finished collection is attached
                    // to the new details object, which is not yet bound to the view.
                    await Task.Run(() =>
                    {
                        // Create temporary observable collection for SampleLocations images
                        var sampleLocationsImages = new ObservableCollection<PolygridsImageInfo>();

                        LoadImagesFromFolder(Path.Combine(_extractDir, "SampleLocations"), sampleLocationsImages);

                        // Update UI on main thread
                        RunOnUIThread(() =>
                        {
                            newJobDetails.SampleLocationsImages = sampleLocationsImages;
                            IsSampleLocationsImagesLoading = false; // Stop spinner
                        });
                    });

                    // Store original shapefile paths before JobDetails is set
                    StoreOriginalShapefilePaths(_extractDir);

                    // Set JobDetails on UI thread with images already loaded
                    RunOnUIThread(() => { JobDetails = newJobDetails; });

                    StatusMessage = "Polygrid data loaded successfully!";
                }
                else
                {
                    StatusMessage = "Error: Polygrid json files not found in downloaded file";
                }

                // Clean up temp zip file only (keep extracted files for shapefile operations)
                File.Delete(tempZipPath);
                // Note: _extractDir will be cleaned up in Dispose() or when new data is loaded
            }
        }

        /// <summary>
        /// Deserializes the full and lite rasters. The full raster supplies every statistic shown,
        /// while the lite raster is stored for later regeneration. The farm's UTM zone and
        /// hemisphere come from a server lookup by owner ID.
        /// </summary>
        private async Task<JobDetails> ReadPolygridData(Guid entityOwnerID, Guid entityID, string[] extractedFiles, string polygridJsonPath, string polygridLiteJsonPath)
        {
            // Read and deserialize the GeoRaster data from JSON
            var polygrid = PolygridGeoRasterSerializer.DeserializeGeoRasterFromSimple(polygridJsonPath);
            var polygridLite = PolygridGeoRasterSerializer.DeserializeGeoRasterFromSimple(polygridLiteJsonPath);
            // Grab farm details from entityOwnerID
            FarmGetFieldsResultDTO farmDetails = await CropRecordsPCL.ServerConnection.FarmGetFields_ServerRequest.FarmGetFields(_serverConnection, entityOwnerID);
            // Create job details object
            var jobDetails = new JobDetails
            {
                FarmName = await GetFarmNameForEntityOwnerIDAsync(entityOwnerID),
                FarmID = entityOwnerID,
                FarmUtmZoneInt = farmDetails.UtmZoneInt,
                FarmIsNorthernHemisphere = farmDetails.IsNorthernHemisphere,
                FieldName = await GetFieldNameForEntityIDAsync(entityID),
                FieldID = entityID,
                LatitudeNorth = polygrid.LatitudeNorth,
                LatitudeSouth = polygrid.LatitudeSouth,
                LongitudeEast = polygrid.LongitudeEast,
                LongitudeWest = polygrid.LongitudeWest,
                RasterWidth = polygrid.Raster.Width,
                RasterHeight = polygrid.Raster.Height,
                TotalCells = polygrid.Raster.Length,
                Polygrid = polygrid,
                PolygridLite = polygridLite,
                NonEmptyCells = polygrid.Raster.Cells.Count(c => !c.IsEmpty),
                EmptyCells = polygrid.Raster.Length - polygrid.Raster.Cells.Count(c => !c.IsEmpty),
                CoveragePercentage = ((double)polygrid.Raster.Cells.Count(c => !c.IsEmpty) / polygrid.Raster.Length) * 100,
                UniqueZones = polygrid.Raster.Cells.Where(c => !c.IsEmpty).Select(c => c.ZoneID.Value).Distinct().Count(),
                UniqueWatersheds = polygrid.Raster.Cells.Where(c => !c.IsEmpty).Select(c => c.WatershedID.Value).Distinct().Count(),
                UniqueLandforms = polygrid.Raster.Cells.Where(c => !c.IsEmpty).Select(c => c.LandFormID.Value).Distinct().Count(),
            };

            // Populate extracted files information
            jobDetails.ExtractedFiles.Clear();
            // Lists every extracted file with its path relative to the extract folder and its size
            // in bytes.
            foreach (var file in extractedFiles)
            {
                var relativePath = Path.GetRelativePath(_extractDir, file);
                var fileInfo = new FileInfo(file);
                jobDetails.ExtractedFiles.Add(new PolygridsFileInfo
                {
                    FileName = relativePath,
                    FileSize = fileInfo.Length
                });
            }

            jobDetails.SampleCells.Clear();
            // Previews at most the first 20 cells in index order, including empty ones; a 12-cell
            // raster gives 12 lines. IndexToCoord turns each index into the column and row shown.
            for (int i = 0; i < Math.Min(20, polygrid.Raster.Length); i++)
            {
                var cell = polygrid.Raster.Cells[i];

                (int col, int row) = polygrid.Raster.IndexToCoord(i);
                jobDetails.SampleCells.Add(
                    $"[{col},{row}] Zone:{cell.ZoneID.Value} Watershed:{cell.WatershedID.Value} Landform:{cell.LandFormID.Value} Soil:'{cell.SoilPolygonID}'");
            }
            return jobDetails;
        }

        // Button handler to apply configuration changes
        private async Task ApplySampleConfigurationAsync()
        {
            // Uses the loaded job's farm name, field name and lite polygrid, so a job must have
            // been loaded first.
            ApplySampleConfigurationAsync(_jobDetails.FarmName, _jobDetails.FieldName, _jobDetails.PolygridLite);
        }

        /// <summary>
        /// The field description is built from the farm and field names and passed to the sample
        /// creator along with the current SampleLocationCount and LandformCount.
        /// </summary>
        private async Task ApplySampleConfigurationAsync(string farmName, string fieldName, GeoRaster<PolygridCell> polygrid)
        {
            var fieldDescription = PolygridsFieldDescriptionCreator.GetFieldDescription(farmName, fieldName);

            try
            {
                StatusMessage = "Generating sample locations...";
                IsLoading = true;
                IsImagesProcessing = true; // Start images processing spinner

                await Task.Yield(); // Allow UI to update
                // Run the heavy work on a background thread
                await Task.Run(() =>
                {
                    // The coordinate converter is built from the lite polygrid plus the farm's UTM
                    // zone and hemisphere captured in JobDetails when the job was read.
                    var coordinateConverter =  PolygridSampleLocationsCreator.GetCoordinateConverter(polygrid, _jobDetails.FarmUtmZoneInt, _jobDetails.FarmIsNorthernHemisphere);
                    // Clean up old temp directory
                    CleanupTempOutputDirectory();

                    // Generate new shapefiles with updated random sample locations
                    _tempOutputDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                    Directory.CreateDirectory(_tempOutputDir);

                    // Writes the new sample-location output, including a SampleLocations
                    // subfolder, into the fresh temporary folder.
                    PolygridSampleLocationsCreator.CreateSamplingLocations(true, _tempOutputDir, fieldDescription, SampleLocationCount, LandformCount, polygrid, coordinateConverter);
                });
                
                // Store paths to newly generated shapefiles
                StatusMessage = "Storing generated shapefile paths...";
                // Records the new SampleLocations folder so the next upload sends the regenerated
                // locations instead of the downloaded ones.
                StoreGeneratedShapefilePaths(_tempOutputDir);

                // Update the Images collection with new shapefile images
                StatusMessage = "Updating images with new sample locations...";
                IsSampleLocationsImagesLoading = true;

                await Task.Yield(); // Allow UI to update

                await Task.Run(() =>
                {
                    // Create temporary observable collection for SampleLocations images
                    var sampleLocationsImages = new ObservableCollection<PolygridsImageInfo>();

                    // A missing SampleLocations subfolder leaves the collection empty, which then
                    // clears the displayed images.
                    LoadImagesFromFolder(Path.Combine(_tempOutputDir, "SampleLocations"), sampleLocationsImages);

                    // Update UI on main thread
                    RunOnUIThread(() =>
                    {
                        // Clear existing SampleLocations images and add new ones
                        JobDetails.SampleLocationsImages.Clear();
                        // The existing bound collection is cleared and refilled in place rather
                        // than replaced, so the view keeps the same collection instance.
                        foreach (var image in sampleLocationsImages)
                        {
                            JobDetails.SampleLocationsImages.Add(image);
                        }
                        IsSampleLocationsImagesLoading = false;
                    });
                });

                StatusMessage = $"Sample locations updated! Generated {SampleLocationCount} locations with max {LandformCount} landforms.";
            }
            catch (Exception ex)
            {
                StatusMessage = $"Error generating sample locations: {ex.Message}";
            }
            finally
            {
                IsLoading = false;
                IsImagesProcessing = false; // Stop images processing spinner
                IsSampleLocationsImagesLoading = false; // Stop SampleLocations spinner

            }
        }

        /// <summary>
        /// Called after each download; it empties both dictionaries and records the downloaded
        /// SampleLocations folder only if it exists.
        /// </summary>
        private void StoreOriginalShapefilePaths(string outputPath)
        {
            _originalShapefilePaths.Clear();
            _generatedShapefilePaths.Clear();

            var sampleLocationsShapefile = Path.Combine(outputPath, "SampleLocations");
            if (Directory.Exists(sampleLocationsShapefile))
            {
                _originalShapefilePaths["SampleLocations"] = sampleLocationsShapefile;
            }
        }

        /// <summary>
        /// Replaces only the regenerated entry. If the new output has no SampleLocations folder,
        /// upload falls back to the original.
        /// </summary>
        private void StoreGeneratedShapefilePaths(string outputPath)
        {
            _generatedShapefilePaths.Clear();

            var sampleLocationsShapefile = Path.Combine(outputPath, "SampleLocations");
            if (Directory.Exists(sampleLocationsShapefile))
            {
                _generatedShapefilePaths["SampleLocations"] = sampleLocationsShapefile;
            }
        }

        /// <summary>
        /// Deletion errors are swallowed. The path dictionaries are still emptied so nothing points
        /// into a folder that may be gone.
        /// </summary>
        private void CleanupExtractDirectory()
        {
            if (!string.IsNullOrEmpty(_extractDir) && Directory.Exists(_extractDir))
            {
                try
                {
                    Directory.Delete(_extractDir, true);
                }
                catch (Exception)
                {
                }
            }

            // Clear the original shapefile paths since the extract directory is gone
            _originalShapefilePaths.Clear();
            _generatedShapefilePaths.Clear();
        }

        /// <summary>
        /// As with the extract folder, deletion failures are ignored, and the generated path is
        /// always forgotten.
        /// </summary>
        private void CleanupTempOutputDirectory()
        {
            if (!string.IsNullOrEmpty(_tempOutputDir) && Directory.Exists(_tempOutputDir))
            {
                try
                {
                    Directory.Delete(_tempOutputDir, true);
                }
                catch (Exception)
                {
                }
            }

            // Clear the generated shapefile paths since the temp directory is gone
            _generatedShapefilePaths.Clear();
        }

        private void CleanupAllDirectories()
        {
            CleanupExtractDirectory();
            CleanupTempOutputDirectory();
        }

        /// <summary>
        /// Handles the SelectSampleLocations command to upload sample locations to server
        /// </summary>
        private async Task SelectSampleLocationsAsync(JobScheduleWrapper jobWrapper)
        {
            // The flag is cleared in finally even when the upload throws or returns early.
            IsSampleLocationsUploading = true;
            try
            {
                
                    await UploadSoilSampleLocationsAsync("SampleLocations");
                
            }
            finally
            {
                IsSampleLocationsUploading = false;
            }
        }

        /// <summary>
        /// Uploads the specified type of sample locations as a new job on the server
        /// </summary>
        private async Task UploadSoilSampleLocationsAsync(string samplingType)
        {
            // Upload needs a job opened through ToggleJobDetailsAsync and loaded details.
            if (_currentSelectedJob == null ||
                JobDetails?.FieldID == null ||
                JobDetails?.FarmID == null)
            {
                StatusMessage = $"No job selected or missing field/farm information";
                return;
            }

            string shapeFolderPath = null;

            // Determine which path to use based on type - prefer generated over original
            if (_generatedShapefilePaths.ContainsKey(samplingType))
            {
                shapeFolderPath = _generatedShapefilePaths[samplingType];
            }
            else if (_originalShapefilePaths.ContainsKey(samplingType))
            {
                shapeFolderPath = _originalShapefilePaths[samplingType];
            }
            else
            {
                StatusMessage = $"No {samplingType} shapefile available. Please ensure the job data is loaded.";
                return;
            }

            try
            {
                // Compress the shapefile folder into a ZIP file
                StatusMessage = $"Compressing {samplingType} shapefile for upload...";
                IsLoading = true;

                // A null or empty result means compression failed. Returning here still runs the
                // finally block that clears IsLoading.
                var compressedData = await CompressShapefileFolder(shapeFolderPath);
                if (compressedData == null || compressedData.Length == 0)
                {
                    StatusMessage = $"Failed to compress {samplingType} shapefile";
                    return;
                }

                StatusMessage = $"Creating {samplingType} soil sample job with shapefile ({compressedData.Length:N0} bytes)...";

                // Create the new job
                var result = await UploadSoilSampleLocationsRequest.UploadSoilSampleLocationsAsync(
                    _serverConnection,
                    JobDetails.FieldID,
                    JobDetails.FarmID,
                    _clientDeviceUser.UserID,
                    samplingType,
                    compressedData,
                    $"PolygridSamples_{samplingType}.zip",
                    "Scheduler"
                );

                if (result?.Success == true)
                {
                    StatusMessage = $"{samplingType} soil sample job created successfully! Sample Name Prefix is {result.SampleNamePrefix}. Server received shapefile ({compressedData.Length:N0} bytes).";

                    // Show success indicator inside the ExpandingToggleButton
                    SelectedSampleInfo = $"✓ {samplingType} sample locations uploaded - Prefix: {result.SampleNamePrefix}";

                    // Refresh the data to show the new job
                    await LoadDataAsync();
                }
                else
                {
                    StatusMessage = $"Failed to create {samplingType} soil sample job: {result?.ErrorMessage ?? "Unknown error"}";
                }

                // Reset compressed data
                compressedData = null;
            }
            catch (Exception ex)
            {
                StatusMessage = $"Error creating {samplingType} soil sample job: {ex.Message}";
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Zips only the folder's top-level files, naming each entry by bare file name, so the
        /// archive is flat.
        /// </summary>
        private async Task<byte[]> CompressShapefileFolder(string shapeFolderPath)
        {
            try
            {
                using (var memoryStream = new MemoryStream())
                {
                    // leaveOpen keeps the memory stream usable after the archive is disposed.
                    // Disposal is what writes the zip's central directory, so ToArray must run
                    // after this block.
                    using (var archive = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
                    {
                        // Add all files from shape folder
                        var shapeFiles = Directory.GetFiles(shapeFolderPath, "*.*", SearchOption.TopDirectoryOnly);
                        foreach (var file in shapeFiles)
                        {
                            var fileName = Path.GetFileName(file);
                            var entry = archive.CreateEntry(fileName, CompressionLevel.Optimal);
                            using (var entryStream = entry.Open())
                            using (var fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                            {
                                await fileStream.CopyToAsync(entryStream);
                            }
                        }
                    }

                    return memoryStream.ToArray();
                }
            }
            catch (Exception)
            {

                // Any failure, such as a missing folder or a locked file, is reported as null, and
                // the caller treats that as a compression failure.
                return null;
            }
        }

        /// <summary>
        /// Always clears the target first, so a missing folder yields an empty collection. Files
        /// are filtered by extension case-insensitively and added in file-name order.
        /// </summary>
        private void LoadImagesFromFolder(string folderPath, ObservableCollection<PolygridsImageInfo> imageCollection)
        {
            imageCollection.Clear();

            if (!Directory.Exists(folderPath))
                return;

            var imageExtensions = new[] { ".png", ".jpg", ".jpeg", ".bmp", ".gif", ".tiff" };
            var imageFiles = Directory.GetFiles(folderPath)
                .Where(file => imageExtensions.Contains(Path.GetExtension(file).ToLowerInvariant()))
                .OrderBy(file => Path.GetFileName(file));

            foreach (var imageFile in imageFiles)
            {
                try
                {
                    var bitmap = new System.Windows.Media.Imaging.BitmapImage();
                    bitmap.BeginInit();
                    bitmap.UriSource = new Uri(imageFile, UriKind.Absolute);
                    // OnLoad decodes the whole image during EndInit, so the bitmap does not depend
                    // on the file staying readable afterwards.
                    bitmap.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                    bitmap.EndInit();
                    // Freezing makes the bitmap usable from the UI thread even though it was built
                    // on a background thread.
                    bitmap.Freeze(); // Required for cross-thread access

                    // A file that fails to decode is skipped, and the remaining images still load.
                    imageCollection.Add(new PolygridsImageInfo
                    {
                        FileName = Path.GetFileName(imageFile),
                        ImageSource = bitmap
                    });
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Deletes both temporary folders and suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Guarded by _disposed so repeated calls do nothing. Folders are deleted only when
        /// disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Clean up managed resources
                    CleanupAllDirectories();
                }

                _disposed = true;
            }
        }

        // Destructor (finalizer)
        ~PolygridsSampleLocationsScheduler_ViewModel()
        {
            // Passes false, so finalization alone never deletes the temporary folders.
            Dispose(false);
        }
    }
}
