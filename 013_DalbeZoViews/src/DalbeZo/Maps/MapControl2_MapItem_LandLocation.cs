using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.WKT;
using CropRecordsWPF;


namespace DalbeZo.Maps;

/// <summary>
/// Represents a map item that displays a land location, including its geographic boundaries, within a map
/// control.
/// </summary>
/// <remarks>MapControl2_MapItem_LandLocation encapsulates geographic land parcel data, providing properties to
/// display both the screen-space polygons and geographic coordinates. It is typically used in mapping scenarios where land
/// locations need to be visualized or processed, such as in land management, surveying, or geographic information
/// systems. Repositioning recalculates the polygons and the label coordinates from the current viewport.</remarks>
public class MapControl2_MapItem_LandLocation : MapControl2_MapItem
{
    /// <summary>
    /// Changing either half of the center rebuilds the cached CRLatLon. Reposition reads only that
    /// cache, so the label moves only when Reposition next runs.
    /// </summary>
    public double CenterLat
    {
        get => _centerLat;
        set
        {
            _centerLat = value;
            _centerLatLon = new(_centerLat, _centerLon);
        }
    }

    public double CenterLon
    {
        get => _centerLon;
        set
        {
            _centerLon = value;
            _centerLatLon = new(_centerLat, _centerLon);
        }
    }

    /// <summary>
    /// CenterX and CenterY are the label's top-left corner, not the parcel center; Reposition
    /// shifts them 100 left and 20 up from the center.
    /// </summary>
    public double CenterX
    {
        get => _x;
        set
        {
            _x = value;
            RaisePropertyChanged(nameof(CenterX));
        }
    }

    public double CenterY
    {
        get => _y;
        set
        {
            _y = value;
            RaisePropertyChanged(nameof(CenterY));
        }
    }

    public System.ComponentModel.BindingList<System.Windows.Media.PointCollection> ImagePolygons { get; set; } = [];
    /// <summary>
    /// Points are stored as X = longitude and Y = latitude, so readers must swap them back when
    /// building a CRLatLon.
    /// </summary>
    public System.ComponentModel.BindingList<System.Windows.Media.PointCollection> LatLonPolygons { get; set; } = [];
    public string LandLocation { get; set; } = "";
    public string LandLocationShort { get; set; } = "";


    private double _centerLat;
    private double _centerLon;
    private double _x;
    private double _y;
    private CropRecordsPCL.GIS.CRLatLon _centerLatLon = new(0, 0);

    /// <summary>
    /// Initializes a new instance of the MapControl2_MapItem_LandLocation class.
    /// </summary>
    /// <param name="viewPort">The map viewport to associate with the land location item. Cannot be null.</param>
    public MapControl2_MapItem_LandLocation(MapControl2_ViewPort viewPort) : base(viewPort)
    {
    }

    /// <summary>
    /// Creates a new land location item from a well-known text (WKT) multipolygon representation.
    /// </summary>
    /// <param name="viewPort">The map viewport in which the land location item will be displayed.</param>
    /// <param name="wktMultiPolygon">The well-known text (WKT) multipolygon that defines the geographic boundaries of the land location.</param>
    /// <returns>A MapControl2_MapItem_LandLocation instance populated with polygons derived from the specified WKT multipolygon.</returns>
    public static MapControl2_MapItem_LandLocation FromWKTMultiPolygon(MapControl2_ViewPort viewPort, CRWKT_MultiPolygon wktMultiPolygon)
    {
         // Every ring, outer or hole, becomes its own outline; polygon grouping is flattened. The
         // center is not set here and stays at 0,0 unless CenterLat and CenterLon are assigned.
         MapControl2_MapItem_LandLocation? land_location = new(viewPort);

        foreach (CRWKT_MultiPolygon_Polygon polygon in wktMultiPolygon.Polygons)
        {
            foreach (CRWKT_MultiPolygon_Polygon_Ring ring in polygon.Rings)
            {
                System.Windows.Media.PointCollection pointCollection = [];
                foreach (WKTPoint point in ring.Points)
                {
                    // Longitude goes into X and latitude into Y so that X runs east to match
                    // screen layout.
                    pointCollection.Add(new System.Windows.Point(point.Longitude, point.Latitude));
                }
                land_location.LatLonPolygons.Add(pointCollection);
            }
        }

        return land_location;
    }


    /// <summary>
    /// Recalculates the screen-space polygons and the label center point from the geographic coordinates, based on
    /// the current zoom level and tile position of the viewport.
    /// </summary>
    /// <remarks>This method recalculates the display position of the item when the viewport's zoom or center
    /// changes.</remarks>
    public override void Reposition()
    {
        // create ImagePolygon from LatLonPolygon
        CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(ImagePolygons);
        // Fractional tile coordinates times 256 pixels per tile give pixel offsets from the
        // viewport's top-left tile. For example, a tile X of 10.5 against a top-left of 10 gives
        // 128.
        foreach (System.Windows.Media.PointCollection llPolygon in LatLonPolygons)
        {
            System.Windows.Media.PointCollection pointCollection = [];
            foreach (System.Windows.Point llPolygonPoint in llPolygon)
            {
                var tilePosition = CropRecordsPCL.GIS.CRLatLon_Manager.GetTilePositionAtLatLon(new(llPolygonPoint.Y, llPolygonPoint.X), _viewPort.Zoom);
                var absXPos = (tilePosition.X - _viewPort.TopLeftTilePosition.X) * CRTilePosition.ImageWidth;
                var absYPos = (tilePosition.Y - _viewPort.TopLeftTilePosition.Y) * CRTilePosition.ImageWidth;
                pointCollection.Add(new(absXPos, absYPos));
            }
            ImagePolygons.Add(pointCollection);
        }

        // adjust the Land Location center point
        var centerTilePos = CropRecordsPCL.GIS.CRLatLon_Manager.GetTilePositionAtLatLon(_centerLatLon, _viewPort.Zoom);
        // The offsets of 100 and 20 place the label box so the center point falls inside it rather
        // than at its corner.
        CenterX = ((centerTilePos.X - _viewPort.TopLeftTilePosition.X) * CRTilePosition.ImageWidth) - 100;
        CenterY = ((centerTilePos.Y - _viewPort.TopLeftTilePosition.Y) * CRTilePosition.ImageWidth) - 20;

    }


    /// <summary>
    /// If there are no polygons, nothing is added and the bounds come back untouched.
    /// </summary>
    public override CropRecordsPCL.GIS.CRLatLonBounds GetExtents()
    {
        CropRecordsPCL.GIS.CRLatLonBounds extents = new();
        foreach (System.Windows.Media.PointCollection polygon in LatLonPolygons)
        {
            foreach (System.Windows.Point point in polygon)
            {
                extents.AddPoint(new CropRecordsPCL.GIS.CRLatLon(point.Y, point.X));
            }
        }
        return extents;
    }
}
