/*
 * Builds the merged EMC output grid from the chosen merged grid. Depending on the output entry's
 * check state, the grid is either clipped below the output's entry value or cloned unchanged. The
 * source entry's Grid reference itself is left as it was.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.Dtos;
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue02_EMCShallowEmcDeepMergeRemoveLessThanValue : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            LayerPrepGridDto outputGrid = LayerPrepDto.EMCShallowEmcDeepMergeRLTGrid;
            LayerPrepGridDto sourceGrid = LayerPrepDto.EMCShallowEmcDeepMergeChosenGrid;
            double layerPrepEMCShallowEmcDeepMergeRLTGridEntryValue = outputGrid.EntryValue;
            StatusUpdater.UpdateStatusMessage("Removing Less than " + layerPrepEMCShallowEmcDeepMergeRLTGridEntryValue);
            // Only a checked output uses EntryValue as a threshold. An unchecked output still gets
            // a grid of its own from GridCloner instead of sharing the source's reference.
            if (outputGrid.IsChecked == true)
            {
                outputGrid.Grid = GridRemoveLessThan.CloneAndRemoveLessThan(sourceGrid.Grid, layerPrepEMCShallowEmcDeepMergeRLTGridEntryValue);
            }
            else
            {
                outputGrid.Grid = GridCloner.Clone(sourceGrid.Grid);
            }
            return true;
        }
    }
}
