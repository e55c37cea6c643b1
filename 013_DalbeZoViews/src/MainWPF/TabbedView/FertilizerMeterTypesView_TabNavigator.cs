/*
 * Shows the fertilizer meter types editor as a tab, but only when the injected device user is an
 * administrator. The tab is keyed by the user ID and is focused instead of re-added when already
 * open.
 */
using DalbeZo.Views.EditDropDowns.FertilizerMeterTypes;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region FertilizerMeterTypesView Region

	[SRDISingleton]
	public class FertilizerMeterTypesView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public FertilizerMeterTypesView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayFertilizerMeterTypesView(TabbedView_ViewModel tabbedView)
		{
			// Non-administrators return here before any tab lookup or service resolution, so
			// nothing in the tabbed view changes.
			if (!_clientDeviceUser.IsAdministrator)
				return;

			string tabName = $"FertilizerMeterTypes {_clientDeviceUser.ClientDeviceUserID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				// The view model is linked to the tab host and the app before AddDocument hands it
				// over.
				FertilizerMeterTypes_View_ViewModel viewGeofenceLayers_OpenGLEditor_ViewModel = _serviceProvider.GetRequiredService<FertilizerMeterTypes_View_ViewModel>();
				viewGeofenceLayers_OpenGLEditor_ViewModel.TabbedView = tabbedView;
				viewGeofenceLayers_OpenGLEditor_ViewModel.SetApp(tabbedView.App);
				tabbedView.AddDocument(viewGeofenceLayers_OpenGLEditor_ViewModel, tabName);
			}
		}
	}

	#endregion // FertilizerMeterTypesView Region

}
