/*
 * Builds a SoilWaterProperties record for a soil and root zone. Characteristics come from the soil
 * texture values, and the water volumes are derived from their wilting point and field capacity.
 * The volumes scale fractions by 1000 times a depth. Calculate leaves CurveNumber at its default
 * of 0.
 */
using Microsoft.Extensions.Logging;
using ValueOf;

namespace CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;

public class SoilWaterProperties
{
    public SoilTexture SoilTexture { get; set; }
    public double InitialSoilMoisture { get; set; }

    public SoilWaterCharacteristics SoilWaterCharacteristics { get; set; }
    public double TAW_or_PAW_Total_Available_Water_At_Field_Capacity__mm { get; set; }
    public double FieldCapacity_TotalVolume__mm { get; set; }
    public TotalEvaporableWaterInMillimetersTEW TEW_TotalEvaporableWater__mm { get; set; }

    public double Depth_of_infiltration__mm_per_hr { get; set; }
    public double CurveNumber { get; set; }
}

[SRDISingleton]
public class SoilWaterPropertiesCalculator
{
    private readonly ILogger<SoilWaterPropertiesCalculator> _logger;

    public SoilWaterPropertiesCalculator(ILogger<SoilWaterPropertiesCalculator> logger)
    {
        _logger = logger;
    }
    /// <summary>
    /// Characteristics must be set first, because every following step reads WiltingPoint and
    /// FieldCapacity from them.
    /// </summary>
    public SoilWaterProperties Calculate(double rootZoneDepthOnFirstDay, SoilTexture soilTexture, SoilTextureValues soilTextureValues, double depthSubjectToDryingByEvaporation, double initialSoilMoisture, bool entireBucket)
    {
        var soilWaterProperties = new SoilWaterProperties();
        soilWaterProperties.SoilTexture = soilTexture;
        soilWaterProperties.InitialSoilMoisture = initialSoilMoisture;
        soilWaterProperties.SoilWaterCharacteristics = CalculateSoilWaterCharacteristics(soilTextureValues);
        soilWaterProperties.TAW_or_PAW_Total_Available_Water_At_Field_Capacity__mm = CalculateTAW_or_PAW_Total_Available_Water_At_Field_Capacity__mm(soilWaterProperties.SoilWaterCharacteristics.WiltingPoint, rootZoneDepthOnFirstDay, soilWaterProperties.SoilWaterCharacteristics.FieldCapacity, entireBucket);
        soilWaterProperties.TEW_TotalEvaporableWater__mm = CalculateTEW_TotalEvaporableWater__mm(soilWaterProperties.SoilWaterCharacteristics.WiltingPoint, soilWaterProperties.SoilWaterCharacteristics.FieldCapacity, depthSubjectToDryingByEvaporation);
        soilWaterProperties.FieldCapacity_TotalVolume__mm = CalculateFieldCapacity_TotalVolume__mm(soilWaterProperties.SoilWaterCharacteristics.FieldCapacity, rootZoneDepthOnFirstDay);
        soilWaterProperties.Depth_of_infiltration__mm_per_hr = CalculateDepth_of_infiltration__mm_per_hr(soilTexture);
        
        return soilWaterProperties;
    }

    private static SoilWaterCharacteristics CalculateSoilWaterCharacteristics(SoilTextureValues soilTextureValues)
    {
        return HydrologyWaterModel.CalcSoilWaterCharacteristics(soilTextureValues);
    }

    /// <summary>
    /// When the flag is true this takes the wilting point from the computed characteristics.
    /// Otherwise it takes the texture's own Saxton value.
    /// </summary>
    private static PermanentWiltingPoint_PWP CalculatePermanentWiltingPoint_Saxton_PWP__fraction(SoilTexture soilTexture, SoilWaterCharacteristics soilWaterCharacteristics, bool useKeithSaxtonsModel)
    {
        if (useKeithSaxtonsModel)
        {
            return ValueOf<double, PermanentWiltingPoint_PWP>.From(soilWaterCharacteristics.WiltingPoint);
        }
        return ValueOf<double, PermanentWiltingPoint_PWP>.From(soilTexture.WiltingPointFromSaxton__PercentageOfVolume);
    }

    /// <summary>
    /// With entireBucket set, the result is the bare fraction difference, with no depth and no 1000
    /// factor. Otherwise, for example, field capacity 0.30, wilting point 0.15 and depth 0.5 give
    /// 1000 × 0.15 × 0.5 = 75.
    /// </summary>
    private static double CalculateTAW_or_PAW_Total_Available_Water_At_Field_Capacity__mm(double wiltingPoint, double rootZoneDepthOnFirstDay, double fieldCapacity, bool entireBucket)
    {
        if (entireBucket)
        {
            return fieldCapacity - wiltingPoint;
        }
        // mm PAW = 1000 (cl - sul) SoilWaterProperties = mm/k * k-1
        return 1000 * (fieldCapacity - wiltingPoint) * rootZoneDepthOnFirstDay;
    }
    /// <summary>
    /// Only half the wilting point is subtracted here. For example, field capacity 0.30, wilting
    /// point 0.15 and depth 0.1 give 1000 × 0.225 × 0.1 = 22.5.
    /// </summary>
    private static TotalEvaporableWaterInMillimetersTEW CalculateTEW_TotalEvaporableWater__mm(double wiltingPoint, double fieldCapacity, double depthSubjectToDryingByEvaporation)
    {
        return ValueOf<double, TotalEvaporableWaterInMillimetersTEW>.From(1000 * (fieldCapacity - wiltingPoint * 0.5) * depthSubjectToDryingByEvaporation);
    }
    /// <summary>
    /// Example: field capacity 0.30 over depth 0.5 gives 1000 × 0.30 × 0.5 = 150.
    /// </summary>
    private static double CalculateFieldCapacity_TotalVolume__mm(double fieldCapacity, double rootZoneDepthOnFirstDay)
    {
        return 1000 * fieldCapacity * rootZoneDepthOnFirstDay;
    }

    private static double CalculateDepth_of_infiltration__mm_per_hr(SoilTexture soilTexture)
    {
        var greenAmphParameter = GreenAmphParametersLoader.GetGreenAmphParameter(soilTexture);
        return greenAmphParameter.InfiltrationRateAdjustedT1__mm_per_hr;
    }
}
