/*
 * Backs a workflow tab of miscellaneous grid operations for the field chosen in the shared field
 * selector. Load must run first. It stores the workflow state, builds the file-selection and
 * checkbox objects, and subscribes to field-selector and path-change events. Every command and
 * handler then builds file paths by joining the selected field folder, a backslash and a relative
 * path held by one of those objects. Commands load grids and transform them through static grid
 * helpers or generators from the service provider. They save results and report progress through
 * the shared status message and dialogs marshalled by RunOnUIThread. A salinity grid loaded when
 * its path changes is kept in a field and read later by the cutoff setters and the zone 9/10
 * command.
 */
using DalbeZo.Helper;
using DalbeZo.Views.FieldFileSelector;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.SwatMaps.WorkFlow;
using CropRecordsSwatMapsVectorized;
using CropRecordsWPF;
using GongSolutions.Wpf.DragDrop;
using Microsoft.Extensions.DependencyInjection;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Image = System.Windows.Controls.Image;
using Grid = CropRecordsPCL.GIS.SurferGrid.Grid;


namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

/// <summary>
/// Also the drag-and-drop target for the tab's text boxes, which accepts a single .grd file and
/// writes its path relative to the field folder into the box.
/// </summary>
[SRDITransient]
public class SWATMapsWorkFlowMisc(ECShapeFileLoader ecShapeFileLoader, GridCorrelation_Manager gridCorrelationManager, IServiceProvider serviceProvider) : SWATMapsWorkFlowBase, IDropTarget
{
    
    #region Private Vars
    /// <summary>
    /// Injected services are held in fields because the command lambdas run later, long after
    /// construction.
    /// </summary>
    ECShapeFileLoader _ecShapeFileLoader = ecShapeFileLoader;
    GridCorrelation_Manager _gridCorrelationManager = gridCorrelationManager;
    /// <summary>
    /// Used to resolve a fresh SwatMapsGenerator and a land-form exporter each time the LMF command
    /// runs.
    /// </summary>
    private readonly IServiceProvider _serviceProvider = serviceProvider;

    private string _boundaryShapeFile = "C:\\G\\Data-Sample\\2019\\0116 3 Types of Shape File\\EM 38 UTM 13\\Lorbebex6_20181105.shp";
    /// <summary>
    /// Default inputs for Correlate2GridsCommand. Unlike most paths here, they are used as absolute
    /// paths and never joined to the field folder.
    /// </summary>
    private string _correlate2GridsFile0 =
        "C:\\GKData\\precsion ag results\\Sample Grower\\1 Lens\\MapsData\\EC Deep.grd";
    private string _correlate2GridsFile1 =
        "C:\\GKData\\precsion ag results\\Sample Grower\\1 Lens\\MapsData\\EC Shallow.grd";
    private string _determineTypeOfShapeFile = "C:\\G\\Data-Sample\\2019\\0116 3 Types of Shape File\\EM 38 UTM 13\\Lorbebex6_20181105.shp";
    private string _elevationGridFile = "";
    /// <summary>
    /// Absolute shapefile path read by LoadECShapeFileCommand together with the UTM zone string
    /// below.
    /// </summary>
    private string _ecShapeFile = @"C:\GKData-ObvaTraFiles\GK_Data\precsion ag results\Sample Grower\EM 38 UTM 13\Lorbebex6_20181105.shp";
    private string _ecShapeFileUTMZone = @"13U";

    /// <summary>
    /// Cutoffs shown on the form. The setters copy the value into the matching "really use" field,
    /// so an edit by the user takes effect at once.
    /// </summary>
    private double _zone09CutoffToDisplayOnForm;
    private double _zone10CutoffToDisplayOnForm;

    /// <summary>
    /// Cutoffs that GenerateSalinityZone9And10ForThisGrid actually applies. When a salinity grid
    /// path changes, these keep full precision while the display fields hold values rounded to
    /// three decimals.
    /// </summary>
    private double _zone09CutoffToReallyUse;
    private double _zone10CutoffToReallyUse;
    private double _zone910LowerRange;
    private double _zone910UpperRange;

    private double _zone09HomogenizeValue;
    private double _zone10HomogenizeValue;
    private bool _zone09HomogenizeIsChecked;
    private bool _zone10HomogenizeIsChecked;
    private SolidColorBrush _zone09FillColor;
    private SolidColorBrush _zone10FillColor;

    /// <summary>
    /// Salinity grid loaded by Zone910SalinityLoadEMCGridFile_PathChanged. It supplies the value
    /// range and the colour lookup for the cutoff setters, and is null until that path first
    /// changes.
    /// </summary>
    private Grid _zone09And10ElevationGrid;

    private SWATMapsWorkFlowGrid _grid;
    private bool _isDebugMode;
    private bool _isCancelable;
    private int _progressBarMaximum;

    private int _progressBarProgress;
    private string _runCommandOnEveryFieldBasePath = "C:\\GKData-ObvaTraFiles\\GK_Data\\ObvaTraConsulting";
    private SWATMapsWorkFlowState _state;
    /// <summary>
    /// Passed as the last argument of every GridSaver1.SaveGrid call that uses the user's checkbox.
    /// The watershed saves pass false instead.
    /// </summary>
    private bool _warnMe = true;
    private bool _dontPrintNulls = true;
    private string _xyPrintAGridFile = "C:\\GKData\\precsion ag results\\Sample Grower\\1 Lens\\MapsData\\EC Shallow.grd";
    private double _locateAFieldLatitude;
    private double _locateAFieldLongitude;
    private string _locateAFieldResult;
    private SWATMapsWorkFlowCheckBoxViewButton _overlayG2G1;
    private SWATMapsWorkFlowCheckBoxViewButton _overlayG3G1G2;
    private SWATMapsWorkFlowCheckBoxViewButton _overlayG4G1G2G3;
    private SWATMapsWorkFlowCheckBoxViewButtonPath _saveGridG2G1;
    private SWATMapsWorkFlowCheckBoxViewButtonPath _saveGridG3G1G2;
    private SWATMapsWorkFlowCheckBoxViewButtonPath _saveGridG4G1G2G3;
    /// <summary>
    /// Output selections for the zone 9 and zone 10 grids. Their Path is rewritten whenever the
    /// matching homogenize flag changes.
    /// </summary>
    private SWATMapsWorkFlowCheckBoxViewButtonPath _zone09Filename;
    private SWATMapsWorkFlowCheckBoxViewButtonPath _zone10Filename;
    /// <summary>
    /// Four input grid selections chained by RunCommand. Grid 1 and Grid 2 are required, and Grid 3
    /// and Grid 4 are optional.
    /// </summary>
    private SWATMapsWorkFlowFileSelection _loadGrid1File;
    private SWATMapsWorkFlowFileSelection _loadGrid2File;
    private SWATMapsWorkFlowFileSelection _loadGrid3File;
    private SWATMapsWorkFlowFileSelection _loadGrid4File;
    /// <summary>
    /// Salinity input grid. Changing its path triggers a reload and recomputes the range and both
    /// cutoffs.
    /// </summary>
    private SWATMapsWorkFlowFileSelection _zone910SalinityLoadEmcGridFile;
    /// <summary>
    /// Elevation grid path for both topography commands. It is filled automatically from the
    /// field's MapsData folder when possible.
    /// </summary>
    private SWATMapsWorkFlowFileSelection _topographyModellerElevationGridFile;
    private SWATMapsWorkFlowCheckBoxEntryViewButton _homogenizeZone09Value;
    private SWATMapsWorkFlowCheckBoxEntryViewButton _homogenizeZone10Value;

