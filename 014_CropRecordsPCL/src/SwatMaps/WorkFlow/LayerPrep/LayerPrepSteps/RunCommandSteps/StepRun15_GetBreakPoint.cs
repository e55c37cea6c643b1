/*
 * Stores in BreakPoint the value GridRainbow.GetLimeGreenValue returns for the chosen grid set by
 * StepRun13.
 */
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.RunCommandSteps;

public class StepRun15_GetBreakPoint : LayerPrepStep
{
    public override async Task<bool> RunCommand()
    {
        LayerPrepDto.BreakPoint =
            GridRainbow.GetLimeGreenValue(LayerPrepDto.EMCShallowEmcDeepMergeChosenGrid.Grid);
        await Task.CompletedTask;
        return true;
    }
}
