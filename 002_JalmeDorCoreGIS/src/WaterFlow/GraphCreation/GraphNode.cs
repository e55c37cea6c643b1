/*
 * One region in graph JSON: its ID, its cell count as Weight, and its key as text.
 */
using System.Text.Json.Serialization;

namespace JalmeDor.Core.GIS.WaterFlow.GraphCreation
{
    public class GraphNode
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("weight")]
        public int Weight { get; set; }

        [JsonPropertyName("key")]
        public string Key { get; set; }
    }
}
