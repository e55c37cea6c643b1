/*
 * Exercises Surfer grid operations. Make builds grids of 10 m cells, with row 0 as the top row and
 * each value taken from a function of column and row. At reads one cell back by column and row.
 * Each test runs a single operation on small grids and checks chosen cells: a save and load, fill,
 * null fill, padding, merge, zone subtraction, averaging, transform, inversion, circular
 * classification and prescription gap filling. One test uses the EigenMaps reader and writer
 * instead, whose row 0 is the south edge. Files go to the temp folder and are deleted in finally.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Prescriptions;
using CropRecordsPCL.SwatMaps;
using JalmeDor.Core.GIS.EigenMaps.IO;
using RenraTec.GIS.SurferGrid;
using RenraTec.Prescriptions;

namespace JalmeDor.Tests.Core;

public class SurferGridTests
{
    [Fact]
    public void GridWrittenAndReadBackKeepsSizeBoundsAndValues()
    {
        var grid = GridCreator.CreateGrid<Grid>();
        grid.XCols = 3;
        grid.YRows = 2;
        grid.Xlo = 1000;
        grid.Xhi = 1020;
        grid.Ylo = 5000;
        grid.Yhi = 5010;
        // values is indexed [column, row]: three columns of two rows.
        var values = new double[,] { { 1.5, 2.5 }, { 3.5, 4.5 }, { 5.5, 6.5 } };
        for (int y = 0; y < grid.YRows; y++)
        {
            for (int x = 0; x < grid.XCols; x++)
            {
                // Points sit on Xlo + 10x and Ylo + 10y, so the bounds are the outer point
                // positions: 1000 to 1020 across three columns and 5000 to 5010 across two rows.
                grid.Points.Add(new GridPoint(grid.Xlo + x * 10, grid.Ylo + y * 10, values[x, y], values[x, y], x, y, 5, 5));
            }
        }
        string file = Path.Combine(Path.GetTempPath(), "surfer-" + Guid.NewGuid() + ".grd");
        try
        {
            grid.SaveGrid(file);
            var loaded = GridLoader.LoadGridFromFile(file);

            Assert.Equal(3, loaded.XCols);
            Assert.Equal(2, loaded.YRows);
            Assert.Equal(1000, loaded.Xlo);
            Assert.Equal(5010, loaded.Yhi);
            Assert.Equal(6, loaded.Points.Count);
            foreach (var p in loaded.Points)
            {
                // Values are matched by XPos and YPos and compared to 4 decimal places.
                Assert.Equal(values[p.XPos, p.YPos], p.Value, 4);
            }
            // ValueLow and ValueHigh come back as the table's minimum and maximum, 1.5 and 6.5.
            Assert.Equal(1.5, loaded.ValueLow, 4);
            Assert.Equal(6.5, loaded.ValueHigh, 4);
        }
        finally
        {
            // This removes every file sharing the grid's base name, so any file written beside the
            // .grd is removed as well.
            foreach (var f in Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + ".*"))
            {
                File.Delete(f);
            }
        }
    }

    /// <summary>
    /// A grid of 10 m cells from (0, 0), each cell holding value(x, y).
    /// </summary>
    static Grid Make(int cols, int rows, Func<int, int, double> value)
    {
        var g = GridCreator.CreateGrid<Grid>();
        g.XCols = cols;
        g.YRows = rows;
        // Only the high bounds are set, at 10 m per cell. For example, cols 5 gives Xhi 50.
        g.Xhi = cols * 10;
        g.Yhi = rows * 10;
        for (int y = 0; y < g.YRows; y++)
        {
            for (int x = 0; x < g.XCols; x++)
            {
                // Row 0 is the top row, as GridLoader lays the cells out.
                g.Points.Add(new GridPoint(5 + x * 10, rows * 10 - 5 - y * 10, value(x, y), value(x, y), x, y, 5, 5));
            }
        }
        return g;
    }

    /// <summary>
    /// The value of g's cell at column x, row y.
    /// </summary>
    static double At(Grid g, int x, int y) => g.Points.Single(p => p.XPos == x && p.YPos == y).Value;

    [Fact]
    public void FillFromACellInTheTopRowReachesEveryCellOfItsBox()
    {
        // Only cell (1, 0) holds a value and every other cell starts null. The mask is 1
        // everywhere.
        var grid = Make(5, 3, (x, y) => x == 1 && y == 0 ? 7 : GridConstants.NullValueFloat);
        var mask = Make(5, 3, (x, y) => 1);

        var filled = GridFiller.CloneAndFill(grid, true, 3, 3, "pixels", mask);

        Assert.Equal(7, At(filled, 0, 1));
        Assert.Equal(7, At(filled, 2, 1));
        Assert.Equal(7, At(filled, 2, 2));
        // Column 2 is filled and column 3, two columns from the source, stays null.
        Assert.Equal(GridConstants.NullValueFloat, At(filled, 3, 0));
    }

    [Fact]
    public void HomogenizedPaddingKeepsTheValidCellsBesideThePaddedOne()
    {
        // A 2 x 2 grid whose top-left cell is null, padded as the WelsaRex overlay steps pad
        // their masks.
        var values = new double[,] { { GridConstants.NullValueFloat, 5 }, { 5, 6 } };
        // Because values is [x, y], the null is at (0, 0), the top-left cell, and 6 is at (1, 1).
        var grid = Make(2, 2, (x, y) => values[x, y]);

        // The padding value 9 is the one expected in the null cell.
        var padded = GridPadding.CloneAndPadHomogenizedGridByOnePixel(grid, 9);

        Assert.Equal(9, At(padded, 0, 0));
        Assert.Equal(6, At(padded, 1, 1));
    }

    [Fact]
    public void EigenMapsGridIsSampledFromTheRowAtThePointsNorthing()
    {
        // Row 0 is the south edge, as SurferGrdWriter and SurferGrdReader store it.
        var raster = new double[,] { { 1, 2 }, { 3, 4 }, { 5, 6 } };
        string file = Path.Combine(Path.GetTempPath(), "eigenmaps-" + Guid.NewGuid() + ".grd");
        try
        {
            SurferGrdWriter.WriteAsciiDsaa(raster, file, 0, 10, 100, 120);
            var loaded = SurferGrdReader.ReadAuto(file);

            Assert.Equal(1, SurferGrdReader.SampleValueAt(loaded, 0, 100));
            Assert.Equal(4, SurferGrdReader.SampleValueAt(loaded, 10, 110));
            Assert.Equal(5, SurferGrdReader.SampleValueAt(loaded, 0, 120));
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void NullFillLeavesACellWithOnlyNullNeighboursNull()
    {
        // Only column 0 holds 7. Column 1 touches it and takes 7, while column 3's neighbours in
        // columns 2 and 4 are all null.
        var grid = Make(5, 2, (x, y) => x == 0 ? 7 : GridConstants.NullValueFloat);

        var filled = grid.CloneAndNullFill(true, 2, 2, "pixels", Make(5, 2, (x, y) => 1));

        Assert.Equal(7, At(filled, 1, 0));
        Assert.Equal(GridConstants.NullValueFloat, At(filled, 3, 0));
    }

    [Fact]
    public void MergeIntoANullOriginalCellTakesTheMaskValue()
    {
        // Every cell of original is 10 except a null at (0, 0), and every cell of mask is 20.
        // Where both hold values, the expected 15 is (10 + 20) / 2, which fits an even blend of
        // the two.
        var original = Make(2, 2, (x, y) => x == 0 && y == 0 ? GridConstants.NullValueFloat : 10);
        var mask = Make(2, 2, (x, y) => 20);
        var overlayer = new GridOverlayer(null);

        var (merged, _) = overlayer.OverlayOrMerge(original, mask, true, "merge", 50, 50, false, new ProcessorInformation { NumLogicalProcessors = 1 });
        // Both overlay entry points run on the same inputs and are checked the same way.
        var merged2 = overlayer.OverlayOrMergeGridOntoAnother(original, mask, true, true, "merge", 50, 50, false);

        foreach (var g in new[] { merged, merged2 })
        {
            Assert.Equal(20, At(g, 0, 0));
            Assert.Equal(15, At(g, 1, 1));
        }
    }

    [Fact]
    public void GapFilledPrescriptionGridKeepsItsCellSizeAsResolution()
    {
        var group = new PrescriptionGroup_Dto();
        // Two prescriptions share the same 3 x 2 layout and differ only in value.
        group.Prescriptions.Add(new Prescription_Dto { PrescriptionFieldSwatMapGrid = Make(3, 2, (x, y) => 1) });
        group.Prescriptions.Add(new Prescription_Dto { PrescriptionFieldSwatMapGrid = Make(3, 2, (x, y) => 2) });

        VariableRatePrescriptionGridGapFiller.ExpandGridsToFillGaps(group);

        // Make spaces cells 10 m apart, so after gap filling the first grid must still report 10 m
        // in each direction.
        var gdw = group.Prescriptions[0].PrescriptionFieldSwatMapGrid.GridGdw;
        Assert.Equal(10, gdw.Xres, 4);
        Assert.Equal(10, gdw.Yres, 4);
    }

    [Fact]
    public void ZoneSubtractionFromASmallerZoneGridReachesEveryCell()
    {
        var zones = Make(2, 2, (x, y) => 1);
        // The zone grid is given the standard ten-zone colour table before it is used.
        zones.GridColTab.Colors = SwatMapColors.Standard10ZoneSkColors().ToList();

        // The zone grid is 2 columns wide and the grid being changed is 4, yet every cell must
        // lose zone 1's 3 and end at 10 - 3 = 7.
        var result = Make(4, 2, (x, y) => 10).SubtractPixelWiseSomeParticularZoneValue(new double[] { 3 }, zones);

        Assert.All(result.Points, p => Assert.Equal(7, p.Value));
    }

    [Fact]
    public void AveragedGridsRangeIsThatOfTheAverages()
    {
        // The first grid holds 0 and 1 and the second 2 and 3. The cell averages are (0 + 2) / 2 =
        // 1 and (1 + 3) / 2 = 2, so the range is 1 to 2 rather than the inputs' 0 to 3.
        var averaged = GridsAverager.AverageGrids(new List<Grid> { Make(2, 2, (x, y) => x), Make(2, 2, (x, y) => x + 2) }, true);

        Assert.Equal(1, averaged.ValueLow);
        Assert.Equal(2, averaged.ValueHigh);
    }

    [Fact]
    public void GridTransformedOntoItsOwnBoundsKeepsEachCellsValue()
    {
        // x * 10 + y gives every cell a different value, so any cell landing in the wrong place
        // would show. The destination has the same size and bounds.
        var grid = Make(4, 3, (x, y) => x * 10 + y);

        var moved = grid.CloneAndTransformToDestinationGridBounds(Make(4, 3, (x, y) => 0));

        Assert.All(moved.Points, p => Assert.Equal(p.XPos * 10 + p.YPos, p.Value));
    }

    [Fact]
    public void InvertingAFlatGridLeavesItsValues()
    {
        // The low and high values are both 5, and every cell still comes out as 5.
        var inverted = Make(2, 2, (x, y) => 5).CloneAndInvertRange(true);

        Assert.All(inverted.Points, p => Assert.Equal(5, p.Value));
    }

    [Fact]
    public void CircularClassifyingASmallOneZoneGridMarksItsBlob()
    {
        var grid = Make(20, 20, (x, y) => 1);
        // There is one k-means zone, spanning 1 to 1, with one colour to match.
        grid.KMeansStats.KMeansMin.Add(1);
        grid.KMeansStats.KMeansMax.Add(1);
        grid.GridColTab.Colors.Add(new SkiaSharp.SKColor(236, 52, 0));

        var (zones, _) = GridCircularClassifier.CircularlyClassifyGrid(grid, 1, 0, 1, 25);

        Assert.All(zones.Points, p => Assert.Equal(1.01, p.Value, 6));
    }

    [Fact]
    public void CircularClassifyingTwoBlobsOfEqualSizeMarksBoth()
    {
        // Two blocks, columns 0 to 4 and 15 to 19, are each 5 x 5 and separated by ten null
        // columns.
        var grid = Make(20, 5, (x, y) => x < 5 || x >= 15 ? 1 : GridConstants.NullValueFloat);
        grid.KMeansStats.KMeansMin.Add(1);
        grid.KMeansStats.KMeansMax.Add(1);
        grid.GridColTab.Colors.Add(new SkiaSharp.SKColor(236, 52, 0));

        var (zones, _) = GridCircularClassifier.CircularlyClassifyGrid(grid, 2, 0, 2, 25);

        Assert.Equal(1.01, At(zones, 0, 0), 6);
        Assert.Equal(1.02, At(zones, 19, 0), 6);
    }
}
