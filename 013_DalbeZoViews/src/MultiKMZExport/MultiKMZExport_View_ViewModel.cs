/*
 * Collects GRD grid files chosen by the user and converts each one to KMZ, and also to shapefile
 * or KML where those are checked, in one destination folder. Derived classes supply ConvertNow.
 * AddCommand groups the picked files into Folders by directory, one row per file, and may point
 * DestinationFolder at a MobileApp folder derived from the file's path. ConvertCommand confirms
 * the EC selection, rechecks each row's destination, and then either converts at once or opens a
 * popup to choose "Overwrite", "IgnoreExisting" or "NewFileNames". PrepareForGridToKMZConversion
 * selects the rows, and ConvertGridsToKMZs converts them in parallel.
 */
using BitFaster.Caching;
using BitFaster.Caching.Lru;
using DalbeZo.Views.Main;
using CropRecordsClientDB.Models;
using CropRecordsClientDB.Models.MultipleKMZExport;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FileSync;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog.Time;
using OxyPlot.Axes;
using JalmeDor.Core.GIS.EsriTools;
using JalmeDor.Core.GIS.KML;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Dynamic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection.Emit;
using System.Threading.Tasks;
using System.Transactions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.TextFormatting;
using CropRecordsWPF.Helper;
using DateTime = System.DateTime;
using MessageBox = System.Windows.MessageBox;

namespace DalbeZo.Views.MultiKMZExport;
public abstract class MultiKMZExport_View_ViewModel : ViewModelBase
{
    /// <summary>
    /// Only used through null-conditional calls, so a null logger just drops the error entries
    /// written by ConvertGridToKmzForOneRow.
    /// </summary>
    private readonly Microsoft.Extensions.Logging.ILogger<MultiKMZExport_View_ViewModel> _logger;
    /// <summary>
    /// The UTM, UTMNS and AutoUpdateDestination setters tolerate this being null, but SetApp,
    /// AddCommand and GetLastSourceFolderUsedForExportingKMZs dereference it directly, so it must
    /// be assigned before those run.
    /// </summary>
    protected MultipleKMZExportSettingsRepository _multipleKMZExportSettingsRepository;
    /// <summary>
    /// Only read here, by ConvertCommand: while true, existing destination files no longer open the
    /// options popup, and the command just re-enables itself.
    /// </summary>
    protected bool converting = false;

    public abstract bool AllowManualSelection { get; }
    /// <summary>
    /// Zone number without hemisphere, picked from UTMList; it is combined with _utmNS only when
    /// written to the repository.
    /// </summary>
    protected int _utm = 0;
    public int UTM
    {
        get
        {
            return _utm;
        }
        // The repository keeps one signed value: the zone as is for "N" and negated otherwise, so
        // UTM 33 with UTMNS "S" stores -33. The repository is written only when the stored value
        // differs.
        set
        {
            _utm = value;
            RaisePropertyChanged(nameof(UTM));

            if (_multipleKMZExportSettingsRepository != null)
            {
                int newValue = _utm;
                if (_utmNS != "N")
                {
                    newValue = _utm * -1;
                }
                if (Convert.ToInt32(_multipleKMZExportSettingsRepository.UTMZone) != newValue)
                {
                    _multipleKMZExportSettingsRepository.UTMZone = Convert.ToInt64(newValue);
                }
            }
        }
    }

    protected string _utmNS = "N";
    public string UTMNS
    {
        get
        {
            return _utmNS;
        }
        // Any value other than "N" counts as south. The signed-zone rule from the UTM setter is
        // applied again, so switching zone 33 from "N" to "S" changes the stored value from 33 to
        // -33.
        set
        {
            _utmNS = value;
            RaisePropertyChanged(nameof(UTMNS));

            if (_multipleKMZExportSettingsRepository != null)
            {
                int newValue = _utm;
                if (_utmNS != "N")
                {
                    newValue = _utm * -1;
                }
                if (Convert.ToInt32(_multipleKMZExportSettingsRepository.UTMZone) != newValue)
                {
                    _multipleKMZExportSettingsRepository.UTMZone = Convert.ToInt64(newValue);
                }
            }
        }
    }

