/*
 * Carries the state shared by the layer-preparation steps: input paths and areas, per-grid
 * options, the grids loaded or built along the way, and the grids meant for output. Each step
 * reads what earlier steps stored here, so the step lists rely on their order; StepRun05, for
 * example, works on EMCShallowGrid only after StepRun04 has loaded it. Members marked JsonIgnore
 * are skipped by Newtonsoft.Json, so a serialized copy keeps paths, settings and flags but no
 * in-memory grids, logger, user, farm or field.
 */
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsSwatMapsVectorized;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.Dtos;
public class LayerPrepDto
{
    /// <summary>
    /// When true, StepRun06, StepRun09 and StepRun14 set grid references they no longer need to
    /// null.
    /// </summary>
    public bool LowMemoryMode { get; set; }
    public string GKFieldFolderPath { get; set; } = "";
    public ProcessorInformation ProcessorInformation { get; set; }
    public string EMCShallowGridPath { get; set; } = "";
    public string EMCDeepGridPath { get; set; } = "";
    public string LidarGridPath { get; set; } = "";
    public string LidarMaskGridPath { get; set; } = "";
    public int? NominalArea { get; set; }
    public double? GPSArea { get; set; }
    public LayerPrepGridDto DepressionsGridFile { get; set; } = new();
    public LayerPrepGridDto FlowAccumulationGridFile { get; set; } = new();
    public double BillingArea { get; set; }
    public double DemoArea { get; set; }
    public string ShapeFilePath { get; set; } = "";
    public double NewGPSAcres { get; set; }
    public string BillingMethod { get; set; } = "";
    public double PreviousArea { get; set; }
    [JsonIgnore] public IClientDeviceUser? ClientDeviceUser { get; set; }
    [JsonIgnore] public IFarm? Farm { get; set; }
    [JsonIgnore] public IField? Field { get; set; }

    public LayerPrepGridDto EMCShallowAverageGrid { get; set; } = new();
    public LayerPrepGridDto EMCShallowAddGrid { get; set; } = new();
    public LayerPrepGridDto EMCShallowEmcDeepMergeRLTFillSaveGrid { get; set; } = new();
    public string SelectedLidarTopographyExportLandformGridClassification { get; set; } = "";
    /// <summary>
    /// StepRun13 matches this exactly against "Both Grids", "Deep Only", "Shallow Only" and "EMC in
    /// Shallow's spot"; any other text, the empty default included, makes that step log an error
    /// and return false.
    /// </summary>
    public string ShallowAndDeepGridBlendChosen { get; set; } = "";
    public LayerPrepGridDto EMCDeepAverageGrid { get; set; } = new();
    public LayerPrepGridDto EMCDeepAddGrid { get; set; } = new();
    public LayerPrepGridDto EMCShallowEmcDeepMergeGrid { get; set; } = new();
    /// <summary>
    /// Set by StepRun13 from the chosen source grid and left alone by StepRun14, so StepRun15 can
    /// still read it after the sources are cleared.
    /// </summary>
    public LayerPrepGridDto EMCShallowEmcDeepMergeChosenGrid { get; set; } = new();
    public LayerPrepGridDto OverlayEMCFAM { get; set; } = new();
    /// <summary>
    /// Written by StepRun15 from the chosen grid through GridRainbow.GetLimeGreenValue.
    /// </summary>
    public double BreakPoint { get; set; }
    [JsonIgnore] public ILayerPrepLogger? LayerPrepLogger { get; set; }
    public LayerPrepGridDto EMCShallowEmcDeepMergeSaveGrid { get; set; } = new();
    public LayerPrepGridDto LidarLMRExportLandformGridSaveGrid { get; set; } = new();
    public string LidarAlternativeGridType { get; set; } = "";
    public string LidarAlternativeGridFileName { get; set; } = "";
    /// <summary>
    /// Raw EMC grids loaded by StepRun04 and StepRun07; the offset steps clone them into the
    /// matching Add grid, and low-memory mode clears them once averaged.
    /// </summary>
    [JsonIgnore] public Grid? EMCShallowGrid { get; set; }
    [JsonIgnore] public Grid? EMCDeepGrid { get; set; }
    public LayerPrepGridDto LidarLMRExportLandformAlternativeGrid { get; set; } = new();
    public LayerPrepGridDto LidarLMRExportLandformAlternativeRepeatGrid { get; set; } = new();
    public LayerPrepGridDto LidarLMRExportLandformAlternativeRepeatSaveGrid { get; set; } = new();
    public LayerPrepGridDto LidarGridLMRExportLandformRepeatSaveGrid { get; set; } = new();
    /// <summary>
    /// Whole-number shares that StepRun12 converts to double for the merge; they are used only when
    /// EMCShallowEmcDeepMergeGrid.IsChecked is true.
    /// </summary>
    public int EMCShallowEmcDeepMergeGridBasePercentage { get; set; }
    public int EMCShallowEmcDeepMergeGridOverlayPercentage { get; set; }
    public LayerPrepGridDto OverlayEMCLMFSalinitySave { get; set; } = new();
    public LayerPrepGridDto OverlayEMCFAMDepressionsSalinity { get; set; } = new();
    public LayerPrepGridDto EMCShallowEmcDeepMergeRLTGrid { get; set; } = new();
    public LayerPrepGridDto LidarGridFileGrid { get; set; } = new();
    public LayerPrepGridDto LidarTopographyExportLandformGrid { get; set; } = new();
    public TopographyModellerData TopographyModellerData { get; set; } = new();
    public string LMRGenerateWatersheds { get; set; } = "";
    public bool LidarLMRExportLandformAlternativeRepeatSmoothGridCheckbox { get; set; }
    public int LidarLMRExportLandformAlternativeRepeatSmoothGridRadius { get; set; }
    public List<LayerPrepGridDto> DestinationGrids { get; set; } = [];
    public LayerPrepGridDto LidarLMRExportLandformRepeatGrid { get; set; } = new();
    public GrdFile? LidarMaskGrdFile { get; internal set; }
    public bool GenerateTopography { get; set; }
    public bool LidarLMRExportLandformRepeatSmoothGridCheckbox { get; set; }
    public int LidarLMRExportLandformRepeatSmoothGridRadius { get; set; }
    public LayerPrepGridDto OverlayEMCFAMDepressions { get; set; } = new();
    public LayerPrepGridDto OverlayEMCLMF { get; set; } = new();
    public LayerPrepGridDto OverlayEMCLMFSalinity { get; set; } = new();
    public LayerPrepRHFSDto LidarLMRExportLandformRepeatRGTGrid_RHFS { get; set; } = new();
    public LayerPrepRHFSDto DepressionsSparseRLTGrid_RHFS { get; set; } = new();
    public LayerPrepRHFSDto LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS { get; set; } = new();
    public LayerPrepRHFSDto FamSparseRLT_RHFS { get; set; } = new();
    public bool UseLMRDep { get; set; }
    public bool UseLMRFAM { get; set; }
    public string DepressionsCheckResult { get; set; }
    public double DepressionsCheckValue { get; set; }

