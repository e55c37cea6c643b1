/*
 * One prediction per centroid, made by ComputeCentroidValues: catena mean for the landform plus
 * the deviation sampled at the centroid's UTM point.
 */
using NetTopologySuite.Geometries;

#nullable disable
namespace JalmeDor.Core.GIS.PolygridsCatena.Models
{
    public class CentroidPrediction
    {
        public string Landform { get; set; }
        public double X { get; set; }  // Easting
        public double Y { get; set; }  // Northing
        public double DeviationValue { get; set; }
        public double MeanValue { get; set; }
        /// <summary>
        /// A failed landform lookup stores -1 here with both parts 0, so the sum does not hold.
        /// </summary>
        public double FinalValue { get; set; }  // MeanValue + DeviationValue

        // Original geometry for visualization
        public Geometry Geometry { get; set; }
    }
}
