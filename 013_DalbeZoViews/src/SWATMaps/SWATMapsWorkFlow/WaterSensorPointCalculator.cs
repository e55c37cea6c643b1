using CropRecordsPCL;
using CropRecordsPCL.GIS.SurferGrid;
using RenraTec.GIS.SurferGrid;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Places one moisture sensor per zone of a zone grid: at the zone's cell whose elevation is
    /// nearest the zone's mean elevation, so the sensor sits on ground typical of its zone. Cells
    /// with no zone or no elevation under them are skipped.
    /// </summary>
    [SRDITransient]
    public class WaterSensorPointCalculator
    {
        /// <summary>
        /// The insertion point of each zone (keyed by zone number) from the last calculation.
        /// </summary>
        public Dictionary<int, GridPoint> SensorInsertionPoints { get; } = new Dictionary<int, GridPoint>();

        public void CalculateSensorInsertionPoints(Grid elevationGrid, Grid zoneGrid)
        {
            SensorInsertionPoints.Clear();

            var elevations = new Dictionary<(int, int), double>();
            foreach (var p in elevationGrid.Points)
            {
                if (!elevationGrid.IsNullValueForThisGrid(p.Value))
                    elevations[(p.XPos, p.YPos)] = p.Value;
            }

            var zones = new Dictionary<int, List<(GridPoint Point, double Elevation)>>();
            foreach (var p in zoneGrid.Points)
            {
                if (zoneGrid.IsNullValueForThisGrid(p.Value))
                    continue;
                int xi = (int)Math.Round((p.X - elevationGrid.Xlo) / elevationGrid.XResolution);
                int yi = (int)Math.Round((p.Y - elevationGrid.Ylo) / elevationGrid.YResolution);
                if (!elevations.TryGetValue((xi, yi), out double elevation))
                    continue;
                int zone = (int)Math.Round(p.Value);
                if (!zones.TryGetValue(zone, out var cells))
                    zones[zone] = cells = new List<(GridPoint, double)>();
                cells.Add((p, elevation));
            }

            foreach (var zone in zones)
            {
                double mean = zone.Value.Average(c => c.Elevation);
                SensorInsertionPoints[zone.Key] = zone.Value.OrderBy(c => Math.Abs(c.Elevation - mean)).First().Point;
            }
        }
    }
}
