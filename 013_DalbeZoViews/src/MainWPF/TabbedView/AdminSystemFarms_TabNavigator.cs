/*
 * Opens the admin system farms screen as a tab keyed by the client device ID. The view model it
 * resolves is AdminFarmManagement_ViewModel; if no tab has the key, that view model gets the
 * tabbed view and SetApp with the App and is added under the key, and otherwise the existing tab
 * is focused.
 */
using System;
using DalbeZo.Views.UserView.AdminSystemFarms;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminSystemFarms_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private ClientDeviceUser _clientDeviceUser;

        public AdminSystemFarms_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }


        public void DisplayAdminSystemFarms(TabbedView_ViewModel tabbedView)
        {
            // Only the device ID varies, so for device D, while the tab keyed "AdminSystemFarms D"
            // is open, each call focuses it.
            string screenID = $"AdminSystemFarms {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            AdminFarmManagement_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminFarmManagement_ViewModel>();

            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(viewModel, screenID);

        }


    }
}
