/*
 * Saves the final salinity overlay from StepContinue43, passing the same
 * OverlayEMCFAMDepressionsSalinity object as both the save target and the grid holder, and reports
 * no progress.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System.Threading.Tasks;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue44To50 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            LayerPrepEngine.SaveGrid2(LayerPrepDto, LayerPrepDto.OverlayEMCFAMDepressionsSalinity, LayerPrepDto.OverlayEMCFAMDepressionsSalinity.Grid);
            return true;
        }
    }
}
