/*
 * Exports a second landform grid from the topography model, using an alternative classification
 * type and file name held in the shared DTO. The grid is then aligned to the lidar grid and saved.
 * Unlike most of these steps it can fail: an empty type or file name queues an error and returns
 * false. The resulting grid is the input to the alternative repeat-smoothing step.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper.MessageBox;
using CropRecordsSwatMapsVectorized;
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    [SRDITransient]
    public class StepContinue10_SaveAlternativeFormOfLidarGridIfRequired : LayerPrepStep
    {
        public StepContinue10_SaveAlternativeFormOfLidarGridIfRequired(IMessageBoxWrapper messageBoxWrapper, TopographyModellerDataLandFormExport topographyModellerDataLandFormExport)
        {
            this._topographyModellerDataLandFormExport = topographyModellerDataLandFormExport;
        }

        TopographyModellerDataLandFormExport _topographyModellerDataLandFormExport;

        public override async Task<bool> RunCommand()
        {
            string lidarAlternativeGridType = LayerPrepDto.LidarAlternativeGridType;
            string lidarAlternativeGridFileName = LayerPrepDto.LidarAlternativeGridFileName;
            // Only empty strings are tested here. The error message names the selected main
            // classification rather than the empty fields.
            if (lidarAlternativeGridType == "" || lidarAlternativeGridFileName == "")
            {
                LayerPrepErrorController.AddLayerPrepError("Error", "Alternative form of classification unrecognized " + LayerPrepDto.SelectedLidarTopographyExportLandformGridClassification + ".");
                return false;
            }
            LayerPrepDto.LidarLMRExportLandformAlternativeGrid.Grid = _topographyModellerDataLandFormExport.ExportLandForm(LayerPrepDto.TopographyModellerData, lidarAlternativeGridType, 0);
            // The sub folder and file name are set on the grid before bounds and saving, so
            // SaveGrid2 receives a grid that already carries them.
            LayerPrepDto.LidarLMRExportLandformAlternativeGrid.Grid.SubFolder = "TopographyModeller";
            LayerPrepDto.LidarLMRExportLandformAlternativeGrid.Grid.FileName = lidarAlternativeGridFileName;
            GridBoundsSetter.SetGridBounds(LayerPrepDto.LidarLMRExportLandformAlternativeGrid.Grid, LayerPrepDto.LidarGridFileGrid.Grid);
            // The same entry serves as both the save target and the holder of the grid being
            // saved.
            LayerPrepEngine.SaveGrid2(LayerPrepDto, LayerPrepDto.LidarLMRExportLandformAlternativeGrid, LayerPrepDto.LidarLMRExportLandformAlternativeGrid.Grid);
            return true;
        }
    }
}
