using System.Windows.Controls;

namespace DalbeZo.Maps;

/// <summary>
/// Represents a user control that displays a multi-polygon map item on a custom map interface.
/// </summary>
/// <remarks>MapControl2_MapItem_MultiPolygon_View encapsulates the rendering of multi-polygon shapes within a
/// mapping context. It is typically used as part of a larger map control system where multiple map items are
/// rendered and managed. This component is designed to work with the DalbeZo mapping framework
/// and should be instantiated and managed through its XAML markup and parent map control.</remarks>
public partial class MapControl2_MapItem_MultiPolygon_View : UserControl
{
    /// <summary>
    /// This view only loads its XAML; shapes and commands come from the bound item.
    /// </summary>
    public MapControl2_MapItem_MultiPolygon_View()
    {
        InitializeComponent();
    }
}
