/*
 * Writes a list of planar points to a shapefile, one point feature per entry, each tagged with its
 * 1-based position as a string AUTO_ID attribute.
 */
using System.Collections.Generic;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;

namespace CropRecordsPCL.GIS
{
    public static class SamplePointsShapeCreator
    {
        public static void CreateAndSaveShapefile(List<SRVectorD2> bags, string filePath)
        {
            FeatureCollection featureCollection = PrepareFeatureCollection(bags);

            // Write the shapefile to disk
            Shapefile.WriteAllFeatures(featureCollection, filePath);
        }

        private static FeatureCollection PrepareFeatureCollection(List<SRVectorD2> points)
        {

            FeatureCollection featureCollection = new FeatureCollection();
            for (int i = 0; i < points.Count; i++)
            {
                // IDs follow list order: the first point gets "1" and the last gets the list
                // count.
                var feature = CreateFeatureFromPoint(points[i], i + 1);
                featureCollection.Add(feature);
            }
            return featureCollection;
        }

        private static IFeature CreateFeatureFromPoint(SRVectorD2 point, int pointID)
        {
            // X and Y go directly into the coordinate with no reprojection.
            Point shapePoint = new Point(new Coordinate(point.X, point.Y));
            AttributesTable attributes = new AttributesTable();
            attributes.Add("AUTO_ID", pointID.ToString());
            return new Feature(shapePoint, attributes);
        }
    }

}
