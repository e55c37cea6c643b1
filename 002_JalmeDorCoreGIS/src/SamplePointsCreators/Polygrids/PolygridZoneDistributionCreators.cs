/*
 * Turns a total sample count into per-zone quotas for five zone groups, returned as a list where
 * index i holds group i + 1. The even variant splits the total without looking at candidates. The
 * balanced and proportional variants tally candidates per ZoneGroupID and weight each group by the
 * square root of its count or by the raw count. RepairZoneSampleCounts then moves the sum toward
 * the target, and CapZoneSampleCounts keeps each quota within the group's candidate count. Groups
 * outside 1 to 5 are tallied but never get a quota.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalmeDor.Core.GIS.SamplePointsCreators.Polygrids
{
    internal static class PolygridZoneDistributionCreators
    {
        /// <summary>
        /// Square-root weighting gives small groups a larger share than raw proportion would. With
        /// 100 and 25 candidates and a target of 12, the weights are 10 and 5, so the quotas are 8
        /// and 4.
        /// </summary>
        public static List<int> CreateBalancedZoneDistribution(int targetSampleCount, List<SampleLocation> candidates)
        {
            Dictionary<int, int> zoneCandidateCounts = new Dictionary<int, int>();

            foreach (SampleLocation candidate in candidates)
            {
                int zone = candidate.ZoneGroupID;

                int current;

                if (zoneCandidateCounts.TryGetValue(zone, out current))
                {
                    zoneCandidateCounts[zone] = current + 1;
                }
                else
                {
                    zoneCandidateCounts[zone] = 1;
                }
            }

            List<int> zoneSampleCounts = new List<int>();
            double squareRootCounts = 0;
            List<int> allZones = Enumerable.Range(1, 5).ToList();

            foreach (int zone in allZones)
            {
                if (zoneCandidateCounts.ContainsKey(zone))
                {
                    // Only groups 1 to 5 add to the denominator. If none has candidates, the loop
                    // below never divides.
                    squareRootCounts += Math.Sqrt(zoneCandidateCounts[zone]);
                }
            }

            int remainingSamples = targetSampleCount;

            foreach (int zone in allZones)
            {
                if (zoneCandidateCounts.ContainsKey(zone))
                {
                    int assigned = (int)Math.Round(Math.Sqrt(zoneCandidateCounts[zone]) / squareRootCounts * targetSampleCount);

                    // Cap to remaining needed
                    assigned = Math.Min(assigned, Math.Max(remainingSamples, 0));

                    // Cap to available candidates in zone
                    assigned = Math.Min(assigned, zoneCandidateCounts[zone]);

                    // Ensure at least one if candidates exist
                    if (assigned == 0 && targetSampleCount > 0)
                    {
                        // A group that has candidates always has at least one, so this minimum is
                        // within capacity, but it can push the total past the target until the
                        // repair step runs.
                        assigned = 1;
                    }

                    zoneSampleCounts.Add(assigned);
                    remainingSamples -= assigned;
                }
                else
                {
                    zoneSampleCounts.Add(0);
                }
            }

            // Repair to ensure total equals targetSampleCount and within capacity
            RepairZoneSampleCounts(zoneSampleCounts, targetSampleCount);
            // Capping runs after repair, so a group's candidate count takes precedence over
            // reaching the target total.
            CapZoneSampleCounts(zoneSampleCounts, allZones, zoneCandidateCounts);

            return zoneSampleCounts;
        }

        public static List<int> CreateEvenZoneDistribution(int totalSamples, int zoneCount = 5)
        {
            // Any remainder goes to the first zones: 12 samples over 5 zones gives 3, 3, 2, 2, 2.
            int baseCount = totalSamples / zoneCount;
            int remainder = totalSamples % zoneCount;

            List<int> zoneSampleCounts = new List<int>();

            for (int i = 0; i < zoneCount; i++)
            {
                int count = baseCount + (i < remainder ? 1 : 0);
                zoneSampleCounts.Add(count);
            }

            return zoneSampleCounts;
        }

        public static List<int> CreateProportionalZoneDistribution(int targetSampleCount, List<SampleLocation> candidates)
        {
            Dictionary<int, int> zoneCandidateCounts = new Dictionary<int, int>();

            foreach (SampleLocation candidate in candidates)
            {
                int zone = candidate.ZoneGroupID;

                int current;

                if (zoneCandidateCounts.TryGetValue(zone, out current))
                {
                    zoneCandidateCounts[zone] = current + 1;
                }
                else
                {
                    zoneCandidateCounts[zone] = 1;
                }
            }

            int totalCandidates = zoneCandidateCounts.Values.Sum();
            int remainingSamples = targetSampleCount;

            List<int> zoneSampleCounts = new List<int>();
            List<int> allZones = Enumerable.Range(1, 5).ToList();

            foreach (int zone in allZones)
            {
                if (zoneCandidateCounts.ContainsKey(zone))
                {
                    // With 60 and 40 candidates and a target of 10, the quotas are 6 and 4.
                    // Math.Round rounds halves to even, so 2.5 becomes 2.
                    int assigned = (int)Math.Round((float)zoneCandidateCounts[zone] / totalCandidates * targetSampleCount);

                    // Cap to remaining needed
                    assigned = Math.Min(assigned, Math.Max(remainingSamples, 0));

                    // Cap to available candidates in zone
                    assigned = Math.Min(assigned, zoneCandidateCounts[zone]);

                    // Ensure at least one if candidates exist
                    if (assigned == 0 && targetSampleCount > 0)
                    {
                        assigned = 1;
                    }

                    zoneSampleCounts.Add(assigned);
                    remainingSamples -= assigned;
                }
                else
                {
                    zoneSampleCounts.Add(0);
                }
            }

            // Repair to ensure total equals targetSampleCount and within capacity
            RepairZoneSampleCounts(zoneSampleCounts, targetSampleCount);
            CapZoneSampleCounts(zoneSampleCounts, allZones, zoneCandidateCounts);

            return zoneSampleCounts;
        }

        private static void CapZoneSampleCounts(List<int> sampleCounts, List<int> zones, Dictionary<int, int> zoneCandidateCounts)
        {
            for (int i = 0; i < sampleCounts.Count && i < zones.Count; i++)
            {
                // GetValueOrDefault returns 0 for a zone with no candidates, so that zone's quota
                // becomes 0.
                sampleCounts[i] = Math.Min(sampleCounts[i], zoneCandidateCounts.GetValueOrDefault(zones[i]));
            }
        }

        private static void RepairZoneSampleCounts(List<int> sampleCounts, int targetSampleCount)
        {
            int total = sampleCounts.Sum();
            int imbalance = targetSampleCount - total;

            // If we under-assigned, add one at a time to zones with candidates available
            if (imbalance > 0)
            {
                // One pass only: each zone that already has a quota gains at most one, so a
                // shortfall larger than that number of zones is not fully covered.
                for (int i = 0; i < sampleCounts.Count && imbalance > 0; i++)
                {
                    if (sampleCounts[i] > 0)
                    {
                        sampleCounts[i] += 1;
                        imbalance--;
                    }
                }
            }
            // If we over-assigned — take away one at a time
            else if (imbalance < 0)
            {
                // Reductions start from the last zone and drain each zone down to 1 before moving
                // to the previous one, so no zone that had samples loses all of them.
                for (int i = sampleCounts.Count - 1; i >= 0 && imbalance < 0; i--)
                {
                    while (sampleCounts[i] > 1 && imbalance < 0)
                    {
                        sampleCounts[i] -= 1;
                        imbalance++;
                    }
                }
            }
        }
    }
}
