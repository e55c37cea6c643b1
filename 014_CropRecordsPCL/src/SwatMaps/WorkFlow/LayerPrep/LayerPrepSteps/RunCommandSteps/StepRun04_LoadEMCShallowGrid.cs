/*
 * Loads the shallow EMC grid from EMCShallowGridPath into LayerPrepDto.EMCShallowGrid, where the
 * offset, resolution-check and chosen-grid steps read it.
 */
using CropRecordsPCL.GIS.SurferGrid;
namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.RunCommandSteps;
public class StepRun04_LoadEMCShallowGrid : LayerPrepStep
{
    public override async Task<bool> RunCommand()
    {
        StatusUpdater.UpdateStatusMessage(
            "Loading EMC Shallow Grid");
        LayerPrepDto.EMCShallowGrid =
            GridLoader.LoadGridFromFile(LayerPrepDto
                .EMCShallowGridPath);
        await Task.CompletedTask;
        return true;
    }
}
