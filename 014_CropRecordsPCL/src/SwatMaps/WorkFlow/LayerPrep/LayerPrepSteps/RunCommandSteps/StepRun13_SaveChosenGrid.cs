/*
 * Picks the grid named by ShallowAndDeepGridBlendChosen, records it as the chosen grid and saves
 * it through LayerPrepEngine.SaveGrid2 with the merge save options.
 */
using CropRecordsPCL.GIS.SurferGrid;
namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.RunCommandSteps;

public class StepRun13_SaveChosenGrid : LayerPrepStep
{
    public override async Task<bool> RunCommand()
    {
        StatusUpdater.UpdateStatusMessage(
            $"Save Chosen Grid");
        Grid? grid = null;
        switch (LayerPrepDto.ShallowAndDeepGridBlendChosen)
        {
            case "Both Grids":
                grid = LayerPrepDto.EMCShallowEmcDeepMergeGrid.Grid;
                break;
            case "Deep Only":
                grid = LayerPrepDto.EMCDeepAverageGrid.Grid;
                break;
            case "Shallow Only":
                grid = LayerPrepDto.EMCShallowAverageGrid.Grid;
                break;
            case "EMC in Shallow's spot":
                // This case takes the raw shallow grid, not its average.
                grid = LayerPrepDto.EMCShallowGrid;
                break;
            default:
                LayerPrepErrorController.AddLayerPrepError(
                    "Error",
                    "I don't know what type of grid to choose.");
                break;
        }

        // Reached for an unknown choice, after the error above, and also for a known choice whose
        // grid is null, which logs nothing. In both cases the step returns false without setting
        // or saving the chosen grid.
        if(grid == null)
        {
            return false;
        }

        LayerPrepDto.EMCShallowEmcDeepMergeChosenGrid.Grid = grid;
        LayerPrepEngine.SaveGrid2(LayerPrepDto,
            LayerPrepDto.EMCShallowEmcDeepMergeSaveGrid,
            LayerPrepDto.EMCShallowEmcDeepMergeChosenGrid.Grid);
        await Task.CompletedTask;
        return true;
    }
}
