/*
 * Opens business region statistics in a new tab. The view model is resolved, linked to the host
 * tab view, initialized with the host's app, company and season, then added as a document.
 */
using DalbeZo.Views.SoilSampling.CompanySoilSamplingStatsScreen.BusinessRegionStatisticsScreen;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class BusinessRegionStatisticsView_TabNavigator
	{
		IServiceProvider ServiceProvider;

		public BusinessRegionStatisticsView_TabNavigator(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public void DisplayBusinessRegionStatisticsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company, string season)
		{
			var vm = ServiceProvider.GetRequiredService<BusinessRegionStatistics_ViewModel>();
			vm.TabbedView = tabbedView;

			// SetApp runs before AddDocument, so the view model is set up before it reaches the
			// tab host. Nothing checks for an already open tab.
			vm.SetApp(tabbedView.App, company, season);
			tabbedView.AddDocument(vm);
		}
	}
}
