using CropRecordsPCL.GIS;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace DalbeZo.Maps;

/// <summary>
/// A polyline whose points the user can drag on the map (MapControl2_MapItem_EditablePolyLine_View).
/// </summary>
public class MapControl2_MapItem_EditablePolyLine : MapControl2_MapItem
{
    private PointCollection _imagePoints = [];

    /// <summary>
    /// The line's points, each with its lat/lon and its screen position.
    /// </summary>
    public ObservableCollection<MapPoint> Points { get; } = [];

    public PointCollection ImagePoints
    {
        get => _imagePoints;
        set
        {
            _imagePoints = value;
            RaisePropertyChanged(nameof(ImagePoints));
        }
    }

    public MapControl2_MapItem_EditablePolyLine(MapControl2_ViewPort viewPort) : base(viewPort)
    {
    }

    /// <summary>
    /// Points are given as X = longitude, Y = latitude.
    /// </summary>
    public void SetPoints(PointCollection lonLatPoints)
    {
        Points.Clear();
        foreach (System.Windows.Point point in lonLatPoints)
        {
            Points.Add(new MapPoint(point.Y, point.X));
        }
        Reposition();
    }

    public override void Reposition()
    {
        foreach (var mapPoint in Points)
        {
            var tilePosition = CRLatLon_Manager.GetTilePositionAtLatLon(new CRLatLon(mapPoint.Lat, mapPoint.Lon), _viewPort.Zoom);
            mapPoint.X = (tilePosition.X - _viewPort.TopLeftTilePosition.X) * CRTilePosition.ImageWidth;
            mapPoint.Y = (tilePosition.Y - _viewPort.TopLeftTilePosition.Y) * CRTilePosition.ImageWidth;
        }
        RefreshImagePoints();
    }

    /// <summary>
    /// A point was dragged: its lat/lon follow its new screen position.
    /// </summary>
    public void UpdateLatLonForPoint(MapPoint mapPoint)
    {
        var latLon = CRTilePosition_Manager.GetLatLonFromTilePosition(new CRTilePosition(mapPoint.X / CRTilePosition.ImageWidth + _viewPort.TopLeftTilePosition.X, mapPoint.Y / CRTilePosition.ImageWidth + _viewPort.TopLeftTilePosition.Y, _viewPort.Zoom));
        mapPoint.Lat = latLon.Lat;
        mapPoint.Lon = latLon.Lon;
        RefreshImagePoints();
    }

    private void RefreshImagePoints() => ImagePoints = new PointCollection(Points.Select(p => new System.Windows.Point(p.X, p.Y)));

    public override CRLatLonBounds GetExtents()
    {
        CRLatLonBounds extents = new();
        foreach (var mapPoint in Points)
        {
            extents.AddPoint(new CRLatLon(mapPoint.Lat, mapPoint.Lon));
        }
        return extents;
    }
}
