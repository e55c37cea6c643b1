/*
 * Passes the raw shallow grid and its Add options to LayerPrepEngine.AddEntryValueAndSaveGrid2,
 * then stores a clone of EMCShallowGrid, taken after that call, as EMCShallowAddGrid.Grid for
 * StepRun06 to average.
 */
using CropRecordsPCL.GIS.SurferGrid;
namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.RunCommandSteps;
public class StepRun05_AddOffsetToEMCShallowGrid : LayerPrepStep
{
    public override async Task<bool> RunCommand()
    {
        StatusUpdater.UpdateStatusMessage($"Average Grid to {LayerPrepDto.EMCShallowAddGrid.EntryValue}");
        LayerPrepEngine.AddEntryValueAndSaveGrid2(LayerPrepDto,
            LayerPrepDto.EMCShallowAddGrid, 
            LayerPrepDto.EMCShallowGrid);
        LayerPrepDto.EMCShallowAddGrid.Grid = GridCloner.Clone(LayerPrepDto.EMCShallowGrid);
        await Task.CompletedTask;
        return true;
    }
}
