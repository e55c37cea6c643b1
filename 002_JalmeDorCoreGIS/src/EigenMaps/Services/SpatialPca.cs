using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics.LinearAlgebra;
using JalmeDor.Core.GIS.EigenMaps.Models;

namespace JalmeDor.Core.GIS.EigenMaps.Services;

/// <summary>
/// Spatial PCA for comparing multiple raster maps (e.g., geomorphon landforms across a catena).
///
///   - Stack landform rasters into a cube [bands, y, x].
///   - Compute PCA treating pixels as samples and rasters as variables.
///   - Downsample by taking every N-th pixel to speed up large rasters.
/// </summary>
public static class SpatialPca
{
    /// <summary>
    /// Stacks 2D raster maps into a 3D array: bands x height x width.
    /// </summary>
    public sealed class StackResult
    {
        /// <summary>
        /// Shape: [bands, y, x] as doubles (C#-style indexing).
        /// </summary>
        public required double[,,] Stack { get; init; }

        /// <summary>
        /// Band identifiers in the same order as the first axis of Stack.
        /// </summary>
        public required List<string> Names { get; init; }
    }

    /// <summary>
    /// Result of a PCA on stacked spatial bands.
    /// </summary>
    public sealed class SpatialPcaResult
    {
        /// <summary>
        /// Principal component maps reshaped back into space: [component, y, x].
        /// </summary>
        public required double[,,] Eigenmaps { get; init; }

        /// <summary>
        /// Loadings: strength/direction of each original variable (band) on each component.
        /// Shape: [component, variable] where variables are the original raster layers.
        /// </summary>
        public required double[,] Loadings { get; init; }

        /// <summary>
        /// Fraction of variance explained by each component, length = components.
        /// </summary>
        public required double[] Variance { get; init; }

        /// <summary>
        /// Variable names (e.g., landform names) in the same order as the variable axis of Loadings.
        /// </summary>
        public required List<string> Names { get; init; }
    }

    /// <summary>
    /// Outer analysis result bundling the stack, variable names, and PCA result.
    /// </summary>
    public sealed class AnalysisResult
    {
        /// <summary>
        /// Raw stacked raster data used for PCA. Shape: [bands, y, x].
        /// </summary>
        public required double[,,] Stack { get; init; }

        /// <summary>
        /// List of raster/band names in the same order as the first axis of Stack.
        /// </summary>
        public required List<string> Landforms { get; init; }

        /// <summary>
        /// The PCA output for this stack.
        /// </summary>
        public required SpatialPcaResult Pca { get; init; }
    }

    /// <summary>
    /// Stacks rasters into [bands, y, x] and returns a list of their key names.
    /// </summary>
    /// <param name="catenaCache">
    /// Dictionary mapping band identifier to RasterData; only entries with non-null Raster are used.
    /// </param>
    /// <returns>
    /// StackResult with the 3D array and names in consistent order.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown if no rasters are present.</exception>
    /// <exception cref="InvalidOperationException">Thrown if rasters have inconsistent dimensions.</exception>
    public static StackResult StackCache(Dictionary<string, RasterData?> catenaCache)
    {
        // Collect non-null rasters and names.
        var names = new List<string>();
        // Names and rasters are appended together so names[i] always labels band i of the stack.
        var rasters = new List<double[,]>();

        foreach (var kvp in catenaCache)
        {
            var name = kvp.Key;
            var band = kvp.Value;
            if (band?.Raster == null)
            {
                continue;
            }

            rasters.Add(band.Raster);
            names.Add(name);
        }

        if (rasters.Count == 0)
        {
            throw new InvalidOperationException("No rasters found in cache.");
        }

        // Get and validate common shape (ny, nx).
        int ny = rasters[0].GetLength(0);
        int nx = rasters[0].GetLength(1);

        foreach (var r in rasters)
        {
            // Every raster must match the first one's row and column counts or the whole stack is
            // rejected.
            if (r.GetLength(0) != ny || r.GetLength(1) != nx)
            {
                throw new InvalidOperationException(
                    "All rasters must have the same shape (ny, nx).");
            }
        }

        int bands = rasters.Count;

        // Allocate [bands, ny, nx] stack.
        var stack = new double[bands, ny, nx];

        for (int b = 0; b < bands; b++)
        {
            var r = rasters[b];
            for (int y = 0; y < ny; y++)
            {
                for (int x = 0; x < nx; x++)
                {
                    stack[b, y, x] = r[y, x];
                }
            }
        }

        return new StackResult
        {
            Stack = stack,
            Names = names,
        };
    }

