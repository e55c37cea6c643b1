/*
 * Fills the homogenized grid over a pixel radius, masked by the lidar elevation grid, and stores
 * the result in the RemoveHomogenizeFill entry. In low-memory mode it then drops the homogenized
 * grid.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue22 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            StatusUpdater.UpdateStatusMessage("Fill on radius of " + LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenizeFill.EntryValue.ToString() + " pixels.");
            LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Fill on radius of " + LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenizeFill.EntryValue.ToString() + " pixels.");
            // The same EntryValue is passed for both distance arguments with the unit "pixels".
            // The lidar grid is passed last, as in StepContinue13, where it is named the fill
            // mask.
            LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenizeFill.Grid = GridFiller.CloneAndFill(LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenize.Grid, LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenizeFill.IsChecked, Convert.ToDouble(LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenizeFill.EntryValue), Convert.ToDouble(LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenizeFill.EntryValue), "pixels", LayerPrepDto.LidarGridFileGrid.Grid);
            // The homogenized grid is cleared only after the fill has produced its own result
            // grid.
            if (LayerPrepDto.LowMemoryMode)
            {
                LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenize.Grid = null;
            }
            StatusUpdater.UpdateProgress(1);
            return true;
        }
    }
}
