/*
 * Opens a farm's spray report as a tab keyed by farm ID, or focuses that tab when it is already
 * open. A new view model is resolved, given the tabbed view and farm, and added; no current-user
 * check is made.
 */
using DalbeZo.Views.Reports.SprayReportWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class SprayReportView_TabNavigator
{
    /// <summary>
    /// The service provider is used to resolve a view model only when a new tab is needed.
    /// </summary>
    IServiceProvider _serviceProvider;

    public SprayReportView_TabNavigator
    (
        IServiceProvider serviceProvider
    )
    {
        _serviceProvider = serviceProvider;
    }

    public void DisplaySprayReportView
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm
    )
    {
        string screenID = $"SprayReportView {farm.FarmID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = _serviceProvider.GetRequiredService<SprayReport_ViewModel>();

            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(farm, null);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
