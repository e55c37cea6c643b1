/*
 * Opens the fertilizers editor in a tab, for administrators only. The tab name is built from the
 * device user ID, so a second call focuses the tab already open.
 */
using DalbeZo.Views.EditDropDowns.FertilizersEditor;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region Fertilizers_Viewer_TabNavigator Region

	[CropRecordsPCL.SRDISingleton]
	public class Fertilizers_Editor_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;

		public Fertilizers_Editor_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayFertilizersView(TabbedView_ViewModel tabbedView)
		{
			// Non-administrators leave silently: no tab is focused or added, and the caller gets
			// no indication.
			if (!_clientDeviceUser.IsAdministrator)
				return;

			string tabName = $"Fertilizers {_clientDeviceUser.ClientDeviceUserID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				// GetRequiredService throws if the editor view model is not registered.
				Fertilizers_Editor_ViewModel FertilizerEditor_ViewModel = _serviceProvider.GetRequiredService<Fertilizers_Editor_ViewModel>();
				FertilizerEditor_ViewModel.TabbedView = tabbedView;
				FertilizerEditor_ViewModel.SetApp(tabbedView.App);

				tabbedView.AddDocument(FertilizerEditor_ViewModel, tabName);
			}
		}
	}

	#endregion // Fertilizers_Viewer_TabNavigator Region

}
