/*
 * Turns zone grids into polygon shapefiles whose features carry per-product application rates, in
 * two styles: contour polygons traced along cell edges, and a regular box grid laid over the
 * field. GeneratePolygonsByValue unions unit cells of equal value in grid index space, then moves
 * the result through a scale transform and a UTM-to-WGS84 transform.
 * AddFeaturesToCollectionForZoneFromProduct turns zone numbers 1 to 10 into attribute rates.
 * Prescription mods are then applied in order, features with equal rounded rates are merged, and
 * the polygon count is cut to the limit before export. The box path fits a cell size by bisection
 * and gives each box its majority zone.
 */
using System.Globalization;
using CropRecordsPCL.GIS.NTS;
using CropRecordsPCL.GIS.NTS.GeometryTransforms;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper.VariableRate;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.VariableRate.Prescriptions;
using CropRecordsPCL.Models.VariableRate.Prescriptions.Dtos;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Union;

namespace CropRecordsPCL.GIS
{
    /// <summary>
    /// Every member is static, so the class holds no state between calls and each conversion builds
    /// its own geometry from the arguments.
    /// </summary>
    public class GridToShapefilePolygonConverter : GridToShapefileConverter
    {
        /// <summary>
        /// Single-grid contour export: build polygons per zone value, attach rates, apply mods,
        /// merge equal-rate neighbours, reduce to maxPolygons, then export a zipped shapefile
        /// bundle.
        /// </summary>
        public static void ConvertGridsToContourPolygonShapefile(Grid zoneGrid, List<MachineControllerExportPath> outputShapefilePaths, int utmZone, bool isNorthernHemisphere, int maxPolygons, VRMRProduct[] products, List<PrescriptionMod_Dto>? mods = null)
        {
            // Generate polygons by value for the zone grid
            var zonePolygons = GeneratePolygonsByValue(
                zoneGrid.Points,
                utmZone,
                isNorthernHemisphere,
                zoneGrid.XResolution,
                zoneGrid.YResolution,
                zoneGrid.Xlo,
                zoneGrid.Yhi);

            // Zone values outside the range 1 to 10 are dropped here, so cells with no zone or an
            // invalid zone never reach the shapefile.
            FeatureCollection featureCollection = AddFeaturesToCollectionForZoneFromProduct(products, zonePolygons); //give the polygons zone values
            // When mods is null this step is skipped, and the features keep the plain zone rates.
            if (mods != null)
            {
                // Mods are applied in list order and each one receives the previous result, so
                // reordering the list can change the output rates.
                foreach (var mod in mods)
                {
                    featureCollection = VariableRatePrescriptionGeneratorHelpers.ApplyModToShapefile(featureCollection, mod);
                }
            }

            // Only products with a non-blank name were written as attributes, so only those can
            // form merge keys; with none named, no merge is done.
            var namedProducts = products.Where(p => !string.IsNullOrWhiteSpace(p.ProductName)).ToList();
            if (namedProducts.Count > 0)
            {
                featureCollection = MergeAdjacentFeaturesByProductValues(featureCollection, namedProducts);
            }
            // The limit is enforced after merging, because merging equal-rate neighbours can
            // already bring the count under maxPolygons without absorbing anything.
            if (featureCollection.Count > maxPolygons)
            {
                featureCollection = ShapefileHelper.AbsorbExcessivePolygons(featureCollection, maxPolygons);
            }
            MachineControllerExportHelper.ExportShapefile(outputShapefilePaths, featureCollection, zipShapefileBundle: true);
        }

