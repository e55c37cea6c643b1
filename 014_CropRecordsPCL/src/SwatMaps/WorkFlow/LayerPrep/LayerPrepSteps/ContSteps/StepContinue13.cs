/*
 * Runs the remove, homogenize and fill sequence on the smoothed alternative landform grid in a
 * single call. The settings come from the DTO's RHFS group and are packaged into a request.
 * Intermediate grids from the result are written back into the group's Remove, RemoveHomogenize
 * and RemoveHomogenizeFill entries. The lidar elevation grid serves as the fill mask, just as it
 * is passed to the separate fill step for the main landform grid.
 */
using System.Threading.Tasks;
using static CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps.RemoveHomogenizeFillAndSave.RHFS_Result;
using static CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps.RemoveHomogenizeFillAndSave.RHFS_Request;
using CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps.RemoveHomogenizeFillAndSave;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue13 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            // Each setting comes from one RHFS entry: Remove gives the greater-than threshold,
            // RemoveHomogenize the homogenize value, RemoveHomogenizeFill the fill diameter, and
            // HomogenizeFillSave the save flag and path. The int cast truncates the diameter, so
            // 4.9 becomes 4.
            RHFS_Request RHFSR = new RHFS_Request
            {
                SourceGrid = LayerPrepDto.LidarLMRExportLandformAlternativeRepeatGrid.Grid,
                RemovePixelsGreaterThan = LayerPrepDto.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.Remove.IsChecked,
                RemovePixelsGreaterThanValue = LayerPrepDto.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.Remove.EntryValue,
                Homogenize = LayerPrepDto.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.RemoveHomogenize.IsChecked,
                HomogenizeValue = LayerPrepDto.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.RemoveHomogenize.EntryValue,
                FirstFill = LayerPrepDto.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.RemoveHomogenizeFill.IsChecked,
                FirstFillDiameter = (int)LayerPrepDto.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.RemoveHomogenizeFill.EntryValue,
                FirstFillMaskGrid = LayerPrepDto.LidarGridFileGrid.Grid,
                Save = LayerPrepDto.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.HomogenizeFillSave.IsChecked,
                FilePath = LayerPrepDto.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.HomogenizeFillSave.FilePath
            };

            Grid_RemoveHomogenizeFillAndSaver gridRemoveHomogenizeFillAndSaver = new Grid_RemoveHomogenizeFillAndSaver();
            // StatusUpdater is passed along so the helper can report its own status.
            RHFS_Result RHFSResult = gridRemoveHomogenizeFillAndSaver.RemoveHomogenizeFillAndSave(RHFSR, StatusUpdater);

            // Only the three intermediate grids are copied back. This step makes no SaveGrid2 call
            // itself; saving is requested only through the Save flag and FilePath in the request.
            LayerPrepDto.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.Remove.Grid = RHFSResult.GridAfterRemovingPixelsGreaterThan;
            LayerPrepDto.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.RemoveHomogenize.Grid = RHFSResult.GridAfterHomogenizing;
            LayerPrepDto.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.RemoveHomogenizeFill.Grid = RHFSResult.GridAfterFirstFill;
            return true;
        }
    }
}
