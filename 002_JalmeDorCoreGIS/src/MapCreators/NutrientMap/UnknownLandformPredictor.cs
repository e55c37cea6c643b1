namespace JalmeDor.Core.GIS.MapCreators.NutrientMap;

/// <summary>
/// Gives landforms without samples a deviation grid borrowed from the sampled landforms most like
/// them in the catena (elevation, profile and plan of CatenaModelBuilder.LandformLookup).
/// </summary>
internal static class UnknownLandformPredictor
{
    // Weights of elevation, profile and plan, as in the landform neighbour search of the catena
    // interpolation.
    private static readonly double[] FeatureWeights = [3.0, 2.0, 1.5];

    private const int NeighbourCount = 3;

    /// <summary>
    /// Adds to deviationCache, for each unknown landform with catena features, the average of the
    /// grids of the three nearest known landforms, weighted by the inverse of their distance. All
    /// grids share the global grid, so they are averaged cell by cell. Nothing is added when no
    /// known landform has a grid.
    /// </summary>
    public static void PredictUnknownLandformsAdvanced(Dictionary<string, DeviationResult> deviationCache, List<string> knownLandforms, List<string> unknownLandforms)
    {
        var known = knownLandforms
            .Where(landform => deviationCache.ContainsKey(landform) && CatenaModelBuilder.LandformLookup.ContainsKey(landform))
            .ToList();

        foreach (string unknown in unknownLandforms)
        {
            if (known.Count == 0 || !CatenaModelBuilder.LandformLookup.TryGetValue(unknown, out LandformFeatures target))
                continue;

            var neighbours = known
                .Select(landform => (landform, distance: Math.Max(Distance(target, CatenaModelBuilder.LandformLookup[landform]), 1e-9)))
                .OrderBy(neighbour => neighbour.distance)
                .Take(NeighbourCount)
                .ToList();
            double weightSum = neighbours.Sum(neighbour => 1 / neighbour.distance);

            DeviationResult first = deviationCache[neighbours[0].landform];
            var values = new double[first.GridSizeY, first.GridSizeX];
            double mean = 0;
            foreach (var (landform, distance) in neighbours)
            {
                double weight = 1 / distance / weightSum;
                DeviationResult grid = deviationCache[landform];
                for (int row = 0; row < first.GridSizeY; row++)
                    for (int col = 0; col < first.GridSizeX; col++)
                        values[row, col] += weight * grid.DeviationValues[row, col];
                mean += weight * grid.MeanSampleValue;
            }

            deviationCache[unknown] = new DeviationResult
            {
                DeviationValues = values,
                GridSizeX = first.GridSizeX,
                GridSizeY = first.GridSizeY,
                MinX = first.MinX,
                MaxX = first.MaxX,
                MinY = first.MinY,
                MaxY = first.MaxY,
                MeanSampleValue = mean,
                GridX = first.GridX,
                GridY = first.GridY
            };
            Console.WriteLine($"✔ Predicted {unknown} from {string.Join(", ", neighbours.Select(n => n.landform))}");
        }
    }

    private static double Distance(LandformFeatures a, LandformFeatures b)
    {
        return Math.Sqrt(
            Math.Pow((a.Elevation - b.Elevation) * FeatureWeights[0], 2) +
            Math.Pow((a.Profile - b.Profile) * FeatureWeights[1], 2) +
            Math.Pow((a.Plan - b.Plan) * FeatureWeights[2], 2));
    }
}
