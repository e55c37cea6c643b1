/*
 * Code-behind for the builder logistics list control; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.AdminSwatMapsBuilderLogistics
{
    public partial class AdminSwatMapsBuilderLogistics_View : UserControl
    {
        public AdminSwatMapsBuilderLogistics_View()
        {
            InitializeComponent();
        }

    }
}
