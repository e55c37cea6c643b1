/*
 * Drives the lidar step of the SWAT maps workflow: a boundary shapefile dropped onto a text box is
 * turned into a WKT polygon from its GPS bounding box, the server is asked for the lidar tiles
 * covering it, and the results are shown in bindable tile lists. Load must run first, because it
 * stores the shared SWATMapsWorkFlowState that later steps read, and it fills the option lists
 * whose defaults are applied through the property setters. Each option setter and the
 * BoundaryShapefile setter calls searchTiles. searchTiles does nothing while no shapefile is set,
 * and otherwise blocks on getLidarTilesGivenWKTAsync, which fills _TilesFromWeb. searchTiles then
 * copies those tiles into CompleteListOfTiles and, through the filter, into GridTiles.
 */
using DalbeZo.Views.FieldFileSelector;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using GongSolutions.Wpf.DragDrop;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CropRecordsPCL.SwatMaps.WorkFlow;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [SRDITransient]
    public class SWATMapsWorkFlowLidar : SWATMapsWorkFlowBase, IDropTarget
    {
        private ILogger<SWATMapsWorkFlowLidar> _logger;
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _serverConnection;
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Set only by Load. searchTiles, Drop and UpdateStatusMessage read the field folder path,
        /// status and generator from it, so these must not run before Load.
        /// </summary>
        private SWATMapsWorkFlowState _state;
        /// <summary>
        /// Filled by getLidarTilesGivenWKTAsync on a thread-pool thread and read by searchTiles
        /// only after the blocking Wait returns, so the two never touch it at the same time.
        /// </summary>
        private System.Collections.Generic.List<Tile_V2> _TilesFromWeb;
        public BindingList<string> FileTypeList { get; set; }
        public BindingList<int> AllowableMaxDownloadSizesList { get; set; }
        public BindingList<string> PossiblePaddingSizesInMetersList { get; set; }
        public BindingList<string> PossibleWholeTileResponsesList { get; set; }
        public BindingList<Tile_V2> GridTiles { get; set; }
        public bool AllowCroppedTiles { get { return _allowCroppedTiles; } }

        /// <summary>
        /// Creates every list empty. Nothing is added and no selection is made until Load runs.
        /// </summary>
        public SWATMapsWorkFlowLidar(ILogger<SWATMapsWorkFlowLidar> logger, ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, IServiceProvider serviceProvider)
        {
            _logger = logger;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _serviceProvider = serviceProvider;
            FileTypeList = new BindingList<string>();
            AllowableMaxDownloadSizesList = new BindingList<int>();
            PossiblePaddingSizesInMetersList = new BindingList<string>();
            PossibleWholeTileResponsesList = new BindingList<string>();
            GridTiles = new BindingList<Tile_V2>();
            _TilesFromWeb = new System.Collections.Generic.List<Tile_V2>();
        }

        /// <summary>
        /// The entries follow a "TYPE-description" pattern. Index 12 is the last of the thirteen
        /// entries, "ANY-Any File Extension", so that becomes the default choice.
        /// </summary>
        private void LoadFileTypeList()
        {
            FileTypeList.Add("TIF-Colour DSM GeoTIFF");
            FileTypeList.Add("TIF-ColourHillshade DSM GeoTIFF");
            FileTypeList.Add("TIF-Hillshade DSM GeoTIFF");
            FileTypeList.Add("TIF-Plain DSM GeoTIFF");
            FileTypeList.Add("TIF-Aspect DTM GeoTIFF");
            FileTypeList.Add("TIF-Colour DTM GeoTIFF");
            FileTypeList.Add("TIF-Colour Hillshade DTM GeoTIFF");
            FileTypeList.Add("TIF-Plain DTM GeoTIFF");
            FileTypeList.Add("TIF-Hillshade DTM GeoTIFF");
            FileTypeList.Add("TIF-Slope DTM GeoTIFF");
            FileTypeList.Add("LAS-Point Data");
            FileTypeList.Add("LAZ-Point Data");
            FileTypeList.Add("ANY-Any File Extension");
            // Assigning the setter also triggers UpdateTilesBecauseFilterConditionsHaveChanged and
            // searchTiles. During Load, BoundaryShapefile is still empty, so the search returns at
            // once.
            SelectedFileType = FileTypeList.ElementAt(12);
        }

        private void LoadPossiblePaddingSizesInMetersList()
        {
            PossiblePaddingSizesInMetersList.Add("1");
            PossiblePaddingSizesInMetersList.Add("5");
            PossiblePaddingSizesInMetersList.Add("10");
            PossiblePaddingSizesInMetersList.Add("50");
            PossiblePaddingSizesInMetersList.Add("100");
            PossiblePaddingSizesInMetersList.Add("150");
            PossiblePaddingSizesInMetersList.Add("200");
            PossiblePaddingSizesInMetersList.Add("300");
            PossiblePaddingSizesInMetersList.Add("500");
            // Index 5 selects "150". The values are kept as strings because they are pasted
            // directly into cropped file names, for example "tile.tif.Cropped.150.tif".
            SelectedPaddingSizeInMeters = PossiblePaddingSizesInMetersList.ElementAt(5);
        }

        /// <summary>
        /// The values are megabytes and are compared against each tile's byte size divided by
        /// 1,000,000.
        /// </summary>
        private void LoadAllowableMaxDownloadSizesList()
        {
            AllowableMaxDownloadSizesList.Add(100); //MB
            AllowableMaxDownloadSizesList.Add(200); //MB
            AllowableMaxDownloadSizesList.Add(300); //MB
            AllowableMaxDownloadSizesList.Add(400); //MB
            AllowableMaxDownloadSizesList.Add(500); //MB
            AllowableMaxDownloadSizesList.Add(1000); //MB
            AllowableMaxDownloadSizesList.Add(1200); //MB
            AllowableMaxDownloadSizesList.Add(1400); //MB
            AllowableMaxDownloadSizesList.Add(1500); //MB
            AllowableMaxDownloadSizesList.Add(99999); //Unlimited
            // Index 4 selects 500 MB as the default limit.
            SelectedMaxDownloadSize = AllowableMaxDownloadSizesList.ElementAt(4);
        }

        private void LoadPossibleWholeTileResponsesList()
        {
            PossibleWholeTileResponsesList.Add("Yes");
            PossibleWholeTileResponsesList.Add("No");
            // Selecting "Yes" by default also collapses the padding controls and turns
            // ADMS-friendly tiles off, through the setter's side effects.
            SelectedWholeTileResponseYesOrNo = PossibleWholeTileResponsesList.ElementAt(0);
        }
        /// <summary>
        /// Stores the state and parent window before anything else, because the default selections
        /// made inside the UI-thread block run setters that read _state. The lists are filled on
        /// the UI thread because they are BindingLists, which may be bound to controls.
        /// </summary>
        public void Load(SWATMapsWorkFlowState state, Window parentWindow)
        {
            _state = state;
            ParentWindow = parentWindow;

            RunOnUIThread(() =>
            {
                LoadFileTypeList();
                LoadPossiblePaddingSizesInMetersList();
                LoadAllowableMaxDownloadSizesList();
                LoadPossibleWholeTileResponsesList();
                UpdateStatusMessage("Lidar Ready.");
            });

            
        }

        /// <summary>
        /// Decides the drop cursor for each drag. A drag is only accepted over an enabled, visible
        /// TextBox; every other target gets None.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            if (dropInfo.VisualTarget is TextBox target &&
                target.IsEnabled &&
                target.IsVisible)
            {
                if (dropInfo.Data is FileSystemNode node) // from FieldFileSelector control
                {
                    // A folder from the field file selector cannot be used as a boundary, so
                    // directories are refused outright.
                    if (node.IsDirectory)
                    {
                        dropInfo.Effects = DragDropEffects.None;
                    }
                    else
                    {
                        var ext = Path.GetExtension(node.FilePath);

                        if (ext != null && ext.ToLower().Equals(ext.ToLower()))
                        {
                            dropInfo.Effects = DragDropEffects.Copy;
                        }
                        else
                        {
                            dropInfo.Effects = DragDropEffects.None;
                        }
                    }
                }
                else if (dropInfo.Data is DataObject data && data.ContainsFileDropList())
                {
                    // The item list is materialised from the drop list so it can be checked for
                    // both the extension and the count.
                    var items = data.GetFileDropList().Cast<string>();

                    // The drop is accepted only when there is exactly one item and it is a .shp
                    // file. For example, dropping two .shp files gives a Count of 2, so the effect
                    // is None.
                    dropInfo.Effects = items.Any(item =>
                    {
                        var ext = Path.GetExtension(item);
                        // Only a shapefile is accepted from an OS file drop.
                        return ext != null && ext.ToLower().Equals(".shp");
                    }) && items.Count() == 1 ?
                        DragDropEffects.Copy :
                        DragDropEffects.None;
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
        /// Performs the drop that DragOver allowed. The same TextBox conditions are checked again,
        /// so a drop on any other target is ignored.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            if (dropInfo.VisualTarget is TextBox target &&
                target.IsEnabled &&
                target.IsVisible)
            {
                if (dropInfo.Data is FileSystemNode node) // from FieldFileSelector control
                {
                    // Shows the path relative to the field folder, then hands it on. Setting
                    // BoundaryShapefile there starts a tile search immediately.
                    target.Text = GetSubPath(node.FilePath, _state.FieldSelectorViewModel.GKFieldFolderPath);
                    DragDropOccurred(target.Text);
                }
                else if (dropInfo.Data is DataObject data && data.ContainsFileDropList())
                {
                    // For an OS drop, only the first file is used. DragOver has already limited
                    // such drops to a single .shp file.
                    target.Text = GetSubPath(data.GetFileDropList()[0], _state.FieldSelectorViewModel.GKFieldFolderPath);
                    DragDropOccurred(target.Text);
                }
            }
        }

        /// <summary>
        /// Virtual so a derived workflow can react to the dropped reference differently. Here it
        /// feeds the boundary setter, which runs searchTiles.
        /// </summary>
        public virtual void DragDropOccurred(string externalReference)
        {
            BoundaryShapefile = externalReference;
        }

        /// <summary>
        /// Removes the field folder prefix and one leading backslash. For example,
        /// "C:\Fields\A\boundary.shp" with folder "C:\Fields\A" becomes "\boundary.shp" and then
        /// "boundary.shp". When basePath is null, the path is returned unchanged.
        /// </summary>
        private string GetSubPath(string path, string? basePath)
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

        /// <summary>
        /// Starts collapsed. searchTiles shows the grid only when at least one filtered tile is
        /// found.
        /// </summary>
        private Visibility _gridTilesVisibility = Visibility.Collapsed;  
        public Visibility GridTilesVisibility
        {
            get { return _gridTilesVisibility; }
            set
            {
                _gridTilesVisibility = value;
                RaisePropertyChanged("GridTilesVisibility");
            }
        }

        /// <summary>
        /// Toggled by SelectedWholeTileResponseYesOrNo: it is visible for "No", when tiles are
        /// cropped with padding, and collapsed for "Yes".
        /// </summary>
        private Visibility _paddingVisibility = Visibility.Collapsed;
        public Visibility PaddingVisibility
        {
            get { return _paddingVisibility; }
            set
            {
                _paddingVisibility = value;
                RaisePropertyChanged("PaddingVisibility");
            }
        }

        private Visibility _partialTileRequestedVisibility = Visibility.Collapsed;
        public Visibility PartialTileRequestedVisibility
        {
            get { return _partialTileRequestedVisibility; }
            set
            {
                _partialTileRequestedVisibility = value;
                RaisePropertyChanged("PartialTileRequestedVisibility");
            }
        }

        /// <summary>
        /// Holds the shapefile path relative to the field folder. The empty default makes
        /// searchTiles return without doing anything.
        /// </summary>
        private string _boundaryShapefile = string.Empty;
        public string BoundaryShapefile
        {
            get
            {
                return _boundaryShapefile;
            }
            set
            {
                // The field is stored before the search, because searchTiles reads
                // BoundaryShapefile to locate and load the shapefile.
                _boundaryShapefile = value;
                searchTiles();
                RaisePropertyChanged("BoundaryShapefile");
            }
        }
        /// <summary>
        /// Passed to each Tile_V2 and used in the server request. SelectedWholeTileResponseYesOrNo
        /// overwrites it through the field.
        /// </summary>
        private bool _generateADMSFriendlyTiles = true;
        public bool GenerateADMSFriendlyTiles
        {
            get
            {
                return _generateADMSFriendlyTiles;
            }
            set
            {
                _generateADMSFriendlyTiles = value;
                RaisePropertyChanged("GenerateADMSFriendlyTiles");

                searchTiles();
            }
        }
        /// <summary>
        /// Holds every tile returned by the last search, unfiltered. GridTiles is rebuilt from it
        /// whenever the filters change.
        /// </summary>
        private ObservableCollection<Tile_V2> _completeListOfTiles = new ObservableCollection<Tile_V2>();
        public ObservableCollection<Tile_V2> CompleteListOfTiles
        {
            get
            {
                return _completeListOfTiles;
            }
            set
            {
                _completeListOfTiles = value;
                RaisePropertyChanged("CompleteListOfTiles");
            }
        }
        /// <summary>
        /// Only the exact strings "Yes" and "No" have meaning here. Any value other than "Yes"
        /// takes the "No" branch.
        /// </summary>
        private string _selectedWholeTileResponseYesOrNo = string.Empty;
        public string SelectedWholeTileResponseYesOrNo
        {
            get
            {
                return _selectedWholeTileResponseYesOrNo;
            }
            set
            {
                _selectedWholeTileResponseYesOrNo = value;

                if (_selectedWholeTileResponseYesOrNo == "Yes")
                {
                    PaddingVisibility = Visibility.Collapsed;
                    PartialTileRequestedVisibility = Visibility.Collapsed;
                    // Writes the backing field instead of the GenerateADMSFriendlyTiles setter, so
                    // the search runs once at the end rather than twice. The manual change
                    // notification on the next lines keeps bindings current.
                    _generateADMSFriendlyTiles = false;
                }
                else
                {
                    PaddingVisibility = Visibility.Visible;
                    PartialTileRequestedVisibility = Visibility.Visible;
                    _generateADMSFriendlyTiles = true;
                }

                RaisePropertyChanged("SelectedWholeTileResponseYesOrNo");
                RaisePropertyChanged("GenerateADMSFriendlyTiles");

                searchTiles();
            }
        }

        /// <summary>
        /// int.MinValue marks "not chosen yet" until Load selects 500.
        /// </summary>
        private int _selectedMaxDownloadSize = int.MinValue;
        public int SelectedMaxDownloadSize
        {
            get
            {
                return _selectedMaxDownloadSize;
            }
            set
            {
                _selectedMaxDownloadSize = value;
                // GridTiles is refiltered from the existing tiles first, and then searchTiles
                // fetches fresh results, because the size limit changes each tile's status text.
                UpdateTilesBecauseFilterConditionsHaveChanged();
                RaisePropertyChanged("SelectedMaxDownloadSize");

                searchTiles();
            }
        }

        /// <summary>
        /// No code here sets this to true. While it is false, a "Yes" answer always yields the
        /// whole-tile status, and allowPartialTilesWithin stays false.
        /// </summary>
        private bool _allowCroppedTiles = false;

        private string _selectedFileType = string.Empty;
        public string SelectedFileType
        {
            get
            {
                return _selectedFileType;
            }
            set
            {
                _selectedFileType = value;
                // Refilters the current tiles before the new search. The filter currently accepts
                // every tile, so the visible change comes from searchTiles.
                UpdateTilesBecauseFilterConditionsHaveChanged();
                RaisePropertyChanged("SelectedFileType");

                searchTiles();
            }
        }

        private string _selectedPaddingSizeInMeters = string.Empty;
        public string SelectedPaddingSizeInMeters
        {
            get
            {
                return _selectedPaddingSizeInMeters;
            }
            set
            {
                // The padding size is baked into each tile's cropped file name and Load call, so
                // changing it must trigger a new search.
                _selectedPaddingSizeInMeters = value;
                RaisePropertyChanged("SelectedPaddingSizeInMeters");

                searchTiles();
            }
        }

        /// <summary>
        /// Runs on the caller's thread and blocks until the server reply has been processed. Any
        /// exception, including one rethrown from the fetch, ends in a message box instead of
        /// propagating.
        /// </summary>
        public void searchTiles()
        {
            try
            {
                SwatMapsGenerator swatMapsGenerator = _state.SwatMapsGenerator;

                // An empty path means no shapefile has been dropped yet, which is the normal state
                // during Load, so the method returns without a message.
                if (BoundaryShapefile == "")
                {
                    //Do nothing.
                    return;
                }
                else if (BoundaryShapefile == null)
                {
                    RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, "Please drag a shapefile into the top box of the form so I can figure out what region we are working with.", "Information", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK));
                    return;
                }

                // The path is joined with a backslash. When the file is not found, nothing happens
                // and the previous tiles stay on screen.
                if (File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + BoundaryShapefile))
                {
                    ShapeFile gisShapeFileBoundary = ShapeFile.LoadShapeFile($"{_state.FieldSelectorViewModel.GKFieldFolderPath}\\{BoundaryShapefile}", null);
                    double yMin = gisShapeFileBoundary.YminGPS;
                    double xMin = gisShapeFileBoundary.XminGPS;
                    double yMax = gisShapeFileBoundary.YmaxGPS;
                    double xMax = gisShapeFileBoundary.XmaxGPS;

                    // Builds a square polygon from the shapefile's GPS bounding box, so the server
                    // is searched over the whole rectangle and not just the exact boundary shape.
                    string wktPLUS1MeterCropWhichShouldCreateWholeFiles = CropRecordsPCL.Helper.SimpleWKT.DoubleWrapThisWKTPolygon(CropRecordsPCL.Helper.SimpleWKT.WKTSquare(yMin, xMin, yMax, xMax));

                    // Task.Run keeps the awaited call off the UI thread's synchronisation context,
                    // and Wait blocks until it finishes. A failure therefore arrives here as an
                    // AggregateException, and its message is what the catch below shows.
                    Task.Run(() => getLidarTilesGivenWKTAsync(_clientDeviceUser, wktPLUS1MeterCropWhichShouldCreateWholeFiles, _generateADMSFriendlyTiles)).Wait();

                    // Both lists are cleared together, so that CompleteListOfTiles and GridTiles
                    // always describe the same search.
                    CompleteListOfTiles.Clear();
                    GridTiles.Clear();

                    foreach (Tile_V2 ourTile in _TilesFromWeb)
                    {
                        CompleteListOfTiles.Add(ourTile);

                        if (ShouldThisGridBeVisibleAccordingToTheCurrentFilterConditions(ourTile))
                        {
                            GridTiles.Add(ourTile);
                        }
                    }

                    // Shows the grid only when at least one tile passes the filter. With zero
                    // tiles the grid collapses instead of showing an empty table.
                    if (GridTiles.Count > 0)
                    {
                        TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + $"Some filtered tiles returned({GridTiles.Count}) - Making GridTiles Visible.");
                        GridTilesVisibility = Visibility.Visible;
                    }
                    else
                    {
                        TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + $"Zero filtered tiles returned - collapsing GridTiles.");
                        GridTilesVisibility = Visibility.Collapsed;
                    }

                    UpdateStatusMessage($"Done requesting the lidar search.");

                    // Sorting happens after the visibility change. The order of the bound list is
                    // only final once this call returns.
                    CropRecordsWPF.Helper.BindingListHelper.Sort(GridTiles);
                }
            }
            catch (Exception ex)
            {
                RunOnUIThread(() => Helper.Dialog.showMessageBox(ParentWindow, "Error-AFG44FA7WmzA47b7qnV5 " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK));
                return;
            }
        }

        /// <summary>
        /// Refilters GridTiles from CompleteListOfTiles without contacting the server. Option
        /// setters call it before their own searchTiles.
        /// </summary>
        public void UpdateTilesBecauseFilterConditionsHaveChanged()
        {
            
            if (GridTiles != null)
            {
                GridTiles.Clear();

                foreach (Tile_V2 ourTile in CompleteListOfTiles)
                {
                    if (ShouldThisGridBeVisibleAccordingToTheCurrentFilterConditions(ourTile))
                    {
                        GridTiles.Add(ourTile);
                    }
                }
            }
        }

        /// <summary>
        /// Every tile currently passes this check, so GridTiles always mirrors CompleteListOfTiles.
        /// </summary>
        public bool ShouldThisGridBeVisibleAccordingToTheCurrentFilterConditions(Tile_V2 tile)
        {
            //NOTE: Currently there are no filter conditions for the lidar downloader.
            return true;
        }

        /// <summary>
        /// Turns each server row into a Tile_V2 with a download status, a size status and a crop
        /// flag, all derived from the current selections.
        /// </summary>
        private async Task getLidarTilesGivenWKTAsync(ClientDeviceUser cdu, string wkt, bool generateADMSFriendlyTiles = false)
        {
            try
            {
                // When the request returns Errors or null, _TilesFromWeb is cleared, so
                // searchTiles rebuilds an empty grid. A failed request is logged and passed on
                // to searchTiles.
                GetLidarTilesGivenWKT_V2ResultDTO Row = await GetLidarTilesGivenWKT_V2Request.GetLidarTilesGivenWKT_V2(_serverConnection, wkt, GenerateADMSFriendlyTiles).ConfigureAwait(false);

                // The list is cleared only after the request returns, so a thrown request
                // exception leaves the previous tiles in place.
                _TilesFromWeb.Clear();

                if (Row == null || Row.Errors)
                {
                    TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": Row.Errors is true: " + Row?.ErrorMessage + ".");
                }
                else
                {
                    TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + $"Rows found: {Row.Tiles.Count}.");

                    foreach (ServerSync_Lidar_GetLidarTilesGivenWKT_Tile_Result_V2 ourRow in Row.Tiles)
                    {
                        TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": Adding " + ourRow.filepath__text + ".");

                        string statusMessage = "Not Started.";

                        string tileSizeStatus = string.Empty;

                        // With "Yes", a tile is only marked too large if it exceeds the limit and
                        // cropping is allowed. With "No", every tile is marked cropped.
                        if (SelectedWholeTileResponseYesOrNo == "Yes")
                        {
                            if (ourRow.filesize__bigint / 1000000L > SelectedMaxDownloadSize && _allowCroppedTiles == true)
                            {
                                tileSizeStatus = "Tile too large - will be cropped.";
                            }
                            else
                            {
                                tileSizeStatus = "Whole tile will be downloaded.";
                            }
                        }
                        else
                        {
                            tileSizeStatus = "Tile will be cropped.";
                        }

                        if (SelectedWholeTileResponseYesOrNo == "Yes" && tileSizeStatus == "Whole tile will be downloaded.")
                        {
                            // The whole-tile file name is the last segment after the final '/'.
                            // For example, "lidar/2020/tile_A.tif" is looked for as "tile_A.tif"
                            // in the field folder.
                            if (File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + CropRecordsPCL.Helper.SimpleRegex.firstGroupMatchJustLikeInPerl(ourRow.filepath__text, @".*/(.*?)$")))
                            {
                                statusMessage = "Already downloaded.";
                            }
                        }
                        else
                        {
                            // The first pattern takes the whole last segment, extension included.
                            // The second takes the text after its last dot. So
                            // "lidar/2020/tile_A.tif" with padding 150 becomes
                            // "tile_A.tif.Cropped.150.tif".
                            string fileNameRegEx = CropRecordsPCL.Helper.SimpleRegex.firstGroupMatchJustLikeInPerl(ourRow.filepath__text, @".*\/(.*?)$");
                            string fileExtRegEx = CropRecordsPCL.Helper.SimpleRegex.firstGroupMatchJustLikeInPerl(ourRow.filepath__text, @".*\/.*\.(.*?)$");

                            string fileName = fileNameRegEx + ".Cropped." + SelectedPaddingSizeInMeters + "." + fileExtRegEx;

                            TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + "Looking for pre-existing file '" + fileName + "'.");

                            if (File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + fileName))
                            {
                                statusMessage = "Already downloaded.";
                            }
                        }

                        // The division is integer division before the conversion to double, so
                        // sizes are truncated to whole megabytes. For example, 500,900,000 bytes
                        // gives 500, which does not exceed a 500 limit.
                        double fileSize = ourRow.filesize__bigint / 1000000L;
                        bool doesThisFileSizeExceedMBLimit = false;

                        if (fileSize > SelectedMaxDownloadSize)
                        {
                            doesThisFileSizeExceedMBLimit = true;
                        }

                        TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + $"Adding Filepath__text {ourRow.filepath__text} doesThisFileSizeExceedMBLimit = {doesThisFileSizeExceedMBLimit}.");

                        bool allowPartialTilesWithin = false;

                        // A partial tile is only permitted when cropping is enabled and at least
                        // one of the three cropping reasons applies.
                        if (_allowCroppedTiles == true)
                        {
                            if (doesThisFileSizeExceedMBLimit || SelectedWholeTileResponseYesOrNo == "No" || tileSizeStatus == "Tile will be cropped.")
                            {
                                allowPartialTilesWithin = true;
                            }
                        }

                        // A fresh Tile_V2 is resolved from the service provider for each row.
                        // GetRequiredService throws if none is registered, and the catch below
                        // logs that error and rethrows it.
                        Tile_V2 ourTile = _serviceProvider.GetRequiredService<Tile_V2>();
                        ourTile.Load(ourRow, _state.FieldSelectorViewModel.GKFieldFolderPath, BoundaryShapefile, statusMessage, SelectedPaddingSizeInMeters, tileSizeStatus, allowPartialTilesWithin, generateADMSFriendlyTiles);
                        _TilesFromWeb.Add(ourTile);

                        TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": Added tile " + ourRow.filepath__text + ".");

                    }
                }

                TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": break.");
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown, so searchTiles receives it and shows the
                // message box.
                string errorMsg = TimeStamped.StringMessage(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": Error 32NaU398LoBHPV5G72NH: " + ex.Message + ". StackTrace = " + ex.StackTrace);
                _logger?.LogError(errorMsg);
                throw;
            }
        }

        /// <summary>
        /// The status text is written into the shared workflow state, so _state must already be set
        /// by Load.
        /// </summary>
        private void UpdateStatusMessage(string statusMessage)
        {
            _state.Status.StatusMessage = statusMessage;
        }

        /// <summary>
        /// The grids are rebuilt inside searchTiles and
        /// UpdateTilesBecauseFilterConditionsHaveChanged, so this base-class hook does nothing
        /// here.
        /// </summary>
        protected override void ClearGrids()
        {
        }
    }
}
