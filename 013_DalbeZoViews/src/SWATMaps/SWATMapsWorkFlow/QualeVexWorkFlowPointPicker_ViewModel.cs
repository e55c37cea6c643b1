/*
 * View model for two workflow runs: one picks moisture sensor points from an elevation grid and a
 * zone grid, and one builds a circular zone map from a zone grid. Load must be called before
 * anything else. It stores the shared workflow state, creates the file selections, builds the two
 * async commands and sets the default parameters. Each command sets its IsCancelable flag, runs
 * its processing on a thread-pool task and clears the flag in a finally block, so CanExecute
 * reports false while a run is in progress. The class is also a drag-and-drop target that accepts
 * a single .shp file.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DalbeZo.Helper;
using DalbeZo.Views.FieldFileSelector;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsSwatMapsVectorized;
using CropRecordsWPF;
using GeoLibrary.Model;
using GongSolutions.Wpf.DragDrop;
using MathNet.Numerics.LinearAlgebra;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Sentry;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shell;
using Task = System.Threading.Tasks.Task;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [SRDITransient]
    public class QualeVexWorkFlowPointPicker_ViewModel : SWATMapsWorkFlowBase, IDropTarget
    {
        /// <summary>
        /// Injected calculator that the sensor-picker run passes the loaded elevation and zone
        /// grids to.
        /// </summary>
        private WaterSensorPointCalculator eit;

        /// <summary>
        /// The cancelable flags are true while the matching command runs. The cancelling flags are
        /// reset to false when a run ends.
        /// </summary>
        private bool _isCancelable_RunCommandMoistureSensorPicker;
        private bool _isCancelable_RunCommandCircularZoneMap;
        private bool _isCancelling_RunCommandMoistureSensorPicker;
        private bool _isCancelling_RunCommandCircularZoneMap;

        /// <summary>
        /// Button labels that each run restores after it replaces the label with "Working".
        /// </summary>
        private string _runTextMoistureSensorPicker_init;
        private string _runTextCircularZoneMap_init;

        IQualeVexStatusUpdater _statusUpdater;

        /// <summary>
        /// The constructor keeps only the calculator and the initial labels. File selections,
        /// commands and defaults are created later in Load.
        /// </summary>
        public QualeVexWorkFlowPointPicker_ViewModel(ILogger<QualeVexWorkFlowPointPicker_ViewModel> logger, WaterSensorPointCalculator waterSensorPointCalculator)
        {
            this.eit = waterSensorPointCalculator;
            _runTextMoistureSensorPicker_init = "Run Moisture Sensor Picker";
            _runTextCircularZoneMap_init = "Run Circular Zone Map";

        }

        public SWATMapsWorkFlowFileSelection ZoneKMZ { get; set; }

        public SWATMapsWorkFlowFileSelection ZoneGrid { get; set; }

        public SWATMapsWorkFlowFileSelection ElevationGrid { get; set; }

        public SWATMapsWorkFlowFileSelection PointsGrid { get; set; }

        private SWATMapsWorkFlowFileSelection _circularZoneMapGrid;
        /// <summary>
        /// Setting this also derives the save path. A null value throws when its Path is read.
        /// CircularZoneMapSaveGrid must already exist whenever the assigned selection has a
        /// non-empty path.
        /// </summary>
        public SWATMapsWorkFlowFileSelection CircularZoneMapGrid
        {
            get
            {
                return _circularZoneMapGrid;
            }
            set
            {
                _circularZoneMapGrid = value;

                if(!string.IsNullOrEmpty(CircularZoneMapGrid.Path))
                {
                    // For example, "zones.grd" becomes "zones.circular.grd", matched without
                    // regard to case.
                    string sample = CircularZoneMapGrid.Path.Replace(".grd",".circular.grd", StringComparison.OrdinalIgnoreCase);
                    CircularZoneMapSaveGrid.Path = sample;
                }

                RaisePropertyChanged("CircularZoneMapGrid"); 
            }
        }

        public SWATMapsWorkFlowCheckBoxViewButtonPath CircularZoneMapSaveGrid { get; set; }

        /// <summary>
        /// All setup runs on the UI thread. The order matters: CircularZoneMapGrid is assigned
        /// before CircularZoneMapSaveGrid exists, which works only because its empty path skips the
        /// save-name derivation.
        /// </summary>
        public void Load(SWATMapsWorkFlowState state, IQualeVexStatusUpdater statusUpdater)
        {
            RunOnUIThread(() =>
            {
                _state = state;
                _statusUpdater = statusUpdater;

                ZoneKMZ = new SWATMapsWorkFlowFileSelection("ZoneKMZ", "kmz", "", state);
                TrackForDisposal(ZoneKMZ);

                ZoneGrid = new SWATMapsWorkFlowFileSelection("ZoneGrid", "grd", "", state, false);
                TrackForDisposal(ZoneGrid);

                ElevationGrid = new SWATMapsWorkFlowFileSelection("ElevationGrid", "grd", "", state, false);
                TrackForDisposal(ElevationGrid);

                CircularZoneMapGrid = new SWATMapsWorkFlowFileSelection("CircularZoneMapGrid", "grd", "", state, false);
                TrackForDisposal(CircularZoneMapGrid);

                CircularZoneMapSaveGrid = new SWATMapsWorkFlowCheckBoxViewButtonPath("CircularZoneMapSaveGrid", true, "", state);
                TrackForDisposal(CircularZoneMapSaveGrid);

                // Each command pairs an execute method with a CanExecute that reads the matching
                // IsCancelable flag.
                RunCommandMoistureSensorPicker = new AsyncCommand(ExecuteRunCommandMoistureSensorPickerAsync, CanExecuteRunCommandMoistureSensorPicker);
                RunTextMoistureSensorPicker = _runTextMoistureSensorPicker_init;

                // Default zone that the sensor-picker run copies onto the elevation grid together
                // with the zone letter "U".
                UTMZone = 13;

                RunCommandCircularZoneMap = new AsyncCommand(ExecuteRunCommandCircularZoneMapAsync, CanExecuteRunCommandCircularZoneMap);
                RunTextCircularZoneMap = _runTextCircularZoneMap_init;

                // Defaults that the circular classification receives: a 25 m radius, 30 samples in
                // total, and between 2 and 5 samples per zone.
                CircularRadius__m = 25;
                MaxSamples = 30;
                MinSamplesOfZone = 2;
                MaxSamplesOfZone = 5;

                // The handler for field changes is subscribed here and does nothing.
                state.FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged;


            });

        }

        private void FieldSelection_SelectedFieldChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shared workflow state assigned in Load. Both processing methods dereference it to find
        /// the field folder.
        /// </summary>
        private SWATMapsWorkFlowState _state;

        private string _runTextMoistureSensorPicker;
        public string RunTextMoistureSensorPicker
        {
            get { return _runTextMoistureSensorPicker; }
            set
            {
                _runTextMoistureSensorPicker = value;
                RaisePropertyChanged("RunTextMoistureSensorPicker");
            }
        }

        private string _runTextCircularZoneMap;
        public string RunTextCircularZoneMap
        {
            get { return _runTextCircularZoneMap; }
            set
            {
                _runTextCircularZoneMap = value;
                RaisePropertyChanged("RunTextCircularZoneMap");
            }
        }

        private int _utmZone;

        public int UTMZone
        {
            get { return _utmZone; }
            set
            {
                _utmZone = value;
                RaisePropertyChanged("UTMZone");
            }
        }

        private int _maxSamples;
        public int MaxSamples
        {
            get { return _maxSamples; }
            set
            {
                _maxSamples = value;
                RaisePropertyChanged("MaxSamples");
            }
        }

        private int _minSamplesOfZone;
        public int MinSamplesOfZone
        {
            get { return _minSamplesOfZone; }
            set
            {
                _minSamplesOfZone = value;
                RaisePropertyChanged("MinSamplesOfZone");
            }
        }

        private int _maxSamplesOfZone;
        public int MaxSamplesOfZone
        {
            get { return _maxSamplesOfZone; }
            set
            {
                _maxSamplesOfZone = value;
                RaisePropertyChanged("MaxSamplesOfZone");
            }
        }

        /// <summary>
        /// The classifier reads the backing fields of these parameters directly rather than their
        /// properties.
        /// </summary>
        private double _circularRadius__m;
        public double CircularRadius__m
        {
            get { return _circularRadius__m; }
            set
            {
                _circularRadius__m = value;
                RaisePropertyChanged("CircularRadius__m");
            }
        }

        public IAsyncCommand RunCommandCircularZoneMap { get; private set; }

        public IAsyncCommand RunCommandMoistureSensorPicker { get; private set; }

        /// <summary>
        /// The finally block clears the flag even when processing throws, so the command becomes
        /// runnable again.
        /// </summary>
        private async Task ExecuteRunCommandMoistureSensorPickerAsync()
        {
            try
            {
                IsCancelable_RunCommandMoistureSensorPicker = true;

                await ProcessRunCommandMoistureSensorPickerAsync();
            }
            finally
            {
                _isCancelling_RunCommandMoistureSensorPicker = false;
                IsCancelable_RunCommandMoistureSensorPicker = false;
            }
        }

        private async Task ExecuteRunCommandCircularZoneMapAsync()
        {
            try
            {
                IsCancelable_RunCommandCircularZoneMap = true;

                await ProcessRunCommandCircularZoneMapAsync();
            }
            finally
            {
                _isCancelling_RunCommandCircularZoneMap = false;
                IsCancelable_RunCommandCircularZoneMap = false;
            }
        }

        /// <summary>
        /// Task.Run moves the grid loading and processing off the UI thread. The bool result is not
        /// read by the awaiting caller.
        /// </summary>
        public Task ProcessRunCommandMoistureSensorPickerAsync()
        {
            return Task.Run(() => { return ProcessRunCommandMoistureSensorPicker(); });
        }

        public Task ProcessRunCommandCircularZoneMapAsync()
        {
            return Task.Run(() => { return ProcessRunCommandCircularZoneMap(); });
        }

        private bool CanExecuteRunCommandMoistureSensorPicker()
        {
            return !IsCancelable_RunCommandMoistureSensorPicker;
        }

        private bool CanExecuteRunCommandCircularZoneMap()
        {
            return !IsCancelable_RunCommandCircularZoneMap;
        }

        public bool IsCancelable_RunCommandMoistureSensorPicker
        {
            get { return _isCancelable_RunCommandMoistureSensorPicker; }
            set
            {
                _isCancelable_RunCommandMoistureSensorPicker = value;
                RaisePropertyChanged("IsCancelable_RunCommandMoistureSensorPicker");
            }
        }

        public bool IsCancelable_RunCommandCircularZoneMap
        {
            get { return _isCancelable_RunCommandCircularZoneMap; }
            set
            {
                _isCancelable_RunCommandCircularZoneMap = value;
                RaisePropertyChanged("IsCancelable_RunCommandCircularZoneMap");
            }
        }

        /// <summary>
        /// Builds every path as the field folder, a backslash, and the selection's relative path.
        /// When the input grid is missing, it shows an error on the UI thread and returns false
        /// with the label unchanged. Otherwise it loads the grid, sets its zone bounds and
        /// classifies it, which yields a circular grid and a sampled-zone grid. It saves both and
        /// restores the label.
        /// </summary>
        public bool ProcessRunCommandCircularZoneMap()
        {
            string gridFilePath = _state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + CircularZoneMapGrid.Path;
            if (!File.Exists(gridFilePath))
            {
                RunOnUIThread(() =>
                {
                    DalbeZo.Helper.Dialog.showMessageBox(ParentWindow, "You need to supply a zone map grid.", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
                return false;
            }

            RunTextCircularZoneMap = "Working";

            var generator = _state.SwatMapsGenerator;

            var grid = GridLoader.LoadGridFromFile(gridFilePath);

            // Zone bounds are set on the loaded grid before it is handed to the classifier.
            GridZoneBoundsUpdater.DetermineZoneBounds(grid);

            (CropRecordsPCL.GIS.SurferGrid.Grid circularGrid, CropRecordsPCL.GIS.SurferGrid.Grid sampledZoneGrid) = GridCircularClassifier.CircularlyClassifyGrid(grid, _maxSamples, _minSamplesOfZone, _maxSamplesOfZone, _circularRadius__m);

            GridSaver.SaveGrid(circularGrid, _state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + CircularZoneMapSaveGrid.Path);

            // Only the sampled-zone grid gets two-decimal precision and the "SampledZone" units
            // label.
            sampledZoneGrid.DecimalPrecision = 2;
            sampledZoneGrid.Units = "SampledZone";

            string oSampledZonePath = CircularZoneMapSaveGrid.Path;
            // The sampled-zone name derives from the save path, for example "a.circular.grd"
            // becomes "a.circular.SZ.grd". If the save path lacks ".circular.grd", its extension
            // is changed to ".SZ.grd" so the two outputs keep separate files.
            oSampledZonePath = oSampledZonePath.Replace(".circular.grd", ".circular.SZ.grd", StringComparison.OrdinalIgnoreCase);
            if (string.Equals(oSampledZonePath, CircularZoneMapSaveGrid.Path, StringComparison.OrdinalIgnoreCase))
            {
                // For example, a save path of "field.grd" has no ".circular.grd" to replace, so it
                // becomes "field.SZ.grd".
                oSampledZonePath = Path.ChangeExtension(oSampledZonePath, ".SZ.grd");
            }
            GridSaver.SaveGrid(sampledZoneGrid, _state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + oSampledZonePath);

            RunTextCircularZoneMap = _runTextCircularZoneMap_init;

            return true;
        }

        /// <summary>
        /// Neither grid path is checked for existence before loading. The zone and zone letter are
        /// set on the elevation grid before UpdateGPSBoundsOfGrid is called on it. Both grids then
        /// go to the calculator, and the method returns true.
        /// </summary>
        public bool ProcessRunCommandMoistureSensorPicker()
        {
            RunTextMoistureSensorPicker = "Working";

            var elevationGrid = GridLoader.LoadGridFromFile(_state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + ElevationGrid.Path);
            elevationGrid.UTMZone = UTMZone;
            elevationGrid.UTMZoneLetter = "U";

            GridGPSBoundsUpdater.UpdateGPSBoundsOfGrid(elevationGrid);

            var zoneGrid = GridLoader.LoadGridFromFile(_state.FieldSelectorViewModel.GKFieldFolderPath + @"\" + ZoneGrid.Path);

            eit.CalculateSensorInsertionPoints(elevationGrid, zoneGrid);

            RunTextMoistureSensorPicker = _runTextMoistureSensorPicker_init;

            return true;
        }

        /// <summary>
        /// DragOver sets Copy only for an enabled, visible TextBox target. The data must be either
        /// a non-directory FileSystemNode with a .shp extension, or a file drop list holding
        /// exactly one entry, which must be a .shp file. Every other case sets None. Extensions are
        /// compared in lower case, so ".SHP" is accepted.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            TextBox? d = dropInfo.VisualTarget as TextBox;
            if (d != null && d.IsEnabled && d.IsVisible)
            {
                if (dropInfo.Data is FileSystemNode node)
                {
                    if (!node.IsDirectory)
                    {
                        // GetExtension yields null only for a null path, and the not-null guard
                        // routes that case to the default branch.
                        switch (Path.GetExtension(node.FilePath))
                        {
                            case not null when Path.GetExtension(node.FilePath).ToLower().Equals(".shp"):
                                dropInfo.Effects = DragDropEffects.Copy;
                                break;
                            default:
                                dropInfo.Effects = DragDropEffects.None;
                                break;
                        }
                    }
                    else
                    {
                        dropInfo.Effects = DragDropEffects.None;
                    }
                }
                else
                {
                    if (dropInfo.Data is DataObject data)
                    {
                        if (data.ContainsFileDropList())
                        {

                            IEnumerable<string> fileList = data.GetFileDropList().Cast<string>();
                            var result = fileList.Any((string item) => {
                                if (Path.GetExtension(item) is not null
                                && Path.GetExtension(item).ToLower().Equals(".shp"))
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            });

                            // For example, a single "Field.SHP" is accepted. A list of "a.shp" and
                            // "b.shp" is refused because the count is 2, even though Any is true.
                            if(result && fileList.Count() == 1)
                            {
                                dropInfo.Effects = DragDropEffects.Copy;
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
        /// Drop does not check the extension again; it relies on DragOver having set None for
        /// unsuitable data. Any FileSystemNode, or a file drop list, on an enabled visible TextBox
        /// reaches DragDropOccurred.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            TextBox? d = dropInfo.VisualTarget as TextBox;
            if (d != null && d.IsEnabled && d.IsVisible)
            {
                if (dropInfo.Data is FileSystemNode node)
                {
                    DragDropOccurred();
                    return;
                }
                else
                {
                    if (dropInfo.Data is DataObject data)
                    {
                        if (data.ContainsFileDropList())
                        {
                            DragDropOccurred();
                            return;
                        }
                    }
                }
            }
        }

        private SWATMapsWorkFlowGrid _grid;
        public SWATMapsWorkFlowGrid Grid
        {
            get { return _grid; }
            set
            {
                _grid = value;
                RaisePropertyChanged("Grid");
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Virtual hook that Drop calls. It does nothing in this class, so handling a drop depends
        /// on an override.
        /// </summary>
        public virtual void DragDropOccurred()
        {

        }

        /// <summary>
        /// Override with no action; this view model clears no grids.
        /// </summary>
        protected override void ClearGrids()
        {

        }
    }
}
