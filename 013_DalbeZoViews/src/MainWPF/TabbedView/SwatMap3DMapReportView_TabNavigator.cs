/*
 * Opens a farm's 3D map report as a tab, or focuses the tab already open for that farm. The screen
 * ID starts with "3D Map Report" rather than a type name, so farm 7 gives "3D Map Report 7". The
 * view model gets the tabbed view's app and the farm before it is added.
 */
using DalbeZo.Views.Reports.SwatMap3DReportEditor.SwatMap3DReportMainView;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class SwatMap3DMapReportView_TabNavigator
{
    IServiceProvider _serviceProvider;

    public SwatMap3DMapReportView_TabNavigator
    (
        IServiceProvider serviceProvider
    )
    {
        _serviceProvider = serviceProvider;
    }

    public void Display3DMapReportView
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm
    )
    {
        string screenID = $"3D Map Report {farm.FarmID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = _serviceProvider.GetRequiredService<SwatMap3DReportMainView_ViewModel>();

            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, farm);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
