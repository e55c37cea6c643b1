/*
 * Writes diagnostic text files for the stages of the polygrid nutrient map pipeline, and also
 * writes the clipped result shapefile and the CSV inputs shared between nutrients. Each
 * Write*Debug method builds a fixed file name under outputDir and writes a plain-text summary of
 * the object it is given. It then prints the path to the console. The class keeps no state besides
 * its file-name constants, so the methods can be called in any order. SaveFinalResults pairs
 * features with predictions by list position, so both lists must come in the same order.
 */
using JalmeDor.Core.GIS.PolygridsCatena.Models;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Prepared;
using NetTopologySuite.IO.Esri;
using JalmeDor.Core.GIS.Models.Identifiers;

namespace JalmeDor.Core.GIS.MapCreators.NutrientMap
{
    /// <summary>
    /// Debug methods for PolygridsNutrientMapGenerator
    /// </summary>
    internal class PolygridsNutrientMapGenerator_Debug
    {
        // Constants for file naming
        private const string NutrientMapFilePrefix = "NutrientMap_";
        /// <summary>
        /// One centroid file serves all nutrients, unlike the point data, which gets one file per
        /// nutrient.
        /// </summary>
        private const string CentroidsFileName = "Centroids_for_test.csv";
        /// <summary>
        /// Joined with the nutrient key, so a key "P" gives point_data_P.csv.
        /// </summary>
        private const string PointDataFilePrefix = "point_data_";

        /// <summary>
        /// Lists the catena coefficients sorted by landform key, then compares each one with the
        /// plain average of the sampled values for that landform, and finally prints the regression
        /// terms unless the regression failed.
        /// </summary>
        public static void WriteCatenaModelDebug(CatenaModelResult catenaResult, List<PointData> pointData, string outputDir)
        {
            var debugPath = Path.Combine(outputDir, "debug_catena_model.txt");
            // The default StreamWriter constructor overwrites any earlier file, and `using var`
            // disposes the writer when the method returns, which flushes the text to disk.
            using var writer = new StreamWriter(debugPath);
            writer.WriteLine($"Catena Model Results:");
            
            // Coefficients
            foreach (var kvp in catenaResult.Model.OrderBy(x => x.Key))
            {
                writer.WriteLine($"  {kvp.Key}: {kvp.Value:F6}");
            }
            
            // Sample statistics comparison
            var sampleMeans = pointData
                .Where(p => !string.IsNullOrEmpty(p.Landform))
                .GroupBy(p => p.Landform)
                .ToDictionary(g => g.Key, g => g.Average(p => p.Value));
            
            // Only landforms in the model are listed, so a landform that has samples but no model
            // entry does not appear.
            writer.WriteLine($"\nSample means vs Catena model:");
            foreach (var landform in catenaResult.Model.Keys)
            {
                var catenaValue = catenaResult.Model[landform];
                // A model landform with no samples gets NaN, and the difference is NaN too; for
                // example, catena 2.5 against a sample mean of 2.0 prints Diff=0.500000.
                var sampleMean = sampleMeans.ContainsKey(landform) ? sampleMeans[landform] : double.NaN;
                var diff = double.IsNaN(sampleMean) ? double.NaN : catenaValue - sampleMean;
                writer.WriteLine($"  {landform}: Sample={sampleMean:F6}, Catena={catenaValue:F6}, Diff={diff:F6}");
            }
            
            // When the regression failed, the slope and intercept fields are not printed, because
            // the model then holds only sample means.
            if (catenaResult.RegressionFailed)
            {
                writer.WriteLine($"\nRegression coefficients: REGRESSION FAILED - using sample means only");
            }
            else
            {
                writer.WriteLine($"\nRegression coefficients:");
                writer.WriteLine($"  elev_slope={catenaResult.ElevSlope:F6}, elev_int={catenaResult.ElevInt:F6}");
                writer.WriteLine($"  prof_slope={catenaResult.ProfSlope:F6}, prof_int={catenaResult.ProfInt:F6}");
                writer.WriteLine($"  plan_slope={catenaResult.PlanSlope:F6}, plan_int={catenaResult.PlanInt:F6}");
            }
            
            Console.WriteLine($"DEBUG: Catena model saved to {debugPath}");
        }

