/*
 * Opens the soil test sample ID print view, limited to one tab per device user. A key from the
 * stored user ID is checked and a match focuses that tab. Otherwise the resolved view model is
 * linked, set up and added under the key.
 */
using DalbeZo.Views.SoilTests.SoilTestSampleIDPrintWPF;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class SoilTestSampleIDPrintView_TabNavigator
	{
		IServiceProvider ServiceProvider;
		CropRecordsClientDB.ClientDeviceUser ClientDeviceUser;

		public SoilTestSampleIDPrintView_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
		{
			this.ServiceProvider = serviceProvider;
			this.ClientDeviceUser = clientDeviceUser;

		}

		public void DisplaySoilTestSampleIDPrintView(DalbeZo.Views.MainWPF.TabbedView.TabbedView_ViewModel tabbedView)
		{
			string unq = $"SoilTestSampleIDsReport {ClientDeviceUser.ClientDeviceUserID}";

			if (tabbedView.ScreenAlreadyExists(unq))
			{
				tabbedView.FocusTab(unq);
				return;
			}			
			
			var vm = ServiceProvider.GetRequiredService<SoilTestSampleIDPrint_ViewModel>();
			vm.TabbedView = tabbedView;

			// SetApp takes no arguments, so neither the host's app nor the user is passed in here.
			vm.SetApp();
			tabbedView.AddDocument(vm, unq);
		}
	}
}
