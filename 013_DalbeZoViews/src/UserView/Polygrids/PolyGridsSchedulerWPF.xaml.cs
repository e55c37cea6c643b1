/*
 * Pairs the polygrid scheduler control with its view model, which builds on
 * PolygridSchedulerBaseViewModel for loading, status and selection state. GetAllJobsAsync gathers
 * scheduled jobs of four polygrid and map-tile job types by querying the server once per type.
 * Four commands create new jobs through AddJobScheduleRequest: two for the selected field and
 * farm, one for field map PMTiles with no field or farm, and one that uploads a chosen soil test
 * CSV. Each creation sets a status message and, on success, reloads data through LoadDataAsync. On
 * failure or exception it reports the error and clears IsLoading.
 */
using DalbeZo.Views;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.UserView.Polygrids;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using CsvHelper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.Polygrids;

/// <summary>
/// Interaction logic for PolygridsSchedulerWPF.xaml
/// </summary>
public partial class PolygridsSchedulerWPF : UserControl
{
    public PolygridsSchedulerWPF()
    {
        InitializeComponent();
    }
}

[SRDITransient]
public class PolygridsScheduler_ViewModel : PolygridSchedulerBaseViewModel
{
    /// <summary>
    /// Tells the hosting framework that PolygridsSchedulerWPF renders this view model.
    /// </summary>
    public override Type WPFViewType() { return typeof(PolygridsSchedulerWPF); }

    public PolygridsScheduler_ViewModel(ClientDeviceUser clientDeviceUser, CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection) : base(clientDeviceUser, serverConnection)
    {
        HeaderText = "Polygrids Scheduler";
    }

    /// <summary>
    /// Overrides the base hook with nothing, because the create commands below are
    /// expression-bodied properties instead.
    /// </summary>
    protected override void InitializeCommands()
    {
        // No additional commands needed for this admin-only viewmodel
    }

    /// <summary>
    /// Requests run one after another in array order, so jobs come back grouped by type in that
    /// order. A null response or null job list for a type is skipped. An exception from any request
    /// leaves this method, and no partial list is returned.
    /// </summary>
    protected override async Task<List<JobScheduleDTO>> GetAllJobsAsync()
    {
        var combinedJobs = new List<JobScheduleDTO>();

        // Get traditional jobs (PolyGrid types)
        SchedulerJobType[] traditionalJobTypes =
        [
            SchedulerJobType.CreatePolygridMapBundle,
            SchedulerJobType.CreatePolygridNutrientMapBundle,
            SchedulerJobType.CreatePolygridNutrientMapBundleFromImport,
            SchedulerJobType.CreateFieldMapPMTiles
        ];

        foreach (var jobType in traditionalJobTypes)
        {
            // The enum member's name is the job type string sent to the server.
            var jobsForType = await ByJobTypeAsyncRequest.ByJobTypeAsync(_serverConnection, jobType.ToString());
            if (jobsForType?.JobSchedules != null)
            {
                combinedJobs.AddRange(jobsForType.JobSchedules);
            }
        }

        return combinedJobs;
    }

    /// <summary>
    /// Each read builds a new command that runs ExecuteCreateJobAsync with the map bundle job type
    /// name.
    /// </summary>
    public ICommand CreatePolygridMapBundleCommand =>
        new DelegateCommand(async () => await ExecuteCreateJobAsync(SchedulerJobType.CreatePolygridMapBundle.ToString()));

    public ICommand CreateNutrientMapBundleCommand =>
        new DelegateCommand(async () => await ExecuteCreateJobAsync(SchedulerJobType.CreatePolygridNutrientMapBundle.ToString()));

    public ICommand CreateNutrientMapBundleFromImportCommand =>
        new DelegateCommand(async () => await ExecuteCreateJobFromImportAsync());

    public ICommand CreateFieldMapPMTilesCommand =>
        new DelegateCommand(async () => await ExecuteCreateFieldMapPMTilesAsync());

