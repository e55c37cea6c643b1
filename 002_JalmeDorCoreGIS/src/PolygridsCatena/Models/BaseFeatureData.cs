using NetTopologySuite.Geometries;
using NetTopologySuite.Features;

namespace JalmeDor.Core.GIS.PolygridsCatena.Models
{
    /// <summary>
    /// Holds the per-feature data computed once by PrecomputeBaseFeatures.
    /// </summary>
    public class BaseFeatureData
    {
        public Geometry ClippedGeometry { get; set; }
        public AttributesTable OriginalAttributes { get; set; }
        public string ZoneId { get; set; }
        /// <summary>
        /// This is the position in the unfiltered input list, not in the filtered list.
        /// </summary>
        public int OriginalIndex { get; set; }
        public CentroidData Centroid { get; set; } // just stored the precomputed centroid alongside the geometry and values:
    }
}
