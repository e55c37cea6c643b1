/*
 * Turns a decoded PNG into an on/off raster and finds connected regions of on pixels. A pixel is
 * on when its colour is within 12 per channel of any filter colour. CalculateNearestEdgeDistances
 * gives each on pixel a boxsize: the largest radius, up to a limit, whose surrounding square is
 * all on. GetPixelsAboveThreshold and GetRasterAboveThreshold use boxsize to keep only pixels
 * lying deep inside regions. FindBlobsUsingHoshenKopelmanAlgorithm labels 4-connected regions in
 * three passes, sharing label equivalence sets with link through the labelIndex and
 * passTwoFinalIndex fields, and returns the blobs largest first.
 */
using CropRecordsPCL.Helper;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System;

namespace CropRecordsPCL.Images
{
    public class CR_RasterForBlobDetection
    {
        /// <summary>
        /// Used only by the deprecated flood fill, keyed by blob number and accumulating each
        /// blob's pixel count.
        /// </summary>
        private readonly Dictionary<int, CRBlob> blobSizes = new Dictionary<int, CRBlob>();
        private int numberOfBlobs;
        /// <summary>
        /// Equivalence sets for labelling: entry n holds every label known to join label n. Index 0
        /// is a placeholder so labels start at 1, and the list is emptied at the end of each
        /// labelling call.
        /// </summary>
        private readonly List<SortedSet<int>> labelIndex = new();
        /// <summary>
        /// Entry n holds a single value, the final label of provisional label n; it is emptied
        /// after each call as well.
        /// </summary>
        private readonly List<List<int>> passTwoFinalIndex = new();


        /// <summary>
        /// Indexed [col, row]; each element's row and col fields repeat its own position.
        /// </summary>
        public CR_RasterPixel[,] pixels;
        public int imageWidth;
        public int imageHeight;


