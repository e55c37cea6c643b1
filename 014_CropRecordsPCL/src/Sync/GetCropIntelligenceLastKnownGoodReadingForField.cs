/*
 * Request and reply shapes for the last known good reading of a field, using opt-in JSON. The
 * request gives a field ID and a tick timestamp, and the reply holds water figures that default to
 * NaN and a date that defaults to MinValue, so unset values stay apart from real zeros.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_GetCropIntelligenceLastKnownGoodReadingForField_Request_V1
{
    [JsonProperty] 
    public Guid FieldID { get; set; } = Guid.Empty;

    [JsonProperty] 
    public Int64 TimeStampTicks { get; set; }
}

[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_GetCropIntelligenceLastKnownGoodReadingForField_Result_V1
{
    /// <summary>
    /// NaN never equals anything, itself included, so test these values with double.IsNaN rather
    /// than with ==.
    /// </summary>
    [JsonProperty] 
    public double TotalWater_mm { get; set; } = double.NaN;

    [JsonProperty] 
    public double AvailableWater_mm_per_100mm { get; set; } = double.NaN;

    [JsonProperty] 
    public DateTime LastKnownGoodDT { get; set; } = DateTime.MinValue;

    [JsonProperty] 
    public double EvapotranspirationRate_mm_per_day { get; set; } = double.NaN;
}
