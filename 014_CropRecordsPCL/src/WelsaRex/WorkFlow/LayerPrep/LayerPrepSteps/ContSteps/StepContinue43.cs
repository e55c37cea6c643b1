/*
 * Builds the final salinity overlay, with or without a depressions layer depending on the YES or
 * NO result that StepContinue25 stored. With depressions, the filled depressions grid is overlaid
 * on the FAM-on-EMC grid, smoothed with a twice-padded mask and then overlaid with salinity.
 * Without depressions, salinity goes straight onto the FAM-on-EMC grid. Both branches write
 * OverlayEMCFAMDepressionsSalinity.Grid, which StepContinue44To50 saves.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;
using CropRecordsPCL.SwatMaps.WorkFlow;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue43 : LayerPrepStep
    {
        SwatMapsGenerator _welsaRexGenerator;

        public StepContinue43(SwatMapsGenerator welsaRexGenerator)
        {
            _welsaRexGenerator = welsaRexGenerator;
        }

        public override async Task<bool> RunCommand()
        {
            // Only an exact match on YES takes this branch; any other value, null included, takes
            // the skip branch.
            if (LayerPrepDto.DepressionsCheckResult == "YES")
            {
                StatusUpdater.UpdateStatusMessage("Overlaying DepressionsFilled on (FAM on EMC)...");
                LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Overlaying DepressionsFilled on (FAM on EMC)...");

                LayerPrepDto.OverlayEMCFAMDepressions.Grid = _welsaRexGenerator.OverlayOrMerge(LayerPrepDto.OverlayEMCFAM.Grid, LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenizeFill.Grid, LayerPrepDto.OverlayEMCFAMDepressions.IsChecked);

                // Pads with the FAM homogenize entry value, one pixel per call and two calls in
                // all.
                var gridForOverlayEMCFAMDepressionsPadded = GridPadding.CloneAndPadHomogenizedGridByOnePixel(LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenizeFill.Grid, Convert.ToDouble(LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenize.EntryValue));
                gridForOverlayEMCFAMDepressionsPadded = GridPadding.CloneAndPadHomogenizedGridByOnePixel(gridForOverlayEMCFAMDepressionsPadded, Convert.ToDouble(LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenize.EntryValue));
                // The window is 2.5 cells per axis in map units, 5.0 for 2 m cells, masked by the
                // padded depressions grid.
                LayerPrepDto.OverlayEMCFAMDepressions.Grid = GridSmoother.CloneAndMaskedXByXSmooth(LayerPrepDto.OverlayEMCFAMDepressions.Grid, LayerPrepDto.OverlayEMCFAMDepressions.IsChecked, gridForOverlayEMCFAMDepressionsPadded, 2.5 * LayerPrepDto.OverlayEMCFAMDepressions.Grid.XResolution, 2.5 * LayerPrepDto.OverlayEMCFAMDepressions.Grid.YResolution);
                if (LayerPrepDto.LowMemoryMode == true)
                {
                    LayerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenizeFill.Grid = null;
                }
                // Each branch advances progress by exactly one, which keeps the total equal on
                // both paths.
                StatusUpdater.UpdateProgress(1);

                StatusUpdater.UpdateStatusMessage("Overlaying Salinity on (DepressionsFilled on FAM on EMC)...");
                LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Overlaying Salinity on (DepressionsFilled on FAM on EMC)...");
                LayerPrepDto.OverlayEMCFAMDepressionsSalinity.Grid = _welsaRexGenerator.OverlayOrMerge(LayerPrepDto.OverlayEMCFAMDepressions.Grid, LayerPrepDto.EMCShallowEmcDeepMergeRLTGrid.Grid, LayerPrepDto.OverlayEMCFAMDepressionsSalinity.IsChecked);
                if (LayerPrepDto.LowMemoryMode == true)
                {
                    // Low-memory mode drops the salinity merge grid, so StepContinue39To40, which
                    // also reads it, must run before this step.
                    LayerPrepDto.EMCShallowEmcDeepMergeRLTGrid.Grid = null;
                }
            }
            else
            {
                StatusUpdater.UpdateStatusMessage("Skipping overlaying DepressionsFilled on (FAM on EMC)...");
                LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Skipping overlaying DepressionsFilled on (FAM on EMC)...");
                // The skipped overlay still counts as one progress unit.
                StatusUpdater.UpdateProgress(1);

                StatusUpdater.UpdateStatusMessage("Overlaying Salinity on (FAM on EMC)...");
                LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Overlaying Salinity on (FAM on EMC)...");
                // Uses the FAM-on-EMC grid directly as the base, since no depressions overlay was
                // built.
                LayerPrepDto.OverlayEMCFAMDepressionsSalinity.Grid = _welsaRexGenerator.OverlayOrMerge(LayerPrepDto.OverlayEMCFAM.Grid, LayerPrepDto.EMCShallowEmcDeepMergeRLTGrid.Grid, LayerPrepDto.OverlayEMCFAMDepressionsSalinity.IsChecked);
                if (LayerPrepDto.LowMemoryMode == true)
                {
                    LayerPrepDto.EMCShallowEmcDeepMergeRLTGrid.Grid = null;
                }
            }
            return true;
        }
    }
}
