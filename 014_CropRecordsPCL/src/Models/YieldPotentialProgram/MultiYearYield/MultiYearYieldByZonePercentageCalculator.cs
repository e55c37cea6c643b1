/*
 * Averages each zone's percent-of-field-average yield across a crop planting and the same field's
 * plantings from up to five earlier years. The finder returns the plantings. Each planting's ten
 * zone yields are pooled only if at least one of them is above zero. Zones 1 to 10 are then
 * averaged separately over the pooled entries. A null planting gives an empty list; otherwise the
 * result always has exactly ten values, in zone order.
 */
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Models.YieldPotentialProgram.MultiYearYield;
[SRDISingleton]
public class MultiYearYieldByZonePercentageCalculator
{
    private readonly YPPFiveYearCropPlantingFinder _yppFiveYearCropPlantingFinder;

    public MultiYearYieldByZonePercentageCalculator(YPPFiveYearCropPlantingFinder yppFiveYearCropPlantingFinder)
    {
        _yppFiveYearCropPlantingFinder = yppFiveYearCropPlantingFinder;
    }

    public List<double> CalculateMultiYearYieldByZonePercentageForThePreviousFiveYears(ICropPlanting cropPlanting)
    {
        if (cropPlanting is null)
        {
            return new List<double>();
        }

        // The returned list starts with this planting itself, followed by up to one planting for
        // each earlier year.
        var cropPlantingsForYieldPotent = _yppFiveYearCropPlantingFinder.GetCropPlantingsForFiveYearsEndingWithThisCropPlanting(cropPlanting);

        var allCropPlantingZoneYields = new List<ICropPlantingZoneYield>();

        foreach (var cp in cropPlantingsForYieldPotent)
        {
            var cropPlantingZoneYields = cp.ICropPlantingZoneYieldsForTenZones();
            // A planting whose zone percentages are all zero or below is left out entirely, so it
            // cannot add zeros that would pull the averages down.
            if (AnyPercentOfFieldAverageIsGreaterThanZero(cropPlantingZoneYields))
            {
                allCropPlantingZoneYields.AddRange(cropPlantingZoneYields);
            }
        }

        return GetAveragesForEachZone(allCropPlantingZoneYields);
    }

    private List<double> GetAveragesForEachZone(List<ICropPlantingZoneYield> allCropPlantingZoneYields)
    {
        var averagesForEachZone = new List<double>();
        for (int z = 1; z <= 10; z++)
        {
            averagesForEachZone.Add(GetAverageForSingleZone(allCropPlantingZoneYields, z));
        }
        return averagesForEachZone;
    }

    private double GetAverageForSingleZone(List<ICropPlantingZoneYield> allCropPlantingZoneYields, int zone)
    {
        if (allCropPlantingZoneYields is null) return 0;
        if (allCropPlantingZoneYields.Count == 0) return 0;

        // Zones are matched as strings against the loop number, so an entry must carry "3", not
        // "03", to count toward zone 3.
        var cropPlantingZoneYieldsForZone = allCropPlantingZoneYields.Where(t => t.Zone == zone.ToString());

        int count = 0;
        double totalPercent = 0;
        foreach(var cropPlantingZoneYield in cropPlantingZoneYieldsForZone)
        {
            count++;
            totalPercent += cropPlantingZoneYield.PercentOfFieldAverage;
        }

        // If no pooled planting has an entry for this zone, the zone reports 0 rather than
        // dividing by zero.
        if (count == 0)
        {
            return 0;
        }

        // For example, zone 3 entries of 110 and 90 give 200 / 2 = 100.
        return totalPercent / count;
    }

    private bool AnyPercentOfFieldAverageIsGreaterThanZero(List<ICropPlantingZoneYield> cropPlantingZoneYields)
    {
        return cropPlantingZoneYields.Any(t => t.PercentOfFieldAverage > 0);
    }
}
