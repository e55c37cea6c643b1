/*
 * Computes yield statistics per SWAT zone for a field by overlaying a yield grid onto a SWAT zone
 * grid. CalculateYieldByZone loads both grids from file and sets their UTM zone, then the private
 * worker seeds zones 1 to 10. The worker resamples the yield grid to the SWAT grid's bounds, masks
 * it to each zone in turn, and records the average, range, spread and acres. A second pass gives
 * each zone's average as a percentage of the acre-weighted field average, which needs every zone's
 * result first.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.Helper;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.Yield
{
    public class YieldByZone
    {
        public List<ZoneYield> ZoneYields { get; set; } = new List<ZoneYield>();
        /// <summary>
        /// Only a unit label; no conversion is applied to the values.
        /// </summary>
        public string ZoneYieldUnit { get; set; } = "bu/ac";
    }

    public class YieldByZoneCalculator
    {
        private ILogger<YieldByZoneCalculator> _logger;

        public YieldByZoneCalculator(ILogger<YieldByZoneCalculator> logger)
        {
            _logger = logger;
        }

        public YieldByZone CalculateYieldByZone(string swatMapPath, string yieldMapPath, int utmZone)
        {
            // A missing file on either path, including a null path, gives null rather than an
            // exception.
            if (!(File.Exists(swatMapPath)))
            {
                return null;
            }
            if (!File.Exists(yieldMapPath))
            {
                return null;
            }

            var swatMapGrid = GridLoader.LoadGridFromFile<SwatMapGrid>(swatMapPath);
            var yieldMapGrid = GridLoader.LoadGridFromFile<YieldMapGrid>(yieldMapPath);
            swatMapGrid.UTMZone = utmZone;
            yieldMapGrid.UTMZone = utmZone;

            var yieldCalcResult = CalculateYieldByZoneForGrids(swatMapGrid, yieldMapGrid);

            return yieldCalcResult;
        }

        private YieldByZone CalculateYieldByZoneForGrids(SwatMapGrid swatMapGrid, YieldMapGrid yieldMapGrid)
        {
            var yieldByZone = new YieldByZone();
            yieldByZone = YieldByZoneManager.AddStandard10Zones(yieldByZone);
            GridGPSBoundsUpdater.UpdateGPSBoundsOfGrid(swatMapGrid);
            var acresByZoneForSwatMapSwatMapGrid = SwatMapGridAcresStatsCalculator.CalculateAcresStats(swatMapGrid);

            // Resamples the yield grid onto the SWAT grid's bounds so the two rasters can be
            // masked against each other.
            var yieldGridOverlapsSwatMapSwatGrid = GridOverlayerWhereGridBoundsDontMatch.CloneAndTransformToDestinationGridBounds(yieldMapGrid, swatMapGrid);
            var overlaidYieldGrid = GridToGridRasterConverter.MakeGridRaster(yieldGridOverlapsSwatMapSwatGrid);
            var zoneMap = GridConvertToSwatZoneGridRaster.ConvertToSwatZoneGridRaster(swatMapGrid);

            double allYieldTotal = 0;
            double allZoneAcresTotal = 0;

            for (int zone = 1; zone <= 10; zone++)
            {
                var zoneYield = yieldByZone.ZoneYields.FirstOrDefault(t => t.Zone == zone.ToString());
                if (zoneYield != null)
                {
                    // Removing values above and below the zone leaves only the cells equal to it.
                    var swatMapforThisZone = zoneMap
                        .CloneAndRemoveGreaterThan(zone)
                        .CloneAndRemoveLessThan(zone);
                    var overlaidYieldMapforThisZone = GridRasterMask.Mask(overlaidYieldGrid, swatMapforThisZone);
                    var statsOfYieldMapInThisZone = new GridRasterStatisticsCalculator().CalculateGridRasterStatistics(overlaidYieldMapforThisZone);
                    zoneYield.YieldAvg = statsOfYieldMapInThisZone.AverageValue;
                    // The statistics leave double.MinValue or double.MaxValue when no cell
                    // contributed, and those are stored as 0 here.
                    zoneYield.YieldMax = statsOfYieldMapInThisZone.MaxValue == double.MinValue ? 0 : statsOfYieldMapInThisZone.MaxValue;
                    zoneYield.YieldMin = statsOfYieldMapInThisZone.MinValue == double.MaxValue ? 0 : statsOfYieldMapInThisZone.MinValue;
                    zoneYield.YieldStdDev = statsOfYieldMapInThisZone.StandardDeviation;
                    // Zones are 1-based but the acres list is 0-based, so zone 1 reads index 0;
                    // the acres come from the SWAT map, not from the yield cells.
                    zoneYield.ZoneAcres = acresByZoneForSwatMapSwatMapGrid.AcresByZone[zone - 1].Acres; //swatacres
                    // Acre-weighted: zones averaging 40 on 10 acres and 50 on 30 acres give (400 +
                    // 1500) / 40 = 47.5 below.
                    allYieldTotal += zoneYield.YieldAvg * zoneYield.ZoneAcres;
                    allZoneAcresTotal += zoneYield.ZoneAcres;
                };
            }

            // If every zone has 0 acres this is 0 / 0, which is NaN for doubles and makes every
            // percentage NaN.
            var fieldYieldAvg = allYieldTotal / allZoneAcresTotal;
            for (int zone = 1; zone <= 10; zone++)
            {
                var zoneYield = yieldByZone.ZoneYields.FirstOrDefault(t => t.Zone == zone.ToString());
                if (zoneYield != null)
                {
                    // With the example above, the zone averaging 40 reports 100 * 40 / 47.5 =
                    // 84.2.
                    zoneYield.PercentOfFieldAverage = 100.0 * zoneYield.YieldAvg / fieldYieldAvg;
                }
            }

            return yieldByZone;
        }
    }

    public class ZoneYield
    {
        public string Zone { get; set; } = "";

        public double YieldAvg { get; set; }

        public double YieldStdDev { get; set; }

        public double YieldMin { get; set; }

        public double YieldMax { get; set; }

        public double PercentOfFieldAverage { get; set; }

        public double ZoneAcres { get; set; }
    }

    public static class YieldByZoneManager
    {
        /// <summary>
        /// Adds only the missing zone ids 1 to 10, stored as strings, so a second call adds
        /// nothing.
        /// </summary>
        public static YieldByZone AddStandard10Zones(this YieldByZone yieldByZone)
        {
            for (int i = 1; i <= 10; i++)
            {
                if (!yieldByZone.ZoneYields.Any(t => t.Zone == i.ToString()))
                {
                    yieldByZone.ZoneYields.Add(new ZoneYield() { Zone = i.ToString() });
                }
            }
            return yieldByZone;
        }
    }

}
