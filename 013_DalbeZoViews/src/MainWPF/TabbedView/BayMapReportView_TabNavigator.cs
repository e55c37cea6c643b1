/*
 * Opens a farm's bay-map report as a tab keyed by device user and farm, or focuses the existing
 * tab with that key. A new tab is added only when a current user is set, and the view model is
 * given the tabbed view and farm before AddDocument.
 */
using DalbeZo.Views.Reports.BayMapReports;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class BayMapReportView_TabNavigator
{
    ClientDeviceUser _clientDeviceUser;
    IServiceProvider _serviceProvider;

    public BayMapReportView_TabNavigator
    (
        ClientDeviceUser clientDeviceUser,
        IServiceProvider serviceProvider
    )
    {
        _clientDeviceUser = clientDeviceUser;
        _serviceProvider = serviceProvider;
    }

    public void DisplayBayMapReportView
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm
    )
    {
        string screenID = $"BayMapReportView {_clientDeviceUser.ClientDeviceUserID} {farm.FarmID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            // This check runs only after the existing-tab test, so an open tab is still focused
            // with no current user. Otherwise the call returns without adding anything and without
            // telling the caller.
            if (_clientDeviceUser.CurrentUser is null)
            {
                return;
            }

            var viewModel = _serviceProvider.GetRequiredService<BayMapReportMainView_ViewModel>();

            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(farm);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
