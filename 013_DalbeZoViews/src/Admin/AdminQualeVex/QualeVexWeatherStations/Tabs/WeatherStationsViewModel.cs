/*
 * Loads one weather station and lets an admin edit how it maps to farm fields. SetAsync clears the
 * state, fetches the station and its mappings from the server, then fetches farm and field pairs
 * near the station's coordinates. It wraps each mapping in a row item and subscribes to that row's
 * PropertyChanged. When a row's field, install date, uninstall date or active flag changes, the
 * mapping is sent to the server, followed by a Daymet normals generation request for that field.
 * The add and delete commands create or remove mappings on the server first, then change the local
 * collection; both use the serial number and farm list that SetAsync stores.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.Logging;
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;

public class WeatherStationsViewModel : ViewModelBase
{
    /// <summary>
    /// Farm and field pairs found near the station, passed to every row item built from a mapping,
    /// including rows added later; empty until SetAsync stores the server result.
    /// </summary>
    private IEnumerable<SystemFarmFieldLocationDto> _farmAndFields = [];
    
    private readonly MELLAREXServerConnection _srServerConnection;
    private readonly ILogger<QualeVexWeatherStationsViewModel> _logger;

    /// <summary>
    /// Serial number of the loaded station, written into every DTO that update and add send; it is
    /// 0 after Clear.
    /// </summary>
    private int _serialNumber;
    private double _longitude;
    private double _latitude;
    private ObservableCollection<WeatherStationFieldMappingRowItem> _weatherStationFieldMappings = new();
    private string _displayName = string.Empty;
    /// <summary>
    /// The command is created on first read and reused after that.
    /// </summary>
    public ICommand AddFieldMappingCommand => _addFieldMappingCommand ??= new DelegateCommand(async () => await AddFieldMappingAsync());
    private ICommand? _addFieldMappingCommand;
    
    /// <summary>
    /// The command parameter is the row to delete; a null parameter is ignored by
    /// DeleteFieldMappingAsync.
    /// </summary>
    public ICommand DeleteFieldMappingCommand => _deleteFieldMappingCommand ??= new RelayCommand<WeatherStationFieldMappingRowItem>(async x => await DeleteFieldMappingAsync(x));
    private ICommand? _deleteFieldMappingCommand;
    
    /// <summary>
    /// Read-only for bindings: only SetAsync and Clear write these, and SetAsync raises their
    /// change notifications itself.
    /// </summary>
    public double Longitude => _longitude;
    public double Latitude => _latitude;
    
    public string DisplayName 
    { 
        get => _displayName;
        set {
            SetProperty(ref _displayName, value);
        }
    }
    
    public ObservableCollection<WeatherStationFieldMappingRowItem> WeatherStationFieldMappings
    {
        get => _weatherStationFieldMappings;
        set
        {
            SetProperty(ref _weatherStationFieldMappings, value);
        }
    }

    public override Type WPFViewType()
    {
        return typeof(WeatherStationsView);
    }

    public WeatherStationsViewModel(CropRecordsApp app, MELLAREXServerConnection srServerConnection, ILogger<QualeVexWeatherStationsViewModel> logger)
    {
        App = app;
        _srServerConnection = srServerConnection;
        _logger = logger;
    }
    
    /// <summary>
    /// If the fetch fails, the fields keep the values Clear gave them, but events are still
    /// subscribed and notifications still raised, so the view shows an empty station.
    /// </summary>
    public async Task SetAsync(int serialNumber)
    {
        Clear();
        var result = await QualeVexAdminGetWeatherStationData.GetFullWeatherStationDataAsync(_srServerConnection, serialNumber);
        if (result.Success)
        {
            var fullWeatherStation = result.Data;
            var weatherStation = fullWeatherStation.WeatherStation;
            var fieldMappings = fullWeatherStation.FieldMappings;
            // Looks up farms and fields around the station's own latitude and longitude, passing
            // 10000 as the search extent.
            var farmAndFieldPairResult = await AdminGetFarmsForQualeVexIOTSystem.AdminAGetAllFarmsAndFieldsForLocation(_srServerConnection, weatherStation.Latitude, weatherStation.Longitude, 10000);
            _farmAndFields = farmAndFieldPairResult.Data;
            
            // The backing fields are written directly, so no notification fires here; all four are
            // raised together at the end.
            _displayName = weatherStation.DisplayName;
            _longitude = weatherStation.Longitude;
            _latitude = weatherStation.Latitude;
            _serialNumber = weatherStation.QualeVexIOTWeatherStationSerialNumber;
            // AddRange comes from DynamicData and adds the wrapped rows to the fresh collection
            // Clear created.
            _weatherStationFieldMappings.AddRange(fieldMappings.Select(x => new WeatherStationFieldMappingRowItem(x, _farmAndFields)));
        }
        
        // Runs after the rows are added so every loaded row is hooked to the save handler.
        SubscribeEvents();
        OnPropertyChanged(nameof(DisplayName));
        OnPropertyChanged(nameof(Longitude));
        OnPropertyChanged(nameof(Latitude));
        OnPropertyChanged(nameof(WeatherStationFieldMappings));
    }

    /// <summary>
    /// The base subscriptions come first, then one handler per current row.
    /// </summary>
    public override void SubscribeEvents()
    {
        base.SubscribeEvents();
        // Subscribe to events for existing items
        foreach (var item in _weatherStationFieldMappings)
        {
            SubscribeToItemEvents(item);
        }
    }

    /// <summary>
    /// Unsubscribes in the reverse order of SubscribeEvents: the rows first, then the base.
    /// </summary>
    public override void UnsubscribeEvents()
    {
        // Unsubscribe from events for existing items
        foreach (var item in _weatherStationFieldMappings)
        {
            UnsubscribeFromItemEvents(item);
        }
        
        base.UnsubscribeEvents();
    }


    private void SubscribeToItemEvents(WeatherStationFieldMappingRowItem item)
    {
        if (item != null)
        {
            item.PropertyChanged += OnFieldMappingItemPropertyChanged;
        }
    }

    private void UnsubscribeFromItemEvents(WeatherStationFieldMappingRowItem item)
    {
        if (item != null)
        {
            item.PropertyChanged -= OnFieldMappingItemPropertyChanged;
        }
    }

    /// <summary>
    /// This is an async void event handler, so an exception escaping it would reach no caller; it
    /// is logged as a warning here instead.
    /// </summary>
    private async void OnFieldMappingItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        try
        {
            if (sender is not WeatherStationFieldMappingRowItem item)
                return;

            // Only these four properties trigger a save; changes to any other property of the row
            // are ignored.
            if (e.PropertyName == nameof(WeatherStationFieldMappingRowItem.SelectedFieldId) ||
                e.PropertyName == nameof(WeatherStationFieldMappingRowItem.InstallDate) ||
                e.PropertyName == nameof(WeatherStationFieldMappingRowItem.UninstallDate) ||
                e.PropertyName == nameof(WeatherStationFieldMappingRowItem.Active))
            {
                await UpdateFieldMappingAsync(item);
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning("QualeVexIOTWeatherStations OnFieldMappingItemPropertyChanged: {message}", ex.Message);
        }
    }

    /// <summary>
    /// Replaces the collection with a new empty instance instead of clearing it, and raises no
    /// notifications; SetAsync raises them once it has loaded the data.
    /// </summary>
    private void Clear()
    {
        _weatherStationFieldMappings = [];
        _longitude = 0.0d;
        _latitude = 0.0d;
        _displayName = "";
        _serialNumber = 0;
    }

    /// <summary>
    /// Builds a DTO from the row's current values plus the station serial number and sends it. If
    /// the update fails, the method stops before normals generation.
    /// </summary>
    private async Task UpdateFieldMappingAsync(WeatherStationFieldMappingRowItem item)
    {
        try
        {
            // Create DTO from UI values
            var fieldMappingDto = new QualeVexIOTFieldMappingDto
            {
                QualeVexIOTFieldMappingId = item.QualeVexIotFieldMappingId,
                QualeVexIOTWeatherStationSerialNumber = _serialNumber,
                FieldId = item.SelectedFieldId,
                FarmId = item.SelectedFarmId,
                InstallDate = DateOnly.FromDateTime(item.InstallDate),
                UninstallDate = DateOnly.FromDateTime(item.UninstallDate),
                Active = item.Active,
            };
            
            var updateResult = await QualeVexAdminUpdateFieldMapping.UpdateFieldMappingAsync(_srServerConnection, fieldMappingDto);
            if (!updateResult.Success)
            {
                _logger.LogWarning("Failed to update field mapping: {ResultErrorMessage}", updateResult.ErrorMessage);
                return;
            }
            
            
            // Runs only after a successful update, for the field the mapping now points at.
            var generateDaymetNormalsResult = await QualeVexAdminGenerateDaymetNormals.GenerateDaymetNormalsAsync(_srServerConnection, fieldMappingDto.FieldId);

            if (!generateDaymetNormalsResult.Success)
            {
                _logger.LogWarning("Generate Daymet Normals Failed: {ResultErrorMessage}", generateDaymetNormalsResult.ErrorMessage);
            }
            
            _logger.LogInformation("Daymet Normals have been generated for: {fieldId}", fieldMappingDto.FieldId);
        }
        catch (Exception ex)
        {
            _logger.LogError("Error updating field {ExMessage}", ex.Message);
        }
    }
    /// <summary>
    /// Sends a mapping that carries only the station serial number. On success, it wraps the
    /// returned mapping with the current farm list and subscribes to it, so later edits to the new
    /// row are saved too.
    /// </summary>
    private async Task AddFieldMappingAsync()
    {
        try
        {
            var newFieldMapping = new QualeVexIOTFieldMappingDto
            {
                QualeVexIOTWeatherStationSerialNumber = _serialNumber,
            };
        
            var result = await QualeVexAdminCreateFieldMapping.CreateFieldMappingAsync(_srServerConnection, newFieldMapping);
            if (result.Success)
            {
                // The row is built from the server's returned mapping, so it has the id assigned
                // by the server that later updates and deletes use.
                var fieldMappingData = new WeatherStationFieldMappingRowItem(result.FieldMapping, _farmAndFields);
                _weatherStationFieldMappings.Add(fieldMappingData);
                
                // Subscribe to events for the new item
                SubscribeToItemEvents(fieldMappingData);
            }
            else
            {
                _logger.LogWarning("Failed to create field mapping: {ResultErrorMessage}", result.ErrorMessage);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError("Error creating field mapping: {ExMessage}", ex.Message);
        }
        finally
        {
            // Force a complete refresh of the UI list
            RaisePropertyChanged(nameof(WeatherStationFieldMappings));
        }
    }

    /// <summary>
    /// The row is removed locally only after the server reports success. It is unsubscribed first
    /// so the removed row can no longer trigger saves.
    /// </summary>
    private async Task DeleteFieldMappingAsync(WeatherStationFieldMappingRowItem item)
    {
        if (item is null)
            return;
        try
        {
            var result = await QualeVexAdminDeleteFieldMapping.DeleteFieldMappingAsync(_srServerConnection, item.QualeVexIotFieldMappingId);
            if (result.Success)
            {
                UnsubscribeFromItemEvents(item);
                _weatherStationFieldMappings.Remove(item);
            }
            else
            {
                _logger.LogWarning("Failed to delete field mapping: {ResultErrorMessage}", result.ErrorMessage);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError("Error deleting field mapping {ExMessage}", ex.Message);
        }
        finally
        {
            // Force a complete refresh of the UI list
            RaisePropertyChanged(nameof(WeatherStationFieldMappings));
        }
    }
}