    /// <summary>
    /// Filled by setup with display strings "1" to "60", each paired with the same number.
    /// </summary>
    ObservableCollection<KeyValuePair<string, int>> _uTMList = new ObservableCollection<KeyValuePair<string, int>>();
    public ObservableCollection<KeyValuePair<string, int>> UTMList
    {
        get { return _uTMList; }
        set
        {
            _uTMList = value;
            RaisePropertyChanged(nameof(UTMList));
        }
    }

    private string _destinationFolder;
    public string DestinationFolder
    {
        get { return _destinationFolder; }
        set
        {
            _destinationFolder = value;
            RaisePropertyChanged(nameof(DestinationFolder));
        }
    }

    /// <summary>
    /// ConvertCommand opens the popup when some destination file already exists; each of the three
    /// convert-option commands and HideConvertOptionsPopupCommand closes it.
    /// </summary>
    private bool _showConvertOptionsPopup;
    public bool ShowConvertOptionsPopup
    {
        get { return _showConvertOptionsPopup; }
        set
        {
            _showConvertOptionsPopup = value;
            RaisePropertyChanged(nameof(ShowConvertOptionsPopup));
        }
    }


    /// <summary>
    /// One entry per source directory, each holding one row per grid file; AddCommand creates
    /// entries as needed and re-sorts the list after every insertion.
    /// </summary>
    public BindingList<MultiKMZExport_Folder_View_ViewModel> Folders { get; set; } = new BindingList<MultiKMZExport_Folder_View_ViewModel>();


    /// <summary>
    /// AddCommand and GetDestinationFolder recognise "Always" and "Prompt"; any other value stops
    /// AddCommand from recomputing the destination.
    /// </summary>
    private string _autoUpdateDestination = "Always";

    public string AutoUpdateDestination
    {
        get { return _autoUpdateDestination; }
        set
        {
            _autoUpdateDestination = value;
            RaisePropertyChanged(nameof(AutoUpdateDestination));
            // Each change is mirrored into the settings store when one is present.
            if (_multipleKMZExportSettingsRepository != null)
            {
                _multipleKMZExportSettingsRepository.AutoUpdateDestination = value;
            }
        }
    }

    private System.Windows.Input.ICommand _clearFilesCommand;
    /// <summary>
    /// Created on first read of ConvertCommand, so the lambda's RaiseCanExecuteChanged calls reach
    /// the same instance the view is bound to.
    /// </summary>
    private CropRecordsWPF.AsyncCommand _convertCommand;
    /// <summary>
    /// CanExecute result for ConvertCommand; it is cleared while a run is in progress, so a second
    /// run cannot start meanwhile.
    /// </summary>
    private bool _canExecuteConvert = true;

    public MultiKMZExport_View_ViewModel(ILogger<MultiKMZExport_View_ViewModel> logger)
    {
        _logger = logger;
        setup();
    }

    protected void setup()
    {
        HeaderText = "Export KMZs";

        // Appends zones 1 to 60 to whatever the list already holds.
        for (int i = 1; i <= 60; i++)
        {
            UTMList.Add(new KeyValuePair<string, int>(i.ToString(), i));
        }
    }

    /// <summary>
    /// Gets a dictionary of the */GridOrigin/*.GRD files in Folders and their ECChecked state 
    /// 
    /// So they can be restored if the selection of folders/files is overwritten
    /// </summary>
    /// <returns></returns>
    protected Dictionary<string, bool> GetFilesECCheckedStates()
    {
        // Keys are the rows' FilePath values. Dictionary.Add throws ArgumentException if two rows
        // anywhere in Folders share a path, while AddCommand only blocks duplicates within one
        // folder.
        var dict = new Dictionary<string, bool>();
        foreach (var folder in Folders)
        {
            foreach (var file in folder.Rows)
            {
                dict.Add(file.FilePath, file.ECChecked);
            }
        }

        return dict;
    }

    protected void SetApp(CropRecordsApp app)
    {
        App = app;

        // Cleared so that the first file added afterwards can set the destination through
        // GetDestinationFolder.
        DestinationFolder = "";
        // Reads into the backing field rather than the property, so the loaded value is not
        // written straight back. An empty setting is replaced by "Always" and stored, and the
        // change is then announced by hand.
        _autoUpdateDestination = _multipleKMZExportSettingsRepository.AutoUpdateDestination;
        if (_autoUpdateDestination == "")
        {
            _multipleKMZExportSettingsRepository.AutoUpdateDestination = "Always";
            _autoUpdateDestination = "Always";
        }
        RaisePropertyChanged(nameof(AutoUpdateDestination));
    }

