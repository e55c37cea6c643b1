/*
 * Blends an E3B grid with a BRANELOR grid into zone-map grids at three weights, then saves and
 * exports them. Load runs on the UI thread: it builds the two file selections and the invert
 * checkbox, hooks the field events and preselects default grids from the field folder's ModData
 * folder. The Run command sets IsContinuing and then runs on a worker thread, where it checks the
 * inputs, loads both grids and may invert BRANELOR. For each weight, run in parallel, it merges,
 * saves, may k-means classify and smooth, and exports. Cancel and field changes set the shared
 * _isCancelling flag, which the run polls; the command's finally block clears it along with
 * IsContinuing.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Helper;
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using CropRecordsPCL.SwatMaps.WorkFlow;
using CropRecordsSwatMapsVectorized;
using CropRecordsWPF;
using Newtonsoft.Json;
using SkiaSharp;
using JalmeDor.Core.GIS.Rasters.ArtifactRemovers;
using CropRecordsPCL;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

/// <summary>
/// Each instance subscribes to the shared field selector's events in Load and removes those
/// subscriptions in Dispose.
/// </summary>
[SRDITransient]
public class SWATMapsWorkFlowSSM : SWATMapsWorkFlowBase
{
    #region Public Properties

    #endregion

    /// <summary>
    /// Layer preparation results given to Load; they are passed on unchanged when a finished run
    /// records its generation history.
    /// </summary>
    private LayerPrepResults _LayerPrepResults;

    #region Public Command Buttons

    public SWATMapsWorkFlowSSM()
    {
        // The can-execute checks of both commands return the negation of IsContinuing, so neither
        // command is available while a run is active.
        ContinueCommand = new AsyncCommand(
            ExecuteContinueCommandAsync,
            CanExecuteContinueCommand);

        RunCommand = new AsyncCommand(
            ExecuteRunCommandAsync,
            CanExecuteRunCommand);
    }

    public SWATMapsWorkFlowCheckBoxViewButton BRANELORInvertGrid
    {
        get => _branelorInvertGrid;
        set
        {
            // Assigning the same instance again raises no change notification.
            if (Equals(value, _branelorInvertGrid))
            {
                return;
            }

            _branelorInvertGrid = value;
            RaisePropertyChanged("BRANELORInvertGrid");
        }
    }

    public SWATMapsWorkFlowFileSelection E3BGridFile
    {
        get => _e3BGridFile;
        set
        {
            if (Equals(value, _e3BGridFile))
            {
                return;
            }

            _e3BGridFile = value;
            RaisePropertyChanged("E3BGridFile");
        }
    }


    public SWATMapsWorkFlowFileSelection BRANELORGridFile
    {
        get => _branelorGridFile;
        set
        {
            if (Equals(value, _branelorGridFile))
            {
                return;
            }

            _branelorGridFile = value;
            RaisePropertyChanged("BRANELORGridFile");
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// One statistics object serves every run: ClearObject resets it at each start, the run's
    /// inputs and timings fill it, and it is serialized to JSON for the performance record.
    /// </summary>
    private SwatMapsGeneratorSpecialSwatMapsRunOperation _statisticsObjectOfSpecialSwatMapsForm =
        new SwatMapsGeneratorSpecialSwatMapsRunOperation();

    /// <summary>
    /// Shared workflow state that supplies the field folder, the generator, the status text and the
    /// server records; it is null until Load runs, so every member that reads it needs Load first.
    /// </summary>
    private SWATMapsWorkFlowState _state;

    /// <summary>
    /// Field and grid selections are built on the UI thread. Auto-complete runs before
    /// BRANELORInvertGrid is created, so it must not touch that property.
    /// </summary>
    public void Load(SWATMapsWorkFlowState state, Window parentWindow, LayerPrepResults layerPrepResults)
    {
        RunOnUIThread(() =>
        {
            _state = state;
            ParentWindow = parentWindow;

            _LayerPrepResults = layerPrepResults;


            // Both selections are created before any handler is hooked or auto-complete runs,
            // because the handlers and auto-complete both dereference E3BGridFile and
            // BRANELORGridFile.
            E3BGridFile = new SWATMapsWorkFlowFileSelection("E3BGridFile", "grd", "", state);
            TrackForDisposal(E3BGridFile);
            BRANELORGridFile = new SWATMapsWorkFlowFileSelection("BRANELORGridFile", "grd", "", state);
            TrackForDisposal(BRANELORGridFile);

            // These two subscriptions are removed again in Dispose.
            state.FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged;
            state.FieldSelectorViewModel.HierarchyRefreshed += FieldSelection_HierarchyRefreshed;
            E3BGridFile.PathChanged += E3BGridFile_PathChanged;
            BRANELORGridFile.PathChanged += BRANELORFile_PathChanged;

            // With overwrite true, a default ModData grid replaces the current selection whenever
            // its file exists.
            attemptAutoCompleteSpecialSwatMapsCreationTab(true);

            BRANELORInvertGrid = new SWATMapsWorkFlowCheckBoxViewButton("BRANELORInvertGrid", true, state);
            TrackForDisposal(BRANELORInvertGrid);
        });
    }

    /// <summary>
    /// A field change ends any run in progress, drops the loaded grids when no run is using them,
    /// then reselects the default grids for the new field.
    /// </summary>
    private void FieldSelection_SelectedFieldChanged(object sender, EventArgs e)
    {
        // During a run only a stop is requested, because the worker still holds the loaded grids;
        // with no run active they are dropped at once.
        if (IsContinuing)
        {
            _isCancelling = true;
        }
        else
        {
            ClearGrids();
        }

        ProgressBarProgress = 0;

        // When a run had started, CompleteRun fills the bar to its maximum, so the zero set just
        // above stays only when no run was cancelable.
        if (IsCancelable)
        {
            CompleteRun("Field changed - run cancelled");
        }

        // Overwrite is true here, so the new field's default grids replace the paths chosen for
        // the old field.
        attemptAutoCompleteSpecialSwatMapsCreationTab(true);
    }

    private void FieldSelection_HierarchyRefreshed(object sender, EventArgs e)
    {
        // A hierarchy refresh uses overwrite false: it fills only empty selections and clears
        // those whose files are gone, so the user's choices are kept.
        attemptAutoCompleteSpecialSwatMapsCreationTab(false);
    }

    #endregion

    #region Private Properties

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

    private int _progressBarProgress;

    private int _progressBarMaximum = 870;

    /// <summary>
    /// Volatile because the UI thread sets it while the run and its parallel weight bodies read it
    /// on worker threads.
    /// </summary>
    private volatile bool _isCancelling;

    /// <summary>
    /// True from the start of a run until CompleteRun; Cancel and a field change act on the run
    /// only while it is set.
    /// </summary>
    private bool _isCancelable;
    /// <summary>
    /// True while the Run command's work is active; it disables both commands and turns cancel
    /// requests into the _isCancelling flag.
    /// </summary>
    private bool _isContinuing;

    private string _runText = "RUN";

    private bool _saveDirCheckbox = true;
    private bool _multiLidarCheckbox;
    private bool _multiXYZCheckbox;

    private bool _kMeansCheckbox = true;
    private bool _kMeansCheckboxAccord = true;
    private bool _kMeansCheckboxGK;
    private bool _rainbowCheckbox;

    /// <summary>
    /// Path relative to the field folder; the setter keeps a trailing backslash so file names can
    /// be appended directly.
    /// </summary>
    private string _saveDirDirectory = @"ZoneMaps\";
    private string _rainbowCheckboxText = "Save Rainbows to " + @"ZoneMaps\Rainbows";

    private SWATMapsWorkFlowCheckBoxViewButton _branelorInvertGrid;
    private SWATMapsWorkFlowFileSelection _e3BGridFile;
    private SWATMapsWorkFlowFileSelection _branelorGridFile;

    public SWATMapsWorkFlowGrid Grid
    {
        get => _grid;
        set
        {
            _grid = value;
            RaisePropertyChanged("Grid");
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

    public bool IsCancelable
    {
        get => _isCancelable;
        set
        {
            _isCancelable = value;
            RaisePropertyChanged("IsCancelable");
        }
    }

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

    public bool SaveDirCheckbox
    {
        get => _saveDirCheckbox;
        set
        {
            _saveDirCheckbox = value;
            RaisePropertyChanged("SaveDirCheckbox");
        }
    }

    public bool MultiLidarCheckbox
    {
        get => _multiLidarCheckbox;
        set
        {
            _multiLidarCheckbox = value;
            RaisePropertyChanged("MultiLidarCheckbox");
        }
    }

    public bool MultiXYZCheckbox
    {
        get => _multiXYZCheckbox;
        set
        {
            _multiXYZCheckbox = value;
            RaisePropertyChanged("MultiXYZCheckbox");
        }
    }

    public bool KMeansCheckbox
    {
        get => _kMeansCheckbox;
        set
        {
            _kMeansCheckbox = value;
            RaisePropertyChanged("KMeansCheckbox");
        }
    }

    public bool KMeansCheckboxAccord
    {
        get => _kMeansCheckboxAccord;
        set
        {
            _kMeansCheckboxAccord = value;
            // The linked handler runs before this notification, so any change it makes to
            // KMeansCheckbox is announced first.
            SSMKMeansCheckboxAccordCheckStateChanged();
            RaisePropertyChanged("KMeansCheckboxAccord");
        }
    }

    public bool KMeansCheckboxGK
    {
        get => _kMeansCheckboxGK;
        set
        {
            _kMeansCheckboxGK = value;
            SSMKMeansCheckboxGKCheckStateChanged();
            RaisePropertyChanged("KMeansCheckboxGK");
        }
    }

    public bool RainbowCheckbox
    {
        get => _rainbowCheckbox;
        set
        {
            _rainbowCheckbox = value;
            RaisePropertyChanged("RainbowCheckbox");
        }
    }


    public string SaveDirDirectory
    {
        get => _saveDirDirectory;
        set
        {
            _saveDirDirectory = value;
            // The rainbow text uses the value as given, before the backslash is added; the default
            // ZoneMaps\ gives "Save Rainbows to ZoneMaps\Rainbows\".
            RainbowCheckboxText = "Save Rainbows to " + _saveDirDirectory + @"Rainbows\";
            // Adds the separator, so Out becomes Out\ and Out\ plus a file name forms a path.
            if (!_saveDirDirectory.EndsWith(@"\"))
            {
                _saveDirDirectory += @"\";
            }

            RaisePropertyChanged("SaveDirDirectory");
        }
    }

    public string RainbowCheckboxText
    {
        get => _rainbowCheckboxText;
        set
        {
            _rainbowCheckboxText = value;
            RaisePropertyChanged("RainbowCheckboxText");
        }
    }

    #endregion

    #region CancelCommand

    private string _prefix;
    /// <summary>
    /// Number of k-means classes. At use it goes through Convert.ToInt16, so a value outside the
    /// Int16 range throws there and the run ends in its error dialog.
    /// </summary>
    private int _kMeansValue = 10;

    public string Prefix
    {
        get => _prefix;
        set
        {
            _prefix = value;
            RaisePropertyChanged("Prefix");
        }
    }

    public int KMeansValue
    {
        get => _kMeansValue;
        set
        {
            _kMeansValue = value;
            RaisePropertyChanged("KMeansValue");
        }
    }

    /// <summary>
    /// Each read of the property builds a new command, and its lambda reads the current flags when
    /// it runs.
    /// </summary>
    public ICommand CancelCommand => new DelegateCommand(() =>
    {
        // Grids and progress are cleared only while no run is in progress; during a run CancelRun
        // asks the run to stop and the grids are left to it.
        if (IsCancelable && !IsContinuing)
        {
            ClearGrids();
            ProgressBarProgress = 0;
        }

        CancelRun("SWAT Maps Creation Cancelled");
    });

    private void CancelRun(string statusMessage)
    {
        if (IsContinuing)
        {
            // Asks the running job to stop at its next check; the run's finally block always
            // resets the flag when that work ends.
            _isCancelling = true;
        }

        CompleteRun(statusMessage);
    }

    /// <summary>
    /// End step shared by cancel, field change and success: it fills the bar, sets the button back
    /// to RUN, disables Cancel and shows the message.
    /// </summary>
    private void CompleteRun(string statusMessage)
    {
        ProgressBarProgress = ProgressBarMaximum;
        RunText = "RUN";
        IsCancelable = false;
        UpdateStatusMessage(statusMessage);
    }

    #endregion

    #region ContinueCommand

    public IAsyncCommand ContinueCommand { get; private set; }

    private bool CanExecuteContinueCommand()
    {
        return !IsContinuing;
    }

    private async Task ExecuteContinueCommandAsync()
    {
        try
        {
            await ProcessContinueCommandAsync().ConfigureAwait(false);
        }
        finally
        {
            // Both flags are cleared after the work ends, even when it throws.
            _isCancelling = false;
            IsContinuing = false;
        }
    }

    public Task ProcessContinueCommandAsync()
    {
        return Task.Run(() => { SSMLidarBreakpointContinueRunning(); });
    }

    #endregion

    #region RunCommand

    public IAsyncCommand RunCommand { get; private set; }

    private bool CanExecuteRunCommand()
    {
        return !IsContinuing;
    }

    private async Task ExecuteRunCommandAsync()
    {
        try
        {
            // Set before the worker starts so both commands disable at once; the finally block
            // clears it and any cancel request however the run ends, including early returns and
            // errors.
            IsContinuing = true;
            await ProcessRunCommandAsync().ConfigureAwait(false);
        }
        finally
        {
            _isCancelling = false;
            IsContinuing = false;
        }
    }

    public Task ProcessRunCommandAsync()
    {
        // Task.Run with an async lambda returns a task that completes only when SSME3BLMFRun
        // finishes, so the caller's finally block waits for the whole run.
        return Task.Run(async () => { await SSME3BLMFRun(); });
    }

    private async Task SSME3BLMFRun()
    {
        try
        {
            IsCancelable = true;
            IsContinuing = true;

            // Drops grids left from an earlier run before new ones are loaded.
            ClearGrids();

            ProgressBarProgress = 0;

            // The checks run in order and stop at the first failure with a single dialog: both
            // selections, then the prefix, then that both files exist.
            if (string.IsNullOrWhiteSpace(E3BGridFile.Path))
            {
                var message = @"You need to load an E3B Grid first before you can run this process.";
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK, MessageBoxImage.Stop,
                        MessageBoxResult.OK);
                });
                return;
            }

            if (string.IsNullOrWhiteSpace(BRANELORGridFile.Path))
            {
                var message = @"You need to load an BRANELOR Grid first before you can run this process.";
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK, MessageBoxImage.Stop,
                        MessageBoxResult.OK);
                });
                return;
            }

            if (string.IsNullOrWhiteSpace(Prefix))
            {
                var message = @"You need to supply a prefix for the swat maps to be made.";
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK, MessageBoxImage.Stop,
                        MessageBoxResult.OK);
                });
                return;
            }


            // Selections are relative to the field folder; for example the folder plus \ plus
            // ModData\E3B.grd.
            if (!File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + E3BGridFile.Path))
            {
                var message = @"E3B Grid file doesn't exist. Please re-check.";
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK, MessageBoxImage.Stop,
                        MessageBoxResult.OK);
                });
                return;
            }

            if (!File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + BRANELORGridFile.Path))
            {
                var message = @"BRANELOR Grid file doesn't exist. Please re-check.";
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK, MessageBoxImage.Stop,
                        MessageBoxResult.OK);
                });
                return;
            }

            RunText = "Working";

            // Each run starts with cleared statistics and then records its start time, machine
            // information, inputs and options.
            _statisticsObjectOfSpecialSwatMapsForm.ClearObject();
            _statisticsObjectOfSpecialSwatMapsForm.dt01_started = DateTime.Now;
            _statisticsObjectOfSpecialSwatMapsForm.versionAndComputer = GlobalState.ProcessorInformation().ToString();
            _statisticsObjectOfSpecialSwatMapsForm.filenameE3BGrid = E3BGridFile.Path;
            _statisticsObjectOfSpecialSwatMapsForm.filenameBRANELOR = BRANELORGridFile.Path;
            _statisticsObjectOfSpecialSwatMapsForm.branelorInvertGrid = BRANELORInvertGrid.IsChecked;
            _statisticsObjectOfSpecialSwatMapsForm.multiSavePrefix = Prefix;
            _statisticsObjectOfSpecialSwatMapsForm.multiXYZ = MultiXYZCheckbox;
            _statisticsObjectOfSpecialSwatMapsForm.multiRainbow = RainbowCheckbox;
            _statisticsObjectOfSpecialSwatMapsForm.multiSaveGrids = SaveDirCheckbox;
            _statisticsObjectOfSpecialSwatMapsForm.multiSaveGridsDirectory = SaveDirDirectory;
            _statisticsObjectOfSpecialSwatMapsForm.multiKMeansClassify = KMeansCheckbox;

            var swatMapsGenerator = _state.SwatMapsGenerator;

            _state.Status.PreviewImage = null;

            UpdateStatusMessage("Running E3B/BRANELOR Map Creation....");
            // Progress before the loop: one step here, two after E3B loads, one after BRANELOR and
            // one after the cancel check, five in all.
            UpdateProgress(1);

            UpdateStatusMessage("Loading " + _state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + E3BGridFile.Path +
                                "...");
            // The loaded grid is stored on the selection's Grid, which ClearGrids later sets to
            // null.
            E3BGridFile.Grid.SurferGrid = GridLoader.LoadGridFromFile(_state.FieldSelectorViewModel.GKFieldFolderPath +
                                                                      @"\" + E3BGridFile.Path);
            UpdateProgress(1);
            UpdateProgress(1);

            UpdateStatusMessage("Loading " + _state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + BRANELORGridFile.Path +
                                "...");
            BRANELORGridFile.Grid.SurferGrid = GridLoader.LoadGridFromFile(_state.FieldSelectorViewModel.GKFieldFolderPath +
                                                                      @"\" + BRANELORGridFile.Path);
            UpdateProgress(1);

            // Inverting replaces the loaded BRANELOR grid with an inverted copy before any blending, so
            // all three weights use the same inverted grid.
            if (BRANELORInvertGrid.IsChecked)
            {
                BRANELORGridFile.Grid.SurferGrid = GridInverter.CloneAndInvertGrid(BRANELORGridFile.Grid.SurferGrid, true);
            }

            UpdateStatusMessage("Base Grids loaded.");

            // The only cancel point between loading and blending. It clears the flag and returns
            // without calling CompleteRun, because the cancel or field-change handler has already
            // done so.
            if (_isCancelling)
            {
                _isCancelling = false;
                return;
            }

            UpdateProgress(1);

            // The three weights run concurrently. Each name contains its weight, so outputs don't
            // collide, and each weight adds three progress steps whichever save branch it takes.
            var weights = new[] { 30, 50, 70 };

            Parallel.ForEach(weights, weight =>
            {
                // A cancel seen here skips the weight before any blending or saving.
                if (_isCancelling)
                {
                    return;
                }

                // Trim removes leading or trailing spaces, which a prefix could otherwise carry
                // into the file name.
                var filename = GenerateFileNameZoneMaps(Prefix, weight, E3BGridFile.Path, "BRANELOR");

                filename = filename.Trim();

                UpdateStatusMessage("Creating " + filename + "....");

                // Each weight w blends E3B at w percent with BRANELOR at 100 - w percent; for weight 30
                // the split is 30/70, for 70 it is 70/30, and the two shares always add to 100.
                var E3B_BRANELOR_Grid = swatMapsGenerator.OverlayOrMerge(E3BGridFile.Grid.SurferGrid,
                    BRANELORGridFile.Grid.SurferGrid, true, false,
                    "merge", weight, 100 - weight
                    , true);

                // The rainbow copy is saved on the UI thread into the Rainbows subfolder of the
                // save directory, with the WarnMe setting passed on.
                if (RainbowCheckbox)
                {
                    UpdateStatusMessage("Save Grid to " + _state.FieldSelectorViewModel.GKFieldFolderPath +
                                        @"\" + SaveDirDirectory + @"Rainbows\" + filename);
                    RunOnUIThread(() =>
                    {
                        GridSaver1.SaveGrid(E3B_BRANELOR_Grid, true,
                            _state.FieldSelectorViewModel.GKFieldFolderPath +
                            @"\" + SaveDirDirectory + @"Rainbows\" + filename, WarnMe);
                    });
                }

                UpdateProgress(1);

                // The overwrite decision is made on the UI thread: a missing file is written, and
                // an existing one only when the user answers Yes, the default button.
                var _okToOverwrite = false;
                RunOnUIThread(() =>
                {
                    if (File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + SaveDirDirectory +
                                    filename))
                    {
                        var text = "File " + _state.FieldSelectorViewModel.GKFieldFolderPath + @"\" +
                                   SaveDirDirectory + filename + " exists. Do you want to overwrite?";
                        if (Dialog.showMessageBox(ParentWindow, text, "File Exists", MessageBoxButton.YesNo,
                                MessageBoxImage.Exclamation, MessageBoxResult.Yes) == MessageBoxResult.Yes)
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

                // Second cancel point, after the prompt; a weight that has passed this check still
                // saves and exports.
                if (_isCancelling)
                {
                    return;
                }

                if (_okToOverwrite)
                {
                    UpdateStatusMessage("Save Grid to " + _state.FieldSelectorViewModel.GKFieldFolderPath + @"\" +
                                        SaveDirDirectory + filename);
                    GridSaver1.SaveGrid(E3B_BRANELOR_Grid, true,
                        _state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + SaveDirDirectory + filename, false);
                    UpdateProgress(1);

                    // The classifier works on the COL_TAB file that shares the saved grid's name,
                    // for example North 30E3B 70BRANELOR SWAT MAP.COL_TAB, and runs only when that
                    // file exists.
                    var filenameNew = filename.Replace(".grd", ".COL_TAB");

                    if (File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + SaveDirDirectory +
                                    @"\" + filenameNew))
                    {
                        if (KMeansCheckbox)
                        {
                            // The class count and both algorithm flags come from the checkboxes;
                            // the COL_TAB file is rewritten in place.
                            swatMapsGenerator.KMeansClassifyTheGridAndRewriteTheCOL_TABFile(E3B_BRANELOR_Grid,
                                Convert.ToInt16(KMeansValue),
                                _state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + SaveDirDirectory + @"\" +
                                filenameNew, KMeansCheckboxGK, KMeansCheckboxAccord);

                            //Do an extra round of smoothing on the values to make them stand out more
                            try
                            {
                                var filepath = _state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + SaveDirDirectory + @"\" + filename;
                                // Replaces the blended grid with the smoothed grid read back from
                                // disk, so the LAS and XYZ exports below use it; if smoothing
                                // throws, the exports use the unsmoothed grid.
                                E3B_BRANELOR_Grid = PostProcessGridFile(filepath);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                else
                {
                    // Keeps the count at three steps per weight when the user declines the save.
                    UpdateProgress(1);
                }

                UpdateProgress(1);

                // These exports run even when the save was declined, and they use the grid held in
                // memory.
                if (MultiLidarCheckbox)
                {
                    var filenameLas = filename.Replace(".grd", ".LAS");
                    GridLidarExporter.ExportLIDAR(E3B_BRANELOR_Grid, MultiLidarCheckbox,
                        _state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + SaveDirDirectory + @"\" +
                        filenameLas);
                }

                if (MultiXYZCheckbox)
                {
                    var filenameXyz = filename.Replace(".grd", ".XYZ");
                    GridXYZExporter.ExportXYZ(E3B_BRANELOR_Grid,
                        _state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + SaveDirDirectory + @"\" + filenameXyz);
                }
            });

            // After this step a full run has moved 15 of the 870 steps; the bar is then filled.
            UpdateProgress(1);

            // All weights are done here; a cancel request set during the loop ends the run before
            // it is reported finished, and the run's finally block resets the flag.
            if (_isCancelling)
            {
                return;
            }
            ProgressBarProgress = ProgressBarMaximum;
            CompleteRun("Finished Special E3B/BRANELOR Swat Map Creation.");
            _statisticsObjectOfSpecialSwatMapsForm.dt04_ended = DateTime.Now;
            _statisticsObjectOfSpecialSwatMapsForm.elapsedTime = _statisticsObjectOfSpecialSwatMapsForm.dt04_ended
                .Subtract(_statisticsObjectOfSpecialSwatMapsForm.dt01_started).TotalSeconds;
            // The record and the server call come after CompleteRun, so the status already reads
            // finished while they run; if either throws, the error dialog below reports it.
            await _state.AddOperationsPerformanceRecord(
                JsonConvert.SerializeObject(_statisticsObjectOfSpecialSwatMapsForm), "SpecialSwatMaps",
                _statisticsObjectOfSpecialSwatMapsForm.elapsedTime
            );
            await NotifyServerThatSwatMapWasGenerated();

            IsCancelable = false;
        }
        catch (Exception e)
        {
            // Any exception ends the run here with one dialog, including an AggregateException
            // from the parallel weights, and the command's finally block still clears the flags.
            RunOnUIThread(() =>
            {
                Dialog.showMessageBox(ParentWindow, "Error-78F4EU4m6D3Q8e99Xrn3 " + e.Message, "Error",
                    MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
            });
        }
    }

    private void SSMLidarBreakpointContinueRunning()
    {
    }

    private async Task<bool> NotifyServerThatSwatMapWasGenerated()
    {
        // Records a generation entry together with the layer preparation results that Load
        // supplied.
        return await _state.AddSwatMapGenerationHistory("Swat Map", _LayerPrepResults);
    }

    #endregion

    private void BRANELORFile_PathChanged(object sender, EventArgs e)
    {
    }

    private void E3BGridFile_PathChanged(object sender, EventArgs e)
    {
    }


    private SWATMapsWorkFlowGrid _grid;

    /// <summary>
    /// Example: prefix "North", weight 30 and grid "ModData\E3B.grd" give "North 30E3B 70BRANELOR SWAT
    /// MAP.grd"; the folder part of the grid name is dropped.
    /// </summary>
    public static string GenerateFileNameZoneMaps(string prefix, int weight, string gridFileName, string overlaidGrid)
    {
        var filename = prefix + " " + weight;
        // No space goes between the weight and the grid's base name, and the path's folder and
        // extension are dropped.
        filename += Path.GetFileNameWithoutExtension(gridFileName);
        // The second share is the complement of the weight, so weight 50 gives 50 and 50.
        filename = filename + " " + (100 - weight) + overlaidGrid + " SWAT MAP.grd";

        return filename;
    }

    /// <summary>
    /// Unhooks the field and BRANELOR events so this transient instance is no longer called after
    /// disposal; errors during unhooking are ignored so base disposal always runs.
    /// </summary>
    public override void Dispose()
    {
        try
        {
            _state.FieldSelectorViewModel.SelectedFieldChanged -= FieldSelection_SelectedFieldChanged;
            _state.FieldSelectorViewModel.HierarchyRefreshed -= FieldSelection_HierarchyRefreshed;
            BRANELORGridFile.PathChanged -= BRANELORFile_PathChanged;
        }
        catch
        {
        }

        base.Dispose();
    }

    private void attemptAutoCompleteSpecialSwatMapsCreationTab(bool overwrite)
    {
        // The folder path ends with a backslash here, so the relative ModData paths join directly.
        var GKFieldFolderPath = _state.FieldSelectorViewModel.GKFieldFolderPath + @"\";

        // With overwrite false only empty selections are filled. If BRANELOR is empty and only
        // BRANELOR1.5 exists, it is chosen below and the 2.5 check skips, because the path is then
        // no longer empty.
        if (overwrite || string.IsNullOrWhiteSpace(E3BGridFile.Path))
        {
            var e3BGridPath = @"ModData\E3B.grd";
            if (File.Exists(GKFieldFolderPath + e3BGridPath))
            {
                E3BGridFile.Path = e3BGridPath;
            }
        }

        if (overwrite || string.IsNullOrWhiteSpace(BRANELORGridFile.Path))
        {
            var BRANELORGridPath = @"ModData\BRANELOR1.5.grd";
            if (File.Exists(GKFieldFolderPath + BRANELORGridPath))
            {
                BRANELORGridFile.Path = BRANELORGridPath;
            }
        }

        // Checked after BRANELOR1.5 so that when both exist and overwrite is true, BRANELOR2.5 is the one
        // kept.
        if (overwrite || string.IsNullOrWhiteSpace(BRANELORGridFile.Path))
        {
            var BRANELORGridPath = @"ModData\BRANELOR2.5.grd";
            if (File.Exists(GKFieldFolderPath + BRANELORGridPath))
            {
                BRANELORGridFile.Path = BRANELORGridPath;
            }
        }

        // This pass clears any selection, default or chosen, whose file is missing under the
        // current folder. An empty path joins to the folder itself, which File.Exists reports as
        // false, so it stays empty.
        if (!File.Exists(GKFieldFolderPath + E3BGridFile.Path))
        {
            E3BGridFile.Path = "";
        }

        if (!File.Exists(GKFieldFolderPath + BRANELORGridFile.Path))
        {
            BRANELORGridFile.Path = "";
        }
    }

    private void UpdateStatusMessage(string statusMessage)
    {
        _state.Status.StatusMessage = statusMessage;
    }

    /// <summary>
    /// Progress never passes the maximum: at 869 of 870, UpdateProgress(3) adds one step and the
    /// other two do nothing.
    /// </summary>
    public void UpdateProgress(int numSteps)
    {
        for (var i = 0; i < numSteps; i++)
        {
            if (ProgressBarProgress < ProgressBarMaximum)
            {
                ProgressBarProgress++;
            }
        }
    }

    /// <summary>
    /// This dereferences all three selections, so it needs Load to have created BRANELORInvertGrid
    /// as well.
    /// </summary>
    protected override void ClearGrids()
    {
        E3BGridFile.Grid.SurferGrid = null;
        BRANELORGridFile.Grid.SurferGrid = null;
        BRANELORInvertGrid.Grid.SurferGrid = null;
    }

    /// <summary>
    /// Sets Accord to the opposite of KMeansCheckbox. Accord's setter then sets KMeansCheckbox back
    /// to the opposite of Accord, which leaves it unchanged, and the chain stops because
    /// KMeansCheckbox's setter has no handler.
    /// </summary>
    private void SSMKMeansCheckboxGKCheckStateChanged()
    {
        if (KMeansCheckbox)
        {
            KMeansCheckboxAccord = false;
        }
        else
        {
            KMeansCheckboxAccord = true;
        }
    }

    private void SSMKMeansCheckboxAccordCheckStateChanged()
    {
        // Keeps KMeansCheckbox the opposite of Accord: setting Accord true clears it, setting
        // Accord false sets it.
        if (KMeansCheckboxAccord)
        {
            KMeansCheckbox = false;
        }
        else
        {
            KMeansCheckbox = true;
        }
    }


    /// <summary>
    /// Smooths a saved map: it reads the grid file with its COL_TAB colours, removes islands of one
    /// colour and overwrites the same file.
    /// </summary>
    private static Grid PostProcessGridFile(string swatMapGridPath)
    {
        var grdFile = new GrdFile(swatMapGridPath, false, "COL_TAB");
        grdFile.PrepareGrdFileFor3DUsage(int.MaxValue);

        var islandSize = 4;

        // Smaller fields use a smaller island size; for example a 50-acre field gets 3 and a
        // 120-acre field gets 4.
        if (UnitConversion.ConvertUnits(grdFile.GetSquareMeters(), "m^2", "acres") < 80)
        {
            islandSize = 3;
        }

        // Values are scaled to the range 0 to 254 before the colour islands are removed.
        grdFile.IntegerScaleGrid(0, 254);
        var removeColor = new SKColor(0, 0, 255, 255);
        GrdFileArtifactRemovers.RemoveColorIslands(grdFile, islandSize, removeColor); //bluish

        // The file at the same path is overwritten and then reloaded, so the caller receives a
        // loaded grid like the others in the run.
        GrdFileSaver.SaveGrid(grdFile, swatMapGridPath);

        return GridLoader.LoadGridFromFile(swatMapGridPath);
    }
}
