/*
 * Builds a KMZ time series from soil grid files. The user drops .grd files onto a list of
 * TimeSeriesRow entries, each carrying a file and a date range. Picking a grid type and a depth
 * sets every row's TypeOfGrid and derives the relative KMZ save path. RunCommand then works on a
 * background task: it checks the inputs, renders each grid to a PNG in a temp folder, writes
 * doc.kml beside them and zips the folder into the KMZ under the field folder. Load must run
 * first, because the setters and Dispose use the objects it creates, and CancelCommand and
 * RunCommand share the cancel flags.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Helper;
using DalbeZo.Views.FieldFileSelector;
using DalbeZo.WPF;
using CropRecordsPCL;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Reports;
using CropRecordsPCL.WaterModel;
using CropRecordsSwatMapsVectorized;
using CropRecordsWPF;
using GongSolutions.Wpf.DragDrop;
using Microsoft.Extensions.Logging;
using OxyPlot;
using JalmeDor.Core.Reports;
using Key = System.Windows.Input.Key;
using MessageBox = System.Windows.MessageBox;
using Window = System.Windows.Window;
using Grid = CropRecordsPCL.GIS.SurferGrid.Grid;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

[SRDITransient]
public class  SWATMapsWorkFlowTimeSeries_ViewModel : SWATMapsWorkFlowBase, IDropTarget
{
    private readonly ILogger<SWATMapsWorkFlowTimeSeries_ViewModel> _logger;
    /// <summary>
    /// Matches the five UpdateProgress(1) calls in a successful run, so the bar fills one step per
    /// stage before it is forced to the maximum at the end.
    /// </summary>
    private int _progressBarMaximum = 5;
    /// <summary>
    /// True while a run is in progress. CanExecuteRunCommand returns its negation, and CancelRun
    /// reads it to choose between requesting a cancel and reporting one at once.
    /// </summary>
    private bool _isCancelable_RunCommand = false;
    private bool _interpolateZones;
    private string _runText = "RUN";
    private bool _isCancelable;
    private bool _warnMe = true;
    /// <summary>
    /// Same role as _isCancelable_RunCommand, for AutoInterpolateCommand.
    /// </summary>
    private bool _isCancelable_AutoInterpolateCommand = false;
    private int _progressBarProgress;
    /// <summary>
    /// Number given to the next TimeSeriesRow created. Load uses 1 for the seed row and leaves 2,
    /// and each append in Drop takes the current value and then increments it.
    /// </summary>
    private int _currentMaxZone = 1;
    /// <summary>
    /// Reused across runs. ProcessRunCommand clears it at the start of each run, then fills it and
    /// serializes it to JSON for the performance record.
    /// </summary>
    private SwatMapsGeneratorTimeSeriesRunOperation _statisticsObjectOfTimeSeriesForm = new SwatMapsGeneratorTimeSeriesRunOperation();
    private string? _selectedTimeSeriesGrid = null;
    public BindingList<string> TimeSeriesGrids { get; set; } = new BindingList<string>();
    public BindingList<string> TimeSeriesDepths { get; set; } = new BindingList<string>();
    private string _selectedTimeSeriesDepthInInches;
    private int _utmZone;
    private string _utmZoneLetter;
    private string _kmzTitle;
    private string _kmzTitleHandler;
    private SWATMapsWorkFlowState _state;
    private Grid _tempGrid;
    /// <summary>
    /// Set by CancelRun during an active run. ProcessRunCommand checks it once, and
    /// ExecuteRunCommandAsync clears it in its finally block.
    /// </summary>
    private bool _isCancelling_RunCommand = false;
    private bool _isCancelling_AutoInterpolateCommand = false;
    /// <summary>
    /// Stays null until Load runs; every use goes through ?. so status updates before then are
    /// skipped.
    /// </summary>
    private IQualeVexStatusUpdater? _statusUpdater = null;
    public SWATMapsWorkFlowTimeSeries_ViewModel(ILogger<SWATMapsWorkFlowTimeSeries_ViewModel> logger)
    {
        _logger = logger;

        // Builds the list's column set by reflecting over TimeSeriesRow's public properties, then
        // sorts it with ListColumn's own ordering.
        var listColumns = ListColumn.LoadListColumns(typeof(TimeSeriesRow).GetProperties());
        listColumns.Sort();
        TimeSeriesListColumnConfiguration = new ListColumnConfiguration()
        {
            ListColumns = listColumns,
        };
    }

    /// <summary>
    /// Stores the status updater on the calling thread, then does every UI-bound setup step inside
    /// RunOnUIThread.
    /// </summary>
    public void Load(SWATMapsWorkFlowState state, IQualeVexStatusUpdater statusUpdater)
    {
        _statusUpdater = statusUpdater;
        RunOnUIThread(() =>
        {
            _state = state;
            ZoneMap = new SWATMapsWorkFlowFileSelection("ZoneMap", "grd", "", state, false, false);
            TrackForDisposal(ZoneMap);
        
            TimeSeriesTransmogrified = new SWATMapsWorkFlowDescriptionViewButton("TimeSeriesTransmogrified", state);
            TrackForDisposal(TimeSeriesTransmogrified);
        
        
            TimeSeriesKMZSave = new SWATMapsWorkFlowCheckBoxViewButtonPath("TimeSeriesKMZSave",true, "", state);
            // Gives the KMZ save button the same Grid object as the transmogrified button, so what
            // is set on TimeSeriesTransmogrified.Grid shows through both.
            TimeSeriesKMZSave.Grid = TimeSeriesTransmogrified.Grid;
            TrackForDisposal(TimeSeriesKMZSave);
        
            IsCancelable_RunCommand = false;
        
            // Seeds the list with one empty row. Drop writes into an existing row by index, so the
            // list must hold at least one row before the first drop.
            TimeSeries.Add(new TimeSeriesRow(_currentMaxZone));
            _currentMaxZone++;
            
            RunCommand = new AsyncCommand(ExecuteRunCommandAsync, CanExecuteRunCommand);
            AutoInterpolateCommand = new AsyncCommand(ExecuteAutoInterpolateCommandAsync, CanExecuteAutoInterpolateCommand);
            
            TrackForDisposal(TimeSeries);
            TrackForDisposal(TimeSeriesGrids);
            TrackForDisposal(TimeSeriesDepths);
            
            // Default zone and letter, copied onto every grid loaded during a run unless the user
            // changes them.
            UTMZone = 13;
            UTMZoneLetter = "U";
        
            // "Add Title Here..." acts as a sentinel: ProcessRunCommand refuses to run while the
            // title still equals it.
            _kmzTitle = "Add Title Here...";
            RaisePropertyChanged(nameof(KMZTitle));
            // Initial relative save path; month 3, day 5 gives
            // MobileApp\<year>\TimeSeries-03_05.kmz. Later grid or depth choices replace it.
            TimeSeriesKMZSave.Path = @"MobileApp\" + DateTime.Now.Year + @"\" + "TimeSeries-" + DateTime.Now.Month.ToString("00") + "_" + DateTime.Now.Day.ToString("00") + ".kmz";
            // Dispose removes this handler again.
            state.FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged;
        });
    }
    
    /// <summary>
    /// Resets both selections when the field changes, to the first list entry or to a placeholder.
    /// The grid setter runs first and the depth setter recomputes the path. With "Choose Grid" and
    /// "0", the depth setter turns the empty path left by the grid setter into
    /// MobileApp\&lt;year&gt;\Choose_Grid-00-MM_DD.kmz.
    /// </summary>
    private void FieldSelection_SelectedFieldChanged(object? sender, EventArgs e)
    {
        if (TimeSeriesGrids.Count > 0)
        {
            SelectedTimeSeriesGrid = TimeSeriesGrids[0];
        }
        else
        {
            SelectedTimeSeriesGrid = "Choose Grid";
        }
        if (TimeSeriesDepths.Count > 0)
        {
            SelectedTimeSeriesDepthInInches = TimeSeriesDepths[0];
        }
        else
        {
            SelectedTimeSeriesDepthInInches = "0";
        }
    }

    public override void Dispose()
    {
        // Uses _state, which Load assigns, so Dispose depends on Load having run.
        _state.FieldSelectorViewModel.SelectedFieldChanged -= FieldSelection_SelectedFieldChanged;
        base.Dispose();
    }
    public SWATMapsWorkFlowDescriptionViewButton TimeSeriesTransmogrified { get; set; }
    public SWATMapsWorkFlowFileSelection ZoneMap { get; set; }
    public SWATMapsWorkFlowCheckBoxViewButtonPath TimeSeriesKMZSave { get; set; }
    
    public ListColumnConfiguration TimeSeriesListColumnConfiguration { get; set; }

    public string SelectedTimeSeriesDepthInInches
    {
        get
        {
            return _selectedTimeSeriesDepthInInches;
        }
        set
        {
            // The value is stored before the path is recomputed, so calcTimeSeriesKMZFileName sees
            // the new depth.
            _selectedTimeSeriesDepthInInches = value;
            try
            {
                // Throws when SelectedTimeSeriesGrid is null or not one of the known names, or
                // when the depth is null. Any such exception leaves the save path empty.
                TimeSeriesKMZSave.Path = calcTimeSeriesKMZFileName();
            }
            catch (Exception e)
            {
                TimeSeriesKMZSave.Path = string.Empty;
            }
            
            RaisePropertyChanged(nameof(SelectedTimeSeriesDepthInInches));
        }
    }
    public string KMZTitle
    {
        get
        {
            return _kmzTitle;
        }
        set
        {
            _kmzTitle = value;
            RaisePropertyChanged(nameof(KMZTitle));
        }
    }
    public string KMZTitleHandler
    {
        get
        {
            return _kmzTitleHandler;
        }
        set
        {
            _kmzTitleHandler = value;
            RaisePropertyChanged(nameof(KMZTitleHandler));
        }
    }
    public bool IsCancelable
    {
        get
        {
            return _isCancelable;
        }
        set
        {
            _isCancelable = value;
            RaisePropertyChanged(nameof(IsCancelable));
        }
    }

    
    /// <summary>
    /// Offers Move only when the target is a ListBox and the dragged item is a FileSystemNode whose
    /// name ends in .grd, compared in lower case. A ListBox target with other data leaves Effects
    /// unchanged.
    /// </summary>
    public void DragOver(IDropInfo dropInfo)
    {
        if (dropInfo.VisualTarget is System.Windows.Controls.ListBox)
        {
            if (dropInfo.Data is FileSystemNode dropped)
            {
                if (dropped.Name.ToLower().EndsWith(".grd"))
                {
                    dropInfo.Effects = System.Windows.DragDropEffects.Move;
                }
                else
                {
                    dropInfo.Effects = System.Windows.DragDropEffects.None;
                }
            }
        }
        else
        {
            dropInfo.Effects = System.Windows.DragDropEffects.None;
        }
    }
    
    
    /// <summary>
    /// Puts the dropped file into a row chosen from the insert index. Index 0 or below maps to the
    /// first row, and an index past the end maps to the last row; with three rows, InsertIndex 5
    /// fills row 2.
    /// </summary>
    public void Drop(IDropInfo dropInfo)
    {
        
        if (this != null)
        {
            if (dropInfo.VisualTarget is System.Windows.Controls.ListBox)
            {
                if (dropInfo.Data is FileSystemNode dropped)
                {
                    int rowInserted;
                    if (dropInfo.InsertIndex < 0)
                    {
                        rowInserted = 0;
                    }
                    else if (dropInfo.InsertIndex >= TimeSeries.Count)
                    {
                        rowInserted = TimeSeries.Count - 1;
                    } 
                    else 
                    {
                        rowInserted = dropInfo.InsertIndex;
                    }
                    _timeSeries[rowInserted].Filename = dropped.Name;
                    _timeSeries[rowInserted].FullPath = dropped.FilePath;
                    // Filling the last row appends a fresh empty row, built from _currentMaxZone
                    // and the filled row's DTTo. That keeps an empty drop target at the end of the
                    // list. Dropping onto an earlier row overwrites that row's file.
                    if (rowInserted == TimeSeries.Count - 1)
                    {
                        TimeSeries.Add(new TimeSeriesRow(_currentMaxZone, TimeSeries[rowInserted].DTTo));
                        _currentMaxZone++;
                    }
                }

                // Called for every drop onto a ListBox, even when the data was not a
                // FileSystemNode.
                DragDropOccurred();   
            }
        }

   }
    
    /// <summary>
    /// Hook with no body here; a derived class can override it to react after a drop.
    /// </summary>
    public virtual void DragDropOccurred()
    {
        
        
    }

    public int UTMZone
    {
        get
        {
            return _utmZone;
        }
        set
        {
            _utmZone = value;
            RaisePropertyChanged(nameof(UTMZone));
        }
    }
    public string UTMZoneLetter
    {
        get
        {
            return _utmZoneLetter;
        }
        set
        {
            _utmZoneLetter = value;
            RaisePropertyChanged(nameof(UTMZoneLetter));
        }
    }
    
    public string SelectedTimeSeriesGrid
    {
        get
        {
            return _selectedTimeSeriesGrid;
        }
        // In order, this setter stores the name, recomputes the save path ("Choose Grid" gives an
        // empty path), clears the transmogrified grid, stamps the type on every row and raises the
        // change.
        set
        {
            _selectedTimeSeriesGrid = value;
            if (_selectedTimeSeriesGrid == "Choose Grid")
            {
                TimeSeriesKMZSave.Path = string.Empty;
            }
            else
            {
                try
                {
                    TimeSeriesKMZSave.Path = calcTimeSeriesKMZFileName();
                }
                catch (Exception e)
                {
                    TimeSeriesKMZSave.Path = string.Empty;
                }
            }

            TimeSeriesTransmogrified.Grid.SurferGrid = null;
            // Only rows present at this moment receive the type. The display names here must match
            // those in calcTimeSeriesGridFileName, or one of the two throws for a name the other
            // accepts.
            for (int i = 0; i < TimeSeries.Count; i++)
            {
                if (SelectedTimeSeriesGrid == "Choose Grid")
                {
                    TimeSeries[i].TypeOfGrid = TypeOfTimeSeriesGrid.undefined;
                }
                else if (SelectedTimeSeriesGrid == "Available Water (cm/cm)" )
                {
                    
                    TimeSeries[i].TypeOfGrid = TypeOfTimeSeriesGrid.AvailableWater;
                }
                else if(SelectedTimeSeriesGrid == "Field Capacity (%Vol)" )
                {
                    
                    TimeSeries[i].TypeOfGrid = TypeOfTimeSeriesGrid.FieldCapacity;
                }
                else if (SelectedTimeSeriesGrid == "Matric Bulk Density (g/cm^3)" )
                {
                    
                    TimeSeries[i].TypeOfGrid = TypeOfTimeSeriesGrid.MatricBulkDensity;
                }
                else if (SelectedTimeSeriesGrid == "Infiltration From Paper (mm/hr)")
                {
                    TimeSeries[i].TypeOfGrid = TypeOfTimeSeriesGrid.SaturatedHydraulicConductivityFromPaper;
                }
                else if (SelectedTimeSeriesGrid == "Infiltration From Program (mm/hr)" )
                {
                    TimeSeries[i].TypeOfGrid = TypeOfTimeSeriesGrid.SaturatedHydraulicConductivityFromProgram;
                }
                else if (SelectedTimeSeriesGrid == "Saturation (%Vol)" )
                {
                    TimeSeries[i].TypeOfGrid = TypeOfTimeSeriesGrid.Saturation;
                }
                else if (SelectedTimeSeriesGrid == "Texture Class (nounits)" )
                {
                    TimeSeries[i].TypeOfGrid = TypeOfTimeSeriesGrid.Texture;
                }
                else if (SelectedTimeSeriesGrid == "Wilting Point (%Vol)" )
                {
                    TimeSeries[i].TypeOfGrid = TypeOfTimeSeriesGrid.WiltingPoint;
                }
                else if (SelectedTimeSeriesGrid == "Available Water Holding Capacity (in/ft)" )
                {
                    TimeSeries[i].TypeOfGrid = TypeOfTimeSeriesGrid.AvailableWaterHoldingCapacityInInPerFt;
                }
                else if (SelectedTimeSeriesGrid == "Available Water Holding Capacity (mm/30cm)")
                {
                    TimeSeries[i].TypeOfGrid = TypeOfTimeSeriesGrid.AvailableWaterHoldingCapacityInMMPer30Cm;
                }
                else
                {
                    // An unknown name throws out of the setter after the path has already been
                    // cleared, so RaisePropertyChanged is not reached.
                    throw new Exception(
                        "CROP RECORDS ERROR: TimeSeries Grid type not defined to save the grid. The supplied grid was \"" +
                        SelectedTimeSeriesGrid + "\"");
                }

            }
            RaisePropertyChanged(nameof(SelectedTimeSeriesGrid));
        }
    }
    
    private BindingList<TimeSeriesRow> _timeSeries = new BindingList<TimeSeriesRow>();
    /// <summary>
    /// Ordered rows of the series; TimeSeries[0] is the first grid, and after drops on the last row
    /// the final entry is the empty drop target.
    /// </summary>
    public BindingList<TimeSeriesRow> TimeSeries 
    {
        get
        {
            return _timeSeries;
        }
        private set
        {
            _timeSeries = value;
            _timeSeries.ListChanged += TimeSeriesListChanged;
        }
    }
    public ICommand ColumnCommand
    {
        get
        {
            // Returns a new RelayCommand on each read.
            return new RelayCommand<string>(ColumnClicked);
        }
    }
    public int ProgressBarProgress
    {
        get
        {
            return _progressBarProgress;
        }
        set
        {
            _progressBarProgress = value;
            RaisePropertyChanged(nameof(ProgressBarProgress));
        }
    }

    
    public int ProgressBarMaximum
    {
        get
        {
            return _progressBarMaximum;
        }
        set
        {
            _progressBarMaximum = value;
            RaisePropertyChanged(nameof(ProgressBarMaximum));
        }
    }
    
    
    
    public bool IsCancelable_RunCommand
    {
        get
        {
            return _isCancelable_RunCommand;
        }
        set
        {
            _isCancelable_RunCommand = value;
            RaisePropertyChanged(nameof(IsCancelable_RunCommand));
        }
    }
    
    public bool InterpolateZones
    {
        get
        {
            return _interpolateZones;
        }
        set
        {
            _interpolateZones = value;
            RaisePropertyChanged(nameof(InterpolateZones));
        }
    }

    public bool IsCancelable_AutoInterpolateCommand
    {
        get
        {
            return _isCancelable_AutoInterpolateCommand;
        }
        set
        {
            _isCancelable_AutoInterpolateCommand = value;
            RaisePropertyChanged(nameof(IsCancelable_AutoInterpolateCommand));
        }
    }
    public string RunText
    {
        get
        {
            return _runText;
        }
        set
        {
            _runText = value;
            RaisePropertyChanged(nameof(RunText));
        }
    }
    public bool WarnMe
    {
        get
        {
            return _warnMe;
        }
        set
        {
            _warnMe = value;
            RaisePropertyChanged(nameof(WarnMe));
        }
    }
    
    public ICommand CancelCommand
    {
        get
        {
            // With no run in progress, clears the grids and progress before CancelRun reports the
            // cancel; during a run, CancelRun only sets the request flag.
            return new DelegateCommand(() =>
            {
                if (!IsCancelable_RunCommand)
                {
                    ClearGrids();
                    ProgressBarProgress = 0;
                }

                CancelRun("TimeSeries Cancelled");
            });
        }
    }
    /// <summary>
    /// While a run is active, only requests the cancel. The running job clears
    /// _isCancelling_RunCommand at its cancel check, where it resets the run text and status, or in
    /// the finally of ExecuteRunCommandAsync. With no active run, it resets the run text and status.
    /// </summary>
    private void CancelRun(string statusMessage)
    {
        if (IsCancelable_RunCommand)
        {
            _isCancelling_RunCommand = true;
            // The run only looks at the flag once, after the KMZ has been written, so cancelling
            // never interrupts the file writes. The run reports the cancel itself at that check.
            return;
        }
 
        CompleteRun(statusMessage);
    }
    
    /// <summary>
    /// Shared end-of-operation step for success, cancel, error and auto-interpolation. It restores
    /// "RUN", clears IsCancelable_RunCommand and posts the message.
    /// </summary>
    private void CompleteRun(string statusMessage)
    {
        RunText = "RUN";
        IsCancelable_RunCommand = false;
        _statusUpdater?.UpdateStatusMessage(statusMessage);
    }
    
    #region AutoInterpolateCommand
    public IAsyncCommand AutoInterpolateCommand { get; private set; }

    private bool CanExecuteAutoInterpolateCommand()
    {
        return !IsCancelable_AutoInterpolateCommand;
    }

    private async Task ExecuteAutoInterpolateCommandAsync()
    {
        try
        {
            // Setting the flag first makes CanExecuteAutoInterpolateCommand return false for the
            // rest of the run.
            IsCancelable_AutoInterpolateCommand = true;
            await ProcessAutoInterpolateCommandAsync();
        }
        finally
        {
            // The finally block clears both flags whether the work finishes, returns early or
            // throws.
            _isCancelling_AutoInterpolateCommand = false;
            IsCancelable_AutoInterpolateCommand = false;
        }
    }

    public Task ProcessAutoInterpolateCommandAsync()
    {
        // Runs the work on a thread-pool thread, so it must reach the UI through RunOnUIThread.
        return Task.Run(() => { ProcessAutoInterpolateCommand(); });
    }
    #endregion

    #region RunCommand

    public IAsyncCommand RunCommand { get; private set; }
    
    private bool CanExecuteRunCommand()
    {
        return !IsCancelable_RunCommand;
    }
    
    private async Task ExecuteRunCommandAsync()
    {
        try
        {
            // Marks the run active before the work starts; CanExecuteRunCommand and CancelRun both
            // read this flag.
            IsCancelable_RunCommand = true;
            await ProcessRunCommandAsync();
        }
        finally
        {
            // Also clears a cancel requested after the job's single check, so it cannot carry over
            // into the next run.
            _isCancelling_RunCommand = false;
            IsCancelable_RunCommand = false;
        }
    }
    
    public Task ProcessRunCommandAsync()
    {
        // The async lambda starts ProcessRunCommand on the thread pool. Dialogs inside it are
        // marshalled through RunOnUIThread or Dispatcher.Invoke.
        return Task.Run(async () => { await ProcessRunCommand(); });
    }
#endregion
    
    private async Task ColumnClicked(string columnClicked)
    {
        
    }
    
    
    private void TimeSeriesListChanged(object? sender, ListChangedEventArgs listChangedEventArgs)
    {
        
    }
    
    /// <summary>
    /// Adds up to numSteps, capped at ProgressBarMaximum; at progress 4 of 5, UpdateProgress(3)
    /// ends at 5.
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
    /// Clears both grids, the progress and the status text before a new operation.
    /// </summary>
    private void ResetPage()
    {
        ClearGrids();
        ProgressBarProgress = 0;
        _statusUpdater?.UpdateStatusMessage(string.Empty);
    }
    
    
    protected override void ClearGrids()
    {
        ZoneMap.Grid.SurferGrid = null;
        TimeSeriesTransmogrified.Grid.SurferGrid = null;
        
    }
    
    /// <summary>
    /// Derives the KMZ path from the grid path: ".grd" becomes ".kmz" and the WaterMaps folder
    /// becomes MobileApp. Field Capacity at depth "12" gives
    /// MobileApp\&lt;year&gt;\Field_Capacity-%Vol-12-MM_DD.kmz.
    /// </summary>
    private string calcTimeSeriesKMZFileName()
    {
        var path = calcTimeSeriesGridFileName().Replace(".grd", ".kmz");
        return path.Replace(@"WaterMaps\", @"MobileApp\");
    }
    
    
    /// <summary>
    /// Builds a path relative to the field folder:
    /// WaterMaps\&lt;year&gt;\&lt;type&gt;-&lt;depth&gt;-&lt;MM&gt;_&lt;DD&gt;.grd, using the
    /// current date.
    /// </summary>
    private string calcTimeSeriesGridFileName()
    {
        var dt = DateTime.Now;
        var path = @"WaterMaps\";
        path += dt.Year.ToString();
        path += @"\";
    
        if (SelectedTimeSeriesGrid == "Available Water (cm/cm)")
        {
            path += "Available_Water-cm_cm";
        }
        else if(SelectedTimeSeriesGrid == "Field Capacity (%Vol)")
        {
            path += "Field_Capacity-%Vol";
        }
        else if (SelectedTimeSeriesGrid == "Matric Bulk Density (g/cm^3)")
        {
            path+="Matric_Bulk_Density-g_cm3";
        }
        else if (SelectedTimeSeriesGrid == "Infiltration From Paper (mm/hr)")
        {
            path+="InfiltrationPaper-mm_hr" ;
        }
        else if (SelectedTimeSeriesGrid == "Infiltration From Program (mm/hr)")
        {
            path+="Infiltration-mm_hr" ;
        }
        else if (SelectedTimeSeriesGrid == "Saturation (%Vol)")
        {
            path+="Saturation-%Vol";
        }
        else if (SelectedTimeSeriesGrid == "Texture Class (nounits)")
        {
            path+="Texture_Class-nounits";
        }
        else if (SelectedTimeSeriesGrid == "Wilting Point (%Vol)")
        {
            path+="WiltingPoint-%Vol";
        }
        else if (SelectedTimeSeriesGrid == "Available Water Holding Capacity (in/ft)")
        {
            path += "Available_Water_Holding_Capacity-in_ft";
        }
        else if (SelectedTimeSeriesGrid == "Available Water Holding Capacity (mm/30cm)")
        {
            path += "Available_Water_Holding_Capacity-mm_30cm";
        }
        else if (SelectedTimeSeriesGrid == "Choose Grid")
        {
            path += "Choose_Grid";
        }
        else
        {
            throw new Exception(
                "CROP RECORDS ERROR: TimeSeries Grid type not defined to save the grid. The supplied grid was \"" +
                SelectedTimeSeriesGrid + "\"");
        }
        path += "-";
        // Uses the first two characters of the depth text, so "24" gives "24" and "6" gives "00".
        // A null depth throws here, and both callers catch it.
        if (SelectedTimeSeriesDepthInInches.Length >= 2)
        {
            path += SelectedTimeSeriesDepthInInches.Substring(0, 2);
        }
        else
        {
            path += "00";
        }
        path += "-";
        path+= dt.Month.ToString("00");
        path+="_";
        path+= dt.Day.ToString("00");
        path +=".grd";
        return path;
    }
    
    private async Task ProcessRunCommand()
    {
        try
            {
                // The whole run needs the save box ticked; otherwise the else branch shows an
                // error and returns.
                if (TimeSeriesKMZSave.IsChecked)
                {
                    // Resets the page before validation, so a failed check still leaves cleared
                    // grids and an empty status.
                    ResetPage();
                    // These early returns skip CompleteRun. RunText has not yet changed, and
                    // ExecuteRunCommandAsync clears the active flag in its finally block.
                    if (KMZTitle == "Add Title Here...")
                    {
                        var message = "You have not supplied a title. Please enter a title for the time series KMZ to continue.";
                        RunOnUIThread(() => Helper.Dialog.showMessageBox(
                            ParentWindow,
                            message,
                            "Error",
                            System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error,
                            System.Windows.MessageBoxResult.OK));
                        return;
                    }
                    // The first row still holding this placeholder filename means no grid was
                    // dropped.
                    if (TimeSeries[0].Filename == "Drag selected grid here")
                    {
                        var message = "You have not supplied any grids. Please add at least two grids to the time series KMZ to continue.";
                        RunOnUIThread(() => Helper.Dialog.showMessageBox(
                            ParentWindow,
                            message,
                            "Error",
                            System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error,
                            System.Windows.MessageBoxResult.OK));
                        return;
                    }
                    // After drops on the last row, the list ends in an empty row, so two dropped
                    // grids make three rows. Two rows or fewer therefore means fewer than two
                    // grids.
                    if (TimeSeries.Count <= 2)
                    {
                        var message = "Please add at least two grids to the time series KMZ to continue.";
                        RunOnUIThread(() => Helper.Dialog.showMessageBox(
                            ParentWindow,
                            message,
                            "Error",
                            System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error,
                            System.Windows.MessageBoxResult.OK));
                        return;
                    }
                    
                    UpdateProgress(1);
                    _statusUpdater?.UpdateStatusMessage("Running KMZ Time Series generation...");
                    RunText = "Working";

                    _statisticsObjectOfTimeSeriesForm.ClearObject();
                    _statisticsObjectOfTimeSeriesForm.dt01_started = DateTime.Now;
                    // Each row, including the trailing empty one, is recorded in the statistics as
                    // "path;from;to".
                    _statisticsObjectOfTimeSeriesForm.versionAndComputer = GlobalState.ProcessorInformation().ToString();
                    for (int i = 0; i < _timeSeries.Count; i++)
                    {
                        var gridFilePath = _timeSeries[i].FullPath + ";" + _timeSeries[i].DTFrom.ToString() + ";" + _timeSeries[i].DTTo.ToString();
                        _statisticsObjectOfTimeSeriesForm.listOfGrids.Add(gridFilePath);
                        
                    }
                    _statisticsObjectOfTimeSeriesForm.KMZTitle = KMZTitle;
                    _statisticsObjectOfTimeSeriesForm.GridUTMZone = UTMZone;
                    _statisticsObjectOfTimeSeriesForm.saveKMZ = TimeSeriesKMZSave.IsChecked;
                    _statisticsObjectOfTimeSeriesForm.filenameKMZ = TimeSeriesKMZSave.Path;
                    // Temp layout: PNGs under files\ and doc.kml at the root, so the zipped KMZ
                    // holds doc.kml beside a files folder.
                    var zipFolder = TemporaryFilesFolders.MakeLocalTempFolder();
                    Directory.CreateDirectory(zipFolder + @"\files");
                    var KMZList = new List<GridTimeSeries>();
                    foreach (var ts in TimeSeries)
                    {
                        // Skips rows with no file; after drops on the last row, the trailing empty
                        // drop row has none.
                        if (ts.FullPath != null)
                        {
                            _tempGrid = GridLoader.LoadGridFromFile(ts.FullPath);
                            _tempGrid.UTMZone = UTMZone;
                            _tempGrid.UTMZoneLetter = UTMZoneLetter;
                            
                            // Names the PNG after the row's Filename with ".png" appended, so
                            // "a.grd" becomes files\a.grd.png.
                            var fullPath = zipFolder + @"\files\" + ts.Filename + ".png";
                            GridColTabBitmapExporter.ExportPNG(_tempGrid, fullPath);

                            ts.FullPNGPath = fullPath;
                            // Copies the row and adds the grid's GPS extents as the image bounds:
                            // high Y is north, low Y south, high X east, low X west.
                            GridTimeSeries gridTimeSeries = new GridTimeSeries()
                            {
                                DTFrom = ts.DTFrom,
                                DTTo = ts.DTTo,
                                Filename = ts.Filename,
                                FullPath = ts.FullPath,
                                FullPNGPath = ts.FullPNGPath,
                                GridNumber = ts.GridNumber,
                                TypeOfGrid = ts.TypeOfGrid,
                                North = _tempGrid.YhiGPS,
                                South = _tempGrid.YloGPS,
                                East = _tempGrid.XhiGPS,
                                West = _tempGrid.XloGPS
                            };
                            KMZList.Add(gridTimeSeries);
                        
                        }
                        
                    }
                    UpdateProgress(1);

                    // Reloads the first listed grid and passes it to the KML generator. An empty
                    // KMZList throws here, and the catch below reports it.
                    var firstGrid = GridLoader.LoadGridFromFile(KMZList[0].FullPath);
                    firstGrid.UTMZone = UTMZone;
                    firstGrid.UTMZoneLetter = UTMZoneLetter;
                    var kmlText = GridKMLTimeSeriesGenerator.GenerateKMLTimeSeries(KMZTitle,KMZList, firstGrid);
                    
                    UpdateProgress(1);
                    File.WriteAllText(zipFolder + @"\doc.kml", kmlText);
                    // TimeSeriesKMZSave.Path is relative, so it is joined to the selected field's
                    // folder.
                    var kmzFilename = _state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + TimeSeriesKMZSave.Path;
                    if (WarnMe == true)
                    {
                        if (File.Exists(kmzFilename))
                        {
                            // Dispatcher.Invoke blocks this worker until the user answers.
                            // Answering No writes no KMZ, yet the run still reaches the finish
                            // message.
                            if (System.Windows.Application.Current.Dispatcher.Invoke(() => Helper.Dialog.showMessageBox(
                                    ParentWindow,
                                    "File " + kmzFilename + " exists. Overwrite?", "Question",
                                    System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question,
                                    System.Windows.MessageBoxResult.Yes)) == System.Windows.MessageBoxResult.Yes)
                            {
                                // The existing file implies its folder exists, so no folder
                                // creation is needed before zipping.
                                File.Delete(kmzFilename);
                                System.IO.Compression.ZipFile.CreateFromDirectory(zipFolder, kmzFilename);
                            }
                        }
                        else
                        {
                            FilePaths_Helper.MakeFoldersIfTheyDontExist(kmzFilename);
                            System.IO.Compression.ZipFile.CreateFromDirectory(zipFolder, kmzFilename);
                        }
                    }
                    else
                    {
                        // With WarnMe off, an existing KMZ is replaced without asking.
                        if (File.Exists(kmzFilename))
                            File.Delete(kmzFilename);
                        FilePaths_Helper.MakeFoldersIfTheyDontExist(kmzFilename);
                        System.IO.Compression.ZipFile.CreateFromDirectory(zipFolder, kmzFilename);
                    }
                    UpdateProgress(1);
                    TemporaryFilesFolders.DeleteLocalTempFolderAndAllContents(zipFolder);
                    
                    // A pending cancel is acknowledged here by clearing the flag and reporting
                    // the cancel. Returning skips the finish message and the statistics record.
                    if (_isCancelling_RunCommand)
                    {
                        _isCancelling_RunCommand = false;
                        CompleteRun("TimeSeries Cancelled");
                        return;
                    }
                    UpdateProgress(1); 
                } 
                else
                {
                    var message = "Save KMZ is not selected. Please check the save KMZ to continue.";
                    RunOnUIThread(() =>
                    {
                        Helper.Dialog.showMessageBox(
                            ParentWindow,
                            message,
                            "Error",
                            System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error,
                            System.Windows.MessageBoxResult.OK);
                    });
                    return;
                }
                
                // On success, clears any cancel request, fills the bar and reports the finish
                // before the statistics are saved.
                _isCancelling_RunCommand = false;
                ProgressBarProgress = ProgressBarMaximum;
                CompleteRun("Finished Water Model Generation");
                
                _statisticsObjectOfTimeSeriesForm.dt04_ended = DateTime.Now;
                // Elapsed time is the difference in seconds between the start and end stamps; a
                // start at 10:00:00 and an end at 10:00:42.5 give 42.5.
                _statisticsObjectOfTimeSeriesForm.elapsedTime = (_statisticsObjectOfTimeSeriesForm.dt04_ended - _statisticsObjectOfTimeSeriesForm.dt01_started).TotalSeconds;
                await _state.AddOperationsPerformanceRecord(Newtonsoft.Json.JsonConvert.SerializeObject(_statisticsObjectOfTimeSeriesForm), "TimeSeries", _statisticsObjectOfTimeSeriesForm.elapsedTime);
            }
            catch (Exception ex)
            {
                // Any exception from validation onward lands here: it shows the message and
                // restores the run state through CompleteRun.
                RunOnUIThread(() =>
                {
                    Helper.Dialog.showMessageBox(
                        ParentWindow,
                        "Error-ex3V9ps9oi757mf8D2 " + ex.Message, "Error",
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error,
                        System.Windows.MessageBoxResult.OK);
                });
                CompleteRun("An error cancelled run");
            }
    }
    
    private void ProcessAutoInterpolateCommand()
    {
        try
        {
            // Clears the page, posts a working status and then completes straight away.
            // CompleteRun also resets RunText and IsCancelable_RunCommand, which belong to the run
            // command.
            ResetPage();
            
            _statusUpdater?.UpdateStatusMessage("Running Auto Interpolation of zones...");
            RunText = "Working";
            _isCancelling_AutoInterpolateCommand = false;
            CompleteRun("Finished Auto-Interpolation.");
        }
        catch (Exception ex)
        {
            RunOnUIThread(() =>
            {
                Helper.Dialog.showMessageBox(
                    ParentWindow,
                    "Error-M8He55dAl7OLpiSFlB " + ex.Message, "Error",
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error,
                    System.Windows.MessageBoxResult.OK);
            });

            // Restores the run text and status after an error, just as the run command's catch
            // block does.
            CompleteRun("Error with Auto-Interpolation.");
        }
    }
}
