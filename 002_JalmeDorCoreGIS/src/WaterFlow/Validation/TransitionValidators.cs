/*
 * Walks regions from the largest cell count down, and transitions from the largest value down.
 */
using JalmeDor.Core.GIS.WaterFlow;

namespace JalmeDor.Core.GIS.WaterFlow.Validation
{

    public static class TransitionValidators
    {

        public static void PrintRegionSummary<T>(Dictionary<int, Region<T>> regions)
        {
            foreach (var kvp in regions.OrderByDescending(x => x.Value.CellCount))
            {
            }
        }

        /// <summary>
        /// Both endpoint regions are looked up by ID, so a transition naming an unknown region
        /// throws KeyNotFoundException.
        /// </summary>
        public static void PrintTransitionSummary<T>(Dictionary<(int src, int tgt), int> transitions, Dictionary<int, Region<T>> regions)
        {
            foreach (var kvp in transitions.OrderByDescending(x => x.Value))
            {
                var src = regions[kvp.Key.src];
                var tgt = regions[kvp.Key.tgt];
            }
        }
    }
}
