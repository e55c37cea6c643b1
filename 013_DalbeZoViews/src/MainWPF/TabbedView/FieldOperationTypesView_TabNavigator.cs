/*
 * Opens the field operation types editor in a tab keyed by the device ID. It brings an existing
 * tab forward, or else adds a resolved and wired view model.
 */
using DalbeZo.Views.EditDropDowns.FieldOperationTypes;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region FieldOperationTypesView Region

	[CropRecordsPCL.SRDISingleton]
	public class FieldOperationTypesView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public FieldOperationTypesView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayFieldOperationTypesView(TabbedView_ViewModel tabbedView)
		{
			// With device 6 the name is " FieldOperationTypes 6", leading space included. No
			// administrator check is made, so any device user can open this tab.
			string tabName = $" FieldOperationTypes {_clientDeviceUser.ClientDeviceID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				var model = _serviceProvider.GetRequiredService<FieldOperationTypesView_ViewModel>();
				model.TabbedView = tabbedView;
				model.SetApp(tabbedView.App);
				tabbedView.AddDocument(model, tabName);
			}
		}
	}

	#endregion // FieldOperationTypesView Region

}
