/*
 * Code-behind for the license view; the constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Main.DisplayLicenseScreen
{
    /// <summary>
    /// Interaction logic for DisplayLicenseView.xaml
    /// </summary>
    public partial class DisplayLicenseView : UserControl
    {
        public DisplayLicenseView()
        {
            InitializeComponent();
        }
    }
}