    /// <summary>
    /// PCA on stacked bands: [bands, y, x] -> eigenmaps [components, y, x].
    /// Masks pixels with NaN/Inf and computes PCA over valid pixels only.
    /// </summary>
    /// <param name="stack">Shape: [bands, y, x].</param>
    /// <param name="names">Length == bands; band names.</param>
    /// <param name="nComponents">Number of principal components to return (truncated if necessary).</param>
    /// <returns>
    /// SpatialPcaResult containing eigenmaps, loadings, variance, and band names.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown if no valid pixels remain.</exception>
    public static SpatialPcaResult ComputeSpatialPca(
        double[,,] stack,
        IList<string> names,
        int nComponents = 4)
    {
        var sw = System.Diagnostics.Stopwatch.StartNew();

        int nb = stack.GetLength(0);
        int ny = stack.GetLength(1);
        int nx = stack.GetLength(2);
        int npix = ny * nx;

        Console.WriteLine($"      [PCA] Grid: {nx}x{ny}, {nb} bands, {npix} pixels");

        // 1) Build validity mask (no NaN/Inf, within reasonable range)
        var valid = new bool[npix];
        int nValid = 0;

        int idx = 0;
        for (int y = 0; y < ny; y++)
        {
            for (int x = 0; x < nx; x++)
            {
                bool ok = true;
                for (int b = 0; b < nb; b++)
                {
                    double v = stack[b, y, x];
                    // A pixel is dropped from PCA if any band is NaN, infinite or has magnitude at
                    // least 1e35, so one bad band excludes that pixel for all bands.
                    if (double.IsNaN(v) || double.IsInfinity(v) || Math.Abs(v) >= 1e35)
                    {
                        ok = false;
                        break;
                    }
                }
                valid[idx] = ok;
                if (ok) nValid++;
                idx++;
            }
        }

        Console.WriteLine($"      [PCA] Validity mask: {sw.ElapsedMilliseconds}ms, {nValid} valid pixels");
        sw.Restart();

        if (nValid == 0)
        {
            throw new InvalidOperationException(
                "No valid pixels for PCA (all pixels contain NaN/Inf in one or more bands).");
        }

        // 2) Cap number of components
        int maxComponents = Math.Min(nb, nValid);
        // At most one component per band and per valid pixel can be returned.
        if (nComponents > maxComponents) nComponents = maxComponents;

        // 3) Build X: valid × variables (bands)
        var X = MathNet.Numerics.LinearAlgebra.Matrix<double>.Build.Dense(nValid, nb);
        var pixIndices = new int[nValid];

        idx = 0;
        int k = 0;
        for (int y = 0; y < ny; y++)
        {
            for (int x = 0; x < nx; x++)
            {
                if (!valid[idx]) { idx++; continue; }

                for (int b = 0; b < nb; b++)
                {
                    X[k, b] = stack[b, y, x];
                }
                // Row k of X holds pixel y * nx + x; this index places each score back on the
                // grid.
                pixIndices[k] = idx; // original linear index for mapping back
                k++;
                idx++;
            }
        }

        Console.WriteLine($"      [PCA] Build matrix X: {sw.ElapsedMilliseconds}ms");
        sw.Restart();

        // 4) Center each variable (column) to zero mean
        var means = new double[nb];
        for (int j = 0; j < nb; j++)
        {
            double sum = 0;
            for (int i = 0; i < nValid; i++)
            {
                sum += X[i, j];
            }
            // Columns are centered on the mean of valid pixels only, which the covariance below
            // relies on.
            double mean = sum / nValid;
            means[j] = mean;
            for (int i = 0; i < nValid; i++)
            {
                X[i, j] -= mean;
            }
        }

        // 5) Compute sample stddev per variable (ddof = 1) to detect constant variables
        var stddevs = new double[nb];
        for (int j = 0; j < nb; j++)
        {
            double sumSq = 0;
            for (int i = 0; i < nValid; i++)
            {
                double v = X[i, j];
                sumSq += v * v;
            }
            // With a single valid pixel the divisor is clamped to 1 instead of 0, giving a
            // variance of 0.
            double denom = Math.Max(1, nValid - 1);
            double bandVariance = sumSq / denom;
            stddevs[j] = Math.Sqrt(bandVariance);
        }

        Console.WriteLine($"      [PCA] Center + stddev: {sw.ElapsedMilliseconds}ms");
        sw.Restart();

        // 6) Keep only non-constant variables (stddev > 0)
        var nonConst = new List<int>(nb);
        for (int j = 0; j < nb; j++)
        {
            // Bands with standard deviation at or below 1e-12 are left out of the decomposition,
            // as they add nothing and would leave zero rows in the covariance.
            if (stddevs[j] > 1e-12) nonConst.Add(j);
        }

        int cols = nonConst.Count;
        // When every band is constant, at most one all-zero component is returned, with NaN at
        // invalid pixels, its loading placed on band 0 and its variance fraction 0.
        if (cols == 0)
        {
            // All variables are constant: no PCA possible; return trivial outputs
            int trivialComponents = Math.Min(1, Math.Min(nb, nValid));

            var trivialEigenmaps = new double[trivialComponents, ny, nx];
            for (int c2 = 0; c2 < trivialComponents; c2++)
            {
                for (int yy = 0; yy < ny; yy++)
                {
                    for (int xx = 0; xx < nx; xx++)
                    {
                        trivialEigenmaps[c2, yy, xx] = valid[yy * nx + xx] ? 0.0 : double.NaN;
                    }
                }
            }

            var trivialLoadings = new double[trivialComponents, nb];
            if (trivialComponents > 0 && nb > 0)
            {
                trivialLoadings[0, 0] = 1.0;
            }

            var trivialVariance = new double[trivialComponents];

            return new SpatialPcaResult
            {
                Eigenmaps = trivialEigenmaps,
                Loadings = trivialLoadings,
                Variance = trivialVariance,
                Names = names.ToList(),
            };
        }
        // 7) Build reduced matrix Xc: valid × cols
        var Xc = MathNet.Numerics.LinearAlgebra.Matrix<double>.Build.Dense(nValid, cols);
        for (int c = 0; c < cols; c++)
        {
            int srcCol = nonConst[c];
            for (int r = 0; r < nValid; r++)
            {
                double v = X[r, srcCol];
                Xc[r, c] = v;
            }
        }

        // 8) Eigen decomposition of covariance: Cov = Xc^T * Xc / (nValid - 1)
        double denomCov = Math.Max(1, nValid - 1);

        // Xc^T * Xc is cols × cols
        var XcT = Xc.TransposeThisAndMultiply(Xc);              // faster than XcT * Xc for dense matrices
        var cov = XcT.Divide(denomCov);                        // scalar divide

        // The covariance is built as Xc^T * Xc, so it is symmetric and the solver is told so.
        var evd = cov.Evd(MathNet.Numerics.LinearAlgebra.Symmetricity.Symmetric);

        // Tiny negative eigenvalues are clamped to zero, then sorted descending by eigenvalue
        var evalsComplex = evd.EigenValues;

        // Build (index, value) pairs sorted by eigenvalue descending
        var pairs = new List<(double val, int idxOrig)>(cols);
        for (int i = 0; i < evalsComplex.Count; i++)
        {
            // Our covariance matrix is symmetric, so the eigenvalues should be real.
            double ev = evalsComplex[i].Real;
            // Small negative eigenvalues above -1e-12 are rounding noise and are set to zero;
            // larger negatives are kept and become zero at the square root step.
            if (ev < 0.0 && Math.Abs(ev) < 1e-12)
            {
                ev = 0.0;
            }
            pairs.Add((ev, i));
        }

        // Components are ordered largest eigenvalue first, so component 0 explains the most
        // variance.
        pairs.Sort((a, b) => b.val.CompareTo(a.val));

        // Reorder eigenvalues and vectors according to sorted eigenvalues
        var sortedEigenVals = Vector<double>.Build.Dense(pairs.Count);
        var sortedEigenVecs = Matrix<double>.Build.Dense(cols, cols);

        for (int c = 0; c < cols; c++)
        {
            int origCol = pairs[c].idxOrig;
            // The square root is stored, and squaring it again later gives back the eigenvalue;
            // e.g. eigenvalue 4 is stored as 2 and becomes 4 again.
            sortedEigenVals[c] = Math.Sqrt(Math.Max(0.0, pairs[c].val)); // singular value scale

            // Copy eigenvector origCol -> column c
            for (int r = 0; r < cols; r++)
            {
                sortedEigenVecs[r, c] = evd.EigenVectors[r, origCol];
            }
        }

        Console.WriteLine($"      [PCA] Eigen: {sw.ElapsedMilliseconds}ms");
        sw.Restart();

        // 9) Variance fractions
        var sq = sortedEigenVals.PointwisePower(2.0);
        double totalVar = sq.Sum();

        int outComponents = nComponents;
        int maxPossibleComponents = Math.Min(nValid, cols);
        // Constant bands are removed, so fewer components than requested may remain.
        if (outComponents > maxPossibleComponents)
        {
            outComponents = maxPossibleComponents;
        }

        // 12) Build eigenmaps and variance arrays
        var eigenmaps = new double[outComponents, ny, nx];
        for (int c = 0; c < outComponents; c++)
        {
            for (int yy = 0; yy < ny; yy++)
            {
                for (int xx = 0; xx < nx; xx++)
                {
                    // Pixels excluded by the mask stay NaN in every eigenmap.
                    eigenmaps[c, yy, xx] = double.NaN;
                }
            }
        }

        // Scores: Xc (nValid x cols) projected onto the first outComponents eigenvectors (cols x outComponents)
        var Usub = sortedEigenVecs.SubMatrix(0, cols, 0, outComponents);
        var pcaScoresSub = Xc * Usub; // nValid x outComponents

        var loadings = new double[outComponents, nb];

        var variance = new double[outComponents];

        var sortedEigenVecsSub = sortedEigenVecs.SubMatrix(0, cols, 0, outComponents);

        for (int c = 0; c < outComponents; c++)
        {
            for (int ii = 0; ii < nValid; ii++)
            {
                int linearIdx = pixIndices[ii];
                // Converts the linear index back to row and column; e.g. nx 100, index 250 gives y
                // 2, x 50.
                int yy = linearIdx / nx;
                int xx = linearIdx % nx;

                double val = pcaScoresSub[ii, c];
                eigenmaps[c, yy, xx] = val;
            }

            for (int b = 0; b < nb; b++)
            {
                loadings[c, b] = 0.0;
            }

            // Loadings are indexed by the original band; bands left out as constant keep loading
            // 0.
            for (int j = 0; j < cols; j++)
            {
                int origVar = nonConst[j];
                loadings[c, origVar] = sortedEigenVecsSub[j, c];
            }

            // The fraction is taken against the total of all components, not only those returned,
            // so the returned fractions can sum to less than 1; e.g. eigenvalues 6, 3, 1 with two
            // components give 0.6 and 0.3.
            variance[c] = totalVar > 0.0 ? sq[c] / totalVar : 0.0;
        }

        Console.WriteLine($"      [PCA] Build eigenmaps: {sw.ElapsedMilliseconds}ms");

        return new SpatialPcaResult
        {
            Eigenmaps = eigenmaps,
            Loadings = loadings,
            Variance = variance,
            Names = names.ToList(),
        };
    }

