/*
 * Optionally smooths the alternative landform grid a user-set number of times and leaves the
 * result in the alternative repeat grid. When unchecked, the repeat grid simply refers to the
 * alternative grid.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue11_LidarLMRExportAlternativeRepeat : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            StatusUpdater.UpdateStatusMessage("Running Alternative Repeat Function....");
            // The repeat entry starts with the same grid reference as the alternative entry. Each
            // smoothing pass replaces it with the grid CloneAndSmoothXByX returns.
            LayerPrepDto.LidarLMRExportLandformAlternativeRepeatGrid.Grid = LayerPrepDto.LidarLMRExportLandformAlternativeGrid.Grid;
            if (LayerPrepDto.LidarLMRExportLandformAlternativeRepeatGrid.IsChecked == true)
            {
                // The pass count is EntryValue converted to Int16, re-evaluated on every
                // iteration. For example, 3 gives three passes, each smoothing the previous
                // result, and 0 gives none. The same radius is passed for both axes.
                for (int i = 0; i < Convert.ToInt16(LayerPrepDto.LidarLMRExportLandformAlternativeRepeatGrid.EntryValue); i++)
                {
                    StatusUpdater.UpdateStatusMessage("Smoothing run: " + (i + 1).ToString());
                    LayerPrepDto.LidarLMRExportLandformAlternativeRepeatGrid.Grid = GridSmoother.CloneAndSmoothXByX(LayerPrepDto.LidarLMRExportLandformAlternativeRepeatGrid.Grid, LayerPrepDto.LidarLMRExportLandformAlternativeRepeatSmoothGridCheckbox, Convert.ToDouble(LayerPrepDto.LidarLMRExportLandformAlternativeRepeatSmoothGridRadius), Convert.ToDouble(LayerPrepDto.LidarLMRExportLandformAlternativeRepeatSmoothGridRadius));
                    StatusUpdater.UpdateProgress(1);
                }

            }
            return true;
        }
    }
}