        /// <summary>
        /// Multi-grid contour export: polygons from all grids go through one shared absorb step,
        /// then each file is attributed with its own prescription and written to a temporary
        /// shapefile. The temporary files are finally merged into the output with maxPolygons
        /// passed again.
        /// </summary>
        public static void ConvertGridsToContourPolygonShapefileFromGridPoints(List<(Grid grid, PrescriptionsData_Dto prescriptions)> gridPrescriptions, List<MachineControllerExportPath> outputShapefilePaths, int utmZone, bool isNorthernHemisphere, int maxPolygons)
        {
            // Grids are taken in the order of gridPrescriptions; each grid's prescription is
            // looked up again later by FileName.
            var grids = gridPrescriptions.Select(x => x.grid).ToList();
            // 1. For each grid, generate polygons and absorb excessive polygons
            List<ContourPolygon> allContourPolygons = new();
            // Holds, for each file name, the zone-to-geometry map rebuilt after absorption; it
            // feeds the per-file export loop below.
            List<(string FileName, Dictionary<double, List<Geometry>> zonePolygons)> unabsorbedContourPolygons = new();
            foreach (var grid in grids)
            {
                var fileName = grid.FileName;
                var zonePolygons = GeneratePolygonsByValue(
                    grid.Points,
                    utmZone,
                    isNorthernHemisphere,
                    grid.XResolution,
                    grid.YResolution,
                    grid.Xlo,
                    grid.Yhi);
                foreach (var kvp in zonePolygons)
                {
                    var zoneValue = kvp.Key;
                    foreach (var geom in kvp.Value)
                    {
                        // Only Polygon results are kept, so any other geometry type produced by
                        // the union is left out of absorption and export.
                        if (geom is Polygon polygon)
                        {
                            var contourPolygon = new ContourPolygon
                            {
                                ZoneValue = zoneValue,
                                Geometry = polygon,
                                FileName = fileName
                            };
                            allContourPolygons.Add(contourPolygon);
                        }
                    }
                }
            }

            // Absorption runs once across all grids together, so the maxPolygons budget is shared
            // by every file rather than applied per grid.
            allContourPolygons = PolygonAbsorbers.AbsorbPolygons(allContourPolygons, maxPolygons);

            //batch by grid filename
            foreach (var fileName in allContourPolygons.Select(x => x.FileName).Distinct().ToList())
            {
                // Rebuilds the same zone-value-keyed shape that GeneratePolygonsByValue returns,
                // so the zone attribution overload can be reused. Grids that share a FileName end
                // up in one batch here.
                var zonePolygons = new Dictionary<double, List<Geometry>>();
                foreach (var x in allContourPolygons.Where(x => x.FileName == fileName))
                {
                    if (!zonePolygons.ContainsKey(x.ZoneValue))
                    {
                        zonePolygons[x.ZoneValue] = new List<Geometry>();
                    }
                    zonePolygons[x.ZoneValue].Add(x.Geometry);
                }
                // A file whose polygons were all absorbed has no entry in allContourPolygons, so
                // it gets no batch and no temporary shapefile.
                unabsorbedContourPolygons.Add((fileName, zonePolygons));
            }
            // Collects temporary shapefile paths in write order; the count also serves as the
            // numeric suffix of the next temporary name.
            List<string> temporaryPolygonPathsToMerge = new();
            // 3. Final merge and export
            foreach (var (fileName, zonePolygons) in unabsorbedContourPolygons)
            {
                // FirstOrDefault on the tuple returns a default tuple when nothing matches, and
                // its prescriptions is then null. The check below skips such a file, and with
                // duplicate file names only the first prescription is used.
                var matchingPrescriptions = gridPrescriptions.Where(x => x.grid.FileName == fileName).Select(x => x).FirstOrDefault().prescriptions;
                if (matchingPrescriptions != null)
                {
                    var products = matchingPrescriptions.Products;
                    var mods = matchingPrescriptions.Mods;

                    FeatureCollection featureCollection = AddFeaturesToCollectionForZoneFromProduct(products, zonePolygons);
                    // Example: grid "field.grd" as the third file written gives "field_2", which
                    // becomes field_2.shp in the temp folder.
                    var temporaryFileName = $"{Path.GetFileNameWithoutExtension(fileName)}_{temporaryPolygonPathsToMerge.Count}";
                    // The temporary path comes from the grid's file name without extension plus
                    // its position in the merge list, so grids that share a base name write to
                    // separate temporary shapefiles.
                    var shapefilePath = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), temporaryFileName), ".shp");
                    // The path is recorded before the write, so MergeShapeFiles receives paths in
                    // the same order the files were produced.
                    temporaryPolygonPathsToMerge.Add(shapefilePath);

