/*
 * Opens this navigator's admin screen as a tab keyed only by the client device ID. A repeat call
 * focuses the tab found under that key; otherwise a view model is resolved, given its TabbedView,
 * set up by SetApp with the tabbed view's App and added under the key.
 */
using System;
using DalbeZo.Views.UserView.AdminJohnDeere;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminJohnDeere_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private ClientDeviceUser _clientDeviceUser;

        public AdminJohnDeere_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }


        public void DisplayAdminJohnDeere(TabbedView_ViewModel tabbedView)
        {
            string screenID = $"AdminJohnDeere {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            // If the view model is not registered, GetRequiredService throws and no document is
            // added.
            AdminJohnDeere_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminJohnDeere_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(viewModel, screenID);

        }


    }
}
