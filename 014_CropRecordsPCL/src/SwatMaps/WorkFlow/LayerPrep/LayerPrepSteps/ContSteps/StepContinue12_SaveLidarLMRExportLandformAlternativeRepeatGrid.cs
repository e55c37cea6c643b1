/*
 * Saves the smoothed alternative landform grid through SaveGrid2, with the alternative repeat save
 * entry as target. It must follow the alternative repeat-smoothing step.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue12_SaveLidarLMRExportLandformAlternativeRepeatGrid : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            LayerPrepEngine.SaveGrid2(LayerPrepDto, LayerPrepDto.LidarLMRExportLandformAlternativeRepeatSaveGrid, LayerPrepDto.LidarLMRExportLandformAlternativeRepeatGrid.Grid);
            return true;
        }
    }
}
