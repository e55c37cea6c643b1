/*
 * Adds a plant stand observation editor tab for one observation, with the view model resolved from
 * the service provider and given the tabbed view's app and the observation. No screen ID is built
 * and no existing tab is looked up, so opening the same observation twice adds two tabs.
 */
using DalbeZo.Views.PlantStands;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class PlantStandObservationEditor_TabNavigator
{
    private IServiceProvider _serviceProvider;

    public PlantStandObservationEditor_TabNavigator
    (
        IServiceProvider serviceProvider
    )
    {
        _serviceProvider = serviceProvider;
    }

    public void DisplayPlantStandObservationEditor
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm,
        Field field,
        PlantStandObservation plantStandObservation
    )
    {
        var viewModel = _serviceProvider.GetRequiredService<PlantStandObservationEditor_ViewModel>();

        viewModel.TabbedView = tabbedView;
        viewModel.SetPlantStandObservation(tabbedView.App, plantStandObservation);

        tabbedView.AddDocument(viewModel, null);
    }
}
