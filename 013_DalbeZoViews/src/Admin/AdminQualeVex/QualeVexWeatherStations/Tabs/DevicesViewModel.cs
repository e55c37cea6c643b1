/*
 * Loads the devices of one weather station system, shows them filtered by active state, and saves
 * each edit to the server as soon as it happens. SetAsync clears the old state and fetches the
 * sensors for a serial number. It wraps each sensor in a DeviceItemViewModel, applies the filter,
 * builds the soil texture choices and then subscribes to PropertyChanged on each device and on
 * each of its layers. A change to a watched device property sends the whole device through
 * UpdateSensor. A texture change sends only that layer. Server failures and exceptions are logged
 * and not shown, so the screen can keep a value the server rejected.
 */
namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;

using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.QualeVexDigitalMatterIOT;
using CropRecordsPCL.ServerConnection.QualeVexAdminServerRequests.QualeVexIOT.QualeVexDigitalMatterIOT;
using CropRecordsPCL.QualeVexSoilTexture;
using DynamicData;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;

public class DevicesViewModel : ViewModelBase
{
    private readonly CropRecordsPCL.ServerConnection.MELLAREXServerConnection _srServerConnection;
    private readonly ILogger<QualeVexWeatherStationsViewModel> _logger;
    private DeviceItemViewModel? _selectedDevice;
    /// <summary>
    /// The full list loaded by SetAsync. Event subscriptions are made against this list, not the
    /// filtered Devices.
    /// </summary>
    private ObservableCollection<DeviceItemViewModel> _allDevices = [];
    private bool _showInactiveDevices;

    public DeviceItemViewModel? SelectedDevice
    {
        get => _selectedDevice;
        set => SetProperty(ref _selectedDevice, value);
    }

    public ObservableCollection<DeviceItemViewModel> Devices
    {
        get => _devices;
        set => SetProperty(ref _devices, value);
    }

    /// <summary>
    /// The filtered copy shown in the view. ApplyDeviceFilter replaces it as a whole, so bindings
    /// see a new collection rather than item changes.
    /// </summary>
    private ObservableCollection<DeviceItemViewModel> _devices = [];

    public ObservableCollection<SwatZoneItem> SwatZones
    {
        get => _swatZones;
        set => SetProperty(ref _swatZones, value);
    }

    /// <summary>
    /// Ten fixed zone choices, numbered 1 to 10.
    /// </summary>
    private ObservableCollection<SwatZoneItem> _swatZones = [
            new() { ZoneNumber = 1 },
             new() { ZoneNumber = 2 },
              new() { ZoneNumber = 3 },
               new() { ZoneNumber = 4 },
                new() { ZoneNumber = 5 },
                 new() { ZoneNumber = 6 },
                  new() { ZoneNumber = 7 },
                   new() { ZoneNumber = 8 },
                    new() { ZoneNumber = 9 },
                     new() { ZoneNumber = 10 }
    ];

    public ObservableCollection<SoilTextureTypeItem> SoilTextures
        {
            get => _soilTextures;
            set => SetProperty(ref _soilTextures, value);
        }

        private ObservableCollection<SoilTextureTypeItem> _soilTextures = [];

        public bool ShowInactiveDevices { 
        get => _showInactiveDevices; 
        set
        {
            // SetProperty returns true only when the value actually changed, so setting the same
            // value does not rebuild the list or reset the selection.
            if(SetProperty(ref _showInactiveDevices, value))
            {
                ApplyDeviceFilter();
            }            
        }}

        public override Type WPFViewType()
        {
            return typeof(DevicesView);
        }

        public DevicesViewModel(CropRecordsApp app, MELLAREXServerConnection srServerConnection, ILogger<QualeVexWeatherStationsViewModel> logger)
        {
            App = app;
            _srServerConnection = srServerConnection;
            _logger = logger;            
        }

