/*
 * Opens the Rx and reports logistics view for a company, grower and farm, with one tab per user
 * and combination. The key built from those IDs is checked first. An existing tab gets focus;
 * otherwise the resolved view model is linked, initialized and added under the key.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class RxandReportsLogisticsView_TabNavigator
	{
		IServiceProvider ServiceProvider;
		CropRecordsClientDB.ClientDeviceUser ClientDeviceUser;

		public RxandReportsLogisticsView_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
		{
			this.ServiceProvider = serviceProvider;
			this.ClientDeviceUser = clientDeviceUser;
		}

		public void DisplayRxandReportsLogisticsView(DalbeZo.Views.MainWPF.TabbedView.TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company, CropRecordsClientDB.Company grower, CropRecordsClientDB.Farm_Desktop farm)
		{
			// Company, grower and farm must be non-null, since their IDs are read here.
			string unq = $"RxandReportsLogisticsView {ClientDeviceUser.ClientDeviceUserID} {company.CompanyID} {grower.CompanyID} {farm.FarmID}";

			if (tabbedView.ScreenAlreadyExists(unq))
			{
				tabbedView.FocusTab(unq);
				return;
			}

			var vm = ServiceProvider.GetRequiredService<DalbeZo.Views.RxandReportsLogistics.RxandReportsLogisticsView_ViewModel>();
			if (vm == null) return;

			vm.TabbedView = tabbedView;
			vm.SetApp(tabbedView.App, company, grower, farm);
			tabbedView.AddDocument(vm, unq);
		}
	}
}
