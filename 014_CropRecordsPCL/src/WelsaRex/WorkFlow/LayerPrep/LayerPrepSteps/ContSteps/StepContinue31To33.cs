/*
 * Converts the loaded flow accumulation grid to a sparse copy and removes values below the
 * configured entry, storing the result on FamSparseRLT_RHFS.Remove.Grid for StepContinue34.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue31To33 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            StatusUpdater.UpdateStatusMessage("Converting FAM Grid to sparse grid...");
            LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Converting FAM Grid to sparse grid...");
            var gridSparse = GridFullToSparseConverter.CloneAndConvertFullGridToSparse(LayerPrepDto.FlowAccumulationGridFile.Grid);
            // In low-memory mode the full grid is dropped right after conversion, so this step
            // cannot be rerun without reloading the grid through StepContinue26To30.
            if (LayerPrepDto.LowMemoryMode == true)
            {
                LayerPrepDto.FlowAccumulationGridFile.Grid = null;
            }
            StatusUpdater.UpdateProgress(1);

            StatusUpdater.UpdateStatusMessage("Removing less than " + LayerPrepDto.FamSparseRLT_RHFS.Remove.EntryValue.ToString());
            LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Removing less than " + LayerPrepDto.FamSparseRLT_RHFS.Remove.EntryValue.ToString());
            // Works on the local sparse copy; IsChecked is forwarded, so the call runs even when
            // removal is switched off.
            LayerPrepDto.FamSparseRLT_RHFS.Remove.Grid = GridRemoveLessThan.RemoveLessThan(gridSparse, LayerPrepDto.FamSparseRLT_RHFS.Remove.IsChecked, Convert.ToDouble(LayerPrepDto.FamSparseRLT_RHFS.Remove.EntryValue));
            if (LayerPrepDto.LowMemoryMode == true)
            {
                gridSparse = null;
            }
            StatusUpdater.UpdateProgress(1);

            return true;
        }
    }
}
