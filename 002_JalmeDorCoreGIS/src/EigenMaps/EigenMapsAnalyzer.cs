/*
 * Runs a leave-one-out sensitivity test on gridded nutrient surfaces to find sample points whose
 * removal changes the first principal-component map the most. Analyze walks each nutrient folder
 * under the root and hands it to AnalyzeNutrient. AnalyzeNutrient builds a baseline PC1 map from
 * every landform grid. For each LOO folder it then builds a PC1 map, matches its sign to the
 * baseline, correlates it with the baseline, converts the correlations to z-scores, flags
 * unusually low ones and writes CSV and text reports. LoadGrids, ExtractPC1, AlignSign and
 * ComputeCorrelation are stateless helpers that pass plain arrays between these steps.
 */
using System.Diagnostics;
using JalmeDor.Core.GIS.EigenMaps.Models;
using JalmeDor.Core.GIS.EigenMaps.Services;
using JalmeDor.Core.GIS.EigenMaps.IO;

namespace JalmeDor.Core.GIS.EigenMaps
{
    /// <summary>
    /// Leave-one-out (LOO) eigenmap correlation analysis for nutrient grids.
    ///
    /// Identifies influential sample points by comparing the PC1 eigenmap of the
    /// baseline grids (all sample points) with the PC1 eigenmap of each LOO iteration
    /// (one sample point removed).
    ///
    /// Algorithm steps (per nutrient):
    ///  STEP 1 – Load baseline GRD grids for all landforms → PCA (1 component) → PC1 eigenmap.
    ///  STEP 2 – For each LOO_point_N folder: PCA → sign-aligned PC1 → correlation with baseline.
    ///  STEP 3 – Z-scores of the LOO correlations.
    ///  STEP 4 – Points with z below the threshold are flagged (more than 5 = diffuse influence, none flagged).
    ///  STEP 5 – CSV results and text summary.
    /// </summary>
    public class EigenMapsAnalyzer
    {
        /// <summary>
        /// One sample location, looked up by zero-based position when a flagged point is sampled on
        /// its own LOO grid; X and Y must be in the grid's coordinate space and Landform must match
        /// the landform part of the interpolated grid file name.
        /// </summary>
        public record PointInfo(double X, double Y, string Landform);
        /// <summary>
        /// PointIndex is the LOO folder number minus one, so folder LOO_point_4 yields index 3;
        /// PredictedValue is NaN when the point's LOO grid could not be sampled.
        /// </summary>
        public record OutlierInfo(int PointIndex, double ZScore, double PredictedValue);
        /// <summary>
        /// Mutable so that ZScore can be filled in after every correlation is known; instances are
        /// compared by reference when checking membership in the flagged list.
        /// </summary>
        private class LooResult
        {
            public string PointId { get; set; } = "";
            public double Correlation { get; set; }
            public double ZScore { get; set; }
        }

