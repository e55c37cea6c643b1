/*
 * Opens the admin screen for the yield potential program, one tab per device. An existing tab with
 * the device key is focused. Otherwise a view model from the injected provider is given the tabbed
 * view and app and added under that key.
 */
using DalbeZo.Views.Admin.AdminYpp;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView {
    [CropRecordsPCL.SRDISingleton]
    public class AdminYppTabNavigator {
        private IServiceProvider _serviceProvider;

        public AdminYppTabNavigator(
            IServiceProvider serviceProvider) {
            _serviceProvider = serviceProvider;
        }

        public void DisplayAdminYpp(
            TabbedView_ViewModel tabbedView,
            ClientDeviceUser clientDeviceUser) {
            // Only the device ID varies the key, so a second call focuses the first tab.
            var screenID = $"AdminYpp {clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID)) {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = _serviceProvider.GetRequiredService<AdminYppViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
