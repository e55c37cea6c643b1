using System.Windows.Controls;

namespace DalbeZo.Maps;

/// <summary>
/// Represents a user control that displays an image overlay on a map.
/// </summary>
/// <remarks>MapControl2_MapItem_OverlayImage_View is typically used to display a single image as an overlay on a
/// map. This control is suitable for scenarios where an image needs to be rendered on top of map graphics.
/// The control does not manage its own layout; it should be positioned using external layout logic, such as
/// within a map control.</remarks>
public partial class MapControl2_MapItem_OverlayImage_View : UserControl
{
    /// <summary>
    /// This view only loads its XAML; placement and size come from the bound overlay item.
    /// </summary>
    public MapControl2_MapItem_OverlayImage_View()
    {
        InitializeComponent();
    }
}
