/*
 * Turns regions and transitions into GraphData with one node per region and one link per
 * transition.
 */
using JalmeDor.Core.GIS.WaterFlow;

namespace JalmeDor.Core.GIS.WaterFlow.GraphCreation
{
    public static class RegionGraphBuilder
    {
        public static GraphData Build<T>(
            Dictionary<int, Region<T>> regions,
            Dictionary<(int src, int tgt), int> transitions)
        {
            // Node IDs come from each region's RegionID rather than the dictionary key, and a null
            // Key becomes a null string. Links are copied without checking that both ends exist as
            // regions, unlike the CSV exporter.
            var graph = new GraphData
            {
                Nodes = regions.Values
                    .Select(r => new GraphNode
                    {
                        Id = r.RegionID,
                        Weight = r.CellCount,
                        Key = r.Key?.ToString()
                    })
                    .ToList(),

                Links = transitions
                    .Select(kvp => new GraphLink
                    {
                        Source = kvp.Key.src,
                        Target = kvp.Key.tgt,
                        Weight = kvp.Value
                    })
                    .ToList()
            };

            return graph;
        }
    }
}
