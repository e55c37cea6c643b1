using System;
using System.Collections.Generic;
using DalbeZo.Views.CropsWPF.FarmCropPlantings;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	/// <summary>
	/// Singleton navigator for farm crop planting screens, one edit tab and one batch-edit tab per
	/// farm.
	/// </summary>
	[SRDISingleton]
	public class FarmCropPlantingsOverViewTabNavigator
	{
		private IServiceProvider? _serviceProvider;

		public FarmCropPlantingsOverViewTabNavigator(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
		}

		public void DisplayEditFarmCropPlantings(TabbedView_ViewModel tabbedView, Farm_Desktop farm, int cropYear)
		{
			// The key leaves out the crop year, so a second call for the same farm in another year
			// only focuses the tab already open.
			string screenID;
			////	Setup the id for the new screen.
			screenID = $"FarmCropPlantings {farm.FarmID}";

			////	Does the new screen already exist?
			if (tabbedView.ScreenAlreadyExists(screenID) == true)
			{
				////	Tell the tab view to move the window forward but DO NOT create a new window.
				tabbedView.FocusTab(screenID);

			}
			else
			{
				FarmCropPlantingsViewModel vm;
				
				vm = _serviceProvider.GetRequiredService<FarmCropPlantingsViewModel>();
				// TabbedView and App are set before SetApp so the view model has both while
				// loading.
				vm.TabbedView = tabbedView;
				vm.App = tabbedView.App;
				vm.SetApp(cropYear, farm);
				tabbedView.AddDocument(vm, screenID);
			}
		}

		/// <summary>
		/// Any selected fields and year passed while a batch-edit tab for the farm is open are
		/// dropped; the open tab is only focused.
		/// </summary>
		public void DisplayFarmCropPlantingsBatchEdit(TabbedView_ViewModel tabbedView, Farm_Desktop farm, int cropYear, List<Field> selectedFields)
		{
			string screenID;
			////	Setup the id for the new screen.
			screenID = $"FarmCropPlantingsBatchEdit {farm.FarmID}";

			////	Does the new screen already exist?
			if (tabbedView.ScreenAlreadyExists(screenID) == true)
			{
				////	Tell the tab view to move the window forward but DO NOT create a new window.
				tabbedView.FocusTab(screenID);

			}
			else
			{
				FarmCropPlantingsBatchEditViewModel vm;

				// This resolves from the current user's provider, not the injected one, and throws
				// if no user or user is selected.
				vm = tabbedView.App.Data.SelectedClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<FarmCropPlantingsBatchEditViewModel>();
				vm.TabbedView = tabbedView;
				vm.App = tabbedView.App;
				vm.SetApp(farm, cropYear, selectedFields);
				tabbedView.AddDocument(vm, screenID);
			}
		}
	}
}
