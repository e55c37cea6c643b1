/*
 * Loads the lidar elevation grid from its configured path into the shared DTO. The lidar mask is
 * loaded as a GrdFile only when its file exists on disk.
 */
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.GIS.SurferGrid;
using System.IO;
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue04_LoadLidarGrid : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            StatusUpdater.UpdateStatusMessage("Loading Lidar Grid " + LayerPrepDto.LidarGridPath);
            LayerPrepDto.LidarGridFileGrid.Grid = GridLoader.LoadGridFromFile(LayerPrepDto.LidarGridPath);
            // A missing mask file is not an error. LidarMaskGrdFile keeps whatever value it
            // already had, and the watershed step passes that value on as it is.
            if (File.Exists(LayerPrepDto.LidarMaskGridPath))
            {
                LayerPrepDto.LidarMaskGrdFile = new GrdFile(LayerPrepDto.LidarMaskGridPath, true, "COL_TAB");
            }
            return true;
        }
    }
}
