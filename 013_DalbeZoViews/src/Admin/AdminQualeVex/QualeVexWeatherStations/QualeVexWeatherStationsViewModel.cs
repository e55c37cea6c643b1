/*
 * Drives the admin stations screen: it loads the station overview list from the server, keeps one
 * station selected, and refreshes five tab view models plus an export view model for it.
 * SetDataAsync must run first. It fills the list, hands every serial number to the export view
 * model and the list itself to the precipitation tab, then selects the first station.
 * SelectionChangedAsync, also called from the view when the list is clicked, loads all five tabs
 * at the same time. The private _isLoading flag both blocks new selections while busy and disables
 * the list box through IsListBoxEnabled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;
using CropRecordsPCL;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.Logging;
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations;

[SRDITransient]
public class QualeVexWeatherStationsViewModel : ViewModelBase
{
    private readonly ILogger<QualeVexWeatherStationsViewModel> _logger;
    private readonly MELLAREXServerConnection _srServerConnection;

    /// <summary>
    /// This collection instance is shared by reference with the precipitation tab's AllStations.
    /// </summary>
    private ObservableCollection<QualeVexIOTWeatherStationOverviewDto> _weatherStationItems = [];

    private bool _isLoading;
    private bool _isExportOpen;

    private WeatherStationsViewModel _weatherStationsViewModel;
    private DevicesViewModel _devicesViewModel;
    private RawDataViewModel _rawDataViewModel;
    private MonitoringViewModel _monitoringViewModel;

    private PrecipitationViewModel _precipitationViewModel;

    private QualeVexWeatherStationsExportViewModel _exportViewModel;

    private QualeVexIOTWeatherStationOverviewDto? _selectedWeatherStation;

    private ICommand? _openExportCommand;

    public QualeVexWeatherStationsViewModel(
        CropRecordsApp app,
        MELLAREXServerConnection srServerConnection,
        ILogger<QualeVexWeatherStationsViewModel> logger)
    {
        App = app;
        _logger = logger;
        _srServerConnection = srServerConnection;
        // Every child view model gets the same app, connection and logger.
        _weatherStationsViewModel = new(app, srServerConnection, logger);
        _devicesViewModel = new(app, srServerConnection, logger);
        _rawDataViewModel = new(app, srServerConnection, logger);
        _monitoringViewModel = new(app, srServerConnection, logger);
        // The precipitation tab gets the initial empty collection here; SetDataAsync later hands
        // it the replacement.
        _precipitationViewModel =
            new(app, srServerConnection, logger)
            {
                AllStations = _weatherStationItems,
            };
        _exportViewModel =
            new(app, srServerConnection, logger);
    }

    public ICommand OpenExportCommand => _openExportCommand ??= new DelegateCommand(OpenExport);

    /// <summary>
    /// Derived from _isLoading, so any code that changes that flag must raise the change
    /// notification for this property by hand.
    /// </summary>
    public bool IsListBoxEnabled => !_isLoading;

    public ObservableCollection<QualeVexIOTWeatherStationOverviewDto> WeatherStationItems
    {
        get => _weatherStationItems;
        set => SetProperty(ref _weatherStationItems, value);
    }

    public QualeVexIOTWeatherStationOverviewDto? SelectedWeatherStation
    {
        get => _selectedWeatherStation;
        set => SetProperty(ref _selectedWeatherStation, value);
    }

    public WeatherStationsViewModel WeatherStationsViewModel
    {
        get => _weatherStationsViewModel;
        set => SetProperty(ref _weatherStationsViewModel, value);
    }

    public DevicesViewModel DevicesViewModel
    {
        get => _devicesViewModel;
        set => SetProperty(ref _devicesViewModel, value);
    }

    public RawDataViewModel RawDataViewModel
    {
        get => _rawDataViewModel;
        set => SetProperty(ref _rawDataViewModel, value);
    }

    public MonitoringViewModel MonitoringViewModel
    {
        get => _monitoringViewModel;
        set => SetProperty(ref _monitoringViewModel, value);
    }

    public PrecipitationViewModel PrecipitationViewModel
    {
        get => _precipitationViewModel;
        set => SetProperty(ref _precipitationViewModel, value);
    }

    public QualeVexWeatherStationsExportViewModel ExportViewModel
    {
        get => _exportViewModel;
        set => SetProperty(ref _exportViewModel, value);
    }

    public bool IsExportOpen
    {
        get => _isExportOpen;
        set => SetProperty(ref _isExportOpen, value);
    }

    public override System.Type WPFViewType()
    {
        return typeof(QualeVexWeatherStationsView);
    }

    public async Task SetDataAsync()
    {
        HeaderText = "QualeVex Weather Stations";

        // The field is assigned directly rather than through SetProperty. If the response fails,
        // the new list stays empty, nothing is selected, and the export view model receives no
        // serial numbers.
        _weatherStationItems = [];
        var result = await QualeVexAdminGetWeatherStationData.GetWeatherStationOverviewAsync(_srServerConnection);

        if (!result.Success)
        {
            return;
        }

        _weatherStationItems.AddRange(result.Data);
        // This is null when the server returns no stations, and SelectionChangedAsync then ignores
        // it.
        _selectedWeatherStation = _weatherStationItems.FirstOrDefault();
        _precipitationViewModel.AllStations = _weatherStationItems;
        _exportViewModel.AddSerialNumbers(_weatherStationItems.Select(i => i.SerialNumber).ToList());
        // The first tab load goes through RunOnUIThread; any exception from it is logged with its
        // message only and not rethrown.
        RunOnUIThread(async () =>
        {
            try
            {
                await SelectionChangedAsync(_selectedWeatherStation);
            }
            catch (Exception e)
            {
                _logger.LogWarning("QualeVex Weather Station Selection Error {message}", e.Message);
            }
        });
    }

    public async Task SelectionChangedAsync(QualeVexIOTWeatherStationOverviewDto? item)
    {
        // Null items, and selections made while a load is running, are ignored, so rapid clicks
        // cannot start overlapping loads.
        if (item == null || _isLoading)
        {
            return;
        }

        _isLoading = true;
        RaisePropertyChanged(nameof(IsListBoxEnabled));

        try
        {
            // The five tabs load at the same time. If any of them throws, WhenAll rethrows once
            // all have finished, the selection stays on the previous station, and the finally
            // block still re-enables the list.
            await Task.WhenAll(new List<Task>
            {
                _weatherStationsViewModel.SetAsync(item.SerialNumber),
                _devicesViewModel.SetAsync(item.SerialNumber),
                _rawDataViewModel.SetAsync(item.SerialNumber),
                _monitoringViewModel.SetAsync(item.SerialNumber),
                _precipitationViewModel.SetAsync(item.SerialNumber)
            });
            _selectedWeatherStation = item;
            RaisePropertyChanged(nameof(SelectedWeatherStation));
            // The tab instances do not change, but raising their names makes bindings re-read them
            // after their data has been reloaded.
            RaisePropertyChanged(nameof(WeatherStationsViewModel));
            RaisePropertyChanged(nameof(DevicesViewModel));
            RaisePropertyChanged(nameof(RawDataViewModel));
            RaisePropertyChanged(nameof(MonitoringViewModel));
            RaisePropertyChanged(nameof(PrecipitationViewModel));
        }
        finally
        {
            _isLoading = false;
            RaisePropertyChanged(nameof(IsListBoxEnabled));
        }
    }

    private void OpenExport()
    {
        // Only opens the export panel; SetDataAsync has already decided which stations are
        // exported.
        IsExportOpen = true;
    }
}
