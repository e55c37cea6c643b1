/*
 * Holds the state behind a WPF map control: a viewport, downloaded background tiles, land-location
 * polygons fetched from a server, user map layers and markers. All of these are merged into the
 * single AllItems composite collection in a fixed order: image tiles, then land locations, then
 * one container per layer in MapLayers order, then markers. Pan, zoom, canvas-size and positioning
 * calls update the shared viewport and then call ReloadLoadTiles, which refetches the visible
 * tiles and then the land locations. Every item it creates is built around the same viewport. Tile
 * and land-location results are added back through a scheduler captured from the calling thread,
 * so these entry points must be called on a thread that has a synchronization context.
 */
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.WKT;
using CropRecordsPCL.LandLocations;
using CropRecordsPCL.Maps;
using CropRecordsPCL.TD;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace DalbeZo.Maps
{
    [SRDITransient]
    public class CropRecordsMapControl2_ViewModel : ViewModelBaseWPF, IMapsCallbacks
    {
        /// <summary>
        /// Shared by every map item this view model creates (tiles, markers, overlays, polygons),
        /// so they all position against the same center, zoom and canvas size.
        /// </summary>
        private MapControl2_ViewPort viewPort = new MapControl2_ViewPort();

        private readonly IMapTileDownloader _mapTileDownloader;
        private readonly SynchronizationContext _syncContext;

        public delegate void CanvasLoadedEventHandler();
        public event CanvasLoadedEventHandler OnCanvasLoaded;

        /// <summary>
        /// Queried on a thread-pool task in ReloadLegalLandLocations; its results are applied back
        /// on the captured context.
        /// </summary>
        private CRLandLocationsServer crLandLocationsServer = new CRLandLocationsServer(false);

        #region Public Properties
        public bool ShowDebugTools
        {
            get { return _showDebugTools; }
            set
            {
                _showDebugTools = value;
                RaisePropertyChanged("ShowDebugTools");
            }
        }

        /// <summary>
        /// Read-only here; the change notification comes from ViewPort_PropertyChanged when the
        /// viewport's own Zoom changes.
        /// </summary>
        public int Zoom
        {
            get
            {
                return viewPort.Zoom;
            }
        }

        public string StatusTrayText
        {
            get
            {
                return viewPort.StatusTrayText;
            }
        }

        /// <summary>
        /// Emptied and refilled on every ReloadLoadTiles that passes its canvas and center checks.
        /// </summary>
        public ObservableCollection<MapControl2_MapItem_ImageTile> ImageTiles { get; set; } = new ObservableCollection<MapControl2_MapItem_ImageTile>();

        /// <summary>
        /// Each polygon is matched to server results by its LandLocation string, so that string
        /// acts as its key when adding and removing.
        /// </summary>
        public ObservableCollection<MapControl2_MapItem_LandLocation> LandLocationPolygons { get; set; } = new ObservableCollection<MapControl2_MapItem_LandLocation>();

        /// <summary>
        /// Only ItemAdded and ItemChanged are handled in Markers_ListChanged; an addition creates a
        /// marker item in MarkerItems.
        /// </summary>
        public BindingList<CRMap_Marker> Markers { get; set; } = new BindingList<CRMap_Marker>();

        public bool ShowLayersViewer
        {
            get { return _showLayersViewer; }
            set
            {
                _showLayersViewer = value;
                RaisePropertyChanged("ShowLayersViewer");
            }
        }

        public bool ShowTileDetails
        {
            get { return _showTileDetails; }
            set
            {
                _showTileDetails = value;
                RaisePropertyChanged("ShowTileDetails");
            }
        }

        public bool ShowLandLocations
        {
            get { return _showLandLocations; }
            set
            {
                _showLandLocations = value;
                RaisePropertyChanged("ShowLandLocations");
            }
        }

        public bool ShowTray
        {
            get { return _showTray; }
            set
            {
                _showTray = value;
                RaisePropertyChanged("ShowTray");
            }
        }

        /// <summary>
        /// Each layer's MapItems gets its own CollectionContainer in AllItems, placed in the same
        /// order as this list by RefreshAllItems.
        /// </summary>
        public BindingList<CRMapLayer> MapLayers { get; set; } = new BindingList<CRMapLayer>();

        public ObservableCollection<MapControl2_MapItem> MarkerItems { get; set; } = new ObservableCollection<MapControl2_MapItem>();

        /// <summary>
        /// Container order is tiles, land locations, layers, markers; layer containers are always
        /// inserted after the land-locations container, so the marker container stays last.
        /// </summary>
        public CompositeCollection AllItems { get; set; } = new CompositeCollection();

        public string CursorLatLon
        {
            get { return _cursorLatLon; }
            set
            {
                _cursorLatLon = value;
                RaisePropertyChanged("CursorLatLon");
            }
        }

        /// <summary>
        /// Lets RefreshAllItems reuse a layer's existing container instead of creating a new one on
        /// every list change.
        /// </summary>
        private Dictionary<CRMapLayer, CollectionContainer> mapLayerItemsDictionary = new Dictionary<CRMapLayer, CollectionContainer>();

        /// <summary>
        /// Serializes RefreshAllItems so two refreshes cannot interleave their AllItems edits.
        /// </summary>
        private object ccLock = new object();
        /// <summary>
        /// Containers placed by the previous RefreshAllItems; a container in here but missing from
        /// the next pass belongs to a removed layer.
        /// </summary>
        private Collection<CollectionContainer> previousCollectionContainers = new Collection<CollectionContainer>();

        private bool _showDebugTools;
        private string _cursorLatLon = "";
        private bool _showLayersViewer;
        private bool _showTileDetails;
        private bool _showLandLocations;
        private bool _showTray;
        private CollectionContainer _imageTilesCollectionContainer;
        private CollectionContainer _landLocationsCollectionContainer;
        /// <summary>
        /// Makes sure OnCanvasLoaded is raised only on the first CanvasSizeChanged call.
        /// </summary>
        private bool canvasSizeChangedCalled;
        /// <summary>
        /// Incremented on each tile reload. Each pending tile callback compares its captured value
        /// with this one and drops its tile once a newer reload has started.
        /// </summary>
        private int tileLoadGeneration;

        /// <summary>
        /// Set by ReloadLoadTiles and left null when the canvas or center is not ready, which makes
        /// ReloadLegalLandLocations skip its server query.
        /// </summary>
        CRTilePosition topLeftTilePosition;
        CRTilePosition bottomRightTilePosition;
        #endregion

        /// <summary>
        /// The order of the three AllItems.Add calls sets the base layering that RefreshAllItems
        /// relies on when inserting layer containers.
        /// </summary>
        public CropRecordsMapControl2_ViewModel(IMapTileDownloader mapTileDownloader)
        {
            _mapTileDownloader = mapTileDownloader;
            _syncContext = SynchronizationContext.Current;
            Markers.ListChanged += Markers_ListChanged;

            _imageTilesCollectionContainer = new CollectionContainer
            {
                Collection = ImageTiles
            };
            AllItems.Add(_imageTilesCollectionContainer);

            _landLocationsCollectionContainer = new CollectionContainer
            {
                Collection = LandLocationPolygons
            };
            AllItems.Add(_landLocationsCollectionContainer);

            var mapMarkersCollectionContainer = new CollectionContainer
            {
                Collection = MarkerItems
            };
            AllItems.Add(mapMarkersCollectionContainer);

            MapLayers.ListChanged += MapLayers_ListChanged;

            viewPort.PropertyChanged += ViewPort_PropertyChanged;
        }

        /// <summary>
        /// Re-raises the viewport's Zoom and StatusTrayText changes under the same names, because
        /// the view model's properties of those names read straight from the viewport.
        /// </summary>
        private void ViewPort_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Zoom")
            {
                RaisePropertyChanged("Zoom");
            }
            else if (e.PropertyName == "StatusTrayText")
            {
                RaisePropertyChanged("StatusTrayText");
            }
        }

        /// <summary>
        /// Add, move and delete all rebuild the layer ordering through RefreshAllItems. A reset
        /// removes every layer container directly instead, and any ItemChanged event is ignored.
        /// </summary>
        private void MapLayers_ListChanged(object? sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                RefreshAllItems();
            }
            else if (e.ListChangedType == ListChangedType.ItemMoved)
            {
                RefreshAllItems();
            }
            else if (e.ListChangedType == ListChangedType.Reset)
            {
                // After a reset no layer has a container, so the next RefreshAllItems creates
                // fresh containers for any layers added later.
                foreach (var cc in mapLayerItemsDictionary.Values)
                {
                    if (AllItems.Contains(cc))
                    {
                        AllItems.Remove(cc);
                    }
                }
                mapLayerItemsDictionary.Clear();
            }
            else if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                RefreshAllItems();
            }
        }

        /// <summary>
        /// Mirrors MapLayers_ListChanged for INotifyCollectionChanged actions, with the same
        /// handling for add, move, reset and remove.
        /// </summary>
        private void MapLayers_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                RefreshAllItems();
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Move)
            {
                RefreshAllItems();
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                foreach (var cc in mapLayerItemsDictionary.Values)
                {
                    if (AllItems.Contains(cc))
                    {
                        AllItems.Remove(cc);
                    }
                }
                mapLayerItemsDictionary.Clear();
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                RefreshAllItems();
            }
        }

        /// <summary>
        /// Walks MapLayers in order with a cursor (bottomCC) that starts at the land-locations
        /// container, and puts each layer's container directly after the cursor. For example, with
        /// AllItems [tiles, land, markers] and layers [A, B], A goes to index 2 and B to index 3,
        /// giving [tiles, land, A, B, markers]. If the layers are reordered to [B, A], B is found
        /// at 3 instead of 2 and moved to 2, and A then already sits at 3.
        /// </summary>
        private void RefreshAllItems()
        {
            lock (ccLock)
            {
                CollectionContainer bottomCC = _landLocationsCollectionContainer;
                Collection<CollectionContainer> newCollectionContainers = new Collection<CollectionContainer>();
                foreach (var mapLayer in MapLayers)
                {
                    // Recomputed on every pass because each insert or remove shifts the positions
                    // of later containers.
                    int bottomCCAllItemsIndex = AllItems.IndexOf(bottomCC);

                    if (!mapLayerItemsDictionary.ContainsKey(mapLayer))
                    {
                        CollectionContainer cc = new CollectionContainer();
                        cc.Collection = mapLayer.MapItems;
                        newCollectionContainers.Add(cc);
                        mapLayerItemsDictionary.Add(mapLayer, cc);
                        // Inserting right after the cursor keeps new layers ahead of the marker
                        // container and in list order.
                        AllItems.Insert(bottomCCAllItemsIndex + 1, cc);
                        bottomCC = cc;
                        continue;
                    }
                    else
                    {
                        CollectionContainer cc = mapLayerItemsDictionary[mapLayer];
                        newCollectionContainers.Add(cc);
                        int ccAllItemsIndex = AllItems.IndexOf(cc);
                        // Only a misplaced container is removed and reinserted, so layers already
                        // in order cause no AllItems change notifications.
                        if (bottomCCAllItemsIndex + 1 != ccAllItemsIndex)
                        {
                            AllItems.Remove(cc);
                            AllItems.Insert(bottomCCAllItemsIndex + 1, cc);
                        }
                        bottomCC = cc;
                    }
                }

                // Second pass: any container placed last time but not this time belongs to a layer
                // no longer in MapLayers. Its dictionary entry is dropped and it is taken out of
                // AllItems.
                foreach (var t in previousCollectionContainers)
                {
                    if (newCollectionContainers.Contains(t) == true)
                    {
                        continue;
                    }
                    if (mapLayerItemsDictionary.ContainsValue(t) == true)
                    {
                        var kvps = mapLayerItemsDictionary.Where(entry => entry.Value == t);
                        foreach (var kvp in kvps)
                        {
                            mapLayerItemsDictionary.Remove(kvp.Key);
                        }
                        if (AllItems.Contains(t))
                        {
                            AllItems.Remove(t);
                        }
                    }
                }
                // Remembered so the next refresh can detect which layers were removed.
                previousCollectionContainers = newCollectionContainers;

            }
        }

        /// <summary>
        /// Clears tiles, layers (raising a reset that removes the layer containers) and marker
        /// items. The Markers list and land-location polygons are left as they are.
        /// </summary>
        private void ClearAll()
        {
            ImageTiles.Clear();
            MapLayers.Clear();
            MarkerItems.Clear();
        }

        /// <summary>
        /// Like ClearAll but keeps the current image tiles.
        /// </summary>
        public void ClearData()
        {
            MapLayers.Clear();
            MarkerItems.Clear();
        }

        private void Markers_ListChanged(object? sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // For ItemAdded, NewIndex is the position of the marker just inserted.
                CRMap_Marker newMarker = Markers[e.NewIndex];
                AddMarker(newMarker, newMarker.DefaultZoom);
            }
            else if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                EditMarker(Markers[e.NewIndex]);
            }
        }

        #region Map positioning
        /// <summary>
        /// Moves the viewport and then rebuilds tiles and land locations for the new view.
        /// </summary>
        private void SetPositionAndZoom(double centerLatitude, double centerLongitude, int zoom)
        {
            viewPort.SetPositionAndZoom(centerLatitude, centerLongitude, zoom);

            ReloadLoadTiles();
        }

        #endregion

        /// <summary>
        /// Tiles are reloaded on every resize. The canvas-loaded event fires only after the first
        /// reload, so its handlers see a viewport that already has a size.
        /// </summary>
        public void CanvasSizeChanged(double actualWidth, double actualHeight)
        {
            viewPort.SetCanvasSize(actualWidth, actualHeight);
            ReloadLoadTiles();
            if (canvasSizeChangedCalled == true)
            {
                return;
            }
            canvasSizeChangedCalled = true;
            RaiseCanvasLoadedEvent();
        }

        protected void RaiseCanvasLoadedEvent()
        {
            OnCanvasLoaded?.Invoke();
        }

        public void SetMousePosition(Point mousePoint)
        {
            // Converts the pixel offset from the canvas's top-left into tile units by dividing by
            // the tile image width on both axes. For example, with a 256-pixel tile width, a
            // cursor at (512, 256) lies 2 tiles right of and 1 tile below the top-left tile
            // position.
            CRTilePosition tilePosition = new CRTilePosition(viewPort.TopLeftTilePosition.X + mousePoint.X / CRTilePosition.ImageWidth, viewPort.TopLeftTilePosition.Y + mousePoint.Y / CRTilePosition.ImageWidth, viewPort.Zoom);
            CRLatLon centerLatLon = CRTilePosition_Manager.GetLatLonFromTilePosition(tilePosition);
            // Shown as latitude then longitude, each with six decimals.
            CursorLatLon = $"{centerLatLon.Lat:0.000000} {centerLatLon.Lon:0.000000}";
        }

        /// <summary>
        /// Offsets the center tile position by the pixel deltas, then converts back to latitude and
        /// longitude, because the viewport is positioned by its geographic center.
        /// </summary>
        public void Pan(double deltaX, double deltaY)
        {
            CRTilePosition newTilePosition = CRTilePosition_Manager.GetTilePosition_Offset(viewPort.CenterTilePosition, deltaX, deltaY);
            CRLatLon centerLatLon = CRTilePosition_Manager.GetLatLonFromTilePosition(newTilePosition);
            viewPort.SetPosition(centerLatLon.Lat, centerLatLon.Lon);

            ReloadLoadTiles();
        }

        /// <summary>
        /// Only the sign of delta matters, and each call moves one zoom level: 120 gives +1, -240
        /// gives -1, and 0 also gives -1. Tiles are reloaded only when the viewport accepts the new
        /// zoom.
        /// </summary>
        public void ZoomChanged(int delta)
        {
            int amount = delta > 0 ? 1 : -1;
            int newZoom = viewPort.Zoom;
            newZoom += amount;

            if (viewPort.SetZoom(newZoom) == true)
            {
                ReloadLoadTiles();
            }
        }

        /// <summary>
        /// Same one-level step, but the viewport keeps the map point under (mouseX, mouseY) in
        /// place while zooming.
        /// </summary>
        public void ZoomChanged(int delta, double mouseX, double mouseY)
        {
            int amount = delta > 0 ? 1 : -1;
            int newZoom = viewPort.Zoom;
            newZoom += amount;

            if (viewPort.ZoomWithFixedMousePosition(mouseX, mouseY, newZoom) == true)
            {
                ReloadLoadTiles();
            }
        }

        /// <summary>
        /// Fits the view to the union of every layer's extents and every marker, padded by 10
        /// through AddPadding.
        /// </summary>
        public void ZoomExtents()
        {
            CRLatLonBounds extents = CRLatLonBounds_Manager.AddPadding(GetExtents(), 10);
            viewPort.ZoomToExtents(extents);

            ReloadLoadTiles();
        }

        /// <summary>
        /// Starts from a new, empty bounds object and grows it; with no layers and no markers that
        /// empty object is returned as-is.
        /// </summary>
        private CRLatLonBounds GetExtents()
        {
            CRLatLonBounds returnCRLatLonBounds = new CRLatLonBounds();
            foreach (var mapLayer in MapLayers)
            {
                returnCRLatLonBounds.AddBounds(mapLayer.GetExtents());
            }

            foreach (var marker in Markers)
            {
                returnCRLatLonBounds.AddPoint(new CRLatLon(marker.Latitude, marker.Longitude));
            }

            return returnCRLatLonBounds;
        }

        /// <summary>
        /// Recomputes the visible tile range from the viewport, starts a download for each tile in
        /// it, and then refreshes land locations.
        /// </summary>
        private void ReloadLoadTiles()
        {
            // Cleared first so that, when the guard below fails, the land-location reload sees no
            // rectangle and does not query.
            topLeftTilePosition = null;
            bottomRightTilePosition = null;

            // A center latitude or longitude of exactly 0 also fails this check, so tiles are
            // neither cleared nor loaded for a view centered on the equator or prime meridian.
            if (viewPort.CanvasWidth > 0 && viewPort.CanvasHeight > 0 &&
                viewPort.CenterLongitude != 0 && viewPort.CenterLatitude != 0)
            {
                ImageTiles.Clear();
                // Captured by every tile callback started by this reload and compared again before
                // each tile is added.
                int generation = ++tileLoadGeneration;

                CRTilePosition centerTilePosition = CRWebMercator.GetTilePositionAtLatLon(viewPort.Zoom, viewPort.CenterLatitude, viewPort.CenterLongitude);
                CRTileInfo centerTileInfo = CRTilePosition_Manager.TileInfo(centerTilePosition);
                // The corners lie half a canvas width and height in pixels away from the center
                // tile position.
                topLeftTilePosition = CRTilePosition_Manager.GetTilePosition_Offset(centerTilePosition, viewPort.CanvasWidth / -2, viewPort.CanvasHeight / -2);
                CRTileInfo topLeftTileInfo = CRTilePosition_Manager.TileInfo(topLeftTilePosition);
                bottomRightTilePosition = CRTilePosition_Manager.GetTilePosition_Offset(centerTilePosition, viewPort.CanvasWidth / 2, viewPort.CanvasHeight / 2);
                CRTileInfo bottomRightTileInfo = CRTilePosition_Manager.TileInfo(bottomRightTilePosition);

                // Reload image tiles
                List<Tuple<int, int>> xyTileList = new List<Tuple<int, int>>();
                // Both ranges are inclusive. For example, a top-left tile of (10, 20) and a
                // bottom-right tile of (12, 21) give 3 × 2 = 6 tiles.
                for (int x = topLeftTileInfo.X; x <= bottomRightTileInfo.X; x++)
                {
                    for (int y = topLeftTileInfo.Y; y <= bottomRightTileInfo.Y; y++)
                    {
                        xyTileList.Add(new Tuple<int, int>(x, y));
                    }
                }

                int z = centerTileInfo.Z;
                // Captured on the calling thread so ImageTiles is only changed there;
                // FromCurrentSynchronizationContext throws if that thread has no synchronization
                // context.
                TaskScheduler taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();

                // The async lambda runs as async void, so ForEach returns once each body reaches
                // its first await. The downloads finish later, and this method does not wait for
                // them.
                Parallel.ForEach(xyTileList, new ParallelOptions { MaxDegreeOfParallelism = 20 }, async (Tuple<int, int> tile) =>
                {

                    int x = tile.Item1;
                    int y = tile.Item2;

                    // Resolves to the image path that the tile item displays.
                    string path = await _mapTileDownloader.GetTile(z, x, y);

                    CRTileInfo tileInfo = new CRTileInfo(x, y, centerTileInfo.Z);
                    MapControl2_MapItem_ImageTile mapTile = new MapControl2_MapItem_ImageTile(viewPort);
                    mapTile.ImagePath = path;
                    mapTile.SetTilePosition(tileInfo.X, tileInfo.Y);
                    mapTile.TileText = $"{centerTileInfo.Z},{x},{y}";

                    // Runs the add on the captured scheduler; a tile that finishes after a newer
                    // reload started is discarded by the generation check.
                    await Task.Factory.StartNew(() =>
                    {
                        if (generation == tileLoadGeneration) ImageTiles.Add(mapTile);
                    }, CancellationToken.None, TaskCreationOptions.None, taskScheduler);

                });
            }

            // Called on every reload, including when the guard above failed, in which case the
            // corners are null.
            ReloadLegalLandLocations();
        }

        /// <summary>
        /// Hidden, or below zoom 14, the polygons are cleared. Otherwise the visible rectangle is
        /// queried on a background task, and the result is merged on the captured context: new
        /// multipolygon fields are added and polygons the server no longer returns are removed.
        /// </summary>
        private void ReloadLegalLandLocations()
        {
            if (_showLandLocations == false || this.Zoom < 14)
            {
                LandLocationPolygons.Clear();
            }
            else
            {
                if (topLeftTilePosition != null && bottomRightTilePosition != null)
                {
                    var topLeftLatLon = CRTilePosition_Manager.GetLatLonFromTilePosition(topLeftTilePosition);
                    var bottomRightLatLon = CRTilePosition_Manager.GetLatLonFromTilePosition(bottomRightTilePosition);

                    LandLocations_Result_FieldsInRectangle? landLocationsResult = null;
                    Task.Run(() =>
                    {
                        // Passes the top-left latitude, bottom-right latitude, bottom-right
                        // longitude and top-left longitude, in that order, plus 500.
                        landLocationsResult = crLandLocationsServer.FieldsInRectangle(topLeftLatLon.Lat, bottomRightLatLon.Lat, bottomRightLatLon.Lon, topLeftLatLon.Lon, 500);
                    }).ContinueWith((task) =>
                    {
                        if (landLocationsResult != null)
                        {
                            foreach (var llfield in landLocationsResult.Fields)
                            {

                                // Polygons already on the map are kept as they are, not rebuilt.
                                bool alreadyProcessed = LandLocationPolygons.Any(llp1 => llp1.LandLocation == llfield.LandLocation);
                                if (alreadyProcessed == false)
                                {
                                    CRWKT wkt = CRWKT.GetWKT(llfield.Shape);
                                    // Shapes that are not multipolygons are skipped.
                                    if (wkt is CRWKT_MultiPolygon)
                                    {
                                        MapControl2_MapItem_LandLocation llp = MapControl2_MapItem_LandLocation.FromWKTMultiPolygon(viewPort, wkt as CRWKT_MultiPolygon);
                                        llp.LandLocation = llfield.LandLocation;
                                        // Removes the "Country State " prefix; for example,
                                        // LandLocation "A B rest" with Country "A" and State "B"
                                        // becomes "rest".
                                        llp.LandLocationShort = llfield.LandLocation.Replace(llfield.Country + " " + llfield.State + " ", "");
                                        llp.CenterLat = llfield.CenterLat;
                                        llp.CenterLon = llfield.CenterLon;
                                        // Called after the coordinates are set so the polygon is
                                        // placed against the current viewport.
                                        llp.Reposition();
                                        LandLocationPolygons.Add(llp);
                                    }
                                }
                            }

                            // Remove any land locations that are no longer returned.
                            List<MapControl2_MapItem_LandLocation> landLocationsToRemove = new List<MapControl2_MapItem_LandLocation>();
                            // Removals are collected first because removing from
                            // LandLocationPolygons while enumerating it would throw.
                            foreach (var llp in LandLocationPolygons)
                            {
                                bool exists = landLocationsResult.Fields.Any(s => s.LandLocation == llp.LandLocation);
                                if (exists == false)
                                {
                                    landLocationsToRemove.Add(llp);
                                }
                            }
                            foreach (var landLocationToRemove in landLocationsToRemove)
                            {
                                LandLocationPolygons.Remove(landLocationToRemove);
                            }
                        }

                    }, TaskScheduler.FromCurrentSynchronizationContext());

                }
            }
        }

        private CRMap_Marker? tempMarker;

        /// <summary>
        /// Builds a marker item from the marker's position, Moveable flag and caption and adds it
        /// to MarkerItems, the last container in AllItems.
        /// </summary>
        private void AddMarker(CRMap_Marker marker, short zoom)
        {
            tempMarker = marker;
            MapControl2_MapItem_Marker markerControl = new MapControl2_MapItem_Marker(viewPort, marker);
            markerControl.SetLatLon(marker.Latitude, marker.Longitude);
            markerControl.Moveable = marker.Moveable;
            markerControl.Caption = marker.Caption;
            MarkerItems.Add(markerControl);
        }

        private void EditMarker(CRMap_Marker marker)
        {
        }

        /// <summary>
        /// Returns null and adds nothing when the file does not exist. Otherwise the overlay is
        /// positioned before its layer is added, and that addition triggers RefreshAllItems.
        /// </summary>
        public CRMapLayer? AddMapLayerFromPNG(string mapLayerName, string filePath, CRLatLon southWest, CRLatLon northEast)
        {
            if (System.IO.File.Exists(filePath) == false)
            {
                return null;
            }

            MapControl2_MapItem_OverlayImage mapOverlayImage = new MapControl2_MapItem_OverlayImage(viewPort);
            mapOverlayImage.ImagePath = filePath;
            mapOverlayImage.SouthWest = southWest;
            mapOverlayImage.NorthEast = northEast;
            mapOverlayImage.Reposition();

            CRMapLayer crMapLayer = new CRMapLayer();
            crMapLayer.MapLayerName = mapLayerName;
            crMapLayer.MapItems.Add(mapOverlayImage);
            MapLayers.Add(crMapLayer);

            return crMapLayer;
        }

        /// <summary>
        /// Each PointCollection becomes one polygon of a single multipolygon item; the test data
        /// passes longitude as X and latitude as Y.
        /// </summary>
        public CRMapLayer AddMapLayerFromMultiPolygon(string mapLayerName, List<PointCollection> pointCollections)
        {
            CRMapLayer crMapLayer = new CRMapLayer();
            crMapLayer.MapLayerName = mapLayerName;

            var m = new MapControl2_MapItem_MultiPolygon(viewPort);
            foreach (PointCollection p in pointCollections)
            {
                m.LatLonPolygons.Add(p);
            }
            crMapLayer.MapItems.Add(m);
            MapLayers.Add(crMapLayer);

            return crMapLayer;
        }

        /// <summary>
        /// Only MULTIPOLYGON text produces an item; any other geometry leaves the layer empty, so
        /// null is returned and no layer is added.
        /// </summary>
        public CRMapLayer? AddMapLayerFromWKT(string mapLayerName, string wkt, string caption = "", PolygonPressedEvent? multiPolygonPressedEvent = null, object? tag = null)
        {
            CRMapLayer crMapLayer = new CRMapLayer();
            crMapLayer.MapLayerName = mapLayerName;

            CRWKT balanceWKT = CRWKT.GetWKT(wkt);
            if (balanceWKT.GeometryType == CRWKT_GeometryType.MultiPolygon)
            {
                var baranceWKTAsMultiPolygon = balanceWKT as CRWKT_MultiPolygon;
                MapControl2_MapItem_MultiPolygon m = MapControl2_MapItem_MultiPolygon.FromWKTMultiPolygon(viewPort, baranceWKTAsMultiPolygon, caption, multiPolygonPressedEvent, tag);
                crMapLayer.MapItems.Add(m);
            }

            if (crMapLayer.MapItems.Count > 0)
            {
                MapLayers.Add(crMapLayer);
                return crMapLayer;
            }

            return null;
        }

        /// <summary>
        /// Looks up the first marker with this ID and forwards the new position to it; an unknown
        /// ID is ignored.
        /// </summary>
        public void MarkerMoved(string markerid, double latitude, double longitude)
        {
            var movedMarker = Markers.FirstOrDefault(t => t.MarkerID == markerid);
            if (movedMarker != null)
            {
                movedMarker.UserSetLatLng(latitude, longitude);
            }
        }

        #region Testing

        public void ChangeCaptionTest()
        {
        }

        /// <summary>
        /// Centers the map at zoom 10 and adds two markers that have no backing marker object, plus
        /// an editable polyline.
        /// </summary>
        public void TestAddingRectangles()
        {
            ImageTiles.Clear();

            SetPositionAndZoom(52.4190150, -104.4977590, 10);

            MapControl2_MapItem_Marker marker1 = new MapControl2_MapItem_Marker(viewPort, null);
            marker1.SetLatLon(52.4190150, -104.4977590);
            MarkerItems.Add(marker1);

            MapControl2_MapItem_Marker marker2 = new MapControl2_MapItem_Marker(viewPort, null);
            marker2.SetLatLon(52.4200701, -104.5010328);
            MarkerItems.Add(marker2);

            MapControl2_MapItem_Polygon mp1 = new MapControl2_MapItem_Polygon(viewPort);
            mp1.X = 0;
            mp1.Y = 0;
            mp1.LatLonPoints = new PointCollection()
            {
                new Point(-104.500567, 52.421754),
                new Point(-104.497836, 52.420145),
                new Point(-104.500597, 52.420078),
            };

            MapControl2_MapItem_ScatterPoints mp1a = new MapControl2_MapItem_ScatterPoints(viewPort);
            mp1a.X = 0;
            mp1a.Y = 0;
            mp1a.LatLonPoints = new PointCollection()
            {
                 new Point(-104.500567, 52.421754),
                new Point(-104.497836, 52.420145),
                new Point(-104.500597, 52.420078),
           };

            MapControl2_MapItem_EditablePolyLine mp2 = new MapControl2_MapItem_EditablePolyLine(viewPort);
            mp2.X = 0;
            mp2.Y = 0;
            mp2.SetPoints(new PointCollection()
            {
                new Point(-104.498493, 52.419256),
                new Point(-104.495038, 52.419190),
                new Point(-104.495163, 52.416400),
            });
            MarkerItems.Add(mp2);
        }

        /// <summary>
        /// Adds a PNG overlay from a fixed path, which is silently skipped if the file is missing,
        /// then a two-square multipolygon layer and a WKT layer.
        /// </summary>
        public void TestAddingOverlays()
        {
            var southWest = new CRLatLon(52.4054150013001, -104.72911118509);
            var northEast = new CRLatLon(52.4127843021819, -104.716815723985);

            string zoneMapPath = @"C:\CropRecordsTemp\MapControl2Test\files\bf1Norsatra30VC6040 70E2BZoneMap.png";
            this.AddMapLayerFromPNG("Zone Map", zoneMapPath, southWest, northEast);

            List<PointCollection> pt = new List<PointCollection>()
            {
                new PointCollection(new Point[]
                {
                    new Point(-104.501074, 52.420066),
                    new Point(-104.493403, 52.420078),
                    new Point(-104.493618, 52.416434),
                    new Point(-104.501074, 52.416434)
                }),
                new PointCollection(new Point[]
                {
                    new Point(-104.501074, 52.416434),
                    new Point(-104.493618, 52.416434),
                    new Point(-104.493618, 52.412894),
                    new Point(-104.501074, 52.412894)
                })
            };
            AddMapLayerFromMultiPolygon("Naicam 2 squares", pt);
            AddMapLayerFromWKT("Testing WKT", "MULTIPOLYGON (((-104.551162 52.419893, -104.501234 52.419893, -104.501234 52.405497, -104.551162 52.405497)))");
        }

        public void TestLandLocations()
        {
            SetPositionAndZoom(52.4190150, -104.4977590, 12);
        }
        #endregion

        // Interface methods

        public void RemoveAllLayers()
        {
            // Clearing raises a reset, which removes every layer container from AllItems.
            MapLayers.Clear();
        }

        /// <summary>
        /// Centers on the midpoint of the given bounds; for example, latitudes 52.40 to 52.42 give
        /// 52.41. The view is set at zoom 12 before the overlay layer is added.
        /// </summary>
        public void AddJDMapOverlay(string mapLayerName, double minimumLatitude, double maximumLatitude, double minimumLongitude, double maximumLongitude, string filePath)
        {
            ClearAll();

            // Position the map.
            double latitude = minimumLatitude + ((maximumLatitude - minimumLatitude) / 2);
            double longitude = minimumLongitude + ((maximumLongitude - minimumLongitude) / 2);
            SetPositionAndZoom(latitude, longitude, 12);

            CRLatLon southWest = new CRLatLon(minimumLatitude, minimumLongitude);
            CRLatLon northEast = new CRLatLon(maximumLatitude, maximumLongitude);

            this.AddMapLayerFromPNG(mapLayerName, filePath, southWest, northEast);
        }

        /// <summary>
        /// Adds one overlay per definition while growing a bounding box over all of them, then
        /// centers the map on that box at zoom 12.
        /// </summary>
        public void AddJDMapOverlays(List<MapOverlayDefinition> mapOverlayDefinitions)
        {
            ClearAll();

            // The starting values are inverted so the first definition replaces them. With an
            // empty list the midpoint works out to 180 + (-360 / 2) = 0 for both axes.
            double maximumLatitudeForAll = -180;
            double minimumLatitudeForAll = 180;
            double maximumLongitudeForAll = -180;
            double minimumLongitudeForAll = 180;


            foreach (var mapOverlayDefinition in mapOverlayDefinitions)
            {
                if (maximumLatitudeForAll < mapOverlayDefinition.maximumLatitude)
                {
                    maximumLatitudeForAll = mapOverlayDefinition.maximumLatitude;
                }
                if (minimumLatitudeForAll > mapOverlayDefinition.minimumLatitude)
                {
                    minimumLatitudeForAll = mapOverlayDefinition.minimumLatitude;
                }
                if (maximumLongitudeForAll < mapOverlayDefinition.maximumLongitude)
                {
                    maximumLongitudeForAll = mapOverlayDefinition.maximumLongitude;
                }
                if (minimumLongitudeForAll > mapOverlayDefinition.minimumLongitude)
                {
                    minimumLongitudeForAll = mapOverlayDefinition.minimumLongitude;
                }

                CRLatLon southWest = new CRLatLon(mapOverlayDefinition.minimumLatitude, mapOverlayDefinition.minimumLongitude);
                CRLatLon northEast = new CRLatLon(mapOverlayDefinition.maximumLatitude, mapOverlayDefinition.maximumLongitude);

                this.AddMapLayerFromPNG(mapOverlayDefinition.mapLayerName, $"{mapOverlayDefinition.filePath}", southWest, northEast);
            }

            // Position the map.
            double latitude = minimumLatitudeForAll + ((maximumLatitudeForAll - minimumLatitudeForAll) / 2);
            double longitude = minimumLongitudeForAll + ((maximumLongitudeForAll - minimumLongitudeForAll) / 2);
            SetPositionAndZoom(latitude, longitude, 12);

        }



        // Commands


        public ICommand DebugCommand { get { return new DelegateCommand(delegate () { }); } }

        /// <summary>
        /// Exceptions from unsubscribing and clearing the lists are swallowed so that base.Dispose
        /// still runs.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                viewPort.PropertyChanged -= ViewPort_PropertyChanged;

                ViewModelBase_Manager.ClearBindingList<CRMap_Marker>(Markers);
                ViewModelBase_Manager.ClearBindingList<CRMapLayer>(MapLayers);
            }
            catch { }

            base.Dispose();
        }
    }
}
