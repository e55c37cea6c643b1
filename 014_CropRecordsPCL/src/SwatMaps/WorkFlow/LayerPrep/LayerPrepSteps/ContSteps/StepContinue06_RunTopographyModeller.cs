/*
 * Runs the topography model over the loaded lidar grid through the injected SwatMapsGenerator. The
 * resulting model data is stored on the shared DTO for the landform export steps.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue06_RunTopographyModeller : LayerPrepStep
    {
        private readonly SwatMapsGenerator _swatMapsGenerator;

        public StepContinue06_RunTopographyModeller(SwatMapsGenerator swatMapsGenerator)
        {
            _swatMapsGenerator = swatMapsGenerator;
        }

        public override async Task<bool> RunCommand()
        {
            // Needs LidarGridFileGrid.Grid from the load step. The same 300 is also passed to the
            // watershed grid generator.
            LayerPrepDto.TopographyModellerData = _swatMapsGenerator.TopographyModelRunner.RunTopographyProcess(LayerPrepDto.LidarGridFileGrid.Grid, 300);
            return true;
        }
    }
}
