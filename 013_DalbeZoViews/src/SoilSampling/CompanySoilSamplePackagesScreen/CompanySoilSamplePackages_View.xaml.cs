/*
 * Code-behind for the soil sample packages view. Its constructor only calls InitializeComponent to
 * build the control from its XAML markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SoilSampling.CompanySoilSamplePackagesScreen
{
    /// <summary>
    /// Interaction logic for CompanySoilSamplePackages_View.xaml
    /// </summary>
    public partial class CompanySoilSamplePackages_View : UserControl
    {
        public CompanySoilSamplePackages_View()
        {
            InitializeComponent();
        }
    }
}
