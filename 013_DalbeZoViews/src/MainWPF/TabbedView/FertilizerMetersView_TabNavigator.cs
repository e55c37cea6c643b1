/*
 * Opens the fertilizer meters editor in a tab for administrators. It reuses an existing tab whose
 * name matches the user-ID-based key, and otherwise adds a newly resolved and wired view model.
 */
using DalbeZo.Views.EditDropDowns.FertilizerMeters;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region FertilizerMetersView Region

	[SRDISingleton]
	public class FertilizerMetersView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public FertilizerMetersView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayFertilizerMetersView(TabbedView_ViewModel tabbedView)
		{
			if (!_clientDeviceUser.IsAdministrator)
				return;

			// With ClientDeviceUserID 5 the key is "FertilizerMeters 5". The same string goes to
			// ScreenAlreadyExists, FocusTab and AddDocument, so all three must stay in step.
			string tabName = $"FertilizerMeters {_clientDeviceUser.ClientDeviceUserID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				FertilizerMeters_View_ViewModel viewGeofenceLayers_OpenGLEditor_ViewModel = _serviceProvider.GetRequiredService<FertilizerMeters_View_ViewModel>();
				viewGeofenceLayers_OpenGLEditor_ViewModel.TabbedView = tabbedView;
				viewGeofenceLayers_OpenGLEditor_ViewModel.SetApp(tabbedView.App);
				tabbedView.AddDocument(viewGeofenceLayers_OpenGLEditor_ViewModel, tabName);
			}
		}
	}

	#endregion // FertilizerMetersView Region

}
