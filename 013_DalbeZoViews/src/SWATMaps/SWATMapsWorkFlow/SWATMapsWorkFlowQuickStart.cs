/*
 * Drives a two-stage "quick start" map workflow over grid and shape files for the selected field.
 * RunCommand checks the five file selections and builds a merged EC grid from the shallow and deep
 * grids of the EC shape file. Alongside that it loads the elevation grid, then stops and asks for
 * a breakpoint. ContinueCommand then runs on a pool thread: it runs the topography process and two
 * landform smoothing chains, then the depression and flow accumulation grid steps. IsCancelable
 * doubles as the flag for whether the run stage succeeded, and _isCancelling is the handshake
 * between CancelRun and the continue work. Load must be called first, because it creates the
 * selections and the ContinueCommand that every other member uses.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Helper;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.SwatMaps.WorkFlow;
using CropRecordsSwatMapsVectorized;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using NLog;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [SRDITransient]
    public class SWATMapsWorkFlowQuickStart : SWATMapsWorkFlowBase
    {
        private readonly ECShapeFileLoader _ecShapeFileLoader;
        private readonly IServiceProvider _serviceProvider;
        private int _progressBarMaximum;
        private int _progressBarProgress;
        private string _runText;
        /// <summary>
        /// Set by CancelRun while continue work is active and polled by it until cleared. The
        /// continue work clears it at its checkpoints, at its end, and in
        /// ExecuteContinueCommandAsync's finally block.
        /// </summary>
        private bool _isCancelling;
        private bool _warnMe;
        private SWATMapsWorkFlowFileSelection _ecShapeFileMergedGrid;
        private SWATMapsWorkFlowFileSelectionAutoGenerate _boundaryShapeFile;
        private SWATMapsWorkFlowFileSelectionAutoGenerate _flowAccumulationMainGridFile;
        private SWATMapsWorkFlowFileSelection _elevationGridFile;
        private SWATMapsWorkFlowCheckBoxViewButton _aaa;
        private SWATMapsWorkFlowFileSelectionAutoGenerate _loadDepressionsGridFile;
        /// <summary>
        /// Workflow state supplied by Load. Commands, auto-complete and Dispose all read it through
        /// this field, so they need Load to have been called.
        /// </summary>
        private SWATMapsWorkFlowState _state;
        /// <summary>
        /// True from the point a run passes validation until it fails, completes or is cancelled.
        /// After the run stage it tells whether both background phases finished without an
        /// exception.
        /// </summary>
        private bool _isCancelable;
        private bool _isContinuing;
        /// <summary>
        /// Must have a value before ProcessContinueCommand goes past its first check. RunCommand
        /// resets it to null so each run asks for a new entry.
        /// </summary>
        private int? _breakPoint;
        private string _ecShapeFileUTMZone;


        /// <summary>
        /// Fills only the backing fields, so no change notifications are raised. The progress
        /// maximum starts at 63 and the run button text starts as "RUN".
        /// </summary>
        public SWATMapsWorkFlowQuickStart(ECShapeFileLoader ecShapeFileLoader, IServiceProvider serviceProvider)
        {
            _ecShapeFileLoader = ecShapeFileLoader;
            _serviceProvider = serviceProvider;
            _progressBarMaximum = 63;
            _runText = "RUN";
            _warnMe = true;
        }

        /// <summary>
        /// Builds the five file selections, each with a key, a file extension and an empty third
        /// argument. Each is registered with TrackForDisposal so the base class disposes it. The
        /// handlers subscribed here are removed again in Dispose.
        /// </summary>
        public void Load(SWATMapsWorkFlowState state)
        {
            _state = state;
            ECShapeFileMergedGrid = new SWATMapsWorkFlowFileSelection("ECShapeFileMergedGrid", "shp","", state);
            TrackForDisposal(ECShapeFileMergedGrid);
            BoundaryShapeFile = new SWATMapsWorkFlowFileSelectionAutoGenerate("BoundaryShapeFile", "shp", "", state);
            TrackForDisposal(BoundaryShapeFile);
            ElevationGridFile = new SWATMapsWorkFlowFileSelection("ElevationGridFile", "grd", "", state);
            TrackForDisposal(ElevationGridFile);
            LoadDepressionsGridFile = new SWATMapsWorkFlowFileSelectionAutoGenerate("LoadDepressionsGridFile", "grd", "", state);
            TrackForDisposal(LoadDepressionsGridFile);
            FlowAccumulationMainGridFile = new SWATMapsWorkFlowFileSelectionAutoGenerate("FlowAccumulationMainGridFile", "grd", "", state);
            TrackForDisposal(FlowAccumulationMainGridFile);

            // A field change overwrites the elevation path, while a hierarchy refresh only fills
            // it when it is empty; see attemptAutoCompleteQuickStartCreationTab.
            state.FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged;
            state.FieldSelectorViewModel.HierarchyRefreshed += FieldSelection_HierarchyRefreshed;
            attemptAutoCompleteQuickStartCreationTab(true);

            // CanExecuteContinueCommand blocks a second continue while one is still running.
            ContinueCommand = new AsyncCommand(ExecuteContinueCommandAsync, CanExecuteContinueCommand);
            RaisePropertyChanged(nameof(ContinueCommand));
            // Nothing can be cancelled until a run passes validation.
            IsCancelable = false;
         }

        private void FieldSelection_SelectedFieldChanged(object? sender, EventArgs e)
        {
            attemptAutoCompleteQuickStartCreationTab(true);
        }

        private void FieldSelection_HierarchyRefreshed(object? sender, EventArgs e)
        {
           attemptAutoCompleteQuickStartCreationTab(false);
        }


        public SWATMapsWorkFlowFileSelection ECShapeFileMergedGrid
        {
            get => _ecShapeFileMergedGrid;
            set
            {
                if (Equals(value, _ecShapeFileMergedGrid)) return;
                _ecShapeFileMergedGrid = value;
                RaisePropertyChanged(nameof(ECShapeFileMergedGrid));
            }
        }

        public SWATMapsWorkFlowFileSelectionAutoGenerate BoundaryShapeFile
        {
            get => _boundaryShapeFile;
            set
            {
                if (Equals(value, _boundaryShapeFile)) return;
                _boundaryShapeFile = value;
                RaisePropertyChanged(nameof(BoundaryShapeFile));
            }
        }

        public SWATMapsWorkFlowFileSelection ElevationGridFile
        {
            get => _elevationGridFile;
            set
            {
                if (Equals(value, _elevationGridFile)) return;
                _elevationGridFile = value;
                RaisePropertyChanged(nameof(ElevationGridFile));
            }
        }

        public SWATMapsWorkFlowCheckBoxViewButton AAA
        {
            get => _aaa;
            set
            {
                if (Equals(value, _aaa)) return;
                _aaa = value;
                RaisePropertyChanged(nameof(AAA));
            }
        }

        public SWATMapsWorkFlowFileSelectionAutoGenerate LoadDepressionsGridFile
        {
            get => _loadDepressionsGridFile;
            set
            {
                if (Equals(value, _loadDepressionsGridFile)) return;
                _loadDepressionsGridFile = value;
                RaisePropertyChanged(nameof(LoadDepressionsGridFile));
            }
        }

        /// <summary>
        /// Besides its own change, the setter also raises a change for RunCommand. A binding that
        /// re-reads RunCommand receives a new command object.
        /// </summary>
        public SWATMapsWorkFlowFileSelectionAutoGenerate FlowAccumulationMainGridFile
        {
            get => _flowAccumulationMainGridFile;
            set
            {
                if (Equals(value, _flowAccumulationMainGridFile)) return;
                _flowAccumulationMainGridFile = value;
                RaisePropertyChanged(nameof(FlowAccumulationMainGridFile));
                // RunCommand builds a fresh DelegateCommand on each get, so this notification
                // makes bound controls fetch a new one.
                RaisePropertyChanged(nameof(RunCommand));
            }
        }

        /// <summary>
        /// Unlike the file selections, these setters raise a change on every assignment, even when
        /// the value is the same. UpdateProgress relies on this, since it assigns once per step.
        /// </summary>
        public int ProgressBarProgress
        {
            get => _progressBarProgress;
            set
            {
                _progressBarProgress = value;
                RaisePropertyChanged(nameof(ProgressBarProgress));
            }
        }
        public int ProgressBarMaximum
        {
            get => _progressBarMaximum;
            set
            {
                _progressBarMaximum = value;
                RaisePropertyChanged(nameof(ProgressBarMaximum));
            }
        }

        public bool IsCancelable
        {
            get => _isCancelable;
            set
            {
                _isCancelable = value;
                RaisePropertyChanged(nameof(IsCancelable));
            }
        }

        public bool IsContinuing
        {
            get => _isContinuing;
            set
            {
                _isContinuing = value;
                RaisePropertyChanged(nameof(IsContinuing));
            }
        }

        public string RunText
        {
            get => _runText;
            set
            {
                _runText = value;
                RaisePropertyChanged(nameof(RunText));
            }
        }

        public bool WarnMe
        {
            get => _warnMe;
            set
            {
                _warnMe = value;
                RaisePropertyChanged(nameof(WarnMe));
            }
        }

        public int? BreakPoint
        {
            get => _breakPoint;
            set
            {
                _breakPoint = value;
                RaisePropertyChanged(nameof(BreakPoint));
            }
        }

        public string ECShapeFileUTMZone
        {
            get => _ecShapeFileUTMZone;
            set
            {
                _ecShapeFileUTMZone = value;
                RaisePropertyChanged(nameof(ECShapeFileUTMZone));
            }
        }
        /// <summary>
        /// Validates the inputs, then runs phase 1 and phase 2 in parallel and leaves the workflow
        /// waiting for a breakpoint. Missing paths are checked for all five selections before any
        /// file-exists check. A selection marked AutoGenerate skips both its checks, so for example
        /// an empty boundary path with AutoGenerate set passes.
        /// </summary>
        public ICommand RunCommand
        {

            get
            {
                return new DelegateCommand(async () =>
                {
                    _state.Status.PreviewImage = null;
                    var f = _state.SwatMapsGenerator;
                    // Clears both loaded grids and the progress bar before validating, so a failed
                    // validation still leaves no grids from the previous run.
                    SetupRun();

                    if (string.IsNullOrWhiteSpace(ECShapeFileMergedGrid.Path))
                    {
                        RunOnUIThread(() =>
                        Dialog.showMessageBox(ParentWindow, "You need to load an EC Shape file Grid first before you can run this process.",
                            "Error", MessageBoxButton.OK, MessageBoxImage.Error));
                        return;
                    }

                    if (string.IsNullOrWhiteSpace(ElevationGridFile.Path))
                    {
                        RunOnUIThread(() =>
                        Dialog.showMessageBox(ParentWindow, "You need to load a Lidar or Elevation Grid first before you can run this process.",
                            "Error", MessageBoxButton.OK, MessageBoxImage.Error));
                        return;
                    }

                    if (string.IsNullOrWhiteSpace(BoundaryShapeFile.Path) && !BoundaryShapeFile.AutoGenerate)
                    {
                        RunOnUIThread(() =>
                        Dialog.showMessageBox(ParentWindow, "You need to load a Boundary Shape file or click 'auto generate' for the boundary grid first before you can run this process.",
                            "Error", MessageBoxButton.OK, MessageBoxImage.Error));
                        return;

                    }

                    if (string.IsNullOrWhiteSpace(LoadDepressionsGridFile.Path) && !LoadDepressionsGridFile.AutoGenerate)
                    {
                        RunOnUIThread(() =>
                        Dialog.showMessageBox(ParentWindow, "You need to load a Depressions Grid or click 'auto generate' for the depressions grid first before you can run this process.",
                            "Error", MessageBoxButton.OK, MessageBoxImage.Error));
                        return;
                    }

                    if (string.IsNullOrWhiteSpace(FlowAccumulationMainGridFile.Path) && !FlowAccumulationMainGridFile.AutoGenerate)
                    {
                        RunOnUIThread(() =>
                        Dialog.showMessageBox(ParentWindow, "You need to load a Flow Accumulation-Main Grid or click 'auto generate' for the Flow Accumulation-Main grid first before you can run this process.",
                            "Error", MessageBoxButton.OK, MessageBoxImage.Error));
                        return;
                    }

                    // File existence is checked only after every required path is present, so the
                    // first error shown is always about a missing path if any path is missing.
                    if (!ECShapeFileMergedGrid.GetFileExists())
                    {
                        RunOnUIThread(() =>
                        Dialog.showMessageBox(ParentWindow, "EC Shape file is not a valid grid file. Please choose another.",
                            "Error", MessageBoxButton.OK, MessageBoxImage.Error));
                        return;
                    }

                    if (!ElevationGridFile.GetFileExists())
                    {
                        RunOnUIThread(() =>
                        Dialog.showMessageBox(ParentWindow, "Lidar or Elevation grid is not a valid grid file. Please choose another.",
                            "Error", MessageBoxButton.OK, MessageBoxImage.Error));
                        return;
                    }

                    if (!BoundaryShapeFile.AutoGenerate && !BoundaryShapeFile.GetFileExists())
                    {
                        RunOnUIThread(() =>
                        Dialog.showMessageBox(ParentWindow, "The Boundary shape is not a valid file. Please choose another.",
                            "Error", MessageBoxButton.OK, MessageBoxImage.Error));
                        return;
                    }

                    if (!LoadDepressionsGridFile.AutoGenerate && !LoadDepressionsGridFile.GetFileExists())
                    {
                        RunOnUIThread(() =>
                        Dialog.showMessageBox(ParentWindow, "Depression grid is not a valid grid file. Please choose another.",
                            "Error", MessageBoxButton.OK, MessageBoxImage.Error));
                        return;
                    }

                    if (!FlowAccumulationMainGridFile.AutoGenerate && !FlowAccumulationMainGridFile.GetFileExists())
                    {
                        RunOnUIThread(() =>
                        Dialog.showMessageBox(ParentWindow, "FlowAccumulation-Main grid is not a valid grid file. Please choose another.",
                            "Error", MessageBoxButton.OK, MessageBoxImage.Error));
                        return;
                    }



                    // From here on IsCancelable means the run is in progress. Either phase's catch
                    // block sets it back to false.
                    IsCancelable = true;
                    BreakPoint = null;
                   RunText = "Working";

                    UpdateStatusMessage("Running Quick Start....");

                    // Loads the elevation grid on the calling thread before the background tasks
                    // start. Phase 2 below loads it again into the same selection.
                    ElevationGridFile.Grid.SurferGrid = GridLoader.LoadGridFromFile(ElevationGridFile.GetResolvedPath(false));

                    var uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                    Task ecShapeToGridTask = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            var token = Task.Factory.CancellationToken;

                            ShapeFile shp;
                            // A null or empty zone is passed to the loader as an empty string; any
                            // other zone is passed through unchanged.
                            if (String.IsNullOrEmpty(ECShapeFileUTMZone))
                            {
                                shp = _ecShapeFileLoader.LoadShapeFile(ECShapeFileMergedGrid.GetResolvedPath(false), "");
                            }
                            else
                            {
                                shp = _ecShapeFileLoader.LoadShapeFile(ECShapeFileMergedGrid.GetResolvedPath(false), ECShapeFileUTMZone);
                            }
                            // The shallow and deep grids are built from the same loaded shape
                            // file. Each is then replaced by the result of
                            // CloneAndMakeAverageValueOfGrid with arguments true and 1 before the
                            // merge.
                            var shallowGrid = ECShapeFileToGridConverter.GetShallowGrid(shp);
                            // Phase 1 adds five progress steps, one after each of the five grid
                            // operations.
                            UpdateProgress(1);

                            shallowGrid = GridAverageValueShifter.CloneAndMakeAverageValueOfGrid(shallowGrid, true, 1);

                            UpdateProgress(1);

                            var deepGrid = ECShapeFileToGridConverter.GetDeepGrid(shp);
                            UpdateProgress(1);
                            deepGrid = GridAverageValueShifter.CloneAndMakeAverageValueOfGrid(deepGrid, true, 1);
                            UpdateProgress(1);

                            // Merges the shallow and deep grids in "merge" mode, with 60 and 40
                            // passed in that order. The merged result becomes the EC selection's
                            // grid, which the continue stage reads.
                            ECShapeFileMergedGrid.Grid.SurferGrid = f.OverlayOrMerge(shallowGrid, deepGrid, true, false, "merge", 60, 40, false);
                            UpdateProgress(1);
                            
                            deepGrid = null;
                            shallowGrid = null;

                        }
                        catch (Exception e)
                        {
                            // The error is reported through RunOnUIThread, but IsCancelable is set
                            // on this background thread so that the check after WhenAll sees it.
                            RunOnUIThread(() =>
                            Dialog.showMessageBox(ParentWindow, "Error occurred on phase 1 of Run: " + e.Message,
                                "Error", MessageBoxButton.OK, MessageBoxImage.Error));
                            IsCancelable = false;
                        }
                    });

                    Task lidarTask = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            var token = Task.Factory.CancellationToken;
                            ElevationGridFile.Grid.SurferGrid = GridLoader.LoadGridFromFile(ElevationGridFile.GetResolvedPath(false));
                           
                        }
                        catch (Exception e)
                        {
                            RunOnUIThread(() =>
                            Dialog.showMessageBox(ParentWindow, "Error occurred on phase 2 of Run: " + e.Message,
                                "Error", MessageBoxButton.OK, MessageBoxImage.Error));
                            IsCancelable = false;
                        }
                    });

                    // Waits, without blocking the calling thread, until both background tasks finish. Either task's
                    // catch block sets IsCancelable to false, so the check below can tell whether
                    // phase 1 and phase 2 both succeeded.
                    await Task.WhenAll(ecShapeToGridTask, lidarTask);

                    // True only when neither phase threw. IsCancelable stays true, so the run
                    // stays cancellable while the user enters a breakpoint, and CancelCommand will
                    // then clear the grids.
                    if (IsCancelable)
                    {
                        RunOnUIThread(() =>
                        Dialog.showMessageBox(ParentWindow, "Please enter a breakpoint value, and then press 'continue'", "More Information Required",
                            MessageBoxButton.OK, MessageBoxImage.Information));
                        return;
                    }

                    RunOnUIThread(() =>
                    Dialog.showMessageBox(ParentWindow, "Please correct the previous error and click RUN", "Error",
                        MessageBoxButton.OK, MessageBoxImage.Error));
                    // Any phase failure ends with this generic prompt and a cancel. Because
                    // IsContinuing is false here, CancelRun completes at once.
                    CancelRun("Quick Start Failed");

                });
            }
        }


        public IAsyncCommand ContinueCommand { get; private set; }

        /// <summary>
        /// ExecuteContinueCommandAsync sets IsContinuing at its start and clears it at its end.
        /// This blocks a second continue while one is already running.
        /// </summary>
        private bool CanExecuteContinueCommand()
        {
            return !IsContinuing;
        }

        /// <summary>
        /// The finally block runs whether the work returns early, completes or throws. It clears
        /// _isCancelling so that a CancelRun polling that flag always stops, and it clears
        /// IsContinuing so the command can run again.
        /// </summary>
        private async Task ExecuteContinueCommandAsync()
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
        /// Moves the whole continue stage onto a thread-pool thread. All status, progress and grid
        /// updates inside it happen off the UI thread, and only the message boxes go through
        /// RunOnUIThread.
        /// </summary>
        public Task ProcessContinueCommandAsync()
        {
            return Task.Run(() =>
            {
                ProcessContinueCommand();

            });
        }

        /// <summary>
        /// Continues from the grids left by RunCommand: the merged EC grid and the elevation grid.
        /// Without a breakpoint it shows an error and returns with no status or progress change.
        /// Any exception is caught here and reported, and the run is completed with a failure
        /// status.
        /// </summary>
        public void ProcessContinueCommand()
        {
            try
            {
                if (!BreakPoint.HasValue)
                {
                    RunOnUIThread(() =>
                    Dialog.showMessageBox(ParentWindow, "You must enter a breakpoint value next to this button.", "Error",
                        MessageBoxButton.OK, MessageBoxImage.Error));
                    return;
                }

                var f = _state.SwatMapsGenerator;
                UpdateStatusMessage("Continuing workflow....");
                var removeLessThan2 = 0.1;  
                UpdateStatusMessage("Removing Less than " + removeLessThan2.ToString());
                // Values below 0.1 are removed from the merged EC grid built in phase 1, with true
                // passed as the second argument.
                GridRemoveLessThan.RemoveLessThan(ECShapeFileMergedGrid.Grid.SurferGrid, true, removeLessThan2);
                UpdateProgress(1);

                UpdateStatusMessage("Loading Lidar Grid ");
                ElevationGridFile.Grid.SurferGrid = GridLoader.LoadGridFromFile(ElevationGridFile.GetResolvedPath(false));
                UpdateProgress(1);

                UpdateStatusMessage("Running Topography process....");
                // The topography process gets the freshly reloaded elevation grid and 300. Both
                // landform exports below read its result.
                var topographyModellerData = f.TopographyModelRunner.RunTopographyProcess
                    (ElevationGridFile.Grid.SurferGrid, 300);
                UpdateProgress(1);

                UpdateStatusMessage("Exporting Topography data....");
                var topographyModellerDataLandFormExport = _serviceProvider.GetRequiredService<TopographyModellerDataLandFormExport>();

                // The two landform grids go through the same smoothing, remove, homogenize and
                // fill chain. The "LM2 Features" grid is processed first and the "LM Features"
                // grid second, with a cancel checkpoint after each.
                var elevationGridFileLMFeatures = topographyModellerDataLandFormExport.ExportLandForm(topographyModellerData, "LM Features", 0);
                UpdateProgress(1);
                var elevationGridFileLM2Feature = topographyModellerDataLandFormExport.ExportLandForm(topographyModellerData, "LM2 Features", 0);
                UpdateProgress(1);

                UpdateStatusMessage("Running Alternative Repeat Function....");
                // Ten passes of 5 by 5 smoothing, each applied to the previous pass's output. Each
                // pass adds one progress step, so this loop adds 10.
                for (var i = 0; i < 10; i++)
                {
                    UpdateStatusMessage("Smoothing run: " + (i + 1));
                    elevationGridFileLM2Feature = GridSmoother.CloneAndSmoothXByX(elevationGridFileLM2Feature, true, 5, 5);
                    UpdateProgress(1);
                }
                // First cancel checkpoint. Clearing the flag before returning is what lets the
                // polling loop in CancelRun finish and complete the run.
                if (_isCancelling)
                {
                    _isCancelling = false;
                    return;
                }
                // The 1.5 remove value, 2.5 homogenize value and 3-pixel fill radius are shared by
                // both landform chains.
                var removeGreaterThan = 1.5;
                UpdateStatusMessage("Removing Greater than " + removeGreaterThan.ToString());
                elevationGridFileLM2Feature = GridRemoveGreaterThan.CloneAndRemoveGreaterThanOrEqualTo(elevationGridFileLM2Feature, true, removeGreaterThan);
                UpdateProgress(1);

                var homogenizeThan = 2.5;
                UpdateStatusMessage("Homogenizing grid to " + homogenizeThan.ToString());
                elevationGridFileLM2Feature = GridHomogenizer.homogenize(elevationGridFileLM2Feature, true, homogenizeThan);
                UpdateProgress(1);

                var fillRadius = 3;
                UpdateStatusMessage("Fill on radius of " + fillRadius + " pixels.");
                // The fill passes the elevation grid as its last argument. The depression chain
                // below passes the depression grid itself instead.
                elevationGridFileLM2Feature = GridFiller.CloneAndFill(
                    elevationGridFileLM2Feature, true, fillRadius,
                    fillRadius, "pixels", ElevationGridFile.Grid.SurferGrid);
                UpdateProgress(1);

                UpdateStatusMessage("Running Repeat Function....");

                for (var i = 0; i < 10; i++)
                {
                    UpdateStatusMessage("Smoothing run: " + (i + 1));
                    elevationGridFileLMFeatures = GridSmoother.CloneAndSmoothXByX(elevationGridFileLMFeatures, true, 5, 5);
                    UpdateProgress(1);
                }

                UpdateStatusMessage("Removing Greater than " + removeGreaterThan.ToString());
                elevationGridFileLMFeatures = GridRemoveGreaterThan.CloneAndRemoveGreaterThanOrEqualTo(elevationGridFileLMFeatures, true, removeGreaterThan);
                UpdateProgress(1);

                UpdateStatusMessage("Homogenizing grid to " + homogenizeThan.ToString());
                elevationGridFileLMFeatures = GridHomogenizer.homogenize(elevationGridFileLMFeatures, true, homogenizeThan);
                UpdateProgress(1);

                UpdateStatusMessage("Fill on radius of " + fillRadius + " pixels.");
                elevationGridFileLMFeatures = GridFiller.CloneAndFill(
                    elevationGridFileLMFeatures, true, fillRadius,
                    fillRadius, "pixels", ElevationGridFile.Grid.SurferGrid);
                UpdateProgress(1);

                // Second cancel checkpoint, after the "LM Features" chain. A cancel requested
                // later is not checked again before the run finishes.
                if (_isCancelling)
                {
                    _isCancelling = false;
                    return;

                }

                Grid depressionGrid = null;

                UpdateStatusMessage("Loading Depressions Grid " + LoadDepressionsGridFile.Path);
                // The depressions grid is loaded only when a path is set. With AutoGenerate and no
                // path, it stays null when passed to the 0.3 test.
                if (!String.IsNullOrEmpty(LoadDepressionsGridFile.Path))
                {
                    depressionGrid = GridLoader.LoadGridFromFile(LoadDepressionsGridFile.GetResolvedPath(false));
                }

                // The depression grid is processed only when a depression above 0.3 is found. The
                // processing branch adds four progress steps, while the other branch adds five in
                // one call.
                if (GridDepressions.AreAnyDepressionsGreaterThanThisValue(depressionGrid, 0.3))
                {

                    UpdateStatusMessage("Converting to sparse grid Depressions Grid ");
                    depressionGrid = GridFullToSparseConverter.CloneAndConvertFullGridToSparse(depressionGrid);
                    UpdateProgress(1);


                    UpdateStatusMessage("Remove less than 0.1");
                    depressionGrid = GridRemoveLessThan.RemoveLessThan(depressionGrid, true, 0.1);
                    UpdateProgress(1);

                    UpdateStatusMessage("Homogenize to 2.5");
                    depressionGrid = GridHomogenizer.homogenize(depressionGrid, true, 2.5);
                    UpdateProgress(1);

                    UpdateStatusMessage("Fill on radius of 3");
                    // The depression grid is its own reference grid for the 3-pixel fill, unlike
                    // the landform chains, which use the elevation grid.
                    depressionGrid = GridFiller.CloneAndFill(depressionGrid, true, 3, 3,
                        "pixels", depressionGrid);
                    UpdateProgress(1);
                }
                else
                {
                    UpdateProgress(5);
                }


                // Like the depression grid, the flow accumulation grid is loaded only when its
                // path is non-empty. Its chain then always runs: sparse conversion, remove below
                // 1.0, homogenize to 2.5 and two 5-pixel fills.
                Grid fam = null;
                UpdateStatusMessage("Loading FAM Grid " + FlowAccumulationMainGridFile.Path);
                if (!String.IsNullOrEmpty(FlowAccumulationMainGridFile.Path))
                {
                    fam = GridLoader.LoadGridFromFile(FlowAccumulationMainGridFile.GetResolvedPath(false));
                }
                UpdateProgress(1);
                UpdateStatusMessage("Converting FAM Grid to sparse grid...");
                fam = GridFullToSparseConverter.CloneAndConvertFullGridToSparse(fam);
                UpdateProgress(1);

                UpdateStatusMessage("Removing less than 1.0");
                fam = GridRemoveLessThan.RemoveLessThan(fam, true, 1.0);
                UpdateProgress(1);

                UpdateStatusMessage("Homogenizing to 2.5");
                fam = GridHomogenizer.homogenize(fam, true, 2.5);
                UpdateProgress(1);

                // Two identical fill passes with radius 5, each filling the output of the one
                // before, against the elevation grid.
                UpdateStatusMessage("Fill(1) to 5");
                fam = GridFiller.CloneAndFill(fam, true, 5, 5,
                    "pixels", ElevationGridFile.Grid.SurferGrid);

                UpdateProgress(1);
                UpdateStatusMessage("Fill(2) to 5");

                fam = GridFiller.CloneAndFill(fam, true, 5, 5,
                    "pixels", ElevationGridFile.Grid.SurferGrid);
                UpdateProgress(1);

                // The flag is cleared before completing, so a CancelRun waiting at this point also
                // stops polling and completes the run a second time with its own message.
                _isCancelling = false;
                // The run stage adds 5 steps and this stage adds 41 or 42, so the bar stays under
                // 63 until this line sets it to the maximum.
                ProgressBarProgress = ProgressBarMaximum;
                CompleteRun("Finished Quick Start");

            }
            catch (Exception ex)
            {

                // Reports the exception message and marks the run failed. IsContinuing is reset
                // afterwards by the finally block in ExecuteContinueCommandAsync.
                RunOnUIThread(() =>
                Dialog.showMessageBox(ParentWindow, "Error-2kqd97n8k6R244M3UvA3 " + ex.Message, "Error",
                    MessageBoxButton.OK, MessageBoxImage.Error));
                CompleteRun("Quick Start Failed");
            }
            
        }

        /// <summary>
        /// Each get returns a new command. Grids and progress are cleared only while a run is
        /// waiting for a breakpoint, meaning it is cancellable but not continuing. In every case
        /// the run is handed to CancelRun.
        /// </summary>
        public ICommand CancelCommand
        {

            get
            {
                return new DelegateCommand(() =>
                {
                    if (IsCancelable == true && IsContinuing == false)
                    {
                        ClearGrids();
                        ProgressBarProgress = 0;
                    }
                    CancelRun("Quick Start Cancelled");
                });
            }
        }


        /// <summary>
        /// Fills the elevation path from the selected field's MapsData folder. When overwrite is
        /// false, a path that is already set is kept. The path is stored relative to the field
        /// folder.
        /// </summary>
        private void attemptAutoCompleteQuickStartCreationTab(bool overwrite)
        {

            // Any preview image is cleared on every call, even when the path is left as it is.
            _state.Status.PreviewImage = null;

            if (overwrite || String.IsNullOrWhiteSpace(ElevationGridFile.Path))
            {
                var folderPath = _state.FieldSelectorViewModel.GKFieldFolderPath + "\\";
                string relativeFilePathLidar = "MapsData\\Lidar.grd";
                string relativeFilePathElevation = "MapsData\\Elevation.grd";
                if (File.Exists(folderPath + relativeFilePathLidar))
                {
                    ElevationGridFile.Path = relativeFilePathLidar;
                }

                // Checked after the Lidar file, so when both files exist, Elevation.grd wins. For
                // example, with both MapsData\Lidar.grd and MapsData\Elevation.grd present, the
                // path ends as MapsData\Elevation.grd.
                if (File.Exists(folderPath + relativeFilePathElevation))
                {
                    ElevationGridFile.Path = relativeFilePathElevation;
                }

                // When neither file exists, the path is cleared, even if it was set before and
                // overwrite was true.
                if (!File.Exists(folderPath + relativeFilePathLidar) && !File.Exists(folderPath + relativeFilePathElevation))
                {
                    ElevationGridFile.Path = "";
                }
            }
        }

        /// <summary>
        /// async void, so callers return at the first await and don't wait for the run to stop.
        /// When no continue work is active, the run completes at once with the given message.
        /// </summary>
        private async void CancelRun(string statusMessage)
        {
            if (IsContinuing)
            {
               
                _isCancelling = true;
                // Waits, without blocking, until the continue work reaches a cancel checkpoint and clears the
                // flag, or until ExecuteContinueCommandAsync's finally block resets it. The work
                // checks the flag only after the smoothing blocks, so a cancel may wait for the
                // current block to end.
                while (System.Threading.Volatile.Read(ref _isCancelling))
                {
                    await Task.Delay(100);
                }
            }
            CompleteRun(statusMessage);


        }

        /// <summary>
        /// Restores the run button text and ends cancellability. Every success, failure and cancel
        /// path ends here, setting the final status message.
        /// </summary>
        private void CompleteRun(string statusMessage)
        {
            RunText = "RUN";
            IsCancelable = false;
            UpdateStatusMessage(statusMessage);
        }

        /// <summary>
        /// The status text is written to the shared workflow state, so any view bound to that
        /// status shows it.
        /// </summary>
        private void UpdateStatusMessage(string statusMessage)
        {
            _state.Status.StatusMessage = statusMessage;
        }



        /// <summary>
        /// Called at the start of every run, before validation.
        /// </summary>
        private void SetupRun()
        {

            ClearGrids();
            ProgressBarProgress = 0;

        }

        /// <summary>
        /// Clears only the EC merged grid and the elevation grid, which are the two grids the run
        /// stage loads. The depression and flow accumulation grids are locals of the continue stage
        /// and are not held here.
        /// </summary>
        protected override void ClearGrids()
        {
            ECShapeFileMergedGrid.Grid.SurferGrid = null;
            ElevationGridFile.Grid.SurferGrid = null;
        }

        /// <summary>
        /// The unsubscribe is wrapped in a try block that swallows errors. For example, if Load was
        /// never called, _state is null, but base.Dispose still runs and disposes the tracked
        /// selections.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                _state.FieldSelectorViewModel.SelectedFieldChanged -= FieldSelection_SelectedFieldChanged;
                _state.FieldSelectorViewModel.HierarchyRefreshed -= FieldSelection_HierarchyRefreshed;
            }
            catch
            {
            }
            base.Dispose();
        }

        /// <summary>
        /// Adds one step at a time and stops at the maximum instead of going past it. For example,
        /// at 61 of 63 a call with 5 leaves the bar at 63.
        /// </summary>
        public void UpdateProgress(int numSteps)
        {
            for (int i = 0; i < numSteps; i++)
            {
                if (ProgressBarProgress < ProgressBarMaximum)
                    ProgressBarProgress++;
            }
        }

    } 


    /// <summary>
    /// Groups a remove, homogenize, fill, optional second fill and save step into one set of
    /// check-box controls, each registered for disposal. The starting values are 1.5, 2.5 and 3,
    /// the same values the quick start continue stage uses in its landform chains.
    /// </summary>
    public class SWATMapsWorkFlowRemoveHomogenizeFillSave : ViewModelBase
    {
        public SWATMapsWorkFlowRemoveHomogenizeFillSave(string removeGridDescription,
            string homogenizeGridDescription, string fillGridDescription, string fillFillGridDescription, string saveGridDescription,
            bool isChecked, string suggestedPath, SWATMapsWorkFlowState state)
        {

            // The remove, homogenize and first fill steps start checked. The optional second fill
            // starts unchecked, and the save step takes its checked state from the isChecked
            // argument.
            Remove = new SWATMapsWorkFlowCheckBoxEntryViewButton(removeGridDescription, true, 1.5, state);
            TrackForDisposal(Remove);
            RemoveHomogenize = new SWATMapsWorkFlowCheckBoxEntryViewButton(homogenizeGridDescription, true, 2.5, state);
            TrackForDisposal(RemoveHomogenize);
            RemoveHomogenizeFill = new SWATMapsWorkFlowCheckBoxIntegerEntryViewButton(fillGridDescription, true, 3, state);
            TrackForDisposal(RemoveHomogenizeFill);
            HomogenizeFillSave = new SWATMapsWorkFlowCheckBoxViewButtonPath(saveGridDescription,
                isChecked, suggestedPath, state);
            TrackForDisposal(HomogenizeFillSave);

            // The second fill is created only when its description is not blank. Otherwise
            // HomogenizeFillFill stays null.
            if (!String.IsNullOrWhiteSpace(fillFillGridDescription))
            {
                HomogenizeFillFill = new SWATMapsWorkFlowCheckBoxIntegerEntryViewButton(fillFillGridDescription, false, 3, state);
                TrackForDisposal(HomogenizeFillFill);

                // The save step is pointed at the grid of the last fill step in the chain. That is
                // the second fill's grid when one exists and the first fill's grid otherwise.
                HomogenizeFillSave.Grid = HomogenizeFillFill.Grid;
            }
            else
            {
                HomogenizeFillSave.Grid = RemoveHomogenizeFill.Grid;
            }
            
        }

        public SWATMapsWorkFlowCheckBoxEntryViewButton Remove { get; set; }
        public SWATMapsWorkFlowCheckBoxEntryViewButton RemoveHomogenize { get; set; }
        public SWATMapsWorkFlowCheckBoxIntegerEntryViewButton RemoveHomogenizeFill { get; set; }
        public SWATMapsWorkFlowCheckBoxIntegerEntryViewButton HomogenizeFillFill { get; set; }
        public SWATMapsWorkFlowCheckBoxViewButtonPath HomogenizeFillSave { get; set; }

    }

}