        /// <summary>
        /// Run LOO eigenmap analysis for all nutrient folders.
        /// </summary>
        public Dictionary<string, List<OutlierInfo>> Analyze(
            string root,
            Dictionary<string, List<PointInfo>> nutrientPointData)
        {
            // Returned even on early exits, so callers get an empty dictionary rather than null
            // when the root or its nutrient folders are missing.
            var allResults = new Dictionary<string, List<OutlierInfo>>();

            // The outer handler only catches failures outside the per-nutrient loop, such as
            // directory enumeration errors; whatever results were gathered before the failure are
            // still returned.
            try
            {
                Console.WriteLine("═══════════════════════════════════════════════════════════");
                Console.WriteLine("  EigenMaps - LOO Eigenmap Correlation Analysis");
                Console.WriteLine("  Identifies influential sample points via eigenmap sensitivity");
                Console.WriteLine("═══════════════════════════════════════════════════════════\n");

                // Check if folder exists
                if (!Directory.Exists(root))
                {
                    Console.WriteLine($"❌ EigenMaps folder not found.");
                    Console.WriteLine($"   Expected: {root}");
                    Console.WriteLine("\n📁 Run the test to generate data first!");
                    return allResults;
                }

                // Get all nutrient folders
                var nutrientFolders = Directory.GetDirectories(root)
                    .Where(d => Directory.Exists(Path.Combine(d, "baseline")))
                    .OrderBy(d => d)
                    .ToList();

                // A subfolder counts as a nutrient only if it has a baseline subfolder, so
                // unrelated folders under the root are ignored silently.
                if (nutrientFolders.Count == 0)
                {
                    Console.WriteLine($"❌ No nutrient folders found.");
                    Console.WriteLine($"   Looking for folders with 'baseline' subfolder in: {root}");
                    Console.WriteLine("\n📁 Expected structure:");
                    Console.WriteLine("   Desktop/EigenMaps/");
                    Console.WriteLine("     P_M3/");
                    Console.WriteLine("       baseline/");
                    Console.WriteLine("       LOO_point_1/");
                    Console.WriteLine("       ...");
                    Console.WriteLine("     K_Consolidated/");
                    Console.WriteLine("       baseline/");
                    Console.WriteLine("       ...");
                    return allResults;
                }

                Console.WriteLine($"Found {nutrientFolders.Count} nutrient(s) to analyze:\n");
                foreach (var folder in nutrientFolders)
                {
                    Console.WriteLine($"  • {Path.GetFileName(folder)}");
                }
                Console.WriteLine();

                // Process each nutrient
                foreach (var nutrientFolder in nutrientFolders)
                {
                    var nutrientName = Path.GetFileName(nutrientFolder);

                    Console.WriteLine($"\n{'═',63}");
                    Console.WriteLine($"  Analyzing: {nutrientName}");
                    Console.WriteLine($"{'═',63}\n");

                    try
                    {
                        // A nutrient with no entry in the point dictionary gets a null list, which
                        // later leaves every predicted value as NaN instead of failing.
                        nutrientPointData.TryGetValue(nutrientName, out var pointData);
                        var results = AnalyzeNutrient(nutrientFolder, nutrientName, pointData);
                        allResults[nutrientName] = results;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"\n❌ Failed to analyze {nutrientName}: {ex.Message}\n");
                        // Storing an empty list keeps a key for every nutrient folder, so callers
                        // can tell "analysed, nothing flagged or failed" from "not present".
                        allResults[nutrientName] = new List<OutlierInfo>();
                    }
                }

                Console.WriteLine($"\n{'═',63}");
                Console.WriteLine($"  ✔ All Analyses Complete!");
                Console.WriteLine($"{'═',63}\n");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"\n💥 Fatal Error: {ex.Message}");
                Console.WriteLine($"   Stack trace: {ex.StackTrace}");
            }

