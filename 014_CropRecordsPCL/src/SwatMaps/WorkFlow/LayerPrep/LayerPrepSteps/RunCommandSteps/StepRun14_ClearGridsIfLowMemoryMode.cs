/*
 * In low-memory mode, drops the Add and average grids, the merge grid and the raw shallow grid
 * once StepRun13 has saved the choice. EMCShallowEmcDeepMergeChosenGrid stays set, so StepRun15
 * keeps its input.
 */
namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.RunCommandSteps;

public class StepRun14_ClearGridsIfLowMemoryMode : LayerPrepStep
{
    public override async Task<bool> RunCommand()
    {
        if (LayerPrepDto.LowMemoryMode)
        {
            LayerPrepDto.EMCShallowAddGrid.Grid = null;
            LayerPrepDto.EMCDeepAddGrid.Grid = null;
            LayerPrepDto.EMCShallowEmcDeepMergeGrid.Grid = null;
            LayerPrepDto.EMCShallowAverageGrid.Grid = null;
            LayerPrepDto.EMCDeepAverageGrid.Grid = null;
            LayerPrepDto.EMCShallowGrid = null;
        }

        await Task.CompletedTask;
        return true;
    }
}
