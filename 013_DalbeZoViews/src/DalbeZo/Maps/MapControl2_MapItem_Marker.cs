using CropRecordsPCL.GIS;
using CropRecordsWPF;
using static CropRecordsPCL.GIS.CRLatLon_Manager;

namespace DalbeZo.Maps;

/// <summary>
/// Represents a marker item on a map control, providing properties for geographic coordinates, caption, and
/// movement.
/// </summary>
/// <remarks>MapControl2_MapItem_Marker is designed for use in mapping scenarios where each marker must display a
/// text label and maintain geographic positioning. It supports being dragged by the user and
/// repositions itself automatically when the map view changes. When moved, the new position is reported to the
/// associated map marker.</remarks>
/// <param name="viewPort">The viewport associated with the map control, used to determine the marker's position within the visible map area.</param>
public class MapControl2_MapItem_Marker : MapControl2_MapItem
{
    /// <summary>
    /// These are plain auto properties that raise no change notification; X and Y, set in
    /// Reposition, are what move the view.
    /// </summary>
    public double Latitude { get; set; }
    public double Longitude { get; set; }

    public string Caption
    {
        get => _caption;
        set
        {
            _caption = value;
            RaisePropertyChanged(nameof(Caption));
        }
    }

    public bool Moveable
    {
        get => _moveable;
        set
        {
            _moveable = value;
            RaisePropertyChanged(nameof(Moveable));
        }
    }

    /// <summary>
    /// This is null-tolerant, so a marker with no backing map marker can still be dragged without
    /// reporting.
    /// </summary>
    private readonly CRMap_Marker? _crMapMarker;

    private string _caption = "";
    private bool _moveable = true;


    /// <summary>
    /// Initializes a new instance of the MapControl2_MapItem_Marker class with the specified viewport and map marker.
    /// </summary>
    /// <param name="viewPort">The viewport associated with the map control, used to determine the marker's position and appearance.</param>
    /// <param name="crMapMarker">The map marker that is notified when the user moves this marker.</param>
    public MapControl2_MapItem_Marker(MapControl2_ViewPort viewPort, CRMap_Marker crMapMarker) : base(viewPort)
    {
        _crMapMarker = crMapMarker;
    }

    /// <summary>
    /// Repositioning at once keeps the screen position in step with the new coordinates.
    /// </summary>
    public override void SetLatLon(double latitude, double longitude)
    {
        Latitude = latitude;
        Longitude = longitude;

        Reposition();
    }

    /// <summary>
    /// Updates the X and Y coordinates to match the current latitude and longitude, based on the current zoom level and
    /// tile position of the viewport.
    /// </summary>
    /// <remarks>This method recalculates the display position of the item when the viewport's zoom or center
    /// changes. Call this method after updating latitude and longitude to ensure the item is positioned correctly on the
    /// map.</remarks>
    public override void Reposition()
    {
        var tilePosition = CRLatLon_Manager.GetTilePositionAtLatLon(new(this.Latitude, this.Longitude), _viewPort.Zoom);
        // Subtracting 16 and 32 makes the marker's anchor the bottom-center of its image, assuming
        // a 32-pixel-wide icon, rather than the top-left.
        this.X = ((tilePosition.X - _viewPort.TopLeftTilePosition.X) * CRTilePosition.ImageWidth) - 16;
        this.Y = ((tilePosition.Y - _viewPort.TopLeftTilePosition.Y) * CRTilePosition.ImageWidth) - 32;
    }

    /// <summary>
    /// The new position is computed from X and Y first, so the map marker receives the dragged
    /// coordinates.
    /// </summary>
    public void MarkerMoved()
    {
        CalculateNewLatLon();

        _crMapMarker?.UserSetLatLng(Latitude, Longitude);
    }

    private void CalculateNewLatLon()
    {
        // This reverses the Reposition offsets. The +16 and +32 here must stay equal to the -16
        // and -32 there, or each drag shifts the marker.
        var viewX = this.X + 16;
        var viewY = this.Y + 32;
        // Pixels are divided by 256 to get tiles. For example, viewX 384 with a top-left of 10
        // gives tile X 11.5.
        var centerX = viewX / CRTilePosition.ImageWidth + _viewPort.TopLeftTilePosition.X;
        var centerY = viewY / CRTilePosition.ImageWidth + _viewPort.TopLeftTilePosition.Y;
        var newCenterPoint = CropRecordsPCL.GIS.CRTilePosition_Manager.GetLatLonFromTilePosition(new(centerX, centerY, _viewPort.Zoom));
        this.Latitude = newCenterPoint.Lat;
        this.Longitude = newCenterPoint.Lon;
    }
}