        /// <summary>
        /// Writes one block per cached landform with its grid dimensions, bounds, axis ranges,
        /// value range and a small corner sample of the grid.
        /// </summary>
        public static void WriteInterpolationDebug(Dictionary<string, AdvancedInterpolationResult> cache, string outputDir)
        {
            var debugPath = Path.Combine(outputDir, "debug_interpolation.txt");
            using var writer = new StreamWriter(debugPath);
            
            writer.WriteLine($"Interpolation cache contains {cache.Count} landforms:");
            
            foreach (var kvp in cache.OrderBy(x => x.Key))
            {
                var interp = kvp.Value;
                writer.WriteLine($"\n{kvp.Key}:");
                writer.WriteLine($"  Grid size: {interp.GridSizeX}x{interp.GridSizeY}");
                writer.WriteLine($"  Bounds: X[{interp.MinX:F2}, {interp.MaxX:F2}] Y[{interp.MinY:F2}, {interp.MaxY:F2}]");
                // Min and Max throw InvalidOperationException if an axis array is empty.
                writer.WriteLine($"  GridX range: [{interp.GridX.Min():F2}, {interp.GridX.Max():F2}] ({interp.GridX.Length} points)");
                writer.WriteLine($"  GridY range: [{interp.GridY.Min():F2}, {interp.GridY.Max():F2}] ({interp.GridY.Length} points)");
                // Values is a rectangular array, so Cast<double>() is used to enumerate every cell
                // for Min and Max.
                writer.WriteLine($"  Value range: [{interp.Values.Cast<double>().Min():F3}, {interp.Values.Cast<double>().Max():F3}]");
                
                // Sample some values
                writer.WriteLine($"  Sample values:");
                // The sample is the top-left corner of at most 3 by 3 cells, with i indexing rows
                // (Y) and j columns (X), so Values is read as [y, x]; a grid with GridSizeX=5 and
                // GridSizeY=2 prints 2×3 = 6 values.
                for (int i = 0; i < Math.Min(3, interp.GridSizeY); i++)
                {
                    for (int j = 0; j < Math.Min(3, interp.GridSizeX); j++)
                    {
                        writer.WriteLine($"    [{i},{j}] = {interp.Values[i, j]:F3}");
                    }
                }
            }
            
            Console.WriteLine($"DEBUG: Interpolation details saved to {debugPath}");
        }

        /// <summary>
        /// Same layout as the interpolation dump, but for the deviation grids and the mean sample
        /// value each deviation is measured against.
        /// </summary>
        public static void WriteDeviationDebug(Dictionary<string, DeviationResult> cache, string outputDir)
        {
            var debugPath = Path.Combine(outputDir, "debug_deviation_rasters.txt");
            using var writer = new StreamWriter(debugPath);
            
            writer.WriteLine($"Deviation cache contains {cache.Count} landforms:");
            
            foreach (var kvp in cache.OrderBy(x => x.Key))
            {
                var deviation = kvp.Value;
                writer.WriteLine($"\n{kvp.Key}:");
                writer.WriteLine($"  Mean sample value: {deviation.MeanSampleValue:F6}");
                writer.WriteLine($"  Grid size: {deviation.GridSizeX}x{deviation.GridSizeY}");
                // The deviation range is taken over every cell of the rectangular array.
                writer.WriteLine($"  Deviation range: [{deviation.DeviationValues.Cast<double>().Min():F3}, {deviation.DeviationValues.Cast<double>().Max():F3}]");
                
                // Sample deviations
                writer.WriteLine($"  Sample deviations:");
                for (int i = 0; i < Math.Min(3, deviation.GridSizeY); i++)
                {
                    for (int j = 0; j < Math.Min(3, deviation.GridSizeX); j++)
                    {
                        writer.WriteLine($"    [{i},{j}] = {deviation.DeviationValues[i, j]:F3}");
                    }
                }
            }
            
            Console.WriteLine($"DEBUG: Deviation details saved to {debugPath}");
        }

