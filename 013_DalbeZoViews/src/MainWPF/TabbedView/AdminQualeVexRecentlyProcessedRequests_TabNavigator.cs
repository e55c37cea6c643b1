/*
 * Opens the admin screen of recently processed QualeVex requests as a tab keyed by the client
 * device ID. A tab already under the key is focused; otherwise the resolved view model gets the
 * tabbed view, is added under the key, and has LoadData called afterwards.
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
    public class AdminQualeVexRecentlyProcessedRequests_TabNavigator
    {
        private IClientDeviceUser _clientDeviceUser;
        private IServiceProvider _serviceProvider;

        public AdminQualeVexRecentlyProcessedRequests_TabNavigator(IClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }


        public void DisplayAdminQualeVexRecentlyProcessedRequests(TabbedView_ViewModel tabbedView)
        {
            // For a device ID D the key reads "AdminQualeVexRecentlyProcessedRequests D", so each
            // device ID gives its own key.
            string screenID = $"AdminQualeVexRecentlyProcessedRequests {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            AdminQualeVexRecentlyProcessedRequests_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminQualeVexRecentlyProcessedRequests_ViewModel>();
            viewModel.TabbedView = tabbedView;
            tabbedView.AddDocument(viewModel, screenID);
            viewModel.LoadData();
        }


    }
}
