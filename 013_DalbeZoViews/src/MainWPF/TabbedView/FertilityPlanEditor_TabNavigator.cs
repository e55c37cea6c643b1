/*
 * Opens or focuses the editor tab for a fertility plan. The screen ID holds only the plan ID. The
 * farm and the device user go to SetFertilityPlan but play no part in which tab is reused.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FertilityPlanWPF.FertilityPlanEditor;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FertilityPlanEditor_TabNavigator(
  IServiceProvider serviceProvider,
  ClientDeviceUser clientDeviceUser)
{
    public void DisplayFertilityPlanEditor(TabbedView_ViewModel tabbedView, Farm_Desktop farm, FertilityPlan fertilityPlan)
    {
        // For example, FertilityPlanID 30 gives "FertilityPlan 30", whichever farm is passed.
        var screenID = $"FertilityPlan {fertilityPlan.FertilityPlanID}";

        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
            return;
        }

        var viewModelToShow = serviceProvider.GetRequiredService<FertilityPlanEditor_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        // The injected device user is handed to the view model along with the App, farm and plan.
        viewModelToShow.SetFertilityPlan(tabbedView.App, clientDeviceUser, farm, fertilityPlan);

        tabbedView.AddDocument(viewModelToShow, screenID);
    }
}
