using System.IO;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using NetTopologySuite.IO.Esri;

namespace CropRecordsPCL.GIS
{
    /// <summary>
    /// Utility to count the number of polygon geometries in a shapefile.
    /// </summary>
    public static class ShapefilePolygonCountChecker
    {
        /// <summary>
        /// Checks if each .shp file in the folder has less than or equal to the specified number of polygons.
        /// </summary>
        /// <param name="folderPath">Path to the folder containing shapefiles.</param>
        /// <param name="maxPolygons">Maximum number of polygons allowed.</param>
        /// <returns>True if all shapefiles have less than or equal to the maxPolygons, false otherwise.</returns>

        public static bool AreAllShapefilesWithinPolygonLimit(string folderPath, int maxPolygons)
        {
            var shapefilePaths = Directory.GetFiles(folderPath, "*.shp", SearchOption.TopDirectoryOnly);
            foreach (var path in shapefilePaths)
            {
                if (CountPolygonsInShapefile(path) > maxPolygons)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Counts single polygons: a multipolygon counts as its members, and geometry collections
        /// are searched one level down.
        /// </summary>
        private static int CountPolygonsInShapefile(string shapefilePath)
        {
            using var reader = Shapefile.OpenRead(shapefilePath);
            var polygonCount = 0;

            foreach (Feature feature in reader)
            {
                var geom = feature.Geometry;
                switch (geom)
                {
                    case Polygon:
                        polygonCount++;
                        break;
                    case MultiPolygon multiPolygon:
                        polygonCount += multiPolygon.NumGeometries;
                        break;
                    // Polygon and MultiPolygon are matched above, so only other collections reach
                    // this case; nested collections inside are not counted.
                    case GeometryCollection geomCollection:
                        for (var i = 0; i < geomCollection.NumGeometries; i++)
                        {
                            var subGeom = geomCollection.GetGeometryN(i);
                            if (subGeom is Polygon)
                                polygonCount++;
                            else if (subGeom is MultiPolygon subMulti)
                                polygonCount += subMulti.NumGeometries;
                        }
                        break;
                }
            }

            return polygonCount;
        }
    }
}