    /// <summary>
    /// Downsamples a 2D raster by taking every N-th pixel.
    /// </summary>
    /// <param name="r">Shape: [y, x]</param>
    /// <param name="factor">Downsampling factor, e.g., 2 for half the resolution.</param>
    /// <returns>Downsampled raster with reduced dimensions.</returns>
    public static double[,] DownsampleRaster(double[,] r, int factor = 2)
    {
        int ny = r.GetLength(0);
        int nx = r.GetLength(1);

        // Integer division drops trailing rows and columns that do not fill a full step; a size
        // smaller than factor still yields 1 cell, sampled from index 0. Factor must be positive.
        int newNy = Math.Max(1, ny / factor);
        int newNx = Math.Max(1, nx / factor);

        var result = new double[newNy, newNx];
        for (int y = 0; y < newNy; y++)
        {
            for (int x = 0; x < newNx; x++)
            {
                result[y, x] = r[y * factor, x * factor];
            }
        }

        return result;
    }

    /// <summary>
    /// Downsamples all rasters in the cache by a factor.
    /// </summary>
    /// <param name="cache">Dictionary of RasterData objects.</param>
    /// <param name="factor">Downsampling factor, e.g., 2 for half the resolution.</param>
    /// <returns>Dictionary of downsampled RasterData objects.</returns>
    public static Dictionary<string, RasterData?> DownsampleCache(
        Dictionary<string, RasterData?> cache,
        int factor = 2)
    {
        var result = new Dictionary<string, RasterData?>();
        foreach (var (key, value) in cache)
        {
            // Null entries and entries without a raster are kept as they are under the same key so
            // later stacking skips them.
            if (value?.Raster == null)
            {
                result[key] = value;
                continue;
            }

            var raster = DownsampleRaster(value.Raster, factor);
            var rasterData = new RasterData
            {
                Raster = raster,
            };

            // Metadata entries are copied by reference into the new object, and the source values
            // are not duplicated.
            foreach (var kvp in value.Metadata)
            {
                rasterData.Metadata[kvp.Key] = kvp.Value;
            }

            result[key] = rasterData;
        }

        return result;
    }

    /// <summary>
    /// High-level one-shot analysis of spatial trends across rasters:
    ///   1) Stack rasters from cache into [bands, y, x].
    ///   2) Run PCA to obtain eigenmaps, loadings, and variance.
    /// </summary>
    /// <param name="catenaCache">Dictionary mapping names to RasterData objects.</param>
    /// <param name="pcaComponents">Number of PCA components to compute.</param>
    /// <returns>AnalysisResult containing stack, names, and PCA outputs.</returns>
    public static AnalysisResult AnalyzeSpatialTrends(
        Dictionary<string, RasterData?> catenaCache,
        int pcaComponents = 4)
    {
        var stackResult = StackCache(catenaCache);
        var pcaResult = ComputeSpatialPca(stackResult.Stack, stackResult.Names, pcaComponents);

        return new AnalysisResult
        {
            Stack = stackResult.Stack,
            Landforms = stackResult.Names,
            Pca = pcaResult,
        };
    }
}
