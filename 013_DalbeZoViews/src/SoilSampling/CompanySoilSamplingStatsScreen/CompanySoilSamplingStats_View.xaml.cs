/*
 * Code-behind for the company soil sampling stats view; its constructor only loads the markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SoilSampling.CompanySoilSamplingStatsScreen
{
    /// <summary>
    /// Interaction logic for CompanySoilSamplingStats_View.xaml
    /// </summary>
    public partial class CompanySoilSamplingStats_View : UserControl
    {
        public CompanySoilSamplingStats_View()
        {
            InitializeComponent();
        }
    }
}
