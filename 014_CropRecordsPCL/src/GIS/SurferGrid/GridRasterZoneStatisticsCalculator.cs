using CropRecordsPCL.GIS.SwatMaps;
using System.Collections.Generic;

namespace CropRecordsPCL.GIS.SurferGrid
{
	[SRDISingletonAsInterfaces]
	public class GridRasterZoneStatisticsCalculator : IGridRasterZoneStatisticsCalculator
	{
		//the grid is expected to contain values relating to 
		//the ordinal index of the SwatZones0to254 array 
		//each one of those zones has a type of 1 to 10
		//it's important you use the correct array
		public GridRasterZoneStatistics CalculateGridRasterZoneStatistics(GridRaster gridRaster, SwatZones0to254 swatZones0To254)
		{
			// Ten zones are created to match the range check below.
			GridRasterZoneStatistics zoneStatistics = new GridRasterZoneStatistics(10);  //SWAT zones are all contained in one map numbered 1 - 10
			FindMaxAndMinIndexesForEachZone(swatZones0To254, zoneStatistics.ZoneStatistics);
			
			foreach (double pointValue in AllPointsInGridRaster(gridRaster))
			{
				if (!gridRaster.IsNullValue(pointValue))
				{
					// The pixel value is truncated to an index into swatZones0To254. A value
					// outside that table's range fails on the lookup.
					int swatIndexValue = (int)pointValue;
					int zone = swatZones0To254[swatIndexValue].Value;
					// Indexes mapped to zones outside 1..10 are skipped, so they never reach the
					// zone lookup.
					if (zone >= 1 && zone <= 10)
					{
						// The index is added, not the zone number, so each zone's statistics
						// describe the table indexes that fall in it.
						zoneStatistics.GetGridRasterZoneStatisticsZoneForSwatZone(zone).AddPoint(swatIndexValue);
						
					}
				}
			}

			zoneStatistics.CalculateStatisticsForEachZone();

			return zoneStatistics;
		}

		private static void FindMaxAndMinIndexesForEachZone(SwatZones0to254 swatZones0To254, List<GridRasterZoneStatisticsZone> zoneStatistics)
		{
			foreach (GridRasterZoneStatisticsZone z in zoneStatistics)
			{
				z.MinIndex = SwatZones0to254ZoneLimitsFinder.FindMinIndexForZone(swatZones0To254, z.Zone);
				z.MaxIndex = SwatZones0to254ZoneLimitsFinder.FindMaxIndexForZone(swatZones0To254, z.Zone);
			}
		}

		/// <summary>
		/// Yields every pixel in column-major order, nulls included. The caller filters them.
		/// </summary>
		private IEnumerable<double> AllPointsInGridRaster(GridRaster gridRaster)
		{
			for (int x = 0; x < gridRaster.XCols; x++)
			{
				for (int y = 0; y < gridRaster.YRows; y++)
				{
					yield return (gridRaster[x, y]);
				}
			}
		}
	}
}
