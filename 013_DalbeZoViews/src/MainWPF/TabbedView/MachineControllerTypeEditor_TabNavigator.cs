/*
 * Opens the machine controller types editor as a tab, for administrators only. The tab is named
 * from the device user ID and focused when it is already open.
 */
using DalbeZo.Views.EditDropDowns.MachineControllerTypesNS;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region MachineControllerTypeEditor_TabNavigator Region

	[CropRecordsPCL.SRDISingleton]
	public class MachineControllerTypeEditor_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public MachineControllerTypeEditor_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayMachineControllerTypesView(TabbedView_ViewModel tabbedView)
		{
			// Returning here skips the tab lookup entirely, so for a non-administrator nothing is
			// focused or added, even if a tab with this name is open.
			if (!_clientDeviceUser.IsAdministrator)
				return;


			string tabName = $"MachineControllerTypes {_clientDeviceUser.ClientDeviceUserID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				// The resolved view model is given TabbedView and App before it is added.
				MachineControllerTypeEditor_ViewModel MachineControllerTypesViewModel = _serviceProvider.GetRequiredService<MachineControllerTypeEditor_ViewModel>();
				MachineControllerTypesViewModel.TabbedView = tabbedView;

				MachineControllerTypesViewModel.SetApp(tabbedView.App);

				tabbedView.AddDocument(MachineControllerTypesViewModel, tabName);
			}
		}
	}

	#endregion // MachineControllerTypeEditor_TabNavigator Region

}
