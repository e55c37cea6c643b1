/*
 * Builds EMCShallowAverageGrid.Grid from the Add grid with GridAverageValueShifter, passing the
 * average DTO's IsChecked flag and EntryValue as options.
 */
using CropRecordsPCL.GIS.SurferGrid;
namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.RunCommandSteps;

public class StepRun06_MakeEMCShallowAverageGrid : LayerPrepStep
{
    public override async Task<bool> RunCommand()
    {
        StatusUpdater.UpdateStatusMessage($"Make EMC Shallow Average Grid");
        LayerPrepDto.EMCShallowAverageGrid.Grid = GridAverageValueShifter.CloneAndMakeAverageValueOfGrid(
            LayerPrepDto.EMCShallowAddGrid.Grid,
            LayerPrepDto.EMCShallowAverageGrid.IsChecked,
            Convert.ToDouble(LayerPrepDto.EMCShallowAverageGrid.EntryValue));
        // The average is now held on its own, so low-memory mode drops the Add and raw shallow
        // grids; later readers of EMCShallowGrid then find null.
        if (LayerPrepDto.LowMemoryMode)
        {
            LayerPrepDto.EMCShallowAddGrid.Grid = null;
            LayerPrepDto.EMCShallowGrid = null;
        }

        await Task.CompletedTask;
        return true;
    }
}