        /// <summary>
        /// Writes the known and unknown landform lists, then the elevation, profile and plan
        /// features from the catena lookup table.
        /// </summary>
        public static void WriteLandformAnalysisDebug(List<string> known, List<string> unknown, string outputDir)
        {
            var debugPath = Path.Combine(outputDir, "debug_landform_analysis.txt");
            using var writer = new StreamWriter(debugPath);
            
            writer.WriteLine($"Known landforms ({known.Count}): {string.Join(", ", known)}");
            writer.WriteLine($"Unknown landforms ({unknown.Count}): {string.Join(", ", unknown)}");
            
            writer.WriteLine($"\nLandform lookup table:");
            // The table follows the order of LandformCodes.All, and any code that has no lookup
            // entry is skipped without a line.
            foreach (var code in LandformCodes.All)
            {
                if (CatenaModelBuilder.LandformLookup.ContainsKey(code))
                {
                    var features = CatenaModelBuilder.LandformLookup[code];
                    writer.WriteLine($"  {code}: Elevation={features.Elevation}, Profile={features.Profile}, Plan={features.Plan}");
                }
            }
            
            Console.WriteLine($"DEBUG: Landform analysis saved to {debugPath}");
        }

        /// <summary>
        /// Writes the point count, the coordinate and value bounds, the per-landform counts and
        /// means, and the first ten points.
        /// </summary>
        public static void WritePointDataDebug(List<PointData> points, string outputDir)
        {
            var debugPath = Path.Combine(outputDir, "debug_point_data.txt");
            using var writer = new StreamWriter(debugPath);
            
            writer.WriteLine($"Point Data Count: {points.Count}");
            writer.WriteLine($"Bounds:");
            // Min and Max throw on an empty list, so this method needs at least one point.
            writer.WriteLine($"  X: [{points.Min(p => p.X):F2}, {points.Max(p => p.X):F2}]");
            writer.WriteLine($"  Y: [{points.Min(p => p.Y):F2}, {points.Max(p => p.Y):F2}]");
            writer.WriteLine($"  Values: [{points.Min(p => p.Value):F3}, {points.Max(p => p.Value):F3}]");
            
            // Landform distribution
            var landformGroups = points.GroupBy(p => p.Landform).OrderBy(g => g.Key);
            // Unlike the catena comparison, points with a null or empty landform are not filtered
            // out here; they form their own group.
            writer.WriteLine($"\nLandform distribution:");
            foreach (var group in landformGroups)
            {
                writer.WriteLine($"  {group.Key}: {group.Count()} points, mean value = {group.Average(p => p.Value):F3}");
            }
            
            // Sample points
            writer.WriteLine($"\nFirst 10 points:");
            // Points are shown in list order, up to ten.
            for (int i = 0; i < Math.Min(10, points.Count); i++)
            {
                var p = points[i];
                writer.WriteLine($"  Point {i}: X={p.X:F2}, Y={p.Y:F2}, Value={p.Value:F3}, Landform={p.Landform}");
            }
            
            Console.WriteLine($"DEBUG: Point data info saved to {debugPath}");
        }

        /// <summary>
        /// Clips each polygrid cell to the mask, adds three prediction columns and writes the
        /// survivors to a shapefile named after the nutrient.
        /// </summary>
        private static void SaveFinalResults(List<Feature> originalFeatures, List<CentroidPrediction> predictions,
            string nutrientName, string outputDir, IPreparedGeometry preparedMask)
        {
            var valuedFeatures = new List<Feature>();
            // The prepared mask only speeds up predicate tests, so the raw geometry is kept for
            // the Intersection call.
            var unionBoundary = preparedMask.Geometry;

            for (var i = 0; i < originalFeatures.Count; i++)
            {
                var feature = originalFeatures[i];

                // Optimization: Only process if it intersects the boundary
                if (preparedMask.Intersects(feature.Geometry))
                {
                    // Optimization: Don't clip if it's fully inside (Covers)
                    var geom = preparedMask.Covers(feature.Geometry)
                        ? feature.Geometry
                        : feature.Geometry.Intersection(unionBoundary);

                    // An intersection can come out empty, or as a line or point when a cell only
                    // touches the boundary, and such cells are left out of the output.
                    if (!geom.IsEmpty && geom is IPolygonal)
                    {
                        // Attributes are copied into a new table, so the input features are left
                        // unchanged.
                        var newAttrs = new AttributesTable();
                        foreach (var name in feature.Attributes.GetNames())
                            newAttrs.Add(name, feature.Attributes[name]);

                        // Predictions are matched to features by position, not by an id; with 100
                        // features and 90 predictions, features 90 to 99 get 0.0 in all three
                        // columns.
                        if (i < predictions.Count)
                        {
                            var pred = predictions[i];
                            // Field names stay within the 10-character dBase limit, which is why
                            // the final value column is spelled final_valu.
                            newAttrs.Add("deviation_", pred.DeviationValue);
                            newAttrs.Add("mean_value", pred.MeanValue);
                            newAttrs.Add("final_valu", pred.FinalValue);
                        }
                        else
                        {
                            newAttrs.Add("deviation_", 0.0);
                            newAttrs.Add("mean_value", 0.0);
                            newAttrs.Add("final_valu", 0.0);
                        }

                        valuedFeatures.Add(new Feature(geom, newAttrs));
                    }
                }
            }

            string sPath = Path.Combine(outputDir, NutrientMapFilePrefix + nutrientName + ".shp");
            // If no cell survives clipping, no file is written, but the save message is still
            // printed.
            if (valuedFeatures.Count > 0)
            {
                Shapefile.WriteAllFeatures(valuedFeatures, sPath);
            }
            Console.WriteLine("Saved results to " + sPath);
            Console.WriteLine("Column names truncated to 10 characters for shapefile compatibility");
        }

