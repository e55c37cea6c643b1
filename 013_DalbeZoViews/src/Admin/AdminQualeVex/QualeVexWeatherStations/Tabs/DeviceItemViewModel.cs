/*
 * Wraps one IoT device record in change-notifying properties for editing. The constructor copies
 * the device DTO's fields into backing fields and turns its DateOnly dates into midnight DateTime
 * values. It then builds exactly fourteen soil texture layer view models, one for each layer from
 * 1 to 14. InstalledDateValue and RemovedDateValue convert the dates back to DateOnly when an
 * update is sent. DeviceId, SerialNumber and DeviceAddress are init-only; the other properties
 * raise PropertyChanged through SetProperty.
 */
namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;
using CropRecordsWPF;
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;


public class DeviceItemViewModel : NotifyBase
{
    public string DeviceId { get; init; } = null!;
    public int SerialNumber { get; init; }
    public int DeviceAddress { get; init; }

    private int _zone;
    public int Zone
    {
        get => _zone;
        set => SetProperty(ref _zone, value);
    }

    private double _latitude;
    public double Latitude
    {
        get => _latitude;
        set => SetProperty(ref _latitude, value);
    }

    private double _longitude;
    public double Longitude
    {
        get => _longitude;
        set => SetProperty(ref _longitude, value);
    }

    private double _depthOffsetCm;
    public double DepthOffsetCm
    {
        get => _depthOffsetCm;
        set => SetProperty(ref _depthOffsetCm, value);
    }

    private bool _isActive;
    public bool IsActive
    {
        get => _isActive;
        set => SetProperty(ref _isActive, value);
    }

    private DateTime _installedDate;
    public DateTime InstalledDate
    {
        get => _installedDate;
        set => SetProperty(ref _installedDate, value);
    }

    private DateTime? _removedDate;
    public DateTime? RemovedDate
    {
        get => _removedDate;
        set => SetProperty(ref _removedDate, value);
    }

    public DateOnly InstalledDateValue => DateOnly.FromDateTime(_installedDate);
    /// <summary>
    /// A null RemovedDate maps back to DateOnly.MaxValue, the same value the constructor reads as
    /// "not removed", so the date survives a load-and-save round trip unchanged.
    /// </summary>
    public DateOnly RemovedDateValue => _removedDate.HasValue ? DateOnly.FromDateTime(_removedDate.Value) : RemovedDateSentinel;
    private static readonly DateOnly RemovedDateSentinel = DateOnly.MaxValue;

    private ObservableCollection<DeviceSoilTextureViewModel> _deviceSoilTextures;
    public ObservableCollection<DeviceSoilTextureViewModel> DeviceSoilTextures
    {
        get => _deviceSoilTextures;
        set => SetProperty(ref _deviceSoilTextures, value);
    }

    public DeviceItemViewModel(QualeVexIOTDeviceDto device, List<QualeVexIOTDeviceSoilTextureDto> deviceSoilTextures)
    {
        DeviceId = device.QualeVexIOTDeviceId;
        SerialNumber = device.QualeVexIOTSystemSerialNumber;
        DeviceAddress = device.DeviceAddress;
        // Backing fields are set directly rather than through the properties, so building the
        // object raises no PropertyChanged.
        _zone = device.Zone;
        _latitude = device.Latitude;
        _longitude = device.Longitude;
        _depthOffsetCm = device.DepthOffsetCM;
        _isActive = device.IsActive;
        // The stored dates are at midnight, with TimeOnly.MinValue, so converting them back
        // through DateOnly.FromDateTime loses nothing.
        _installedDate = device.InstalledDate.ToDateTime(TimeOnly.MinValue);
        // A removal date of DateOnly.MaxValue is shown as no removal date (null); any other value
        // becomes a midnight DateTime.
        _removedDate = device.RemovedDate == RemovedDateSentinel
            ? null
            : device.RemovedDate.ToDateTime(TimeOnly.MinValue);
        _deviceSoilTextures = new ObservableCollection<DeviceSoilTextureViewModel>();

        // Always yields fourteen layers. For each layer number the first DTO with a matching Layer
        // is used, so duplicates after the first and layers outside 1 to 14 are ignored. A missing
        // layer gets a new DTO carrying only the device ID and layer number, with the other fields
        // left at their defaults.
        for (int layerNumber = 1; layerNumber <= 14; layerNumber++)
        {
            var DeviceSoilTexture =
                deviceSoilTextures.FirstOrDefault(x => x.Layer == layerNumber) ?? new QualeVexIOTDeviceSoilTextureDto
                {
                    QualeVexIOTDeviceId = device.QualeVexIOTDeviceId,
                    Layer = layerNumber
                };

            _deviceSoilTextures.Add(new DeviceSoilTextureViewModel(DeviceSoilTexture));
        }
    }
}
