/*
 * Writes the salinity-on-BRANELOR overlay built by StepContinue39To40 and advances progress by
 * one.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System.Threading.Tasks;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue41 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            // Saves the salinity-on-BRANELOR overlay to its own save target.
            LayerPrepEngine.SaveGrid2(LayerPrepDto, LayerPrepDto.OverlayEMCLMFSalinitySave, LayerPrepDto.OverlayEMCLMFSalinity.Grid);
            StatusUpdater.UpdateProgress(1);

            return true;
        }
    }
}
