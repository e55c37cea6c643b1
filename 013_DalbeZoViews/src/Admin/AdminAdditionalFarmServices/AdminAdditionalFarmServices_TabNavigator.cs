/*
 * Opens the additional farm services admin screen as a tab in the shared tabbed view, or focuses
 * the existing tab. When no tab exists, a fresh view model is resolved from the container, given
 * the tabbed view and its app, and added as a document.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Admin.AdminAdditionalFarmServices
{
    [SRDISingleton]
    public class AdminAdditionalFarmServices_TabNavigator
    {
        private IServiceProvider serviceProvider;
        private ClientDeviceUser clientDeviceUser;

        public AdminAdditionalFarmServices_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            this.serviceProvider = serviceProvider;
            this.clientDeviceUser = clientDeviceUser;
        }

        public void DisplayAdminAdditionalFarmServices(TabbedView_ViewModel tabbedView)
        {
            // The tag includes the client device ID and is used for the lookup, the focus and the
            // add, so repeat calls reuse one tab.
            string q_tag = $"AdminAdditionalFarmServices{clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(q_tag))
            {
                tabbedView.FocusTab(q_tag);
                return;
            }

            AdminAdditionalFarmServices_ViewModel _viewModel = serviceProvider.GetRequiredService<AdminAdditionalFarmServices_ViewModel>();
            _viewModel.TabbedView = tabbedView;
            // SetApp starts the data load but is not awaited, so the tab is added while loading
            // continues.
            _viewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(_viewModel, q_tag);
        }
    }
}
