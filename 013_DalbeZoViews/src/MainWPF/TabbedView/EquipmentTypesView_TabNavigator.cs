/*
 * Opens the equipment types editor as a tab named after the device ID, or brings that tab to the
 * front if it is already open.
 */
using DalbeZo.Views.EditDropDowns.EquipmentTypes;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region EquipmentTypesView Region

	[CropRecordsPCL.SRDISingleton]
	public class EquipmentTypesView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public EquipmentTypesView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayEquipmentTypesView(TabbedView_ViewModel tabbedView)
		{
			string tabName = $"EquipmentTypes {_clientDeviceUser.ClientDeviceID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				// A tab is added only on this branch, so repeated calls add one only while no
				// screen with this name exists.
				var model = _serviceProvider.GetRequiredService<EquipmentTypesView_ViewModel>();
				model.TabbedView = tabbedView;
				model.SetApp(tabbedView.App);
				tabbedView.AddDocument(model, tabName);
			}
		}
	}

	#endregion // EquipmentTypesView Region

}
