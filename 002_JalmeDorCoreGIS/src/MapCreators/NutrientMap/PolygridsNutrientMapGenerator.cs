using CropRecordsPCL.GIS;
using MathNet.Numerics.Interpolation;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Prepared;
using NetTopologySuite.IO.Esri;
using JalmeDor.Core.GIS.PolygridsCatena.Models;
using JalmeDor.Core.GIS.PolygridsCatena.Services;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using JalmeDor.Core.GIS.Models.Identifiers;

namespace JalmeDor.Core.GIS.MapCreators.NutrientMap
{
    /// <summary>
    /// Builds per-nutrient soil maps. Each landform gets its own grid of samples, which is centred
    /// on its sample mean and shifted by the catena model's mean for that landform.
    /// </summary>
    public class PolygridsNutrientMapGenerator
    {
        private const string PolygridsCsvFolderName = "PolygridsCSVs";

        // Optimized version that uses pre-computed base features
        public static void CreateMaps(
            List<BaseFeatureData> baseFeatures,
            List<CentroidData> centroids,
            GlobalBounds globalBounds,
            Dictionary<string, NutrientData> nutrientMapsData,
            double GridSpacing,
            string mapOutputFolder)
        {
            var predictionsOutputFolder = PrepareOutputFolder(mapOutputFolder);
            var outputDir = mapOutputFolder;

            // Process centroids and interpolations
            var allNutrientPredictions = CreatePredictions(centroids, globalBounds, nutrientMapsData, GridSpacing, outputDir);

            // Merge by iterating through the pre-computed features
            SaveConsolidatedFinalResultsOptimized(baseFeatures, allNutrientPredictions, outputDir);
            Console.WriteLine("All interpolation pipeline completed successfully!");
        }

        /// <summary>
        /// This overload derives centroids and bounds itself. Predictions are matched to
        /// lmCodeFeatures in order, skipping features that yield no centroid (non-polygons and
        /// features without a LandFormID).
        /// </summary>
        public static void CreateMaps(
            List<Feature> lmCodeFeatures,
            IPreparedGeometry maskGeometry,
            Dictionary<string, NutrientData> nutrientMapsData,
            double GridSpacing,
            string mapOutputFolder,
            List<Feature> swatZoneFeatures) // Added ZoneID features
        {
            var predictionsOutputFolder = PrepareOutputFolder(mapOutputFolder);
            var llConverter = new LatLngUTMConverter();
            var centroidTable = GenerateSharedCentroidsData(lmCodeFeatures, llConverter);
            var outputDir = mapOutputFolder;

            // 1. Create centroids for visualization
            var visualCentroids = CreateVisualCentroids(lmCodeFeatures);

            // 2. Calculate global bounds
            var globalBounds = CalculateGlobalBounds(lmCodeFeatures);

            // 3. Process each nutrient
            var allNutrientPredictions = CreatePredictions(visualCentroids, globalBounds, nutrientMapsData, GridSpacing, outputDir);

            // 4. Consolidate all results into final output
            SaveConsolidatedFinalResults(
                lmCodeFeatures,
                allNutrientPredictions,
                outputDir,
                maskGeometry,
                swatZoneFeatures);

            Console.WriteLine("All interpolation pipeline completed successfully!");
        }

