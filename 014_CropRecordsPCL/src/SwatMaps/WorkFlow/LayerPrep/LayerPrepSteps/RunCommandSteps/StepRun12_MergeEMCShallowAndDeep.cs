/*
 * Produces EMCShallowEmcDeepMergeGrid.Grid. It is either a clone of the shallow average or, when
 * the merge grid is checked, a merge of the shallow and deep averages made by the injected
 * GridOverlayer.
 */
using CropRecordsPCL.GIS.SurferGrid;
using RenraTec.GIS.SurferGrid;
namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.RunCommandSteps;

[SRDITransient]
public class StepRun12_MergeEMCShallowAndDeep(GridOverlayer gridOverlayer) : LayerPrepStep
{
    public override async Task<bool> RunCommand()
    {
        StatusUpdater.UpdateStatusMessage(
            $"Merge EMC Shallow And Deep");
        // If there is only one grid to show, just set the emcShallowEmcDeepMergeGrid to the same values
        // as the averageEMCShallow grid rather than launching into GridOverlayer
        if (!LayerPrepDto.EMCShallowEmcDeepMergeGrid.IsChecked)
        {
            LayerPrepDto.EMCShallowEmcDeepMergeGrid.Grid =
                GridCloner.Clone(LayerPrepDto.EMCShallowAverageGrid.Grid);
            await Task.CompletedTask;
            return true;
        }
        
        // Doing "both" grids
        var (emcShallowEmcDeepMergeGrid, warningString) = gridOverlayer
            .OverlayOrMerge(LayerPrepDto.EMCShallowAverageGrid.Grid,
                LayerPrepDto.EMCDeepAverageGrid.Grid,
                false,
                "merge",
                Convert.ToDouble(LayerPrepDto.EMCShallowEmcDeepMergeGridBasePercentage),
                Convert.ToDouble(LayerPrepDto.EMCShallowEmcDeepMergeGridOverlayPercentage),
                false,
                LayerPrepDto.ProcessorInformation);
        LayerPrepDto.EMCShallowEmcDeepMergeGrid.Grid = emcShallowEmcDeepMergeGrid;
        // A non-empty warning from the overlayer is recorded, but the merged grid is kept and the
        // step still returns true.
        if (warningString != "")
        {
            LayerPrepErrorController.AddLayerPrepError(
                "Warning", warningString);
        }

        await Task.CompletedTask;
        return true;
    }
}
