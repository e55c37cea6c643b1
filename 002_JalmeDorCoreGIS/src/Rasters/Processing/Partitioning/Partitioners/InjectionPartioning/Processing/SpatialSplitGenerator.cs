/*
 * Divides a raster's width or height into near-equal contiguous bands. Each interior band edge is
 * then moved, within ±searchRange cells, to the column or row that has the longest stretch of
 * border between two different non-empty samples. GetHorizontalSplits scans columns and compares
 * each cell with the one to its right, and GetVerticalSplits scans rows and compares with the cell
 * below. Both use GetSplits for the first bands, TrackMaxEdgeLength for run lengths per line, and
 * GetSplitShiftAmount to turn those lengths into an offset. Moving one band's Max and the next
 * band's Min by the same amount keeps the bands adjacent.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models.Rasters;
using JalmeDor.Core.GIS.Contracts;
using System.Collections.Generic;
using System.Linq;
using System;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Processing
{
    internal static class SpatialSplitGenerator
    {
        public static CRBoundsInt[] GetHorizontalSplits<T>(Raster<SpatialPartitioningCell<T>> raster, double gridSpacing, int searchRange) where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            // A width of 100 with gridSpacing 30 gives round(3.33) = 3 bands of 33.33 cells each.
            var horizontalCellsPerSample = Math.Round(raster.Width / gridSpacing);

            double horizontalDividationSize = raster.Width / horizontalCellsPerSample;
            var horizontalSplits = GetSplits(horizontalDividationSize, raster.Width);

            var nextCellIDOffset = 1; // The id of the cell on the same line, not checking the values of the cells above and below
            for (var splitIndex = 0; splitIndex < horizontalSplits.Length - 1; splitIndex++)
            {
                var splitsMaxEdgeLength = new List<int>();

                // Tests 2 * searchRange + 1 candidate columns centred on the band's last column;
                // each candidate and the column to its right must lie inside the raster.
                for (int x = horizontalSplits[splitIndex].Max - searchRange; x <= horizontalSplits[splitIndex].Max + searchRange; x++)
                {
                    var maxEdgeLength = 0;
                    var edgeLength = 0;
                    var currentCellValue = SpatialPartitioningCell<T>.Empty;
                    for (int y = 0; y < raster.Height; y++)
                    {
                        var cellID = y * raster.Width + x;
                        TrackMaxEdgeLength(raster, cellID, nextCellIDOffset, ref currentCellValue, ref edgeLength, ref maxEdgeLength);
                    }
                    splitsMaxEdgeLength.Add(maxEdgeLength);
                }

                var splitShiftAmount = GetSplitShiftAmount(splitsMaxEdgeLength);

                horizontalSplits[splitIndex].Max += splitShiftAmount;
                horizontalSplits[splitIndex + 1].Min += splitShiftAmount;
            }
            return horizontalSplits;
        }

        public static CRBoundsInt[] GetVerticalSplits<T>(Raster<SpatialPartitioningCell<T>> raster, double gridSpacing, int searchRange) where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            var verticalCellsPerSample = Math.Round(raster.Height / gridSpacing);

            double verticalDividationSize = raster.Height / verticalCellsPerSample;
            var verticalSplits = GetSplits(verticalDividationSize, raster.Height);

            // Offset to the cell directly below, so row y is compared with row y + 1.
            var nextCellIDOffset = raster.Width; // Add the width of the raster, meaning to check the value of the cell vertically above and below this cell
            for (var splitIndex = 0; splitIndex < verticalSplits.Length - 1; splitIndex++)
            {
                var splitsMaxEdgeLength = new List<int>();

                for (int y = verticalSplits[splitIndex].Max - searchRange; y <= verticalSplits[splitIndex].Max + searchRange; y++)
                {
                    var maxEdgeLength = 0;
                    var edgeLength = 0;
                    var currentCellValue = SpatialPartitioningCell<T>.Empty;
                    for (int x = 0; x < raster.Width; x++)
                    {
                        var cellID = y * raster.Width + x;
                        TrackMaxEdgeLength(raster, cellID, nextCellIDOffset, ref currentCellValue, ref edgeLength, ref maxEdgeLength);
                    }
                    splitsMaxEdgeLength.Add(maxEdgeLength);
                }

                var splitShiftAmount = GetSplitShiftAmount(splitsMaxEdgeLength);

                verticalSplits[splitIndex].Max += splitShiftAmount;
                verticalSplits[splitIndex + 1].Min += splitShiftAmount;
            }
            return verticalSplits;
        }

        #region Helpers
        private static CRBoundsInt[] GetSplits(double gridSpacing, int size)
        {
            // Works out the band count from the spacing again: size 100 with spacing 33.33 gives 3
            // bands, truncated to [0,32], [33,65] and [66,99].
            var horizontalCellsPerSample = (int)Math.Round(size / gridSpacing);
            var dividationSize = (double)size / horizontalCellsPerSample;

            var splits = new CRBoundsInt[horizontalCellsPerSample];

            double currentSplitMin = 0;

            for (var i = 0; i < horizontalCellsPerSample; i++)
            {
                var currentSplitMax = currentSplitMin + dividationSize - 1;
                if (i == horizontalCellsPerSample - 1)
                {
                    // The last band is forced to end at size - 1 so that rounding cannot leave
                    // cells uncovered.
                    currentSplitMax = size - 1;
                }
                var bounds = new CRBoundsInt();
                bounds.AddInt((int)currentSplitMin);
                bounds.AddInt((int)currentSplitMax);
                splits[i] = bounds;
                currentSplitMin = currentSplitMax + 1;
            }

            return splits;
        }

        private static void TrackMaxEdgeLength<T>(Raster<SpatialPartitioningCell<T>> raster, int cellID, int nextCellIDOffset, ref SpatialPartitioningCell<T> currentCellValue, ref int edgeLength, ref int maxEdgeLength) where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
        {
            // Scans one line of cells, where edgeLength counts consecutive cells whose neighbour
            // across the line is a different non-empty sample.
            if (currentCellValue != raster.Cells[cellID]) // Interrupt - sample to feature boundary or sample to sample boundary
            {
                currentCellValue = raster.Cells[cellID];
                edgeLength = 0;
            }

            if (!currentCellValue.IsEmpty) // ... - on a sample
            {
                if (raster.Cells[cellID + nextCellIDOffset].IsEmpty) // ... - on a sample next to a feature boundary
                {
                    edgeLength = 0; // As the sample to sample boundary is interrupted at a feauture boundary, this sample isn't extending to the line
                }
                else if (raster.Cells[cellID] != raster.Cells[cellID + nextCellIDOffset]) // Sample to sample boundary
                {
                    edgeLength++;
                }
                else // Interrupt - same sample continues
                {
                    // A run is recorded only when a neighbour with the same value ends it; runs
                    // ended by a value change, an empty neighbour or the end of the line are
                    // dropped. Cells A, A, A with neighbours B, B, A count 1, then 2, and then
                    // record 2.
                    if (edgeLength > maxEdgeLength)
                    {
                        maxEdgeLength = edgeLength;
                    }
                    edgeLength = 0;
                }
            }
        }

        private static int GetSplitShiftAmount(List<int> splitsMaxEdgeLength)
        {
            var middleIndex = splitsMaxEdgeLength.Count / 2;

            // Each entry is one candidate line, with the middle index meaning no shift, and
            // IndexOf returns the first maximum.
            var maxEdgeLength = splitsMaxEdgeLength.Max();
            var indexOfMaxEdgeLength = splitsMaxEdgeLength.IndexOf(maxEdgeLength);

            //We do this part because when the middle holds the same value as the maximum we need to split at the middle
            if (indexOfMaxEdgeLength != middleIndex && splitsMaxEdgeLength[indexOfMaxEdgeLength] == splitsMaxEdgeLength[middleIndex])
            {
                indexOfMaxEdgeLength = middleIndex;
            }

            // With searchRange 2, [0,3,1,3,0] gives 1 - 2 = -1, while [0,3,3,1,0] also has the
            // maximum at the middle and so gives 0.
            return indexOfMaxEdgeLength - middleIndex;
        }
        #endregion
    }
}
