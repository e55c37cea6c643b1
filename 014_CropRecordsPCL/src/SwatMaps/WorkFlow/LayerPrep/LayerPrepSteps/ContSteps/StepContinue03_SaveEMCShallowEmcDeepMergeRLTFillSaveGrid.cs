/*
 * Saves the merged EMC grid produced by the remove-less-than step through SaveGrid2, with the
 * fill-save entry as the save target. It must run after that step.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue03_SaveEMCShallowEmcDeepMergeRLTFillSaveGrid : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            LayerPrepEngine.SaveGrid2(LayerPrepDto, LayerPrepDto.EMCShallowEmcDeepMergeRLTFillSaveGrid, LayerPrepDto.EMCShallowEmcDeepMergeRLTGrid.Grid);
            return true;
        }
    }
}
