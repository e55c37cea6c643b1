/*
 * Shows the fields tab for a farm and reuses an open tab with the same farm ID when there is one.
 * A null farm ends the call. The current-user check applies only when a new tab must be created.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FarmView.Fields;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FarmField_View_WPF_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
{
    public async Task ShowEditFarmFieldsDocument(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
    {
        if (farm is null)
        {
            return;
        }

        // For example, FarmID 5 gives "FarmFields 5".
        var screenID = $"FarmFields {farm.FarmID}";

        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            // This check runs after the existing-tab branch, so an already open tab is still
            // focused when no user is signed in.
            if (clientDeviceUser.CurrentUser == null)
            {
                return;
            }

            var viewModel = serviceProvider.GetRequiredService<FarmFields_View_WPF_ViewModel>();
            viewModel.TabbedView = tabbedView;

            await viewModel.SetFarm(tabbedView.App, farm);

            // The tab is added only after SetFarm has completed.
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
