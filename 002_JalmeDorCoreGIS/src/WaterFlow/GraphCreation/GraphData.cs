/*
 * Root object for graph JSON, serialized with nodes and links under lowercase names.
 */
using System.Text.Json.Serialization;

namespace JalmeDor.Core.GIS.WaterFlow.GraphCreation
{
    public class GraphData
    {
        [JsonPropertyName("nodes")]
        public List<GraphNode> Nodes { get; set; }

        [JsonPropertyName("links")]
        public List<GraphLink> Links { get; set; }
    }
}
