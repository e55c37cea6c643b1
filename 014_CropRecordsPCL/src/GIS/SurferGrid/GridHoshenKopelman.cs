/*
 * Finds the connected regions (blobs) of grid cells that fall in one zone, using a two-pass
 * Hoshen-Kopelman labelling over an on/off raster built from the grid. The first pass gives each
 * on cell a provisional label from its already-visited neighbours and records label equivalences
 * in labelIndex through HoshenKopelmanLink. The second pass maps every label to a final one
 * through passTwoFinalIndex, counts cells per blob and drops empty blobs. Both lists are instance
 * fields that the method fills and then clears, so calls on one instance share them. Finally every
 * cell of a blob no larger than islandSize is listed.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Images;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridHoshenKopelman
    {
        /// <summary>
        /// labelIndex[k] holds the set of provisional labels known to be joined with label k,
        /// including k itself.
        /// </summary>
        private readonly List<HashSet<int>> labelIndex = new List<HashSet<int>>(); //0th element unused
        /// <summary>
        /// passTwoFinalIndex[k][0] holds the final label that provisional label k maps to.
        /// </summary>
        private readonly List<List<int>> passTwoFinalIndex = new List<List<int>>(); //final label of each label of pass one, 0th element unused
        
        public (List<CRBlob>, List<GridPoint>, CR_RasterPixel[,]) CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixelsWithArray(Grid sourceGrid, int zone, int islandSize, int zoneOverride)
        {
            #region error checking
            // KMeans bounds are demanded only when zoneOverride lies outside 0 to 10; an override
            // in that range skips this check.
            if ((zoneOverride < 0) || (zoneOverride > 10))
            {
                if (sourceGrid.KMeansStats.KMeansMax.Count == 0)
                {
                    throw new Exception("Bounds of the grid have not been calculated. You need to run grid.DetermineZoneBounds(grid), or the ADMS equivalent if you want ADMS bounds.");
                }
            }
            #endregion

            #region convert sourcegrid to raster grid
            // Indexed [XPos, YPos], so its size is XCols by YRows; on cells carry the zone in
            // boxsize and off cells carry 0.
            CR_RasterPixel[,] binGrid = new CR_RasterPixel[sourceGrid.XCols, sourceGrid.YRows];
            //read all of the values.
            //store them where there is a 1 for a value
            //and a 0 for where there is no value of that zone
            
            foreach (GridPoint sourcePoint in sourceGrid.Points)
            {
                // Null cells are off, whatever zone their value would map to.
                if (sourcePoint.Value == sourceGrid.NullValueFloat)
                {
                    binGrid[sourcePoint.XPos, sourcePoint.YPos].row = sourcePoint.XPos;
                    binGrid[sourcePoint.XPos, sourcePoint.YPos].col = sourcePoint.YPos;
                    binGrid[sourcePoint.XPos, sourcePoint.YPos].On = false;
                    binGrid[sourcePoint.XPos, sourcePoint.YPos].boxsize = 0;
                    continue;

                }
                
                if (GridSwatZoneFinder.WhatZoneIsThisPointIn(sourceGrid, sourcePoint.Value, zoneOverride) == zone)
                {
                    binGrid[sourcePoint.XPos, sourcePoint.YPos].row = sourcePoint.XPos;
                    binGrid[sourcePoint.XPos, sourcePoint.YPos].col = sourcePoint.YPos;
                    binGrid[sourcePoint.XPos, sourcePoint.YPos].On = true;
                    binGrid[sourcePoint.XPos, sourcePoint.YPos].boxsize = (short)zone;
                }
                else
                {
                    binGrid[sourcePoint.XPos, sourcePoint.YPos].row = sourcePoint.XPos;
                    binGrid[sourcePoint.XPos, sourcePoint.YPos].col = sourcePoint.YPos;
                    binGrid[sourcePoint.XPos, sourcePoint.YPos].On = false;
                    binGrid[sourcePoint.XPos, sourcePoint.YPos].boxsize = 0;
                    continue;
                }
            }
            #endregion
            #region Calculate the CRBlobs of the zone being asked for
            List<CRBlob> rasterBlobs;
            //It is important to notice that the first pixel is always skipped to take the border
            //into account
            rasterBlobs = new List<CRBlob>();
            // Initialize an element of the labelIndex list. This will appear at list 
            // location 0, which will not be used
            labelIndex.Add(new HashSet<int>());

            // Holds a label per cell; 0 means the cell is off or not yet labelled.
            int[,] resultantColoredImage = new int[sourceGrid.XCols, sourceGrid.YRows];
            // Start the algorithm top down
            //verticalPixelCounter = row version of  horizontalPixelcountercounter 
            int index = 0;
            //First pass
            for (int horizontalPixelCounter = 0; horizontalPixelCounter < sourceGrid.XCols; horizontalPixelCounter++)
            {
                for (int verticalPixelCounter = 0; verticalPixelCounter < sourceGrid.YRows; verticalPixelCounter++)
                {

                    resultantColoredImage[horizontalPixelCounter, verticalPixelCounter] = 0;
                    if (!binGrid[horizontalPixelCounter, verticalPixelCounter].On)
                        continue;
                    bool IsOnAbove = horizontalPixelCounter > 0 && binGrid[(horizontalPixelCounter - 1), verticalPixelCounter].On;
                    bool IsOnBehind = verticalPixelCounter > 0 && binGrid[horizontalPixelCounter, (verticalPixelCounter - 1)].On;
                    // Neither neighbour is on: open a new provisional label, numbered from 1
                    // upward, linked only to itself.
                    if (!IsOnAbove && !IsOnBehind)
                    {
                        index++;
                        labelIndex.Add(new HashSet<int>());
                        labelIndex[index].Add(index); // Only itself
                        resultantColoredImage[horizontalPixelCounter, verticalPixelCounter] = index;

                    }
                    else if (IsOnAbove && !IsOnBehind)
                    {
                        int nLabel = resultantColoredImage[(horizontalPixelCounter - 1), verticalPixelCounter];
                        resultantColoredImage[horizontalPixelCounter, verticalPixelCounter] = nLabel;

                    }
                    else if (!IsOnAbove & IsOnBehind)
                    {
                        int nLabel = resultantColoredImage[horizontalPixelCounter, verticalPixelCounter - 1];
                        resultantColoredImage[horizontalPixelCounter, verticalPixelCounter] = nLabel;
                    }
                    else
                    {
                        // Both neighbours on: keep the above label and, if the two differ, record
                        // them as equivalent in both sets. Example: with on cells (0,0), (0,2),
                        // (1,0), (1,1), (1,2), label 1 starts at (0,0) and label 2 at (0,2); cell
                        // (1,2) sees 2 above and 1 behind, so labels 1 and 2 are linked.
                        int suggestedAboveLabel = resultantColoredImage[(horizontalPixelCounter - 1), verticalPixelCounter];
                        int suggestedBehindLabel = resultantColoredImage[horizontalPixelCounter, verticalPixelCounter - 1];
                        if (suggestedAboveLabel != suggestedBehindLabel)
                            HoshenKopelmanLink(suggestedAboveLabel, suggestedBehindLabel);
                        resultantColoredImage[horizontalPixelCounter, verticalPixelCounter] = suggestedAboveLabel;
                    }

                }

            }
            //Collect labels of phase 2
            //Consolidate the individual blobs into the complete labels in labelIndex

            //NOT SURE WHY blob [0] is added here where the program would otherwise crash without it. 
            CRBlob foundation = new CRBlob();
            foundation.BlobNumber = 0;
            foundation.BlobSize = 0;
            // Blob 0 fills list index 0 so that rasterBlobs[k] is the blob numbered k for k from 1
            // to index; the size count below indexes rasterBlobs directly by label, and blob 0's
            // size of 0 gets it purged later.
            rasterBlobs.Add(foundation);
            passTwoFinalIndex.Add(new List<int>());
            // Labels are resolved in ascending order, so when the smallest label joined with i is
            // below i its final label is already known and is reused; otherwise i is its own final
            // label. In the example above, label 1 maps to 1, and label 2 finds smallest label 1
            // and so also maps to 1.
            for (int i = 1; i <= index; i++)
            {
                CRBlob test = new CRBlob();

                passTwoFinalIndex.Add(new List<int>());

                HashSet<int> labelIndexAndBlobNumbers = labelIndex[i];
                int minLabel = int.MaxValue;
                foreach (int element in labelIndexAndBlobNumbers)
                {
                    if (element < minLabel)
                        minLabel = element;
                }

                int Destination = int.MaxValue;
                if (minLabel < i) //the pass 2 destination of minLabel has already been found because minLabel < i
                {
                    //The destination is the one of the lowest label from the set of connected labels
                    Destination = passTwoFinalIndex[minLabel][0];
                }
                else
                {
                    Destination = minLabel;
                }
                // A blob is made for every provisional label; labels mapped to another label get
                // no cells and end with size 0.
                test.BlobNumber = i;
                rasterBlobs.Add(test);
                passTwoFinalIndex[i].Add(Destination);


            }
            #endregion
            #region After part 2 - associate labels in fullIndex with new values
            // Second scan: replace each on cell's provisional label with its final one, store it
            // in the raster's blobNumber, and count the cell toward that blob.
            for (int horizontalPixelCounter = 0; horizontalPixelCounter < sourceGrid.XCols; horizontalPixelCounter++)
            {
                for (int verticalPixelCounter = 0; verticalPixelCounter < sourceGrid.YRows; verticalPixelCounter++)
                {
                    if (binGrid[horizontalPixelCounter, verticalPixelCounter].On == true)
                    {
                        int hkValue = passTwoFinalIndex[resultantColoredImage[horizontalPixelCounter, verticalPixelCounter]][0];
                        resultantColoredImage[horizontalPixelCounter, verticalPixelCounter] = hkValue;
                        binGrid[horizontalPixelCounter, verticalPixelCounter].blobNumber = hkValue;
                        rasterBlobs[resultantColoredImage[horizontalPixelCounter, verticalPixelCounter]].BlobSize++;
                    }
                }
            }
            #endregion
            #region Finalize pixel count - remove pixel counts of zeroes to get the actual sizes of blobs
            // The purge below stops at the first non-empty blob from the end, so it depends on
            // CRBlob's ordering placing size-0 blobs last.
            rasterBlobs.Sort();
            //once the list is sorted the blobs with 0 sizes are at the end so once a blob is found that is has values in it the purge can stop.
            for (int resultantBlobCounter = rasterBlobs.Count - 1; resultantBlobCounter >= 0 && rasterBlobs[resultantBlobCounter].BlobSize == 0; resultantBlobCounter--)
            {
                rasterBlobs.RemoveAt(resultantBlobCounter);
            }
            #endregion
            #region Clean Up
            // Emptied so the next call on this instance starts labels again from 1.
            labelIndex.Clear();
            passTwoFinalIndex.Clear();
            #endregion
            #region Make List of GridPoints that are the names of islands that are close to islandSize but less.
            int widthOfArray = resultantColoredImage.GetLength(0);
            int heightOfArray = resultantColoredImage.GetLength(1);

            List<GridPoint> islands = new List<GridPoint>();

            for (int x = 0; x < widthOfArray; x++)
            {
                for (int y = 0; y < heightOfArray; y++)
                {
                    if (resultantColoredImage[x, y] != 0)
                    {
                        // Includes blobs of exactly islandSize cells. The lookup cannot miss,
                        // since every final label still in the image has at least one cell and so
                        // survived the purge.
                        if (WhatIsBlobSizeForThisBlobNumber(resultantColoredImage[x, y], rasterBlobs) <= islandSize)
                        {
                            GridPoint p = new GridPoint();
                            p.XPos = x;
                            p.YPos = y;
                            // Value holds the blob's label, not the source grid value.
                            p.Value = resultantColoredImage[x, y];
                            islands.Add(p);
                        }
                    }

                }
            }

            #endregion
            // Returns the sorted non-empty blobs, the island cells, and the raster with blobNumber
            // set on each on cell.
            return (rasterBlobs, islands, binGrid);
        }

        #region support methods
        /// <summary>
        /// Linear search by BlobNumber, because after sorting a blob's position in the list no
        /// longer matches its label.
        /// </summary>
        private int WhatIsBlobSizeForThisBlobNumber(int number, List<CRBlob> crblob)
        {
            for (int i = 0; i < crblob.Count; i++)
            {
                if (crblob[i].BlobNumber == number)
                {
                    return crblob[i].BlobSize;
                }
            }
            throw new Exception("Passed a number to lookup a blob, but it is not in the list of blobs.");
        }
        private void HoshenKopelmanLink(int value1, int value2)
        {
            HoshenKopelmanLink(value1, value2, 2);
        }
        /// <summary>
        /// Adds each label to the other's set; while depth remains, every label already joined to
        /// one side is also linked to the other, with the depth cut by one per level so the
        /// recursion stays bounded. The sets are copied to lists before looping because the
        /// recursive calls can add to the set being walked, and a HashSet changed during a foreach
        /// throws.
        /// </summary>
        private void HoshenKopelmanLink(int value1, int value2, int recursiveDepthRemaining)
        {
            HashSet<int> label1 = labelIndex[value1];
            if (!label1.Contains(value2))
            {
                label1.Add(value2);

                if (recursiveDepthRemaining > 0)
                {
                    var snapshotOfLabel1 = label1.ToList();
                    foreach (var value in snapshotOfLabel1)
                    {
                        // Skips labels that already hold value2, and value2 itself, so a label is
                        // never linked to itself.
                        if (!labelIndex[value].Contains(value2) && value2 != value)
                        {
                            HoshenKopelmanLink(value, value2, recursiveDepthRemaining - 1);
                        }
                    }
                }
            }

            HashSet<int> label2 = labelIndex[value2];
            // Already joined in this direction, so the second half has nothing to add.
            if (label2.Contains(value1))
                return;

            label2.Add(value1);
            if (recursiveDepthRemaining > 0)
            {
                var snapshotOfLabel2 = label2.ToList();
                foreach (var value in snapshotOfLabel2)
                {
                    if (!labelIndex[value].Contains(value1) && value1 != value)
                    {
                        HoshenKopelmanLink(value, value1, recursiveDepthRemaining - 1);
                    }
                }
            }
        }
        #endregion
    }
}
