/*
 * Overlays the landform grid onto the chosen EMC merge grid and smooths the result twice, masked
 * by a padded copy of the landform grid. The landform grid is sparse, so it is first cloned to a
 * full grid. The unpadded full grid feeds the overlay, and the twice-padded one is the smoothing
 * mask. The result lands on OverlayEMCLMF.Grid, which StepContinue39To40 builds on.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;
using CropRecordsPCL.SwatMaps.WorkFlow;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue38 : LayerPrepStep
    {
        SwatMapsGenerator _welsaRexGenerator;

        public StepContinue38(SwatMapsGenerator welsaRexGenerator)
        {
            _welsaRexGenerator = welsaRexGenerator;
        }

        public override async Task<bool> RunCommand()
        {
            StatusUpdater.UpdateStatusMessage("Overlaying BRANELOR on EMC...");
            LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Overlaying BRANELOR on EMC...");

            var gridForOverlayEMCLMF = GridSparseToFullConverter.CloneAndConvertSparseGridToFull(LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenizeFill.Grid);
            if (LayerPrepDto.LowMemoryMode == true)
            {
                LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenizeFill.Grid = null;
            }

            // Padding is applied twice, one pixel each time, with the FAM homogenize entry value
            // as the pad value; the second call pads the output of the first.
            var gridForOverlayEMCLMFPadded = GridPadding.CloneAndPadHomogenizedGridByOnePixel(gridForOverlayEMCLMF, Convert.ToDouble(LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenize.EntryValue));
            gridForOverlayEMCLMFPadded = GridPadding.CloneAndPadHomogenizedGridByOnePixel(gridForOverlayEMCLMFPadded, Convert.ToDouble(LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenize.EntryValue));

            LayerPrepDto.OverlayEMCLMF.Grid = _welsaRexGenerator.OverlayOrMerge(LayerPrepDto.EMCShallowEmcDeepMergeChosenGrid.Grid, gridForOverlayEMCLMF, LayerPrepDto.OverlayEMCLMF.IsChecked);
            // The window is 2.5 cells in each direction, measured in map units, so with 2 m cells
            // it is 5.0 by 5.0. The second, identical call smooths the already smoothed grid.
            LayerPrepDto.OverlayEMCLMF.Grid = GridSmoother.CloneAndMaskedXByXSmooth(LayerPrepDto.OverlayEMCLMF.Grid, LayerPrepDto.OverlayEMCLMF.IsChecked, gridForOverlayEMCLMFPadded, 2.5 * LayerPrepDto.OverlayEMCLMF.Grid.XResolution, 2.5 * LayerPrepDto.OverlayEMCLMF.Grid.YResolution);
            LayerPrepDto.OverlayEMCLMF.Grid = GridSmoother.CloneAndMaskedXByXSmooth(LayerPrepDto.OverlayEMCLMF.Grid, LayerPrepDto.OverlayEMCLMF.IsChecked, gridForOverlayEMCLMFPadded, 2.5 * LayerPrepDto.OverlayEMCLMF.Grid.XResolution, 2.5 * LayerPrepDto.OverlayEMCLMF.Grid.YResolution);

            if (LayerPrepDto.LowMemoryMode == true)
            {
                gridForOverlayEMCLMF = null;
            }
            StatusUpdater.UpdateProgress(1);

            return true;
        }
    }
}
