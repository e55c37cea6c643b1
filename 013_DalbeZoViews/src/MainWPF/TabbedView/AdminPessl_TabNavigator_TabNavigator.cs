/*
 * Opens its admin screen as a tab keyed by the client device ID, read here through the
 * IClientDeviceUser interface. On a key match the tab is focused; otherwise the resolved view
 * model gets the tabbed view, is added under the key, and only then has LoadData called.
 */
using System;
using DalbeZo.Views.UserView.AdminQualeVex;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminPessl_TabNavigator_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private IClientDeviceUser _clientDeviceUser;

        public AdminPessl_TabNavigator_TabNavigator(IServiceProvider serviceProvider, IClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }


        public void DisplayAdminPessl(TabbedView_ViewModel tabbedView)
        {
            string screenID = $"DisplayAdminPessl {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            AdminPessl_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminPessl_ViewModel>();
            viewModel.TabbedView = tabbedView;
            tabbedView.AddDocument(viewModel, screenID);
            // No App is passed to this view model at any point; LoadData takes no arguments.
            viewModel.LoadData();
        }


    }
}
