using LandMapRLibrary;
using Microsoft.ML;
using Microsoft.ML.Data;
using JalmeDor.Core.GIS.Rasters;


namespace JalmeDor.Core.GIS.SamplePointsCreators.LandformSelection
{
  /// <summary>
  /// Picks landform IDs to sample. Priority classes come first, then the rest are spread out by
  /// K-means over weighted, standardized elevation, profile and plan scores.
  /// </summary>
  public class LandformSelector
  {
    private readonly MLContext _mlContext;
    private readonly Dictionary<string, Landform> _landformDatabase;

    /// <summary>
    /// Priority classes are taken in this order whenever they are available and not yet sampled,
    /// ahead of any clustered pick.
    /// </summary>
    List<string> priorityList = new List<string> { "DSH", "BSL", "DBS", "CBS", "TSL" };
    /// <summary>
    /// Missing priority class mapped to its substitute. The substitute is promoted only if the
    /// missing class is neither already sampled nor available.
    /// </summary>
    Dictionary<string, string> fallbackMap = new Dictionary<string, string> { { "DSH", "LCR" } };

    /// <summary>
    /// Per-axis multipliers applied after standardization, in the order elevation, profile, plan.
    /// Elevation differences therefore count three times as much as plan differences in K-means
    /// distances.
    /// </summary>
    float[] weights = new float[] { 3, 2, 1 };

    public LandformSelector()
    {
      // A fixed seed makes K-means give the same clusters, and so the same picks, for the same
      // inputs.
      _mlContext = new MLContext(seed: 42);
      _landformDatabase = InitializeLandformDatabase();
    }

    private Dictionary<string, Landform> InitializeLandformDatabase()
    {
      // Create landforms with scores based on the provided matrix
      var db =  new List<Landform>
      {
        // Column 1 - Elevation Score 1
        new Landform { Id = "LCR", Elevation = 1, Profile = 2.5f, Plan = 2 },
        new Landform { Id = "DSH", Elevation = 1, Profile = 1, Plan = 1},
        new Landform { Id = "UDE", Elevation = 1, Profile = 3, Plan = 3 },
    
        // Column 2 - Elevation Score 2
        new Landform { Id = "BSL", Elevation = 2, Profile = 2, Plan = 2 },
        new Landform { Id = "DBS", Elevation = 2, Profile = 2, Plan = 1 },
        new Landform { Id = "CBS", Elevation = 2, Profile = 2, Plan =  3 },
        new Landform { Id = "TER", Elevation = 2, Profile = 2.5f, Plan = 2 },
        new Landform { Id = "SAD", Elevation = 2, Profile = 3, Plan =  1 },
        new Landform { Id = "MDE", Elevation = 2, Profile = 3, Plan = 3 },
    
        // Column 3 - Elevation Score 3
        new Landform { Id = "FSL", Elevation = 3, Profile = 3, Plan = 3 },
        new Landform { Id = "TSL", Elevation = 3, Profile = 2, Plan = 2 },
        new Landform { Id = "FAN", Elevation = 3, Profile = 2, Plan =  1 },
        new Landform { Id = "LSM", Elevation = 3, Profile = 1, Plan = 1 },
    
        // Column 4 - Elevation Score 4
        new Landform { Id = "LLS", Elevation = 4, Profile = 2, Plan = 2 },
        new Landform { Id = "DEP", Elevation = 4, Profile = 3, Plan =  3 }
      };

      // Throws if two entries share an Id, so every Id must be unique.
      return db.ToDictionary(lf => lf.Id, lf => lf);
    }

