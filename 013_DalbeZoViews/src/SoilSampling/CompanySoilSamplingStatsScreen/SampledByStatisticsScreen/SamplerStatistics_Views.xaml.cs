/*
 * Code-behind for the sampler statistics WPF user control; its constructor only loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SoilSampling.CompanySoilSamplingStatsScreen.SampledByStatisticsScreen
{
	/// <summary>
	/// Interaction logic for SamplerStatistics_View.xaml
	/// </summary>
	public partial class SamplerStatistics_View : UserControl
	{
		public SamplerStatistics_View()
		{
			InitializeComponent();
		}
	}
}