        /// <summary>
        /// Writes the feature count, the overall bounds of every vertex, and the LMCode and
        /// LandFormID of the first five features.
        /// </summary>
        private static void WriteShapefileDebug(List<Feature> features, string outputDir)
        {
            var debugPath = Path.Combine(outputDir, "debug_shapefile_info.txt");
            using var writer = new StreamWriter(debugPath);

            writer.WriteLine($"Shapefile Features: {features.Count}");

            // Calculate bounds from all coordinates
            var allGeometries = new List<Coordinate>();
            foreach (var feature in features)
            {
                // The bounds come from all vertices of all features, so Min and Max throw if the
                // list ends up empty.
                allGeometries.AddRange(feature.Geometry.Coordinates);
            }

            writer.WriteLine($"Bounds calculation:");
            writer.WriteLine($"GlobalXMin: {allGeometries.Min(c => c.X):F2}");
            writer.WriteLine($"GlobalYMin: {allGeometries.Min(c => c.Y):F2}");
            writer.WriteLine($"GlobalXMax: {allGeometries.Max(c => c.X):F2}");
            writer.WriteLine($"GlobalYMax: {allGeometries.Max(c => c.Y):F2}");

            writer.WriteLine($"\nFirst 5 features:");
            for (int i = 0; i < Math.Min(5, features.Count); i++)
            {
                var feature = features[i];
                // The null-conditional operator makes a null attribute value print as empty.
                var lmCode = feature.Attributes["LMCode"]?.ToString();
                var landformId = feature.Attributes["LandFormID"]?.ToString();
                writer.WriteLine($"  Feature {i}: LMCode={lmCode}, LandFormID={landformId}");
            }

            Console.WriteLine($"DEBUG: Shapefile info saved to {debugPath}");
        }

        /// <summary>
        /// Writes the predicted mean and deviation summary for each unknown landform, in sorted
        /// order.
        /// </summary>
        private static void WritePredictionDebug(Dictionary<string, DeviationResult> cache,
            List<string> unknownLandforms, string outputDir)
        {
            var debugPath = Path.Combine(outputDir, "debug_predictions.txt");
            using var writer = new StreamWriter(debugPath);

            writer.WriteLine($"Predicted {unknownLandforms.Count} unknown landforms:");

            foreach (var landform in unknownLandforms.OrderBy(x => x))
            {
                // A landform that was meant to be predicted but has no cache entry is flagged
                // instead of skipped.
                if (cache.ContainsKey(landform))
                {
                    var deviation = cache[landform];
                    writer.WriteLine($"\n{landform}:");
                    writer.WriteLine($"  Predicted mean: {deviation.MeanSampleValue:F6}");
                    writer.WriteLine($"  Grid size: {deviation.GridSizeX}x{deviation.GridSizeY}");
                    writer.WriteLine(
                        $"  Deviation range: [{deviation.DeviationValues.Cast<double>().Min():F3}, {deviation.DeviationValues.Cast<double>().Max():F3}]");
                }
                else
                {
                    writer.WriteLine($"\n{landform}: MISSING from cache!");
                }
            }

            Console.WriteLine($"DEBUG: Prediction details saved to {debugPath}");
        }

