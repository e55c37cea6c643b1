/*
 * Opens the inoculants editor as a tab, for administrators only. The tab is keyed by device user
 * ID, so repeated calls focus the tab already open instead of adding another.
 */
using DalbeZo.Views.EditDropDowns.InoculantsEditor;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region Inoculants_Viewer_TabNavigator Region

	[CropRecordsPCL.SRDISingleton]
	public class InoculantsView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;

		public InoculantsView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayInoculantsView(TabbedView_ViewModel tabbedView)
		{
			// Non-administrators return before anything is looked up or resolved, so the tabbed
			// view is left as it was.
			if (!_clientDeviceUser.IsAdministrator)
				return;

			string tabName = $"Inoculants {_clientDeviceUser.ClientDeviceUserID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				// GetRequiredService throws if this view model is not registered.
				Inoculants_Editor_ViewModel InoculantEditor_ViewModel = _serviceProvider.GetRequiredService<Inoculants_Editor_ViewModel>();
				InoculantEditor_ViewModel.TabbedView = tabbedView;
				InoculantEditor_ViewModel.SetApp(tabbedView.App);
				
				tabbedView.AddDocument(InoculantEditor_ViewModel, tabName);
			}
		}
	}

	#endregion // Inoculants_Viewer_TabNavigator Region

}