    public ICommand AddCommand
    {
        get
        {
            return new CropRecordsWPF.DelegateCommand(async () =>
            {
                string lastSourceFolder = GetLastSourceFolderUsedForExportingKMZs();
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.InitialDirectory = lastSourceFolder;
                openFileDialog.Multiselect = true;
                openFileDialog.Filter = "Grid Files (*.GRD)|*.GRD";
                openFileDialog.Title = "Select Grd files to load";
                // Cancelling leaves Folders and the stored settings untouched.
                if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                bool isFirstFile = true;
                foreach (string filename in openFileDialog.FileNames)
                {
                    // Directory of the current file; after the loop it holds the last file's
                    // directory, which is the value left in SourceDirectory.
                    lastSourceFolder = Path.GetDirectoryName(filename);
                    // Only the first selected file may change DestinationFolder, so a multi-file
                    // selection triggers at most one prompt.
                    if (isFirstFile)
                    {
                        if (_autoUpdateDestination == "Always" || _autoUpdateDestination == "Prompt")
                        {
                            DestinationFolder = GetDestinationFolder(filename, _autoUpdateDestination, DestinationFolder);
                        }
                    }

                    if (_multipleKMZExportSettingsRepository.SourceDirectory != lastSourceFolder)
                    {
                        _multipleKMZExportSettingsRepository.SourceDirectory = lastSourceFolder;
                    }

                    // Rows are grouped by the exact directory string, and a new group is sorted
                    // into place at once.
                    var folder = Folders.FirstOrDefault(t => t.FolderPath == lastSourceFolder);
                    if (folder == null)
                    {
                        folder = new MultiKMZExport_Folder_View_ViewModel();
                        folder.FolderPath = lastSourceFolder;
                        Folders.Add(folder);
                        BindingListHelper.Sort(Folders);
                    }

                    // A file already listed in its folder is skipped, so re-adding the same
                    // selection does not duplicate rows. A new row takes the destination folder
                    // current at this moment.
                    if (!folder.Rows.Any(t => t.FilePath == filename))
                    {
                        var row = new MultiKMZExport_Row_View_ViewModel(this);
                        row.SetFile(filename, _destinationFolder);
                        folder.Rows.Add(row);
                        BindingListHelper.Sort(folder.Rows);
                    }
                    isFirstFile = false;
                }
            });
        }
    }

    private string GetLastSourceFolderUsedForExportingKMZs()
    {
        // A non-empty stored directory wins; otherwise c:\GKData is used if it exists, and failing
        // both an empty string is returned.
        string lastSourceFolder = _multipleKMZExportSettingsRepository.SourceDirectory;
        if (lastSourceFolder != "")
        {
            return lastSourceFolder;
        }

        //Set it to GK Data, if there
        if (Directory.Exists("c:\\GKData"))
        {
            return "c:\\GKData";
        }

        return "";
    }

