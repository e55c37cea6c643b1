/*
 * Opens the settings screen for a farm as a tab, one per client device user and farm. The view
 * model receives the app, the injected client device user and the farm.
 */
using DalbeZo.Views.FarmView.FarmSettings;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmSettingsView_TabNavigator
    {
        private IServiceProvider serviceProvider;
        private ClientDeviceUser clientDeviceUser;

        public FarmSettingsView_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            this.serviceProvider = serviceProvider;
            this.clientDeviceUser = clientDeviceUser;
        }
        public void DisplayFarmSettingsView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            // The user ID and farm ID are joined directly; for example, user 4 and farm 20 give
            // "FarmSettings 420". A matching open tab is focused instead of building a new view
            // model.
            var screenID = $"FarmSettings {clientDeviceUser.ClientDeviceUserID}{farm.FarmID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = this.serviceProvider.GetRequiredService<FarmSettings_View_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetFarm(tabbedView.App, clientDeviceUser, farm);
            tabbedView.AddDocument(viewModel, screenID);

        }
    }
}
