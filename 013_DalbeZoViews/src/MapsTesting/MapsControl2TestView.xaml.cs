/*
 * Code-behind for the maps test user control: on construction it only loads the content defined in
 * its XAML through InitializeComponent, and MapsControl2TestView_ViewModel names this type as its
 * view.
 */
using DalbeZo.Maps;
using DalbeZo.Views.Main;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.MapsTesting
{
    /// <summary>
    /// Interaction logic for MapsControl2TestView.xaml
    /// </summary>
    public partial class MapsControl2TestView : UserControl
    {

        public MapsControl2TestView()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
