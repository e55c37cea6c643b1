/*
 * Shows the queue message monitoring data for one weather station system. SetAsync stores the
 * serial number and asks the server for that system's monitoring data. It replaces Items with the
 * returned rows, or with an empty list when the request fails, without logging the failure. The
 * backing fields are set directly and both properties are raised after the load completes, so the
 * view updates once.
 */
using System.Collections.ObjectModel;
namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;

using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

public class MonitoringViewModel : ViewModelBase
{
    private readonly CropRecordsPCL.ServerConnection.MELLAREXServerConnection _srServerConnection;
    private readonly ILogger<QualeVexWeatherStationsViewModel> _logger;
    private int _serialNumber;
    private ObservableCollection<SwaterWaterIOTQueueMessageMonitoringDto> _items = [];

    public int SerialNumber
    {
        get => _serialNumber;
        set => SetProperty(ref _serialNumber, value);
    }

    public ObservableCollection<SwaterWaterIOTQueueMessageMonitoringDto> Items
    {
        get => _items;
        set => SetProperty(ref _items, value);
    }

    public MonitoringViewModel(CropRecordsApp app, MELLAREXServerConnection srServerConnection, ILogger<QualeVexWeatherStationsViewModel> logger)
    {
        App = app;
        _srServerConnection = srServerConnection;
        _logger = logger;
    }

    public async Task SetAsync(int serialNumber)
    {
        _serialNumber = serialNumber;
        var response = await QualeVexAdminGetWeatherStationMonitoringData.GetWeatherStationMonitoringDataAsync(_srServerConnection, serialNumber);
        // A failed response leaves the tab empty rather than keeping the rows from an earlier
        // serial number.
        _items = response.Success ? new(response.Data) : [];
        RaisePropertyChanged(nameof(SerialNumber));
        RaisePropertyChanged(nameof(Items));
    }

    public override Type WPFViewType()
    {
        return typeof(MonitoringView);
    }
}
