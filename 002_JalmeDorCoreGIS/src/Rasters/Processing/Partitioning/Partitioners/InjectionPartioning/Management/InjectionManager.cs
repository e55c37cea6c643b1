/*
 * Prepares and filters the seed points ("injections") used to grow labelled regions on a raster.
 * GetInjections cuts an injection set down to distinct regions through GetDistinctInjections and
 * then picks a spread-out subset or the single largest one through SpatialAnalyzer.
 * CreateInjectionValues draws one key per injection from the list built by GetAvailableKeys.
 * CreateInjectionQueues writes those values into the raster and seeds the queues. Bounds, values
 * and queues are parallel lists aligned by injection index, so they must be built from the same
 * injection list in the same order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CropRecordsPCL;
using CropRecordsPCL.Models.Rasters;
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.Models;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Models;
using System.Linq;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Analysis;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Management
{
    internal static class InjectionManager
    {
        /// <summary>
        /// Returns one empty bounds object per injection, at the same index as that injection;
        /// ExpandInjectionsConstrained enlarges bounds[i] only with cells that injection i claims.
        /// </summary>
        public static CRBoundsPoint[] CreateInjectionBounds(List<Injection> injections)
        {
            CRBoundsPoint[] insideRangeBounds = new CRBoundsPoint[injections.Count];
            for (var i = 0; i < injections.Count; i++)
                insideRangeBounds[i] = new CRBoundsPoint();
            return insideRangeBounds;
        }
        public static List<SpatialPartitioningCell<T>> CreateInjectionValues<T>(List<byte> availableKeys, List<Injection> injections, T zoneID, uint orderedFeatureID) where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            List<SpatialPartitioningCell<T>> injectionValues = [];
            for (var i = 0; i < injections.Count; i++)
            {
                // Every injection shares the zone and feature ID and differs only by the key taken
                // from the front of availableKeys, which is then removed; keys go out in list
                // order and are not reused while the list is shared, and running out makes
                // availableKeys[0] throw ArgumentOutOfRangeException.
                var injectionValue = new SpatialPartitioningCell<T>(zoneID, orderedFeatureID, 0, availableKeys[0]);
                injectionValues.Add(injectionValue);
                availableKeys.RemoveAt(0);
            }
            return injectionValues;
        }

        public static (List<Queue<System.Drawing.Point>>, List<Queue<System.Drawing.Point>>) CreateInjectionQueues<T>(List<Injection> injections, Raster<SpatialPartitioningCell<T>> raster, List<SpatialPartitioningCell<T>> injectionValues) where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            List<Queue<System.Drawing.Point>> insideRangeQueues = [];
            List<Queue<System.Drawing.Point>> outsideRangeQueues = [];
            for (var i = 0; i < injections.Count; i++)
            {
                var point = injections[i].Location;
                // Row-major index, so for a width of 100 the location (3, 2) maps to 2 * 100 + 3 =
                // 203; the location must lie inside the raster.
                var cellIndex = point.Y * raster.Width + point.X;
                raster.Cells[cellIndex] = injectionValues[i];

                //Establish and queue the inside range queue
                var insideRangeQueue = new Queue<System.Drawing.Point>();
                insideRangeQueues.Add(insideRangeQueue);
                // The seed cell already holds the injection's value, and growth starts from it
                // through its own inside queue.
                insideRangeQueue.Enqueue(point);

                //Establish the outside range queue
                var outsideRangeQueue = new Queue<System.Drawing.Point>();
                outsideRangeQueues.Add(outsideRangeQueue);
            }
            return (insideRangeQueues, outsideRangeQueues);
        }

        public static Queue<int> GetDistancesBetweenInjections(List<Injection> injections)
        {
            var range = new SortedSet<int>();
            for (var i = 0; i < injections.Count; i++)
            {
                var origin = injections[i].Location;
                var originVector = new SRVectorD3(origin.X, origin.Y, 0);
                // Starting at i covers each pair once plus the self-pair, whose zero distance the
                // check below drops.
                for (var iNested = i; iNested < injections.Count; iNested++)
                {
                    var destination = injections[iNested].Location;
                    var destinationVector = new SRVectorD3(destination.X, destination.Y, 0);
                    var distance = Math.Sqrt(originVector.DistanceToSquared(destinationVector));
                    if(distance > 0)
                    {
                        // Distances are truncated to whole cells and the SortedSet drops
                        // duplicates, so seeds at (0,0), (3,4) and (6,8), with distances 5, 10 and
                        // 5, store {5, 10}.
                        range.Add((int)distance);
                    }
                }
            }
            // Adds a closing value: sqrt(int.MaxValue) ≈ 46340.95, halved ≈ 23170.48, rounded to
            // 23170, giving {5, 10, 23170} in the example, which the queue yields in ascending
            // order.
            range.Add((int)Math.Round(Math.Sqrt(int.MaxValue) / 2));
            var ranges = new Queue<int>();
            foreach (var element in range)
            {
                ranges.Enqueue(element);
            }
            return ranges;
        }

        /// <returns>Returns the bounds of each injection as keys to prevent overlaps, and injections where the injection is the value</returns>
        public static Dictionary<CRBoundsPoint, Injection> GetDistinctInjections<T>(Raster<SpatialPartitioningCell<T>> raster, InjectionSet injectionSet) where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            var distinctInjections = new Dictionary<CRBoundsPoint, Injection>();

            // Injections must be non-empty, because the value under the first injection's location
            // is read here and used as the fill value for every injection's region below.
            var injection = injectionSet.Injections[0];
            var feauteValue = raster.Cells[injection.Location.Y * raster.Width + injection.Location.X];
            var sentinelValue = SpatialPartitioningCell<T>.SentinelValue;

            foreach (var injectionToCheck in injectionSet.Injections)
            {
                var samplingResult = CellRegionAnalyzer.AnalyzeCellRegion(injectionToCheck.Location, raster, injectionToCheck.BoundsRepeatedFromOwner, sentinelValue, true);

                // Entries are keyed by the bounds that CellRegionAnalyzer reports, so injections
                // with equal bounds share one entry.
                if (distinctInjections.TryGetValue(samplingResult.Bounds, out var value)) //An injection with the same bounds have already been tested. By this we know, that one of them resides inside the other. The smaller is repeated.
                {
                    // Equal sizes keep the injection seen first, and only a strictly smaller
                    // newcomer takes over (stored 12, new 8 gives 8).
                    if (value.Size > injectionToCheck.Size) //The previous injection is bigger and should be replaced
                    {
                        distinctInjections[samplingResult.Bounds] = injectionToCheck;
                    }
                }
                else //This injection has not previously been tested.
                {
                    distinctInjections.Add(samplingResult.Bounds, injectionToCheck);
                }
                // The fill runs after each analysis, so later injections are analysed on a raster
                // where earlier regions within their owner bounds already carry the first
                // injection's cell value.
                CellRegionFiller.FloodFillRegion(injectionToCheck.Location, raster, injectionToCheck.BoundsRepeatedFromOwner, feauteValue);
            }

            return distinctInjections;
        }

        public static List<Injection> GetInjections<T>(Raster<SpatialPartitioningCell<T>> raster, InjectionSet injectionSet, double sampleWidthInCells) where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            List<ILocationSize> filteredInjections = [];
            var distinctInjections = GetDistinctInjections(raster, injectionSet);


            //Get distinct injections
            var distinctInjectionSet = new InjectionSet(distinctInjections.Values.ToList(), injectionSet.Size, injectionSet.Bounds);

            // With Size 50 and a sample width of 10, 50 > 20, so up to 50 / 10 = 5 dispersed
            // injections are kept, or fewer if fewer are distinct; with Size 15 only the largest
            // is kept.
            if (distinctInjectionSet.Size > (float)sampleWidthInCells * 2)
            {
                var maxAmountOfSimilarSamples = (int)(distinctInjectionSet.Size / (float)sampleWidthInCells);
                var k = Math.Min(distinctInjectionSet.Injections.Count, maxAmountOfSimilarSamples);
                var mostDispersedSamples = SpatialAnalyzer.GetMostDispersedLocationSizeSet(distinctInjectionSet.Injections.Cast<ILocationSize>().ToList(), k, []);


                foreach (var sample in mostDispersedSamples)
                {
                    filteredInjections.Add(sample);
                }
            }
            else
            {
                var largestInjection = SpatialAnalyzer.GetLargestInjectionRegion(distinctInjectionSet.Injections.Cast<ILocationSize>().ToList());
                filteredInjections.Add(largestInjection);
            }

            // The cast back to Injection needs each returned ILocationSize to be a boxed
            // Injection.
            return filteredInjections.Cast<Injection>().ToList();
        }

        public static List<byte> GetAvailableKeys()
        {
            List<byte> availableKeys = [];
            // Builds the 24 keys 10, 20, …, 240, all within byte range; one list can therefore
            // seed at most 24 injections.
            for (var i = 1; i <= 24; i++)
            {
                availableKeys.Add((byte)(i * 10));
            }
            return availableKeys;
        }
    }
}
