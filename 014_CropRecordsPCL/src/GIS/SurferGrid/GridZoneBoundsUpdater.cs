using System;

namespace CropRecordsPCL.GIS.SurferGrid
{
    /// <summary>
    /// Works out the value bounds of each zone from the grid's colour table: every run of one
    /// colour in the table is one zone, and the table spans ValueLow to ValueHigh over entries 0
    /// to 254, as the colour mappers read it. The standard 10 zone table plus its final white entry
    /// gives 11 zones.
    /// </summary>
    public static class GridZoneBoundsUpdater
    {
        public static void DetermineZoneBounds(this Grid grid)
        {
            if (grid.GridColTab.Colors.Count == 0)
            {
                throw new Exception("The grid has no colour table, so its zone bounds can't be determined.");
            }

            var (numberOfZones, _, index) = grid.GridColTab.CountDistinctGridColorsAndAlsoReturnTheListOfColors();
            var step = (grid.ValueHigh - grid.ValueLow) / 254.0;

            var stats = grid.KMeansStats;
            stats.KMeansMin.Clear();
            stats.KMeansMax.Clear();
            stats.KMeansMid.Clear();
            for (var zone = 0; zone < numberOfZones; zone++)
            {
                var firstEntry = index[zone];
                var lastEntry = zone + 1 < numberOfZones ? index[zone + 1] - 1 : grid.GridColTab.Colors.Count - 1;

                // An entry n stands for the values that round to n, so each zone reaches half a step
                // beyond its first and last entries; the first zone starts at the grid's low value.
                var min = firstEntry == 0 ? grid.ValueLow : grid.ValueLow + (firstEntry - 0.5) * step;
                var max = grid.ValueLow + (lastEntry + 0.5) * step;
                stats.KMeansMin.Add(min);
                stats.KMeansMax.Add(max);
                stats.KMeansMid.Add((min + max) / 2);
            }
        }
    }
}
