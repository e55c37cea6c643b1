/*
 * Holds per-zone water model inputs and their per-interval results. A DailyWaterEstimate is one
 * interval's weather and water-balance values. A ZoneWaterEstimate holds a zone's settings and a
 * list of those intervals. FieldZoneWaterEstimates creates zones on demand.
 */
using ValueOf;

namespace CropRecordsPCL.WaterModel.WaterEstimates;

public class DailyWaterEstimate
{
    public int Index { get; set; }
    public DateTime IntervalDateTime { get; set; } = DateTime.MinValue;
    /// <summary>
    /// NaN defaults mark values that were never filled, so they can be told apart from a real zero.
    /// </summary>
    public double MaxTemp_degC { get; set; } = double.NaN;
    public double MinTemp_degC { get; set; } = double.NaN;
    public double Precipitation_mm { get; set; } = double.NaN;
    public double WindSpeed_km_per_h { get; set; } = double.NaN;
    public double Humidity_percentage { get; set; } = double.NaN;
    public double SolarRadiation_w_per_m2 { get; set; } = double.NaN;
    public double Irrigation_mm { get; set; } = double.NaN;
    public double De_i_mm { get; set; } = double.NaN;
    public double VMC_mm { get; set; } = double.NaN;
    public double Zr_Factor__m { get; set; } = double.NaN;
    public double Zr_Adj__m { get; set; } = double.NaN;
    public double StoragePot__mm { get; set; } = double.NaN;
    public double VMC_At_Field_Capacity__mm { get; set; } = double.NaN;
    public double Infiltration_Potential__mm { get; set; } = double.NaN;
    public double StorageActual__mm { get; set; } = double.NaN;
    public double EtcAdj__mm_per_hr { get; set; } = double.NaN;
    public double VMC_At_Permanent_Wilting_Point__mm { get; set; } = double.NaN;
    public double RAW_TotalSoFar__mm { get; set; } = double.NaN;
    public string CropGrowthStage { get; set; } = string.Empty;
    public bool InterpolatedWeather { get; set; }
}

/// <summary>
/// Zones are 1-based. The list starts empty and grows on access, adding new estimates up to the
/// requested zone.
/// </summary>
public class FieldZoneWaterEstimates
{
    public ZoneWaterEstimate this[int zone]
    {
        // Reading zone 3 from an empty list first creates zones 1, 2 and 3. A zone below 1 adds
        // nothing and then fails on a negative list index.
        get { EnsureZone(zone); return _zoneWaterEstimates[zone - 1]; }
        // The setter replaces the entry without checking that the new estimate's Zone matches the
        // slot.
        set { EnsureZone(zone); _zoneWaterEstimates[zone - 1] = value; }
    }

    private readonly List<ZoneWaterEstimate> _zoneWaterEstimates = [];

    private void EnsureZone(int zone)
    {
        while (_zoneWaterEstimates.Count < zone)
            _zoneWaterEstimates.Add(new ZoneWaterEstimate(_zoneWaterEstimates.Count + 1));
    }
}

public class ZoneWaterEstimate(int zone)
{
    public int Zone { get; } = zone;
    /// <summary>
    /// The identifier and creation time are fixed when the object is constructed.
    /// </summary>
    public Guid UniqueID { get; } = Guid.NewGuid();
    public DateTime DateZoneWaterEstimateCreated { get; } = DateTime.UtcNow;
    public double Latitude { get; set; }
    // Used by VMC 
    public double RootZoneDepthOnFirstDay { get; set; } = double.NaN;
    public double RootZoneDepthOnHundredthDay { get; set; } = double.NaN;
    public string SoilTypeName { get; set; } = "";
    public string CropSeedType { get; set; } = "";
    public double DepthSubjectToDryingByEvaporation { get; set; } = double.NaN;
    public DateTime SeedDate { get; set; } = DateTime.MinValue;
    public bool ReintroduceStreamLines { get; set; }
    public int ReintroduceStreamLinesPixelBuffer { get; set; }
    // Used by probe calculations
    public SoilTextureValues SoilTextureValues { get; set; } = new SoilTextureValues();
    public double CurrentSoilMoistureContent_Guess__fraction { get; set; } = double.NaN;
    public double LayerDepth__inches { get; set; } = double.NaN;
    // Results
    public List<DailyWaterEstimate> HourlyWaterEstimates { get; set; } = new List<DailyWaterEstimate>();
}
