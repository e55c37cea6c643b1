/*
 * Saves the smoothed main landform grid through SaveGrid2 to the repeat save entry and advances
 * progress by one. It must run before StepContinue20 clears that grid in low-memory mode.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue19 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            LayerPrepEngine.SaveGrid2(LayerPrepDto, LayerPrepDto.LidarGridLMRExportLandformRepeatSaveGrid, LayerPrepDto.LidarLMRExportLandformRepeatGrid.Grid);
            StatusUpdater.UpdateProgress(1);
            return true;
        }
    }
}
