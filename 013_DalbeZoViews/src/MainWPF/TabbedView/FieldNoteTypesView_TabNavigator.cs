/*
 * Opens the field note types editor as a tab named from the device ID. It reuses an open tab with
 * the same name instead of creating another.
 */
using DalbeZo.Views.EditDropDowns.FieldNoteTypes;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region FieldNoteTypesView Region

	[CropRecordsPCL.SRDISingleton]
	public class FieldNoteTypesView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public FieldNoteTypesView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplayFieldNoteTypesView(TabbedView_ViewModel tabbedView)
		{
			// The leading space is part of the key, e.g. " FieldNoteTypes 2" for device 2, and it
			// is passed as-is to all three tab calls.
			string tabName = $" FieldNoteTypes {_clientDeviceUser.ClientDeviceID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				var model = _serviceProvider.GetRequiredService<FieldNoteTypesView_ViewModel>();
				model.TabbedView = tabbedView;
				model.SetApp(tabbedView.App);
				tabbedView.AddDocument(model, tabName);
			}
		}
	}

	#endregion // FieldNoteTypesView Region

}
