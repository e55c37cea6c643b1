/*
 * Code-behind for the workflow user control. The constructor loads its XAML through
 * InitializeComponent, which must run before any named element in that markup can be used.
 */
using System.Windows.Controls;
using System.Windows;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public partial class SWATMapsWorkFlow_View : UserControl
    {
        public SWATMapsWorkFlow_View()
        {
            InitializeComponent();
        }

        private void SWATMapsWorkFlow_LayerPrep_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void SWATMapsWorkFlow_ECMaps_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
