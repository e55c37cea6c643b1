/*
 * Checks that the eigenmap analysis flags the one sample whose leave-one-out surfaces differ from
 * the baseline. Each nutrient folder holds a baseline folder and one LOO_point_n folder per
 * sample. Each of those holds interpolated BSL, DEP and LCR grids written as Surfer binary grids.
 * Analyze reads the folders for the nutrient key "P" and returns the flagged samples per nutrient.
 */
using JalmeDor.Core.GIS.EigenMaps;
using JalmeDor.Core.GIS.EigenMaps.IO;

namespace JalmeDor.Tests.GIS;

public class EigenMapsTests
{
    private static double[,] Grid(Func<int, int, double> value)
    {
        var grid = new double[12, 12];
        for (int row = 0; row < 12; row++)
            for (int col = 0; col < 12; col++)
                grid[row, col] = value(row, col);
        return grid;
    }

    private static void WriteLandforms(string folder, double[,] bsl)
    {
        Directory.CreateDirectory(folder);
        // The extent is 0 to 110 on both axes, so the 12 nodes on each side fall 10 units apart.
        SurferGrdWriter.WriteBinaryDsbb(bsl, Path.Combine(folder, "P_BSL_interpolated.grd"), 0, 110, 0, 110);
        SurferGrdWriter.WriteBinaryDsbb(Grid((r, c) => 2 * r - c), Path.Combine(folder, "P_DEP_interpolated.grd"), 0, 110, 0, 110);
        SurferGrdWriter.WriteBinaryDsbb(Grid((r, c) => r + 0.5 * c), Path.Combine(folder, "P_LCR_interpolated.grd"), 0, 110, 0, 110);
    }

    [Fact]
    public void TheOneSampleWhoseLeavingOutReshapesTheEigenmapIsFlagged()
    {
        string root = Directory.CreateTempSubdirectory("eigenmaps").FullName;
        string nutrient = Path.Combine(root, "P");
        double[,] bsl = Grid((r, c) => r + c);
        WriteLandforms(Path.Combine(nutrient, "baseline"), bsl);
        for (int point = 1; point <= 7; point++)
            WriteLandforms(Path.Combine(nutrient, $"LOO_point_{point}"), bsl);
        // Without sample 8 the BSL surface loses its trend: a bump in one corner.
        WriteLandforms(Path.Combine(nutrient, "LOO_point_8"), Grid((r, c) => r < 3 && c < 3 ? 40 : 0));
        // Eight BSL samples at y = 5 and x = 5, 15 … 75.
        var points = Enumerable.Range(0, 8).Select(i => new EigenMapsAnalyzer.PointInfo(10 * i + 5, 5, "BSL")).ToList();

        var results = new EigenMapsAnalyzer().Analyze(root, new() { ["P"] = points });

        var outlier = Assert.Single(results["P"]);
        // PointIndex counts from 0, while the folder names and the results CSV count from 1. Hence
        // 7 here for LOO_point_8 and "8," in the file.
        Assert.Equal(7, outlier.PointIndex);
        Assert.True(outlier.ZScore < -2);
        Assert.False(double.IsNaN(outlier.PredictedValue));
        Assert.Contains("8,", File.ReadAllLines(Path.Combine(nutrient, "P_loo_results.csv"))[1]);
        Assert.True(File.Exists(Path.Combine(nutrient, "P_baseline_PC1_eigenmap.grd")));
        Directory.Delete(root, true);
    }
}
