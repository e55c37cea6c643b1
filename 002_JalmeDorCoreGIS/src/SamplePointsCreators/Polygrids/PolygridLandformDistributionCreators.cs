/*
 * Splits a target number of samples among landforms in one of three ways: weighted by the square
 * root of each landform's cell count, equally, or in direct proportion to cell count. Each method
 * returns a list parallel to landformsToSampleIDs, with 0 for IDs missing from
 * availableLandFormIDs. It then hands the list to RepairSampleCounts, which adds or removes single
 * samples to move the total toward the target.
 */
using JalmeDor.Core.GIS.Rasters.Processing.MapCreators;
using System.Linq;

namespace JalmeDor.Core.GIS.SamplePointsCreators.Polygrids
{
    static class PolygridLandformDistributionCreators
    {
        /// <summary>
        /// Square-root weights narrow the gap between big and small landforms. Example: target 10
        /// with cell counts 100 and 25 gives roots 10 and 5 (sum 15), so round(6.67) = 7 and
        /// round(3.33) = 3.
        /// </summary>
        public static List<int> GetBalancedLandformSampleCounts(int targetSampleCount, List<int> availableLandFormIDs, List<int> landformsToSampleIDs, Dictionary<int, int> landformIdCellCounts)
        {
            List<int> landformSampleCounts = new List<int>();
            // Only IDs that are both requested and available add to the denominator, so
            // unavailable IDs do not dilute the shares.
            double totalSampleWorthyCellCountSquareRootSum = 0;

            foreach (var landformID in landformsToSampleIDs)
            {
                if (availableLandFormIDs.Contains(landformID))
                {
                    totalSampleWorthyCellCountSquareRootSum += Math.Sqrt(landformIdCellCounts[landformID]);
                }
            }

            var remainingTargetSampleCount = targetSampleCount;

            foreach (var landformID in landformsToSampleIDs)
            {
                if (availableLandFormIDs.Contains(landformID))
                {
                    //calculate the number of samples to take proportional to the square root of pixel count in each landform
                    int landformSampleCount = (int)Math.Round((Math.Sqrt(landformIdCellCounts[landformID]) / totalSampleWorthyCellCountSquareRootSum) * targetSampleCount);

                    // Clamps to what is still unassigned, so landforms earlier in the list are
                    // served first, and never goes above the landform's own cell count.
                    landformSampleCount = Math.Min(landformSampleCount, remainingTargetSampleCount);
                    landformSampleCount = Math.Min(landformSampleCount, landformIdCellCounts[landformID]);

                    // A share that rounds to 0 still becomes one sample whenever the target is
                    // positive. With many small landforms the running total can therefore pass the
                    // target, and RepairSampleCounts trims it back but never below 1.
                    if (landformSampleCount <= 0 && targetSampleCount > 0)
                    {
                        landformSampleCount = 1;
                    }

                    landformSampleCounts.Add(landformSampleCount);

                    remainingTargetSampleCount -= landformSampleCount;
                }
                else
                {
                    landformSampleCounts.Add(0);
                }
            }

            RepairSampleCounts(landformSampleCounts, targetSampleCount);

            return landformSampleCounts;
        }