    public List<string> SelectLandformsForSampling(List<string> alreadySampledExclusions, List<string> availableLandforms, int targetTotalSampleCount)
    {
      // Can be zero or negative when the exclusions already meet the target. Any non-positive
      // value makes the check below false unless nothing is left to pick.
      int neededSamples = targetTotalSampleCount - alreadySampledExclusions.Count;
      // Except also removes duplicates, so repeated available IDs count once.
      List<string> unsampledAvailableLandForms = availableLandforms.Except(alreadySampledExclusions).ToList();
      // Step 1: Check if we can just return all unsampled landforms
      if (unsampledAvailableLandForms.Count <= neededSamples)
      {
        // When there are no more candidates than slots, clustering is skipped and every unsampled
        // landform is returned.
        return unsampledAvailableLandForms;
      }

      // Step 2: Get found priority landforms
      var foundPriority = priorityList.Where(x => unsampledAvailableLandForms.Contains(x)).ToList();
      // Non-priority candidates keep their input order. The fallback fill in the clustering step
      // depends on that order.
      var remainingNonPriority = unsampledAvailableLandForms.Except(foundPriority).ToList();

      foreach (var kvp in fallbackMap)
      {
        string missing = kvp.Key;
        string substitute = kvp.Value;

        // A substitute is added only when the class it stands in for is absent, so the pair never
        // both count as priority.
        if (!alreadySampledExclusions.Contains(missing) &&
            !foundPriority.Contains(missing) &&
            remainingNonPriority.Contains(substitute))
        {
          // Priority picks are never trimmed. If they exceed neededSamples, the result is longer
          // than requested.
          foundPriority.Add(substitute);
          remainingNonPriority.Remove(substitute);
        }
      }

      // Step 3: Calculate remaining samples needed
      int neededSamplesAfterPriority = Math.Max(0, neededSamples - foundPriority.Count);

      // Step 4: Apply prioritization to remaining landforms if needed
      List<string> selectedNonPriority = new List<string>();
      if (neededSamplesAfterPriority > 0)
      {
        // Every ID passed here must be in _landformDatabase, or the lookup throws.
        selectedNonPriority = PerformPrioritizationViaClustering(remainingNonPriority, neededSamplesAfterPriority, weights);
      }

      // Step 5: Combine results
      var finalSelection = new List<string>();
      finalSelection.AddRange(foundPriority);
      finalSelection.AddRange(selectedNonPriority.Where(x => !string.IsNullOrEmpty(x)));

      return finalSelection;
    }


    /// <summary>
    /// Performs prioritization by selecting one landform from each K-means cluster.
    /// </summary>
    /// <param name="candidates">List of landform IDs to prioritize from.</param>
    /// <param name="neededSamples">Number of samples to select.</param>
    /// <param name="weights"> weights to use for standardization.</param>
    /// <returns>List of selected landform IDs.</returns>
    private List<string> PerformPrioritizationViaClustering(List<string> candidates, int neededSamples, float[] weights)
    {
      if (!candidates.Any())
      {
        return new List<string>();
      }

      // Step 1: Get subset of landforms that we'll prioritize from
      var candidateLandforms = candidates.Select(id => _landformDatabase[id]).ToList();

      var standardizedData = StandardizeData(candidateLandforms, weights);

      // Row order matches candidates, so a prediction's index maps back to both candidates and
      // standardizedData.
      var dataPoints = standardizedData.Select((data, index) => new LandformFeatures
      {
        Features = data
      }).ToList();

      var dataView = _mlContext.Data.LoadFromEnumerable(dataPoints);

      // Apply KMeans clustering on prepared data
      int k = Math.Min(neededSamples, candidates.Count);
      var pipeline = _mlContext.Clustering.Trainers.KMeans("Features", numberOfClusters: k);

      var model = pipeline.Fit(dataView);
      var clusteredData = model.Transform(dataView);

      // Get cluster assignments
      var predictions = _mlContext.Data.CreateEnumerable<ClusteringPrediction>(clusteredData, reuseRowObject: false);

      // Group landforms by cluster
      var initialClusters = predictions.Select((pred, index) => new { Prediction = pred, Index = index }).ToList();

      // Select one landform from each cluster
      var selected = new List<string>();
      var selectedIndices = new HashSet<int>();

      // ML.NET cluster ids are 1-based, so the loop visits ids 1 through k. Any empty cluster's
      // slot is filled further down.
      for (uint clusterId = 1; clusterId <= k; clusterId++)
      {
        var clusterMembers = initialClusters.Where(x => x.Prediction.PredictedClusterId == clusterId && !selectedIndices.Contains(x.Index)).ToList();

        if (clusterMembers.Any() && selected.Count < neededSamples)
        {
          // Calculate cluster centroid
          var clusterData = clusterMembers.Select(m => standardizedData[m.Index]).ToArray();
          var centroid = new float[3];
          for (int dim = 0; dim < 3; dim++)
          {
            centroid[dim] = clusterData.Average(data => data[dim]);
          }

          // Find landform closest to centroid
          var closest = clusterMembers.OrderBy(member => CalculateDistance(standardizedData[member.Index], centroid)).First();

          // The member nearest its own cluster's mean is taken as that cluster's representative.
          selected.Add(candidates[closest.Index]);
          selectedIndices.Add(closest.Index);
        }
      }

      // Fill remaining slots if needed
      if (selected.Count < neededSamples)
      {
        // Gaps are filled in candidate order, skipping indices already chosen.
        var remaining = candidates.Select((candidate, index) => new { candidate, index })
            .Where(x => !selectedIndices.Contains(x.index))
            .Take(neededSamples - selected.Count)
            .Select(x => x.candidate);
        selected.AddRange(remaining);
      }

      // Ensure exactly neededSamples elements
      return selected.Take(neededSamples).ToList();
    }

