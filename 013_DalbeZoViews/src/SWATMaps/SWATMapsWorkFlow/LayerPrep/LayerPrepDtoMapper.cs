/*
 * Copies the layer-prep screen state between SWATMapsWorkFlowLayerPrep_ViewModel and LayerPrepDto
 * in both directions. ToDto turns each relative file path into a full path by combining it with
 * the field folder. ToViewModel turns full paths back into relative ones against removeDirectory.
 * Private helpers map each kind of control to a LayerPrepGridDto and back: checkbox, entry, path,
 * description, file selection and the five-part RHFS group. In the reverse direction the helpers
 * restore only the check state and the grid, leaving entry values and most control paths as they
 * already are in the view model.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.Dtos;
using CropRecordsPCL.SwatMaps.WorkFlow;
using System.IO;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep;

public static class LayerPrepDtoMapper
{
    /// <summary>
    /// Builds a new DTO field by field from the view model, plus the caller's user and processor
    /// details. It finishes with AddDestinationGrids, after every field has been set.
    /// </summary>
    public static LayerPrepDto ToDto(SWATMapsWorkFlowLayerPrep_ViewModel layerPrepViewModel, ClientDeviceUser clientDeviceUser, ProcessorInformation processorInformation)
    {
        LayerPrepDto layerPrepDto = new LayerPrepDto();
        // Logger, the global low-memory flag and the processor information are attached first.
        layerPrepDto.LoadLoggersAndBasicSettings(layerPrepViewModel, processorInformation);
        // This must come before every Path.Combine below, because those calls read the folder from
        // the DTO rather than from the view model.
        layerPrepDto.GKFieldFolderPath = layerPrepViewModel.GKFieldFolderPath;
        layerPrepDto.BillingMethod = layerPrepViewModel.BillingMethod;
        layerPrepDto.BillingArea = layerPrepViewModel.BillingArea;
        layerPrepDto.DemoArea = layerPrepViewModel.DemoArea;

        // LidarGridFile
        layerPrepDto.LidarGridPath = Path.Combine(layerPrepDto.GKFieldFolderPath, layerPrepViewModel.LidarGridFile.Path);

        // DepressionsGridFile
        layerPrepDto.DepressionsGridFile = SWATMapsWorkFlowFileSelectionAutoGenerate_ToDto(layerPrepViewModel.DepressionsGridFile, layerPrepDto.GKFieldFolderPath);

        // FlowAccumulationGridFile
        layerPrepDto.FlowAccumulationGridFile = SWATMapsWorkFlowFileSelectionAutoGenerate_ToDto(layerPrepViewModel.FlowAccumulationGridFile, layerPrepDto.GKFieldFolderPath);

        // ShapeFile
        layerPrepDto.ShapeFilePath = Path.Combine(layerPrepDto.GKFieldFolderPath, layerPrepViewModel.ShapeFile.Path);

        layerPrepDto.GPSArea = layerPrepViewModel.GPSArea;
        layerPrepDto.NominalArea = layerPrepViewModel.NominalArea;

        layerPrepDto.ClientDeviceUser = clientDeviceUser;

        layerPrepDto.Field = layerPrepViewModel.State.FieldSelectorViewModel.SelectedField;
        layerPrepDto.Farm = layerPrepViewModel.State.FieldSelectorViewModel.SelectedFarm;

        layerPrepDto.SelectedLidarTopographyExportLandformGridClassification = layerPrepViewModel.SelectedLidarTopographyExportLandformGridClassification;
        layerPrepDto.ShallowAndDeepGridBlendChosen = layerPrepViewModel.SelectedEMCShallowEmcDeepMergeGrid;

        // EMCShallowGrid
        layerPrepDto.EMCShallowGridPath = Path.Combine(layerPrepDto.GKFieldFolderPath, layerPrepViewModel.EMCShallowGrid.Path);

        // GroupBox_EMCShallowAddGrid
        layerPrepDto.EMCShallowAddGrid = SWATMapsWorkFlowCheckBoxEntryViewButton_ToDto(layerPrepViewModel.EMCShallowAddGrid);
        // The add-grid step is given the full shallow grid path that was built just above.
        layerPrepDto.EMCShallowAddGrid.FilePath = layerPrepDto.EMCShallowGridPath;

        // GroupBox_EMCShallowAverageGrid
        layerPrepDto.EMCShallowAverageGrid = SWATMapsWorkFlowCheckBoxEntryViewButton_ToDto(layerPrepViewModel.EMCShallowAverageGrid);
        // The averaged shallow grid is always marked as not to be saved, whatever the view model
        // holds.
        layerPrepDto.EMCShallowAverageGrid.WillBeSaved = false;

        // GroupBox_EMCShallowEmcDeepMergeRLTFillSaveGrid
        layerPrepDto.EMCShallowEmcDeepMergeRLTFillSaveGrid = SWATMapsWorkFlowCheckBoxViewButtonPath_ToDto(layerPrepViewModel.EMCShallowEmcDeepMergeRLTFillSaveGrid, layerPrepDto.GKFieldFolderPath);

        // EMCDeepGrid
        layerPrepDto.EMCDeepGridPath = Path.Combine(layerPrepDto.GKFieldFolderPath, layerPrepViewModel.EMCDeepGrid.Path);

        // GroupBox_EMCDeepAddGrid
        layerPrepDto.EMCDeepAddGrid = SWATMapsWorkFlowCheckBoxEntryViewButton_ToDto(layerPrepViewModel.EMCDeepAddGrid);
        layerPrepDto.EMCDeepAddGrid.FilePath = layerPrepDto.EMCDeepGridPath;

        // GroupBox_EMCDeepAverageGrid
        layerPrepDto.EMCDeepAverageGrid = SWATMapsWorkFlowCheckBoxEntryViewButton_ToDto(layerPrepViewModel.EMCDeepAverageGrid);

        // Both merge percentages are copied unchanged, with no range check here.
        layerPrepDto.EMCShallowEmcDeepMergeGridBasePercentage = layerPrepViewModel.EMCShallowEmcDeepMergeGridBasePercentage;
        layerPrepDto.EMCShallowEmcDeepMergeGridOverlayPercentage = layerPrepViewModel.EMCShallowEmcDeepMergeGridOverlayPercentage;

        // GroupBox_EMCShallowEmcDeepMergeGrid
        layerPrepDto.EMCShallowEmcDeepMergeGrid = SWATMapsWorkFlowCheckBoxViewButton_ToDto(layerPrepViewModel.EMCShallowEmcDeepMergeGrid);

        // GroupBox_EMCShallowEmcDeepMergeSaveGrid
        layerPrepDto.EMCShallowEmcDeepMergeSaveGrid = SWATMapsWorkFlowCheckBoxViewButtonPath_ToDto(layerPrepViewModel.EMCShallowEmcDeepMergeSaveGrid, layerPrepDto.GKFieldFolderPath);

        // GroupBox_LidarLMRExportLandformGridSaveGrid
        layerPrepDto.LidarLMRExportLandformGridSaveGrid = SWATMapsWorkFlowCheckBoxViewButtonPath_ToDto(layerPrepViewModel.LidarLMRExportLandformGridSaveGrid, layerPrepDto.GKFieldFolderPath);

        (string lidarAlternativeGridType, string lidarAlternativeGridFileName) = AlternateLidarGrid.GetTypesFormLandFormGridType(layerPrepDto.SelectedLidarTopographyExportLandformGridClassification);
        // The alternate type and file name come from the chosen classification. For example, "LM
        // Features" gives "LM2 Features" and "BRANELOR2.grd", while an unrecognised value leaves
        // both as empty strings.
        layerPrepDto.LidarAlternativeGridType = lidarAlternativeGridType;
        layerPrepDto.LidarAlternativeGridFileName = lidarAlternativeGridFileName;

        // ButtonLidarLMRExportLandformAlternativeRepeat
        layerPrepDto.LidarLMRExportLandformAlternativeGrid = SWATMapsWorkFlowCheckBoxViewButtonPath_ToDto(layerPrepViewModel.LidarLMRExportLandformAlternative, layerPrepDto.GKFieldFolderPath);

        // ButtonLidarLMRExportLandformAlternativeRepeat
        layerPrepDto.LidarLMRExportLandformAlternativeRepeatGrid = SWATMapsWorkFlowCheckBoxIntegerEntryViewButton_ToDto(layerPrepViewModel.LidarLMRExportLandformAlternativeRepeat);
        layerPrepDto.LidarLMRExportLandformAlternativeRepeatSmoothGridCheckbox = layerPrepViewModel.LidarLMRExportLandformAlternativeRepeatSmoothGridCheckbox;
        layerPrepDto.LidarLMRExportLandformAlternativeRepeatSmoothGridRadius = layerPrepViewModel.LidarLMRExportLandformAlternativeRepeatSmoothGridRadius;

        // ButtonLidarLMRExportLandformAlternativeRepeatSaveGrid
        layerPrepDto.LidarLMRExportLandformAlternativeRepeatSaveGrid = SWATMapsWorkFlowCheckBoxViewButtonPath_ToDto(layerPrepViewModel.LidarLMRExportLandformAlternativeRepeatSaveGrid, layerPrepDto.GKFieldFolderPath);

        // ButtonLidarGridLMRExportLandformRepeatSaveGrid
        layerPrepDto.LidarGridLMRExportLandformRepeatSaveGrid = SWATMapsWorkFlowCheckBoxViewButtonPath_ToDto(layerPrepViewModel.LidarGridLMRExportLandformRepeatSaveGrid, layerPrepDto.GKFieldFolderPath);

        // ButtonOverlayEMCLMFSalinitySave
        layerPrepDto.OverlayEMCLMFSalinitySave = SWATMapsWorkFlowCheckBoxViewButtonPath_ToDto(layerPrepViewModel.OverlayEMCLMFSalinitySave, layerPrepDto.GKFieldFolderPath);

        // ButtonOverlayEMCFAMDepressionsSalinity
        layerPrepDto.OverlayEMCFAMDepressionsSalinity = SWATMapsWorkFlowCheckBoxViewButton_ToDto(layerPrepViewModel.OverlayEMCFAMDepressionsSalinity);
        // The overlay's FilePath comes from the separate Save control's path, combined with the
        // field folder.
        layerPrepDto.OverlayEMCFAMDepressionsSalinity.FilePath = Path.Combine(layerPrepDto.GKFieldFolderPath, layerPrepViewModel.OverlayEMCFAMDepressionsSalinitySave.Path);

        // This mapping is the only one in this method that passes the RLT merge grid's entry
        // value.
        layerPrepDto.EMCShallowEmcDeepMergeRLTGrid = SWATMapsWorkFlowCheckBoxEntryViewButton_ToDto(layerPrepViewModel.EMCShallowEmcDeepMergeRLTGrid);

        // Only the in-memory grid is passed here; the Lidar file path went through LidarGridPath
        // above.
        layerPrepDto.LidarGridFileGrid.Grid = layerPrepViewModel.LidarGridFile.Grid.SurferGrid;
        layerPrepDto.GenerateTopography = layerPrepViewModel.GenerateTopography;
        layerPrepDto.LMRGenerateWatersheds = layerPrepViewModel.LMRGenerateWatersheds;

        layerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS = SWATMapsWorkFlowRemoveHomogenizeFillSave_ToDto(layerPrepViewModel.LidarLMRExportLandformRepeatRGTGrid_RHFS, layerPrepDto.GKFieldFolderPath);
        layerPrepDto.DepressionsSparseRLTGrid_RHFS = SWATMapsWorkFlowRemoveHomogenizeFillSave_ToDto(layerPrepViewModel.DepressionsSparseRLTGrid_RHFS, layerPrepDto.GKFieldFolderPath);
        layerPrepDto.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS = SWATMapsWorkFlowRemoveHomogenizeFillSave_ToDto(layerPrepViewModel.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS, layerPrepDto.GKFieldFolderPath);
        layerPrepDto.FamSparseRLT_RHFS = SWATMapsWorkFlowRemoveHomogenizeFillSave_ToDto(layerPrepViewModel.FamSparseRLT_RHFS, layerPrepDto.GKFieldFolderPath);

        // ButtonLidarLMRExportLandformRepeat
        layerPrepDto.LidarLMRExportLandformRepeatGrid = SWATMapsWorkFlowCheckBoxIntegerEntryViewButton_ToDto(layerPrepViewModel.LidarLMRExportLandformRepeatGrid);
        // The grid mapped from the view model control is replaced by the DTO's own
        // LidarTopographyExportLandformGrid grid, which this method never assigns.
        layerPrepDto.LidarLMRExportLandformRepeatGrid.Grid = layerPrepDto.LidarTopographyExportLandformGrid.Grid;

        layerPrepDto.LidarLMRExportLandformRepeatSmoothGridCheckbox = layerPrepViewModel.LidarLMRExportLandformRepeatSmoothGridCheckbox;
        layerPrepDto.LidarLMRExportLandformRepeatSmoothGridRadius = layerPrepViewModel.LidarLMRExportLandformRepeatSmoothGridRadius;
        // One view-model flag drives both UseLMRFAM and UseLMRDep, so the two are always equal on
        // a DTO built here.
        layerPrepDto.UseLMRFAM = layerPrepViewModel.UseLMRDepFAMs;
        layerPrepDto.UseLMRDep = layerPrepViewModel.UseLMRDepFAMs;
        layerPrepDto.DepressionsCheckResult = layerPrepViewModel.DepressionsCheckResult;
        layerPrepDto.DepressionsCheckValue = layerPrepViewModel.DepressionsCheckValue;

        // ButtonOverlayEMCFAMDepressions
        layerPrepDto.OverlayEMCFAMDepressions = SWATMapsWorkFlowCheckBoxViewButton_ToDto(layerPrepViewModel.OverlayEMCFAMDepressions);

        // ButtonOverlayEMCLMF
        layerPrepDto.OverlayEMCLMF = SWATMapsWorkFlowCheckBoxViewButton_ToDto(layerPrepViewModel.OverlayEMCLMF);

        // ButtonOverlayEMCLMFSalinity
        layerPrepDto.OverlayEMCLMFSalinity = SWATMapsWorkFlowCheckBoxViewButton_ToDto(layerPrepViewModel.OverlayEMCLMFSalinity);

        // Only the grid is carried for the chosen merge grid, with no check state.
        layerPrepDto.EMCShallowEmcDeepMergeChosenGrid = SWATMapsWorkFlowDescriptionViewButton_ToDto(layerPrepViewModel.EMCShallowEmcDeepMergeChosenGrid);

        // ButtonOverlayEMCFAM
        layerPrepDto.OverlayEMCFAM = SWATMapsWorkFlowCheckBoxViewButton_ToDto(layerPrepViewModel.OverlayEMCFAM);


        // This runs last so that it sees every field already filled in.
        layerPrepDto.AddDestinationGrids();

        return layerPrepDto;
    }

    /// <summary>
    /// Maps the five controls of a remove/homogenize/fill/save group. The directory is used only
    /// for the save control's path.
    /// </summary>
    private static LayerPrepRHFSDto? SWATMapsWorkFlowRemoveHomogenizeFillSave_ToDto(SWATMapsWorkFlowRemoveHomogenizeFillSave source, string directory)
    {
        return new LayerPrepRHFSDto()
        {
            Remove = SWATMapsWorkFlowCheckBoxEntryViewButton_ToDto(source.Remove),
            RemoveHomogenize = SWATMapsWorkFlowCheckBoxEntryViewButton_ToDto(source.RemoveHomogenize),
            RemoveHomogenizeFill = SWATMapsWorkFlowCheckBoxIntegerEntryViewButton_ToDto(source.RemoveHomogenizeFill),
            HomogenizeFillSave = SWATMapsWorkFlowCheckBoxViewButtonPath_ToDto(source.HomogenizeFillSave, directory),
            HomogenizeFillFill = SWATMapsWorkFlowCheckBoxIntegerEntryViewButton_ToDto(source.HomogenizeFillFill)
        };
    }

    /// <summary>
    /// A null source or a null grid gives a DTO whose Grid is null.
    /// </summary>
    private static LayerPrepGridDto? SWATMapsWorkFlowDescriptionViewButton_ToDto(SWATMapsWorkFlowDescriptionViewButton source)
    {
        return new LayerPrepGridDto()
        {
            Grid = source?.Grid?.SurferGrid
        };
    }

    /// <summary>
    /// Carries only the check state; a null source gives an unchecked DTO with no grid or path.
    /// </summary>
    private static LayerPrepGridDto? SWATMapsWorkFlowCheckBoxViewButton_ToDto(SWATMapsWorkFlowCheckBoxViewButton source)
    {
        return new LayerPrepGridDto()
        {
            IsChecked = source?.IsChecked ?? false
        };
    }

    /// <summary>
    /// FilePath is the control's relative path combined with the directory. For example, "C:\F1"
    /// and "MapsData\X.grd" give "C:\F1\MapsData\X.grd".
    /// </summary>
    private static LayerPrepGridDto? SWATMapsWorkFlowCheckBoxViewButtonPath_ToDto(SWATMapsWorkFlowCheckBoxViewButtonPath source, string directory)
    {
        return new LayerPrepGridDto()
        {
            FilePath = Path.Combine(directory, source.Path),
            IsChecked = source?.IsChecked ?? false,
            Grid = source?.Grid?.SurferGrid
        };
    }

    /// <summary>
    /// EntryValue and IsChecked default to 0 and false when the source is null.
    /// </summary>
    private static LayerPrepGridDto? SWATMapsWorkFlowCheckBoxEntryViewButton_ToDto(SWATMapsWorkFlowCheckBoxEntryViewButton source)
    {
        return new LayerPrepGridDto()
        {
            EntryValue = source?.EntryValue ?? 0,
            IsChecked = source?.IsChecked ?? false,
            Grid = source?.Grid?.SurferGrid
        };
    }

    /// <summary>
    /// This mirrors the entry mapping above, but reads from the integer-entry control type.
    /// </summary>
    private static LayerPrepGridDto? SWATMapsWorkFlowCheckBoxIntegerEntryViewButton_ToDto(SWATMapsWorkFlowCheckBoxIntegerEntryViewButton source)
    {
        return new LayerPrepGridDto()
        {
            EntryValue = source?.EntryValue ?? 0,
            IsChecked = source?.IsChecked ?? false,
            Grid = source?.Grid?.SurferGrid
        };
    }

    /// <summary>
    /// Carries the file path and grid but no check state, because this control kind has none.
    /// </summary>
    private static LayerPrepGridDto? SWATMapsWorkFlowFileSelectionAutoGenerate_ToDto(SWATMapsWorkFlowFileSelectionAutoGenerate source, string directory)
    {
        return new LayerPrepGridDto()
        {
            FilePath = Path.Combine(directory, source.Path),
            Grid = source?.Grid?.SurferGrid
        };
    }

    /// <summary>
    /// Restores a view model from a DTO. If either argument is null, nothing changes.
    /// removeDirectory is the base that full paths are made relative to: with base "C:\F1", the
    /// path "C:\F1\MapsData\Lidar.grd" becomes "MapsData\Lidar.grd". A path outside the base comes
    /// back with ".." segments or unchanged.
    /// </summary>
    public static void ToViewModel(LayerPrepDto source,
                                    SWATMapsWorkFlowLayerPrep_ViewModel destination,
                                    string removeDirectory)
    {
        if (source == null || destination == null)
        {
            return;
        }

        // Each RHFS group is skipped on its own if either its DTO part or its view-model part is
        // null.
        SWATMapsWorkFlowRemoveHomogenizeFillSave_FromDto(
            source.LidarLMRExportLandformRepeatRGTGrid_RHFS,
            destination.LidarLMRExportLandformRepeatRGTGrid_RHFS);

        SWATMapsWorkFlowRemoveHomogenizeFillSave_FromDto(
            source.DepressionsSparseRLTGrid_RHFS,
            destination.DepressionsSparseRLTGrid_RHFS);

        SWATMapsWorkFlowRemoveHomogenizeFillSave_FromDto(
            source.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS,
            destination.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS);

        SWATMapsWorkFlowRemoveHomogenizeFillSave_FromDto(
            source.FamSparseRLT_RHFS,
            destination.FamSparseRLT_RHFS);

        // Scalar settings are copied back as they are.
        destination.GKFieldFolderPath = source.GKFieldFolderPath;
        destination.BillingMethod = source.BillingMethod;
        destination.BillingArea = source.BillingArea;
        destination.DemoArea = source.DemoArea;

        // LidarGridFile
        destination.LidarGridFile.Path = Path.GetRelativePath(removeDirectory, source.LidarGridPath);

        // DepressionsGridFile
        SWATMapsWorkFlowFileSelectionAutoGenerate_FromDto(source.DepressionsGridFile, destination.DepressionsGridFile, removeDirectory);

        // FlowAccumulationGridFile
        SWATMapsWorkFlowFileSelectionAutoGenerate_FromDto(source.FlowAccumulationGridFile, destination.FlowAccumulationGridFile, removeDirectory);

        // ShapeFile
        destination.ShapeFile.Path = Path.GetRelativePath(removeDirectory, source.ShapeFilePath);
        // Areas are copied back without conversion.
        destination.GPSArea = source.GPSArea;
        destination.NominalArea = source.NominalArea;

        destination.SelectedLidarTopographyExportLandformGridClassification = source.SelectedLidarTopographyExportLandformGridClassification;
        // ShallowAndDeepGridBlendChosen maps back to SelectedEMCShallowEmcDeepMergeGrid, reversing
        // the renaming done in ToDto.
        destination.SelectedEMCShallowEmcDeepMergeGrid = source.ShallowAndDeepGridBlendChosen;

        // EMCShallowGrid
        destination.EMCShallowGrid.Path =
            Path.GetRelativePath(removeDirectory, source.EMCShallowGridPath);

        // GroupBox_EMCShallowAddGrid
        SWATMapsWorkFlowCheckBoxEntryViewButton_FromDto(source.EMCShallowAddGrid, destination.EMCShallowAddGrid);

        // GroupBox_EMCShallowAverageGrid
        SWATMapsWorkFlowCheckBoxEntryViewButton_FromDto(source.EMCShallowAverageGrid, destination.EMCShallowAverageGrid);

        // GroupBox_EMCShallowEmcDeepMergeRLTFillSaveGrid
        SWATMapsWorkFlowCheckBoxViewButtonPath_FromDto(
            source.EMCShallowEmcDeepMergeRLTFillSaveGrid,
            destination.EMCShallowEmcDeepMergeRLTFillSaveGrid);

        // EMCDeepGrid
        destination.EMCDeepGrid.Path =
            Path.GetRelativePath(removeDirectory, source.EMCDeepGridPath);

        // GroupBox_EMCDeepAddGrid
        SWATMapsWorkFlowCheckBoxEntryViewButton_FromDto(source.EMCDeepAddGrid, destination.EMCDeepAddGrid);

        // GroupBox_EMCDeepAverageGrid
        SWATMapsWorkFlowCheckBoxEntryViewButton_FromDto(source.EMCDeepAverageGrid, destination.EMCDeepAverageGrid);

        // Percentages are restored verbatim, mirroring ToDto.
        destination.EMCShallowEmcDeepMergeGridBasePercentage = source.EMCShallowEmcDeepMergeGridBasePercentage;
        destination.EMCShallowEmcDeepMergeGridOverlayPercentage = source.EMCShallowEmcDeepMergeGridOverlayPercentage;

        // GroupBox_EMCShallowEmcDeepMergeGrid
        SWATMapsWorkFlowCheckBoxViewButton_FromDto(source.EMCShallowEmcDeepMergeGrid, destination.EMCShallowEmcDeepMergeGrid);

        // GroupBox_EMCShallowEmcDeepMergeSaveGrid
        SWATMapsWorkFlowCheckBoxViewButtonPath_FromDto(
            source.EMCShallowEmcDeepMergeSaveGrid,
            destination.EMCShallowEmcDeepMergeSaveGrid);

        // GroupBox_LidarLMRExportLandformGridSaveGrid
        SWATMapsWorkFlowCheckBoxViewButtonPath_FromDto(
            source.LidarLMRExportLandformGridSaveGrid,
            destination.LidarLMRExportLandformGridSaveGrid);

        // ButtonLidarLMRExportLandformAlternativeRepeat
        SWATMapsWorkFlowCheckBoxViewButtonPath_FromDto(source.LidarLMRExportLandformAlternativeGrid, destination.LidarLMRExportLandformAlternative);

        // ButtonLidarLMRExportLandformAlternativeRepeat
        SWATMapsWorkFlowCheckBoxIntegerEntryViewButton_FromDto(source.LidarLMRExportLandformAlternativeRepeatGrid, destination.LidarLMRExportLandformAlternativeRepeat);
        // Smoothing flags and radii for both repeat steps are copied back unchanged.
        destination.LidarLMRExportLandformAlternativeRepeatSmoothGridCheckbox = source.LidarLMRExportLandformAlternativeRepeatSmoothGridCheckbox;
        destination.LidarLMRExportLandformAlternativeRepeatSmoothGridRadius = source.LidarLMRExportLandformAlternativeRepeatSmoothGridRadius;

        destination.LidarLMRExportLandformRepeatSmoothGridCheckbox = source.LidarLMRExportLandformRepeatSmoothGridCheckbox;
        destination.LidarLMRExportLandformRepeatSmoothGridRadius = source.LidarLMRExportLandformRepeatSmoothGridRadius;

        // ButtonLidarLMRExportLandformAlternativeRepeatSaveGrid
        SWATMapsWorkFlowCheckBoxViewButtonPath_FromDto(
            source.LidarLMRExportLandformAlternativeRepeatSaveGrid,
            destination.LidarLMRExportLandformAlternativeRepeatSaveGrid);

        // ButtonLidarGridLMRExportLandformRepeatSaveGrid
        SWATMapsWorkFlowCheckBoxViewButtonPath_FromDto(
            source.LidarGridLMRExportLandformRepeatSaveGrid,
            destination.LidarGridLMRExportLandformRepeatSaveGrid);

        // ButtonOverlayEMCLMFSalinitySave
        SWATMapsWorkFlowCheckBoxViewButtonPath_FromDto(
            source.OverlayEMCLMFSalinitySave,
            destination.OverlayEMCLMFSalinitySave);

        // ButtonOverlayEMCFAMDepressionsSalinity
        SWATMapsWorkFlowCheckBoxViewButton_FromDto(source.OverlayEMCFAMDepressionsSalinity, destination.OverlayEMCFAMDepressionsSalinity);
        // The Save control's path is rebuilt from the overlay DTO's FilePath, reversing the way
        // ToDto filled it.
        destination.OverlayEMCFAMDepressionsSalinitySave.Path =
            Path.GetRelativePath(removeDirectory, source.OverlayEMCFAMDepressionsSalinity.FilePath);

        // Like the other entry restores, this copies the check state and grid but not the entry
        // value.
        SWATMapsWorkFlowCheckBoxEntryViewButton_FromDto(source.EMCShallowEmcDeepMergeRLTGrid, destination.EMCShallowEmcDeepMergeRLTGrid);

        // The grid is written into the view model's existing LidarGridFile.Grid object.
        destination.LidarGridFile.Grid.SurferGrid = source.LidarGridFileGrid.Grid;
        destination.GenerateTopography = source.GenerateTopography;
        destination.LMRGenerateWatersheds = source.LMRGenerateWatersheds;

        // ButtonLidarLMRExportLandformRepeat
        SWATMapsWorkFlowCheckBoxIntegerEntryViewButton_FromDto(source.LidarLMRExportLandformRepeatGrid, destination.LidarLMRExportLandformRepeatGrid);
        // The grid is restored from LidarTopographyExportLandformGrid, mirroring ToDto, so
        // whatever grid the entry helper just wrote is replaced.
        destination.LidarLMRExportLandformRepeatGrid.Grid.SurferGrid = source.LidarTopographyExportLandformGrid.Grid;

        // Only UseLMRFAM is read; UseLMRDep is ignored, and the two are equal on DTOs built by
        // ToDto.
        destination.UseLMRDepFAMs = source.UseLMRFAM;

        destination.DepressionsCheckResult = source.DepressionsCheckResult;
        destination.DepressionsCheckValue = source.DepressionsCheckValue;

        // ButtonOverlayEMCFAMDepressions
        SWATMapsWorkFlowCheckBoxViewButton_FromDto(source.OverlayEMCFAMDepressions, destination.OverlayEMCFAMDepressions);

        // ButtonOverlayEMCLMF
        SWATMapsWorkFlowCheckBoxViewButton_FromDto(source.OverlayEMCLMF, destination.OverlayEMCLMF);


        // ButtonOverlayEMCLMFSalinity
        SWATMapsWorkFlowCheckBoxViewButton_FromDto(source.OverlayEMCLMFSalinity, destination.OverlayEMCLMFSalinity);

        // Only the grid is restored for the chosen merge grid.
        SWATMapsWorkFlowDescriptionViewButton_FromDto(source.EMCShallowEmcDeepMergeChosenGrid, destination.EMCShallowEmcDeepMergeChosenGrid);

        // ButtonOverlayEMCFAM
        SWATMapsWorkFlowCheckBoxViewButton_FromDto(source.OverlayEMCFAM, destination.OverlayEMCFAM);
    }

    /// <summary>
    /// Restores the five parts of an RHFS group. Each part also skips itself if either side is
    /// null.
    /// </summary>
    private static void SWATMapsWorkFlowRemoveHomogenizeFillSave_FromDto(LayerPrepRHFSDto source, SWATMapsWorkFlowRemoveHomogenizeFillSave destination)
    {
        if (source == null || destination == null)
        {
            return;
        }

        SWATMapsWorkFlowCheckBoxEntryViewButton_FromDto(source.Remove, destination.Remove);
        SWATMapsWorkFlowCheckBoxEntryViewButton_FromDto(source.RemoveHomogenize, destination.RemoveHomogenize);
        SWATMapsWorkFlowCheckBoxIntegerEntryViewButton_FromDto(source.RemoveHomogenizeFill, destination.RemoveHomogenizeFill);
        SWATMapsWorkFlowCheckBoxViewButtonPath_FromDto(source.HomogenizeFillSave, destination.HomogenizeFillSave);
        SWATMapsWorkFlowCheckBoxIntegerEntryViewButton_FromDto(source.HomogenizeFillFill, destination.HomogenizeFillFill);
    }

    /// <summary>
    /// Only the check state and grid are restored; the control's path keeps its current value.
    /// </summary>
    private static void SWATMapsWorkFlowCheckBoxViewButtonPath_FromDto(LayerPrepGridDto source, SWATMapsWorkFlowCheckBoxViewButtonPath destination)
    {
        if (source == null || destination == null)
        {
            return;
        }

        destination.IsChecked = source.IsChecked;
        destination.Grid.SurferGrid = source.Grid;
    }

    /// <summary>
    /// EntryValue is not copied back, so the view model keeps its current entry.
    /// </summary>
    private static void SWATMapsWorkFlowCheckBoxEntryViewButton_FromDto(LayerPrepGridDto source, SWATMapsWorkFlowCheckBoxEntryViewButton destination)
    {
        if (source == null || destination == null)
        {
            return;
        }

        destination.IsChecked = source.IsChecked;
        destination.Grid.SurferGrid = source.Grid;
    }

    /// <summary>
    /// As with the other entry types, the integer entry value is left untouched.
    /// </summary>
    private static void SWATMapsWorkFlowCheckBoxIntegerEntryViewButton_FromDto(LayerPrepGridDto source, SWATMapsWorkFlowCheckBoxIntegerEntryViewButton destination)
    {
        if (source == null || destination == null)
        {
            return;
        }

        destination.IsChecked = source.IsChecked;
        destination.Grid.SurferGrid = source.Grid;
    }

    /// <summary>
    /// Restores the grid only, because this control has no check state.
    /// </summary>
    private static void SWATMapsWorkFlowDescriptionViewButton_FromDto(LayerPrepGridDto source, SWATMapsWorkFlowDescriptionViewButton destination)
    {
        if (source == null || destination == null)
        {
            return;
        }

        destination.Grid.SurferGrid = source?.Grid;
    }

    /// <summary>
    /// Restores only the check state.
    /// </summary>
    private static void SWATMapsWorkFlowCheckBoxViewButton_FromDto(LayerPrepGridDto source, SWATMapsWorkFlowCheckBoxViewButton destination)
    {
        if (source == null || destination == null)
        {
            return;
        }

        destination.IsChecked = source.IsChecked;
    }

    /// <summary>
    /// The path is made relative to removeDirectory, reversing the Path.Combine used in ToDto.
    /// </summary>
    private static void SWATMapsWorkFlowFileSelectionAutoGenerate_FromDto(LayerPrepGridDto source, SWATMapsWorkFlowFileSelectionAutoGenerate destination, string removeDirectory)
    {
        if (source == null || destination == null)
        {
            return;
        }

        destination.Path = Path.GetRelativePath(removeDirectory, source.FilePath);
        destination.Grid.SurferGrid = source.Grid;
    }

    /// <summary>
    /// Called first in ToDto, so the logger and settings are in place before any other field is
    /// set.
    /// </summary>
    private static void LoadLoggersAndBasicSettings(this LayerPrepDto layerPrepDto, SWATMapsWorkFlowLayerPrep_ViewModel layerPrepViewModel, ProcessorInformation processorInformation)
    {
        layerPrepDto.LayerPrepLogger = layerPrepViewModel.LayerPrepLogger;
        layerPrepDto.LowMemoryMode = SwatMapsGenerator.lowMemoryMode;
        layerPrepDto.ProcessorInformation = processorInformation;
    }
}
