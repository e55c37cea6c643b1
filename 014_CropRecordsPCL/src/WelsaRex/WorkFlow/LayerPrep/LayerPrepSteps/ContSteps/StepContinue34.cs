/*
 * Homogenizes the FAM grid left by StepContinue31To33 to the configured value and stores it on
 * RemoveHomogenize.Grid for the first fill.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue34 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            StatusUpdater.UpdateStatusMessage("Homogenizing to " + LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenize.EntryValue.ToString());
            LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Homogenizing to " + LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenize.EntryValue.ToString());
            LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenize.Grid = GridHomogenizer.homogenize(LayerPrepDto.FamSparseRLT_RHFS.Remove.Grid, LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenize.IsChecked, Convert.ToDouble(LayerPrepDto.FamSparseRLT_RHFS.RemoveHomogenize.EntryValue));
            // Low-memory mode drops the removed grid once it has been homogenized, so rerunning
            // this step alone would pass null and StepContinue31To33 has to run again first.
            if (LayerPrepDto.LowMemoryMode == true)
            {
                LayerPrepDto.FamSparseRLT_RHFS.Remove.Grid = null;
            }
            StatusUpdater.UpdateProgress(1);

            return true;
        }
    }
}
