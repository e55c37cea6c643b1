/*
 * Opens a setup tab for a company once the injected client device user has a current user; a view
 * model from the service provider gets the tabbed view, its app and the company, then is added as
 * a document.
 */
using DalbeZo.Views.CFV.ClimateFieldViewSetup;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[SRDISingleton]
	public class ClimateFieldViewSetupView_TabNavigator
	{
		private ClientDeviceUser _clientDeviceUser;
		private IServiceProvider _ServiceProvider;

        public ClimateFieldViewSetupView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_ServiceProvider = serviceProvider;
		}

		#region DisplayClimateFieldViewSetupView
		public void DisplayClimateFieldViewSetupView(TabbedView_ViewModel tabbedView, Company company)
		{
			// Without a current user the call does nothing.
			if (_clientDeviceUser.CurrentUser == null) 
			{ 
				return;
			}
			
			ClimateFieldView_Setup_ViewModel vm = _ServiceProvider.GetRequiredService<ClimateFieldView_Setup_ViewModel>();
			vm.TabbedView = tabbedView;
			vm.SetApp(tabbedView.App, company);
			tabbedView.AddDocument(vm, null);

		}
		#endregion
	}
}
