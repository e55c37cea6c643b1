using NetTopologySuite.Geometries;

namespace JalmeDor.Core.GIS.PolygridsCatena.Models
{
    public class CentroidData
    {
        /// <summary>
        /// Numbered from 1 in feature order by GenerateSharedCentroidsData.
        /// </summary>
        public int Fid { get; set; }
        public int LandformCode { get; set; }  // Original LMCode (e.g., 13, 41)
        public string BRANELORCode { get; set; }    // Corresponding BRANELORCode (e.g., "BRANELOR006", "BRANELOR023")
        public double Easting { get; set; }     // X-coordinate in UTM
        public double Northing { get; set; }    // Y-coordinate in UTM

        // Landform name for easier filtering
        public string Landform { get; set; }

        // Geometry for precise centroid positioning
        public Geometry Geometry { get; set; }
    }

}
