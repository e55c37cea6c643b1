/*
 * Opens a farm's variable-rate map report as a tab keyed by device user and farm, or focuses the
 * tab already open under that key. Unlike the other navigators here, it adds the tab before
 * setting up the view model.
 */
using DalbeZo.Views.Reports.VariableRateMapReportWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class VariableRateMapReportView_TabNavigator
{
    IServiceProvider _serviceProvider;
    ClientDeviceUser _clientDeviceUser;

    public VariableRateMapReportView_TabNavigator
    (
        IServiceProvider serviceProvider,
        ClientDeviceUser clientDeviceUser
    )
    {
        _serviceProvider = serviceProvider;
        _clientDeviceUser = clientDeviceUser;
    }

    public void DisplayVariableRateMapReportView
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm
    )
    {
        string screenID = $"VariableRateMapReport {_clientDeviceUser.ClientDeviceUserID} {farm.FarmID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = _serviceProvider.GetRequiredService<VariableRateMapReport_ViewModel>();

            viewModel.TabbedView = tabbedView;

            tabbedView.AddDocument(viewModel, screenID);

            // SetApp runs after AddDocument, so the view model is already in the tabbed view when
            // it gets the app and farm, and an exception here comes after the tab was added.
            viewModel.SetApp(tabbedView.App, farm);
        }
    }
}
