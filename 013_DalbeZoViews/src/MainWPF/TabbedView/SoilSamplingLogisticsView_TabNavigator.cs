/*
 * Opens the soil sampling logistics view for a company, grower and farm, keyed per device user and
 * that combination. An existing tab with the key gets focus and the method returns. Otherwise the
 * resolved view model is linked to the host, initialized and added under the key.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class SoilSamplingLogisticsView_TabNavigator
	{
		IServiceProvider ServiceProvider;
		CropRecordsClientDB.ClientDeviceUser ClientDeviceUser;

		public SoilSamplingLogisticsView_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
		{
			this.ServiceProvider = serviceProvider;
			this.ClientDeviceUser = clientDeviceUser;
		}

		public void DisplaySoilSamplingLogisticsView(DalbeZo.Views.MainWPF.TabbedView.TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company, CropRecordsClientDB.Company grower, CropRecordsClientDB.Farm_Desktop farm)
		{
			// For example, the same user opening the same farm for another grower gets a different
			// key and a second tab.
			string unq = $"SoilSamplingLogisticsView {ClientDeviceUser.ClientDeviceUserID} {company.CompanyID} {grower.CompanyID} {farm.FarmID}";

			if (tabbedView.ScreenAlreadyExists(unq))
			{
				tabbedView.FocusTab(unq);
				return;
			}			
			
			var vm = ServiceProvider.GetRequiredService<DalbeZo.Views.SoilSampling.SoilSamplingLogisticsView_ViewModel>();
			vm.TabbedView = tabbedView;

			vm.SetApp(tabbedView.App, company, grower, farm);
			tabbedView.AddDocument(vm, unq);
		}
	}
}
