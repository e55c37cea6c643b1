/*
 * Opens a farm's adjacent-crop report as a tab, or focuses the tab already open under the same
 * screen ID. A new view model is resolved from the service provider and loaded asynchronously, and
 * only then added.
 */
using DalbeZo.Views.Reports.AdjacentCropReport;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class AdjacentCropReportView_TabNavigator
{
    ClientDeviceUser _clientDeviceUser;
    IServiceProvider _serviceProvider;

    public AdjacentCropReportView_TabNavigator
    (
        ClientDeviceUser clientDeviceUser,
        IServiceProvider serviceProvider
    )
    {
        _clientDeviceUser = clientDeviceUser;
        _serviceProvider = serviceProvider;
    }

    public async Task DisplayAdjacentCropReportView
    (
        TabbedView_ViewModel tabbedView,
        Farm_Desktop farm
    )
    {
        // The ID is scoped to both device user and farm, so user 3 and farm 7 give
        // "AdjacentCropReportView 3 7".
        string screenID = $"AdjacentCropReportView {_clientDeviceUser.ClientDeviceUserID} {farm.FarmID}";
        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            if(_clientDeviceUser.CurrentUser is null)
            {
                return;
            }

            var viewModel = _serviceProvider.GetRequiredService<AdjacentCropReportView_ViewModel>();

            viewModel.TabbedView = tabbedView;
            // Load is awaited before AddDocument, so if Load throws, no tab is added.
            await viewModel.Load(farm);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
