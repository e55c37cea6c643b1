/*
 * Opens the soil test field areas editor in a tabbed view. It reuses a tab with the device-ID name
 * when present, and otherwise creates, wires and adds one.
 */
using DalbeZo.Views.EditDropDowns.SoilTestFieldAreas;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	#region SoilTestFieldAreasView Region

	[CropRecordsPCL.SRDISingleton]
	public class SoilTestFieldAreasView_TabNavigator
	{
		ClientDeviceUser _clientDeviceUser;
		IServiceProvider _serviceProvider;
		public SoilTestFieldAreasView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
		}

		public void DisplaySoilTestFieldAreasView(TabbedView_ViewModel tabbedView)
		{
			// For device 2 the name is "SoilTestFieldAreas 2". It is the only input
			// ScreenAlreadyExists receives, so tabs are told apart by name alone.
			string tabName = $"SoilTestFieldAreas {_clientDeviceUser.ClientDeviceID}";
			if (tabbedView.ScreenAlreadyExists(tabName))
				tabbedView.FocusTab(tabName);
			else
			{
				var model = _serviceProvider.GetRequiredService<SoilTestFieldAreasView_ViewModel>();
				model.TabbedView = tabbedView;
				model.SetApp(tabbedView.App);
				tabbedView.AddDocument(model, tabName);


			}
		}
	}

	#endregion // SoilTestFieldAreasView Region

}
