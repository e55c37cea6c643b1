/*
 * Opens a certifications tab for a company when the injected client device user has a current
 * user, passing the tabbed view, its app and the company to a view model from the service
 * provider.
 */
using DalbeZo.Views.CompanyCertifications;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[SRDISingleton]
	public class CompanyCertificationsView_TabNavigator
	{
		private ClientDeviceUser _clientDeviceUser;
		private IServiceProvider _ServiceProvider;

        public CompanyCertificationsView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_ServiceProvider = serviceProvider;
		}

		#region DisplayCompanyCertificationsView
		public void DisplayCompanyCertificationsView(TabbedView_ViewModel tabbedView, Company company)
		{
			if (_clientDeviceUser.CurrentUser == null) 
			{ 
				return;
			}
			
			CompanyCertificationsView_ViewModel vm = _ServiceProvider.GetRequiredService<CompanyCertificationsView_ViewModel>();
			vm.TabbedView = tabbedView;
			vm.SetApp(tabbedView.App, company);
			// No existing tab is looked up first, so each call that gets here adds a document.
			tabbedView.AddDocument(vm, null);

		}
		#endregion
	}
}
