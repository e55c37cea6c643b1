/*
 * Drives a two-phase grid preparation workflow for one farm field. The user picks input grids and
 * a shapefile. The run phase reads the form into a LayerPrepDto, checks for missing files and
 * billing-area mismatches, runs the common steps, and pauses at a breakpoint the user can edit.
 * The continue phase rebuilds the DTO while keeping the run's breakpoint and area results, runs
 * the continue steps, then records statistics, the work order and generation history. Output
 * filenames are recomputed by the update* methods whenever an input path, the merge choice or the
 * classification changes. Load must run first, because it creates State, the status updater, the
 * error controller and every grid control.
 */
using DalbeZo.Helper;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep;
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep.LayerPrepSteps;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard;
using CropRecordsCore;
using CropRecordsCore.FieldWorkOrder.Adapter;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.LandMapRLibrary;
using CropRecordsPCL.SwatMaps.WorkFlow;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.Dtos;
using CropRecordsSwatMapsVectorized;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using static DalbeZo.Views.ViewModelHelpers;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [SRDITransient]
    public class SWATMapsWorkFlowLayerPrep_ViewModel : SWATMapsWorkFlowBase
    {
        /// <summary>
        /// Logger used only with the null-conditional operator, so a missing logger silently skips
        /// logging.
        /// </summary>
        ILogger<SWATMapsWorkFlowLayerPrep_ViewModel> _log;

        ClientDeviceUser _cdu;
        IServiceProvider _serviceProvider;
        LayerPrepStepsInitializer _layerPrepStepsInitializer;
        DiagnosticsFileLocks_TabNavigator _diagnosticsFileLocksTabNavigator;

        /// <summary>
        /// Shapefile area in the field's own unit, rounded to one decimal. It stays null until a
        /// shapefile is loaded, and every billing adjustment returns early while it is null.
        /// </summary>
        double? _GPSArea;
        /// <summary>
        /// Null outside a run. PrepareUIForRun sets it to 0.0, the run sets it to the calculated
        /// value, and CompleteRun sets it back to null.
        /// </summary>
        double? _breakPoint;
        string _depressionsCheckResult;
        string _areaUnits;
        /// <summary>
        /// Default of 0.3, set in the constructor and exposed through DepressionsCheckValue.
        /// </summary>
        double _depressionsCheckValue;
        /// <summary>
        /// Defaults of 60 for the base and 40 for the overlay, so the two start out adding up to
        /// 100.
        /// </summary>
        int _emcShallowEmcDeepMergeGridBasePercentage;
        int _emcShallowEmcDeepMergeGridOverlayPercentage;
        /// <summary>
        /// True from PrepareUIForRun until CompleteRun. Reset reads it to end a run in progress,
        /// and ValidateBreakPoint only validates while it is set.
        /// </summary>
        bool _isCancelable;
        /// <summary>
        /// True while ContinueCommand executes. It disables the command through
        /// CanExecuteContinueCommand and makes CancelRun wait for the step loop.
        /// </summary>
        bool _isContinuing;
        bool _thisIsATestRun;
        bool _lidarLMRExportLandformAlternativeRepeatSmoothGridCheckbox;
        int _lidarLMRExportLandformAlternativeRepeatSmoothGridRadius;
        bool _lidarLMRExportLandformRepeatSmoothGridCheckbox;
        int _lidarLMRExportLandformRepeatSmoothGridRadius;
        double _lmrDownslopeArea;
        double _lmrGridSize;
        double _lmrPitArea;
        double _lmrPitDepth;
        double _lmrUpslopeArea;
        string _lmrGenerateWatersheds;
        int? _nominalArea;
        /// <summary>
        /// Starts at 72 in the constructor. Each run or continue step moves progress forward by 1
        /// through the status updater.
        /// </summary>
        int _progressBarMaximum;
        int _progressBarProgress;
        string _runText;
        string _selectedLayerPrepGridUnit;
        /// <summary>
        /// Handshake flag between CancelRun and the continue step loop. CancelRun sets it and
        /// polls, and the loop or the command's finally block clears it.
        /// </summary>
        bool _isCancelling;
        /// <summary>
        /// When true, PostProcessing writes the borders-and-layers result to the field work order.
        /// </summary>
        bool _yesUpdateLogistics;
        ILayerPrepErrorController _layerPrepErrorController;
        /// <summary>
        /// Collects filenames, timestamps and breakpoint values across both phases. PostProcessing
        /// serializes it to JSON as a performance record.
        /// </summary>
        SwatMapsGeneratorLayerPrepRunOperation _statisticsObjectOfLayerPrepForm;
        string _selectedEMCShallowEmcDeepMergeGrid;
        string _selectedLidarTopographyExportLandformGridClassification;
        bool _showParameters;
        bool _useLMRDepFAMs;
        bool _generateTopography;
        /// <summary>
        /// The constructor sets it to true, but GenerateLayerPrep overrides it to false through the
        /// property.
        /// </summary>
        bool _lowMemoryMode;
        bool _isDebug;
        string _GKFieldFolderPath;
        Field _Field;
        Farm_Desktop _Farm;
        bool _ShowLayerPrepErrors;
        bool _ShowLayerPrepLogs;
        string _layerPrepLogs;
        public ILayerPrepLogger LayerPrepLogger;
        /// <summary>
        /// Set in Load. CompleteRun, PrepareUIForRun and both phases use it, so those methods need
        /// Load to have run first.
        /// </summary>
        IWorkFlowStatusUpdater _StatusUpdater;
        public ProcessorInformation _ProcessorInformation;
        SWATMapsWorkFlowFileSelection _lidarGridFile;
        SWATMapsWorkFlowFileSelectionAutoGenerate _depressionsGridFile;
        SWATMapsWorkFlowFileSelectionAutoGenerate _flowAccumulationGridFile;
        SWATMapsWorkFlowFileSelection _emcShallowGrid;
        SWATMapsWorkFlowFileSelection _emcDeepGrid;
        SWATMapsWorkFlowFileSelection _shapeFile;
        bool _showBreakPointContinueSection;
        bool _nominalAreaInvalid;
        SWATMapsWorkFlowCheckBoxEntryViewButton _emcShallowAddGrid;
        SWATMapsWorkFlowCheckBoxEntryViewButton _emcDeepAddGrid;
        SWATMapsWorkFlowCheckBoxEntryViewButton _emcShallowAverageGrid;
        SWATMapsWorkFlowCheckBoxEntryViewButton _emcDeepAverageGrid;
        SWATMapsWorkFlowCheckBoxViewButton _emcShallowEmcDeepMergeGrid;
        SWATMapsWorkFlowDescriptionViewButton _emcShallowEmcDeepMergeChosenGrid;
        SWATMapsWorkFlowCheckBoxIntegerEntryViewButton _lidarLmrExportLandformRepeatGrid;
        SWATMapsWorkFlowCheckBoxIntegerEntryViewButton _lidarLmrExportLandformAlternativeRepeat;
        SWATMapsWorkFlowCheckBoxViewButtonPath _emcShallowEmcDeepMergeSaveGrid;
        SWATMapsWorkFlowCheckBoxViewButtonPath _overlayEmclmfSalinitySave;
        SWATMapsWorkFlowDescriptionViewButton _lidarTopographyExportLandform;
        SWATMapsWorkFlowCheckBoxViewButtonPath _lidarLmrExportLandformGridSaveGrid;
        SWATMapsWorkFlowCheckBoxViewButtonPath _lidarGridLmrExportLandformRepeatSaveGrid;
        SWATMapsWorkFlowCheckBoxViewButtonPath _lidarLmrExportLandformAlternative;
        SWATMapsWorkFlowCheckBoxViewButtonPath _lidarLmrExportLandformAlternativeRepeatSaveGrid;
        SWATMapsWorkFlowCheckBoxViewButtonPath _overlayEmcfamDepressionsSalinitySave;
        SWATMapsWorkFlowCheckBoxEntryViewButton _emcShallowEmcDeepMergeRltGrid;
        SWATMapsWorkFlowRemoveHomogenizeFillSave _lidarLmrExportLandformRepeatRgtGridRhfs;
        SWATMapsWorkFlowRemoveHomogenizeFillSave _depressionsSparseRltGridRhfs;
        SWATMapsWorkFlowRemoveHomogenizeFillSave _lidarLmrExportLandformAlternativeRepeatRgtGridRhfs;
        SWATMapsWorkFlowRemoveHomogenizeFillSave _famSparseRltRhfs;
        SWATMapsWorkFlowCheckBoxViewButtonPath _emcShallowEmcDeepMergeRltFillSaveGrid;
        SWATMapsWorkFlowCheckBoxViewButton _overlayEmclmf;
        SWATMapsWorkFlowCheckBoxViewButton _overlayEmclmfHalfway;
        SWATMapsWorkFlowCheckBoxViewButton _overlayEmclmfSalinity;
        SWATMapsWorkFlowCheckBoxViewButton _overlayEmcfam;
        SWATMapsWorkFlowCheckBoxViewButton _overlayEmcfamDepressions;
        SWATMapsWorkFlowCheckBoxViewButton _overlayEmcfamDepressionsSalinity;
        string _billingMethod;
        string _demoBillingMethod;
        double _billingArea;
        double _demoArea;
        /// <summary>
        /// Created by ProcessRunCommand3 and replaced by UpdateLayerPrepDtoForContinue. The
        /// continue phase reads the run's breakpoint and previous area from it, so continuing needs
        /// a completed run.
        /// </summary>
        LayerPrepDto _layerPrepDto;
        /// <summary>
        /// Resolved fresh from the service provider on each run and reused by the continue steps
        /// and by the error checks.
        /// </summary>
        LayerPrepEngine _layerPrepEngine;

        /// <summary>
        /// Stores the injected services and sets form defaults only. The grid controls are built
        /// later by GenerateLayerPrep, so properties such as ShapeFile and LidarGridFile are null
        /// until Load is called.
        /// </summary>
        public SWATMapsWorkFlowLayerPrep_ViewModel(ILogger<SWATMapsWorkFlowLayerPrep_ViewModel> logger, ClientDeviceUser cdu, IServiceProvider serviceProvider, LayerPrepStepsInitializer layerPrepStepsInitializer, DiagnosticsFileLocks_TabNavigator diagnosticsFileLocksTabNavigator)
        {
            _cdu = cdu;
            _log = logger;
            _serviceProvider = serviceProvider;
            _layerPrepStepsInitializer = layerPrepStepsInitializer;
            _diagnosticsFileLocksTabNavigator = diagnosticsFileLocksTabNavigator;

            // Placeholder text shown until something assigns a real result.
            _depressionsCheckResult = "NOT SURE YET";
            _areaUnits = "Acres";
            _depressionsCheckValue = 0.3;
            _emcShallowEmcDeepMergeGridBasePercentage = 60;
            _emcShallowEmcDeepMergeGridOverlayPercentage = 40;
            _lidarLMRExportLandformAlternativeRepeatSmoothGridCheckbox = true;
            _lidarLMRExportLandformAlternativeRepeatSmoothGridRadius = 5;
            _lidarLMRExportLandformRepeatSmoothGridCheckbox = true;
            _lidarLMRExportLandformRepeatSmoothGridRadius = 5;
            _lmrDownslopeArea = 300;
            _lmrGridSize = 5.0;
            _lmrPitArea = 10;
            _lmrPitDepth = .15;
            _lmrUpslopeArea = 300;
            _lmrGenerateWatersheds = "YES";
            // Initial progress bar size. The run and continue loops each add 1 per step.
            _progressBarMaximum = 72;
            _runText = "RUN";
            _selectedLayerPrepGridUnit = string.Empty;
            // Created once and reused. ProcessRunCommand2_StartSavingStatistics clears it at the
            // start of every run.
            _statisticsObjectOfLayerPrepForm = new SwatMapsGeneratorLayerPrepRunOperation();
            _lowMemoryMode = true;

            _GKFieldFolderPath = "";

            LayerPrepErrors = new BindingList<SWATMapsWorkFlowLayerPrepError_ViewModel>();
            _layerPrepLogs = "";

            // The four merge choices. The first, "Both Grids", is selected by GenerateLayerPrep.
            // The exact text "EMC in Shallow's spot" is compared literally in
            // updateoverlayEMCFAMDepressionsSalinitySaveFilename, so renaming an entry changes the
            // derived save paths.
            EMCShallowEmcDeepMergeGrids = new BindingList<string>
            {
                "Both Grids",
                "Shallow Only",
                "Deep Only",
                "EMC in Shallow's spot"
            };
            // Only these two strings produce save paths in the update* methods. Any other value
            // makes them fall back to WILL_NOT_BE_SAVED or leave the alternative unchecked.
            LidarTopographyExportLandformGridClassification = new BindingList<string>
            {
                "LM Features",
                "LM2 Features"
            };

            // Default billing charges the whole area and no demo area. The BillingMethod setter
            // also forces demo to "None" for "All" and "New".
            _billingMethod = "All";
            _demoBillingMethod = "None";

            // Holds the billing, demo and new GPS areas from the run.
            // UpdateLayerPrepDtoForContinue copies them back into the rebuilt DTO.
            LayerPrepResults = new LayerPrepResults();
        }

        /// <summary>
        /// Set from GlobalFlags in Load so the view can show debug-only items.
        /// </summary>
        public bool IsDebug
        {
            get => _isDebug;
            set
            {
                _isDebug = value;
                RaisePropertyChanged("IsDebug");
            }
        }
        
        /// <summary>
        /// Root folder of the selected field. Shapefile and grid paths such as
        /// MapsData\Elevation.grd are joined to it with a backslash.
        /// </summary>
        public string GKFieldFolderPath
        {
            get => _GKFieldFolderPath;
            set
            {
                _GKFieldFolderPath = value;
                RaisePropertyChanged("GKFieldFolderPath");
            }
        }
        /// <summary>
        /// Bound list of error rows shown in the error panel.
        /// </summary>
        public BindingList<SWATMapsWorkFlowLayerPrepError_ViewModel> LayerPrepErrors { get; set; }
        public bool ShowLayerPrepErrors
        {
            get => _ShowLayerPrepErrors;
            set
            {
                _ShowLayerPrepErrors = value;
                RaisePropertyChanged("ShowLayerPrepErrors");
            }
        }
        public bool ShowLayerPrepLogs
        {
            get => _ShowLayerPrepLogs;
            set
            {
                _ShowLayerPrepLogs = value;
                RaisePropertyChanged("ShowLayerPrepLogs");
            }
        }
        /// <summary>
        /// Log text shown when ShowLayerPrepLogs is on.
        /// </summary>
        public string LayerPrepLogs
        {
            get => _layerPrepLogs;
            set
            {
                _layerPrepLogs = value;
                RaisePropertyChanged("LayerPrepLogs");
            }
        }
        
        /// <summary>
        /// The order matters. The logger and status updater exist before any control is built.
        /// GenerateLayerPrep creates the controls that Reset touches. The error controller exists
        /// before SetField, because Reset clears ShapeFile.Path and the shapefile handler reports
        /// failures through that controller.
        /// </summary>
        public void Load(SWATMapsWorkFlowState state, Window parentWindow, ProcessorInformation processorInformation)
        {
            IsDebug = GlobalFlags.IsDebug();
            State = state;
            ParentWindow = parentWindow;
            LayerPrepLogger = new LayerPrepLogger(this);
            _StatusUpdater = new LayerPrepWorkFlowStatusUpdater(this);
            _ProcessorInformation = processorInformation;

            // Builds all grid controls against this state and fills their paths from files already
            // in the field folder.
            GenerateLayerPrep(state);
            GKFieldFolderPath = state.FieldSelectorViewModel.GKFieldFolderPath;
            _layerPrepErrorController = new LayerPrepErrorController(this);

            // SetField triggers Reset, which clears results and areas and autocompletes the grid
            // paths again for the selected field.
            SetField(State.FieldSelectorViewModel.SelectedFarm, State.FieldSelectorViewModel.SelectedField, State.FieldSelectorViewModel.GKFieldFolderPath);
        }
        /// <summary>
        /// _Field supplies AcresGPS to UpdateBillingAcres and the field to FileLocksCommand, so
        /// SetField must run before any GPSArea with a value is assigned.
        /// </summary>
        public void SetField(Farm_Desktop farm, Field field, string gkFieldFolderPath)
        {
            _Farm = farm;
            _Field = field;
            GKFieldFolderPath = gkFieldFolderPath;
            Reset();
        }
        /// <summary>
        /// Rebuilds every control, re-wires the handlers against the new state, and autocompletes
        /// the paths with overwrite on.
        /// </summary>
        public void RefreshState(SWATMapsWorkFlowState state)
        {
            GenerateLayerPrep(state);
        }
        /// <summary>
        /// Creates each input, intermediate and save control, registers each with TrackForDisposal,
        /// and subscribes the path and property handlers that Dispose removes. It then sets the
        /// default selections on the UI thread and fills the paths from existing files. The first
        /// constructor argument of each control is its name string.
        /// </summary>
        void GenerateLayerPrep(SWATMapsWorkFlowState state)
        {
            State = state;

            // Input pickers take "grd" files and start with an empty path until
            // attemptAutoCompleteLayerPrepTab fills them.
            LidarGridFile = new SWATMapsWorkFlowFileSelection("LidarGridFile", "grd", string.Empty, state);
            this.TrackForDisposal(LidarGridFile);
            DepressionsGridFile = new SWATMapsWorkFlowFileSelectionAutoGenerate("DepressionsGridFile", "grd", string.Empty, state);
            this.TrackForDisposal(DepressionsGridFile);
            FlowAccumulationGridFile = new SWATMapsWorkFlowFileSelectionAutoGenerate("FlowAccumulationGridFile", "grd", string.Empty, state);
            this.TrackForDisposal(FlowAccumulationGridFile);
            EMCShallowGrid = new SWATMapsWorkFlowFileSelection("EMCShallowGrid", "grd", string.Empty, state);
            this.TrackForDisposal(EMCShallowGrid);
            EMCDeepGrid = new SWATMapsWorkFlowFileSelection("EMCDeepGrid", "grd", string.Empty, state);
            this.TrackForDisposal(EMCDeepGrid);
            // The shapefile picker passes two extra true flags and hides its view button. Its path
            // feeds tryToCalculateShapeFileArea.
            ShapeFile = new SWATMapsWorkFlowFileSelection("ShapeFile", "shp", string.Empty, state, true, true);
            ShapeFile.IsViewCommandVisible = false;
            this.TrackForDisposal(ShapeFile);

            // Each subscription here has a matching unsubscription in Dispose. A handler added
            // here without one stays attached to the state's field selector.
            State.FieldSelectorViewModel.HierarchyRefreshed += FieldSelection_HierarchyRefreshed;
            LidarGridFile.PathChanged += LidarGridFile_PathChanged;
            DepressionsGridFile.PathChanged += DepressionsGridFile_PathChanged;
            FlowAccumulationGridFile.PathChanged += FlowAccumulationGridFile_PathChanged;
            EMCShallowGrid.PathChanged += EMCShallowGridFile_PathChanged;
            EMCDeepGrid.PathChanged += EMCDeepGrid_PathChanged;
            ShapeFile.PathChanged += ShapeFile_PathChanged;

            // The Add grids start unchecked with an entry of 0.0, and the Average grids start
            // checked with 1.0.
            EMCShallowAddGrid = new SWATMapsWorkFlowCheckBoxEntryViewButton("EMCShallowAddGrid", false, 0.0, state);
            this.TrackForDisposal(EMCShallowAddGrid);
            EMCDeepAddGrid = new SWATMapsWorkFlowCheckBoxEntryViewButton("EMCDeepAddGrid", false, 0.0, state);
            this.TrackForDisposal(EMCDeepAddGrid);
            EMCShallowAverageGrid = new SWATMapsWorkFlowCheckBoxEntryViewButton("EMCShallowAverageGrid", true, 1.0, state);
            this.TrackForDisposal(EMCShallowAverageGrid);
            EMCDeepAverageGrid = new SWATMapsWorkFlowCheckBoxEntryViewButton("EMCDeepAverageGrid", true, 1.0, state);
            this.TrackForDisposal(EMCDeepAverageGrid);
            EMCShallowEmcDeepMergeGrid = new SWATMapsWorkFlowCheckBoxViewButton("EMCShallowEmcDeepMergeGrid", true, state);
            this.TrackForDisposal(EMCShallowEmcDeepMergeGrid);
            EMCShallowEmcDeepMergeChosenGrid = new SWATMapsWorkFlowDescriptionViewButton("EMCShallowEmcDeepMergeChosenGrid", state);
            this.TrackForDisposal(EMCShallowEmcDeepMergeChosenGrid);
            // Both repeat controls start checked with an integer entry of 10.
            LidarLMRExportLandformRepeatGrid = new SWATMapsWorkFlowCheckBoxIntegerEntryViewButton("LidarLMRExportLandformRepeatGrid", true, 10, state);
            this.TrackForDisposal(LidarLMRExportLandformRepeatGrid);
            LidarLMRExportLandformAlternativeRepeat = new SWATMapsWorkFlowCheckBoxIntegerEntryViewButton("LidarLMRExportLandformAlternativeRepeat", true, 10, state);
            this.TrackForDisposal(LidarLMRExportLandformAlternativeRepeat);
            // The save controls take the path they write to, relative to the field folder. The
            // following lines give each of them the Grid of the control whose output it saves.
            EMCShallowEmcDeepMergeSaveGrid = new SWATMapsWorkFlowCheckBoxViewButtonPath("EMCShallowEmcDeepMergeSaveGrid", true, @"MapsData\EMC.grd", state);
            // The save control receives the chosen merge grid's Grid. The same pattern pairs
            // export landform, repeat, alternative repeat, RLT, and the two salinity overlays with
            // their save controls.
            EMCShallowEmcDeepMergeSaveGrid.Grid = EMCShallowEmcDeepMergeChosenGrid.Grid;
            this.TrackForDisposal(EMCShallowEmcDeepMergeSaveGrid);
            LidarTopographyExportLandform = new SWATMapsWorkFlowDescriptionViewButton("LidarLMRExportLandform", state);
            this.TrackForDisposal(LidarTopographyExportLandform);
            // Starts unchecked with an E.BRANELOR path. updateExportGridFilename replaces both
            // once a classification is selected.
            LidarLMRExportLandformGridSaveGrid = new SWATMapsWorkFlowCheckBoxViewButtonPath("LidarTopographyExportLandform", false, @"MapsData\TopographyModeller\E.BRANELOR.grd", state);
            LidarLMRExportLandformGridSaveGrid.Grid = LidarTopographyExportLandform.Grid;
            this.TrackForDisposal(LidarLMRExportLandformGridSaveGrid);
            LidarGridLMRExportLandformRepeatSaveGrid = new SWATMapsWorkFlowCheckBoxViewButtonPath("LidarGridLMRExportLandformRepeatSaveGrid", true, @"MapsData\TopographyModeller\BRANELOR.grd", state);
            LidarGridLMRExportLandformRepeatSaveGrid.Grid = LidarLMRExportLandformRepeatGrid.Grid;
            this.TrackForDisposal(LidarGridLMRExportLandformRepeatSaveGrid);
            // The starting path is replaced by updateAlternateGridFilename when the classification
            // is set.
            LidarLMRExportLandformAlternative = new SWATMapsWorkFlowCheckBoxViewButtonPath("LidarLMRExportLandformAlternative", false, @"MapsData\TopographyModeller\E.BRANELOR2.grd", state);
            this.TrackForDisposal(LidarLMRExportLandformAlternative);
            LidarLMRExportLandformAlternativeRepeatSaveGrid = new SWATMapsWorkFlowCheckBoxViewButtonPath("LidarLMRExportLandformAlternativeRepeatSaveGrid", false, @"MapsData\TopographyModeller\BRANELOR2.grd", state);
            LidarLMRExportLandformAlternativeRepeatSaveGrid.Grid = LidarLMRExportLandformAlternativeRepeat.Grid;
            this.TrackForDisposal(LidarLMRExportLandformAlternativeRepeatSaveGrid);
            // The entry starts at 0.1, and the BreakPoint setter overwrites it whenever a
            // breakpoint value is assigned.
            EMCShallowEmcDeepMergeRLTGrid = new SWATMapsWorkFlowCheckBoxEntryViewButton("EMCShallowEmcDeepMergeRLTGrid", true, 0.1, state);
            this.TrackForDisposal(EMCShallowEmcDeepMergeRLTGrid);
            // The arguments are the Remove, Homogenize and HomogenizeFill names, a fourth name
            // that is null here and filled only for FamSparseRLT_RHFS, the save name, the save
            // checkbox state and the save path.
            LidarLMRExportLandformRepeatRGTGrid_RHFS = new SWATMapsWorkFlowRemoveHomogenizeFillSave("LidarLMRExportLandformRepeatRGTGrid_RHFS_Remove", "LidarLMRExportLandformRepeatRGTGrid_RHFS_Homogenize", "LidarLMRExportLandformRepeatRGTGrid_RHFS_HomogenizeFill", null, "LidarLMRExportLandformRepeatRGTGrid_RHFS_Save", true, @"ModData\BRANELOR1.5.grd", state);
            // This Remove value is written into the homogenize-fill save filename. With LM
            // Features it yields ModData\BRANELOR1.35.grd, which replaces the 1.5 name given
            // above.
            LidarLMRExportLandformRepeatRGTGrid_RHFS.Remove.EntryValue = 1.35;
            this.TrackForDisposal(LidarLMRExportLandformRepeatRGTGrid_RHFS);
            // Subscribed after the entry value is set, so only later edits to Remove recompute the
            // save filename.
            LidarLMRExportLandformRepeatRGTGrid_RHFS.Remove.PropertyChanged += LidarLMRExportLandformRepeatRGTGrid_RHFS_Remove_PropertyChanged;
            DepressionsSparseRLTGrid_RHFS = new SWATMapsWorkFlowRemoveHomogenizeFillSave("DepressionsSparseRLTGrid_RHFS_Remove", "DepressionsSparseRLTGrid_RHFS_Homogenize", "DepressionsSparseRLTGrid_RHFS_HomogenizeFill", null, "DepressionsSparseRLTGrid_RHFS_Save", true, @"ModData\DepressionsFilled.grd", state);
            DepressionsSparseRLTGrid_RHFS.Remove.EntryValue = 0.1;
            this.TrackForDisposal(DepressionsSparseRLTGrid_RHFS);
            // Starts with its save unchecked and keeps the control's default Remove value.
            LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS = new SWATMapsWorkFlowRemoveHomogenizeFillSave("LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS_Remove", "LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS_Homogenize", "LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS_HomogenizeFill", null, "LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS_Save", false, @"ModData\BRANELOR21.5.grd", state);
            this.TrackForDisposal(LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS);
            LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.Remove.PropertyChanged += LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFSRemove_PropertyChanged;
            // The only RHFS that passes all five names. Its Remove entry is 10, and both fill
            // entries are 5.
            FamSparseRLT_RHFS = new SWATMapsWorkFlowRemoveHomogenizeFillSave("FamSparseRLT_RHFS_Remove", "FamSparseRLT_RHFS_Homogenize", "FamSparseRLT_RHFS_HomogenizeFill", "FamSparseRLT_RHFS_HomogenizeFillFill", "FamSparseRLT_RHFS_Save", true, @"ModData\FA-Main.grd", state);
            FamSparseRLT_RHFS.Remove.EntryValue = 10;
            FamSparseRLT_RHFS.RemoveHomogenizeFill.EntryValue = 5;
            FamSparseRLT_RHFS.HomogenizeFillFill.EntryValue = 5;
            this.TrackForDisposal(FamSparseRLT_RHFS);
            EMCShallowEmcDeepMergeRLTFillSaveGrid = new SWATMapsWorkFlowCheckBoxViewButtonPath("EMCShallowEmcDeepMergeRLTFillSaveGrid", true, @"ModData\Salinity.grd", state);
            EMCShallowEmcDeepMergeRLTFillSaveGrid.Grid = EMCShallowEmcDeepMergeRLTGrid.Grid;
            this.TrackForDisposal(EMCShallowEmcDeepMergeRLTFillSaveGrid);
            // Overlay controls start checked except OverlayEMCFAM.
            OverlayEMCLMF = new SWATMapsWorkFlowCheckBoxViewButton("OverlayEMCLMF", true, state);
            this.TrackForDisposal(OverlayEMCLMF);
            OverlayEMCLMFSalinity = new SWATMapsWorkFlowCheckBoxViewButton("OverlayEMCLMFSalinity", true, state);
            this.TrackForDisposal(OverlayEMCLMFSalinity);
            OverlayEMCLMFSalinitySave = new SWATMapsWorkFlowCheckBoxViewButtonPath("OverlayEMCLMFSalinitySave", true, @"ModData\EMCModLM.grd", state);
            OverlayEMCLMFSalinitySave.Grid = OverlayEMCLMFSalinity.Grid;
            this.TrackForDisposal(OverlayEMCLMFSalinitySave);
            OverlayEMCFAM = new SWATMapsWorkFlowCheckBoxViewButton("OverlayEMCFAM", false, state);
            this.TrackForDisposal(OverlayEMCFAM);
            OverlayEMCFAMDepressions = new SWATMapsWorkFlowCheckBoxViewButton("OverlayEMCFAMDepressions", true, state);
            this.TrackForDisposal(OverlayEMCFAMDepressions);
            OverlayEMCFAMDepressionsSalinity = new SWATMapsWorkFlowCheckBoxViewButton("OverlayEMCFAMDepressionsSalinity", true, state);
            this.TrackForDisposal(OverlayEMCFAMDepressionsSalinity);
            OverlayEMCFAMDepressionsSalinitySave = new SWATMapsWorkFlowCheckBoxViewButtonPath("OverlayEMCFAMDepressionsSalinitySave", true, @"ModData\EMCMod.grd", state);
            OverlayEMCFAMDepressionsSalinitySave.Grid = OverlayEMCFAMDepressionsSalinity.Grid;
            this.TrackForDisposal(OverlayEMCFAMDepressionsSalinitySave);
            
            // Marshalled to the UI thread. The merge choice is written to its backing field, so
            // its three filename updates are skipped here and run later in
            // attemptAutoCompleteLayerPrepTab. The classification goes through its setter, so its
            // seven filename updates run now.
            RunOnUIThread(() =>
            {
                _selectedEMCShallowEmcDeepMergeGrid = EMCShallowEmcDeepMergeGrids[0];
                RaisePropertyChanged("SelectedEMCShallowEmcDeepMergeGrid");
                SelectedLidarTopographyExportLandformGridClassification = LidarTopographyExportLandformGridClassification[0];
                // ContinueCommand exists only after this point and is replaced on every
                // RefreshState.
                ContinueCommand = new AsyncCommand(ExecuteContinueCommandAsync, CanExecuteContinueCommand);
                RaisePropertyChanged("ContinueCommand");
            });

            // The choice lists are handed to TrackForDisposal along with the controls.
            TrackForDisposal(EMCShallowEmcDeepMergeGrids);
            TrackForDisposal(LidarTopographyExportLandformGridClassification);

            // Setting the classification above calls the alternative homogenize-fill filename
            // update with setSaveToYes true, which checks this box. This line leaves it unchecked
            // by default.
            LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.HomogenizeFillSave.IsChecked = false;

            // Overrides the constructor's true, so low-memory mode starts off once the controls
            // exist.
            LowMemoryMode = false;
            YesUpdateLogistics = true;
            // Overwrite is true, so every input path is replaced by whatever ExistingGridLocator
            // finds in the field folder, including a blank result.
            attemptAutoCompleteLayerPrepTab(true);
        }

        /// <summary>
        /// When the field hierarchy refreshes, only blank input paths are filled, so paths the user
        /// already picked are kept.
        /// </summary>
        void FieldSelection_HierarchyRefreshed(object sender, EventArgs e)
        {
            attemptAutoCompleteLayerPrepTab(false);
        }

        /// <summary>
        /// Called from SetField on every field change. It clears results, the shapefile and both
        /// areas, empties the grids and resets progress. It ends any run in progress, then refills
        /// the input paths for the new field.
        /// </summary>
        public void Reset()
        {
            LayerPrepResults.Clear();

            // Clearing the path raises the shapefile handler, which also nulls GPSArea and
            // NominalArea.
            ShapeFile.Path = string.Empty;
            // With a null area, UpdateBillingAcres leaves BillingArea unchanged.
            GPSArea = null;
            // A null nominal area sets NominalAreaInvalid to true through
            // RefreshNominalAreaInValid.
            NominalArea = null;

            ClearGrids(); 
            ProgressBarProgress = 0;
            
            // Calls CompleteRun directly rather than CancelRun, so it does not wait for a running
            // continue step to finish.
            if (_isCancelable)
                CompleteRun("Tab/Field changed - run cancelled");

            attemptAutoCompleteLayerPrepTab(true);
        }

        public SWATMapsWorkFlowState State { get; set; }
        public SWATMapsWorkFlowFileSelection LidarGridFile
        {
            get => _lidarGridFile;
            set
            {
                // Assigning a control equal to the current one returns early without a change
                // notification. The same guard is used by every control property below.
                if (Equals(value, _lidarGridFile)) return;

                _lidarGridFile = value;
                RaisePropertyChanged(nameof(LidarGridFile));
            }
        }
        public SWATMapsWorkFlowFileSelectionAutoGenerate DepressionsGridFile
        {
            get => _depressionsGridFile;
            set
            {
                if (Equals(value, _depressionsGridFile)) return;

                _depressionsGridFile = value;
                RaisePropertyChanged(nameof(DepressionsGridFile));
            }
        }
        public SWATMapsWorkFlowFileSelectionAutoGenerate FlowAccumulationGridFile
        {
            get => _flowAccumulationGridFile;
            set
            {
                if (Equals(value, _flowAccumulationGridFile)) return;

                _flowAccumulationGridFile = value;
                RaisePropertyChanged(nameof(FlowAccumulationGridFile));
            }
        }
        public SWATMapsWorkFlowFileSelection EMCShallowGrid
        {
            get => _emcShallowGrid;
            set
            {
                if (Equals(value, _emcShallowGrid)) return;

                _emcShallowGrid = value;
                RaisePropertyChanged(nameof(EMCShallowGrid));
            }
        }
        public SWATMapsWorkFlowFileSelection EMCDeepGrid
        {
            get => _emcDeepGrid;
            set
            {
                if (Equals(value, _emcDeepGrid)) return;

                _emcDeepGrid = value;
                RaisePropertyChanged(nameof(EMCDeepGrid));
            }
        }
        public SWATMapsWorkFlowFileSelection ShapeFile
        {
            get => _shapeFile;
            set
            {
                if (Equals(value, _shapeFile)) return;

                _shapeFile = value;
                RaisePropertyChanged(nameof(ShapeFile));
            }
        }
        /// <summary>
        /// Removes the handlers added in GenerateLayerPrep. Any exception, for example a null State
        /// when Load never ran, skips the remaining unsubscriptions but still reaches base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                State.FieldSelectorViewModel.HierarchyRefreshed -= FieldSelection_HierarchyRefreshed;

                LidarGridFile.PathChanged -= LidarGridFile_PathChanged;
                DepressionsGridFile.PathChanged -= DepressionsGridFile_PathChanged;
                FlowAccumulationGridFile.PathChanged -= FlowAccumulationGridFile_PathChanged;
                EMCShallowGrid.PathChanged -= EMCShallowGridFile_PathChanged;
                EMCDeepGrid.PathChanged -= EMCDeepGrid_PathChanged;

                ShapeFile.PathChanged -= ShapeFile_PathChanged;

                LidarLMRExportLandformRepeatRGTGrid_RHFS.Remove.PropertyChanged -= LidarLMRExportLandformRepeatRGTGrid_RHFS_Remove_PropertyChanged;
                LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.Remove.PropertyChanged -= LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFSRemove_PropertyChanged;
            }
            catch { }

            base.Dispose();
        }
       

        public bool ShowParameters
        {
            get => _showParameters;
            set
            {
                _showParameters = value;
                RaisePropertyChanged("ShowParameters");
            }
        }
        /// <summary>
        /// Read by PostProcessing to decide whether the field work order is updated.
        /// GenerateLayerPrep sets it to true.
        /// </summary>
        public bool YesUpdateLogistics
        {
            get => _yesUpdateLogistics;
            set
            {
                _yesUpdateLogistics = value;
                RaisePropertyChanged("YesUpdateLogistics");
            }
        }
        public bool UseLMRDepFAMs
        {
            get => _useLMRDepFAMs;
            set
            {
                _useLMRDepFAMs = value;
                RaisePropertyChanged("UseLMRDepFAMs");
            }
        }
        /// <summary>
        /// The constructor defaults are grid size 5.0, pit area 10, pit depth .15, downslope and
        /// upslope areas 300, and watersheds "YES".
        /// </summary>
        public double LMRGridSize
        {
            get => _lmrGridSize;
            set
            {
                _lmrGridSize = value;
                RaisePropertyChanged("LMRGridSize");
            }
        }
        public double LMRPitArea
        {
            get => _lmrPitArea;
            set
            {
                _lmrPitArea = value;
                RaisePropertyChanged("LMRPitArea");
            }
        }
        public double LMRPitDepth
        {
            get => _lmrPitDepth;
            set
            {
                _lmrPitDepth = value;
                RaisePropertyChanged("LMRPitDepth");
            }
        }
        public double LMRDownslopeArea
        {
            get => _lmrDownslopeArea;
            set
            {
                _lmrDownslopeArea = value;
                RaisePropertyChanged("LMRDownslopeArea");
            }
        }
        public double LMRUpslopeArea
        {
            get => _lmrUpslopeArea;
            set
            {
                _lmrUpslopeArea = value;
                RaisePropertyChanged("LMRUpslopeArea");
            }
        }
        public string LMRGenerateWatersheds
        {
            get => _lmrGenerateWatersheds;
            set
            {
                _lmrGenerateWatersheds = value;
                RaisePropertyChanged("LMRGenerateWatersheds");
            }
        }
        /// <summary>
        /// Set to true when the run phase finishes its steps, exposing the breakpoint and continue
        /// controls. Set back to false as soon as continuing starts.
        /// </summary>
        public bool ShowBreakPointContinueSection
        {
            get => _showBreakPointContinueSection;
            set
            {
                _showBreakPointContinueSection = value;
                RaisePropertyChanged("ShowBreakPointContinueSection");
            }
        }

        /// <summary>
        /// The attribute names ValidateNominalArea as this property's validator. The setter also
        /// recomputes the invalid flag on each assignment.
        /// </summary>
        [ValidateMethod("ValidateNominalArea")]
        public int? NominalArea
        {
            get => _nominalArea;
            set
            {
                this.SetProperty(ref _nominalArea, value);
                RefreshNominalAreaInValid();
            }
        }
        /// <summary>
        /// Returns an empty string when valid. A null nominal area fails. Otherwise it is compared
        /// only when a GPS area exists: with GPSArea 120.4, a nominal area of 120 fails and 121
        /// passes.
        /// </summary>
        public string ValidateNominalArea()
        {
            var retval = string.Empty;

            if (NominalArea == null)
                retval = "Must be filled in.";
            else if(GPSArea != null)
                if (NominalArea < GPSArea)
                    retval = "Must be greater than the calculated GPS area value.";

            return retval;
        }
        /// <summary>
        /// The same rule as ValidateNominalArea, reduced to a flag. Null counts as invalid, and a
        /// nominal area is invalid only when it is below a known GPS area.
        /// </summary>
        void RefreshNominalAreaInValid()
        {
            bool retval;
            // GPSArea has no refresh call of its own, so this flag is recomputed only when
            // NominalArea is assigned.
            if (NominalArea != null)
                retval = GPSArea != null && NominalArea < GPSArea;
            else
                retval = true;

            NominalAreaInvalid = retval;
        } 
        public bool NominalAreaInvalid
        {
            get => _nominalAreaInvalid;
            set
            {
                _nominalAreaInvalid = value;
                RaisePropertyChanged("NominalAreaInvalid");
            }
        }

        /// <summary>
        /// The attribute names ValidateBreakPoint as this property's validator.
        /// </summary>
        [ValidateMethod("ValidateBreakPoint")]
        public double? BreakPoint
        {
            get => _breakPoint;
            set
            {
                SetProperty(ref _breakPoint, value);

                // A non-null value is copied into the merge RLT entry and into the
                // RemoveHomogenize entry of all four RHFS controls. For example, 0.8 sets all five
                // to 0.8. Null, as from CompleteRun, leaves them untouched.
                if (_breakPoint.HasValue)
                {
                    EMCShallowEmcDeepMergeRLTGrid.EntryValue = _breakPoint.Value;
                    DepressionsSparseRLTGrid_RHFS.RemoveHomogenize.EntryValue = _breakPoint.Value;
                    FamSparseRLT_RHFS.RemoveHomogenize.EntryValue = _breakPoint.Value;
                    LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenize.EntryValue = _breakPoint.Value;
                    LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.RemoveHomogenize.EntryValue = _breakPoint.Value;
                }
            }
        }
        /// <summary>
        /// Checks only while a run is cancelable, so the null breakpoint left by CompleteRun never
        /// shows an error. The bounds .01 and 5 are both accepted: 5 passes and 5.01 fails.
        /// </summary>
        public string ValidateBreakPoint()
        {
            var retval = string.Empty;

            if (IsCancelable)
            {
                if (BreakPoint == null)
                    retval = "Must be filled in.";
                else if (BreakPoint < .01 || BreakPoint > 5)
                    retval = "Outside of the acceptable range of .01 to 5";
            }
            return retval;
        }

        public int EMCShallowEmcDeepMergeGridBasePercentage
        {
            get => _emcShallowEmcDeepMergeGridBasePercentage;
            set
            {
                _emcShallowEmcDeepMergeGridBasePercentage = value;
                RaisePropertyChanged("EMCShallowEmcDeepMergeGridBasePercentage");
            }
        }
        public int EMCShallowEmcDeepMergeGridOverlayPercentage
        {
            get => _emcShallowEmcDeepMergeGridOverlayPercentage;
            set
            {
                _emcShallowEmcDeepMergeGridOverlayPercentage = value;
                RaisePropertyChanged("EMCShallowEmcDeepMergeGridOverlayPercentage");
            }
        }
        public int LidarLMRExportLandformRepeatSmoothGridRadius
        {
            get => _lidarLMRExportLandformRepeatSmoothGridRadius;
            set
            {
                _lidarLMRExportLandformRepeatSmoothGridRadius = value;
                RaisePropertyChanged("LidarLMRExportLandformRepeatSmoothGridRadius");
            }
        }
        public int LidarLMRExportLandformAlternativeRepeatSmoothGridRadius
        {
            get => _lidarLMRExportLandformAlternativeRepeatSmoothGridRadius;
            set
            {
                _lidarLMRExportLandformAlternativeRepeatSmoothGridRadius = value;
                RaisePropertyChanged("LidarLMRExportLandformAlternativeRepeatSmoothGridRadius");
            }
        }

        public BindingList<string> EMCShallowEmcDeepMergeGrids { get; set; }

        /// <summary>
        /// A real change recomputes the three save paths whose names include the merge choice. The
        /// change notification is raised even when the value is the same.
        /// </summary>
        public string SelectedEMCShallowEmcDeepMergeGrid
        {
            get => _selectedEMCShallowEmcDeepMergeGrid;
            set
            {
                if (_selectedEMCShallowEmcDeepMergeGrid != value)
                {
                    _selectedEMCShallowEmcDeepMergeGrid = value;
                    updateemcShallowEmcDeepMergeAverageSaveGridFilename();
                    updateoverlayEMCLMFSalinitySaveFilename();
                    updateoverlayEMCFAMDepressionsSalinitySaveFilename();
                }
                RaisePropertyChanged("SelectedEMCShallowEmcDeepMergeGrid");
            }
        }
        public BindingList<string> LidarTopographyExportLandformGridClassification { get; set; }
        /// <summary>
        /// A real change recomputes all seven filenames that depend on LM Features versus LM2
        /// Features, and checks the alternative homogenize-fill save again by passing true.
        /// </summary>
        public string SelectedLidarTopographyExportLandformGridClassification
        {
            get => _selectedLidarTopographyExportLandformGridClassification;
            set
            {
                if (_selectedLidarTopographyExportLandformGridClassification != value)
                {
                    _selectedLidarTopographyExportLandformGridClassification = value;

                    updateExportGridFilename();
                    updateAlternateGridFilename();
                    updatelidarGridLMRExportLandformRepeatSaveGridFilename();
                    updatelidarLMRExportLandformRepeatRGTHomogenizeFillSaveFilename();
                    updateoverlayEMCLMFSalinitySaveFilename();
                    updatelidarLMRExportLandformAlternativeRepeatSaveGridFilename();
                    updatelidarLMRExportLandformAlternativeRepeatRGTHomogenizeFillSaveGridFilename(true);
                }
                RaisePropertyChanged("SelectedLidarTopographyExportLandformGridClassification");
            }
        }
        public SWATMapsWorkFlowCheckBoxEntryViewButton EMCShallowAddGrid
        {
            get => _emcShallowAddGrid;
            set
            {
                if (Equals(value, _emcShallowAddGrid)) return;

                _emcShallowAddGrid = value;
                RaisePropertyChanged(nameof(EMCShallowAddGrid));
            }
        }
        public SWATMapsWorkFlowCheckBoxEntryViewButton EMCDeepAddGrid
        {
            get => _emcDeepAddGrid;
            set
            {
                if (Equals(value, _emcDeepAddGrid)) return;

                _emcDeepAddGrid = value;
                RaisePropertyChanged(nameof(EMCDeepAddGrid));
            }
        }
        public SWATMapsWorkFlowCheckBoxEntryViewButton EMCShallowAverageGrid
        {
            get => _emcShallowAverageGrid;
            set
            {
                if (Equals(value, _emcShallowAverageGrid)) return;

                _emcShallowAverageGrid = value;
                RaisePropertyChanged(nameof(EMCShallowAverageGrid));
            }
        }
        public SWATMapsWorkFlowCheckBoxEntryViewButton EMCDeepAverageGrid
        {
            get => _emcDeepAverageGrid;
            set
            {
                if (Equals(value, _emcDeepAverageGrid)) return;

                _emcDeepAverageGrid = value;
                RaisePropertyChanged(nameof(EMCDeepAverageGrid));
            }
        }
        public SWATMapsWorkFlowCheckBoxViewButton EMCShallowEmcDeepMergeGrid
        {
            get => _emcShallowEmcDeepMergeGrid;
            set
            {
                if (Equals(value, _emcShallowEmcDeepMergeGrid)) return;

                _emcShallowEmcDeepMergeGrid = value;
                RaisePropertyChanged(nameof(EMCShallowEmcDeepMergeGrid));
            }
        }
        public SWATMapsWorkFlowDescriptionViewButton EMCShallowEmcDeepMergeChosenGrid
        {
            get => _emcShallowEmcDeepMergeChosenGrid;
            set
            {
                if (Equals(value, _emcShallowEmcDeepMergeChosenGrid)) return;

                _emcShallowEmcDeepMergeChosenGrid = value;
                RaisePropertyChanged(nameof(EMCShallowEmcDeepMergeChosenGrid));
            }
        }
        public SWATMapsWorkFlowCheckBoxIntegerEntryViewButton LidarLMRExportLandformRepeatGrid
        {
            get => _lidarLmrExportLandformRepeatGrid;
            set
            {
                if (Equals(value, _lidarLmrExportLandformRepeatGrid)) return;

                _lidarLmrExportLandformRepeatGrid = value;
                RaisePropertyChanged(nameof(LidarLMRExportLandformRepeatGrid));
            }
        }
        public SWATMapsWorkFlowCheckBoxIntegerEntryViewButton LidarLMRExportLandformAlternativeRepeat
        {
            get => _lidarLmrExportLandformAlternativeRepeat;
            set
            {
                if (Equals(value, _lidarLmrExportLandformAlternativeRepeat)) return;

                _lidarLmrExportLandformAlternativeRepeat = value;
                RaisePropertyChanged(nameof(LidarLMRExportLandformAlternativeRepeat));
            }
        }
        public SWATMapsWorkFlowCheckBoxViewButtonPath EMCShallowEmcDeepMergeSaveGrid
        {
            get => _emcShallowEmcDeepMergeSaveGrid;
            set
            {
                if (Equals(value, _emcShallowEmcDeepMergeSaveGrid)) return;

                _emcShallowEmcDeepMergeSaveGrid = value;
                RaisePropertyChanged(nameof(EMCShallowEmcDeepMergeSaveGrid));
            }
        }
        public SWATMapsWorkFlowCheckBoxViewButtonPath OverlayEMCLMFSalinitySave
        {
            get => _overlayEmclmfSalinitySave;
            set
            {
                if (Equals(value, _overlayEmclmfSalinitySave)) return;

                _overlayEmclmfSalinitySave = value;
                RaisePropertyChanged(nameof(OverlayEMCLMFSalinitySave));
            }
        }
        public SWATMapsWorkFlowDescriptionViewButton LidarTopographyExportLandform
        {
            get => _lidarTopographyExportLandform;
            set
            {
                if (Equals(value, _lidarTopographyExportLandform)) return;

                _lidarTopographyExportLandform = value;
                RaisePropertyChanged(nameof(LidarTopographyExportLandform));
            }
        }
        public SWATMapsWorkFlowCheckBoxViewButtonPath LidarLMRExportLandformGridSaveGrid
        {
            get => _lidarLmrExportLandformGridSaveGrid;
            set
            {
                if (Equals(value, _lidarLmrExportLandformGridSaveGrid)) return;

                _lidarLmrExportLandformGridSaveGrid = value;
                RaisePropertyChanged(nameof(LidarLMRExportLandformGridSaveGrid));
            }
        }
        public SWATMapsWorkFlowCheckBoxViewButtonPath LidarGridLMRExportLandformRepeatSaveGrid
        {
            get => _lidarGridLmrExportLandformRepeatSaveGrid;
            set
            {
                if (Equals(value, _lidarGridLmrExportLandformRepeatSaveGrid)) return;

                _lidarGridLmrExportLandformRepeatSaveGrid = value;
                RaisePropertyChanged(nameof(LidarGridLMRExportLandformRepeatSaveGrid));
            }
        }
        public SWATMapsWorkFlowCheckBoxViewButtonPath LidarLMRExportLandformAlternative
        {
            get => _lidarLmrExportLandformAlternative;
            set
            {
                if (Equals(value, _lidarLmrExportLandformAlternative)) return;

                _lidarLmrExportLandformAlternative = value;
                RaisePropertyChanged(nameof(LidarLMRExportLandformAlternative));
            }
        }
        public SWATMapsWorkFlowCheckBoxViewButtonPath LidarLMRExportLandformAlternativeRepeatSaveGrid
        {
            get => _lidarLmrExportLandformAlternativeRepeatSaveGrid;
            set
            {
                if (Equals(value, _lidarLmrExportLandformAlternativeRepeatSaveGrid)) return;

                _lidarLmrExportLandformAlternativeRepeatSaveGrid = value;
                RaisePropertyChanged(nameof(LidarLMRExportLandformAlternativeRepeatSaveGrid));
            }
        }
        public SWATMapsWorkFlowCheckBoxViewButtonPath OverlayEMCFAMDepressionsSalinitySave
        {
            get => _overlayEmcfamDepressionsSalinitySave;
            set
            {
                if (Equals(value, _overlayEmcfamDepressionsSalinitySave)) return;

                _overlayEmcfamDepressionsSalinitySave = value;
                RaisePropertyChanged(nameof(OverlayEMCFAMDepressionsSalinitySave));
            }
        }
        public SWATMapsWorkFlowCheckBoxEntryViewButton EMCShallowEmcDeepMergeRLTGrid
        {
            get => _emcShallowEmcDeepMergeRltGrid;
            set
            {
                if (Equals(value, _emcShallowEmcDeepMergeRltGrid)) return;

                _emcShallowEmcDeepMergeRltGrid = value;
                RaisePropertyChanged(nameof(EMCShallowEmcDeepMergeRLTGrid));
            }
        }
        public SWATMapsWorkFlowRemoveHomogenizeFillSave LidarLMRExportLandformRepeatRGTGrid_RHFS
        {
            get => _lidarLmrExportLandformRepeatRgtGridRhfs;
            set
            {
                if (Equals(value, _lidarLmrExportLandformRepeatRgtGridRhfs)) return;

                _lidarLmrExportLandformRepeatRgtGridRhfs = value;
                RaisePropertyChanged(nameof(LidarLMRExportLandformRepeatRGTGrid_RHFS));
            }
        }
        public SWATMapsWorkFlowRemoveHomogenizeFillSave DepressionsSparseRLTGrid_RHFS
        {
            get => _depressionsSparseRltGridRhfs;
            set
            {
                if (Equals(value, _depressionsSparseRltGridRhfs)) return;

                _depressionsSparseRltGridRhfs = value;
                RaisePropertyChanged(nameof(DepressionsSparseRLTGrid_RHFS));
            }
        }
        public SWATMapsWorkFlowRemoveHomogenizeFillSave LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS
        {
            get => _lidarLmrExportLandformAlternativeRepeatRgtGridRhfs;
            set
            {
                if (Equals(value, _lidarLmrExportLandformAlternativeRepeatRgtGridRhfs)) return;

                _lidarLmrExportLandformAlternativeRepeatRgtGridRhfs = value;
                RaisePropertyChanged(nameof(LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS));
            }
        }
        public SWATMapsWorkFlowRemoveHomogenizeFillSave FamSparseRLT_RHFS
        {
            get => _famSparseRltRhfs;
            set
            {
                if (Equals(value, _famSparseRltRhfs)) return;

                _famSparseRltRhfs = value;
                RaisePropertyChanged(nameof(FamSparseRLT_RHFS));
            }
        }
        public SWATMapsWorkFlowCheckBoxViewButtonPath EMCShallowEmcDeepMergeRLTFillSaveGrid
        {
            get => _emcShallowEmcDeepMergeRltFillSaveGrid;
            set
            {
                if (Equals(value, _emcShallowEmcDeepMergeRltFillSaveGrid)) return;

                _emcShallowEmcDeepMergeRltFillSaveGrid = value;
                RaisePropertyChanged(nameof(EMCShallowEmcDeepMergeRLTFillSaveGrid));
            }
        }
        public SWATMapsWorkFlowCheckBoxViewButton OverlayEMCLMF
        {
            get => _overlayEmclmf;
            set
            {
                if (Equals(value, _overlayEmclmf)) return;

                _overlayEmclmf = value;
                RaisePropertyChanged(nameof(OverlayEMCLMF));
            }
        }
        public SWATMapsWorkFlowCheckBoxViewButton OverlayEMCLMFHalfway
        {
            get => _overlayEmclmfHalfway;
            set
            {
                if (Equals(value, _overlayEmclmfHalfway)) return;

                _overlayEmclmfHalfway = value;
                RaisePropertyChanged(nameof(OverlayEMCLMFHalfway));
            }
        }
        public SWATMapsWorkFlowCheckBoxViewButton OverlayEMCLMFSalinity
        {
            get => _overlayEmclmfSalinity;
            set
            {
                if (Equals(value, _overlayEmclmfSalinity)) return;

                _overlayEmclmfSalinity = value;
                RaisePropertyChanged(nameof(OverlayEMCLMFSalinity));
            }
        }
        public SWATMapsWorkFlowCheckBoxViewButton OverlayEMCFAM
        {
            get => _overlayEmcfam;
            set
            {
                if (Equals(value, _overlayEmcfam)) return;

                _overlayEmcfam = value;
                RaisePropertyChanged(nameof(OverlayEMCFAM));
            }
        }
        public SWATMapsWorkFlowCheckBoxViewButton OverlayEMCFAMDepressions
        {
            get => _overlayEmcfamDepressions;
            set
            {
                if (Equals(value, _overlayEmcfamDepressions)) return;

                _overlayEmcfamDepressions = value;
                RaisePropertyChanged(nameof(OverlayEMCFAMDepressions));
            }
        }
        public SWATMapsWorkFlowCheckBoxViewButton OverlayEMCFAMDepressionsSalinity
        {
            get => _overlayEmcfamDepressionsSalinity;
            set
            {
                if (Equals(value, _overlayEmcfamDepressionsSalinity)) return;

                _overlayEmcfamDepressionsSalinity = value;
                RaisePropertyChanged(nameof(OverlayEMCFAMDepressionsSalinity));
            }
        }
        /// <summary>
        /// Every assignment, including null, recalculates BillingArea through UpdateBillingAcres.
        /// </summary>
        public double? GPSArea
        {
            get => _GPSArea;
            set
            {
                _GPSArea = value;
                RaisePropertyChanged("GPSArea");
                UpdateBillingAcres();
            }
        }
        public string BillingMethod
        {
            get => _billingMethod;
            set
            {
                _billingMethod = value;
                // "All" and "New" force demo billing to "None", which zeroes DemoArea. "Custom"
                // leaves demo billing as it is.
                switch (_billingMethod)
                {
                    case "All":
                    case "New":
                        DemoBillingMethod = "None";
                        break;
                }

                RaisePropertyChanged("ShowCustomBillingField");
                RaisePropertyChanged("BillingMethod");
                UpdateBillingAcres();
            }
        }
        public string DemoBillingMethod
        {
            get => _demoBillingMethod;
            set
            {
                _demoBillingMethod = value;
                // Here GPSArea must have a value, because "All" reads GPSArea.Value. For example,
                // an area of 152.36 becomes DemoArea 152.4 and BillingArea 0.0.
                switch (_demoBillingMethod)
                {
                    case "None":
                        DemoArea = 0.0;
                        break;
                    case "All":
                        DemoArea = Math.Round(GPSArea.Value, 1);
                        BillingArea = 0.0;
                        break;
                    // Custom demo billing forces custom billing. The BillingMethod setter does not
                    // reset demo billing for "Custom", so the two setters do not loop.
                    case "Custom":
                        BillingMethod = "Custom";
                        RaisePropertyChanged("ShowCustomBillingField");
                        break;
                }

                RaisePropertyChanged("ShowDemoCustomBillingField");
                RaisePropertyChanged("DemoBillingMethod");
                // For "All" this repeats the demo and billing assignment made above, so the final
                // values are the same.
                UpdateDemoAcres();
            }
        }
        public bool ShowCustomBillingField
        {
            get => BillingMethod == "Custom";
        }
        public bool ShowDemoCustomBillingField
        {
            get => DemoBillingMethod == "Custom";
        }
        public double BillingArea
        {
            get => _billingArea;
            set
            {
                // Precondition: _GPSArea must have a value when BillingArea is assigned, because
                // the check below reads .Value.
                _billingArea = value;

                //make adjustments for the demo amount if the user has set it and then if you change the demo amount
                if(_demoArea + _billingArea > _GPSArea.Value)
                {
                    // For example, with GPSArea 100 and a demo area of 30, setting billing to 80
                    // gives 110 > 100, so demo becomes 20.0.
                    _demoArea = Math.Round(GPSArea.Value - _billingArea, 1);
                    RaisePropertyChanged("DemoArea");
                }

                RaisePropertyChanged("BillingArea");
            }
        }
        public double DemoArea
        {
            get => _demoArea;
            set
            {
                _demoArea = value;

                //make adjustments for the billing amount if the user has set it and then if you change the demo amount
                if (_demoArea > 0.0 && DemoBillingMethod == "Custom")
                {
                    // For example, with GPSArea 100 and demo 25, billing becomes 75.0. The
                    // BillingArea setter then sees 100 ≤ 100 and leaves demo alone.
                    BillingArea = Math.Round(GPSArea.Value - _demoArea, 1);
                }

                RaisePropertyChanged("DemoArea");
            }
        }
        public double DepressionsCheckValue
        {
            get => _depressionsCheckValue;
            set
            {
                _depressionsCheckValue = value;
                RaisePropertyChanged("DepressionsCheckValue");
            }
        }
        public string DepressionsCheckResult
        {
            get => _depressionsCheckResult;
            set
            {
                _depressionsCheckResult = value;
                RaisePropertyChanged("DepressionsCheckResult");
            }
        }
        public string AreaUnits
        {
            get => _areaUnits;
            set
            {
                // Any casing of "hectares" is shortened to "Ha", and other units are stored as
                // given, such as "Acres". The value must not be null, because ToLower is called on
                // it.
                if (value.ToLower() == "hectares")
                    _areaUnits = "Ha";
                else
                    _areaUnits = value;
                RaisePropertyChanged("AreaUnits");
            }
        }
        public bool LidarLMRExportLandformRepeatSmoothGridCheckbox
        {
            get => _lidarLMRExportLandformRepeatSmoothGridCheckbox;
            set
            {
                _lidarLMRExportLandformRepeatSmoothGridCheckbox = value;
                RaisePropertyChanged("LidarLMRExportLandformRepeatSmoothGridCheckbox");
            }
        }
        public bool LidarLMRExportLandformAlternativeRepeatSmoothGridCheckbox
        {
            get => _lidarLMRExportLandformAlternativeRepeatSmoothGridCheckbox;
            set
            {
                _lidarLMRExportLandformAlternativeRepeatSmoothGridCheckbox = value;
                RaisePropertyChanged("LidarLMRExportLandformAlternativeRepeatSmoothGridCheckbox");
            }
        }
        public string SelectedLayerPrepGridUnit
        {
            get => _selectedLayerPrepGridUnit;
            set
            {
                _selectedLayerPrepGridUnit = value;
                RaisePropertyChanged("SelectedLayerPrepGridUnit");
            }
        }
        public bool GenerateTopography
        {
            get => _generateTopography;
            set
            {
                _generateTopography = value;
                RaisePropertyChanged(nameof(GenerateTopography));
            }
        }
        public bool LowMemoryMode
        {
            get => _lowMemoryMode;
            set
            {
                _lowMemoryMode = value;
                RaisePropertyChanged(nameof(LowMemoryMode));
            }
        }
        public int ProgressBarProgress
        {
            get => _progressBarProgress;
            set
            {
                _progressBarProgress = value;
                RaisePropertyChanged("ProgressBarProgress");
            }
        }
        public int ProgressBarMaximum
        {
            get => _progressBarMaximum;
            set
            {
                _progressBarMaximum = value;
                RaisePropertyChanged("ProgressBarMaximum");
            }
        }
        /// <summary>
        /// Also gates ValidateBreakPoint and the grid clearing in CancelCommand.
        /// </summary>
        public bool IsCancelable
        {
            get => _isCancelable;
            set
            {
                _isCancelable = value;
                RaisePropertyChanged("IsCancelable");
            }
        }
        /// <summary>
        /// CanExecuteContinueCommand returns its negation, so the continue button is disabled while
        /// a continue runs.
        /// </summary>
        public bool IsContinuing
        {
            get => _isContinuing;
            set
            {
                _isContinuing = value;
                RaisePropertyChanged("IsContinuing");
            }
        }
        public string RunText
        {
            get => _runText;
            set
            {
                _runText = value;
                RaisePropertyChanged("RunText");
            }
        }
        public bool ThisIsATestRun
        {
            get => _thisIsATestRun;
            set
            {
                _thisIsATestRun = value;
                RaisePropertyChanged("ThisIsATestRun");
            }
        }
        public LayerPrepResults LayerPrepResults { get; set; }
        /// <summary>
        /// Each read creates a new command. The run body is sent to a thread-pool thread with
        /// Task.Run, so all UI updates inside it go through RunOnUIThread.
        /// </summary>
        public ICommand RunCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await Task.Run(async () =>
                    {
                        await ProcessRunCommand3();
                    });
                });
            }
        }

        /// <summary>
        /// The run phase. It reads inputs and checks errors first, prompts on billing mismatches,
        /// checks that outputs can be overwritten, runs the run steps in order, then loads the
        /// outputs and the calculated breakpoint onto the form and waits for Continue. Any
        /// exception is logged and added as a layer-prep error.
        /// </summary>
        public async Task ProcessRunCommand3()
        {
            try
            {
                _StatusUpdater.UpdateStatusMessage("Running");

                LayerPrepOverwriteFilesWarner layerPrepOverwriteFilesWarner = new LayerPrepOverwriteFilesWarner(this);
                // A new engine is resolved on each run and kept in a field. The error checks below
                // and the later continue phase both use this instance.
                _layerPrepEngine = _serviceProvider.GetRequiredService<LayerPrepEngine>();
                _layerPrepEngine.SetData(_StatusUpdater, layerPrepOverwriteFilesWarner);

                // The DTO snapshot of the form is taken before any checks, so every check sees the
                // same values.
                _layerPrepDto = LayerPrepDtoMapper.ToDto(this, _cdu, _ProcessorInformation); //gather up the inputs on the form.
                LayerPrepDescriptionSetter.SetDescriptions(_layerPrepDto);


                var layerPrepErrors = ProcessRunCommand_CheckForErrors(_layerPrepDto);
                // Returning here happens before PrepareUIForRun, so the grids, progress and
                // breakpoint stay as they were.
                if (layerPrepErrors.Count > 0)
                {
                    _layerPrepErrorController.AddLayerPrepErrors(layerPrepErrors);
                    return;
                }

                // Clears the statistics object and records the start time and input filenames for
                // this run.
                ProcessRunCommand2_StartSavingStatistics(_statisticsObjectOfLayerPrepForm, _layerPrepDto);

                // Clears earlier errors, logs, grids and results, and marks the run as cancelable.
                // This happens before the billing prompts.
                PrepareUIForRun();

                if (BillingMethod == "New")
                {
                    if(GPSArea.HasValue)
                    {
                        // Compares the values rounded to one decimal. With GPSArea 152.36 (152.4)
                        // and BillingArea 150, they differ, so the prompt says "less".
                        if (Math.Round(BillingArea, 1) != Math.Round(GPSArea.Value, 1))
                        {
                            // Written to the field, so no DemoArea notification is raised and
                            // BillingArea is not recomputed.
                            _demoArea = 0;
                            var acresMessage = $"The number of {AreaUnits} ({BillingArea}) that will be billed is " +
                                $"{(BillingArea > GPSArea && GPSArea != null ? "greater" : "less")} " +
                                $"than the number of calculated {AreaUnits} ({GPSArea}). " +
                                $" Are you sure you wish to continue?";
                            var acresTitle = $"Billable {AreaUnits} Do Not Match Calculated {AreaUnits}";
                            var billingContinue = false;
                            // The prompt is shown on the UI thread. The flag is read right after
                            // RunOnUIThread returns, and an answer of No stops the run with
                            // progress 0.
                            RunOnUIThread(() =>
                            {
                                if (MessageBox.Show(TabbedView.ParentWindow, acresMessage, acresTitle, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                                {
                                    billingContinue = true;
                                }
                            });
                            
                            if(!billingContinue)
                            {
                                _StatusUpdater.UpdateStatusMessageAndProgress($"Billing {AreaUnits} did not match Calculated {AreaUnits}", 0);
                                return;
                            }
                        }
                    }
                }
                else if(BillingMethod == "Custom" && DemoBillingMethod == "Custom")
                {
                    if (GPSArea.HasValue)
                    {
                        // The rounded billing and demo areas must add up to the rounded GPS area.
                        // For example, billing 100.0 plus demo 50.0 against 152.4 is a mismatch
                        // and triggers the prompt.
                        if (Math.Round(BillingArea, 1) + Math.Round(DemoArea, 1) != Math.Round(GPSArea.Value, 1))
                        {
                            var acresMessage = $"The number of {AreaUnits} (Billable: {BillingArea} + Demo: {DemoArea} = Total {BillingArea + DemoArea}) that will be billed is " +
                                $"{(BillingArea + DemoArea > GPSArea && GPSArea != null ? "greater" : "less")} " +
                                $"than the number of calculated {AreaUnits} ({GPSArea}). " +
                                $" Are you sure you wish to continue?";
                            var acresTitle = $"Billable and Demo {AreaUnits} Do Not Match Calculated {AreaUnits}";
                            var billingContinue = false;
                            RunOnUIThread(() =>
                            {
                                if (MessageBox.Show(TabbedView.ParentWindow, acresMessage, acresTitle, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                                {
                                    billingContinue = true;
                                }
                            });

                            if (!billingContinue)
                            {
                                _StatusUpdater.UpdateStatusMessageAndProgress($"Billing and Demo {AreaUnits} did not match Calculated {AreaUnits}", 0);
                                return;
                            }
                        }
                    }
                }

                // Stops with progress 1 when the engine reports that an output file cannot be
                // overwritten.
                if (_layerPrepEngine.CheckIfFilesCantBeOverwritten(_layerPrepDto))
                {
                    _StatusUpdater.UpdateStatusMessageAndProgress("Files could not be overwritten", 1);
                    return;
                }

                // These two steps are resolved by type and run ahead of the common steps. The
                // list's order is the execution order.
                var steps = new List<LayerPrepStep>() 
                {
                    _serviceProvider.GetRequiredService<StepRun02_SaveFieldAcres>(),
                    _serviceProvider.GetRequiredService<StepRun03_CreateFieldRegionIfRequired>()
                };
                steps.AddRange(_layerPrepStepsInitializer.InitializeCommonRunSteps());


                foreach (var step in steps)
                {
                    // Each step receives the shared engine, DTO, status updater and error
                    // controller, then runs to completion before the progress moves by 1 and the
                    // next step starts.
                    step.Setup(_layerPrepEngine, _layerPrepDto, _StatusUpdater, _layerPrepErrorController);
                    await step.RunCommand();
                    _StatusUpdater.UpdateProgress(1);
                }

                // The areas are copied into LayerPrepResults so the continue phase can restore
                // them after rebuilding the DTO.
                LayerPrepDtoMapper.ToViewModel(_layerPrepDto, this, GKFieldFolderPath); //load up the outputs onto the form.
                LayerPrepResults.BillingArea = _layerPrepDto.BillingArea;
                LayerPrepResults.DemoArea = _layerPrepDto.DemoArea;
                LayerPrepResults.NewGPSAcres = _layerPrepDto.NewGPSAcres;

                _statisticsObjectOfLayerPrepForm.dt02_generatedBreakpoint = DateTime.Now;
                // Records the breakpoint the run steps calculated. The continue phase later
                // records the value it actually uses.
                _statisticsObjectOfLayerPrepForm.breakpointValueCalculated = Convert.ToDouble(_layerPrepDto.BreakPoint);

                RunOnUIThread(() =>
                {
                    // Assigning the breakpoint copies it into the five RLT and RemoveHomogenize
                    // entries. The Add grids are unchecked after the run.
                    BreakPoint = _layerPrepDto.BreakPoint;
                    EMCShallowAddGrid.IsChecked = false;
                    EMCDeepAddGrid.IsChecked = false;
                    ProcessRunCommand3_UpdateGridsOnTheForm();
                    _StatusUpdater.UpdateStatusMessageAndProgress("Continue...", 1);
                    ShowBreakPointContinueSection = true;
                });
            }
            catch (Exception ex)
            {
                var message = $"SWATMapsWorkFlowLayerPrep-->ProcessRunCommand() Failed with Error= {ex}";
                _log?.LogError(message);
                _layerPrepErrorController.AddLayerPrepError(new LayerPrepError(message));
            }
        }
        /// <summary>
        /// Shows the run's EMC grids from the DTO in their controls. It is only called inside
        /// RunOnUIThread.
        /// </summary>
        void ProcessRunCommand3_UpdateGridsOnTheForm()
        {
            EMCShallowGrid.Grid.SurferGrid = _layerPrepDto.EMCShallowGrid;
            EMCShallowAddGrid.Grid.SurferGrid = _layerPrepDto.EMCShallowAddGrid.Grid;
            EMCShallowAverageGrid.Grid.SurferGrid = _layerPrepDto.EMCShallowAverageGrid.Grid;

            EMCDeepGrid.Grid.SurferGrid = _layerPrepDto.EMCDeepGrid;
            EMCDeepAddGrid.Grid.SurferGrid = _layerPrepDto.EMCDeepAddGrid.Grid;

            EMCShallowEmcDeepMergeGrid.Grid.SurferGrid = _layerPrepDto.EMCShallowEmcDeepMergeGrid.Grid;
            EMCShallowEmcDeepMergeChosenGrid.Grid.SurferGrid = _layerPrepDto.EMCShallowEmcDeepMergeChosenGrid.Grid;
        }
        /// <summary>
        /// Clears the statistics object first so values from an earlier run do not carry over. The
        /// machine information comes from GlobalState.
        /// </summary>
        void ProcessRunCommand2_StartSavingStatistics(SwatMapsGeneratorLayerPrepRunOperation stats, LayerPrepDto layerPrepDto)
        {
            stats.ClearObject();
            stats.dt01_started = DateTime.Now;
            stats.filenameDepressions = layerPrepDto.DepressionsGridFile.FilePath;
            stats.filenameElevation = layerPrepDto.LidarGridPath;
            stats.filenameECDeep = layerPrepDto.EMCDeepGridPath;
            stats.filenameECShallow = layerPrepDto.EMCShallowGridPath;
            stats.filenameFlowAccumulationMain = layerPrepDto.FlowAccumulationGridFile.FilePath;
            stats.filenameShapefile = layerPrepDto.ShapeFilePath;
            stats.lowMemoryMode = layerPrepDto.LowMemoryMode;
            stats.shallowAndDeepGridBlendChosen = layerPrepDto.ShallowAndDeepGridBlendChosen;
            stats.VersionAndComputer = GlobalState.ProcessorInformation().ToString();
        }
        /// <summary>
        /// Three checks run in order, and the first non-empty list is returned. Missing picks
        /// therefore hide file-existence errors, and those hide GPS-area errors. _layerPrepEngine
        /// must already be set.
        /// </summary>
        List<LayerPrepError> ProcessRunCommand_CheckForErrors(LayerPrepDto layerPrepDto)
        {
            var retval = ProcessRunCommand_CheckForErrorsWhereFilesNotPicked();
            if (retval.Count > 0) return retval;

            retval = _layerPrepEngine.CheckFilesExist(layerPrepDto);
            if (retval.Count > 0) return retval;

            retval = _layerPrepEngine.CheckForGPSAcresErrors(layerPrepDto);
            if (retval.Count > 0) return retval;

            return new List<LayerPrepError>();
        }
        /// <summary>
        /// Collects every missing pick at once. For example, with no EM deep grid and no lidar
        /// grid, two errors are returned together.
        /// </summary>
        List<LayerPrepError> ProcessRunCommand_CheckForErrorsWhereFilesNotPicked()
        {
            var retval = new List<LayerPrepError>();

            void AddError(string message)
            {
                retval.Add(new LayerPrepError(message));
            }

            // Includes the shapefile control's own validation errors as well as this view model's.
            if (HasErrors || ShapeFile.HasErrors)
                AddError("Please correct all entry errors indicated in red. Hover over the entry location for more information on the error.");

            if (string.IsNullOrWhiteSpace(EMCShallowGrid.Path))
                AddError("You need to load an EM Shallow Grid first before you can run this process.");

            if (string.IsNullOrWhiteSpace(EMCDeepGrid.Path))
                AddError("You need to load an EM Deep Grid first before you can run this process.");

            if (string.IsNullOrWhiteSpace(LidarGridFile.Path))
                AddError("You need to load an Lidar Grid first before you can run this process.");

            if (string.IsNullOrWhiteSpace(DepressionsGridFile.Path))
                AddError("You need to load a Depressions Grid first before you can run this process.");

            if (string.IsNullOrWhiteSpace(FlowAccumulationGridFile.Path))
                AddError("You need to load a Flow Accumulation-Main Grid first before you can run this process.");

            return retval;
        }

        
        /// <summary>
        /// Built in GenerateLayerPrep as an async command that is blocked while IsContinuing is
        /// true.
        /// </summary>
        public IAsyncCommand ContinueCommand { get; private set; }
        bool CanExecuteContinueCommand()
        {
            return !IsContinuing;
        }

        /// <summary>
        /// The finally block clears both flags even if continuing throws or stops early. This
        /// releases a CancelRun waiting on _isCancelling and re-enables the command.
        /// </summary>
        async Task ExecuteContinueCommandAsync()
        {
            try
            {
                IsContinuing = true;
                await ProcessContinueCommandAsync();
            }
            finally
            {
                _isCancelling = false;
                IsContinuing = false;
            }
        }
        /// <summary>
        /// Runs the continue phase on a thread-pool thread so the awaited steps do not run on the
        /// UI thread.
        /// </summary>
        public Task ProcessContinueCommandAsync()
        {
            return Task.Run(async () =>
            {
                await ProcessContinueCommand();
            });
        }
        /// <summary>
        /// Errors from any continue step are logged, shown in the error panel, and end the run with
        /// the exception message as the status.
        /// </summary>
        public async Task ProcessContinueCommand()
        {          
            try
            {
                await TryProcessContinueCommand();
            }
            catch (Exception ex)
            {
                _log?.LogError($"Error-KJ6LGYn4SD3R7z7wGxN5 {ex}");
                _layerPrepErrorController.AddLayerPrepError("Error", $"Error-KJ6LGYn4SD3R7z7wGxN5 {ex.Message}");
                CompleteRun(ex.Message);
            }
        }
        /// <summary>
        /// Returns true when it stops early because of entry errors, an invalid breakpoint or
        /// cancellation. It returns false after post-processing. ProcessContinueCommand discards
        /// the result.
        /// </summary>
        async Task<bool> TryProcessContinueCommand()
        {
            // Also catches breakpoint values outside .01 to 5, because ValidateBreakPoint is
            // active while the run is cancelable.
            if (HasErrors)
            {
                _layerPrepErrorController.AddLayerPrepError("Error", "Please correct all entry errors indicated in red. Hover over the entry location for more information on the error.");
                return true;
            }

            // A null breakpoint stops here. A breakpoint outside 0.1 to 2 only adds a warning and
            // continues.
            if (!BreakPointIsValid(BreakPoint))
                return true;

            ShowBreakPointContinueSection = false;
            _StatusUpdater.UpdateStatusMessage("Continuing workflow....");
            _statisticsObjectOfLayerPrepForm.dt03_continued = DateTime.Now;
            // Records the breakpoint held in the run's DTO, before the DTO is rebuilt.
            _statisticsObjectOfLayerPrepForm.breakpointValueActuallyUsed = Convert.ToDouble(_layerPrepDto.BreakPoint);
            var mapGenerator = State.SwatMapsGenerator;

            // Re-reads the form so edits made during the pause are included, while restoring the
            // run's breakpoint, previous area and area results.
            UpdateLayerPrepDtoForContinue(_cdu); //gather up the inputs on the form.

            // The continue steps are built with the Windows topography factory, a WinForms message
            // box wrapper and the state's map generator.
            var steps = _layerPrepStepsInitializer.InitializeContinueSteps(new Topography_Wrapper_Factory_Windows(), new MessageBoxWrapperWinForms(), mapGenerator);

            foreach (var step in steps)
            {
                step.Setup(_layerPrepEngine, _layerPrepDto, _StatusUpdater, _layerPrepErrorController);
                await step.RunCommand();
                _StatusUpdater.UpdateProgress(1);

                // Cancellation is checked only between steps, so a step that is running always
                // finishes first. Clearing the flag releases CancelRun, which is waiting for
                // exactly that.
                if(_isCancelling)
                {
                    _isCancelling = false;
                    return true;
                }
            }
            

            return await PostProcessing(_cdu, _serviceProvider); 
        }
        /// <summary>
        /// Takes a new DTO snapshot of the form, then writes back values the form does not hold.
        /// The areas come from LayerPrepResults, and the breakpoint and previous area come from the
        /// run's DTO.
        /// </summary>
        void UpdateLayerPrepDtoForContinue(ClientDeviceUser cdu)
        {
            var breakpoint = _layerPrepDto.BreakPoint;
            var previousArea = _layerPrepDto.PreviousArea;
            _layerPrepDto = LayerPrepDtoMapper.ToDto(this, cdu, _ProcessorInformation); //gather up the inputs on the form.
            LayerPrepDescriptionSetter.SetDescriptions(_layerPrepDto);
            _layerPrepDto.BillingArea = LayerPrepResults.BillingArea;
            _layerPrepDto.DemoArea = LayerPrepResults.DemoArea;
            _layerPrepDto.NewGPSAcres = LayerPrepResults.NewGPSAcres;
            _layerPrepDto.BreakPoint = breakpoint;
            _layerPrepDto.PreviousArea = previousArea;
        }
        /// <summary>
        /// Finishing sequence. It loads the outputs onto the form, optionally drops large grids,
        /// shows the final grids, completes the run, records elapsed time, updates the work order
        /// when requested, and records generation history. It always returns false.
        /// </summary>
        async Task<bool> PostProcessing(ClientDeviceUser cdu, IServiceProvider serviceProvider)
        {
            LayerPrepDtoMapper.ToViewModel(_layerPrepDto, this, GKFieldFolderPath); //load up the outputs onto the form.

            // Runs before the UI update below. In low-memory mode, the lidar display and both
            // alternative displays therefore receive null grids from the DTO.
            if (_layerPrepDto.LowMemoryMode)
            {
                DepressionsGridFile.Grid.SurferGrid = null;
                EMCShallowEmcDeepMergeChosenGrid.Grid.SurferGrid = null;
                _layerPrepDto.LidarGridFileGrid.Grid = null;
                _layerPrepDto.LidarLMRExportLandformAlternativeGrid.Grid = null;
                LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.RemoveHomogenizeFill.Grid.SurferGrid = null;
                OverlayEMCFAMDepressions.Grid.SurferGrid = null;
                OverlayEMCFAMDepressionsSalinity.Grid.SurferGrid = null;
                OverlayEMCFAM.Grid.SurferGrid = null;
                OverlayEMCLMF.Grid.SurferGrid = null;
                OverlayEMCLMFSalinity.Grid.SurferGrid = null;
            }

            _isCancelling = false;
            _StatusUpdater.SetMaxProgress();
            RunOnUIThread(() =>
            {
                AfterContinueCommand_UpdateTheGridsOnTheForm();
            });           
            CompleteRun("Finished Layer Prep");
            _log?.LogTrace("ProcessContinueCommand: Finished Layer Prep");

            _statisticsObjectOfLayerPrepForm.dt04_ended = DateTime.Now;
            // Elapsed time in seconds between the run start and the end of continuing. For
            // example, 10:00:00 to 10:02:30 gives 150.
            _statisticsObjectOfLayerPrepForm.elapsedTime = _statisticsObjectOfLayerPrepForm.dt04_ended.Subtract(_statisticsObjectOfLayerPrepForm.dt01_started).TotalSeconds;
            await State.AddOperationsPerformanceRecord(JsonConvert.SerializeObject(_statisticsObjectOfLayerPrepForm), "Layer Prep", _statisticsObjectOfLayerPrepForm.elapsedTime);

            // Records on the field's work order that borders and layers were made, with the
            // previous area, new GPS area, billing area and demo area, for the current season and
            // contact.
            if (YesUpdateLogistics)
            {
                var fwOrderToDb = serviceProvider.GetRequiredService<FieldWorkOrder_SwatMapsAdapter>();
                fwOrderToDb.SetData(cdu.Contact.ICompany, _layerPrepDto.Farm, _layerPrepDto.Field, _layerPrepDto.Farm.FarmContact(cdu.Contact.ContactID), GetCurrentSeason(), SourceScreen, true);
                fwOrderToDb.SetBordersAndLayersMade(true, _layerPrepDto.PreviousArea, _layerPrepDto.NewGPSAcres,_layerPrepDto.BillingArea, _layerPrepDto.DemoArea);
            }

            // The bool result from the history call is not checked.
            await NotifyServerThatLayerPrepWasGenerated();
            _log?.LogTrace("ProcessContinueCommand: NotifyServerThatLayerPrepWasGenerated() done.");

            return false;
        }
        /// <summary>
        /// Copies the continue phase's grids into their display controls. Both alternative controls
        /// receive the same alternative grid from the DTO.
        /// </summary>
        void AfterContinueCommand_UpdateTheGridsOnTheForm()
        {
            EMCShallowEmcDeepMergeRLTGrid.Grid.SurferGrid = _layerPrepDto.EMCShallowEmcDeepMergeRLTGrid.Grid;
            LidarGridFile.Grid.SurferGrid = _layerPrepDto.LidarGridFileGrid.Grid;
            LidarTopographyExportLandform.Grid.SurferGrid = _layerPrepDto.LidarTopographyExportLandformGrid.Grid;
            LidarLMRExportLandformAlternative.Grid.SurferGrid = _layerPrepDto.LidarLMRExportLandformAlternativeGrid.Grid;
            LidarLMRExportLandformAlternativeRepeat.Grid.SurferGrid = _layerPrepDto.LidarLMRExportLandformAlternativeGrid.Grid;
        }
        /// <summary>
        /// Null is an error and returns false. Values below 0.1 or above 2.0 only add a warning and
        /// return true: 2.5 warns, and 2.0 is accepted silently.
        /// </summary>
        bool BreakPointIsValid(double? breakPoint)
        {
            if (!breakPoint.HasValue)
            {
                _layerPrepErrorController.AddLayerPrepError("Error", "You must enter a breakpoint.");
                return false;
            }

            if (breakPoint < .1 || breakPoint > 2.0)
                _layerPrepErrorController.AddLayerPrepError("Warning", "BREAKPOINT is outside of the normal range of 0.1 to 2");

            return true;
        }

        /// <summary>
        /// Each read creates a new command. Grids and progress are cleared only when the run is
        /// paused at the breakpoint, that is, cancelable and not continuing. While continuing, the
        /// current step's results stay on the form.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (IsCancelable && !IsContinuing)
                    {
                        ClearGrids();
                        ProgressBarProgress = 0;
                    }

                    // CancelRun is async void, so the statistics are cleared immediately, even
                    // while it is still waiting for the continue loop.
                    CancelRun("Layer Preparation Cancelled");
                    _statisticsObjectOfLayerPrepForm.ClearObject();
                });
            }
        }
        /// <summary>
        /// Any failure while reading the shapefile is reported and the path is cleared. If clearing
        /// raises PathChanged again, no .shp file is found and both areas stay null.
        /// </summary>
        void ShapeFile_PathChanged(object sender, EventArgs e)
        {
            try { tryToCalculateShapeFileArea(); }
            catch (Exception ex)
            {
                _layerPrepErrorController.AddLayerPrepError("Error", "Error-W2Xsk69737HT8Q975gNf " + ex.Message);
                ShapeFile.Path = string.Empty;
            }
        }
        /// <summary>
        /// Both areas are nulled first, so a missing or non-.shp file leaves them empty. The path
        /// is relative to the field folder, and the ".shp" test ignores case.
        /// </summary>
        void tryToCalculateShapeFileArea()
        {
            GPSArea = null;
            NominalArea = null;
            var file = State.FieldSelectorViewModel.GKFieldFolderPath + "\\" + ShapeFile.Path;

            if (File.Exists(file) && file.ToLower().Contains(".shp"))
            {
                var shapeFile = new CropRecordsPCL.GIS.ShapeFile();
                // The area is calculated in acres and then converted to the field's unit. For
                // example, a unit of "hectares" ends up displayed as "Ha" through the AreaUnits
                // setter.
                var areaAcres_Calculatedoutsidethewriteup = ShapeFileAreaCalculator.CalcGPSAcres(CropRecordsPCL.GIS.ShapeFile.LoadShapeFile(file, ""));
                // Assigning the area recalculates BillingArea. This requires SetField to have
                // stored _Field.
                GPSArea = Math.Round(CropRecordsPCL.Helper.UnitConversion.ConvertUnits(areaAcres_Calculatedoutsidethewriteup, "acres", State.FieldSelectorViewModel.SelectedField.AcresUnit), 1);
                AreaUnits = Text.CapitalizeWord(State.FieldSelectorViewModel.SelectedField.AcresUnit);
                // Assigning null here recomputes NominalAreaInvalid against the new area, leaving
                // it true until the user enters a nominal area.
                NominalArea = null;
            }
        }
        /// <summary>
        /// Passes false, so editing Remove updates the alternative save name without checking a
        /// save box the user unchecked.
        /// </summary>
        void LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFSRemove_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            updatelidarLMRExportLandformAlternativeRepeatRGTHomogenizeFillSaveGridFilename(false);
        }
        /// <summary>
        /// Any property change on Remove rebuilds the filename, which embeds Remove's entry value.
        /// </summary>
        void LidarLMRExportLandformRepeatRGTGrid_RHFS_Remove_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            updatelidarLMRExportLandformRepeatRGTHomogenizeFillSaveFilename();
        }

        /// <summary>
        /// With overwrite true, all five input paths are replaced by what the locator finds. With
        /// false, only blank paths are filled. The three EMC-derived save names are then recomputed
        /// from the resulting paths.
        /// </summary>
        void attemptAutoCompleteLayerPrepTab(bool overwrite)
        {
            string fieldFolder = State.FieldSelectorViewModel.GKFieldFolderPath;

            if (overwrite || string.IsNullOrWhiteSpace(EMCShallowGrid.Path))
            {
                EMCShallowGrid.Path = ExistingGridLocator.FindExistingEMCShallowGrid(fieldFolder);
            }

            if (overwrite || string.IsNullOrWhiteSpace(EMCDeepGrid.Path))
            {
                EMCDeepGrid.Path = ExistingGridLocator.FindExistingEMCDeepGrid(fieldFolder);
            }

            if (overwrite || string.IsNullOrWhiteSpace(DepressionsGridFile.Path))
            {
                DepressionsGridFile.Path = ExistingGridLocator.FindExistingDepressionsGrid(fieldFolder);
            }

            if (overwrite || string.IsNullOrWhiteSpace(FlowAccumulationGridFile.Path))
            {
                FlowAccumulationGridFile.Path = ExistingGridLocator.FindExistingFlowAccumulationGrid(fieldFolder);
            }

            if (overwrite || string.IsNullOrWhiteSpace(LidarGridFile.Path))
            {
                LidarGridFile.Path = ExistingGridLocator.FindExistingLidarGrid(fieldFolder);
                // Falls back to MapsData\Elevation.grd only when the locator found no lidar grid
                // and that file exists in the field folder.
                if (File.Exists(State.FieldSelectorViewModel.GKFieldFolderPath + @"\MapsData\Elevation.grd") && string.IsNullOrWhiteSpace(LidarGridFile.Path))
                    LidarGridFile.Path = @"MapsData\Elevation.grd";
            }

            updateoverlayEMCLMFSalinitySaveFilename();
            updateemcShallowEmcDeepMergeAverageSaveGridFilename();
            updateoverlayEMCFAMDepressionsSalinitySaveFilename();
        }


        /// <summary>
        /// A blank path skips the update, so the export and alternative names keep their previous
        /// values.
        /// </summary>
        void LidarGridFile_PathChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(LidarGridFile.Path))
            {
                updateExportGridFilename();
                updateAlternateGridFilename();
            }
        }
        void EMCShallowGridFile_PathChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(EMCShallowGrid.Path))
            {
                updateoverlayEMCLMFSalinitySaveFilename();
                updateemcShallowEmcDeepMergeAverageSaveGridFilename();
                updateoverlayEMCFAMDepressionsSalinitySaveFilename();
            }
        }
        void EMCDeepGrid_PathChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(EMCDeepGrid.Path))
            {
                updateoverlayEMCLMFSalinitySaveFilename();
                updateemcShallowEmcDeepMergeAverageSaveGridFilename();
                updateoverlayEMCFAMDepressionsSalinitySaveFilename();
            }
        }
        /// <summary>
        /// These two handlers do nothing but are subscribed and unsubscribed along with the others.
        /// </summary>
        void FlowAccumulationGridFile_PathChanged(object sender, EventArgs e) { }
        void DepressionsGridFile_PathChanged(object sender, EventArgs e) { }

        /// <summary>
        /// Resets the form for a new run. It clears errors, logs, grids, results and progress, then
        /// marks the run cancelable, removes the preview image and changes the button text on the
        /// UI thread.
        /// </summary>
        void PrepareUIForRun()
        {
            _layerPrepErrorController.ClearLayerPrepErrors();
            LayerPrepLogger.ClearLogs();

            ClearGrids();
            LayerPrepResults.Clear();
            _StatusUpdater.ResetProgress();

            RunOnUIThread(() =>
            {
                IsCancelable = true;
                State.Status.PreviewImage = null;

                // 0.0 is non-null, so the setter also writes 0.0 into the five dependent entries.
                BreakPoint = 0.0;
                RunText = "Working";
            });
            _StatusUpdater.UpdateStatusMessage($"Running Layer Preparation....");
        }
        /// <summary>
        /// Empties every intermediate and output display on the UI thread. The input file controls
        /// and the Add grids keep their grids.
        /// </summary>
        protected override void ClearGrids()
        {
            RunOnUIThread(() =>
            {
                EMCShallowAverageGrid.Grid.SurferGrid = null;
                EMCDeepAverageGrid.Grid.SurferGrid = null;
                EMCShallowEmcDeepMergeGrid.Grid.SurferGrid = null;
                EMCShallowEmcDeepMergeChosenGrid.Grid.SurferGrid = null;
                EMCShallowEmcDeepMergeRLTGrid.Grid.SurferGrid = null;
                DepressionsSparseRLTGrid_RHFS.Remove.Grid.SurferGrid = null;
                DepressionsSparseRLTGrid_RHFS.RemoveHomogenize.Grid.SurferGrid = null;
                DepressionsSparseRLTGrid_RHFS.RemoveHomogenizeFill.Grid.SurferGrid = null;
                LidarLMRExportLandformAlternative.Grid.SurferGrid = null;
                LidarLMRExportLandformAlternativeRepeat.Grid.SurferGrid = null;
                LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.Remove.Grid.SurferGrid = null;
                LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.RemoveHomogenize.Grid.SurferGrid = null;
                LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.RemoveHomogenizeFill.Grid.SurferGrid = null;
                LidarLMRExportLandformRepeatGrid.Grid.SurferGrid = null;
                LidarLMRExportLandformRepeatRGTGrid_RHFS.Remove.Grid.SurferGrid = null;
                LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenize.Grid.SurferGrid = null;
                LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenizeFill.Grid.SurferGrid = null;
                FamSparseRLT_RHFS.Remove.Grid.SurferGrid = null;
                FamSparseRLT_RHFS.RemoveHomogenize.Grid.SurferGrid = null;
                FamSparseRLT_RHFS.RemoveHomogenizeFill.Grid.SurferGrid = null;
                FamSparseRLT_RHFS.HomogenizeFillFill.Grid.SurferGrid = null;
                OverlayEMCFAM.Grid.SurferGrid = null;
                OverlayEMCFAMDepressions.Grid.SurferGrid = null;
                OverlayEMCFAMDepressionsSalinity.Grid.SurferGrid = null;
                OverlayEMCLMF.Grid.SurferGrid = null;
                OverlayEMCLMFSalinity.Grid.SurferGrid = null;
                LidarTopographyExportLandform.Grid.SurferGrid = null;
            });
        }
        /// <summary>
        /// Records a "Layer Prep" entry with the current results and passes on the result of that
        /// call.
        /// </summary>
        async Task<bool> NotifyServerThatLayerPrepWasGenerated()
        {
            var result = await State.AddSwatMapGenerationHistory("Layer Prep", LayerPrepResults);
            return result;
        }
        /// <summary>
        /// The name is built as ModData\ followed by the EMC type prefix, the merge-choice prefix
        /// and "Mod.grd". The exception is MapsData\EMC.grd as the shallow grid with "EMC in
        /// Shallow's spot", which always saves to ModData\EMCMod.grd.
        /// </summary>
        void updateoverlayEMCFAMDepressionsSalinitySaveFilename()
        {
            var emcType = EMCPathBuilder.EMCTypePrefixFromEitherFilePath(EMCShallowGrid.Path, EMCDeepGrid.Path);
            var layersUsedForEMCPrefix = EMCPathBuilder.EMCLayersUsedPrefix(SelectedEMCShallowEmcDeepMergeGrid);
            var emcSaveGrid = @"ModData\" + emcType + layersUsedForEMCPrefix + "Mod.grd";

            if (EMCShallowGrid.Path == @"MapsData\EMC.grd" && SelectedEMCShallowEmcDeepMergeGrid == "EMC in Shallow's spot")
                OverlayEMCFAMDepressionsSalinitySave.Path = @"ModData\EMCMod.grd";
            else
                OverlayEMCFAMDepressionsSalinitySave.Path = emcSaveGrid;
        }
        /// <summary>
        /// The name depends on the classification and the lidar path, checked case-insensitively
        /// with "lidar" before "elevation". For example, Lidar_Elevation.grd with LM2 gives
        /// L.BRANELOR2.grd, and Elevation.grd gives E.BRANELOR2.grd. LidarGridFile.Path must not be
        /// null.
        /// </summary>
        void updateExportGridFilename()
        {
            if (SelectedLidarTopographyExportLandformGridClassification == "LM Features")
            {
                if (LidarGridFile.Path.ToLower().Contains("lidar"))
                {
                    LidarLMRExportLandformGridSaveGrid.Path = @"MapsData\TopographyModeller\L.BRANELOR.grd";
                    return;
                }

                if (LidarGridFile.Path.ToLower().Contains("elevation"))
                {
                    LidarLMRExportLandformGridSaveGrid.Path = @"MapsData\TopographyModeller\E.BRANELOR.grd";
                    return;
                }

                LidarLMRExportLandformGridSaveGrid.Path = @"MapsData\TopographyModeller\LE.BRANELOR.grd";
                return;
            }

            if (SelectedLidarTopographyExportLandformGridClassification == "LM2 Features")
            {
                if (LidarGridFile.Path.ToLower().Contains("lidar"))
                {
                    LidarLMRExportLandformGridSaveGrid.Path = @"MapsData\TopographyModeller\L.BRANELOR2.grd";
                    return;
                }

                if (LidarGridFile.Path.ToLower().Contains("elevation"))
                {
                    LidarLMRExportLandformGridSaveGrid.Path = @"MapsData\TopographyModeller\E.BRANELOR2.grd";
                    return;
                }

                LidarLMRExportLandformGridSaveGrid.Path = @"MapsData\TopographyModeller\LE.BRANELOR2.grd";
                return;
            }

            // Any classification other than the two known strings disables saving and marks the
            // path as not saved.
            LidarLMRExportLandformGridSaveGrid.IsChecked = false;
            LidarLMRExportLandformGridSaveGrid.Path = @"WILL_NOT_BE_SAVED";
        }
        /// <summary>
        /// Picks the opposite feature set to the export. LM Features gets a BRANELOR2 name and LM2
        /// gets a BRANELOR name, with the same L and E rules. Any other classification unchecks it
        /// and leaves the path unchanged.
        /// </summary>
        void updateAlternateGridFilename()
        {
            if (SelectedLidarTopographyExportLandformGridClassification == "LM Features")
            {
                LidarLMRExportLandformAlternative.IsChecked = true;
                if (LidarGridFile.Path.ToLower().Contains("lidar"))
                {
                    LidarLMRExportLandformAlternative.Path = @"MapsData\TopographyModeller\L.BRANELOR2.grd";
                    return;
                }
                if (LidarGridFile.Path.ToLower().Contains("elevation"))
                {
                    LidarLMRExportLandformAlternative.Path = @"MapsData\TopographyModeller\E.BRANELOR2.grd";
                    return;
                }
                // This fallback name has no LE prefix, unlike updateExportGridFilename. The
                // alternative swaps BRANELOR and BRANELOR2 relative to the chosen classification.
                LidarLMRExportLandformAlternative.Path = @"MapsData\TopographyModeller\BRANELOR2.grd";
                return;
            }

            if (SelectedLidarTopographyExportLandformGridClassification == "LM2 Features")
            {
                LidarLMRExportLandformAlternative.IsChecked = true;
                if (LidarGridFile.Path.ToLower().Contains("lidar"))
                {
                    LidarLMRExportLandformAlternative.Path = @"MapsData\TopographyModeller\L.BRANELOR.grd";
                    return;
                }
                if (LidarGridFile.Path.ToLower().Contains("elevation"))
                {
                    LidarLMRExportLandformAlternative.Path = @"MapsData\TopographyModeller\E.BRANELOR.grd";
                    return;
                }
                LidarLMRExportLandformAlternative.Path = @"MapsData\TopographyModeller\BRANELOR.grd";
                return;
            }

            LidarLMRExportLandformAlternative.IsChecked = false;
        }
        /// <summary>
        /// For example, the result has the shape ModData\{type}{layers}Mod{features}.grd, with each
        /// part coming from the path builders.
        /// </summary>
        void updateoverlayEMCLMFSalinitySaveFilename()
        {
            var emcType = EMCPathBuilder.EMCTypePrefixFromEitherFilePath(EMCShallowGrid.Path, EMCDeepGrid.Path);
            var layersUsedForEMCPrefix = EMCPathBuilder.EMCLayersUsedPrefix(SelectedEMCShallowEmcDeepMergeGrid);
            var lmBRANELORSaveGrid = BRANELORPathBuilder.LMFeaturesTypePrefix(SelectedLidarTopographyExportLandformGridClassification);

            OverlayEMCLMFSalinitySave.Path = $@"ModData\{emcType}{layersUsedForEMCPrefix}Mod{lmBRANELORSaveGrid}.grd";
        }
        /// <summary>
        /// Uses EMCLayersUsedPrefix2 rather than the prefix used for the Mod names, and saves under
        /// MapsData instead of ModData.
        /// </summary>
        void updateemcShallowEmcDeepMergeAverageSaveGridFilename()
        {
            var emcType = EMCPathBuilder.EMCTypePrefixFromEitherFilePath(EMCShallowGrid.Path, EMCDeepGrid.Path);
            var layersUsedForEMCPrefix = EMCPathBuilder.EMCLayersUsedPrefix2(SelectedEMCShallowEmcDeepMergeGrid);
            EMCShallowEmcDeepMergeSaveGrid.Path = @"MapsData\" + emcType + layersUsedForEMCPrefix + ".grd";
        }
        /// <summary>
        /// Always checks the save first and unchecks it only in the fallback case. LM Features
        /// gives BRANELOR.grd, LM2 gives BRANELOR2.grd, and anything else gives WILL_NOT_BE_SAVED.
        /// </summary>
        void updatelidarGridLMRExportLandformRepeatSaveGridFilename()
        {
            var savelidarLMRExportLandformRepeatPath = @"MapsData\TopographyModeller\";
            LidarGridLMRExportLandformRepeatSaveGrid.IsChecked = true;

            if (SelectedLidarTopographyExportLandformGridClassification == "LM Features")
                savelidarLMRExportLandformRepeatPath += "BRANELOR.grd";
            else if (SelectedLidarTopographyExportLandformGridClassification == "LM2 Features")
                savelidarLMRExportLandformRepeatPath += "BRANELOR2.grd";
            else
            {
                LidarGridLMRExportLandformRepeatSaveGrid.IsChecked = false;
                savelidarLMRExportLandformRepeatPath = @"WILL_NOT_BE_SAVED";
            }

            LidarGridLMRExportLandformRepeatSaveGrid.Path = savelidarLMRExportLandformRepeatPath;
        }
        /// <summary>
        /// Swapped relative to the repeat save: LM Features gives BRANELOR2.grd and LM2 gives
        /// BRANELOR.grd.
        /// </summary>
        void updatelidarLMRExportLandformAlternativeRepeatSaveGridFilename()
        {
            var LMRExportLandformAlternativeRepeatPath = @"MapsData\TopographyModeller\";
            LidarLMRExportLandformAlternativeRepeatSaveGrid.IsChecked = true;

            if (SelectedLidarTopographyExportLandformGridClassification == "LM Features")
                LMRExportLandformAlternativeRepeatPath += "BRANELOR2.grd";
            else if (SelectedLidarTopographyExportLandformGridClassification == "LM2 Features")
                LMRExportLandformAlternativeRepeatPath += "BRANELOR.grd";
            else
            {
                LidarLMRExportLandformAlternativeRepeatSaveGrid.IsChecked = false;
                LMRExportLandformAlternativeRepeatPath = @"WILL_NOT_BE_SAVED";
            }

            LidarLMRExportLandformAlternativeRepeatSaveGrid.Path = LMRExportLandformAlternativeRepeatPath;
        }
        /// <summary>
        /// Embeds the Remove entry value. With 1.35, LM Features gives ModData\BRANELOR1.35.grd and
        /// LM2 gives ModData\BRANELOR21.35.grd. The save is re-checked on every call.
        /// </summary>
        void updatelidarLMRExportLandformRepeatRGTHomogenizeFillSaveFilename()
        {
            var savePath = @"ModData\";
            LidarLMRExportLandformRepeatRGTGrid_RHFS.HomogenizeFillSave.IsChecked = true;

            if (SelectedLidarTopographyExportLandformGridClassification == "LM Features")
                savePath += "BRANELOR" + LidarLMRExportLandformRepeatRGTGrid_RHFS.Remove.EntryValue.ToString() + ".grd";
            else if (SelectedLidarTopographyExportLandformGridClassification == "LM2 Features")
                savePath += "BRANELOR2" + LidarLMRExportLandformRepeatRGTGrid_RHFS.Remove.EntryValue.ToString() + ".grd";
            else
            {
                LidarLMRExportLandformRepeatRGTGrid_RHFS.HomogenizeFillSave.IsChecked = false;
                savePath = @"WILL_NOT_BE_SAVED";
            }

            LidarLMRExportLandformRepeatRGTGrid_RHFS.HomogenizeFillSave.Path = savePath;
        }
        /// <summary>
        /// Swapped feature names relative to the non-alternative version. When setSaveToYes is
        /// false, the user's checkbox is left alone unless the classification is unknown.
        /// </summary>
        void updatelidarLMRExportLandformAlternativeRepeatRGTHomogenizeFillSaveGridFilename(bool setSaveToYes)
        {
            var savePath = @"ModData\";

            if (setSaveToYes)
                LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.HomogenizeFillSave.IsChecked = true;

            if (SelectedLidarTopographyExportLandformGridClassification == "LM Features")
                savePath += "BRANELOR2" + LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.Remove.EntryValue.ToString() + ".grd";
            else if (SelectedLidarTopographyExportLandformGridClassification == "LM2 Features")
                savePath += "BRANELOR" + LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.Remove.EntryValue.ToString() + ".grd";
            else
            {
                LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.HomogenizeFillSave.IsChecked = false;
                savePath = @"WILL_NOT_BE_SAVED";
            }

            LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.HomogenizeFillSave.Path = savePath;
        }

        /// <summary>
        /// If a continue is running, it sets the flag and polls every 100 ms until the step loop or
        /// the command's finally block clears it. For example, a 30-second step delays completion
        /// by up to about 30 seconds. Otherwise it completes at once.
        /// </summary>
        async void CancelRun(string statusMessage)
        {
            if (IsContinuing)
            {
                _isCancelling = true;
                while (_isCancelling) await Task.Delay(100);
            }

            CompleteRun(statusMessage);
        }

        /// <summary>
        /// Ends a run for any reason. Nulling the breakpoint leaves the five dependent entries as
        /// they were, and turning off IsCancelable stops breakpoint validation.
        /// </summary>
        void CompleteRun(string statusMessage)
        {
            RunOnUIThread(() =>
            {
                BreakPoint = null;
                RunText = "RUN";
                IsCancelable = false;
            });
            _StatusUpdater.UpdateStatusMessage(statusMessage);

        }

        /// <summary>
        /// Does nothing without a GPS area. By default, billing is the new area minus the field's
        /// existing AcresGPS: 152.36 − 100 gives 52.4, which applies to "New". "All" bills the
        /// whole rounded area and zeroes the demo. "Custom" reassigns the current value so the demo
        /// clamp runs again.
        /// </summary>
        void UpdateBillingAcres()
        {
            if (GPSArea.HasValue)
            {
                double newBillingAmt = Math.Round(GPSArea.Value - _Field.AcresGPS, 1);
                if (BillingMethod == "All")
                {
                    newBillingAmt = Math.Round(GPSArea.Value, 1);
                    DemoArea = 0.0;
                }
                else if (BillingMethod == "Custom")
                {
                    newBillingAmt = _billingArea;
                }

                BillingArea = newBillingAmt;
            }
        }

        /// <summary>
        /// Only "All" demo billing changes anything here: the whole rounded area goes to demo and
        /// billing drops to 0.0.
        /// </summary>
        void UpdateDemoAcres()
        {
            if (GPSArea.HasValue && DemoBillingMethod == "All")
            {
                DemoArea = Math.Round(GPSArea.Value, 1);
                BillingArea = 0.0;
            }
        }

        /// <summary>
        /// Each command property returns a new instance. The lambdas are marked async but run
        /// synchronously because they contain no awaits.
        /// </summary>
        public ICommand CloseLayerPrepErrors
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    ShowLayerPrepErrors = false;
                });
            }
        }
        public ICommand ToggleLogsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    ShowLayerPrepLogs = !ShowLayerPrepLogs;
                });
            }
        }
        public ICommand ToggleErrorsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    ShowLayerPrepErrors = !ShowLayerPrepErrors;
                });
            }
        }
        /// <summary>
        /// Forces a full garbage collection on demand, for example after dropping grids.
        /// </summary>
        public ICommand GarbageCollectCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    System.GC.Collect();
                });
            }
        }
        /// <summary>
        /// Opens the file-locks diagnostics tab for the farm and field stored by SetField.
        /// </summary>
        public ICommand FileLocksCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _diagnosticsFileLocksTabNavigator.Display_DiagnosticsFileLocks(TabbedView, _Farm, _Field);
                });
            }
        }
    }
}
