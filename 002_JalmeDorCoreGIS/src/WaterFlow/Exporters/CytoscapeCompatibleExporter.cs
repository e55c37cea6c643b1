/*
 * Writes region transitions as a CSV edge list named cytoscape_graph_<run>.csv in outputPath, one
 * row per transition whose source and target regions both exist. Each row holds the transition
 * value, the source region's cell count and the source key in quotes. The finished path is printed
 * to the console.
 */
using CropRecordsPCL.Helper;
using JalmeDor.Core.GIS.WaterFlow;

namespace JalmeDor.Core.GIS.WaterFlow.Exporters
{
    public static class CytoscapeCompatibleExporter
    {
        public static void ExportToCytoscapeCSV<T>(string outputPath, string run, Dictionary<int, Region<T>> regions, Dictionary<(int src, int tgt), int> transitions)
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string outputPath2 = Path.Combine(outputPath, "cytoscape_graph_" + run + ".csv");
            // StreamWriter replaces any existing file of the same name.
            using (var writer = new StreamWriter(outputPath2))
            {
                writer.WriteLine("source,target,weight,source_weight,source_key");

                foreach (var kvp in transitions)
                {
                    if (!regions.ContainsKey(kvp.Key.src) || !regions.ContainsKey(kvp.Key.tgt))
                        continue;

                    var region = regions[kvp.Key.src];

                    writer.WriteLine(
                        $"{kvp.Key.src},{kvp.Key.tgt},{kvp.Value},{region.CellCount},\"{region.Key?.ToString()}\""
                    );
                }

                Console.WriteLine("✅ Export complete: " + outputPath2);
            }
        }
    }
}
