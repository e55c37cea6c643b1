/*
 * Code-behind for a row control of the soil sample packages screen. Its constructor only builds
 * the control from its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SoilSampling.CompanySoilSamplePackagesScreen
{
    /// <summary>
    /// Interaction logic for CompanySoilSamplePackages_Row.xaml
    /// </summary>
    public partial class CompanySoilSamplePackages_Row : UserControl
    {
        public CompanySoilSamplePackages_Row()
        {
            InitializeComponent();
        }
    }
}
