using DalbeZo.Views.CropsWPF.FieldCropPlantings;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
	/// <summary>
	/// Singleton navigator for editing a field's plantings; the app is supplied by the caller.
	/// </summary>
	[SRDISingleton]
	public class FieldCropPlantingsViewTabNavigator
	{
		public void DisplayFieldCropPlantingEditView(TabbedView_ViewModel tabbedView, CropRecordsApp app, Farm_Desktop farm, Field field, int selectedCropYear)
		{
			// The key leaves out the crop year, so a second call for the same field in another
			// year focuses the open tab.
			string screenID;
			////	Setup the id for the new screen.
			screenID = $"FieldCropPlantingEdit {field.FieldID}";

			////	Does the new screen already exist?
			if (tabbedView.ScreenAlreadyExists(screenID) == true)
			{
				////	Tell the tab view to move the window forward but DO NOT create a new window.
				tabbedView.FocusTab(screenID);

			}
			else
			{
                FieldCropPlantingsViewViewModel vm;
                
                // Resolved from the selected user's provider; throws if no user or current user is
                // set.
                vm = app.Data.SelectedClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<FieldCropPlantingsViewViewModel>();
                vm.TabbedView = tabbedView;
                vm.SetField(app, farm, field, selectedCropYear);
                tabbedView.AddDocument(vm, screenID);
            }
        }
    }
}
