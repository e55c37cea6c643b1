/*
 * Defines the JSON contracts for processing runs: a stored request record holding a versioned
 * request and its result, the request inputs (weather days, crop, soil properties, initial water
 * content, field polygrids) and the per-polygrid result series. Request and result classes use
 * opt-in serialization, so only members marked JsonProperty are written or read. Result members
 * map the model's snake_case keys onto C# names. Water storage rows get a hand-written reader that
 * gathers every value whose key begins with "th" into one list, so any number of such columns
 * fits.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using ValueOf;

namespace CropRecordsPCL.Models.QualeVex;

public interface IQualeVexRequest
{
    string RequestVersion { get; set; }

    /// <summary>
    /// Default interface method: serializes the runtime object, so an implementer gets JSON without
    /// writing its own method.
    /// </summary>
    public string ToJson()
    {
        return JsonConvert.SerializeObject(this);
    }
}

/// <summary>
/// Storage record for one processing run, with the request and result held as typed objects that
/// both start as empty instances rather than null.
/// </summary>
public class QualeVexProcessingRequestDto : IQualeVexProcessingRequest
{
    public Guid QualeVexProcessingRequestID { get; set; } = Guid.Empty;
    public Guid CropPlantingID { get; set; } = Guid.Empty;
    public Guid FieldID { get; set; } = Guid.Empty;
    public Guid QualeVexConfigId { get; set; } = Guid.Empty;
    /// <summary>
    /// Stamped with the current instant when the object is constructed, not when it is saved.
    /// </summary>
    public NodaTime.Instant TimeStamp { get; set; } = NodaTime.SystemClock.Instance.GetCurrentInstant();
    public string RequestType { get; set; } = string.Empty;
    public QualeVexRequestV1 RequestJson { get; set; } = new();
    public QualeVexResultV1 ResultJson { get; set; } = new();
    public bool Completed { get; set; }
    public bool Deleted { get; set; }
}

#region Request Inputs

/// <summary>
/// Opt-in serialization means only members marked JsonProperty go into or come out of JSON, and
/// ToJson and Clone depend on each property here being marked.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class QualeVexRequestV1 : IQualeVexRequest
{
    public string ToJson()
    {
        return JsonConvert.SerializeObject(this);
    }

    /// <summary>
    /// Deep copy by JSON round trip, so lists and dictionaries in the copy are new instances and
    /// only marked properties carry over. If deserialization yields null, a fresh default request
    /// is returned instead.
    /// </summary>
    public QualeVexRequestV1 Clone()
    {
        return JsonConvert.DeserializeObject<QualeVexRequestV1>(ToJson()) ?? new QualeVexRequestV1();
    }

    [JsonProperty]
    public string RequestVersion { get; set; } = "1.0";
    [JsonProperty]
    public Guid QualeVexProcessingRequestID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string RequestType { get; set; } = string.Empty;
    [JsonProperty]
    public DateTime StartDate { get; set; } = DateTime.MinValue; // SeasonPlanning or UI
    /// <summary>
    /// Defaults to the local DateTime.Now at construction, as PlantingDate does, so two requests
    /// built at different moments differ unless these dates are set explicitly.
    /// </summary>
    [JsonProperty]
    public DateTime ModelDate { get; set; } = DateTime.Now; // weather station or UI
    [JsonProperty]
    public List<WeatherDatumV1> WeatherData { get; set; } = new();
    [JsonProperty]
    public CropV1 Crop { get; set; } = new();
    [JsonProperty]
    public DateTime PlantingDate { get; set; } = DateTime.Now; // planting module (plantings > plantings > detail > plantingDate)
    [JsonProperty]
    public Dictionary<string, SoilPropertyV1> SoilProperties { get; set; } = new();//"sclay": { "CurveNumber": [ 88.8 ], "ReadilyEvaporableWater": [ 11 ], "SoilType": "sclay", "SoilLayers": [ { "Thickness__cm": 30, "WiltingPoint": 26.748, "FieldCapacity": 34.072, "Saturation": 45.2325960233603, "Ksat": 1.044192, "Penetrability": 95 } ] }, ...}
    [JsonProperty]
    public Dictionary<string, List<InitialWaterContentLayerV1>> InitialWaterContent { get; set; } = new(); // Water module (daily readings) key = soiltype from SoilProperties
    [JsonProperty]
    public List<FieldPolygridV1> FieldPolygrids { get; set; } = new();
    // sent as an update to QualeVexProcessingRequestDto and RequestJson
    [JsonProperty]
    public Guid CropPlantingID { get; set; } = Guid.Empty;
    /// <summary>
    /// Guid.Empty until a batch is assigned.
    /// </summary>
    [JsonProperty]
    public Guid RequestBatchID { get; set; } = Guid.Empty;
}

[JsonObject(MemberSerialization.OptIn)]
public class WeatherDatumV1
{
    [JsonProperty]
    public string IntervalDateTime { get; set; } = string.Empty;
    [JsonProperty]
    public double MaxTemp_degC { get; set; }
    [JsonProperty]
    public double MinTemp_degC { get; set; }
    [JsonProperty]
    public double ET_Ref { get; set; }
    [JsonProperty]
    public double Precipitation_mm { get; set; }
    [JsonProperty]
    public double Irrigation_mm { get; set; }
}

[JsonObject(MemberSerialization.OptIn)]
public class SoilPropertyV1
{
    [JsonProperty]
    public double CurveNumber { get; set; }
    [JsonProperty]
    public double ReadilyEvaporableWater { get; set; }
    [JsonProperty]
    public string SoilType { get; set; } = string.Empty;
    [JsonProperty]
    public List<SoilLayerV1> SoilLayers { get; set; } = new();
}

[JsonObject(MemberSerialization.OptIn)]
public class SoilLayerV1
{
    [JsonProperty]
    public double Thickness_cm { get; set; }
    [JsonProperty]
    public double WiltingPoint { get; set; }
    [JsonProperty]
    public double FieldCapacity { get; set; }
    [JsonProperty]
    public double Saturation { get; set; }
    [JsonProperty]
    public double Ksat { get; set; }
    [JsonProperty]
    public double Penetrability { get; set; }
}

[JsonObject(MemberSerialization.OptIn)]
public class InitialWaterContentLayerV1
{
    [JsonProperty]
    public double TAW { get; set; }
    [JsonProperty]
    public double Depletion { get; set; }
    [JsonProperty]
    public double WiltingPoint { get; set; }
    [JsonProperty]
    public double FieldCapacity { get; set; }
    [JsonProperty]
    public double AvailableWater__mm { get; set; }
    [JsonProperty]
    public double AvailableWater__percent { get; set; }
}

[JsonObject(MemberSerialization.OptIn)]
public class FieldPolygridV1
{
    [JsonProperty]
    public int Zone { get; set; }
    [JsonProperty]
    public double Acres { get; set; }
    [JsonProperty]
    public string FieldPolygridID { get; set; } = string.Empty;
    [JsonProperty]
    public object? FieldSoilProperties { get; set; } // this should be empty from CropRecords, the WaterModel will fill this in
}

[JsonObject(MemberSerialization.OptIn)]
public class CropV1
{
    [JsonProperty]
    public string Name { get; set; } = string.Empty;
}

#endregion

#region Result Outputs

[JsonObject(MemberSerialization.OptIn)]
public class QualeVexResultV1
{
    [JsonProperty]
    public Guid QualeVexProcessingRequestID { get; set; }
    [JsonProperty]
    public string ErrorMessage { get; set; } = string.Empty;
    [JsonProperty]
    public List<FieldPolygridResultV1> FieldPolygrids { get; set; } = new();
}

[JsonObject(MemberSerialization.OptIn)]
public class FieldPolygridResultV1
{
    /// <summary>
    /// Explicit names map the model's snake_case keys onto these properties, and the opt-in
    /// serializer reads only these named keys.
    /// </summary>
    [JsonProperty("zone")]
    public int Zone { get; set; } = 0;
    [JsonProperty("polygrid_id")]
    public string FieldPolygridID { get; set; } = string.Empty;
    [JsonProperty("water_flux")]
    public List<WaterFluxV1> WaterFlux { get; set; } = new();
    [JsonProperty("water_storage")]
    public List<WaterStorageV1> WaterStorage { get; set; } = new();
    [JsonProperty("crop_growth")]
    public List<CropGrowthV1> CropGrowth { get; set; } = new();
}

[JsonObject(MemberSerialization.OptIn)]
public class WaterFluxV1
{
    [JsonProperty("time_step_counter")]
    public string TimeStepCounter { get; set; } = string.Empty;
    [JsonProperty("season_counter")]
    public string SeasonCounter { get; set; } = string.Empty;
    [JsonProperty("dap")]
    public string Dap { get; set; } = string.Empty;
    /// <summary>
    /// No name is given, so the JSON key is the property name itself (Wr). The same holds for
    /// Runoff, DeepPerc, CR, GwIn, Es, EsPot, Tr and TrPot, and every flux value is kept as a
    /// string.
    /// </summary>
    [JsonProperty]
    public string Wr { get; set; } = string.Empty;
    [JsonProperty("z_gw")]
    public string GroundwaterDepth { get; set; } = string.Empty;
    [JsonProperty("surface_storage")]
    public string SurfaceStorage { get; set; } = string.Empty;
    [JsonProperty("IrrDay")]
    public string IrrigationDay { get; set; } = string.Empty;
    [JsonProperty("Infl")]
    public string Infiltration { get; set; } = string.Empty;
    [JsonProperty]
    public string Runoff { get; set; } = string.Empty;
    [JsonProperty]
    public string DeepPerc { get; set; } = string.Empty;
    [JsonProperty]
    public string CR { get; set; } = string.Empty;
    [JsonProperty]
    public string GwIn { get; set; } = string.Empty;
    [JsonProperty]
    public string Es { get; set; } = string.Empty;
    [JsonProperty]
    public string EsPot { get; set; } = string.Empty;
    [JsonProperty]
    public string Tr { get; set; } = string.Empty;
    [JsonProperty]
    public string TrPot { get; set; } = string.Empty;
}

/// <summary>
/// Read-only converter: ReadJson hands each JSON object to DeserializeWaterStorage, and WriteJson
/// throws NotSupportedException, so it cannot serialize a WaterStorageV1.
/// </summary>
public class WaterStorageV1Converter : JsonConverter<WaterStorageV1>
{
    public override WaterStorageV1 ReadJson(JsonReader reader, Type objectType, WaterStorageV1? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        // Loading the whole object advances the reader past it. The object is then turned back
        // into text and re-parsed by the shared routine, and any existingValue is ignored.
        JObject jsonObject = JObject.Load(reader);
        string json = jsonObject.ToString();
        return DeserializeWaterStorage(json);
    }

    public override void WriteJson(JsonWriter writer, WaterStorageV1? value, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Scans the object's properties in JSON order, matching names case-insensitively and ignoring
    /// unknown ones. Example: {"dap":"12","th1":0.31,"TH2":"0.28","thx":"n/a"} gives Dap "12" and
    /// ThValues [0.31, 0.28], because "n/a" does not parse and is skipped.
    /// </summary>
    public static WaterStorageV1 DeserializeWaterStorage(string json)
    {
        // ThValues is created here because WaterStorageV1 itself leaves it null.
        WaterStorageV1 waterStorageV1 = new()
        {
            ThValues = new List<double>()
        };

        JObject jsonObject = JObject.Parse(json);

        foreach (JProperty property in jsonObject.Properties())
        {
            if (property.Name.Equals("time_step_counter", StringComparison.OrdinalIgnoreCase))
            {
                waterStorageV1.TimeStepCounter = property.Value.ToString();
            }
            else if (property.Name.Equals("growing_season", StringComparison.OrdinalIgnoreCase))
            {
                waterStorageV1.GrowingSeason = property.Value.ToString();
            }
            else if (property.Name.Equals("dap", StringComparison.OrdinalIgnoreCase))
            {
                waterStorageV1.Dap = property.Value.ToString();
            }
            else if (property.Name.StartsWith("th", StringComparison.OrdinalIgnoreCase) && double.TryParse(property.Value.ToString(), out double thValue))
            {
                waterStorageV1.ThValues.Add(thValue);
            }
        }

        return waterStorageV1;
    }
}

[JsonObject(MemberSerialization.OptIn)]
public class WaterStorageV1
{
    [JsonProperty("time_step_counter")]
    public string TimeStepCounter { get; set; } = string.Empty;
    [JsonProperty("growing_season")]
    public string GrowingSeason { get; set; } = string.Empty;
    [JsonProperty("dap")]
    public string Dap { get; set; } = string.Empty;
    /// <summary>
    /// No initializer: null unless set by the converter or read from a ThValues key.
    /// </summary>
    [JsonProperty]
    public List<double> ThValues { get; set; }
}

[JsonObject(MemberSerialization.OptIn)]
public class CropGrowthV1
{
    [JsonProperty("time_step_counter")]
    public string TimeStepCounter { get; set; } = string.Empty;
    [JsonProperty("season_counter")]
    public string SeasonCounter { get; set; } = string.Empty;
    [JsonProperty("dap")]
    public string Dap { get; set; } = string.Empty;
    /// <summary>
    /// Growth figures are typed as doubles, unlike the string-valued flux and storage counters.
    /// </summary>
    [JsonProperty("gdd")]
    public double GDD { get; set; }
    [JsonProperty("gdd_cum")]
    public double CumulativeGDD { get; set; }
    [JsonProperty("z_root")]
    public double RootDepth { get; set; }
    [JsonProperty("canopy_cover")]
    public double CanopyCover { get; set; }
    [JsonProperty("canopy_cover_ns")]
    public double CanopyCoverNS { get; set; }
    [JsonProperty("harvest_index")]
    public double HarvestIndex { get; set; }
    [JsonProperty("harvest_index_adj")]
    public double HarvestIndexAdjusted { get; set; }
    /// <summary>
    /// DryYield and FreshYield have no explicit name, so their JSON keys are the C# names.
    /// </summary>
    [JsonProperty]
    public double DryYield { get; set; }
    [JsonProperty]
    public double FreshYield { get; set; }
    [JsonProperty("YieldPot")]
    public double YieldPotential { get; set; }
}

#endregion