        /// <summary>
        /// Fields are reset directly, without notification. The view first sees the new devices
        /// when ApplyDeviceFilter raises Devices and SelectedDevice.
        /// </summary>
        public async Task SetAsync(int serialNumber)
        {
        _allDevices = [];
        _devices = [];
        _selectedDevice = null;


            var devicesResult = await GetAllSensorInfoForSystemSerialNumber
                .GetSensorsForSystemSerialNumberAsync(_srServerConnection, serialNumber);

            // On a failed request no devices are added, and the view shows an empty list.
            if (devicesResult.Success)
            {
                _allDevices.AddRange(devicesResult.Data.Select(x => new DeviceItemViewModel(
                    x.DeviceInfo,
                    x.DeviceSoilTextureLayers
                )));
        }

        ApplyDeviceFilter();

        // Texture choices come from SoilTextureExtensions.DefaultSoilTextureTypes. SoilTextures is
        // raised after SubscribeEvents, because its backing field was set directly.
        var textureTypes = SoilTextureExtensions.DefaultSoilTextureTypes
           .Select(x => new SoilTextureTypeItem { Value = x });
            _soilTextures = new ObservableCollection<SoilTextureTypeItem>(textureTypes);

            // Must run after _allDevices is filled, because it subscribes only to the devices
            // present at that moment.
            SubscribeEvents();            
            RaisePropertyChanged(nameof(SoilTextures));
        }

        /// <summary>
        /// Example: with three loaded devices, one of them inactive, and ShowInactiveDevices false,
        /// Devices holds the two active ones and SelectedDevice becomes the first of them. The
        /// selection is reset to the first item on every call, or to null if the list is empty.
        /// </summary>
        private void ApplyDeviceFilter()
        {
            IEnumerable<DeviceItemViewModel> filteredDevices = _showInactiveDevices
                ? _allDevices
                : _allDevices.Where(x => x.IsActive);

            _devices = new ObservableCollection<DeviceItemViewModel>(filteredDevices);
            _selectedDevice = _devices.FirstOrDefault();

            RaisePropertyChanged(nameof(Devices));
            RaisePropertyChanged(nameof(SelectedDevice));
        }

        /// <summary>
        /// Calls the base subscription first, then attaches handlers to each loaded device and to
        /// each of its fourteen layers.
        /// </summary>
        public override void SubscribeEvents()
        {
            base.SubscribeEvents();

            foreach (var device in _allDevices)
            {
                SubscribeToItemEvents(device);
            }
        }

        /// <summary>
        /// Detaches in the reverse order of SubscribeEvents: item handlers first, then the base.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            foreach (var device in _allDevices)
            {
                UnsubscribeFromItemEvents(device);
            }