        /// <summary>
        /// The result is keyed by nutrient name. Each list holds one prediction per centroid, in
        /// centroid order, and the consolidation step relies on that ordering.
        /// </summary>
        private static ConcurrentDictionary<string, List<CentroidPrediction>> CreatePredictions(
           List<CentroidData> centroids,
            GlobalBounds globalBounds,
            Dictionary<string, NutrientData> nutrientMapsData,
            double GridSpacing,
            string outputDir)
        {
            var allNutrientPredictions = new ConcurrentDictionary<string, List<CentroidPrediction>>();

            // Process each nutrient
            foreach (var nutrient in nutrientMapsData)
            {
                Console.WriteLine($"Processing nutrient: {nutrient.Key}");
                    
                // i. Load point data
                Console.WriteLine($"Loading point data...");
                var pointData = nutrient.Value.PointsData;
                
                PolygridsNutrientMapGenerator_Debug.WritePointDataDebug(pointData, outputDir);

                // ii. Build catena model
                var knownLandforms = pointData.Select(p => p.Landform).Distinct().Where(x => !string.IsNullOrEmpty(x)).ToList();
                var unknownLandforms = LandformCodes.All.Except(knownLandforms).ToList();

                Console.WriteLine($"Known landforms: {string.Join(", ", knownLandforms)}");
                Console.WriteLine($"Unknown landforms: {string.Join(", ", unknownLandforms)}");
                PolygridsNutrientMapGenerator_Debug.WriteLandformAnalysisDebug(knownLandforms, unknownLandforms, outputDir);

                Console.WriteLine($"Building catena model...");
                var catenaResult = CatenaModelBuilder.BuildAdvancedCatenaModel(pointData);
                
                PolygridsNutrientMapGenerator_Debug.WriteCatenaModelDebug(catenaResult, pointData, outputDir);

                // iii. Process interpolation
                Console.WriteLine($"Processing interpolation...");
                // This call throws if a known landform has no points. That cannot happen here,
                // because every known landform came from pointData.
                var interpolationCache = ProcessAdvancedInterpolation(pointData, knownLandforms, globalBounds, GridSpacing);
                
                PolygridsNutrientMapGenerator_Debug.WriteInterpolationDebug(interpolationCache, outputDir);

                // iv. Create mean-centered rasters with KNOWN landforms only
                Console.WriteLine($"Creating mean-centered rasters...");
                // Deviation grids exist only for landforms that have an interpolation. Unknown
                // landforms are filled in afterwards by the predictor.
                var deviationCache = CreateMeanCenteredRasters(interpolationCache, pointData);

                PolygridsNutrientMapGenerator_Debug.WriteDeviationDebug(deviationCache, outputDir);

                // v. Predict unknown landform deviations using advanced methods
                Console.WriteLine($"Predicting unknown landforms...");
                // This mutates deviationCache in place so that unknown landforms also get grids.
                // It must run before ComputeCentroidValues.
                UnknownLandformPredictor.PredictUnknownLandformsAdvanced(
                    deviationCache, knownLandforms, unknownLandforms);

                // vi. Compute centroid values (visualization)
                Console.WriteLine($"Computing centroid values...");
                var nutrientPredictions = ComputeCentroidValues(
                        centroids,
                        deviationCache,
                        catenaResult.Model
                    );

                // Store all predictions for this nutrient using nutrient name as key
                allNutrientPredictions[nutrient.Key] = nutrientPredictions;

                // vii. Save results
                SaveInterpolationGridsAsSurferFiles(interpolationCache, deviationCache, nutrient.Key, outputDir);
                Console.WriteLine($"Nutrient {nutrient.Key} processing completed successfully!");
            }

            return allNutrientPredictions;
        }

        /// <summary>
        /// Does clipping, zone assignment and centroid work once, so it can be reused across runs.
        /// baseFeatures and precomputedCentroids share the same order, which keeps prediction index
        /// i aligned with base feature i.
        /// </summary>
        public static (List<BaseFeatureData> baseFeatures, List<CentroidData> precomputedCentroids, GlobalBounds precomputedBounds) PrecomputeBaseFeatures(
           List<Feature> lmCodeFeatures,
           IPreparedGeometry maskGeometry,
           List<Feature> swatZoneFeatures)
        {
            Console.WriteLine("Pre-computing base feature geometries and zone assignments...");
            var stopwatch = Stopwatch.StartNew();

            // Setup converters and data
            var llConverter = new LatLngUTMConverter();
            var maskUnpreparedGeom = maskGeometry.Geometry; // Store reference for performance
            var swatZones = swatZoneFeatures
                .Select(f => (geometry: PreparedGeometryFactory.Prepare(f.Geometry),
                             zoneId: f.Attributes["ZoneID"]?.ToString() ?? "0"))
                .ToList();

            var baseFeatures = new List<BaseFeatureData>();

            // For centroid creation (instead of using CreateVisualCentroids)
            var precomputedCentroids = new List<CentroidData>();

            for (int i = 0; i < lmCodeFeatures.Count; i++)
            {
                var feature = lmCodeFeatures[i];

                // Check intersection once
                if (!maskGeometry.Intersects(feature.Geometry))
                    continue;

                // Get clipped geometry once
                var clippedGeometry = maskGeometry.Covers(feature.Geometry)
                    ? feature.Geometry
                    : feature.Geometry.Intersection(maskUnpreparedGeom);

                if (clippedGeometry.IsEmpty || clippedGeometry is not IPolygonal)
                    continue;


                // Convert original attributes table to a new attributes table, done until we match value types in all datatables
                AttributesTable originalAttributesTable = new AttributesTable();
                foreach (var attributeName in feature.Attributes.GetNames())
                {
                    originalAttributesTable.Add(attributeName, feature.Attributes[attributeName]);
                }

                // Find best matching zone once
                string bestZoneId = "0";
                // The zone with the largest overlap area wins. On a tie the earlier zone is kept,
                // and with no overlap the feature gets "0".
                double maxOverlap = 0;

                foreach (var (zonePrepared, zoneId) in swatZones)
                {
                    if (zonePrepared.Intersects(clippedGeometry))
                    {
                        try
                        {
                            var overlapArea = zonePrepared.Geometry.Intersection(clippedGeometry).Area;
                            if (overlapArea > maxOverlap)
                            {
                                maxOverlap = overlapArea;
                                bestZoneId = zoneId;
                            }
                        }
                        catch { }
                    }
                }

                // Get landform ID once
                string branelorId = feature.Attributes["LandFormID"]?.ToString() ?? "";

                // Pre-compute centroid once
                var centroid = VisualCentroid.PoleOfInaccessibility(feature.Geometry);
                var utmCentroid = llConverter.convertLatLngToUtm(centroid.Y, centroid.X);
                var precomputedCentroid = new CentroidData
                {
                    Easting = utmCentroid.Easting,
                    Northing = utmCentroid.Northing,
                    Landform = branelorId,
                    Geometry = feature.Geometry
                };

                baseFeatures.Add(new BaseFeatureData
                {
                    ClippedGeometry = clippedGeometry,
                    OriginalAttributes = originalAttributesTable,
                    ZoneId = bestZoneId,
                    OriginalIndex = i,
                    Centroid = precomputedCentroid
                    
                });
            }

            // Extract centroids from base features
            precomputedCentroids = baseFeatures.Select(bf => bf.Centroid).ToList();

            // Calculate bounds once
            var precomputedBounds = CalculateGlobalBounds(lmCodeFeatures);

            stopwatch.Stop();
            Console.WriteLine($"Pre-computed {baseFeatures.Count} base features in {stopwatch.ElapsedMilliseconds}ms");

            return (baseFeatures, precomputedCentroids, precomputedBounds);
        }

