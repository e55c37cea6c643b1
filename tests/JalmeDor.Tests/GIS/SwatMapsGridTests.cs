/*
 * Runs SwatMapsGenerator and related grid code on tiny hand-built grids. The tests merge a grid
 * that has a null cell, save a grid under an upper-case .GRD name together with its colour table
 * and .gdw files, overwrite a larger file with a FloatMap PNG, and run the resolution warnings
 * step in low-memory mode. Each file test writes under a fresh GUID name in the temp folder. It
 * deletes every file it may have made in a finally block.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.SwatMaps.WorkFlow;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.Dtos;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.RunCommandSteps;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.StandAlone;
using CropRecordsPCL.TD;

namespace JalmeDor.Tests.GIS;

public class SwatMapsGridTests
{
    /// <summary>A 2 x 2 grid of 10 m cells; values run row by row from the north-west cell.</summary>
    private static Grid Square(params double[] values)
    {
        var grid = GridCreator.CreateGrid<Grid>();
        grid.XCols = grid.YRows = 2;
        grid.Xlo = 995;
        grid.Xhi = 1015;
        grid.Ylo = 4995;
        grid.Yhi = 5015;
        for (int i = 0; i < 4; i++)
        {
            // Cell i sits in column i % 2 and row i / 2, so i = 3 lands at (1010, 5000). The
            // bounds 995..1015 and 4995..5015 put the grid edges half a cell outside the cell
            // centres.
            grid.Points.Add(new GridPoint(1000 + i % 2 * 10, 5010 - i / 2 * 10, values[i], values[i], i % 2, i / 2, 5, 5));
        }
        return grid;
    }

    [Fact]
    public void MergeGivesANullOriginalCellTheMaskValueAndBlendsTheOthers()
    {
        var generator = new SwatMapsGenerator(null);
        generator.SetData(new ProcessorInformation { NumLogicalProcessors = 1 }, null, new MessageBoxWrapper_AnswerYes());
        var original = Square(GridConstants.NullValueFloat, 10, 10, 10);

        var merged = generator.OverlayOrMerge(original, Square(4, 4, 4, 4), true, true, "merge", 50, 50, false);

        // The null first cell takes the second grid's 4. With both weights at 50, a normal cell
        // blends to (10 + 4) / 2 = 7.
        Assert.Equal(4, merged.Points[0].Value, 4);
        Assert.Equal(7, merged.Points[1].Value, 4);
    }

    [Fact]
    public void SavingToAnUpperCaseGrdNameKeepsTheGridAndPutsTheSidecarsBesideIt()
    {
        string file = Path.Combine(Path.GetTempPath(), "swatmap-" + Guid.NewGuid() + ".GRD");
        try
        {
            new SwatMapsGenerator(null).SaveGridWithCustomRanges(Square(1, 2, 3, 4), file, false, 1, 4);

            Assert.Equal(4, GridLoader.LoadGridFromFile(file).Points.Count);
            Assert.True(File.Exists(Path.ChangeExtension(file, ".COL_TAB")));
            Assert.True(File.Exists(Path.ChangeExtension(file, ".gdw")));
        }
        finally
        {
            foreach (var ext in new[] { ".GRD", ".COL_TAB", ".gdw" })
                File.Delete(Path.ChangeExtension(file, ext));
        }
    }

    [Fact]
    public void SavingAPngOverALargerFileLeavesOnlyThePng()
    {
        string file = Path.Combine(Path.GetTempPath(), "floatmap-" + Guid.NewGuid() + ".png");
        try
        {
            // A 100 000-byte file is written first, so the size check below shows that SaveAsPng
            // replaced the whole file and left none of the old bytes after the PNG.
            File.WriteAllBytes(file, new byte[100_000]);
            using var map = new FloatMap(2, 2, new float[] { 1, 2, 3, 4 });

            map.SaveAsPng(file);

            Assert.True(new FileInfo(file).Length < 10_000);
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public async Task ResolutionWarningsStepRunsWhenLowMemoryModeHasReleasedTheEmcGrids()
    {
        var step = new StepRun11_WarningsForResolutionNear2meter();
        step.Setup(null, new LayerPrepDto { LowMemoryMode = true }, null, null);

        Assert.True(await step.RunCommand());
    }
}
