using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using RenraTec.GIS.SurferGrid;

namespace DalbeZo.Views;

/// <summary>
/// Zone acres of a SWAT zone grid: each cell counts toward the zone of its colour; null cells are
/// skipped. With isMetric the areas are in hectares.
/// </summary>
public static class GridZoneAcresCalculation
{
    public static SwatMapGridAcresStats CalculateZoneAcresStatsFromGrid(Grid grid, bool isMetric)
    {
        var stats = new SwatMapGridAcresStats();
        foreach (GridPoint point in grid.Points)
        {
            if (grid.IsNullValueForThisGrid(point.Value))
            {
                continue;
            }
            stats.AddPixel(point.Value, grid.GetZoneOfThisValueWithinTheGridAsIfItWereAZoneMap(point.Value));
        }

        double acresPerPixel = grid.GridGdw.CalculateAcresPerPixel();
        stats.SetAcresPerPixel(isMetric ? acresPerPixel * 0.404686 : acresPerPixel);
        return stats;
    }
}