        /// <summary>
        /// Every available landform gets targetSampleCount / n samples, and the first
        /// targetSampleCount % n of them in list order get one extra, so 10 over 3 yields 4, 3, 3.
        /// With no available landforms n is 0 and the integer division throws
        /// DivideByZeroException.
        /// </summary>
        public static List<int> GetEqualLandformSampleCounts(int targetSampleCount, List<int> availableLandFormIDs, List<int> landformsToSampleIDs)
        {
            List<int> landformSampleCounts = new List<int>();

            int totalAvailableLandFormCount = landformsToSampleIDs.Count(landformID => availableLandFormIDs.Contains(landformID));

            // Initial balanced distribution
            int baseSamplesPerFeature = targetSampleCount / totalAvailableLandFormCount;
            int remainder = targetSampleCount % totalAvailableLandFormCount;

            int remainderCount = 0;

            foreach (var landformID in landformsToSampleIDs)
            {
                if (availableLandFormIDs.Contains(landformID))
                {
                    int landformSampleCount = baseSamplesPerFeature;

                    // Distribute the remainder across features as evenly as possible
                    if (remainderCount < remainder)
                    {
                        landformSampleCount += 1;
                        remainderCount++;
                    }

                    landformSampleCounts.Add(landformSampleCount);
                }
                else
                {
                    landformSampleCounts.Add(0);
                }
            }

            // For a non-negative target the split above already sums exactly to targetSampleCount,
            // so this call changes nothing.
            RepairSampleCounts(landformSampleCounts, targetSampleCount);

            return landformSampleCounts;
        }

        /// <summary>
        /// Shares follow raw cell counts. Example: target 10 with counts 300 and 100 gives 7.5 and
        /// 2.5, and Math.Round sends halves to the even neighbour by default, giving 8 and 2.
        /// </summary>
        public static List<int> GetProportionalLandformSampleCounts(int targetSampleCount, List<int> availableLandFormIDs, List<int> landformsToSampleIDs, Dictionary<int, int> landformIdCellCounts)
        {
            int totalCellCount = 0;

            foreach (var landformID in landformsToSampleIDs)
            {
                if (availableLandFormIDs.Contains(landformID))
                {
                    totalCellCount += landformIdCellCounts[landformID];
                }
            }

            int remainingTargetSampleCount = targetSampleCount;

            List<int> landformSampleCounts = new List<int>();

            // Calculate proportional distribution
            foreach (var landformID in landformsToSampleIDs)
            {
                if (availableLandFormIDs.Contains(landformID))
                {
                    int landformSampleCount = (int)Math.Round((float)landformIdCellCounts[landformID] / totalCellCount * targetSampleCount);

                    landformSampleCount = Math.Min(landformSampleCount, remainingTargetSampleCount);
                    landformSampleCount = Math.Min(landformSampleCount, landformIdCellCounts[landformID]);

                    // Unlike the balanced method, this forces one sample even when
                    // targetSampleCount is 0 or the landform has 0 cells.
                    if (landformSampleCount <= 0)
                    {
                        landformSampleCount = 1;
                    }

                    landformSampleCounts.Add(landformSampleCount);

                    remainingTargetSampleCount -= landformSampleCount;
                }
                else
                {
                    landformSampleCounts.Add(0);
                }
            }

            RepairSampleCounts(landformSampleCounts, targetSampleCount);

            return landformSampleCounts;
        }

        //the algorithms that fill the sample number lists are slightly inaccurate when rounding numbers, here we just adjust the list to make sure we get the exact numbers we expect
        private static void RepairSampleCounts(List<int> sampleCounts, int targetCellCount)
        {
            int totalSampleCount = sampleCounts.Sum();

            int difference = targetCellCount - totalSampleCount;

            // If too little, add one to each feature with sampleCounts > 0, from the first onwards
            if (difference > 0)
            {
                for (int i = 0; i < sampleCounts.Count; i++)
                {
                    if (sampleCounts[i] > 0)
                    {
                        sampleCounts[i]++;
                        difference--;
                    }

                    if (difference <= 0)
                    {
                        break;
                    }
                }
            }

            // If too many, remove from the last features onwards, keeping at least one sample where sampleCounts > 1
            else if (difference < 0)
            {
                for (int i = sampleCounts.Count - 1; i >= 0 && difference < 0; i--)
                {
                    // Entries at 0 or 1 are left alone, so unavailable landforms stay at 0 and
                    // available ones keep one sample.
                    while (sampleCounts[i] > 1 && difference < 0)
                    {
                        sampleCounts[i]--;
                        difference++;
                    }
                }
            }
        }
    }
}
