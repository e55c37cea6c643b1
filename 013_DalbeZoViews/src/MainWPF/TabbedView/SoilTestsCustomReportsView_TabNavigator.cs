/*
 * Opens custom soil test reports for a farm in a new tab. The view model is resolved, linked to
 * the host tab view, initialized with app and farm, and added without a key.
 */
using DalbeZo.Views.SoilTests.SoilTestsCustomReportsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class SoilTestsCustomReportsView_TabNavigator
	{
		IServiceProvider ServiceProvider;

		public SoilTestsCustomReportsView_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
		{
			this.ServiceProvider = serviceProvider;
		}

		public void DisplaySoilTestsCustomReportsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Farm_Desktop farm)
		{
			var vm = ServiceProvider.GetRequiredService<SoilTestsCustomReports_ViewModel>();
			vm.TabbedView = tabbedView;

			// No existing-tab check is made before adding.
			vm.SetApp(tabbedView.App, farm);
			tabbedView.AddDocument(vm);
		}
	}
}
