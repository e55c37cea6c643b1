/*
 * Opens the sales regions view for a company. If a tab with the same company key is open, it is
 * focused instead of adding another.
 */
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[CropRecordsPCL.SRDISingleton]
	public class SalesRegionsView_TabNavigator
	{
		CropRecordsClientDB.ClientDeviceUser ClientDeviceUser;

		public SalesRegionsView_TabNavigator(CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
		{
			this.ClientDeviceUser = clientDeviceUser;
		}

		public void DisplaySalesRegionsView(DalbeZo.Views.MainWPF.TabbedView.TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
		{
			// Keyed by company only, so the device user plays no part in reuse.
			string unq = $"SalesRegions {company.CompanyID}";

			if (tabbedView.ScreenAlreadyExists(unq))
			{
				tabbedView.FocusTab(unq);
				return;
			}

			// Built directly and handed the stored device user, not resolved from the service
			// provider.
			var vm = new DalbeZo.Views.Sales.SalesRegionsView.SalesRegions_View_ViewModel(ClientDeviceUser);
			vm.TabbedView = tabbedView;

			vm.SetApp(tabbedView.App, company);
			tabbedView.AddDocument(vm, unq);
		}
	}
}