    /// <summary>
    /// Uses the same create-and-reload flow as ExecuteCreateJobAsync, but reads no field or farm
    /// selection, so it works with nothing selected.
    /// </summary>
    private async Task ExecuteCreateFieldMapPMTilesAsync()
    {
        try
        {
            StatusMessage = "Creating Field Map PMTiles job...";
            IsLoading = true;

            // Create job without field/farm context
            var result = await AddJobScheduleRequest.AddJobScheduleAsync(
                _serverConnection,
                Guid.Empty,
                Guid.Empty,
                _clientDeviceUser.ContactID,
                SchedulerJobType.CreateFieldMapPMTiles.ToString(),
                Origin);

            // On success IsLoading stays set while LoadDataAsync reloads; only the failure
            // branches clear it here.
            if (result != null && result.Success)
            {
                StatusMessage = $"Field Map PMTiles job created successfully! Refreshing data...";
                await LoadDataAsync();
            }
            else
            {
                StatusMessage = $"Failed to create job: {result?.ErrorMessage ?? "Unknown error"}";
                IsLoading = false;
            }
        }
        catch (Exception ex)
        {
            StatusMessage = $"Error creating job: {ex.Message}";
            IsLoading = false;
        }
    }

    /// <summary>
    /// Creates a job of the given type for the selected field and farm. If either selection is
    /// null, the dereference throws and the catch block reports it as an error message.
    /// </summary>
    private async Task ExecuteCreateJobAsync(string jobType)
    {
        try
        {
            StatusMessage = "Creating new job...";
            IsLoading = true;

            var result = await AddJobScheduleRequest.AddJobScheduleAsync(
                _serverConnection,
                SelectedField!.FieldId,
                SelectedFarm!.FarmId,
                _clientDeviceUser.ContactID,
                jobType,
                Origin);

            if (result != null && result.Success)
            {
                StatusMessage = $"Job created successfully! Refreshing data...";
                await LoadDataAsync();
            }
            else
            {
                StatusMessage = $"Failed to create job: {result?.ErrorMessage ?? "Unknown error"}";
                IsLoading = false;
            }
        }
        catch (Exception ex)
        {
            StatusMessage = $"Error creating job: {ex.Message}";
            IsLoading = false;
        }
    }

    private async Task ExecuteCreateJobFromImportAsync()
    {
        try
        {
            // Show file picker dialog to select CSV file with soil test data
            var openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                Title = "Select Soil Test CSV File",
                Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            // ShowDialog returns true only when a file was picked. Cancelling returns before
            // IsLoading is set, so nothing needs resetting.
            if (openFileDialog.ShowDialog() != true)
            {
                StatusMessage = "Import cancelled.";
                return;
            }

            StatusMessage = "Reading CSV file...";
            IsLoading = true;

            // Read and compress the CSV file
            var csvContent = await File.ReadAllTextAsync(openFileDialog.FileName);

            // Whitespace-only content counts as empty, and no job is created. Otherwise the whole
            // text is compressed and sent with the request as the import data argument.
            if (string.IsNullOrWhiteSpace(csvContent))
            {
                StatusMessage = "CSV file is empty.";
                IsLoading = false;
                return;
            }

            // Compress and Base64 encode for transport
            var importData = Convert.ToBase64String(CropRecordsPCL.Helper.GZip.GZipCompress(csvContent));

            StatusMessage = "Creating new job with imported data...";

            var result = await AddJobScheduleRequest.AddJobScheduleAsync(
                _serverConnection,
                SelectedField!.FieldId,
                SelectedFarm!.FarmId,
                _clientDeviceUser.ContactID,
                SchedulerJobType.CreatePolygridNutrientMapBundleFromImport.ToString(),
                Origin,
                importData);

            if (result != null && result.Success)
            {
                // Only the file name, not the full path, appears in the status.
                StatusMessage = $"Job created successfully with imported data from {Path.GetFileName(openFileDialog.FileName)}! Refreshing data...";
                await LoadDataAsync();
            }
            else
            {
                StatusMessage = $"Failed to create job: {result?.ErrorMessage ?? "Unknown error"}";
                IsLoading = false;
            }
        }
        catch (Exception ex)
        {
            // This catch also covers errors reading the file, as well as errors from the request.
            StatusMessage = $"Error creating job from import: {ex.Message}";
            IsLoading = false;
        }
    }
}
