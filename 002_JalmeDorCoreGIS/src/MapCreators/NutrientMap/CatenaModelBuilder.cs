/*
 * Fits a linear model that predicts a per-landform value from three numeric landform features,
 * then returns a value for each known landform. BuildAdvancedCatenaModel averages the point values
 * for each landform. It pairs each sampled landform that has features in LandformLookup with its
 * mean and solves a least-squares fit by thin QR. Sampled landforms keep their own mean, and
 * unsampled landforms that appear in the lookup receive the fitted prediction. The method falls
 * back when fewer than six landforms qualify, when QR throws, or when any coefficient is
 * non-finite or beyond ±1000. The fallback model holds observed means padded with the average of
 * those means, and RegressionFailed is set.
 */
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Factorization;
using JalmeDor.Core.GIS.Models.Identifiers;

namespace JalmeDor.Core.GIS.MapCreators.NutrientMap;

/// <summary>
/// The class keeps no state between calls, and in this code LandformLookup is only read.
/// </summary>
internal static class CatenaModelBuilder
{
    // Landform mapping (elevation, profile and plan measurements)
    public static readonly Dictionary<string, LandformFeatures> LandformLookup = new()
    {
        { "LCR", new LandformFeatures(1, 2.5, 2) },
        { "DSH", new LandformFeatures(1, 1, 1) },
        { "UDE", new LandformFeatures(1, 3, 3) },

        { "BSL", new LandformFeatures(2, 2, 2) },
        { "DBS", new LandformFeatures(2, 2, 1) },
        { "CBS", new LandformFeatures(2, 2, 3) },

        { "TER", new LandformFeatures(2, 2.5, 2) },
        { "SAD", new LandformFeatures(2, 3, 1) },
        { "MDE", new LandformFeatures(2, 3, 3) },

        { "FSL", new LandformFeatures(3, 3, 3) },
        { "TSL", new LandformFeatures(3, 2, 2) },
        { "FAN", new LandformFeatures(3, 2, 1) },
        { "LSM", new LandformFeatures(3, 1, 1) },

        { "LLS", new LandformFeatures(4, 2, 2) },
        { "DEP", new LandformFeatures(4, 3, 3) }
    };

