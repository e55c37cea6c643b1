using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Helper.MessageBox;
using CropRecordsPCL.LandMapRLibrary;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow
{
    /// <summary>
    /// Registered as transient, and SetData must be called before any method that uses the message
    /// box, the processor count or TopographyModelRunner, because the constructor only stores the
    /// logger.
    /// </summary>
    [SRDITransient]
    public class SwatMapsGenerator
    {
        ILogger<SwatMapsGenerator> _logger;
        IMessageBoxWrapper _messageBoxWrapper;

        public CropRecordsSwatMapsVectorized.TopographyModelRunner TopographyModelRunner;

        /// <summary>
        /// Static, so the flag is shared by every instance and every thread, not per generator.
        /// </summary>
        public static bool lowMemoryMode = false;

        public SwatMapsGenerator(ILogger<SwatMapsGenerator> logger)
        {
            _logger = logger;
        }

        public static void SetLowMemoryMode(bool status)
        {
            lowMemoryMode = status;
        }

        public void SetData(ProcessorInformation processorInformation, TopographyModeller_Wrapper_Factory topographyModellerWrapperFactory, IMessageBoxWrapper messageBoxWrapper)
        {
            this._messageBoxWrapper = messageBoxWrapper;
            ProcessorInformation = processorInformation;
            TopographyModelRunner = new(topographyModellerWrapperFactory, messageBoxWrapper);
        }

        private ProcessorInformation ProcessorInformation { get; set; }

        /// <summary>
        /// Returns the mean of the non-null values in myPoints; p is not used. If every value is
        /// null, or the list is empty, this is 0/0 and gives NaN, which callers check for with
        /// double.IsNaN.
        /// </summary>
        public double CalcWAMergeOrOverlay(GridPoint p, List<GridPoint> myPoints, Grid g)
        {
            double weightedAverage = 0;
            double totalRaw = 0;
            int hits = myPoints.Count();

            //2023-01-05-once you have this data, you might not need to sum them at all since they are going to be completely overwritten, especially since there should be exactly 1 find
            foreach (var pt in myPoints)
            {
                if (pt.Value != g.NullValueFloat)
                {
                    weightedAverage += pt.Value;
                    totalRaw += 1;
                }
            }

            // totalRaw counts the non-null values, so one valid find of 12.5 gives 12.5/1 = 12.5.
            return weightedAverage / totalRaw;
        }

        //2025-03-13-previously all files had their custom ways of saving, ie swat raster map, manning raster file, soils raster file, and sometimes, but not always they had style sheets. 
        //This means that the same style sheet got saved a bunch of times. 
        //Now this code was made over a series of a year plus however, so changes were made on the way.
        //For instance, which map has what value was fixed at one point, because there was a fliping of the x and y.
        //Previously the soil and manning raster were not compiled as double or float but as a byte. As if they had ranges of values that could not be exhausted so they went byte.
        //Regardless, that was not the case.
        //Also the order the legends were saved in sometimes were different and if they all look the same why not save them all the same so there is no bug possibility.
        //This way there is no discrepancy, both the spatial map and the legend will be set properly so both the model builder and other things can use the map and legend.
        //See all the calls to this function.
        public void SaveGridWithCustomRanges(Grid suppliedGrid, string filename, bool warnOverwrite, double lowerRange, double upperRange)
        {
            // An empty or whitespace name shows a message and writes nothing, not even the colour
            // table or legend.
            if (string.IsNullOrWhiteSpace(filename))
            {
                _messageBoxWrapper.Show("Save grid filename is empty - not saving.");
                return;

            }

            if (warnOverwrite && File.Exists(filename))
            {
                var yesno = _messageBoxWrapper.ShowYesNoBox("File " + filename + " exists. Do you want to overwrite?", "File Exists");
                if (!yesno)
                {
                    return;
                }
            }
            //2025-03-14-the GridSparseToFullConverter
            Grid? fullGridVersion;
            // Sparse grids are expanded into a full clone, so the caller's grid is not changed; a
            // full grid is written as is, but its ValueLow and ValueHigh are still updated below.
            if (suppliedGrid.GridTypeSparse)
            {
                fullGridVersion = CropRecordsPCL.GIS.SurferGrid.GridSparseToFullConverter.CloneAndConvertSparseGridToFull(suppliedGrid);
            }
            else
            {
                fullGridVersion = suppliedGrid;
            }

            DirectoryHelper.MakeFoldersIfTheyDontExist(filename);

            // ValueLow and ValueHigh must be refreshed before they go into the header, otherwise
            // the file would carry stale bounds.
            CropRecordsPCL.GIS.SurferGrid.GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(fullGridVersion);//so we can render in excel program if we want...
            List<byte> byteList = new List<byte>();
            // FileMode.Create truncates any existing file; the overwrite prompt above is the only
            // guard, and only when warnOverwrite is set.
            var fileStream = new System.IO.FileStream(filename, System.IO.FileMode.Create);

            // The header layout is: Id as UTF-8 with no length prefix, cols and rows as Int16,
            // then Xlo, Xhi, Ylo, Yhi, ValueLow and ValueHigh. Readers depend on this order.
            var arrayOfBytes = Encoding.UTF8.GetBytes(fullGridVersion.Id).ToArray();
            byteList.AddRange(arrayOfBytes);

            // Convert.ToInt16 throws OverflowException above 32767 columns or rows.
            arrayOfBytes = BitConverter.GetBytes(Convert.ToInt16(fullGridVersion.XCols)).ToArray();
            byteList.AddRange(arrayOfBytes);

            arrayOfBytes = BitConverter.GetBytes(Convert.ToInt16(fullGridVersion.YRows)).ToArray();
            byteList.AddRange(arrayOfBytes);
            arrayOfBytes = BitConverter.GetBytes(fullGridVersion.Xlo).ToArray();
            byteList.AddRange(arrayOfBytes);

            arrayOfBytes = BitConverter.GetBytes(fullGridVersion.Xhi).ToArray();
            byteList.AddRange(arrayOfBytes);

            arrayOfBytes = BitConverter.GetBytes(fullGridVersion.Ylo).ToArray();
            byteList.AddRange(arrayOfBytes);

            arrayOfBytes = BitConverter.GetBytes(fullGridVersion.Yhi).ToArray();
            byteList.AddRange(arrayOfBytes);

            arrayOfBytes = BitConverter.GetBytes(fullGridVersion.ValueLow).ToArray();
            byteList.AddRange(arrayOfBytes);

            arrayOfBytes = BitConverter.GetBytes(fullGridVersion.ValueHigh).ToArray();
            byteList.AddRange(arrayOfBytes);

            int xCols = fullGridVersion.XCols;
            int yRows = fullGridVersion.YRows;
            double[,] doubleArray = new double[fullGridVersion.XCols, fullGridVersion.YRows];

            // Every cell starts as the null value, so cells with no point are written as null
            // rather than 0.
            for (int y = yRows - 1; y >= 0; y--)
            {
                for (int x = 0; x < xCols; x++)
                {
                    doubleArray[x, y] = fullGridVersion.NullValueFloat;
                }
            }
            
            //2025-03-13-there used to be a problem with the X and Y being flip flopped.
            foreach (var pt in fullGridVersion.Points)
            {
                int xPos = pt.XPos;
                int yPos = pt.YPos;
                // Arrays are indexed [x, y]; XPos and YPos must be inside XCols and YRows, or this
                // throws.
                doubleArray[xPos, yPos] = pt.Value;
            }
            
            // Rows are written from the top row (yRows-1) down to row 0, each row left to right,
            // one 4-byte float per cell, so a 3x2 grid writes (0,1),(1,1),(2,1),(0,0),(1,0),(2,0).
            for (int y = yRows - 1; y >= 0; y--)
            {
                for (int x = 0; x < xCols; x++)
                {
                    arrayOfBytes = BitConverter.GetBytes((float)doubleArray[x, y]).ToArray();
                    byteList.AddRange(arrayOfBytes);
                }
            }
            doubleArray = null;


            fileStream.Write(byteList.ToArray(), 0, byteList.Count);
            fileStream.Close();
            fileStream.Dispose();

            //2025-03-13-this next part is how the soils map is supposed to look.
            //The first saves the COL_TAB colour table
            //this second one get the .gdw dynamix file naming used by SWAT
            string col_tab_filename = filename;
            // The sidecar names come from replacing the file's extension.
            col_tab_filename = Path.ChangeExtension(col_tab_filename, ".COL_TAB");
            CropRecordsPCL.GIS.SurferGrid.GridColTab_Saver.SaveCol_Tab(fullGridVersion, col_tab_filename, fullGridVersion.LegendSettings.ColorMap, null);

            var gdw_filename = filename;
            gdw_filename = Path.ChangeExtension(gdw_filename, ".gdw");
            //we need to set the gdwString based on what is in the map actually, since we show the user that via js but also because the executor is going to need the values to be set right.
            //old way would Write a legend that has a bunch of negs or other values with -0.01
            CropRecordsPCL.GIS.SurferGrid.GridGDWSaver2.SaveGDWWithCustomRanges(fullGridVersion, gdw_filename, lowerRange, upperRange);
        }

        /// <summary>
        /// Plain overlay of gridMaskIn onto originalGrid (null values in the original not overlaid).
        /// </summary>
        public Grid OverlayOrMerge(Grid originalGrid, Grid gridMaskIn, bool enabled)
        {
            return OverlayOrMerge(originalGrid, gridMaskIn, enabled, false, "overlay", 0, 0, false);
        }

        /// <summary>
        /// function to manually compare the two grids and to add or subtract the intersecting points. Decided to drop the Surfer grid approach and go to a in memory appraoch so as to make it so
        /// we can work iteratively with the function versus lowering the file I/O bound approach. Now each time we change the parameters, we'll "refresh" the in memory version of the file, apply changes
        /// and then output it to the next grid for use. So nothing get saved to disk unless its ready for some external interference.
        /// 
        /// There was a step during initial devel where I was checking the grids one cell at a time with the original grid. This turned out to be too computationally heavy. Surfer grids come in so much larger than the DEM.
        /// </summary>
        /// <param name="originalGrid"></param>
        /// <param name="gridMaskIn"></param>
        /// <returns></returns>
        public Grid OverlayOrMerge(Grid originalGrid, Grid gridMaskIn, bool enabled, bool overlayNullValuesInOriginal, string overlayOrMergeOperation, double originalWeight, double maskWeight, bool twoLayerMerge)
        {
            // Always works on a clone, so originalGrid is never changed; when enabled is false the
            // clone is returned untouched.
            Grid gridMask2;

            Grid gridWorker = CropRecordsPCL.GIS.SurferGrid.GridCloner.Clone(originalGrid);

            if (enabled)
            {
                // Not overlapping is only a warning; processing goes on, and points with no match
                // are handled as not found.
                if (!RenraTec.GIS.SurferGrid.GridOverlapDetector.OverlapsWith(originalGrid, gridMaskIn))
                {
                    _messageBoxWrapper.Show("Warning: Two grids do not overlap. Original grid is " + originalGrid.Xlo.ToString() + "," + originalGrid.Ylo.ToString() + " to " + originalGrid.Xhi.ToString() + "," + originalGrid.Yhi.ToString() + "\nand masking grid is\n" + gridMaskIn.Xlo.ToString() + "," + gridMaskIn.Ylo.ToString() + " to " + gridMaskIn.Xhi.ToString() + "," + gridMaskIn.Yhi.ToString());
                }

                gridMask2 = gridMaskIn;

                if (!gridMask2.GridTypeFull)
                {
                    gridMask2 = CropRecordsPCL.GIS.SurferGrid.GridSparseToFullConverter.CloneAndConvertSparseGridToFull(gridMaskIn);
                }

                int numLogicalProcessors = ProcessorInformation.NumLogicalProcessors;

                var stopwatch = Stopwatch.StartNew();

                // The mask is turned into a 2D lookup once and shared read-only by all tasks, so
                // each point does a direct lookup instead of scanning the mask.
                GridPoint[,] __2dArrayOfGridMask = CropRecordsPCL.GIS.SurferGrid.GridTo2DPointArray.Make2DPointArrayFromGridParallel(gridMask2);

                List<Task> tasksToAwait = new List<Task>();

                // Thread numbers run from 1 to numLogicalProcessors because the worker overload
                // takes them as 1-based. Each worker owns a separate range of points, so the tasks
                // never write the same point.
                for (int i = 1; i <= numLogicalProcessors; i++)
                {
                    if ((i) <= numLogicalProcessors)
                    {
                        int closureVariable = 0;

                        // Copied inside the loop so each lambda captures its own number instead of
                        // the shared loop variable.
                        closureVariable = i;

                        Task task = Task.Factory.StartNew(
                                () => OverlayOrMerge(gridWorker, gridMask2, closureVariable, numLogicalProcessors, overlayNullValuesInOriginal, 
                                __2dArrayOfGridMask, overlayOrMergeOperation, originalWeight, maskWeight, twoLayerMerge));

                        tasksToAwait.Add(task);
                    }
                }

                //we have initiated 1 set of tasks or 1 thread inside of each one of these operations. To ensure that the processor is loaded fully to 100% we'll 
                //wait on these tasks until they are all finished. 

                Task.WaitAll(tasksToAwait.ToArray());

                stopwatch.Stop();

                var tims = stopwatch.ElapsedMilliseconds;

                // Values changed, so the low and high bounds are recomputed after every task has
                // finished.
                CropRecordsPCL.GIS.SurferGrid.GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(gridWorker);
            }

            return gridWorker;
        }

        /// <summary>
        /// This is to help speed up the computation because of the though algo used on this. Runs in parallel and then all data is aggregated together at the end.
        /// Applies when the "Enable" flag has been flipped.
        /// </summary>
        /// <param name="originalGrid"></param>
        /// <param name="maskGrid"></param>
        /// <param name="threadNum"></param>
        /// <param name="numLogicalProcessors"></param>
        public void OverlayOrMerge(Grid originalGrid, Grid maskGrid, int threadNum, int numLogicalProcessors, bool overlayNullValuesInOriginal, GridPoint[,] lookupTable, string overlayOrMergeOperation, double originalWeight, double maskWeight ,bool twoLayerMergeOnly)
        {
            int xCols = originalGrid.XCols;//#cols
#pragma warning disable CA1828 // Use Count property instead of Count() when available
            int pointsCount = originalGrid.Points.Count();
#pragma warning restore CA1828 // Use Count property instead of Count() when available
            int numOfPointsPerThread = pointsCount / numLogicalProcessors;
            // With 3253 points and 4 threads, each gets 813: thread 1 takes 0-812, thread 4 takes
            // 2439-3252. If there are fewer points than threads, every thread but the last gets an
            // empty range.
            int startPos = (threadNum - 1) * numOfPointsPerThread;

            int endPos = 0;

            // The weights are percentages, so 60 and 40 become 0.6 and 0.4; they are not
            // normalised, so weights that do not total 100 scale the result.
            double __originalWeight = originalWeight * .01;

            double __maskWeight = maskWeight * .01;

            bool foundPoint = false;

            if (threadNum == numLogicalProcessors)
            {
                endPos = pointsCount - 1;//ex is 3252 = 3253-1 when 3258 is the number of points, that way it will always have some extra at the end and fits in the grid
            }
            else
            {
                endPos = (threadNum * numOfPointsPerThread) - 1;
            }

            int __pointsFoundMask = 0;

            int __pointsNotFoundMask = 0;

            int __pointsSkippedBecauseProcessed = 0;

            int __pointsGivenANewValue = 0;

            int __pointNotEvenWorkedOnBecauseItWasIgnored = 0;

            for (int i = startPos; i <= endPos; i++)
            {
                var point = originalGrid.Points[i];
                __pointNotEvenWorkedOnBecauseItWasIgnored++;

                //2021-12-30-now we are using the work flow rules, where origGrid can extend beyound or equal the mate grid

                //first lets check if this grid point itself is a null value, because if it is, then we should just keep it as a null
                if (point.Value == originalGrid.NullValueFloat && overlayNullValuesInOriginal == false)
                {
                    __pointsSkippedBecauseProcessed++;
                }
                else
                {//2023-01-05-the old test code must wrapped around here because if the point is skipped, then the .Count() == 0 and throws an error. I think after understanding this, we can go back and move the not founds back to the skipped as well.

                    __pointsGivenANewValue++;

                    List<GridPoint> finds = CropRecordsPCL.GIS.SurferGrid.GridPointFindByCenterPoint.FindPointIn2DArray(point, maskGrid, lookupTable);
#pragma warning disable CA1829 // Use Length/Count property instead of Count() when available
                    if (finds.Count() > 0)
#pragma warning restore CA1829 // Use Length/Count property instead of Count() when available
                    {
                        double newWeightedAverage = CalcWAMergeOrOverlay(point, finds, maskGrid);

                        // The operation must be exactly "overlay" or "merge", case-sensitive;
                        // anything else is logged and thrown, but only once a point has a find.
                        if(overlayOrMergeOperation=="overlay")
                        {
                            // Overlay replaces the value with the mask mean. A NaN mean (all finds
                            // null) leaves the original value in place.
                            if (!double.IsNaN(newWeightedAverage))
                            {
                                foundPoint = true;
                                if (twoLayerMergeOnly)
                                {
                                    point.Value = newWeightedAverage;
                                }
                                else
                                {
                                    point.Value = newWeightedAverage;
                                }
                            }
                        }
                        else if(overlayOrMergeOperation == "merge")
                        {
                            //merge must provide a new value for the point based on weighted averages
                            if (!double.IsNaN(newWeightedAverage))
                            {
                                foundPoint = true;
                                if (point.Value == originalGrid.NullValueFloat)
                                {
                                    point.Value = newWeightedAverage;
                                }
                                else if (twoLayerMergeOnly)
                                {
                                    // Merge with a non-null original blends both values by
                                    // weight.
                                    point.Value = point.Value * __originalWeight + newWeightedAverage*__maskWeight;
                                }
                                else
                                {
                                    point.Value = point.Value * __originalWeight + newWeightedAverage * __maskWeight;
                                }
                            }
                            else if (twoLayerMergeOnly)
                            {
                                point.Value = originalGrid.NullValueFloat;
                            }
                        }
                        else
                        {
                            var msg_ = "SWAT MAPS ERROR: OverlayOrMerge: The operation on MergeOrOverlay is not correct. Should be 'merge' or 'overlay'.";
                            _logger?.LogError(msg_);
                            throw new Exception(msg_);
                        }
                    }
                    else
                    {
                        // With no mask match, two-layer mode turns the point into null; otherwise
                        // the original value is kept.
                        if(twoLayerMergeOnly)
                        {
                            point.Value = originalGrid.NullValueFloat;
                        }
                        else
                        {
                            __pointsNotFoundMask++;
                        }
                    }
                }//test else
            }
        }

        /// <summary>
        /// Clusters the grid values into 10 classes and rewrites the COL_TAB as 257 RGBA entries
        /// from the lowest value to the highest. Any other k only shows a message and returns.
        /// </summary>
        public void KMeansClassifyTheGridAndRewriteTheCOL_TABFile(Grid g, int numberOfClassifications, string fileNameOfCOL_TAB, bool gkTypeOfKMeans, bool accordTypeOfKMeans)
        {
            Grid gk = CropRecordsPCL.GIS.SurferGrid.GridCloner.Clone(g);
            CropRecordsPCL.GIS.SurferGrid.GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(gk);

            if (numberOfClassifications != 10)
            {
                _messageBoxWrapper.Show("K of other than 10 not supported at the moment. A color gradient needs to be defined for something other than 10 if you want this. See byte[] color.");
                return;
            }

            // One 1-D sample per point, in the same order as g.Points, so classifications[i] lines
            // up with the i-th point in the loop below.
            double[][] myPointToClassify = new double[gk.Points.Count()][];
            int count = 0;

            foreach (var item in gk.Points)
            {
                double val = item.Value;
                double[] array1D = { val };
                myPointToClassify[count] = array1D;
                count++;
            }

            //implemented two ways of doing k means
            int k = numberOfClassifications;
            string kmeansType = "GK";
            if (accordTypeOfKMeans)
            {
                kmeansType = "accord";
            }
            // If both flags are set, GK wins because it is checked last; if neither is set, GK is
            // the default.
            if (gkTypeOfKMeans)
            {
                kmeansType = "GK";
            }
            int[] classifications = CropRecordsSwatMapsVectorized.KMeansClustering.KMeansCluster(myPointToClassify, k, kmeansType);

            int numberOfClasses = 256;

            // RGBA quads; a class index c uses the entry at (c+1)*4, so the first entry is skipped
            // and the last white entry is the top end.
            byte[] color = {   0,1,0,0,
               0,1,0,0,
               236,52,0,255,
               241,107,0,255,
               247,164,0,255,
               252,224,0,255,
               255,255,0,255,
               176,227,0,255,
               110,199,0,255,
               82,184,0,255,
               35,156,0,255,
               0,128,0,255,
               255,255,255,255
                };
            // There are 11 slots for 10 classes, so one slot stays at MinValue and sorts first,
            // before the real maxima.
            double[] classMaxs = { double.MinValue,
                                 double.MinValue,
                                 double.MinValue,
                                 double.MinValue,
                                 double.MinValue,
                                 double.MinValue,
                                 double.MinValue,
                                 double.MinValue,
                                 double.MinValue,
                                 double.MinValue,
                                 double.MinValue};

            //2023-02-03-here we never got to this level of naming, but who cares, we just need to sort them
            count = 0;

            //2023-02-03-the smallest value in all the Kmeans classes
            double minValueInKMeansClassSet = double.MaxValue;

            //2023-02-03-the max value of the entire set
            double maxOfEntreSetOfValues = double.MinValue;

            foreach (var pt in g.Points)
            {

                var valOrig = pt.Value;
                var kvalue = classifications[count];

                if (valOrig > classMaxs[kvalue] && valOrig != g.NullValueFloat)
                {
                    classMaxs[kvalue] = valOrig;
                }

                // Null values are not excluded from the minimum, so a null below the data becomes
                // the start of the colour scale.
                if (valOrig < minValueInKMeansClassSet)
                {
                    minValueInKMeansClassSet = valOrig;
                }

                if (valOrig > maxOfEntreSetOfValues && valOrig != g.NullValueFloat)
                {
                    maxOfEntreSetOfValues = valOrig;
                }

                count++;
            }

            // Sorting turns the class maxima into ascending thresholds, so walking the value steps
            // moves through the classes in order.
            Array.Sort(classMaxs);

            // The step between colour entries spans the value range in 255 steps; for example, 0
            // to 255 gives a step of 1.
            double crossReference = (maxOfEntreSetOfValues - minValueInKMeansClassSet) / (numberOfClasses - 1);

            // 257 entries times 4 bytes: one leading entry, 255 class colours and a closing white
            // entry.
            byte[] byteArray = new byte[1028];
            byteArray[0] = 0;
            byteArray[1] = 1;
            byteArray[2] = 0;
            byteArray[3] = 0;
            count = 4;

            int posInClassifications = 0;
            double maxValueStart = minValueInKMeansClassSet;

            for (int x = 1; x < numberOfClasses; x++)
            {
                if (classMaxs[posInClassifications] == g.NullValueFloat)
                {
                    posInClassifications++;
                }

                // Moves to the next class once the running value passes the current class maximum;
                // it moves at most one class per step.
                if ((maxValueStart >= classMaxs[posInClassifications]))
                {
                    posInClassifications++;

                    if (classMaxs[posInClassifications] == g.NullValueFloat)
                    {
                        posInClassifications++;
                    }
                }

                byteArray[count] = color[(posInClassifications + 1) * 4];
                count++;
                byteArray[count] = color[(posInClassifications + 1) * 4 + 1];
                count++;
                byteArray[count] = color[(posInClassifications + 1) * 4 + 2];
                count++;
                byteArray[count] = color[(posInClassifications + 1) * 4 + 3];
                count++;

                maxValueStart += crossReference;
            }

            byteArray[count] = 255;
            count++;
            byteArray[count] = 255;
            count++;
            byteArray[count] = 255;
            count++;
            byteArray[count] = 255;
            count++;

            //3/1/2020 MUST DELETE COL_TAB FIRST, OTHERWISE IT CAN LEAVE A BOGUS COL TAB IN THE FILE.
            File.Delete(fileNameOfCOL_TAB);

            if (File.Exists(fileNameOfCOL_TAB))
            {
                _messageBoxWrapper.Show("File delete of COL TAB " + fileNameOfCOL_TAB + " failed.");
            }

            {
                var fileStream = new System.IO.FileStream(fileNameOfCOL_TAB, FileMode.Create);//WriteThenRename
                fileStream.Write(byteArray, 0, byteArray.Count());
                fileStream.Close();
                fileStream.Dispose();
            }
        }
    }








}
