/*
 * Builds a small hydrogrid and a D8 direction raster by hand and runs RegionTransitionAnalyzer on
 * them. It checks region sizes and the counts of cell-to-cell moves, then exports the region graph
 * to JSON in a temp folder and reads it back as GraphData.
 */
using System.Text.Json;
using CropRecordsPCL.Models.Rasters;
using JalmeDor.Core.GIS.Models.Hydrogrids;
using JalmeDor.Core.GIS.Models.Rasters;
using JalmeDor.Core.GIS.WaterFlow;
using JalmeDor.Core.GIS.WaterFlow.GraphCreation;

namespace JalmeDor.Tests.GIS;

public class WaterFlowTests
{
    [Fact]
    public void WaterFlowingEastLinksTheWatershedsInTurnAndIsExportedAsAGraph()
    {
        // Three 4-column watersheds side by side, 5 rows, with an empty column at the west edge;
        // every cell drains east (D8 direction 6).
        var cells = new Raster<HydrogridCell>(13, 5);
        var directions = new Raster<uint>(13, 5);
        for (int y = 0; y < 5; y++)
        {
            for (int x = 0; x < 13; x++)
            {
                // (x - 1) / 4 is 0, 1 or 2, so columns 1 to 4 form watershed 1, columns 5 to 8
                // watershed 2 and columns 9 to 12 watershed 3, each 4 x 5 = 20 cells.
                cells[x, y] = x == 0 ? HydrogridCell.Empty : new HydrogridCell((uint)(1 + (x - 1) / 4), 4);
                directions[x, y] = 6;
            }
        }

        var (regions, regionMap, transitions) = new RegionTransitionAnalyzer().AnalyzeRegionsAndTransitions(
            new GeoRaster<HydrogridCell>(cells, 100, 0, 0, 130), new GeoRaster<uint>(directions, 100, 0, 0, 130));

        Assert.Equal(3, regions.Count);
        Assert.All(regions.Values, region => Assert.Equal(20, region.CellCount));
        Assert.Equal(0, regionMap.Raster[0, 2]);
        // Each of the 5 rows crosses each boundary once, giving 5 transitions per neighbouring
        // pair. The 3 eastward moves inside region 1 per row give 15 self transitions. Nothing
        // flows west, and the empty column maps to region 0.
        Assert.Equal(5, transitions[(1, 2)]);
        Assert.Equal(5, transitions[(2, 3)]);
        Assert.Equal(15, transitions[(1, 1)]);
        Assert.False(transitions.ContainsKey((3, 1)));

        string path = Path.Combine(Directory.CreateTempSubdirectory("waterflow").FullName, "graph.json");
        GraphExporter.ExportToJson(RegionGraphBuilder.Build(regions, transitions), path);

        GraphData graph = JsonSerializer.Deserialize<GraphData>(File.ReadAllText(path))!;
        Assert.Equal(["Hydrogrid(1,4)", "Hydrogrid(2,4)", "Hydrogrid(3,4)"], graph.Nodes.OrderBy(n => n.Id).Select(n => n.Key));
        Assert.Contains(graph.Links, link => link.Source == 2 && link.Target == 3 && link.Weight == 5);
        Directory.Delete(Path.GetDirectoryName(path)!, true);
    }
}
