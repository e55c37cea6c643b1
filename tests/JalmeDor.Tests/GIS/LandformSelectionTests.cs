using JalmeDor.Core.GIS.SamplePointsCreators.LandformSelection;

namespace JalmeDor.Tests.GIS;

public class LandformSelectionTests
{
    [Fact]
    public void PriorityLandformsComeFirstAndTheRestAreSpreadOverTheCatena()
    {
        // The example of LandformSelection/Program.cs: LSM is already sampled, 7 wanted in all.
        var available = new List<string> { "UDE", "BSL", "DBS", "CBS", "SAD", "MDE", "FSL", "TSL", "LSM", "LLS", "DEP" };

        List<string> selected = new LandformSelector().SelectLandformsForSampling(["LSM"], available, 7);

        Assert.Equal(6, selected.Count);
        Assert.Equal(["BSL", "DBS", "CBS", "TSL"], selected.Take(4));
        // Each of the two clusters gives its member nearest the cluster's mean; none is left to the
        // fill in input order, which would take UDE.
        Assert.Equal(["DEP", "MDE"], selected.Skip(4));
        Assert.DoesNotContain("LSM", selected);
        Assert.All(selected, landform => Assert.Contains(landform, available));
        Assert.Equal(selected.Count, selected.Distinct().Count());
    }
}