    #endregion
    #region public properties
    /// <summary>
    /// Each setter in this group returns early when the new value equals the current one, so
    /// re-assigning the same object raises no PropertyChanged.
    /// </summary>
    public SWATMapsWorkFlowCheckBoxViewButton OverlayG2G1
    {
        get => _overlayG2G1;
        set
        {
            if (Equals(value, _overlayG2G1)) return;
            _overlayG2G1 = value;
            RaisePropertyChanged();
        }
    }
    public SWATMapsWorkFlowCheckBoxViewButton OverlayG3G1G2
    {
        get => _overlayG3G1G2;
        set
        {
            if (Equals(value, _overlayG3G1G2)) return;
            _overlayG3G1G2 = value;
            RaisePropertyChanged();
        }
    }
    public SWATMapsWorkFlowCheckBoxViewButton OverlayG4G1G2G3
    {
        get => _overlayG4G1G2G3;
        set
        {
            if (Equals(value, _overlayG4G1G2G3)) return;
            _overlayG4G1G2G3 = value;
            RaisePropertyChanged();
        }
    }
    public SWATMapsWorkFlowCheckBoxViewButtonPath SaveGridG2G1
    {
        get => _saveGridG2G1;
        set
        {
            if (Equals(value, _saveGridG2G1)) return;
            _saveGridG2G1 = value;
            RaisePropertyChanged();
        }
    }
    public SWATMapsWorkFlowCheckBoxViewButtonPath SaveGridG3G1G2
    {
        get => _saveGridG3G1G2;
        set
        {
            if (Equals(value, _saveGridG3G1G2)) return;
            _saveGridG3G1G2 = value;
            RaisePropertyChanged();
        }
    }
    public SWATMapsWorkFlowCheckBoxViewButtonPath SaveGridG4G1G2G3
    {
        get => _saveGridG4G1G2G3;
        set
        {
            if (Equals(value, _saveGridG4G1G2G3)) return;
            _saveGridG4G1G2G3 = value;
            RaisePropertyChanged();
        }
    }
    public SWATMapsWorkFlowCheckBoxViewButtonPath Zone09Filename
    {
        get => _zone09Filename;
        set
        {
            if (Equals(value, _zone09Filename)) return;
            _zone09Filename = value;
            RaisePropertyChanged();
        }
    }
    public SWATMapsWorkFlowCheckBoxViewButtonPath Zone10Filename
    {
        get => _zone10Filename;
        set
        {
            if (Equals(value, _zone10Filename)) return;
            _zone10Filename = value;
            RaisePropertyChanged();
        }
    }
    public SWATMapsWorkFlowFileSelection LoadGrid1File
    {
        get => _loadGrid1File;
        set
        {
            if (Equals(value, _loadGrid1File)) return;
            _loadGrid1File = value;
            RaisePropertyChanged();
        }
    }
    public SWATMapsWorkFlowFileSelection LoadGrid2File
    {
        get => _loadGrid2File;
        set
        {
            if (Equals(value, _loadGrid2File)) return;
            _loadGrid2File = value;
            RaisePropertyChanged();
        }
    }
    public SWATMapsWorkFlowFileSelection LoadGrid3File
    {
        get => _loadGrid3File;
        set
        {
            if (Equals(value, _loadGrid3File)) return;
            _loadGrid3File = value;
            RaisePropertyChanged();
        }
    }
    public SWATMapsWorkFlowFileSelection LoadGrid4File
    {
        get => _loadGrid4File;
        set
        {
            if (Equals(value, _loadGrid4File)) return;
            _loadGrid4File = value;
            RaisePropertyChanged();
        }
    }
    public SWATMapsWorkFlowFileSelection Zone910SalinityLoadEMCGridFile
    {
        get => _zone910SalinityLoadEmcGridFile;
        set
        {
            if (Equals(value, _zone910SalinityLoadEmcGridFile)) return;
            _zone910SalinityLoadEmcGridFile = value;
            RaisePropertyChanged();
        }
    }
    public SWATMapsWorkFlowFileSelection TopographyModellerElevationGridFile
    {
        get => _topographyModellerElevationGridFile;
        set
        {
            if (Equals(value, _topographyModellerElevationGridFile)) return;
            _topographyModellerElevationGridFile = value;
            RaisePropertyChanged();
        }
    }

    public SWATMapsWorkFlowCheckBoxEntryViewButton HomogenizeZone09Value
    {
        get => _homogenizeZone09Value;
        set
        {
            if (Equals(value, _homogenizeZone09Value)) return;
            _homogenizeZone09Value = value;
            RaisePropertyChanged();
        }
    }