        /// <summary>
        /// Converts every vertex to UTM and takes the min and max. An empty feature list makes Min
        /// throw.
        /// </summary>
        private static GlobalBounds CalculateGlobalBounds(List<Feature> features)
        {
            var llConverter = new LatLngUTMConverter();
            var allCoordinates = new List<Coordinate>();

            foreach (var feature in features)
            {
                foreach (var coord in feature.Geometry.Coordinates)
                {
                    var utmPoint = llConverter.convertLatLngToUtm(coord.Y, coord.X);
                    allCoordinates.Add(new Coordinate(utmPoint.Easting, utmPoint.Northing));
                }

            }

            var bounds = new GlobalBounds(
                allCoordinates.Min(c => c.X), // xmin
                allCoordinates.Min(c => c.Y), // ymin
                allCoordinates.Max(c => c.X), // xmax
                allCoordinates.Max(c => c.Y)  // ymax
            );

            Console.WriteLine($"Global bounds (UTM): X[{bounds.XMin:F1}, {bounds.XMax:F1}], " +
                            $"Y[{bounds.YMin:F1}, {bounds.YMax:F1}]");

            return bounds;
        }

        static Dictionary<string, AdvancedInterpolationResult> ProcessAdvancedInterpolation(
            List<PointData> pointData,
            List<string> knownLandforms,
            GlobalBounds bounds,
            double GridSpacing)
        {
            var interpolationCache = new Dictionary<string, AdvancedInterpolationResult>();
            var pointsByLandform = pointData
                .Where(p => !string.IsNullOrEmpty(p.Landform))
                .GroupBy(p => p.Landform)
                .ToDictionary(g => g.Key, g => g.ToList());

            foreach (string landform in knownLandforms)
            {
                Console.WriteLine($"Processing landform: {landform}");
                var landformPoints = pointsByLandform.TryGetValue(landform, out var tempHolder) ? tempHolder : new List<PointData>();

                // At least three points are needed for IDW. One or two points get a flat mean grid
                // instead.
                if (landformPoints.Count >= 3)
                {
                    // Use advanced IDW with quartic power
                    var result = InterpolateMapAdvanced(
                        landformPoints,
                        bounds,
                        GridSpacing,
                        power: 4,
                        radius: null);

                    if (result != null)
                    {
                        interpolationCache[landform] = result;
                        Console.WriteLine($"✔ Cached interpolation for {landform} ({result.GridSizeX}x{result.GridSizeY} grid)");
                    }
                }
                else if (landformPoints.Count > 0)
                {
                    // Too few points to interpolate:
                    // constant fill across entire extent
                    var result = CreateConstantValueGrid(landformPoints, bounds, GridSpacing);
                    interpolationCache[landform] = result;
                }
                else
                {
                    throw new Exception($"⚠️ No points for {landform}");
                }
            }

            return interpolationCache;
        }

        /// <summary>
        /// Fills the grid with the mean. For example, with points 4 and 6 every cell is 5. The axes
        /// match InterpolateMapAdvanced, so grids from both paths stay sampleable the same way.
        /// </summary>
        private static AdvancedInterpolationResult CreateConstantValueGrid(List<PointData> points, GlobalBounds bounds, double GridSpacing)
        {
            // get mean value
            double value = points.Average(p => p.Value);

            // build grid over the global bounds
            double[] xs = Enumerable.Range(0, (int)Math.Ceiling((bounds.XMax - bounds.XMin) / GridSpacing) + 1)
               .Select(i => bounds.XMin + i * GridSpacing)
               .ToArray();
            
            double[] ys = Enumerable.Range(0, (int)Math.Ceiling((bounds.YMax - bounds.YMin) / GridSpacing) + 1)
               .Select(i => bounds.YMin + i * GridSpacing)
               .ToArray();

            int gridSizeX = xs.Length;
            int gridSizeY = ys.Length;

            // fill grid with the mean value
            double[,] vals = new double[gridSizeY, gridSizeX];
            for (int y = 0; y < gridSizeY; y++)
                for (int x = 0; x < gridSizeX; x++)
                    vals[y, x] = value;

            Console.WriteLine($"Constant grid: {gridSizeX}x{gridSizeY} cells, value={value:F3}");

            return new AdvancedInterpolationResult
            {
                Values = vals,
                GridSizeX = gridSizeX,
                GridSizeY = gridSizeY,
                MinX = bounds.XMin,
                MaxX = bounds.XMax,
                MinY = bounds.YMin,
                MaxY = bounds.YMax,
                GridX = xs,
                GridY = ys
            };
        }

