/*
 * Passes GKFieldFolderPath to
 * GKFieldTopicOperations.MoveElevationGridToMobileAppsFolderAndOverwrite and reports success; it
 * uses no grid from the DTO.
 */
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.RunCommandSteps;

public class StepRun10_MoveElevationGridToMobileAppsFolder : LayerPrepStep
{
    public override async Task<bool> RunCommand()
    {
        StatusUpdater.UpdateStatusMessage("Move Elevation Grid to Mobile Apps folder");
        GKFieldTopicOperations.MoveElevationGridToMobileAppsFolderAndOverwrite(LayerPrepDto.GKFieldFolderPath);
        await Task.CompletedTask;
        return true;
    }
}