        /// <summary>
        /// Writes the centroid and prediction counts, the centroids per landform, the first ten
        /// predictions, and the range and mean of the final values.
        /// </summary>
        private static void WriteCentroidDebug(List<CentroidData> centroids, List<CentroidPrediction> predictions,
            string outputDir)
        {
            var debugPath = Path.Combine(outputDir, "debug_centroids.txt");
            using var writer = new StreamWriter(debugPath);

            writer.WriteLine($"Created {centroids.Count} centroids");
            writer.WriteLine($"Generated {predictions.Count} predictions");

            // Centroid details
            var groups = centroids.GroupBy(c => c.Landform).OrderBy(g => g.Key);
            writer.WriteLine($"\nCentroids by landform:");
            foreach (var group in groups)
            {
                writer.WriteLine($"  {group.Key}: {group.Count()} centroids");
            }

            // Sample predictions
            writer.WriteLine($"\nFirst 10 predictions:");
            for (int i = 0; i < Math.Min(10, predictions.Count); i++)
            {
                var pred = predictions[i];
                writer.WriteLine(
                    $"  {i}: {pred.Landform} at ({pred.X:F1},{pred.Y:F1}) = {pred.FinalValue:F3} (mean={pred.MeanValue:F3}, dev={pred.DeviationValue:F3})");
            }

            // Statistics
            writer.WriteLine($"\nPrediction statistics:");
            // Min, Max and Average throw on an empty sequence, so the statistics are only written
            // when there is at least one prediction.
            if (predictions.Count > 0)
            {
                writer.WriteLine($"  Final values: [{predictions.Min(p => p.FinalValue):F3}, {predictions.Max(p => p.FinalValue):F3}]");
                writer.WriteLine($"  Mean of final values: {predictions.Average(p => p.FinalValue):F3}");
            }

            Console.WriteLine($"DEBUG: Centroid details saved to {debugPath}");
        }

        /// <summary>
        /// Gives every nutrient the same centroid set while keeping its own point data, by
        /// replacing each NutrientData entry.
        /// </summary>
        private static void AssignSharedCentroidsToNutrients(Dictionary<string, NutrientData> nutrientMapsData,
            List<CentroidData> sharedCentroidsData)
        {
            // The keys are copied with ToList so the loop does not enumerate the dictionary while
            // its entries are being replaced.
            foreach (var nutrient in nutrientMapsData.Keys.ToList())
            {
                // Create a new list with the same centroids for this nutrient
                nutrientMapsData[nutrient] = new NutrientData(
                    nutrientMapsData[nutrient].PointsData,
                    sharedCentroidsData.ToList()
                );
            }
        }

        /// <summary>
        /// Writes the single shared centroid CSV first, then one point-data CSV per nutrient, all
        /// into the same folder.
        /// </summary>
        private static void WriteCsvFiles(string polygridsCsvFolder, Dictionary<string, NutrientData> nutrientMapsData,
            List<CentroidData> sharedCentroidsData)
        {
            WriteCentroidsFile(polygridsCsvFolder, sharedCentroidsData);
            WritePointDataFiles(polygridsCsvFolder, nutrientMapsData);
        }

        private static void WriteCentroidsFile(string polygridsCsvFolder, List<CentroidData> centroidsData)
        {
            // The header order fid, LandformCode, easting, northing, BRANELORCode matches the
            // order of the fields in each row below.
            using var writer = new StreamWriter(Path.Combine(polygridsCsvFolder, CentroidsFileName));
            writer.WriteLine("fid,LandformCode,easting,northing,BRANELORCode");
            foreach (var centroid in centroidsData)
            {
                writer.WriteLine(
                    $"{centroid.Fid},{centroid.LandformCode},{centroid.Easting},{centroid.Northing},{centroid.BRANELORCode}");
            }
        }

        /// <summary>
        /// Opens one file for each dictionary entry, named from the nutrient key, and disposes it
        /// at the end of that iteration.
        /// </summary>
        private static void WritePointDataFiles(string polygridsCsvFolder, Dictionary<string, NutrientData> nutrientMapsData)
        {
            foreach (var nutrientMap in nutrientMapsData)
            {
                string nutrient = nutrientMap.Key;
                var pointData = nutrientMap.Value.PointsData;

                using var writer = new StreamWriter(Path.Combine(polygridsCsvFolder, $"{PointDataFilePrefix}{nutrient}.csv"));
                writer.WriteLine("x,y,value,landform");
                foreach (var point in pointData)
                {
                    // Coordinates are rounded to whole units with F0, so 512345.67 is written as
                    // 512346, while the value is written with its default formatting.
                    writer.WriteLine($"{point.X:F0},{point.Y:F0},{point.Value},{point.Landform}");
                }
            }
        }
    }
}
