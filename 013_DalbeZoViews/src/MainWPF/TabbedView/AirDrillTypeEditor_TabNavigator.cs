using System;
using DalbeZo.Views.EditDropDowns.AirDrillTypes;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	/// <summary>
	/// Singleton navigator for the admin-only air drill type list.
	/// </summary>
	[SRDISingleton]
	public class AirDrillTypeEditor_TabNavigator
	{
		private ClientDeviceUser _clientDeviceUser;
		private IServiceProvider _ServiceProvider;

        public AirDrillTypeEditor_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_ServiceProvider = serviceProvider;
		}

		#region DisplayAirDrillTypesView
		public void DisplayAirDrillTypesView(TabbedView_ViewModel tabbedView)
		{

			// Users who are not administrators get nothing opened.
			if (_clientDeviceUser.IsAdministrator == false) { return; }

			// One tab per device user, keyed by its user ID.
			string screenID;

			////	Setup the id for the new screen.
			screenID = $"AirDrillTypes {_clientDeviceUser.ClientDeviceUserID}";

			////	Does the new screen already exist?
			if (tabbedView.ScreenAlreadyExists(screenID) == true)
			{
				////	Tell the tab view to move the window forward but DO NOT create a new window.
				tabbedView.FocusTab(screenID);
				return;
			}
			else
			{

				AirDrillTypeEditor_ViewModel vm = _ServiceProvider.GetRequiredService<AirDrillTypeEditor_ViewModel>();
				// Set before SetApp so the view model holds the tab view while loading.
				vm.TabbedView = tabbedView;
				vm.SetApp(tabbedView.App);
				tabbedView.AddDocument(vm, screenID);
			}

		}
		#endregion
	}
}
