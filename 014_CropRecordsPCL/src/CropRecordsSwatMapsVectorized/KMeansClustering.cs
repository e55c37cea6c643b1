using System.Linq;

namespace CropRecordsSwatMapsVectorized
{
    /// <summary>
    /// K-means clustering by Lloyd's method, the centres seeded evenly through the points sorted on
    /// their first value, so a run is repeatable. Both kmeansType names ("GK", "accord") run it.
    /// </summary>
    public static class KMeansClustering
    {
        /// <summary>
        /// The cluster (0 to k - 1) of each point, in the order of the points.
        /// </summary>
        public static int[] KMeansCluster(double[][] points, int k, string kmeansType)
        {
            int n = points.Length;
            var labels = new int[n];
            if (n == 0) return labels;
            k = System.Math.Min(k, n);
            int[] sorted = Enumerable.Range(0, n).OrderBy(i => points[i][0]).ToArray();
            double[][] centres = Enumerable.Range(0, k).Select(j => (double[])points[sorted[(int)((j + 0.5) * n / k)]].Clone()).ToArray();

            for (int iteration = 0; iteration < 100; iteration++)
            {
                bool changed = false;
                for (int i = 0; i < n; i++)
                {
                    int best = 0;
                    double bestDistance = double.MaxValue;
                    for (int j = 0; j < k; j++)
                    {
                        double distance = points[i].Select((v, d) => (v - centres[j][d]) * (v - centres[j][d])).Sum();
                        if (distance < bestDistance) { bestDistance = distance; best = j; }
                    }

                    changed |= labels[i] != best;
                    labels[i] = best;
                }

                if (!changed && iteration > 0) break;
                for (int j = 0; j < k; j++)
                {
                    var members = Enumerable.Range(0, n).Where(i => labels[i] == j).ToArray();
                    if (members.Length == 0) continue;
                    centres[j] = Enumerable.Range(0, centres[j].Length).Select(d => members.Average(i => points[i][d])).ToArray();
                }
            }

            return labels;
        }
    }
}
