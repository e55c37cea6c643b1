/*
 * Saves the filled landform grid through SaveGrid2 with the HomogenizeFillSave entry as target,
 * then advances progress. It needs the grid from the fill step.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue23 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {

            LayerPrepEngine.SaveGrid2(LayerPrepDto, LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.HomogenizeFillSave, LayerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenizeFill.Grid);
            StatusUpdater.UpdateProgress(1);

            return true;
        }
    }
}