    public SWATMapsWorkFlowCheckBoxEntryViewButton HomogenizeZone10Value
    {
        get => _homogenizeZone10Value;
        set
        {
            if (Equals(value, _homogenizeZone10Value)) return;
            _homogenizeZone10Value = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Must run before any command or handler, because all of them dereference _state and the
    /// objects created here. The whole body runs through RunOnUIThread.
    /// </summary>
    public void Load(SWATMapsWorkFlowState state, Window parentWindow)
    {
        RunOnUIThread(() =>
        {
            // Stored first because attemptAutoCompleteMiscOperationsTab and every path join read
            // _state.FieldSelectorViewModel.
            _state = state;
         
            ParentWindow = parentWindow;
            // Each selection is registered with TrackForDisposal so the base class can release it.
            // The "grd" argument matches the extension DragOver accepts.
            LoadGrid1File = new SWATMapsWorkFlowFileSelection("LoadGrid1File", "grd", "", state, false, false);
            TrackForDisposal(LoadGrid1File);
            LoadGrid2File = new SWATMapsWorkFlowFileSelection("LoadGrid2File", "grd", "", state, false, false);
            TrackForDisposal(LoadGrid2File);
            LoadGrid3File = new SWATMapsWorkFlowFileSelection("LoadGrid3File", "grd", "", state, false, false);
            TrackForDisposal(LoadGrid3File);
            LoadGrid4File = new SWATMapsWorkFlowFileSelection("LoadGrid4File", "grd", "", state, false, false);
            TrackForDisposal(LoadGrid4File);
            TopographyModellerElevationGridFile = new SWATMapsWorkFlowFileSelection("TopographyModellerElevationGridFile", "grd", "", state, false, false);
            TrackForDisposal(TopographyModellerElevationGridFile);
            // This hook derives the three save paths from Grid 1, so changing Grid 1 overwrites
            // any save path typed earlier.
            LoadGrid1File.PathChanged += LoadGrid1File_PathChanged;
            Zone910SalinityLoadEMCGridFile = new SWATMapsWorkFlowFileSelection("Zone910SalinityLoadEMCGridFile", "grd", "", state, false, false);
            TrackForDisposal(Zone910SalinityLoadEMCGridFile);
            // Subscribed here so that picking a salinity grid immediately loads it and sets the
            // range, cutoffs and output names.
            Zone910SalinityLoadEMCGridFile.PathChanged += Zone910SalinityLoadEMCGridFile_PathChanged;
            OverlayG2G1 = new SWATMapsWorkFlowCheckBoxViewButton("OverlayG2G1", true, state);
            TrackForDisposal(OverlayG2G1);
            OverlayG3G1G2 = new SWATMapsWorkFlowCheckBoxViewButton("OverlayG3G1G2", true, state);
            TrackForDisposal(OverlayG3G1G2);
            OverlayG4G1G2G3 = new SWATMapsWorkFlowCheckBoxViewButton("OverlayG4G1G2G3", true, state);
            TrackForDisposal(OverlayG4G1G2G3);
            // Save selections start unchecked with a placeholder path. LoadGrid1File_PathChanged
            // replaces that path once Grid 1 is chosen.
            SaveGridG2G1 = new SWATMapsWorkFlowCheckBoxViewButtonPath("SaveGridG2G1", false, "Fill in Grid 1 first", state);
            // The save object shares the overlay's Grid instance, so the result RunCommand stores
            // in OverlayG2G1.Grid is visible through SaveGridG2G1. Overlays must therefore be
            // created before their save objects.
            SaveGridG2G1.Grid = OverlayG2G1.Grid;
            TrackForDisposal(SaveGridG2G1);
            SaveGridG3G1G2 = new SWATMapsWorkFlowCheckBoxViewButtonPath("SaveGridG3G1G2", false, "Fill in Grid 1 first", state);
            SaveGridG3G1G2.Grid = OverlayG3G1G2.Grid;
            TrackForDisposal(SaveGridG3G1G2);
            SaveGridG4G1G2G3 = new SWATMapsWorkFlowCheckBoxViewButtonPath("SaveGridG4G1G2G3", false, "Fill in Grid 1 first", state);
            SaveGridG4G1G2G3.Grid = OverlayG4G1G2G3.Grid;
            TrackForDisposal(SaveGridG4G1G2G3);
            // Zone09Filename and Zone10Filename share the salinity selection's Grid, so the
            // salinity selection has to exist before these two are built.
            Zone09Filename = new SWATMapsWorkFlowCheckBoxViewButtonPath("Zone09Filename", false, "Fill in Grid 1 first", state);
            Zone09Filename.Grid = Zone910SalinityLoadEMCGridFile.Grid;
            TrackForDisposal(Zone09Filename);
            Zone10Filename = new SWATMapsWorkFlowCheckBoxViewButtonPath("Zone10Filename", false, "Fill in Grid 1 first", state);
            Zone10Filename.Grid = Zone910SalinityLoadEMCGridFile.Grid;
            TrackForDisposal(Zone10Filename);
            // Placeholder range until a salinity grid is loaded, after which
            // Zone910SalinityLoadEMCGridFile_PathChanged replaces it with the grid's rounded low
            // and high values.
            Zone910LowerRange = 0;
            Zone910UpperRange = 1000;
            // Default homogenize values applied by GenerateSalinityZone9And10ForThisGrid when the
            // matching flags are set: 260 for zone 9 and 268 for zone 10.
            Zone09HomogenizeValue = 260;
            Zone10HomogenizeValue = 268;
            // These setters write Zone09Filename.Path and Zone10Filename.Path, so they must run
            // after those objects are created a few lines above. Setting them to true selects the
            // Zone9Salinity and Zone10Salinity names.
            Zone09HomogenizeIsChecked = true;
            Zone10HomogenizeIsChecked = true;

            LocateAFieldLatitude = 53.418;
            LocateAFieldLongitude = -105.390;
            LocateAFieldResult = "Answer will appear here.";
            // Passing true lets an existing elevation or Lidar grid in the current field replace
            // whatever the elevation path holds.
            attemptAutoCompleteMiscOperationsTab(true);
            // Subscribed last, after every object the handlers touch exists. A field change
            // re-runs the elevation auto-fill with overwrite on, and a hierarchy refresh runs it
            // with overwrite off.
            state.FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged;
            state.FieldSelectorViewModel.HierarchyRefreshed += FieldSelection_HierarchyRefreshed;
        });
    }

    /// <summary>
    /// A new field always re-derives the elevation path, because a path from the previous field
    /// would point into the wrong folder.
    /// </summary>
    private void FieldSelection_SelectedFieldChanged(object sender, EventArgs e)
    {
        attemptAutoCompleteMiscOperationsTab(true);
    }
    /// <summary>
    /// A refresh only fills an empty elevation path and keeps one the user already set.
    /// </summary>
    private void FieldSelection_HierarchyRefreshed(object sender, EventArgs e)
    {
        attemptAutoCompleteMiscOperationsTab(false);
    }
    /// <summary>
    /// Picks the topography elevation grid for the current field. MapsData\Elevation.grd is
    /// preferred over MapsData\Lidar.grd, and the stored path stays relative to the field folder.
    /// </summary>
    private void attemptAutoCompleteMiscOperationsTab(bool overwrite)
    {
        // When either candidate exists, the method returns without clearing, even if overwrite was
        // false and the existing path was kept.
        if(File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\MapsData\\Elevation.grd") ||
            File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\MapsData\\Lidar.grd"))
        {
            // A non-empty path is replaced only when overwrite is set.
            if (overwrite || string.IsNullOrWhiteSpace(TopographyModellerElevationGridFile.Path))
            {
                // Elevation.grd wins when both files exist, and Lidar.grd is used only as the
                // fallback.
                if (File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\MapsData\\Elevation.grd"))
                {
                    this.TopographyModellerElevationGridFile.Path = @"MapsData\Elevation.grd";
                }
                else if (File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\MapsData\\Lidar.grd"))
                {
                    this.TopographyModellerElevationGridFile.Path = @"MapsData\Lidar.grd";
                }
            }
            return;
        }
        // This clears the path when neither file exists in the field and overwrite is set.
        if (overwrite)
            this.TopographyModellerElevationGridFile.Path = "";
    }


    /// <summary>
    /// Decides the drag effect. Copy is allowed only over an enabled, visible TextBox when the
    /// payload is exactly one .grd file, and every other case gets None.
    /// </summary>
    public void DragOver(IDropInfo dropInfo)
    {
        // Both the enabled and visible checks must pass. Dragging over any other element, or over
        // a disabled or hidden box, shows None.
        if (dropInfo.VisualTarget is TextBox { IsEnabled: true, IsVisible: true } textBox)
        {
            // First the in-app FileSystemNode payload is tried, and only then a shell file drop
            // list.
            var file =
               dropInfo.Data as FileSystemNode;
            if (file != null)
            {
                if (!file.IsDirectory)
                {
                    var ext = Path.GetExtension(file.FilePath);
                    // The extension is lower-cased before comparing, so "a.GRD" is accepted. A
                    // file with no extension gives an empty string and is rejected.
                    dropInfo.Effects = ext?.ToLower().Equals(".grd") == true ? DragDropEffects.Copy : DragDropEffects.None;
                }
                else
                {
                    dropInfo.Effects = DragDropEffects.None;
                }
            }
            else if (dropInfo.Data is DataObject { } dataObj
                                && dataObj.ContainsFileDropList())
            {
                // Handles files dragged from outside the application as a DataObject drop list.
                var fileDrops = dataObj.GetFileDropList().Cast<string>();
                var fileAndExtensionOk = fileDrops.Any(item =>
                {
                    var ext = Path.GetExtension(item);
                    return ext?.ToLower().Equals(".grd") == true;
                });
                // Any one .grd entry satisfies the first check, but the count check then requires
                // a single file. One .grd gives Copy, while two .grd files, or one .grd plus one
                // .txt, give None.
                dropInfo.Effects = fileAndExtensionOk && fileDrops.Count() == 1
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
    /// Writes the dropped file's field-relative path into the target TextBox, then calls
    /// DragDropOccurred.
    /// </summary>
    public void Drop(IDropInfo dropInfo)
    {
        if (dropInfo.VisualTarget is TextBox { IsEnabled: true, IsVisible: true } textBox)
        {
            // An in-app node supplies its FilePath directly.
            if (dropInfo.Data is FileSystemNode file)
            {
                textBox.Text = GetSubPath(file.FilePath, _state.FieldSelectorViewModel.GKFieldFolderPath);
                DragDropOccurred();
            }
            else if (dropInfo.Data is DataObject { } dataObj
                    && dataObj.ContainsFileDropList())
            {
                // Only the first entry of the drop list is used, which matches DragOver allowing
                // exactly one file.
                textBox.Text = GetSubPath(dataObj.GetFileDropList()[0], _state.FieldSelectorViewModel.GKFieldFolderPath);
                DragDropOccurred();
            }
        }
    }

    /// <summary>
    /// Empty extension point called after each successful drop. A subclass can override it to react
    /// to the new text.
    /// </summary>
    public virtual void DragDropOccurred()
    {
    }

    /// <summary>
    /// Turns an absolute path into one relative to the field folder. Both callers pass the field
    /// folder as basePath, and a null basePath returns the path unchanged.
    /// </summary>
    private string GetSubPath(string path, string basePath)
    {
        var sub = path;
        if (basePath != null)
        {
            // The field folder is removed wherever it occurs, with a case-sensitive match. A path
            // outside the folder therefore stays absolute, while later joins still prefix the
            // folder.
            sub = path.Replace(_state.FieldSelectorViewModel.GKFieldFolderPath, "");
            // Strips the separator left behind by the replace. For example, folder "D:\F" and file
            // "D:\F\MapsData\a.grd" become "\MapsData\a.grd" and then "MapsData\a.grd".
            if (sub.StartsWith("\\"))
                sub = sub.Substring(1);

        }

        return sub;
    }

    public bool WarnMe { get => _warnMe;
        set { _warnMe = value; RaisePropertyChanged(); }  
    }

    public bool DontPrintNulls
    {
        get => _dontPrintNulls;
        set { _dontPrintNulls = value; RaisePropertyChanged(); }
    }
    public SWATMapsWorkFlowGrid Grid { get => _grid;
        set { _grid = value; RaisePropertyChanged(); }
    }
    public int ProgressBarProgress {
        get => _progressBarProgress;
        set { _progressBarProgress = value; RaisePropertyChanged(); }
    }
    public int ProgressBarMaximum {
        get => _progressBarMaximum;
        set { _progressBarMaximum = value; RaisePropertyChanged(); }
    }

    public bool IsCancelable {
        get => _isCancelable;
        set { _isCancelable = value; RaisePropertyChanged(); }
    }

    /// <summary>
    /// Alternative binding for the zone 9 homogenize choice. Its state is kept in
    /// HomogenizeZone09Value.IsChecked rather than _zone09HomogenizeIsChecked, but it switches the
    /// output file name the same way.
    /// </summary>
    public bool HomogenizeZone09CheckBoxContent
    {
        get => HomogenizeZone09Value.IsChecked;
        // The output name is picked from the checkbox value just stored. True gives
        // ModData\Zone9Salinity.grd and false gives ModData\Zone9SalinityRainbow.grd.
        set { HomogenizeZone09Value.IsChecked = value;         if (HomogenizeZone09Value.IsChecked) {
                this.Zone09Filename.Path = @"ModData\Zone9Salinity.grd";
            } else {
                this.Zone09Filename.Path = @"ModData\Zone9SalinityRainbow.grd";
            }
            RaisePropertyChanged(); }
    }
    public bool HomogenizeZone10CheckBoxContent
    {
        get => HomogenizeZone10Value.IsChecked;
        set { HomogenizeZone10Value.IsChecked = value;         if (HomogenizeZone10Value.IsChecked) {
                this.Zone10Filename.Path = @"ModData\Zone10Salinity.grd";
            } else {
                this.Zone10Filename.Path = @"ModData\Zone10SalinityRainbow.grd";
            }
            RaisePropertyChanged(); }
    }
    public bool IsDebugMode { get => _isDebugMode;
        set { _isDebugMode = value; RaisePropertyChanged(); }
    }

    /// <summary>
    /// Display range of the loaded salinity grid, rounded to three decimals when a grid loads.
    /// </summary>
    public double Zone910LowerRange { get => _zone910LowerRange;
        set { _zone910LowerRange = value; RaisePropertyChanged(); }
    }
    public double Zone910UpperRange { get => _zone910UpperRange;
        set { _zone910UpperRange = value; RaisePropertyChanged(); }
    }

    public string ECShapeFile { get => _ecShapeFile;
        set { _ecShapeFile = value; RaisePropertyChanged(); }
    }

    public SolidColorBrush Zone09FillColor { get => _zone09FillColor;
        set { _zone09FillColor = value; RaisePropertyChanged(); }
    }
    public SolidColorBrush Zone10FillColor { get => _zone10FillColor;
        set { _zone10FillColor = value; RaisePropertyChanged(); }
    }

    /// <summary>
    /// Setting the displayed cutoff also sets the value the zone command uses and recolours the
    /// zone 9 fill brush from the loaded salinity grid.
    /// </summary>
    public double Zone09CutoffToDisplayOnForm
    {
        get => _zone09CutoffToDisplayOnForm;
        set {
            _zone09CutoffToDisplayOnForm = value;
            // Both fields get the same value here. Only Zone910SalinityLoadEMCGridFile_PathChanged
            // later sets the used value to a different, unrounded number.
            _zone09CutoffToReallyUse = value;
            try {
                // Looks up the colour the grid assigns to this value. The returned components are
                // narrowed to bytes for Color.FromRgb.
                var (R, G, B) = GridValueToColor.GetColorOfThisValueWithinTheGrid(_zone09And10ElevationGrid, value, true);
                // Any exception from the lookup or the conversion is swallowed. The previous brush
                // then stays, and the property change is still raised.
                Zone09FillColor = new SolidColorBrush(Color.FromRgb((byte)R, (byte)G, (byte)B));
            } catch { }
            RaisePropertyChanged();
        }
    }
    /// <summary>
    /// Same behaviour as the zone 9 cutoff, applied to the zone 10 display, used value and fill
    /// brush.
    /// </summary>
    public double Zone10CutoffToDisplayOnForm { get => _zone10CutoffToDisplayOnForm;
        set {
            _zone10CutoffToDisplayOnForm = value;
            _zone10CutoffToReallyUse = value;
            try {
                var (R, G, B) = GridValueToColor.GetColorOfThisValueWithinTheGrid(_zone09And10ElevationGrid, value, true);
                Zone10FillColor = new SolidColorBrush(Color.FromRgb((byte)R, (byte)G, (byte)B));
            } catch { }
            RaisePropertyChanged();
        }
    }
    /// <summary>
    /// Selects the zone 9 output file name as well as storing the flag. Zone09Filename must
    /// therefore exist before this setter runs.
    /// </summary>
    public bool Zone09HomogenizeIsChecked {
        get => _zone09HomogenizeIsChecked;
        set {
            _zone09HomogenizeIsChecked = value;
            // Checked gives ModData\Zone9Salinity.grd, and unchecked gives
            // ModData\Zone9SalinityRainbow.grd.
            if (Zone09HomogenizeIsChecked)
            {
                this.Zone09Filename.Path = @"ModData\Zone9Salinity.grd";
            }
            else
            {
                this.Zone09Filename.Path = @"ModData\Zone9SalinityRainbow.grd";
            }
            RaisePropertyChanged();
        }
    }
    public bool Zone10HomogenizeIsChecked {
        get => _zone10HomogenizeIsChecked;
        set {
            _zone10HomogenizeIsChecked = value;
            if (Zone10HomogenizeIsChecked)
            {
                this.Zone10Filename.Path = @"ModData\Zone10Salinity.grd";
            }
            else
            {
                this.Zone10Filename.Path = @"ModData\Zone10SalinityRainbow.grd";
            }
            RaisePropertyChanged();
        }
    }
    /// <summary>
    /// Value passed to GridHomogenizer when the matching homogenize flag is set.
    /// </summary>
    public double Zone09HomogenizeValue { get => _zone09HomogenizeValue;
        set { _zone09HomogenizeValue = value; RaisePropertyChanged(); }
    }
    public double Zone10HomogenizeValue { get => _zone10HomogenizeValue;
        set { _zone10HomogenizeValue = value; RaisePropertyChanged(); }
    }
    /// <summary>
    /// Passed as the zone argument to the shape file loader alongside ECShapeFile.
    /// </summary>
    public string ECShapeFileUTMZone {
        get => _ecShapeFileUTMZone;
        set { _ecShapeFileUTMZone = value; RaisePropertyChanged(); }
    }
    public string BoundaryShapeFile
    {
        get => _boundaryShapeFile;
        set { _boundaryShapeFile = value; RaisePropertyChanged(); }
    }
    public string DetermineTypeOfShapeFile
    {
        get => _determineTypeOfShapeFile;
        set { _determineTypeOfShapeFile = value; RaisePropertyChanged(); }
    }
    public string ElevationGridFile
    {
        get => _elevationGridFile;
        set { _elevationGridFile = value; RaisePropertyChanged(); }
    }
    /// <summary>
    /// Both correlation inputs are absolute and must exist for Correlate2GridsCommand to load them.
    /// </summary>
    public string Correlate2GridsFile0
    {
        get => _correlate2GridsFile0;
        set { _correlate2GridsFile0 = value; RaisePropertyChanged(); }
    }
    public string Correlate2GridsFile1
    {
        get => _correlate2GridsFile1;
        set { _correlate2GridsFile1 = value; RaisePropertyChanged(); }
    }
    public string RunCommandOnEveryFieldBasePath
    {
        get => _runCommandOnEveryFieldBasePath;
        set { _runCommandOnEveryFieldBasePath = value; RaisePropertyChanged(); }
    }
    #endregion

    public string XYPrintAGridFile
    {
        get => _xyPrintAGridFile;
        set { _xyPrintAGridFile = value; RaisePropertyChanged(); }
    }
    public double LocateAFieldLatitude
    {
        get => _locateAFieldLatitude;
        set { _locateAFieldLatitude = value; RaisePropertyChanged(); }
    }
    public string LocateAFieldResult
    {
        get => _locateAFieldResult;
        set { _locateAFieldResult = value; RaisePropertyChanged(); }
    }
    public double LocateAFieldLongitude
    {
        get => _locateAFieldLongitude;
        set { _locateAFieldLongitude = value; RaisePropertyChanged(); }
    }
    /// <summary>
    /// Unhooks the Grid 1 path handler before base disposal. The try/catch swallows the
    /// NullReferenceException that occurs if Load never ran and LoadGrid1File is null.
    /// </summary>
    public override void Dispose()
    {
        try
        {
            LoadGrid1File.PathChanged -= LoadGrid1File_PathChanged;
        }
        catch
        {
        }
        base.Dispose();
    }


    public ICommand LoadBoundaryShapeFileCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                RunOnUIThread(() =>
                {
                    Helper.Dialog.showMessageBox(ParentWindow, "LoadBoundaryShapeFileCommand-To be implemented", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
            });
        }
    }

    /// <summary>
    /// Chains up to four grids. Grid 1 and Grid 2 are combined, and each later grid is combined
    /// with the previous result. Each stage's result is stored in its overlay object and handed to
    /// GridSaver1 with the save checkbox and WarnMe.
    /// </summary>
    public ICommand RunCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                try
                {
                    // The generator comes from the shared workflow state, not from the service
                    // provider used by the LMF command.
                    var gen = _state.SwatMapsGenerator;
                    // Validation runs in a fixed order: Grid 1 path empty, Grid 2 path empty, Grid
                    // 1 file missing, Grid 2 file missing. Only the first failure is reported
                    // before returning.
                    if (string.IsNullOrWhiteSpace(LoadGrid1File.Path))
                    {
                        var message = "You need to load a grid into Grid 1 before you can run this process.";
                        RunOnUIThread(() =>
                        {
                            Helper.Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                        });

                        return;
                    }
                    if (string.IsNullOrWhiteSpace(LoadGrid2File.Path))
                    {
                        var message = "You need to load a grid into Grid 2 before you can run this process.";
                        RunOnUIThread(() =>
                        {
                            Helper.Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                        });

                        return;
                    }

                    // Paths are relative, so existence is checked against the field folder joined
                    // with a backslash.
                    if (!File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + LoadGrid1File.Path))
                    {
                        var message = "Grid 1 is not a valid grid file. Please choose another. Path is " +
                                      _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + LoadGrid1File.Path;
                        RunOnUIThread(() =>
                        {
                            Helper.Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                        });

                        return;
                    }

                    if (!File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + LoadGrid2File.Path))
                    {
                        var message = "Grid 2 is not a valid grid file. Please choose another. Path is " +
                                      _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + LoadGrid2File.Path;
                        RunOnUIThread(() =>
                        {
                            Helper.Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                        });

                        return;
                    }

                    // Status updates go straight to the shared state. Dialogs and saves are
                    // marshalled through RunOnUIThread.
                    UpdateStatusMessage("Running 4 Grid merge operation....");

                    // Grids are read from disk on every run. The loaded grids are stored on the
                    // selection objects so they stay reachable after the command finishes.
                    LoadGrid1File.Grid.SurferGrid =
                        GridLoader.LoadGridFromFile(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" +
                                                    LoadGrid1File.Path);
                    LoadGrid2File.Grid.SurferGrid =
                        GridLoader.LoadGridFromFile(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" +
                                                    LoadGrid2File.Path);
                    // The overlay checkbox state is passed to the generator. The remaining
                    // arguments are fixed for every stage.
                    var result = gen.OverlayOrMerge(LoadGrid1File.Grid.SurferGrid, LoadGrid2File.Grid.SurferGrid,
                        OverlayG2G1.IsChecked, false, "overlay", 0, 0, false);
                    OverlayG2G1.Grid.SurferGrid = result;
                    UpdateStatusMessage("Save Grid to " + _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" +
                                        SaveGridG2G1.Path);
                    // The save runs on the UI thread, presumably because SaveGrid can prompt via
                    // WarnMe. By default all three save paths equal Grid 1's name with " (2)", so
                    // later stages write to the same file.
                    RunOnUIThread(() =>
                    {
                        GridSaver1.SaveGrid(OverlayG2G1.Grid.SurferGrid, // Grid
                            SaveGridG2G1.IsChecked, //checkbox
                            _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveGridG2G1.Path, //outputFilename
                            WarnMe
                        );
                    });

                    // Optional stage. An empty Grid 3 path produces the folder path plus a
                    // backslash, and File.Exists returns false for a directory, so the stage is
                    // skipped.
                    if (OverlayG2G1.Grid.SurferGrid != null &&
                        File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + LoadGrid3File.Path))
                    {
                        LoadGrid3File.Grid.SurferGrid =
                            GridLoader.LoadGridFromFile(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" +
                                                        LoadGrid3File.Path);
                        result = gen.OverlayOrMerge(OverlayG2G1.Grid.SurferGrid, LoadGrid3File.Grid.SurferGrid,
                            OverlayG3G1G2.IsChecked, false, "overlay", 0, 0, false);
                        OverlayG3G1G2.Grid.SurferGrid = result;
                        UpdateStatusMessage("Save Grid to " + _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" +
                                            SaveGridG3G1G2.Path);
                        RunOnUIThread(() =>
                        {
                            GridSaver1.SaveGrid(OverlayG3G1G2.Grid.SurferGrid, // Grid
                                SaveGridG3G1G2.IsChecked, //checkbox
                                _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveGridG3G1G2.Path, //outputFilename
                                WarnMe
                            );
                        });
                    }

                    // Stage 4 chains on the stage 3 overlay grid and likewise needs Grid 4's file
                    // to exist.
                    if (OverlayG3G1G2.Grid.SurferGrid != null &&
                        File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + LoadGrid4File.Path))
                    {
                        LoadGrid4File.Grid.SurferGrid =
                            GridLoader.LoadGridFromFile(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" +
                                                        LoadGrid4File.Path);
                        result = gen.OverlayOrMerge(OverlayG3G1G2.Grid.SurferGrid, LoadGrid4File.Grid.SurferGrid,
                            OverlayG4G1G2G3.IsChecked, false, "overlay", 0, 0, false);
                        OverlayG4G1G2G3.Grid.SurferGrid = result;
                        UpdateStatusMessage("Save Grid to " + _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" +
                                            SaveGridG4G1G2G3.Path);
                        RunOnUIThread(() =>
                        {
                            GridSaver1.SaveGrid(OverlayG4G1G2G3.Grid.SurferGrid, // Grid
                                SaveGridG4G1G2G3.IsChecked, //checkbox
                                _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + SaveGridG4G1G2G3.Path, //outputFilename
                                WarnMe
                            );
                        });
                    }

                    // Reached only if no stage threw. Any exception from loading, merging or
                    // saving is shown in the catch below.
                    UpdateStatusMessage("Done running 4 Grid merge operation.");
                }
                catch (Exception ex)
                {
                    RunOnUIThread(() =>
                    {
                        Helper.Dialog.showMessageBox(ParentWindow, "Error-tmBiPnuXr42zV9FRre " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    });
                }
            });
        }
    }

