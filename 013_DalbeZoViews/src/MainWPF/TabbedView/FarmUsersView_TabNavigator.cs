/*
 * Opens a farm users tab by resolving its view model, attaching the tab host and the farm, then
 * adding it. No screen ID is used, so each call adds a tab.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FarmView.FarmUsers;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FarmUsersView_TabNavigator(IServiceProvider serviceProvider)
{
    public void DisplayFarmUsersView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
    {
        var viewModelToShow = serviceProvider.GetRequiredService<FarmUsers_View_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        viewModelToShow.SetFarm(farm);

        tabbedView.AddDocument(viewModelToShow);
    }
}
