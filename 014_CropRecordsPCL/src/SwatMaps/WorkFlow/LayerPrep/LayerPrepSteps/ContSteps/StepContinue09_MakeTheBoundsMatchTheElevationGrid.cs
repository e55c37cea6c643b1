/*
 * Aligns the landform export grid's bounds to the lidar elevation grid, then saves it through
 * SaveGrid2 with the landform save entry as target. The bounds are set first so the saved grid
 * carries the aligned bounds.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue09_MakeTheBoundsMatchTheElevationGrid : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            GridBoundsSetter.SetGridBounds(LayerPrepDto.LidarTopographyExportLandformGrid.Grid, LayerPrepDto.LidarGridFileGrid.Grid);
            LayerPrepEngine.SaveGrid2(LayerPrepDto, LayerPrepDto.LidarLMRExportLandformGridSaveGrid, LayerPrepDto.LidarTopographyExportLandformGrid.Grid);
            return true;
        }
    }
}
