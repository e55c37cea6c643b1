/*
 * Opens the main settings screen, one tab per client device. The key is built from the injected
 * ClientDeviceUser's device ID. If that key is open, the tab is focused; otherwise a view model
 * from the service provider is linked to the tabbed view and its App, then added.
 */
using System;
using CropRecordsPCL;

using DalbeZo.Views.Main.DiagnosticSystemInformation;
using DalbeZo.Views.Main.MainSettings;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsClientDB;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	[SRDISingleton]
	public class MainSettings_TabNavigator
	{
		private readonly IServiceProvider _serviceProvider;
		private readonly ClientDeviceUser _clientDeviceUser;

		public MainSettings_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
		{
			_serviceProvider = serviceProvider;
			_clientDeviceUser = clientDeviceUser;
		}

		public void DisplayMainSettingsView(TabbedView_ViewModel tabbedView)
		{
			// The key uses ClientDeviceID rather than a user ID: device 4 gives "MainSettings 4".
			string screenId = $"MainSettings {_clientDeviceUser.ClientDeviceID}";

			if (tabbedView.ScreenAlreadyExists(screenId))
			{
				tabbedView.FocusTab(screenId);
				return;
			}

			// GetRequiredService throws if the view model type is not registered.
			var screenView_ViewModel = _serviceProvider.GetRequiredService<MainSettings_ViewModel>();
			screenView_ViewModel.TabbedView = tabbedView;
			screenView_ViewModel.SetApp(tabbedView.App);
			tabbedView.AddDocument(screenView_ViewModel, screenId);
		}
	}
}
