/*
 * Holds one statistics bucket per zone, numbered from 1, and derives each bucket's standard
 * deviation once all points have been added.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.GIS.SurferGrid
{
	public class GridRasterZoneStatistics
	{
		public List<GridRasterZoneStatisticsZone> ZoneStatistics { get; set; } = new List<GridRasterZoneStatisticsZone>();

		public GridRasterZoneStatistics(int numberOfZones)
		{
			for (int zone = 1;zone<=numberOfZones;zone++)    //zones are 1 -10
			{
				ZoneStatistics.Add(new GridRasterZoneStatisticsZone { Zone = zone });
			}
		}

		public GridRasterZoneStatisticsZone GetGridRasterZoneStatisticsZoneForSwatZone(int zone)
		{
			// Zone n sits at index n-1, so a zone below 1 or above the count passed to the
			// constructor throws.
			return ZoneStatistics[zone - 1];
		}

		public void CalculateStatisticsForEachZone()
		{
			foreach(GridRasterZoneStatisticsZone z in ZoneStatistics)
			{
				z.CalculateStatistics();
			}
		}
	}
}
