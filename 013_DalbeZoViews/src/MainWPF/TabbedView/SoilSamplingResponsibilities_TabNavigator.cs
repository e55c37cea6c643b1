/*
 * Opens company soil sampling responsibilities in a new tab. The view model is resolved, linked to
 * the host tab view, initialized with app, company and season, then added as a document.
 */
using DalbeZo.Views.SoilSampling.SoilSamplingResponsibilitiesScreen;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class SoilSamplingResponsibilities_TabNavigator
	{
		IServiceProvider ServiceProvider;

		public SoilSamplingResponsibilities_TabNavigator(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public async Task DisplayCompanySoilSamplingResponsibilitiesView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company, string season)
		{
			var vm = ServiceProvider.GetRequiredService<SoilSamplingResponsibilities_View_ViewModel>();
			vm.TabbedView = tabbedView;

			// SetApp runs before AddDocument, and there is no existing-tab check.
			vm.SetApp(tabbedView.App, company, season);
			tabbedView.AddDocument(vm);
		}
	}
}