        /// <summary>
        /// Fills in only coordinates, leaving On and boxsize at their defaults;
        /// GetRasterAboveThreshold starts from this.
        /// </summary>
        public CR_RasterForBlobDetection(int imageWidth, int imageHeight) //For when no image is available.
        {
            this.imageWidth = imageWidth;
            this.imageHeight = imageHeight;

            pixels = new CR_RasterPixel[imageWidth, imageHeight];
            for (int row = 0; row < imageHeight; row++)
            {
                for (int col = 0; col < imageWidth; col++)
                {
                    pixels[col, row].row = row;
                    pixels[col, row].col = col;
                }
            }
        }
        /// <summary>
        /// Does the same work as the three-argument constructor. The optional stopwatches, which
        /// may be null, accumulate time for the allocation, the ARGB conversion and the colour
        /// matching respectively.
        /// </summary>
        public CR_RasterForBlobDetection(CR_PNG png, int[] filtercolors, bool printDiagnostics, Stopwatch stopWatch1, Stopwatch stopWatch2, Stopwatch stopWatch3)
        {
            this.imageWidth = png.imageWidth;
            this.imageHeight = png.imageHeight;

            stopWatch1?.Start();
            pixels = new CR_RasterPixel[png.imageWidth, png.imageHeight];
            stopWatch1?.Stop();

            bool isLittleEndian = BitConverter.IsLittleEndian;

            for (int row = 0; row < png.imageHeight; row++)
            {
                for (int col = 0; col < png.imageWidth; col++)
                {
                    CR_PNG_Pixel p = png.pixels[col, row];
                    stopWatch2?.Start();
                    int argb = p.ToArgb(isLittleEndian);
                    stopWatch2?.Stop();

                    pixels[col, row].row = row;
                    pixels[col, row].col = col;

                    stopWatch3?.Start();
                    // A pixel turns on as soon as any filter colour matches within tolerance 12,
                    // so an empty filter list leaves every pixel off.
                    foreach (int filtercolor in filtercolors)
                    {
                        if (LooseColorComparer.LooseColorCompare(filtercolor, argb, 12))
                        {
                            pixels[col, row].On = true;
                            break;
                        }
                    }
                    stopWatch3?.Stop();
                }
            }
        }
        /// <summary>
        /// Converts each PNG pixel to an ARGB int and marks it on when it matches a filter colour.
        /// png.pixels must already be set, which requires a successful decode.
        /// </summary>
        public CR_RasterForBlobDetection(CR_PNG png, int[] filtercolors, bool printDiagnostics)
        {
            this.imageWidth = png.imageWidth;
            this.imageHeight = png.imageHeight;

            pixels = new CR_RasterPixel[png.imageWidth, png.imageHeight];

            bool isLittleEndian = BitConverter.IsLittleEndian;

            for (int row = 0; row < png.imageHeight; row++)
            {
                for (int col = 0; col < png.imageWidth; col++)
                {
                    CR_PNG_Pixel p = png.pixels[col, row];
                    int argb = p.ToArgb(isLittleEndian);

                    pixels[col, row].row = row;
                    pixels[col, row].col = col;

                    foreach (int filtercolor in filtercolors)
                    {
                        if (LooseColorComparer.LooseColorCompare(filtercolor, argb, 12))
                        {
                            pixels[col, row].On = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each on pixel, grows a square of radius i (side 2i + 1) for i = 1 to maxDistance and
        /// stores the last i whose square is fully inside the image and on. On pixels start at 1,
        /// so one at the image edge or next to an off pixel also ends at 1; off pixels get 0. For
        /// example, a full 3 x 3 square with a gap in the 5 x 5 ring gives 1, and a full 5 x 5
        /// square with a gap at 7 x 7 gives 2.
        /// </summary>
        public void CalculateNearestEdgeDistances(int maxDistance)
        {
            for (int row1 = 0; row1 < imageHeight; row1++)
            {
                for (int col1 = 0; col1 < imageWidth; col1++)
                {
                    if (pixels[col1, row1].On == false)
                    { pixels[col1, row1].boxsize = 0; }
                    else
                    {
                        pixels[col1, row1].boxsize = 1;
                        for (int i = 1; i <= maxDistance; i++)
                        {
                            bool breakouter = false;
                            for (int row = row1 - i; row <= row1 + i && breakouter == false; row++)
                            {
                                for (int col = col1 - i; col <= col1 + i && breakouter == false; col++)
                                {
                                    // Leaving the image or meeting an off pixel stops the growth,
                                    // and breakouter also ends both scan loops early.
                                    if (row < 0 || row >= imageHeight) { breakouter = true; }
                                    else if (col < 0 || col >= imageWidth) { breakouter = true; }
                                    else if (pixels[col, row].On == false) { breakouter = true; }
                                }
                            }
                            if (breakouter) { break; }
                            // Convert.ToInt16 throws OverflowException if i exceeds 32767.
                            pixels[col1, row1].boxsize = Convert.ToInt16(i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns matching pixels in row-major order. A minDistance of 0 or less returns every
        /// pixel, off ones included, since off pixels have boxsize 0.
        /// </summary>
        public List<CR_RasterPixel> GetPixelsAboveThreshold(int minDistance)
        {
            var rtn = new List<CR_RasterPixel>();

            for (int row = 0; row < imageHeight; row++)
            {
                for (int col = 0; col < imageWidth; col++)
                {
                    var thisPix = this.pixels[col, row];
                    if (thisPix.boxsize >= minDistance)
                        rtn.Add(thisPix);

                }
            }
            return rtn;
        }

        /// <summary>
        /// Builds a raster of the same size, keeping On and boxsize only where boxsize reaches
        /// minDistance; other pixels stay as the new raster's constructor left them, and blobNumber
        /// is not carried over.
        /// </summary>
        public CR_RasterForBlobDetection GetRasterAboveThreshold(int minDistance)
        {
            var rtn = new CR_RasterForBlobDetection(this.imageWidth, this.imageHeight);

            for (int row = 0; row < imageHeight; row++)
            {
                for (int col = 0; col < imageWidth; col++)
                {
                    // Rewrites this raster's own coordinates, which every constructor has already
                    // set to these values.
                    pixels[col, row].row = row;
                    pixels[col, row].col = col;

                    CR_RasterPixel p = pixels[col, row];
                    if (p.boxsize >= minDistance)
                    {
                        rtn.pixels[col, row].On = p.On;
                        rtn.pixels[col, row].boxsize = p.boxsize;
                    }
                }
            }
            return rtn;
        }

        /// <summary>
        /// Flood-fills each unlabelled on pixel's 4-connected region, numbering regions from 1 and
        /// counting sizes in blobSizes, then returns those counts largest first.
        /// </summary>
        public List<CRBlob> FindBlobsDEPRECATED_Using_FindBlobsUsingHoshenKopelmanAlgorithm_Instead()
        {
            int blobCounter = 1;
            for (int startRow = 0; startRow < imageHeight; startRow++)
            {
                for (int startCol = 0; startCol < imageWidth; startCol++)
                {
                    if (pixels[startCol, startRow].On == true && pixels[startCol, startRow].blobNumber == 0)
                    {
                        numberOfBlobs++;
                        List<Tuple<int, int>> floodFillCoordinatesRemaining = new();
                        floodFillCoordinatesRemaining.Add(new Tuple<int, int>(startRow, startCol));
                        while (floodFillCoordinatesRemaining.Count > 0)
                        {
                            // Takes from the end of the list, so the fill proceeds depth-first.
                            Tuple<int, int> t = floodFillCoordinatesRemaining[floodFillCoordinatesRemaining.Count - 1];
                            floodFillCoordinatesRemaining.RemoveAt(floodFillCoordinatesRemaining.Count - 1);
                            int row = t.Item1;
                            int col = t.Item2;
                            pixels[col, row].blobNumber = blobCounter;
                            if (blobSizes.ContainsKey(blobCounter))
                            {
                                blobSizes[blobCounter].BlobSize++;
                            }
                            else
                            {
                                blobSizes.Add(blobCounter, new CRBlob(blobCounter, 1));
                            }
                            List<Tuple<int, int>> adjacent = new()
                            {
                                new Tuple<int, int>(row - 1, col),
                                new Tuple<int, int>(row + 1, col),
                                new Tuple<int, int>(row, col - 1),
                                new Tuple<int, int>(row, col + 1)
                            };
                            foreach (Tuple<int, int> f in adjacent)
                            {
                                int row1 = f.Item1;
                                int col1 = f.Item2;

                                // A neighbour is queued only when it is inside the image, on,
                                // unlabelled and not already waiting; the Any check scans the
                                // whole pending list each time.
                                if (row1 >= 0 && row1 < imageHeight
                                    && col1 >= 0 && col1 < imageWidth
                                    && pixels[col1, row1].On == true && pixels[col1, row1].blobNumber == 0
                                    && floodFillCoordinatesRemaining.Any(t => t.Item1 == row1 && t.Item2 == col1) == false)
                                {
                                    floodFillCoordinatesRemaining.Add(new Tuple<int, int>(row1, col1));
                                }
                            }
                        }
                        blobCounter++;
                    }
                }
            }


            var rtnBlobs = blobSizes.Values.ToList();

            // Uses CRBlob's comparison, which orders by size descending.
            rtnBlobs.Sort();

            return rtnBlobs;
        }

        /// <summary>
        /// The first pass gives provisional labels and records which ones touch. The second maps
        /// each label to the smallest label reachable through its set, and the third relabels the
        /// pixels and counts sizes. Returns one CRBlob per final region, largest first, whose
        /// BlobNumber equals the blobNumber written into its pixels.
        /// </summary>
        public List<CRBlob> FindBlobsUsingHoshenKopelmanAlgorithm()
        {
            var rtnBlobs = new List<CRBlob>();
            // FIRST PASS
            labelIndex.Add(new SortedSet<int>());
            // Holds each pixel's provisional label, then its final label; off pixels keep 0.
            int[,] Objects = new int[imageWidth, imageHeight];
            int numLabels = 0;

            // Columns form the outer loop, so both neighbours checked below, at col - 1 and at row
            // - 1, are already labelled.
            for (int col = 0; col < imageWidth; ++col)
            {
                for (int row = 0; row < imageHeight; ++row)
                {
                    Objects[col, row] = 0;
                    if (pixels[col, row].On == true)
                    {
                        // aboveOn reads the neighbour at col - 1 and leftOn the one at row - 1; a
                        // neighbour beyond the border counts as off.
                        bool aboveOn = col > 0 && pixels[col - 1, row].On;
                        bool leftOn = row > 0 && pixels[col, row - 1].On;
                        // With no labelled neighbour, the pixel starts a new label whose set holds
                        // only itself.
                        if (aboveOn == false && leftOn == false)
                        {
                            ++numLabels;
                            labelIndex.Add(new SortedSet<int>());
                            labelIndex[numLabels].Add(numLabels);
                            Objects[col, row] = numLabels;
                        }
                        else if (aboveOn == true && leftOn == false)
                        {
                            int v1 = Objects[col - 1, row];
                            Objects[col, row] = v1; //belongs to the above segment
                        }
                        else if (aboveOn == false && leftOn == true)
                        {
                            int v2 = Objects[col, row - 1];
                            Objects[col, row] = v2; //belongs to the left segment
                        }
                        else
                        {
                            // When both neighbours are on, the pixel takes the col - 1 neighbour's
                            // label, and two differing labels are recorded as equivalent.
                            int v1Above = Objects[col - 1, row];
                            int v2Left = Objects[col, row - 1];
                            //if segments belong together, link them up
                            if (v1Above != v2Left)
                            {
                                link(v1Above, v2Left);
                            }
                            Objects[col, row] = v1Above;
                        }
                    }
                }
            }
            // This size-0 placeholder keeps rtnBlobs indexed by label until sorting, and it is
            // removed with the other empty entries.
            var unacceptableObject1 = new CRBlob();
            unacceptableObject1.BlobNumber = 0;
            unacceptableObject1.BlobSize = 0;
            rtnBlobs.Add(unacceptableObject1);
            passTwoFinalIndex.Add(new List<int>());

            for (int i = 1; i <= numLabels; ++i)
            {
                var thisObj = new CRBlob();

                passTwoFinalIndex.Add(new List<int>());
                SortedSet<int> uf = labelIndex[i];

                int minG1 = int.MaxValue;

                // Finds the set's smallest label; because SortedSet is ordered, this is its first
                // element.
                for (int k = 0; k < uf.Count; k++)
                {
                    int j = uf.ElementAt(k);
                    if (j < minG1) { minG1 = j; }
                }

                int minG = int.MaxValue;
                // Labels are handled in ascending order, so a smaller label's final value already
                // exists and is reused, which chains equivalences. For example, sets 2: {1, 2} and
                // 3: {2, 3} give final(2) = 1 and final(3) = final(2) = 1.
                if (minG1 < i) { minG = passTwoFinalIndex[minG1][0]; } else { minG = minG1; }

                thisObj.BlobNumber = i;
                rtnBlobs.Add(thisObj);
                passTwoFinalIndex[i].Add(minG);
            }

            // THIRD PASS
            for (int col = 0; col < imageWidth; ++col)
            {
                for (int row = 0; row < imageHeight; ++row)
                {
                    if (pixels[col, row].On)
                    {
                        // rtnBlobs is still indexed by label here, so each count lands on the
                        // final label's entry.
                        int i = passTwoFinalIndex[Objects[col, row]][0];
                        Objects[col, row] = i;
                        pixels[col, row].blobNumber = i;
                        rtnBlobs[Objects[col, row]].BlobSize = rtnBlobs[Objects[col, row]].BlobSize + 1;
                    }
                }
            }


            // Sorting has to follow the counting because it breaks the label-to-index order.
            // Labels merged into another keep size 0 and are dropped along with the placeholder.
            rtnBlobs.Sort();
            rtnBlobs.RemoveAll(t => t.BlobSize == 0);

            // Emptying both lists lets the next call start with fresh index-0 placeholders.
            labelIndex.Clear();
            passTwoFinalIndex.Clear();

            return rtnBlobs;
        }

        /// <summary>
        /// Records value1 and value2 as equivalent, spreading the link to labels already in their
        /// sets at most two levels deep.
        /// </summary>
        private void link(int value1, int value2)
        {
            link(value1, value2, 2);
        }
        /// <summary>
        /// Adds value2 to value1's set and, while depth remains, to the sets of labels already
        /// equivalent to value1; then does the same in reverse for value1. ToList takes a snapshot
        /// so the recursive calls can change the sets while these loops run.
        /// </summary>
        private void link(int value1, int value2, int recursiveDepthRemaining)
        {
            SortedSet<int> h = labelIndex[value1];
            if (h.Contains(value2) == false)
            {
                h.Add(value2); // value1 is now equivalent to all the values in h
                if (recursiveDepthRemaining > 0)
                {
                    var f2 = h.ToList();
                    foreach (int n in f2)
                    {
                        if (labelIndex[n].Contains(value2) == false && value2 != n)
                        {
                            link(n, value2, recursiveDepthRemaining - 1);
                        }
                    }
                }
            }

            SortedSet<int> f = labelIndex[value2];

            // If value1 is already in value2's set, the reverse direction is recorded and nothing
            // more is spread.
            if (f.Contains(value1) == true) { return; }

            f.Add(value1); // value2 is now also is equivalent to all the values in h.
            if (recursiveDepthRemaining > 0)
            {
                var f2 = f.ToList();
                foreach (int n in f2)
                {
                    if (labelIndex[n].Contains(value1) == false && value1 != n)
                    {
                        link(n, value1, recursiveDepthRemaining - 1);
                    }
                }
            }
        }




    }
}
