using System.Windows.Controls;

namespace DalbeZo.Maps;

/// <summary>
/// Interaction logic for MapControl2_MapItem_LandLocation_View.xaml
/// </summary>
public partial class MapControl2_MapItem_LandLocation_View : UserControl
{
    /// <summary>
    /// This view only loads its XAML; all state comes from the bound land location item.
    /// </summary>
    public MapControl2_MapItem_LandLocation_View()
    {
        InitializeComponent();
    }
}
