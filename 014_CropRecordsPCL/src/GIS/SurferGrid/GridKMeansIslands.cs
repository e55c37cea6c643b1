/*
 * Removes small patches of cells whose zone differs from their surroundings by overwriting them
 * with a value taken from the neighbouring zone. RemoveTinyKMeansedIslands2 optionally rescales
 * the grid to 0–254, derives zone bounds into grid.KMeansStats and then runs two removal passes.
 * Each pass labels the connected blobs of every zone from 1 to 10. Blobs no larger than the size
 * limit go to IsThisAnIsland, which inspects their four-way neighbours and either rejects them or
 * supplies a replacement value. The passes write into a second point array and then replace
 * grid.Points, so the grid passed in is changed in place.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridKMeansIslands
    {
        /// <summary>
        /// Works on the caller's grid and returns that same instance, not a copy.
        /// </summary>
        public static Grid RemoveTinyKMeansedIslands2(this Grid grid,int maximumIslandSize, bool make256Colors)
        {
            ScaleGridIfMaking256Colors(grid, make256Colors);
            // Zone bounds are derived after any rescaling, so the stats are in the same units as
            // the values the islands are judged on.
            GridZoneBoundsUpdater.DetermineZoneBounds(grid);

            if (make256Colors)
            {
                ScaleKMeansBetween0and254WithRounding(grid);
            }

            // The second pass rebuilds its arrays from the grid the first pass produced. Blobs
            // that only qualify after the first round of replacements can therefore still be
            // removed.
            KMeansIslands(grid, maximumIslandSize, make256Colors, 1);
            KMeansIslands(grid,maximumIslandSize, make256Colors, 2);
            
            return grid;
        }

        /// <summary>
        /// Rescales to 0–254, then rounds every zone minimum and maximum. Each mid is recomputed
        /// from the rounded bounds; for example, min 10 and max 25 give 17.5, which Math.Round's
        /// round-half-to-even turns into 18.
        /// </summary>
        private static void ScaleKMeansBetween0and254WithRounding(Grid grid)
        {
            GridScaler.IntegerScaleGrid(grid, 0, 254);
            GridKMeansStats kmeanStats = grid.KMeansStats;
            for (int i = 0; i < kmeanStats.KMeansMax.Count; i++)
            {
                kmeanStats.KMeansMax[i] = Math.Round(kmeanStats.KMeansMax[i]);
            }

            for (int i = 0; i < kmeanStats.KMeansMin.Count; i++)
            {
                kmeanStats.KMeansMin[i] = Math.Round(kmeanStats.KMeansMin[i]);
            }

            // Mid is indexed into Min and Max by the same position, so both of those lists must be
            // at least as long as Mid.
            for (int i = 0; i < kmeanStats.KMeansMid.Count; i++)
            {
                kmeanStats.KMeansMid[i] = Math.Round((kmeanStats.KMeansMin[i] + kmeanStats.KMeansMax[i])/2);
            }
        }

        private static void ScaleGridIfMaking256Colors(Grid grid, bool make256Colors)
        {
            // When make256Colors is false, the grid is left untouched.
            if (make256Colors)
            {
                GridScaler.IntegerScaleGrid(grid, 0, 254);
            }
        }

        /// <summary>
        /// Neighbour checks read from originalPoints, while replacements are written to newPoints.
        /// Every island in a pass is therefore judged against the grid as it was when the pass
        /// began.
        /// </summary>
        private static void KMeansIslands(Grid grid, int maximumIslandSize, bool make256Colors, int w)
        {
            // Get the entire grid file and store it in the ORIGINAL points array
            var originalPoints = GridPoint2DCollectionFactory.Make2DPointArrayByReferenceFromGridParallel(grid);
            // Get the entire grid file and store it in the ORIGINAL points array - THIS ARRAY IS WHAT WE CHANGE.
            var newPoints = GridPoint2DCollectionFactory.Make2DPointArrayByReferenceFromGridParallel(grid);

            // The zone numbers scanned are fixed at 1 to 10, and zones outside that range are
            // never examined.
            for (int zone = 1; zone <= 10; zone++) // change this to if the number of Kmeans zones is different in the future.
            {
                // The cells returned in pointsInBlob carry blob numbers as their Value, not grid
                // values. That is why cells are matched to a blob by comparing Value to BlobNumber
                // below.
                var (blobs, pointsInBlob) = GridBlobsCalculation.CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixels(grid, zone, maximumIslandSize);
                // Go thorough each blob - if it is smaller than the maximum size in cells and isn't a island of another color, replace it - otherwise don't.
                foreach (CropRecordsPCL.Images.CRBlob blob in blobs)
                {
                    // Blobs above the size limit are kept whatever surrounds them.
                    if (blob.BlobSize <= maximumIslandSize)
                    {
                        var (foundBlob, averageValueAroundIsland) = IsThisAnIsland(grid, pointsInBlob, blob.BlobNumber, originalPoints.GridPoints);
                        if (foundBlob)
                        {
                            foreach (GridPoint point in pointsInBlob)
                            {
                                if (point.Value == blob.BlobNumber)
                                {
                                    // XPos and YPos index the two-dimensional array directly, so
                                    // only this blob's cells receive the replacement value.
                                    newPoints[point.XPos,point.YPos].Value = averageValueAroundIsland;
                                    
                                }
                            }
                        }
                    }
                }
            }
            // Put the changed points back into the grid
            grid.Points = ConvertGridPointArrayToGridPointsList(newPoints);
            ScaleGridIfMaking256Colors(grid,make256Colors); // scale back to 0-254 if previously scaled
        }

        /// <summary>
        /// The list order follows the enumeration order of AllPoints.
        /// </summary>
        private static List<GridPoint> ConvertGridPointArrayToGridPointsList(GridPoint2DCollection gridPoint2DCollection)
        {
            var points = new List<GridPoint>();
            foreach (var point in gridPoint2DCollection.AllPoints())
            {
                points.Add(point);
            }
            return points;
        }

        /// <summary>
        /// Walks every cell labelled blobNumber. The first non-null cell fixes the blob's own zone
        /// in zoneMajority, and the first differing neighbour zone becomes zoneMaybe. Any in-bounds
        /// neighbour that is null, or that lies in a third zone, ends the check with false.
        /// Neighbours in zoneMaybe are summed once each to form the replacement average; for
        /// example, a one-cell blob with zone-2 neighbours 10, 12, 14 and 16 gives 52 / 4 = 13.
        /// </summary>
        private static (bool, double) IsThisAnIsland(this Grid grid, List<GridPoint> lgp, int blobNumber, GridPoint[,] lookupXY)
        {
            int zoneMajority = int.MaxValue;
            int zoneMaybe = int.MaxValue;
            double totalValues = 0;
            double totalCount = 0;
            // Marks cells already counted, so a neighbour shared by two blob cells adds to the
            // average only once.
            bool[,] valuesAlreadyAdded = new bool[grid.XCols, grid.YRows];
            // Look at the points around the blob to see if it's an island.
            // We don't know yet if this is an island or not.
            // Look around the blob to see if it's surrounded by one value - if it is - it's an island.
            for (int i = 0; i < lgp.Count; i++)
            {
                if (lgp[i].Value == blobNumber)
                {
                    // Calculate the zone of the point itself
                    if (zoneMajority == int.MaxValue && lookupXY[lgp[i].XPos,lgp[i].YPos].Value != grid.NullValueFloat)
                    {
                        zoneMajority = GridSwatZoneFinder.WhatZoneIsThisPointInByUsingKNNBounds(grid, lookupXY[lgp[i].XPos,lgp[i].YPos].Value);
                    }

                    // zone the first unknown zone - this is how we will measure the size of the island - this
                    // should be ok unless we have possibly a three color island - hopefully we don't.
                    // right
                    if (zoneMaybe == int.MaxValue && GridPointArrayIndexValidityChecker.IsValid2DLookupReference(
                            grid, lgp[i].XPos + 1, lgp[i].YPos) &&
                        lookupXY[lgp[i].XPos + 1,lgp[i].YPos].Value != grid.NullValueFloat &&
                        GridSwatZoneFinder.WhatZoneIsThisPointInByUsingKNNBounds(grid,
                            lookupXY[lgp[i].XPos + 1,lgp[i].YPos].Value) != zoneMajority)
                    {
                        // Neighbours are tried right, bottom, left, top, and only the first
                        // differing zone found sticks because of the int.MaxValue check. Later
                        // blob cells can set it only if earlier ones found no differing neighbour.
                        zoneMaybe = GridSwatZoneFinder.WhatZoneIsThisPointInByUsingKNNBounds(grid, lookupXY[lgp[i].XPos + 1,lgp[i].YPos].Value);
                    }

                    // bottom
                    if (zoneMaybe == int.MaxValue && GridPointArrayIndexValidityChecker.IsValid2DLookupReference(
                            grid, lgp[i].XPos, lgp[i].YPos + 1) && 
                        lookupXY[lgp[i].XPos,lgp[i].YPos + 1].Value != grid.NullValueFloat &&
                        GridSwatZoneFinder.WhatZoneIsThisPointInByUsingKNNBounds(grid,
                            lookupXY[lgp[i].XPos,lgp[i].YPos + 1].Value) != zoneMajority)
                    {
                        zoneMaybe = GridSwatZoneFinder.WhatZoneIsThisPointInByUsingKNNBounds(grid,
                            lookupXY[lgp[i].XPos,lgp[i].YPos + 1].Value);
                    }

                    // left
                    if (zoneMaybe == int.MaxValue && GridPointArrayIndexValidityChecker.IsValid2DLookupReference(
                            grid, lgp[i].XPos - 1, lgp[i].YPos) && 
                        lookupXY[lgp[i].XPos - 1,lgp[i].YPos].Value != grid.NullValueFloat &&
                        GridSwatZoneFinder.WhatZoneIsThisPointInByUsingKNNBounds(grid,
                            lookupXY[lgp[i].XPos - 1,lgp[i].YPos].Value) != zoneMajority)
                    {
                        zoneMaybe = GridSwatZoneFinder.WhatZoneIsThisPointInByUsingKNNBounds(grid,
                            lookupXY[lgp[i].XPos - 1,lgp[i].YPos].Value);
                    }

                    // top
                    if (zoneMaybe == int.MaxValue && GridPointArrayIndexValidityChecker.IsValid2DLookupReference(
                            grid, lgp[i].XPos, lgp[i].YPos - 1) && 
                        lookupXY[lgp[i].XPos,lgp[i].YPos - 1].Value != grid.NullValueFloat &&
                        GridSwatZoneFinder.WhatZoneIsThisPointInByUsingKNNBounds(grid,
                            lookupXY[lgp[i].XPos,lgp[i].YPos - 1].Value) != zoneMajority)
                    {
                        zoneMaybe = GridSwatZoneFinder.WhatZoneIsThisPointInByUsingKNNBounds(grid,
                            lookupXY[lgp[i].XPos,lgp[i].YPos - 1].Value);
                    }

                    // mark this point as done
                    valuesAlreadyAdded[lgp[i].XPos,lgp[i].YPos] = true;

                    // Calculate the right
                    if (GridPointArrayIndexValidityChecker.IsValid2DLookupReference(grid, lgp[i].XPos + 1,
                            lgp[i].YPos))
                    {
                        double val = lookupXY[lgp[i].XPos + 1,lgp[i].YPos].Value;
                        if (val == grid.NullValueFloat)
                        {
                            // A null neighbour means the blob touches missing data, so it is not
                            // treated as an island and keeps its values.
                            return (false, double.NaN); // This is not an island, stop working
                        }

                        int zone = GridSwatZoneFinder.WhatZoneIsThisPointInByUsingKNNBounds(grid, val);
                        if (zone == zoneMajority || zone == zoneMaybe)
                        {
                            // add it
                            if(!valuesAlreadyAdded[lgp[i].XPos + 1,lgp[i].YPos])
                            {
                                // Neighbours in the blob's own zone are accepted but not summed;
                                // only cells of the surrounding zone contribute to the replacement
                                // value.
                                if (zone == zoneMaybe)
                                {
                                    totalValues += val;
                                    totalCount += 1.0f;
                                    valuesAlreadyAdded[lgp[i].XPos + 1,lgp[i].YPos] = true;
                                }
                            }
                        }
                        else
                        {
                            // A neighbour in neither zone means the blob borders three zones, so
                            // it is left alone.
                            return (false,double.NaN); // This is not an island, stop working
                        }
                    }

                    // Calculate the left
                    if (GridPointArrayIndexValidityChecker.IsValid2DLookupReference(grid, lgp[i].XPos - 1,
                            lgp[i].YPos))
                    {
                        double val = lookupXY[lgp[i].XPos - 1,lgp[i].YPos].Value;
                        if (val == grid.NullValueFloat)
                        {
                            return (false,double.NaN); // This is not an island, stop working
                        }

                        int zone = GridSwatZoneFinder.WhatZoneIsThisPointInByUsingKNNBounds(grid, val);
                        if (zone == zoneMajority || zone == zoneMaybe)
                        {
                            // add it
                            if(!valuesAlreadyAdded[lgp[i].XPos - 1,lgp[i].YPos])
                            {
                                if (zone == zoneMaybe)
                                {
                                    totalValues += val;
                                    totalCount += 1.0f;
                                    valuesAlreadyAdded[lgp[i].XPos - 1,lgp[i].YPos] = true;
                                }
                            }
                        }
                        else
                        {
                            return (false, double.NaN); // This is not an island, stop working
                        }
                    }

                    // Calculate the top
                    if (GridPointArrayIndexValidityChecker.IsValid2DLookupReference(grid, lgp[i].XPos, lgp[i].YPos-1))
                    {
                        double val = lookupXY[lgp[i].XPos, lgp[i].YPos-1].Value;
                        if (val == grid.NullValueFloat)
                        {
                            return (false, double.NaN); // This is not an island, stop working
                        }

                        int zone = GridSwatZoneFinder.WhatZoneIsThisPointInByUsingKNNBounds(grid, val);
                        if (zone == zoneMajority || zone == zoneMaybe)
                        {
                            // add it
                            if(!valuesAlreadyAdded[lgp[i].XPos,lgp[i].YPos-1])
                            {
                                if (zone == zoneMaybe)
                                {
                                    totalValues += val;
                                    totalCount += 1;
                                    valuesAlreadyAdded[lgp[i].XPos,lgp[i].YPos-1] = true;
                                }
                            }
                        }
                        else
                        {
                            return (false, double.NaN); // This is not an island, stop working
                        }
                    }

                    // Calculate the bottom
                    if (GridPointArrayIndexValidityChecker.IsValid2DLookupReference(grid, lgp[i].XPos, lgp[i].YPos+1))
                    {
                        double val = lookupXY[lgp[i].XPos, lgp[i].YPos+1].Value;
                        if (val == grid.NullValueFloat)
                        {
                            return (false, double.NaN); // This is not an island, stop working
                        }

                        int zone = GridSwatZoneFinder.WhatZoneIsThisPointInByUsingKNNBounds(grid, val);
                        if (zone == zoneMajority || zone == zoneMaybe)
                        {
                            // add it 
                            if(!valuesAlreadyAdded[lgp[i].XPos,lgp[i].YPos+1])
                            {
                                if (zone == zoneMaybe)
                                {
                                    totalValues += val;
                                    totalCount += 1;
                                    valuesAlreadyAdded[lgp[i].XPos,lgp[i].YPos+1] = true;
                                }
                            }
                        }
                        else
                        {
                            return (false, double.NaN); // This is not an island, stop working
                        }
                    }
                }
            }
            
            // Nothing was summed when the blob had no in-bounds neighbours, or when all of them
            // shared its zone. In that case the caller writes 0 into the blob's cells.
            if (totalCount == 0)
            {
                return (true, 0);
            }
            var averageValue = totalValues / totalCount;
            var averageZone = GridSwatZoneFinder.WhatZoneIsThisPointInByUsingKNNBounds(grid, averageValue);
            // If the average falls outside zoneMaybe, it is clamped to that zone's minimum or
            // maximum, depending on which side it fell.
            if (averageZone != zoneMaybe)
            {
                GridKMeansStats kmeanStats = grid.KMeansStats;
                if (averageZone < zoneMaybe)
                {
                    // Zone bounds are computed on demand when the stats lists are still empty.
                    if (kmeanStats.KMeansMin.Count == 0)
                    {
                        GridZoneBoundsUpdater.DetermineZoneBounds(grid);
                    }
                    var minKMeanValueOfZone = kmeanStats.MinValueForZone(zoneMaybe);
                    return (true, minKMeanValueOfZone);
                }
                else
                {
                    if (kmeanStats.KMeansMax.Count == 0)
                    {
                        GridZoneBoundsUpdater.DetermineZoneBounds(grid);
                    }
                    var maxKMeanValueOfZone = kmeanStats.MaxValueForZone(zoneMaybe);
                    return (true, maxKMeanValueOfZone);
                }
            }
            return (true, averageValue);
        }
    }
}
