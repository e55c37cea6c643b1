using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.StandAlone;
using CropRecordsSwatMapsVectorized;

namespace JalmeDor.Tests.Terrain;

// The surface profiler works in the machine's temp folder (dem.csv and the landform tables), so the
// tests that run it share one collection and do not run side by side.
[Collection("Surface profiler")]
public class TopographyModelRunnerTests
{
    /// <summary>
    /// A 20 x 20 field of 10 m cells: a ridge running north-south along column 4, falling away to
    /// both sides and gently to the south, with a 6 m deep hollow on the eastern flank.
    /// </summary>
    private static Grid RidgeAndHollow()
    {
        var grid = GridCreator.CreateGrid<Grid>();
        grid.XCols = 20;
        grid.YRows = 20;
        grid.Xlo = 1000;
        grid.Xhi = 1190;
        grid.Ylo = 5000;
        grid.Yhi = 5190;
        for (int r = 0; r < 20; r++)
        {
            for (int c = 0; c < 20; c++)
            {
                double z = 110 - 0.8 * Math.Abs(c - 4) - 0.1 * r - 6 * Math.Exp(-((r - 12) * (r - 12) + (c - 13) * (c - 13)) / 8.0);
                grid.Points.Add(new GridPoint(grid.Xlo + c * 10, grid.Yhi - r * 10, z, z, c, r, 5, 5));
            }
        }

        return grid;
    }

    [Fact]
    public void TopographyProcessRoutesTheHollowToAPitAndSortsRidgeAndHollowIntoTheirLandforms()
    {
        var runner = new TopographyModelRunner(new Topography_Wrapper_Factory_UnitTests(), new MessageBoxWrapper_AnswerYes());

        TopographyModellerData data = runner.RunTopographyProcess(RidgeAndHollow(), 300);

        Assert.Equal(400, data.points.Count);
        Assert.All(data.points, p => Assert.Equal(data.points.IndexOf(p), p.Row * 20 + p.Column));
        Assert.Equal(1000, data.Xlo, 3);
        Assert.Equal(5000, data.Ylo, 3);

        var pit = Assert.Single(data.points, p => p.Ddir == 5 && !p.Edge);
        Assert.Equal(12, pit.Row);
        Assert.True(pit.Upslope > 50);
        Assert.True(pit.Vol2Fl > 0);
        Assert.Contains(pit.MaxClass, new[] { "DEP", "LLS" });

        var ridge = data.points[2 * 20 + 4];
        Assert.Contains(ridge.MaxClass, new[] { "LCR", "DSH", "UDE" });
        Assert.Equal("1", ridge.fourlandformscode);
    }
}
