/*
 * Drives a 3D field map view: a field file selector picks map layers, which are turned into a
 * layer set draped over an elevation grid and handed to a 3D scene view model. The field
 * selector's events flow through ApplyFieldFileSelectionChange into the selected-layers list and
 * Files, whose ListChanged event rebuilds Layers, and the Layers setter rebuilds FieldLayers. A
 * background thread polls every 100 ms and, on the UI dispatcher, samples each cached layer bitmap
 * under the mouse to fill HighlightedLayers with a preview and a value. A screen-capture mode
 * renders one PNG per selected base map with the overlays on top. Viewport options persist to
 * application settings.
 */
using DalbeZo.Views.FieldFileSelector;
using DalbeZo.Views.FieldMapsBlazor3D.SetSelectedSwatMap;
using GongSolutions.Wpf.DragDrop;
using Microsoft.WindowsAPICodePack.Dialogs;
using NetTopologySuite.Utilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Sources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace DalbeZo.Views.FieldMapsBlazor3D
{
    [CropRecordsPCL.SRDITransient]
    public class FieldMapsBlazor3D_ViewModel : ViewModelBase, IDropTarget
    {
        #region Private properties
        /// <summary>
        /// Used only by ShowSetSelectedSwatMapCommand to open the SWAT map view for the field
        /// selector's current farm and field.
        /// </summary>
        private readonly SetSelectedSwatMapView_TabNavigator _setSelectedSwatMapViewTabNavigator;
        /// <summary>
        /// Second selector, used in capture mode to pick the base maps; each selected file gets its
        /// own screenshot.
        /// </summary>
        private FieldFileSelector.FieldFileSelector_ViewModel _captureSelectorViewModel;
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        private CRUrho3D.CRElevationGrid _elevationGrid;
        private string _elevationGridFileName;
        private string _backgroundColor = "#000000";
        private CropRecordsClientDB.Farm_Desktop _farm;
        private CropRecordsClientDB.Field _field;
        private FieldFileSelector.FieldFileSelector_ViewModel _fieldSelectorViewModel;
        /// <summary>
        /// Current layer set shown in the scene; replaced whenever Layers is set and the elevation
        /// grid loads.
        /// </summary>
        private CropRecordsPCL.TD.LayerSet _fieldLayers = new CropRecordsPCL.TD.LayerSet(true);
        private LayersDetailsControlBlazor_ViewModel _highlightedLayers;
        private bool _isCapturing;
        private bool _isFolderPathOwner;
        /// <summary>
        /// Layers keyed by file path; LayerSetCreator receives it, and the sampler reads bitmaps
        /// and bounds from it, skipping paths not yet present.
        /// </summary>
        private ConcurrentDictionary<string, CropRecordsPCL.TD.Layer> _layerCache;
        /// <summary>
        /// Ordered (file path, opacity) pairs for the active layers; assigning through the Layers
        /// property triggers a layer-set rebuild.
        /// </summary>
        private List<(string filePath, uint numericOpacity)> _layers = new List<(string filePath, uint numericOpacity)>();
        private CropRecordsPCL.SRVectorD3 _mousePosition;
        private bool _screenCaptureSaveLegends;
        private bool _screenCaptureShowLegends = true;
        private bool _screenCaptureShowNorth;
        private bool _screenCaptureTrim = true;
        private LayersControlBlazor_ViewModel _selectedLayers;
        private string _selectedTextStyle;
        private bool _showSettings;
        private bool _showSidesModel;
        /// <summary>
        /// Monitor used to debounce SliderValue: each change pulses it so older pending tasks wake
        /// early and skip applying their value.
        /// </summary>
        private readonly object _sliderLock = new object();
        private int _sliderValue;
        private int _smoothingLevel;
        /// <summary>
        /// Same debounce monitor as _sliderLock, but for TextSizeSliderValue.
        /// </summary>
        private readonly object _textSizeSliderLock = new object();
        private int _textSize;
        private int _textSizeSliderValue;
        private CropRecordsPCL.TD.TextStyle _textStyle;
        private JalmeDor.Core.Blazor.ValueObjects.FieldViewer3DScene _fieldScene = new JalmeDor.Core.Blazor.ValueObjects.FieldViewer3DScene();
        private Blazor3D.Maths.Vector3 _sceneMouseCoordinatesModel = new Blazor3D.Maths.Vector3();
        private Blazor3D.Maths.Vector3 _sceneMouseCoordinatesWorld = new Blazor3D.Maths.Vector3();
        private Blazor3D.Maths.Vector3 _sceneMouseCoordinatesWorldUtm = new Blazor3D.Maths.Vector3();
        private JalmeDor.Core.Blazor.ViewModels.FieldViewer3DViewModel _sceneFieldViewer3DViewModel;
        private JalmeDor.Core.Blazor.ValueObjects.ViewportSettings _viewportSettings = new JalmeDor.Core.Blazor.ValueObjects.ViewportSettings();
        // Track last mouse position to avoid redundant sampling
        private CropRecordsPCL.SRVectorD3 _lastMousePosition = new CropRecordsPCL.SRVectorD3(double.NaN, double.NaN, double.NaN);
        /// <summary>
        /// Read by the sampler thread and written by Dispose, so it is volatile to make the stop
        /// visible across threads.
        /// </summary>
        private volatile bool _samplerStopped;
        #endregion

        #region Constructor, properties, and property overrides
        /// <summary>
        /// Settings load before anything else, so the backing fields hold saved values without
        /// running the persisting setters. Files' ListChanged is wired to RebuildLayers, and the
        /// sampler thread starts last.
        /// </summary>
        public FieldMapsBlazor3D_ViewModel(SetSelectedSwatMapView_TabNavigator setSelectedSwatMapViewTabNavigator, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            _setSelectedSwatMapViewTabNavigator = setSelectedSwatMapViewTabNavigator;
            _clientDeviceUser = clientDeviceUser;
            // Writes fields directly, so nothing is saved back and no ViewportSettings is built
            // yet.
            LoadProperties();
            LayerCache = new ConcurrentDictionary<string, CropRecordsPCL.TD.Layer>();
            var listColumns =
                WPF.ListColumn.LoadListColumns(typeof(FieldFileSelector.FieldMaps3DFile).GetProperties());
            // Column definitions come from FieldMaps3DFile's public properties and are sorted
            // before use.
            listColumns.Sort();
            FilesListColumnConfiguration = new WPF.ListColumnConfiguration
            {
                ListColumns = listColumns
            };
            Files = new BindingList<FieldMaps3DFile>();
            // Any change to Files, including the Reset from ResetBindings in
            // ApplyFieldFileSelectionChange, recomputes Layers from the items whose Apply flag is
            // set.
            Files.ListChanged += FilesListChanged;
            StartLayerSampler();
        }
        public bool IsFolderPathOwner { get => _isFolderPathOwner; set { _isFolderPathOwner = value; RaisePropertyChanged(); } }
        public JalmeDor.Core.Blazor.ValueObjects.FieldViewer3DScene FieldScene { get => _fieldScene; set { _fieldScene = value; RaisePropertyChanged(); } }
        public CropRecordsPCL.TD.LayerSet FieldLayers { get => _fieldLayers; set { _fieldLayers = value; RaisePropertyChanged(); } }
        public JalmeDor.Core.Blazor.ValueObjects.ViewportSettings ViewportSettings { get => _viewportSettings; set { _viewportSettings = value; RaisePropertyChanged(); } }
        /// <summary>
        /// Both coordinate setters raise a notification only when the vector differs from the
        /// stored one.
        /// </summary>
        public Blazor3D.Maths.Vector3 SceneMouseCoordinatesModel { get => _sceneMouseCoordinatesModel; set { if (_sceneMouseCoordinatesModel != value) { _sceneMouseCoordinatesModel = value; RaisePropertyChanged(); } } }
        public Blazor3D.Maths.Vector3 SceneMouseCoordinatesWorld { get => _sceneMouseCoordinatesWorld; set { if (_sceneMouseCoordinatesWorld != value) { _sceneMouseCoordinatesWorld = value; RaisePropertyChanged(); } } }
        public JalmeDor.Core.Blazor.ViewModels.FieldViewer3DViewModel SceneFieldViewer3DViewModel 
        { 
            get => _sceneFieldViewer3DViewModel; 
            set 
            { 
                // Pushes the currently held scene and viewport settings into the newly attached 3D
                // view model.
                _sceneFieldViewer3DViewModel = value;
                if (value is not null && _fieldScene is not null) 
                { 
                    _sceneFieldViewer3DViewModel.FieldViewer3DScene = _fieldScene;
                }
                _sceneFieldViewer3DViewModel.ViewportSettings = _viewportSettings;
            }
        }
        /// <summary>
        /// The UTM mouse position also sets MousePosition, which is the value the sampler thread
        /// reads.
        /// </summary>
        public Blazor3D.Maths.Vector3 SceneMouseCoordinatesWorldUtm
        {
            get => _sceneMouseCoordinatesWorldUtm;
            set
            {
                if (_sceneMouseCoordinatesWorldUtm != value)
                {
                    _sceneMouseCoordinatesWorldUtm = value;
                    // X and Z are the ground-plane coordinates the sampler passes to
                    // GetUVAtRealWorldPosition.
                    MousePosition = new CropRecordsPCL.SRVectorD3(value.X, value.Y, value.Z);
                    RaisePropertyChanged();
                }
            }
        }
        public BindingList<FieldMaps3DFile> Files { get; set; }
        public List<(string filePath, uint numericOpacity)> Layers
        {
            get => _layers;
            // The list is stored first, so Layers reflects the new value even when no grid is set
            // or the grid fails to load.
            set
            {
                _layers = value;
                // Before an elevation grid exists, the assignment only stores the list;
                // FieldLayers is rebuilt later by LoadScene.
                if (ElevationGrid is not null)
                {
                    var elevationGrid = TryLoadElevationGrid();
                    if (elevationGrid is null)
                    {
                        // On a failed grid load, FieldLayers keeps its previous layer set and
                        // GridFileLoadError stays true.
                        return;
                    }
                    var background = GetSceneBackgroundColor();
                    // Builds the draped layer set from the cached layers in Layers order, using
                    // the farm's UTM zone and hemisphere and the current background colour.
                    FieldLayers = LayerSetCreator.CreateLayerSet(
                        LayerCache, _layers,
                        ElevationGrid.FarmUtmZone, ElevationGrid.FarmIsNorthernHemisphere,
                        elevationGrid, background
                    );
                }
            }
        }

        /// <summary>
        /// Makes up to three attempts to open the .grd with its COL_TAB colour table, retrying only
        /// on IOException with 50 ms pauses between attempts, so at most 100 ms of waiting. Other
        /// exceptions propagate. Returns null and sets GridFileLoadError after the third
        /// IOException.
        /// </summary>
        private CropRecordsPCL.GIS.MultiKMZExport.GrdFile? TryLoadElevationGrid()
        {
            // Cleared first so a previous failure does not linger after a successful load.
            GridFileLoadError = false;
            const int maxRetries = 3;
            for (int attempt = 0; attempt < maxRetries; attempt++)
            {
                try
                {
                    return new CropRecordsPCL.GIS.MultiKMZExport.GrdFile(ElevationGrid!.Path, true, "COL_TAB");
                }
                catch (IOException)
                {
                    // No pause after the final attempt, since the loop ends there.
                    if (attempt < maxRetries - 1)
                    {
                        Thread.Sleep(50);
                    }
                }
            }
            GridFileLoadError = true;
            return null;
        }

        public FieldFileSelector.FieldFileSelector_ViewModel FieldSelectorViewModel { get => _fieldSelectorViewModel; set { _fieldSelectorViewModel = value; RaisePropertyChanged(); } }
        public FieldFileSelector.FieldFileSelector_ViewModel CaptureSelectorViewModel { get => _captureSelectorViewModel; set { _captureSelectorViewModel = value; RaisePropertyChanged(); } }
        /// <summary>
        /// Persists the colour string to settings immediately, then rebuilds ViewportSettings;
        /// SKColor.Parse in CreateViewportSettings throws if the string does not parse.
        /// </summary>
        public string BackgroundColor { get => _backgroundColor; set { _backgroundColor = value; DalbeZo.Properties.Settings.Default.TDMapsBackgroundColor = value; DalbeZo.Properties.Settings.Default.Save(); RaisePropertyChanged(); ViewportSettings = CreateViewportSettings(); } }
        public bool IsCapturing { get => _isCapturing; set { _isCapturing = value; RaisePropertyChanged(); } }
        public LayersControlBlazor_ViewModel SelectedLayers { get => _selectedLayers; set { _selectedLayers = value; RaisePropertyChanged(); } }
        public LayersDetailsControlBlazor_ViewModel HighlightedLayers { get => _highlightedLayers; set { _highlightedLayers = value; RaisePropertyChanged(); } }
        public WPF.ListColumnConfiguration FilesListColumnConfiguration { get; set; }
        /// <summary>
        /// Dereferences the new grid's Path to derive the displayed file name.
        /// </summary>
        public CRUrho3D.CRElevationGrid ElevationGrid { get => _elevationGrid; set { _elevationGrid = value; ElevationGridFileName = Path.GetFileName(_elevationGrid.Path); RaisePropertyChanged(); } }
        public string ElevationGridFileName { get => _elevationGridFileName; set { _elevationGridFileName = value; RaisePropertyChanged(); } }
        /// <summary>
        /// Each read of these command properties builds a new command object.
        /// </summary>
        public ICommand EnterScreenCaptureModeCommand => new CropRecordsWPF.DelegateCommand(async () =>
        {
            // Capture mode starts with no base maps selected, and the field selector is relabelled
            // to pick overlays and hides its field choice.
            CaptureSelectorViewModel.SetSelection(new BindingList<FieldMaps3DFile>());
            IsCapturing = true;
            FieldSelectorViewModel.ControlHeader = "Select Overlays";
            FieldSelectorViewModel.ShowField = false;
        });
        public ICommand SelectAllCommand => new CropRecordsWPF.DelegateCommand(() => CaptureSelectorViewModel.SelectAllLayerFiles());
        public ICommand SelectNoneCommand => new CropRecordsWPF.DelegateCommand(() => CaptureSelectorViewModel.SetSelection(new BindingList<FieldMaps3DFile>()));
        public ICommand CaptureCommand => new CropRecordsWPF.DelegateCommand(async () =>
        {
            // With zero base maps there is nothing to render, so the user is told and capture mode
            // is left as it is.
            if (CaptureSelectorViewModel.GetSelectedLayerFiles().Count == 0)
            {
                MessageBox.Show("No maps selected to capture.", "Map Screen Capture", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            await CreateMultiFileScreenCaptureAsync();
            // Runs after the capture task completes, including when the folder dialog was
            // cancelled.
            EndCapture();
        });
        public ICommand CancelCommand => new CropRecordsWPF.DelegateCommand(() => EndCapture());
        /// <summary>
        /// Debounces slider drags: the value is shown at once, but SmoothingLevel, which saves
        /// settings and rebuilds the viewport, is applied only after 1 second with no further
        /// change.
        /// </summary>
        public int SliderValue
        {
            get => _sliderValue;
            set
            {
                _sliderValue = value;
                RaisePropertyChanged();
                lock (_sliderLock)
                {
                    // Wakes every task still waiting from an earlier change; their Wait returns
                    // true, so they exit without applying.
                    Monitor.PulseAll(_sliderLock);
                }
                Task.Run(() => {
                    lock (_sliderLock)
                    {
                        // Monitor.Wait releases the lock while waiting; a timeout (false) means no
                        // newer change arrived in the 1000 ms. Example: dragging 3, 4, 5 quickly
                        // leaves only the task started for 5 timing out, so SmoothingLevel becomes
                        // 5 once.
                        if (!Monitor.Wait(_sliderLock, 1000))
                        {
                            // Reads the field at apply time, so the latest slider value is used.
                            SmoothingLevel = _sliderValue;
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Same one-second debounce as SliderValue, applied to TextSize.
        /// </summary>
        public int TextSizeSliderValue
        {
            get => _textSizeSliderValue;
            set
            {
                _textSizeSliderValue = value;
                RaisePropertyChanged();
                lock (_textSizeSliderLock)
                {
                    Monitor.PulseAll(_textSizeSliderLock);
                }
                Task.Run(() => {
                    lock (_textSizeSliderLock)
                    {
                        if (!Monitor.Wait(_textSizeSliderLock, 1000))
                        {
                            TextSize = _textSizeSliderValue;
                        }
                    }
                });
            }
        }
        public ICommand ColumnCommand => new CropRecordsWPF.RelayCommand<string>(ColumnClicked);
        public bool ShowSettings { get => _showSettings; set { _showSettings = value; RaisePropertyChanged(); } }
        public bool ShowSidesModel { get => _showSidesModel; set { _showSidesModel = value; DalbeZo.Properties.Settings.Default.TDMapsShowSidesModel = value; DalbeZo.Properties.Settings.Default.Save(); RaisePropertyChanged(); ViewportSettings = CreateViewportSettings(); } }
        /// <summary>
        /// These four setters each save to settings on every assignment and then rebuild
        /// ViewportSettings from all current backing fields.
        /// </summary>
        public int SmoothingLevel { get => _smoothingLevel; set { _smoothingLevel = value; DalbeZo.Properties.Settings.Default.TDMapsSmoothingLevel = value; DalbeZo.Properties.Settings.Default.Save(); RaisePropertyChanged(); ViewportSettings = CreateViewportSettings(); } }
        public int TextSize { get => _textSize; set { _textSize = value; DalbeZo.Properties.Settings.Default.TDMapsTextSize = value; DalbeZo.Properties.Settings.Default.Save(); RaisePropertyChanged(); ViewportSettings = CreateViewportSettings(); } }
        public CropRecordsPCL.TD.TextStyle TextStyle { get => _textStyle; set { _textStyle = value; DalbeZo.Properties.Settings.Default.TDMapsTextStyle = (int)value; DalbeZo.Properties.Settings.Default.Save(); RaisePropertyChanged(); ViewportSettings = CreateViewportSettings(); } }
        /// <summary>
        /// Enum.Parse throws for a name that is not a TextStyle member; valid names come from
        /// TextStyles.
        /// </summary>
        public string SelectedTextStyle { get => _selectedTextStyle; set { _selectedTextStyle = value; TextStyle = (CropRecordsPCL.TD.TextStyle)Enum.Parse(typeof(CropRecordsPCL.TD.TextStyle), _selectedTextStyle); RaisePropertyChanged(); } }
        /// <summary>
        /// Enum member names in declaration order, for the style picker.
        /// </summary>
        public List<string> TextStyles => Enum.GetNames(typeof(CropRecordsPCL.TD.TextStyle)).ToList();
        public bool ScreenCaptureTrim { get => _screenCaptureTrim; set { _screenCaptureTrim = value; RaisePropertyChanged(); } }
        public bool ScreenCaptureShowLegends { get => _screenCaptureShowLegends; set { _screenCaptureShowLegends = value; RaisePropertyChanged(); } }
        public bool ScreenCaptureSaveLegends { get => _screenCaptureSaveLegends; set { _screenCaptureSaveLegends = value; RaisePropertyChanged(); } }
        public bool ScreenCaptureShowNorth { get => _screenCaptureShowNorth; set { _screenCaptureShowNorth = value; RaisePropertyChanged(); } }
        public CropRecordsPCL.SRVectorD3 MousePosition { get => _mousePosition; set { _mousePosition = value; RaisePropertyChanged(); } }
        public ConcurrentDictionary<string, CropRecordsPCL.TD.Layer> LayerCache { get => _layerCache; set { _layerCache = value; RaisePropertyChanged(); } }
        /// <summary>
        /// The command parameter is the colour string that becomes BackgroundColor.
        /// </summary>
        public CropRecordsWPF.RelayCommand<string> PickColorCommand => new(ColorClicked);
        public ICommand PickColorHelpCommand => new CropRecordsWPF.DelegateCommand(() => MessageBox.Show("Click one of the colours below to change the background colour","Select Background Colour", MessageBoxButton.OK, MessageBoxImage.Information));
        /// <summary>
        /// Set in SetField from the user's role; bound by the view to show the SWAT map button.
        /// </summary>
        public bool ShowSetSelectedSwatMapButton
        {
            get => _showSetSelectedSwatMapButton;
            set
            {
                _showSetSelectedSwatMapButton = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// True after TryLoadElevationGrid fails all of its attempts; reset at the start of each
        /// load.
        /// </summary>
        public bool GridFileLoadError
        {
            get => _gridFileLoadError;
            set
            {
                _gridFileLoadError = value;
                RaisePropertyChanged();
            }
        }

        private bool _showSetSelectedSwatMapButton;
        private bool _gridFileLoadError;
        private ICommand _showSetSelectedSwatMapCommand;
        public ICommand ShowSetSelectedSwatMapCommand
        {
            get
            {
                // Created lazily once and cached, unlike the other commands on this class.
                return _showSetSelectedSwatMapCommand ?? (_showSetSelectedSwatMapCommand = new CropRecordsWPF.RelayCommand<FieldFileSelector.FieldFileSelector_ViewModel>(
                    async viewModel =>
                    {
                        // Uses the field selector's current farm and field rather than the command
                        // parameter, and passes a command that refreshes the field selector.
                        await _setSelectedSwatMapViewTabNavigator.DisplaySetSelectedSwatMapView(this.TabbedView, _fieldSelectorViewModel.SelectedFarm, _fieldSelectorViewModel.SelectedField,
                            new CropRecordsWPF.DelegateCommand(() => { _fieldSelectorViewModel.Refresh(); }));
                    }));
            }
        }
        #endregion

        #region Drag and drop support
        /// <summary>
        /// Accepts a copy drop only onto the enabled, visible TextBlock named
        /// ElevationGridFileName, and only for a single file whose extension is .grd in any letter
        /// case. Directories and other data get None; drops onto other targets leave Effects
        /// untouched.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            if (dropInfo.VisualTarget is TextBlock textBlock && textBlock.IsEnabled && textBlock.IsVisible && textBlock.Name == "ElevationGridFileName")
            {
                if (dropInfo.Data is FileSystemNode fileSyncNode)
                {
                    if (fileSyncNode.IsDirectory)
                    {
                        dropInfo.Effects = DragDropEffects.None;
                        return;
                    }

                    string? fileExtNoDot = Path.GetExtension(fileSyncNode.FilePath);
                    dropInfo.Effects = fileExtNoDot is not null && fileExtNoDot.ToLower().Equals(".grd") ? DragDropEffects.Copy : DragDropEffects.None;
                    return;
                }
                dropInfo.Effects = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Dropping a grid file resets the field selection and Layers, then loads the scene on the
        /// new grid using the farm's UTM zone number and a northern flag from its "N"/"S" zone
        /// letter.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            if (dropInfo.VisualTarget is TextBlock textBlock && textBlock.IsEnabled && textBlock.IsVisible && textBlock.Name == "ElevationGridFileName")
            {
                if (dropInfo.Data is FileSystemNode fileSyncNode)
                {
                    FieldSelectorViewModel.SetSelection(new BindingList<FieldMaps3DFile>());
                    // Clearing Layers before LoadScene means the old layer set is rebuilt empty
                    // against the old grid, if one was loaded.
                    Layers = new List<(string filePath, uint numericOpacity)>();
                    var elevationGrid = new CRUrho3D.CRElevationGrid(fileSyncNode.FilePath, CropRecordsClientDB.Farm_Manager.GetUTMZoneNumber(_farm), CropRecordsClientDB.Farm_Manager.GetUTMZoneNS(_farm) == "N");
                    LoadScene(elevationGrid);
                }
            }
        }
        #endregion

        #region Config
        private void LoadProperties()
        {
            _showSidesModel = DalbeZo.Properties.Settings.Default.TDMapsShowSidesModel;
            _backgroundColor = DalbeZo.Properties.Settings.Default.TDMapsBackgroundColor;
            _smoothingLevel = DalbeZo.Properties.Settings.Default.TDMapsSmoothingLevel;
            _sliderValue = _smoothingLevel;
            _textSize = DalbeZo.Properties.Settings.Default.TDMapsTextSize;
            _textSizeSliderValue = _textSize;
            _textStyle = (CropRecordsPCL.TD.TextStyle)DalbeZo.Properties.Settings.Default.TDMapsTextStyle;
            // Built from the parsed enum rather than read from settings, so both style fields
            // start consistent.
            _selectedTextStyle = TextStyle.ToString();
        }
        /// <summary>
        /// Snapshots the current background, smoothing, sides and text options into a new settings
        /// object; callers assign it to ViewportSettings so the view receives a fresh value.
        /// </summary>
        private JalmeDor.Core.Blazor.ValueObjects.ViewportSettings CreateViewportSettings()
        {
            // Parse throws on an invalid colour string, unlike GetSceneBackgroundColor, which
            // falls back to black.
            var rgbBackground = CropRecordsPCL.TalreVans.TalreVanColors.ToRGBFormat(SkiaSharp.SKColor.Parse(_backgroundColor));
            return new JalmeDor.Core.Blazor.ValueObjects.ViewportSettings
            {
                BackgroundColor = rgbBackground,
                SmoothingLevel = _smoothingLevel,
                ShowSidesModel = _showSidesModel,
                TextSize = _textSize,
                TextStyle = _textStyle
            };
        }
        #endregion

        #region Live Sampling
        /// <summary>
        /// Polls on a dedicated background thread every 100 ms and marshals each sample onto the UI
        /// dispatcher, so SampleLayers always runs on the UI thread. The loop ends once Dispose
        /// sets _samplerStopped.
        /// </summary>
        private void StartLayerSampler()
        {
            // Must run on the UI thread, because CurrentDispatcher belongs to the calling thread.
            var uiDispatcher = Dispatcher.CurrentDispatcher;
            new Thread(() =>
            {
                // Background status keeps the thread from holding the process open at shutdown.
                Thread.CurrentThread.IsBackground = true;
                while (!_samplerStopped)
                {
                    // Captured before the thread starts, so this is the UI thread's dispatcher.
                    uiDispatcher.Invoke(() =>
                    {
                        // The flag is checked again inside the dispatched call because Dispose may
                        // run between the loop check and the invoke.
                        if (!_samplerStopped && Layers is not null && HighlightedLayers is not null)
                        {
                            SampleLayers();
                        }
                    });
                    Thread.Sleep(100);
                }
            }).Start();
        }

        /// <summary>
        /// Runs on the UI thread every 100 ms. It clears the samples when there are no layers or no
        /// valid mouse position. It rebuilds them only when the mouse has moved since the previous
        /// tick, and otherwise leaves them unchanged. The first valid position after NaN is only
        /// recorded, so sampling starts on the next movement.
        /// </summary>
        private void SampleLayers()
        {
            // No layers or invalid mouse: clear the samples
            if (Layers.Count == 0 || double.IsNaN(MousePosition.X))
            {
                HighlightedLayers.Layers = new BindingList<LayersDetailsControlLayerBlazor_ViewModel>();
            }
            // Sample only when the mouse has moved since the last recorded position
            else if (!double.IsNaN(_lastMousePosition.X) && Math.Sqrt(CropRecordsPCL.SRVectorD3.SquareMagnitude(MousePosition - _lastMousePosition)) > double.Epsilon)
            {
                // One row per layer that has a cached bitmap, in Layers order.
                var list = new BindingList<LayersDetailsControlLayerBlazor_ViewModel>();
                foreach (var layer in Layers)
                {
                    // Layers not yet in the cache, or cached without a bitmap, are skipped
                    // silently.
                    if (!LayerCache.TryGetValue(layer.filePath, out var cachedLayer) || cachedLayer.Bitmap is null)
                        continue;

                    var details = new LayersDetailsControlLayerBlazor_ViewModel
                    {
                        Description = Path.GetFileName(cachedLayer.LayerPath)
                    };

                    // Maps the world X/Z position to the layer's 0..1 texture coordinates from its
                    // north/south/west/east bounds, using the farm's UTM zone when converting.
                    var uv = CropRecordsPCL.TD.GeometryHelperGeneric.GetUVAtRealWorldPosition(
                        MousePosition.X, MousePosition.Z, true,
                        cachedLayer.LatitudeNorth, cachedLayer.LatitudeSouth,
                        cachedLayer.LongitudeWest, cachedLayer.LongitudeEast,
                        cachedLayer.IsUTM,
                        ElevationGrid!.FarmUtmZone, ElevationGrid.FarmIsNorthernHemisphere);

                    // Truncates to a pixel index. Example: uv.X 0.25 on a 400-pixel-wide bitmap
                    // gives column 100.
                    int pixelX = (int)(uv.X * cachedLayer.Bitmap.Width);
                    int pixelY = (int)(uv.Y * cachedLayer.Bitmap.Height);

                    // compute pixel‐per‐meter scale only when moving
                    var uv2 = CropRecordsPCL.TD.GeometryHelperGeneric.GetUVAtRealWorldPosition(
                        MousePosition.X + 1, MousePosition.Z, true,
                        cachedLayer.LatitudeNorth, cachedLayer.LatitudeSouth,
                        cachedLayer.LongitudeWest, cachedLayer.LongitudeEast,
                        cachedLayer.IsUTM,
                        ElevationGrid.FarmUtmZone, ElevationGrid.FarmIsNorthernHemisphere);
                    // UV change for a one-unit step in X, scaled to pixels. Example: uv.X 0.500 to
                    // 0.505 on a 1000-pixel bitmap gives 5 pixels per metre.
                    float pixelsPerMeter = (uv2.X - uv.X) * cachedLayer.Bitmap.Width;

                    CreateSampleImage(cachedLayer, details, pixelX, pixelY, pixelsPerMeter);
                    SetSampleValue(cachedLayer, details, pixelX, pixelY);
                    list.Add(details);
                }
                // Replaces the whole list so the view receives a single change.
                HighlightedLayers.Layers = list;
            }

            // record for next time
            _lastMousePosition = MousePosition;
        }


        /// <summary>
        /// Fills the details Value for one layer at one pixel. SWAT, zone and soil test maps are
        /// read by pixel colour. Other layers read the float grid, formatted to one decimal with
        /// the layer's units. The value is empty when the pixel is out of range or holds no value.
        /// </summary>
        private static void SetSampleValue(CropRecordsPCL.TD.Layer cachedLayer, LayersDetailsControlLayerBlazor_ViewModel layerDetails, int pixelPositionX, int pixelPositionY)
        {
            string valueString = string.Empty;
            string dataLayerFileName = Path.GetFileNameWithoutExtension(cachedLayer.LayerPath);
            // The map kind is decided from the file name alone, without extension; "soil test
            // results" is matched case-insensitively.
            if (CropRecordsPCL.Helper.SWAT.IsSwatMapOrZoneMapName(dataLayerFileName) || dataLayerFileName.ToLowerInvariant().Contains("soil test results"))
            {
                // Bounds are checked against the bitmap, and column and row zero are not sampled.
                if (pixelPositionX > 0 && pixelPositionY > 0 && pixelPositionX < cachedLayer.Bitmap!.Width && pixelPositionY < cachedLayer.Bitmap.Height)
                {
                    var pixel = cachedLayer.Bitmap.GetPixel(pixelPositionX, pixelPositionY);
                    int zoneNumber = CropRecordsPCL.Helper.SWAT.GetSWATZoneFromColor(pixel);
                    
                    // A positive zone number from the colour indexes Descriptions at zone minus
                    // one. Example: zone 3 reads Descriptions[2].
                    if (zoneNumber > 0) 
                    {
                        valueString = "SWAT Zone: " + zoneNumber;
                        string desc = cachedLayer.Descriptions![zoneNumber - 1];
                        if (!string.IsNullOrWhiteSpace(desc))
                        {
                            valueString += "\n\r";
                            valueString += desc;
                        }
                    }
                    else if (pixel.Blue != 0 && cachedLayer.Descriptions!.Length > 255 - pixel.Blue)
                    {
                        valueString = cachedLayer.Names![255 - pixel.Blue];
                        string desc = cachedLayer.Descriptions![255 - pixel.Blue];
                        if (!string.IsNullOrWhiteSpace(desc))
                        {
                            valueString += desc;
                        }
                    }
                }
            }
            else if (
                cachedLayer.GridImage is not null && pixelPositionX > 0 && pixelPositionY > 0 && pixelPositionX <= cachedLayer.GridImage.GetUpperBound(0) && pixelPositionY <= cachedLayer.GridImage.GetUpperBound(1))
                {
                    float value = cachedLayer.GridImage![pixelPositionX, pixelPositionY];
                    // Grid cells holding the Surfer null marker produce no text.
                    if (value != CropRecordsPCL.GIS.SurferGrid.GridConstants.NullValueFloat)
                    {
                        valueString = $"{value:0.0}" + " " + cachedLayer.Units;
                    }
                }

                layerDetails.Value = valueString;
        }
        /// <summary>
        /// Builds a frozen 31 by 31 BGRA preview centred on the mouse pixel. Sample centres are
        /// spaced kernelSize source pixels apart, so the preview spans 15 kernels on each side.
        /// Each preview pixel averages the visible (alpha above zero) source pixels around its
        /// centre and is white when none are visible or all fall outside the bitmap.
        /// </summary>
        private static void CreateSampleImage(
        CropRecordsPCL.TD.Layer cachedLayer, 
        LayersDetailsControlLayerBlazor_ViewModel layerDetails, 
        int pixelPositionX, int pixelPositionY, float pixelsPerMeter)
        {
            // kernel size in pixels (always ≥1)
            int kernelSize = Math.Max(1, (int)Math.Round(pixelsPerMeter * 2f));
            // With an even kernel the offsets run from -halfKernel to kernelSize - halfKernel - 1.
            // Example: kernel 4 gives -2 to 1.
            int halfKernel = kernelSize / 2;

            // output bitmap: 31×31
            var writeableBitmap = new WriteableBitmap(31, 31, 96, 96, System.Windows.Media.PixelFormats.Bgra32, null);
            int startPixelY = pixelPositionY;
            int startPixelX = pixelPositionX;
            int rowIndex = 0;
            var pixels = new byte[31 * 31 * 4];

            // Stepping by kernelSize from -15 to +15 kernels yields exactly 31 rows and 31
            // columns.
            for (int yCenter = startPixelY - 15 * kernelSize; yCenter <= startPixelY + 15 * kernelSize; yCenter += kernelSize)
            {
                // Each preview row is 31 pixels of 4 bytes, so row r starts at byte r × 124.
                int colorIndex = rowIndex * 31 * 4;
                for (int xCenter = startPixelX - 15 * kernelSize; xCenter <= startPixelX + 15 * kernelSize; xCenter += kernelSize)
                {
                    // sample the kernel, skipping pixels outside the bitmap
                    for (int x = -halfKernel; x < kernelSize - halfKernel; x++)
                    {
                        int colorCount = 0;
                        float[] colorChannels = new float[3];

                        for (int y = -halfKernel; y < kernelSize - halfKernel; y++)
                        {
                            int px = xCenter + y;
                            int py = yCenter + x;

                            // Pixels at index zero or beyond the width or height are left out of
                            // the average.
                            if (px > 0 && px < cachedLayer.Bitmap!.Width && py > 0 && py < cachedLayer.Bitmap!.Height)
                            {
                                var skColor = cachedLayer.Bitmap.GetPixel(px, py);
                                if (skColor.Alpha > 0) // only count visible pixels
                                {
                                    // Channels are accumulated in Bgra32 byte order, the output
                                    // format.
                                    colorChannels[0] += skColor.Blue;
                                    colorChannels[1] += skColor.Green;
                                    colorChannels[2] += skColor.Red;
                                    colorCount++;
                                }
                            }
                        }

                        if (colorCount > 0)
                        {
                            pixels![colorIndex + 0] = (byte)Math.Round(colorChannels[0] / colorCount);
                            pixels![colorIndex + 1] = (byte)Math.Round(colorChannels[1] / colorCount);
                            pixels![colorIndex + 2] = (byte)Math.Round(colorChannels[2] / colorCount);
                            // Averaged pixels are written fully opaque.
                            pixels![colorIndex + 3] = 255;
                        }
                        else
                        {
                            // no visible pixels, use white
                            for (var i = 0; i <= 3; i++)
                            {
                                pixels![colorIndex + i] = 255;
                            }
                        }
                    }

                    colorIndex += 4;
                }

                rowIndex++;
            }

            var rect = new System.Windows.Int32Rect(0, 0, 31, 31);
            var stride = 31 * 4;
            // Stride is 31 pixels × 4 bytes per row.
            writeableBitmap.WritePixels(rect, pixels, stride, 0);

            // Freezing makes the bitmap immutable, so the view can use it from any thread.
            writeableBitmap.Freeze(); // for cross-thread access
            layerDetails.PreviewImage = writeableBitmap;
        }

        #endregion

        #region Screen Capture
        /// <summary>
        /// Restores the field selector to normal field browsing after a capture or a cancel.
        /// </summary>
        private void EndCapture()
        {
            IsCapturing = false;
            FieldSelectorViewModel.ControlHeader = "Select Field";
            FieldSelectorViewModel.ShowField = true;
        }
        /// <summary>
        /// Asks for an output folder and returns without capturing if the dialog is cancelled or
        /// yields a blank path.
        /// </summary>
        private async Task CreateMultiFileScreenCaptureAsync()
        {
            using var dialog = new CommonOpenFileDialog
            {
                IsFolderPicker = true,
                Title = "Select a Screen Captures Folder"
            };
            if ((dialog.ShowDialog(ParentWindow) != CommonFileDialogResult.Ok) || string.IsNullOrWhiteSpace(dialog.FileName))
                return;

            await ScreenCaptureAsync(dialog.FileName);
        }
        /// <summary>
        /// Renders one PNG per base map selected in the capture selector. Each image stacks every
        /// overlay from the field selector, then that one base map. The capture layer set goes
        /// straight to the 3D view model, so the live FieldLayers is not replaced during the loop.
        /// </summary>
        private async Task ScreenCaptureAsync(string path)
        {
            var overlayLayers = FieldSelectorViewModel.GetSelectedLayerFiles();
            var baseLayers = CaptureSelectorViewModel.GetSelectedLayerFiles();
            // Loaded once for all captures and without the retry used by TryLoadElevationGrid, so
            // an IOException here ends the capture.
            var elevationGrid = new CropRecordsPCL.GIS.MultiKMZExport.GrdFile(ElevationGrid!.Path, true, "COL_TAB");
            // Parse throws on an invalid colour string; the trim step needs the exact background
            // colour to find image extents.
            var currentBackgroundColor = SkiaSharp.SKColor.Parse(_backgroundColor);

            foreach (var baseLayer in baseLayers)
            {
                var layersForScreenCapture = new List<(string filePath, uint numericOpacity)>();
                foreach (var overlayLayer in overlayLayers)
                {
                    layersForScreenCapture.Add(overlayLayer);
                }
                // The base layer is appended after the overlays, so it is last in the list given
                // to CreateLayerSet.
                layersForScreenCapture.Add(baseLayer);
                var background = GetSceneBackgroundColor();
                var screenCaptureLayerSet = LayerSetCreator.CreateLayerSet(
                    LayerCache, layersForScreenCapture,
                    ElevationGrid.FarmUtmZone, ElevationGrid.FarmIsNorthernHemisphere,
                    elevationGrid, background
                );

                // Named after the base map with a .png extension. Example: Yield.grd saves as
                // Yield.png in the chosen folder, overwriting any existing file.
                string screenCapturePath = Path.Combine(path, Path.ChangeExtension(Path.GetFileName(baseLayer.FileName), ".png"));

                CropRecordsPCL.Helper.Bitmap_Helper.SaveSKBitmapAsPNG(await SceneFieldViewer3DViewModel.GetScreenCaptureAsync(screenCaptureLayerSet, _screenCaptureShowLegends, _screenCaptureShowNorth),
                    screenCapturePath, 100);

                if (ScreenCaptureTrim)
                {
                    // Crops the saved image in place to its non-background extent, using 5 as the
                    // margin argument.
                    CropRecordsPCL.Helper.ImageHelper.TrimImageToExtents(screenCapturePath, screenCapturePath, 5, currentBackgroundColor);
                }

                if (ScreenCaptureSaveLegends)
                {
                    int legendIndex = 0;
                    foreach (var legendImage in screenCaptureLayerSet.LegendImages)
                    {
                        CropRecordsPCL.Helper.Bitmap_Helper.SaveSKBitmapAsPNG(
                            legendImage.CreateSKBitmap(),
                            screenCapturePath + "_Legend_" + legendIndex.ToString() + ".png",100);

                        legendIndex++;
                    }
                }
            }

            // Rebuilds Layers from the selected layers so the live scene matches the layers
            // control after capturing.
            ApplyLayersControlSelectionChange();
        }


        #endregion

        #region Data Loading and View info
        public override Type WPFViewType()
        {
            return typeof(FieldMapsBlazor3D_View);
        }
        private async Task ColumnClicked(string columnClicked)
        {
            await Task.CompletedTask;
        }
        /// <summary>
        /// Every Files change, including the single Reset after a bulk update, recomputes Layers.
        /// </summary>
        private void FilesListChanged(object? sender, ListChangedEventArgs e)
        {
            RebuildLayers();
        }
        /// <summary>
        /// Must run before the scene can load: it creates both file selectors and the layer view
        /// models that the event handlers, LoadScene and Dispose dereference. The two selectors
        /// differ only in their final constructor flag, and only the field selector drives field
        /// changes and file-structure changes.
        /// </summary>
        public void SetField(
            CropRecordsApp app, CropRecordsClientDB.Farm_Desktop farm,
            CropRecordsClientDB.Field? field, bool showFileManagementFunctions
        )
        {
            FieldSelectorViewModel = new FieldFileSelector.FieldFileSelector_ViewModel(
                app, _clientDeviceUser, 
                CropRecordsPCL.TD.TDExtensionHelper.GetSupportedFileTypes(),
                showFileManagementFunctions,
                farm, field,
                true,
                false, false,
                null, true);
            FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged;
            FieldSelectorViewModel.SelectionChanged += FieldSelection_SelectionChanged;
            FieldSelectorViewModel.FileStructureChanged += FieldSelection_FileStructureChanged;
            CaptureSelectorViewModel = new FieldFileSelector.FieldFileSelector_ViewModel(
                app, _clientDeviceUser, 
                CropRecordsPCL.TD.TDExtensionHelper.GetSupportedFileTypes(),
                showFileManagementFunctions,
                farm, field,
                true,
                false, false,
                null, false);
            CaptureSelectorViewModel.SelectionChanged += CaptureSelection_SelectionChanged;
            SelectedLayers = new LayersControlBlazor_ViewModel();
            if (SelectedLayers.Layers is not null)
            {
                CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(SelectedLayers.Layers);
            }
            SelectedLayers.Layers = new BindingList<FieldMaps3DFile>();
            HighlightedLayers = new LayersDetailsControlBlazor_ViewModel();
            HighlightedLayers.Layers = new BindingList<FieldFileSelector.LayersDetailsControlLayerBlazor_ViewModel>();
            _selectedLayers.SelectionChanged += SelectedLayers_SelectionChanged;
            _selectedLayers.SelectionCleared += SelectedLayers_SelectionCleared;
            App = app;
            HeaderText = "3D Field Maps";
            _field = field;
            _farm = farm;
            // Assigning an empty list stores it; no layer set is built unless an elevation grid is
            // already set.
            Layers = new List<(string filePath, uint numericOpacity)>();

            // Administrators always see the button; otherwise the user must be a consultant in
            // their company and that company must hold consultant permission on the farm.
            ShowSetSelectedSwatMapButton = _clientDeviceUser.IsAdministrator ||
                                           (CropRecordsClientDB.Contact_Manager.CompanyContactRole(_clientDeviceUser.Contact, _clientDeviceUser.Contact.Company).IsConsultant &&
                                            CropRecordsClientDB.Company_Manager.CompanyFarmPermission(_clientDeviceUser.Contact.Company, _farm).IsConsultant);
        }

        /// <summary>
        /// When the file structure changes, both selections and Layers are reset so no stale paths
        /// stay in use.
        /// </summary>
        private void FieldSelection_FileStructureChanged(object? sender, EventArgs e)
        {
            FieldSelectorViewModel.SetSelection(new BindingList<FieldMaps3DFile>());
            CaptureSelectorViewModel.SetSelection(new BindingList<FieldMaps3DFile>());
            Layers = new List<(string filePath, uint numericOpacity)>();
        }
        private void SelectedLayers_SelectionCleared(object? sender, EventArgs e)
        {
            FieldSelectorViewModel.SetSelection(new BindingList<FieldMaps3DFile>());
            Layers = new List<(string filePath, uint numericOpacity)>();
        }
        /// <summary>
        /// Raised by an individual layer item: that item is removed from the selected layers, and
        /// the remaining selection is pushed back to the selector and Layers.
        /// </summary>
        private void Item_SelectionChanged(object? sender, EventArgs e)
        {
            SelectedLayers!.Layers!.Remove((FieldMaps3DFile)sender!);
            ApplyLayersControlSelectionChange();
        }
        private void SelectedLayers_SelectionChanged(object? sender, EventArgs e)
        {
            ApplyLayersControlSelectionChange();
        }
        
        /// <summary>
        /// Makes the layers control the source of truth: the field selector is set to match it, and
        /// Layers is rebuilt from it in list order with each item's opacity.
        /// </summary>
        private void ApplyLayersControlSelectionChange()
        {
            FieldSelectorViewModel.SetSelection(SelectedLayers.Layers!);
            var layers = new List<(string filePath, uint numericOpacity)>();
            foreach(FieldMaps3DFile item in SelectedLayers.Layers!)
            {
                layers.Add((item.FilePath!, item.Opacity));
            }
            Layers = layers;
        }
        /// <summary>
        /// Resets every layer list, installs the new grid, and builds a fresh scene and an empty
        /// layer set. ElevationGrid is assigned before ApplyFieldFileSelectionChange, so the Files
        /// reset it causes rebuilds FieldLayers against the new grid.
        /// </summary>
        private void LoadScene(CRUrho3D.CRElevationGrid elevationGrid)
        {
            ViewportSettings = CreateViewportSettings();
            // Clears the current list in place rather than through the Layers setter, so no
            // rebuild runs against the old grid.
            CropRecordsWPF.ViewModelBase_Manager.ClearList(Layers);
            IsFolderPathOwner = FieldSelectorViewModel.FieldTopicIsFolderPathOwner;

            if (SelectedLayers.Layers is not null)
            {
                CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(SelectedLayers.Layers);
            }
            SelectedLayers.Layers = new BindingList<FieldMaps3DFile>();
            HighlightedLayers.Layers = new BindingList<FieldFileSelector.LayersDetailsControlLayerBlazor_ViewModel>();
            ElevationGrid = elevationGrid;
            // An empty selection removes every selected layer and leaves Files empty.
            ApplyFieldFileSelectionChange(new());
            // Loaded directly, without the retry in TryLoadElevationGrid, so an IOException here
            // propagates out of LoadScene.
            var elevationGridCacheItem = new CropRecordsPCL.GIS.MultiKMZExport.GrdFile(elevationGrid.Path, true, "COL_TAB");
            var background = GetSceneBackgroundColor();
            var layerSet = LayerSetCreator.CreateLayerSet(
                LayerCache, Layers,
                ElevationGrid.FarmUtmZone, ElevationGrid.FarmIsNorthernHemisphere,
                elevationGridCacheItem, background
            );
            // Replaces the scene object; the 3D view model receives a scene through its own
            // setter.
            FieldScene = new JalmeDor.Core.Blazor.ValueObjects.FieldViewer3DScene
            {
                FarmUtmZone = ElevationGrid.FarmUtmZone, 
                FarmIsNorthernHemisphere = ElevationGrid.FarmIsNorthernHemisphere,
                ElevationGrid = elevationGridCacheItem
            };
            FieldLayers = layerSet;
        }
        private void CaptureSelection_SelectionChanged(object? sender, EventArgs e)
        {
        }
        private void FieldSelection_SelectionChanged(object? sender, EventArgs e)
        {
            ApplyFieldFileSelectionChange(((FileSelectionEventArgs)e).SelectedFiles);
        }
        /// <summary>
        /// Brings SelectedLayers in line with the selector's list, matching items by exact path
        /// string. Existing items keep their opacity and Apply state, and new items are inserted at
        /// the top. Example: existing [B, C] and selection [A, B] give [A, B]. Files is then
        /// rebuilt to mirror it, and one Reset event recomputes Layers.
        /// </summary>
        private void ApplyFieldFileSelectionChange(List<(string filePath, uint numericOpacity)> selectedFiles)
        {
            // Suspending events stops each Clear and Add from triggering its own RebuildLayers.
            Files.RaiseListChangedEvents = false;
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(Files);
            var removeList = new List<FieldMaps3DFile>();
            foreach (FieldMaps3DFile existingItem in SelectedLayers.Layers!)
            {
                bool found = false;
                foreach ((string filePath, uint numericOpacity) in selectedFiles)
                {
                    if (filePath == existingItem.FilePath)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    removeList.Add(existingItem);
                }
            }
            foreach (var item in removeList)
            {
                SelectedLayers.Layers!.Remove(item); 
            }
            foreach ((string filePath, uint numericOpacity) in selectedFiles)
            {
                bool found = false;
                foreach (FieldMaps3DFile existingItem in SelectedLayers.Layers!)
                {
                    if (filePath == existingItem.FilePath)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    var item = new FieldMaps3DFile();
                    item.FilePath = filePath;
                    item.FileName = Path.GetFileName(filePath); 
                    item.Apply = true;
                    item.Opacity = numericOpacity;
                    item.SelectionChanged += Item_SelectionChanged;
                    // Inserting at index 0 places newly selected files above existing ones; among
                    // several new files, the last in selectedFiles ends up first.
                    SelectedLayers.Layers!.Insert(0, item);
                }
            }
            foreach (FieldMaps3DFile item in SelectedLayers.Layers!)
            {
                Files.Add(item);
            }
            // Events are re-enabled before ResetBindings, because a Reset is raised only while
            // RaiseListChangedEvents is true.
            Files.RaiseListChangedEvents = true;
            Files.ResetBindings();
        }
        /// <summary>
        /// Switching field reloads the scene on that field's standard elevation grid and points the
        /// capture selector at the same farm and field.
        /// </summary>
        private void FieldSelection_SelectedFieldChanged(object? sender, EventArgs e)
        {
            _farm = FieldSelectorViewModel.SelectedFarm!;
            _field = FieldSelectorViewModel.SelectedField;
            var elevationGrid = GetStandardElevationGrid();
            LoadScene(elevationGrid);
            CaptureSelectorViewModel.SelectedFarm = _farm;
            CaptureSelectorViewModel.SelectedField = _field;
        }

        /// <summary>
        /// Blocks on the async field topic lookup. A null field, or a topic that does not own its
        /// folder, leaves the path empty. Otherwise MobileApp is tried before MapsData, and
        /// whatever path results goes into the grid with the farm's UTM zone.
        /// </summary>
        private DalbeZo.Views.CRUrho3D.CRElevationGrid GetStandardElevationGrid()
        {
            var elevationPath = string.Empty;
            var gkFieldTopic = _field is null ? null : CropRecordsClientDB.FieldManager.GKFieldTopic(_field, _farm, _clientDeviceUser!).GetAwaiter().GetResult();

            if (gkFieldTopic is not null && gkFieldTopic.FolderPathOwner) // Look in the field topic's map folders
            {
                elevationPath = GetElevationPath(gkFieldTopic,"MobileApp");
                if (string.IsNullOrWhiteSpace(elevationPath))
                {
                    elevationPath = GetElevationPath(gkFieldTopic, "MapsData");
                }
            }

            return new DalbeZo.Views.CRUrho3D.CRElevationGrid(elevationPath,
                CropRecordsClientDB.Farm_Manager.GetUTMZoneNumber(_farm),
                CropRecordsClientDB.Farm_Manager.GetUTMZoneNS(_farm) == "N");
        }

        /// <summary>
        /// Returns the .grd path in the given subfolder only when its .col_tab and .gdw companions
        /// also exist. Elevation is preferred over Lidar, and an empty string is returned when
        /// neither complete set is found.
        /// </summary>
        private static string GetElevationPath(CropRecordsClientDB.FileSyncTopicDesktop gkFieldTopic, string subFolder)
        {
            var elevationPath = string.Empty;
            var filePath = Path.Combine(gkFieldTopic.FolderPath!.ToString(), subFolder);
            if (File.Exists(Path.Combine(filePath, "Elevation.grd")) && File.Exists(Path.Combine(filePath, "Elevation.col_tab")) && File.Exists(Path.Combine(filePath, "Elevation.gdw")))
            {
                elevationPath = Path.Combine(filePath, "Elevation.grd");
            }
            else if (File.Exists(Path.Combine(filePath, "Lidar.grd")) && File.Exists(Path.Combine(filePath, "Lidar.col_tab")) && File.Exists(Path.Combine(filePath, "Lidar.gdw")))
            {
                elevationPath = Path.Combine(filePath, "Lidar.grd");
            }

            return elevationPath;
        }
        public ICommand ReloadCommand => new CropRecordsWPF.DelegateCommand(RebuildLayers);
        /// <summary>
        /// Takes only items with Apply set, in Files order, and assigns the list through Layers so
        /// FieldLayers is rebuilt.
        /// </summary>
        private void RebuildLayers()
        {
            var layers = new List<(string filePath, uint numericOpacity)>();
            foreach (var item in Files)
            {
                if (item.Apply)
                {
                    layers.Add((item.FilePath!, item.Opacity));
                }
            }
            Layers = layers;
        }
        #endregion

        #region Events

        /// <summary>
        /// Sets the stop flag first so the sampler thread makes no further dispatched calls. It
        /// then unsubscribes from and disposes both selectors, starts the 3D view model's async
        /// disposal, and clears the layer cache.
        /// </summary>
        public override void Dispose()
        {
            _samplerStopped = true;
            if (FieldSelectorViewModel is not null)
            {
                FieldSelectorViewModel.SelectedFieldChanged -= FieldSelection_SelectedFieldChanged;
                FieldSelectorViewModel.SelectionChanged -= FieldSelection_SelectionChanged;
                FieldSelectorViewModel.FileStructureChanged -= FieldSelection_FileStructureChanged;
                FieldSelectorViewModel.Dispose();
            }
            if (CaptureSelectorViewModel is not null)
            {
                CaptureSelectorViewModel.SelectionChanged -= CaptureSelection_SelectionChanged;
                CaptureSelectorViewModel.Dispose();
            }
            if (SceneFieldViewer3DViewModel is not null)
            {
                Task.Run(async () => {
                    await SceneFieldViewer3DViewModel.DisposeAsync();
                });
            }
            FilesListColumnConfiguration.Dispose();
            _layerCache.Clear();
            _selectedLayers.Dispose();
            _highlightedLayers.Dispose();
            base.Dispose();
        }
        #endregion
        /// <summary>
        /// Goes through BackgroundColor, so the colour is saved and the viewport rebuilt.
        /// </summary>
        private async Task ColorClicked(string color)
        {
            BackgroundColor = color;
            await Task.CompletedTask;
        }
        /// <summary>
        /// Tolerant counterpart to SKColor.Parse, used when building layer sets: an unparseable
        /// colour string becomes black instead of throwing.
        /// </summary>
        private SkiaSharp.SKColor GetSceneBackgroundColor()
        {
            if (!SkiaSharp.SKColor.TryParse(_backgroundColor, out SkiaSharp.SKColor background))
            {
                background = SkiaSharp.SKColors.Black;
            }
            return background;
        }

    }
}
