using NetTopologySuite.Features;
using NetTopologySuite.IO;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.Geometries;
using System.Collections.Generic;
using System.IO;

namespace CropRecordsPCL.GIS
{
    public static class ShapeFileManagerNetTopology
    {
        /// <summary>
        /// Reads a shapefile from disk and returns its list of features.
        /// </summary>
        /// <param name="swatMapShapePath">Path to the shapefile.</param>
        /// <returns>List of features including geometry and attributes.</returns>
        public static List<IFeature> GetShapeFileFeatures(string swatMapShapePath)
        {
            //We are now changing this so it only takes in a fully qualified path then trims off the extension :~)
            swatMapShapePath = Path.Combine(Path.GetDirectoryName(swatMapShapePath), Path.GetFileNameWithoutExtension(swatMapShapePath));
            var features = new List<IFeature>();
            using (var reader = Shapefile.OpenRead(swatMapShapePath))
            {
                while (reader.Read())
                {
                    var geometry = reader.Geometry;
                    var attributes = new AttributesTable();

                    foreach (var field in reader.Fields)
                    {
                        var name = field.Name;
                        var value = field.Value;
                        attributes.Add(name, value);
                    }
                    var feature = new Feature(geometry, attributes);
                    features.Add(feature);
                }
            }
            return features;
        }

        /// <summary>
        /// Builds a list of zone polygons by extracting WKT geometries and ZoneIDs from features.
        /// </summary>
        /// <param name="features">List of input features containing geometry and ZoneID attribute.</param>
        /// <returns>List of tuples containing WKT string and zone ID.</returns>
        public static List<(string wktPolygon, int zoneValue)> CreateZonePolygons(List<IFeature> features, int maxZoneCount)
        {
            var zonePolygons = new List<(string, int)>();


            foreach (var feature in features)
            {
                string wkt = string.Empty;
                switch (feature.Geometry.GeometryType.ToLowerInvariant())
                {
                    case "polygon":
                        // Wraps the polygon text in an extra pair of brackets so it reads as a
                        // one-member MULTIPOLYGON.
                        wkt = feature.Geometry.ToString().Replace("POLYGON", "MULTIPOLYGON(");
                        // We are converting a polygon to a multipolygon since all of the geometry classes use multi.
                        wkt += ")";
                        break;
                    case "multipolygon":
                        wkt = feature.Geometry.ToString();
                        break;
                    default:
                        break;
                }
                
                if (string.IsNullOrWhiteSpace(wkt))
                    continue;

                int zoneIndex;
                // Throws if the feature has no ZoneID attribute or its value is null.
                var wasParsed=int.TryParse(feature.Attributes["ZoneID"].ToString(), out zoneIndex);
                // A failed parse leaves zoneIndex at 0, so it is caught here as well.
                if(zoneIndex<=0)
                {
                    continue;
                }
                // Zone IDs wrap around maxZoneCount; with a count of 5, ID 7 maps to 2 and ID 5
                // maps to 0. A maxZoneCount of 0 throws.
                var zoneValueBeingUsed=zoneIndex % maxZoneCount;

                if (wasParsed)
                {
                    zonePolygons.Add((wkt, zoneValueBeingUsed));
                }
            }
            return zonePolygons;
        }
    }
}
