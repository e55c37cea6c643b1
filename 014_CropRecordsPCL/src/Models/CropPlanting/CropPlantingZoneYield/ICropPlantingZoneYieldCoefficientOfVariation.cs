/*
 * Returns a zone yield's coefficient of variation as a percent: a std dev of 5 over an average of
 * 50 gives 10, and a zero average returns 0.
 */
namespace CropRecordsPCL.Models.CropPlanting.CropPlantingZoneYield;

public static class ICropPlantingZoneYieldCoefficientOfVariation
{
    public static double CoefficientOfVariation(this ICropPlantingZoneYield cropPlantingZoneYield)
    {
        if (cropPlantingZoneYield.YieldAverage == 0) return 0;
        return 100d * cropPlantingZoneYield.YieldStdDev / cropPlantingZoneYield.YieldAverage;
    }
}
