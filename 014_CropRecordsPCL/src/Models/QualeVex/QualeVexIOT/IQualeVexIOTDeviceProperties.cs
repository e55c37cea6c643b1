/*
 * Describes an installed device: a string ID, a system serial number, address and zone as ints,
 * coordinates, a DepthOffsetCM double, an active flag, and installed and removed dates.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTDeviceProperties
{
    string QualeVexIOTDeviceId { get; set; }
    int QualeVexIOTSystemSerialNumber { get; set; }
    int DeviceAddress { get; set; }
    int Zone { get; set; }
    double Latitude { get; set; }
    double Longitude { get; set; }
    double DepthOffsetCM { get; set; }
    bool IsActive { get; set; }
    DateOnly InstalledDate { get; set; }
    /// <summary>
    /// DateOnly is a value type, so RemovedDate can never be null.
    /// </summary>
    DateOnly RemovedDate { get; set; }
}
