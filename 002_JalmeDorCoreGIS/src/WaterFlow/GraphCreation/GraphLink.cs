/*
 * One directed edge between two region IDs; Weight carries the transition value, all under
 * lowercase JSON names.
 */
using System.Text.Json.Serialization;

namespace JalmeDor.Core.GIS.WaterFlow.GraphCreation
{
    public class GraphLink
    {
        [JsonPropertyName("source")]
        public int Source { get; set; }

        [JsonPropertyName("target")]
        public int Target { get; set; }

        [JsonPropertyName("weight")]
        public int Weight { get; set; }
    }
}
