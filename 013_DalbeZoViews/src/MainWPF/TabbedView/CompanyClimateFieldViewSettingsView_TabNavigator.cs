/*
 * Opens a company settings tab, but only when the injected client device user has a current user;
 * the view model comes from the service provider, gets the tabbed view, its app and the company,
 * and is added as a document.
 */
using DalbeZo.Views.CFV.CompanyClimateFieldViewSettings;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[SRDISingleton]
	public class CompanyClimateFieldViewSettingsView_TabNavigator
	{
		private ClientDeviceUser _clientDeviceUser;
		private IServiceProvider _ServiceProvider;

        public CompanyClimateFieldViewSettingsView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_ServiceProvider = serviceProvider;
		}

		#region DisplayCompanyClimateFieldViewSettingsView
		public void DisplayCompanyClimateFieldViewSettingsView(TabbedView_ViewModel tabbedView, Company company)
		{
			if (_clientDeviceUser.CurrentUser == null) 
			{ 
				return;
			}
			
			// The null screen ID goes with no existing-tab check, so each call past the user check
			// adds a document.
			CompanyClimateFieldViewSettingsView_ViewModel vm = _ServiceProvider.GetRequiredService<CompanyClimateFieldViewSettingsView_ViewModel>();
			vm.TabbedView = tabbedView;
			vm.SetApp(tabbedView.App, company);
			tabbedView.AddDocument(vm, null);

		}
		#endregion
	}
}
