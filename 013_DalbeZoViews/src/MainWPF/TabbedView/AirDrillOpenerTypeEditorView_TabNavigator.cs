using System;
using DalbeZo.Views.EditDropDowns.AirDrillOpenerTypes;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	/// <summary>
	/// Singleton navigator for the admin-only opener type list.
	/// </summary>
	[SRDISingleton]
	public class AirDrillOpenerTypeEditorView_TabNavigator
	{
		private ClientDeviceUser _clientDeviceUser;
		private IServiceProvider _ServiceProvider;

        public AirDrillOpenerTypeEditorView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_ServiceProvider = serviceProvider;
		}

		#region DisplayAirDrillOpenerTypeEditorView
		public void DisplayAirDrillOpenerTypesView(TabbedView_ViewModel tabbedView)
		{
			// Users who are not administrators fall through and nothing opens.
			if (_clientDeviceUser.IsAdministrator == true)
			{
				// One tab per device user, keyed by its user ID.
				string screenID;

				////	Setup the id for the new screen.
				screenID = $"AirDrillOpenerTypes {_clientDeviceUser.ClientDeviceUserID}";

				////	Does the new screen already exist?
				if (tabbedView.ScreenAlreadyExists(screenID) == true)
				{
					////	Tell the tab view to move the window forward but DO NOT create a new window.
					tabbedView.FocusTab(screenID);
					return;
				}
				else
				{

					AirDrillOpenerTypeEditorView_ViewModel vm = _ServiceProvider.GetRequiredService<AirDrillOpenerTypeEditorView_ViewModel>();
					// Set before SetApp so the view model holds the tab view while loading.
					vm.TabbedView = tabbedView;
					vm.SetApp(tabbedView.App);
					tabbedView.AddDocument(vm, screenID);
				}
			}
		}
		#endregion
	}
}
