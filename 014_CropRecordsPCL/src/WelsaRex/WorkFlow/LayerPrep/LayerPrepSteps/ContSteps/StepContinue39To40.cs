using CropRecordsPCL.GIS.SurferGrid;
using System.Threading.Tasks;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;
using CropRecordsPCL.SwatMaps.WorkFlow;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue39To40 : LayerPrepStep
    {
        SwatMapsGenerator _welsaRexGenerator;

        public StepContinue39To40(SwatMapsGenerator welsaRexGenerator)
        {
            _welsaRexGenerator = welsaRexGenerator;
        }

        public override async Task<bool> RunCommand()
        {
            StatusUpdater.UpdateStatusMessage("Overlaying Salinity on (BRANELOR on EMC)...");
            LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Overlaying Salinity on (BRANELOR on EMC)...");

            // Salinity comes from the RLT merge grid and is layered on the BRANELOR overlay built by
            // StepContinue38, so that step must run first.
            LayerPrepDto.OverlayEMCLMFSalinity.Grid = _welsaRexGenerator.OverlayOrMerge(LayerPrepDto.OverlayEMCLMF.Grid, LayerPrepDto.EMCShallowEmcDeepMergeRLTGrid.Grid, LayerPrepDto.OverlayEMCLMFSalinity.IsChecked);
            StatusUpdater.UpdateProgress(1);

            return true;
        }
    }
}