    /// <summary>
    /// Appends fourteen grid DTOs to DestinationGrids, four of them the HomogenizeFillSave member
    /// of an RHFS DTO. List.Add does not check for duplicates, so a second call lists each one
    /// twice. The list holds the objects current at call time: later changes to their properties
    /// show through it, but replacing one of these properties with a new LayerPrepGridDto
    /// afterwards does not update the list.
    /// </summary>
    public void AddDestinationGrids()
    {
        DestinationGrids.Add(EMCShallowAddGrid);
        DestinationGrids.Add(EMCShallowEmcDeepMergeRLTFillSaveGrid);
        DestinationGrids.Add(EMCDeepAddGrid);
        DestinationGrids.Add(EMCShallowEmcDeepMergeSaveGrid);
        DestinationGrids.Add(LidarLMRExportLandformGridSaveGrid);
        DestinationGrids.Add(LidarLMRExportLandformAlternativeGrid);
        DestinationGrids.Add(LidarLMRExportLandformAlternativeRepeatSaveGrid);
        DestinationGrids.Add(LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.HomogenizeFillSave);
        DestinationGrids.Add(LidarGridLMRExportLandformRepeatSaveGrid);
        DestinationGrids.Add(LidarLMRExportLandformRepeatRGTGrid_RHFS.HomogenizeFillSave);
        DestinationGrids.Add(DepressionsSparseRLTGrid_RHFS.HomogenizeFillSave);
        DestinationGrids.Add(FamSparseRLT_RHFS.HomogenizeFillSave);
        DestinationGrids.Add(OverlayEMCLMFSalinitySave);
        DestinationGrids.Add(OverlayEMCFAMDepressionsSalinity);
    }
}

/// <summary>
/// Bundles one grid's file path, description, in-memory Grid and step options. Steps use IsChecked
/// and EntryValue as a switch and a number: the average grids pass both to GridAverageValueShifter,
/// and the merge grid's IsChecked chooses between merging and cloning.
/// </summary>
public class LayerPrepGridDto
{
    public string FilePath { get; set; } = "";
    public string Description { get; set; } = "";
    [JsonIgnore] public Grid? Grid { get; set; }
    /// <summary>
    /// Defaults to true, so a grid is flagged for saving unless a caller clears the flag.
    /// </summary>
    public bool WillBeSaved { get; set; } = true;
    public bool IsChecked { get; set; }
    public double EntryValue { get; set; }
}
