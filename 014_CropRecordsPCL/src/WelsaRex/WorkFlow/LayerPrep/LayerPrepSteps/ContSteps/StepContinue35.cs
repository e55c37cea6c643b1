/*
 * Applies the first fill to the homogenized FAM grid, masked by the LiDAR grid, and stores it on
 * RemoveHomogenizeFill.Grid for StepContinue36.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue35 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            StatusUpdater.UpdateStatusMessage("Fill(1) to " + LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenizeFill.EntryValue.ToString());
            LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Fill(1) to " + LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenizeFill.EntryValue.ToString());
            // The same entry value is converted twice, once for the X extent and once for the Y
            // extent in pixels; an entry of 3 gives 3.0 for both.
            LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenizeFill.Grid = GridFiller.CloneAndFill(LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenize.Grid, LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenizeFill.IsChecked, Convert.ToDouble(LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenizeFill.EntryValue), Convert.ToDouble(LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenizeFill.EntryValue), "pixels", LayerPrepDto.LidarGridFileGrid.Grid);
            // Only the grid is dropped; RemoveHomogenize.EntryValue stays, and later overlay steps
            // still read it as the padding value.
            if (LayerPrepDto.LowMemoryMode == true)
            {
                LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenize.Grid = null;
            }
            StatusUpdater.UpdateProgress(1);

            return true;
        }
    }
}
