/*
 * Removes pixels at or above the Remove entry value from the smoothed landform grid and stores the
 * result in the Remove entry. In low-memory mode it then drops the smoothed grid.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue20 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            StatusUpdater.UpdateStatusMessage("Removing Greater than " + LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.Remove.EntryValue.ToString());
            LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Removing Greater than " + LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.Remove.EntryValue.ToString());
            // The remover receives the IsChecked flag together with the threshold. The status text
            // says "greater than", but the call removes values greater than or equal to the
            // threshold.
            LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.Remove.Grid = GridRemoveGreaterThan.CloneAndRemoveGreaterThanOrEqualTo(LayerPrepDto.LidarLMRExportLandformRepeatGrid.Grid, LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.Remove.IsChecked, LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.Remove.EntryValue);
            // The repeat grid is cleared only after StepContinue19 has saved it, so this step must
            // stay after that save.
            if (LayerPrepDto.LowMemoryMode)
            {
                LayerPrepDto.LidarLMRExportLandformRepeatGrid.Grid = null;
            }
            StatusUpdater.UpdateProgress(1);

            return true;
        }
    }
}
