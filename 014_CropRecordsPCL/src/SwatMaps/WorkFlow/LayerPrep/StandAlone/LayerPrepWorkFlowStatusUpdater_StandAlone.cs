/*
 * Status updater whose methods all do nothing. Progress and messages from the engine and the
 * processor are dropped, so a standalone run shows no status output.
 */
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.Dtos;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.StandAlone
{
    public class LayerPrepWorkFlowStatusUpdater_StandAlone : IWorkFlowStatusUpdater
    {
        public void ResetProgress()
        {
        }
        public void SetMaxProgress()
        {
        }
        public void UpdateProgress(int numSteps)
        {
        }
        public void UpdateStatusMessage(string statusMessage)
        {
        }
        public void UpdateStatusMessageAndProgress(string statusMessage, int numSteps)
        {
        }
    }
}
