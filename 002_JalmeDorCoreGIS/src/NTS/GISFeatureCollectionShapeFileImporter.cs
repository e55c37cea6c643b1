/*
 * Reads a shapefile into a GISFeatureCollection and splits each multipolygon into separate
 * features that keep the record's attributes. Before converting, it indexes every vertex of all
 * valid polygons both as x → set of y and as y → set of x. Each ring is then cut into segments,
 * and any vertical or horizontal segment that passes through an indexed vertex is split there.
 * This gives neighbouring polygons shared vertices along common edges. The rebuilt rings become
 * GISPolygons, exterior first and holes after.
 */
using CropRecordsPCL;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Readers;
using JalmeDor.Core.GIS.Features;
using System.Collections.Generic;

namespace JalmeDor.Core.GIS.NTS
{
    public static class GISFeatureCollectionShapeFileImporter
    {
        public static GISFeatureCollection Import(string shapefilePath)
        {
            var featureCollection = new GISFeatureCollection();
            using(ShapefileReader reader = Shapefile.OpenRead(shapefilePath))
            {
                var geometryList = new List<Geometry>();
                var attributesList = new List<AttributesTable>();

                var attributeNames = new List<string>();
                // Attribute names are taken once from the field list, before any record is read.
                foreach (var field in reader.Fields)
                {
                    attributeNames.Add(field.Name);
                }

                while(reader.Read())
                {
                    // Each record gets its own table. All parts of one multipolygon share that
                    // same table instance.
                    var attributes = new AttributesTable();
                    foreach (var field in reader.Fields)
                        attributes.Add(field.Name, field.Value);

                    var geometry = reader.Geometry;
                    // geometry can be a single Polygon or MultiPolygon (collection of Polygons)
                    if(geometry is Polygon)
                    {
                        geometryList.Add(geometry);
                        attributesList.Add(attributes);
                    }
                    else if(geometry is MultiPolygon multiPolygon)
                    {
                        foreach (var polygon in multiPolygon.Geometries)
                        {
                            geometryList.Add(polygon);
                            attributesList.Add(attributes);
                        }
                    }
                    else
                    {
                        // Any geometry other than Polygon or MultiPolygon aborts the whole import.
                        throw new NotImplementedException($"Unsupported geometry type: {geometry.GeometryType} in shapefile {shapefilePath}.");
                    }
                }

                // Every geometry is collected before any splitting, so the vertex index covers all
                // polygons, including ones read later.
                var tJunctionPoints = GetPointsInUse(geometryList);
                var xPoints = tJunctionPoints.xPoints;
                var yPoints = tJunctionPoints.yPoints;

                var featureList = new List<GISFeature>();
                for(int i = 0; i < geometryList.Count; i++)
                {
                    // If the geometry cannot be made into a valid Polygon, this returns an empty
                    // list, and the feature is still added with its attributes but no polygons.
                    var fixedPolygons = RemoveFeatureTJunctions(geometryList[i], xPoints, yPoints);
                    var feature = new GISFeature();
                    foreach (var polygon in fixedPolygons)
                    {
                        var gisPolygon = new GISPolygon();
                        // Each result is a LinearRing from CreateLinearRingGeometry. The first is
                        // the exterior ring and the rest are holes, matching the shell/holes order
                        // GISFeatureTranslators expects.
                        gisPolygon.Points.AddRange(ConvertLinearRingToVector3List(polygon as LinearRing)!);
                        feature.Polygons.Add(gisPolygon);
                    }
                    // The index lines up with geometryList because both lists were appended
                    // together, one entry per polygon.
                    feature.Attribute = attributesList[i];

                    featureList.Add(feature);
                }

                featureCollection.FeatureList = featureList;
                featureCollection.AttributeNames = attributeNames;
            }

            return featureCollection;
        }

        private static List<SRVectorD3>? ConvertLinearRingToVector3List(Geometry? ring)
        {
            var result = new List<SRVectorD3>();
            // Copies every coordinate including Z, so the closing point that repeats the first is
            // kept too.
            foreach (var coordinate in ring!.Coordinates)
                result.Add(new SRVectorD3(coordinate.X, coordinate.Y, coordinate.Z));

            return result;
        }

        private static List<LineString> ConvertPolygonToComponentLineStrings(Polygon polygon)
        {
            var result = new List<LineString>();
            // The exterior comes first and then the interior rings, which fixes the order of the
            // rings rebuilt later.
            result.Add(polygon.ExteriorRing);
            foreach (var interiorRing in polygon.InteriorRings)
                result.Add(interiorRing);
            return result;
        }

        private static List<GISPolygon> ConvertPolygonToGISPolygons(Polygon polygon)
        {
            var result = new List<GISPolygon>();
            var gisPolygon = new GISPolygon();
            gisPolygon.Points.AddRange(ConvertLinearRingToVector3List(polygon.ExteriorRing)!);
            result.Add(gisPolygon);
            foreach (var interiorRing in polygon.InteriorRings)
            {
                var gisInteriorPolygon = new GISPolygon();
                gisInteriorPolygon.Points.AddRange(ConvertLinearRingToVector3List(interiorRing)!);
                result.Add(gisInteriorPolygon);
            }
            return result;
        }