    // Standardize data
    private List<float[]> StandardizeData(List<Landform> landforms, float[] weights)
    {
      if (!landforms.Any())
      {
        return new List<float[]>();
      }

      var elevationValues = landforms.Select(lf => lf.Elevation).ToArray();
      var profileValues = landforms.Select(lf => lf.Profile).ToArray();
      var planValues = landforms.Select(lf => lf.Plan).ToArray();

      var elevationMean = (float)elevationValues.Average();
      var profileMean = (float)profileValues.Average();
      var planMean = (float)planValues.Average();

      var elevationStd = CalculateStandardDeviation(elevationValues, elevationMean);
      var profileStd = CalculateStandardDeviation(profileValues, profileMean);
      var planStd = CalculateStandardDeviation(planValues, planMean);

      // Prevent division by zero
      elevationStd = elevationStd == 0f ? 1f : elevationStd;
      profileStd = profileStd == 0f ? 1f : profileStd;
      planStd = planStd == 0f ? 1f : planStd;

      return landforms.Select(lf => new float[]
      {
        (lf.Elevation - elevationMean) / elevationStd * weights[0],
        (lf.Profile - profileMean) / profileStd * weights[1],
        (lf.Plan - planMean) / planStd * weights[2]
      }).ToList();
    }

    /// <summary>
    /// Population standard deviation, dividing by n. For example, values 1,2,3 give sqrt(2/3),
    /// about 0.816.
    /// </summary>
    private float CalculateStandardDeviation(float[] values, double mean)
    {
      var sumOfSquares = values.Sum(val => Math.Pow(val - mean, 2));
      return (float)Math.Sqrt(sumOfSquares / values.Length);
    }

    private double CalculateDistance(float[] point1, float[] point2)
    {
      return Math.Sqrt(point1.Zip(point2, (a, b) => Math.Pow(a - b, 2)).Sum());
    }

    /// <summary>
    /// Gets a copy of the landform database.
    /// </summary>
    /// <returns>Dictionary mapping landform IDs to Landform objects.</returns>
    public Dictionary<string, Landform> GetLandformDatabase()
    {
      // Copies only the dictionary. The Landform objects are still shared.
      return _landformDatabase.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
    }

    public List<int> SelectLandformsForSamplingNumeric(List<int> alreadySampled,List<int> availableLandforms, int targetTotalSampleCount)
    {
      // Convert numeric to string IDs
      var stringAlreadySampled = alreadySampled.Select(ConvertNumericToId).ToList();
      var stringAvailableLandforms = availableLandforms.Select(ConvertNumericToId).ToList();

      // Call existing function
      var results = SelectLandformsForSampling(stringAlreadySampled, stringAvailableLandforms, targetTotalSampleCount);

      // Convert back to numbers
      return results.Select(ConvertIdToNumeric).ToList();
    }

    private string ConvertNumericToId(int numericValue)
    {
      // Numeric IDs are 1-based, so 1 maps to F_NAME value 0.
      if (numericValue < 1 || numericValue > 15)
      {
        throw new ArgumentOutOfRangeException(nameof(numericValue), "Numeric value must be between 1 and 15");
      }

      // The enum name must match a key in _landformDatabase, or the selection lookup throws.
      string landformName = ((F_NAME)(numericValue - 1)).ToString();
      return landformName;
    }

    private int ConvertIdToNumeric(string landformId)
    {
      if (!Enum.TryParse<F_NAME>(landformId, out F_NAME enumValue))
      {
        throw new ArgumentException($"Invalid landform ID: {landformId}", nameof(landformId));
      }

      return (int)enumValue + 1; // Convert 0-based enum to 1-based numeric
    }
  }
}
