/*
 * Runs a WPF screen that pulls EC and RTK field points from a server, plots them over space and
 * time, exports them as shapefiles, and commits corrected EC values along with driver-marked
 * boundary shapefiles. Load fills the Lorbebex and farm-field lists in the background. Choosing a
 * list entry parses it back into farm, field and source, fetches a CSV of points for the chosen
 * day range, and rebuilds masterPoints and both plots. Dropping a .shp file on a textbox loads
 * points from that file into the same list instead. masterPoints is the shared state that every
 * plot, export and commit reads, and the commit step may rewrite border offsets and start/end
 * markers on it before it writes boundary files and sends values to the server.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Net.Http.Headers;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Numerics;
using System.Reflection;
using CropRecordsPCL.ServerConnection;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using CropRecordsClientDB;
using Microsoft.Extensions.Logging;
using CropRecordsWPF;
using GongSolutions.Wpf.DragDrop;
using System.IO;
using System.Windows.Controls;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Helper.CSVReadWrite;
using CropRecordsPCL.Models;
using CropRecordsPCL.LorbeBex;
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.BoundaryGenerator;
using DalbeZo.Helper;
using DalbeZo.Views.FieldFileSelector;
using CropRecordsPCL.Helper.GenericClassObjects;
using CropRecordsPCL.GIS.SurferGrid;
using System.Windows.Media;
using OxyPlot;

using CropRecordsPCL.GIS;
using Xceed.Wpf.Toolkit;
using CropRecordsClientDB_Standard;
using MessageBox = System.Windows.MessageBox;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL;


namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

/// <summary>
/// View model for the EC maps step of the SWAT maps workflow. It also acts as the GongSolutions
/// drop handler, so the view can route shapefile drags to DragOver and Drop below.
/// </summary>
[SRDITransient]
public class SWATMapsWorkFlowECMaps : SWATMapsWorkFlowBase, IDropTarget
{
    private ILogger<SWATMapsWorkFlowECMaps> _Logger;
    private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;

    private MELLAREXServerConnection _ServerConnection;
    private ECMapsECShapeFileExporter _ECMapsEcShapeFileExporter;
    private ECMapsRTKShapeFileExporter _ECMapsRtkShapeFileExporter;
    private BorderToShpConverter1 _BorderToShpConverter1;
    private ICRIO _ICRIO;

    /// <summary>
    /// All collaborators arrive through the constructor and are only stored here. Every list and
    /// collection is created empty so that bindings and Load never see null, and all UI defaults
    /// are set before Load runs.
    /// </summary>
    public SWATMapsWorkFlowECMaps(ILogger<SWATMapsWorkFlowECMaps> logger, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, ECMapsECShapeFileExporter ecMapsEcShapeFileExporter, ECMapsRTKShapeFileExporter ecMapsRtkShapeFileExporter, BorderToShpConverter1 borderToShpConverter1, ICRIO crio)
    {
        _Logger = logger;
        _clientDeviceUser = clientDeviceUser;
        _ServerConnection = serverConnection;
        _ECMapsEcShapeFileExporter = ecMapsEcShapeFileExporter;
        _ECMapsRtkShapeFileExporter = ecMapsRtkShapeFileExporter;
        _BorderToShpConverter1 = borderToShpConverter1;
        _ICRIO = crio;

        // Stays empty until Load or a field-selection change copies the folder from the field
        // selector, so relative paths built before then resolve against an empty folder.
        _gkFieldFolderPath = "";

        // This exact text marks the point shapefile textbox as unset, and
        // ProcessShapefileIntoMasterPoints2 compares against it to tell a real path from the
        // placeholder.
        _pointShapefileDefaultText = "Drag/Drop Point Shapefile here";



        ListOfFarmFieldsInVisibleSpatialMap = new List<FarmField>();
        ListOfFarmFieldsInCompleteSpatialMap = new List<FarmField>();
        masterPoints = new List<LorbebexFieldPoint>();
        masterFarmFieldsFromLorbebex = new List<FarmField>();

        LorbebexFarmFieldsFiltered = new ObservableCollection<string>();
        GoBackThisManyDaysList = new ObservableCollection<string>();
        Lorbebexes = new ObservableCollection<string>();


        _ECMapsController = new PlotController();
        // The manual border shapefile is written on commit by default; the user can untick this to
        // skip boundary generation.
        SaveManualBorderShapefileCheckbox = true;

        ExportSHPECButtonVisible = Visibility.Hidden;
        ExportSHPRTKButtonVisible = Visibility.Hidden;

        // A path relative to the field folder. When several borders are saved as separate files,
        // it also serves as the template for the numbered names built in
        // generateManuallyDefinedByDriverLorbebexBoundaryShapefile.
        SaveManualBorderShapefileFileName = @"MapsData\Boundary-1.shp";

        _selectedLorbebexFarmField = String.Empty;
        HowManyDaysToGoBack = String.Empty;
        _selectedLorbebex = String.Empty;
        VisibleFields = "";
        VisibleBorderOffsets = String.Empty;
        // Used only when ConfirmBorderOverrideCheckbox is ticked: commit then copies this value
        // into every point that carries a driver offset, and shapefile loading receives it as
        // well.
        NewBorderOffset__feet = -10;
        ModelTipText = "Hold Left mouse button to pan, Ctrl-Left (or Middle) to select a zoom area, scroll wheel to zoom, Right to show metadata of point. " +
             "Exit graph with mouse to remove tooltip. Double-click right mouse to reset view. " +
             "The first 5 points of a border are circles and slightly thicker, 5-10 crosses, and the rest are points.";
    }

    /// <summary>
    /// Entries here are either a header such as "3 fields found. Choose below:" or rows formatted
    /// "Farm: Field (EC)". The SelectedLorbebexFarmField setter parses these rows back into their
    /// parts.
    /// </summary>
    public ObservableCollection<string> LorbebexFarmFieldsFiltered { get; set; }

    /// <summary>
    /// String forms of the day counts offered for the look-back range. HowManyDaysToGoBack holds
    /// the chosen value and must parse as an integer once a field is selected.
    /// </summary>
    public ObservableCollection<string> GoBackThisManyDaysList { get; set; }

    public ObservableCollection<string> Lorbebexes { get; set; }

    /// <summary>
    /// While true, the background task started by the SelectedLorbebexFarmField setter hides the
    /// spinner and skips the server fetch. It is set around programmatic list changes so that
    /// filling a list does not load points.
    /// </summary>
    private bool _setupFormMode;
    private SWATMapsWorkFlowState _state;
    /// <summary>
    /// Absolute folder of the selected field. Dropped paths are shortened against it, and relative
    /// shapefile paths are joined to it with a backslash.
    /// </summary>
    private string _gkFieldFolderPath;
    private readonly string _pointShapefileDefaultText;
    /// <summary>
    /// Distinct farm/field pairs found in the rows that were loaded last. The visible list is
    /// pointed at this same list after a load, and VisibleFields shows its text form.
    /// </summary>
    List<FarmField> ListOfFarmFieldsInVisibleSpatialMap;
    List<FarmField> ListOfFarmFieldsInCompleteSpatialMap;

    /// <summary>
    /// Every point currently loaded, from the server or from a dropped shapefile. Both plots, both
    /// exporters and the commit step read this one list, and boundary generation edits its markers
    /// in place.
    /// </summary>
    List<LorbebexFieldPoint> masterPoints;
    /// <summary>
    /// Every farm/field known from the server across all Lorbebex names. The filtered list shown to
    /// the user is rebuilt from this list whenever the selected Lorbebex changes.
    /// </summary>
    List<FarmField> masterFarmFieldsFromLorbebex;
    private bool _showECDataLoadingSpinner;

    /// <summary>
    /// Hides the base Load instead of overriding it. Only the first three assignments run before
    /// this method returns; everything else runs later on a pool thread, so callers cannot await
    /// the lists being filled.
    /// </summary>
    public new async Task Load(SWATMapsWorkFlowState state, Window parentWindow)
    {
        _state = state;

        base.ParentWindow = parentWindow;
        _gkFieldFolderPath = _state.FieldSelectorViewModel.GKFieldFolderPath;

        // The task is started and not awaited. Its UI-facing steps are wrapped in RunOnUIThread
        // because they touch collections bound to the view.
        Task.Run(async () =>
        {
            PointShapefile = _pointShapefileDefaultText;
            ShapeFile = new SWATMapsWorkFlowFileSelection("ShapeFile", "shp", String.Empty, _state, false);
            ShapeFile.IsViewCommandVisible = false;
            TrackForDisposal(ShapeFile);

            SaveBoundaryShapeFile = new SWATMapsWorkFlowCheckBoxViewButtonPath("SaveBoundaryShapeFile", false, @"MapsData\Boundary.shp", _state);
            SaveBoundaryShapeFile.IsViewCommandVisible = false;
            TrackForDisposal(SaveBoundaryShapeFile);

            BoundaryShapeFile = new SWATMapsWorkFlowFileSelection("BoundaryShapeFile", "shp", String.Empty, _state, false);
            BoundaryShapeFile.IsViewCommandVisible = false;
            TrackForDisposal(BoundaryShapeFile);

            _state.FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged_SeeIfBoundaryCanBeLoaded;
            ShapeFile.PathChanged += ShapeFile_PathChanged;
            BoundaryShapeFile.PathChanged += BoundaryShapeFile_PathChanged;

            // Set before any list is filled, so that selections made while filling do not start
            // point fetches from the server.
            _setupFormMode = true;
            try
            {
                // HowManyDaysToGoBack is still empty at this point, so TryParse in
                // GetAllFarmFieldsForCompany sends 0 days. The default of 30 is only set later, by
                // SetupGoBackThisManyDaysList. A failure here is logged and loading continues with
                // whatever fields were received.
                await GetAllFarmFieldsForCompany(HowManyDaysToGoBack);
            }
            catch (Exception ex)
            {
                _Logger?.LogError($"ECMaps farm field request error: {ex}");
            }
            // Errors are logged inside PopulateLorbebexList, so on failure Lorbebexes stays empty
            // and the null selection below is kept.
            await PopulateLorbebexList();

            RunOnUIThread(() =>
            {
                SetupGoBackThisManyDaysList();
                // The SelectedLorbebex setter ignores null, so this line leaves the previous
                // selection in place. Assigning the first name below rebuilds the filtered list,
                // and the setter ends by setting _setupFormMode back to false.
                SelectedLorbebex = null;
                if (Lorbebexes.Count > 0)
                {
                    SelectedLorbebex = Lorbebexes[0];
                }

                // Rebuilds the filtered list a second time, from the same master list and name.
                // The header is chosen next; its text does not parse as a farm entry, so no points
                // are fetched.
                FilterFarmFieldBasedOnLorbeBex();
                // Index 0 always exists here because FilterFarmFieldBasedOnLorbeBex adds the count
                // header before any field.
                SelectedLorbebexFarmField = LorbebexFarmFieldsFiltered[0];

                SetupECMapsControllerBindings();
                SpatialPlotModel = SpatialPlotModelUpdater.GetTempSpatialPlot(ModelTipText);
                TimePlotModel = TimeModelUpdater.GetTempTimeModel(ModelTipText);

                ExportSHPECButtonVisible = Visibility.Hidden;
                // The commit command only exists once loading has finished, so the view's Run
                // button has nothing bound until this point.
                CommitCommand = new AsyncCommand(ExecuteCommitCommandAsync, CanExecuteCommitCommand);
                RaisePropertyChanged("CommitCommand");
                UpdateStatusMessage("ECMaps ready.");
                _setupFormMode = false;
            });
        });

    }

    /// <summary>
    /// Rebuilds the user-facing list for SelectedLorbebex: first a header with the match count,
    /// then one row per matching field. Rows whose farm and field are both empty are counted in the
    /// header but not listed.
    /// </summary>
    private void FilterFarmFieldBasedOnLorbeBex()
    {
        // Will crash if run outside of main application thread.
        RunOnUIThread(() =>
        {
            LorbebexFarmFieldsFiltered.Clear();
            // Matches the name by exact string equality. If SelectedLorbebex is null, only fields
            // whose Lorbebex is also null are kept.
            List<FarmField> filteredFarmFields = masterFarmFieldsFromLorbebex.Where(farmField => farmField.Lorbebex == SelectedLorbebex).ToList();
            LorbebexFarmFieldsFiltered.Add($"{filteredFarmFields.Count} fields found. Choose below:");
            foreach (FarmField filteredFF in filteredFarmFields)
            {
                AddFarmFieldToLorbebexFarmFieldsFilteredList(filteredFF);
            }
        });
        // Raised with a method name rather than a property name, so only listeners that watch that
        // exact string react to it.
        RaisePropertyChanged("FilterFarmFieldBasedOnLorbeBex");
    }


    /// <summary>
    /// The same controller instance is exposed through ECMapsPlotController, so the bindings made
    /// in SetupECMapsControllerBindings apply to whichever plot view uses it.
    /// </summary>
    private PlotController _ECMapsController;

    /// <summary>
    /// Maps mouse gestures to plot actions to match ModelTipText. UnbindAll runs first so that a
    /// repeated call replaces the OxyPlot defaults instead of adding to them.
    /// </summary>
    private void SetupECMapsControllerBindings()
    {
        // Will crash if run outside of main application thread.
        RunOnUIThread(() =>
        {
            _ECMapsController.UnbindAll();
            _ECMapsController.BindMouseDown(OxyMouseButton.Left, PlotCommands.PanAt);
            _ECMapsController.BindMouseDown(OxyMouseButton.Left, OxyModifierKeys.Control, PlotCommands.ZoomRectangle);
            _ECMapsController.BindMouseDown(OxyMouseButton.Left, OxyModifierKeys.Alt, PlotCommands.ResetAt);
            _ECMapsController.BindMouseDown(OxyMouseButton.Middle, PlotCommands.ZoomRectangle);
            // A single right press shows the nearest point's tracker, which ModelTipText describes
            // as the point's metadata.
            _ECMapsController.BindMouseDown(OxyMouseButton.Right, PlotCommands.HoverSnapTrack);
            // The click count of 2 makes a right double-click reset the view, while a single right
            // click keeps tracking.
            _ECMapsController.BindMouseDown(OxyMouseButton.Right, OxyModifierKeys.None, 2, PlotCommands.ResetAt);
            _ECMapsController.BindMouseWheel(PlotCommands.ZoomWheel);
        });
    }

    /// <summary>
    /// Fills the fixed day choices from 1 to 365 and selects 30. The default is one of the listed
    /// strings, so a combo box bound to both shows it as selected.
    /// </summary>
    private void SetupGoBackThisManyDaysList()
    {
        GoBackThisManyDaysList.Clear();
        List<int> numbersTemp = new List<int>() { 1, 3, 5, 7, 14, 30, 60, 90, 120, 365 };
        foreach (int number in numbersTemp)
        {
            GoBackThisManyDaysList.Add(number.ToString());
        }
        HowManyDaysToGoBack = "30";
    }

    /// <summary>
    /// Builds the spatial plot from masterPoints. The updater also returns a text of border offsets
    /// (the tuple's second item), which is copied into VisibleBorderOffsets, and the visible fields
    /// text is refreshed at the same time.
    /// </summary>
    private PlotModel updateSpatialPlotModel(string Title, string Subtitle, string xTitle, string yTitle, string valuesOfPoints, string source)
    {
        var tuple = SpatialPlotModelUpdater.UpdateSpatialPlotModel(Title, Subtitle, xTitle, yTitle, valuesOfPoints, source, masterPoints);
        var spatialPlotModel = tuple.Item1;
        var visibleBorderOffsets = tuple.Item2;
        VisibleFields = StringifyFarmField(ListOfFarmFieldsInVisibleSpatialMap);
        VisibleBorderOffsets = visibleBorderOffsets;
        return spatialPlotModel;
    }

    /// <summary>
    /// Builds the time plot from the same masterPoints; the labels and value names passed in choose
    /// what is drawn.
    /// </summary>
    private PlotModel updateTimeModel(string Title, string Subtitle, string xTitle, string yTitle, 
                                        string valuesOnGraph, string source)
    {
        return TimeModelUpdater.UpdateTimeModel(Title, Subtitle, xTitle, yTitle, valuesOnGraph, source, masterPoints);
    }
    private SWATMapsWorkFlowFileSelection _shapeFile;

    public SWATMapsWorkFlowFileSelection ShapeFile
    {
        get { return _shapeFile; }
        set
        {
            if (Equals(value, _shapeFile)) return;
            _shapeFile = value;
            RaisePropertyChanged("ShapeFile");
        }
    }

    private SWATMapsWorkFlowFileSelection _boundaryShapeFile;

    public SWATMapsWorkFlowFileSelection BoundaryShapeFile
    {
        get { return _boundaryShapeFile; }
        set
        {
            if (Equals(value, _boundaryShapeFile)) return;
            _boundaryShapeFile = value;
            RaisePropertyChanged("BoundaryShapeFile");
        }
    }

    private SWATMapsWorkFlowCheckBoxViewButtonPath _saveBoundaryShapeFile;

    public SWATMapsWorkFlowCheckBoxViewButtonPath SaveBoundaryShapeFile
    {
        get { return _saveBoundaryShapeFile; }
        set
        {
            if (Equals(value, _saveBoundaryShapeFile)) return;
            _saveBoundaryShapeFile = value;
            RaisePropertyChanged("SaveBoundaryShapeFile");
        }
    }

    private string _pointShapefile { get; set; }

    /// <summary>
    /// Any assignment, including the placeholder text set during Load, makes the EC export button
    /// visible. Unlike the file selection properties, this setter raises the change even when the
    /// value is unchanged.
    /// </summary>
    public string PointShapefile
    {
        get { return _pointShapefile; }
        set
        {
            _pointShapefile = value;
            ExportSHPECButtonVisible = Visibility.Visible;
            RaisePropertyChanged("PointShapefile");
        }
    }


    /// <summary>
    /// Reads the first run of digits in the name as an integer. For example, "LB-07" gives "07" and
    /// then 7. SBNumEC uses this to build the plot subtitle prefix.
    /// </summary>
    private int lorbebexNumber(string lorbeBexName)
    {
        return Convert.ToInt32(SimpleRegex.firstMatch(lorbeBexName, @"\d+"));
    }

    /// <summary>
    /// Joins the pairs as "Farm-Field" with a comma and newline between entries, for example
    /// "North-Lot 7,\nSouth-Lot 2". An empty list gives an empty string.
    /// </summary>
    public string StringifyFarmField(List<FarmField> loff)
    {
        string returnString = string.Empty;
        foreach (FarmField ff in loff)
        {
            if (!string.IsNullOrEmpty(returnString))
            {
                returnString += ",\n";
            }
            returnString += ff.Farm + "-" + ff.Field;
        }
        return returnString;
    }

    /// <summary>
    /// Adds a farm/field pair to the complete list only if no equal pair is already there, so each
    /// pair appears once however many rows share it. For example, 500 rows from "North"/"Lot 7" add
    /// one entry.
    /// </summary>
    private void DetermineIfFarmFieldNeedsToBeAddedToCompleteSpatialMap(string farmName, string fieldName)
    {
        foreach (var ff in ListOfFarmFieldsInCompleteSpatialMap)
        {
            if (ff.Farm == farmName && ff.Field == fieldName)
            {
                return;
            }
        }

        // A row whose farm and field are both blank adds nothing. The whitespace test already
        // covers the empty case checked next.
        if (String.IsNullOrWhiteSpace(farmName) && String.IsNullOrWhiteSpace(fieldName))
        {
            return;
        }

        if (String.IsNullOrEmpty(farmName) && String.IsNullOrEmpty(fieldName))
        {
            return;
        }

        FarmField ff1 = new FarmField();
        ff1.Field = fieldName;
        ff1.Farm = farmName;
        ListOfFarmFieldsInCompleteSpatialMap.Add(ff1);
    }

    /// <summary>
    /// Replaces the Lorbebex names with those the server returns for the company. Any failure,
    /// including a null result, is logged and the existing list is left unchanged.
    /// </summary>
    private async Task PopulateLorbebexList()
    {
        try
        {
            GetLorbeBexesForCompanyResultDTO lorbeBexesForCompanyResultDTO = await GetLorbeBexesForCompanyRequest.GetLorbeBexesForCompany(_ServerConnection);
            List<string> lorbeBexesFromServer = lorbeBexesForCompanyResultDTO.LorbeBexes;

            RunOnUIThread(() =>
            {
                Lorbebexes.Clear();
                foreach (string lorbebex in lorbeBexesFromServer)
                {
                    Lorbebexes.Add(lorbebex);
                }
            });

            // The change notification is only raised when at least one name arrived.
            if (lorbeBexesFromServer.Count > 0)
            {
                RaisePropertyChanged("PopulateLorbebexList");
            }
        }
        catch (Exception ex)
        {
            string errorMessage =
                $"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Error aS876yCaZrP7Z3K4Z5: {ex.Message}. StackTrace = {ex.StackTrace}";
            errorMessage = TimeStamped.StringMessage(errorMessage);
            _Logger?.LogError(errorMessage);
        }
    }

    /// <summary>
    /// Appends the server's farm fields to masterFarmFieldsFromLorbebex without clearing it first.
    /// Exceptions are not caught here and reach the caller; Load catches them.
    /// </summary>
    private async Task GetAllFarmFieldsForCompany(string howManyDaysToLookBack)
    {
        int howManyDaysYouWant = 0;
        // Text that is not a number leaves the count at 0, which is what is then sent to the
        // server.
        int.TryParse(howManyDaysToLookBack, out howManyDaysYouWant);
        GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDsResultDTO farmFieldForCompany = await GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDsRequest.GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDs(_ServerConnection, howManyDaysYouWant);

        // The master list is filled on the UI thread, the same thread the SelectedLorbebex path
        // reads it from.
        RunOnUIThread(() =>
        {
            foreach (var dto in farmFieldForCompany.FarmFields)
            {
                FarmField ff = new FarmField
                {
                    Farm = dto.Farm,
                    Field = dto.Field,
                    Country = dto.Country,
                    State = dto.State,
                    Source = dto.SourceTable,
                    Lorbebex = dto.LorbeBexName
                };
                masterFarmFieldsFromLorbebex.Add(ff);
            }
        });
    }



    /// <summary>
    /// Used by the refresh button. It clears both lists, fetches every farm field again for the
    /// given day range, and rebuilds the filtered list for the current Lorbebex in one pass. The
    /// cdu argument is not read; the server connection is taken from the field. Errors are logged,
    /// which can leave both lists partly filled.
    /// </summary>
    private async Task PopulateAllLorbebexFarmFieldsAsyncTask2(CropRecordsClientDB.ClientDeviceUser cdu, string howManyDaysToLookBack)
    {
        try
        {
            masterFarmFieldsFromLorbebex.Clear();
            LorbebexFarmFieldsFiltered.Clear();
            int howManyDaysYouWant = 0;
            int.TryParse(howManyDaysToLookBack, out howManyDaysYouWant);
            GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDsResultDTO farmFieldForCompany = await GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDsRequest.GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDs(_ServerConnection, howManyDaysYouWant);
            // This filter only counts the matches for the header; the loop below adds the matching
            // rows itself.
            List<GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDs_FarmField_ResultDTO> ffs = farmFieldForCompany.FarmFields.Where(t => t.LorbeBexName == SelectedLorbebex).ToList();
            string howManyFieldsFound = $"{ffs.Count} fields found. Choose below:";
            LorbebexFarmFieldsFiltered.Add(howManyFieldsFound);
            // Selects the header first. Its text does not parse as a farm entry, so the setter's
            // background task stops without fetching points.
            SelectedLorbebexFarmField = howManyFieldsFound;

            // Every field goes into the master list whatever its Lorbebex, so a later Lorbebex
            // change can filter locally without calling the server again.
            foreach (var dto in farmFieldForCompany.FarmFields)
            {
                var ff = new FarmField
                {
                    Farm = dto.Farm,
                    Field = dto.Field,
                    Country = dto.Country,
                    State = dto.State,
                    Source = dto.SourceTable,
                    Lorbebex = dto.LorbeBexName
                };

                masterFarmFieldsFromLorbebex.Add(ff);

                if (ff.Lorbebex == SelectedLorbebex)
                {
                    AddFarmFieldToLorbebexFarmFieldsFilteredList(ff);
                }
            }
            RaisePropertyChanged("PopulateAllLorbebexFarmFieldsAsyncTask2");
        }
        catch (Exception ex)
        {
            string errorMessage =
                $"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Error nGNwc74g6d3scT2HXX: {ex.Message}. StackTrace = {ex.StackTrace}";
            errorMessage = TimeStamped.StringMessage(errorMessage);
            _Logger?.LogError(errorMessage);
        }
    }

    /// <summary>
    /// Builds the row text that the SelectedLorbebexFarmField setter parses back later. For
    /// example, farm "North", field "Lot 7" from table "rtkpoints" gives "North: Lot 7 (RTK)".
    /// </summary>
    private void AddFarmFieldToLorbebexFarmFieldsFilteredList(FarmField ff)
    {
        if (string.IsNullOrEmpty(ff.Farm) && string.IsNullOrEmpty(ff.Field))
        {
            return;
        }

        // Only the two known table names map to EC and RTK. Choosing a row marked UNKNOWN reaches
        // the exception in the SelectedLorbebexFarmField setter, because that source is neither EC
        // nor RTK.
        string sourceType = "UNKNOWN";
        if (ff.Source == "lorbebexpoints")
        {
            sourceType = "EC";
        }
        else if (ff.Source == "rtkpoints")
        {
            sourceType = "RTK";
        }
        
        LorbebexFarmFieldsFiltered.Add($"{ff.Farm}: {ff.Field} ({sourceType})");
    }

    /// <summary>
    /// Fetches the CSV of points for one farm/field/source between start and end, then rebuilds the
    /// plots from it. Server and parsing errors are logged, and the current points and plots are
    /// left as they were.
    /// </summary>
    private async Task UpdateGraphPointsWithFarmField(string farm, string field, string source, string selectedLorbebex, DateTime start, DateTime end)
    {
        try
        {
            // ConfigureAwait(false) lets the continuation run off the calling context, which is
            // possible because UpdateGraphPointsWithNewDataFromServer moves its own work onto the
            // UI thread.
            string csv = await GetLorbeBexPointsForFarmFieldRangedRequest.GetLorbeBexPointsForFarmFieldRanged(_ServerConnection, farm, field,
                source, start, end).ConfigureAwait(continueOnCapturedContext: false);
            UpdateGraphPointsWithNewDataFromServer(farm, field, source, selectedLorbebex, csv);
        }
        catch (Exception ex)
        {
            string errorMessage =
                $"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Error bq2TSCka9GfO2t9oNo: {ex.Message}. StackTrace = {ex.StackTrace}";
            errorMessage = TimeStamped.StringMessage(errorMessage);
            _Logger?.LogError(errorMessage);
        }
    }

    /// <summary>
    /// Replaces masterPoints and the complete farm/field list with the rows of the CSV and then
    /// rebuilds both plots. The source decides which column layout is parsed and which labels the
    /// plots get.
    /// </summary>
    private void UpdateGraphPointsWithNewDataFromServer(string farm, string field, string source, string selectedLorbebex, string csv)
    {
        // Will crash if run outside of main application thread.
        RunOnUIThread(() =>
        {
            ListOfFarmFieldsInCompleteSpatialMap.Clear();
            masterPoints.Clear();

            DateTime min = DateTime.MaxValue;
            DateTime max = DateTime.MinValue;

            CsvReader csvReader = new CsvReader();

            try
            {
                var rows = csvReader.Read(csv);
                foreach (var row in rows)
                {
                    // Skips a header row, recognised by "latitude" in the first cell in any letter
                    // case. Every other row must follow the layout for its source.
                    if (row[0].ToLower() == "latitude".ToLower())
                    {
                        continue;
                    }

                    LorbebexFieldPoint sfp = new LorbebexFieldPoint();
                    // Any source other than EC or RTK throws. The catch below ends parsing, and
                    // the plots are then built from whatever points were read.
                    if (source == "EC")
                    {
                        sfp = BuildSFPFromECRow(row); // source == "EC"
                    }
                    else if (source == "RTK")
                    {
                        sfp = BuildSFPFromRTKRow(row); // source == "RTK"
                    }
                    else
                    {
                        throw new Exception("Error 577ZJe397m5PAIMkJ76s: Undefined source type.");
                    }

                    // min and max track the earliest and latest timestamps read; they start at the
                    // opposite extremes so that the first point sets both.
                    if (sfp.dt > max)
                    {
                        max = sfp.dt;
                    }
                    if (sfp.dt < min)
                    {
                        min = sfp.dt;
                    }
                    masterPoints.Add(sfp);
                }
            }
            catch (Exception ex)
            {
                TimeStamped.WriteLine(
                    $"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Error S3L8z6V5z36UW4x9Hp. " +
                    $"{ex.Message}.");
            }

            // The visible list now refers to the same list object as the complete list, so
            // clearing either one clears both.
            ListOfFarmFieldsInVisibleSpatialMap = ListOfFarmFieldsInCompleteSpatialMap;
            VisibleFields = StringifyFarmField(ListOfFarmFieldsInVisibleSpatialMap);

            TimeStamped.WriteLine(
                $"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Cleaning up existing points in UpdateGraphPoints...");

            //Updates subtitle and master points
            if (source == "RTK")
            {
                SpatialPlotModel = updateSpatialPlotModel("Field Representation", $"{SBNumEC(selectedLorbebex)}{buildFarmFieldSourceString(farm, field, source)}",
                    "Longitude", "Latitude", "HDOP/VDOP", source);
            }
            else if (source == "EC")
            {
                SpatialPlotModel = updateSpatialPlotModel("Field Representation", $"{SBNumEC(selectedLorbebex)}{buildFarmFieldSourceString(farm, field, source)}",
                    "Longitude", "Latitude", "EC05/EC10", source);
            }

            if (source == "RTK")
            {
                TimePlotModel = updateTimeModel("Time Representation", $"{SBNumEC(selectedLorbebex)}{buildFarmFieldSourceString(farm, field, source)}",
                       "Time", "Degree of Precision (m)", "HDOP/VDOP", source);
            }
            else if (source == "EC")
            {
                TimePlotModel = updateTimeModel("Time Representation", $"{SBNumEC(selectedLorbebex)}{buildFarmFieldSourceString(farm, field, source)}",
                       "Time", "Electrical Conductivty", "EC05/EC10", source);
            }
            TimeStamped.WriteLine(
                $"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: All done.");

            RaisePropertyChanged("UpdateGraphPointsWithNewDataFromServer");
        });

    }

    private string buildFarmFieldSourceString(string farm, string field, string source)
    {
        return $"{farm} - {field} ({source})";
    }

    /// <summary>
    /// Builds the subtitle prefix. With a selected name it returns "SB" plus its number, for
    /// example "SB7". With no selection it takes the name of the first loaded point and appends "EC
    /// ", and it returns an empty string when there are no points or that name is null.
    /// </summary>
    private string SBNumEC(string selectedLorbebex)
    {
        if (string.IsNullOrEmpty(selectedLorbebex))
        {
            string sbNum = string.Empty;
            if (masterPoints.Count > 0)
            {
                if (masterPoints[0].lorbebexName != null)
                {
                    sbNum = "SB" + lorbebexNumber(masterPoints[0].lorbebexName).ToString() + "EC ";
                }
            }
            return sbNum;
        }
        return "SB" + lorbebexNumber(selectedLorbebex).ToString();
    }

    /// <summary>
    /// Parses one EC CSV row into a point. The layout is latitude, longitude, EC at two depths,
    /// time, point id, driver offset, farm, field, land location, tracking angle, name, overridden
    /// offset, note, height, email and speed. Any number, date or GUID that fails to parse throws
    /// out to the caller.
    /// </summary>
    private LorbebexFieldPoint BuildSFPFromECRow(string[] row)
    {
        LorbebexFieldPoint sfp = new LorbebexFieldPoint();

        sfp.pointType = "EC";
        sfp.lat = Convert.ToDouble(row[0]);
        sfp.lon = Convert.ToDouble(row[1]);
        sfp.ec05 = Convert.ToDouble(row[2]);
        sfp.ec10 = Convert.ToDouble(row[3]);
        // The compensated values start as the raw readings, and commit sends these compensated
        // fields to the server.
        sfp.compensated_ec05 = sfp.ec05;
        sfp.compensated_ec10 = sfp.ec10;
        sfp.dt = DateTime.Parse(row[4]);
        sfp.lorbebexpointid = Guid.Parse(row[5]);

        sfp.point05Valid = true;
        sfp.point10Valid = true;
        sfp.workWithThisPoint = true;

        //row[6]
        sfp.originalBorderOffsetPassed = row[6];
        // The offset cell may carry a marker. A cell containing "s" is a start, "e" an end and "p"
        // a pause, checked in that order, and the bracketed marker is removed before parsing. For
        // example, "-10(s)" marks a start with offset -10, and a plain "-10" only sets the offset.
        if (row[6].ToLower().Contains("s"))
        {
            sfp.borderGenerationStart = true;
            sfp.borderOffsetAsDefinedByDriverInField__feet = Convert.ToDouble(row[6].ToLower().Replace("(s)", ""));
        }
        else if (row[6].ToLower().Contains("e"))
        {
            sfp.borderGenerationEnd = true;
            sfp.borderOffsetAsDefinedByDriverInField__feet = Convert.ToDouble(row[6].ToLower().Replace("(e)", ""));
        }
        else if (row[6].ToLower().Contains("p"))
        {
            sfp.borderGenerationPaused = true;
            sfp.borderOffsetAsDefinedByDriverInField__feet = Convert.ToDouble(row[6].ToLower().Replace("(p)", ""));
        }
        else
        {
            sfp.borderOffsetAsDefinedByDriverInField__feet = Convert.ToDouble(row[6]);
        }

        //row[13]
        sfp.originalBorderOffsetPassedOverridden = row[13];
        if (row[13].ToLower().Contains("s"))
        {
            sfp.borderGenerationStartOverridden = true;
            sfp.borderOffsetOverridden__feet = Convert.ToDouble(row[13].ToLower().Replace("(s)", ""));
        }
        else if (row[13].ToLower().Contains("e"))
        {
            sfp.borderGenerationEndOverridden = true;
            sfp.borderOffsetOverridden__feet = Convert.ToDouble(row[13].ToLower().Replace("(e)", ""));
        }
        else if (row[13].ToLower().Contains("p"))
        {
            sfp.borderGenerationPausedOverridden = true;
            sfp.borderOffsetOverridden__feet = Convert.ToDouble(row[13].ToLower().Replace("(p)", ""));
        }
        else
        {
            sfp.borderOffsetOverridden__feet = Convert.ToDouble(row[13]);
        }

        // A "?" in a text column stands for no value and is stored as empty. An empty farm and
        // field also keep the row out of the complete farm/field list.
        sfp.farmName = row[7];
        if (sfp.farmName == "?") { sfp.farmName = string.Empty; }
        sfp.fieldName = row[8];
        if (sfp.fieldName == "?") { sfp.fieldName = string.Empty; }
        sfp.landLocation = row[9];
        if (sfp.landLocation == "?") { sfp.landLocation = string.Empty; }
        sfp.trackingAngle = Convert.ToDouble(row[10]);
        sfp.lorbebexName = row[11];
        if (sfp.lorbebexName == "?") { sfp.lorbebexName = string.Empty; }
        sfp.note = row[14];
        if (sfp.note == "?") { sfp.note = string.Empty; }
        sfp.height = Convert.ToDouble(row[15]);
        sfp.email = row[16];
        if (sfp.email == "?") { sfp.email = string.Empty; }
        sfp.speed = Convert.ToDouble(row[17]);

        // Determines if need to add LorbebexFarmField from the database (For duplicates filtering).
        DetermineIfFarmFieldNeedsToBeAddedToCompleteSpatialMap(sfp.farmName, sfp.fieldName);

        return sfp;
    }

    /// <summary>
    /// Parses one RTK CSV row. The layout is latitude, longitude, speed, satellites, HDOP, VDOP,
    /// RTK text, time, farm, field, land location, fix, note, index, driver offset, tracking angle,
    /// overridden offset, point id, email, geoid height and mode. Unlike EC rows, "?" is only
    /// cleared from the email column.
    /// </summary>
    private LorbebexFieldPoint BuildSFPFromRTKRow(string[] row)
    {
        var sfp = new LorbebexFieldPoint();

        sfp.point05Valid = true;
        sfp.point10Valid = true;
        sfp.workWithThisPoint = true;

        sfp.pointType = "RTK";
        sfp.lat = Convert.ToDouble(row[0]);
        sfp.lon = Convert.ToDouble(row[1]);
        sfp.speed = Convert.ToDouble(row[2]);
        sfp.satellites = Convert.ToDouble(row[3]);
        sfp.hdop = Convert.ToDouble(row[4]);
        sfp.vdop = Convert.ToDouble(row[5]);
        sfp.rtk = row[6];
        sfp.dt = DateTime.Parse(row[7]);
        sfp.farmName = row[8];
        sfp.fieldName = row[9];
        sfp.landLocation = row[10];
        sfp.fix = Convert.ToDouble(row[11]);
        sfp.note = row[12];
        sfp.gtk_idx = Convert.ToInt32(row[13]);

        //row[14]
        sfp.originalBorderOffsetPassed = row[14];
        sfp.trackingAngle = Convert.ToDouble(row[15]);

        // Only the point id is allowed to fail: a bad value is logged and replaced by Guid.Empty,
        // so the row is still kept. Other parse failures throw.
        try
        {
            sfp.lorbebexpointid = Guid.Parse(row[17]);
        }
        catch (Exception e)
        {
            TimeStamped.WriteLine(
                $"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: " +
                $"Error O4CDHajez9uSlb46U2: {e.Message}: Can't parse row 17 item of '{row[17]}' as GUID.");
            sfp.lorbebexpointid = Guid.Empty;
        }

        // The same s/e/p marker rules as in the EC rows, applied to column 14 for the driver
        // offset and to column 16 for the overridden offset.
        if (row[14].ToLower().Contains("s"))
        {
            sfp.borderGenerationStart = true;
            sfp.borderOffsetAsDefinedByDriverInField__feet = Convert.ToDouble(row[14].ToLower().Replace("(s)", ""));
        }
        else if (row[14].ToLower().Contains("e"))
        {
            sfp.borderGenerationEnd = true;
            sfp.borderOffsetAsDefinedByDriverInField__feet = Convert.ToDouble(row[14].ToLower().Replace("(e)", ""));
        }
        else if (row[14].ToLower().Contains("p"))
        {
            sfp.borderGenerationPaused = true;
            sfp.borderOffsetAsDefinedByDriverInField__feet = Convert.ToDouble(row[14].ToLower().Replace("(p)", ""));
        }
        else
        {
            sfp.borderOffsetAsDefinedByDriverInField__feet = Convert.ToDouble(row[14]);
        }

        //row[16]
        sfp.originalBorderOffsetPassedOverridden = row[16];
        if (row[16].ToLower().Contains("s"))
        {
            sfp.borderGenerationStartOverridden = true;
            sfp.borderOffsetOverridden__feet = Convert.ToDouble(row[16].ToLower().Replace("(s)", ""));
        }
        else if (row[16].ToLower().Contains("e"))
        {
            sfp.borderGenerationEndOverridden = true;
            sfp.borderOffsetOverridden__feet = Convert.ToDouble(row[16].ToLower().Replace("(e)", ""));
        }
        else if (row[16].ToLower().Contains("p"))
        {
            sfp.borderGenerationPausedOverridden = true;
            sfp.borderOffsetOverridden__feet = Convert.ToDouble(row[16].ToLower().Replace("(p)", ""));
        }
        else
        {
            sfp.borderOffsetOverridden__feet = Convert.ToDouble(row[16]);
        }

        sfp.email = row[18];
        if (sfp.email == "?")
        {
            sfp.email = String.Empty;
        }

        sfp.heightofgeoid = row[19];
        sfp.rtkgmod = row[20];

        DetermineIfFarmFieldNeedsToBeAddedToCompleteSpatialMap(sfp.farmName, sfp.fieldName);

        return sfp;
    }

    // DragAndDrop START.
    public void DragOver(IDropInfo dropInfo)
    {
        // Accepts a drag only onto an enabled, visible TextBox, and only for exactly one .shp
        // file. The file can come from the workflow's own file tree, as a FileSystemNode, or from
        // the system shell as a file drop list. Directories and every other case get
        // DragDropEffects.None.
        TextBox visualTarget = dropInfo.VisualTarget as TextBox;
        if (visualTarget != null && visualTarget.IsEnabled && visualTarget.IsVisible)
        {
            FileSystemNode node = dropInfo.Data as FileSystemNode;
            if (node != null)
            {
                if (!node.IsDirectory)
                {
                    string fileExtension = System.IO.Path.GetExtension(node.FilePath);
                    // The extension compare ignores case, so both "a.SHP" and "a.shp" are
                    // accepted.
                    dropInfo.Effects = fileExtension != null && fileExtension.ToLower().Equals(".shp".ToLower()) ? DragDropEffects.Copy : DragDropEffects.None;
                }
                else
                {
                    dropInfo.Effects = DragDropEffects.None;
                }

                return;
            }

            DataObject dataObject = dropInfo.Data as DataObject;
            if (dataObject != null && dataObject.ContainsFileDropList())
            {
                var fileExtensionItems = dataObject.GetFileDropList().Cast<string>();

                // Both conditions must hold: some item ends in .shp and the list holds exactly one
                // item. Two dropped .shp files are refused.
                dropInfo.Effects = fileExtensionItems.Any(item =>
                {
                    string fileExtension = System.IO.Path.GetExtension(item);
                    return fileExtension != null && fileExtension.ToLower().Equals(".shp".ToLower());
                }) && fileExtensionItems.Count() == 1
                    ? DragDropEffects.Copy
                    : DragDropEffects.None;

            }
            else
            {
                dropInfo.Effects = DragDropEffects.None;
            }
        }
        else
        {
            dropInfo.Effects = DragDropEffects.None;
        }
    }


    /// <summary>
    /// Puts the dropped path into the target textbox, shortened to be relative to the field folder,
    /// then loads points from it. Drops that DragOver would refuse are only guarded by the textbox
    /// checks here, and a shell drop uses its first file.
    /// </summary>
    public void Drop(IDropInfo dropInfo)
    {
        TextBox visualTarget = dropInfo.VisualTarget as TextBox;
        if (visualTarget != null && visualTarget.IsEnabled && visualTarget.IsVisible)
        {
            FileSystemNode node = dropInfo.Data as FileSystemNode;
            if (node != null)
            {
                visualTarget.Text = GetSubPath(node.FilePath, _gkFieldFolderPath);
                DragDropOccurred(visualTarget.Text);
                return;
            }

            DataObject dataObject = dropInfo.Data as DataObject;
            if (dataObject != null && dataObject.ContainsFileDropList())
            {
                visualTarget.Text = GetSubPath(dataObject.GetFileDropList()[0], _gkFieldFolderPath);
                DragDropOccurred(visualTarget.Text);
                return;
            }
        }
    }

    /// <summary>
    /// Removes every occurrence of the field folder text from the path, not just a leading one, and
    /// then drops one leading backslash. A path outside the folder comes back unchanged.
    /// </summary>
    private string GetSubPath(string path, string basePath)
    {
        string retPath = path;
        if (basePath != null)
        {
            // The field folder prefix is stripped so the textbox holds a relative path. For
            // example, "C:\SELSAVIO\F1\PointData\a.shp" becomes "PointData\a.shp".
            retPath = path.Replace(_gkFieldFolderPath, "");

            if (retPath.StartsWith(@"\"))
            {
                retPath = retPath.Substring(1);
            }
        }

        return retPath;
    }

    /// <summary>
    /// Resets the farm/field lists and the visible text, loads the shapefile's points into
    /// masterPoints, and redraws both plots labelled as EC data of a shapefile. The plots are
    /// redrawn even when loading fails and only shows an error.
    /// </summary>
    public virtual void DragDropOccurred(string externalReference)
    {
        ListOfFarmFieldsInCompleteSpatialMap.Clear();
        ListOfFarmFieldsInVisibleSpatialMap.Clear();
        VisibleFields = "";

        ProcessShapefileIntoMasterPoints2(externalReference);

        //Updates subtitle and master points
        SpatialPlotModel = updateSpatialPlotModel("Field Representation", "of Shapefile",
            "Longitude", "Latitude", "EC05/EC10", "EC");

        TimePlotModel = updateTimeModel("Time Representation", "of Shapefile",
                "Time", "Electrical Conductivity", "EC05/EC10", "EC");
    }
    
    /// <summary>
    /// When the field selection changes, it takes the new field folder, turns off one-hole-per-file
    /// mode and ticks the save-boundary box if the selected shapefile already exists there. On an
    /// error it shows the message and empties the shapefile path, which raises
    /// ShapeFile_PathChanged in turn.
    /// </summary>
    private void FieldSelection_SelectedFieldChanged_SeeIfBoundaryCanBeLoaded(object sender, EventArgs e)
    {
        _gkFieldFolderPath = _state.FieldSelectorViewModel.GKFieldFolderPath;
        try
        {
            OneHolePerShapefile = false;
            SetSaveBoundaryShapeFileToCheckedIfFileExists();
        }
        catch (Exception ex)
        {
            RunOnUIThread(() =>
            {
                Dialog.showMessageBox(ParentWindow,
                    "Error-HpHW2J8vDacn948868DA " + ex.Message,
                    "Error",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            });
            ShapeFile.Path = String.Empty;
        }
    }

    /// <summary>
    /// Checks the save-boundary box again whenever the shapefile path changes. A failure shows its
    /// message and empties the path.
    /// </summary>
    private void ShapeFile_PathChanged(object? sender, EventArgs e)
    {
        try
        {
            SetSaveBoundaryShapeFileToCheckedIfFileExists();
        }
        catch (Exception ex)
        {
            RunOnUIThread(() =>
            {
                Dialog.showMessageBox(ParentWindow,
                    "Error-77oY3tLc62rCvkKNv7bE " + ex.Message,
                    "Error",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            });
            ShapeFile.Path = String.Empty;
        }
    }

    /// <summary>
    /// The path is joined to the field folder with a backslash. The box is only ever ticked here; a
    /// missing file does not untick it.
    /// </summary>
    private void SetSaveBoundaryShapeFileToCheckedIfFileExists()
    {
        if (File.Exists(_gkFieldFolderPath + "\\" + ShapeFile.Path))
        {
            SaveBoundaryShapeFile.IsChecked = true;
        }
    }

    /// <summary>
    /// Uses the same existence rule as for the main shapefile, but checks the boundary file path.
    /// The error dialog here is shown directly, without RunOnUIThread.
    /// </summary>
    private void BoundaryShapeFile_PathChanged(object? sender, EventArgs e)
    {
        try
        {
            if (File.Exists(_gkFieldFolderPath + "\\" + BoundaryShapeFile.Path))
            {
                SaveBoundaryShapeFile.IsChecked = true;
            }
        }
        catch (Exception ex)
        {
            Dialog.showMessageBox(ParentWindow,
                    "Error-idW58n56AUevv94Mjogz " + ex.Message,
                    "Error",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            BoundaryShapeFile.Path = String.Empty;
        }
    }

    /// <summary>
    /// Removes the three handlers that Load attached, so the field selector does not keep this
    /// instance alive after disposal. The null checks cover a Load that never ran or whose
    /// background task had not yet created the selectors.
    /// </summary>
    public override void Dispose()
    {
        if (_state != null)
        {
            _state.FieldSelectorViewModel.SelectedFieldChanged -= FieldSelection_SelectedFieldChanged_SeeIfBoundaryCanBeLoaded;
        }
        if (ShapeFile != null)
        {
            ShapeFile.PathChanged -= ShapeFile_PathChanged;
        }
        if (BoundaryShapeFile != null)
        {
            BoundaryShapeFile.PathChanged -= BoundaryShapeFile_PathChanged;
        }
        base.Dispose();
    }
    // DragAndDrop END.
    public string CommitButtonText
    {
        // Starts as "RUN" and reads "Working..." while ProcessCommitCommand runs; it is set back
        // to "RUN" on the successful path.
        get { return _commitButtonText; }
        set
        {
            _commitButtonText = value;
            RaisePropertyChanged("CommitButtonText");
        }
    }
    private string _commitButtonText = "RUN";

    /// <summary>
    /// Exposes the controller configured in SetupECMapsControllerBindings. Replacing it drops those
    /// bindings unless they are set up again.
    /// </summary>
    public PlotController ECMapsPlotController
    {
        get { return _ECMapsController; }
        set
        {
            _ECMapsController = value;
            RaisePropertyChanged("ECMapsPlotController");
        }
    }

    public PlotModel SpatialPlotModel
    {
        get { return spatialPlotModel; }
        set
        {
            spatialPlotModel = value;
            RaisePropertyChanged("SpatialPlotModel");
        }
    }

    private PlotModel spatialPlotModel;

    public PlotModel TimePlotModel
    {
        get { return timePlotModel; }
        set
        {
            timePlotModel = value;
            RaisePropertyChanged("TimePlotModel");
        }
    }

    private PlotModel timePlotModel;

    /// <summary>
    /// When ticked, commit writes NewBorderOffset__feet into each point's overridden offset. The
    /// same flag is also passed to the shapefile point processor.
    /// </summary>
    public bool ConfirmBorderOverrideCheckbox
    {
        get { return _confirmBorderOverrideCheckbox; }
        set
        {
            _confirmBorderOverrideCheckbox = value;
            RaisePropertyChanged("ConfirmBorderOverrideCheckbox");
        }
    }
    private bool _confirmBorderOverrideCheckbox;
    public bool SpatialWindowOnly
    {
        get { return _spatialWindowOnly; }
        set
        {
            _spatialWindowOnly = value;
            RaisePropertyChanged("SpatialWindowOnly");
        }
    }
    private bool _spatialWindowOnly;

    public bool SaveAlphaShapefileCheckbox
    {
        get { return _saveAlphaShapefileCheckbox; }
        set
        {
            _saveAlphaShapefileCheckbox = value;
            RaisePropertyChanged("SaveAlphaShapefileCheckbox");
        }
    }

    private bool _saveAlphaShapefileCheckbox;

    public bool SaveManualBorderShapefileCheckbox
    {
        get { return _saveManualBorderShapefileCheckbox; }
        set
        {
            _saveManualBorderShapefileCheckbox = value;
            RaisePropertyChanged("SaveManualBorderShapefileCheckbox");
        }
    }
    private bool _saveManualBorderShapefileCheckbox;
    /// <summary>
    /// Chooses how boundary generation saves borders: one polygon file per border when true, or all
    /// borders through the border converter in one file when false. A field change resets it to
    /// false.
    /// </summary>
    public bool OneHolePerShapefile
    {
        get { return _oneHolePerShapefile; }
        set
        {
            _oneHolePerShapefile = value;
            RaisePropertyChanged("OneHolePerShapefile");
        }
    }
    private bool _oneHolePerShapefile;

    public Visibility ExportSHPECButtonVisible
    {
        get { return _exportSHPECButtonVisible; }
        set
        {
            _exportSHPECButtonVisible = value;
            RaisePropertyChanged("ExportSHPECButtonVisible");
        }
    }
    private Visibility _exportSHPECButtonVisible;

    public Visibility ExportSHPRTKButtonVisible
    {
        get { return _exportSHPRTKButtonVisible; }
        set
        {
            _exportSHPRTKButtonVisible = value;
            RaisePropertyChanged("ExportSHPRTKButtonVisible");
        }
    }
    private Visibility _exportSHPRTKButtonVisible;

    public string SaveManualBorderShapefileFileName
    {
        get { return _saveManualBorderShapefileFileName; }
        set
        {
            _saveManualBorderShapefileFileName = value;
            RaisePropertyChanged("SaveManualBorderShapefileFileName");
        }
    }
    private string _saveManualBorderShapefileFileName;


    /// <summary>
    /// Loads points from a shapefile into masterPoints. A real path in the point shapefile textbox
    /// takes priority over the dropped path. A processor result of 0 points and any exception are
    /// both reported in a dialog and not rethrown.
    /// </summary>
    public void ProcessShapefileIntoMasterPoints2(string externalReference)
    {
        try
        {
            //The point shapefile textbox holds a real path only if it is neither empty nor the default text.
            bool havePointShapefile = !String.IsNullOrWhiteSpace(PointShapefile) && PointShapefile != _pointShapefileDefaultText;

            //If external reference is null, it means that the drag and drop occured internally.
            bool isInternalDrop = externalReference == null;

            // Returns without doing anything only when there is no typed path and no dropped path.
            // Drop always passes the textbox text, so calls from there get past this check.
            if (!havePointShapefile && isInternalDrop)
            {
                return;
            }

            // A path typed into the textbox wins over the dropped path. Either way a relative path
            // is taken as relative to the field folder.
            string fullPath = havePointShapefile ? PointShapefile : externalReference;

            //Processes the shapefile
            if (ShapeFileToMasterPointProcessor.ProcessShapefileIntoMasterPoints(System.IO.Path.IsPathRooted(fullPath) ? fullPath : _gkFieldFolderPath + "\\" + fullPath, masterPoints,
                    NewBorderOffset__feet, ConfirmBorderOverrideCheckbox) == 0)
            {
                // A result of 0 means the file held no points. The dialog asks the user to choose
                // another shapefile.
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow,
                        "The shapefile to be processed contains no points, please choose another shapefile.", "Error",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                });
            }
        }
        catch (Exception)
        {
            // Any failure while reading the shapefile is reported with one generic message; the
            // exception details are not shown.
            RunOnUIThread(() =>
            {
                Dialog.showMessageBox(ParentWindow, "The shapefile failed to load, please choose another shapefile.", "Error",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            });
        }
    }

    /// <summary>
    /// Opens a save dialog for a .shp file and returns the chosen path, or null when the user
    /// cancels. The suggested name comes from the spatial plot's subtitle, so SpatialPlotModel must
    /// already be set.
    /// </summary>
    public string GetShapefileSaveName()
    {
        SaveFileDialog dialog = new SaveFileDialog();
        dialog.Filter = "Shapefile|*.shp";
        dialog.Title = "Export Shapefile...";

        string saveFolderPath = _gkFieldFolderPath;
        string mapsDataFolderPath = saveFolderPath + @"\PointData";
        // Starts in the field's PointData subfolder when it exists, otherwise in the field folder
        // itself.
        dialog.InitialDirectory = Directory.Exists(mapsDataFolderPath) ? mapsDataFolderPath : saveFolderPath;

        if (Directory.Exists(_gkFieldFolderPath + "\\"))
        {
            dialog.DefaultExt = ".shp";
        }

        // The subtitle is made safe for file names; for example, "SB7North - Lot 7 (RTK)" is
        // suggested with ".shp" appended.
        dialog.FileName = FileNameCompatibility.MakeThisFileNameAcceptableToAllOperatingSystems(SpatialPlotModel.Subtitle + ".shp");
        return dialog.ShowDialog() == true ? dialog.FileName : null;
    }

    /// <summary>
    /// The RTK export command is created on first use and cached, so the same instance is returned
    /// on every later read.
    /// </summary>
    private ICommand _exportSHPRTKButtonCommand;
    public ICommand ExportSHPRTKButtonCommand
    {
        get
        {
            return _exportSHPRTKButtonCommand ?? (_exportSHPRTKButtonCommand = new DelegateCommand(() =>
            {
                try
                {
                    UpdateStatusMessage("Exporting RTK SHP...");
                    string fileName = this.GetShapefileSaveName();
                    if (fileName != null)
                    {
                        _ECMapsRtkShapeFileExporter.Export(fileName, masterPoints);
                    }

                    UpdateStatusMessage("Exporting RTK SHP...All done.");
                }
                catch (Exception ex)
                {
                    _Logger?.LogError($"RTK SHP Export button error: {ex}");
                }
            }));
        }
    }

    /// <summary>
    /// Each read of this property returns a new command. It marks setup mode, reloads the farm
    /// fields for the current day range and selects the first entry of the filtered list.
    /// </summary>
    public ICommand RefreshLorbebexFarmFieldButtonCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                _setupFormMode = true;
                UpdateStatusMessage("Refreshing Lorbebex/Farm/Field list...");
                // The reload is started without await, so the selection lines below run as soon as
                // the reload first yields.
                this.PopulateAllLorbebexFarmFieldsAsyncTask2(_clientDeviceUser, HowManyDaysToGoBack);
                if (LorbebexFarmFieldsFiltered.Count <= 0)
                {
                    SelectedLorbebexFarmField = "No Field Available";
                }
                else
                {
                    SelectedLorbebexFarmField = LorbebexFarmFieldsFiltered[0];
                }

                if (LorbebexFarmFieldsFiltered.Count > 0)
                {
                    SelectedLorbebexFarmField = LorbebexFarmFieldsFiltered[0];
                }
                else
                {
                    SelectedLorbebexFarmField = "None in database!";
                }

                TimeStamped.WriteLine($"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Refreshing Lorbebex/Farm/Field list...All done.");
                UpdateStatusMessage("Refreshing Lorbebex/Farm/Field list...All done.");
                _setupFormMode = false;
            });
        }
    }


    /// <summary>
    /// Exports masterPoints as an EC shapefile to the chosen path. A cancelled dialog only updates
    /// the status, and errors are logged without a dialog.
    /// </summary>
    public ICommand ExportSHPECButtonCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                try
                {
                    UpdateStatusMessage($"Exporting EC SHP...");
                    string fileName = this.GetShapefileSaveName();
                    if (fileName != null)
                    {
                        _ECMapsEcShapeFileExporter.Export(fileName, masterPoints);
                        UpdateStatusMessage($"Exporting EC SHP... Complete.");
                    }
                    else
                    {
                        UpdateStatusMessage("Exporting EC SHP cancelled.");
                    }

                }
                catch (Exception ex)
                {
                    _Logger?.LogError($"EC SHP Export button error: {ex}");
                }
            });
        }
    }

    /// <summary>
    /// Created at the end of Load; until then the view has no commit command to bind.
    /// </summary>
    public IAsyncCommand CommitCommand { get; private set; }

    /// <summary>
    /// Allows only one commit at a time: the command stays disabled while
    /// IsCancelable_CommitCommand is true.
    /// </summary>
    private bool CanExecuteCommitCommand()
    {
        return !IsCancelable_CommitCommand;
    }

    /// <summary>
    /// The flags are reset in finally, so the command becomes available again even if processing
    /// throws.
    /// </summary>
    private async Task ExecuteCommitCommandAsync()
    {
        try
        {
            IsCancelable_CommitCommand = true;
            await ProcessCommitCommandAsync();
        }
        finally
        {
            _isCancelling_CommitCommand = false;
            IsCancelable_CommitCommand = false;
        }
    }

    private bool _isCancelling_CommitCommand;

    private bool _isCancelable_CommitCommand;
    public bool IsCancelable_CommitCommand
    {
        get { return _isCancelable_CommitCommand; }
        set
        {
            _isCancelable_CommitCommand = value;
            RaisePropertyChanged("IsCancelable_CommitCommand");
        }
    }


    /// <summary>
    /// Moves the commit work to the thread pool; the work uses RunOnUIThread whenever it shows
    /// dialogs.
    /// </summary>
    public Task ProcessCommitCommandAsync()
    {
        return Task.Run(async () => { return await ProcessCommitCommand(); });
    }

    /// <summary>
    /// Commits the loaded points. It checks that points exist, applies the offset override, writes
    /// the boundary shapefile if asked, and sends each point's corrected EC values to the server.
    /// It returns false for no points or an unclosed shape, and true otherwise, including after
    /// other errors that it shows in a dialog.
    /// </summary>
    public async Task<bool> ProcessCommitCommand()
    {
        try
        {
            UpdateStatusMessage("Border Generation starting...");
            CommitButtonText = "Working...";

            TimeStamped.WriteLine(
                $"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Starting.");
            _Logger?.LogTrace("ProcessCommitCommand: Beginning COMMIT.");

            // With no points the method shows a message and stops before anything is changed or
            // sent.
            if (masterPoints.Count == 0)
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, "You have not loaded any points to commit.", "Error",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                });
                return false;
            }

            UpdateStatusMessage("Waiting on Question.");



            //Transfers new border offset as user specified to points
            foreach (LorbebexFieldPoint pt in masterPoints)
            {
                // Only points that have a driver offset take the override. NaN and double.MinValue
                // both mean no offset. For example, with the box ticked and NewBorderOffset__feet
                // at -10, every point whose driver offset is 5 or 0 gets an overridden offset of
                // -10.
                if (!double.IsNaN(pt.borderOffsetAsDefinedByDriverInField__feet) && pt.borderOffsetAsDefinedByDriverInField__feet != double.MinValue)
                {
                    if (ConfirmBorderOverrideCheckbox)
                    {
                        pt.borderOffsetOverridden__feet = NewBorderOffset__feet;
                    }
                }
            }

            //Creates 'per definitional by driver' boundary files, as wanted by ECMaps-RTK
            if (SaveManualBorderShapefileCheckbox)
            {
                // Boundary generation runs before the values are sent, and it may add start/end
                // markers to masterPoints. An exception from it skips the server commit and
                // reaches the catch below.
                UpdateStatusMessage("Generating Boundary Shapefile...");
                await TryGenerateManuallyDefinedByDriverLorbebexBoundaryShapefile(OneHolePerShapefile, _ServerConnection, masterPoints, SaveManualBorderShapefileFileName, _gkFieldFolderPath, _clientDeviceUser);
            }

            UpdateStatusMessage("Collating points.");

            //Collate to json
            List<JSONCorrectedECs> jsonCorrectedECsList = new List<JSONCorrectedECs>();
            // One JSON entry per point in masterPoints order. Validity comes from the 05 flag
            // only, and the point id ties each entry to its server row.
            foreach (var pt in masterPoints)
            {
                JSONCorrectedECs jCorrectedECs = new JSONCorrectedECs
                {
                    pointIsValid = pt.point05Valid,
                    conductivity05comp = pt.compensated_ec05,
                    conductivity10comp = pt.compensated_ec10,
                    lorbebexpointid = pt.lorbebexpointid
                };
                jsonCorrectedECsList.Add(jCorrectedECs);
            }

            //Save to server
            await CommitLorbebexCorrectedECValuesRequest.CommitCorrectedECValues(_ServerConnection, jsonCorrectedECsList);

            CommitButtonText = "RUN";
            UpdateStatusMessage("Boundary Generation Complete.");
        }
        catch (Exception ex)
        {
            // This one message is matched by its exact text to give advice about the alpha value;
            // every other exception shows its own message.
            if (ex.Message == "Shape file is not closed.")
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow,
                        "The shapefile that was generated is not 'closed'. What that means is that the alpha number needs to be increased (so bigger distance between lorbebex points is allowed). Try again with a larger alpha.",
                        "Error",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                });
                return false;
            }

            RunOnUIThread(() =>
            {
                Dialog.showMessageBox(ParentWindow, ex.Message, "Error", MessageBoxButton.OK,
                    MessageBoxImage.Error);
            });
        }
        return true;
    }

    /// <summary>
    /// Shows every error and warning that boundary generation returns, each in its own dialog. An
    /// exception is shown with its stack trace and then rethrown, so ProcessCommitCommand also
    /// shows it a second time.
    /// </summary>
    private async Task TryGenerateManuallyDefinedByDriverLorbebexBoundaryShapefile(bool makeOneHolePerShapefile, 
                                                                                    MELLAREXServerConnection serverConnection, 
                                                                                    List<LorbebexFieldPoint> masterPoints, 
                                                                                    string saveManualBorderShapefileFileName, 
                                                                                    string gkFieldFolderPath,
                                                                                    IClientDeviceUser clientDeviceUser)
    {
        try
        {
            foreach (BoundaryGeneratorError boundaryGeneratorError in await generateManuallyDefinedByDriverLorbebexBoundaryShapefile(makeOneHolePerShapefile, serverConnection, masterPoints, saveManualBorderShapefileFileName, gkFieldFolderPath, clientDeviceUser))
            {
                RunOnUIThread(() =>
                {
                    // Warnings and errors differ only in the dialog title; both use the error
                    // icon.
                    string messageType = boundaryGeneratorError.Warning ? "Warning" : "Error";
                    Dialog.showMessageBox(ParentWindow, boundaryGeneratorError.ErrorMessage, messageType,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                });
            }
        }
        catch (Exception ex)
        {
            RunOnUIThread(() =>
            {
                Dialog.showMessageBox(ParentWindow, "Exception: " + ex.Message + "," + ex.StackTrace, "Error",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            });
            throw ex;
        }
    }

    /// <summary>
    /// Turns the driver's border markers in masterPoints into polygon shapefiles and returns the
    /// problems found. With no manual border points it writes nothing and returns one error.
    /// Missing start or end markers are filled in and reported as warnings.
    /// </summary>
    private async Task<List<BoundaryGeneratorError>> generateManuallyDefinedByDriverLorbebexBoundaryShapefile(bool makeOneHolePerShapefile, MELLAREXServerConnection serverConnection, List<LorbebexFieldPoint> masterPoints, string saveManualBorderShapefileFileName, string gkFieldFolderPath, IClientDeviceUser clientDeviceUser)
    {
        List<BoundaryGeneratorError> retval = new List<BoundaryGeneratorError>();
        // The stats are computed once, before any markers are added below, so the checks that
        // follow see the markers exactly as they were loaded.
        var boundaryStats = BoundaryStatsCalculator.Calculate(masterPoints);
        List<List<LorbebexFieldPoint>> outer_boundaryPoints;

        if (!boundaryStats.HaveManualBoundaryPoints)
        {
            string message =
                "There are no manually defined boundary points for this field, so the manual boundary cannot be made. Please uncheck the 'make manual border' command and retry.";
            retval.Add(new BoundaryGeneratorError(message));
            return retval;
        }

        if (!boundaryStats.HaveStartedAtLeastOnce)
        {
            foreach (LorbebexFieldPoint pt in masterPoints)
            {
                // The first point whose raw offset text is not "NaN" becomes the start. The
                // comparison is with the original cell text, so any other text, including an empty
                // one, counts as a border recording.
                if (pt.originalBorderOffsetPassed != "NaN")
                {
                    pt.borderGenerationStart = true;
                    break;
                }
            }

            string message =
                "In the time series passed, I never received a 'start' marker, so I made the first border recording look like the 'start' point. This might not be right. It might be possible that someone recorded an earlier part of this field with a different name, maybe those points haven't been processed into the database yet, or something else.";
            retval.Add(new BoundaryGeneratorError(true, message));
        }

        if (!boundaryStats.HaveEndedAtLeastOnce)
        {
            // Reversing the list lets the same forward scan find the last border recording. The
            // second Reverse puts masterPoints back in time order, which the plots, the export and
            // the commit depend on.
            masterPoints.Reverse();
            foreach (LorbebexFieldPoint pt in masterPoints)
            {
                if (pt.originalBorderOffsetPassed != "NaN")
                {
                    pt.borderGenerationEnd = true;
                    break;
                }
            }
            masterPoints.Reverse();

            string message =
                "In the time series passed, I never received an 'end' marker, so I made the last border recording look like the 'end' point. This might not be right. It might be possible that someone recorded an earlier part of this field with a different name, maybe those points haven't been processed into the database yet, or something else.";
            retval.Add(new BoundaryGeneratorError(true, message));
        }

        // The borders are extracted only after the start and end markers have been completed.
        outer_boundaryPoints = BorderExtractor.GetBorders(masterPoints);

        for (int pSet = 0; pSet < outer_boundaryPoints.Count; pSet++)
        {
            //Too few points exist in this set to be used to make a SHP
            if (outer_boundaryPoints[pSet].Count < 5)
            {
                // Sets of fewer than 5 points are removed, and the index steps back so the element
                // that moves into this slot is checked too. For example, sizes [3, 10, 4] become
                // [10].
                outer_boundaryPoints.RemoveAt(pSet);
                pSet--;
            }
        }

        // In one-hole mode, a single border is saved under the configured name and several borders
        // get numbered names. If every set was removed above, nothing is written.
        if (makeOneHolePerShapefile)
        {
            if (outer_boundaryPoints.Count == 1)
            {
                foreach (List<LorbebexFieldPoint> pSet in outer_boundaryPoints)
                {
                    List<GridPoint> boundaryPointsForOuterBoundaryShpFile = new List<GridPoint>();
                    foreach (LorbebexFieldPoint pt in pSet)
                    {
                        GridPoint gp0 = new GridPoint(pt.lon, pt.lat, 0);
                        gp0.XGPS = pt.lon;
                        gp0.YGPS = pt.lat;
                        boundaryPointsForOuterBoundaryShpFile.Add(gp0);
                    }

                    ShapeFile sf = new ShapeFile();
                    sf.ShapeType = CropRecordsPCL.GIS.ShapeType.Polygon;
                    sf.Make4326BoundaryFromPredefinedPoints(boundaryPointsForOuterBoundaryShpFile);

                    string shpfilepath = gkFieldFolderPath + "\\" + saveManualBorderShapefileFileName;
                    // An existing file is overwritten only after the user answers Yes. The answer
                    // is read after RunOnUIThread returns, so it depends on the dialog having
                    // closed by then.
                    if (File.Exists(shpfilepath))
                    {
                        bool okToOverwriteShapeFile = false;
                        RunOnUIThread(() =>
                        {
                            okToOverwriteShapeFile = Dialog.showMessageBox(ParentWindow,
                                "The file " + shpfilepath + " already exists. Overwrite?",
                                "File Exists. Overwrite?",
                                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
                        });
                        if (okToOverwriteShapeFile)
                        {
                            await sf.SavePolygonShapefileToFile(_ICRIO, new CropRecordsPCL.Models.FilePathApp((shpfilepath)), serverConnection);
                        }
                    }
                    else
                    {
                        await sf.SavePolygonShapefileToFile(_ICRIO, new CropRecordsPCL.Models.FilePathApp(shpfilepath), serverConnection);
                    }
                }
            }
            else if (outer_boundaryPoints.Count > 1)
            {
                // Numbering starts at 1 and goes up by one per saved border, including borders
                // whose overwrite was declined.
                int shapeNumber = 1;
                foreach (List<LorbebexFieldPoint> pSet in outer_boundaryPoints)
                {
                    List<GridPoint> boundaryPointsForOuterBoundaryShpFile = new List<GridPoint>();
                    foreach (LorbebexFieldPoint pt in pSet)
                    {
                        GridPoint gp0 = new GridPoint(pt.lon, pt.lat, 0);
                        gp0.XGPS = pt.lon;
                        gp0.YGPS = pt.lat;
                        boundaryPointsForOuterBoundaryShpFile.Add(gp0);
                    }

                    ShapeFile sf = new ShapeFile();
                    sf.ShapeType = CropRecordsPCL.GIS.ShapeType.Polygon;
                    sf.Make4326BoundaryFromPredefinedPoints(boundaryPointsForOuterBoundaryShpFile);

                    // The number goes before the extension. For example, the default
                    // "MapsData\Boundary-1.shp" gives "MapsData\Boundary-1-1.shp" and
                    // "MapsData\Boundary-1-2.shp".
                    string shapefilename = saveManualBorderShapefileFileName.Replace(".shp", $"-{shapeNumber}.shp");
                    string shpfilepath = gkFieldFolderPath + "\\" + shapefilename;
                    if (File.Exists(shpfilepath))
                    {
                        bool okToOverwriteShapeFile = false;
                        RunOnUIThread(() =>
                        {
                            okToOverwriteShapeFile = Dialog.showMessageBox(ParentWindow,
                                "The file " + shpfilepath + " already exists. Overwrite?",
                                "File Exists. Overwrite?",
                                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
                        });
                        if (okToOverwriteShapeFile)
                        {
                            await sf.SavePolygonShapefileToFile(_ICRIO, new CropRecordsPCL.Models.FilePathApp((shpfilepath)), serverConnection);
                        }
                    }
                    else
                    {
                        await sf.SavePolygonShapefileToFile(_ICRIO, new CropRecordsPCL.Models.FilePathApp(shpfilepath), serverConnection);
                    }
                    shapeNumber++;
                }
            }
        }
        else
        {
            // Outside one-hole mode, all remaining borders go to the converter together under the
            // single configured name.
            string shpfilepath = gkFieldFolderPath + "\\" + saveManualBorderShapefileFileName;
            if (shpFileDoesntExistOrIsOkToOverwrite(shpfilepath))
            {
                await _BorderToShpConverter1.ExportBordersAsShapeFile(outer_boundaryPoints, shpfilepath);
            }
        }

        return retval;

    }
    /// <summary>
    /// Returns true when the file is absent or the user agrees to overwrite it. The answer set
    /// inside the RunOnUIThread callback is read after that call returns.
    /// </summary>
    private bool shpFileDoesntExistOrIsOkToOverwrite(string shpfilepath)
    {
        bool shpFileAlreadyExists = File.Exists(shpfilepath);
        bool okToOverwriteShapeFile = false;
        if (shpFileAlreadyExists)
        {
            RunOnUIThread(() =>
            {
                okToOverwriteShapeFile = Dialog.showMessageBox(ParentWindow,
                    "The file " + shpfilepath + " already exists. Overwrite?",
                    "File Exists. Overwrite?",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
            });
        }

        bool result = !shpFileAlreadyExists || okToOverwriteShapeFile;
        return result;
    }
    /// <summary>
    /// Selecting a list row starts a background fetch of that farm field's points. Header rows and
    /// anything else that does not parse as "Farm: Field (Source)" are ignored, as is any selection
    /// made while _setupFormMode is set.
    /// </summary>
    public string SelectedLorbebexFarmField
    {
        get { return _selectedLorbebexFarmField; }
        set
        {
            _selectedLorbebexFarmField = value;
            RaisePropertyChanged("SelectedLorbebexFarmField");
            ShowECDataLoadingSpinner = true;
            // The task is not awaited. The flag and the parsing are evaluated when the task runs,
            // not when the property is set.
            Task.Run(async () =>
            {
                if (_setupFormMode) 
                {
                    ShowECDataLoadingSpinner = false;
                    return;
                }

                // These patterns undo the "Farm: Field (SRC)" format built in
                // AddFarmFieldToLorbebexFarmFieldsFilteredList. For example, "North: Lot 7 (RTK)"
                // gives farm "North", field "Lot 7" and source "RTK". The header line "N fields
                // found..." does not match, so it stops at the empty check below.
                var farm = SimpleRegex.firstGroupMatchJustLikeInPerlNoError(_selectedLorbebexFarmField, "(.+?)\\: .*");
                // The farm is everything before the first ": ". The field is greedy and stops at
                // the last " (", and the source is the last bracketed group. For example, "North:
                // Lot (A) (EC)" gives farm "North", field "Lot (A)" and source "EC".
                var @field = SimpleRegex.firstGroupMatchJustLikeInPerlNoError(_selectedLorbebexFarmField, ".+?\\: (.+) \\(.+");
                var source = SimpleRegex.firstGroupMatchJustLikeInPerlNoError(_selectedLorbebexFarmField, ".+\\: .+ \\((.+)\\)");

                if (string.IsNullOrEmpty(farm) || string.IsNullOrEmpty(@field) || string.IsNullOrEmpty(source))
                {
                    TimeStamped.WriteLine(
                        $"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Not updating list - something went wrong with parsing text.");
                    TimeStamped.WriteLine(
                        $"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Farm: " + farm + ".");
                    TimeStamped.WriteLine(
                        $"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Field: " + @field + ".");
                    TimeStamped.WriteLine(
                        $"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Source: " + source +
                        ".");
                    ShowECDataLoadingSpinner = false;
                    return;
                }

                // Exactly one export button is made visible, the one matching the source; the
                // other is hidden.
                bool sourceTypeSet = false;
                //ECMaps Display buttons change based on the data.
                if (source == "EC")
                {
                    sourceTypeSet = true;
                    ExportSHPECButtonVisible = Visibility.Visible;
                }
                else
                {
                    ExportSHPECButtonVisible = Visibility.Hidden;
                }
                if (source == "RTK")
                {
                    sourceTypeSet = true;
                    ExportSHPRTKButtonVisible = Visibility.Visible;
                }
                else
                {
                    ExportSHPRTKButtonVisible = Visibility.Hidden;
                }

                if (!sourceTypeSet)
                {
                    throw new Exception("I don't know what field source this is for " + _selectedLorbebexFarmField);
                }

                DateTime end = DateTime.UtcNow;

                // HowManyDaysToGoBack must hold an integer here. For example, "30" sets start to
                // 30 days before the current UTC time, and end is the current UTC time.
                DateTime start = end.AddDays(Convert.ToInt32(HowManyDaysToGoBack) * -1);
                // Passes SelectedLorbebex only for the subtitle; the server request is keyed by
                // farm, field, source and the time range.
                await UpdateGraphPointsWithFarmField(farm, @field, source, SelectedLorbebex, start, end);

                RunOnUIThread(async () =>
                {
                    ShowECDataLoadingSpinner = false;
                });
            });
        }
    }
    private string _selectedLorbebexFarmField;

    /// <summary>
    /// Kept as a string because it is bound to the day choices list. Integer parsing happens where
    /// it is used.
    /// </summary>
    public string HowManyDaysToGoBack
    {
        get { return _howManyDaysToGoBack; }
        set
        {
            _howManyDaysToGoBack = value;
            RaisePropertyChanged("HowManyDaysToGoBack");
        }
    }

    private string _howManyDaysToGoBack;

    /// <summary>
    /// Null is ignored, so clearing a combo box keeps the previous name. Any other value rebuilds
    /// the filtered list and selects its first row under setup mode.
    /// </summary>
    public string SelectedLorbebex
    {
        get { return _selectedLorbebex; }
        set
        {
            if (value == null)
            {
                return;
            }

            _selectedLorbebex = value;

            UpdateLorbebexFarmFieldFilteredList();

            // Setting setup mode here stops the selection change from fetching points. The list
            // always starts with a header row, so the first branch is the one taken.
            _setupFormMode = true;
            if (LorbebexFarmFieldsFiltered.Count > 0)
            {
                SelectedLorbebexFarmField = LorbebexFarmFieldsFiltered[0];
            }
            else
            {
                SelectedLorbebexFarmField = "None in database!";
            }
            _setupFormMode = false;

            RaisePropertyChanged("SelectedLorbebex");
        }

    }
    private string _selectedLorbebex;

    /// <summary>
    /// Rebuilds LorbebexFarmFieldsFiltered in two passes over the master list: the first counts the
    /// matches for the header and the second adds their rows. For example, 3 matches with one blank
    /// farm and field give "3 fields found. Choose below:" followed by 2 rows.
    /// </summary>
    public void UpdateLorbebexFarmFieldFilteredList()
    {
        LorbebexFarmFieldsFiltered.Clear();
        int ffCount = 0;

        if (_selectedLorbebex != null)
        {
            foreach (FarmField ff in masterFarmFieldsFromLorbebex)
            {
                if (ff.Lorbebex == _selectedLorbebex)
                {
                    ffCount++;
                }
            }
        }

        // With no matches the header omits "Choose below:", and no rows follow it.
        if (ffCount == 0)
        {
            LorbebexFarmFieldsFiltered.Add($"{ffCount} fields found.");
        }
        else
        {
            LorbebexFarmFieldsFiltered.Add($"{ffCount} fields found. Choose below:");
        }

        if (_selectedLorbebex != null)
        {
            foreach (FarmField ff in masterFarmFieldsFromLorbebex)
            {
                if (ff.Lorbebex == _selectedLorbebex)
                {
                    AddFarmFieldToLorbebexFarmFieldsFilteredList(ff);
                }
            }
        }
    }

    public string VisibleFields
    {
        get { return _visibleFields; }
        set
        {
            _visibleFields = value;
            RaisePropertyChanged("VisibleFields");
        }
    }
    private string _visibleFields;

    public string VisibleBorderOffsets
    {
        get { return _visibleBorderOffsets; }
        set
        {
            _visibleBorderOffsets = value;
            RaisePropertyChanged("VisibleBorderOffsets");
        }
    }
    private string _visibleBorderOffsets;

    /// <summary>
    /// Stored in feet. It starts at -10 and is applied only when the override checkbox is ticked.
    /// </summary>
    public double NewBorderOffset__feet

    {
        get { return _newBorderOffset__feet; }
        set
        {
            _newBorderOffset__feet = value;
            RaisePropertyChanged("NewBorderOffset__feet");
        }
    }
    private double _newBorderOffset__feet;

    public string ModelTipText
    {
        get { return _modelTipText; }
        set
        {
            _modelTipText = value;
            RaisePropertyChanged("ModelTipText");
        }
    }
    private string _modelTipText;

    /// <summary>
    /// Writes to the workflow's shared status, so it needs _state, which Load sets.
    /// </summary>
    private void UpdateStatusMessage(string statusMessage)
    {
        _state.Status.StatusMessage = statusMessage;
    }
    /// <summary>
    /// ClearGrids is empty in this class, so ResetPage only blanks the status message.
    /// </summary>
    private void ResetPage()
    {
        ClearGrids();
        UpdateStatusMessage(string.Empty);
    }
    protected override void ClearGrids()
    {
    }

    /// <summary>
    /// Set to true whenever a farm field row is selected, and set back to false by the background
    /// task when it stops early or finishes loading points.
    /// </summary>
    public bool ShowECDataLoadingSpinner
    {
        get
        {
            return _showECDataLoadingSpinner;
        }

        set
        {
            _showECDataLoadingSpinner = value;
            RaisePropertyChanged("ShowECDataLoadingSpinner");
        }
    }
}
