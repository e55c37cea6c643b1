/*
 * Serializes a GraphData to indented JSON and writes it to outputPath, replacing any existing file
 * there.
 */
using System.Text.Json;

namespace JalmeDor.Core.GIS.WaterFlow.GraphCreation
{
    public static class GraphExporter
    {
        public static void ExportToJson(GraphData graph, string outputPath)
        {
            var options = new JsonSerializerOptions
            {
                WriteIndented = true
            };

            var json = JsonSerializer.Serialize(graph, options);

            File.WriteAllText(outputPath, json);
        }
    }
}
