using DalbeZo.Views.CropsWPF.FieldCropPlantingsHistory;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	/// <summary>
	/// Singleton navigator with no injected services; its view model is built directly.
	/// </summary>
	[SRDISingleton]
	public class FieldCropPlantingsHistoryViewTabNavigator
	{
		public void DisplayFieldCropPlantingsHistoryView(TabbedView_ViewModel tabbedView, Farm_Desktop farm, Field field)
		{
			// The key is field-only, e.g. "FieldCropPlantingsHistory 17", giving one history tab
			// per field.
			string screenID;
			////	Setup the id for the new screen.
			screenID = $"FieldCropPlantingsHistory {field.FieldID}";

			////	Does the new screen already exist?
			if (tabbedView.ScreenAlreadyExists(screenID) == true)
			{
				////	Tell the tab view to move the window forward but DO NOT create a new window.
				tabbedView.FocusTab(screenID);

			}
			else
			{
                FieldCropPlantingsHistoryViewModel vm;
				
				vm = new FieldCropPlantingsHistoryViewModel();
				vm.TabbedView = tabbedView;
				vm.SetField(tabbedView.App, farm, field);
				tabbedView.AddDocument(vm, screenID);
			}
		}
	}
}
