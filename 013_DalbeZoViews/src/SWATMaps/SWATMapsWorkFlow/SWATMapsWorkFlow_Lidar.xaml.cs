/*
 * Code-behind for a lidar view that only loads its XAML; its grid selection handler is empty, so
 * selecting rows runs no code here.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Interaction logic for SWATMapsWorkFlow_Lidar.xaml
    /// </summary>
    public partial class SWATMapsWorkFlow_Lidar : UserControl
    {
        public SWATMapsWorkFlow_Lidar()
        {
            InitializeComponent();
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
