/*
 * Homogenizes the grid produced by the remove step and stores it in the RemoveHomogenize entry. In
 * low-memory mode it then drops the remove step's grid.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue21 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            // Only positive values produce a status and log line. The homogenizer still runs for
            // zero or negative values, with the checked flag passed through.
            if (LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenize.EntryValue > 0.0)
            {
                StatusUpdater.UpdateStatusMessage("Homogenizing grid to " + LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenize.EntryValue.ToString());
                LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Homogenizing grid to " + LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenize.EntryValue.ToString());
            }

            // Reads Remove.Grid, so this step must run after StepContinue20 and before anything
            // clears that grid.
            LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenize.Grid = GridHomogenizer.homogenize(LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.Remove.Grid, LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenize.IsChecked, Convert.ToDouble(LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenize.EntryValue));
            // After this, RemoveHomogenize.Grid is the only grid the next fill step reads from
            // this group.
            if (LayerPrepDto.LowMemoryMode)
            {
                LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.Remove.Grid = null;
            }
            StatusUpdater.UpdateProgress(1);
            return true;
        }
    }
}
