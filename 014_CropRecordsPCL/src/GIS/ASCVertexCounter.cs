/*
 * Counts how often each integer index is reported, then returns the indices that were seen exactly
 * a given number of times.
 */
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.GIS
{
    internal class ASCVertexCounter
    {
        private readonly Dictionary<int, int> vertexCounts = new Dictionary<int, int>();

        public void IncreaseForIndex(int index)
        {
            if (!vertexCounts.ContainsKey(index))
            {
                vertexCounts.Add(index, 0);
            }

            vertexCounts[index]++;
        }

        public int[] GetIndicesByCount(int count)
        {
            // Indices never passed to IncreaseForIndex are absent, so a count of 0 returns
            // nothing.
            return vertexCounts.Where(kvp => kvp.Value == count).Select(kvp => kvp.Key).ToArray();
        }
    }
}
