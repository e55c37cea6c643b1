using System.Windows.Controls;

namespace DalbeZo.Maps
{
    /// <summary>
    /// Represents a user control that displays an image tile on a map.
    /// </summary>
    /// <remarks>MapControl2_MapItem_ImageTile_View is designed for use in mapping scenarios where an image
    /// needs to be rendered at a specific tile location. The control is typically used as part of a larger mapping
    /// application and should be positioned using external layout logic.</remarks>
    public partial class MapControl2_MapItem_ImageTile_View : UserControl
    {
        /// <summary>
        /// This view only loads its XAML; the tile's size, image and label come from binding.
        /// </summary>
        public MapControl2_MapItem_ImageTile_View()
        {
            InitializeComponent();
        }
    }
}
