/*
 * Exports a Surfer grid to KMZ and checks the result. ExportRisingGrid builds and saves a 20 x 20
 * grid, wraps the saved file as a grid file, gives it a point fabric in UTM zone 13 north and
 * hands it to KMZCreator. One test opens the archive as a zip and reads the KML and its image.
 * Another loads the archive back through CRKmz with one zone's statistics attached. Each export
 * test works in its own temp folder, which a finally block deletes. The last test checks only
 * which legend a grid's file name selects.
 */
using System.IO.Compression;
using System.Xml.Linq;
using CropRecordsPCL.ElnoRex;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.GIS.SurferGrid;
using SkiaSharp;

namespace JalmeDor.Tests.Core;

public class MultiKmzExportTests
{
    /// <summary>
    /// A 20 x 20 grid of 10 m cells in UTM zone 13N, its values rising from west to east, exported
    /// to a KMZ in folder.
    /// </summary>
    private static GrdFile ExportRisingGrid(string folder, List<ZoneStatistics>? swatStatistics)
    {
        // 20 columns of 10 m span 200 m, so Xhi is Xlo + 200 and Yhi is Ylo + 200.
        var grid = GridCreator.CreateGrid<Grid>();
        grid.XCols = 20;
        grid.YRows = 20;
        grid.Xlo = 500000;
        grid.Xhi = 500200;
        grid.Ylo = 5600000;
        grid.Yhi = 5600200;
        for (int y = 0; y < grid.YRows; y++)
        {
            for (int x = 0; x < grid.XCols; x++)
            {
                // Cell centres sit 5 m inside their cells, and rows count down from the top:
                // column 0, row 0 is at (500005, 5600195). Both values are the column index, so
                // they run from 0 in the west to 19 in the east.
                grid.Points.Add(new GridPoint(grid.Xlo + x * 10 + 5, grid.Yhi - y * 10 - 5, x, x, x, y, 5, 5));
            }
        }
        grid.SaveGrid(Path.Combine(folder, "FieldElevation.grd"));

        // Joined as the multi-KMZ export does it: the grid file, its point fabric in the chosen
        // UTM zone, then the KMZ.
        var gridFile = new GrdFile(folder, "FieldElevation.grd", "");
        // pointfabric is used on the next two lines, so it must be created first.
        Assert.True(gridFile.CreatePointFabric());
        gridFile.pointfabric.LoadUTM(13, true);
        // The export takes this check's result, and passes 0 as the zone when the check succeeds
        // and 13 when it fails.
        bool utmIsCorrect = gridFile.pointfabric.IsSuppliedUTMCorrectForThisGrid(13, true);
        KMZCreator.CreateKmz(gridFile, folder, true, "", new GridLegendSettings(), "", "Rainbow", "Elevation",
            utmIsCorrect, utmIsCorrect ? 0 : 13, swatStatistics);
        return gridFile;
    }

    [Fact]
    public void GridExportedAsKmzHoldsTheKmlAndItsOverlay()
    {
        string folder = Path.Combine(Path.GetTempPath(), "kmz-" + Guid.NewGuid());
        Directory.CreateDirectory(folder);
        try
        {
            var gridFile = ExportRisingGrid(folder, null);

            // The archive is named after DestinationFileName, which the export sets on gridFile.
            string kmzPath = Path.Combine(folder, gridFile.DestinationFileName + ".kmz");
            using var kmz = ZipFile.OpenRead(kmzPath);
            var kmlEntry = kmz.Entries.Single(e => e.FullName == "doc.kml");
            // Every element lookup below must carry this KML 2.1 namespace, or Descendants and
            // Element would find nothing.
            XNamespace ns = "http://earth.google.com/kml/2.1";
            var kml = XDocument.Load(kmlEntry.Open());
            var overlay = kml.Descendants(ns + "GroundOverlay").Single();
            // Slashes are normalised here and in the entry names at the lookup below, so either
            // separator in the archive still matches.
            string href = overlay.Element(ns + "Icon")!.Element(ns + "href")!.Value.Replace('\\', '/');
            var box = overlay.Element(ns + "LatLonBox")!;
            // Invariant culture keeps the parse independent of the machine's decimal separator.
            double north = double.Parse(box.Element(ns + "north")!.Value, System.Globalization.CultureInfo.InvariantCulture);
            double south = double.Parse(box.Element(ns + "south")!.Value, System.Globalization.CultureInfo.InvariantCulture);
            // A northing of 5,600,000 m in zone 13N is roughly 50.5 degrees north, so the south
            // edge must fall just above that.
            Assert.InRange(south, 50.5, 50.6);
            Assert.True(north > south);

            var imageEntry = kmz.Entries.Single(e => e.FullName.Replace('\\', '/') == href);
            using var imageStream = new MemoryStream();
            imageEntry.Open().CopyTo(imageStream);
            using var image = SKBitmap.Decode(imageStream.ToArray());
            Assert.NotNull(image);
            // The overlay image must have at least one pixel that is not fully transparent.
            Assert.Contains(image.Pixels, p => p.Alpha > 0);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void KmzWithOneZonesStatisticsLoadsBackWithItsOverlayAndTheStatistic()
    {
        string folder = Path.Combine(Path.GetTempPath(), "kmz-" + Guid.NewGuid());
        Directory.CreateDirectory(folder);
        try
        {
            // Of this statistic's arguments, only the average of 40.5 is checked once the KMZ has
            // been read back.
            var gridFile = ExportRisingGrid(folder, [new ZoneStatistics(1, 12, 40.5, 3.25)]);

            var kmz = new CRKmz(Path.Combine(folder, gridFile.DestinationFileName + ".kmz"));

            // The type is compared exactly, so a subclass of CRGIS_GroundOverlay would not count.
            Assert.Single(kmz.Overlays, o => o.GetType() == typeof(CRGIS_GroundOverlay));
            Assert.Equal(40.5, Assert.Single(kmz.GroundOverlaySWATStatistics).Average);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void YieldGoalGridGetsTheYieldGoalRainbowLegend()
    {
        // The units are empty and the legend settings are the defaults, so the file name is the
        // only input that varies here.
        var legend = LegendType_Factory.CreateLegendType(new CreateLegendTypeArgs
        {
            RasterFileSet = new RasterFileSet("") { units = "" },
            LegendSettings = new GridLegendSettings(),
            FileName = "Yield Goal_30-november-2023_m_vgerm3de1708.grd",
        });

        Assert.IsType<LegendType_FiveMarkingsRainbow>(legend);
        Assert.Equal("Yield Goal", legend.TitleOfLegend);
    }
}
