/*
 * Opens a farm's crop report as a tab, or focuses the tab already open for that farm. The screen
 * ID holds only the farm ID, so farm 7 gives "CropReportView 7". Unlike the bay-map ID, it does
 * not vary with the device user.
 */
using DalbeZo.Views.Reports.CropReportWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class CropReportView_TabNavigator
{
    /// <summary>
    /// This field is read only for its CurrentUser check.
    /// </summary>
    ClientDeviceUser _clientDeviceUser;
    IServiceProvider _serviceProvider;

    public CropReportView_TabNavigator
    (
        ClientDeviceUser clientDeviceUser,
        IServiceProvider serviceProvider
    )
    {
        _clientDeviceUser = clientDeviceUser;
        _serviceProvider = serviceProvider;
    }

    public void DisplayCropReportView
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm
    )
    {
        string screenID = $"CropReportView {farm.FarmID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            // With no current user, nothing is added and the caller is not told.
            if (_clientDeviceUser.CurrentUser is null)
            {
                return;
            }

            var viewModel = _serviceProvider.GetRequiredService<CropReport_ViewModel>();

            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(farm, null);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
