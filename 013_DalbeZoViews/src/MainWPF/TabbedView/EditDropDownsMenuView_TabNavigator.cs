/*
 * Opens the drop-down editing menu in a tabbed view. It reuses an open tab with the same name, and
 * otherwise creates, wires and adds a new menu view model.
 */
using DalbeZo.Views.EditDropDowns;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region EditDropDownsMenuView Region

	[SRDISingleton]
	public class EditDropDownsMenuView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		private IServiceProvider _serviceProvider;
		public EditDropDownsMenuView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayEditDropDownsMenuView(TabbedView_ViewModel tabbedView)
		{
			// The device ID is read from the user object stored at construction, so the name takes
			// the form "Edit DropDowns Menu 3" for device 3.
			string tabName = $"Edit DropDowns Menu {_clientDeviceUser.ClientDeviceID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				EditDropDownsMenu_ViewModel newViewModel = _serviceProvider.GetRequiredService<EditDropDownsMenu_ViewModel>();
				newViewModel.TabbedView = tabbedView;
				newViewModel.SetApp(tabbedView.App);
				tabbedView.AddDocument(newViewModel, tabName);
			}
		}
	}

	#endregion // EditDropDownsMenuView Region

}
