/*
 * Code-behind for the scatter-points map item's UserControl. It only loads its XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace DalbeZo.Maps
{
    /// <summary>
    /// Interaction logic for MapControl2_MapItem_ScatterPoints_View.xaml
    /// </summary>
    public partial class MapControl2_MapItem_ScatterPoints_View : UserControl
    {
        public MapControl2_MapItem_ScatterPoints_View()
        {
            InitializeComponent();
        }
    }
}
