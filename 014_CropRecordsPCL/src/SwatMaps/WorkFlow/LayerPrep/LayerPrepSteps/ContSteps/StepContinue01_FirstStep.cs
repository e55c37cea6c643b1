/*
 * Posts a status message for the first continue step and returns true without reading or changing
 * any shared DTO data.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue01_FirstStep : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            StatusUpdater.UpdateStatusMessage("Continue Command Step 1");
            return true;
        }
    }
}
