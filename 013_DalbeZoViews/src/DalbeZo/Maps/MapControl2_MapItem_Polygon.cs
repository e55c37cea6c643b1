using CropRecordsPCL.GIS;
using CropRecordsWPF;

namespace DalbeZo.Maps;

/// <summary>
/// Represents a polygon map item that can be displayed on a map control, supporting both geographic and screen-space
/// point representations.
/// </summary>
/// <remarks>Use this class to define and manage polygonal shapes that can be rendered on map controls. It
/// supports dynamic updates to the polygon's geometry, allowing points to be set in either latitude/longitude or image
/// (screen) coordinates. Setting the latitude/longitude points automatically recalculates the image points.
/// This type is suitable for applications requiring map overlays, such as geographic
/// data visualization or regional analysis.</remarks>
public class MapControl2_MapItem_Polygon : MapControl2_MapItem
{

    #region *** / public properties
    /// <summary>
    /// These are screen-space points, replaced whole on each Reposition rather than edited in
    /// place.
    /// </summary>
    private System.Windows.Media.PointCollection? imagePoints;
    public System.Windows.Media.PointCollection? ImagePoints
    {
        get => imagePoints;
        set
        {
            if (imagePoints != value)
            {
                imagePoints = value;
                RaisePropertyChanged(nameof(ImagePoints));
            }
        }
    }

    /// <summary>
    /// A new reference triggers an immediate Reposition; changing points inside the same collection
    /// does not.
    /// </summary>
    private System.Windows.Media.PointCollection? latLonPoints;
    public System.Windows.Media.PointCollection? LatLonPoints
    {
        get => latLonPoints;
        set
        {
            if (latLonPoints != value)
            {
                latLonPoints = value;
                this.Reposition();
            }
        }
    }
    #endregion

    #region *** / constructors
    /// <summary>
    /// Initializes a new instance of the MapControl2_MapItem_Polygon class for the specified map viewport and sets up a
    /// default triangular polygon.
    /// </summary>
    /// <param name="viewPort">The map viewport to associate with this polygon item. All geometry calculations for this item are relative to
    /// the specified viewport.</param>
    public MapControl2_MapItem_Polygon(MapControl2_ViewPort viewPort) : base(viewPort)
    {
        // This placeholder triangle shows until LatLonPoints is assigned.
        ImagePoints =
        [
            new System.Windows.Point(2, 2),
            new System.Windows.Point(30, 2),
            new System.Windows.Point(2, 30)
        ];
    }
    #endregion

    #region *** / reposition
    public override void Reposition()
    {
        System.Windows.Media.PointCollection pointCollection = [];
        // The loop assumes LatLonPoints has been set; the constructor leaves it null.
        foreach (System.Windows.Point llPoint in LatLonPoints)
        {
            var tilePosition = CRLatLon_Manager.GetTilePositionAtLatLon(new(llPoint.Y, llPoint.X), _viewPort.Zoom);
            var absXPos = (tilePosition.X - _viewPort.TopLeftTilePosition.X) * CRTilePosition.ImageWidth;
            var absYPos = (tilePosition.Y - _viewPort.TopLeftTilePosition.Y) * CRTilePosition.ImageWidth;
            pointCollection.Add(new(absXPos, absYPos));
        }

        ImagePoints = pointCollection;
    }
    #endregion
    /// <summary>
    /// This reads the backing field directly, which is null until LatLonPoints is assigned.
    /// </summary>
    public override CropRecordsPCL.GIS.CRLatLonBounds GetExtents()
    {
        CropRecordsPCL.GIS.CRLatLonBounds extents = new();
        foreach (System.Windows.Point point in this.latLonPoints)
        {
            extents.AddPoint(new CropRecordsPCL.GIS.CRLatLon(point.Y, point.X));
        }
        return extents;
    }

}
