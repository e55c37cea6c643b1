/*
 * Builds per-year zone stability figures for a field, labelled bu/Acre. For each requested crop
 * year it asks the field for that year's plantings, takes the first one, and turns each of its
 * zone yields into a StabilityForZone holding the zone number, coefficient of variation and
 * percent of field average. Years with no plantings add nothing, so the result can list fewer
 * years than were requested. A null or empty year list gives an empty stats object.
 */
using CropRecordsPCL.Models.CropPlanting.CropPlantingZoneYield;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPAutoGenerators.MultiYearStability;
namespace CropRecordsPCL.Models.YieldPotentialProgram;

[SRDISingleton]
public class MultiYearStabilityStatsGenerator
{
    public MultiYearStabilityStats CalculateMultiYearStabilityStatsForField(IEnumerable<int> cropYears, IField field)
    {
        MultiYearStabilityStats multiYearStabilityStats = new MultiYearStabilityStats("bu/Acre");
        if (cropYears == null) { return multiYearStabilityStats; }
        if (!cropYears.Any()) { return multiYearStabilityStats; }
        // Years keep the order of cropYears, and duplicates are not removed here, so a repeated
        // year adds a second entry.
        foreach (int cropYear in cropYears)
        {
            MultiYearStabilityStatsForYear stats = CalculateMultiYearStabilityStatsForYear(cropYear, field);
            if (stats != null) { multiYearStabilityStats.Stats.Add(stats); }

        }
        return multiYearStabilityStats;
    }
    private MultiYearStabilityStatsForYear? CalculateMultiYearStabilityStatsForYear(int cropYear, IField field)
    {
        List<ICropPlanting>? plantingsForCropYear = field.ICropPlantingsForYear(cropYear);
        if (plantingsForCropYear == null) { return null; }
        if (plantingsForCropYear.Count == 0) { return null; }
        // Only the first planting of the year is read; any further plantings in the same year are
        // ignored.
        List<ICropPlantingZoneYield> cpZoneYields = plantingsForCropYear[0].ICropPlantingZoneYields();
        MultiYearStabilityStatsForYear multiYear = new()
        {
            CropYear = cropYear,
            StabilityForZones = AddCropPlantingZoneYieldsAsStabilityForZone(cpZoneYields) ?? new()
        };
        return multiYear;

    }
    private List<StabilityForZone> AddCropPlantingZoneYieldsAsStabilityForZone(List<ICropPlantingZoneYield> cropPlantingZoneYields)
    {
        List<StabilityForZone> stabilityForZones = new();
        if (cropPlantingZoneYields == null) { return stabilityForZones; }
        if (cropPlantingZoneYields.Count == 0) { return stabilityForZones; }
        foreach (ICropPlantingZoneYield cpZoneYield in cropPlantingZoneYields)
        {
            StabilityForZone zone = new()
            {
                ZoneNumber = cpZoneYield.Zone,
                CoefficientOfVariation = cpZoneYield.CoefficientOfVariation(),
                YieldPercentOfFieldAverage = cpZoneYield.PercentOfFieldAverage
            };
            stabilityForZones.Add(zone);
        }
        return stabilityForZones;
    }
}
