/*
 * Checks whether the depressions grid has any depression above the configured check value and, if
 * it does, turns it into a filled sparse grid and saves it. The outcome is stored as the string
 * DepressionsCheckResult, which StepContinue43 reads to decide whether to overlay depressions. The
 * positive branch converts, removes, homogenizes, fills and saves in that order, and each stage
 * reads the grid the previous stage stored on LayerPrepDto.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue25 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            if (GridDepressions.AreAnyDepressionsGreaterThanThisValue(LayerPrepDto.DepressionsGridFile.Grid, Convert.ToDouble(LayerPrepDto.DepressionsCheckValue)) == true)
            {
                LayerPrepDto.DepressionsCheckResult = "YES";


                StatusUpdater.UpdateStatusMessage("Converting to sparse grid Depressions Grid " + LayerPrepDto.DepressionsGridFile.FilePath);
                LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Converting to sparse grid Depressions Grid " + LayerPrepDto.DepressionsGridFile.FilePath);
                // Replaces the full grid on the DTO with its sparse clone, so every later read of
                // DepressionsGridFile.Grid sees the sparse version, including the fill mask below.
                LayerPrepDto.DepressionsGridFile.Grid = GridFullToSparseConverter.CloneAndConvertFullGridToSparse(LayerPrepDto.DepressionsGridFile.Grid);
                StatusUpdater.UpdateProgress(1);

                StatusUpdater.UpdateStatusMessage("Remove less than " + LayerPrepDto.DepressionsSparseRLTGrid_RHFS.Remove.EntryValue.ToString());
                LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Remove less than " + LayerPrepDto.DepressionsSparseRLTGrid_RHFS.Remove.EntryValue.ToString());
                LayerPrepDto.DepressionsSparseRLTGrid_RHFS.Remove.Grid = GridRemoveLessThan.RemoveLessThan(LayerPrepDto.DepressionsGridFile.Grid, LayerPrepDto.DepressionsSparseRLTGrid_RHFS.Remove.IsChecked, Convert.ToDouble(LayerPrepDto.DepressionsSparseRLTGrid_RHFS.Remove.EntryValue));
                StatusUpdater.UpdateProgress(1);

                StatusUpdater.UpdateStatusMessage("Homogenize to " + LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenize.EntryValue.ToString());
                LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Homogenize to " + LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenize.EntryValue.ToString());
                LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenize.Grid = GridHomogenizer.homogenize(LayerPrepDto.DepressionsSparseRLTGrid_RHFS.Remove.Grid, LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenize.IsChecked, Convert.ToDouble(LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenize.EntryValue));
                StatusUpdater.UpdateProgress(1);

                StatusUpdater.UpdateStatusMessage("Fill on radius of " + LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenizeFill.EntryValue.ToString() + " pixels.");
                LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Fill on radius of " + LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenizeFill.EntryValue.ToString() + " pixels.");
                // The fill entry value is converted once for the X extent and once for the Y
                // extent, in pixels, and the sparse depressions grid from above serves as the
                // mask.
                LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenizeFill.Grid = GridFiller.CloneAndFill(LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenize.Grid, LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenizeFill.IsChecked, Convert.ToDouble(LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenizeFill.EntryValue), Convert.ToDouble(LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenizeFill.EntryValue), "pixels", LayerPrepDto.DepressionsGridFile.Grid);
                StatusUpdater.UpdateProgress(1);

                // Saves the filled grid to the HomogenizeFillSave target; the filled grid itself
                // stays on the DTO because StepContinue43 overlays it later.
                LayerPrepEngine.SaveGrid2(LayerPrepDto, LayerPrepDto.DepressionsSparseRLTGrid_RHFS.HomogenizeFillSave, LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenizeFill.Grid);
                StatusUpdater.UpdateProgress(1);

                // Low-memory mode drops the source grid and the two intermediate grids but keeps
                // RemoveHomogenizeFill.Grid, which the later overlay still needs.
                if (LayerPrepDto.LowMemoryMode == true)
                {
                    LayerPrepDto.DepressionsGridFile.Grid = null;
                    LayerPrepDto.DepressionsSparseRLTGrid_RHFS.Remove.Grid = null;
                    LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenize.Grid = null;
                }
            }
            else
            {
                // NO makes StepContinue43 skip the depressions overlay, and unchecking
                // OverlayEMCFAMDepressions records that this overlay is off.
                LayerPrepDto.DepressionsCheckResult = "NO";
                LayerPrepDto.OverlayEMCFAMDepressions.IsChecked = false;
                // Advances by 5 to match the five single-step updates of the positive branch, so
                // the progress total is the same on either path.
                StatusUpdater.UpdateProgress(5);
            }
            return true;
        }
    }
}
