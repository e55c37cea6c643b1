/*
 * Opens the admin QualeVex fields screen as a tab keyed by the client device ID. An existing tab
 * is focused; otherwise, when a current user is set, a resolved view model is linked to the tabbed
 * view, added under the key, and then loaded through LoadData.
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
    public class AdminQualeVexFields_TabNavigator_TabNavigator
    {
        private IClientDeviceUser _clientDeviceUser;
        private IServiceProvider _serviceProvider;

        public AdminQualeVexFields_TabNavigator_TabNavigator(IClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }


        public void DisplayAdminQualeVexFields(TabbedView_ViewModel tabbedView)
        {
            string screenID = $"DisplayAdminQualeVexFields {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            // The user check follows the tab lookup, so with no current user an open tab is still
            // focused but no new one is created.
            if (_clientDeviceUser.CurrentUser == null)
                return;

            AdminQualeVexFields_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminQualeVexFields_ViewModel>();
            viewModel.TabbedView = tabbedView;
            tabbedView.AddDocument(viewModel, screenID);
            viewModel.LoadData();
        }


    }
}
