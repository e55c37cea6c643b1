/*
 * Checks that the landform map generator writes landform codes only where the mask has data. A
 * synthetic elevation grid is saved as dem.grd and then read twice. One copy is the input DEM. The
 * other is the mask, whose western ten columns are set to the null value.
 * CreateLandFormsMapForElevationGrid then writes LM_Code.grd into the folder, plus another
 * LM_Code.grd under LM_Code_Original.
 */
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.StandAlone;
using CropRecordsSwatMapsVectorized;
using JalmeDor.Core.GIS.MapCreators;
using Microsoft.Extensions.Logging.Abstractions;

namespace JalmeDor.Tests.GIS;

/// <summary>
/// Being in the "Surface profiler" collection keeps xUnit from running this class in parallel with
/// other classes in that collection.
/// </summary>
[Collection("Surface profiler")]
public class LandformMapTests
{
    /// <summary>
    /// A 30 x 30 field of 1 m cells (the smoothing window grows with the cell size, as for LiDAR
    /// grids): a ridge along column 8 falling east to a hollow.
    /// </summary>
    private static Grid Elevation()
    {
        var grid = GridCreator.CreateGrid<Grid>();
        grid.XCols = 30;
        grid.YRows = 30;
        grid.Xlo = 1000;
        grid.Xhi = 1029;
        grid.Ylo = 5000;
        grid.Yhi = 5029;
        for (int r = 0; r < 30; r++)
        {
            for (int c = 0; c < 30; c++)
            {
                // Height falls 0.9 per column on either side of column 8 and 0.15 per row
                // southward. A Gaussian dip 3 deep, centred at row 18, column 21, forms the
                // hollow.
                double z = 120 - 0.9 * Math.Abs(c - 8) - 0.15 * r - 3 * Math.Exp(-((r - 18) * (r - 18) + (c - 21) * (c - 21)) / 12.0);
                // Row 0 lies at Yhi, the northern edge, and cells step 1 unit, so columns span Xlo
                // 1000 to Xhi 1029.
                grid.Points.Add(new GridPoint(grid.Xlo + c, grid.Yhi - r, z, z, c, r, 0.5, 0.5));
            }
        }

        return grid;
    }

    [Fact]
    public void LandformCodesAreWrittenInsideTheMaskAndBlankedOutsideIt()
    {
        string folder = Directory.CreateTempSubdirectory("landforms").FullName;
        string demPath = Path.Combine(folder, "dem.grd");
        Elevation().SaveGrid(demPath);
        var mask = new GrdFile(demPath, true);
        float[] maskCells = mask.Map.GetMapValues();
        // The western third of the field is outside the mask.
        for (int i = 0; i < maskCells.Length; i++)
            if (i % mask.Nx < 10) maskCells[i] = Utils.NullValueFloat();

        LandMapRLandFormsMapGenerator.CreateLandFormsMapForElevationGrid(new GrdFile(demPath, true), mask,
            new Topography_Wrapper_Factory_UnitTests(),
            new TopographyModellerDataLandFormExport(new MessageBoxWrapper_AnswerYes(), NullLogger<TopographyModellerDataLandFormExport>.Instance),
            "LM Code", folder);

        Assert.True(File.Exists(Path.Combine(folder, "LM_Code_Original", "LM_Code.grd")));
        var landforms = new GrdFile(Path.Combine(folder, "LM_Code.grd"), true);
        float[] codes = landforms.Map.GetMapValues();
        Assert.Equal(maskCells.Length, codes.Length);
        for (int i = 0; i < codes.Length; i++)
        {
            if (i % landforms.Nx < 10)
                Assert.True(Utils.PointIsNull(codes[i]), $"cell {i} outside the mask holds {codes[i]}");
            else
                Assert.InRange(codes[i], 1, 15);
        }
        // More than two distinct codes show that the relief yields varied landforms rather than a
        // single class.
        Assert.True(codes.Where(c => !Utils.PointIsNull(c)).Distinct().Count() > 2);

        Directory.Delete(folder, true);
    }
}