            return allResults;
        }

        // ── LOO Analysis ───────────────────────────────────────────────────────

        /// <summary>
        /// Run the LOO eigenmap correlation analysis for one nutrient.
        /// </summary>
        private static List<OutlierInfo> AnalyzeNutrient(string nutrientFolder, string nutrientName, List<PointInfo> pointData)
        {
            var totalSw = Stopwatch.StartNew();
            var baselinePath = Path.Combine(nutrientFolder, "baseline");

            if (!Directory.Exists(baselinePath))
            {
                Console.WriteLine($"❌ Baseline folder not found: {baselinePath}");
                return new List<OutlierInfo>();
            }

            // ── STEP 1: Baseline model ─────────────────────────────────────────
            Console.WriteLine("📌 STEP 1: Loading baseline model (all sample points)...\n");
            var stepSw = Stopwatch.StartNew();

            // Files ending in .dsaa.grd are excluded; the remaining files are sorted so the
            // landform order is the same between baseline and LOO folders.
            var gridPaths = Directory.GetFiles(baselinePath, "*.grd")
                .Where(f => !f.EndsWith(".dsaa.grd"))
                .OrderBy(f => f)
                .ToList();

            if (gridPaths.Count == 0)
            {
                Console.WriteLine($"❌ No .grd files found in {baselinePath}");
                return new List<OutlierInfo>();
            }

            Console.WriteLine($"   Found {gridPaths.Count} landform grids:");
            foreach (var gp in gridPaths)
            {
                Console.WriteLine($"     • {Path.GetFileName(gp)}");
            }

            var baselineGrids = LoadGrids(gridPaths, "baseline");
            // One component is requested because only PC1 is compared; its variance share is read
            // later from Variance[0].
            var baselineAnalysis = SpatialPca.AnalyzeSpatialTrends(baselineGrids, 1);
            // The baseline PC1 is the reference for both sign alignment and correlation of every
            // LOO map, so it must be computed before STEP 2.
            var baselinePC1 = ExtractPC1(baselineAnalysis);

            Console.WriteLine("\n   ✔ Baseline PC1 eigenmap computed");
            Console.WriteLine($"     Shape: {baselinePC1.GetLength(0)} x {baselinePC1.GetLength(1)}");
            Console.WriteLine($"     Variance explained: {baselineAnalysis.Pca.Variance[0]:P2}");

            var baselineOutPath = Path.Combine(nutrientFolder, $"{nutrientName}_baseline_PC1_eigenmap.grd");
            // The output extents come from whichever grid the dictionary yields first, so the
            // written eigenmap assumes that all landform grids share one extent.
            var metadata = baselineGrids.Values.First().Metadata;
            SurferGrdWriter.WriteBinaryDsbb(baselinePC1, baselineOutPath,
                Convert.ToDouble(metadata["xMin"]),
                Convert.ToDouble(metadata["xMax"]),
                Convert.ToDouble(metadata["yMin"]),
                Convert.ToDouble(metadata["yMax"]));
            Console.WriteLine($"   📤 Saved: {Path.GetFileName(baselineOutPath)}");
            Console.WriteLine($"   ⏱ Baseline completed in {stepSw.Elapsed.TotalSeconds:F2}s");

            // ── STEP 2: Leave-one-out iterations ───────────────────────────────
            Console.WriteLine("\n📌 STEP 2: Running leave-one-out iterations...\n");
            stepSw.Restart();

            // Folder names sort as strings, so LOO_point_10 comes before LOO_point_2; this affects
            // only the console order, since the reports are re-sorted by z-score.
            var looFolders = Directory.GetDirectories(nutrientFolder)
                .Where(d => Path.GetFileName(d).StartsWith("LOO_point_"))
                .OrderBy(d => d)
                .ToList();

            if (looFolders.Count == 0)
            {
                Console.WriteLine("❌ No LOO folders found (expected: LOO_point_1, LOO_point_2, etc.)");
                return new List<OutlierInfo>();
            }

            Console.WriteLine($"   Found {looFolders.Count} LOO iterations");

            var looResults = new List<LooResult>();

            foreach (var looFolder in looFolders)
            {
                var looName = Path.GetFileName(looFolder);
                // The remaining suffix is kept as text here and parsed as a one-based number only
                // for flagged points at the end.
                var pointId = looName.Replace("LOO_point_", "");

                var looGridPaths = Directory.GetFiles(looFolder, "*.grd")
                    .Where(f => !f.EndsWith(".dsaa.grd"))
                    .OrderBy(f => f)
                    .ToList();

                // Only the number of grids is compared with the baseline, not their names; a
                // folder with a different count would give a PCA over a different set of layers,
                // so it is left out of the statistics.
                if (looGridPaths.Count != gridPaths.Count)
                {
                    Console.WriteLine($"   ⚠ Skipping {looName}: grid count mismatch ({looGridPaths.Count} vs {gridPaths.Count})");
                    continue;
                }

                try
                {
                    var looAnalysis = SpatialPca.AnalyzeSpatialTrends(LoadGrids(looGridPaths, looName), 1);
                    // Eigenvectors are defined only up to sign, so without alignment an otherwise
                    // identical LOO map could correlate at about -1 and look like the strongest
                    // outlier.
                    var looPC1 = AlignSign(ExtractPC1(looAnalysis), baselinePC1);
                    // Values near 1 mean that removing the point barely changed the PC1 pattern;
                    // lower values mean that the point shaped it more.
                    var correlation = ComputeCorrelation(looPC1, baselinePC1);

                    looResults.Add(new LooResult { PointId = pointId, Correlation = correlation });
                    Console.WriteLine($"   ✔ {looName}: r = {correlation:F6}");
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"   ❌ {looName}: {ex.Message}");
                }
            }

            if (looResults.Count == 0)
            {
                Console.WriteLine("\n❌ No LOO results generated");
                return new List<OutlierInfo>();
            }

            Console.WriteLine(
                $"   ⏱ LOO iterations completed in {stepSw.Elapsed.TotalSeconds:F2}s " +
                $"({stepSw.Elapsed.TotalSeconds / looResults.Count:F2}s per iteration)");

            // ── STEP 3: Z-scores ───────────────────────────────────────────────
            Console.WriteLine("\n📌 STEP 3: Computing z-scores...\n");

            // A failed or skipped iteration has no entry here, so the mean and spread cover only
            // the iterations that succeeded.
            var correlations = looResults.Select(r => r.Correlation).ToArray();
            double mean = correlations.Average();
            // Population standard deviation, dividing by the count: for correlations 1.0, 1.0 and
            // 0.7 the mean is 0.9, the squared deviations average 0.02, and std is about 0.1414.
            double std = Math.Sqrt(correlations.Select(c => Math.Pow(c - mean, 2)).Average());

            foreach (var result in looResults)
            {
                // In the example above the 0.7 iteration gets z = -0.2 / 0.1414 ≈ -1.41. With
                // population std, one low value among n iterations reaches at most -√(n-1), so
                // with five or fewer results nothing can fall below -2.
                result.ZScore = (result.Correlation - mean) / std;
            }

            Console.WriteLine($"   Mean correlation: {mean:F6}");
            Console.WriteLine($"   Std deviation:    {std:F6}");

            // ── STEP 4: Influential outliers ───────────────────────────────────
            Console.WriteLine("\n📌 STEP 4: Identifying influential outliers...\n");

            // Only low z-scores matter, because an influential point lowers the correlation;
            // unusually high correlations are never flagged.
            double threshold = -2.0;
            var belowThreshold = looResults
                .Where(r => r.ZScore < threshold)
                .OrderBy(r => r.ZScore)
                .ToList();

            Console.WriteLine($"   Threshold: z < {threshold:F1}");
            Console.WriteLine($"   Points below threshold: {belowThreshold.Count}");

            List<LooResult> flagged;
            var diffuseInfluence = false;

            // Six or more points below the threshold are treated as a spread-out effect rather
            // than isolated outliers, so the flagged list is left empty, and the summary reports
            // this case separately.
            if (belowThreshold.Count > 5)
            {
                Console.WriteLine("   ⚠ More than 5 extreme points detected → DIFFUSE INFLUENCE");
                Console.WriteLine("     No isolated outliers will be flagged.");
                flagged = new List<LooResult>();
                diffuseInfluence = true;
            }
            else if (belowThreshold.Count > 0)
            {
                // The flagged list keeps the ascending z order from belowThreshold, so the most
                // influential point is listed first in both the console and the summary.
                flagged = belowThreshold;
                Console.WriteLine($"   ✔ {flagged.Count} influential outlier(s) identified:");
                foreach (var result in flagged)
                {
                    Console.WriteLine($"     • Point {result.PointId}: z = {result.ZScore:F3}, r = {result.Correlation:F6}");
                }
            }
            else
            {
                flagged = new List<LooResult>();
                Console.WriteLine("   ✔ No influential outliers detected (all z-scores within normal range)");
            }

            // ── STEP 5: Output files ───────────────────────────────────────────
            Console.WriteLine("\n📌 STEP 5: Writing output files...\n");

            var csvPath = Path.Combine(nutrientFolder, $"{nutrientName}_loo_results.csv");
            using (var writer = new StreamWriter(csvPath))
            {
                writer.WriteLine("PointID,Correlation,ZScore,Flagged");
                // Every successful iteration is written, not only the flagged ones, sorted from
                // most to least influential.
                foreach (var result in looResults.OrderBy(r => r.ZScore))
                {
                    // Contains matches the same LooResult instances, since flagged is built from
                    // looResults itself.
                    var isFlagged = flagged.Contains(result) ? "YES" : "NO";
                    writer.WriteLine($"{result.PointId},{result.Correlation:F8},{result.ZScore:F6},{isFlagged}");
                }
            }

            Console.WriteLine("   📄 " + Path.GetFileName(csvPath));

            var summaryPath = Path.Combine(nutrientFolder, $"{nutrientName}_loo_summary.txt");
            using (var writer = new StreamWriter(summaryPath))
            {
                writer.WriteLine("═══════════════════════════════════════════════════════════");
                writer.WriteLine("  EigenMaps - LOO Eigenmap Correlation Analysis Summary");
                // The local clock time is stamped in the summary, so two runs over the same data
                // never give byte-identical summary files.
                writer.WriteLine($"  Generated: {DateTime.Now:yyyy-MM-dd HH:mm:ss}");
                writer.WriteLine("═══════════════════════════════════════════════════════════\n");
                writer.WriteLine($"Total LOO iterations: {looResults.Count}");
                writer.WriteLine($"Baseline landforms:   {gridPaths.Count}");
                writer.WriteLine($"PC1 variance:         {baselineAnalysis.Pca.Variance[0]:P2}\n");
                writer.WriteLine("Correlation Statistics:");
                writer.WriteLine($"  Mean:      {mean:F6}");
                writer.WriteLine($"  Std Dev:   {std:F6}");
                writer.WriteLine($"  Min:       {correlations.Min():F6}");
                writer.WriteLine($"  Max:       {correlations.Max():F6}\n");
                writer.WriteLine("Outlier Detection:");
                writer.WriteLine($"  Threshold: z < {threshold:F1}");

                if (diffuseInfluence)
                {
                    writer.WriteLine($"  Result:    DIFFUSE INFLUENCE ({belowThreshold.Count} points below threshold)");
                    writer.WriteLine("             No isolated outliers flagged (>5 extreme points detected)");
                }
                else if (flagged.Count > 0)
                {
                    writer.WriteLine($"  Result:    {flagged.Count} INFLUENTIAL OUTLIER(S) IDENTIFIED\n");
                    writer.WriteLine("Flagged Points (ranked by influence):");
                    foreach (var result in flagged)
                    {
                        writer.WriteLine($"  Point {result.PointId}:");
                        writer.WriteLine($"    Z-score:     {result.ZScore:F6}");
                        writer.WriteLine($"    Correlation: {result.Correlation:F6}");
                    }
                }
                else
                {
                    writer.WriteLine("  Result:    NO INFLUENTIAL OUTLIERS DETECTED");
                    writer.WriteLine("             All z-scores within normal range");
                }

                writer.WriteLine("\n" + new string('─', 63));
                writer.WriteLine("Ranked Points (lowest z-score = highest influence):\n");
                writer.WriteLine($"{"Rank",-6} {"PointID",-15} {"Correlation",-15} {"Z-Score",-12} {"Status",-10}");
                writer.WriteLine(new string('─', 63));

                var rank = 1;
                // The rank is 1 for the lowest z-score and goes up by one per row, so it matches
                // the CSV order.
                foreach (var result in looResults.OrderBy(r => r.ZScore))
                {
                    var status = flagged.Contains(result) ? "OUTLIER" : "Normal";
                    writer.WriteLine($"{rank,-6} {result.PointId,-15} {result.Correlation,-15:F6} {result.ZScore,-12:F6} {status,-10}");
                    rank++;
                }
            }

            Console.WriteLine("   📄 " + Path.GetFileName(summaryPath));

            totalSw.Stop();

            Console.WriteLine($"\n   ✔ {nutrientName} Analysis Complete!");
            Console.WriteLine($"      Results: {Path.GetFileName(csvPath)}");
            Console.WriteLine($"      Summary: {Path.GetFileName(summaryPath)}");
            Console.WriteLine($"      ⏱ Total time: {totalSw.Elapsed.TotalSeconds:F2}s");

            var outliers = new List<OutlierInfo>();
            foreach (var result in flagged)
            {
                // Turns the one-based folder suffix into a zero-based index into pointData; for
                // example "7" becomes 6.
                int pointIndex = int.Parse(result.PointId) - 1;
                double predictedValue = double.NaN;

                // The predicted value stays NaN when no point list was supplied, when the index
                // lies beyond it, or when the expected LOO grid file is absent.
                if (pointData != null && pointIndex < pointData.Count)
                {
                    var point = pointData[pointIndex];
                    // The grid sampled is the LOO interpolation made without this point, for the
                    // point's own landform, so the value is the surface's prediction at a location
                    // it did not see.
                    var looGridPath = Path.Combine(
                        Path.Combine(nutrientFolder, $"LOO_point_{result.PointId}"),
                        $"{nutrientName}_{point.Landform}_interpolated.grd");

                    if (File.Exists(looGridPath))
                    {
                        // ReadAuto is used here, while LoadGrids picks the reader from DetectType.
                        predictedValue = SurferGrdReader.SampleValueAt(
                            SurferGrdReader.ReadAuto(looGridPath), point.X, point.Y);
                    }
                }

                outliers.Add(new OutlierInfo(pointIndex, result.ZScore, predictedValue));
            }

            return outliers;
        }

        // ── Helper Methods ──────────────────────────────────────────────────

        private static void EnsureDirectory(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Load GRD grids keyed by landform (file name without extension).
        /// </summary>
        private static Dictionary<string, RasterData> LoadGrids(List<string> gridPaths, string label)
        {
            // Keys are file names without the .grd extension; two paths with the same name would
            // overwrite each other, but paths from one folder are unique.
            var grids = new Dictionary<string, RasterData>();
            foreach (var gridPath in gridPaths)
            {
                var landform = Path.GetFileNameWithoutExtension(gridPath);
                // Any type string other than "DSAA" is read as binary DSBB.
                var data = SurferGrdReader.DetectType(gridPath) == "DSAA"
                    ? SurferGrdReader.ReadAsciiDsaa(gridPath)
                    : SurferGrdReader.ReadBinaryDsbb(gridPath);
                grids[landform] = data;
            }
            return grids;
        }

        /// <summary>
        /// Extract PC1 grid from a SpatialPca.AnalysisResult.
        /// </summary>
        private static double[,] ExtractPC1(SpatialPca.AnalysisResult analysis)
        {
            // Eigenmaps is indexed as [component, row, column]; only component 0 is copied into a
            // new two-dimensional array, so the result is independent of the analysis object.
            var eigenmaps = analysis.Pca.Eigenmaps;
            var rows = eigenmaps.GetLength(1);
            var cols = eigenmaps.GetLength(2);
            var pc1 = new double[rows, cols];
            for (var r = 0; r < rows; r++)
                for (var c = 0; c < cols; c++)
                    pc1[r, c] = eigenmaps[0, r, c];
            return pc1;
        }

        /// <summary>
        /// Pearson correlation over the cells where both maps have a value. The loop runs over
        /// map1's shape, so map2 must be at least that large.
        /// </summary>
        private static double ComputeCorrelation(double[,] map1, double[,] map2)
        {
            var n = map1.GetLength(0);
            var m = map1.GetLength(1);

            var valid = new List<double>();
            var valid2 = new List<double>();

            for (var r = 0; r < n; r++)
                for (var c = 0; c < m; c++)
                {
                    var v1 = map1[r, c];
                    var v2 = map2[r, c];
                    // NaN cells, such as areas outside the interpolated region, are skipped in
                    // pairs, so both lists stay equal in length and aligned cell by cell.
                    if (!double.IsNaN(v1) && !double.IsNaN(v2))
                    {
                        valid.Add(v1);
                        valid2.Add(v2);
                    }
                }

            // At least two shared cells are required. Otherwise the result is NaN, as it is for a
            // constant map, where the denominator is zero.
            if (valid.Count < 2) return double.NaN;

            var mean1 = valid.Average();
            var mean2 = valid2.Average();

            double num = 0, d1 = 0, d2 = 0;
            for (var i = 0; i < valid.Count; i++)
            {
                var a = valid[i] - mean1;
                var b = valid2[i] - mean2;
                num += a * b;
                d1 += a * a;
                d2 += b * b;
            }

            // Pearson r as Σab / √(Σa²·Σb²) over mean-centred values; for example, pairs (1,2),
            // (2,4), (3,6) give num 4, d1 2, d2 8 and r = 4/√16 = 1.
            var denom = Math.Sqrt(d1 * d2);
            return denom > 0 ? num / denom : double.NaN;
        }

        /// <summary>Align looPC1's sign to match baselinePC1 (eigensolver may produce opposite sign in LOO grids).</summary>
        private static double[,] AlignSign(double[,] looPC1, double[,] baselinePC1)
        {
            // The sign of the raw dot product over shared non-NaN cells decides the flip; it is
            // not mean-centred, so it follows the overall direction of the two maps rather than
            // their Pearson correlation.
            var n = looPC1.GetLength(0);
            var m = looPC1.GetLength(1);

            // Quick correlation check to decide sign flip
            double dotProduct = 0;
            var validCount = 0;
            for (var r = 0; r < n; r++)
                for (var c = 0; c < m; c++)
                {
                    var a = looPC1[r, c];
                    var b = baselinePC1[r, c];
                    if (!double.IsNaN(a) && !double.IsNaN(b))
                    {
                        dotProduct += a * b;
                        validCount++;
                    }
                }

            // A dot product of exactly zero leaves the map unchanged. Flipping produces a new
            // array and keeps NaN cells as NaN, because negating NaN gives NaN.
            if (dotProduct < 0)
            {
                // Flip sign
                var flipped = new double[n, m];
                for (var r = 0; r < n; r++)
                    for (var c = 0; c < m; c++)
                        flipped[r, c] = -looPC1[r, c];
                return flipped;
            }

            // The input array itself is returned when no flip is needed, so the caller may receive
            // either the original or a new array.
            return looPC1;
        }

    }
}
