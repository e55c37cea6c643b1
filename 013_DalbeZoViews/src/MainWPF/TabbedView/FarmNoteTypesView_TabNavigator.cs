/*
 * Opens the farm note types editor in a tabbed view. It reuses a tab with the same device-based
 * name, or else resolves, wires and adds a fresh view model.
 */
using DalbeZo.Views.EditDropDowns.FarmNoteTypes;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region FarmNoteTypesView Region

	[CropRecordsPCL.SRDISingleton]
	public class FarmNoteTypesView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public FarmNoteTypesView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayFarmNoteTypesView(TabbedView_ViewModel tabbedView)
		{
			string tabName = $"FarmNoteTypes {_clientDeviceUser.ClientDeviceID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				// Whether this returns a new instance or a shared one depends on how the view
				// model is registered with the service provider.
				var model = _serviceProvider.GetRequiredService<FarmNoteTypesView_ViewModel>();
				model.TabbedView = tabbedView;
				model.SetApp(tabbedView.App);
				tabbedView.AddDocument(model, tabName);
			}
		}
	}

	#endregion // FarmNoteTypesView Region

}