        /// <summary>
        /// Inverse-distance weighting over all points, with weight 1/d^power. The result is clamped
        /// to the sample min and max, so it never goes outside the observed range.
        /// </summary>
        private static AdvancedInterpolationResult InterpolateMapAdvanced(
            List<PointData> points,
            GlobalBounds bounds,
            double GridSpacing,
            int power = 4,
            double? radius = null)
        {
            // Extract coordinates
            var coords = points.Select(p => (X: p.X, Y: p.Y)).ToArray();
            var values = points.Select(p => p.Value).ToArray();

            if (coords.Length < 3)
            {
                Console.WriteLine($"⚠️ Not enough points for interpolation.");
                return null;
            }

            double vMin = values.Min(), vMax = values.Max();

            // Use global bounds instead of individual landform bounds
            double[] xs = Enumerable.Range(0, (int)Math.Ceiling((bounds.XMax - bounds.XMin) / GridSpacing) + 1)
                .Select(i => bounds.XMin + i * GridSpacing).ToArray();
            double[] ys = Enumerable.Range(0, (int)Math.Ceiling((bounds.YMax - bounds.YMin) / GridSpacing) + 1)
                .Select(i => bounds.YMin + i * GridSpacing).ToArray();

            int gridSizeX = xs.Length;
            int gridSizeY = ys.Length;
            double[,] result = new double[gridSizeY, gridSizeX];

            Console.WriteLine($"Grid: {gridSizeX}x{gridSizeY} cells, {GridSpacing}m spacing");

            // Pre-compute point arrays for better cache performance
            var pointXs = coords.Select(p => p.X).ToArray();
            var pointYs = coords.Select(p => p.Y).ToArray();
            int pointCount = pointXs.Length;

            // Rows run in parallel. Each row has its own scratch arrays and writes only its own
            // row of result.
            Parallel.For(0, gridSizeY, row =>
            {
                double ty = ys[row];
                
                var distances = new double[pointCount];
                var weights = new double[pointCount];

                for (int col = 0; col < gridSizeX; col++)
                {
                    double tx = xs[col];

                    bool exactMatch = false;
                    int matchIndex = -1;

                    // Calculate all distances
                    for (int i = 0; i < pointCount; i++)
                    {
                        double dx = tx - pointXs[i];
                        double dy = ty - pointYs[i];
                        double dist = Math.Sqrt(dx * dx + dy * dy);
                        distances[i] = dist;

                        // A node that falls on a sample takes that value exactly, which avoids
                        // dividing by a near-zero distance.
                        if (dist < 1e-12)
                        {
                            exactMatch = true;
                            matchIndex = i;
                            break;
                        }
                    }

                    if (exactMatch)
                    {
                        result[row, col] = values[matchIndex];
                        continue;
                    }

                    // Compute weights
                    double num = 0.0, den = 0.0;

                    for (int i = 0; i < pointCount; i++)
                    {
                        double dist = distances[i];

                        if (radius.HasValue && dist > radius)
                            continue;

                        // Optimize power calculation for common case
                        double safeDist = Math.Max(dist, 1e-12);
                        double distSquared = safeDist * safeDist;
                        // For power 4 the weight is (d²)², computed without Math.Pow. For example,
                        // d = 10 gives 1/10000.
                        double w = power == 4 ? 1.0 / (distSquared * distSquared) : 1.0 / Math.Pow(safeDist, power);

                        weights[i] = w;
                        num += w * values[i];
                        den += w;
                    }

                    // den can only be 0 when a radius excludes every point, and that cell then
                    // falls back to 0.
                    double val = den > 0 ? num / den : 0.0;
                    result[row, col] = Math.Clamp(val, vMin, vMax);
                }
            });

            return new AdvancedInterpolationResult
            {
                Values = result,
                GridSizeX = gridSizeX,
                GridSizeY = gridSizeY,
                MinX = bounds.XMin,
                MaxX = bounds.XMax,
                MinY = bounds.YMin,
                MaxY = bounds.YMax,
                GridX = xs,
                GridY = ys
            };
        }

