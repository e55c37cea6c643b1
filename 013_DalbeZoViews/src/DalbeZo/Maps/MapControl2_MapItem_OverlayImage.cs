using CropRecordsPCL.GIS;

namespace DalbeZo.Maps;

/// <summary>
/// Represents an overlay image item to be displayed on a map control, positioned by geographic latitude and longitude
/// coordinates.
/// </summary>
/// <remarks>MapControl2_MapItem_OverlayImage defines the geographic bounds and image source for overlaying
/// imagery on a custom map interface. This class is typically used to add satellite images, annotations, or other
/// visual overlays that align with real-world geographic coordinates. The class supports spatial reasoning relative to
/// the map's current viewport, automatically calculating the correct pixel size and position as the map is zoomed or
/// panned.</remarks>
public class MapControl2_MapItem_OverlayImage : MapControl2_MapItem
{
    /// <summary>
    /// Only the north latitude, west and east longitudes, and south latitude are used, as the
    /// image's edges.
    /// </summary>
    public CropRecordsPCL.GIS.CRLatLon SouthWest { get; set; }
    public CropRecordsPCL.GIS.CRLatLon NorthEast { get; set; }
    public double Width { get; set; } = 256;
    public double Height { get; set; } = 256;
    public string ImagePath { get; set; } = "";


    /// <summary>
    /// Initializes a new instance of the MapControl2_MapItem_OverlayImage class using the specified viewport.
    /// </summary>
    /// <param name="viewPort">The map viewport to associate with this overlay image item.</param>
    public MapControl2_MapItem_OverlayImage(MapControl2_ViewPort viewPort) : base(viewPort)
    {
    }

    public override void Reposition()
    {
        // rectangle for top left position
        CRLatLon topLeft = new(this.NorthEast.Lat, this.SouthWest.Lon);
        // Tile Y grows southward, so the top edge uses the north latitude and the bottom edge uses
        // the south latitude.
        CRLatLon topRight = new(this.NorthEast.Lat, this.NorthEast.Lon);
        CRLatLon bottomLeft = new(this.SouthWest.Lat, this.SouthWest.Lon);

        // convert coordianted to pixel-space
        CRTilePosition tl = CropRecordsPCL.GIS.CRLatLon_Manager.GetTilePositionAtLatLon(topLeft, _viewPort.Zoom);
        CRTilePosition tr = CropRecordsPCL.GIS.CRLatLon_Manager.GetTilePositionAtLatLon(topRight, _viewPort.Zoom);
        CRTilePosition bl = CropRecordsPCL.GIS.CRLatLon_Manager.GetTilePositionAtLatLon(bottomLeft, _viewPort.Zoom);

        // position image onto map
        this.SetTilePosition(tl.X, tl.Y);

        // set image w/h
        this.Width = 256 * (tr.X - tl.X);
        // Tile spans times 256 give the size in pixels. For example, a span of 0.25 tiles gives 64
        // pixels, and the size changes with every zoom.
        this.Height = 256 * (bl.Y - tl.Y);
    }



}
