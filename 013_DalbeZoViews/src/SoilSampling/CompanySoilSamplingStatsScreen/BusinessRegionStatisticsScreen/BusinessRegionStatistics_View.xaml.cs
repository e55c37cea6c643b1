/*
 * Code-behind for the business region statistics view. Its constructor just calls
 * InitializeComponent to build the control from its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SoilSampling.CompanySoilSamplingStatsScreen.BusinessRegionStatisticsScreen
{
    /// <summary>
    /// Interaction logic for BusinessRegionStatistics_View.xaml
    /// </summary>
    public partial class BusinessRegionStatistics_View : UserControl
    {
        public BusinessRegionStatistics_View()
        {
            InitializeComponent();
        }
    }
}
