/*
 * Opens the admin screen for a named user. The key is built only from the device ID, and the view
 * model receives the tabbed view's app and the user name.
 */
using DalbeZo;
using DalbeZo.Views.UserView.AdminUserManagement;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView {
    [CropRecordsPCL.SRDISingleton]
	public class AdminUserManagement_User_TabNavigator
	{
		private readonly IServiceProvider _serviceProvider;

		public AdminUserManagement_User_TabNavigator(
			IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
		}

		public void DisplayAdminUserManagement_User(
			TabbedView_ViewModel tabbedView,
			CropRecordsApp app,
			ClientDeviceUser clientDeviceUser,
			string userName)
		{
			// The user name is not in the key. While one such tab is open, a request for another
			// user focuses the existing tab, which keeps the first name.
			var screenID = $"AdminUserManagement_User {clientDeviceUser.ClientDeviceID}";

			if (tabbedView.ScreenAlreadyExists(screenID))
			{
				tabbedView.FocusTab(screenID);
				return;
			}

			var viewModel = _serviceProvider.GetRequiredService<AdminUserManagement_User_ViewModel>();
			viewModel.TabbedView = tabbedView;
			viewModel.SetApp(tabbedView.App, userName);

			tabbedView.AddDocument(viewModel, screenID);

		}
	}
}
