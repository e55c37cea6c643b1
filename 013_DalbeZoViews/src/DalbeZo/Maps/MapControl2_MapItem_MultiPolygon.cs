using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.WKT;
using CropRecordsPCL.TD;
using CropRecordsWPF;
using System.ComponentModel;
using System.Windows.Input;
using static CropRecordsWPF.ViewModelBase_Manager;

namespace DalbeZo.Maps;

/// <summary>
/// Represents a map item that displays a multipolygon shape and its caption, including its geographic boundaries.
/// </summary>
/// <remarks>MapControl2_MapItem_MultiPolygon encapsulates the properties and collections required to render and
/// position a multipolygon on a map viewport. It maintains both geographic coordinates and corresponding image
/// coordinates, allowing the control to visually represent the shape and its caption at the appropriate
/// location.</remarks>
public class MapControl2_MapItem_MultiPolygon : MapControl2_MapItem
{
    #region *** public properties
    /// <summary>
    /// This is invoked with Tag, not with the item, so callers tell shapes apart by the tag they
    /// pass in.
    /// </summary>
    public PolygonPressedEvent? MultiPolygonPressedEvent { get; set; }
    public string Caption 
    {
        get => caption;
        set 
        {
            caption = value;
            RaisePropertyChanged(nameof(Caption));
        }
    }
    public double CenterX
    {
        get => x;
        set 
        { 
            x = value;
            RaisePropertyChanged(nameof(CenterX));
        }
    }
    public double CenterY
    {
        get => y;
        set 
        {
            y = value;
            RaisePropertyChanged(nameof(CenterY));
        }
    }
    public BindingList<System.Windows.Media.PointCollection> ImagePolygons { get; set; } = [];
    public BindingList<System.Windows.Media.PointCollection> LatLonPolygons { get; set; } = [];
    #endregion

    private string caption = "";
    private double x;
    private double y;
    /// <summary>
    /// This is a public field that raises no notification; the caption moves only on the next
    /// Reposition.
    /// </summary>
    public CropRecordsPCL.GIS.CRLatLon CenterLatLon = new(0, 0);

    #region *** constructors
    /// <summary>
    /// Initializes a new instance of the MapControl2_MapItem_MultiPolygon class for the specified map viewport.
    /// </summary>
    /// <param name="viewPort">The viewport of the map control with which this map item will be associated. Cannot be null.</param>
    public MapControl2_MapItem_MultiPolygon(MapControl2_ViewPort viewPort) : base(viewPort)
    {
    }


    /// <summary>
    /// Creates a new multipolygon map item from a well-known text (WKT) multipolygon representation.
    /// </summary>
    /// <param name="viewPort">The map control viewport in which the multipolygon will be displayed. Cannot be null.</param>
    /// <param name="wktMultiPolygon">The well-known text (WKT) multipolygon used to define one, or multiple polygons.</param>
    /// <param name="caption">The caption to assign to the new multipolygon map item.</param>
    /// <param name="multiPolygonPressed">The handler invoked with the item's tag when the multipolygon is pressed.</param>
    /// <param name="tag">The object assigned to the item's tag.</param>
    /// <returns>A MapControl2_MapItem_MultiPolygon instance representing the specified WKT multipolygon within the given map
    /// viewport.</returns>

    public static MapControl2_MapItem_MultiPolygon FromWKTMultiPolygon(MapControl2_ViewPort viewPort, CRWKT_MultiPolygon wktMultiPolygon, string caption = "", PolygonPressedEvent? multiPolygonPressed = null, object? tag = null)
    {
        MapControl2_MapItem_MultiPolygon map_item = new(viewPort)
        {
            Caption = caption,
            MultiPolygonPressedEvent = multiPolygonPressed,
            Tag = tag
        };

        // Each ring, including holes, is stored as a separate outline. Points are kept as X =
        // longitude and Y = latitude.
        foreach (CRWKT_MultiPolygon_Polygon polygon in wktMultiPolygon.Polygons)
        {
            foreach (CRWKT_MultiPolygon_Polygon_Ring ring in polygon.Rings)
            {
                System.Windows.Media.PointCollection point_collection = [];
                foreach (WKTPoint point in ring.Points)
                {
                    point_collection.Add(new(point.Longitude, point.Latitude));
                }
                map_item.LatLonPolygons.Add(point_collection);
            }
        }

        // The caption sits at the bounding-box center, which can fall outside an irregular or
        // multi-part shape.
        map_item.CenterLatLon = wktMultiPolygon.BoundingBox.CenterPoint();

        return map_item;
    }
    #endregion

    #region *** reposition
    public override void Reposition()
    {
        // create ImagePolygon from LatLonPolygon
        ViewModelBase_Manager.ClearBindingList(ImagePolygons);
        foreach (System.Windows.Media.PointCollection llPolygon in LatLonPolygons)
        {
            System.Windows.Media.PointCollection pointCollection = [];
            foreach (System.Windows.Point llPolygonPoint in llPolygon)
            {
                // Stored points are swapped back to latitude, longitude order for the tile lookup.
                var tilePosition = CropRecordsPCL.GIS.CRLatLon_Manager.GetTilePositionAtLatLon(new(llPolygonPoint.Y, llPolygonPoint.X), _viewPort.Zoom);
                var absXPos = (tilePosition.X - _viewPort.TopLeftTilePosition.X) * CRTilePosition.ImageWidth;
                var absYPos = (tilePosition.Y - _viewPort.TopLeftTilePosition.Y) * CRTilePosition.ImageWidth;
                pointCollection.Add(new(absXPos, absYPos));
            }
            ImagePolygons.Add(pointCollection);

        }

        // adjust the caption center point
        var centerTilePos = CropRecordsPCL.GIS.CRLatLon_Manager.GetTilePositionAtLatLon(this.CenterLatLon, _viewPort.Zoom);
        // These offsets match the land location label's, so both kinds of caption line up the same
        // way.
        this.CenterX = (centerTilePos.X - _viewPort.TopLeftTilePosition.X) * CRTilePosition.ImageWidth - 100;
        this.CenterY = (centerTilePos.Y - _viewPort.TopLeftTilePosition.Y) * CRTilePosition.ImageWidth - 20;

    }
    #endregion

    /// <summary>
    /// If there are no polygons, the bounds come back untouched.
    /// </summary>
    public override CropRecordsPCL.GIS.CRLatLonBounds GetExtents()
    {
        CropRecordsPCL.GIS.CRLatLonBounds extents = new();
        foreach (System.Windows.Media.PointCollection polygon in this.LatLonPolygons)
        {
            foreach (System.Windows.Point point in polygon)
            {
                extents.AddPoint(new CropRecordsPCL.GIS.CRLatLon(point.Y, point.X));
            }
        }
        return extents;
    }

    /// <summary>
    /// Each get builds a new command. Hovering shows the caption in the status tray, and leaving
    /// clears it.
    /// </summary>
    public ICommand MouseEnterCommand => new DelegateCommand(
        () =>
        {
            _viewPort.StatusTrayText = caption;
        }
    );

    public ICommand MouseLeaveCommand => new DelegateCommand(
        () =>
        {
            _viewPort.StatusTrayText = "";
        }
    );

    /// <summary>
    /// Nothing happens when no handler was given.
    /// </summary>
    public ICommand MouseUpCommand => new DelegateCommand(
        () =>
        {
            MultiPolygonPressedEvent?.Invoke(this.Tag);
        }
    );
}
