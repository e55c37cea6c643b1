using System;
using DalbeZo.Views.EditDropDowns.AirDrillPackerTypes;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	/// <summary>
	/// Singleton navigator for the admin-only packer type list.
	/// </summary>
	[SRDISingleton]
	public class AirDrillPackerType_TabNavigator
	{
		private ClientDeviceUser _clientDeviceUser;
		private IServiceProvider _ServiceProvider;

        public AirDrillPackerType_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_ServiceProvider = serviceProvider;
		}

		#region DisplayAirDrillPackerTypesView
		public void DisplayAirDrillPackerTypesView(TabbedView_ViewModel tabbedView)
		{

			// Users who are not administrators get nothing opened.
			if (_clientDeviceUser.IsAdministrator == false) { return; }

			// This key uses ClientDeviceID, not ClientDeviceUserID like the other admin lists, so
			// it is shared per device.
			string screenID;

			////	Setup the id for the new screen.
			screenID = $"AirDrillPackerTypes {_clientDeviceUser.ClientDeviceID}";

			////	Does the new screen already exist?
			if (tabbedView.ScreenAlreadyExists(screenID) == true)
			{
				////	Tell the tab view to move the window forward but DO NOT create a new window.
				tabbedView.FocusTab(screenID);
				return;
			}
			else
			{

				AirDrillPackerTypeEditor_ViewModel vm = _ServiceProvider.GetRequiredService<AirDrillPackerTypeEditor_ViewModel>();
				// Set before SetApp so the view model holds the tab view while loading.
				vm.TabbedView = tabbedView;
				vm.SetApp(tabbedView.App);
				tabbedView.AddDocument(vm, screenID);
			}

		}
		#endregion
	}
}
