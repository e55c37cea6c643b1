/*
 * Converts a GISFeatureCollection to NTS features. Each GISFeature becomes one Polygon whose first
 * GISPolygon is the shell and whose later ones are holes, with the feature's attribute table
 * attached. GetNTSFeatureList returns the same features as a List<IFeature>. Only X and Y are
 * carried over; Z is dropped.
 */
using CropRecordsPCL;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using JalmeDor.Core.GIS.Features;

namespace JalmeDor.Core.GIS.NTS
{
    public static class GISFeatureTranslators
    {
        public static List<IFeature> GetNTSFeatureList(GISFeatureCollection featureCollection)
        {
            var nTSFeatures = GetNTSFeatures(featureCollection);
            var result = new List<IFeature>();
            foreach (var feature in nTSFeatures)
                result.Add(feature);

            return result;
        }

        public static FeatureCollection GetNTSFeatures(this GISFeatureCollection features)
        {
            var featureCollection = new FeatureCollection();
            foreach (var feature in features.FeatureList)
            {
                LinearRing? shell = null;
                var holes = new List<LinearRing>();

                for (int i = 0; i < feature.Polygons.Count; i++)
                {
                    var polygon = feature.Polygons[i];
                    var ring = CreateLinearRing(polygon.Points);
                    if (i == 0)
                    {
                        shell = ring;
                    }
                    else
                    {
                        holes.Add(ring);
                    }
                }

                var geometry = new Polygon(shell, holes.ToArray());

                // A feature without an attribute table throws ArgumentException, which stops the
                // whole conversion.
                if (feature.Attribute == null)
                    throw new ArgumentException("This shouldn't happen");

                var nTSFeature = new NetTopologySuite.Features.Feature(geometry, feature.Attribute);
                featureCollection.Add(nTSFeature);
            }

            return featureCollection;
        }

        private static LinearRing CreateLinearRing(List<SRVectorD3> points)
        {
            var coordinates = new List<Coordinate>();
            foreach (var point in points)
                coordinates.Add(new Coordinate(point.X, point.Y));

            // No closing point is added here, so the points must already end with a repeat of the
            // first, since NTS LinearRing requires a closed ring.
            return new LinearRing(coordinates.ToArray());
        }
    }
}