    public ICommand XYPrintAGridCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // XYPrintAGridFile is used as an absolute path and is not joined to the field
                // folder.
                if (File.Exists(XYPrintAGridFile))
                {
                    GridLoader.LoadGridFromFile(XYPrintAGridFile);
                }
                else
                {
                    var message = "File does not exist";
                    RunOnUIThread(() =>
                    {
                        Helper.Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    });

                }
            });
        }
    }
    public ICommand LocateAField
    {
        get
        {
            return new DelegateCommand(() =>
            {
            });
        }
    }
    public ICommand DetermineTypeOfShapeFileCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
            });
        }
    }
    public ICommand Correlate2GridsCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // Both files must exist, and one message covers either one missing.
                if (File.Exists(Correlate2GridsFile0) && File.Exists(Correlate2GridsFile1))
                {
                    var g0 = GridLoader.LoadGridFromFile(Correlate2GridsFile0);
                    var g1 = GridLoader.LoadGridFromFile(Correlate2GridsFile1);
                    _gridCorrelationManager.PearsonCorrelation(g0, g1);
                }
                else
                {
                    var message = "Files must exist";
                    RunOnUIThread(() =>
                    {
                        Helper.Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    });

                }
            });
        }
    }

    public ICommand LoadECShapeFileCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // ECShapeFile is also absolute. A missing file produces a message instead of a
                // load attempt.
                if (File.Exists(ECShapeFile))
                {
                    _ecShapeFileLoader.LoadShapeFile(ECShapeFile, ECShapeFileUTMZone);
                }
                else
                {
                    var message = "File does not exist";
                    RunOnUIThread(() =>
                    {
                        Helper.Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    });
                }
            });
        }
    }

    /// <summary>
    /// Watershed grids are generated from the elevation grid and written to BRANELORWatershed in the
    /// field folder, one file per generated grid.
    /// </summary>
    public ICommand GenerateTopographyModellerWatershedsForThisField
    {
        get
        {
            return new DelegateCommand(() =>
            {
                try
                {
                    // Stops with a message when no elevation grid is set, either by drag and drop
                    // or by the auto-fill.
                    if (string.IsNullOrWhiteSpace(TopographyModellerElevationGridFile.Path))
                    {
                        var message = "You need to drag/drop a grid file for this program to run.";
                        RunOnUIThread(() =>
                        {
                            Helper.Dialog.showMessageBox(ParentWindow, message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                        });

                    }
                    else
                    {
                        UpdateStatusMessage("Beginning loading elevation grid to generate Topography watershed grids...");
                        // Loads the elevation grid relative to the field folder. Every generated
                        // grid is later rebuilt on a clone of this grid.
                        var grid = GridLoader.LoadGridFromFile(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + TopographyModellerElevationGridFile.Path);
                        UpdateStatusMessage("Generating Topographical watershed grids...");
                        // The generator is built with the Windows topography wrapper factory and a
                        // WinForms message box wrapper. It receives the loaded grid, null and 300,
                        // and returns a list of grids.
                        List<Grid> result = new TopographyWaterShedGridsGenerator(
                            new CropRecordsClientDB_Standard.Topography_Wrapper_Factory_Windows(),
                            new Helper.MessageBoxWrapperWinForms()).GenerateTopographyWatershedGrids(grid, null, 300);
                        UpdateStatusMessage("Saving watershed grids...");
                        // Each generated grid is saved under its own FileName, so results that
                        // share a name overwrite each other in the output folder.
                        foreach (var gridToSave in result)
                        {
                            // A fresh clone of the elevation grid is made for every output so
                            // replacements never accumulate on one shared instance.
                            var gc = GridCloner.Clone(grid);
                            var gr = GridToGridRasterConverter.MakeGridRaster(gridToSave);
                            // Places the generated values onto the elevation grid's structure,
                            // which keeps the elevation extents for the saved file.
                            var gf = GridValueReplacer.CloneAndReplaceGridValuesWithThis2DArray(gc, gr);
                            // The name and both units fields come from the generated grid, because
                            // the clone carries the elevation grid's values.
                            gf.FileName = gridToSave.FileName;
                            gf.GridGdw.Units = gridToSave.GridGdw.Units;
                            gf.Units = gridToSave.Units;
                            var message = "Saving " + gridToSave.FileName;
                            UpdateStatusMessage(message);
                            // Saved with the checkbox argument true and WarnMe false, so the file
                            // is written into the BRANELORWatershed subfolder on every run.
                            GridSaver1.SaveGrid(gf, true, _state.FieldSelectorViewModel.GKFieldFolderPath + "\\BRANELORWatershed\\" + gridToSave.FileName, false);
                        }

                        UpdateStatusMessage("All done making Topographical watershed grids.");
                        var message2 = "All done making Topographical watershed grids which has been saved to " +
                                       _state.FieldSelectorViewModel.GKFieldFolderPath + "\\BRANELORWatershed\\.";
                        RunOnUIThread(() =>
                        {
                            Helper.Dialog.showMessageBox(
                                ParentWindow,
                                message2,
                                "Information",
                                MessageBoxButton.OK,
                                MessageBoxImage.Information,
                                MessageBoxResult.OK
                                );
                        });
                    }
                }
                catch (Exception Ex)
                {
                    RunOnUIThread(() =>
                    {
                        Helper.Dialog.showMessageBox(ParentWindow, Ex.Message,"Swat Maps Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    });
                }
            });
        }
    }

    public ICommand GenerateTopographyModellerLMFsForThisField
    {
        get
        {
            // Runs the topography model on the elevation grid and exports two land-form grids ("LM
            // Features" and "LM2 Features"). Each is smoothed ten times, moved onto the elevation
            // grid's structure and saved under MapsData\TopographyModeller.
            return new DelegateCommand(() =>
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(TopographyModellerElevationGridFile.Path))
                    {
                        var message = "You need to drag/drop a grid file for this program to run.";
                        RunOnUIThread(() =>
                        {
                            Helper.Dialog.showMessageBox(ParentWindow, message, "Swat Maps Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                        });

                    }
                    else
                    {
                        // This command updates the status only after the load, unlike the
                        // watershed command.
                        var grid = GridLoader.LoadGridFromFile(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + TopographyModellerElevationGridFile.Path);
                        UpdateStatusMessage("Generating Topography BRANELOR grids...");
                        // A new generator is resolved and configured with SetData for each run,
                        // then its topography runner is called with the grid and 300.
                        var gen = _serviceProvider.GetRequiredService<SwatMapsGenerator>();
                        gen.SetData(GlobalState.ProcessorInformation(), new CropRecordsClientDB_Standard.Topography_Wrapper_Factory_Windows(), new Helper.MessageBoxWrapperWinForms());
                        UpdateStatusMessage("Running Topography process....");
                        var tmData = gen.TopographyModelRunner.RunTopographyProcess(grid, 300);

                        // Temporary selection objects, both checked, so the saves below always
                        // write. Both carry the name "BRANELORGrid" and differ only in their
                        // paths.
                        var branelorGrid = new SWATMapsWorkFlowCheckBoxViewButtonPath("BRANELORGrid", true, @"MapsData\TopographyModeller\BRANELOR.grd", _state);

                        var branelor2Grid = new SWATMapsWorkFlowCheckBoxViewButtonPath("BRANELORGrid", true, @"MapsData\TopographyModeller\BRANELOR2.grd", _state);

                        var exporter = _serviceProvider.GetRequiredService<TopographyModellerDataLandFormExport>();
                        var featureType = "LM Features";
                        // The third export argument is 0 for both feature types. SubFolder and
                        // FileName are set on the exported grid right after.
                        branelorGrid.Grid.SurferGrid = exporter.ExportLandForm(tmData, featureType, 0);
                        branelorGrid.Grid.SurferGrid.SubFolder = "TopographyModeller";
                        branelorGrid.Grid.SurferGrid.FileName = "BRANELOR.grd";
                        var featureType2 = "LM2 Features";
                        branelor2Grid.Grid.SurferGrid = exporter.ExportLandForm(tmData, featureType2, 0);
                        branelor2Grid.Grid.SurferGrid.SubFolder = "TopographyModeller";
                        branelor2Grid.Grid.SurferGrid.FileName = "BRANELOR2.grd";

                        // Both counts parse to 10, so each grid goes through ten smoothing passes
                        // and the status shows runs 1 through 10.
                        var numberOfTimesToSmoothBRANELOR = Convert.ToInt16("10");
                        var numberOfTimesToSmoothBRANELOR2 = Convert.ToInt16("10");
                        for (var i = 0; i < numberOfTimesToSmoothBRANELOR; i++)
                        {
                            UpdateStatusMessage("BRANELOR Smoothing run: " + (i + 1));   //0 based
                            // Each pass returns a new smoothed clone with parameters 5 and 5, and
                            // the result replaces the grid fed to the next pass.
                            branelorGrid.Grid.SurferGrid = GridSmoother.CloneAndSmoothXByX(branelorGrid.Grid.SurferGrid, true, Convert.ToDouble("5"), Convert.ToDouble("5"));
                        }
                        for (var i = 0; i < numberOfTimesToSmoothBRANELOR2; i++)
                        {
                            UpdateStatusMessage("LM2F Smoothing run: " + (i + 1));  //0 based
                            branelor2Grid.Grid.SurferGrid = GridSmoother.CloneAndSmoothXByX(branelor2Grid.Grid.SurferGrid, true, Convert.ToDouble("5"), Convert.ToDouble("5"));
                        }


                        // Two clones are made, but only gc feeds the replacements below.
                        var gc = GridCloner.Clone(grid);
                        var gc2 = GridCloner.Clone(grid);
                        var gr = GridToGridRasterConverter.MakeGridRaster(branelorGrid.Grid.SurferGrid);
                        var gr2 = GridToGridRasterConverter.MakeGridRaster(branelor2Grid.Grid.SurferGrid);
                        //We need to use the same shape structure as the main Elevation grid, so the replaced grids are based on a clone
                        //of the elevation grid and keep its proper xmin, ymin etc. values.
                        var gf = GridValueReplacer.CloneAndReplaceGridValuesWithThis2DArray(gc, gr);
                        // The second grid is built on gf, itself a clone of the elevation grid, so
                        // both outputs share the elevation structure.
                        var gf2 = GridValueReplacer.CloneAndReplaceGridValuesWithThis2DArray(gf, gr2);

                        branelorGrid.Grid.SurferGrid = gf;
                        branelor2Grid.Grid.SurferGrid = gf2;
                        UpdateStatusMessage("Save Grid to " + _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + branelorGrid.Path);
                        // Saves run on the UI thread with the temporary checkboxes, which are
                        // checked, and WarnMe. The full path is the field folder joined with each
                        // object's relative path.
                        RunOnUIThread(() =>
                        {
                            GridSaver1.SaveGrid(
                                branelorGrid.Grid.SurferGrid, // Grid
                                branelorGrid.IsChecked, //checkbox
                                _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + branelorGrid.Path, //outputFilename
                                WarnMe
                            );
                        });
                        UpdateStatusMessage("Save Grid to " + _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + branelor2Grid.Path);
                        RunOnUIThread(() =>
                        {
                            GridSaver1.SaveGrid(
                                branelor2Grid.Grid.SurferGrid, // Grid
                                branelor2Grid.IsChecked, //checkbox
                                _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + branelor2Grid.Path, //outputFilename
                                WarnMe
                            );
                        });
                        var message = "All done making Topography BRANELOR grids.";
                        UpdateStatusMessage(message);
                        RunOnUIThread(() =>
                        {
                            Helper.Dialog.showMessageBox(ParentWindow, message, "Info", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                        });
                    }
                }
                catch (Exception Ex)
                {
                    RunOnUIThread(() =>
                    {
                        Helper.Dialog.showMessageBox(ParentWindow, Ex.Message, "Swat Maps Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    });
                }
            });
        }
    }

    /// <summary>
    /// Builds zone 9 and zone 10 grids from the salinity grid. Zone 9 keeps values between the two
    /// cutoffs and zone 10 keeps values from the zone 10 cutoff upward. Each is optionally
    /// homogenized and then saved if its filename checkbox is checked.
    /// </summary>
    public ICommand GenerateSalinityZone9And10ForThisGrid
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // This command has no try/catch, so a failure in loading or saving propagates out
                // of the command.
                UpdateStatusMessage("GenerateSalinityZone9And10ForThisGrid: Starting...");

                // The same file is loaded twice so each zone gets its own independent grid.
                var grid = GridLoader.LoadGridFromFile(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" +
                                                       Zone910SalinityLoadEMCGridFile.Path);
                var grid2 = GridLoader.LoadGridFromFile(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" +
                                                        Zone910SalinityLoadEMCGridFile.Path);

                // The zone 9 grid is trimmed with the zone 9 cutoff passed to
                // CloneAndRemoveLessThan and the zone 10 cutoff passed to
                // CloneAndRemoveGreaterThan. With cutoffs 1.4034 and 1.7234, zone 9 covers the
                // band between them.
                grid = GridRemoveLessThan.CloneAndRemoveLessThan(grid, _zone09CutoffToReallyUse);
                grid = GridRemoveGreaterThan.CloneAndRemoveGreaterThan(grid, true, _zone10CutoffToReallyUse);
                // Zone 10 gets only the lower trim, at the zone 10 cutoff.
                grid2 = GridRemoveLessThan.CloneAndRemoveLessThan(grid2, _zone10CutoffToReallyUse);

                // Uses the flags set through Zone09HomogenizeIsChecked and
                // Zone10HomogenizeIsChecked, which also chose the output file names.
                if (Zone09HomogenizeIsChecked)
                {
                    grid = GridHomogenizer.homogenizeGridValues(grid, Zone09HomogenizeValue);
                }

                if (Zone10HomogenizeIsChecked)
                {
                    grid2 = GridHomogenizer.homogenizeGridValues(grid2, Zone10HomogenizeValue);
                }

                // Uses GridSaver with true rather than GridSaver1 with WarnMe. Paths are relative
                // to the field folder under ModData by default.
                if (Zone09Filename.IsChecked)
                {
                    GridSaver.SaveGrid(grid, _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + Zone09Filename.Path, true);
                }

                if (Zone10Filename.IsChecked)
                {
                    GridSaver.SaveGrid(grid2, _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + Zone10Filename.Path, true);
                }

                UpdateStatusMessage("All done making Salinity zone 9 and 10 grids.");
                var message = "All done making Salinity zone 9 and 10 grids.";
                RunOnUIThread(() =>
                {
                    Helper.Dialog.showMessageBox(ParentWindow, message, "Info", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                });
            });
        }
    }
    /// <summary>
    /// Keeps all three save paths in step with Grid 1, so each new Grid 1 selection rewrites them.
    /// </summary>
    private void LoadGrid1File_PathChanged(object sender, EventArgs e)
    {
        var filename = LoadGrid1File.Path;
        // Inserts " (2)" before the extension without regard to case, so "MapsData\EC Deep.grd"
        // becomes "MapsData\EC Deep (2).grd".
        filename = Regex.Replace(filename, @".grd", " (2).grd", RegexOptions.IgnoreCase);
        SaveGridG2G1.Path = filename;
        SaveGridG3G1G2.Path = filename;
        SaveGridG4G1G2G3.Path = filename;
    }
    /// <summary>
    /// Runs whenever the salinity path changes. It loads the grid once into the shared field, then
    /// derives the range, both cutoffs, the brushes and the output names from it.
    /// </summary>
    private void Zone910SalinityLoadEMCGridFile_PathChanged(object sender, EventArgs e) {
        // The grid is stored in a field because the cutoff setters later look up colours in it.
        _zone09And10ElevationGrid = GridLoader.LoadGridFromFile(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + Zone910SalinityLoadEMCGridFile.Path);
        //The tool tips below show the actual values in the grid instead of 1 -255 color mapped values.
        GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(_zone09And10ElevationGrid);
        Zone910LowerRange = Math.Round(_zone09And10ElevationGrid.ValueLow, 3);
        Zone910UpperRange = Math.Round(_zone09And10ElevationGrid.ValueHigh, 3);
        // Splits the grid's value range into 255 equal steps. The cutoffs are placed at steps 128
        // and 160.
        var increment = (_zone09And10ElevationGrid.ValueHigh - _zone09And10ElevationGrid.ValueLow) / 255.0;
        // Worked example: low 0.1234 and high 2.6734 give an increment of 0.01, so zone 9 is
        // 0.1234 + 1.28 = 1.4034 and zone 10 is 0.1234 + 1.60 = 1.7234.
        var zone09Value = _zone09And10ElevationGrid.ValueLow + (128 * increment);
        // The setter stores the rounded 1.403 in both fields and looks up a colour.
        Zone09CutoffToDisplayOnForm = Math.Round(zone09Value, 3);
        // Reassigned after the setter so the zone command cuts at the unrounded 1.4034 while the
        // form shows 1.403. Swapping these two lines would leave the rounded value in use.
        _zone09CutoffToReallyUse = zone09Value;
        // Assigned after the cutoff setter, so this fixed brush replaces the colour the setter
        // looked up from the grid.
        Zone09FillColor = new SolidColorBrush(Color.FromRgb(0, 129, 0));       //hard coded at this time.
        var zone10Value = _zone09And10ElevationGrid.ValueLow + (160 * increment);
        Zone10CutoffToDisplayOnForm = Math.Round(zone10Value, 3);
        _zone10CutoffToReallyUse = zone10Value;
        Zone10FillColor = new SolidColorBrush(Color.FromRgb(0, 255, 255));      //hard coded at this time.

        // Re-applies the name choice for the current homogenize flags, the same mapping as their
        // setters, without re-running those setters.
        if (Zone09HomogenizeIsChecked) {
            this.Zone09Filename.Path = @"ModData\Zone9Salinity.grd";
        } else {
            this.Zone09Filename.Path = @"ModData\Zone9SalinityRainbow.grd";
        }

        if (Zone10HomogenizeIsChecked) {
            this.Zone10Filename.Path = @"ModData\Zone10Salinity.grd";
        } else {
            this.Zone10Filename.Path = @"ModData\Zone10SalinityRainbow.grd";
        }
        // Both outputs are switched on so GenerateSalinityZone9And10ForThisGrid saves both grids
        // unless the user unchecks them.
        Zone09Filename.IsChecked = true;
        Zone10Filename.IsChecked = true;
    }
    /// <summary>
    /// Publishes progress text through the shared workflow status. It is called directly from
    /// command bodies without RunOnUIThread.
    /// </summary>
    private void UpdateStatusMessage(string statusMessage)
    {
        _state.Status.StatusMessage = statusMessage;
    }

    private void ProcessShapeFile(string filename)
    {
        var shapeMgr = _ecShapeFileLoader;
        var shapeFileInfo = shapeMgr.LoadShapeFile(filename, "");
        var type = shapeFileInfo.TypeOfShapeFile;
        
    }

    protected override void ClearGrids()
    {
    }
}
