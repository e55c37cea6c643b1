/*
 * Opens the harvest operation types editor as a tab keyed by device ID. It focuses the tab when it
 * already exists, and otherwise creates and adds one.
 */
using DalbeZo.Views.EditDropDowns.HarvestOperationTypes;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region HarvestOperationTypesView Region

	[CropRecordsPCL.SRDISingleton]
	public class HarvestOperationTypesView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public HarvestOperationTypesView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayHarvestOperationTypesView(TabbedView_ViewModel tabbedView)
		{
			// The name starts with two spaces, so for device 1 the key is "  HarvestOperationTypes
			// 1". Changing the spacing would give a different key from tabs already opened under
			// this one.
			string tabName = $"  HarvestOperationTypes {_clientDeviceUser.ClientDeviceID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				var model = _serviceProvider.GetRequiredService<HarvestOperationTypesView_ViewModel>();
				model.TabbedView = tabbedView;
				model.SetApp(tabbedView.App);
				tabbedView.AddDocument(model, tabName);
			}
		}
	}

	#endregion // HarvestOperationTypesView Region

}
