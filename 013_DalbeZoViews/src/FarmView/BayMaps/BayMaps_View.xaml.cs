/*
 * Code-behind for a user control that holds a settable BayMaps_ViewModel reference; its
 * constructor and its text-box selection handler both have empty bodies.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.FarmView.BayMaps
{
    /// <summary>
    /// Interaction logic for BayMaps_View.xaml
    /// </summary>
    public partial class BayMaps_View : UserControl
    {
        public BayMaps_ViewModel ViewModel { get; set; }

        public BayMaps_View()
        {
        }

        private void TextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {

        }

    }
}
