/*
 * Opens the admin user management tab, one per device. It builds a key from the device ID given at
 * construction and focuses a tab that already has that key. Otherwise it resolves the view model
 * from the injected provider, sets its tabbed view and app, and adds it.
 */
using DalbeZo;
using DalbeZo.Views.UserView.AdminUserManagement;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView {
    [CropRecordsPCL.SRDISingleton]
	public class AdminUserManagement_TabNavigator
	{
		IServiceProvider _serviceProvider;
		CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;

		public AdminUserManagement_TabNavigator(
			IServiceProvider serviceProvider,
			CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
		{
			_serviceProvider = serviceProvider;
			_clientDeviceUser = clientDeviceUser;
		}

		public void DisplayAdminUserManagement(
			TabbedView_ViewModel tabbedView)
		{
			// The same device always yields the same key, so this screen cannot be opened twice on
			// one device.
			var screenID = $"AdminUserManagement {_clientDeviceUser.ClientDeviceID}";

			if (tabbedView.ScreenAlreadyExists(screenID))
			{
				tabbedView.FocusTab(screenID);
				return;
			}

			var viewModel = _serviceProvider.GetRequiredService<AdminUserManagement_ViewModel>();
			viewModel.TabbedView = tabbedView;
			viewModel.SetApp(tabbedView.App);

			tabbedView.AddDocument(viewModel, screenID);

		}
	}
}