                    foreach (var mod in mods)
                    {
                        featureCollection = VariableRatePrescriptionGeneratorHelpers.ApplyModToShapefile(featureCollection, mod);
                    }
                    // As in the single-grid path, equal-rate merging uses only products with a
                    // name, because unnamed products carry no attribute.
                    var namedProducts = products.Where(p => !string.IsNullOrWhiteSpace(p.ProductName)).ToList();
                    if (namedProducts.Count > 0)
                    {
                        featureCollection = MergeAdjacentFeaturesByProductValues(featureCollection, namedProducts);
                    }
                    // Each file is written without a polygon limit; the limit is applied when the
                    // temporary files are combined.
                    ShapefileHelper.WriteShapefile(featureCollection, shapefilePath);
                }
            }
            //mergeShapefile with absorb polygons
            ShapefileHelper.MergeShapeFiles(temporaryPolygonPathsToMerge, outputShapefilePaths, maxPolygons);
        }

        /// <summary>
        /// Box-grid export: square cells are laid over the field outline, sized so the count lands
        /// just under maxPolygons, and each cell takes the zone that most grid points inside it
        /// carry.
        /// </summary>
        public static void ConvertGridToPolygonBoxShapefile(Grid grid, List<MachineControllerExportPath> outputShapefilePaths, int utmZone, bool isNorthernHemisphere, int maxPolygons, VRMRProduct[] products, VariableRatePrescriptionMod_ViewModel[] mods)
        {
            // implementation for converting a grid to a box polygon shapefile
            var zonePolygons = GeneratePolygonsByValue(
                grid.Points,
                utmZone,
                isNorthernHemisphere,
                grid.XResolution,
                grid.YResolution,
                grid.Xlo,
                grid.Yhi);

            // The per-zone polygons are combined into one field geometry, and the box grid must
            // cover this geometry.
            var fieldGeometry = PolygonMergers.MergePolygons(zonePolygons);
            // A percentageRange of 0.95 sets the lower count bound at 95% of maxPolygons; for
            // example, with 200 allowed the target is 190 to 200 boxes.
            var (polygonGrid, cellSideLength) = GeneratePolygonGrid(fieldGeometry, maxNumberOfPolygons: maxPolygons, percentageRange: 0.95);
            // Boxes that contain no valid grid point get no zone and are left out of the output.
            var updatedZonePolygons = ProcessPolygonZoneValues(polygonGrid, grid, utmZone, isNorthernHemisphere);
            FeatureCollection featureCollection = AddFeaturesToCollectionForZoneFromProduct(products, updatedZonePolygons); //give the polygons zone values

            MachineControllerExportHelper.ExportShapefile(outputShapefilePaths, featureCollection, zipShapefileBundle: true);
        }

        /// <summary>
        /// Overload for contour output: every geometry in a zone's list becomes one feature with
        /// one attribute per named product, holding that product's rate for the zone.
        /// </summary>
        private static FeatureCollection AddFeaturesToCollectionForZoneFromProduct(VRMRProduct[] products, Dictionary<double, List<Geometry>> zonePolygons)
        {
            var featureCollection = new FeatureCollection();

            // Assign product values to polygons based on zone
            foreach (var kvp in zonePolygons)
            {
                var zoneValue = kvp.Key;
                // Zones are treated as 1-based indexes into ZoneRates, so only values above 0 and
                // up to 10 are used.
                if (zoneValue > 0 && zoneValue <= 10d)
                {
                    foreach (var geom in kvp.Value)
                    {
                        var feature = new Feature(geom, new AttributesTable());

                        // Add product values for this zone
                        foreach (var product in products)
                        {
                            if (!string.IsNullOrWhiteSpace(product.ProductName))
                            {
                                // The truncated name is also the key that
                                // MergeAdjacentFeaturesByProductValues reads back, so both must go
                                // through GetTruncatedFieldName.
                                string truncatedFieldName = GetTruncatedFieldName(product.ProductName);
                                // The cast truncates a fractional zone: zone 3 reads ZoneRates[2],
                                // and zone 2.5 becomes 2 and reads ZoneRates[1].
                                double productValue = product.ZoneRates[(int)zoneValue - 1];
                                feature.Attributes.Add(truncatedFieldName, productValue);
                            }
                        }
                        featureCollection.Add(feature);
                    }
                }
            }
            return featureCollection;
        }

        /// <summary>
        /// Overload for box output, taking geometry and zone pairs from ProcessPolygonZoneValues;
        /// the zone range check and the rate lookup are the same as in the dictionary overload.
        /// </summary>
        private static FeatureCollection AddFeaturesToCollectionForZoneFromProduct(VRMRProduct[] products, List<(Geometry, double)> zonePolygons)
        {
            var featureCollection = new FeatureCollection();

            // Assign product values to polygons based on zone
            foreach (var (geometry, zoneValue) in zonePolygons)
            {
                // The range check is repeated here even though ProcessPolygonZoneValues already
                // skips points outside 1 to 10, so any list passed in is held to the same bound.
                if (zoneValue > 0 && zoneValue <= 10d)
                {
                    var feature = new Feature(geometry, new AttributesTable());

                    // Add product values for this zone
                    foreach (var product in products)
                    {
                        if (!string.IsNullOrWhiteSpace(product.ProductName))
                        {
                            string truncatedFieldName = GetTruncatedFieldName(product.ProductName);
                            double productValue = product.ZoneRates[(int)zoneValue - 1];
                            feature.Attributes.Add(truncatedFieldName, productValue);
                        }
                    }
                    featureCollection.Add(feature);
                }
            }
            return featureCollection;
        }

        /// <summary>
        /// Merges features by matching product values for specified named products (rounded to 1 decimal place).
        /// </summary>
        private static FeatureCollection MergeAdjacentFeaturesByProductValues(FeatureCollection featureCollection, List<VRMRProduct> namedProducts)
        {
            // Get the truncated field names for the products we care about
            var relevantFields = namedProducts.Select(p => GetTruncatedFieldName(p.ProductName)).ToArray();

            // Group features by their product values for the specified products (rounded to 1 decimal)
            var groupedByProductValues = new Dictionary<string, List<Geometry>>();
            // Holds the attribute table of the first feature seen for each key; every merged
            // output feature in that group shares this one table instance.
            var attributesTemplate = new Dictionary<string, IAttributesTable>();

            // Features are grouped by rates only, not by zone, so two zones whose rates round the
            // same end up in one group.
            foreach (var feature in featureCollection)
            {
                // create a composite key from the rounded product values
                var keyParts = new string[relevantFields.Length];
                for (int i = 0; i < relevantFields.Length; i++)
                {
                    var val = feature.Attributes[relevantFields[i]];
                    // Example: rates 12.34 and 8 give keys "12.3" and "8", joined as "12.3|8". A
                    // null attribute adds an empty part, and the invariant culture keeps "." as
                    // the decimal mark on any locale.
                    keyParts[i] = val == null ? "" : Math.Round(Convert.ToDouble(val), 1).ToString("R", CultureInfo.InvariantCulture);
                }
                var compositeKey = string.Join("|", keyParts);

                if (!groupedByProductValues.ContainsKey(compositeKey))
                {
                    groupedByProductValues[compositeKey] = new List<Geometry>();
                    // Any later feature with the same key keeps its geometry but drops its own
                    // attributes in favour of this template.
                    attributesTemplate[compositeKey] = feature.Attributes;
                }
                groupedByProductValues[compositeKey].Add(feature.Geometry);
            }

            var mergedCollection = new FeatureCollection();
            foreach (var kvp in groupedByProductValues)
            {
                var attrs = attributesTemplate[kvp.Key];
                // A group with a single feature skips the union, so its geometry goes out
                // unchanged.
                if (kvp.Value.Count == 1)
                {
                    mergedCollection.Add(new Feature(kvp.Value[0], attrs));
                    continue;
                }

                // Try to union all geometries; if they're adjacent polygons this will produce one merged polygon
                var unioned = CascadedPolygonUnion.Union(kvp.Value);

                // A group whose union is null or empty produces no feature.
                if (unioned == null || unioned.IsEmpty)
                    continue;

                // If the union produces multiple polygons, split them out individually
                if (unioned is MultiPolygon multiPoly)
                {
                    // Groups that are not touching union to a MultiPolygon; splitting it keeps one
                    // simple polygon per feature, so equal-rate areas that are not adjacent stay
                    // separate features.
                    for (int i = 0; i < multiPoly.NumGeometries; i++)
                    {
                        mergedCollection.Add(new Feature(multiPoly.GetGeometryN(i), attrs));
                    }
                }
                else
                {
                    mergedCollection.Add(new Feature(unioned, attrs));
                }
            }

            return mergedCollection;
        }

        /// <summary>
        /// Private twin of the public Grid overload, taking the grid fields as separate values;
        /// both paths build unit squares, union by value, scale, then reproject.
        /// </summary>
        private static Dictionary<double, List<Geometry>> GeneratePolygonsByValue(List<GridPoint> gridPoints, int utmZone, bool isNorthernHemisphere, double xResolution, double yResolution, double xLo, double yHi, int unionBatchSize = 1000)
        {
            // The factory is tagged with SRID 4326, yet the squares it builds hold grid indices
            // until the two transforms below run.
            var factory = NetTopologySuite.NtsGeometryServices.Instance.CreateGeometryFactory(srid: 4326);
            var zonePolygons = new Dictionary<double, List<Geometry>>();

            // Step 1: For each grid point, create a 1x1 square polygon in grid coordinates
            foreach (var point in gridPoints)
            {
                // Cell (x, y) becomes the square from (x, y) to (x+1, y+1); neighbouring cells
                // share exact integer edges, so the union can join them without gaps.
                int x = point.XPos;
                int y = point.YPos;
                var coords = new[]
                {
                    new Coordinate(x, y),
                    new Coordinate(x + 1, y),
                    new Coordinate(x + 1, y + 1),
                    new Coordinate(x, y + 1),
                    new Coordinate(x, y)
                };
                // Squares are grouped by the exact double value of the point, so the dictionary
                // keys are the distinct zone values.
                var square = factory.CreatePolygon(coords);

                if (!zonePolygons.ContainsKey(point.Value))
                {
                    zonePolygons[point.Value] = new List<Geometry>();
                }
                zonePolygons[point.Value].Add(square);
            }

            // Step 2: For each zone, union all its 1x1 squares together using batching
            var unioned = new Dictionary<double, List<Geometry>>();
            foreach (var kvp in zonePolygons)
            {
                double zone = kvp.Key;
                List<Geometry> geoms = kvp.Value;

                List<Geometry> batchUnions = new List<Geometry>();
                // Example: 2,500 cells in one zone with a batch size of 1,000 give three partial
                // unions (1,000, 1,000 and 500), which are then unioned once more.
                for (int i = 0; i < geoms.Count; i += unionBatchSize)
                {
                    var batch = geoms.Skip(i).Take(unionBatchSize).ToList();
                    var batchUnion = CascadedPolygonUnion.Union(batch);
                    batchUnions.Add(batchUnion);
                }

                // Final union of batch unions
                var combined = CascadedPolygonUnion.Union(batchUnions);
                var geomList = new List<Geometry>();

                // The result is flattened into single polygons, so each list entry is one
                // connected area of that zone.
                if (combined is Polygon singlePoly)
                    geomList.Add(singlePoly);
                else if (combined is MultiPolygon multiPoly)
                {
                    for (int i = 0; i < multiPoly.NumGeometries; i++)
                        geomList.Add(multiPoly.GetGeometryN(i));
                }
                else if (combined != null)
                    geomList.Add(combined);

                // Add throws on a duplicate key, which cannot happen because the keys come from
                // the grouping dictionary above.
                unioned.Add(zone, geomList);
            }
            // Step 3: Position raw grid polygons using resolution utilizing World File bounds
            var ScaleTransform = new ScaleTransform(xLo, yHi, xResolution, yResolution);
            foreach (var kvp in unioned)
            {
                for (int i = 0; i < kvp.Value.Count; i++)
                {
                    // Each list slot is replaced in place, so the dictionary returned holds only
                    // transformed geometries.
                    kvp.Value[i] = GeometryTransformer.TransformCoordinates(kvp.Value[i], ScaleTransform.Transform);
                }
            }

            // Step 4: Project all polygons from UTM to WGS84
            var UtmWgs84Transform = new UtmToWGS84Transform(utmZone, isNorthernHemisphere);
            foreach (var kvp in unioned)
            {
                for (int i = 0; i < kvp.Value.Count; i++)
                {
                    kvp.Value[i] = GeometryTransformer.TransformCoordinates(kvp.Value[i], UtmWgs84Transform.Transform);
                }
            }

            return unioned;
        }

        /// <summary>
        /// Fits a box side length by bisection so that the number of boxes touching the field stays
        /// at or under maxNumberOfPolygons. Returns the last grid built and its side length.
        /// </summary>
        public static (List<Geometry> PolygonGrid, double SideLength) GeneratePolygonGrid(Geometry fieldGeometry, int maxNumberOfPolygons, double percentageRange)
        {
            if (fieldGeometry == null)
                throw new ArgumentNullException(nameof(fieldGeometry));
            if (maxNumberOfPolygons <= 0)
                throw new ArgumentException("Must be positive", nameof(maxNumberOfPolygons));
            if (percentageRange < 0 || percentageRange > 1)
                throw new ArgumentOutOfRangeException(nameof(percentageRange), "Percentage range must be between 0 and 1.");

            // Units follow fieldGeometry, which on the box path is already in WGS84, so side
            // lengths are in degrees there.
            var factory = NetTopologySuite.NtsGeometryServices.Instance.CreateGeometryFactory(srid: 4326);

            // Initial guess based on field area
            double initialSideLength = Math.Sqrt(fieldGeometry.Area / maxNumberOfPolygons);
            // Example: maxNumberOfPolygons 200 with percentageRange 0.95 gives minAcceptable 190;
            // the cast truncates, so 0.955 × 200 = 191 gives 191.
            int minAcceptable = (int)(maxNumberOfPolygons * percentageRange);

            // Binary search bounds for fine tuning
            double low = 0.0;
            // The bracket starts at [0, sqrt(area / max)], so the first box side tried is half of
            // the area-based guess.
            double high = initialSideLength;
            double sideLength = (low + high) / 2.0;

            var gridPolygons = BuildPolygonGrid(fieldGeometry, sideLength, factory);

            while (gridPolygons.Count >= minAcceptable || gridPolygons.Count > maxNumberOfPolygons)
            {
                double prev = sideLength;
                // Too many boxes means the side is too small, so the lower bound rises; otherwise
                // the upper bound falls, and the next side is the midpoint.
                if (gridPolygons.Count > maxNumberOfPolygons) { low = sideLength; } else { high = sideLength; }
                sideLength = (low + high) / 2.0;

                // Break condition: tight bracket or identical result
                if (Math.Abs(sideLength - prev) < 1e-9)
                    break;

                gridPolygons = BuildPolygonGrid(fieldGeometry, sideLength, factory);
            }

            // The count of the returned grid is whatever the last BuildPolygonGrid call produced,
            // including when the 1e-9 break ends the search.
            return (gridPolygons, sideLength);
        }

        /// <summary>
        /// Fits the side length by stepping instead of bisection, aiming for a count of at least
        /// minAcceptable and below maxNumberOfPolygons, starting from sqrt(envelope area / max).
        /// </summary>
        private static (List<Geometry> PolygonGrid, double SideLength) CalculateBoxPolygonSideLength(Geometry fieldGeometry, int maxNumberOfPolygons, double percentageRange)
        {
            if (fieldGeometry == null)
                throw new ArgumentNullException(nameof(fieldGeometry));
            if (maxNumberOfPolygons <= 0)
                throw new ArgumentException("Must be positive", nameof(maxNumberOfPolygons));
            if (percentageRange < 0 || percentageRange > 1)
                throw new ArgumentOutOfRangeException(nameof(percentageRange), "Percentage range must be between 0 and 1.");

            var factory = NetTopologySuite.NtsGeometryServices.Instance.CreateGeometryFactory(srid: 4326);
            // Initial guess based on field area
            double initialSideLength = Math.Sqrt(fieldGeometry.Envelope.Area / maxNumberOfPolygons);
            int minAcceptable = (int)(maxNumberOfPolygons * percentageRange);

            // No bracket is used; the side moves from this guess by a step that adapts on each
            // pass.
            double sideLength = initialSideLength;
            var gridPolygons = BuildPolygonGrid(fieldGeometry, sideLength, factory);

            // Gradient-based adjustment
            double step = initialSideLength / 1000.0; // small step size for gradient
            int iterations = 0;
            while (gridPolygons.Count < minAcceptable || gridPolygons.Count >= maxNumberOfPolygons)
            {
                iterations++;
                // Compute change in count with a small delta
                int prevCount = gridPolygons.Count;
                // Too many boxes grows the side by step, and too few shrinks it by step.
                double delta = gridPolygons.Count >= maxNumberOfPolygons ? +step : gridPolygons.Count < minAcceptable ? -step : +step;
                if (delta < 0)
                {
                    // Prevent negative or zero side length
                    sideLength += delta;
                    // If shrinking would reach zero or go negative, the side is set to one step
                    // and the search stops.
                    if (sideLength <= 0)
                    {
                        sideLength = step;
                        break;
                    }
                }
                else
                {
                    sideLength += delta;
                }

                var newGrid = BuildPolygonGrid(fieldGeometry, sideLength, factory);

                // If moving increases/decreases count beyond target, reduce step size
                if ((prevCount >= maxNumberOfPolygons && newGrid.Count < maxNumberOfPolygons) ||
                    (prevCount < minAcceptable && newGrid.Count >= minAcceptable))
                {
                    // Crossing a bound means the step overshot, so it is halved; for example, a
                    // step of 0.002 becomes 0.001.
                    step /= 2.0;
                }
                else
                {
                    step *= 1.1; // Accelerate step size
                }
                gridPolygons = newGrid;

                // The iteration cap ends the loop even if the count never settles between the
                // bounds.
                if (iterations > 10000)
                    break;
            }
            return (gridPolygons, sideLength);
        }

        /// <summary>
        /// Tiles the field's bounding box with squares from its minimum corner and keeps those that
        /// intersect the field; cells along the right and top edges can reach past the envelope.
        /// cellSideLength must be positive, because at zero neither loop variable advances.
        /// </summary>
        private static List<Geometry> BuildPolygonGrid(Geometry fieldGeometry, double cellSideLength, GeometryFactory geometryFactory)
        {
            Envelope env = fieldGeometry.EnvelopeInternal;
            List<Geometry> polygonGrid = new List<Geometry>();

            // Example: an envelope 10 units wide with side 3 gives columns starting at 0, 3, 6 and
            // 9, the last one spanning 9 to 12.
            for (double x = env.MinX; x < env.MaxX; x += cellSideLength)
            {
                for (double y = env.MinY; y < env.MaxY; y += cellSideLength)
                {
                    var coords = new[]
                    {
                        new Coordinate(x, y),
                        new Coordinate(x + cellSideLength, y),
                        new Coordinate(x + cellSideLength, y + cellSideLength),
                        new Coordinate(x, y + cellSideLength),
                        new Coordinate(x, y)
                    };
                    var poly = geometryFactory.CreatePolygon(coords);
                    // Intersects includes mere touching, so a box that only meets the field
                    // boundary is still kept.
                    if (poly.Intersects(fieldGeometry))
                        polygonGrid.Add(poly);
                }
            }
            return polygonGrid;
        }

        /// <summary>
        /// Gives each box the zone held by most of the grid points that fall in it, after moving
        /// each point from grid indices through the same two transforms as the contour polygons.
        /// </summary>
        static List<(Geometry, double)> ProcessPolygonZoneValues(List<Geometry> polygonGrid, Grid grid, int utmZone, bool isNorthernHemisphere)
        {
            // Container for each polygon and its chosen (most frequent) zone
            var updatedPolygons = new List<(Geometry, double)>();

            // Map for tallying which zone values intersect each polygon
            var polyToZoneCounts = new Dictionary<Geometry, Dictionary<double, int>>();

            // Extract grid points (each point holds a zone value)
            var points = grid.Points;
            // The factory only makes the point geometries; their coordinates are replaced by the
            // transforms right after.
            var factory = NetTopologySuite.NtsGeometryServices.Instance.CreateGeometryFactory(srid: 4326);
            // Create the transformers
            var scaleTransform = new ScaleTransform(grid.Xlo, grid.Yhi, grid.XResolution, grid.YResolution);
            var utmTransform = new UtmToWGS84Transform(utmZone, isNorthernHemisphere);

            // For each valid point, count which polygon(s) it intersects and for which zone value
            foreach (var p in points)
            {
                // Points outside zones 1 to 10 are not counted, so they cannot win a box.
                double zone = p.Value;

                // Only consider valid zone values
                if (zone <= 0 || zone > 10) continue;

                // Convert grid indices into geographic coordinates:
                var grid3857Point = GeometryTransformer.TransformCoordinates(factory.CreatePoint(new Coordinate(p.XPos, p.YPos)), transform: scaleTransform.Transform);
                // Points are placed at their index corner (XPos, YPos), not at cell centres, which
                // matches the lower-left corner of the squares built in GeneratePolygonsByValue.
                var transformedPoint = GeometryTransformer.TransformCoordinates(grid3857Point, transform: utmTransform.Transform);

                // Check this transformed point against every polygon
                foreach (var poly in polygonGrid)
                {
                    // Every point is tested against every box, so the cost grows with points ×
                    // boxes, and a point on a shared edge counts for each box it touches.
                    if (transformedPoint.Intersects(poly))
                    {
                        // Initialize outer dictionary, if needed
                        if (!polyToZoneCounts.ContainsKey(poly))
                            polyToZoneCounts.Add(poly, new Dictionary<double, int>());

                        // Shorthand reference to this polygon's zone count dictionary
                        var zoneCounts = polyToZoneCounts[poly];

                        // If this zone is new to the dictionary, initialize its count to 0
                        zoneCounts.TryAdd(zone, 0);

                        // Then increment the count since we saw this zone intersect the polygon
                        zoneCounts[zone]++;
                    }
                }
            }

            // Only boxes that received at least one counted point appear in this map, so empty
            // boxes are dropped from the result.
            foreach (var item in polyToZoneCounts)
            {
                // Find the value in the dictionary with the highest count using the OrderByDescending method
                // item.Key = Polygon object
                // item.Value = dictionary of zone values and their counts

                var highestCountZoneValue = item.Value.OrderByDescending(x => x.Value).First().Key;
                // On a tie, OrderByDescending is stable, so the zone that comes first in the
                // counts dictionary's enumeration wins.
                updatedPolygons.Add(new(item.Key, highestCountZoneValue));
            }
            return updatedPolygons;
        }

        /// <summary>
        /// Generates polygons from grid cells, grouping by value in projected coordinates, unioning in-place for memory efficiency, and returns WGS84 polygons grouped by value.
        /// </summary>
        /// <param name="grid">Grid object with point values and resolution</param>
        /// <param name="utmZone">UTM zone of the grid coordinates</param>
        /// <param name="isNorthernHemisphere">Whether the UTM zone is in the northern hemisphere</param>
        /// <param name="unionBatchSize">Batch size for in-place unioning (e.g., 1000)</param>
        /// <returns>Dictionary of value to list of unioned WGS84 polygons</returns>
        public static Dictionary<double, List<Geometry>> GeneratePolygonsByValue(Grid grid, int utmZone, bool isNorthernHemisphere, int unionBatchSize = 1000)
        {
            // Step 1: For each grid point, build a rectangular polygon in the rectangular grid's coordinates.
            // Group these cell polygons by their value.
            var points = grid.Points;
            // Same pipeline as the private overload, reading the index origin, resolution and
            // points from the Grid itself. Here too the SRID 4326 tag is set while coordinates are
            // still grid indices.
            var factory = NetTopologySuite.NtsGeometryServices.Instance.CreateGeometryFactory(srid: 4326);
            var zonePolygons = new Dictionary<double, List<Geometry>>();
            // Each point becomes one unit square in index space, so adjacent cells share exact
            // edges for the union.
            foreach (var point in points)
            {
                int x = point.XPos;
                int y = point.YPos;
                var coords = new[]
                {
                    new Coordinate(x, y),
                    new Coordinate(x + 1, y),
                    new Coordinate(x + 1, y + 1),
                    new Coordinate(x, y + 1),
                    new Coordinate(x, y)
                };
                var square = factory.CreatePolygon(coords);

                // Equal values share one list; a value occurring at many scattered cells still
                // forms a single key.
                if (!zonePolygons.ContainsKey(point.Value))
                {
                    zonePolygons[point.Value] = new List<Geometry>();
                }
                zonePolygons[point.Value].Add(square);
            }

            // Step 2: For each value, union polygons in batches
            var unioned = new Dictionary<double, List<Geometry>>();
            foreach (var kvp in zonePolygons)
            {
                double value = kvp.Key;
                List<Geometry> geoms = kvp.Value;
                List<Geometry> batchUnions = new List<Geometry>();
                // Batching bounds each union call to unionBatchSize squares, and a final union
                // joins the partial results.
                for (int i = 0; i < geoms.Count; i += unionBatchSize)
                {
                    var batch = geoms.Skip(i).Take(unionBatchSize).ToList();
                    var batchUnion = CascadedPolygonUnion.Union(batch);
                    batchUnions.Add(batchUnion);
                }
                var combined = CascadedPolygonUnion.Union(batchUnions);

                var geomList = new List<Geometry>();
                // A Polygon is kept whole, a MultiPolygon is split into its parts, and any other
                // non-null result is kept as it is.
                if (combined is Polygon singlePoly)
                    geomList.Add(singlePoly);
                else if (combined is MultiPolygon multiPoly)
                {
                    for (int i = 0; i < multiPoly.NumGeometries; i++)
                        geomList.Add(multiPoly.GetGeometryN(i));
                }
                else if (combined != null)
                    geomList.Add(combined);

                unioned.Add(value, geomList);
            }

            // Apply scale transform to each polygon for each value
            var scaleTransform = new ScaleTransform(grid.Xlo, grid.Yhi, grid.XResolution, grid.YResolution);
            // The scale transform runs before reprojection because it turns grid indices into the
            // UTM coordinates that the second transform expects.
            foreach (var kvp in unioned)
            {
                for (int i = 0; i < kvp.Value.Count; i++)
                {
                    var geometry = kvp.Value[i];
                    kvp.Value[i] = GeometryTransformer.TransformCoordinates(kvp.Value[i], scaleTransform.Transform);
                }
            }

            // Reprojection uses the caller's zone and hemisphere; a wrong zone moves every polygon
            // without raising any error.
            var utmWgs84Transform = new UtmToWGS84Transform(utmZone, isNorthernHemisphere);
            // Apply UTM to WGS84 transform to each polygon for each value
            foreach (var kvp in unioned)
            {
                for (int i = 0; i < kvp.Value.Count; i++)
                {
                    kvp.Value[i] = GeometryTransformer.TransformCoordinates(kvp.Value[i], utmWgs84Transform.Transform);
                }
            }
            return unioned;
        }
    }
}
