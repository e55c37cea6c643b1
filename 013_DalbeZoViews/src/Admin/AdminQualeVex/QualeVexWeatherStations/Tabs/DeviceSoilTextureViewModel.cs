/*
 * Holds one soil layer of a device. It keeps the record's ID, its device and its layer number
 * fixed, and makes the chosen soil texture editable with change notification. A null
 * SelectedSoilTextureType means no texture is chosen. The devices view model does not send a layer
 * to the server while it is null.
 */
namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;

using System;
using CropRecordsWPF;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;



public class DeviceSoilTextureViewModel : NotifyBase
{
    private QualeVexIOTSoilTextureType? _selectedSoilTextureType;

    public Guid DeviceSoilTextureId { get; init; }
    public string DeviceId { get; init; } = null!;

    public int Layer { get; init; }
    /// <summary>
    /// For example, Layer 3 gives "Layer 3:".
    /// </summary>
    public string LayerName => $"Layer {Layer}:";

    public QualeVexIOTSoilTextureType? SelectedSoilTextureType
    {
        get => _selectedSoilTextureType;
        set => SetProperty(ref _selectedSoilTextureType, value);
    }

    public DeviceSoilTextureViewModel(QualeVexIOTDeviceSoilTextureDto soilTextureDto)
    {
        DeviceSoilTextureId = soilTextureDto.QualeVexIOTDeviceSoilTextureId;
        DeviceId = soilTextureDto.QualeVexIOTDeviceId;
        Layer = soilTextureDto.Layer;
        _selectedSoilTextureType = soilTextureDto.QualeVexIOTSoilTextureType;
        OnPropertyChanged(nameof(SelectedSoilTextureType));
    }
    }
