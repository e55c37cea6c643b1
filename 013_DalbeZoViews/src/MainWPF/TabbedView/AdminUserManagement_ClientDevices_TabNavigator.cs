/*
 * Opens a tab listing a user's client devices from data the caller has already fetched. Unlike the
 * keyed navigators, it passes a null screen key and never checks for an existing tab. So each call
 * made while there is a current user adds another tab, even for the same user.
 */
using DalbeZo;
using DalbeZo.Views.UserView.AdminUserManagement;
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView {
    [CropRecordsPCL.SRDISingleton]
    public class AdminUserManagement_ClientDevices_TabNavigator {
        private ClientDeviceUser _clientDeviceUser;
        private IServiceProvider _serviceProvider;

        public AdminUserManagement_ClientDevices_TabNavigator(
            ClientDeviceUser clientDeviceUser,
            IServiceProvider serviceProvider) {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }

        public void DisplayAdminUserManagement_ClientDevices(
            TabbedView_ViewModel tabbedView,
            UserManagementGetUserDataResultDTO userdata) {
            // Without a current user nothing opens. The view model itself comes from the injected
            // provider, not from that user's provider.
            if (_clientDeviceUser.CurrentUser == null) {
                return;
            }
            var viewModel = _serviceProvider.GetRequiredService<AdminUserManagement_ClientDevices_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, userdata);

            tabbedView.AddDocument(viewModel, null);
        }
    }
}
