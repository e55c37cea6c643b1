/*
 * Code-behind for a WPF user control; its constructor only calls InitializeComponent to build the
 * XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.LandLocations
{
    /// <summary>
    /// Interaction logic for LandLocationPicker_Row_View.xaml
    /// </summary>
    public partial class LandLocationPicker_Row_View : UserControl
    {
        public LandLocationPicker_Row_View()
        {
            InitializeComponent();
        }
    }
}
