/*
 * Saves the final filled FAM grid to its HomogenizeFillSave target. It must run before
 * StepContinue42, which drops that grid in low-memory mode.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System.Threading.Tasks;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue37 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            LayerPrepEngine.SaveGrid2(LayerPrepDto, LayerPrepDto.FamSparseRLT_RHFS.HomogenizeFillSave, LayerPrepDto.FamSparseRLT_RHFS.HomogenizeFillFill.Grid);
            StatusUpdater.UpdateProgress(1);

            return true;
        }
    }
}
