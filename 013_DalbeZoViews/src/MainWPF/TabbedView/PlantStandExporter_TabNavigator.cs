/*
 * Adds a plant stand exporter tab to a tabbed view, with its view model resolved from the service
 * provider and given the tabbed view's app. It passes a null screen ID and makes no
 * existing-screen check, so each call adds a tab.
 */
using DalbeZo.Views.PlantStands;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class PlantStandExporter_TabNavigator
{
    private IServiceProvider _serviceProvider;

    public PlantStandExporter_TabNavigator
    (
        IServiceProvider serviceProvider
    )
    {
        _serviceProvider = serviceProvider;
    }

    public void DisplayPlantStandExporter
    (
        TabbedView_ViewModel tabbedView
    )
    {
        var viewModel = _serviceProvider.GetRequiredService<PlantStandExporter_ViewModel>();

        viewModel.TabbedView = tabbedView;
        viewModel.SetApp(tabbedView.App);

        tabbedView.AddDocument(viewModel, null);
    }
}
