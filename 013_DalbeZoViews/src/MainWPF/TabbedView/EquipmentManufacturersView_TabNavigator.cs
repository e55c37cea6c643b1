/*
 * Opens the equipment manufacturers editor in a tab keyed by the device ID. When that key is
 * already open, it focuses the existing tab instead of creating a second one.
 */
using DalbeZo.Views.EditDropDowns.EquipmentManufacturers;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region EquipmentManufacturers Region

	[SRDISingleton]
	public class EquipmentManufacturersView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public EquipmentManufacturersView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayEquipmentManufacturersView(TabbedView_ViewModel tabbedView)
		{
			string tabName = $"EquipmentManufacturers {_clientDeviceUser.ClientDeviceID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				// GetRequiredService throws InvalidOperationException when the view model type is
				// not registered. The view model gets TabbedView and App before AddDocument, so it
				// is connected when it is handed to the tab host.
				EquipmentManufacturersView_ViewModel viewGeofenceLayers_OpenGLEditor_ViewModel = _serviceProvider.GetRequiredService<EquipmentManufacturersView_ViewModel>();
				viewGeofenceLayers_OpenGLEditor_ViewModel.TabbedView = tabbedView;
				viewGeofenceLayers_OpenGLEditor_ViewModel.SetApp(tabbedView.App);
				tabbedView.AddDocument(viewGeofenceLayers_OpenGLEditor_ViewModel, tabName);
			}
		}
	}

	#endregion // EquipmentManufacturers Region

}
