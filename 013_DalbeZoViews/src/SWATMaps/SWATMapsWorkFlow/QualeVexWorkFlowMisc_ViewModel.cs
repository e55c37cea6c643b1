/*
 * Runs a WPF tab of the SWAT maps workflow that launches four jobs from user inputs: a
 * temporal-depressions grid, a satellite-image download, a CSV sensor-data import and a
 * temperature-compensated shapefile. Load must run first: it stores the shared
 * SWATMapsWorkFlowState, seeds defaults on the UI thread, builds the three async commands and
 * subscribes to field-selector events. Every file path the user enters or drops is kept relative
 * to state.FieldSelectorViewModel.GKFieldFolderPath and joined back onto it when a job runs. Each
 * async command sets its IsCancelable_ flag, runs its Process method on the thread pool and
 * reports through the shared status message and dialogs marshalled with RunOnUIThread.
 */
using DalbeZo.Helper;
using DalbeZo.Services;
using DalbeZo.Views.FieldFileSelector;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Helper.CSVReadWrite;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using GongSolutions.Wpf.DragDrop;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Also acts as the GongSolutions drop handler. DragOver decides whether a dragged file may
    /// land on a text box, and Drop writes that file's path, relative to the field folder, into the
    /// box.
    /// </summary>
    [SRDITransient]
    public class QualeVexWorkFlowMisc_ViewModel : SWATMapsWorkFlowBase, IDropTarget
    {
        #region statics and SRDI

        private IQualeVexStatusUpdater _statusUpdater;

        /// <summary>
        /// Injected services. The server connection serves both the Sentinel image request and the
        /// CSV upload. The logger is always called with ?. so a null logger is tolerated. _crio is
        /// only handed to ShapeFile SaveToFile.
        /// </summary>
        private readonly MELLAREXServerConnection _serverConnection;
        private readonly Microsoft.Extensions.Logging.ILogger _logger;
        private readonly ICRIO _crio;
        #endregion

        /// <summary>
        /// Set only by Load. Paths, the selected field and the status message all go through it, so
        /// any member that reads it must run after Load.
        /// </summary>
        private SWATMapsWorkFlowState _state;
        /// <summary>
        /// Supplies the year folder in the temporal-depressions output path. Load refreshes it, so
        /// the year is the one current when the tab was loaded, not when the view-model was built.
        /// </summary>
        private DateTime _dt = DateTime.Now;

        /// <summary>
        /// Only stores the injected services. All UI state, commands and event subscriptions are
        /// set up later by Load.
        /// </summary>
        public QualeVexWorkFlowMisc_ViewModel(MELLAREXServerConnection serverConnection, Microsoft.Extensions.Logging.ILogger<QualeVexWorkFlowMisc_ViewModel> logger, ICRIO crio)
        {
            _serverConnection = serverConnection;
            _logger = logger;
            _crio = crio;
        }

        /// <summary>
        /// Stores the shared workflow state and status updater, then does the rest of its setup
        /// inside RunOnUIThread, because it sets bound properties and subscribes to field-selector
        /// events.
        /// </summary>
        public void Load(SWATMapsWorkFlowState state, IQualeVexStatusUpdater statusUpdater)
        {
            _state = state;
            _statusUpdater = statusUpdater;

            // Order inside this block matters. TemporalDepressionsSaveGrid is created before
            // Rainfall__mm and IgnoreDepressions__days are set, so their setters can already
            // rewrite its path through UpdateTemporalDepressionsPath.
            RunOnUIThread(() =>
            {
                TemperatureShapefileToCompensate = "Drag/Drop file here";
                TemperatureShapefileUTMZone = "13U";
                TemperatureShapefileCompensationFactor = 0;

                // Each selection object is registered with TrackForDisposal, so its lifetime is
                // tied to this view-model's disposal.
                ElevationGrid = new SWATMapsWorkFlowFileSelection("ElevationGrid", "grd", "", state);
                TrackForDisposal(ElevationGrid);

                MmToFloodGrid = new SWATMapsWorkFlowFileSelection("MmToFloodGrid", "grd", "", state);
                TrackForDisposal(MmToFloodGrid);

                TemporalDepressionsSaveGrid = new SWATMapsWorkFlowCheckBoxViewButtonPath("TemporalDepressionsSaveGrid", true, "", state);
                TrackForDisposal(TemporalDepressionsSaveGrid);

                // Each command pairs an Execute method with a CanExecute method. The CanExecute
                // method reports false while that job's IsCancelable_ flag is set.
                RunCommandTemporalDepressions = new AsyncCommand(ExecuteRunCommandTemporalDepressionsAsync, CanExecuteRunCommandTemporalDepressions);
                RunCommandSatelliteImages = new AsyncCommand(ExecuteRunCommandSatelliteImagesAsync, CanExecuteRunCommandSatelliteImages);
                RunCommandAquaSpyImport = new AsyncCommand(ExecuteRunCommandAquaSpyImportAsync, CanExecuteRunCommandAquaSpyImport);

                // Reset before the numeric setters below, so the path they rebuild uses the
                // current year.
                _dt = DateTime.Now;
                // These defaults (30 mm, 1 day, 5.9 mm/h, 5 mm/day) all fall inside the ranges
                // that ProcessRunCommandTemporalDepressions enforces, so a first run with
                // untouched inputs passes validation.
                Rainfall__mm = 30;
                IgnoreDepressions__days = 1.0;
                InfiltrationRate__mm_per_h = 5.9;
                ET7DayAverage__mm_per_day = 5;

                RunTextTemporalDepressions = "RUN";
                RunAquaSpyImportButtonText = "RUN";

                // Preselects the mm-to-flood and elevation grids only when the conventional files
                // already exist under the field folder. Otherwise the selections keep the empty
                // path they were created with.
                var pathMmToFloodGrid = "BRANELORWatershed\\" + "BRANELOR-mm_of_Rain_To_flood.grd";
                if (File.Exists(state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + pathMmToFloodGrid))
                {
                    MmToFloodGrid.Path = pathMmToFloodGrid;
                }

                var pathElevationGrid = "MapsData\\" + "Elevation.grd";
                if (File.Exists(state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + pathElevationGrid))
                {
                    ElevationGrid.Path = pathElevationGrid;
                }


                // Setting the start date also moves the end date to start + 24 h. The range
                // therefore opens five days back and closes four days back.
                var tempDT = DateTime.Now.AddDays(-5);
                this.SatelliteStartDate = tempDT;
                SatelliteIWantToUse = "Sentinel2";
                SatelliteImagesIWant = "All";
                RunTextSatelliteImages = "RUN";

                // Called once more after all inputs are seeded, so the save path reflects the
                // final defaults.
                UpdateTemporalDepressionsPath();
                attemptAutoCompleteMisc2OperationsTab(overwrite: true);
                // From here on, a change of selected field re-runs the auto-complete with
                // overwrite true, and a hierarchy refresh re-runs it with overwrite false.
                state.FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged;
                state.FieldSelectorViewModel.HierarchyRefreshed += FieldSelection_HierarchyRefreshed;

            });
        }

        /// <summary>
        /// Default true. ProcessShapeFile passes its negation as the third argument of SaveToFile,
        /// so that argument is false unless WarnMe is cleared.
        /// </summary>
        bool _warnMe = true;
        /// <summary>
        /// Bounds applied to the absolute value of the compensation factor, so the negative range
        /// from -3.5 to -0.1 is accepted as well.
        /// </summary>
        double _minCompensationFactor = 0.1;
        double _maxCompensationFactor = 3.5;

        public SWATMapsWorkFlowFileSelection ElevationGrid { get; set; }

        public SWATMapsWorkFlowFileSelection MmToFloodGrid { get; set; }

        public SWATMapsWorkFlowCheckBoxViewButtonPath TemporalDepressionsSaveGrid { get; set; }

        /// <summary>
        /// Rebuilds the output path from the run year, the rainfall and the ignore-depressions
        /// days. For example, Rainfall 30 and days 1.0 give
        /// WaterMapsTemp\&lt;year&gt;\TemporalDepressions-30-1.grd, because double formatting drops
        /// the .0. Non-integer values format with the current culture's decimal separator. The null
        /// check covers setter calls made before Load creates the selection.
        /// </summary>
        public void UpdateTemporalDepressionsPath()
        {
            if (TemporalDepressionsSaveGrid != null)
            {
                TemporalDepressionsSaveGrid.Path = $"WaterMapsTemp\\{_dt.Year}\\TemporalDepressions-{Rainfall__mm}-{IgnoreDepressions__days}.grd";
            }
        }

        /// <summary>
        /// Both handlers run the same auto-complete. Only the overwrite argument differs: true when
        /// the selected field changes, false after a hierarchy refresh.
        /// </summary>
        private void FieldSelection_SelectedFieldChanged(object? sender, EventArgs e)
        {
            attemptAutoCompleteMisc2OperationsTab(overwrite: true);
        }
        private void FieldSelection_HierarchyRefreshed(object? sender, EventArgs e)
        {
            attemptAutoCompleteMisc2OperationsTab(overwrite: false);
        }

        private void attemptAutoCompleteMisc2OperationsTab(bool overwrite)
        {
        }

        string _temperatureShapefileToCompensate;

        string _aquaSpyCSVFile;
        /// <summary>
        /// Holds the shapefile path relative to the field folder. Load sets it to placeholder text
        /// until a drop. DragDropOccurred and ProcessShapeFile read the backing field directly.
        /// </summary>
        public string TemperatureShapefileToCompensate
        {
            get { return _temperatureShapefileToCompensate; }
            set { _temperatureShapefileToCompensate = value; RaisePropertyChanged("TemperatureShapefileToCompensate"); }
        }
        /// <summary>
        /// Holds the CSV path relative to the field folder. ProcessRunCommandAquaSpyImport joins it
        /// onto GKFieldFolderPath and checks that the file exists.
        /// </summary>
        public string AquaSpyCSVFile
        {
            get { return _aquaSpyCSVFile; }
            set { _aquaSpyCSVFile = value; RaisePropertyChanged("AquaSpyCSVFile"); }
        }

        string _temperatureShapefileUTMZone;
        /// <summary>
        /// Passed to ShapeFile.LoadShapeFile together with the shapefile path. Load defaults it to
        /// "13U".
        /// </summary>
        public string TemperatureShapefileUTMZone
        {
            get { return _temperatureShapefileUTMZone; }
            set { _temperatureShapefileUTMZone = value; RaisePropertyChanged("TemperatureShapefileUTMZone"); }
        }
        /// <summary>
        /// These captions switch between "RUN" and "Working" from inside the Process methods. Those
        /// methods run on the thread pool, so the setters are called off the UI thread.
        /// </summary>
        public string RunTextTemporalDepressions
        {
            get { return _runTextTemporalDepressions; }
            set { _runTextTemporalDepressions = value; RaisePropertyChanged("RunTextTemporalDepressions"); }
        }
        public string RunTextSatelliteImages
        {
            get { return _runTextSatelliteImages; }
            set { _runTextSatelliteImages = value; RaisePropertyChanged("RunTextSatelliteImages"); }
        }

        string _runAquaSpyImportButtonText;
        public string RunAquaSpyImportButtonText
        {
            get { return _runAquaSpyImportButtonText; }
            set { _runAquaSpyImportButtonText = value; RaisePropertyChanged("RunAquaSpyImportButtonText"); }
        }

        public string SatelliteIWantToUse
        {
            get { return _satelliteIWantToUse; }
            set { _satelliteIWantToUse = value; RaisePropertyChanged("SatelliteIWantToUse"); }
        }

        public string SatelliteImagesIWant
        {
            get { return _satelliteImagesIWant; }
            set { _satelliteImagesIWant = value; RaisePropertyChanged("SatelliteImagesIWant"); }
        }

        DateTime _satelliteStartDate = DateTime.Now;
        DateTime _satelliteEndDate = DateTime.Now;

        /// <summary>
        /// Re-entrancy guard. Setting either date updates the other, and this flag stops the second
        /// setter from writing back to the first and recursing without end.
        /// </summary>
        bool _iAmSwitchingTheOtherDate = false;
        /// <summary>
        /// Setting the start date forces the end date to start + 24 h. For example, a start at
        /// 09:00 gives an end at 09:00 the next day. The end date's change notification fires
        /// before this one.
        /// </summary>
        public DateTime SatelliteStartDate
        {
            get { return _satelliteStartDate; }
            set
            {
                _satelliteStartDate = value;
                if (!_iAmSwitchingTheOtherDate)
                {
                    _iAmSwitchingTheOtherDate = true;
                    SatelliteEndDate = _satelliteStartDate.AddHours(24);
                    _iAmSwitchingTheOtherDate = false;
                }
                RaisePropertyChanged("SatelliteStartDate");
            }
        }
        /// <summary>
        /// This is the mirror of SatelliteStartDate: setting the end date forces the start date to
        /// end − 24 h. Whichever date was set last therefore decides the range.
        /// </summary>
        public DateTime SatelliteEndDate
        {
            get { return _satelliteEndDate; }
            set
            {
                _satelliteEndDate = value;
                if (!_iAmSwitchingTheOtherDate)
                {
                    _iAmSwitchingTheOtherDate = true;
                    SatelliteStartDate = _satelliteEndDate.AddHours(-24);
                    _iAmSwitchingTheOtherDate = false;
                }
                RaisePropertyChanged("SatelliteEndDate");
            }
        }
        double _aquaSpyLatitude;
        double _aquaSpyLongitude;

        /// <summary>
        /// Both coordinates are checked in ProcessRunCommandAquaSpyImport. An exact 0 or a value
        /// outside ±90 (latitude) or ±180 (longitude) makes the import stop with a dialog.
        /// </summary>
        public double AquaSpyLatitude
        {
            get { return _aquaSpyLatitude; }
            set { _aquaSpyLatitude = value; RaisePropertyChanged("AquaSpyLatitude"); }
        }
        public double AquaSpyLongitude
        {
            get { return _aquaSpyLongitude; }
            set { _aquaSpyLongitude = value; RaisePropertyChanged("AquaSpyLongitude"); }
        }

        string _aquaSpyStationName = string.Empty;
        /// <summary>
        /// Must be non-empty for the import to run. It is copied into the uploaded object as
        /// stationName.
        /// </summary>
        public string AquaSpyStationName
        {
            get { return _aquaSpyStationName; }
            set { _aquaSpyStationName = value; RaisePropertyChanged("AquaSpyStationName"); }
        }

        double _temperatureShapefileCompensationFactor;
        /// <summary>
        /// Used by GenerateTemperatureCompensatedShapefile. Load sets it to 0, which fails the
        /// 0.1–3.5 magnitude check until the user enters a value.
        /// </summary>
        public double TemperatureShapefileCompensationFactor
        {
            get { return _temperatureShapefileCompensationFactor; }
            set { _temperatureShapefileCompensationFactor = value; RaisePropertyChanged("TemperatureShapefileCompensationFactor"); }
        }
        double _ignoreDepressions__days;
        /// <summary>
        /// Both this setter and the rainfall setter rebuild TemporalDepressionsSaveGrid.Path,
        /// because those two values are part of the output file name.
        /// </summary>
        public double IgnoreDepressions__days
        {
            get { return _ignoreDepressions__days; }
            set { _ignoreDepressions__days = value; UpdateTemporalDepressionsPath(); RaisePropertyChanged("IgnoreDepressions__days"); }
        }
        double _rainfall__mm;
        public double Rainfall__mm
        {
            get { return _rainfall__mm; }
            set { _rainfall__mm = value; UpdateTemporalDepressionsPath(); RaisePropertyChanged("Rainfall__mm"); }
        }
        double _infiltrationRate__mm_per_h;
        public double InfiltrationRate__mm_per_h
        {
            get { return _infiltrationRate__mm_per_h; }
            set { _infiltrationRate__mm_per_h = value; RaisePropertyChanged("InfiltrationRate__mm_per_h"); }
        }
        double _et7DayAverage__mm_per_day;
        public double ET7DayAverage__mm_per_day
        {
            get { return _et7DayAverage__mm_per_day; }
            set { _et7DayAverage__mm_per_day = value; RaisePropertyChanged("ET7DayAverage__mm_per_day"); }
        }

        public string TemperatureShapefileCompensationFactorAsString
        {
            get { return _temperatureShapefileCompensationFactor.ToString(); }
            set { _temperatureShapefileCompensationFactor = Convert.ToDouble(value); RaisePropertyChanged("TemperatureShapefileCompensationFactorAsString"); }
        }


        #region Drag & Drop
        /// <summary>
        /// A drop is accepted only onto an enabled, visible TextBox. A file-tree node qualifies
        /// when it is a file ending in .shp or .csv. An Explorer drop qualifies only when it
        /// carries exactly one such file. Every other payload gets DragDropEffects.None.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            TextBox destinationTextBox = dropInfo.VisualTarget as TextBox;
            bool valid = false;
            if (destinationTextBox != null && destinationTextBox.IsEnabled && destinationTextBox.IsVisible)
            {
                var dropNode = dropInfo.Data as FileSystemNode;
                if (dropNode != null)
                {
                    if (!dropNode.IsDirectory)
                    {
                        var extension = Path.GetExtension(dropNode.FilePath);
                        // ToLower makes the comparison case-insensitive, so ".SHP" and ".Csv"
                        // qualify too.
                        valid = extension != null && (extension.ToLower().Equals(".shp") || extension.ToLower().Equals(".csv"));
                    }
                    dropInfo.Effects = (valid) ? DragDropEffects.Copy : DragDropEffects.None;
                }
                else
                {
                    DataObject d = dropInfo.Data as DataObject;
                    if (d != null
                      && d.ContainsFileDropList())
                    {
                        IEnumerable<string> fileNames = d.GetFileDropList().Cast<string>();
                        // Any plus the Count() == 1 test together mean the single dropped file
                        // must itself have an accepted extension. Two files, even if both are
                        // .shp, are refused.
                        valid = fileNames.Any(item =>
                        {
                            var extension = Path.GetExtension(item);
                            return extension != null && (extension.ToLower().Equals(".shp") || extension.ToLower().Equals(".csv"));
                        });
                        valid = (fileNames.Count() == 1 && valid);
                        dropInfo.Effects = (valid) ? DragDropEffects.Copy : DragDropEffects.None;
                    }
                    else
                    {
                        dropInfo.Effects = DragDropEffects.None;
                    }
                }
            }
            else
            {
                dropInfo.Effects = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Repeats the target checks from DragOver but not the extension checks. It writes the
        /// dropped path, relative to the field folder, into the box and then calls
        /// DragDropOccurred.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            TextBox destinationTextBox = dropInfo.VisualTarget as TextBox;
            if (destinationTextBox != null && destinationTextBox.IsEnabled && destinationTextBox.IsVisible)
            {
                var dropNode = dropInfo.Data as FileSystemNode;
                if (dropNode != null)
                {
                    destinationTextBox.Text = GetSubPath(dropNode.FilePath, _state.FieldSelectorViewModel.GKFieldFolderPath);
                    DragDropOccurred();
                }
                else
                {
                    DataObject d = dropInfo.Data as DataObject;
                    if (d != null
                      && d.ContainsFileDropList())
                    {
                        // Only the first entry of the drop list is used. DragOver allows only
                        // single-file drops.
                        destinationTextBox.Text = GetSubPath(d.GetFileDropList()[0], _state.FieldSelectorViewModel.GKFieldFolderPath);
                        DragDropOccurred();
                    }
                }
            }
        }

        /// <summary>
        /// Detects what kind of shapefile was dropped and sets the three type flags. Only paths
        /// ending in lower-case ".shp" are examined, because EndsWith is case-sensitive. A
        /// recognised type sets exactly one flag and clears the other two. An unrecognised type, or
        /// any exception while loading, leaves the flags as they were.
        /// </summary>
        public virtual void DragDropOccurred()
        {
            if (_temperatureShapefileToCompensate.EndsWith(".shp"))
            {
                ShapeFile s = new ShapeFile();
                try
                {
                    // Loads from the absolute path, using the current UTM zone, so the zone must
                    // be right before the drop.
                    s = ShapeFile.LoadShapeFile(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + _temperatureShapefileToCompensate, TemperatureShapefileUTMZone);
                    if (s.TypeOfShapeFile == "VERIS")
                    {
                        VERISShapefile = true;
                        EM38Shapefile = false;
                        TSMShapefile = false;
                    }
                    else if (s.TypeOfShapeFile == "EM38")
                    {
                        VERISShapefile = false;
                        EM38Shapefile = true;
                        TSMShapefile = false;
                    }
                    else if (s.TypeOfShapeFile == "TSM")
                    {
                        VERISShapefile = false;
                        EM38Shapefile = false;
                        TSMShapefile = true;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Turns an absolute path into one relative to the field folder. For example,
        /// C:\Fields\F1\MapsData\a.shp with folder C:\Fields\F1 becomes \MapsData\a.shp, and the
        /// leading backslash is then trimmed to give MapsData\a.shp. Replace is case-sensitive and
        /// removes every occurrence. A path outside the folder comes back unchanged. The basePath
        /// argument is only tested for null; the state's folder path is what gets stripped.
        /// </summary>
        private string GetSubPath(string path, string basePath)
        {
            var result = path;
            if (basePath != null)
            {
                result = path.Replace(_state.FieldSelectorViewModel.GKFieldFolderPath, "");
                if (result.StartsWith("\\"))
                {
                    result = result.Substring(1);
                }

            }
            return result;
        }
        #endregion

        #region Public Notification model
        /// <summary>
        /// Inverted into the third argument of ShapeFile SaveToFile in ProcessShapeFile.
        /// </summary>
        public bool WarnMe
        {
            get { return _warnMe; }
            set { _warnMe = value; RaisePropertyChanged("WarnMe"); }
        }

        /// <summary>
        /// These three flags are written together by DragDropOccurred, so at most one of them
        /// becomes true per recognised shapefile.
        /// </summary>
        bool _tsmShapefile;
        public bool TSMShapefile
        {
            get { return _tsmShapefile; }
            set { _tsmShapefile = value; RaisePropertyChanged("TSMShapefile"); }
        }
        bool _em38Shapefile;
        public bool EM38Shapefile
        {
            get { return _em38Shapefile; }
            set { _em38Shapefile = value; RaisePropertyChanged("EM38Shapefile"); }
        }
        bool _verisShapefile;
        public bool VERISShapefile
        {
            get { return _verisShapefile; }
            set { _verisShapefile = value; RaisePropertyChanged("VERISShapefile"); }
        }

        SWATMapsWorkFlowGrid _grid;
        public SWATMapsWorkFlowGrid Grid
        {
            get { return _grid; }
            set
            {
                _grid = value;
                RaisePropertyChanged("Grid");
            }
        }

        int _progressBarProgress;
        public int ProgressBarProgress
        {
            get { return _progressBarProgress; }
            set { _progressBarProgress = value; RaisePropertyChanged("ProgressBarProgress"); }
        }

        int _progressBarMaximum;
        public int ProgressBarMaximum
        {
            get { return _progressBarMaximum; }
            set { _progressBarMaximum = value; RaisePropertyChanged("ProgressBarMaximum"); }
        }

        bool _isCancelable;
        public bool IsCancelable
        {
            get { return _isCancelable; }
            set { _isCancelable = value; RaisePropertyChanged("IsCancelable"); }
        }

        bool _isDebugMode;
        public bool IsDebugMode
        {
            get { return _isDebugMode; }
            set { _isDebugMode = value; RaisePropertyChanged("IsDebugMode"); }
        }
        #endregion


        #region IDisposable

        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion

        #region I/O tab Commands

        /// <summary>
        /// Each read of these command properties builds a new DelegateCommand instance.
        /// </summary>
        public System.Windows.Input.ICommand LoadBoundaryShapeFileCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    RunOnUIThread(() =>
                    {
                        Helper.Dialog.showMessageBox(this.ParentWindow, "LoadBoundaryShapeFileCommand-To be implemented", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    });
                });
            }
        }

        public System.Windows.Input.ICommand DetermineTypeOfShapeFileCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                });
            }
        }
        /// <summary>
        /// Checks that the factor's magnitude lies between 0.1 and 3.5 inclusive, then runs
        /// ProcessShapeFile synchronously. For example, -1.2 passes because its absolute value is
        /// 1.2, while 0 or 4 get the range dialog. Success and failure each update the status line
        /// and show a dialog.
        /// </summary>
        public System.Windows.Input.ICommand GenerateTemperatureCompensatedShapefile
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    if (
                        Math.Abs(TemperatureShapefileCompensationFactor) >= _minCompensationFactor &&
                        Math.Abs(TemperatureShapefileCompensationFactor) <= _maxCompensationFactor
                        )
                    {
                        UpdateStatusMessage("GenerateTemperatureCompensatedShapefile: Starting...");
                        if (ProcessShapeFile())
                        {
                            string message = "All done generating Temperature Compensated Shapefile.";
                            UpdateStatusMessage(message);
                            RunOnUIThread(() =>
                            {
                                Helper.Dialog.showMessageBox(this.ParentWindow, message, "Info", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                            });
                        }
                        else
                        {
                            // ProcessShapeFile also returns false after showing its own dialog for
                            // an exception, so an exception produces two dialogs.
                            string message = "There was an error generating Temperature Compensated Shapefile. Probably the generated files already exist.";
                            UpdateStatusMessage(message);
                            RunOnUIThread(() =>
                            {
                                Helper.Dialog.showMessageBox(this.ParentWindow, message, "Info", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                            });
                        }
                    }
                    else
                    {
                        string message_CompensationFactor = "Please check the compensation factor, it should be >= " + _minCompensationFactor.ToString() + ", and <= " + _maxCompensationFactor.ToString() + ", or the same multiplied by -1.";
                        RunOnUIThread(() =>
                        {
                            Helper.Dialog.showMessageBox(this.ParentWindow, message_CompensationFactor, "Info", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Null until Load assigns them.
        /// </summary>
        public IAsyncCommand RunCommandTemporalDepressions { get; private set; }
        public IAsyncCommand RunCommandSatelliteImages { get; private set; }
        public IAsyncCommand RunCommandAquaSpyImport { get; private set; }
        /// <summary>
        /// Template shared by all three Execute methods: set the running flag, await the Process
        /// method, show any exception's message in an error dialog, and always clear the flags in
        /// finally so the command can be run again.
        /// </summary>
        private async Task ExecuteRunCommandSatelliteImagesAsync()
        {
            try
            {
                IsCancelable_RunCommandSatelliteImages = true;
                await ProcessRunCommandSatelliteImagesAsync();
            }
            catch (Exception Ex)
            {
                RunOnUIThread(() =>
                {
                    Helper.Dialog.showMessageBox(this.ParentWindow, "Satellite Images Error: " + Ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
            }
            finally
            {
                _isCancelling_RunCommandSatelliteImages = false;
                IsCancelable_RunCommandSatelliteImages = false;
            }
        }

        private async Task ExecuteRunCommandAquaSpyImportAsync()
        {
            try
            {
                IsCancelable_RunCommandAquaSpyImport = true;
                await ProcessRunCommandAquaSpyImportAsync();
            }
            catch (Exception Ex)
            {
                RunOnUIThread(() =>
                {
                    Helper.Dialog.showMessageBox(this.ParentWindow, "AquaSpy Import Error T48idkP3pB83blcyfU46: " + Ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
            }
            finally
            {
                _isCancelling_RunCommandAquaSpyImport = false;
                IsCancelable_RunCommandAquaSpyImport = false;
            }
        }

        private async Task ExecuteRunCommandTemporalDepressionsAsync()
        {
            try
            {
                IsCancelable_RunCommandTemporalDepressions = true;
                await ProcessRunCommandTemporalDepressionsAsync();
            }
            catch (Exception Ex)
            {
                // ProcessRunCommandTemporalDepressions resets this caption only at its end. Its
                // validation throws before that point, so the caption is restored here.
                RunTextTemporalDepressions = "RUN";
                RunOnUIThread(() =>
                {
                    Helper.Dialog.showMessageBox(this.ParentWindow, "Temporal Depressions Error: " + Ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
            }
            finally
            {
                _isCancelling_RunCommandTemporalDepressions = false;
                IsCancelable_RunCommandTemporalDepressions = false;
            }
        }


        /// <summary>
        /// Each CanExecute method returns the negation of its job's running flag, which blocks a
        /// second start while a run is in progress.
        /// </summary>
        private bool CanExecuteRunCommandTemporalDepressions()
        {
            return !IsCancelable_RunCommandTemporalDepressions;
        }
        private bool CanExecuteRunCommandSatelliteImages()
        {
            return !IsCancelable_RunCommandSatelliteImages;
        }

        private bool CanExecuteRunCommandAquaSpyImport()
        {
            return !IsCancelable_RunCommandAquaSpyImport;
        }

        bool _isCancelable_RunCommandTemporalDepressions;
        private bool _isCancelling_RunCommandTemporalDepressions = false;

        bool _isCancelable_RunCommandSatelliteImages;
        bool _isCancelable_RunAquaSpyImages;

        private bool _isCancelling_RunCommandSatelliteImages = false;

        string _satelliteIWantToUse;
        string _satelliteImagesIWant;

        string _runTextTemporalDepressions;
        string _runTextSatelliteImages;

        private bool _isCancelling_RunCommandAquaSpyImport = false;

        /// <summary>
        /// The Execute methods set this flag for the duration of a run; a change raises
        /// PropertyChanged for binding.
        /// </summary>
        public bool IsCancelable_RunCommandTemporalDepressions
        {
            get { return _isCancelable_RunCommandTemporalDepressions; }
            set { _isCancelable_RunCommandTemporalDepressions = value; RaisePropertyChanged("IsCancelable_RunCommandTemporalDepressions"); }
        }

        public bool IsCancelable_RunCommandSatelliteImages
        {
            get { return _isCancelable_RunCommandSatelliteImages; }
            set { _isCancelable_RunCommandSatelliteImages = value; RaisePropertyChanged("IsCancelable_RunCommandSatelliteImages"); }
        }

        /// <summary>
        /// Stored in _isCancelable_RunAquaSpyImages but notifies under the property's own name.
        /// </summary>
        public bool IsCancelable_RunCommandAquaSpyImport
        {
            get { return _isCancelable_RunAquaSpyImages; }
            set { _isCancelable_RunAquaSpyImages = value; RaisePropertyChanged("IsCancelable_RunCommandAquaSpyImport"); }
        }

        /// <summary>
        /// The temporal-depressions work is synchronous, so Task.Run moves it off the UI thread.
        /// </summary>
        public Task ProcessRunCommandTemporalDepressionsAsync()
        {
            return Task.Run(() =>
            {
                return ProcessRunCommandTemporalDepressions();
            });
        }

        /// <summary>
        /// These two Process methods return Task&lt;bool&gt;, so Task.Run unwraps them. The
        /// returned task completes only when the inner async work has finished, and exceptions
        /// still reach the awaiting Execute method.
        /// </summary>
        public Task ProcessRunCommandSatelliteImagesAsync()
        {
            return Task.Run(() =>
            {
                return ProcessRunCommandSatelliteImages();
            });
        }

        public Task ProcessRunCommandAquaSpyImportAsync()
        {
            return Task.Run(() =>
            {
                return ProcessRunCommandAquaSpyImport();
            });
        }

        /// <summary>
        /// Validates inputs, loads the mm-to-flood and elevation Surfer grids, generates the
        /// temporal-depressions grid and saves it to TemporalDepressionsSaveGrid.Path. Every
        /// failure is reported by throwing, which ExecuteRunCommandTemporalDepressionsAsync turns
        /// into a dialog, so a normal return is always true.
        /// </summary>
        public bool ProcessRunCommandTemporalDepressions()
        {
            RunTextTemporalDepressions = "Working";

            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Running Temporal Depressions algorithm.");

            if (!File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + MmToFloodGrid.Path))
            {
                // It doesn't exist
                throw new Exception("You need to supply a mm-to-flood grid.");
            }
            else
            {
                // Bounds are inclusive. Rainfall 160 passes and 160.1 throws, and the same holds
                // for the other three inputs at their limits: 7 days, 25 mm/h and 30 mm/day.
                if (Rainfall__mm < 0 || Rainfall__mm > 160)
                {
                    throw new Exception($"Rainfall is out of a realistic range. Please make it 0>=Rainfall>=160 mm");
                }

                if (IgnoreDepressions__days < 0 || IgnoreDepressions__days > 7)
                {
                    throw new Exception($"Ignore Depressions is out of a realistic range. Please make it 0>=Time>=7 days");
                }

                if (InfiltrationRate__mm_per_h < 0 || InfiltrationRate__mm_per_h > 25)
                {
                    throw new Exception($"Infiltration Rate is out of a realistic range. Please make it 0>=Rate>=25 mm/h");
                }

                if (ET7DayAverage__mm_per_day < 0 || ET7DayAverage__mm_per_day > 30)
                {
                    throw new Exception($"ET 7 day average rate is out of a realistic range. Please make it 0>=Rate>=30 mm/day");
                }


                // Both grid paths are relative and are joined onto the field folder. Only the
                // mm-to-flood file is checked beforehand, so an elevation path that does not exist
                // fails inside the loader.
                CropRecordsPCL.GIS.SurferGrid.Grid mmToFloodGrid = CropRecordsPCL.GIS.SurferGrid.GridLoader.LoadGridFromFile(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + MmToFloodGrid.Path);
                CropRecordsPCL.GIS.SurferGrid.Grid elevationsGrid = CropRecordsPCL.GIS.SurferGrid.GridLoader.LoadGridFromFile(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + ElevationGrid.Path);

                // the elevation grid must be in meters
                elevationsGrid = CropRecordsPCL.GIS.SurferGrid.GridUnitsConverter.CloneAndConvertGridUnits(elevationsGrid, elevationsGrid.Units, "m");

                // The output path includes the year and the input values, so runs with different
                // rainfall or day settings write separate files.
                CropRecordsPCL.GIS.SurferGrid.GridSaver.SaveGrid(
                    CropRecordsPCL.GIS.SurferGrid.GridTemporalDepressions.GenerateTemporalDepressionsGrid(mmToFloodGrid, elevationsGrid, Rainfall__mm, IgnoreDepressions__days, InfiltrationRate__mm_per_h, ET7DayAverage__mm_per_day), _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + TemporalDepressionsSaveGrid.Path, true);

                RunTextTemporalDepressions = "RUN";
                UpdateStatusMessage("Temporal Depressions completed successully (" + _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + TemporalDepressionsSaveGrid.Path + ").");
                return true;
            }
        }

        /// <summary>
        /// Asks the server for Sentinel images of the selected field between the chosen dates and
        /// writes each returned image under the field's Images\&lt;year&gt; folder. When no field,
        /// or an empty field ID, is selected, the request is skipped and the method still returns
        /// true.
        /// </summary>
        public async Task<bool> ProcessRunCommandSatelliteImages()
        {
            RunTextSatelliteImages = "Working";

            _logger?.LogTrace(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": " + Hostname.Is() + $": Start Processing Satellite Images for {this.SatelliteStartDate.ToString()} to {this.SatelliteEndDate.ToString()}");
            // Started here so the final dialog can report the elapsed time of the whole routine.
            var t = new Time();
            t.Tic();

            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Running Satellite Images routine. Field is " + _state.FieldSelectorViewModel.GKFieldTopic.FieldID.ToString());
            _logger?.LogTrace(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": " + Hostname.Is() + "Running Satellite Images routine. Field is " + _state.FieldSelectorViewModel.GKFieldTopic.FieldID.ToString());

            // Two checks: dates that the time helper reports as identical are refused, and an end
            // earlier than the start is refused. Both throw, so the caller shows the message.
            if (Time.AreTheseTwoDTsIdenticalToTheYMD(this.SatelliteEndDate, this.SatelliteStartDate))
            {
                throw new Exception($"The End date should not the same as the Start date. Please change this and try again.");
            }
            if (this.SatelliteEndDate.Ticks < SatelliteStartDate.Ticks)
            {
                throw new Exception($"The End date should not be before the Start date. Please change this and try again.");
            }

            UpdateStatusMessage("Searching for images...");

            if (this._state.FieldSelectorViewModel.SelectedField != null)
            {
                if (this._state.FieldSelectorViewModel.SelectedField.FieldID != Guid.Empty)
                {
                    // Both bounds are truncated to midnight before the request. For example, a
                    // start at 10:30 is sent as 00:00 on the same day.
                    var tempStart = new DateTime(this.SatelliteStartDate.Year, this.SatelliteStartDate.Month, this.SatelliteStartDate.Day, 0, 0, 0);
                    var tempEnd = new DateTime(this.SatelliteEndDate.Year, this.SatelliteEndDate.Month, this.SatelliteEndDate.Day, 0, 0, 0);
                    var imagesFound = await CropRecordsPCL.ServerConnection.GetSentinelImagesForFieldRequest.GetSentinelImagesForField(_serverConnection, this._state.FieldSelectorViewModel.SelectedField.FieldID, tempStart, tempEnd);

                    // A null response ends the run with an error dialog and returns false.
                    if (imagesFound is null)
                    {
                        RunOnUIThread(() =>
                        {
                            Helper.Dialog.showMessageBox(this.ParentWindow, "There were errors processing this request.", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                        });
                        return false;
                    }
                    _logger?.LogTrace(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": " + Hostname.Is() + ": Result: " + Newtonsoft.Json.JsonConvert.SerializeObject(imagesFound));
                    // A null payload or the literal empty JSON array "[]" means the request
                    // succeeded but found nothing. The dialog suggests shifting the dates.
                    if (imagesFound.ImagesInJSONFormat == null || imagesFound.ImagesInJSONFormat == "[]")
                    {
                        RunOnUIThread(() =>
                        {
                            Helper.Dialog.showMessageBox(this.ParentWindow, "The request went OK, but there were no images to return from your request. This happens frequently when requesting a field, only one image usually shows up every 2 or 3 days, depending on the period of the satellites. Try a day before or after the start date.", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                        });
                        _logger?.LogTrace(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": " + Hostname.Is() + ": The request went OK, but there were no images to return from your request. This happens frequently when requesting a field, only one image usually shows up every 2 or 3 days, depending on the period of the satellites. Try a day before or after the start date.");
                        return false;
                    }
                    else
                    {
                        var images = Newtonsoft.Json.JsonConvert.DeserializeObject<List<CRSatellite.Imagery.Sentinel2.DownloadedObject>>(imagesFound.ImagesInJSONFormat);
                        UpdateStatusMessage("Found some images (" + images.Count + "). Processing...");
                        var count = 0;
                        var filenames = string.Empty;

                        foreach (var image in images)
                        {
                            // The folder is chosen per image from that image's own date, so one
                            // run can write into several year folders.
                            var imagesFolder = this._state.FieldSelectorViewModel.GKFieldFolderPath + "\\Images\\" + image.imageDate.Year;
                            var path = imagesFolder + "\\" + image.filename;
                            // The server-supplied file name is joined onto the folder, so a name
                            // such as ..\x.tif, which resolves outside it, is logged and skipped.
                            if (!IsPathInsideFolder(path, imagesFolder))
                            {
                                _logger?.LogTrace(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": " + Hostname.Is() + ": Skipping image with invalid filename " + image.filename);
                                continue;
                            }
                            // Entries whose data starts with the "FileDoesNotExist" marker are
                            // skipped. The count and the file-name list cover written files only.
                            if (!image.encodedData.StartsWith("FileDoesNotExist"))
                            {
                                Base64.Base64ToFile(image.encodedData, path, true);
                                filenames += string.Format(image.filename + "{0}", Environment.NewLine);
                                _logger?.LogTrace(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": " + Hostname.Is() + ": Saving " + path);

                                UpdateStatusMessage("Saving " + path);
                                count++;
                            }
                        }
                        // Lists every written file name, one per line, together with the count and
                        // elapsed time.
                        RunOnUIThread(() =>
                        {
                            Helper.Dialog.showMessageBox(this.ParentWindow, string.Format("All done. " + count + " new images created in " + t.HumanReadableTime(t.TocTS()) + ".{0}Filesnames are:{0}" + filenames, Environment.NewLine), "Info", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                        });
                        UpdateStatusMessage("All done.");
                        _logger?.LogTrace(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": " + Hostname.Is() + ": All done. " + count + " new images created in " + t.HumanReadableTime(t.TocTS()));
                    }
                }
            }
            _logger?.LogTrace(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": " + Hostname.Is() + ": Finished Satellite Images routine.");

            RunTextSatelliteImages = "RUN";
            return true;
        }
        /// <summary>
        /// Validates the CSV path, coordinates and station name, parses the CSV into one object,
        /// uploads it and reports the outcome in the status line. Each validation failure shows a
        /// dialog and returns false before the caption changes to "Working".
        /// </summary>
        public async Task<bool> ProcessRunCommandAquaSpyImport()
        {
            _logger?.LogTrace(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": " + Hostname.Is() + ": Start AquaSpy Import routine with file " + this.AquaSpyCSVFile + ".");


            if (string.IsNullOrEmpty(AquaSpyCSVFile))
            {
                RunOnUIThread(() =>
                {
                    Helper.Dialog.showMessageBox(this.ParentWindow, "An Aquaspy excel file is required to run this block. Please drag an excel file onto the Excel file box.", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
                return false;
            }

            // An exact 0 is refused as well as out-of-range values. For example, 0, 91 and -90.5
            // fail, while 45.2 passes.
            if (
                AquaSpyLatitude == 0 ||
                AquaSpyLatitude > 90 ||
                AquaSpyLatitude < -90
            )
            {
                RunOnUIThread(() =>
                {
                    Helper.Dialog.showMessageBox(this.ParentWindow, "The Latitude value isn't correct, please enter a valid Latitude value. This will need to be a lat/lon combination located inside the field you wish to model.", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
                return false;
            }

            if (
                AquaSpyLongitude == 0 ||
                AquaSpyLongitude > 180 ||
                AquaSpyLongitude < -180
            )
            {
                RunOnUIThread(() =>
                {
                    Helper.Dialog.showMessageBox(this.ParentWindow, "The Longitude value isn't correct, please enter a valid Longitude value. This will need to be a lat/lon combination located inside the field you wish to model.", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
                return false;
            }

            if (string.IsNullOrEmpty(AquaSpyStationName))
            {
                RunOnUIThread(() =>
                {
                    Helper.Dialog.showMessageBox(this.ParentWindow, "You need to provide a name for this virtual weather station. We do this to confirm that the qualevex map is being made from the correct weather station.", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
                return false;
            }


            // The stored path is relative, so it is joined onto the field folder before the
            // existence check and the read.
            var path = _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + AquaSpyCSVFile;

            if (!File.Exists(path))
            {
                RunOnUIThread(() =>
                {
                    Helper.Dialog.showMessageBox(this.ParentWindow, "An Aquaspy excel file is required to run this block. It looks like the file supplied doesn't exist. Please drag an excel file onto the Excel file box.", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
                return false;
            }

            this.RunAquaSpyImportButtonText = "Working";

            // The whole file is read into memory and parsed by CsvReader with the default
            // configuration.
            CsvReader csv = new CsvReader(CsvConfig.Default);
            try
            {
                var body = File.ReadAllText(path);
                var i = 0;

                var ap = new AquaSpy_V01();
                ap.latitude = AquaSpyLatitude;
                ap.longitude = AquaSpyLongitude;
                ap.stationName = AquaSpyStationName;

                // The row at index 0 is treated as a header and skipped. Every following row must
                // have at least 41 columns (indexes 0 to 40), or indexing throws.
                foreach (string[] row in csv.Read(body))
                {
                    if (i != 0)
                    {
                        var temp = new AquaSpy_Row_V01();
                        temp.Read_TimeStamp = DateTime.Parse(row[0]);
                        temp.MS = Convert.ToDouble(row[1]);
                        temp.M01 = Convert.ToDouble(row[2]);
                        temp.M02 = Convert.ToDouble(row[3]);
                        temp.M03 = Convert.ToDouble(row[4]);
                        temp.M04 = Convert.ToDouble(row[5]);
                        temp.M05 = Convert.ToDouble(row[6]);
                        temp.M06 = Convert.ToDouble(row[7]);
                        temp.M07 = Convert.ToDouble(row[8]);
                        temp.M08 = Convert.ToDouble(row[9]);
                        temp.M09 = Convert.ToDouble(row[10]);
                        temp.M10 = Convert.ToDouble(row[11]);
                        temp.M11 = Convert.ToDouble(row[12]);
                        temp.M12 = Convert.ToDouble(row[13]);
                        temp.C01 = Convert.ToDouble(row[14]);
                        temp.C02 = Convert.ToDouble(row[15]);
                        temp.C03 = Convert.ToDouble(row[16]);
                        temp.C04 = Convert.ToDouble(row[17]);
                        temp.C05 = Convert.ToDouble(row[18]);
                        temp.C06 = Convert.ToDouble(row[19]);
                        temp.C07 = Convert.ToDouble(row[20]);
                        temp.C08 = Convert.ToDouble(row[21]);
                        temp.C09 = Convert.ToDouble(row[22]);
                        temp.C10 = Convert.ToDouble(row[23]);
                        temp.C11 = Convert.ToDouble(row[24]);
                        temp.C12 = Convert.ToDouble(row[25]);
                        temp.T01 = Convert.ToDouble(row[26]);
                        temp.T02 = Convert.ToDouble(row[27]);
                        temp.T03 = Convert.ToDouble(row[28]);
                        temp.T04 = Convert.ToDouble(row[29]);
                        temp.T05 = Convert.ToDouble(row[30]);
                        temp.T06 = Convert.ToDouble(row[31]);
                        temp.T07 = Convert.ToDouble(row[32]);
                        temp.T08 = Convert.ToDouble(row[33]);
                        temp.T09 = Convert.ToDouble(row[34]);
                        temp.T10 = Convert.ToDouble(row[35]);
                        temp.T11 = Convert.ToDouble(row[36]);
                        temp.T12 = Convert.ToDouble(row[37]);
                        temp.Temp__degF = Convert.ToDouble(row[38]);
                        temp.Humidity__relPercentage = Convert.ToDouble(row[39]);
                        temp.Precipitation__inch = Convert.ToDouble(row[40]);
                        ap.rows.Add(temp);
                    }
                    i++;
                }
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Starting Import...");

                // All parsed rows travel in a single upload call.
                var result = await CropRecordsPCL.ServerConnection.CUploadAquaSpyRequest.UploadAquaSpy(_serverConnection, ap);

                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Finished Import.");

                // Three outcomes: a null result is treated as no contact with the server,
                // result.Errors as a failed import, and anything else reports result.RowsImported.
                // The method returns true in all three cases.
                if (result == null)
                {
                    UpdateStatusMessage("Import failed: could not communicate with server");
                }
                else if (result.Errors)
                {
                    UpdateStatusMessage("Import failed.");
                }
                else
                {
                    UpdateStatusMessage($"Success - {result.RowsImported} rows imported into database.");
                }

                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": End AquaSpy Import routine.");
                _logger?.LogTrace(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": " + Hostname.Is() + ": End AquaSpy Import routine.");

                this.RunAquaSpyImportButtonText = "RUN";
                return true;
            }
            catch (Exception)
            {
                // Rethrows unchanged. ExecuteRunCommandAquaSpyImportAsync then shows the message
                // and clears the running flag.
                throw;
            }
        }


        private void LoadGrid1File_PathChanged(object? sender, EventArgs e)
        {
        }
        #endregion

        #region Misc Commands

        /// <summary>
        /// Writes to the status object shared through the workflow state, so the message appears
        /// wherever that state's status is displayed.
        /// </summary>
        private void UpdateStatusMessage(string statusMessage)
        {
            _state.Status.StatusMessage = statusMessage;
        }

        /// <summary>
        /// Both paths are normalised with GetFullPath, and a trailing separator is appended to the
        /// folder. For example, with folder C:\F\Images, the path C:\F\Images\a.tif passes,
        /// ..\a.tif resolves to C:\F\a.tif and fails, and C:\F\Images2\a.tif fails because the
        /// separator stops a prefix match. The comparison ignores case.
        /// </summary>
        private static bool IsPathInsideFolder(string path, string folder)
        {
            var fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Loads the dropped shapefile, applies the compensation factor and saves the result beside
        /// the original. An exception is shown in the status line and a dialog and reported as
        /// false, as is a false from SaveToFile.
        /// </summary>
        private bool ProcessShapeFile()
        {
            try
            {
                ShapeFile s = new ShapeFile();

                // Load regular shape file
                var filename = _state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + this._temperatureShapefileToCompensate;
                var detail = ShapeFile.LoadShapeFile(filename, this.TemperatureShapefileUTMZone);
                var t = detail.TypeOfShapeFile;

                // The factor is passed exactly as entered, sign included. Only its magnitude was
                // range-checked by the command.
                var shapeFileTemperatureCompensated = ShapeFileTemperatureCompensator.TemperatureCompensateAccordingToWellaTraCompensationMethod(detail, this.TemperatureShapefileCompensationFactor);

                // Get new filename
                var fPath = System.IO.Path.GetDirectoryName(filename);
                var fName = System.IO.Path.GetFileNameWithoutExtension(filename);

                // The output name gets ".TemperatureCompensated" before the extension. For
                // example, MapsData\em.shp becomes MapsData\em.TemperatureCompensated.shp under
                // the field folder.
                var newName = System.IO.Path.GetDirectoryName(filename) + "\\" + System.IO.Path.GetFileNameWithoutExtension(filename) + ".TemperatureCompensated" + System.IO.Path.GetExtension(filename);

                // The third argument is !WarnMe, so it is false while WarnMe keeps its default of
                // true. The method returns whatever SaveToFile reports.
                if (shapeFileTemperatureCompensated.SaveToFile(_crio, new FilePathApp(newName), !_warnMe))
                {
                    return true;
                }
                return false;
            }
            catch (Exception Ex)
            {
                var message = Ex.Message;

                UpdateStatusMessage(message);
                RunOnUIThread(() =>
                {
                    Helper.Dialog.showMessageBox(this.ParentWindow, message, "Info", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                });
                return false;
            }
        }

        protected override void ClearGrids()
        {
        }

        #endregion
    }
}