        /// <summary>
        /// Subtracts each landform's sample mean from its grid. For example, a cell value of 7 with
        /// a mean of 5 gives +2.
        /// </summary>
        private static Dictionary<string, DeviationResult> CreateMeanCenteredRasters(Dictionary<string, AdvancedInterpolationResult> interpolationCache, List<PointData> pointData)
        {
            var deviationCache = new Dictionary<string, DeviationResult>();

            // Compute sample means from input points
            var sampleMeans = pointData
                .Where(p => !string.IsNullOrEmpty(p.Landform))
                .GroupBy(p => p.Landform)
                .ToDictionary(g => g.Key, g => g.Average(p => p.Value));

            // Create mean-centered rasters
            foreach (var (landform, result) in interpolationCache)
            {
                if (sampleMeans.TryGetValue(landform, out double sampleMean))
                {
                    int sizeX = result.GridSizeX;
                    int sizeY = result.GridSizeY;
                    double[,] deviationValues = new double[sizeY, sizeX];
                    
                    for (int row = 0; row < sizeY; row++)
                    {
                        for (int col = 0; col < sizeX; col++)
                        {

                            deviationValues[row, col] = result.Values[row, col] - sampleMean;
                        }
                    }

                    // deviationValues holds the interpolated “relative‐to‐mean” deviation at grid cell (row, col).
                    deviationCache[landform] = new DeviationResult
                    {
                        DeviationValues = deviationValues,
                        GridSizeX = sizeX,
                        GridSizeY = sizeY,
                        MinX = result.MinX,
                        MaxX = result.MaxX,
                        MinY = result.MinY,
                        MaxY = result.MaxY,
                        MeanSampleValue = sampleMean,
                        GridX = result.GridX,
                        GridY = result.GridY
                    };

                    Console.WriteLine($"✔ Mean-centered raster for {landform} (mean = {sampleMean:F3})");
                }
            }

            return deviationCache;
        }

        /// <summary>
        /// A polygon with a landform code: only these features get a centroid and a prediction.
        /// </summary>
        private static bool HasCentroid(Feature feature) =>
            (feature.Geometry is Polygon || feature.Geometry is MultiPolygon)
            && !string.IsNullOrEmpty(feature.Attributes["LandFormID"]?.ToString());

        /// <summary>
        /// Creates centroid points for visualization and sampling.
        /// - Uses a polylabel-style interior maximum algorithm (better than plain centroid for concave shapes).
        /// - Ensures the point lies strictly inside the polygon, with margin.
        /// - Returns UTM coordinates (using LatLngUTMConverter) for mask overlay operations.
        /// </summary>
        private static List<CentroidData> CreateVisualCentroids(List<Feature> shapefileFeatures)
        {
            var centroids = new List<CentroidData>();
            LatLngUTMConverter utmConverter = new LatLngUTMConverter();

            foreach (var feature in shapefileFeatures)
            {
                if (!HasCentroid(feature)) continue;

                // Get an interior point instead of the mathematical centroid
                // Supports MultiPolygon by selecting internal point of the largest piece
                // 1 meters precise enough
                var interiorPoint = VisualCentroid.PoleOfInaccessibility(feature.Geometry);

                string landformCode = feature.Attributes["LandFormID"]?.ToString();

                var utmPoint = utmConverter.convertLatLngToUtm(interiorPoint.Y, interiorPoint.X);

                centroids.Add(new CentroidData
                {
                    Easting = utmPoint.Easting,
                    Northing = utmPoint.Northing,
                    Landform = landformCode,
                    Geometry = feature.Geometry
                });
            }

            return centroids;
        }

