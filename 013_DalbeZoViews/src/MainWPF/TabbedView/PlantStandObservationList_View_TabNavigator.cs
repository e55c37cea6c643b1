/*
 * Adds a tab listing plant stand observations for a crop planting, passing the app, farm, field
 * and planting to the view model before AddDocument. With a null screen ID and no existing-screen
 * check, each call adds another tab.
 */
using DalbeZo.Views.PlantStands.PlantStandObservationList;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class PlantStandObservationList_View_TabNavigator
{
    private IServiceProvider _serviceProvider;

    public PlantStandObservationList_View_TabNavigator
    (
        IServiceProvider serviceProvider
    )
    {
        _serviceProvider = serviceProvider;
    }

    public void DisplayPlantStandObservationList_View
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm,
        Field field,
        CropPlanting cropPlanting
    )
    {
        var viewModel = _serviceProvider.GetRequiredService<PlantStandObservationList_View_ViewModel>();

        viewModel.TabbedView = tabbedView;
        viewModel.SetApp(tabbedView.App, farm, field, cropPlanting);

        tabbedView.AddDocument(viewModel, null);
    }
}
