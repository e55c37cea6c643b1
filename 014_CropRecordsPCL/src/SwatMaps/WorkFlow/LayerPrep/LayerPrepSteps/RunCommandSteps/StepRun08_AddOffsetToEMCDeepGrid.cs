/*
 * Deep counterpart of StepRun05: it hands the raw deep grid and its Add options to
 * LayerPrepEngine, then clones EMCDeepGrid, taken after that call, into EMCDeepAddGrid.Grid for
 * StepRun09.
 */
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.RunCommandSteps;

public class StepRun08_AddOffsetToEMCDeepGrid : LayerPrepStep
{
    public override async Task<bool> RunCommand()
    {
        StatusUpdater.UpdateStatusMessage(
            "Add Offset to EMC Deep Grid");
        LayerPrepEngine.AddEntryValueAndSaveGrid2(LayerPrepDto,
            LayerPrepDto.EMCDeepAddGrid, LayerPrepDto.EMCDeepGrid);
        LayerPrepDto.EMCDeepAddGrid.Grid = GridCloner.Clone(LayerPrepDto.EMCDeepGrid);
        await Task.CompletedTask;
        return true;
    }
}
