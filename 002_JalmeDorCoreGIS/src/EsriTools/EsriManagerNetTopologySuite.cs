/*
 * Moves geometry between WKT text, NetTopologySuite features and ESRI shapefiles. CreateShapeFile
 * parses WKT into one feature carrying a single attribute set to 1 and hands it to
 * SaveFeaturesToShapefile, which strips attributes of unsupported types before writing. The two
 * readers return the geometry of a shapefile's first record or of a whole WKT file.
 */
using CropRecordsPCL.GIS;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using NetTopologySuite.IO.Esri;

namespace JalmeDor.Core.GIS.EsriTools
{
    public class EsriManagerNetTopologySuite
    {
        public static void CreateShapeFile(string wkt, string destinationPath, string featureAttributeName)
        {
            var reader = new WKTReader();
            Geometry geometry = reader.Read(wkt);
            // Shapefile attribute field names are limited to 10 characters, so a longer name is
            // cut; for example, "ElevationBand" becomes "ElevationB".
            string attributeName = featureAttributeName.Length > 10 ? featureAttributeName.Substring(0, 10) : featureAttributeName;
            AttributesTable attributes = new AttributesTable { { attributeName, 1 } };
            Feature feature = new Feature(geometry, attributes);
            SaveFeaturesToShapefile(new List<IFeature> { feature }, destinationPath);
        }
        public static void SaveFeaturesToShapefile(List<IFeature> features, string shapefilePath)
        {
            // Clean attributes before saving
            CleanFeatures(features);

            // Write features to shapefile
            Shapefile.WriteAllFeatures(features, shapefilePath);
        }

        /// <summary>
        /// Replaces each feature's attribute table with one that keeps only string, int, double,
        /// DateTime or bool values. Any other value, including null, is dropped. The features
        /// passed in are changed in place.
        /// </summary>
        private static void CleanFeatures(List<IFeature> features)
        {
            foreach (IFeature feature in features)
            {
                AttributesTable newAttributes = new AttributesTable();

                foreach (string name in feature.Attributes.GetNames())
                {
                    object value = feature.Attributes[name];

                    // Handle only simple types
                    if (value is string || value is int || value is double || value is DateTime || value is bool)
                    {
                        newAttributes.Add(name, value);
                    }
                }

                feature.Attributes = newAttributes;
            }
        }

        public static Geometry ReadShapeFileGeometry(string filePath)
        {
            using (var reader = Shapefile.OpenRead(filePath))
            {
                // Stays null when the file has no records. Only the first record is read; any
                // later records are ignored.
                Geometry geometry = null;
                if (reader.Read())
                {
                    geometry = reader.Geometry;
                }
                return geometry;
            }
        }

        public static Geometry ReadWktFileGeometry(string filePath)
        {
            var wktReader = new WKTReader();

            using (var reader = System.IO.File.OpenText(filePath))
            {
                // The whole file is parsed as one WKT string after surrounding whitespace is
                // trimmed.
                string wkt = reader.ReadToEnd().Trim();
                return wktReader.Read(wkt);
            }
        }
    }
}
