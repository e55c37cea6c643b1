/*
 * Gives each grid step in a layer-prep DTO a Description equal to its own property name. The save
 * methods in LayerPrepEngine write that Description to the log, so each save entry names the grid
 * it belongs to. It is an extension method that changes the DTO in place.
 */
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.Dtos;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep
{
    public static class LayerPrepDescriptionSetter
    {
        /// <summary>
        /// Every member it touches must already be non-null, or a NullReferenceException is thrown.
        /// ProcessLayerPrepSteps calls it before the run steps start, so the descriptions are in
        /// place before any step saves a grid.
        /// </summary>
        public static void SetDescriptions(this LayerPrepDto layerPrepDto)
        {
            layerPrepDto.EMCShallowAddGrid.Description = "EMCShallowAddGrid";
            layerPrepDto.EMCShallowAverageGrid.Description = "EMCShallowAverageGrid";
            layerPrepDto.EMCShallowEmcDeepMergeRLTFillSaveGrid.Description = "EMCShallowEmcDeepMergeRLTFillSaveGrid";
            layerPrepDto.EMCDeepAddGrid.Description = "EMCDeepAddGrid";
            layerPrepDto.EMCDeepAverageGrid.Description = "EMCDeepAverageGrid";
            layerPrepDto.EMCShallowEmcDeepMergeGrid.Description = "EMCShallowEmcDeepMergeGrid";
            layerPrepDto.EMCShallowEmcDeepMergeChosenGrid.Description = "EMCShallowEmcDeepMergeChosenGrid";
            layerPrepDto.EMCShallowEmcDeepMergeSaveGrid.Description = "EMCShallowEmcDeepMergeSaveGrid";
            layerPrepDto.LidarLMRExportLandformGridSaveGrid.Description = "LidarLMRExportLandformGridSaveGrid";
            layerPrepDto.LidarLMRExportLandformAlternativeGrid.Description = "LidarLMRExportLandformAlternativeGrid";
            layerPrepDto.LidarLMRExportLandformAlternativeRepeatSaveGrid.Description = "LidarLMRExportLandformAlternativeRepeatSaveGrid";
            // The _RHFS entries are composite steps, and only their HomogenizeFillSave part is
            // labelled here. Their RemoveHomogenize parts keep whatever description they already
            // had.
            layerPrepDto.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.HomogenizeFillSave.Description = "LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS";
            layerPrepDto.LidarGridLMRExportLandformRepeatSaveGrid.Description = "LidarGridLMRExportLandformRepeatSaveGrid";
            layerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.HomogenizeFillSave.Description = "LidarLMRExportLandformRepeatRGTGrid_RHFS";
            layerPrepDto.DepressionsSparseRLTGrid_RHFS.HomogenizeFillSave.Description = "DepressionsSparseRLTGrid_RHFS";
            layerPrepDto.FamSparseRLT_RHFS.HomogenizeFillSave.Description = "FamSparseRLT_RHFS";
            layerPrepDto.OverlayEMCLMFSalinitySave.Description = "OverlayEMCLMFSalinitySave";
            layerPrepDto.OverlayEMCFAMDepressionsSalinity.Description = "OverlayEMCFAMDepressionsSalinity";
            layerPrepDto.EMCShallowEmcDeepMergeRLTGrid.Description = "EMCShallowEmcDeepMergeRLTGrid";
        }
    }
}
