/*
 * Optionally produces watershed grids from the lidar elevation grid and writes each one into a
 * watershed folder under the field folder. Two gates apply: nothing happens unless topography
 * generation is on, and grids are made only when LMRGenerateWatersheds is exactly "YES". Each
 * generated grid is given the lidar grid's bounds before it is saved under its own file name.
 * StepContinue24 relies on that name when it looks for a depressions file in this folder.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper.MessageBox;
using CropRecordsPCL.LandMapRLibrary;
using CropRecordsSwatMapsVectorized;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue08_GenerateWaterSheds : LayerPrepStep
    {
        private readonly IMessageBoxWrapper _messageBoxWrapper;
        private readonly TopographyModeller_Wrapper_Factory _topographyModeller_Wrapper_Factory;

        public StepContinue08_GenerateWaterSheds(
            IMessageBoxWrapper messageBoxWrapper,
            TopographyModeller_Wrapper_Factory topographyModeller_Wrapper_Factory
            )
        {
            _messageBoxWrapper = messageBoxWrapper;
            _topographyModeller_Wrapper_Factory = topographyModeller_Wrapper_Factory;
        }

        public override async Task<bool> RunCommand()
        {
            bool generatingTopography = LayerPrepDto.GenerateTopography;
            Grid lidarGridFileGridGrid = LayerPrepDto.LidarGridFileGrid.Grid;
            var lidarMaskGrdFile = LayerPrepDto.LidarMaskGrdFile;
            // When topography generation is off, the step still returns true so the workflow
            // continues.
            if (generatingTopography == false)
            {
                StatusUpdater.UpdateStatusMessage("Skipping making Topographical watershed grids.");
                return true;
            }
            // This is an exact, case-sensitive match. Any other value, such as "Yes", skips
            // generation with no status message and returns true.
            if (LayerPrepDto.LMRGenerateWatersheds == "YES")
            {
                StatusUpdater.UpdateStatusMessage("Generating Topographical watershed grids...");

                TopographyWaterShedGridsGenerator wg = new TopographyWaterShedGridsGenerator(_topographyModeller_Wrapper_Factory, _messageBoxWrapper);
                // The mask passed here is whatever the load step left in LidarMaskGrdFile. It is
                // not replaced when no mask file existed.
                List<Grid> g = wg.GenerateTopographyWatershedGrids(lidarGridFileGridGrid, lidarMaskGrdFile,300);

                StatusUpdater.UpdateStatusMessage("Saving watershed grids...");
                foreach (Grid gridToSave_ in g)
                {
                    StatusUpdater.UpdateStatusMessage("Saving " + gridToSave_.FileName);
                    // Each output grid's bounds are aligned to the lidar grid before it is
                    // written, so the saved file carries those bounds.
                    GridBoundsSetter.SetGridBounds(gridToSave_, lidarGridFileGridGrid);
                    // Files go under MapsData/BRANELORWatershed in the field folder, named after each
                    // grid. Step 24 later looks for one of these files by name.
                    string branelorWaterShedPath = Path.Combine(LayerPrepDto.GKFieldFolderPath, "MapsData", "BRANELORWatershed", gridToSave_.FileName);
                    // Uses the no-warnings save with the full path built above, rather than
                    // SaveGrid2. Two grids with the same FileName would resolve to the same path.
                    LayerPrepEngine.SaveGridWithNoWarnings(gridToSave_, branelorWaterShedPath);
                    LayerPrepDto.LayerPrepLogger.Log("Saving branelorWaterShedPath" + gridToSave_.FileName + " " + branelorWaterShedPath);
                }
                StatusUpdater.UpdateStatusMessage("All done making Topographical watershed grids.");
            }
            return true;
        }
    }
}
