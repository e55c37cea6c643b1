/*
 * Optionally smooths the main landform export grid repeatedly, as the alternative repeat step
 * does, but also logs every pass. Afterwards, in low-memory mode, it drops the unsmoothed source
 * grid. The later steps in this chain read the repeat grid instead.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue14To18 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            StatusUpdater.UpdateStatusMessage("Running Repeat Function....");
            LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Running Repeat Function....");
            // The repeat entry starts with the same reference as the source. With no passes,
            // clearing the source below still leaves the grid reachable from this entry.
            LayerPrepDto.LidarLMRExportLandformRepeatGrid.Grid = LayerPrepDto.LidarTopographyExportLandformGrid.Grid;
            if (LayerPrepDto.LidarLMRExportLandformRepeatGrid.IsChecked == true)
            {
                // The pass count is EntryValue converted to Int16. For example, 2 gives two
                // passes, each smoothing the previous output with the same radius on both axes.
                for (int i = 0; i < Convert.ToInt16(LayerPrepDto.LidarLMRExportLandformRepeatGrid.EntryValue); i++)
                {
                    StatusUpdater.UpdateStatusMessage("Smoothing run: " + (i + 1).ToString());
                    LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Smoothing run: " + (i + 1).ToString());
                    LayerPrepDto.LidarLMRExportLandformRepeatGrid.Grid = GridSmoother.CloneAndSmoothXByX(LayerPrepDto.LidarLMRExportLandformRepeatGrid.Grid, LayerPrepDto.LidarLMRExportLandformRepeatSmoothGridCheckbox, Convert.ToDouble(LayerPrepDto.LidarLMRExportLandformRepeatSmoothGridRadius), Convert.ToDouble(LayerPrepDto.LidarLMRExportLandformRepeatSmoothGridRadius));
                    StatusUpdater.UpdateProgress(1);
                }
            }
            // Clearing this reference frees the source grid for collection once nothing else
            // refers to it. Any later step that reads LidarTopographyExportLandformGrid.Grid would
            // get null.
            if (LayerPrepDto.LowMemoryMode)
            {
                LayerPrepDto.LidarTopographyExportLandformGrid.Grid = null;
            }
            return true;
        }
    }
}
