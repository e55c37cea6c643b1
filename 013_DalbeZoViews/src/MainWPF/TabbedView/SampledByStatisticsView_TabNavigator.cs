/*
 * Opens sampled-by statistics in a new tab. The view model is resolved, linked to the host tab
 * view, initialized with app, company and season, and added without a key.
 */
using DalbeZo.Views.SoilSampling.CompanySoilSamplingStatsScreen.SampledByStatisticsScreen;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class SampledByStatisticsView_TabNavigator
	{
		IServiceProvider ServiceProvider;

		public SampledByStatisticsView_TabNavigator(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public async Task DisplaySampledByStatisticsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company, string season)
		{
			var vm = ServiceProvider.GetRequiredService<SamplerStatistics_ViewModel>();
			vm.TabbedView = tabbedView;

			// Initialization happens before AddDocument, so the view model is set up before it is
			// shown.
			vm.SetApp(tabbedView.App, company, season);
			tabbedView.AddDocument(vm);
		}
	}
}
