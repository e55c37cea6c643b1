/*
 * Loads the deep EMC grid from EMCDeepGridPath into LayerPrepDto.EMCDeepGrid for the deep offset
 * step and the resolution check.
 */
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.RunCommandSteps;

public class StepRun07_LoadEMCDeepGrid : LayerPrepStep
{
    public override async Task<bool> RunCommand()
    {
        StatusUpdater.UpdateStatusMessage(
            "Load EMC Deep Grid");
        LayerPrepDto.EMCDeepGrid =
            GridLoader.LoadGridFromFile(LayerPrepDto.EMCDeepGridPath);
        await Task.CompletedTask;
        return true;
    }
}
