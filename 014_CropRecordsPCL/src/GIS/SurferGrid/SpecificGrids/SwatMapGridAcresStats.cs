/*
 * Counts zone-map pixels and turns the counts into acres. The calculator walks every non-null
 * point, finds the zone its value falls in, and adds it to the stats. One acres-per-pixel figure
 * from the grid's georeference then converts every count. Zones 1 to 10 each have a bucket; pixels
 * in other zones still count toward the total.
 */
using CropRecordsPCL.Models;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

public class SwatMapGridAcresStats
{
    public long NumberOfPixels { get; private set; }
    public double Acres { get; set; }
    public List<SwatMapGridZoneAcresStats> AcresByZone { get; } = new List<SwatMapGridZoneAcresStats>();

    public SwatMapGridAcresStats()
    {
        for (int i = 1; i <= 10; i++)
        {
            AcresByZone.Add(new SwatMapGridZoneAcresStats(i));
        }
    }
    public double GetAcresAtZone(int zone)
    {
        // Zones outside 1 to 10 return 0 instead of throwing.
        if (zone<1 || zone > AcresByZone.Count)
        {
            return 0;
        }
        return AcresByZone[zone - 1].Acres;
    }

    public void AddPixel(double pixelValue, int zone)
    {
        NumberOfPixels++;
        if (zone > 10) { return; }
        if (zone < 1) { return; }
        AcresByZone[zone - 1].AddPixel(pixelValue);
    }

    /// <summary>
    /// Call this only after all pixels are added; later AddPixel calls leave Acres stale. Example:
    /// 400 pixels at 0.05 acres each give 20 acres.
    /// </summary>
    public void SetAcresPerPixel(double acresPerPixel)
    {
        Acres = acresPerPixel * NumberOfPixels;
        foreach (var rangeStat in AcresByZone)
        {
            rangeStat.SetAcresPerPixel(acresPerPixel);
        }
    }
}

public static class SwatMapGridAcresStatsCalculator
{
    public static SwatMapGridAcresStats CalculateAcresStats(this SwatMapGrid swatMapGrid)
    {
        var swatMapGridAcresStats = new SwatMapGridAcresStats();

        foreach (GridPoint point in swatMapGrid.Points)
        {
            double pixelValue = point.Value;
            if (GridNullValues.IsNullValueForThisGrid(swatMapGrid, pixelValue))
            {
                continue;
            }

            int zone = GridColorToSwatZone.GetZoneOfThisValueWithinTheGridAsIfItWereAZoneMap(swatMapGrid, pixelValue);

            swatMapGridAcresStats.AddPixel(pixelValue, zone);
        }

        double acresPerPixel = GridGDW_AcresPerPixelCalculator.CalculateAcresPerPixel(swatMapGrid.GridGdw);

        swatMapGridAcresStats.SetAcresPerPixel(acresPerPixel);

        return swatMapGridAcresStats;
    }
}
