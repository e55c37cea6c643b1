/*
 * Opens the insecticide groups editor in a tab keyed by device ID. An open tab with that name is
 * focused; otherwise a view model is resolved, linked to the tab host and app, and added.
 */
using DalbeZo.Views.EditDropDowns.InsecticideGroups;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region InsecticideGroupsView Region

	[SRDISingleton]
	public class InsecticideGroupsView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public InsecticideGroupsView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayInsecticideGroupsView(TabbedView_ViewModel tabbedView)
		{
			// For device 3 the name is "InsecticideGroups 3", used unchanged as lookup key, focus
			// target and new tab title.
			string tabName = $"InsecticideGroups {_clientDeviceUser.ClientDeviceID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				// Whether a fresh instance comes back depends on how this view model is
				// registered.
				InsecticideGroupsView_ViewModel OpenGLGeofenceLayers_OpenGLEditor_ViewModel = _serviceProvider.GetRequiredService<InsecticideGroupsView_ViewModel>();
				OpenGLGeofenceLayers_OpenGLEditor_ViewModel.TabbedView = tabbedView;
				OpenGLGeofenceLayers_OpenGLEditor_ViewModel.SetApp(tabbedView.App);
				tabbedView.AddDocument(OpenGLGeofenceLayers_OpenGLEditor_ViewModel, tabName);

			}
		}
	}

	#endregion // InsecticideGroupsView Region

}