        /// <summary>
        /// Example: vertices (0,0), (0,5) and (0,10) give xPoints[0] = {0,5,10} and yPoints[5] =
        /// {0}. Keys use exact double equality, so 4.9999999 does not match 5. A geometry that is
        /// not a valid Polygon after repair adds no vertices.
        /// </summary>
        private static (Dictionary<double, HashSet<double>> xPoints, Dictionary<double, HashSet<double>> yPoints) GetPointsInUse(List<Geometry> geometryList)
        {
            var xPoints = new Dictionary<double, HashSet<double>>();
            var yPoints = new Dictionary<double, HashSet<double>>();
            foreach(var geometry in geometryList)
            {
                var validGeometry = GeometryManagerNetTopologySuite.GetValidGeometry(geometry);
                if (validGeometry is not Polygon polygon)
                    continue;

                if (validGeometry != null && validGeometry.IsValid)
                {
                    var gisPolygons = new List<GISPolygon>();
                    gisPolygons.AddRange(ConvertPolygonToGISPolygons(polygon));
                    foreach (var feature in gisPolygons)
                    {
                        // Skips null entries.
                        if (feature == null) continue;
                        foreach (var point in feature.Points)
                        {
                            if(!xPoints.ContainsKey(point.X))
                                xPoints.Add(point.X, new HashSet<double>());
                            xPoints[point.X].Add(point.Y);

                            if (!yPoints.ContainsKey(point.Y))
                                yPoints.Add(point.Y, new HashSet<double>());
                            yPoints[point.Y].Add(point.X);
                        }
                    }
                }
            }
            return (xPoints, yPoints);
        }

        /// <summary>
        /// For a closed ring of N coordinates, where the last repeats the first, this yields N-1
        /// segments. Example: coordinates A,B,C,A give coord1 = C and then the segments (C,A),
        /// (A,B), (B,C).
        /// </summary>
        private static List<(SRVectorD3, SRVectorD3)> GetPolygonLines(LineString lineString)
        {
            var lines = new List<(SRVectorD3, SRVectorD3)>();
            // The later line always starts at the end of the last line
            var coord1 = lineString.Coordinates[lineString.Coordinates.Length - 2];
            for (int i = 0; i < lineString.Coordinates.Length - 1; i++)
            {
                var coord2 = lineString.Coordinates[i];
                var point1 = new SRVectorD3(coord1.X, coord1.Y, coord1.Z);
                var point2 = new SRVectorD3(coord2.X, coord2.Y, coord2.Z);
                lines.Add((point1, point2));
                coord1 = coord2;

            }
            return lines;
        }

        private static List<Geometry> RemoveFeatureTJunctions(
            Geometry feature,
            Dictionary<double, HashSet<double>> xPoints,
            Dictionary<double, HashSet<double>> yPoints)
        {
            var result = new List<Geometry>();
            var geometry = GeometryManagerNetTopologySuite.GetValidGeometry(feature);
            if (geometry is Polygon polygon && polygon.IsValid)
            {
                var lineStrings = ConvertPolygonToComponentLineStrings(polygon);
                foreach (var lineString in lineStrings)
                {
                    var lines = GetPolygonLines(lineString);
                    SplitTJunctionedPolygonLines(lines, xPoints, yPoints);
                    // Segments are split in place before being turned back into a ring.
                    result.Add(CreateLinearRingGeometry(lines));
                }
            }
            return result;
        }

        /// <summary>
        /// Takes the start of each segment and then repeats the first start to close the ring. For
        /// (C,A), (A,B), (B,C) this gives C,A,B,C, the same ring with a rotated start.
        /// </summary>
        private static Geometry CreateLinearRingGeometry(List<(SRVectorD3, SRVectorD3)> segments)
        {
            var coordinates = new List<CoordinateZ>();
            foreach (var segment in segments)
                coordinates.Add(new CoordinateZ(segment.Item1.X, segment.Item1.Y, segment.Item1.Z));

            // Close the ring by adding the first coordinate again at the end
            coordinates.Add(new CoordinateZ(segments[0].Item1.X, segments[0].Item1.Y, segments[0].Item1.Z));
            var geometryFactory = new GeometryFactory();
            return geometryFactory.CreateLinearRing(coordinates.ToArray());
        }

        /// <summary>
        /// Splits segments at indexed vertices that lie strictly between their endpoints. Vertical
        /// segments are checked against xPoints and horizontal ones against yPoints; diagonal
        /// segments are never split. After each split the scan restarts from the first segment. The
        /// loop ends after a full pass with no split. Example: (0,0)-(0,10) with 5 in xPoints[0]
        /// becomes (0,0)-(0,5) and (0,5)-(0,10), and neither new segment contains 5 strictly
        /// inside.
        /// </summary>
        private static void SplitTJunctionedPolygonLines(
            List<(SRVectorD3, SRVectorD3)> lines,
            Dictionary<double, HashSet<double>> xPoints,
            Dictionary<double, HashSet<double>> yPoints)
        {
            var changed = true;
            while (changed)
            {
                changed = false;
                for (int i = 0; i < lines.Count; i++)
                {
                    var (point1, point2) = lines[i];
                    // Check X points
                    foreach (var y in xPoints[point1.X])
                    {
                        if (point1.X == point2.X && ((y > point1.Y && y < point2.Y) || (y < point1.Y && y > point2.Y)))
                        {
                            // Inserted points get Z = 0, whatever the Z of the endpoints.
                            var middlePoint = new SRVectorD3(point1.X, y, 0);
                            lines.RemoveAt(i);
                            lines.Insert(i, (point1, middlePoint));
                            lines.Insert(i + 1, (middlePoint, point2));
                            changed = true;
                            break;
                        }
                    }
                    if (changed) break;

                    // Check Y points
                    foreach (var x in yPoints[point1.Y])
                    {
                        if (point1.Y == point2.Y && ((x > point1.X && x < point2.X) || (x < point1.X && x > point2.X)))
                        {
                            var middlePoint = new SRVectorD3(x, point1.Y, 0);
                            lines.RemoveAt(i);
                            lines.Insert(i, (point1, middlePoint));
                            lines.Insert(i + 1, (middlePoint, point2));
                            changed = true;
                            break;
                        }
                    }
                    if (changed) break;
                }
            }
        }
    }
}
