/*
 * Resolves the assigned soil sampler dashboard view model, links it to the host tab view, adds it
 * as a document and then initializes it with the host's app, company and season.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class AssignedSoilSamplerDashboard_TabNavigator
	{
		IServiceProvider ServiceProvider;

		public AssignedSoilSamplerDashboard_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
		{
			this.ServiceProvider = serviceProvider;
		}

		public async Task DisplayAssignedSoilSamplerDashboard(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company, string season)
		{
			var vm = ServiceProvider.GetRequiredService<DalbeZo.Views.SoilSampling.AssignedSoilSamplerDashboard.AssignedSoilSamplerDashboard_ViewModel>();
			vm.TabbedView = tabbedView;

			// The tab is added before SetApp is awaited, so it appears while initialization is
			// still running. No existing-tab check is made.
			tabbedView.AddDocument(vm, null);

			await vm.SetApp(tabbedView.App, company, season);
		}
	}
}