    /// <summary>
    /// Set the detination folder, based on filename passed in. If the file name is in a Grid Origin folder, then destination folder will be 
    /// based on that. If it isn't the same as the current destination folder, the user will be prompted to ask if they want that to be 
    /// the detination folder
    /// </summary>
    /// <param name="filename"></param>
    /// <param name="autoUpdateDestination"></param>
    /// <param name="currrentDestinationFolder"></param>
    /// <returns></returns>
    protected static string GetDestinationFolder(string filename, string autoUpdateDestination, string currrentDestinationFolder)
    {
        string destinationFolder = currrentDestinationFolder;

        // Example: for "C:\GK Data\A\B\C\GridOrigin\x.grd" the segments are ["C:", "GK Data", "A",
        // "B", "C", "GridOrigin"]. "GK Data" is at index 1, so the first 5 segments are kept and
        // the candidate becomes "C:\GK Data\A\B\C\MobileApp".
        var folderSegments = Path.GetDirectoryName(filename).Split(Path.DirectorySeparatorChar);
        // If no segment equals "GK Data" the index is -1, so the first three segments are kept
        // instead, provided the path has at least three.
        int gkDataIndex = Array.IndexOf(folderSegments, "GK Data");
        if (folderSegments.Length >= gkDataIndex + 4)
        {
            string[] truncatedParts = new string[gkDataIndex + 4];
            Array.Copy(folderSegments, truncatedParts, gkDataIndex + 4);
            // Path.Combine("C:", "GK Data") would give the drive-relative "C:GK Data", so a
            // separator is appended to the first segment.
            truncatedParts[0] = truncatedParts[0] + Path.DirectorySeparatorChar;

            var destFolderNew = Path.Combine(Path.Combine(truncatedParts), "MobileApp");

            // The candidate is used only if that folder already exists on disk and differs from
            // the current destination; otherwise the current value comes back unchanged.
            if (Directory.Exists(destFolderNew))
            {
                if (currrentDestinationFolder != destFolderNew)
                {
                    bool changeDestination = false;

                    // "Always" switches without asking, "Prompt" asks with a Yes/No box, and any
                    // other value keeps the current folder.
                    if (autoUpdateDestination == "Always")
                    {
                        changeDestination = true;
                    }
                    else if (autoUpdateDestination == "Prompt")
                    {
                        if (MessageBox.Show($"Update Destination Directory to {destFolderNew}?", "?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            changeDestination = true;
                        }
                    }

                    if (changeDestination)
                    {
                        destinationFolder = destFolderNew;
                    }
                }
            }
        }

        return destinationFolder;
    }

    public ICommand ClearFilesCommand
    {
        // Unlike the other commands, this one is created once and cached, so every read returns
        // the same instance.
        get { return _clearFilesCommand ?? (_clearFilesCommand = new CropRecordsWPF.DelegateCommand(ClearFilesAction)); }
    }

    protected virtual void ClearFilesAction()
    {
        Folders.ClearBindingList();
    }

    public AsyncCommand ConvertCommand
    {
        get { return _convertCommand ?? (_convertCommand = new CropRecordsWPF.AsyncCommand(async () =>
                 {
                     // Disables the command for the length of the run; every exit path below sets
                     // the flag back and raises CanExecuteChanged.
                     _canExecuteConvert = false;
                     ConvertCommand.RaiseCanExecuteChanged();

                     // With no EC row checked, which includes having no files loaded, the user
                     // must confirm. The default button is No, and declining ends the run.
                     if (!IsECFileChecked())
                     {
                         if (MessageBox.Show("No EC Layer has been selected. Do you want to proceed?", 
                             "EC Layer", 
                             MessageBoxButton.YesNo, 
                             MessageBoxImage.Question,
                             MessageBoxResult.No) == MessageBoxResult.No)
                         {
                             _canExecuteConvert = true;
                             ConvertCommand.RaiseCanExecuteChanged();
                             return;
                         }
                     }

                     bool showConvertOptions = false;
                     foreach (var folder in Folders)
                     {
                         foreach (var file in folder.Rows)
                         {
                             // Rechecks each row's destination on disk, so the decision reflects
                             // files written since the rows were added.
                             file.RefreshDestination();
                             if (file.DestinationFileExists)
                             {
                                 showConvertOptions = true;
                             }
                         }
                     }
                     // With no existing destination files the conversion starts directly with
                     // "NewFileNames". The command is enabled again as soon as ConvertNow returns
                     // or the popup opens, before the user answers the popup.
                     if (showConvertOptions == false)
                     {
                         ConvertNow("NewFileNames");
                     }
                     else if (converting == false)
                     {
                         ShowConvertOptionsPopup = true;
                     }
                     _canExecuteConvert = true;
                     ConvertCommand.RaiseCanExecuteChanged();
                 }, () => _canExecuteConvert)); }
    }

    private bool IsECFileChecked()
    {
        bool atLeastOneECChecked = false;
        // Goes through GetFilesECCheckedStates, so it throws on the same duplicate paths. It stops
        // at the first checked row and returns false when there are no rows.
        foreach (var fileState in GetFilesECCheckedStates())
        {
            if (fileState.Value == true)
            {
                atLeastOneECChecked = true;
                break;
            }
        }
        return atLeastOneECChecked;
    }

    public ICommand ConvertAndOverwriteCommand
    {
        get
        {
            // Each of the three option commands closes the popup first and then converts with its
            // own option string; a new command object is built on every read.
            return new CropRecordsWPF.DelegateCommand(async () =>
            {
                ShowConvertOptionsPopup = false;
                ConvertNow("Overwrite");
            });
        }
    }

    public ICommand ConvertNewOnlyCommand
    {
        get
        {
            return new CropRecordsWPF.DelegateCommand(async () =>
            {
                ShowConvertOptionsPopup = false;
                ConvertNow("IgnoreExisting");
            });
        }
    }

    public ICommand ConvertAndAppendCommand
    {
        get
        {
            return new CropRecordsWPF.DelegateCommand(async () =>
            {
                ShowConvertOptionsPopup = false;
                // "NewFileNames" is the same option ConvertCommand uses when no destination file
                // exists.
                ConvertNow("NewFileNames");
            });
        }
    }

    /// <summary>
    /// Implemented by derived classes to perform the conversion with the
    /// specified options ("IgnoreExisting", "Overwrite" or "NewFileNames").
    /// </summary>
    /// <param name="conversionOptions"></param>
    protected abstract void ConvertNow(string conversionOptions);

    //we have to prepare the state of new rows before the conversion as it's an async operation
    //this method will set the status of each row and mark on destination file exists for new names etc
    protected List<MultiKMZExport_Row_View_ViewModel> PrepareForGridToKMZConversion(string conversionOptions)
    {
        // Every row is reset to "Pending", but only rows to convert are returned. With
        // "IgnoreExisting", a row whose destination already exists is left out; "Overwrite" and
        // "NewFileNames" take every row. DestinationFileExists reflects the last
        // RefreshDestination call.
        var affectedRows = new List<MultiKMZExport_Row_View_ViewModel>();
        foreach (var folder in Folders)
        {
            foreach (var row in folder.Rows)
            {
                row.Status = "Pending";
                if (row.DestinationFileExists == false || conversionOptions == "NewFileNames" || conversionOptions == "Overwrite")
                {
                    affectedRows.Add(row);
                }
            }
        }

        // For a destination ending in mobileapp in any letter case, the path with "\MobileApp"
        // removed goes to MoveElevationGridToMobileAppsFolderIfDoesntAlreadyExist before
        // conversion. DestinationFolder must not be null here.
        if (DestinationFolder.ToLower().EndsWith("mobileapp"))
        {
            GKFieldTopicOperations.MoveElevationGridToMobileAppsFolderIfDoesntAlreadyExist(DestinationFolder.Replace("\\MobileApp", ""));
        }

        return affectedRows;
    }

    protected async Task<ConvertGridsToKmzBatchResult> ConvertGridsToKMZs(string conversionOptions, List<MultiKMZExport_Row_View_ViewModel> affectedRows)
    {
        Stopwatch stopWatch = new();
        stopWatch.Start();

        // A single Esri and a single GoogleKML instance are shared by every task started below.
        Esri esri = new Esri();
        GoogleKML googleKML = new GoogleKML();

        // Thread-safe collections for parallel processing
        var statusList = new ConcurrentBag<bool>();

        // Parallel processing of grid conversion tasks
        var tasks = new List<Task>();
        
        foreach (var row in affectedRows)
        {
            // Each row runs on the thread pool, so rows convert concurrently and in no fixed
            // order, and their Status values change from background threads.
            tasks.Add(Task.Run(() =>
            {
                bool success = ConvertGridToKmzForOneRow(conversionOptions, row, esri, googleKML);
                
                statusList.Add(success);
            }));
        }
        
        // Wait for all parallel tasks to complete
        await Task.WhenAll(tasks);
        
        // ConvertedCount counts rows whose KMZ export to DestinationFolder completed. A row that
        // exports only shapefile or KML, or that throws before its KMZ is written, lands in
        // FailedCount. An empty affectedRows gives 0 and 0.
        var result = new ConvertGridsToKmzBatchResult();

        result.ConvertedCount = statusList.Count(x => x == true);
        result.FailedCount = statusList.Count(x => x == false);

        stopWatch.Stop();

        return result;
    }

    private bool ConvertGridToKmzForOneRow(string conversionOptions, MultiKMZExport_Row_View_ViewModel row, Esri esri, GoogleKML googleKML)
    {
        bool created = false;

        //do conversion
        row.Status = "Converting";
        ConvertKMZResult result = new ConvertKMZResult();
        result.Row = row;
        try
        {
            // For EC rows the legend label is "Electrical Conductivity", and the same string is
            // passed to CreateKmz as alternateFileName; other rows pass an empty string.
            string colorLegendKeyLabel = row.ECChecked ? "Electrical Conductivity" : "";
            GrdFile gridFile = new GrdFile(row.FolderPath, row.FileName, colorLegendKeyLabel);
            gridFile.CreatePointFabric();
            // Only "N" means north, the same rule the UTM setters use.
            bool isNorth = UTMNS == "N";
            gridFile.pointfabric.LoadUTM(UTM, isNorth);

            bool doOverwrite = conversionOptions == "Overwrite";

            var kmzCreated = false;

            // When the grid fits the selected zone, CreateKmz gets a zone of 0; otherwise it gets
            // the selected zone, so a grid that does not fit zone 14 is passed 14.
            bool isgridUTMCorrect = gridFile.pointfabric.IsSuppliedUTMCorrectForThisGrid(UTM, isNorth);
            int utm = isgridUTMCorrect ? 0 : UTM;

            if (row.ExportKMZChecked)
            {
                KMZCreator.CreateKmz(gridFile, DestinationFolder,
                    overwrite: doOverwrite, alternateFileName:colorLegendKeyLabel, new GridLegendSettings() { ColorMap = GridColorMapTypes.SwatMap },
                    "", row.ForceColorLegend, row.LegendTitle, isgridUTMCorrect, utm, null);
                created = true;
                kmzCreated = true;
            }

            // Built from DestinationFolder and the grid name with a .kmz extension whether or not
            // a KMZ was written. It is the base name for the .shp and .kml outputs and the path
            // reopened when the KMZ was created.
            result.DestinationPath = Path.Combine(DestinationFolder, Path.ChangeExtension(row.FileName, "kmz"));

            if (row.ExportShapeChecked || row.ExportKMLChecked)
            {
                using (DisposableTempFilesFolder workFolder = new DisposableTempFilesFolder())
                {
                    // Reuses the KMZ just written when there is one. Otherwise a temporary KMZ is
                    // made in the work folder and is deleted with that folder when the using block
                    // ends.
                    CRKmz kmz;
                    if (kmzCreated)
                    {
                        kmz = new CRKmz(result.DestinationPath);
                    }
                    else
                    {
                        GrdFile gridFileValue = gridFile;
                        string tempPath = workFolder.FolderPath;
                        //create a KMZ from the grid we want to export to file or folder
                        KMZCreator.CreateKmz(gridFileValue, tempPath, overwrite: doOverwrite, string.Empty, new GridLegendSettings() { ColorMap = GridColorMapTypes.SwatMap },
                            "", row.ForceColorLegend, row.LegendTitle, isgridUTMCorrect, utm, null);
                        //this will be a created kmz in the file filtered by the grid
                        kmz = new CRKmz(Path.Combine(workFolder.FolderPath, Path.ChangeExtension(gridFileValue.FileName, "kmz")));
                    }

                    // The shapefile is built whenever either export is checked, because the KML is
                    // generated from it as well.
                    var shapefilePath = Path.Combine(workFolder.FolderPath, "work.shp");
                    //use ESRI tools to convert the KMZ to shapefile. It'll be saved in the work.shp
                    esri.CreateSmoothedSwatMapShapeFile(kmz, shapefilePath);
                    if (row.ExportShapeChecked)
                    {
                        // A shapefile needs its .shx and .dbf companions, so all three files are
                        // copied under the destination name.
                        string shapefileDest = Path.ChangeExtension(Path.GetFullPath(result.DestinationPath), "shp");
                        ConditionalCopy(shapefilePath, shapefileDest, doOverwrite);
                        ConditionalCopy(Path.ChangeExtension(shapefilePath, "shx"), Path.ChangeExtension(shapefileDest, "shx"), doOverwrite);
                        ConditionalCopy(Path.ChangeExtension(shapefilePath, "dbf"), Path.ChangeExtension(shapefileDest, "dbf"), doOverwrite);
                    }
                    if (row.ExportKMLChecked)
                    {
                        string kmlDest = Path.ChangeExtension(Path.GetFullPath(result.DestinationPath), "kml");
                        // An existing KML is kept unless the option is "Overwrite".
                        if (!File.Exists(kmlDest) || doOverwrite)
                        {
                            googleKML.CreateSwatMapKml(shapefilePath, SwatZoneGroupSetFactory.CreateSwatZoneGroupSet(SwatZoneGroupSetFactory.SwatZoneGroups.StandardZones), kmlDest);
                        }
                    }
                } //disposable work folder
            }
            result.Converted = true;
        }
        catch (Exception err)
        {
            // Any exception marks the row as failed and is logged, and does not fault the row's
            // task. created can already be true here if the failure came after the KMZ step.
            result.Errors = true;
            result.ErrorMessage = err.ToString() + ". Message is " + err.Message;
            _logger?.LogError("Exception on " + row.FolderPath + "\\" + row.FileName + ". ErrorMessage = " + result.ErrorMessage);
        }


        //update row status and messages after conversion

        if (result.Converted)
        {
            row.Status = "Converted";
        }
        else if (result.Errors)
        {
            row.Status = "Failed";
            _logger?.LogError(row.FolderPath + "\\" + row.FileName + " failed. ErrorMessage = " + result.ErrorMessage);
        }

        // Updates DestinationFileExists to match the files now on disk.
        row.RefreshDestination();
        
        return created;
    }

    private static void ConditionalCopy(string originPath, string destinationPath, bool overwrite)
    {
        // With overwrite false and an existing destination, nothing is copied. Otherwise File.Copy
        // runs with overwrite true, so an existing file is replaced rather than causing an
        // exception.
        if (!File.Exists(destinationPath) || overwrite == true)
        {
            File.Copy(originPath, destinationPath, true);
        }
    }

    public ICommand EditDestinationCommand
    {
        get
        {
            return new CropRecordsWPF.DelegateCommand(async () =>
            {
                try
                { 
                    // When no destination has been chosen yet, the dialog starts at C:\GKData\ if
                    // that folder exists.
                    if (DestinationFolder == null || DestinationFolder == "")
                    {
                        if (System.IO.Directory.Exists("C:\\GKData\\"))
                        {
                            DestinationFolder = "C:\\GKData\\";
                        }
                    }

                    System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
                    folderDialog.SelectedPath = this.DestinationFolder;
                    // On OK the new folder is pushed to every row and stored only if it differs
                    // from the saved value; cancelling changes nothing.
                    if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        this.DestinationFolder = folderDialog.SelectedPath;
                        RefreshAllDestinations();
                        if (_multipleKMZExportSettingsRepository.DestinationDirectory != DestinationFolder)
                        {
                            _multipleKMZExportSettingsRepository.DestinationDirectory  = DestinationFolder;
                        }
                    }
                }
                catch (Exception)
                {
                }
            });
        }
    }

