/*
 * Opens a farm's plant stand report as a tab keyed by farm ID, or focuses the tab already open
 * with that ID. Unlike several report navigators, it makes no current-user check, so a tab is
 * added whenever none exists.
 */
using DalbeZo.Views.Reports.PlantStandsWPFMainView;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class PlantStandReportView_TabNavigator
{
    /// <summary>
    /// This is the only dependency; the view model is resolved from it for each new tab.
    /// </summary>
    IServiceProvider _serviceProvider;

    public PlantStandReportView_TabNavigator
    (
        IServiceProvider serviceProvider
    )
    {
        _serviceProvider = serviceProvider;
    }

    public void DisplayPlantStandReportView
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm
    )
    {
        string screenID = $"PlantStandReportView {farm.FarmID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = _serviceProvider.GetRequiredService<PlantStandsWPFMainViewModel>();

            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(farm, null);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