        // Pure compute: specific outputs/formatting done after (mostly used for checking data is correct)
        /// <summary>
        /// Converts a list of UTM-based <see cref="CentroidData"/> entries into interpolated sample values
        /// based on known landform-specific rasters and a mean-based catena model.
        /// </summary>
        /// <param name="centroids">
        /// A list of centroid locations, each referencing a landform code and a UTM coordinate pair.
        /// These are typically used to sample interpolation rasters.
        /// </param>
        /// <param name="deviationCache">
        /// A dictionary mapping landform ID → <see cref="DeviationResult"/>, which holds a 2D raster of 
        /// deviation values (actual value minus mean).  
        /// 
        /// Different landforms require different interpolation rasters because each landform follows a 
        /// distinct catena trajectory — e.g., soil A, soil B, and a transition soil between them. 
        /// Each has unique geology, elevation patterns, water flow, and topography, which means their 
        /// interpolated values cannot be mixed within the same raster.
        /// </param>
        /// <param name="catenaModel">
        /// A dictionary mapping landform ID → predicted mean value (from the catena model).  
        /// These provide the baseline prediction which deviation values are added to.
        /// </param>
        /// <returns>
        /// A list of <see cref="CentroidPrediction"/> entries, each containing:
        /// - The original landform code
        /// - The centroid UTM coordinates  
        /// - The sampled deviation value  
        /// - The catena model’s mean  
        /// - The final computed value (mean + deviation)
        /// Or final value of -1 for error tracking if interpolation data was not found for landform.
        /// </returns>
        /// <remarks>
        /// This method assumes:
        /// - All <paramref name="centroids"/> have valid UTM coordinates and landform codes.
        /// - <paramref name="deviationCache"/> contains interpolated deviation grids for each landform.
        /// - <paramref name="catenaModel"/> contains prediction means for every landform in the centroid list.
        ///
        /// Sampling uses nearest-neighbor logic, locating the grid cell whose X/Y coordinates are closest
        /// to the centroid location. These centroid locations MUST be in the SAME DATUM as your rasters.
        /// If you ever change this (loading a gsRecord), same spacial references need applied to both the original and incoming object.
        /// ---------------
        /// - For generating a MAP: this is called once per nutrient.
        /// - For testing interpolation models or categorical analysis: may be called multiple times using some predefined metric.
        /// It returns one prediction per centroid if called once, but if you generate multiple maps (e.g., for
        /// testing or analysis), this function could be invoked multiple times with different rasters and parameters.
        ///
        /// </remarks>
        private static List<CentroidPrediction> ComputeCentroidValues(
            List<CentroidData> centroids,
            Dictionary<string, DeviationResult> deviationCache,
            Dictionary<string, double> catenaModel)
        {
            // Produces one prediction per centroid, in order, even when the lookup fails, so that
            // index alignment holds.
            var predictions = new List<CentroidPrediction>();

            foreach (var centroid in centroids)
            {
                if (deviationCache.ContainsKey(centroid.Landform) && catenaModel.ContainsKey(centroid.Landform))
                {
                    double deviation = SampleRasterValue(deviationCache[centroid.Landform], centroid.Easting, centroid.Northing);
                    double catenaMean = catenaModel[centroid.Landform];
                    // For example, a catena mean of 12 plus a sampled deviation of -1.5 gives
                    // 10.5.
                    double finalValue = catenaMean + deviation;

                    predictions.Add(new CentroidPrediction
                    {
                        Landform = centroid.Landform,
                        X = centroid.Easting,
                        Y = centroid.Northing,
                        DeviationValue = deviation,
                        MeanValue = catenaMean,
                        FinalValue = finalValue,
                        Geometry = centroid.Geometry
                    });
                }
                else
                {
                    predictions.Add(new CentroidPrediction
                    {
                        Landform = centroid.Landform,
                        X = centroid.Easting,
                        Y = centroid.Northing,
                        DeviationValue = 0.0,
                        MeanValue = 0.0,
                        FinalValue = -1, // Primitive tagging if centroid mapping to landform did not occur.
                        Geometry = centroid.Geometry
                    });
                    Console.WriteLine($"Lookup Failed: {centroid.Landform} deviationCache.ContainsKey={deviationCache.ContainsKey(centroid.Landform)} catenaModel.ContainsKey={catenaModel.ContainsKey(centroid.Landform)}");
                }
            }

            return predictions;
        }

        /// <summary>
        /// Nearest grid node on each axis, searched separately. On a tie the lower index wins, and
        /// points outside the grid snap to the edge node.
        /// </summary>
        private static double SampleRasterValue(DeviationResult deviationResult, double x, double y)
        {
            int columnIndex = 0;
            int rowIndex = 0;
            double minDxFound = Double.MaxValue;
            double minDyFound = Double.MaxValue;

            // find nearest grid column
            for (int i = 0; i < deviationResult.GridX.Length; i++)
            {
                double distance = Math.Abs(deviationResult.GridX[i] - x);
                if (distance < minDxFound)
                {
                    minDxFound = distance;
                    columnIndex = i;
                }
            }
            // find nearest grid row
            for (int i = 0; i < deviationResult.GridY.Length; i++)
            {
                double distance = Math.Abs(deviationResult.GridY[i] - y);
                if (distance < minDyFound)
                    {
                        minDyFound = distance;
                        rowIndex = i;
                    }
            }

            // 2D array access as [row, column] so y then column.
            return deviationResult.DeviationValues[rowIndex, columnIndex];
        }

