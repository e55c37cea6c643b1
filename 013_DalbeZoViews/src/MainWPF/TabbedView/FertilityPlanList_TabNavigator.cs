/*
 * Shows the fertility plan list for a farm, one tab per farm. An existing tab with the screen ID
 * is focused; otherwise a new view model is resolved, set up with the App and farm, and added.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FertilityPlanWPF.FertilityPlanList;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FertilityPlanList_TabNavigator(IServiceProvider serviceProvider)
{
    public void DisplayFertilityPlanListView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
    {
        // For example, FarmID 8 gives "FertilityPlanListV 8". farm must be non-null because FarmID
        // is read first.
        var screenID = $"FertilityPlanListV {farm.FarmID}";

        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
            return;
        }

        var viewModelToShow = serviceProvider.GetRequiredService<FertilityPlanList_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        viewModelToShow.SetApp(tabbedView.App, farm);

        tabbedView.AddDocument(viewModelToShow, screenID);
    }
}