            base.UnsubscribeEvents();
        }

        private void SubscribeToItemEvents(DeviceItemViewModel? item)
        {
            if (item is null)
            {
                return;
            }

            item.PropertyChanged += OnDeviceItemPropertyChanged;

            foreach (var soilTexture in item.DeviceSoilTextures)
            {
                soilTexture.PropertyChanged += OnSoilTexturePropertyChanged;
            }
        }

        private void UnsubscribeFromItemEvents(DeviceItemViewModel? item)
        {
            if (item is null)
            {
                return;
            }

            item.PropertyChanged -= OnDeviceItemPropertyChanged;

            foreach (var soilTexture in item.DeviceSoilTextures)
            {
                soilTexture.PropertyChanged -= OnSoilTexturePropertyChanged;
            }
        }

        /// <summary>
        /// An async void handler, so the try/catch stops exceptions from escaping into the caller's
        /// synchronization context; they are only logged.
        /// </summary>
        private async void OnDeviceItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (sender is not DeviceItemViewModel item)
                {
                    return;
                }

                // Only these property names trigger a save. Other notifications, such as a change
                // to DeviceSoilTextures, are ignored.
                var watchedProperties = new[]
                {
                    nameof(DeviceItemViewModel.Zone),
                    nameof(DeviceItemViewModel.Latitude),
                    nameof(DeviceItemViewModel.Longitude),
                    nameof(DeviceItemViewModel.DepthOffsetCm),
                    nameof(DeviceItemViewModel.IsActive),
                    nameof(DeviceItemViewModel.InstalledDate),
                    nameof(DeviceItemViewModel.RemovedDate)
                };

                if (watchedProperties.Contains(e.PropertyName))
                {
                    await UpdateDevicePropertiesAsync(item);

                    // Filtering runs after the save. A device set inactive while inactive devices
                    // are hidden then drops out of Devices, and the selection moves to the first
                    // remaining device.
                    if (e.PropertyName == nameof(DeviceItemViewModel.IsActive))
                    {
                        ApplyDeviceFilter();
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.LogWarning("QualeVexIOTDevicesViewModel OnDeviceItemPropertyChanged {message}", exception);
            }
        }

        /// <summary>
        /// Reacts only to SelectedSoilTextureType, and saves just the one layer that changed.
        /// </summary>
        private async void OnSoilTexturePropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (sender is not DeviceSoilTextureViewModel soilTexture)
                {
                    return;
                }

                if (e.PropertyName == nameof(DeviceSoilTextureViewModel.SelectedSoilTextureType))
                {
                    await UpdateSingleDeviceSoilTextureAsync(soilTexture);
                }
            }
            catch (Exception exception)
            {
                _logger.LogWarning("QualeVexIOTDevicesViewModel OnSoilTexturePropertyChanged {message}", exception);
            }
        }

        /// <summary>
        /// Builds a full DTO from the item's current state, so every field is sent even when only
        /// one changed. RemovedDateValue turns a null removal date into DateOnly.MaxValue for the
        /// server.
        /// </summary>
        private async Task UpdateDevicePropertiesAsync(DeviceItemViewModel item)
        {
            try
            {
                var updateDevice = new QualeVexIOTDeviceDto
                {
                    QualeVexIOTDeviceId = item.DeviceId,
                    QualeVexIOTSystemSerialNumber = item.SerialNumber,
                    DeviceAddress = item.DeviceAddress,
                    Zone = item.Zone,
                    Latitude = item.Latitude,
                    Longitude = item.Longitude,
                    DepthOffsetCM = item.DepthOffsetCm,
                    IsActive = item.IsActive,
                    InstalledDate = item.InstalledDateValue,
                    RemovedDate = item.RemovedDateValue
                };

                var result = await UpdateSensor.UpdateSensorByIdAsync(_srServerConnection, updateDevice);

                if (!result.Success)
                {
                    _logger.LogWarning("Failed to update device: {ResultErrorMessage}", result.ErrorMessage);
                }
            }
            catch (Exception exception)
            {
                _logger.LogError("Error updating device properties {DeviceId}: {ExMessage}", item.DeviceId, exception.Message);
            }
        }

        private async Task UpdateSingleDeviceSoilTextureAsync(DeviceSoilTextureViewModel soilTexture)
        {
            try
            {
                // A cleared selection (null) is not sent, so the server keeps its previous texture
                // for that layer.
                if (!soilTexture.SelectedSoilTextureType.HasValue)
                {
                    return;
                }

                // For a layer the constructor filled in as a placeholder, the ID sent is whatever
                // that placeholder DTO held.
                var updateSoilTextureLayer = new QualeVexIOTDeviceSoilTextureDto
                {
                    QualeVexIOTDeviceSoilTextureId = soilTexture.DeviceSoilTextureId,
                    QualeVexIOTDeviceId = soilTexture.DeviceId,
                    QualeVexIOTSoilTextureType = soilTexture.SelectedSoilTextureType.Value,
                    Layer = soilTexture.Layer
                };

                var result = await UpdateDeviceSoilTextureLayer.UpdateDeviceSoilTextureLayerAsync(_srServerConnection, updateSoilTextureLayer);

                if (!result.Success)
                {
                    _logger.LogWarning("Failed to update soil texture layer {Layer}: {ResultErrorMessage}", soilTexture.Layer, result.ErrorMessage);
                }
            }
            catch (Exception exception)
            {
                _logger.LogError("Error updating soil texture layer {Layer}: {ExMessage}", soilTexture.Layer, exception.Message);
            }
        }
    }
