/*
 * Grows labelled regions on a raster outward from seed points. PartitionFeature masks the polygon
 * that contains a given point, splits it, and works through a queue of splits. For each split it
 * gathers filtered injections, picks a range constrainer by partition mode and passes everything
 * to ExpandInjections, whose returned splits go back on the queue until none remain.
 * ExpandInjectionsConstrained does breadth-first growth in round-robin over per-injection queues,
 * and TryEnqueueNext claims single cells. One key list is shared by every split of a feature.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models.Rasters;
using NetTopologySuite.Geometries;
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Management;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Models;
using JalmeDor.Core.GIS.RangeConstraints;
using CropRecordsPCL.Helper;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Processing
{
    /// <summary>
    /// Inject generic cell keys in a Voroni-like "growth" around the injected locations.
    /// </summary>
    internal static partial class ExpansionEngine
    {
        /// <summary>
        /// The inject cell keys into a generic raster of type T.
        /// </summary>
        /// <typeparam name="T">The struct of the cell key, and Id for the two part cell id system</typeparam>
        public static void PartitionFeature<T>(
            CRBoundsPoint bounds,
            Coordinate pointInPolygon,
            T zoneID,   //aka. Index of the CropType being processed.
            Raster<SpatialPartitioningCell<T>> raster,
            double sampleWidthInCells,
            PartitionMode partitionMode,
            CRBoundsInt[] horizontalSplits,
            CRBoundsInt[] verticalSplits,
            uint orderedFeatureID) where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            var currentCellId = SpatialPartitioningCell<T>.MaskValue;
            // The mask value is flood-filled from the interior point so PolygonProcessor can find
            // the feature's cells by that value; the point's coordinates are truncated to whole
            // cells.
            CellRegionFiller.FloodFillRegion(new System.Drawing.Point((int)pointInPolygon.X, (int)pointInPolygon.Y), raster, currentCellId);

            // All splits of this feature draw from this single list, so keys used by one split are
            // gone for later ones.
            var availableKeys = InjectionManager.GetAvailableKeys();
            var polygonSplit = PolygonProcessor.GetPolygonSplit(raster, bounds, currentCellId, sampleWidthInCells, horizontalSplits, verticalSplits);

            var queue = new Queue<PolygonSplit>();
            queue.Enqueue(polygonSplit);
            // Splits are handled breadth-first, with any further splits returned by
            // ExpandInjections appended to the back.
            while (queue.Count > 0)
            {
                var split = queue.Dequeue();

                List<Models.Injection> allInjections = [];
                foreach (var injectionSet in split.InjectionSets)
                {
                    var injections = InjectionManager.GetInjections(raster, injectionSet, sampleWidthInCells);
                    allInjections.AddRange(injections);
                }

                RangeConstrainer rangeComparer;
                // Puzzle mode uses RangeConstrainerRegion and every other mode uses
                // RangeConstrainerSubRegion, both built from the split's separation.
                if (partitionMode == PartitionMode.Puzzle)
                {
                    rangeComparer = new RangeConstrainerRegion(split.SplitSeparation);
                }
                else
                {
                    rangeComparer = new RangeConstrainerSubRegion(split.SplitSeparation);
                }

                var subsequentSplits = ExpandInjections(allInjections, raster, zoneID, availableKeys, sampleWidthInCells, currentCellId, rangeComparer, horizontalSplits, verticalSplits, orderedFeatureID);
                queue.AddRange(subsequentSplits);
            }
        }

        public static bool ExpandInjectionsConstrained<T>(Raster<SpatialPartitioningCell<T>> raster, List<Injection> injections, List<SpatialPartitioningCell<T>> injectionValues, CRBoundsPoint[] bounds, List<Queue<System.Drawing.Point>> insideRangeQueues, List<Queue<System.Drawing.Point>> outsideRangeQueues, SpatialPartitioningCell<T> valueToFill, RangeConstrainer rangeComparer)
            where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            var notExhausted = false;
            var hasQueueContent = true;
            // Each pass dequeues at most one point per injection, so all seeds grow at the same
            // pace and a cell goes to whichever injection reaches it first, which gives
            // Voronoi-like borders; the loop ends once every inside queue is empty.
            while (hasQueueContent)
            {
                hasQueueContent = false;
                for (var index = 0; index < insideRangeQueues.Count; index++)
                {
                    var insideRangeQueue = insideRangeQueues[index];
                    var outsideRangeQueue = outsideRangeQueues[index];
                    if (insideRangeQueue.Count > 0)
                    {
                        var point = insideRangeQueue.Dequeue();
                        var injection = injections[index];
                        // A dequeued point is checked against the range again, and on failure it
                        // is parked in the outside queue.
                        if (rangeComparer.IsInRange(injection.Location, point, injection.BoundsRepeatedFromOwner))
                        {
                            List<System.Drawing.Point> upperLowerLeftRightPoints =
                                [
                                    new(point.X - 1, point.Y),
                                    new(point.X + 1, point.Y),
                                    new(point.X, point.Y - 1),
                                    new(point.X, point.Y + 1)
                                ];

                            foreach (var expansionPoint in upperLowerLeftRightPoints)
                            {
                                if (rangeComparer.IsInRange(injection.Location, expansionPoint, injection.BoundsRepeatedFromOwner))
                                {
                                    if (TryEnqueueNext(expansionPoint, raster, injectionValues[index], insideRangeQueue, valueToFill))
                                    {
                                        //Only add point to bounds if the point has been added to the queue/inserted into the raster
                                        bounds[index].AddPoint(expansionPoint);
                                    }
                                }
                                else
                                {
                                    // The current point is parked, not the neighbour, so it can be
                                    // expanded again from the outside queue; a point with several
                                    // out-of-range neighbours is parked once for each of them.
                                    outsideRangeQueue.Enqueue(point);
                                    notExhausted = true;
                                }
                            }
                        }
                        else
                        {
                            outsideRangeQueue.Enqueue(point);
                            notExhausted = true;
                        }
                    }

                    if (insideRangeQueue.Count > 0)
                    {
                        hasQueueContent = true;
                    }
                }
            }
            // True when any point was parked outside the range, meaning that growth could go on
            // under a wider constraint.
            return notExhausted;
        }

        public static bool TryEnqueueNext<T>(System.Drawing.Point point, Raster<SpatialPartitioningCell<T>> raster, SpatialPartitioningCell<T> exchangeValue, Queue<System.Drawing.Point> queue, SpatialPartitioningCell<T> valueToFill) 
            where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            var exchanged = false;
            // Neighbours outside the raster are ignored, so cells on the raster edge need no
            // separate handling.
            if (point.X >= 0 && point.X < raster.Width && point.Y >= 0 && point.Y < raster.Height)
            {
                var expansionCellIndex = point.Y * raster.Width + point.X;
                // Only cells that still hold valueToFill are taken; claiming a cell when it is
                // enqueued stops it from being queued twice or taken by a second injection.
                if (raster.Cells[expansionCellIndex] == valueToFill)
                {
                    raster.Cells[expansionCellIndex] = exchangeValue;
                    queue.Enqueue(point);
                    exchanged = true;
                }
            }
            return exchanged;
        }
    }
}
