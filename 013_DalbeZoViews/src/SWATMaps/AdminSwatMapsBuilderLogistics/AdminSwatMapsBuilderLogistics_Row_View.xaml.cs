/*
 * Code-behind for the builder logistics row control; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.AdminSwatMapsBuilderLogistics
{
    public partial class AdminSwatMapsBuilderLogistics_Row_View : UserControl
    {

        public AdminSwatMapsBuilderLogistics_Row_View()
        {
            InitializeComponent();
        }
    }
}