    /// <summary>
    /// Points with a null or empty Landform are dropped before averaging. The resulting landform
    /// means feed both the regression rows and the per-code fill-in.
    /// </summary>
    public static CatenaModelResult BuildAdvancedCatenaModel(List<PointData> pointData)
    {
        // Calculate landform means from point data
        Dictionary<string, double> landformMeans = pointData
            .Where(p => !string.IsNullOrEmpty(p.Landform))
            .GroupBy(p => p.Landform)
            .ToDictionary(g => g.Key, g => g.Average(p => p.Value));

        // Helper: build prediction model using given slopes/intercepts
        Dictionary<string, double> BuildFullModel(double elevSlope, double elevInt, double profSlope, double profInt, double planSlope, double planInt)
        {
            Dictionary<string, double> px = new(LandformCodes.All.Count);
            foreach (string code in LandformCodes.All)
            {
                // Codes without a feature entry get no key at all, so the success model can hold
                // fewer keys than a fallback model.
                if (!LandformLookup.ContainsKey(code)) continue;

                LandformFeatures meas = LandformLookup[code];
                // For TER (2, 2.5, 2) with elevSlope 1, elevInt 10, profSlope 2 and planSlope -1,
                // and both other intercepts 0: 2 + 10 + 5 - 2 = 15.
                double prediction = meas.Elevation * elevSlope + elevInt +
                                  meas.Profile * profSlope + profInt +
                                  meas.Plan * planSlope + planInt;

                // A sampled landform keeps its observed mean rather than the fitted value, so the
                // fit only fills landforms with no samples.
                px[code] = landformMeans.TryGetValue(code, out double actual) ? actual : prediction;
            }
            return px;
        }

        // 6-parameter regression
        List<double[]> xRows = [];
        List<double> yRows = [];

        foreach (string landform in LandformCodes.All)
        {
            // A row needs both a feature entry and at least one sample. Sampled landforms absent
            // from LandformCodes.All are never used.
            if (LandformLookup.ContainsKey(landform) && landformMeans.TryGetValue(landform, out double fuelLoad))
            {
                LandformFeatures meas = LandformLookup[landform];
                // The three constant 1 columns line up with the three intercepts in the prediction
                // formula.
                xRows.Add([meas.Elevation, 1, meas.Profile, 1, meas.Plan, 1]);
                yRows.Add(fuelLoad);
            }
        }

        // The fit is only tried with at least six distinct sampled landforms.
        if (xRows.Count < 6)
        {
            Console.WriteLine($"⚠️ Insufficient data for 6-parameter regression ({xRows.Count} rows < 6). Using fallback.");
            // This averages the per-landform means, so each landform weighs the same. Points 1 and
            // 3 (mean 2) and a single 8 give 5, not the point average 4. With no sampled landforms
            // it is 0.
            double globalAverage = landformMeans.Count > 0 ? landformMeans.Values.Average() : 0;
            Dictionary<string, double> fallback = new(LandformCodes.All.Count);
            foreach (string code in LandformCodes.All)
            {
                // Unlike the success model, this covers every code, including those with no
                // LandformLookup entry.
                fallback[code] = landformMeans.TryGetValue(code, out double actual) ? actual : globalAverage;
            }
            // The slopes are 0 and each of the three intercepts is set to the global average.
            return new CatenaModelResult
            {
                Model = fallback,
                RegressionFailed = true,
                ElevSlope = 0, ElevInt = globalAverage,
                ProfSlope = 0, ProfInt = globalAverage,
                PlanSlope = 0, PlanInt = globalAverage
            };
        }

        // The three constant columns only determine the sum of the intercepts, so the profile and
        // plan intercepts are held at zero and the elevation intercept carries the whole sum.
        Matrix<double> x6 = Matrix<double>.Build.DenseOfRowArrays(xRows.ToArray()).RemoveColumn(5).RemoveColumn(3);
        Vector<double> y6 = Vector<double>.Build.DenseOfArray(yRows.ToArray());

        Vector<double> solution;
        try
        {
            // x6 has four columns (elevation, constant, profile, plan), because column 5 was
            // dropped before column 3, which keeps index 3 on the original profile constant. With
            // at least six rows, thin QR gives the least-squares solution.
            Vector<double> reduced = x6.QR(QRMethod.Thin).Solve(y6);
            // This re-expands the result to six slots, with zeros for the profile and plan
            // intercepts, so indices 0 to 5 match the assignments below.
            solution = Vector<double>.Build.DenseOfArray([reduced[0], reduced[1], reduced[2], 0, reduced[3], 0]);
        }
        catch (Exception ex)
        {
            Console.WriteLine($"⚠️ QR solve failed: {ex.Message}. Using fallback.");
            // At least six rows were built, so landformMeans is non-empty and Average cannot throw
            // here.
            double globalAverage = landformMeans.Values.Average();
            Dictionary<string, double> fallback = new(LandformCodes.All.Count);
            foreach (string code in LandformCodes.All)
            {
                fallback[code] = landformMeans.TryGetValue(code, out double actual) ? actual : globalAverage;
            }
            return new CatenaModelResult
            {
                Model = fallback,
                RegressionFailed = true,
                ElevSlope = 0, ElevInt = globalAverage,
                ProfSlope = 0, ProfInt = globalAverage,
                PlanSlope = 0, PlanInt = globalAverage
            };
        }

        // Validate regression results
        if (solution.Count != 6 || solution.Any(d => double.IsNaN(d) || double.IsInfinity(d) || Math.Abs(d) > 1000))
        {
            // Any coefficient that is NaN, infinite or above 1000 in magnitude (an elevation slope
            // of 1200, for example) leads to the same fallback.
            Console.WriteLine("⚠️ Invalid regression parameters. Using fallback.");
            double globalAverage = landformMeans.Values.Average();
            Dictionary<string, double> fallback = new(LandformCodes.All.Count);
            foreach (string code in LandformCodes.All)
            {
                fallback[code] = landformMeans.TryGetValue(code, out double actual) ? actual : globalAverage;
            }
            return new CatenaModelResult
            {
                Model = fallback,
                RegressionFailed = true,
                ElevSlope = 0, ElevInt = globalAverage,
                ProfSlope = 0, ProfInt = globalAverage,
                PlanSlope = 0, PlanInt = globalAverage
            };
        }

        double elevSlope = solution[0];
        double elevInt = solution[1];
        double profSlope = solution[2];
        double profInt = solution[3];
        double planSlope = solution[4];
        double planInt = solution[5];

        // On the success path, ProfInt and PlanInt are always 0, and the map holds only codes
        // present in LandformLookup.
        Dictionary<string, double> model = BuildFullModel(elevSlope, elevInt, profSlope, profInt, planSlope, planInt);

        return new CatenaModelResult
        {
            Model = model,
            ElevSlope = elevSlope,
            ElevInt = elevInt,
            ProfSlope = profSlope,
            ProfInt = profInt,
            PlanSlope = planSlope,
            PlanInt = planInt,
            RegressionFailed = false
        };
    }
}