        private static void SaveConsolidatedFinalResults(
        List<Feature> originalFeatures,
        ConcurrentDictionary<string, List<CentroidPrediction>> allNutrientPredictions,
        string outputDir,
        IPreparedGeometry preparedMask,
        List<Feature> swatZoneFeatures) // Added ZoneID features
        {
            // With no nutrients the method returns without writing any shapefile.
            if (allNutrientPredictions.Count == 0)
            {
                Console.WriteLine("No nutrient predictions to consolidate");
                return;
            }

            // Get unique column names for shapefile in single place
            var uniqueColumnNames = CreateUniqueColumnNames(allNutrientPredictions.Keys.ToList());
            var finalGeometry = preparedMask.Geometry; // unprepared mask geometry used for clipping

            // Prepare ZoneID features for spatial lookup (do once)
            var preparedZones = swatZoneFeatures
                .Select(f => (geometry: PreparedGeometryFactory.Prepare(f.Geometry),
                                         zoneId: f.Attributes["ZoneID"]?.ToString() ?? "0"))
                .ToList();

            var finalFeatures = new List<Feature>();

            int predictionIndex = -1;
            for (int i = 0; i < originalFeatures.Count; i++)
            {
                var feature = originalFeatures[i];
                // Only features that CreateVisualCentroids keeps have a prediction.
                bool hasCentroid = HasCentroid(feature);
                if (hasCentroid)
                    predictionIndex++;
                
                // Step 1: Check intersection
                if (!preparedMask.Intersects(feature.Geometry))
                    continue;

                // Step 2: Get clipped geometry.
                // note: we use the prepared geometry as mask (just intersect), but still need to get the geometry for calculations
                var clippedGeometry = preparedMask.Covers(feature.Geometry)
                    ? feature.Geometry
                    : feature.Geometry.Intersection(finalGeometry);
                if (clippedGeometry.IsEmpty || clippedGeometry is not IPolygonal)
                    continue;

                // Step 3: Create new attributes with original + all nutrients on one shapefile
                var newAttributes = new AttributesTable();
                foreach (var attrName in feature.Attributes.GetNames())
                {
                    newAttributes.Add(attrName, feature.Attributes[attrName]);
                }

                // Add nutrient values
                foreach (var (nutrientName, nutrientPredictions) in allNutrientPredictions)
                {
                    string columnName = uniqueColumnNames[nutrientName];
                    // predictionIndex counts only features that produced a centroid, in the same
                    // order. Features without one get -1, as for a failed lookup.
                    newAttributes.Add(columnName, hasCentroid ? nutrientPredictions[predictionIndex].FinalValue : -1);
                }

                // Find best matching ZoneID for this feature
                string bestZoneId = "0"; // default if no zone matches
                double maxOverlap = 0;

                foreach (var (zonePrepared, zoneId) in preparedZones)
                {
                    if (zonePrepared.Intersects(clippedGeometry))
                    {
                        try
                        {
                            var overlap = zonePrepared.Geometry.Intersection(clippedGeometry);
                            var overlapArea = overlap.Area;

                            if (overlapArea > maxOverlap)
                            {
                                maxOverlap = overlapArea;
                                bestZoneId = zoneId;
                            }
                        }
                        catch
                        {
                            // Skip problematic geometries
                        }
                    }
                }

                // Add ZoneID to the feature
                newAttributes.Add("ZoneID", bestZoneId);

                var finalFeature = new Feature(clippedGeometry, newAttributes);
                finalFeatures.Add(finalFeature);
            }

            // Save final consolidated shapefile
            string finalShpPath = Path.Combine(outputDir, "ConsolidatedNutrientMap.shp");
            if (finalFeatures.Count > 0)
            {
                // When nothing survives clipping, no file is written, but the messages below are
                // still printed.
                Shapefile.WriteAllFeatures(finalFeatures, finalShpPath);
            }

            Console.WriteLine($"Saved consolidated results to {finalShpPath}");
            Console.WriteLine($"Consolidated map contains {allNutrientPredictions.Count} nutrients as columns");
            Console.WriteLine($"Column names truncated to 10 characters for shapefile compatibility");
        }

        private static void SaveConsolidatedFinalResultsOptimized(
           List<BaseFeatureData> baseFeatures,
           ConcurrentDictionary<string, List<CentroidPrediction>> allNutrientPredictions,
           string outputDir)
        {
            if (allNutrientPredictions.Count == 0)
            {
                Console.WriteLine("No nutrient predictions to consolidate");
                return;
            }

            var uniqueColumnNames = CreateUniqueColumnNames(allNutrientPredictions.Keys.ToList());
            var finalFeatures = new List<Feature>();

            // No spatial operations needed here
            for (int i = 0; i < baseFeatures.Count; i++)
            {
                var baseFeature = baseFeatures[i];

                // Copy original attributes
                var newAttributes = new AttributesTable();
                foreach (var attrName in baseFeature.OriginalAttributes.GetNames())
                {
                    newAttributes.Add(attrName, baseFeature.OriginalAttributes[attrName]);
                }

                // Add nutrient values
                foreach (var (nutrientName, nutrientPredictions) in allNutrientPredictions)
                {
                    string columnName = uniqueColumnNames[nutrientName];
                    var prediction = nutrientPredictions[i];
                    newAttributes.Add(columnName, prediction.FinalValue);
                }

                // ZoneID already computed
                newAttributes.Add("ZoneID", baseFeature.ZoneId);

                // Add to results
                finalFeatures.Add(new Feature(baseFeature.ClippedGeometry, newAttributes));
            }

            // Save
            string finalShpPath = Path.Combine(outputDir, "ConsolidatedNutrientMap.shp");
            if (finalFeatures.Count > 0)
            {
                Shapefile.WriteAllFeatures(finalFeatures, finalShpPath);
            }

            Console.WriteLine($"Saved consolidated results to {finalShpPath}");
            Console.WriteLine($"Consolidated map contains {allNutrientPredictions.Count} nutrients as columns");
            Console.WriteLine($"Column names truncated to 10 characters for shapefile compatibility");
        }

