/*
 * Converts the topography model data into a landform grid using the classification the user
 * selected. The result is stored as the lidar topography export landform grid, which the
 * bounds-matching and repeat-smoothing steps read later.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper.MessageBox;
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    [SRDITransient]
    public class StepContinue07_ExportTopographyData : LayerPrepStep
    {
        public StepContinue07_ExportTopographyData(IMessageBoxWrapper messageBoxWrapper, CropRecordsSwatMapsVectorized.TopographyModellerDataLandFormExport topographyModellerDataLandFormExport)
        {
            this._topographyModellerDataLandFormExport = topographyModellerDataLandFormExport;
        }

        CropRecordsSwatMapsVectorized.TopographyModellerDataLandFormExport _topographyModellerDataLandFormExport;

        public override async Task<bool> RunCommand()
        {
            // Reads TopographyModellerData, so this step must run after the topography modeller
            // step. The third argument is 0, the same value the alternative-form export passes.
            LayerPrepDto.LidarTopographyExportLandformGrid.Grid = _topographyModellerDataLandFormExport.ExportLandForm(LayerPrepDto.TopographyModellerData, LayerPrepDto.SelectedLidarTopographyExportLandformGridClassification, 0);
            return true;
        }
    }
}
