/*
 * Carries a device's serial number, address, zone, position, depth offset, active flag and
 * installed and removed dates between any type that implements the device property interface and a
 * plain DTO. ToDto builds a new DTO from such an object. FromDto overwrites an existing object
 * from another one, and it leaves the identifier alone unless asked, so an existing record keeps
 * its key when updated from incoming data. DeviceInfoAndSoilTextureLayer pairs one device DTO with
 * its soil texture layer DTOs.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTDeviceDto : IQualeVexIOTDeviceProperties
{
    public string? QualeVexIOTDeviceId { get; set; }
    public int QualeVexIOTSystemSerialNumber { get; set; }
    public int DeviceAddress { get; set; }
    public int Zone { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public bool IsActive { get; set; } = true;
    public double DepthOffsetCM { get; set; }
    public DateOnly InstalledDate { get; set; }
    /// <summary>
    /// Defaults to DateOnly.MaxValue, so no real date falls after it while no removal is recorded.
    /// </summary>
    public DateOnly RemovedDate { get; set; } = DateOnly.MaxValue;
}

public static class QualeVexIOTDeviceExtensions
{
    /// <summary>
    /// Copies every property into a new DTO, including the identifier.
    /// </summary>
    public static QualeVexIOTDeviceDto ToDto(this IQualeVexIOTDeviceProperties that)
    {
        return new QualeVexIOTDeviceDto
        {
            QualeVexIOTDeviceId = that.QualeVexIOTDeviceId,
            QualeVexIOTSystemSerialNumber = that.QualeVexIOTSystemSerialNumber,
            DeviceAddress = that.DeviceAddress,
            Zone = that.Zone,
            Latitude = that.Latitude,
            Longitude = that.Longitude,
            DepthOffsetCM = that.DepthOffsetCM,
            IsActive = that.IsActive,
            InstalledDate = that.InstalledDate,
            RemovedDate = that.RemovedDate
        };
    }
    /// <summary>
    /// Copies every property from dto onto that, but copies the identifier only when includeId is
    /// true, so by default the target keeps its own id. Neither argument is null-checked, so both
    /// must be set.
    /// </summary>
    public static void FromDto(this IQualeVexIOTDeviceProperties that, IQualeVexIOTDeviceProperties dto, bool includeId = false)
    {
        that.QualeVexIOTSystemSerialNumber = dto.QualeVexIOTSystemSerialNumber;
        that.DeviceAddress = dto.DeviceAddress;
        that.Zone = dto.Zone;
        that.Latitude = dto.Latitude;
        that.Longitude = dto.Longitude;
        that.DepthOffsetCM = dto.DepthOffsetCM;
        that.IsActive = dto.IsActive;
        that.InstalledDate = dto.InstalledDate;
        that.RemovedDate = dto.RemovedDate;
        if (includeId)
        {
            that.QualeVexIOTDeviceId = dto.QualeVexIOTDeviceId;
        }
    }
}

public class DeviceInfoAndSoilTextureLayer
{
    /// <summary>
    /// Has no initializer, so it is null until assigned, unlike the layer list, which starts empty.
    /// </summary>
    public QualeVexIOTDeviceDto DeviceInfo { get; set; }
    public List<QualeVexIOTDeviceSoilTextureDto> DeviceSoilTextureLayers { get; set; } = new List<QualeVexIOTDeviceSoilTextureDto>();
}
