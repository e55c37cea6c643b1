/*
 * Chooses a well-spread subset of candidate injection locations by brute force over bitmasks.
 * GetMostDispersedLocationSizeSet handles the trivial counts directly. Otherwise,
 * GetMinimumDistancesSquared scores every mask that picks the right number of optional candidates.
 * A mask's score is the smallest squared distance among its picked points plus the required ones,
 * and the mask with the largest score wins. One array slot is kept per mask, so the work grows as
 * 2^n for n candidates.
 */
using System.Linq;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using JalmeDor.Core.GIS.Models;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Analysis
{
    internal static class SpatialAnalyzer
    {
        /// <summary>
        /// Returns the first region with the largest Size, so ties go to the earlier list entry.
        /// </summary>
        public static ILocationSize GetLargestInjectionRegion(List<ILocationSize> injectionRegions)
        {
            var maxRadius = injectionRegions.Max(x => x.Size);
            var maximumPoint = injectionRegions.First(x => x.Size == maxRadius);
            return maximumPoint;
        }

        public static List<double> GetMinimumDistancesSquared(List<ILocationSize> locationSizeList,
            int locationSizeSetCount, List<ILocationSize> requiredLocationSizeList)
        {
            // The required locations are counted first, so k optional picks remain. startBitSet is
            // the smallest mask with k bits set; for example, k = 2 gives 0b11 = 3, and lower
            // masks are never visited.
            var actualInjectionRegionCount = locationSizeSetCount - requiredLocationSizeList.Count;
            var startBitSet = (1 << actualInjectionRegionCount) - 1;

            var bitSetCount = (1 << locationSizeList.Count) - 1;
            var minimumDistancesSquared = new double[bitSetCount + 1];
            for (var i = 0; i < minimumDistancesSquared.Length; i++)
            {
                minimumDistancesSquared[i] = double.MaxValue;
            }

            for (var bitSet = startBitSet; bitSet <= bitSetCount; bitSet++)
            {
                UpdateMinimumDistancesSquaredForBitSet(minimumDistancesSquared, locationSizeList,
                    requiredLocationSizeList, actualInjectionRegionCount, bitSet);
            }

            // Masks that were never scored, including those with the wrong bit count or with fewer
            // than two points, are reset from MaxValue to 0 so they cannot win the later maximum.
            for (var i = 0; i < minimumDistancesSquared.Length; i++)
            {
                if (minimumDistancesSquared[i] == double.MaxValue)
                {
                    minimumDistancesSquared[i] = 0;
                }
            }

            return minimumDistancesSquared.ToList();
        }

        public static List<ILocationSize> GetMostDispersedLocationSizeSet(List<ILocationSize> locationSizeList,
            int locationSizeSetCount, List<ILocationSize> requiredLocationSizeList)
        {
            var finalLocationSizeList = new List<ILocationSize>();

            // With a target of one, only the single largest region is returned, and the required
            // locations are not added.
            if (locationSizeSetCount == 1)
            {
                var largestInjectionRegion = SpatialAnalyzer.GetLargestInjectionRegion(locationSizeList);
                finalLocationSizeList.Add(largestInjectionRegion);
                return finalLocationSizeList;
            }

            // When every candidate is wanted, the whole list is returned as it is, again without
            // the required locations appended.
            if (locationSizeSetCount == locationSizeList.Count)
            {
                finalLocationSizeList.AddRange(locationSizeList);
                return finalLocationSizeList;
            }

            var minimumDistancesSquared =
                SpatialAnalyzer.GetMinimumDistancesSquared(locationSizeList, locationSizeSetCount,
                    requiredLocationSizeList);
            // IndexOf finds the first maximum, so ties go to the lowest mask. The index is the
            // mask itself, decoded below with bit i selecting locationSizeList[i]; for example,
            // 0b0101 picks items 0 and 2.
            var mostDispersedBitSet = minimumDistancesSquared.IndexOf(minimumDistancesSquared.Max());
            for (var i = 0; i < locationSizeList.Count; i++)
            {
                if ((mostDispersedBitSet & 1) == 1)
                {
                    finalLocationSizeList.Add(locationSizeList[i]);
                }

                mostDispersedBitSet >>= 1;
            }

            finalLocationSizeList.AddRange(requiredLocationSizeList);
            return finalLocationSizeList;
        }

        private static void UpdateMinimumDistancesSquaredForBitSet(double[] minimumDistancesSquared,
            List<ILocationSize> locationSizeList, List<ILocationSize> requiredLocationSizeList,
            int actualInjectionRegionCount, int bitSet)
        {
            // Only masks whose IntHelper.GetNumberOfSetBits count equals k are scored; all others
            // keep their initial MaxValue.
            if (IntHelper.GetNumberOfSetBits(bitSet) == actualInjectionRegionCount)
            {
                var filteredLocationSizeList = new List<ILocationSize>();
                var remainingBits = bitSet;
                for (var i = 0; i < locationSizeList.Count; i++)
                {
                    if ((remainingBits & 1) == 1)
                    {
                        filteredLocationSizeList.Add(locationSizeList[i]);
                    }

                    remainingBits >>= 1;
                }

                filteredLocationSizeList.AddRange(requiredLocationSizeList);
                minimumDistancesSquared[bitSet] = double.MaxValue;
                // Pairwise loop over the chosen and required points that compares X and Y only,
                // with Z fixed at 0; for example, points (0,0) and (3,4) give 25.
                for (var i = 0; i < filteredLocationSizeList.Count; i++)
                {
                    for (var j = i + 1; j < filteredLocationSizeList.Count; j++)
                    {
                        var pointI = new SRVectorD3(filteredLocationSizeList[i].Location.X,
                            filteredLocationSizeList[i].Location.Y, 0);
                        var pointJ = new SRVectorD3(filteredLocationSizeList[j].Location.X,
                            filteredLocationSizeList[j].Location.Y, 0);
                        var distance = pointI.DistanceToSquared(pointJ);
                        if (distance < minimumDistancesSquared[bitSet])
                        {
                            minimumDistancesSquared[bitSet] = distance;
                        }
                    }
                }
            }
        }
    }
}
