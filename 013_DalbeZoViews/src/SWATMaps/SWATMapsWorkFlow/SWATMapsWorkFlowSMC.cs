/*
 * Runs a two-stage SWAT map job for the selected field: a Lidar or Elevation grid is loaded and
 * turned into an E4B overlay grid, then EMC, EMCMod and EMCModLM base grids are merged with E4B,
 * topofeatures (T) and BRANELOR overlays at several base/overlay weights and saved as zone map
 * grids. Load must run first, because it creates every grid entry, subscribes the field and path
 * handlers and builds RunCommand. Path changes feed the update methods, which switch the twelve
 * zone map flags on or off, and the second stage reads those flags to decide which maps to write.
 * The job runs on a thread-pool task and sends dialogs, status text and stepwise progress through
 * RunOnUIThread. It stops between steps once the current CancellationTokenSource is cancelled by
 * CancelCommand or a field change.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Helper;
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep;
using CropRecordsClientDB;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.GIS.SurferGrid;
using RenraTec.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.SwatMaps.WorkFlow;
using CropRecordsSwatMapsVectorized;
using CropRecordsCore.FieldWorkOrder.Adapter;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using SkiaSharp;
using JalmeDor.Core.GIS.Rasters.ArtifactRemovers;

#pragma warning disable

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Beside the grid entries, the class keeps two flags for each of the twelve zone map types: a
    /// value flag that the run reads and an Enabled flag. The update methods set the two to the
    /// same value, while updatesmcemcmodomc changes only value flags.
    /// </summary>
    [CropRecordsPCL.SRDITransient]
    public class SWATMapsWorkFlowSMC : SWATMapsWorkFlowBase
    {
        private readonly ILogger<SWATMapsWorkFlowSMC> logger;
        private readonly ClientDeviceUser clientDeviceUser;
        private readonly IServiceProvider serviceProvider;
        /// <summary>
        /// Set in Load and then read by nearly every method for the field folder path, the SWAT map
        /// generator, the status display and the server records. It is null until Load has run, so
        /// any member that touches it fails before then.
        /// </summary>
        private SWATMapsWorkFlowState _state;
        /// <summary>
        /// Replaced by smcLidarRun at the start of each run, so a Cancel from CancelCommand or a
        /// field change reaches the run in progress. The instance made by the constructor only
        /// receives cancels that arrive before the first run.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// One statistics object is reused across runs. ProcessLidarGridUpdateStatistics clears it
        /// and stamps the start, later steps add timestamps dt02 to dt04 and the options, and the
        /// whole object is serialized to JSON after zone map generation. CancelCommand also clears
        /// it.
        /// </summary>
        private SwatMapsGeneratorSwatMapsCreationRunOperation _StatisticsObjectOfSwatMapsCreationForm;

        /// <summary>
        /// Only the injected services, a token source and an empty statistics object are set here;
        /// every grid entry and command is created later by Load. Calls on logger use ?., so a null
        /// logger produces no log entries instead of an exception.
        /// </summary>
        public SWATMapsWorkFlowSMC(ILogger<SWATMapsWorkFlowSMC> logger, ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this.logger = logger;
            this.clientDeviceUser = clientDeviceUser;
            this.serviceProvider = serviceProvider;
            _cancellationTokenSource = new CancellationTokenSource();
            _StatisticsObjectOfSwatMapsCreationForm = new SwatMapsGeneratorSwatMapsCreationRunOperation();
        }

        /// <summary>
        /// Check-box plus numeric entry for the topofeatures smoothing loop. Load gives it 10.0,
        /// and the run converts EntryValue to a 16-bit integer and uses it as the number of passes.
        /// Its Grid holds the smoothed topofeatures grid.
        /// </summary>
        private SWATMapsWorkFlowCheckBoxEntryViewButton _topofeaturesMaxAverageRepeatGrid;
        public SWATMapsWorkFlowCheckBoxEntryViewButton TopofeaturesMaxAverageRepeatGrid
        {
            get => _topofeaturesMaxAverageRepeatGrid;
            set
            {
                // The static Equals compares the new and current entries, so assigning the same
                // entry again raises no PropertyChanged; every entry property below follows this
                // pattern.
                if (Equals(value, _topofeaturesMaxAverageRepeatGrid))
                    return;
                _topofeaturesMaxAverageRepeatGrid = value;
                RaisePropertyChanged(nameof(TopofeaturesMaxAverageRepeatGrid));
            }
        }

        /// <summary>
        /// IsChecked is handed to MakeE4BGrid, and Grid receives the final result of the E4B chain,
        /// which is the overlay for the EMC, EMCMod and EMCModLM E4B zone maps.
        /// </summary>
        private SWATMapsWorkFlowCheckBoxViewButton _lidarE4BGrid;
        public SWATMapsWorkFlowCheckBoxViewButton LidarE4BGrid
        {
            get => _lidarE4BGrid;
            set
            {
                if (Equals(value, _lidarE4BGrid))
                    return;
                _lidarE4BGrid = value;
                RaisePropertyChanged(nameof(LidarE4BGrid));
            }
        }

        private SWATMapsWorkFlowCheckBoxViewButton _branelorInvertGrid;
        public SWATMapsWorkFlowCheckBoxViewButton BRANELORInvertGrid
        {
            get => _branelorInvertGrid;
            set
            {
                if (Equals(value, _branelorInvertGrid))
                    return;
                _branelorInvertGrid = value;
                RaisePropertyChanged(nameof(BRANELORInvertGrid));
            }
        }

        /// <summary>
        /// Third step of the BRANELOR chain: the re-ranged grid is mirrored about EntryValue, 1.0
        /// from Load. Its Grid is the overlay for all six BRANELOR and BRANELOR2 zone map types.
        /// </summary>
        private SWATMapsWorkFlowCheckBoxEntryViewButton _branelorDividedReRangedMirroredGrid;
        public SWATMapsWorkFlowCheckBoxEntryViewButton BRANELORDividedReRangedMirroredGrid
        {
            get => _branelorDividedReRangedMirroredGrid;
            set
            {
                if (Equals(value, _branelorDividedReRangedMirroredGrid))
                    return;
                _branelorDividedReRangedMirroredGrid = value;
                RaisePropertyChanged(nameof(BRANELORDividedReRangedMirroredGrid));
            }
        }

        private SWATMapsWorkFlowCheckBoxEntryViewButton _branelorInvertAverageGrid;
        public SWATMapsWorkFlowCheckBoxEntryViewButton BRANELORInvertAverageGrid
        {
            get => _branelorInvertAverageGrid;
            set
            {
                if (Equals(value, _branelorInvertAverageGrid))
                    return;
                _branelorInvertAverageGrid = value;
                RaisePropertyChanged(nameof(BRANELORInvertAverageGrid));
            }
        }

        /// <summary>
        /// Second BRANELOR step. Its EntryValue is passed to the re-ranger as the range on each
        /// side of the fixed midpoint 1.0.
        /// </summary>
        private SWATMapsWorkFlowCheckBoxEntryViewButton _branelorDividedReRangedGrid;
        public SWATMapsWorkFlowCheckBoxEntryViewButton BRANELORDividedReRangedGrid
        {
            get => _branelorDividedReRangedGrid;
            set
            {
                if (Equals(value, _branelorDividedReRangedGrid))
                    return;
                _branelorDividedReRangedGrid = value;
                RaisePropertyChanged(nameof(BRANELORDividedReRangedGrid));
            }
        }

        /// <summary>
        /// First BRANELOR step: the loaded BRANELOR grid is divided by EntryValue, 2.0 from Load,
        /// so a value of 1.6 becomes 0.8 when the step is checked.
        /// </summary>
        private SWATMapsWorkFlowCheckBoxEntryViewButton _branelorDividedGrid;
        public SWATMapsWorkFlowCheckBoxEntryViewButton BRANELORDividedGrid
        {
            get => _branelorDividedGrid;
            set
            {
                if (Equals(value, _branelorDividedGrid))
                    return;
                _branelorDividedGrid = value;
                RaisePropertyChanged(nameof(BRANELORDividedGrid));
            }
        }

        /// <summary>
        /// Holds the inverted, smoothed topofeatures grid, which is the overlay for the T zone maps
        /// on the EMC, EMCMod and EMCModLM bases.
        /// </summary>
        private SWATMapsWorkFlowCheckBoxViewButton _topofeaturesMaxAverageRepeatInvertGrid;
        public SWATMapsWorkFlowCheckBoxViewButton TopofeaturesMaxAverageRepeatInvertGrid
        {
            get => _topofeaturesMaxAverageRepeatInvertGrid;
            set
            {
                if (Equals(value, _topofeaturesMaxAverageRepeatInvertGrid))
                    return;
                _topofeaturesMaxAverageRepeatInvertGrid = value;
                RaisePropertyChanged(nameof(TopofeaturesMaxAverageRepeatInvertGrid));
            }
        }

        /// <summary>
        /// Save target for the E4B result. Path, ModData\E4B.grd from Load, is joined to the field
        /// folder at save time, and IsChecked is passed to GridSaver1.SaveGrid. Load hands it the
        /// Grid of LidarE4BGrid.
        /// </summary>
        private SWATMapsWorkFlowCheckBoxViewButtonPath _lidarE4BSaveGrid;
        public SWATMapsWorkFlowCheckBoxViewButtonPath LidarE4BSaveGrid
        {
            get => _lidarE4BSaveGrid;
            set
            {
                if (Equals(value, _lidarE4BSaveGrid))
                    return;
                _lidarE4BSaveGrid = value;
                RaisePropertyChanged(nameof(LidarE4BSaveGrid));
            }
        }

        /// <summary>
        /// First topofeatures step. EntryValue, 2.0 from Load, is converted to double and passed to
        /// the max-value scaler together with IsChecked.
        /// </summary>
        private SWATMapsWorkFlowCheckBoxEntryViewButton _topofeaturesMaxGrid;
        public SWATMapsWorkFlowCheckBoxEntryViewButton TopofeaturesMaxGrid
        {
            get => _topofeaturesMaxGrid;
            set
            {
                if (Equals(value, _topofeaturesMaxGrid))
                    return;
                _topofeaturesMaxGrid = value;
                RaisePropertyChanged(nameof(TopofeaturesMaxGrid));
            }
        }

        /// <summary>
        /// Second topofeatures step. EntryValue, 1.0 from Load, is passed as the target average to
        /// the average shifter applied to the scaled grid.
        /// </summary>
        private SWATMapsWorkFlowCheckBoxEntryViewButton _topofeaturesMaxAverageGrid;
        public SWATMapsWorkFlowCheckBoxEntryViewButton TopofeaturesMaxAverageGrid
        {
            get => _topofeaturesMaxAverageGrid;
            set
            {
                if (Equals(value, _topofeaturesMaxAverageGrid))
                    return;
                _topofeaturesMaxAverageGrid = value;
                RaisePropertyChanged(nameof(TopofeaturesMaxAverageGrid));
            }
        }

        /// <summary>
        /// Each file selection holds a path relative to the field folder and a Grid for the loaded
        /// data; the run prefixes the path with GKFieldFolderPath and a backslash. The Lidar path
        /// is the only required input, and a blank one stops the run before anything loads.
        /// </summary>
        private SWATMapsWorkFlowFileSelection _lidarGridFile;
        public SWATMapsWorkFlowFileSelection LidarGridFile
        {
            get => _lidarGridFile;
            set
            {
                if (Equals(value, _lidarGridFile))
                    return;
                _lidarGridFile = value;
                RaisePropertyChanged(nameof(LidarGridFile));
            }
        }

        /// <summary>
        /// The text of this path also picks the BRANELOR kind: a path containing BRANELOR2 enables
        /// the BRANELOR2 types, and one containing BRANELOR but not BRANELOR2 enables the plain
        /// BRANELOR types.
        /// </summary>
        private SWATMapsWorkFlowFileSelection _branelorGridFile;
        public SWATMapsWorkFlowFileSelection BRANELORGridFile
        {
            get => _branelorGridFile;
            set
            {
                if (Equals(value, _branelorGridFile))
                    return;
                _branelorGridFile = value;
                RaisePropertyChanged(nameof(BRANELORGridFile));
            }
        }

        /// <summary>
        /// A non-blank path enables the T type for each base that has a path, and makes the second
        /// stage load this grid and build the T overlay from it.
        /// </summary>
        private SWATMapsWorkFlowFileSelection _topofeaturesGridFile;
        public SWATMapsWorkFlowFileSelection TopofeaturesGridFile
        {
            get => _topofeaturesGridFile;
            set
            {
                if (Equals(value, _topofeaturesGridFile))
                    return;
                _topofeaturesGridFile = value;
                RaisePropertyChanged(nameof(TopofeaturesGridFile));
            }
        }

        /// <summary>
        /// EMCMod base grid. Its path decides, through EMCModGridFile_PathChanged, whether the four
        /// EMCMod types (E4B, T, BRANELOR, BRANELOR2) can be on.
        /// </summary>
        private SWATMapsWorkFlowFileSelection _emcModGridFile;
        public SWATMapsWorkFlowFileSelection EMCModGridFile
        {
            get => _emcModGridFile;
            set
            {
                if (Equals(value, _emcModGridFile))
                    return;
                _emcModGridFile = value;
                RaisePropertyChanged(nameof(EMCModGridFile));
            }
        }

        /// <summary>
        /// EMCModLM base grid. Its path decides, through EMCModLMGridFile_PathChanged, whether the
        /// four EMCModLM types can be on.
        /// </summary>
        private SWATMapsWorkFlowFileSelection _emcModLmGridFile;
        public SWATMapsWorkFlowFileSelection EMCModLMGridFile
        {
            get => _emcModLmGridFile;
            set
            {
                if (Equals(value, _emcModLmGridFile))
                    return;
                _emcModLmGridFile = value;
                RaisePropertyChanged(nameof(EMCModLMGridFile));
            }
        }

        /// <summary>
        /// EMC base grid. Besides gating the four EMC types, a path containing OMC forces several
        /// flags through updatesmcemcmodomc.
        /// </summary>
        private SWATMapsWorkFlowFileSelection _emcGridFile;
        public SWATMapsWorkFlowFileSelection EMCGridFile
        {
            get => _emcGridFile;
            set
            {
                if (Equals(value, _emcGridFile))
                    return;
                _emcGridFile = value;
                RaisePropertyChanged(nameof(EMCGridFile));
            }
        }


        /// <summary>
        /// Kept from Load and sent along with the generation history record at the end of each
        /// second stage that reaches that point.
        /// </summary>
        private LayerPrepResults _layerPrepResults;

        /// <summary>
        /// Call this before any other member: it builds every grid entry, subscribes the handlers
        /// that Dispose removes, and creates RunCommand. Everything runs inside RunOnUIThread, so
        /// bound controls receive the new objects on the UI thread. A second call would subscribe
        /// the handlers again.
        /// </summary>
        public void Load(
            SWATMapsWorkFlowState state,
            Window parentWindow,
            LayerPrepResults layerPrepResults)
        {
            RunOnUIThread(() =>
            {
                _state = state;
                ParentWindow = parentWindow;
                _layerPrepResults = layerPrepResults;

                // All six file selections are created with the grd extension and an empty third
                // argument; the paths are filled in later by
                // attemptAutoCompleteSwatMapsCreationTab when a field is selected or refreshed.
                LidarGridFile = new SWATMapsWorkFlowFileSelection(nameof(LidarGridFile), "grd", "", state, false, false);
                TrackForDisposal(LidarGridFile);
                BRANELORGridFile = new SWATMapsWorkFlowFileSelection(nameof(BRANELORGridFile), "grd", "", state, false, false);
                TrackForDisposal(BRANELORGridFile);
                TopofeaturesGridFile = new SWATMapsWorkFlowFileSelection(nameof(TopofeaturesGridFile), "grd", "", state, false, false);
                TrackForDisposal(TopofeaturesGridFile);
                EMCModGridFile = new SWATMapsWorkFlowFileSelection(nameof(EMCModGridFile), "grd", "", state, false, false);
                TrackForDisposal(EMCModGridFile);
                EMCModLMGridFile = new SWATMapsWorkFlowFileSelection(nameof(EMCModLMGridFile), "grd", "", state, false, false);
                TrackForDisposal(EMCModLMGridFile);
                EMCGridFile = new SWATMapsWorkFlowFileSelection(nameof(EMCGridFile), "grd", "", state, false, false);
                TrackForDisposal(EMCGridFile);

                // Events...
                state.FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged;
                // HierarchyRefreshed fills only blank paths, whereas SelectedFieldChanged replaces
                // them all.
                state.FieldSelectorViewModel.HierarchyRefreshed += FieldSelection_HierarchyRefreshed;

                // Five of the six file selections get PathChanged handlers; the Lidar selection
                // gets none, and no update method reads the Lidar path.
                BRANELORGridFile.PathChanged += BRANELORFile_PathChanged;

                TopofeaturesGridFile.PathChanged += TopofeaturesFile_PathChanged;


                EMCModLMGridFile.PathChanged += EMCModLMGridFile_PathChanged;
                EMCModGridFile.PathChanged += EMCModGridFile_PathChanged;
                EMCGridFile.PathChanged += EMCGridFile_PathChanged;

                // Defaults follow: 10.0 smoothing passes, 2.0 divisor, 0.3 re-range, 1.0 mirror
                // point, 1.0 invert average, 2.0 max and 1.0 average. Every entry is created
                // checked.
                TopofeaturesMaxAverageRepeatGrid = new SWATMapsWorkFlowCheckBoxEntryViewButton(nameof(TopofeaturesMaxAverageRepeatGrid), true, 10.0, state);
                TrackForDisposal(TopofeaturesMaxAverageRepeatGrid);
                LidarE4BGrid = new SWATMapsWorkFlowCheckBoxViewButton(nameof(LidarE4BGrid), true, state);
                this.TrackForDisposal(LidarE4BGrid);
                BRANELORDividedGrid = new SWATMapsWorkFlowCheckBoxEntryViewButton(nameof(BRANELORDividedGrid), true, 2.0, state);
                this.TrackForDisposal(BRANELORDividedGrid);
                // 0.30000001192092896 is the single-precision value 0.3f widened to double.
                BRANELORDividedReRangedGrid = new SWATMapsWorkFlowCheckBoxEntryViewButton(nameof(BRANELORDividedReRangedGrid), true, 0.30000001192092896, state);
                this.TrackForDisposal(BRANELORDividedReRangedGrid);
                BRANELORDividedReRangedMirroredGrid = new SWATMapsWorkFlowCheckBoxEntryViewButton(nameof(BRANELORDividedReRangedMirroredGrid), true, 1.0, state);
                this.TrackForDisposal(BRANELORDividedReRangedMirroredGrid);
                BRANELORInvertGrid = new SWATMapsWorkFlowCheckBoxViewButton(nameof(BRANELORInvertGrid), true, state);
                this.TrackForDisposal(BRANELORInvertGrid);
                BRANELORInvertAverageGrid = new SWATMapsWorkFlowCheckBoxEntryViewButton(nameof(BRANELORInvertAverageGrid), true, 1.0, state);
                this.TrackForDisposal(BRANELORInvertAverageGrid);
                TopofeaturesMaxAverageRepeatInvertGrid = new SWATMapsWorkFlowCheckBoxViewButton(nameof(TopofeaturesMaxAverageRepeatInvertGrid), true, state);
                this.TrackForDisposal(TopofeaturesMaxAverageRepeatInvertGrid);
                LidarE4BSaveGrid = new SWATMapsWorkFlowCheckBoxViewButtonPath(
                    nameof(LidarE4BSaveGrid),
                    true,
                    "ModData\\E4B.grd",
                    state);
                // This must come after LidarE4BGrid is created. ProcessLidarGridE4B saves
                // LidarE4BGrid.Grid.SurferGrid, and this entry supplies the path and IsChecked for
                // that save.
                LidarE4BSaveGrid.Grid = LidarE4BGrid.Grid;
                this.TrackForDisposal(LidarE4BSaveGrid);                   

                TopofeaturesMaxGrid = new SWATMapsWorkFlowCheckBoxEntryViewButton(nameof(TopofeaturesMaxGrid), true, 2.0, state);
                this.TrackForDisposal(TopofeaturesMaxGrid);

                TopofeaturesMaxAverageGrid = new SWATMapsWorkFlowCheckBoxEntryViewButton(nameof(TopofeaturesMaxAverageGrid), true, 1.0, state);
                this.TrackForDisposal(TopofeaturesMaxAverageGrid);

                // Logistics updating is switched on by every Load; the second stage updates the
                // field work order only when this is true and at least one zone map was saved.
                YesUpdateLogistics = true;

                // Commands
                RunCommand = new AsyncCommand(
                    ExecuteRunCommandAsync,
                    CanExecuteRunCommand,
                    null);
                // RunCommand has a private setter without notification, so the change is raised
                // here for the binding.
                RaisePropertyChanged(nameof(RunCommand));
            });
        }

        /// <summary>
        /// Closes a second-stage run with CompleteRun when IsCancelable is set; that sets the bar
        /// to full straight after the reset to 0. Then every path is rederived from the new field
        /// folder with overwrite on.
        /// </summary>
        private void FieldSelection_SelectedFieldChanged(object sender, EventArgs e)
        {
            // New field (or no field); abort the run, and clear the grids when no run is using them.
            if (IsContinuing)
            {
                // Cancel marks the current source. The run notices only at its next
                // IsCancellationRequested check, so the grid operation in progress finishes first.
                _cancellationTokenSource.Cancel();
            }
            else
            {
                ClearGrids();
            }
            ProgressBarProgress = 0;
            if (IsCancelable)
            {
                CompleteRun("Field changed - run cancelled");
            }

            // overWrite true discards user-entered paths and replaces each with the default file
            // found under the new field folder, or with an empty path when none exists.
            attemptAutoCompleteSwatMapsCreationTab(true);
        } 
        
        private void FieldSelection_HierarchyRefreshed(object sender, EventArgs e)
        {
            // Files in a field may have changed; behave as if the field was (re)selected but don't wipe out user edits.
            attemptAutoCompleteSwatMapsCreationTab(false);
        }

        /// <summary>
        /// Switches the smoothing inside the repeat loop. When false, the loop still counts its
        /// passes but changes nothing, so the repeat grid keeps the plain averaged clone.
        /// </summary>
        private bool _topoFeaturesMaxAverageRepeatSmoothGridCheckbox = true;
        public bool TopoFeaturesMaxAverageRepeatSmoothGridCheckbox
        {
            get => _topoFeaturesMaxAverageRepeatSmoothGridCheckbox;
            set
            {
                _topoFeaturesMaxAverageRepeatSmoothGridCheckbox = value;
                RaisePropertyChanged("TopoFeaturesMaxAverageRepeatSmoothGridCheckbox");
            }
        }

        /// <summary>
        /// Window size passed as both the X and the Y argument of CloneAndSmoothXByX on every pass;
        /// 5 by default.
        /// </summary>
        private int _topofeaturesMaxAverageRepeatSmoothGridValue = 5;
        public int TopofeaturesMaxAverageRepeatSmoothGridValue
        {
            get => _topofeaturesMaxAverageRepeatSmoothGridValue;
            set
            {
                _topofeaturesMaxAverageRepeatSmoothGridValue = value;
                RaisePropertyChanged("TopofeaturesMaxAverageRepeatSmoothGridValue");
            }
        }

        /// <summary>
        /// Passed as the last argument of GridSaver1.SaveGrid for the E4B save and for every
        /// rainbow copy; the main zone map saves pass false instead, after their own overwrite
        /// prompt.
        /// </summary>
        private bool _warnMe = true;
        public bool WarnMe
        {
            get => _warnMe;
            set
            {
                _warnMe = value;
                RaisePropertyChanged("WarnMe");
            }
        }

        /// <summary>
        /// Set directly to 0 at the start of a run and to ProgressBarMaximum at the end; in between
        /// it is advanced only through UpdateProgress, which stops at the maximum.
        /// </summary>
        private int _progressBarProgress;
        public int ProgressBarProgress
        {
            get => _progressBarProgress;
            set
            {
                _progressBarProgress = value;
                RaisePropertyChanged("ProgressBarProgress");
            }
        }

        /// <summary>
        /// Starting maximum for the bar. UpdateProgress never goes past it and CompleteRun jumps
        /// straight to it.
        /// </summary>
        private int _progressBarMaximum = 870;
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
        /// True from the start of the second stage until CompleteRun. It decides whether a field
        /// change ends the run through CompleteRun, and together with IsContinuing whether
        /// CancelCommand clears the grids.
        /// </summary>
        private bool _isCancelable;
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
        /// True while RunCommand's task runs; ExecuteRunCommandAsync sets it, the second stage sets
        /// it again, and the finally resets it. Meanwhile CanExecuteRunCommand returns false and a
        /// field change cancels instead of clearing grids.
        /// </summary>
        private bool _isContinuing;
        public bool IsContinuing
        {
            get => _isContinuing;
            set
            {
                _isContinuing = value;
                RaisePropertyChanged("IsContinuing");
            }
        }

        /// <summary>
        /// Shows Working during a run, and CompleteRun puts RUN back. The early return for a blank
        /// Lidar path does not call CompleteRun, so the label is left as it was.
        /// </summary>
        private string _runText = "RUN";
        public string RunText
        {
            get => _runText;
            set
            {
                _runText = value;
                RaisePropertyChanged("RunText");
            }
        }



        /// <summary>
        /// Value flags of the twelve zone map types, named base first and overlay second. Each one
        /// is also the flag passed to OverlayOrMerge and GridSaver1.SaveGrid for its type, and
        /// GenerateGrids handles a type only while its flag is true.
        /// </summary>
        private bool _emcModE4B;
        public bool EMCModE4B
        {
            get => _emcModE4B;
            set
            {
                _emcModE4B = value;
                RaisePropertyChanged("EMCModE4B");
            }
        }

        private bool _emcModBRANELOR;
        public bool EMCModBRANELOR
        {
            get => _emcModBRANELOR;
            set
            {
                _emcModBRANELOR = value;
                RaisePropertyChanged("EMCModBRANELOR");
            }
        }

        private bool _emcModBRANELOR2;
        public bool EMCModBRANELOR2
        {
            get => _emcModBRANELOR2;
            set
            {
                _emcModBRANELOR2 = value;
                RaisePropertyChanged("EMCModBRANELOR2");
            }
        }

        private bool _emcModT;
        public bool EMCModT
        {
            get => _emcModT;
            set
            {
                _emcModT = value;
                RaisePropertyChanged("EMCModT");
            }
        }

        /// <summary>
        /// EMCModLM group: E4B, BRANELOR (LMLMF), BRANELOR2 (LMLMF2) and T overlays on the EMCModLM
        /// base grid.
        /// </summary>
        private bool _emcModLME4B;
        public bool EMCModLME4B
        {
            get => _emcModLME4B;
            set
            {
                _emcModLME4B = value;
                RaisePropertyChanged("EMCModLME4B");
            }
        }

        private bool _emcModLMLMF;
        public bool EMCModLMLMF
        {
            get => _emcModLMLMF;
            set
            {
                _emcModLMLMF = value;
                RaisePropertyChanged("EMCModLMLMF");
            }
        }

        private bool _emcModLMLMF2;
        public bool EMCModLMLMF2
        {
            get => _emcModLMLMF2;
            set
            {
                _emcModLMLMF2 = value;
                RaisePropertyChanged("EMCModLMLMF2");
            }
        }

        private bool _emcModLMT;
        public bool EMCModLMT
        {
            get => _emcModLMT;
            set
            {
                _emcModLMT = value;
                RaisePropertyChanged("EMCModLMT");
            }
        }

        /// <summary>
        /// EMC group. EMCLMF and EMCLMF2 are the EMC types with the BRANELOR and BRANELOR2
        /// overlays; their backing fields carry the BRANELOR names.
        /// </summary>
        private bool _emcE4B;
        public bool EMCE4B
        {
            get => _emcE4B;
            set
            {
                _emcE4B = value;
                RaisePropertyChanged("EMCE4B");
            }
        }

        private bool _emcBRANELOR;
        public bool EMCLMF
        {
            get => _emcBRANELOR;
            set
            {
                _emcBRANELOR = value;
                RaisePropertyChanged("EMCLMF");
            }
        }

        private bool _emcBRANELOR2;
        public bool EMCLMF2
        {
            get => _emcBRANELOR2;
            set
            {
                _emcBRANELOR2 = value;
                RaisePropertyChanged("EMCLMF2");
            }
        }

        private bool _emcT;
        public bool EMCT
        {
            get => _emcT;
            set
            {
                _emcT = value;
                RaisePropertyChanged("EMCT");
            }
        }



        /// <summary>
        /// Enabled flags start true and are then set by the update methods to the same value as the
        /// matching value flag. The run methods in this class do not read them.
        /// </summary>
        private bool _emcModE4BEnabled = true;
        public bool EMCModE4BEnabled
        {
            get => _emcModE4BEnabled;
            set
            {
                _emcModE4BEnabled = value;
                RaisePropertyChanged("EMCModE4BEnabled");
            }
        }

        private bool _emcModBRANELOREnabled = true;
        public bool EMCModBRANELOREnabled
        {
            get => _emcModBRANELOREnabled;
            set
            {
                _emcModBRANELOREnabled = value;
                RaisePropertyChanged("EMCModBRANELOREnabled");
            }
        }

        private bool _emcModBRANELOR2Enabled = true;
        public bool EMCModBRANELOR2Enabled
        {
            get => _emcModBRANELOR2Enabled;
            set
            {
                _emcModBRANELOR2Enabled = value;
                RaisePropertyChanged("EMCModBRANELOR2Enabled");
            }
        }

        private bool _emcModTEnabled = true;
        public bool EMCModTEnabled
        {
            get => _emcModTEnabled;
            set
            {
                _emcModTEnabled = value;
                RaisePropertyChanged("EMCModTEnabled");
            }
        }

        private bool _emcModLME4BEnabled = true;
        public bool EMCModLME4BEnabled
        {
            get => _emcModLME4BEnabled;
            set
            {
                _emcModLME4BEnabled = value;
                RaisePropertyChanged("EMCModLME4BEnabled");
            }
        }

        private bool _emcModLMLMFEnabled = true;
        public bool EMCModLMLMFEnabled
        {
            get => _emcModLMLMFEnabled;
            set
            {
                _emcModLMLMFEnabled = value;
                RaisePropertyChanged("EMCModLMLMFEnabled");
            }
        }

        private bool _emcModLMLMF2Enabled = true;
        public bool EMCModLMLMF2Enabled
        {
            get => _emcModLMLMF2Enabled;
            set
            {
                _emcModLMLMF2Enabled = value;
                RaisePropertyChanged("EMCModLMLMF2Enabled");
            }
        }

        private bool _emcModLMTEnabled = true;
        public bool EMCModLMTEnabled
        {
            get => _emcModLMTEnabled;
            set
            {
                _emcModLMTEnabled = value;
                RaisePropertyChanged("EMCModLMTEnabled");
            }
        }

        private bool _emcE4BEnabled = true;
        public bool EMCE4BEnabled
        {
            get => _emcE4BEnabled;
            set
            {
                _emcE4BEnabled = value;
                RaisePropertyChanged("EMCE4BEnabled");
            }
        }

        private bool _emcBRANELOREnabled = true;
        public bool EMCLMFEnabled
        {
            get => _emcBRANELOREnabled;
            set
            {
                _emcBRANELOREnabled = value;
                RaisePropertyChanged("EMCLMFEnabled");
            }
        }

        private bool _emcBRANELOR2Enabled = true;
        public bool EMCLMF2Enabled
        {
            get => _emcBRANELOR2Enabled;
            set
            {
                _emcBRANELOR2Enabled = value;
                RaisePropertyChanged("EMCLMF2Enabled");
            }
        }

        private bool _emcTEnabled = true;
        public bool EMCTEnabled
        {
            get => _emcTEnabled;
            set
            {
                _emcTEnabled = value;
                RaisePropertyChanged("EMCTEnabled");
            }
        }

        /// <summary>
        /// Default true. Each change re-evaluates the three E4B types, so turning it off switches
        /// EMCE4B, EMCModE4B and EMCModLME4B off together with their Enabled flags.
        /// </summary>
        private bool _lidarBreakpointUseE4B = true;
        public bool LidarBreakpointUseE4B
        {
            get => _lidarBreakpointUseE4B;
            set
            {
                _lidarBreakpointUseE4B = value;
                smcLidarBreakpointUseE4BCheckChanged();
                RaisePropertyChanged("LidarBreakpointUseE4B");
            }
        }

        /// <summary>
        /// Any change, on or off, resets the split to 60/40. PrimaryWeight = 60 sets
        /// SecondaryWeight to 40 through the cross-setting, and the next line writes 40 again,
        /// which sets PrimaryWeight back to 60. Custom mode then runs with PrimaryWeight alone.
        /// </summary>
        private bool _useCustomWeight;
        public bool UseCustomWeight
        {
            get => _useCustomWeight;
            set
            {
                _useCustomWeight = value;               
                PrimaryWeight = 60;
                SecondaryWeight = 100 - PrimaryWeight;
                RaisePropertyChanged("UseCustomWeight");
            }
        }

        private bool _saveDirCheckbox = true;
        public bool SaveDirCheckbox
        {
            get => _saveDirCheckbox;
            set
            {
                _saveDirCheckbox = value;
                RaisePropertyChanged("SaveDirCheckbox");
            }
        }

        private bool _multiXYZCheckbox;
        public bool MultiXYZCheckbox
        {
            get => _multiXYZCheckbox;
            set
            {
                _multiXYZCheckbox = value;
                RaisePropertyChanged("MultiXYZCheckbox");
            }
        }

        /// <summary>
        /// Turns on k-means reclassification after each main save, when a matching .COL_TAB file
        /// exists beside the saved grid. The Accord and GK setters also recompute it.
        /// </summary>
        private bool _kMeansCheckbox = true;
        public bool KMeansCheckbox
        {
            get => _kMeansCheckbox;
            set
            {
                _kMeansCheckbox = value;
                RaisePropertyChanged("KMeansCheckbox");
            }
        }

        /// <summary>
        /// Both this and KMeansCheckbox start true; the opposite relation takes hold only once one
        /// of the two k-means setters runs. Setting this writes KMeansCheckbox = !value, and that
        /// setter has no hook, so the chain ends there.
        /// </summary>
        private bool _kMeansCheckboxAccord = true;
        public bool KMeansCheckboxAccord
        {
            get => _kMeansCheckboxAccord;
            set
            {
                _kMeansCheckboxAccord = value;
                smcKMeansCheckboxAccordCheckStateChanged();
                RaisePropertyChanged("KMeansCheckboxAccord");
            }
        }

        /// <summary>
        /// Setting it recomputes Accord as !KMeansCheckbox, which in turn recomputes KMeansCheckbox
        /// as !Accord. Example: with KMeansCheckbox true, setting GK true makes Accord false and
        /// KMeansCheckbox true again. Both GK and Accord are passed to the k-means step.
        /// </summary>
        private bool _kMeansCheckboxGK;
        public bool KMeansCheckboxGK
        {
            get => _kMeansCheckboxGK;
            set
            {
                _kMeansCheckboxGK = value;
                smcKMeansCheckboxGKCheckStateChanged();
                RaisePropertyChanged("KMeansCheckboxGK");
            }
        }

        /// <summary>
        /// When true, each zone map is also saved under SaveDirDirectory plus Rainbows\ before the
        /// overwrite prompt, and that copy alone counts as a map made.
        /// </summary>
        private bool _rainbowCheckbox;
        public bool RainbowCheckbox
        {
            get => _rainbowCheckbox;
            set
            {
                _rainbowCheckbox = value;
                RaisePropertyChanged("RainbowCheckbox");
            }
        }

        /// <summary>
        /// Relative to the field folder and kept ending in a backslash, because every save path is
        /// built by plain concatenation: folder, backslash, SaveDirDirectory, then the file name.
        /// </summary>
        private string _saveDirDirectory = @"ZoneMaps\";
        public string SaveDirDirectory
        {
            get => _saveDirDirectory;
            set
            {
                _saveDirDirectory = value;
                // The label is built from the value as given, before the backslash is appended:
                // setting Out gives Save Rainbows to OutRainbows\ and stores Out\. A null value
                // throws at EndsWith below.
                RainbowCheckboxText = $"Save Rainbows to {_saveDirDirectory}Rainbows\\";
                //already in place? 
                if (!_saveDirDirectory.EndsWith(@"\"))
                {
                    _saveDirDirectory = $"{_saveDirDirectory}\\";
                }

                RaisePropertyChanged("SaveDirDirectory");
            }
        }

        private string _rainbowCheckboxText = "Save Rainbows to ZoneMaps\\Rainbows";
        public string RainbowCheckboxText
        {
            get => _rainbowCheckboxText;
            set
            {
                _rainbowCheckboxText = value;
                RaisePropertyChanged("RainbowCheckboxText");
            }
        }

        /// <summary>
        /// Starts every zone map file name. A blank or whitespace-only prefix stops the second
        /// stage with an error dialog before any base grid loads.
        /// </summary>
        private string _prefix;
        public string Prefix
        {
            get => _prefix;
            set
            {
                _prefix = value;
                RaisePropertyChanged("Prefix");
            }
        }

        /// <summary>
        /// Number of classes for the k-means step, converted to a 16-bit integer at each call; 10
        /// by default.
        /// </summary>
        private int _kMeansValue = 10;
        public int KMeansValue
        {
            get => _kMeansValue;
            set
            {
                _kMeansValue = value;
                RaisePropertyChanged("KMeansValue");
            }
        }

        private int _primaryWeight = 60; // the actual stored value
        /// <summary>
        /// Marks that one weight setter is writing the other, so the inner setter only stores its
        /// value and does not call back, which would otherwise recurse between the two setters.
        /// </summary>
        private bool _crossSettingWeights;

        /// <summary>
        /// Example: setting 70 stores 70, then with the flag raised SecondaryWeight becomes 30
        /// without writing PrimaryWeight back. Both properties raise PropertyChanged.
        /// </summary>
        public int PrimaryWeight
        {
            get => _primaryWeight;
            set
            {
                if (!_crossSettingWeights)
                {
                    if (_primaryWeight <= 100 && _primaryWeight >= 0)
                    {
                        _primaryWeight = value;
                        _crossSettingWeights = true;
                        SecondaryWeight = 100 - _primaryWeight;
                        _crossSettingWeights = false;
                    }

                }
                else
                {
                    _primaryWeight = value;
                }

                RaisePropertyChanged("PrimaryWeight");
            }
        }

        private int _secondaryWeight = 40; //the actual stored value
        /// <summary>
        /// Counterpart of PrimaryWeight: setting 25 stores 25 and makes PrimaryWeight 75 through
        /// the same flag.
        /// </summary>
        public int SecondaryWeight
        {
            get => _secondaryWeight;
            set
            {
                if (!_crossSettingWeights)
                {
                    if (_secondaryWeight >= 0 &&
                        _secondaryWeight <= 100)
                    {
                        _secondaryWeight = value;
                        _crossSettingWeights = true;
                        PrimaryWeight = 100 - _secondaryWeight;
                        _crossSettingWeights = false;
                    }
                }
                else
                {
                    _secondaryWeight = value;
                }
                RaisePropertyChanged("SecondaryWeight");
            }
        }

        /// <summary>
        /// A new DelegateCommand is built on each get. Grids are cleared and the bar reset only
        /// when IsCancelable is set and no task is running. In every case the current token source
        /// is cancelled and the statistics object cleared, which also drops fields a running stage
        /// has already written.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (IsCancelable &&
                        !IsContinuing)
                    {
                        ClearGrids();
                        ProgressBarProgress = 0;
                    }

                    _cancellationTokenSource.Cancel();
                    _StatisticsObjectOfSwatMapsCreationForm.ClearObject();
                });
            }
        }

        /// <summary>
        /// Ends a run in the UI: full bar, RUN label, IsCancelable off and the given status text.
        /// Every normal end of TrySmcLidarRun and a field change during the second stage come
        /// through here.
        /// </summary>
        private void CompleteRun(string statusMessage)
        {
            ProgressBarProgress = ProgressBarMaximum;
            RunText = "RUN";
            IsCancelable = false;
            UpdateStatusMessage(statusMessage);
        }


        public IAsyncCommand RunCommand { get; private set; }

        bool CanExecuteRunCommand()
        {
            // The command is executable only while no run is in progress.
            return !IsContinuing;
        }


        /// <summary>
        /// IsContinuing brackets the whole run, so the finally resets it even when the run throws
        /// or returns early.
        /// </summary>
        async Task ExecuteRunCommandAsync()
        {
            try
            {
                IsContinuing = true;
                await ProcessRunCommandAsync();
            }
            finally
            {
                IsContinuing = false;
            }
        }

        /// <summary>
        /// Task.Run moves the whole run to the thread pool, so grid loading and processing do not
        /// block the UI thread; the returned task completes when smcLidarRun does.
        /// </summary>
        public Task ProcessRunCommandAsync()
        {
            return Task.Run(async () =>
            {
                await smcLidarRun();
            });
        }

        /// <summary>
        /// A fresh token source per run means a cancel aimed at an earlier run does not stop this
        /// one. Exceptions escaping TrySmcLidarRun are logged and shown in a dialog; the E4B and
        /// second-stage wrappers catch their own, so those appear as a cancelled run instead.
        /// </summary>
        public async Task smcLidarRun()
        {
            _cancellationTokenSource = new CancellationTokenSource();

            try
            {
                await TrySmcLidarRun(_cancellationTokenSource.Token);
            }
            catch (Exception ex)
            {
                RunOnUIThread(() =>
                {
                    // The log entry and the dialog carry the same tag text.
                    logger?.LogError($"Error-a8Vb8vTcd8feKnncjJ {ex}");
                    Dialog.showMessageBox(ParentWindow, "Error-a8Vb8vTcd8feKnncjJ " + ex.Message, "Error", MessageBoxButton.OK,
                        MessageBoxImage.Error, MessageBoxResult.OK);
                });
            }
        }

        async Task TrySmcLidarRun(CancellationToken cancellationToken)
        {
            // Every run starts from empty grids and a zero bar. ClearGrids needs the entries that
            // Load creates.
            ClearGrids();
            this.ProgressBarProgress = 0;

            // A whitespace-only path counts as blank. The method returns without CompleteRun, so
            // the status text and the RUN label stay as they were.
            if (string.IsNullOrWhiteSpace(LidarGridFile.Path))
            {
                var message = "You need to load an Lidar/Elevation Grid first before" +
                              " you can run this process.";
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK,
                            MessageBoxImage.Error, MessageBoxResult.OK);
                });
                return;
            }
            var swatMapsGenerator = _state.SwatMapsGenerator;
            // A false from ProcessLidarGrid covers a missing file, a cancel, a failed validation
            // and a caught exception alike; each ends with the cancelled message.
            var messageString = await ProcessLidarGrid(swatMapsGenerator, cancellationToken) ? "Finished Swat Map Creation." : "SWAT Maps Creation Cancelled";
            CompleteRun(messageString);
        }

        private async Task<bool> ProcessLidarGrid(SwatMapsGenerator swatMapsGenerator, CancellationToken cancellationToken)
        {
            // Existence is tested against the full path the run will load, so a file chosen
            // earlier but deleted since is caught here rather than in the loader.
            if (File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + LidarGridFile.Path))
            {
                return await ProcessLidarGridWhereLidarGridExists(swatMapsGenerator, cancellationToken);
            }
            else
            {
                ProcessLidarGridWhereLidarGridDoesNotExist();
                return false;
            }
        }

        void ProcessLidarGridWhereLidarGridDoesNotExist()
        {
            var message = "Lidar/Elevation Grid file doesn't exist. Please re-check.";
            // Error on main thread
            RunOnUIThread(() =>
            {
                Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK,
                    MessageBoxImage.Error, MessageBoxResult.OK);
            });
        }

        private async Task<bool> ProcessLidarGridWhereLidarGridExists(SwatMapsGenerator swatMapsGenerator, CancellationToken cancellationToken)
        {
            RunText = "Working";

            // Statistics are reset and the start time and six input file names recorded before
            // anything loads.
            ProcessLidarGridUpdateStatistics();
            // The preview image is cleared so a picture from an earlier run is not left on screen
            // during this one.
            _state.Status.PreviewImage = null;

            RunText = "Working";
            UpdateStatusMessage("Running Swat Maps Creation....");
            UpdateProgress(1);

            // We've already checked LidarGridFile.Path != "", but it might not exist.
            string lidarPath = $"{_state.FieldSelectorViewModel.GKFieldFolderPath}\\{LidarGridFile.Path}";
            UpdateStatusMessage($"Loading {lidarPath}...");
            // The Lidar grid is loaded without awaiting, on the worker thread, and kept on
            // LidarGridFile.Grid for the E4B chain.
            LidarGridFile.Grid.SurferGrid = GridLoader.LoadGridFromFile(lidarPath);

            UpdateProgress(1);

            if (cancellationToken.IsCancellationRequested)
                return false;


            // E4B
            if (!TryProcessLidarGridE4b(cancellationToken))
            {
                // A cancelled or failed E4B step ends the run before the second stage, with the
                // cancelled message.
                return false;
            }

            // Breakpoint...

            if (cancellationToken.IsCancellationRequested)
                return false;

            // dt02 marks the end of the E4B stage; the second stage records dt03 once its
            // validation passes.
            _StatisticsObjectOfSwatMapsCreationForm.dt02_generatedBreakpoint = DateTime.Now;

            return await TrySmcLidarBreakpointContinueRunning(cancellationToken);
        }

        /// <summary>
        /// Exceptions from the second stage are logged under this method's name and turned into
        /// false, so the user sees the cancelled message instead of an error dialog.
        /// </summary>
        private async Task<bool> TrySmcLidarBreakpointContinueRunning(CancellationToken cancellationToken)
        {
            try
            {
                return await smcLidarBreakpointContinueRunning(cancellationToken);
            }
            catch (Exception exception)
            {
                logger?.LogError($"TrySmcLidarBreakpointContinueRunning {exception}");
            }

            return false;
        }

        /// <summary>
        /// Wraps the E4B chain the same way: any exception is logged and the run ends as if
        /// cancelled.
        /// </summary>
        private bool TryProcessLidarGridE4b(CancellationToken cancellationToken)
        {
            try
            {
                return ProcessLidarGridE4B(cancellationToken);
            }
            catch (Exception exception)
            {
                logger?.LogError($"TryProcessLidarGridE4b {exception}");
                return false;
            }
        }

        /// <summary>
        /// Builds the E4B overlay in four steps, each working on the previous result: MakeE4BGrid
        /// on the Lidar grid, the lowest-value shifter with 0.5, the range inverter, and the
        /// average shifter with 1.0. The first step gets LidarE4BGrid.IsChecked, the others true. A
        /// cancel between steps returns false before anything is saved.
        /// </summary>
        private bool ProcessLidarGridE4B(CancellationToken cancellationToken)
        {
            // LoadE4BGrid

            // lidar grid, e4b

            var swatDataGrid = GridE4B.MakeE4BGrid(LidarGridFile.Grid.SurferGrid, LidarE4BGrid.IsChecked);

            if (cancellationToken.IsCancellationRequested)
                return false;

            // LowestValueShifter 0.5 / MakeLowestValueBySubtractingValueFromAllGridPoints

            var lowestShiftedGrid =
                GridLowestValueShifter.CloneAndMakeLowestValueBySubtractingValueFromAllGridPoints(
                    swatDataGrid, true, 0.5);

            if (cancellationToken.IsCancellationRequested)
                return false;


            var invertingLidarDataGrid =
                GridInvertRange.CloneAndInvertRange(lowestShiftedGrid, true);

            if (cancellationToken.IsCancellationRequested)
                return false;



            // Only this final result is stored on LidarE4BGrid; the intermediate grids are locals
            // and dropped when the method returns.
            LidarE4BGrid.Grid.SurferGrid = GridAverageValueShifter.CloneAndMakeAverageValueOfGrid(invertingLidarDataGrid, true, 1.0);

            if (cancellationToken.IsCancellationRequested)
                return false;

            UpdateProgress(1);


            // With the Load default the save path is the field folder, a backslash, then
            // ModData\E4B.grd.
            var e4bGridPath = $"{_state.FieldSelectorViewModel.GKFieldFolderPath}\\{LidarE4BSaveGrid.Path}";

            UpdateStatusMessage($"Save Grid to {e4bGridPath}");
            // The save runs on the UI thread; the save entry's IsChecked and WarnMe go to
            // GridSaver1.SaveGrid together with the E4B grid.
            RunOnUIThread(() => { GridSaver1.SaveGrid(LidarE4BGrid.Grid.SurferGrid, LidarE4BSaveGrid.IsChecked, e4bGridPath, WarnMe); });

            UpdateProgress(1);

            return true;
        }

        void ProcessLidarGridUpdateStatistics()
        {
             _StatisticsObjectOfSwatMapsCreationForm.ClearObject();
             _StatisticsObjectOfSwatMapsCreationForm.dt01_started = DateTime.Now;
             // Version and processor details from GlobalState are stored as text.
             _StatisticsObjectOfSwatMapsCreationForm.VersionAndComputer = GlobalState.ProcessorInformation().ToString();
             _StatisticsObjectOfSwatMapsCreationForm.filenameElevation = this.LidarGridFile.Path;
             _StatisticsObjectOfSwatMapsCreationForm.filenameBRANELOR = this.BRANELORGridFile.Path;
             _StatisticsObjectOfSwatMapsCreationForm.filenameTopofeatures = this.TopofeaturesGridFile.Path;
             _StatisticsObjectOfSwatMapsCreationForm.filenameEMC = this.EMCGridFile.Path;
             _StatisticsObjectOfSwatMapsCreationForm.filenameEMCModLM = this.EMCModLMGridFile.Path;
             _StatisticsObjectOfSwatMapsCreationForm.filenameEMCMod = this.EMCModGridFile.Path;
        }

        /// <summary>
        /// Removes the seven handlers Load added. If Load never ran, _state is null and the first
        /// line throws; the empty catch lets base.Dispose still run. A throw part-way through
        /// leaves the remaining handlers attached.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                _state.FieldSelectorViewModel.SelectedFieldChanged -= FieldSelection_SelectedFieldChanged;
                _state.FieldSelectorViewModel.HierarchyRefreshed -= FieldSelection_HierarchyRefreshed;

                BRANELORGridFile.PathChanged -= BRANELORFile_PathChanged;

                TopofeaturesGridFile.PathChanged -= TopofeaturesFile_PathChanged;

                EMCModLMGridFile.PathChanged -= EMCModLMGridFile_PathChanged;
                EMCModGridFile.PathChanged -= EMCModGridFile_PathChanged;
                EMCGridFile.PathChanged -= EMCGridFile_PathChanged; 
            }
            catch 
            {
                // no-op
            }

            base.Dispose();
        }

        /// <summary>
        /// This should be called on all significant state-change events: field selection changed, file load, selected element changed.
        /// </summary>
        /// <param name="overWrite"></param>
        private void attemptAutoCompleteSwatMapsCreationTab(bool overWrite)
        {
            // The folder path gets a trailing backslash here, so each candidate below is tested by
            // concatenation, for example folder\MapsData\EMC.grd.
            var gkFieldPath = _state.FieldSelectorViewModel.GKFieldFolderPath + "\\";

            // With overWrite false, a path that already holds text is kept. With overWrite true
            // every path is rederived, and a default file that does not exist leaves the path
            // empty.
            if (overWrite || string.IsNullOrWhiteSpace(LidarGridFile.Path))
            {
                const string swatDataFileourierPathLidar = "MapsData\\Lidar.grd";
                const string swatDataFileourierPathElevation = "MapsData\\Elevation.grd";

                //If the file path exists in gk field folder path + file name,
                //set the file selection path.  else, empty file selection path
                if (File.Exists(gkFieldPath + swatDataFileourierPathElevation))
                {
                    // Elevation.grd is tested first, so when both files exist the Elevation grid
                    // is chosen over Lidar.grd.
                    LidarGridFile.Path = swatDataFileourierPathElevation;
                }
                else if (File.Exists(gkFieldPath + swatDataFileourierPathLidar))
                {
                    LidarGridFile.Path = swatDataFileourierPathLidar;
                }
                else
                {
                    LidarGridFile.Path = "";
                }
            }

            if (overWrite || string.IsNullOrWhiteSpace(EMCGridFile.Path))
            {
                const string swatDataFileEMCPath = "MapsData\\EMC.grd";
                // The stored path stays relative to the field folder; only the existence test uses
                // the folder prefix.
                EMCGridFile.Path = File.Exists(gkFieldPath + swatDataFileEMCPath) ? swatDataFileEMCPath : "";
            }

            if (overWrite || string.IsNullOrWhiteSpace(EMCModGridFile.Path))
            {
                const string swatDataFileEMCModPath = "ModData\\EMCMod.grd";
                EMCModGridFile.Path = File.Exists(gkFieldPath + swatDataFileEMCModPath) ? swatDataFileEMCModPath : "";
            }

            if (overWrite || string.IsNullOrWhiteSpace(EMCModLMGridFile.Path))
            {
                const string swatDataFileourierPathEMCModLm1 = "ModData\\EMCModLM.grd";
                const string swatDataFileourierPathEMCModLm2 = "ModData\\EMDModLM.grd";
                const string swatDataFileourierPathEMCModLm3 = "ModData\\EMSModLM.grd";

                //If the file path exists in gk field folder path + file name,
                //set the file selection path.  else, empty file selection path
                if (File.Exists(gkFieldPath + swatDataFileourierPathEMCModLm1))
                {
                    // The three candidates are tried in order EMCModLM, EMDModLM, EMSModLM, and
                    // the first that exists is used.
                    EMCModLMGridFile.Path = swatDataFileourierPathEMCModLm1;
                }
                else if (File.Exists(gkFieldPath + swatDataFileourierPathEMCModLm2))
                {
                    EMCModLMGridFile.Path = swatDataFileourierPathEMCModLm2;
                }
                else if (File.Exists(gkFieldPath + swatDataFileourierPathEMCModLm3))
                {
                    EMCModLMGridFile.Path = swatDataFileourierPathEMCModLm3;
                }
                else
                {
                    EMCModLMGridFile.Path = "";
                }
            }

            if (overWrite || string.IsNullOrWhiteSpace(BRANELORGridFile.Path))
            {
                // Unlike the other defaults, this path is built with Path.Combine. It yields
                // MapsData\TopographyModeller\BRANELOR.grd on Windows.
                var swatDataFileBRANELORPath = Path.Combine("MapsData", "TopographyModeller", "BRANELOR.grd");
                BRANELORGridFile.Path = File.Exists(Path.Combine(gkFieldPath, swatDataFileBRANELORPath)) ? swatDataFileBRANELORPath : string.Empty;
            }
        }

        /// <summary>
        /// All status text goes through here, so _state.Status is written on the UI thread even
        /// when the worker task calls.
        /// </summary>
        void UpdateStatusMessage(string statusMessage)
        {
            RunOnUIThread(() =>
            {
                _state.Status.StatusMessage = statusMessage;
            });
        }

        /// <summary>
        /// Advances by numSteps but stops at ProgressBarMaximum: with the bar at 868 of 870,
        /// UpdateProgress(12) ends at 870. Zero or a negative count changes nothing.
        /// </summary>
        public void UpdateProgress(int numSteps)
        {
            RunOnUIThread(() =>
            {
                for (var i = 0; i < numSteps; i++)
                {
                    if (ProgressBarProgress < ProgressBarMaximum)
                    {
                        ProgressBarProgress++;
                    }
                }
            });
        }

        /// <summary>
        /// Drops references to every source and derived grid so a new field or run starts from
        /// nothing. BRANELORDividedGrid, BRANELORDividedReRangedGrid, BRANELORDividedReRangedMirroredGrid and
        /// TopofeaturesMaxAverageRepeatGrid are not cleared here. They keep their last result until
        /// the next run overwrites them.
        /// </summary>
        protected override void ClearGrids()
        {
            // Every entry must already exist; called before Load, this throws on the first line.
            LidarE4BGrid.Grid.SurferGrid = null;
            BRANELORInvertGrid.Grid.SurferGrid = null;
            BRANELORInvertAverageGrid.Grid.SurferGrid = null;
            TopofeaturesMaxAverageRepeatInvertGrid.Grid.SurferGrid = null;
            LidarE4BSaveGrid.Grid.SurferGrid = null;
            TopofeaturesMaxGrid.Grid.SurferGrid = null;
            TopofeaturesMaxAverageGrid.Grid.SurferGrid = null;
            LidarGridFile.Grid.SurferGrid = null;
            BRANELORGridFile.Grid.SurferGrid = null;
            TopofeaturesGridFile.Grid.SurferGrid = null;
            EMCModGridFile.Grid.SurferGrid = null;
            EMCModLMGridFile.Grid.SurferGrid = null;
            EMCGridFile.Grid.SurferGrid = null;
        }


        private void smcKMeansCheckboxGKCheckStateChanged()
        {
            KMeansCheckboxAccord = !KMeansCheckbox;
        }

        private void smcKMeansCheckboxAccordCheckStateChanged()
        {
            KMeansCheckbox = !KMeansCheckboxAccord;
        }

        private int[] SelectWeights(bool useCustomWeight, int primaryWeight)
        {
            // Without custom weights five passes run at 90, 80, 70, 50 and 30 percent base; with
            // custom weights one pass runs at primaryWeight, so 60 gives a 60/40 map. Every merge
            // call passes 100 minus the weight as the overlay share.
            return !useCustomWeight ? new int[] { 90, 80, 70, 50, 30 } : new int[] { primaryWeight };
        }

        /// <summary>
        /// Second half of a run. It validates that at least one zone map type is enabled and that a
        /// prefix is set, then loads the base grids and prepares the topofeatures and BRANELOR overlays.
        /// Next it generates the zone maps for every weight, records statistics, and optionally
        /// updates the field work order. Validation failures return false, which the caller reports
        /// as cancelled.
        /// </summary>
        private async Task<bool> smcLidarBreakpointContinueRunning(CancellationToken cancellationToken)
        {
            // The folder is read once for the load paths below; GenerateGrids reads it again for
            // itself.
            string gkFieldFolderPath = _state.FieldSelectorViewModel.GKFieldFolderPath;
            // From here IsCancelable is true, so a field change or CancelCommand treats the run as
            // being in its second stage until CompleteRun.
            IsCancelable = true;
            IsContinuing = true;
            var swatMapsGenerator = _state.SwatMapsGenerator;

            if (cancellationToken.IsCancellationRequested) return false;

            // At least one of Emc, EmcMod or EmcMod LM has to exist.
            if (!ThereIsAtLeastOneGridToMakeup())
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow,
                        "You need to have at least one zone map to create! If you haven't already, drag over an EMC or EMCMod or EMCModLM grid, which will let you choose to make that kind of zone map. To make BRANELOR zone maps, you will need to drag over an BRANELOR grid into the 'Load BRANELOR' block. You can only make a zone map when both the base grid and the overlay grid are loaded into memory.",
                            "Error", MessageBoxButton.OK,
                        MessageBoxImage.Error, MessageBoxResult.OK);
                });
                return false;
            }

            if (cancellationToken.IsCancellationRequested) return false;

            // A whitespace-only prefix counts as none.
            if (string.IsNullOrWhiteSpace(Prefix))
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow,
                        "You need to supply a prefix for the swat maps to be made.", "Error",
                        MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
                return false;
            }

            UpdateStatusMessage("Continuing workflow....");

            // The options in force for this run are copied into the statistics object, which is
            // serialized after generation.
            _StatisticsObjectOfSwatMapsCreationForm.dt03_continued = DateTime.Now;
            _StatisticsObjectOfSwatMapsCreationForm.useE4B = _lidarBreakpointUseE4B;
            _StatisticsObjectOfSwatMapsCreationForm.multiSavePrefix = Prefix;
            _StatisticsObjectOfSwatMapsCreationForm.multiXYZ = MultiXYZCheckbox;
            _StatisticsObjectOfSwatMapsCreationForm.multiRainbow = RainbowCheckbox;
            _StatisticsObjectOfSwatMapsCreationForm.multiSaveGrids = SaveDirCheckbox;
            _StatisticsObjectOfSwatMapsCreationForm.multiSaveGridsDirectory = SaveDirDirectory;
            _StatisticsObjectOfSwatMapsCreationForm.multiKMeansClassify = KMeansCheckbox; 
            
            if (cancellationToken.IsCancellationRequested) return false;

            int[] weights;

            // Each base grid loads only when its path is set. The update methods turn a type on
            // only when its base path is set, so an enabled type finds its base grid loaded here.
            if (!string.IsNullOrWhiteSpace(EMCGridFile.Path))
            {
                var filePath = $"{gkFieldFolderPath}\\{EMCGridFile.Path}";
                UpdateStatusMessage($"Loading {filePath}...");
                EMCGridFile.Grid.SurferGrid = GridLoader.LoadGridFromFile(filePath);
                UpdateProgress(1);
            }

            if (cancellationToken.IsCancellationRequested)
                return false;

            if (!string.IsNullOrWhiteSpace(EMCModGridFile.Path))
            {
                UpdateStatusMessage($"Loading {gkFieldFolderPath}\\{EMCModGridFile.Path}...");
                EMCModGridFile.Grid.SurferGrid = GridLoader.LoadGridFromFile($"{gkFieldFolderPath}\\{EMCModGridFile.Path}");
                UpdateProgress(1);
            }

            if (cancellationToken.IsCancellationRequested)
                return false;

            if (!string.IsNullOrWhiteSpace(EMCModLMGridFile.Path))
            {
                UpdateStatusMessage($"Loading {gkFieldFolderPath}\\{EMCModLMGridFile.Path}...");
                EMCModLMGridFile.Grid.SurferGrid = GridLoader.LoadGridFromFile($"{gkFieldFolderPath}\\{EMCModLMGridFile.Path}");
                UpdateProgress(1);
            }

            UpdateStatusMessage($"Base Grids loaded.");
            if (cancellationToken.IsCancellationRequested)
                return false;

            // Topofeatures chain, run only when a path is set: load, scale with
            // TopofeaturesMaxGrid.EntryValue, shift the average to
            // TopofeaturesMaxAverageGrid.EntryValue, copy and smooth repeatedly, then invert. Each
            // step passes its own entry's IsChecked to its operation.
            if (!string.IsNullOrWhiteSpace(TopofeaturesGridFile.Path))
            {
                UpdateStatusMessage($"Loading {gkFieldFolderPath}\\{TopofeaturesGridFile.Path}...");
                TopofeaturesGridFile.Grid.SurferGrid = GridLoader.LoadGridFromFile($"{gkFieldFolderPath}\\{TopofeaturesGridFile.Path}");
                UpdateProgress(1);

                // Topofeatures MaximumGridValue
                if (cancellationToken.IsCancellationRequested) 
                    return false;
                
                UpdateStatusMessage("Making max value of grid " + TopofeaturesMaxGrid.EntryValue);

                TopofeaturesMaxGrid.Grid.SurferGrid =
                    GridScaler.CloneAndMakeMaxGridValueByMultiplyingAllValuesInGrid(
                        TopofeaturesGridFile.Grid.SurferGrid, TopofeaturesMaxGrid.IsChecked, Convert.ToDouble(TopofeaturesMaxGrid.EntryValue));
                UpdateProgress(1);

                if (cancellationToken.IsCancellationRequested) 
                    return false;
                
                UpdateStatusMessage("Averaging grid to " + TopofeaturesMaxAverageGrid.EntryValue);

                TopofeaturesMaxAverageGrid.Grid.SurferGrid =
                    GridAverageValueShifter.CloneAndMakeAverageValueOfGrid(TopofeaturesMaxGrid.Grid.SurferGrid, TopofeaturesMaxAverageGrid.IsChecked,
                        Convert.ToDouble(TopofeaturesMaxAverageGrid.EntryValue));
                UpdateProgress(1);

                if (cancellationToken.IsCancellationRequested)
                    return false;


                // The repeat loop works on the result of GridCloner.Clone rather than on
                // TopofeaturesMaxAverageGrid's grid, so the averaged grid stays as it was.
                TopofeaturesMaxAverageRepeatGrid.Grid.SurferGrid =
                    GridCloner.Clone(TopofeaturesMaxAverageGrid.Grid.SurferGrid);

                // Unchecked skips every pass. With EntryValue 10 the loop runs i from 0 to 9, and
                // the status goes from Smoothing run 0 of 10 to Smoothing run 9 of 10.
                if (TopofeaturesMaxAverageRepeatGrid.IsChecked)
                {
                    for (var i = 0;
                        i < Convert.ToInt16(TopofeaturesMaxAverageRepeatGrid.EntryValue);
                        i++)
                    {
                        if (TopoFeaturesMaxAverageRepeatSmoothGridCheckbox)
                        {
                            UpdateStatusMessage("Smoothing run " + i.ToString() + " of " +
                                                Convert.ToInt16(TopofeaturesMaxAverageRepeatGrid.EntryValue));

                            // Each pass smooths the output of the previous pass, so the passes
                            // compound; the same IsChecked is passed on every pass.
                            TopofeaturesMaxAverageRepeatGrid.Grid.SurferGrid =
                                GridSmoother.CloneAndSmoothXByX(TopofeaturesMaxAverageRepeatGrid.Grid.SurferGrid,
                                    TopofeaturesMaxAverageRepeatGrid.IsChecked,
                                    Convert.ToDouble(TopofeaturesMaxAverageRepeatSmoothGridValue),
                                    Convert.ToDouble(TopofeaturesMaxAverageRepeatSmoothGridValue));
                        }
                    }
                }
                if (cancellationToken.IsCancellationRequested)
                    return false;
                UpdateProgress(1);

                UpdateStatusMessage("Inverting grid");

                // The inverted grid is the T overlay read by EMCT, EMCModT and EMCModLMT.
                TopofeaturesMaxAverageRepeatInvertGrid.Grid.SurferGrid =
                    GridInverter.CloneAndInvertGrid(TopofeaturesMaxAverageRepeatGrid.Grid.SurferGrid, TopofeaturesMaxAverageRepeatInvertGrid.IsChecked);
                UpdateProgress(1);
            }
            else
            {
                // Five steps match the load, scale, average, smoothing and invert steps of the
                // branch above, so the bar advances by the same amount without topofeatures.
                UpdateProgress(5);
            }


            if (cancellationToken.IsCancellationRequested)
                return false;

            // assume doing BRANELOR no matter what the filename.
            if (!string.IsNullOrWhiteSpace(BRANELORGridFile.Path))
            {
                var branelorPath = $"{gkFieldFolderPath}\\{BRANELORGridFile.Path}";
                UpdateStatusMessage($"Loading {branelorPath}...");
                BRANELORGridFile.Grid.SurferGrid = GridLoader.LoadGridFromFile(branelorPath);
                UpdateProgress(1);

                UpdateStatusMessage("Dividing grid");
                // BRANELOR chain: the values are divided by BRANELORDividedGrid.EntryValue (default 2.0),
                // then re-ranged to ±0.3 around a midpoint of 1.0 (about 0.7..1.3). Finally the
                // distribution is mirrored about 1.0. The mirrored grid is the overlay for every
                // BRANELOR and BRANELOR2 zone map.
                BRANELORDividedGrid.Grid.SurferGrid = GridValueMultiplier.CloneAndDivideValuesOfGrid(BRANELORGridFile.Grid.SurferGrid, BRANELORDividedGrid.EntryValue, BRANELORDividedGrid.IsChecked);

                UpdateStatusMessage("Changing range of grid");
                BRANELORDividedReRangedGrid.Grid.SurferGrid = GridReranger.CloneAndRerangeGridToHaveThisRangeEitherSideOfDefinedMidpointOfGrid(
                    BRANELORDividedGrid.Grid.SurferGrid, BRANELORDividedReRangedGrid.IsChecked, BRANELORDividedReRangedGrid.EntryValue, 1.0);

                UpdateStatusMessage("Mirror grid about defined point");
                BRANELORDividedReRangedMirroredGrid.Grid.SurferGrid = GridMirror.CloneAndMirrorDistributionAboutDefinedPoint(
                    BRANELORDividedReRangedGrid.Grid.SurferGrid, BRANELORDividedReRangedMirroredGrid.IsChecked, BRANELORDividedReRangedMirroredGrid.EntryValue);
                UpdateProgress(1);
            }
            else
            {
                // Keeps the bar in step with runs that do load an BRANELOR grid.
                UpdateProgress(2);
            }

            if (cancellationToken.IsCancellationRequested)
                return false;

            // Weights are chosen only after every overlay exists; SelectWeights gives the list.
            weights = SelectWeights(UseCustomWeight, _primaryWeight);

            // GenerateGrids is synchronous and blocks this worker until every weight body has
            // finished or stopped; it is given the token of the source held in the field, the one
            // created at the start of this run.
            bool atLeastOnZoneMapWasMade = GenerateGrids(weights, swatMapsGenerator, _cancellationTokenSource.Token);

            _StatisticsObjectOfSwatMapsCreationForm.dt04_ended = DateTime.Now;
            // Elapsed seconds between dt01 and dt04: a run that ends 150 seconds after it started
            // records 150.0.
            _StatisticsObjectOfSwatMapsCreationForm.elapsedTime =
                (_StatisticsObjectOfSwatMapsCreationForm.dt04_ended - _StatisticsObjectOfSwatMapsCreationForm.dt01_started)
                .TotalSeconds;
            var jsonOutputJsonPerformanceRecord =
                JsonConvert.SerializeObject(_StatisticsObjectOfSwatMapsCreationForm);
            // The JSON and the elapsed time go to _state under the name SwatMapsCreation, whether
            // or not any zone map was saved.
            await _state.AddOperationsPerformanceRecord(jsonOutputJsonPerformanceRecord, "SwatMapsCreation",
                _StatisticsObjectOfSwatMapsCreationForm.elapsedTime);
            UpdateProgress(1);

            // & evaluates both bools; both must be true for the work order to be updated.
            if (YesUpdateLogistics & atLeastOnZoneMapWasMade)
            {
                // Writes a timestamped trace line naming this method and the user's company city
                // and name.
                TimeStamped.WriteLine($"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: I have a company in {clientDeviceUser.Contact.Company.City} called {clientDeviceUser.Contact.Company.CompanyName} owning this field.");

                // GetRequiredService throws InvalidOperationException when the adapter is not
                // registered; that exception reaches TrySmcLidarBreakpointContinueRunning, which
                // logs it and ends the run as cancelled.
                FieldWorkOrder_SwatMapsAdapter fieldWorkOrder_SwatMaps = serviceProvider.GetRequiredService<FieldWorkOrder_SwatMapsAdapter>();

                // The adapter receives the user's company, the selected farm and field, the farm
                // contact, the current season, the source screen and the logistics flag before
                // SWATMapsMade is set.
                fieldWorkOrder_SwatMaps.SetData(clientDeviceUser.Contact.Company, _state.FieldSelectorViewModel.SelectedFarm, _state.FieldSelectorViewModel.SelectedField,
                        Farm_Manager.GetFarmContact(_state.FieldSelectorViewModel.SelectedFarm, clientDeviceUser.Contact), ViewModelHelpers.GetCurrentSeason(),
                        this.SourceScreen, YesUpdateLogistics);

                fieldWorkOrder_SwatMaps.SWATMapsMade = true;
            }

            // The generation history record is sent on every second stage that gets this far, with
            // the layer preparation results kept from Load.
            await NotifyServerThatSwatMapWasGenerated();

            // A cancel that arrived during generation still returns false after statistics and
            // history are written, so the user sees the cancelled message even when some maps were
            // saved.
            if (cancellationToken.IsCancellationRequested)
                return false;

            // Set directly; CompleteRun sets the bar to full again afterwards.
            ProgressBarProgress = ProgressBarMaximum;

            return true;
        }

        /// <summary>
        /// Runs one body per weight through Parallel.ForEach, so weights may be processed
        /// concurrently and status messages from different weights can alternate. Each body walks
        /// the twelve types in a fixed order: EMC, then EMCMod, then EMCModLM, each with E4B, T,
        /// BRANELOR, BRANELOR2. An enabled type is named, merged, optionally saved as a rainbow
        /// copy, confirmed, saved, and reclassified and post-processed when a .COL_TAB file sits
        /// beside it. The result is true if any body saved a map.
        /// </summary>
        private bool GenerateGrids(int[] weights, SwatMapsGenerator swatMapsGenerator, CancellationToken cancellationToken)
        {
            bool iHaveMadeAtleastOneZoneMap = false;
            var gkFieldFolderPath = _state.FieldSelectorViewModel.GKFieldFolderPath;

            Parallel.ForEach(weights, weight =>
            {
                // Each weight body starts with 12 steps; a disabled type adds another 12, and each
                // gap between the three base groups adds 12 more.
                UpdateProgress(12);

                // return leaves only this weight's body; other weights stop at their own next
                // check.
                if (cancellationToken.IsCancellationRequested)
                    return;

                if (EMCE4B)
                {
                    // The helper returns its input unless it saved something, so the flag can only
                    // move from false to true.
                    iHaveMadeAtleastOneZoneMap = smcLidarBreakpointContinueRunningProcessEMCE4B(weight, iHaveMadeAtleastOneZoneMap, swatMapsGenerator);
                }
                else
                {
                    UpdateProgress(12);
                }

                if (cancellationToken.IsCancellationRequested)
                    return;

                if (EMCT)
                {
                    // The EMC T map is handled by a helper, and one extra step is added here
                    // afterwards.
                    iHaveMadeAtleastOneZoneMap = smcLidarBreakpointContinueRunningProcessEMCT(weight, iHaveMadeAtleastOneZoneMap, swatMapsGenerator);
                    UpdateProgress(1);
                }
                else
                {
                    UpdateProgress(12);
                }

                if (cancellationToken.IsCancellationRequested)
                    return;

                if (EMCLMF)
                {
                    // The EMC BRANELOR map uses the EMC filename as its base name. For example, prefix
                    // "F1", weight 70 and MapsData\EMC.grd give "F1 70EMC 30BRANELOR SWAT MAP.grd".
                    string swatMapGridFilename = GenerateFileNameZoneMaps(Prefix, weight, EMCGridFile.Path, "BRANELOR");
                    swatMapGridFilename = swatMapGridFilename.Trim();
                    UpdateStatusMessage("Creating " + swatMapGridFilename + "....");
                    // Base EMC, overlay the mirrored BRANELOR grid, merged with weight for the
                    // base and 100 - weight for the overlay: weight 70 gives 70/30.
                    Grid swatMapGrid = swatMapsGenerator.OverlayOrMerge(EMCGridFile.Grid.SurferGrid,
                        BRANELORDividedReRangedMirroredGrid.Grid.SurferGrid, EMCLMF,
                        false, "merge", weight, 100 - weight, true);
                    // The rainbow copy goes to the field folder, SaveDirDirectory and Rainbows\
                    // with WarnMe, and counts as a map made even when the main save below is
                    // declined.
                    if (RainbowCheckbox)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                                "Rainbows\\" + swatMapGridFilename);

                        RunOnUIThread(() => GridSaver1.SaveGrid(swatMapGrid, EMCLMF,
                                                gkFieldFolderPath + "\\" + SaveDirDirectory + "Rainbows\\" + swatMapGridFilename, WarnMe));
                        iHaveMadeAtleastOneZoneMap = true;
                    }
                    UpdateProgress(1);

                    // The flag starts false and is set inside the UI callback: true when no file
                    // exists yet or the user answers Yes, which is also the default button, and
                    // false on No.
                    var _okToOverwrite = false;
                    RunOnUIThread(() =>
                    {
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename))
                        {
                            var s = "File " + gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename +
                                        " exists. Do you want to overwrite?";
                            if (Dialog.showMessageBox(ParentWindow, s, "File Exists", MessageBoxButton.YesNo,
                                    MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                            {
                                _okToOverwrite = true;
                            }
                            else
                            {
                                _okToOverwrite = false;
                            }
                        }
                        else
                        {
                            _okToOverwrite = true;
                        }
                    });

                    // Declining skips the main save, the k-means step and the post-processing, but
                    // any rainbow copy written above stays.
                    if (_okToOverwrite)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename);
                        // The main save passes false as the last argument, after the user has
                        // already answered the overwrite prompt.
                        GridSaver1.SaveGrid(swatMapGrid, EMCLMF,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename, false);

                        iHaveMadeAtleastOneZoneMap = true;

                        UpdateProgress(1);

                        // The colour table name is the grid name with .grd replaced: F1 70EMC
                        // 30BRANELOR SWAT MAP.grd pairs with F1 70EMC 30BRANELOR SWAT MAP.COL_TAB.
                        // Without that file neither k-means nor post-processing runs.
                        var ColTabFilename = swatMapGridFilename.Replace(".grd", ".COL_TAB");
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename))
                        {
                            if (KMeansCheckbox)
                            {
                                // The k-means step receives the merged grid held in memory, the
                                // class count, the .COL_TAB path and both algorithm flags.
                                swatMapsGenerator.KMeansClassifyTheGridAndRewriteTheCOL_TABFile(swatMapGrid,
                                    Convert.ToInt16(KMeansValue),
                                    gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename, KMeansCheckboxGK, KMeansCheckboxAccord);

                                // Post-processing reopens and rewrites the saved file. Any
                                // exception from it is swallowed, and the map stays on disk as the
                                // main save wrote it.
                                try
                                {
                                    var _swatMapGridPath =
                                        gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + swatMapGridFilename;
                                    swatMapGrid = PostProcessGridFile(_swatMapGridPath);

                                    iHaveMadeAtleastOneZoneMap = true;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    else
                    {
                        UpdateProgress(1);
                    }

                    UpdateProgress(1);
                }
                else
                {
                    UpdateProgress(12);
                }

                if (cancellationToken.IsCancellationRequested)
                    return;

                // Same steps as the BRANELOR type, with BRANELOR2 in the name and the same
                // mirrored overlay; the update methods enable one or the other from the text of
                // the BRANELOR path.
                if (EMCLMF2)
                {
                    string swatMapGridFilename = GenerateFileNameZoneMaps(Prefix, weight, EMCGridFile.Path, "BRANELOR2");
                    swatMapGridFilename = swatMapGridFilename.Trim();
                    UpdateStatusMessage("Creating " + swatMapGridFilename + "....");
                    Grid swatMapGrid = swatMapsGenerator.OverlayOrMerge(EMCGridFile.Grid.SurferGrid,
                        BRANELORDividedReRangedMirroredGrid.Grid.SurferGrid, EMCLMF2,
                        false, "merge", weight, 100 - weight, true);
                    if (RainbowCheckbox)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                                "Rainbows\\" + swatMapGridFilename);

                        RunOnUIThread(() => GridSaver1.SaveGrid(swatMapGrid, EMCLMF2,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + "Rainbows\\" + swatMapGridFilename, WarnMe));
                        iHaveMadeAtleastOneZoneMap = true;
                    }
                    UpdateProgress(1);

                    // Same overwrite decision as for the BRANELOR type, checked against this
                    // type's file name under SaveDirDirectory.
                    var _okToOverwrite = false;
                    RunOnUIThread(() =>
                    {
                        string s;
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename))
                        {
                            s = "File " + gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename +
                                    " exists. Do you want to overwrite?";
                            if (Dialog.showMessageBox(ParentWindow, s, "File Exists", MessageBoxButton.YesNo,
                                    MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                            {
                                _okToOverwrite = true;
                            }
                            else
                            {
                                _okToOverwrite = false;
                            }
                        }
                        else
                        {
                            _okToOverwrite = true;
                        }
                    });

                    if (_okToOverwrite)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename);
                        GridSaver1.SaveGrid(swatMapGrid, EMCLMF2,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename, false);

                        iHaveMadeAtleastOneZoneMap = true;

                        UpdateProgress(1);
                        var ColTabFilename = swatMapGridFilename.Replace(".grd", ".COL_TAB");
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename))
                        {
                            if (KMeansCheckbox)
                            {
                                swatMapsGenerator.KMeansClassifyTheGridAndRewriteTheCOL_TABFile(swatMapGrid,
                                    Convert.ToInt16(KMeansValue),
                                    gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename, KMeansCheckboxGK, KMeansCheckboxAccord);

                                try
                                {
                                    var _swatMapGridPath =
                                        gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + swatMapGridFilename;
                                    swatMapGrid = PostProcessGridFile(_swatMapGridPath);

                                    iHaveMadeAtleastOneZoneMap = true;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    else
                    {
                        UpdateProgress(1);
                    }

                    UpdateProgress(1);
                }
                else
                {
                    UpdateProgress(12);
                }

                if (cancellationToken.IsCancellationRequested)
                    return;
                // A fixed 12-step gap between the EMC group and the EMCMod group, added whether or
                // not any type ran.
                UpdateProgress(12);

                if (cancellationToken.IsCancellationRequested)
                    return;

                // EMCMod base with the E4B overlay built in the first stage. With prefix F1,
                // weight 50 and ModData\EMCMod.grd the name is F1 50EMCMod 50E4B SWAT MAP.grd.
                if (EMCModE4B)
                {
                    string swatMapGridFilename = GenerateFileNameZoneMaps(Prefix, weight, EMCModGridFile.Path, "E4B");
                    swatMapGridFilename = swatMapGridFilename.Trim();
                    UpdateStatusMessage("Creating " + swatMapGridFilename + "....");

                    var swatMapGrid = swatMapsGenerator.OverlayOrMerge(EMCModGridFile.Grid.SurferGrid,
                        LidarE4BGrid.Grid.SurferGrid, EMCModE4B,
                        false, "merge", weight, 100 - weight, true);

                    if (RainbowCheckbox)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory + "Rainbows\\" + swatMapGridFilename);
                        RunOnUIThread(() => GridSaver1.SaveGrid(swatMapGrid, EMCModE4B, gkFieldFolderPath + "\\" + SaveDirDirectory + "Rainbows\\" + swatMapGridFilename, WarnMe));
                        iHaveMadeAtleastOneZoneMap = true;
                    }

                    UpdateProgress(1);

                    var _okToOverwrite = false;
                    RunOnUIThread(() =>
                    {
                        string s;
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename))
                        {
                            s = "File " + gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename + " exists. Do you want to overwrite?";
                            if (Dialog.showMessageBox(ParentWindow, s, "File Exists", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                            {
                                _okToOverwrite = true;
                            }
                            else
                            {
                                _okToOverwrite = false;
                            }
                        }
                        else
                        {
                            _okToOverwrite = true;
                        }
                    });

                    // A confirmed save continues to the colour table check; a declined one adds a
                    // single step and moves on to the next type.
                    if (_okToOverwrite)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename);
                        GridSaver1.SaveGrid(swatMapGrid, EMCModE4B,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename, false);

                        iHaveMadeAtleastOneZoneMap = true;

                        UpdateProgress(1);
                        var ColTabFilename = swatMapGridFilename.Replace(".grd", ".COL_TAB");
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename))
                        {
                            if (KMeansCheckbox)
                            {
                                swatMapsGenerator.KMeansClassifyTheGridAndRewriteTheCOL_TABFile(swatMapGrid,
                                    Convert.ToInt16(KMeansValue),
                                    gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename, KMeansCheckboxGK, KMeansCheckboxAccord);

                                try
                                {
                                    var _swatMapGridPath =
                                        gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + swatMapGridFilename;
                                    swatMapGrid = PostProcessGridFile(_swatMapGridPath);

                                    iHaveMadeAtleastOneZoneMap = true;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    else
                    {
                        UpdateProgress(1);
                    }

                    UpdateProgress(1);
                }
                else
                {
                    UpdateProgress(12);
                }

                if (cancellationToken.IsCancellationRequested)
                    return;

                // EMCMod base with the T overlay from the topofeatures chain. The T types are on
                // only when a topofeatures path is set, which is also when the second stage builds
                // this overlay.
                if (EMCModT)
                {
                    string swatMapGridFilename = GenerateFileNameZoneMaps(Prefix, weight, EMCModGridFile.Path, "T");
                    swatMapGridFilename = swatMapGridFilename.Trim();
                    UpdateStatusMessage("Creating " + swatMapGridFilename + "....");

                    Grid swatMapGrid = swatMapsGenerator.OverlayOrMerge(EMCModGridFile.Grid.SurferGrid,
                        TopofeaturesMaxAverageRepeatInvertGrid.Grid.SurferGrid, EMCModT,
                        false, "merge", weight, 100 - weight, true);
                    if (RainbowCheckbox)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                                "Rainbows\\" + swatMapGridFilename);
                        RunOnUIThread(() => GridSaver1.SaveGrid(swatMapGrid, EMCModT,
                                                gkFieldFolderPath + "\\" + SaveDirDirectory + "Rainbows\\" + swatMapGridFilename, WarnMe));
                        iHaveMadeAtleastOneZoneMap = true;
                    }
                    UpdateProgress(1);

                    var _okToOverwrite = false;
                    RunOnUIThread(() =>
                    {
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename))
                        {
                            var s = "File " + gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename +
                                        " exists. Do you want to overwrite?";
                            if (Dialog.showMessageBox(ParentWindow, s, "File Exists", MessageBoxButton.YesNo,
                                    MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                            {
                                _okToOverwrite = true;
                            }
                            else
                            {
                                _okToOverwrite = false;
                            }
                        }
                        else
                        {
                            _okToOverwrite = true;
                        }
                    });

                    if (_okToOverwrite)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename);
                        GridSaver1.SaveGrid(swatMapGrid, EMCModT,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename, false);

                        iHaveMadeAtleastOneZoneMap = true;

                        UpdateProgress(1);
                        var ColTabFilename = swatMapGridFilename.Replace(".grd", ".COL_TAB");
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename))
                        {
                            if (KMeansCheckbox)
                            {
                                swatMapsGenerator.KMeansClassifyTheGridAndRewriteTheCOL_TABFile(swatMapGrid,
                                    Convert.ToInt16(KMeansValue),
                                    gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename, KMeansCheckboxGK, KMeansCheckboxAccord);

                                try
                                {
                                    var _swatMapGridPath =
                                        gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + swatMapGridFilename;
                                    swatMapGrid = PostProcessGridFile(_swatMapGridPath);

                                    iHaveMadeAtleastOneZoneMap = true;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    else
                    {
                        UpdateProgress(1);
                    }

                    UpdateProgress(1);
                }
                else
                {
                    UpdateProgress(12);
                }

                if (cancellationToken.IsCancellationRequested)
                    return;

                // The file name uses BRANELOR as given here, whatever the BRANELOR file itself is
                // called.
                if (EMCModBRANELOR)
                {
                    string swatMapGridFilename = GenerateFileNameZoneMaps(Prefix, weight, EMCModGridFile.Path, "BRANELOR");
                    swatMapGridFilename = swatMapGridFilename.Trim();
                    UpdateStatusMessage("Creating " + swatMapGridFilename + "....");
                    Grid swatMapGrid = swatMapsGenerator.OverlayOrMerge(EMCModGridFile.Grid.SurferGrid,
                        BRANELORDividedReRangedMirroredGrid.Grid.SurferGrid, EMCModBRANELOR,
                        false, "merge", weight, 100 - weight, true);

                    if (RainbowCheckbox)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                                "Rainbows\\" + swatMapGridFilename);
                        RunOnUIThread(() => GridSaver1.SaveGrid(swatMapGrid, EMCModBRANELOR,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + "Rainbows\\" + swatMapGridFilename, WarnMe));
                        iHaveMadeAtleastOneZoneMap = true;
                    }
                    UpdateProgress(1);

                    var _okToOverwrite = false;
                    RunOnUIThread(() =>
                    {
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename))
                        {
                            var s = "File " + gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename +
                                        " exists. Do you want to overwrite?";
                            if (Dialog.showMessageBox(ParentWindow, s, "File Exists", MessageBoxButton.YesNo,
                                    MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                            {
                                _okToOverwrite = true;
                            }
                            else
                            {
                                _okToOverwrite = false;
                            }
                        }
                        else
                        {
                            _okToOverwrite = true;
                        }
                    });

                    if (_okToOverwrite)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename);
                        GridSaver1.SaveGrid(swatMapGrid, EMCModBRANELOR,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename, false);

                        iHaveMadeAtleastOneZoneMap = true;

                        UpdateProgress(1);
                        var ColTabFilename = swatMapGridFilename.Replace(".grd", ".COL_TAB");
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename))
                        {
                            if (KMeansCheckbox)
                            {
                                swatMapsGenerator.KMeansClassifyTheGridAndRewriteTheCOL_TABFile(swatMapGrid,
                                    Convert.ToInt16(KMeansValue),
                                    gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename, KMeansCheckboxGK, KMeansCheckboxAccord);

                                try
                                {
                                    var _swatMapGridPath =
                                        gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + swatMapGridFilename;
                                    swatMapGrid = PostProcessGridFile(_swatMapGridPath);

                                    iHaveMadeAtleastOneZoneMap = true;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    else
                    {
                        UpdateProgress(1);
                    }

                    UpdateProgress(1);
                }
                else
                {
                    UpdateProgress(12);
                }

                if (cancellationToken.IsCancellationRequested)
                    return;

                // Same as EMCModBRANELOR with BRANELOR2 in the file name; both read the same
                // mirrored overlay grid.
                if (EMCModBRANELOR2)
                {
                    string swatMapGridFilename = GenerateFileNameZoneMaps(Prefix, weight, EMCModGridFile.Path, "BRANELOR2");
                    swatMapGridFilename = swatMapGridFilename.Trim();
                    UpdateStatusMessage("Creating " + swatMapGridFilename + "....");
                    Grid swatMapGrid = swatMapsGenerator.OverlayOrMerge(EMCModGridFile.Grid.SurferGrid,
                        BRANELORDividedReRangedMirroredGrid.Grid.SurferGrid, EMCModBRANELOR2,
                        false, "merge", weight, 100 - weight, true);

                    if (RainbowCheckbox)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                                "Rainbows\\" + swatMapGridFilename);
                        RunOnUIThread(() => GridSaver1.SaveGrid(swatMapGrid, EMCModBRANELOR2,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + "Rainbows\\" + swatMapGridFilename, WarnMe));
                        iHaveMadeAtleastOneZoneMap = true;
                    }
                    UpdateProgress(1);


                    var _okToOverwrite = false;
                    RunOnUIThread(() =>
                    {
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename))
                        {
                            var s = "File " + gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename +
                                        " exists. Do you want to overwrite?";
                            if (Dialog.showMessageBox(ParentWindow, s, "File Exists", MessageBoxButton.YesNo,
                                    MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                            {
                                _okToOverwrite = true;
                            }
                            else
                            {
                                _okToOverwrite = false;
                            }
                        }
                        else
                        {
                            _okToOverwrite = true;
                        }
                    });


                    if (_okToOverwrite)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename);
                        GridSaver1.SaveGrid(swatMapGrid, EMCModBRANELOR2,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename, false);

                        iHaveMadeAtleastOneZoneMap = true;

                        UpdateProgress(1);
                        var ColTabFilename = swatMapGridFilename.Replace(".grd", ".COL_TAB");
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename))
                        {
                            if (KMeansCheckbox)
                            {
                                swatMapsGenerator.KMeansClassifyTheGridAndRewriteTheCOL_TABFile(swatMapGrid,
                                    Convert.ToInt16(KMeansValue),
                                    gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename, KMeansCheckboxGK, KMeansCheckboxAccord);

                                try
                                {
                                    var _swatMapGridPath =
                                        gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + swatMapGridFilename;
                                    swatMapGrid = PostProcessGridFile(_swatMapGridPath);

                                    iHaveMadeAtleastOneZoneMap = true;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    else
                    {
                        UpdateProgress(1);
                    }

                    UpdateProgress(1);
                }
                else
                {
                    UpdateProgress(12);
                }

                if (cancellationToken.IsCancellationRequested)
                    return;
                // A fixed 12-step gap between the EMCMod group and the EMCModLM group.
                UpdateProgress(12);

                if (cancellationToken.IsCancellationRequested)
                    return;

                // EMCModLM base with the E4B overlay. With prefix F1, weight 30 and
                // ModData\EMCModLM.grd the name is F1 30EMCModLM 70E4B SWAT MAP.grd.
                if (EMCModLME4B)
                {
                    string swatMapGridFilename =
                        GenerateFileNameZoneMaps(Prefix, weight, EMCModLMGridFile.Path, "E4B");
                    swatMapGridFilename = swatMapGridFilename.Trim();
                    UpdateStatusMessage("Creating " + swatMapGridFilename + "....");
                    Grid swatMapGrid = swatMapsGenerator.OverlayOrMerge(EMCModLMGridFile.Grid.SurferGrid,
                        LidarE4BGrid.Grid.SurferGrid, EMCModLME4B,
                        false, "merge", weight, 100 - weight, true);

                    if (RainbowCheckbox)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                                "Rainbows\\" + swatMapGridFilename);
                        RunOnUIThread(() => GridSaver1.SaveGrid(swatMapGrid, EMCModLME4B,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + "Rainbows\\" + swatMapGridFilename, WarnMe));
                        iHaveMadeAtleastOneZoneMap = true;
                    }

                    UpdateProgress(1);

                    var _okToOverwrite = false;
                    RunOnUIThread(() =>
                    {
                        string s;
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename))
                        {
                            s = "File " + gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename +
                                    " exists. Do you want to overwrite?";
                            if (Dialog.showMessageBox(ParentWindow, s, "File Exists", MessageBoxButton.YesNo,
                                    MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                            {
                                _okToOverwrite = true;
                            }
                            else
                            {
                                _okToOverwrite = false;
                            }
                        }
                        else
                        {
                            _okToOverwrite = true;
                        }
                    });

                    if (_okToOverwrite)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename);
                        GridSaver1.SaveGrid(swatMapGrid, EMCModLME4B,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename, false);

                        iHaveMadeAtleastOneZoneMap = true;

                        UpdateProgress(1);
                        var ColTabFilename = swatMapGridFilename.Replace(".grd", ".COL_TAB");
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename))
                        {
                            if (KMeansCheckbox)
                            {
                                swatMapsGenerator.KMeansClassifyTheGridAndRewriteTheCOL_TABFile(swatMapGrid,
                                    Convert.ToInt16(KMeansValue),
                                    gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename, KMeansCheckboxGK, KMeansCheckboxAccord);

                                try
                                {
                                    var _swatMapGridPath =
                                        gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + swatMapGridFilename;
                                    swatMapGrid = PostProcessGridFile(_swatMapGridPath);

                                    iHaveMadeAtleastOneZoneMap = true;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    else
                    {
                        UpdateProgress(1);
                    }

                    UpdateProgress(1);
                }
                else
                {
                    UpdateProgress(12);
                }

                if (cancellationToken.IsCancellationRequested)
                    return;

                // Same flow for the T overlay on the EMCModLM base. Its progress differs: a
                // missing .COL_TAB file adds one step, and the saved branch adds one more before
                // the closing step.
                if (EMCModLMT)
                {
                    string swatMapGridFilename = GenerateFileNameZoneMaps(Prefix, weight, EMCModLMGridFile.Path, "T");
                    swatMapGridFilename = swatMapGridFilename.Trim();
                    UpdateStatusMessage("Creating " + swatMapGridFilename + "....");
                    Grid swatMapGrid = swatMapsGenerator.OverlayOrMerge(EMCModLMGridFile.Grid.SurferGrid,
                        TopofeaturesMaxAverageRepeatInvertGrid.Grid.SurferGrid,
                        EMCModLMT, false, "merge", weight, 100 - weight, true);

                    if (RainbowCheckbox)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                                "Rainbows\\" + swatMapGridFilename);
                        RunOnUIThread(() => GridSaver1.SaveGrid(swatMapGrid, EMCModLMT,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + "Rainbows\\" + swatMapGridFilename, WarnMe));
                        iHaveMadeAtleastOneZoneMap = true;
                    }

                    UpdateProgress(1);

                    var _okToOverwrite = false;
                    RunOnUIThread(() =>
                    {
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename))
                        {
                            var s = "File " + gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename +
                                        " exists. Do you want to overwrite?";
                            if (Dialog.showMessageBox(ParentWindow, s, "File Exists", MessageBoxButton.YesNo,
                                    MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                            {
                                _okToOverwrite = true;
                            }
                            else
                            {
                                _okToOverwrite = false;
                            }
                        }
                        else
                        {
                            _okToOverwrite = true;
                        }
                    });

                    if (_okToOverwrite)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename);
                        GridSaver1.SaveGrid(swatMapGrid, EMCModLMT,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename, false);

                        iHaveMadeAtleastOneZoneMap = true;

                        UpdateProgress(1);
                        var ColTabFilename = swatMapGridFilename.Replace(".grd", ".COL_TAB");
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename))
                        {
                            if (KMeansCheckbox)
                            {
                                swatMapsGenerator.KMeansClassifyTheGridAndRewriteTheCOL_TABFile(swatMapGrid,
                                    Convert.ToInt16(KMeansValue),
                                    gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename, KMeansCheckboxGK, KMeansCheckboxAccord);

                                try
                                {
                                    var _swatMapGridPath =
                                        gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + swatMapGridFilename;
                                    swatMapGrid = PostProcessGridFile(_swatMapGridPath);

                                    iHaveMadeAtleastOneZoneMap = true;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        else
                        {
                            UpdateProgress(1);
                        }

                        UpdateProgress(1);
                    }
                    else
                    {
                        UpdateProgress(1);
                    }

                    UpdateProgress(1);
                }
                else
                {
                    UpdateProgress(12);
                }

                if (cancellationToken.IsCancellationRequested)
                    return;

                // EMCModLM base with the mirrored BRANELOR overlay. This flag and its BRANELOR2
                // twin are also forced off when the EMC path contains OMC.
                if (EMCModLMLMF)
                {
                    string swatMapGridFilename =
                        GenerateFileNameZoneMaps(Prefix, weight, EMCModLMGridFile.Path, "BRANELOR");
                    swatMapGridFilename = swatMapGridFilename.Trim();
                    UpdateStatusMessage("Creating " + swatMapGridFilename + "....");
                    Grid swatMapGrid = swatMapsGenerator.OverlayOrMerge(EMCModLMGridFile.Grid.SurferGrid,
                        BRANELORDividedReRangedMirroredGrid.Grid.SurferGrid,
                        EMCModLMLMF, false, "merge", weight, 100 - weight, true);

                    if (RainbowCheckbox)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                                "Rainbows\\" + swatMapGridFilename);
                        GridSaver1.SaveGrid(swatMapGrid, EMCModLMLMF,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + "Rainbows\\" + swatMapGridFilename, WarnMe);
                        iHaveMadeAtleastOneZoneMap = true;
                    }

                    UpdateProgress(1);

                    var _okToOverwrite = false;
                    RunOnUIThread(() =>
                    {
                        string s;
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename))
                        {
                            s = "File " + gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename +
                                    " exists. Do you want to overwrite?";
                            if (Dialog.showMessageBox(ParentWindow, s, "File Exists", MessageBoxButton.YesNo,
                                    MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                            {
                                _okToOverwrite = true;
                            }
                            else
                            {
                                _okToOverwrite = false;
                            }
                        }
                        else
                        {
                            _okToOverwrite = true;
                        }
                    });

                    if (_okToOverwrite)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename);
                        GridSaver1.SaveGrid(swatMapGrid, EMCModLMLMF,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename, false);

                        iHaveMadeAtleastOneZoneMap = true;

                        UpdateProgress(1);
                        var ColTabFilename = swatMapGridFilename.Replace(".grd", ".COL_TAB");
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename))
                        {
                            if (KMeansCheckbox)
                            {
                                swatMapsGenerator.KMeansClassifyTheGridAndRewriteTheCOL_TABFile(swatMapGrid,
                                    Convert.ToInt16(KMeansValue),
                                    gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename, KMeansCheckboxGK, KMeansCheckboxAccord);
                                try
                                {
                                    var _swatMapGridPath =
                                        gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + swatMapGridFilename;
                                    swatMapGrid = PostProcessGridFile(_swatMapGridPath);

                                    iHaveMadeAtleastOneZoneMap = true;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    else
                    {
                        UpdateProgress(1);
                    }

                    UpdateProgress(1);
                }
                else
                {
                    UpdateProgress(12);
                }

                if (cancellationToken.IsCancellationRequested)
                    return;

                // Last type of each weight body; after it the body ends and Parallel.ForEach waits
                // for the remaining weights.
                if (EMCModLMLMF2)
                {
                    string swatMapGridFilename =
                        GenerateFileNameZoneMaps(Prefix, weight, EMCModLMGridFile.Path, "BRANELOR2");
                    swatMapGridFilename = swatMapGridFilename.Trim();
                    UpdateStatusMessage("Creating " + swatMapGridFilename + "....");
                    Grid swatMapGrid = swatMapsGenerator.OverlayOrMerge(EMCModLMGridFile.Grid.SurferGrid,
                        BRANELORDividedReRangedMirroredGrid.Grid.SurferGrid, EMCModLMLMF2,
                        false, "merge", weight, 100 - weight, true);

                    if (RainbowCheckbox)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                                "Rainbows\\" + swatMapGridFilename);
                        RunOnUIThread(() => GridSaver1.SaveGrid(swatMapGrid, EMCModLMLMF2,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + "Rainbows\\" + swatMapGridFilename, WarnMe));
                        iHaveMadeAtleastOneZoneMap = true;
                    }

                    UpdateProgress(1);

                    var _okToOverwrite = false;
                    RunOnUIThread(() =>
                    {
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename))
                        {
                            var s = "File " + gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename +
                                        " exists. Do you want to overwrite?";
                            if (Dialog.showMessageBox(ParentWindow, s, "File Exists", MessageBoxButton.YesNo,
                                    MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                            {
                                _okToOverwrite = true;
                            }
                            else
                            {
                                _okToOverwrite = false;
                            }
                        }
                        else
                        {
                            _okToOverwrite = true;
                        }
                    });

                    if (_okToOverwrite)
                    {
                        UpdateStatusMessage("Save Grid to " + gkFieldFolderPath + "\\" + SaveDirDirectory +
                                            swatMapGridFilename);
                        GridSaver1.SaveGrid(swatMapGrid, EMCModLMLMF2,
                            gkFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename, false);

                        iHaveMadeAtleastOneZoneMap = true;

                        UpdateProgress(1);
                        var ColTabFilename = swatMapGridFilename.Replace(".grd", ".COL_TAB");
                        if (File.Exists(gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename))
                        {
                            if (KMeansCheckbox)
                            {
                                swatMapsGenerator.KMeansClassifyTheGridAndRewriteTheCOL_TABFile(swatMapGrid,
                                    Convert.ToInt16(KMeansValue),
                                    gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename, KMeansCheckboxGK, KMeansCheckboxAccord);

                                try
                                {
                                    var _swatMapGridPath =
                                        gkFieldFolderPath + "\\" + SaveDirDirectory + "\\" + swatMapGridFilename;
                                    swatMapGrid = PostProcessGridFile(_swatMapGridPath);

                                    iHaveMadeAtleastOneZoneMap = true;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    else
                    {
                        UpdateProgress(1);
                    }

                    UpdateProgress(1);
                }
                else
                {
                    UpdateProgress(12);
                }
            });

            // Read after Parallel.ForEach has returned, when every weight body has finished.
            return iHaveMadeAtleastOneZoneMap;
        }

        /// <summary>
        /// Handles the EMC base with the T overlay for GenerateGrids, reading the field folder from
        /// _state at each use. The flag passed in comes back unchanged unless the rainbow save or
        /// the main save runs, in which case true comes back. It adds one step after the rainbow
        /// check and one more after a save or a declined prompt.
        /// </summary>
        private bool smcLidarBreakpointContinueRunningProcessEMCT(int weight, bool _iHaveMadeAtleastOneZoneMap, SwatMapsGenerator swatMapsGenerator)
        {
            string swatMapGridFilename = GenerateFileNameZoneMaps(Prefix, weight, EMCGridFile.Path, "T");
            swatMapGridFilename = swatMapGridFilename.Trim();
            UpdateStatusMessage("Creating " + swatMapGridFilename + "....");
            var swatMapGrid = swatMapsGenerator.OverlayOrMerge(EMCGridFile.Grid.SurferGrid,
                TopofeaturesMaxAverageRepeatInvertGrid.Grid.SurferGrid, EMCT,
                false, "merge", weight, 100 - weight, true);

            if (RainbowCheckbox)
            {
                UpdateStatusMessage("Save Grid to " + _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory +
                 "Rainbows\\" + swatMapGridFilename);
                RunOnUIThread(() => GridSaver1.SaveGrid(swatMapGrid, EMCT,
                 _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + "Rainbows\\" + swatMapGridFilename, WarnMe));
                _iHaveMadeAtleastOneZoneMap = true;
            }
            UpdateProgress(1);

            var _okToOverwrite = false;
            RunOnUIThread(() =>
            {
                string s;
                if (File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename))
                {
                    s = "File " + _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename +
                                " exists. Do you want to overwrite?";
                    if (Dialog.showMessageBox(ParentWindow, s, "File Exists", MessageBoxButton.YesNo,
                            MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                    {
                        _okToOverwrite = true;
                    }
                    else
                    {
                        _okToOverwrite = false;
                    }
                }
                else
                {
                    _okToOverwrite = true;
                }
            });

            // A Yes answer, or no existing file, leads to the save and the colour table check;
            // otherwise only one step is added.
            if (_okToOverwrite)
            {
                UpdateStatusMessage("Save Grid to " + _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename);
                GridSaver1.SaveGrid(swatMapGrid, EMCT,
                    _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename, false);

                _iHaveMadeAtleastOneZoneMap = true;

                UpdateProgress(1);

                var ColTabFilename = swatMapGridFilename.Replace(".grd", ".COL_TAB");
                if (File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename))
                {
                    if (KMeansCheckbox)
                    {
                        swatMapsGenerator.KMeansClassifyTheGridAndRewriteTheCOL_TABFile(swatMapGrid, Convert.ToInt16(KMeansValue),
                            _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename, KMeansCheckboxGK, KMeansCheckboxAccord);

                        try
                        {
                            var _swatMapGridPath =
                                _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + "\\" + swatMapGridFilename;
                            swatMapGrid = PostProcessGridFile(_swatMapGridPath);

                            _iHaveMadeAtleastOneZoneMap = true;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            else
            {
                UpdateProgress(1);
            }

            return _iHaveMadeAtleastOneZoneMap;
        }

        /// <summary>
        /// Same flow for the EMC base with the E4B overlay. Unlike the T helper, it adds a closing
        /// step itself, where the T helper leaves that to its caller.
        /// </summary>
        private bool smcLidarBreakpointContinueRunningProcessEMCE4B(int weight, bool _iHaveMadeAtleastOneZoneMap, SwatMapsGenerator swatMapsGenerator)
        {
            string swatMapGridFilename =
                GenerateFileNameZoneMaps(Prefix, weight, EMCGridFile.Path, "E4B");
            swatMapGridFilename = swatMapGridFilename.Trim();
            UpdateStatusMessage("Creating " + swatMapGridFilename + "....");
            var swatMapGrid = swatMapsGenerator.OverlayOrMerge(EMCGridFile.Grid.SurferGrid,
                LidarE4BGrid.Grid.SurferGrid, EMCE4B,
                false, "merge", weight, 100 - weight, true);

            if (RainbowCheckbox)
            {
                UpdateStatusMessage("Save Grid to " + _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory +
                 "Rainbows\\" + swatMapGridFilename);
                RunOnUIThread(() => GridSaver1.SaveGrid(swatMapGrid, EMCE4B,
                 _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + "Rainbows\\" + swatMapGridFilename, WarnMe));
                _iHaveMadeAtleastOneZoneMap = true;
            }
            UpdateProgress(1);

            var _okToOverwrite = false;
            RunOnUIThread(() =>
            {
                string s;
                if (File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename))
                {
                    s = "File " + _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename +
                                " exists. Do you want to overwrite?";
                    if (Dialog.showMessageBox(ParentWindow, s, "File Exists", MessageBoxButton.YesNo,
                            MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                    {
                        _okToOverwrite = true;
                    }
                    else
                    {
                        _okToOverwrite = false;
                    }
                }
                else
                {
                    _okToOverwrite = true;
                }
            });

            if (_okToOverwrite)
            {
                UpdateStatusMessage("Save Grid to " + _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename);
                GridSaver1.SaveGrid(swatMapGrid, EMCE4B,
                    _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + swatMapGridFilename, false);

                _iHaveMadeAtleastOneZoneMap = true;

                UpdateProgress(1);

                var ColTabFilename = swatMapGridFilename.Replace(".grd", ".COL_TAB");
                if (File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename))
                {
                    if (KMeansCheckbox)
                    {
                        swatMapsGenerator.KMeansClassifyTheGridAndRewriteTheCOL_TABFile(swatMapGrid, Convert.ToInt16(KMeansValue),
                            _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + "\\" + ColTabFilename, KMeansCheckboxGK, KMeansCheckboxAccord);

                        try
                        {
                            // A successful post-process does not set the flag again here; it is
                            // already true from the save above.
                            var _swatMapGridPath =
                                _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveDirDirectory + "\\" + swatMapGridFilename;
                            swatMapGrid = PostProcessGridFile(_swatMapGridPath);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            else
            {
                UpdateProgress(1);
            }

            UpdateProgress(1);
            return _iHaveMadeAtleastOneZoneMap;
        }

        /// <summary>
        /// Only the flags are checked, not whether any grid is loaded. With all twelve false the
        /// second stage stops before loading any base grid.
        /// </summary>
        private bool ThereIsAtLeastOneGridToMakeup()
        {
            return EMCE4B || EMCT || EMCLMF || EMCLMF2 || EMCModE4B || EMCModT || EMCModBRANELOR || EMCModBRANELOR2 || EMCModLME4B || EMCModLMT || EMCModLMLMF ||
                   EMCModLMLMF2;
        }

        private async Task<bool> NotifyServerThatSwatMapWasGenerated()
        {
            // Awaits _state's history call with the label Swat Map and the layer preparation
            // results kept from Load.
            return await _state.AddSwatMapGenerationHistory("Swat Map", _layerPrepResults);
        }

        /// <summary>
        /// False until Load sets it to true.
        /// </summary>
        private bool _yesUpdateLogistics;
        public bool YesUpdateLogistics
        {
            get => _yesUpdateLogistics;
            set
            {
                _yesUpdateLogistics = value;
                RaisePropertyChanged("YesUpdateLogistics");
            }
        }

        #region Events
        /// <summary>
        /// Each E4B type needs both this switch and its own base path, so all three are
        /// re-evaluated together.
        /// </summary>
        void smcLidarBreakpointUseE4BCheckChanged()
        {
            updatesmcemce4b();
            updatesmcemcmode4b();
            updatesmcemcmodlme4b();
        }

        /// <summary>
        /// A new BRANELOR path recalculates all six BRANELOR and BRANELOR2 types, because a name containing "BRANELOR2"
        /// switches every base grid from the BRANELOR types to the BRANELOR2 types.
        /// </summary>
        void BRANELORFile_PathChanged(object sender, EventArgs e)
        {
            // The plain and BRANELOR2 checks for all three bases are rerun, because the same path
            // text decides both.
            updatesmcemclmf();
            updatesmcemcmodlmf();
            updatesmcemcmodlmlmf();
            updatesmcemclmf2();
            updatesmcemcmodlmf2();
            updatesmcemcmodlmlmf2();
        }

        /// <summary>
        /// The three T types depend on the topofeatures path and on their own base path, so each
        /// base is checked again.
        /// </summary>
        void TopofeaturesFile_PathChanged(object sender, EventArgs e)
        {
            updatesmcemct();
            updatesmcemcmodt();
            updatesmcemcmodlmt();
        }


        /// <summary>
        /// EMC E4B is on and enabled when the E4B switch is on and an EMC path is set, and
        /// otherwise off and disabled. &amp; evaluates both sides, and neither side has effects.
        /// </summary>
        void updatesmcemce4b()
        {
            if (LidarBreakpointUseE4B & !string.IsNullOrWhiteSpace(EMCGridFile.Path))
            {
                EMCE4B = true;
                EMCE4BEnabled = true;
            }
            else
            {
                EMCE4B = false;
                EMCE4BEnabled = false;
            }
        }

        /// <summary>
        /// EMC T needs both a topofeatures path and an EMC path; a blank in either switches the
        /// type and its Enabled flag off.
        /// </summary>
        void updatesmcemct()
        {
            if (!String.IsNullOrWhiteSpace(TopofeaturesGridFile.Path) & !string.IsNullOrWhiteSpace(EMCGridFile.Path))
            {
                EMCT = true;
                EMCTEnabled = true;
            }
            else
            {
                EMCT = false;
                EMCTEnabled = false;
            }
        }

        void updatesmcemclmf()
        {
            // "BRANELOR2" also contains "BRANELOR", so the BRANELOR2 exclusion is what keeps the two types
            // mutually exclusive. Path must not be null here, because Contains is called on it
            // directly.
            if (BRANELORGridFile.Path.Contains("BRANELOR") && !BRANELORGridFile.Path.Contains("BRANELOR2") &&
                !String.IsNullOrWhiteSpace(EMCGridFile.Path))
            {
                // Example: MapsData\TopographyModeller\BRANELOR.grd matches; branelor.grd does
                // not, because string.Contains compares case-sensitively.
                EMCLMF = true;
                EMCLMFEnabled = true;
            }
            else
            {
                EMCLMF = false;
                EMCLMFEnabled = false;
            }
        }

        /// <summary>
        /// A path containing BRANELOR2 turns this type on and, through the exclusion in
        /// updatesmcemclmf, the plain BRANELOR type off, as long as an EMC path is set.
        /// </summary>
        void updatesmcemclmf2()
        {
            if (BRANELORGridFile.Path.Contains("BRANELOR2") && !string.IsNullOrWhiteSpace(EMCGridFile.Path))
            {
                EMCLMF2 = true;
                EMCLMF2Enabled = true;
            }
            else
            {
                EMCLMF2 = false;
                EMCLMF2Enabled = false;
            }
        }

        /// <summary>
        /// EMCMod E4B follows the same rule as EMC E4B: the E4B switch on and an EMCMod path set.
        /// </summary>
        void updatesmcemcmode4b()
        {
            if (LidarBreakpointUseE4B & !string.IsNullOrWhiteSpace(EMCModGridFile.Path))
            {
                EMCModE4B = true;
                EMCModE4BEnabled = true;
            }
            else
            {
                EMCModE4B = false;
                EMCModE4BEnabled = false;
            }
        }

        /// <summary>
        /// EMCMod T needs both a topofeatures path and an EMCMod path.
        /// </summary>
        void updatesmcemcmodt()
        {
            if (!string.IsNullOrWhiteSpace(TopofeaturesGridFile.Path) &
                !string.IsNullOrWhiteSpace(EMCModGridFile.Path))
            {
                EMCModT = true;
                EMCModTEnabled = true;
            }
            else
            {
                EMCModT = false;
                EMCModTEnabled = false;
            }
        }

        /// <summary>
        /// Same BRANELOR rule as for EMC, tested against the EMCMod base. C# binds &amp; tighter
        /// than &amp;&amp;, so this reads Contains(BRANELOR) &amp;&amp; (!Contains(BRANELOR2) &amp;
        /// EMCMod path set).
        /// </summary>
        void updatesmcemcmodlmf()
        {
            if (BRANELORGridFile.Path.Contains("BRANELOR") && !BRANELORGridFile.Path.Contains("BRANELOR2") &
                !string.IsNullOrWhiteSpace(EMCModGridFile.Path))
            {
                EMCModBRANELOR = true;
                EMCModBRANELOREnabled = true;
            }
            else
            {
                EMCModBRANELOR = false;
                EMCModBRANELOREnabled = false;
            }
        }

        /// <summary>
        /// EMCMod BRANELOR2 needs BRANELOR2 in the BRANELOR path and an EMCMod path; &amp;
        /// evaluates both sides.
        /// </summary>
        void updatesmcemcmodlmf2()
        {
            if (BRANELORGridFile.Path.Contains("BRANELOR2") & !string.IsNullOrWhiteSpace(EMCModGridFile.Path))
            {
                EMCModBRANELOR2 = true;
                EMCModBRANELOR2Enabled = true;
            }
            else
            {
                EMCModBRANELOR2 = false;
                EMCModBRANELOR2Enabled = false;
            }
        }

        /// <summary>
        /// EMCModLM E4B needs the E4B switch and an EMCModLM path.
        /// </summary>
        void updatesmcemcmodlme4b()
        {
            if (LidarBreakpointUseE4B & !string.IsNullOrWhiteSpace(EMCModLMGridFile.Path))
            {
                EMCModLME4B = true;
                EMCModLME4BEnabled = true;
            }
            else
            {
                EMCModLME4B = false;
                EMCModLME4BEnabled = false;
            }
        }

        /// <summary>
        /// EMCModLM T needs both a topofeatures path and an EMCModLM path.
        /// </summary>
        void updatesmcemcmodlmt()
        {
            if (!string.IsNullOrWhiteSpace(TopofeaturesGridFile.Path) &
                !string.IsNullOrWhiteSpace(EMCModLMGridFile.Path))
            {
                EMCModLMT = true;
                EMCModLMTEnabled = true;
            }
            else
            {
                EMCModLMT = false;
                EMCModLMTEnabled = false;
            }
        }

        /// <summary>
        /// Same BRANELOR rule against the EMCModLM base, with the same &amp; and &amp;&amp;
        /// grouping as the EMCMod version.
        /// </summary>
        void updatesmcemcmodlmlmf()
        {
            if (BRANELORGridFile.Path.Contains("BRANELOR") && !BRANELORGridFile.Path.Contains("BRANELOR2") &
                !String.IsNullOrWhiteSpace(EMCModLMGridFile.Path))
            {
                EMCModLMLMF = true;
                EMCModLMLMFEnabled = true;
            }
            else
            {
                EMCModLMLMF = false;
                EMCModLMLMFEnabled = false;
            }
        }
        /// <summary>
        /// EMCModLM BRANELOR2 needs BRANELOR2 in the BRANELOR path and an EMCModLM path.
        /// </summary>
        void updatesmcemcmodlmlmf2()
        {
            if (BRANELORGridFile.Path.Contains("BRANELOR2") & !string.IsNullOrWhiteSpace(EMCModLMGridFile.Path))
            {
                EMCModLMLMF2 = true;
                EMCModLMLMF2Enabled = true;
            }
            else
            {
                EMCModLMLMF2 = false;
                EMCModLMLMF2Enabled = false;
            }
        }

        /// <summary>
        /// When the EMC file name contains OMC, EMC E4B and the three EMCModLM E4B and BRANELOR
        /// types are switched off and EMC BRANELOR is switched on, whether or not a BRANELOR path
        /// is set. Nothing changes when OMC is absent.
        /// </summary>
        void updatesmcemcmodomc()
        {
            // Only value flags change here; the matching Enabled flags keep the values the update
            // methods gave them.
            if (EMCGridFile.Path.Contains("OMC") & !string.IsNullOrWhiteSpace(EMCGridFile.Path))
            {
                EMCE4B = false;
                EMCLMF = true;
                EMCModLME4B = false;
                EMCModLMLMF = false;
                EMCModLMLMF2 = false;
            }
        }

        /// <summary>
        /// An EMCModLM path change re-evaluates the four EMCModLM types.
        /// </summary>
        void EMCModLMGridFile_PathChanged(object sender, EventArgs e)
        {
            updatesmcemcmodlme4b();
            updatesmcemcmodlmt();
            updatesmcemcmodlmlmf();
            updatesmcemcmodlmlmf2();
        }

        /// <summary>
        /// An EMCMod path change re-evaluates the four EMCMod types.
        /// </summary>
        void EMCModGridFile_PathChanged(object sender, EventArgs e)
        {
            updatesmcemcmode4b();
            updatesmcemcmodt();
            updatesmcemcmodlmf();
            updatesmcemcmodlmf2();
        }

        /// <summary>
        /// An EMC path change re-evaluates the four EMC types, then applies the OMC rule.
        /// </summary>
        void EMCGridFile_PathChanged(object sender, EventArgs e)
        {
            updatesmcemce4b();
            updatesmcemct();
            updatesmcemclmf();
            updatesmcemclmf2();

            // Runs last, so its OMC overrides win over the values just set for EMCE4B and EMCLMF.
            updatesmcemcmodomc();
        }
        #endregion

        /// <summary>
        /// Only the file name of gridFileName is kept, without folder or extension, and the overlay
        /// share is 100 - weight. Example: F1, 90, ModData\EMCMod.grd and E4B give F1 90EMCMod
        /// 10E4B SWAT MAP.grd. Callers Trim the result.
        /// </summary>
        public static string GenerateFileNameZoneMaps(string prefix, int weight, string gridFileName, string overlaidGrid)
        {
            // weights sum to 100 hopefully

            var reverseWeights = 100 - weight;

            var s2 = $"{prefix} {weight}{Path.GetFileNameWithoutExtension(gridFileName)} {reverseWeights}{overlaidGrid} SWAT MAP.grd";

            return s2;
        }

        /// <summary>
        /// Reopens a saved zone map with its COL_TAB colour table, prepares it, passes 0 and 254 to
        /// IntegerScaleGrid, and removes islands of opaque blue, SKColor(0, 0, 255, 255). It then
        /// saves over the same path and loads the result back as a Grid. Exceptions propagate to
        /// the callers' empty catch blocks.
        /// </summary>
        static Grid PostProcessGridFile(string swatMapGridPath)
        {
            var grdFile = new GrdFile(swatMapGridPath, false, "COL_TAB");
            grdFile.PrepareGrdFileFor3DUsage(Int32.MaxValue);

            // Fields under 80 acres use an island limit of 3 pixels, others 4: a 200 000 m^2 field
            // is about 49.4 acres and gets 3.
            var maxIslandSizePixels = UnitConversion.ConvertUnits(grdFile.GetSquareMeters(), "m^2", "acres") < 80 ? 3 : 4;

            grdFile.IntegerScaleGrid(0, 254);

            var color = new SKColor(0, 0, 255, 255);
            GrdFileArtifactRemovers.RemoveColorIslands(grdFile, maxIslandSizePixels, color);
            // The file just written by the main save is replaced with the processed version.
            GrdFileSaver.SaveGrid(grdFile, swatMapGridPath);

            // The returned grid is loaded from the file as now written, after post-processing.
            Grid swatMapGrid = GridLoader.LoadGridFromFile(swatMapGridPath);
            return swatMapGrid;
        }
    }
}
