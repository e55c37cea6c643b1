/*
 * Deep counterpart of StepRun06: it builds EMCDeepAverageGrid.Grid from the deep Add grid using
 * the average DTO's IsChecked and EntryValue, and low-memory mode then drops the raw and Add deep
 * grids.
 */
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.RunCommandSteps;

public class StepRun09_MakeEMCDeepAverageGrid : LayerPrepStep
{
    public override async Task<bool> RunCommand()
    {
        var addGrid = LayerPrepDto.EMCDeepAddGrid;
        var averageGrid = LayerPrepDto.EMCDeepAverageGrid;
        StatusUpdater.UpdateStatusMessage(
            $"Average Grid to {averageGrid.EntryValue}");
        averageGrid.Grid =
            GridAverageValueShifter.CloneAndMakeAverageValueOfGrid(addGrid.Grid,
                averageGrid.IsChecked, Convert.ToDouble(averageGrid.EntryValue));
        // addGrid refers to the DTO's own EMCDeepAddGrid object, so nulling addGrid.Grid clears
        // the shared property.
        if (LayerPrepDto.LowMemoryMode)
        {
            LayerPrepDto.EMCDeepGrid = null;
            addGrid.Grid = null;
        }

        await Task.CompletedTask;
        return true;
    }
}
