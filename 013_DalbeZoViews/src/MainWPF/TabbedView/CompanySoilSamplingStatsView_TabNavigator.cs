/*
 * Opens company soil sampling statistics in a new tab. The view model is resolved from the service
 * provider, linked to the host tab view, initialized with app, company and season, then added.
 */
using DalbeZo.Views.SoilSampling.CompanySoilSamplingStatsScreen;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class CompanySoilSamplingStatsView_TabNavigator
	{
		IServiceProvider ServiceProvider;

		public CompanySoilSamplingStatsView_TabNavigator(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public void DisplayCompanySoilSamplingStatsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company, string season)
		{
			// GetRequiredService throws if this view model type is not registered.
			CompanySoilSamplingStats_View_ViewModel vm = ServiceProvider.GetRequiredService<CompanySoilSamplingStats_View_ViewModel>();
			vm.TabbedView = tabbedView;

			vm.SetApp(tabbedView.App, company, season);
			tabbedView.AddDocument(vm);
		}
	}
}
