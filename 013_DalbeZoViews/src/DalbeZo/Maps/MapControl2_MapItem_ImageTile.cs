using System.Linq;

namespace DalbeZo.Maps;

/// <summary>
/// Represents an image tile item that can be displayed on a map control.
/// </summary>
/// <remarks>MapControl2_MapItem_ImageTile encapsulates the properties required to render a tile image on a
/// map, including its dimensions, image source, and supporting text. It is typically used in mapping scenarios where
/// tiled imagery is required, such as in geographic information systems (GIS) or custom map visualizations. The class
/// is designed to work with the MapControl2 infrastructure, inheriting from the base MapControl2_MapItem for integrated
/// map functionality.</remarks>
/// <param name="viewPort">The viewport associated with this map item. This defines the visible area of the map where the item will be
/// rendered. Cannot be null.</param>
public class MapControl2_MapItem_ImageTile : MapControl2_MapItem
{
    /// <summary>
    /// Gets or sets the width of the element, in device-independent pixels.
    /// </summary>
    public double Width { get; set; } = 256;

    /// <summary>
    /// Gets or sets the height of the element, in device-independent units (typically pixels).
    /// </summary>
    public double Height { get; set; } = 256;

    /// <summary>
    /// Gets or sets the file system path to the image used by this item.
    /// </summary>
    public string ImagePath { get; set; } = "";

    /// <summary>
    /// Gets or sets the text content displayed as the tile's label.
    /// </summary>
    public string TileText { get; set; } = "";


    /// <summary>
    /// Initializes a new instance of the MapControl2_MapItem_ImageTile class with the specified map viewport.
    /// </summary>
    /// <param name="viewPort">The map viewport to associate with this map item. Cannot be null.</param>
    public MapControl2_MapItem_ImageTile(MapControl2_ViewPort viewPort) : base(viewPort)
    {

    }
}
