/*
 * Opens the admin menu as a tab keyed by the client device ID. When the tabbed view already
 * reports that key, the tab is focused; otherwise the menu view model is resolved, given the
 * tabbed view, set up through SetApp with its App, and added under the key.
 */
using System;
using DalbeZo.Views.UserView.AdminMenu;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminMenu_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private ClientDeviceUser _clientDeviceUser;

        public AdminMenu_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }


        public void DisplayAdminMenu(TabbedView_ViewModel tabbedView)
        {
            string screenID = $"AdminMenu {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }



            AdminMenu_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminMenu_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // SetApp comes before AddDocument, so the menu holds its App when it enters the tabbed
            // view.
            viewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(viewModel, screenID);

        }


    }
}
