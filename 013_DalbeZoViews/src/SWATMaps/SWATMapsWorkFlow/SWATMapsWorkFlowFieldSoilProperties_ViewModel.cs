/*
 * Holds the soil-property step of the SWAT maps workflow: ten zone rows for one selected depth, a
 * list of CANSIS soil data for the field, and commands to auto-interpolate, fill from CANSIS,
 * clear, copy and save the zone values. SetField must run first. It stores the farm, field and
 * hydrology objects, loads the field's soil-property table from the repository, rebuilds the ten
 * rows and binds them to that table's zones at the first depth. Each later depth change reloads
 * CANSIS data off the UI thread, then refills the CANSIS list and rebinds the rows on the UI
 * thread. Saving copies every row back into its zone object and writes the whole table. The
 * running and cancelling flags drive the bindable AnyCommandIsRunning and ShowCancelButton values.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Helper;
using DalbeZo.WPF;
using CropRecordsClientDB;
using CropRecordsClientDB.Database;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.WaterModel;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;
using System.IO;
using MessageBox = System.Windows.MessageBox;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

/// <summary>
/// The class also implements the progress-updater interface itself, so ResetPage and the save path
/// pass or cast `this` to report progress and status.
/// </summary>
[SRDITransient]
public class SWATMapsWorkFlowFieldSoilProperties_ViewModel : SWATMapsWorkFlowBase,IHydrologyMaps_Generator_ProgressUpdater
{
    private bool _isCancelling_SaveSandSiltValuesImmediatelyCommand;
    /// <summary>
    /// Built once in the constructor from the public properties of HydrologyRow;
    /// CANSISListColumnConfiguration below is built the same way from CANSISRow.
    /// </summary>
    public ListColumnConfiguration HydrologyListColumnConfiguration { get; set; }
    public ListColumnConfiguration CANSISListColumnConfiguration { get; set; }

    /// <summary>
    /// The integer depth that the zone objects carry in Depth_Inches, obtained by passing the
    /// current depth label through the converter; every zone filter and the CANSIS list load use
    /// it.
    /// </summary>
    private int SelectedInchDepth => InchDepthConverter.SelectedInchDepth(SelectedHydrologyDepthInInches);

    private Farm_Desktop _farm;
    private Field _field;
    private IFieldHydrology _fieldHydrology;
    private ICropPlantingHydrology _cropPlantingHydrology;
    private readonly IFieldRepository _fieldRepository;
    private readonly FileHelper _fileHelper;
    /// <summary>
    /// Loaded from the repository in SetField; Save on this object is what writes the zone values
    /// to the database.
    /// </summary>
    private IFieldSoilProperties _fieldSoilProperties;
    /// <summary>
    /// Taken with a null-conditional from _fieldSoilProperties, so it is null when the repository
    /// returns no soil properties for the field.
    /// </summary>
    private FieldSoilPropertiesTable _fieldSoilPropertiesTable;
    /// <summary>
    /// Created with the view model; Load sets its workflow status, and the process methods send
    /// their status text through it.
    /// </summary>
    private SWATMapsWorkFlowStatusUpdater _StatusUpdater = new();
    private ILogger<SWATMapsWorkFlowHydrology_ViewModel> _logger;
    private readonly ClientDeviceUser _clientDeviceUser;
    private readonly CansisDataLoader _cansisDataLoader;
    private readonly HydrologyAutoInterpolator _hydrologyAutoInterpolator;
    /// <summary>
    /// Filled with four fixed labels in the constructor; SetField starts on the first label, and
    /// CheckHydrologyDepthsAreValid walks all of them in order.
    /// </summary>
    public BindingList<string> HydrologyDepths { get; set; } = new BindingList<string>();
    public BindingList<SWATMapsWorkFlowHydrologyError_ViewModel> HydrologyErrors { get; set; } = new BindingList<SWATMapsWorkFlowHydrologyError_ViewModel>();
    /// <summary>
    /// Rebuilt in SetField with zones 1 to 10, which matches the rule in countDepthOfZones that a
    /// depth holds either 0 or 10 zones.
    /// </summary>
    public BindingList<HydrologyRow> HydrologyRows { get; set; } = new BindingList<HydrologyRow>();
    public BindingList<CANSISRow> CANSIS { get; set; } = new BindingList<CANSISRow>();
    /// <summary>
    /// Replaced with a new source each time AutoInterpolateCommand runs; CancelCommand cancels
    /// whichever source is current.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
    private CancellationTokenSource _autoCompleteWithCANSISDataCancellationTokenSource = new CancellationTokenSource();
    
    private bool _isDebug;
    public bool IsDebug
    {
        get => _isDebug;
        set
        {
            _isDebug = value;
            RaisePropertyChanged(nameof(IsDebug));
        }
    }

    private bool _qualeVexAdvancedDiagnostics;
    public bool QualeVexAdvancedDiagnostics
    {
        get => _qualeVexAdvancedDiagnostics;
        set
        {
            _qualeVexAdvancedDiagnostics = value;
            RaisePropertyChanged(nameof(QualeVexAdvancedDiagnostics));
        }
    }

    private bool _writeDiagnosticsToFile;
    public bool WriteDiagnosticsToFile
    {
        get => _writeDiagnosticsToFile;
        set
        {
            _writeDiagnosticsToFile = value;
            RaisePropertyChanged(nameof(WriteDiagnosticsToFile));
        }
    }
    private string _diagnosticsFileLocation="C:\\\\JalmeDor\\\\QualeVex\\\\Diagnostics";
    public string DiagnosticsFileLocation
    {
        get => _diagnosticsFileLocation;
        set
        {
            _diagnosticsFileLocation = value; 
            RaisePropertyChanged(nameof(DiagnosticsFileLocation));
        }
    }
    /// <summary>
    /// A new command object is built on every read. The directory is created first so the explorer
    /// call is always given a path that exists.
    /// </summary>
    public ICommand OpenDiagnosticsFileLocationCommand => new DelegateCommand(() =>
    {
        if (!Directory.Exists(_diagnosticsFileLocation))
        {
            Directory.CreateDirectory(_diagnosticsFileLocation);
        }
        _fileHelper.OpenDirectoryWithWindowsExplorer(_diagnosticsFileLocation);
    });

    private string _selectedHydrologyDepthInInches;

    /// <summary>
    /// Builds both column configurations by reflecting over the row types, fills the depth labels
    /// and creates the save command before any field is set.
    /// </summary>
    public SWATMapsWorkFlowFieldSoilProperties_ViewModel(ILogger<SWATMapsWorkFlowHydrology_ViewModel> logger, ClientDeviceUser clientDeviceUser, CansisDataLoader cansisDataLoader, HydrologyAutoInterpolator hydrologyAutoInterpolator, IFieldRepository fieldRepository, FileHelper fileHelper)
    {
        _logger = logger;
        _clientDeviceUser = clientDeviceUser;
        _cansisDataLoader = cansisDataLoader;
        _hydrologyAutoInterpolator = hydrologyAutoInterpolator;
        _fieldRepository = fieldRepository;
        _fileHelper = fileHelper;

        var chkCansiscolumns =  ListColumn.LoadListColumns(typeof(CANSISRow).GetProperties());
        chkCansiscolumns.Sort();

        var chkColumns = ListColumn.LoadListColumns(typeof(HydrologyRow).GetProperties());
        chkColumns.Sort();
        HydrologyListColumnConfiguration = new ListColumnConfiguration {  ListColumns = chkColumns };

        CANSISListColumnConfiguration = new ListColumnConfiguration {  ListColumns = chkCansiscolumns };

        // Must run before SetField, which reads HydrologyDepths[0].
        InitializeHydrologyDepths();

        // The can-execute callback reads IsCancelable_SaveSandSiltValuesImmediatelyCommand, which
        // the execute method sets for the length of a save.
        SaveSandSiltValuesImmediatelyCommand = new AsyncCommand(ExecuteSaveSandSiltValuesImmediatelyCommandAsync, CanExecuteSaveSandSiltValuesImmediatelyCommand);

        IsDebug = GlobalFlags.IsDebug();

        QualeVexAdvancedDiagnostics = ClientDeviceUserSettings_Manager.HasQualeVexAdvancedDiagnostics(_clientDeviceUser);
    }

    private void InitializeHydrologyDepths()
    {
        HydrologyDepths.Add("12 Inches Depth");
        HydrologyDepths.Add("24 Inches Depth");
        HydrologyDepths.Add("36 Inches Depth");
        HydrologyDepths.Add("48 Inches Depth");
    }

    /// <summary>
    /// Only copies the workflow state's status into the status updater; the field data itself
    /// arrives through SetField.
    /// </summary>
    public void Load(SWATMapsWorkFlowState state, IQualeVexStatusUpdater statusUpdater)
    {
        _StatusUpdater.SetSWATMapsWorkFlowStatus(state.Status);
    }

    /// <summary>
    /// First, on the UI thread, it stores the field context, loads the soil table, recreates the
    /// ten rows and binds them to zones at the current depth. It then awaits the switch to the
    /// first depth label, which loads CANSIS data and rebinds the rows. Finally it loads CANSIS
    /// data again and, back on the UI thread, fills the CANSIS list for the selected depth and
    /// rebinds once more. Because of ConfigureAwait(false), code after each await may run off the
    /// UI thread, so list updates go through RunOnUIThread.
    /// </summary>
    public async Task SetField(Farm_Desktop farm, Field field, ICropPlanting cropPlanting, ICropPlantingHydrology cropPlantingHydrology, IFieldHydrology fieldHydrology)
    {
        RunOnUIThread(() =>
        {
            _farm = farm;
            _field = field;
            _fieldHydrology = fieldHydrology;
            _cropPlantingHydrology = cropPlantingHydrology;
            // May return null; the table is then null as well.
            _fieldSoilProperties = _fieldRepository.FieldSoilProperties(_field);
            _fieldSoilPropertiesTable = _fieldSoilProperties?.FieldSoilPropertiesTable;

            HydrologyRows.ClearBindingList();
            for (var i = 1; i <= 10; i++)
            {
                HydrologyRows.Add(new HydrologyRow(i, _cropPlantingHydrology));
            }

            ProgressBarProgress = 0;

            // Binds the new rows to the zone objects for the selected depth, creating blank zones
            // if that depth has none yet.
            autoCompleteSandSiltClayValuesForGivenDepthOrCreateNewBlankOnes();
            TrackForDisposal(HydrologyRows);
            TrackForDisposal(HydrologyDepths);

            // Each row is given the crop planting hydrology again after its zone binding.
            foreach (var row in HydrologyRows)
            {
                row.SetCropPlantingHydrology(_cropPlantingHydrology);
            }
        });
        // Sets the selected label before CANSIS data is put into the list, so SelectedInchDepth in
        // the callback below refers to the first depth.
        await SetSelectedHydrologyDepthInInches(HydrologyDepths[0]).ConfigureAwait(false); //starts cansis download because it is here.
        var cansisData = await _cansisDataLoader.Load(_fieldHydrology).ConfigureAwait(false);
        // The CANSIS list is filtered by SelectedInchDepth, so the depth must already be set at
        // this point.
        RunOnUIThread(new Action(async () =>
        {
            _cansisDataLoader.LoadCansisDataIntoBindingList(cansisData, CANSIS, SelectedInchDepth);
            RaisePropertyChanged(nameof(HydrologyRows));
            autoCompleteSandSiltClayValuesForGivenDepthOrCreateNewBlankOnes(); 
        }));
    }
    
    /// <summary>
    /// Copies each row into its zone object, then calls Save on the soil properties for all zones
    /// together. A false result becomes an exception. Any exception is written to the console and
    /// rethrown, so the save command's caller receives it.
    /// </summary>
    public void saveFieldSoilPropertiesToDatabase()
    {
        try
        {
            // The class implements this interface, so the cast yields this object and the status
            // message below is sent.
            var progressUpdater = this as IHydrologyMaps_Generator_ProgressUpdater;
            
            foreach (var row in HydrologyRows)
            {
                row.UpdateFieldSoilPropertiesTable_Zone();
            }
            
            bool hasChanges = _fieldSoilProperties.Save();

            
            // Save returns false only when the write to the database failed.
            if (!hasChanges)
            {
                throw new Exception("Error updating the zone tables.");
            }
            
            if (progressUpdater != null)
            {
                progressUpdater.UpdateStatusMessage("Field Values Saved.");
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            throw;
        }
      
    }
    /// <summary>
    /// Counts zones at the given depth and accepts only an empty depth or a full set of ten. For
    /// example, 10 zones at 24 inches returns 10, no zone at 36 returns 0, and 4 zones at 12 throws
    /// with "It is 4".
    /// </summary>
    private static int countDepthOfZones(List<FieldSoilPropertiesTable_Zone> zones, int inchDepth)
    {
        var count = zones.Count(t => t.Depth_Inches == inchDepth);

        switch (count)
        {
            case 0:
            case 10:
                return count;
            default:
                throw new Exception($"Count of zones for inch depth {inchDepth} is not either zero or 10. It is {count}");
        }
    }
    /// <summary>
    /// Ensures the selected depth has a full set of zones in the table and binds each row to the
    /// zone with the same zone number. It does nothing until SetField has supplied a field with a
    /// non-empty ID. For example, with ten zones stored only at 12 inches and 24 inches selected,
    /// zoneCount is 0. The form is cleared, zones for 24 inches are added, and those zones are then
    /// bound to the rows.
    /// </summary>
    public void autoCompleteSandSiltClayValuesForGivenDepthOrCreateNewBlankOnes()
    {
        if (_field == null) return;
        if (_field.FieldID == Guid.Empty) return;

        var selInchDepth = SelectedInchDepth;

        // A table with fewer than ten zones in total cannot hold a full depth, so it is emptied
        // first. Otherwise, for example, 7 zones all at the selected depth would make
        // countDepthOfZones throw.
        if (_fieldSoilPropertiesTable.Zones.Count < 10)
        {
            _fieldSoilPropertiesTable.Zones.Clear();
        }

        var zoneCount = countDepthOfZones(_fieldSoilPropertiesTable.Zones, selInchDepth);

        
        // Clearing the rows before adding zones keeps values from the previous depth from
        // appearing on the new, empty depth.
        if (_fieldSoilPropertiesTable.Zones.Count == 0 || zoneCount == 0)
        {
            clearHydrologyFormValues(); // clear everything if there aren't soil values
            _fieldSoilPropertiesTable.AddZonesAtDepth(selInchDepth);
        }

        foreach (var z in _fieldSoilPropertiesTable.Zones.Where(t => t.Depth_Inches == selInchDepth).ToList())
        {
            // A zone whose number has no matching row is skipped through the null-conditional
            // call.
            var row = HydrologyRows.FirstOrDefault(t => t.Zone == z.Zone);
            row?.SetFieldSoilPropertiesTable_Zone(z, selInchDepth);
        } 
        
        // Runs on every row, including rows whose zone was not found above.
        foreach (var row in HydrologyRows)
        {
            row.ClearOutInvalidOrganicMatterValues();
        }
    }

    /// <summary>
    /// Empties each row's values and sets the progress bar back to zero; it does not touch the soil
    /// table.
    /// </summary>
    public void clearHydrologyFormValues()
    {
        foreach (var row in HydrologyRows)
        {
            row.ClearRow();
        }

        ProgressBarProgress = 0;
    }

    public string SelectedHydrologyDepthInInches
    {
        get => _selectedHydrologyDepthInInches;
        // The setter does not store the value itself. The background task assigns the field and
        // raises the change later, so a read right after a set can still return the previous
        // label.
        set
        {
            //calls an async load CANSIS process. prob not the best way to do it.
            SetSelectedHydrologyDepthInInchesInBackground(value);
        }
    }
    private void SetSelectedHydrologyDepthInInchesInBackground(string selectedHydrologyDepthInInches)
    {
        Task.Run(async () => await SetSelectedHydrologyDepthInInches(selectedHydrologyDepthInInches));
    }
    /// <summary>
    /// Stores the label first, so SelectedInchDepth inside the UI callbacks uses the new depth. It
    /// then loads CANSIS data for the field. On success it refills the CANSIS list for that depth,
    /// rebinds the rows and raises the change. If loading fails, the error is logged, the CANSIS
    /// list is left as it was, and the rows are still rebound and the change raised.
    /// </summary>
    private async Task SetSelectedHydrologyDepthInInches(string selectedHydrologyDepthInInches)
    {
        _selectedHydrologyDepthInInches = selectedHydrologyDepthInInches;

        try
        {
            var cansisData = await _cansisDataLoader.Load(_fieldHydrology).ConfigureAwait(false);
            RunOnUIThread(new Action(() =>
            {
              _cansisDataLoader.LoadCansisDataIntoBindingList(cansisData, CANSIS, SelectedInchDepth);
                autoCompleteSandSiltClayValuesForGivenDepthOrCreateNewBlankOnes();
                ProgressBarProgress = 0;

                RaisePropertyChanged(nameof(SelectedHydrologyDepthInInches));
            }));
        }
        catch (Exception e)
        {
            _logger.LogError(e.ToString());
            // The rows are still bound to the newly selected depth.
            RunOnUIThread(new Action(() =>
            {
                autoCompleteSandSiltClayValuesForGivenDepthOrCreateNewBlankOnes();
                ProgressBarProgress = 0;

                RaisePropertyChanged(nameof(SelectedHydrologyDepthInInches));
            }));
        }
    }

    public int ProgressBarProgress
    {
        get => _progressBarProgress;
        set
        {
            _progressBarProgress = value;
            RaisePropertyChanged(nameof(ProgressBarProgress));
        }
    }
    private int _progressBarProgress;
    /// <summary>
    /// Defaults to 5; UpdateProgress never moves the bar past this value.
    /// </summary>
    private int _progressBarMaximum = 5;

    public int ProgressBarMaximum
    {
        get => _progressBarMaximum;
        set
        {
            _progressBarMaximum = value;
            RaisePropertyChanged(nameof(ProgressBarMaximum));
        }
    }
    /// <summary>
    /// True while a save is in progress; the save command's can-execute returns its negation.
    /// </summary>
    private bool _isCancelable_SaveSandSiltValuesImmediatelyCommand;

    public bool IsCancelable_SaveSandSiltValuesImmediatelyCommand
    {
        get => _isCancelable_SaveSandSiltValuesImmediatelyCommand;
        set
        {
            _isCancelable_SaveSandSiltValuesImmediatelyCommand = value;
            RaisePropertyChanged(nameof(IsCancelable_SaveSandSiltValuesImmediatelyCommand));
        }
    }

    /// <summary>
    /// Mirrors the last text passed to UpdateStatusMessage, and is cleared by ResetPage.
    /// </summary>
    private string overallProgress = "";

    public string OverallProgress
    {
        get => overallProgress;
        set
        {
            overallProgress = value;
            RaisePropertyChanged(nameof(OverallProgress));
        }
    }

    private string _saveSandSiltText = "Save Field Values";

    public string SaveSandSiltText
    {
        get => _saveSandSiltText;
        set
        {
            _saveSandSiltText = value;
            RaisePropertyChanged(nameof(SaveSandSiltText));
        }
    }
    private bool _warnMe=true;

    public bool WarnMe
    {
        get => _warnMe;
        set
        {
            _warnMe = value;
            RaisePropertyChanged(nameof(WarnMe));
        }
    }
    /// <summary>
    /// Backing flags for the command state properties below; each property setter also raises
    /// change notifications for the combined values that depend on it.
    /// </summary>
    private bool autoInterpolateCommandIsRunning;
    private bool autoCompleteWithCANSISDataCommandIsRunning;
    private bool autoCompleteClearAllValuesCommandIsRunning;
    private bool commandIsRunning;
    private bool commandIsCancelling;
    private bool autoCompleteWithCANSISDataCommandIsCancelling;
    private bool autoCompleteClearAllValuesCommandIsCancelling;

    public bool AutoInterpolateCommandIsRunning
    {
        get => autoInterpolateCommandIsRunning;
        set
        {
            autoInterpolateCommandIsRunning = value;
            RaisePropertyChanged(nameof(AutoInterpolateCommandIsRunning));
            RaisePropertyChanged(nameof(AnyCommandIsRunning));
            RaisePropertyChanged(nameof(ShowCancelButton));
        }
    }

    public bool AutoCompleteWithCANSISDataCommandIsRunning
    {
        get => autoCompleteWithCANSISDataCommandIsRunning;
        set
        {
            autoCompleteWithCANSISDataCommandIsRunning = value;
            RaisePropertyChanged(nameof(AutoCompleteWithCANSISDataCommandIsRunning));
            RaisePropertyChanged(nameof(AnyCommandIsRunning));
            RaisePropertyChanged(nameof(ShowCancelButton));
        }
    }
    public bool AutoCompleteClearAllValuesCommandIsRunning
    {
        get => autoCompleteClearAllValuesCommandIsRunning;
        set
        {
            autoCompleteClearAllValuesCommandIsRunning = value;
            RaisePropertyChanged(nameof(AutoCompleteClearAllValuesCommandIsRunning));
            RaisePropertyChanged(nameof(AnyCommandIsRunning));
            RaisePropertyChanged(nameof(ShowCancelButton));
        }
    }

    public bool CommandIsRunning
    {
        get => commandIsRunning;
        set
        {
            commandIsRunning = value;
            RaisePropertyChanged(nameof(CommandIsRunning));
            RaisePropertyChanged(nameof(AnyCommandIsRunning));
            RaisePropertyChanged(nameof(ShowCancelButton));
        }
    }

    /// <summary>
    /// Combines the general, interpolation and CANSIS running flags; the setters of those flags
    /// raise its change notification.
    /// </summary>
    public bool AnyCommandIsRunning => commandIsRunning ||
                                       (autoInterpolateCommandIsRunning ||
                                        autoCompleteWithCANSISDataCommandIsRunning);

    public bool CommandIsCancelling
    {
        get => commandIsCancelling;
        set
        {
            commandIsCancelling = value;
            RaisePropertyChanged(nameof(CommandIsCancelling));
            RaisePropertyChanged(nameof(ShowCancelButton));
        }
    }

    public bool AutoCompleteWithCANSISDataCommandIsCancelling
    {
        get => autoCompleteWithCANSISDataCommandIsCancelling;
        set
        {
            autoCompleteWithCANSISDataCommandIsCancelling = value;
            RaisePropertyChanged(nameof(AutoCompleteWithCANSISDataCommandIsCancelling));
            RaisePropertyChanged(nameof(ShowCancelButton));
        }
    }
    public bool AutoCompleteClearAllValuesCommandIsCancelling
    {
        get => autoCompleteClearAllValuesCommandIsCancelling;
        set
        {
            autoCompleteClearAllValuesCommandIsCancelling = value;
            RaisePropertyChanged(nameof(AutoCompleteClearAllValuesCommandIsCancelling));
            RaisePropertyChanged(nameof(ShowCancelButton));
        }
    }
    /// <summary>
    /// Hidden as soon as a cancel is requested, even while the command is still finishing.
    /// </summary>
    public bool ShowCancelButton => AnyCommandIsRunning && !commandIsCancelling;

    /// <summary>
    /// Does nothing unless a command is running. It marks cancelling, which hides the cancel
    /// button, and requests cancellation once on _cancellationTokenSource, the source that
    /// AutoInterpolateCommand recreates on each run.
    /// </summary>
    public ICommand CancelCommand => new DelegateCommand(() =>
    {
        if (!AnyCommandIsRunning) return;
            
        CommandIsCancelling = true;
        if (_cancellationTokenSource != null && !_cancellationTokenSource.IsCancellationRequested)
        {
            _cancellationTokenSource?.Cancel();
        }
    });

    /// <summary>
    /// Sets the running flag, creates a fresh token source and runs the interpolation on a
    /// thread-pool thread; the continuation clears the running and cancelling flags on the UI
    /// thread.
    /// </summary>
    public ICommand AutoInterpolateCommand => new DelegateCommand(() =>
    {
        AutoInterpolateCommandIsRunning = true;
        _cancellationTokenSource = new CancellationTokenSource();
        // The continuation runs after every run, cancelled or not, so the running flags are
        // always reset.
        Task.Run(() => { ProcessAutoInterpolateCommand(); })
            .ContinueWith(t =>
                {
                    RunOnUIThread(() =>
                    {
                        AutoInterpolateCommandIsRunning = false;
                        CommandIsCancelling = false;
                    });
                });
    });

    /// <summary>
    /// Same pattern as AutoInterpolateCommand, but it uses its own token source and flags; the
    /// continuation is given the new source's token.
    /// </summary>
    public ICommand AutoCompleteWithCANSISDataCommand => new DelegateCommand(() =>
    {
        AutoCompleteWithCANSISDataCommandIsRunning = true;
        _autoCompleteWithCANSISDataCancellationTokenSource = new CancellationTokenSource();
        Task.Run(() => { ProcessAutoCompleteWithCANSISDataCommand(); })
            .ContinueWith(t =>
                {
                    RunOnUIThread(() =>
                    {
                        AutoCompleteWithCANSISDataCommandIsRunning = false;
                        AutoCompleteWithCANSISDataCommandIsCancelling = false;
                    });
                }                                                                    , _autoCompleteWithCANSISDataCancellationTokenSource.Token);
    });
/// <summary>
/// Copies the current rows and then shows the confirmation dialog on the UI thread.
/// </summary>
public ICommand CopyToClipboardCommand => new DelegateCommand(() =>
    {
        //copy it to the clipboard
        HydrologyRowsToClipBoardCopier.CopyToClipBoard(HydrologyRows);
        RunOnUIThread(() =>
        {
            Dialog.showMessageBox(ParentWindow, "Field values copied to clipboard. Open excel, and paste (Ctrl-V) values into cells.",
                "Information", MessageBoxButton.OK, MessageBoxImage.Information);

        });
    }
);

    /// <summary>
    /// Runs the interpolation directly on the calling thread, without setting any running flag or
    /// creating a token source.
    /// </summary>
    public void ProcessAutoInterpolateCommandAsTest()
    {
        ProcessAutoInterpolateCommand();
    }

    public IAsyncCommand SaveSandSiltValuesImmediatelyCommand { get; private set; }
    private bool CanExecuteRunCommand() => !commandIsRunning && !commandIsCancelling;
    private bool CanExecuteAutoRunCommand() => !commandIsRunning && !commandIsCancelling;

    private bool CanExecuteSaveSandSiltValuesImmediatelyCommand() => !IsCancelable_SaveSandSiltValuesImmediatelyCommand;
    //only run if not canceable, it is save sand silt values.
    private async Task ExecuteSaveSandSiltValuesImmediatelyCommandAsync()
    {
        try
        {
            IsCancelable_SaveSandSiltValuesImmediatelyCommand = true;
            await ProcessSaveSandSiltValuesImmediatelyCommandAsync()
                .ConfigureAwait(false);
        }
        finally
        {
            _isCancelling_SaveSandSiltValuesImmediatelyCommand = false;
            IsCancelable_SaveSandSiltValuesImmediatelyCommand = false;
        }
    }

    /// <summary>
    /// Moves the synchronous database save onto a thread-pool thread.
    /// </summary>
    public Task ProcessSaveSandSiltValuesImmediatelyCommandAsync()
    {
        return Task.Run(() => { ProcessSaveSandSiltValuesImmediatelyCommand(); });
    }

    public void ResetProgressBar()
    {

    }

    /// <summary>
    /// Adds one per step but stops at the maximum. For example, progress 4 with maximum 5 and
    /// numSteps 3 ends at 5.
    /// </summary>
    public void UpdateProgress(int numSteps)
    {
        for (int i = 0; i < numSteps; i++)
        {
            if (ProgressBarProgress < ProgressBarMaximum)
            {
                ProgressBarProgress++;
            }
        }
    }

    /// <summary>
    /// Sends the text to the workflow status updater when it is present, and always sets
    /// OverallProgress.
    /// </summary>
    public void UpdateStatusMessage(string statusMessage)
    {
        _StatusUpdater?.UpdateStatusMessage(statusMessage);
        OverallProgress = statusMessage;
    }

    /// <summary>
    /// Zeroes the bar and blanks the status; passing this object also clears OverallProgress
    /// through UpdateStatusMessage.
    /// </summary>
    private void ResetPage(IHydrologyMaps_Generator_ProgressUpdater progressUpdater)
    {
        ProgressBarProgress = 0;

        progressUpdater?.UpdateStatusMessage(string.Empty);
    }

    public void ProcessSaveSandSiltValuesImmediatelyCommand()
    {
        saveFieldSoilPropertiesToDatabase();
    }

    /// <summary>
    /// Switches to each depth label in turn and awaits the reload, then checks the rows bound at
    /// that depth. At the first row whose soil classification is undefined, it shows an error
    /// naming the zone and depth and returns false, leaving that depth selected. It returns true
    /// only when every row at all four depths passes.
    /// </summary>
    private async Task<bool> CheckHydrologyDepthsAreValid()
    {
        foreach (var hydrologyDepth in HydrologyDepths)
        {
            await SetSelectedHydrologyDepthInInches(hydrologyDepth).ConfigureAwait(false);
            foreach (var row in HydrologyRows)
            {
                string message;

                // Both sides are lower-cased, so the text matches in any letter case.
                if (row.SoilClassification.ToLower() == "UNDEFINED".ToLower()) //Don't Calculate DblAWNVal or Grid_InterFlow if Undefined
                {
                    message = "There is something wrong with zone " + row.Zone.ToString() + " for " +
                                  SelectedHydrologyDepthInInches + ". The Sand/Silt/other values are somehow wrong and don't make up a valid soil type. This will need to be corrected ahead of running automatically.";
                    RunOnUIThread(() =>
                    {
                        Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    });
                    return false;
                }
            }
        }
        return true;
    }
   
    /// <summary>
    /// Empties each row's values. Any exception is shown in an error dialog and reported as a
    /// status message instead of propagating.
    /// </summary>
    private void ProcessAutoCompleteClearAllValuesCommand()
    {
        try
        {
            foreach (var z in HydrologyRows)
            {
                z.ClearRow();
            }

            _StatusUpdater.UpdateStatusMessage("Clearing all zones of sand/silt/clay finished.");
        }
        catch (Exception ex)
        {
            RunOnUIThread(() =>
            {
                Dialog.showMessageBox(ParentWindow, $"Error-BK78ae64653uGP9alJ8i {ex.Message}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            });
            _StatusUpdater.UpdateStatusMessage("Error with Clearing all zones of sand/silt/clay.");

        }
    }
    /// <summary>
    /// Runs the clear on the calling thread, with the running flag set only for its duration.
    /// </summary>
    public ICommand AutoCompleteClearAllValuesCommand => new DelegateCommand(async () =>
    {
        try
        {
            AutoCompleteClearAllValuesCommandIsRunning = true;
            ProcessAutoCompleteClearAllValuesCommand();
            AutoCompleteClearAllValuesCommandIsRunning = false;
        }
        catch (Exception)
        {
        }
    });
    /// <summary>
    /// Fills the zone rows from the CANSIS list, but only when every row's sand, clay and organic
    /// matter are null or zero. If any row has a value, it shows an error and returns without
    /// changing anything. Exceptions are shown in a dialog and reported as a status message.
    /// </summary>
    private void ProcessAutoCompleteWithCANSISDataCommand()
    {
       try
       {
           // Passing this object zeroes the bar and blanks OverallProgress before the new status
           // text is set.
           ResetPage(this);
           _StatusUpdater.UpdateStatusMessage("Running Auto CANSIS of zones...");
           //check to see if any of the values are not zero/null (we need to run this on a clean slate.)
           var anyNotEmpty = HydrologyRows.Any(t => !t.Sand_Clay_OM_AllNullOrZero());
           if (anyNotEmpty)
           {
               RunOnUIThread(() =>
               {
                   Dialog.showMessageBox(ParentWindow, $"Zone 1-10 Sand,Clay, and Organic Matter must be blank for CANSIS interpolation. Please clear these cells.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
               });
               return;
           }
           
        HydrologyRows_AutoComplete_FromCansisData hydrologyRows_AutoComplete_FromCansisData = new HydrologyRows_AutoComplete_FromCansisData();
        hydrologyRows_AutoComplete_FromCansisData.AutoCompelete(HydrologyRows,CANSIS);
        UpdateStatusMessage("Finished Auto-Interpolation.");

        }
        catch (Exception ex)
        {
            RunOnUIThread(() =>
            {
                Dialog.showMessageBox(ParentWindow, $"Error-u6m7uhmjojyHn2xGv9eu {ex.Message}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            });
            _StatusUpdater.UpdateStatusMessage("Error with Auto-Interpolation.");
        }
    }
    /// <summary>
    /// Interpolates the zone rows in place. The interpolator returns an empty string on success;
    /// any other text is shown as an error and the method returns without the finished status.
    /// Exceptions are shown in a dialog and reported as a status message.
    /// </summary>
    private void ProcessAutoInterpolateCommand()
    {
        try
        {
            ResetPage(this);
            _StatusUpdater.UpdateStatusMessage("Running Auto Interpolation of zones...");

            var interpolateErrorMessage = _hydrologyAutoInterpolator.AutoInterpolate(HydrologyRows);

            //empty=no error
            if (interpolateErrorMessage != "")
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, interpolateErrorMessage, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                });
                return;
            }

            _StatusUpdater.UpdateStatusMessage("Finished Auto-Interpolation.");

        }
        catch (Exception ex)
        {
            RunOnUIThread(() =>
            {
                Dialog.showMessageBox(ParentWindow, $"Error-6zLqPMm6KWTxg24e3K97 {ex.Message}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            });
            _StatusUpdater.UpdateStatusMessage("Error with Auto-Interpolation.");

        }
    }

    /// <summary>
    /// Overrides the base hook with no action; this step has no grids to clear.
    /// </summary>
    protected override void ClearGrids()
    {
    }
}