    public ICommand HideConvertOptionsPopupCommand
    {
        get
        {
            return new CropRecordsWPF.DelegateCommand(async () =>
            {
                ShowConvertOptionsPopup = false;
            });
        }
    }

    private void RefreshAllDestinations()
    {
        foreach (var folder in Folders)
        {
            foreach (var file in folder.Rows)
            {
                // Gives each row the shared destination and then re-runs its existence check.
                file.DestinationFolder = _destinationFolder;
                file.RefreshDestination();
            }
        }
    }

    public void UpdateECCheckBoxes()
    {
        // If any row is checked, only checked rows stay enabled; if none is, every row is enabled.
        // With A checked and B and C unchecked, A stays enabled while B and C are disabled, so a
        // second EC row cannot be checked.
        bool atLeastOneECChecked = false;
        foreach (var folder in Folders)
        {
            foreach (var file in folder.Rows)
            {
                if (file.ECChecked)
                {
                    atLeastOneECChecked = true;
                }
            }
        }
        foreach (var folder in Folders)
        {
            foreach (var file in folder.Rows)
            {
                var enabled = atLeastOneECChecked ? file.ECChecked : true;
                // Writes only when the value actually changes.
                if (file.ECCheckedEnabled != enabled)
                {
                    file.ECCheckedEnabled = enabled;
                }
            }
        }
    }

    public override void Dispose()
    {
        // Clears the rows before the base class disposes.
        Folders.ClearBindingList();
        base.Dispose();
    }

    public override Type WPFViewType()
    {
        return typeof(MultiKMZExport_View);
    }
}
