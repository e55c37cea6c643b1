/*
 * Opens a farm's general farm report as a tab keyed by farm ID, so farm 7 gives
 * "GeneralFarmReportView 7", or focuses that tab when it is open. When no tab exists and no
 * current user is set, the method returns without adding anything.
 */
using DalbeZo.Views.Reports.GeneralFarmReportWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class GeneralFarmReportView_TabNavigator
{
    ClientDeviceUser _clientDeviceUser;
    IServiceProvider _serviceProvider;

    public GeneralFarmReportView_TabNavigator
    (
        ClientDeviceUser clientDeviceUser,
        IServiceProvider serviceProvider
    )
    {
        _clientDeviceUser = clientDeviceUser;
        _serviceProvider = serviceProvider;
    }

    public void DisplayGeneralFarmReportView
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm
    )
    {
        string screenID = $"GeneralFarmReportView {farm.FarmID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            if (_clientDeviceUser.CurrentUser is null)
            {
                return;
            }

            var viewModel = _serviceProvider.GetRequiredService<GeneralFarmReport_ViewModel>();

            viewModel.TabbedView = tabbedView;
            // The view model is set up before AddDocument, so the tab is added with its farm
            // already set; null is passed as the second argument.
            viewModel.SetApp(farm, null);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
