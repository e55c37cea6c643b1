/*
 * Code-behind for a WPF user control; its constructor only calls InitializeComponent to load the
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.LandLocations
{
    /// <summary>
    /// Interaction logic for LandLocationPicker_View.xaml
    /// </summary>
    public partial class LandLocationPicker_View : UserControl
    {
        public LandLocationPicker_View()
        {
            InitializeComponent();
        }
    }
}
