/*
 * Opens a farm's field-history report as a tab keyed by farm ID, or focuses it when it is already
 * open. A new tab is made only when the device user has a current user. The view model gets the
 * tabbed view and farm, with null as the second SetApp argument, before AddDocument.
 */
using DalbeZo.Views.Reports.FieldHistoryReportWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FieldHistoryReportView_TabNavigator
{
    ClientDeviceUser _clientDeviceUser;
    IServiceProvider _serviceProvider;

    public FieldHistoryReportView_TabNavigator
    (
        ClientDeviceUser clientDeviceUser,
        IServiceProvider serviceProvider
    )
    {
        _clientDeviceUser = clientDeviceUser;
        _serviceProvider = serviceProvider;
    }

    public void DisplayFieldHistoryReportView
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm
    )
    {
        string screenID = $"FieldHistoryReportView {farm.FarmID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            // An open tab is focused before this check runs, so the check is reached only when a
            // tab must be created.
            if (_clientDeviceUser.CurrentUser is null)
            {
                return;
            }

            var viewModel = _serviceProvider.GetRequiredService<FieldHistoryReport_ViewModel>();

            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(farm, null);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
