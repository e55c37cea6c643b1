/*
 * Opens the admin consultant group management screen as a tab keyed by the client device ID. If
 * the tabbed view already reports that key, the tab is focused and nothing else runs; otherwise a
 * view model is resolved, given the tabbed view and its App through SetApp, and added under the
 * key.
 */
using System;
using DalbeZo.Views.UserView.AdminConsultantGroups;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminConsultantGroupManagement_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private ClientDeviceUser _clientDeviceUser;

        public AdminConsultantGroupManagement_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }


        public void DisplayAdminConsultantGroupManagement(TabbedView_ViewModel tabbedView)
        {
            // No company or other argument enters the key; only the device ID tells keys apart.
            string screenID = $"AdminConsultantGroupManagement {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            AdminConsultantGroupManagement_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminConsultantGroupManagement_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(viewModel, screenID);
        }


    }
}
