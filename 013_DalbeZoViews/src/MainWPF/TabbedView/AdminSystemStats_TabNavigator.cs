/*
 * Opens the admin system statistics tab, one per device. The key comes from the device ID held
 * since construction. A matching tab is focused; otherwise a view model is resolved from the
 * injected provider, wired to the tabbed view and added under that key.
 */
using DalbeZo;
using DalbeZo.Views.UserView.AdminSystemStats;

using CropRecordsClientDB;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView {
    [CropRecordsPCL.SRDISingleton]
	public class AdminSystemStats_TabNavigator
	{
		IServiceProvider _serviceProvider;
		CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;

		public AdminSystemStats_TabNavigator(
			IServiceProvider serviceProvider,
			CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
		{
			_serviceProvider = serviceProvider;
			_clientDeviceUser = clientDeviceUser;
		}

		public void DisplayAdminSystemStats(
			TabbedView_ViewModel tabbedView)
		{
			// Every call from the same device builds the same key, so repeated requests land on
			// the one existing tab.
			var screenID = $"AdminSystemStats {_clientDeviceUser.ClientDeviceID}";

			if (tabbedView.ScreenAlreadyExists(screenID))
			{
				tabbedView.FocusTab(screenID);
				return;
			}

			var viewModel = _serviceProvider.GetRequiredService<AdminSystemStats_ViewModel>();
			viewModel.TabbedView = tabbedView;
			viewModel.SetApp(tabbedView.App);

			tabbedView.AddDocument(viewModel, screenID);

		}

	}
}
