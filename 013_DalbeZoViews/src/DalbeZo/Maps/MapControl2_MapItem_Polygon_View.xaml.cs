/*
 * Code-behind for the polygon map item's UserControl. Its only work is loading the XAML layout
 * through InitializeComponent in the constructor.
 */
using CropRecordsPCL.GIS;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace DalbeZo.Maps
{
    /// <summary>
    /// Interaction logic for MapControl2_MapItem_Polygon_View.xaml
    /// </summary>
    public partial class MapControl2_MapItem_Polygon_View : UserControl
    {
        public MapControl2_MapItem_Polygon_View()
        {
            InitializeComponent();
        }
    }
}
