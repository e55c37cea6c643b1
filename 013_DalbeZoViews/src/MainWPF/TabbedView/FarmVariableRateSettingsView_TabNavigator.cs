/*
 * Shows one variable rate settings tab per farm. If a tab with the farm's screen ID is open it is
 * focused; otherwise a view model is resolved, given the host's App and the farm, and added under
 * that ID.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FarmView.VariableRateSetting;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FarmVariableRateSettingsView_TabNavigator(IServiceProvider serviceProvider)
{
    public void DisplayFarmVariableRateSettingsView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
    {
        // farm must not be null, because its FarmID is read here before anything else.
        var screenID = $"FarmVariableRateSettings {farm.FarmID}";

        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
            return;
        }

        var viewModelToShow = serviceProvider.GetRequiredService<FarmVariableRateSettingsView_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        viewModelToShow.SetApp(tabbedView.App, farm);
        
        tabbedView.AddDocument(viewModelToShow, screenID);
    }
}