        /// <summary>  
        /// Creates unique column names for nutrient predictions by truncating to 10 characters and handling collisions
        /// </summary>  
        private static Dictionary<string, string> CreateUniqueColumnNames(List<string> nutrientNames)
        {
            var columnMapping = new Dictionary<string, string>();
            var usedNames = new HashSet<string>();

            foreach (var nutrientName in nutrientNames)
            {
                // Take first 10 characters
                string truncatedName = nutrientName.Length > 10
                    ? nutrientName.Substring(0, 10)
                    : nutrientName;

                string finalName = truncatedName;
                int collisionCounter = 1;

                // Handle collisions by adding numeric suffix
                while (usedNames.Contains(finalName))
                {
                    // Try to fit number within 10 character limit
                    string suffix = collisionCounter.ToString();
                    int maxPrefixLength = 10 - suffix.Length;
                    string prefix = truncatedName.Length > maxPrefixLength
                        ? truncatedName.Substring(0, maxPrefixLength)
                        : truncatedName;

                    finalName = prefix + suffix;
                    collisionCounter++;
                }

                columnMapping[nutrientName] = finalName;
                usedNames.Add(finalName);
            }

            return columnMapping;
        }
        
        private static void SaveInterpolationGridsAsSurferFiles(
            Dictionary<string, AdvancedInterpolationResult> interpolationCache,
            Dictionary<string, DeviationResult> deviationCache,
            string nutrientName,
            // outputDir: the base output directory for your analysis.
            string outputDir)
        {
            var subfolder = Path.Combine(outputDir, "SurferGrids");
            Directory.CreateDirectory(subfolder);

            foreach (var (landform, result) in interpolationCache)
            {
                string grdPath = Path.Combine(subfolder, $"{nutrientName}_{landform}_interpolated.grd");

                // The bounds passed are the requested extent, not the last grid node, which can
                // lie beyond MaxX and MaxY.
                SurferGrdWriter_REMOVE_ME.WriteBinaryDsbb(
                    raster: result.Values,
                    path: grdPath,
                    xMin: result.MinX,
                    xMax: result.MaxX,
                    yMin: result.MinY,
                    yMax: result.MaxY
                );

                Console.WriteLine($"📤 Wrote Surfer grid: {Path.GetFileName(grdPath)}");
            }

            foreach (var (landform, devResult) in deviationCache)
            {
                string grdPath = Path.Combine(subfolder, $"{nutrientName}_{landform}_deviation.grd");

                SurferGrdWriter_REMOVE_ME.WriteBinaryDsbb(
                    raster: devResult.DeviationValues,
                    path: grdPath,
                    xMin: devResult.MinX,
                    xMax: devResult.MaxX,
                    yMin: devResult.MinY,
                    yMax: devResult.MaxY
                );

                Console.WriteLine($"📤 Wrote deviation grid: {Path.GetFileName(grdPath)}");
            }
        }

        /// <summary>
        /// Creates the CSV subfolder and returns its path. CreateDirectory does nothing if the
        /// folder already exists.
        /// </summary>
        private static string PrepareOutputFolder(string mapOutputFolder)
        {
            var predictionsOutputFolder = Path.Combine(mapOutputFolder, PolygridsCsvFolderName);
            Directory.CreateDirectory(predictionsOutputFolder);
            return predictionsOutputFolder;
        }

        // Shared central data function generating centroid data once; helps eliminate
        // potential data mismatches between different eastings/northings/landform 
        private static List<CentroidData> GenerateSharedCentroidsData(
            List<Feature> lmCodeFeatures,
            LatLngUTMConverter utmConverter)
        {
            var centroids = new List<CentroidData>();
            // Fids are numbered from 1 in feature order.
            const int gridBase = 1;
            int currentFid = gridBase;

            foreach (var feature in lmCodeFeatures)
            {
                // This takes the first attribute value as the numeric land code. It throws if that
                // value is not an integer.
                int lmCode = int.Parse(feature.Attributes.GetValues()[0].ToString());
                var centroid = VisualCentroid.PoleOfInaccessibility(feature.Geometry);
                var utmPoint = utmConverter.convertLatLngToUtm(centroid.Y, centroid.X);

                centroids.Add(new CentroidData
                {
                    Fid = currentFid,
                    LandformCode = lmCode,
                    BRANELORCode = LandformCodes.FromNumericCode(lmCode),
                    Easting = utmPoint.Easting,
                    Northing = utmPoint.Northing
                });

                currentFid++;
            }

            return centroids;
        }
    }
}
