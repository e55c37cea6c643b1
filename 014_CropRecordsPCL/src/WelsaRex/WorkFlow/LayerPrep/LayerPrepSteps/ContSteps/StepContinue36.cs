/*
 * Applies the second fill to the output of StepContinue35, again masked by the LiDAR grid, which
 * gives the final FAM grid on HomogenizeFillFill.Grid.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue36 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            StatusUpdater.UpdateStatusMessage("Fill(2) to " + LayerPrepDto.FamSparseRLT_RHFS.HomogenizeFillFill.EntryValue.ToString());
            LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Fill(2) to " + LayerPrepDto.FamSparseRLT_RHFS.HomogenizeFillFill.EntryValue.ToString());
            // Uses its own HomogenizeFillFill entry value for both extents, independent of the
            // first fill's value.
            LayerPrepDto.FamSparseRLT_RHFS.HomogenizeFillFill.Grid = GridFiller.CloneAndFill(LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenizeFill.Grid, LayerPrepDto.FamSparseRLT_RHFS.HomogenizeFillFill.IsChecked, Convert.ToDouble(LayerPrepDto.FamSparseRLT_RHFS.HomogenizeFillFill.EntryValue), Convert.ToDouble(LayerPrepDto.FamSparseRLT_RHFS.HomogenizeFillFill.EntryValue), "pixels", LayerPrepDto.LidarGridFileGrid.Grid);
            // In low-memory mode the first-fill grid is dropped, while HomogenizeFillFill.Grid is
            // kept for saving in StepContinue37 and for overlaying in StepContinue42.
            if (LayerPrepDto.LowMemoryMode == true)
            {
                LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenizeFill.Grid = null;
            }
            StatusUpdater.UpdateProgress(1);

            return true;
        }
    }
}
