/*
 * Shows the fertilizing unit template editor as a tab when the injected device user is an
 * administrator, and otherwise does nothing.
 */
using DalbeZo.Views.EditDropDowns;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region FertilizingUnitTemplate_Editor_TabNavigator Region

	[SRDISingleton]
	public class FertilizingUnitTemplate_Editor_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public FertilizingUnitTemplate_Editor_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayFertilizingUnitTemplateView(TabbedView_ViewModel tabbedView)
		{
			if (!_clientDeviceUser.IsAdministrator)
				return;

			// For user ID 9 the key is "FertilizingUnitTemplate 9". ScreenAlreadyExists with that
			// key decides between focusing and creating.
			string tabName = $"FertilizingUnitTemplate {_clientDeviceUser.ClientDeviceUserID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				// The resolved view model is pointed at this tabbed view and its App before
				// AddDocument, so it is connected to both when the tab is created.
				FertilizingUnitTemplateEditor_ViewModel viewGeofenceLayers_OpenGLEditor_ViewModel = _serviceProvider.GetRequiredService<FertilizingUnitTemplateEditor_ViewModel>();
				viewGeofenceLayers_OpenGLEditor_ViewModel.TabbedView = tabbedView;
				viewGeofenceLayers_OpenGLEditor_ViewModel.SetApp(tabbedView.App);
				tabbedView.AddDocument(viewGeofenceLayers_OpenGLEditor_ViewModel, tabName);
			}
		}
	}

	#endregion // FertilizingUnitTemplate_Editor_TabNavigator Region

}
