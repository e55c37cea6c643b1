/*
 * Opens or focuses the fertilizing equipment tab for a farm. A new view model gets the host's App,
 * the farm and the injected device user, which is taken as IClientDeviceUser.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FarmView.FertilizingEquipment;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FertilizingEquipment_View_TabNavigator(
    IServiceProvider serviceProvider,
    IClientDeviceUser clientDeviceUser)
{
    public void DisplayFarmFertilizingEquipment(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
    {
        // For example, FarmID 4 gives "FarmFertilizingEquipment 4".
        var screenID = $"FarmFertilizingEquipment {farm.FarmID}";

        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
            // Returning here means no second view model is resolved for an open tab.
            return;
        }

        var viewModelToShow = serviceProvider.GetRequiredService<FertilizingEquipment_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        viewModelToShow.SetApp(tabbedView.App, farm, clientDeviceUser);

        tabbedView.AddDocument(viewModelToShow, screenID);
    }
}
