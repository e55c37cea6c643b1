/*
 * Holds one candidate point: its integer grid position, its group IDs, and the edge-distance and
 * size values the selector filters and sorts by.
 */
namespace JalmeDor.Core.GIS.SamplePointsCreators.Polygrids
{
    /// <summary>
    /// Equals is not overridden, so HashSet and Except treat only the same instance as a duplicate.
    /// </summary>
    public class SampleLocation
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int LandformID { get; set; }
        public int ZoneGroupID { get; set; }
        public int ZoneID { get; set; }
        public int WatershedID { get; set; }
        public int DistanceFromEdge { get; set; }
        public int Size { get; set; }
        public string SoilPolygonID { get; set; } = string.Empty;

        public override string ToString()
        {
            return $"({X}, {Y}) RGB({LandformID}, {ZoneID}, {WatershedID}, {SoilPolygonID})";
        }
    }
}
