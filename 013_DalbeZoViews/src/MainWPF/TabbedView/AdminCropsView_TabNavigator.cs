using System;
using DalbeZo.Views.EditDropDowns.Crops;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	/// <summary>
	/// Singleton navigator for the crop list; it makes no administrator check itself.
	/// </summary>
	[SRDISingleton]
	public class AdminCropsView_TabNavigator
	{
		private IServiceProvider _ServiceProvider;
		private ClientDeviceUser _clientDeviceUser;

		public AdminCropsView_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
		{
			_ServiceProvider = serviceProvider;
			_clientDeviceUser = clientDeviceUser;
		}

		#region DisplayAdminCropsView_ViewModel
		public void DisplayAdminCropsView (TabbedView_ViewModel tabbedView)
		{
			// Keyed by ClientDeviceID, giving one crop list tab per device.
			string screenID;

			////	Setup the id for the new screen.
			screenID = $"AdminCrops {_clientDeviceUser.ClientDeviceID}";

			////	Does the new screen already exist?
			if (tabbedView.ScreenAlreadyExists(screenID) == true)
			{
				////	Tell the tab view to move the window forward but DO NOT create a new window.
				tabbedView.FocusTab(screenID);
				return;
			}
			else
			{
				//	Get the view model.
				AdminCropsView_ViewModel vm = _ServiceProvider.GetRequiredService<AdminCropsView_ViewModel>();
				// Set before SetApp so the view model holds the tab view while loading.
				vm.TabbedView = tabbedView;
				vm.SetApp(tabbedView.App);

				tabbedView.AddDocument(vm, screenID);
			}

		}
		#endregion
	}
}
