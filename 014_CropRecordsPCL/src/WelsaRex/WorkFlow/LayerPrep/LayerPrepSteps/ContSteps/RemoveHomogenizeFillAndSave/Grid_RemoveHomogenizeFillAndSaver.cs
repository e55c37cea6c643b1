/*
 * Runs one grid through a fixed chain of five stages and optionally saves the last result: remove
 * values above a threshold, remove values below a threshold, homogenize, then two fills. Each
 * stage reads the grid the previous stage stored on the shared RHFS_Result and writes its own
 * property, so the private methods must run in the order RemoveHomogenizeFillAndSave calls them.
 * Every stage runs whether or not its request flag is set. The flag is passed on to the grid
 * routine and here only decides whether a status message is shown. RHFS_Request carries the source
 * grid, the per-stage flags and values, the masks and the save path.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.Reflection.Metadata.Ecma335;
using CropRecordsPCL.SwatMaps.WorkFlow;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps.RemoveHomogenizeFillAndSave
{
    public class Grid_RemoveHomogenizeFillAndSaver
    {
        /// <summary>
        /// Returns the result holding every intermediate grid, so callers can inspect any stage and
        /// not only the saved one.
        /// </summary>
        public RHFS_Result RemoveHomogenizeFillAndSave(RHFS_Request request, IWorkFlowStatusUpdater statusUpdater)
        {
            var result = new RHFS_Result();
            RemoveGreaterThan(request, statusUpdater, result);
            RemoveLessThan(request, statusUpdater, result);
            Homogenize(request, statusUpdater, result);
            FirstFill(request, statusUpdater, result);
            SecondFile(request, statusUpdater, result);
            Save(request, statusUpdater, result);

            return result;
        }

        /// <summary>
        /// Writes GridAfterSecondFill only when Save is set, so the saved grid reflects all earlier
        /// stages; the third argument to SaveGrid is passed as true.
        /// </summary>
        private static void Save(RHFS_Request request, IWorkFlowStatusUpdater statusUpdater, RHFS_Result result)
        {
            if (request.Save)
            {
                statusUpdater.UpdateStatusMessage($"Save Grid to {request.FilePath}");

                GridSaver.SaveGrid(result.GridAfterSecondFill, request.FilePath, true);
            }
        }

        private static void RemoveGreaterThan(RHFS_Request request, IWorkFlowStatusUpdater statusUpdater, RHFS_Result result)
        {
            if (request.RemovePixelsGreaterThan)
            {
                statusUpdater.UpdateStatusMessage($"Removing Greater than {request.RemovePixelsGreaterThanValue}");
            }

            // Always called, even with the flag off; the flag is forwarded so the grid routine
            // decides whether to remove anything. This is the only stage that reads SourceGrid.
            result.GridAfterRemovingPixelsGreaterThan = GridRemoveGreaterThan.CloneAndRemoveGreaterThanOrEqualTo(request.SourceGrid, request.RemovePixelsGreaterThan, request.RemovePixelsGreaterThanValue);
        }

        private static void RemoveLessThan(RHFS_Request request, IWorkFlowStatusUpdater statusUpdater, RHFS_Result result)
        {
            if (request.RemovePixelsLessThan)
            {
                statusUpdater.UpdateStatusMessage($"Removing Less than {request.RemovePixelsLessThanValue}");
            }

            result.GridAfterRemovingPixelsLessThan = GridRemoveLessThan.CloneAndRemoveLessThan(result.GridAfterRemovingPixelsGreaterThan, request.RemovePixelsLessThan, request.RemovePixelsLessThanValue, true);
        }

        private static void Homogenize(RHFS_Request request, IWorkFlowStatusUpdater statusUpdater, RHFS_Result result)
        {
            if (request.Homogenize)
            {
                statusUpdater.UpdateStatusMessage($"Homogenizing grid to {request.HomogenizeValue}");
            }

            result.GridAfterHomogenizing = GridHomogenizer.homogenize(result.GridAfterRemovingPixelsLessThan, request.Homogenize, Convert.ToDouble(request.HomogenizeValue));
        }
        private static void FirstFill(RHFS_Request request, IWorkFlowStatusUpdater statusUpdater, RHFS_Result result)
        {
            // The integer diameter is converted to a double and passed as both the X and the Y
            // extent in pixels; a FirstFillDiameter of 5 becomes 5.0 for both arguments.
            var fillOnRadius = Convert.ToDouble(request.FirstFillDiameter);

            if (request.FirstFill)
            {
                statusUpdater.UpdateStatusMessage($"Filling on radius of {fillOnRadius}");
            }

            // FirstFillMaskGrid is passed as the mask argument; SecondFile uses its own
            // SecondFillMaskGrid.
            result.GridAfterFirstFill = GridFiller.CloneAndFill(result.GridAfterHomogenizing, request.FirstFill, fillOnRadius, fillOnRadius, "pixels", request.FirstFillMaskGrid);
        }
        private static void SecondFile(RHFS_Request request, IWorkFlowStatusUpdater statusUpdater, RHFS_Result result)
        {
            var fillOnRadius = Convert.ToDouble(request.SecondFillDiameter);

            if (request.SecondFill)
            {
                statusUpdater.UpdateStatusMessage($"Filling on radius of {fillOnRadius}");
            }

            result.GridAfterSecondFill = GridFiller.CloneAndFill(result.GridAfterFirstFill, request.SecondFill, fillOnRadius, fillOnRadius, "pixels", request.SecondFillMaskGrid);
        }
    }

    public class RHFS_Request
    {
        public Grid SourceGrid { get; set; }
        public bool RemovePixelsGreaterThan { get; set; }
        public double RemovePixelsGreaterThanValue { get; set; }
        public bool RemovePixelsLessThan { get; set; }
        public double RemovePixelsLessThanValue { get; set; }
        public bool Homogenize { get; set; }
        public double HomogenizeValue { get; set; }
        public bool FirstFill { get; set; }
        public int FirstFillDiameter { get; set; }
        public Grid FirstFillMaskGrid { get; set; }
        public bool SecondFill { get; set; }
        public int SecondFillDiameter { get; set; }
        public Grid SecondFillMaskGrid { get; set; }
        public bool Save { get; set; }
        public string FilePath { get; set; } = "";
    }

    /// <summary>
    /// Holds one grid per stage, each filled in pipeline order; a stage's property stays null until
    /// that stage has run.
    /// </summary>
    public class RHFS_Result
    {
        public Grid GridAfterRemovingPixelsGreaterThan { get; set; }
        public Grid GridAfterRemovingPixelsLessThan { get; set; }
        public Grid GridAfterHomogenizing { get; set; }
        public Grid GridAfterFirstFill { get; set; }
        public Grid GridAfterSecondFill { get; set; }
    }
}
