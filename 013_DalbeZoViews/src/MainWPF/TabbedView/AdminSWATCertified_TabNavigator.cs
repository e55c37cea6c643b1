/*
 * Opens the admin SWAT certified screen as a tab keyed by the client device ID. On a key match the
 * tab is focused and nothing is created; otherwise the view model is resolved, given the tabbed
 * view and, through SetApp, the tabbed view's App, then added under the key.
 */
using System;
using DalbeZo.Views.UserView.AdminSWATCertified;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminSWATCertified_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private ClientDeviceUser _clientDeviceUser;

        public AdminSWATCertified_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }


        public void DisplayAdminSWATCertified(TabbedView_ViewModel tabbedView)
        {
            string screenID = $"AdminSWATCertified {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            AdminSWATCertified_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminSWATCertified_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App);
            // AddDocument is last, so the view model enters the tabbed view already set up.
            tabbedView.AddDocument(viewModel, screenID);
        }


    }
}
