using System;
using System.Collections.Generic;
using System.Linq;

namespace JalmeDor.Core.GIS.SamplePointsCreators.LandformSelection
{
  public class Program
  {
    public static void Main(string[] args)
    {
      // Example usage demonstrating the intended workflow
      var landformSelector = new LandformSelector();

      // Simulate a count of required points based upon priority lists in allowed files and actual number required
      var alreadySampled = new List<string> { "LSM" };
      // LSM is excluded, which leaves 10 candidates for 6 slots.
      var availableLandforms = new List<string> { "UDE","BSL","DBS","CBS", "SAD", "MDE", "FSL", "TSL", "LSM", "LLS", "DEP" };
      // 7 minus 1 already sampled gives 6 needed. Four priority classes are found (BSL, DBS, CBS,
      // TSL), leaving 2 clustered picks.
      int targetTotalSampleCount = 7;

      var selectedLandforms = landformSelector.SelectLandformsForSampling(alreadySampled, availableLandforms, targetTotalSampleCount);

      Console.WriteLine("✅ Final selection:");
      Console.WriteLine("[" + string.Join(", ", selectedLandforms.Select(s => $"\"{s}\"")) + "]");
    }
  }
}
