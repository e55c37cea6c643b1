/*
 * Shows the seeding equipment list for a farm, one tab per farm ID. An open tab is focused and the
 * call returns. Otherwise a view model is resolved, given the host's App and the farm, and added
 * under that ID.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FarmView.SeedingEquipment;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class SeedingEquipmentListView_TabNavigator(IServiceProvider serviceProvider)
{
    public void DisplayFarmSeedingEquipment(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
    {
        // For example, FarmID 6 gives "FarmSeedingEquipment 6". farm must be non-null because
        // FarmID is read first.
        var screenID = $"FarmSeedingEquipment {farm.FarmID}";

        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
            return;
        }

        var viewModelToShow = serviceProvider.GetRequiredService<SeedingEquipmentListView_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        viewModelToShow.SetApp(tabbedView.App, farm);

        tabbedView.AddDocument(viewModelToShow, screenID);
    }
}
