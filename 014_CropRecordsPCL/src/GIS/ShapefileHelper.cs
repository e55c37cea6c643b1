/*
 * Reads, merges and writes shapefiles through NetTopologySuite. MergeShapeFiles reads every input
 * twice: first to gather the union of attribute names, then to make one feature per single
 * polygon, padding absent attributes with 0 so every feature has the same fields. If there are
 * more features than maxPolygons, AbsorbExcessivePolygons passes them to
 * PolygonAbsorbers.AbsorbPolygons and gives each result the attributes of the input feature it
 * overlaps most. The final collection is exported in append mode through
 * MachineControllerExportHelper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetTopologySuite.Features;
using NetTopologySuite.IO;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.Geometries;

namespace CropRecordsPCL.GIS
{
    /// <summary>
    /// Helper class for shapefile operations using NetTopologySuite.
    /// </summary>
    public static class ShapefileHelper
    {
        /// <summary>
        /// Writes a collection of features to a shapefile.
        /// </summary>
        /// <param name="featureCollection">The feature collection to write.</param>
        /// <param name="outputPath">The path to the output shapefile.</param>
        public static void WriteShapefile(FeatureCollection featureCollection, string outputPath)
        {
            Shapefile.WriteAllFeatures(featureCollection, outputPath);
        }

        /// <summary>
        /// Only the argument lists are validated up front; the contents of outputShapefilePath are
        /// passed on unchecked.
        /// </summary>
        public static void MergeShapeFiles(List<string> shapeFilePaths, List<CropRecordsPCL.Helper.VariableRate.MachineControllerExportPath> outputShapefilePath,int? maxPolygons=null)
        {
            if (shapeFilePaths == null)
                throw new ArgumentNullException(nameof(shapeFilePaths));
            if (outputShapefilePath == null)
                throw new ArgumentNullException(nameof(outputShapefilePath));
            if (!shapeFilePaths.Any())
                throw new ArgumentException("List of shape files cannot be empty");

            var merged = new FeatureCollection();
            var allAttributeNames = new HashSet<string>();

            foreach (var path in shapeFilePaths)
            {
                // Existence is checked only in this first pass, so a missing path throws before
                // any feature has been built.
                if (!File.Exists(path))
                    throw new FileNotFoundException(path);

                // The using declaration disposes each reader at the end of its loop iteration.
                using var reader = Shapefile.OpenRead(path);
                var names = reader.Fields.Select(f => f.Name).ToArray();
                for (int i = 0; i < names.Length; i++)
                    allAttributeNames.Add(names[i]);
            }
            foreach (var path in shapeFilePaths)
            {
                using var reader = Shapefile.OpenRead(path);

                while (reader.Read())
                {
                    var geom = reader.Geometry;

                    var attrs = new AttributesTable();
                    var fields = reader.Fields;
                    for (int i = 0; i < fields.Count; i++)
                    {
                        string name = fields[i].Name;
                        object value = fields.ElementAt(i).Value;
                        attrs.Add(name, value);
                    }

                    // Missing fields are filled with 0 whatever their type elsewhere, so text
                    // fields from other files also get 0 here.
                    foreach (var missing in allAttributeNames)
                        if (!attrs.Exists(missing))
                            attrs.Add(missing, 0);

                    // Records that are neither Polygon nor MultiPolygon yield nothing and are
                    // dropped; all parts of one multipolygon share the same attrs instance.
                    foreach (var singlePolygon in EnumerateSinglePolygons(geom!))
                    {
                        merged.Add(new Feature(singlePolygon, attrs));
                    }
                }
            }

            // Absorption runs only when the count is strictly above the limit; a null limit means
            // no limit.
            if (maxPolygons.HasValue && merged.Count > maxPolygons.Value)
            {
                merged = AbsorbExcessivePolygons(merged, maxPolygons.Value);
            }

            CropRecordsPCL.Helper.VariableRate.MachineControllerExportHelper.ExportShapefile(outputShapefilePath, merged,append:true);
        }
        /// <summary>
        /// Non-polygonal features are skipped, and zone value and file name come from the fallback
        /// attribute lookups below.
        /// </summary>
        internal static FeatureCollection AbsorbExcessivePolygons(FeatureCollection featureCollection, int maxPolygons)
        {
            var contourPolygons = new List<ContourPolygon>();

            foreach (var feature in featureCollection)
            {
                var geom = feature.Geometry;
                if (!(geom is Polygon || geom is MultiPolygon))
                    continue;

                double zoneValue = GetZoneValueFromFeature(feature);
                string fileName = GetFileNameFromFeature(feature);

                contourPolygons.Add(new ContourPolygon
                {
                    ZoneValue = zoneValue,
                    Geometry = feature.Geometry,
                    FileName = fileName
                });
            }

            var simplified = PolygonAbsorbers.AbsorbPolygons(contourPolygons, maxPolygons);

            var output = new FeatureCollection();
            foreach (var poly in simplified)
            {
                // Attributes come from the input feature with the largest overlap area; if no
                // input intersects, the output features get an empty attribute table.
                var parentFeature = FindOriginalFeature(featureCollection, poly);

                // An absorbed result may be a multipolygon, so it is split again and each part
                // gets its own copy of the parent's attributes.
                foreach (var geom in EnumerateSinglePolygons(poly.Geometry))
                {
                    var attrs = new AttributesTable();
                    if (parentFeature != null)
                    {
                        foreach (var key in parentFeature.Attributes.GetNames())
                            attrs.Add(key, parentFeature.Attributes[key]);
                    }

                    output.Add(new Feature(geom, attrs));
                }
            }

            
            featureCollection = output;
            return featureCollection;
        }
        /// <summary>
        /// Decomposes a polygon or multipolygon into its single constituent polygons.
        /// </summary>
        /// <param name="geometry">The input geometry.</param>
        /// <returns>An enumerable of single polygons.</returns>
        private static IEnumerable<Geometry> EnumerateSinglePolygons(Geometry geometry)
        {
            // Any geometry other than Polygon or MultiPolygon yields an empty sequence.
            switch (geometry)
            {
                case Polygon polygon:
                    yield return polygon;
                    break;
                case MultiPolygon multiPolygon:
                    for (int i = 0; i < multiPolygon.NumGeometries; i++)
                        yield return multiPolygon.GetGeometryN(i);
                    break;
            }
        }
        /// <summary>
        /// Computes a full intersection for every intersecting feature; OrderByDescending is
        /// stable, so on equal overlap the earliest feature wins.
        /// </summary>
        private static IFeature? FindOriginalFeature(FeatureCollection featureCollection, ContourPolygon contour)
        {
            return featureCollection
                .Where(f => f.Geometry != null && f.Geometry.Intersects(contour.Geometry))
                .Select(f => new
                {
                    Feature = f,
                    OverlapArea = f.Geometry.Intersection(contour.Geometry).Area
                })
                .OrderByDescending(x => x.OverlapArea)
                .FirstOrDefault()?.Feature;
        }

        /// <summary>
        /// Returns the geometries in file order, whatever their type, with no filtering.
        /// </summary>
        public static List<Geometry> GetGeometriesFromShapefile(string shapefilePath)
        {
            if (string.IsNullOrWhiteSpace(shapefilePath))
                throw new ArgumentException("Shapefile path cannot be empty or null", nameof(shapefilePath));

            if (!File.Exists(shapefilePath))
                throw new FileNotFoundException("File not found: " + shapefilePath);

            var geometries = new List<Geometry>();

            using (var reader = Shapefile.OpenRead(shapefilePath))
            {
                while(reader.Read())
                {
                    var geom = reader.Geometry;
                    geometries.Add(geom);
                }
            }


            return geometries;
        }

        /// <summary>
        /// Tries ZoneValue, then Zone, then Value; a present field that fails to parse falls
        /// through to the next, e.g. Zone "abc" with Value "3" gives 3. With no usable field the
        /// result is 1.0.
        /// </summary>
        private static double GetZoneValueFromFeature(IFeature feature)
        {
            string[] possibleFields = { "ZoneValue", "Zone", "Value" };
            foreach (var field in possibleFields)
            {
                if (feature.Attributes.Exists(field))
                {
                    if (double.TryParse(feature.Attributes[field]?.ToString(), out var val))
                        return val;
                }
            }
            return 1.0;
        }
        /// <summary>
        /// The first existing field wins even when its value is null, which gives "unknown" without
        /// trying the later names.
        /// </summary>
        private static string GetFileNameFromFeature(IFeature feature)
        {
            string[] possibleFields = { "FileName", "File", "Source" };
            foreach (var field in possibleFields)
            {
                if (feature.Attributes.Exists(field))
                    return feature.Attributes[field]?.ToString() ?? "unknown";
            }
            return "unknown";
        }
    }
}
