/*
 * Overlays the final filled FAM grid onto the chosen EMC merge grid, then smooths it once using a
 * twice-padded copy of the FAM grid as the mask. The result on OverlayEMCFAM.Grid is the base for
 * the depressions and salinity overlays in StepContinue43.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;
using CropRecordsPCL.SwatMaps.WorkFlow;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue42 : LayerPrepStep
    {
        SwatMapsGenerator _welsaRexGenerator;

        public StepContinue42(SwatMapsGenerator welsaRexGenerator)
        {
            _welsaRexGenerator = welsaRexGenerator;
        }

        public override async Task<bool> RunCommand()
        {
            StatusUpdater.UpdateStatusMessage("Overlaying FAM on EMC...");
            LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Overlaying FAM on EMC...");

            LayerPrepDto.OverlayEMCFAM.Grid = _welsaRexGenerator.OverlayOrMerge(LayerPrepDto.EMCShallowEmcDeepMergeChosenGrid.Grid, LayerPrepDto.FamSparseRLT_RHFS.HomogenizeFillFill.Grid, LayerPrepDto.OverlayEMCFAM.IsChecked);

            // The FAM grid is padded by one pixel twice with its homogenize entry value, while the
            // unpadded grid goes to the overlay above.
            var gridForOverlayEMCFAMPadded = GridPadding.CloneAndPadHomogenizedGridByOnePixel(LayerPrepDto.FamSparseRLT_RHFS.HomogenizeFillFill.Grid, Convert.ToDouble(LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenize.EntryValue));
            gridForOverlayEMCFAMPadded = GridPadding.CloneAndPadHomogenizedGridByOnePixel(gridForOverlayEMCFAMPadded, Convert.ToDouble(LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenize.EntryValue));
            // The smoothing window is 2.5 times the overlay grid's resolution, for example 5.0 map
            // units for 2 m cells.
            LayerPrepDto.OverlayEMCFAM.Grid = GridSmoother.CloneAndMaskedXByXSmooth(LayerPrepDto.OverlayEMCFAM.Grid, LayerPrepDto.OverlayEMCFAM.IsChecked, gridForOverlayEMCFAMPadded, 2.5 * LayerPrepDto.OverlayEMCFAM.Grid.XResolution, 2.5 * LayerPrepDto.OverlayEMCFAM.Grid.YResolution);

            // The FAM grid is dropped only after both the overlay and the padding have read it,
            // and StepContinue37 must already have saved it.
            if (LayerPrepDto.LowMemoryMode == true)
            {
                LayerPrepDto.FamSparseRLT_RHFS.HomogenizeFillFill.Grid = null;
            }
            StatusUpdater.UpdateProgress(1);

            return true;
        }
    }
}
