/*
 * Opens the main admin QualeVex screen as a tab keyed by the client device ID. A match focuses the
 * existing tab; otherwise the resolved view model is linked to the tabbed view, added under the
 * key, and loaded with LoadData, with no App passed to it.
 */
using System;
using DalbeZo.Views.UserView.AdminQualeVex;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminQualeVex_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private ClientDeviceUser _clientDeviceUser;

        public AdminQualeVex_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }


        public void DisplayAdminQualeVex(TabbedView_ViewModel tabbedView)
        {
            string screenID = $"AdminQualeVex {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            AdminQualeVex_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminQualeVex_ViewModel>();
            viewModel.TabbedView = tabbedView;
            tabbedView.AddDocument(viewModel, screenID);
            // Loading comes after AddDocument, so the tab is in place before LoadData runs.
            viewModel.LoadData();
        }


    }
}
